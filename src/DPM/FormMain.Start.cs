using System;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace DPM
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Start of the program: language, [MB] settings, error table, the locked tabs, the linear
        /// table grids, the chart, and the port when the INI says it was left open.
        /// </summary>
        public FormMain()
        {
            // The UI culture is set before the controls are built, so the localized form
            // resources and the string table both follow the language kept in the INI file.
            _Lang = ini_read_lang();
            if (_Lang != "zh-TW" && _Lang != "zh-CN")
            {
                _Lang = "en";
            }
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(_Lang);
            _LangRm = new ResourceManager("DPM.Strings", typeof(FormMain).Assembly);

            InitializeComponent();
            ThmFactoryControl.objectFormMain = this;
            // the backup / recall buttons show their own text again after a click
            buttonFat_Calib_Backup_Ex.SetStates(1, new string[] { buttonFat_Calib_Backup_Ex.Text });
            buttonFat_Calib_Recall_Ex.SetStates(1, new string[] { buttonFat_Calib_Recall_Ex.Text });

            englishToolStripMenuItem.CheckState = (_Lang == "en") ? CheckState.Checked : CheckState.Unchecked;
            chineseToolStripMenuItem.CheckState = (_Lang == "zh-TW") ? CheckState.Checked : CheckState.Unchecked;
            simplifiedChineseToolStripMenuItem.CheckState = (_Lang == "zh-CN") ? CheckState.Checked : CheckState.Unchecked;

            // serial settings, error table and DAC calibration points from the INI file
            ini_read_modbus_settings();
            ini_read_AutoTest_ErrTable_all();
            ThmFactoryControl.LoadDACPoints();

            // Factory and Eng tabs stay hidden until the About box unlocks them
            // (enable_factory_ui and aaboutToolStripMenuItem_Click add them back).
            tabControlMain.Controls.Remove(tabPageFactory);
            tabControlMain.Controls.Remove(tabPageEng1);
            mainTabControl_index_Factory = -1;
            mainTabControl_index_Eng1 = -1;

            // linear tables: 10 rows of input / output
            inter_grid_init(dataGridViewInter);
            inter_grid_init(dataGridViewInter2);
            dataGridViewInter.CellValidating += new DataGridViewCellValidatingEventHandler(dataGridViewInter_CellValidating);
            dataGridViewInter.RowValidating += new DataGridViewCellCancelEventHandler(dataGridViewInter_RowValidating);
            BufferToTable();
            BufferToTable2();

            // chart of the four display channels
            plot_init(new String[] { "T", "RH", "Td", "Tb" },
                      new String[] { "°C", "%", "°C", "°C" },
                      new Color[] { Color.Red, Color.Blue, Color.Green, Color.DarkOrange },
                      0, 0, 0, 0, 100);

            output_quantity_init(output_quantity_mask);
            LogInterval_check_update();

            // RS-485 settings of the instrument (Setting tab): baud index and frame index, the
            // texts compared with portRate / portDataType by buttonSettingApply_Click
            foreach (int rate in baudrates)
            {
                comboBoxDeviceBaudRate.Items.Add(rate.ToString());
            }
            comboBoxDeviceFrameType.Items.AddRange(FormInterface.dataTypes);
            // the offset Apply button shows its state label after each press: one state, its own text
            buttonOffsetApply.SetStates(1, new string[] { buttonOffsetApply.Text });

            openToolStripMenuItem.Text = get_local_string("MB_Open");
            InitFormTitle();
            updateStatusLabel();

            // reopen the port when it was left open at the last exit
            if (ThmFactoryControl.unitConnect)
            {
                openToolStripMenuItem_Click(null, null);
            }
        }

        /// <summary>
        /// Reads the [MB] section written by ini_write_modbus_all. Parity and stop bits follow
        /// the saved frame type, as in the serial setup dialog.
        /// </summary>
        private void ini_read_modbus_settings()
        {
            string portName = ThmFactoryControl.portName;
            int portRate = ThmFactoryControl.portRate;
            string portDataType = ThmFactoryControl.portDataType;
            int portReadTimeout = ThmFactoryControl.portReadTimeout;
            int portMaxTrial = ThmFactoryControl.portMaxTrial;
            bool port485 = ThmFactoryControl.port485;
            byte unitTargetStationID = ThmFactoryControl.unitTargetStationID;
            bool unitConnect = ThmFactoryControl.unitConnect;

            ini_read_modbus("portName", ref portName);
            ini_read_modbus("portRate", ref portRate);
            ini_read_modbus("portDataType", ref portDataType);
            ini_read_modbus("portReadTimeout", ref portReadTimeout);
            ini_read_modbus("portMaxTrial", ref portMaxTrial);
            ini_read_modbus("port485", ref port485);
            ini_read_modbus("unitTargetStationID", ref unitTargetStationID);
            ini_read_modbus("unitConnect", ref unitConnect);

            ThmFactoryControl.portName = portName;
            ThmFactoryControl.portRate = portRate;
            ThmFactoryControl.portDataType = portDataType;
            ThmFactoryControl.portReadTimeout = ThmFactoryControl.portWriteTimeout = portReadTimeout;
            ThmFactoryControl.portMaxTrial = portMaxTrial;
            ThmFactoryControl.port485 = port485;
            ThmFactoryControl.unitTargetStationID = unitTargetStationID;
            ThmFactoryControl.unitConnect = unitConnect;

            int type = Array.IndexOf(FormInterface.dataTypes, portDataType);
            if (type >= 0)
            {
                ThmFactoryControl.portParity = FormInterface.parity[type];
                ThmFactoryControl.portStopBits = FormInterface.stopbits[type];
            }
        }

        /// <summary>
        /// Two columns (input, output) and the 10 rows that TableSort and BufferToTable index.
        /// </summary>
        private void inter_grid_init(DataGridView dgv)
        {
            dgv.ColumnCount = 2;
            dgv.Columns[0].Name = "Input";
            dgv.Columns[1].Name = "Output";
            dgv.RowCount = 10;
        }

        /// <summary>
        /// Status bar: the last control status, the target station and the port. Callers may run
        /// on a worker thread.
        /// </summary>
        public void updateStatusLabel()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(this.updateStatusLabel));
                return;
            }

            toolStripStatusLabelCtrl.Text = ThmFactoryControl.ctrlStatus;
            toolStripStatusLabelUnit.Text = "ID " + ThmFactoryControl.unitTargetStationID.ToString();
            toolStripStatusLabelMb.Text = ThmFactoryControl.portName + " " + ThmFactoryControl.portRate.ToString() + " "
                + ThmFactoryControl.portDataType + " " + (ThmFactoryControl.portOpen ? "Opened" : "Closed");
        }

        /// <summary>
        /// Window title: program name, port and station, and whether the instrument answers.
        /// Polling runs only while it answers: a failed poll stops timerDisplay before calling
        /// this, and the link check restarts it before calling this.
        /// </summary>
        public void InitFormTitle()
        {
            string title = this.ProductName;
            if (ThmFactoryControl.portOpen)
            {
                title += " - " + ThmFactoryControl.portName + " ID " + ThmFactoryControl.unitTargetStationID.ToString();
                title += timerDisplay.Enabled ? " - Connected" : " - No Response";
            }
            else
            {
                title += " - Disconnected";
            }
            display_title(title);
        }

        /// <summary>
        /// Tb offset on the Factory page: the third float of the offset block at 1872, after the RH
        /// and temperature offsets.
        /// </summary>
        private void ReadTbOffset()
        {
            if (!Modbus_Poll.modbus.IsOpen())
            {
                return;
            }
            float[] value_float = new float[3];
            if (Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.Process, 3, ref value_float))
            {
                labTbOFTdiffe.Text = value_float[2].ToString("F2");
            }
        }

        /// <summary>
        /// Opens the port with the saved settings, or closes it when open.
        /// </summary>
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ThmFactoryControl.portOpen)
            {
                timerDisplay.Stop();
                display_timer_enable = false;
                Modbus_Poll.modbus.Close();
                ThmFactoryControl.portOpen = Modbus_Poll.modbus.IsOpen();
            }
            else
            {
                Modbus_Poll.modbus.Close();
                if (Modbus_Poll.modbus.Open(ThmFactoryControl.portName,
                    ThmFactoryControl.portRate, 8,
                    ThmFactoryControl.portParity,
                    ThmFactoryControl.portStopBits,
                    ThmFactoryControl.portReadTimeout,
                    ThmFactoryControl.portWriteTimeout,
                    ThmFactoryControl.portMaxTrial, true))
                {
                    Modbus_Poll.modbus.CheckStationID = true;
                }
                ThmFactoryControl.portOpen = Modbus_Poll.modbus.IsOpen();
                ThmFactoryControl.ctrlStatus = ThmFactoryControl.portOpen ? "" : get_local_string("MB_Port_Error") + " " + ThmFactoryControl.portName;
            }

            openToolStripMenuItem.Text = ThmFactoryControl.portOpen ? get_local_string("MB_Close") : get_local_string("MB_Open");
            ini_write_modbus_all(ThmFactoryControl.portOpen);

            if (ThmFactoryControl.portOpen)
            {
                timerDisplay_Enable();
            }
            InitFormTitle();
            updateStatusLabel();
        }

        /// <summary>
        /// Serial setup dialog. Polling pauses while it is shown; its Apply reopens the port and
        /// updates the Open/Close item passed through objectTemp.
        /// </summary>
        private void configToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ThmFactoryControl.objectTemp = openToolStripMenuItem;
            timerDisplay.Stop();

            FormInterface dlg = new FormInterface();
            dlg.ShowDialog();

            ini_write_modbus_all(ThmFactoryControl.portOpen);
            if (ThmFactoryControl.portOpen)
            {
                // a port error left by an earlier Open no longer holds
                if (ThmFactoryControl.ctrlStatus.StartsWith(get_local_string("MB_Port_Error")))
                {
                    ThmFactoryControl.ctrlStatus = "";
                }
                timerDisplay_Enable();
            }
            InitFormTitle();
            updateStatusLabel();
        }

        #region Log interval
        private void LogIntervalToolStripMenuItem_1_Click(object sender, EventArgs e)
        {
            _plot_logger_interval = 1;
            LogInterval_check_update();
        }

        private void LogIntervalToolStripMenuItem_10_Click(object sender, EventArgs e)
        {
            _plot_logger_interval = 10;
            LogInterval_check_update();
        }

        private void LogIntervalToolStripMenuItem_30_Click(object sender, EventArgs e)
        {
            _plot_logger_interval = 30;
            LogInterval_check_update();
        }

        private void LogIntervalToolStripMenuItem_60_Click(object sender, EventArgs e)
        {
            _plot_logger_interval = 60;
            LogInterval_check_update();
        }

        private void LogIntervalToolStripMenuItem_600_Click(object sender, EventArgs e)
        {
            _plot_logger_interval = 600;
            LogInterval_check_update();
        }

        /// <summary>
        /// Checks the Log Interval item that matches _plot_logger_interval (seconds, one display
        /// tick each), and starts the average of a running log again, as starting a log does.
        /// </summary>
        private void LogInterval_check_update()
        {
            _plot_logger_buffer_index = 0;
            Array.Clear(_plot_logger_buffer, 0, _plot_logger_buffer.Length);
            LogInterval1sToolStripMenuItem.Checked = (_plot_logger_interval == 1);
            LogInterval10sToolStripMenuItem.Checked = (_plot_logger_interval == 10);
            LogInterval30sToolStripMenuItem.Checked = (_plot_logger_interval == 30);
            LogInterval60sToolStripMenuItem.Checked = (_plot_logger_interval == 60);
            LogInterval600sToolStripMenuItem.Checked = (_plot_logger_interval == 600);
        }
        #endregion

        #region Tabs
        /// <summary>
        /// While Lock Tab is on, only the Display tab can be selected.
        /// </summary>
        private void tabControlMain_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (plot_lock_tab && e.TabPage != tabPageDisplay)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Reads the entered tab's data from the instrument.
        /// </summary>
        private void tabControlMain_Selected(object sender, TabControlEventArgs e)
        {
            if (!ThmFactoryControl.portOpen)
            {
                return;
            }

            if (e.TabPage == tabPageOutput)
            {
                ushort mask = 0;
                if (Modbus_Poll.modbus.ReadSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.quantityMask, ref mask))
                {
                    output_quantity_init(mask);
                }
                else
                {
                    output_quantity_init(output_quantity_mask);
                }
                output_read_config1();
                output_read_config2();
                output_read_config3();
            }
            else if (e.TabPage == tabPageSetting)
            {
                buttonSettingRead_Click(null, null);
                buttonSetting_Menu_Read_Click(null, null);
                buttonOffsetRead_Click(null, null);
            }
            else if (e.TabPage == tabPageCalib)
            {
                buttonInterRead_Click(null, null);
                buttonInterRead2_Click(null, null);
                buttRH0CalibRead_Click(null, null);
            }
            else if (e.TabPage == tabPageInfo)
            {
                info_read_all();
            }
            else if (e.TabPage == tabPageFactory)
            {
                ReadTbOffset();
                ReadTbComp();
                readRH100LimiteTbToT();
            }
            else if (e.TabPage == tabPageEng1)
            {
                ReadSim();
            }
        }

        /// <summary>
        /// Leaving the Factory tab ends its calibration modes.
        /// </summary>
        private void tabControlMain_Deselected(object sender, TabControlEventArgs e)
        {
            if (e.TabPage != tabPageFactory)
            {
                return;
            }
            if (ThmFactoryControl.FatCalibModeID != -1)
            {
                FatCalib_Disable();
            }
            if (ThmFactoryControl.factoryCalibDacEnabled)
            {
                // toggles the DAC mode off and tells the instrument to leave it
                buttonAnalogOutputCalib_Click(null, null);
            }
        }
        #endregion

        #region Info
        /// <summary>
        /// Fills the Info tab from the instrument's registers; a block that cannot be read shows
        /// Info_NA.
        /// </summary>
        private void info_read_all()
        {
            string na = get_local_string("Info_NA");
            byte id = ThmFactoryControl.unitTargetStationID;

            labelInfo_ModelName.Text = info_read_string(Regs.modelName, 8);
            labelInfo_FwVer.Text = info_read_string(Regs.firmwareVersion, 5);
            labelInfo_SerialNo.Text = info_read_string(Regs.serialNo, 8);
            // model description: the text from 250 up to sys_reserved
            label9.Text = info_read_string(Regs.modelDescript, (Regs.sys_reserved - Regs.modelDescript) / 2);

            // RS-485: station ID, baud and frame, as the status bar shows them
            ushort rsId = 0, rsBaud = 0, rsType = 0;
            labelRS485.Text = ThmFactoryControl.gth_read_setting(ref rsId, ref rsBaud, ref rsType)
                ? "ID " + rsId.ToString() + " " + FormInterface.baudrates[rsBaud].ToString() + " " + FormInterface.dataTypes[rsType] : na;

            // output mask (label43) and quantity mask (label45)
            ushort mask = 0;
            label43.Text = Modbus_Poll.modbus.ReadSingleUInt16(id, Regs.outputMask, ref mask) ? "0x" + mask.ToString("X4") : na;
            label45.Text = Modbus_Poll.modbus.ReadSingleUInt16(id, Regs.quantityMask, ref mask) ? "0x" + mask.ToString("X4") : na;

            ushort checksum = 0;
            labelInfo_FwChkSum.Text = Modbus_Poll.modbus.ReadSingleUInt16(id, Regs.firmwareChecksum, ref checksum)
                ? "0x" + checksum.ToString("X4") : na;

            // RH calibration date: year, month << 8 | day, as the calibration backup writes it
            ushort[] rhDate = new ushort[2];
            labelInfo_RHCalDate.Text = Modbus_Poll.modbus.ReadUInt16(id, Regs.rhcalibrationDate, 2, ref rhDate)
                ? rhDate[0].ToString() + "/" + (rhDate[1] >> 8).ToString("D2") + "/" + (rhDate[1] & 0xFF).ToString("D2") : na;

            // calibration date (label51), packed as ((year - 2000) << 4 | month) << 5 | day by the
            // calibration buttons
            ushort date = 0;
            if (Modbus_Poll.modbus.ReadSingleUInt16(id, Regs.calibrationDate, ref date))
            {
                int day = date & 0x1F;
                int month = (date >> 5) & 0x0F;
                int year = 2000 + (date >> 9);
                label51.Text = year.ToString() + "/" + month.ToString("D2") + "/" + day.ToString("D2");
            }
            else
            {
                label51.Text = na;
            }

            // RH calibration points 140 (upper) / 142 (lower), x100
            short[] rh = new short[2];
            labelInfo_RH.Text = ReadCalbiRH_Point(ref rh)
                ? (rh[0] / 100f).ToString("F2") + "% / " + (rh[1] / 100f).ToString("F2") + "%" : na;

            // temperature calibration points 148 / 150
            float[] temp = new float[2];
            labelInfo_TEMP.Text = ReadCalbiTemp_Point(ref temp)
                ? temp[0].ToString("F2") + "°C / " + temp[1].ToString("F2") + "°C" : na;

            // DAC calibration points, 5 per output and type
            labelInfo_DAC1_Volt.Text = info_read_words(Regs.OutVoltageDAC, 5);
            labelInfo_DAC1_Curr.Text = info_read_words(Regs.OutCurrentDAC, 5);
            labelInfo_DAC2_Volt.Text = info_read_words(Regs.OutVoltageDAC2, 5);
            labelInfo_DAC2_Curr.Text = info_read_words(Regs.OutCurrentDAC2, 5);
            labelInfo_CalibCurr.Text = info_read_words(Regs.OutCurrent, 5);

            // bit 0 of 276: factory calibration data in use (buttonMNF_SW_Click)
            ushort mnf = 0;
            labelInfo_FactoryMode.Text = Modbus_Poll.modbus.ReadSingleUInt16(id, Regs.manufacturing, ref mnf)
                ? get_local_string((mnf & 0x0001) != 0 ? "ON" : "OFF") : na;

            labelInfo_LogFileName.Text = _plot_logger_enable ? ExcelFilePath : na;
        }

        /// <summary>
        /// ASCII text held in words registers from reg (Scan.registers_to_string).
        /// </summary>
        private string info_read_string(ushort reg, int words)
        {
            ushort[] buffer = new ushort[words];
            if (!Modbus_Poll.modbus.ReadUInt16(ThmFactoryControl.unitTargetStationID, reg, (ushort)words, ref buffer))
            {
                return get_local_string("Info_NA");
            }
            return Scan.registers_to_string(buffer);
        }

        /// <summary>
        /// words registers from reg as a list; 0xFFFF entries show Info_NA.
        /// </summary>
        private string info_read_words(ushort reg, int words)
        {
            ushort[] buffer = new ushort[words];
            if (!Modbus_Poll.modbus.ReadUInt16(ThmFactoryControl.unitTargetStationID, reg, (ushort)words, ref buffer))
            {
                return get_local_string("Info_NA");
            }
            return ushort_array_to_string(buffer, 0);
        }
        #endregion

        /// <summary>
        /// Closing the window: polling and logging stop, the [MB] settings are saved with the
        /// port state, and the port is closed.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            timerDisplay.Stop();
            display_timer_enable = false;
            plot_log_close();
            ini_write_modbus_all(ThmFactoryControl.portOpen);
            Modbus_Poll.modbus.Close();
            ThmFactoryControl.portOpen = false;
        }
    }
}
