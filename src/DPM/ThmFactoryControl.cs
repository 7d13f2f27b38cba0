/*
 * The program's instrument-control layer. It keeps the state every form shares (serial port
 * settings, the target station, status text, the value-entry dialog's fields, the factory flags
 * and tables, the scan results) and does the factory operations on the instrument through
 * Modbus_Poll.modbus, on the register map of Regs: the command block at Regs.Main_Function
 * ([command, argument]; an answer is read back from Regs.Values), the RS-485 settings at
 * Regs.address485, the output blocks laid out as Regs.ch1_*, the menu block at Regs.Config_Block
 * and the DAC calibration areas Regs.OutVoltage* / OutCurrent*. The DAC calibration points are
 * kept in the INI file beside the program.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using Ini;

namespace DPM
{
    public static partial class ThmFactoryControl
    {
        #region Passwords of the About box
        public const string FACTORY_PASSWORD = "factory";
        public const string ADMIN_PASSWORD = "admin";
        #endregion

        #region Program state
        /// <summary>INI file of the program, beside the executable.</summary>
        public static string FileNameIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DPM.ini");

        /// <summary>Text shown in the status bar by FormMain.updateStatusLabel.</summary>
        public static string ctrlStatus = "";

        /// <summary>The main form, and a passing object (the Open/Close menu item for FormInterface).</summary>
        public static object objectFormMain;
        public static object objectTemp;

        /// <summary>Set when the serial setup dialog is cancelled.</summary>
        public static bool GeneralFlag;
        #endregion

        #region Serial port
        public static string portName = "COM1";
        public static int portRate = 9600;
        public static int portRateIndex = 0;
        public static string portDataType = "None-8Bit-1Stop";
        public static int frameTypeIndex = 0;
        public static Parity portParity = Parity.None;
        public static StopBits portStopBits = StopBits.One;
        /// <summary>Timeouts in ms (the setup dialog allows 100..1000).</summary>
        public static int portReadTimeout = 500;
        public static int portWriteTimeout = 500;
        /// <summary>Retries of a request (the setup dialog allows 0..5).</summary>
        public static int portMaxTrial = 3;
        public static bool port485 = true;
        public static bool portOpen = false;
        /// <summary>The port was open when the settings were last saved (reopen at start).</summary>
        public static bool unitConnect = false;
        public static byte unitTargetStationID = 1;
        /// <summary>Station polled last; -1 before the first poll.</summary>
        public static int unitTargetStationID_Last = -1;
        #endregion

        #region Unit outputs
        public static bool unitEnableOutput1 = true;
        public static bool unitEnableOutput2 = true;
        public static bool unitEnableAO_Voltage1 = true;
        public static bool unitEnableAO_Current1 = true;
        public static bool unitOutputTotalizer = false;
        public static ushort totalizerCurrentRateIndex = 0;
        /// <summary>Flow units computed from velocity times output_cfg_pipe_area_x_pf.</summary>
        public static bool output_cfg_velocity_based = false;
        public static float output_cfg_pipe_area_x_pf = 1f;
        #endregion

        #region Value-entry dialog (FormInput)
        public static string calInputTitle = "";
        public static string[] calInputQuantity = new string[] { "", "" };
        public static string[] calInputQuantityUnit = new string[] { "", "" };
        public static double[] calInputValue = new double[] { 0, 0 };
        /// <summary>Ask for two values instead of one.</summary>
        public static bool calInputx2 = false;
        /// <summary>The dialog was left without a value.</summary>
        public static bool calCancel = true;
        #endregion

        #region Factory
        public static bool factoryModeEnabled = false;
        public static bool adminEnabled = false;

        /// <summary>Number of points of a linear table.</summary>
        public const int CALIB_POINT = 10;

        /// <summary>
        /// Lower and upper error limits (%) of the test of the 14 ranges: AO current, voltage,
        /// current read-back; AI current, voltage; 0..15 kΩ, 0..7.5 kΩ, 0..350 Ω in 2, 3 and 4
        /// wires. Kept in the INI file [ErrTlb].
        /// </summary>
        public static double[] factoryTestErrorLower_Default = new double[]
        {
            -0.5, -0.5, -0.5, -0.5, -0.5, -0.5, -0.5, -0.5, -0.5, -0.5, -0.5, -0.5, -0.5, -0.5
        };
        public static double[] factoryTestErrorUpper_Default = new double[]
        {
            0.5, 0.5, 0.5, 0.5, 0.5, 0.5, 0.5, 0.5, 0.5, 0.5, 0.5, 0.5, 0.5, 0.5
        };
        /// <summary>Wire resistance of the test tool (Ω).</summary>
        public static double toolRwire = 0;

        /// <summary>The Factory tab's DAC calibration mode is on.</summary>
        public static bool factoryCalibDacEnabled = false;
        /// <summary>Points of a DAC calibration, 1..factoryCalibDacPointMax (the button starts at "1 Point").</summary>
        public static int factoryCalibDacPointCount = 1;
        public const int factoryCalibDacPointMax = 5;
        /// <summary>DAC codes driven at the calibration points, voltage and current outputs.</summary>
        public static readonly ushort[] factoryCalibDacPointValueVolt_Default = new ushort[] { 2000, 6000, 10000, 14000, 18000 };
        public static readonly ushort[] factoryCalibDacPointValueCurr_Default = new ushort[] { 2000, 6000, 10000, 14000, 18000 };
        public static ushort[] factoryCalibDacPointValueVolt = (ushort[])factoryCalibDacPointValueVolt_Default.Clone();
        public static ushort[] factoryCalibDacPointValueCurr = (ushort[])factoryCalibDacPointValueCurr_Default.Clone();

        /// <summary>Calibration running on the Factory tab (-1: none) and its point name.</summary>
        public static int FatCalibModeID = -1;
        public static string FatCalibPoint = "";
        #endregion

        #region Device scan
        /// <summary>Stations found by the scan (Modbus station IDs 1..247), the first mb_device_count used.</summary>
        public static MbDevice[] mb_device = new_mb_device_table();
        public static int mb_device_count = 0;
        /// <summary>The last scan changed the table.</summary>
        public static bool mb_device_table_update = false;

        private static MbDevice[] new_mb_device_table()
        {
            MbDevice[] table = new MbDevice[247];
            for (int i = 0; i < table.Length; i++)
            {
                table[i] = new MbDevice();
            }
            return table;
        }
        #endregion

        #region Text box validation
        /// <summary>Set by validate_textbox_keydown_unsigned_number: the KeyPress that follows is swallowed.</summary>
        public static bool nonNumberEntered_unsigned = false;

        /// <summary>
        /// KeyDown check of a box that takes an unsigned whole number: digits pass, Enter and
        /// Backspace pass unless the box is empty, anything else (signs, the point, letters) is
        /// marked for the KeyPress handler to swallow.
        /// </summary>
        public static void validate_textbox_keydown_unsigned_number(object sender, KeyEventArgs e)
        {
            nonNumberEntered_unsigned = false;
            if ((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) || (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9))
            {
                return;
            }
            string text = "";
            if (sender is TextBox)
            {
                text = ((TextBox)sender).Text;
            }
            else if (sender is NumericUpDown)
            {
                text = ((NumericUpDown)sender).Text;
            }
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Back)
            {
                if (text == "")
                {
                    nonNumberEntered_unsigned = true;
                }
            }
            else
            {
                nonNumberEntered_unsigned = true;
            }
        }
        #endregion

        #region Command block
        /// <summary>Command codes of the command block used here.</summary>
        private const ushort COMMAND_FACTORY_UNLOCK = 769; // as buttonMNF_SW_Click sends it before writing 276
        private const ushort COMMAND_FACTORY_UNLOCK_KEY = 3679;
        private const ushort COMMAND_WORK_MODE = 0xC002;
        /// <summary>Drive an output with a DAC code: + 2 * (channel - 1) + type (0 voltage, 1 current).</summary>
        private const ushort COMMAND_SET_DAC = 0xC010;
        /// <summary>Calibration at the upper / lower point, argument the reference × 100.</summary>
        private const ushort COMMAND_CALIB_UPPER = 0x0201;
        private const ushort COMMAND_CALIB_LOWER = 0x0202;

        /// <summary>
        /// Writes [command, argument] as 2 words at Regs.Main_Function.
        /// </summary>
        public static bool fts_factory_command(ushort command, ushort argument)
        {
            ushort[] idata = new ushort[2];
            idata[0] = command;
            idata[1] = argument;
            return Modbus_Poll.modbus.WriteUInt16(unitTargetStationID, Regs.Main_Function, 2, idata);
        }

        /// <summary>
        /// Sends a command, then reads its answer back from Regs.Values (the word after the
        /// command).
        /// </summary>
        public static bool fts_factory_command_readback(ushort command, ushort argument, ref ushort answer)
        {
            if (!fts_factory_command(command, argument))
            {
                return false;
            }
            return Modbus_Poll.modbus.ReadSingleUInt16(unitTargetStationID, Regs.Values, ref answer);
        }

        /// <summary>
        /// Unlocks the instrument's protected settings (menu block, calibration) for writing.
        /// </summary>
        public static bool gth_factory_unlock()
        {
            return fts_factory_command(COMMAND_FACTORY_UNLOCK, COMMAND_FACTORY_UNLOCK_KEY);
        }

        /// <summary>
        /// Sets the instrument's working mode: MODBUS.MODBUS_REG_MODE_STANDARD (0) or
        /// MODBUS.MODBUS_REG_MODE_SET_DAC (1), in which its outputs follow gth_dac_calib_set_dac.
        /// </summary>
        public static bool gth_factory_dac(byte mode)
        {
            return fts_factory_command(COMMAND_WORK_MODE, mode);
        }
        #endregion

        #region RS-485 settings
        /// <summary>
        /// Reads the instrument's RS-485 station ID, baud index and frame index (Regs.address485,
        /// baud485, dataType485) into the caller's variables.
        /// </summary>
        public static bool gth_read_setting(ref ushort ID, ref ushort BAUD, ref ushort TYPE)
        {
            ushort[] buffer = new ushort[3];
            if (!Modbus_Poll.modbus.ReadUInt16(unitTargetStationID, Regs.address485, (ushort)buffer.Length, ref buffer))
            {
                return false;
            }
            ID = buffer[(Regs.address485 - Regs.address485) / 2];
            BAUD = buffer[(Regs.baud485 - Regs.address485) / 2];
            TYPE = buffer[(Regs.dataType485 - Regs.address485) / 2];
            return true;
        }

        /// <summary>
        /// Writes the instrument's RS-485 station ID, baud index and frame index.
        /// </summary>
        public static bool gth_write_setting(ushort ID, ushort BAUD, ushort TYPE)
        {
            ushort[] buffer = new ushort[3];
            buffer[(Regs.address485 - Regs.address485) / 2] = ID;
            buffer[(Regs.baud485 - Regs.address485) / 2] = BAUD;
            buffer[(Regs.dataType485 - Regs.address485) / 2] = TYPE;
            return Modbus_Poll.modbus.WriteUInt16(unitTargetStationID, Regs.address485, (ushort)buffer.Length, buffer);
        }
        #endregion

        #region Output configuration blocks
        private const int OUTPUT_CFG_WORDS = (Regs.ch1_lowerLevel + 2 - Regs.ch1_voltageOrCurrent) / 2;

        /// <summary>Word index of a Regs.ch1_* member inside an output block.</summary>
        private static int cfg_word(ushort ch1_reg)
        {
            return (ch1_reg - Regs.ch1_voltageOrCurrent) / 2;
        }

        private static int cfg_get_int32(ushort[] buffer, ushort ch1_reg)
        {
            int i = cfg_word(ch1_reg);
            return (int)((uint)buffer[i] | ((uint)buffer[i + 1] << 16));
        }

        private static void cfg_set_int32(ushort[] buffer, ushort ch1_reg, int value)
        {
            int i = cfg_word(ch1_reg);
            buffer[i] = (ushort)value;
            buffer[i + 1] = (ushort)(value >> 16);
        }

        /// <summary>
        /// Reads the output block at address (544, 576 or 698) into cfg.
        /// </summary>
        public static bool fcm_read_output_config(ushort address, ref OutputCfg cfg)
        {
            ushort[] buffer = new ushort[OUTPUT_CFG_WORDS];
            if (!Modbus_Poll.modbus.ReadUInt16(unitTargetStationID, address, OUTPUT_CFG_WORDS, ref buffer))
            {
                return false;
            }
            if (cfg == null)
            {
                cfg = new OutputCfg();
            }
            cfg.voltageOrCurrent = buffer[cfg_word(Regs.ch1_voltageOrCurrent)];
            cfg.upperOutRange = buffer[cfg_word(Regs.ch1_upperOutRange)];
            cfg.lowerOutRange = buffer[cfg_word(Regs.ch1_lowerOutRange)];
            cfg.phyQuantity = buffer[cfg_word(Regs.ch1_phyQuantity)];
            cfg.upperMeasureRange = cfg_get_int32(buffer, Regs.ch1_upperMeasureRange);
            cfg.lowerMeasureRange = cfg_get_int32(buffer, Regs.ch1_lowerMeasureRange);
            cfg.responseRate = buffer[cfg_word(Regs.ch1_responseRate)];
            cfg.alarmMode = buffer[cfg_word(Regs.ch1_alarmMode)];
            cfg.upperPoint = cfg_get_int32(buffer, Regs.ch1_upperPoint);
            cfg.lowerPoint = cfg_get_int32(buffer, Regs.ch1_lowerPoint);
            cfg.upperLevel = buffer[cfg_word(Regs.ch1_upperLevel)];
            cfg.lowerLevel = buffer[cfg_word(Regs.ch1_lowerLevel)];
            return true;
        }

        /// <summary>
        /// Writes cfg as the output block at address (544, 576 or 698).
        /// </summary>
        public static bool fcm_write_output_config(ushort address, OutputCfg cfg)
        {
            ushort[] buffer = new ushort[OUTPUT_CFG_WORDS];
            buffer[cfg_word(Regs.ch1_voltageOrCurrent)] = cfg.voltageOrCurrent;
            buffer[cfg_word(Regs.ch1_upperOutRange)] = cfg.upperOutRange;
            buffer[cfg_word(Regs.ch1_lowerOutRange)] = cfg.lowerOutRange;
            buffer[cfg_word(Regs.ch1_phyQuantity)] = cfg.phyQuantity;
            cfg_set_int32(buffer, Regs.ch1_upperMeasureRange, cfg.upperMeasureRange);
            cfg_set_int32(buffer, Regs.ch1_lowerMeasureRange, cfg.lowerMeasureRange);
            buffer[cfg_word(Regs.ch1_responseRate)] = cfg.responseRate;
            buffer[cfg_word(Regs.ch1_alarmMode)] = cfg.alarmMode;
            cfg_set_int32(buffer, Regs.ch1_upperPoint, cfg.upperPoint);
            cfg_set_int32(buffer, Regs.ch1_lowerPoint, cfg.lowerPoint);
            buffer[cfg_word(Regs.ch1_upperLevel)] = cfg.upperLevel;
            buffer[cfg_word(Regs.ch1_lowerLevel)] = cfg.lowerLevel;
            return Modbus_Poll.modbus.WriteUInt16(unitTargetStationID, address, OUTPUT_CFG_WORDS, buffer);
        }
        #endregion

        #region Menu configuration block
        /// <summary>Words of the menu block (200 bytes).</summary>
        private const int MENU_CONFIG_BLOCK_WORDS = 100;
        /// <summary>The last words of the block are the instrument's own and are not written.</summary>
        private const int MENU_CONFIG_BLOCK_WORDS_KEPT = 20;

        /// <summary>
        /// Reads the menu block at Regs.Config_Block into block (allocated when null).
        /// </summary>
        public static bool dpm_menu_config_block_read(ref ushort[] block)
        {
            ushort[] buffer = new ushort[block == null ? MENU_CONFIG_BLOCK_WORDS : block.Length];
            if (!Modbus_Poll.modbus.ReadUInt16(unitTargetStationID, Regs.Config_Block, (ushort)buffer.Length, ref buffer))
            {
                return false;
            }
            block = buffer;
            return true;
        }

        /// <summary>
        /// Writes block to the menu block at Regs.Config_Block, all but its last
        /// MENU_CONFIG_BLOCK_WORDS_KEPT words. The caller restarts the instrument to apply it.
        /// </summary>
        public static bool dpm_menu_config_block_write(ushort[] block)
        {
            if (block == null)
            {
                return false;
            }
            return Modbus_Poll.modbus.WriteUInt16(unitTargetStationID, Regs.Config_Block, (ushort)(block.Length - MENU_CONFIG_BLOCK_WORDS_KEPT), block);
        }
        #endregion

        #region DAC calibration
        /// <summary>
        /// First register of the measured values (type 0: voltage in mV, type 1: current in µA)
        /// and of the DAC codes of the calibration points of output channel 1 or 2; 5 words each.
        /// </summary>
        private static ushort dac_value_area(int channel, int type)
        {
            if (channel == 1)
            {
                return (type == 0) ? Regs.OutVoltage : Regs.OutCurrent;
            }
            return (type == 0) ? Regs.OutVoltage2 : Regs.OutCurrent2;
        }

        private static ushort dac_code_area(int channel, int type)
        {
            if (channel == 1)
            {
                return (type == 0) ? Regs.OutVoltageDAC : Regs.OutCurrentDAC;
            }
            return (type == 0) ? Regs.OutVoltageDAC2 : Regs.OutCurrentDAC2;
        }

        /// <summary>
        /// DAC code of calibration point pointIdx of a voltage (type 0) or current (type 1)
        /// output, from the points set in SetDAC. The channel does not change the points.
        /// </summary>
        public static ushort gth_dac_calib_get_dac(int channel, int type, int pointIdx)
        {
            ushort[] points = (type == 0) ? factoryCalibDacPointValueVolt : factoryCalibDacPointValueCurr;
            return points[pointIdx];
        }

        /// <summary>
        /// Drives output channel 1 or 2, voltage (type 0) or current (type 1), with a DAC code
        /// (in the DAC calibration mode).
        /// </summary>
        public static bool gth_dac_calib_set_dac(int channel, int type, int dac)
        {
            return fts_factory_command((ushort)(COMMAND_SET_DAC + 2 * (channel - 1) + type), (ushort)dac);
        }

        /// <summary>
        /// Stores calibration point pointIdx of output channel 1 or 2: the DAC code driven and the
        /// value measured at the output (V or mA, stored in mV or µA).
        /// </summary>
        public static bool gth_dac_calib_set_point(int channel, int type, int pointIdx, int dac, float value)
        {
            ushort measured;
            try
            {
                measured = Convert.ToUInt16(value * 1000);
            }
            catch (OverflowException)
            {
                return false;
            }
            ushort offset = (ushort)(2 * pointIdx);
            return Modbus_Poll.modbus.WriteSingleUInt16(unitTargetStationID, (ushort)(dac_code_area(channel, type) + offset), (ushort)dac)
                && Modbus_Poll.modbus.WriteSingleUInt16(unitTargetStationID, (ushort)(dac_value_area(channel, type) + offset), measured);
        }

        /// <summary>
        /// After the last point of a calibration: marks the points beyond
        /// factoryCalibDacPointCount of the calibrated output as unused (0xFFFF), so that the
        /// instrument uses the points just set only. channelIdx: 0 OUT1 V, 1 OUT1 mA, 2 OUT2 V,
        /// 3 OUT2 mA.
        /// </summary>
        public static bool gth_dac_calib_reset_points(int channelIdx)
        {
            int channel = channelIdx / 2 + 1;
            int type = channelIdx % 2;
            int unused = factoryCalibDacPointMax - factoryCalibDacPointCount;
            if (unused <= 0)
            {
                return true;
            }
            ushort[] clear = new ushort[unused];
            for (int i = 0; i < unused; i++)
            {
                clear[i] = 0xFFFF;
            }
            ushort offset = (ushort)(2 * factoryCalibDacPointCount);
            return Modbus_Poll.modbus.WriteUInt16(unitTargetStationID, (ushort)(dac_code_area(channel, type) + offset), (ushort)unused, clear)
                && Modbus_Poll.modbus.WriteUInt16(unitTargetStationID, (ushort)(dac_value_area(channel, type) + offset), (ushort)unused, clear);
        }

        /// <summary>
        /// Loads the DAC calibration points from the INI file [DAC] Volt1..5 / Curr1..5; a point
        /// not found keeps its value.
        /// </summary>
        public static void LoadDACPoints()
        {
            IniFile ini = new IniFile(FileNameIni);
            for (int i = 0; i < factoryCalibDacPointMax; i++)
            {
                ushort value;
                if (ushort.TryParse(ini.IniReadValue("DAC", "Volt" + (i + 1).ToString()), out value))
                {
                    factoryCalibDacPointValueVolt[i] = value;
                }
                if (ushort.TryParse(ini.IniReadValue("DAC", "Curr" + (i + 1).ToString()), out value))
                {
                    factoryCalibDacPointValueCurr[i] = value;
                }
            }
        }

        /// <summary>
        /// Stores the DAC calibration points in the INI file.
        /// </summary>
        public static void StoreDACPoints()
        {
            IniFile ini = new IniFile(FileNameIni);
            for (int i = 0; i < factoryCalibDacPointMax; i++)
            {
                ini.IniWriteValue("DAC", "Volt" + (i + 1).ToString(), factoryCalibDacPointValueVolt[i].ToString());
                ini.IniWriteValue("DAC", "Curr" + (i + 1).ToString(), factoryCalibDacPointValueCurr[i].ToString());
            }
        }
        #endregion

        #region Factory calibration
        /// <summary>
        /// Offset adjustment (Factory tab): opens OffsetAdj, which sends the typed reference
        /// value as an offset command. calInputValue[0] is its factor (1: the value as typed, as
        /// a float) and calInputQuantityUnit[0] its unit.
        /// </summary>
        public static void calib_main_2_offset(FormMain form, int ChModeIndex)
        {
            FatCalibModeID = ChModeIndex;
            calInputValue[0] = 1;
            calInputQuantityUnit[0] = "%";
            DPM.Calib.OffsetAdj dlg = new DPM.Calib.OffsetAdj();
            dlg.ShowDialog(form);
            dlg.Dispose();
            FatCalibModeID = -1;
            ctrlStatus = FatCalibPoint + " Adjust Done";
        }

        /// <summary>
        /// Calibration at the upper (or lower) point (Factory tab): asks for the reference value
        /// and sends it, × 100, with the calibration command of that point.
        /// </summary>
        public static bool calib_main_2(FormMain form, int ChModeIndex, bool upper)
        {
            FatCalibModeID = ChModeIndex;
            calInputx2 = false;
            calInputTitle = "Calibration";
            calInputQuantity[0] = FatCalibPoint + " Point";
            calInputQuantityUnit[0] = "%";
            DPM.Calib.FormInput f = new DPM.Calib.FormInput();
            f.ShowDialog(form);
            f.Dispose();
            bool ret = false;
            if (calCancel)
            {
                ctrlStatus = FatCalibPoint + " Calibration Cancelled";
            }
            else
            {
                ushort value = (ushort)((float)calInputValue[0] * 100f);
                ret = fts_factory_command(upper ? COMMAND_CALIB_UPPER : COMMAND_CALIB_LOWER, value);
                ctrlStatus = FatCalibPoint + (ret ? " Calibration Done" : " Calibration Fail");
            }
            FatCalibModeID = -1;
            return ret;
        }
        #endregion
    }
}
