/*
 * Handles the settings page of the main form: it writes the device's serial settings, reads,
 * writes, loads and saves a menu configuration block, turns that block into a readable summary,
 * and drives factory calibration of the analog outputs and a relay. The menu block comes from the
 * device or from a .dat file into the ushort array dpm_menu_config_block_backup, which is copied
 * word by word into menu_config_block. dpm_menu_block_explain then reads fields from
 * menu_config_block by offset, fills the summary text box, and stores the Modbus ID, baud, parity
 * and stop-bit values in form fields. The menu write handler later uses those fields to
 * reconfigure the serial link. DAC calibration keeps its state in ChOutputPointIdx,
 * ChOutputChannelIdx and factoryCalibDacPointCount, and FactoryDacButtonControl uses 100 to reset
 * all channels, -1 to disable them, and 0..3 to drive one channel.
 */
using System;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Management;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;


namespace DPM
{
    public partial class FormMain
    {
        /// <summary>
        /// Writes the station ID, baud index and frame index chosen in the controls to the device,
        /// then chooses one of three outcomes. If nothing changed, it does nothing more. If the
        /// rate or frame text changed, it closes the port, stores new port settings and reopens. If
        /// only the ID changed and the device reports primary mode, it switches the polling ID
        /// without reopening. The status label is updated in every path except the first return and
        /// a declined override.
        /// </summary>
        private void buttonSettingApply_Click(object sender, EventArgs e)
        {
            // Without an open port nothing can be written, so the method returns without changing
            // the status text.
            if (!ThmFactoryControl.portOpen)
                return;
            /** Apply serial protocol change if any **/
            ushort uiID = 1;
            ushort uiBaud = 0;
            ushort uiFrame = 0;
            // The combo boxes' SelectedIndex values are sent as codes, not their visible text. The
            // frame index is also used below to index the parity and stop-bit tables, so the combo
            // order must match those tables.
            uiID = (ushort)numericUpDownDeviceID.Value;
            uiBaud = (ushort)comboBoxDeviceBaudRate.SelectedIndex;
            uiFrame = (ushort)comboBoxDeviceFrameType.SelectedIndex;
            /** Check ID override in secondary mode **/
            ushort DataShareStatus = 0;
            // Bit 0 of the manufacturing register is used as the primary-mode flag. The user is
            // asked to confirm an ID change only when the read succeeds and the bit is clear. If
            // the read fails, DataShareStatus stays 0, no prompt appears, and the new ID is not
            // stored locally in either branch below.
            if (Modbus_Poll.modbus.ReadSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.manufacturing, ref DataShareStatus) && ((DataShareStatus & 0x1) == 0))
            {
                if (ThmFactoryControl.unitTargetStationID != uiID)
                {
                    bool ans = QueryAction(get_local_string("Data_Check"), get_local_string("Fat_ID_Override"));
                    if (ans == false && ans == false)
                    {
                        // Declining stops before anything is written to the device.
                        ThmFactoryControl.ctrlStatus = get_local_string("User_Break"); updateStatusLabel(); return;
                    }
                }
            }
            /** Write DPM Serial Protocol Setting **/
            if (ThmFactoryControl.gth_write_setting(uiID, uiBaud, uiFrame))
            {
                /** Apply serial protocol change if any **/
                int rate = Convert.ToInt32(comboBoxDeviceBaudRate.Text);
                // The rate is parsed from the combo text, so Convert.ToInt32 throws if that text
                // is not a number. The frame type is compared as its displayed text.
                String type = comboBoxDeviceFrameType.Text;
                if ((ThmFactoryControl.unitTargetStationID == uiID)
                    && (ThmFactoryControl.portRate == rate)
                    && (ThmFactoryControl.portDataType == type))
                {
                    /** Skip if nothing changed **/
                }
                else if ((ThmFactoryControl.portRate != rate) || (ThmFactoryControl.portDataType != type))
                {
                    /** Change all serial protocol using openToolStripMenuItem_Click() **/
                    timerDisplay.Stop();
                    // The port is closed here so that the new rate, parity and stop bits take
                    // effect when the open handler runs again below.
                    Modbus_Poll.modbus.Close();
                    ThmFactoryControl.portOpen = Modbus_Poll.modbus.IsOpen();
                    /** Save ID if applicable **/
                    if ((DataShareStatus & 0x1) != 0) // Only primary can override ID
                        ThmFactoryControl.unitTargetStationID = (byte)uiID;
                    // The two tables map the frame index to parity and stop bits in pairs: 0
                    // None/1, 1 None/2, 2 Even/1, 3 Even/2, 4 Odd/1, 5 Odd/2. For example, index 3
                    // gives Even parity with two stop bits. This equals index = 2*parity +
                    // stopbit, the same formula the menu write handler uses.
                    Parity[] serial_parity = new Parity[] { Parity.None, Parity.None, Parity.Even, Parity.Even, Parity.Odd, Parity.Odd };
                    StopBits[] serial_stopbits = new StopBits[] { StopBits.One, StopBits.Two, StopBits.One, StopBits.Two, StopBits.One, StopBits.Two };
                    // The last-used ID is updated together with the current one, so both refer to
                    // the same station after the reopen.
                    ThmFactoryControl.unitTargetStationID_Last = ThmFactoryControl.unitTargetStationID;
                    ThmFactoryControl.portRate = rate;
                    ThmFactoryControl.portDataType = type;
                    ThmFactoryControl.portParity = serial_parity[uiFrame];
                    ThmFactoryControl.portStopBits = serial_stopbits[uiFrame];
                    // Reopens the port through the menu handler with the settings just stored,
                    // passing null for sender and args.
                    openToolStripMenuItem_Click(null, null);
                }
                else if ((ThmFactoryControl.unitTargetStationID != uiID) && ((DataShareStatus & 0x1) == 1))
                {
                    /** Primary Mode Polling Station ID override , bypass the serial port close/open process **/
                    timerDisplay.Stop();
                    // Both the current and last station IDs take the new value while the port
                    // stays open with unchanged settings.
                    ThmFactoryControl.unitTargetStationID_Last = ThmFactoryControl.unitTargetStationID = (byte)uiID;
                    // A short pause comes before the menu block is read back from the newly
                    // addressed station.
                    Thread.Sleep(50);
                    // Re-reading the menu block refreshes the hex dump in the summary box from the
                    // new station.
                    buttonSetting_Menu_Read_Click(null, null);
                    // Restarts the display timer stopped above, now polling the new ID.
                    timerDisplay_Enable();
                    /** Store new configuration to INI file. **/
                    ini_write_modbus_all(ThmFactoryControl.portOpen);
                }
                // This status is reported whenever the device write succeeded, including the case
                // where nothing changed locally.
                ThmFactoryControl.ctrlStatus = "Write Setting";
            }
            else
            {
                ThmFactoryControl.ctrlStatus = "Write Setting Error";
            }
            updateStatusLabel();
        }
        /// <summary>
        /// Unlocks factory access, then reads the menu block into dpm_menu_config_block_backup.
        /// Because of short-circuit evaluation, the read is not attempted if the unlock fails. On
        /// success the box shows a raw hex dump rather than the decoded summary, and
        /// menu_config_block is not updated here. Any failure shows an error dialog.
        /// </summary>
        private void buttonSetting_Menu_Read_Click(object sender, EventArgs e)
        {
            if (ThmFactoryControl.portOpen == false)
                return;

            if (ThmFactoryControl.gth_factory_unlock()
            && ThmFactoryControl.dpm_menu_config_block_read(ref dpm_menu_config_block_backup))
            {
                textBoxMenu_Info.Text = "";
                int counter = 0;
                for (int x = 0; x < dpm_menu_config_block_backup.Length; x++) {
                    // Each 16-bit word is shown low byte first. For example, word 0x1234 becomes
                    // "0x34,0x12,".
                    byte[] bytedata = { (byte)dpm_menu_config_block_backup[x], (byte)(dpm_menu_config_block_backup[x] >> 8) };
                    textBoxMenu_Info.Text += "0x" + bytedata[0].ToString("X2") + ",0x" + bytedata[1].ToString("X2") + ",";
                    // Starts a new line after every fifth word, so each row shows ten bytes.
                    if (++counter >= 5) { counter = 0; textBoxMenu_Info.Text += "\r\n"; }
                }
                // Clears any file name shown in the title by the open handler, since the data now
                // comes from the device.
                label20.Text = "Configuration Brief";
                return;
            }
            AckAction("Error", "Read Menu Block Failure");
        }
        /// <summary>
        /// Writes the held block to the device after a factory unlock. On success it mirrors the
        /// block into menu_config_block and re-explains it, which refreshes ModbusID, ModbusBaud,
        /// ModbusParity and ModbusStopBit from the block just written. It then reboots the device,
        /// copies those protocol values into the setting controls and resets the local serial
        /// protocol to match. Unlock or write failure shows an error dialog.
        /// </summary>
        private void buttonSetting_Menu_Write_Click(object sender, EventArgs e)
        {
            if (ThmFactoryControl.portOpen == false)
                return;

            if (ThmFactoryControl.gth_factory_unlock())
            {
                ushort uiCommStatus = 0;
                bool checkRestOnDone = true;
                // When this read fails, checkRestOnDone keeps its default of true. Otherwise it is
                // true only when bit 0 of the register is clear.
                if (Modbus_Poll.modbus.ReadSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.manufacturing, ref uiCommStatus))
                    checkRestOnDone = ((uiCommStatus & 0x1) == 0);
                /** Write new configuration **/
                if (ThmFactoryControl.dpm_menu_config_block_write(dpm_menu_config_block_backup))
                {
                    for (int x = 0; x < dpm_menu_config_block_backup.Length; x++)
                    {
                        // Word x is stored at byte offset 2x of menu_config_block, so word 3 goes
                        // to offset 6.
                        menu_config_block.Set(x * 2, (dpm_menu_config_block_backup[x]));
                    }
                    // Reset Title Info.
                    label20.Text = "Configuration Brief";
                    // The explain step runs before the protocol section below because it sets the
                    // Modbus fields read there. If it throws partway, those fields keep the values
                    // from an earlier run.
                    dpm_menu_block_explain();
                    //** Reboot
                    ThmFactoryControl.fts_factory_command(0xC003, 0);

                    // dpm_menu_block_explain sets ModbusType to RTU whenever it reaches its
                    // protocol section, so this branch depends on that run.
                    if (ModbusType == ModbusFrameType.MODBUS_RTU)
                    {
                        numericUpDownDeviceID.Value = ModbusID;
                        comboBoxDeviceBaudRate.SelectedIndex = ModbusBaud;
                        // Rebuilds the frame index from the block's codes as stop bit + 2 ×
                        // parity. For example, parity 1 (EVEN) with stop-bit code 1 gives index 3,
                        // which is the same layout as the tables in the apply handler.
                        int ModbusImgFrameType = ModbusStopBit;
                        ModbusImgFrameType += 2 * ModbusParity;
                        comboBoxDeviceFrameType.SelectedIndex = ModbusImgFrameType;
                        // A short pause comes after the reboot command before the local port is
                        // reconfigured.
                        Thread.Sleep(20);
                        menu_reset_serial_protocol(ModbusID, ModbusBaud, ModbusParity, ModbusStopBit, checkRestOnDone);
                    }
                    return;
                }
            }
            // Reached when the unlock fails or the block write fails.
            AckAction("Error", "Write Menu Block Failure");
        }
        /// <summary>
        /// Loads a .dat file holding one little-endian ushort per block word followed by one ushort
        /// CRC from CalcCRC, the layout the save handler writes. The held block is replaced only
        /// when the CRC matches, so a bad file leaves the previous block in place. Nothing is sent
        /// to the device here.
        /// </summary>
        private void buttonSetting_Menu_Open_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            openFileDialog1.InitialDirectory = Directory.GetCurrentDirectory();
            openFileDialog1.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";
            openFileDialog1.FilterIndex = 1;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.CheckFileExists = true;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // Disposing the BinaryReader also closes the FileStream it wraps.
                using (BinaryReader reader = new BinaryReader(new FileStream(openFileDialog1.FileName, FileMode.Open)))
                {
                    // The file must hold at least as many words as the current block; any bytes
                    // after the CRC word are not read.
                    ushort[] block = new ushort[dpm_menu_config_block_backup.Length];
                    for (int x = 0; x < block.Length; x++)
                    {
                        block[x] = reader.ReadUInt16();
                    }
                    // The CRC is computed over the words just read and compared with the trailing
                    // word.
                    if (Modbus_Poll.modbus.CalcCRC(block) == reader.ReadUInt16())
                    {
                        block.CopyTo(dpm_menu_config_block_backup, 0);
                        String fileName = System.IO.Path.GetFileName(openFileDialog1.FileName);
                        for (int x = 0; x < dpm_menu_config_block_backup.Length; x++)
                        {
                            menu_config_block.Set(x * 2, (dpm_menu_config_block_backup[x]));
                        }
                        // The title shows the file name so the summary's source is visible until
                        // the next device read.
                        label20.Text = "Configuration Brief (" + fileName + ")";
                        dpm_menu_block_explain();
                    }
                    else
                    {
                        AckAction("Error", "Menu Block CRC Error");
                    }
                }
            }
        }
        /// <summary>
        /// Loads a block file by path, using the same format and CRC check as the open handler.
        /// When the CRC matches, it immediately writes the block to the device through the menu
        /// write handler. That handler returns silently if the port is closed. The summary title is
        /// not changed here.
        /// </summary>
        private void functionSetting_Menu_Open(String FileName)
        {
            using (BinaryReader reader = new BinaryReader(new FileStream(FileName, FileMode.Open)))
            {
                ushort[] block = new ushort[dpm_menu_config_block_backup.Length];
                for (int x = 0; x < block.Length; x++)
                {
                    block[x] = reader.ReadUInt16();
                }
                if (Modbus_Poll.modbus.CalcCRC(block) == reader.ReadUInt16())
                {
                    block.CopyTo(dpm_menu_config_block_backup, 0);
                    for (int x = 0; x < dpm_menu_config_block_backup.Length; x++)
                    {
                        menu_config_block.Set(x * 2, (dpm_menu_config_block_backup[x]));
                    }
                    dpm_menu_block_explain();
                    /** Write setting **/
                    buttonSetting_Menu_Write_Click(null, null);
                }
                else
                {
                    AckAction("Error", "Menu Block CRC Error");
                }
            }
        }
        /// <summary>
        /// Saves the held block in the same format the open handlers expect: each word written
        /// little-endian, then the CRC of all words. The saved data is whatever the array holds at
        /// that moment, whether from a device read or a loaded file.
        /// </summary>
        private void buttonSetting_Menu_Save_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.InitialDirectory = Directory.GetCurrentDirectory();
            saveFileDialog1.Filter = "dat files (*.dat)|*.dat|All files (*.*)|*.*";
            saveFileDialog1.FilterIndex = 1;
            saveFileDialog1.RestoreDirectory = true;
            saveFileDialog1.CheckFileExists = false;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // File.Create truncates an existing file of the same name.
                BinaryWriter writer = new BinaryWriter(File.Create(saveFileDialog1.FileName));
                for (int x = 0; x < dpm_menu_config_block_backup.Length; x++)
                {
                    writer.Write(dpm_menu_config_block_backup[x]);
                }
                writer.Write(Modbus_Poll.modbus.CalcCRC(dpm_menu_config_block_backup));
                writer.Close();
            }
        }
        /// <summary>
        /// Maps a decimal-point code to a display pattern. For example, 2 gives "XXX.XX". Codes
        /// outside 0..4 throw IndexOutOfRangeException, which dpm_menu_block_explain catches.
        /// </summary>
        private String makeDecPosString(int DP)
        {
            string[] StrMap_DecPos = { "XXXXX", "XXXX.X", "XXX.XX", "XX.XXX", "X.XXXX" };
            return StrMap_DecPos[DP];
        }
        /// <summary>
        /// Maps a unit code from 0 to 6 to its label. Other codes throw IndexOutOfRangeException.
        /// </summary>
        private String makeUnitRateString(int UNIT_R)
        {
            string[] StrMap_UnitRate = { "m/s", "ft/s", "liter/m", "m³/h", "m³/m", "°C", "°F" };
            return (StrMap_UnitRate[UNIT_R]);
        }
        /// <summary>
        /// Scales the raw integer limits down by 10^DP and formats them with DP decimals. For
        /// example, DP=2, lower=-150 and upper=25000 give "-1.50..250.00". ToString uses the
        /// current culture's decimal separator.
        /// </summary>
        private String makeRangeString(int DP, double lower, double upper)
        {
            String fmt = "F" + DP.ToString();
            int div = System.Convert.ToInt32(Math.Pow(10, DP));
            lower /= div;
            upper /= div;
            return (lower.ToString(fmt) + ".." + upper.ToString(fmt));
        }
        /// <summary>
        /// Same scaling as the overload above, with the unit label appended directly after the
        /// upper limit with no space.
        /// </summary>
        private String makeRangeString(int DP, double lower, double upper, byte unit)
        {
            String fmt = "F" + DP.ToString();
            int div = System.Convert.ToInt32(Math.Pow(10, DP));
            lower /= div;
            upper /= div;
            return (lower.ToString(fmt) + ".." + upper.ToString(fmt) + makeUnitRateString(unit));
        }
        /// <summary>
        /// Scales one raw value by 10^DP. For example, DP=1 and value=235 give "23.5".
        /// </summary>
        private String makeValueString(int DP, double value)
        {
            String fmt = "F" + DP.ToString();
            int div = System.Convert.ToInt32(Math.Pow(10, DP));
            value /= div;
            return value.ToString(fmt);
        }
        /// <summary>
        /// Maps a connection code 0..2 to "2W", "3W" or "4W".
        /// </summary>
        private String makeConnectionString(int CONN)
        {
            string[] StrMap_CONN = { "2W", "3W", "4W" };
            return (StrMap_CONN[CONN]);
        }
        /// <summary>
        /// Builds a two-line protocol text. For example, ("9600", 1, 0) gives "9600 BPS, EVEN
        /// Parity Check" and then "1 Stop Bit(s)".
        /// </summary>
        private String makeProtocolString(String rate, int PCHK, int SBIT)
        {
            String[] strPCHK = { "NONE", "EVEN", "ODD" };
            String[] strSBIT = { "1", "2" };
            return rate + " BPS, " + strPCHK[PCHK] + " Parity Check,\r\n" + strSBIT[SBIT] + " Stop Bit(s)";
        }
        /// <summary>
        /// Formats one relay's settings as an indented multi-line block. ACTx 0 shows HI.AL and any
        /// other value shows LO.AL. ERRx values above 3 leave the ERR field empty. The delays are
        /// printed as plain seconds.
        /// </summary>
        private String makeRelayString(int ID, byte DP, byte RELU, byte RELx, int SETP, byte ACTx,
            int HYSx, byte ERRx, UInt16 ONDE, UInt16 OFDE)
        {
            String retString = "RELAY" + ID.ToString() + Environment.NewLine;
            retString = retString + "  ACT =" + ((ACTx == 0) ? "HI.AL" : "LO.AL") + Environment.NewLine;
            String strUNIT;
            // A RELU of 0 forces one decimal place and a percent sign. For example, a setpoint of
            // 755 shows as "75.5%". Any other RELU keeps the DP passed in and shows no unit.
            if (RELU == 0)
            {
                DP = 1;
                strUNIT = "%";
            }
            else
            {
                strUNIT = "";
            }
            String strERRx = "";
            switch (ERRx)
            {
                case 0:
                    strERRx = "HOLD";
                    break;
                case 1:
                    strERRx = "ACTIVATE";
                    break;
                case 2:
                    strERRx = "DEACTIVATE";
                    break;
                case 3:
                    strERRx = "DON'T CARE";
                    break;
            }
            // The setpoint and hysteresis share the same DP and unit choice.
            retString = retString + "  SETP=" + makeValueString(DP, SETP) + strUNIT + Environment.NewLine;
            retString = retString + "  HYS =" + makeValueString(DP, HYSx) + strUNIT + Environment.NewLine;
            retString = retString + "  ERR =" + strERRx + Environment.NewLine;
            retString = retString + "  ONDE=" + ONDE.ToString() + " Second(s)\r\n";
            retString = retString + "  OFDE=" + OFDE.ToString() + " Second(s)\r\n";
            return retString;
        }
        /// <summary>
        /// Builds the readable summary of menu_config_block and also updates form state used
        /// elsewhere. That state covers the measurement formats, the relay decimal and function,
        /// the linearization buffers and counts, the offset unit indices and decimals, and the
        /// Modbus protocol fields. It also reads the linearization tables and an offset register
        /// from the device, so it talks to the device even when the block came from a file. Any
        /// exception returns before the text box or buttons change, but fields set before the throw
        /// keep their new values.
        /// </summary>
        private void dpm_menu_block_explain()
        {
            //  Convert Menu Configuration Block to User readable string.
            String expStr = "";
            try
            {
                byte ch1Unit; menu_config_block.Get(Offset.CH1, out ch1Unit);
                byte ch1DP; menu_config_block.Get(Offset.DECP1, out ch1DP);
                int ch1Lower; menu_config_block.Get(Offset.DILO1, out ch1Lower);
                int ch1Upper; menu_config_block.Get(Offset.DIHI1, out ch1Upper);
                byte ch1Resp; menu_config_block.Get(Offset.RESP1, out ch1Resp);
                /** Display for CH1 **/
                expStr = expStr + "=== CHANNEL 1 ===\r\n";
                // output_unit_list is indexed directly by the channel's unit code.
                expStr = expStr + "MEASURES " + output_unit_list[ch1Unit] + Environment.NewLine;
                expStr = expStr + "DEC.P=" + makeDecPosString(ch1DP) + Environment.NewLine;
                expStr = expStr + "RANGE=" + makeRangeString(ch1DP, ch1Lower, ch1Upper) + Environment.NewLine;
                expStr = expStr + "RESP=" + ch1Resp.ToString() + Environment.NewLine;

                // Stores the channel's format string, for example "F3" for three decimals.
                meas_ch1_fmt = "F" + ch1DP.ToString();
                byte ch2Unit; menu_config_block.Get(Offset.CH2, out ch2Unit);
                byte ch2DP; menu_config_block.Get(Offset.DECP2, out ch2DP);
                int ch2Lower; menu_config_block.Get(Offset.DILO2, out ch2Lower);
                int ch2Upper; menu_config_block.Get(Offset.DIHI2, out ch2Upper);
                byte ch2Resp; menu_config_block.Get(Offset.RESP2, out ch2Resp);
                /** Display for CH2 **/
                expStr = expStr + "=== CHANNEL 2 ===\r\n";
                expStr = expStr + "MEASURES " + output_unit_list[ch2Unit] + Environment.NewLine;
                expStr = expStr + "DEC.P=" + makeDecPosString(ch2DP) + Environment.NewLine;
                expStr = expStr + "RANGE=" + makeRangeString(ch2DP, ch2Lower, ch2Upper) + Environment.NewLine;
                expStr = expStr + "RESP=" + ch2Resp.ToString() + Environment.NewLine;

                meas_ch2_fmt = "F" + ch2DP.ToString();
                /** **/
                byte outputTotalizerDP = 0;
                // Without a totalizer this section is skipped, and outputTotalizerDP stays 0 for
                // the relay's TOTAL function below.
                if (ThmFactoryControl.unitOutputTotalizer)
                {
                    String[] StrMap_Totalizer = { "m³", "liter", "mL", "ft³", "inch³", "gallon,us", "gallon,uk" };
                    menu_config_block.Get(Offset.DECP_T, out outputTotalizerDP);
                    byte outputTotalizerU; menu_config_block.Get(Offset.TOTAL, out outputTotalizerU);
                    // output_relay_range_decimal is updated only when the unit has a totalizer.
                    output_relay_range_decimal = outputTotalizerDP;
                    expStr = expStr + "=== TOTALIZER ===\r\n";
                    expStr = expStr + "DEC.P=" + makeDecPosString(outputTotalizerDP) + Environment.NewLine;
                    expStr = expStr + "UNIT=" + StrMap_Totalizer[outputTotalizerU] + Environment.NewLine;
                }
                if (ThmFactoryControl.unitEnableOutput1)
                {
                    // A TYPE_AO of 0 selects the current output, and any other value selects
                    // voltage.
                    byte outputDacMap; menu_config_block.Get(Offset.TYPE_AO, out outputDacMap);
                    expStr = expStr + "=== AOUT ===\r\n";
                    String strErrorAlarm = "";
                    if (outputDacMap == 0)
                    {
                        expStr = expStr + "AOUT=CURR" + Environment.NewLine;
                        byte outputAoRange; menu_config_block.Get(Offset.RANG_OA, out outputAoRange);
                        byte outputErrorAlarm; menu_config_block.Get(Offset.ERR_AO, out outputErrorAlarm);
                        expStr = expStr + "RANGE=";
                        // The default case comes first, so any code other than 1 shows as 0..20.
                        switch (outputAoRange)
                        {
                            default:
                                expStr += "0..20";
                                break;
                            case 1:
                                expStr += "4..20";
                                break;
                        }
                        expStr += "mA\r\n";
                        strErrorAlarm = "O.ERR=";
                        // An error alarm level is shown only for current output; in the voltage
                        // branch strErrorAlarm stays empty.
                        switch (outputErrorAlarm)
                        {
                            default:
                                strErrorAlarm += "23mA";
                                break;
                            case 1:
                                strErrorAlarm += "3.5mA";
                                break;
                            case 2:
                                strErrorAlarm += "0mA";
                                break;
                            case 3:
                                strErrorAlarm += "None";
                                break;
                        }
                        strErrorAlarm += "\r\n";
                    }
                    else
                    {

                        expStr = expStr + "AOUT=VOLT" + Environment.NewLine;
                        byte outputAoRange; menu_config_block.Get(Offset.RANG_OV, out outputAoRange);
                        // Codes outside 1..4 show as the default 0..10 range.
                        switch (outputAoRange)
                        {
                            default:
                                expStr += "0..10";
                                break;
                            case 1:
                                expStr += "0..1";
                                break;
                            case 2:
                                expStr += "0..5";
                                break;
                            case 3:
                                expStr += "1..5";
                                break;
                            case 4:
                                expStr += "2..10";
                                break;
                        }
                        expStr += "V\r\n";
                    }
                    expStr += strErrorAlarm;
                    // The output mapping is shown with channel 1's decimal places and limits.
                    expStr = expStr + "OUT=" + makeRangeString(ch1DP, ch1Lower, ch1Upper) + Environment.NewLine;
                }
                if (ThmFactoryControl.unitEnableOutput2)
                {
                    expStr = expStr + "=== RELAY ===\r\n";
                    byte outputRelayFunc; menu_config_block.Get(Offset.FUN_R1, out outputRelayFunc);
                    byte outputRelayActiveDP, outputRelayError, outputRelayActive;
                    int outputRelaySetpoint, outputRelayHysteresis;
                    // The relay unit is fixed at 1, so makeRelayString never takes its percent
                    // branch here, and values show with the selected decimal places and no unit.
                    byte outputRelayUnit = 1;
                    byte outputRelayUnit2 = 1;
                    ushort outputRelayResetONDE;
                    ushort outputRelayResetOFDE;
                    // Function 0 is RATE, which uses channel 2's decimal places and the rate
                    // setpoint and hysteresis offsets. Any other value is TOTAL, which uses the
                    // totalizer decimal places and the totalizer offsets.
                    if (outputRelayFunc == 0)
                    {
                        expStr = expStr + "FUNCTION=RATE" + Environment.NewLine;
                        outputRelayActiveDP = ch2DP;
                        menu_config_block.Get(Offset.SP_R1, out outputRelaySetpoint);
                        menu_config_block.Get(Offset.HYS_R1, out outputRelayHysteresis);
                        output_relay_function_rate = true;
                    }
                    else
                    {
                        expStr = expStr + "FUNCTION=TOTAL" + Environment.NewLine;
                        outputRelayActiveDP = outputTotalizerDP;
                        menu_config_block.Get(Offset.SP_T1, out outputRelaySetpoint);
                        menu_config_block.Get(Offset.HYS_T1, out outputRelayHysteresis);
                        output_relay_function_rate = false;
                    }
                    menu_config_block.Get(Offset.ALM_R1, out outputRelayActive);
                    menu_config_block.Get(Offset.ERR_R1, out outputRelayError);
                    menu_config_block.Get(Offset.ON_R1, out outputRelayResetONDE);
                    menu_config_block.Get(Offset.OFF_R1, out outputRelayResetOFDE);
                    expStr = expStr + makeRelayString(1, outputRelayActiveDP, outputRelayUnit, outputRelayUnit2, outputRelaySetpoint, 
                        outputRelayActive, outputRelayHysteresis, outputRelayError, outputRelayResetONDE, outputRelayResetOFDE);
                }

                /** Display for Linearization **/
                byte outputLinearization; menu_config_block.Get(Offset.LINE, out outputLinearization);
                expStr = expStr + "=== LINEARIZATION ===\r\n";
                expStr += "LINEARIZATION=";
                switch (outputLinearization)
                {
                    default:
                        expStr += "Off";
                        break;
                    case 1:
                        expStr += "Interpolation";
                        break;
                }
                expStr += "\r\n";
                // Table 1 is read only when linearization is 1, and short-circuit evaluation skips
                // both ten-float reads otherwise. A failed read skips the listing.
                if ((outputLinearization == 1)
                    && (Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.LINEAR1_input, 10, ref InterPointsInput1))
                    && (Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.LINEAR1_output, 10, ref InterPointsOutput1)))
                {
                    int xPoints, yPoints;
                    /* Cal valid points */
                    for (xPoints = yPoints = 0; xPoints < 10; xPoints++)
                    {
                        // A point counts only when both its input and output are not NaN.
                        if ((float.IsNaN(InterPointsInput1[xPoints]) == false) && (float.IsNaN(InterPointsOutput1[xPoints]) == false))
                            yPoints++;
                    }
                    InterPointsCount1 = yPoints;
                    /* Move to display buffer */
                    BufferToTable();
                    /* Display Readback Values */
                    for (xPoints = 0; xPoints < yPoints; xPoints++)
                    {
                        String indexStr = (xPoints).ToString();
                        expStr = expStr + "  X" + indexStr + "=" + InterPointsInput1[xPoints].ToString() + (", Y" + indexStr + "=" + InterPointsOutput1[xPoints].ToString() + Environment.NewLine);
                    }
                }
                // Because outputAOepoch is set to 1, the second table is read on every call,
                // whatever the linearization setting. Its points are listed under the same heading
                // after table 1's points.
                byte outputAOepoch = 1;
                /* Display Readback Values */
                if ((outputAOepoch == 1)
                    && (Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.LINEAR2_input, 10, ref InterPointsInput2))
                    && (Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.LINEAR2_output, 10, ref InterPointsOutput2)))
                {
                    int xPoints, yPoints;
                    /* Cal valid points */
                    for (xPoints = yPoints = 0; xPoints < 10; xPoints++)
                    {
                        if ((float.IsNaN(InterPointsInput2[xPoints]) == false) && (float.IsNaN(InterPointsOutput2[xPoints]) == false))
                            yPoints++;
                    }
                    InterPointsCount2 = yPoints;
                    /* Move to display buffer */
                    BufferToTable();
                    /* Display Readback Values */
                    for (xPoints = 0; xPoints < yPoints; xPoints++)
                    {
                        String indexStr = (xPoints).ToString();
                        expStr = expStr + "  X" + indexStr + "=" + InterPointsInput2[xPoints].ToString() + (", Y" + indexStr + "=" + InterPointsOutput2[xPoints].ToString() + Environment.NewLine);
                    }
                }
                /** Display for Offset, LowCut, and Temperature Offset **/
                int outputOffsetFlow; menu_config_block.Get(Offset.OFST_F, out outputOffsetFlow);
                int outputOffsetTemp; menu_config_block.Get(Offset.OFST_T, out outputOffsetTemp);
                int outputLowCut; menu_config_block.Get(Offset.LOWC, out outputLowCut);
                ushort regData = 0;
                byte outputOffsetFlowDP = 1, outputOffsetTempDP = 1;
                byte outputOffsetFlowIndex = 0, outputOffsetTempIndex = 6; 
                String outputOffsetFlowUnit = "", outputOffsetTempUnit = "";
                // The readback word packs four 4-bit fields, lowest first: flow unit index,
                // temperature unit index, flow decimals and temperature decimals. For example,
                // 0x2163 gives flow index 3, temperature index 6, flow DP 1 and temperature DP 2.
                // If the readback fails, both DPs stay 1, the indices stay 0 and 6, and no unit
                // text is shown.
                if (ThmFactoryControl.fts_factory_command_readback((ushort)FTS_Registers.PhysLayer_OutputOffset_RATE, 0, ref regData))
                {
                    outputOffsetFlowIndex = (byte)(regData & 0xF); regData >>= 4;
                    outputOffsetTempIndex = (byte)(regData & 0xF); regData >>= 4;
                    outputOffsetFlowDP = (byte)(regData & 0xF); regData >>= 4;
                    outputOffsetTempDP = (byte)(regData & 0xF);
                    outputOffsetFlowUnit = " " + output_unit_list[outputOffsetFlowIndex];
                    outputOffsetTempUnit = " " + output_unit_list[outputOffsetTempIndex];
                }
                expStr = expStr + "=== OFFSET ===\r\n";
                expStr = expStr + "FLOW=" + makeValueString(outputOffsetFlowDP, outputOffsetFlow) + outputOffsetFlowUnit + Environment.NewLine;
                expStr = expStr + "TEMPERATURE=" + makeValueString(outputOffsetTempDP, outputOffsetTemp) + outputOffsetTempUnit + Environment.NewLine;
                // The low-cut value is scaled and labelled with the flow decimals and unit.
                expStr = expStr + "FLOW LOW-CUT=" + makeValueString(outputOffsetFlowDP, outputLowCut) + outputOffsetFlowUnit + Environment.NewLine;
                // Stores the decoded offset units and decimals for use outside this summary.
                output_cfg_offset_rate_index = outputOffsetFlowIndex;
                output_cfg_offset_rate_decimal = outputOffsetFlowDP;
                output_cfg_offset_temperature_index = outputOffsetTempIndex;
                output_cfg_offset_temperature_decimal = outputOffsetTempDP;
                /** Display for Modbus **/
                String[] strBAUD = { "9600", "19200", "38400", "57600", "115200" };
                String[] strPCHK = { "NONE", "EVEN", "ODD" };
                String[] strSBIT = { "1", "2" };
                // The baud, parity and stop-bit codes index strBAUD, strPCHK and strSBIT directly,
                // so out-of-range codes throw and end the summary.
                byte modbusID, modbusBAUD, modbusPCHK, modbusSBIT;
                menu_config_block.Get(Offset.ID, out modbusID);
                menu_config_block.Get(Offset.BAUD, out modbusBAUD);
                menu_config_block.Get(Offset.PCHK, out modbusPCHK);
                menu_config_block.Get(Offset.STOP, out modbusSBIT);

                // Each run that reaches this point sets the frame type to RTU, which enables the
                // serial reset in the menu write handler.
                ModbusType = ModbusFrameType.MODBUS_RTU;
                ModbusID = modbusID;
                ModbusBaud = modbusBAUD;
                ModbusParity = modbusPCHK;
                ModbusStopBit = modbusSBIT;

                expStr = expStr + "=== PROTOCOL ===\r\n";
                expStr = expStr + "ID=" + modbusID.ToString() + Environment.NewLine;
                expStr = expStr + "BAUD=" + (strBAUD[modbusBAUD]) + Environment.NewLine;
                expStr = expStr + "P.CHK=" + (strPCHK[modbusPCHK]) + Environment.NewLine;
                expStr = expStr + "S.BIT=" + (strSBIT[modbusSBIT]) + Environment.NewLine;
                /** Display for Option **/
                String[] StrMap_Option = { "CH1", "CH2", "Factory Mode(ΔT)", "Factory Mode(CTA)" };
                byte line1Disp; menu_config_block.Get(Offset.DISP, out line1Disp);
                byte brightness; menu_config_block.Get(Offset.LIGHT, out brightness);
                expStr = expStr + "=== OPTION ===\r\n";
                // Display codes 0 and 1 also show a unit name, taken from output_unit_list at the
                // same index. Codes 2 and 3 show only their label.
                expStr = expStr + "LINE1 DISP=" + StrMap_Option[line1Disp];
                if(line1Disp <= 1) expStr = expStr + " (" + output_unit_list[line1Disp] + ")";
                expStr = expStr + Environment.NewLine;
                expStr = expStr + "BRIGHTNESS=LEVEL " + brightness.ToString() + Environment.NewLine;

                byte passEnable;
                expStr = expStr + "E.PASS=";
                menu_config_block.Get(Offset.PASS_EN, out passEnable);
                // The password is shown as a decimal number only when PASS_EN equals 1; any other
                // value shows NO.
                if (passEnable == 1)
                {
                    expStr = expStr + "YES\r\n";
                    UInt16 pass_word; menu_config_block.Get(Offset.PASS, out pass_word);
                    expStr = expStr + "PASSWORD=" + pass_word.ToString();
                }
                else
                {
                    expStr = expStr + "NO";
                }
            }
            catch (Exception)
            {
                return;
            }
            // The text box and the Write and Save buttons are updated only after the whole summary
            // has been built without an exception.
            textBoxMenu_Info.Text = expStr;
            this.buttonSetting_Menu_Write.Enabled = true;
            this.buttonSetting_Menu_Save.Enabled = true;
        }
        /// <summary>
        /// Drives the analog output calibration controls. The value 100 enables every channel
        /// button and the relay, sets the relay idle and marks all four point indices with 100. The
        /// value -1 disables everything. Values 0..3 highlight one channel/type button, set the
        /// localized labels, advance that channel's point index cyclically, and send the stored DAC
        /// value for that point to the device.
        /// </summary>
        private void FactoryDacButtonControl(int selected_id)
        {
            textBoxAnalogOutput.Clear();
            textBoxAnalogOutput.Focus();

            if (selected_id == 100)
            {
                buttonCh1Volt.Enabled = true;
                buttonCh1Curr.Enabled = true;
                buttonCh2Volt.Enabled = true;
                buttonCh2Curr.Enabled = true;
                buttonCh3Relay.Enabled = true;
                buttonCh3Relay.SetStateIdle();
                textBoxAnalogOutput.Enabled = true;
                // 100 marks a channel as not yet started. The next press increments it to 101, and
                // because that is at least the point count, it wraps to point 0.
                ChOutputPointIdx[0] = ChOutputPointIdx[1] = ChOutputPointIdx[2] = ChOutputPointIdx[3] = 100;
                return;
            }
            // All four buttons are reset to black before the selected one is turned red.
            buttonCh1Volt.ForeColor = buttonCh1Curr.ForeColor = buttonCh2Volt.ForeColor = buttonCh2Curr.ForeColor = Color.Black;
            // The index is stored before the switch, so it also records -1 when controls are
            // disabled.
            ChOutputChannelIdx = selected_id;
            switch (selected_id)
            {
                case 0:
                    labelAnalogOutput.Text = get_local_string("Fat_Input_OUT1V");
                    labelAnalogOutputUnit.Text = get_local_string("Fat_Unit_V");
                    buttonCh1Volt.ForeColor = Color.Red;
                    break;
                case 1:
                    labelAnalogOutput.Text = get_local_string("Fat_Input_OUT1C");
                    labelAnalogOutputUnit.Text = get_local_string("Fat_Unit_mA");
                    buttonCh1Curr.ForeColor = Color.Red;
                    break;
                case 2:
                    labelAnalogOutput.Text = get_local_string("Fat_Input_OUT2V");
                    labelAnalogOutputUnit.Text = get_local_string("Fat_Unit_V");
                    buttonCh2Volt.ForeColor = Color.Red;
                    break;
                case 3:
                    labelAnalogOutput.Text = get_local_string("Fat_Input_OUT2C");
                    labelAnalogOutputUnit.Text = get_local_string("Fat_Unit_mA");
                    buttonCh2Curr.ForeColor = Color.Red;
                    break;
                case -1:
                    buttonCh1Volt.Enabled = false;
                    buttonCh1Curr.Enabled = false;
                    buttonCh2Volt.Enabled = false;
                    buttonCh2Curr.Enabled = false;
                    buttonCh3Relay.Enabled = false;
                    buttonCh3Relay.SetStateIdle();
                    textBoxAnalogOutput.Enabled = false;
                    return;
            }
            /* Get current DAC value & update to display. */
            if (++ChOutputPointIdx[selected_id] >= ThmFactoryControl.factoryCalibDacPointCount)
            {
                ChOutputPointIdx[selected_id] = 0;
            }
            // CalibIdx2Channel and CalibIdx2Type translate the selection index into the device
            // channel and output type used by the DAC calls.
            ChOutputChannelDAC = ThmFactoryControl.gth_dac_calib_get_dac(CalibIdx2Channel[selected_id],
                CalibIdx2Type[selected_id], ChOutputPointIdx[selected_id]);
            if (ThmFactoryControl.gth_dac_calib_set_dac(CalibIdx2Channel[selected_id],
                CalibIdx2Type[selected_id], ChOutputChannelDAC) == false)
            {
                ThmFactoryControl.ctrlStatus = "Set Output Failed";
            }
            else
            {
                ThmFactoryControl.ctrlStatus = "Set Output (DAC=" + ChOutputChannelDAC.ToString() + ") Successful";
            }
            updateStatusLabel();
        }
        /// <summary>
        /// Both channel 1 indices are reset, so switching between channel 1 voltage and current
        /// always restarts at point 0. The channel 2 buttons keep cycling from where they were.
        /// </summary>
        private void buttonCh1Volt_Click(object sender, EventArgs e)
        {
            ChOutputPointIdx[0] = ChOutputPointIdx[1] = 100;
            FactoryDacButtonControl(0);
        }

        private void buttonCh1Curr_Click(object sender, EventArgs e)
        {
            ChOutputPointIdx[0] = ChOutputPointIdx[1] = 100;
            FactoryDacButtonControl(1);
        }

        private void buttonCh2Volt_Click(object sender, EventArgs e)
        {
            FactoryDacButtonControl(2);
        }

        private void buttonCh2Curr_Click(object sender, EventArgs e)
        {
            FactoryDacButtonControl(3);
        }

        /// <summary>
        /// Sends factory command 272 with 1 when the button is active and 0 otherwise. If the
        /// command fails, the button returns to idle, and the status label reports the result
        /// either way.
        /// </summary>
        private void buttonCh3Relay_Click(object sender, EventArgs e)
        {
            if (buttonCh3Relay.ActiveState)
            {
                if (ThmFactoryControl.fts_factory_command(272, 1))
                {
                    ThmFactoryControl.ctrlStatus = "Enable Relay Done";
                }
                else
                {
                    ThmFactoryControl.ctrlStatus = "Enable Relay FAIL";
                    buttonCh3Relay.SetStateIdle();
                }
            }
            else
            {
                if (ThmFactoryControl.fts_factory_command(272, 0))
                {
                    ThmFactoryControl.ctrlStatus = "Disable Relay Done";
                }
                else
                {
                    ThmFactoryControl.ctrlStatus = "Disable Relay FAIL";
                    buttonCh3Relay.SetStateIdle();
                }
            }
            updateStatusLabel();
        }

        /// <summary>
        /// Cycles the calibration point count upward and wraps to 1 after factoryCalibDacPointMax.
        /// For example, with a maximum of 5 the count goes 1, 2, 3, 4, 5, 1. The button text uses
        /// the singular key only for 1.
        /// </summary>
        private void buttonAnalogOutputCalibPoint_Click(object sender, EventArgs e)
        {
            /* Update number of calibrate point "1..5" */
            ThmFactoryControl.factoryCalibDacPointCount++;
            if (ThmFactoryControl.factoryCalibDacPointCount > ThmFactoryControl.factoryCalibDacPointMax)
            {
                ThmFactoryControl.factoryCalibDacPointCount = 1;
                buttonAnalogOutputCalibPoint.Text = get_local_string("Fat_1_Point");
            }
            else
            {
                buttonAnalogOutputCalibPoint.Text = ThmFactoryControl.factoryCalibDacPointCount.ToString() + " " + get_local_string("Fat_Plural_Point");
            }
        }


        /// <summary>
        /// Toggles DAC calibration mode on the device, and the click is ignored unless
        /// FatCalibModeID is -1. On entry the first channel is chosen from the unit's output flags:
        /// current and voltage give channel 0 and a maximum of 4, voltage only gives 0 and 1, and
        /// current only gives 1 and 2. With neither flag set, channel 0 is used and
        /// ChOutputChannelMax is left unchanged.
        /// </summary>
        private void buttonAnalogOutputCalib_Click(object sender, EventArgs e)
        {
            if (ThmFactoryControl.portOpen)
            {
                if (ThmFactoryControl.FatCalibModeID != -1)
                    return;
                /** Reverse DPM DAC Calibration status **/
                ThmFactoryControl.factoryCalibDacEnabled = !ThmFactoryControl.factoryCalibDacEnabled;
                if (ThmFactoryControl.factoryCalibDacEnabled)
                {
                    /** Request DPM Enter DAC Calibration Mode. **/
                    if (ThmFactoryControl.gth_factory_dac((byte)MODBUS.MODBUS_REG_MODE_SET_DAC))
                    {
                        ThmFactoryControl.ctrlStatus = "Enter DAC Mode";
                        // The point count cannot change while DAC mode is active; the button is
                        // re-enabled on exit.
                        buttonAnalogOutputCalibPoint.Enabled = false;
                        buttonAnalogOutputCalib.Text = get_local_string("Fat_Disable");
                        int firstEnableChannel = 0;
                        if (ThmFactoryControl.unitEnableAO_Current1 && ThmFactoryControl.unitEnableAO_Voltage1)
                        {
                            firstEnableChannel = 0; ChOutputChannelMax = 4;
                        }
                        else if (!ThmFactoryControl.unitEnableAO_Current1 && ThmFactoryControl.unitEnableAO_Voltage1)
                        {
                            firstEnableChannel = 0; ChOutputChannelMax = 1;
                        }
                        else if (ThmFactoryControl.unitEnableAO_Current1 && !ThmFactoryControl.unitEnableAO_Voltage1)
                        {
                            firstEnableChannel = 1; ChOutputChannelMax = 2;
                        }
                        ChOutputChannelIdx = firstEnableChannel;
                        // Resetting first makes the following selection start at point 0 and send
                        // that point's DAC value at once.
                        FactoryDacButtonControl(100);  // Reset Each ASK Control
                        FactoryDacButtonControl(ChOutputChannelIdx);
                    }
                    else
                    {
                        ThmFactoryControl.ctrlStatus = "Enter DAC Mode Error";
                        // Restores the flag so the mode and the button text stay in step after a
                        // failed entry.
                        ThmFactoryControl.factoryCalibDacEnabled = false;
                        SystemSounds.Beep.Play();
                    }
                }
                else
                {
                    /** Request DPM Exit DAC Calibration Mode, since the DAC Output would be lost. **/
                    if (ThmFactoryControl.gth_factory_dac((byte)MODBUS.MODBUS_REG_MODE_STANDARD))
                    {
                        ThmFactoryControl.ctrlStatus = "Exit DAC Mode";
                    }
                    else
                    {
                        ThmFactoryControl.ctrlStatus = "Exit DAC Mode Error";
                    }
                    // On exit the controls are restored whether or not the device accepted the
                    // request.
                    buttonAnalogOutputCalibPoint.Enabled = true;
                    // The -1 selection disables the channel buttons, the relay button and the
                    // value text box.
                    FactoryDacButtonControl(-1);
                    buttonAnalogOutputCalib.Text = get_local_string("Fat_Enable");
                    buttonAnalogOutputCalib.Focus();
                }
            }
            else
            {
                ThmFactoryControl.ctrlStatus = "Port Not Open";
            }
            updateStatusLabel();
        }
    }

}
