/*
 * Drives a device's factory calibration over Modbus, reading and writing its registers and issuing
 * numbered factory commands through ThmFactoryControl, which also holds the shared target station
 * ID and the status text. Most handlers follow one pattern: set ThmFactoryControl.ctrlStatus, then
 * call updateStatusLabel so the form shows the outcome. The interpolation grids are backed by
 * float buffers; TableSort copies grid to buffer, and BufferToTable sorts the buffer and writes it
 * back, with _dgv_sorting guarding the grid events during that rewrite. Other helpers format
 * device values as quoted SQL literals for rows appended to an Excel sheet through OLE DB, and
 * keep settings in the INI file.
 */
namespace DPM {
    using System;
    using System.Drawing;
    using System.Data;
    using System.IO;
    using System.Text;
    using System.Data.SqlClient;
    using System.Data.OleDb;
    using System.Management;
    using System.Timers;
    using System.Windows.Forms;
    using Ini;
    using Modbus_Poll;

    public partial class FormMain : System.Windows.Forms.Form {
        #region private body
        #region calib
        /// <summary>
        /// Handles keys typed into the DAC output box: Enter commits the value as the current
        /// calibration point, and other keys are filtered so the text always stays a parseable
        /// float.
        /// </summary>
        private void textBoxAnalogOutput_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            if (e.KeyChar == (char)13)      // the Enter
            {
                float value;
                if (!float.TryParse(textBoxAnalogOutput.Text, out value)) {
                    AckAction("Error", "The Input is an invalid number.");
                    return;
                }
                // The lookup tables map the running calibration index to the channel number and
                // type the device expects, and ChOutputPointIdx keeps a separate point counter for
                // each index.
                int channel = CalibIdx2Channel[ChOutputChannelIdx];
                int type = CalibIdx2Type[ChOutputChannelIdx];
                int CurrentPointIdx = ChOutputPointIdx[ChOutputChannelIdx];
                // A failed write leaves every index unchanged, so pressing Enter again retries the
                // same point.
                if (false == ThmFactoryControl.gth_dac_calib_set_point(channel, type, CurrentPointIdx, ChOutputChannelDAC, value)) {
                    ThmFactoryControl.ctrlStatus = "Write DAC Point Failed";
                    this.updateStatusLabel();
                } else if ((CurrentPointIdx + 1) >= ThmFactoryControl.factoryCalibDacPointCount) {
                    // The reset is passed the index of the channel just finished, so it must run
                    // before the increment below.
                    ThmFactoryControl.gth_dac_calib_reset_points(ChOutputChannelIdx);
                    ++ChOutputChannelIdx;
                    if (ChOutputChannelIdx >= ChOutputChannelMax)    // all calib complete
                    {
                        // Once every channel is done, the calibration button handler is invoked
                        // with null arguments.
                        this.buttonAnalogOutputCalib_Click(null, null);
                    } else     // go to next Output Channel
                    {
                        this.FactoryDacButtonControl(ChOutputChannelIdx);
                    }
                } else {
                    this.FactoryDacButtonControl(ChOutputChannelIdx);
                }
            } else if (e.KeyChar != (char)8)  // not BackParagraph
              {
                // The key is tested as if it were appended to the end of the current text, and it
                // is rejected when the result would not parse.
                string buffer = ((TextBox)sender).Text;
                // A lone '-' or '+' does not parse as a float, so the first character is let
                // through here so that a signed number can be started.
                if (buffer == string.Empty) {
                    // "-" & "+" symbol at the first
                    if (e.KeyChar == '-' || e.KeyChar == '+') {
                        return;
                    }
                }
                buffer += e.KeyChar.ToString();

                float Value;
                if (float.TryParse(buffer, out Value) == false) {
                    e.Handled = true;
                }
            }
            return;
        }

        private void FatCalib_Disable() {
            // A mode ID of -1 marks that no factory calibration mode is selected.
            ThmFactoryControl.FatCalibModeID = (-1);
        }

        private void buttonFat_Offset_Click(object sender, EventArgs e) {
            // Mode index 0 is used for the offset point and 1 for the upper point; the two points
            // go through different ThmFactoryControl routines.
            int ChModeIndex = 0;

            ThmFactoryControl.FatCalibPoint = "Offset";
            ThmFactoryControl.calib_main_2_offset(this, ChModeIndex);
            updateStatusLabel();
        }


        private void buttonFat_Upper_Click(object sender, EventArgs e) {
            int ChModeIndex = 1;

            ThmFactoryControl.FatCalibPoint = "Upper";
            ThmFactoryControl.calib_main_2(this, ChModeIndex, true);
            updateStatusLabel();
        }

        /// <summary>
        /// offset_sign selects one bit in LogADC_SignBitArray, 16 bits per word; offset 18 reads
        /// word 1, bit 2, and a set bit returns the magnitude negated.
        /// </summary>
        private int output_calc_ushort_to_real(ushort value, int offset_sign) {
            int index = offset_sign / 16;
            int bit = offset_sign % 16;

            bool sign = (LogADC_SignBitArray[index] & (1 << bit)) == 0 ? false : true;
            int real_value = value;

            if (sign) {
                real_value *= (-1);
            }

            return real_value;
        }

        /// <summary>
        /// The sign-bit offset advances with each element, so element x uses bit offset+x; des must
        /// be at least as long as src.
        /// </summary>
        private void output_calc_ushort_to_int_array(ushort[] src, int[] des, int offset) {
            int length = src.Length;
            int x;

            for (x = 0; x < length; ++x, ++offset) {
                des[x] = output_calc_ushort_to_real(src[x], offset);
            }
        }

        private void output_calc_ushort_reset(ref ushort[] array, ushort value) {
            int length = array.Length;
            int x;

            for (x = 0; x < length; ++x) {
                array[x] = value;
            }
        }

        /// <summary>
        /// Linear scaling of a raw count: 5461.25 maps to 0, and 16384 gives (16384 - 5461.25) /
        /// 109.225 = 100.
        /// </summary>
        private double output_conversion_com_to_mV(ushort nValue) {
            double dmV = (nValue - 5461.25) / 109.225;

            return dmV;
        }

        /// <summary>
        /// Same scheme for resistance: 2047.96875 maps to 0, and 4096 gives about 100.
        /// </summary>
        private double output_conversion_com_to_OHM(ushort nValue) {
            double dOhm = (nValue - 2047.96875) / 20.4796875;

            return dOhm;
        }

        private void buttonFat_Calib_Recall_Ex_Click(object sender, EventArgs e) {
            if (!QueryAction("Confirmation", "Recall Backup Calibration ?")) {
                return;
            }
            // The outcome of the factory command alone decides the OK or FAIL text, and the info
            // data is re-read afterwards in both cases.
            if (ThmFactoryControl.fts_factory_command(1026, 186)) {
                ThmFactoryControl.ctrlStatus = "Calib Recall " + get_local_string("Result_OK");
            } else {
                ThmFactoryControl.ctrlStatus = "Calib Recall " + get_local_string("Result_FAIL");
            }

            this.updateStatusLabel();
            ReadInfoOriginalData();
        }

        private void buttonFat_Calib_Backup_Ex_Click(object sender, EventArgs e) {
            if (!QueryAction("Confirmation", "Overwrite Backup Calibration ?")) {
                return;
            }
            // calibration date
            bool retVal = false;
            DateTime now = System.DateTime.Now;
            // Packs the current date into two registers: the year in the first, and month << 8
            // plus day in the second, so the month is in the high byte and the day in the low
            // byte.
            short[] value = { (short)now.Year, 0 };

            value[1] += (short)now.Month;
            value[1] <<= 8;
            value[1] += (short)now.Day;

            // The backup command is sent only if the date write succeeded, so a failed date write
            // also reports FAIL.
            retVal = Modbus_Poll.modbus.WriteInt16(ThmFactoryControl.unitTargetStationID, Regs.rhcalibrationDate, 2, value);

            if (retVal) {
                retVal = ThmFactoryControl.fts_factory_command(1025, 186);
            }

            if (retVal) {
                ThmFactoryControl.ctrlStatus = get_local_string("Calib_ALL_Backup") + get_local_string("Result_OK");
            } else {
                ThmFactoryControl.ctrlStatus = get_local_string("Calib_ALL_Backup") + get_local_string("Result_FAIL");
            }

            this.updateStatusLabel();
        }

        /// <summary>
        /// Toggles between two sets of calibration data. If the switch is active, the station
        /// address is taken from the last two digits of the serial number; if not, the address is
        /// read from the device's address register. Each branch flips bit 0 of the manufacturing
        /// register and retargets the form to the new station. On any failed step, ActiveState is
        /// set back so the button does not show a state the device did not take.
        /// </summary>
        private void buttonMNF_SW_Click(object sender, System.EventArgs e) {
            if (buttonMNF_SW.ActiveState) {
                //get mnf
                ushort[] sn_buffer = new ushort[8];
                byte[] mnf = new byte[16];
                int end;
                byte i;

                // Eight registers hold up to 16 ASCII characters, low byte first within each word;
                // end stops at the first zero byte, and stays 16 if there is none.
                if (Modbus_Poll.modbus.ReadUInt16(ThmFactoryControl.unitTargetStationID, Regs.serialNo, (ushort)sn_buffer.Length, ref sn_buffer)) {
                    end = 16;
                    for (i = 0; i < (ushort)sn_buffer.Length; ++i) {
                        mnf[2 * i] = (byte)sn_buffer[i];
                        mnf[2 * i + 1] = (byte)(sn_buffer[i] >> 8);
                        if (mnf[2 * i] == 0) {
                            end = 2 * i;
                            break;
                        }
                        if (mnf[2 * i + 1] == 0) {
                            end = 2 * i + 1;
                            break;
                        }
                    }
                    string ascii = Encoding.ASCII.GetString(mnf, 0, end);
                    //1. DIP_SW upper=>use upgraded calibration data
                    if (end >= 2 && ThmFactoryControl.fts_factory_command(769, 3679)) {
                        // Reads the last two characters as decimal digits: a serial ending in "27"
                        // gives (0x32 - 0x30) * 10 + (0x37 - 0x30) = 27.
                        byte aTargetStationID = (byte)(((mnf[end - 2] - 0x30) * 10) + (mnf[end - 1] - 0x30));
                        //2. F0204=0 //use upgraded calibration data (!!!factory option!!!)
                        ushort restore_upgrade_calib_data = 0;
                        if (Modbus_Poll.modbus.ReadSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.manufacturing, ref restore_upgrade_calib_data)) {
                            // Read-modify-write that clears only bit 0 and keeps the other bits of
                            // the manufacturing register.
                            restore_upgrade_calib_data &= 0xFFFE;
                            if (Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.manufacturing, restore_upgrade_calib_data)) {
                                //3. update M0018{station address} //copy new mnf information to monitored station
                                if (ThmFactoryControl.unitTargetStationID != aTargetStationID) {
                                    // The display timer is stopped while the station ID changes,
                                    // so polling never runs against a half-switched target; the
                                    // new ID is then saved to the INI file.
                                    timerDisplay.Stop();
                                    ThmFactoryControl.unitTargetStationID_Last = ThmFactoryControl.unitTargetStationID = aTargetStationID;
                                    timerDisplay_Enable();
                                    ini_write_modbus_all(ThmFactoryControl.portOpen);
                                }
                                factory_update_mnf_label();
                                return;
                            }
                        }
                    }
                }
                // Reached on any failed step above, turning the switch state back off.
                buttonMNF_SW.ActiveState = false;
            } else {
                //1. DIP_SW lower=>use factory calibration data
                if (ThmFactoryControl.fts_factory_command(769, 3679)) {
                    ushort mnf_M0018_current = 1;
                    // The address register value becomes the station ID to return to; the cast
                    // below keeps only its low byte.
                    if (Modbus_Poll.modbus.ReadSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.address485, ref mnf_M0018_current)) {
                        //2. F0204=1 //use factory calibration data (!!!factory option!!!)
                        ushort restore_default_calib_data = 0;
                        bool restore_read = Modbus_Poll.modbus.ReadSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.manufacturing, ref restore_default_calib_data);
                        // The OR is applied even if the read failed, but restore_read then blocks
                        // the write, so nothing is sent.
                        restore_default_calib_data |= 0x0001;
                        if (restore_read && Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID, Regs.manufacturing, restore_default_calib_data)) {
                            //3. update M0018{station address} //restore default mnf
                            if (ThmFactoryControl.unitTargetStationID != mnf_M0018_current) {
                                timerDisplay.Stop();
                                ThmFactoryControl.unitTargetStationID_Last = ThmFactoryControl.unitTargetStationID = (byte)mnf_M0018_current;
                                timerDisplay_Enable();
                                ini_write_modbus_all(ThmFactoryControl.portOpen);
                            }
                            factory_update_mnf_label();
                            ThmFactoryControl.ctrlStatus = get_local_string("Fat_MNF_Done") + get_local_string("Result_OK");
                            this.updateStatusLabel();
                            return;
                        }
                    }
                }
                // Reached on any failed step, turning the switch state back on.
                buttonMNF_SW.ActiveState = true;
            }
        }

        private void factory_update_mnf_label() {
        }

        /// <summary>
        /// Null becomes "", so callers can compare cell contents with "" without a null check.
        /// </summary>
        private string ObjectToString(object obj) {
            if (obj == null) {
                return "";
            } else {
                return obj.ToString();
            }
        }

        /// <summary>
        /// Returns NaN for null, empty or unparseable input, since a float built from the all-ones
        /// bit pattern 0xFFFFFFFF is a NaN; callers use float.IsNaN to treat such cells as empty.
        /// </summary>
        private float ObjectToFloat(object obj) {
            bool empty = false;
            string text = "";
            if (obj == null) {
                empty = true;
            } else {
                text = obj.ToString();
                if (text == "") {
                    empty = true;
                }
            }

            float result;
            if (empty == false) {
                try {
                    result = Convert.ToSingle(text);
                } catch (Exception e) {
                    result = BitConverter.ToSingle(BitConverter.GetBytes(0xFFFFFFFF), 0);
                }
            } else {
                result = BitConverter.ToSingle(BitConverter.GetBytes(0xFFFFFFFF), 0);
            }
            return result;
        }

        /// <summary>
        /// Formats with four decimals, then trims trailing zeros and a trailing point: 1.5 gives
        /// "1.5000" and then "1.5", and 2 gives "2.0000", then "2.", then "2".
        /// </summary>
        string FloatToString(float value) {
            char[] replace = new char[2];

            replace[0] = '0';
            replace[1] = '.';

            string string_value = value.ToString("F4");
            while (string_value.LastIndexOfAny(replace) == (string_value.Length - 1)) {
                string buffer = string_value.Substring(string_value.Length - 1);
                string_value = string_value.Remove(string_value.Length - 1, 1);
                // Stops after removing the decimal point, so zeros before it are kept: 10 gives
                // "10" and not "1".
                if (string_value.Length <= 1 || buffer == ".") {
                    break;
                }
            }

            return string_value;
        }

        /// <summary>
        /// Widens [x0, x1] to whole multiples of one twentieth of its span, plus one step of margin
        /// on each side: x0 = 0 and x1 = 100 give a step of 5, X0 = -5 and X1 = 105.
        /// </summary>
        void SpanCalc(float x0, float x1, ref float X0, ref float X1) {
            const float Length = 20.0f;
            float Span;

            Span = x1 - x0;
            // A span near zero or negative returns the inputs unchanged and avoids dividing by
            // zero below.
            if (Span < 0.00001) {
                X0 = x0;
                X1 = x1;
                return;
            }

            Span = Span / Length;

            X1 = (Convert.ToInt32(x1 / Span) + 1) * Span;
            X0 = (Convert.ToInt32(x0 / Span) - 1) * Span;
        }

        /// <summary>
        /// Collects the rows of the first grid (a fixed 10 rows) where both cells hold numbers,
        /// packs them to the front of the buffers, records the count, and rebuilds the grid through
        /// BufferToTable.
        /// </summary>
        void TableSort() {
            int x, j;

            for (x = j = 0; x < 10; ++x) {
                float x_value = ObjectToFloat(dataGridViewInter.Rows[x].Cells[0].Value);
                float y_value = ObjectToFloat(dataGridViewInter.Rows[x].Cells[1].Value);
                if ((!float.IsNaN(x_value)) && (!float.IsNaN(y_value))) {
                    InterPointsInput1[j] = x_value;
                    InterPointsOutput1[j] = y_value;
                    ++j;
                }
            }

            InterPointsCount1 = j;

            BufferToTable();
            return;
        }

        void BufferToTable() {
            int x;
            // Sorts the pairs ascending by input value, swapping outputs alongside so each pair
            // stays matched, then writes the first Count pairs to the grid and blanks the rest of
            // the 10 rows.
            int Count = InterPointsCount1;

            // sorting
            for (int i = 0; i < Count; i++) {
                for (int j = i + 1; j < Count; j++) {
                    float temp_x = InterPointsInput1[i];
                    if (temp_x > InterPointsInput1[j]) {
                        InterPointsInput1[i] = InterPointsInput1[j];
                        InterPointsInput1[j] = temp_x;

                        float temp_y = InterPointsOutput1[i];
                        InterPointsOutput1[i] = InterPointsOutput1[j];
                        InterPointsOutput1[j] = temp_y;
                    }
                }
            }

            float min = float.MaxValue;
            float max = float.MinValue;
            for (x = 0; x < Count; x++) {
                dataGridViewInter.Rows[x].Cells[0].Value = InterPointsInput1[x].ToString();
                dataGridViewInter.Rows[x].Cells[1].Value = InterPointsOutput1[x].ToString();
                dataGridViewInter.Rows[x].ErrorText = null;
                if (min > InterPointsOutput1[x]) {
                    min = InterPointsOutput1[x];
                }
                if (max < InterPointsOutput1[x]) {
                    max = InterPointsOutput1[x];
                }
            }

            for (; x < 10; x++) {
                dataGridViewInter.Rows[x].Cells[0].Value = "";
                dataGridViewInter.Rows[x].Cells[1].Value = "";
                dataGridViewInter.Rows[x].ErrorText = null;
            }
            return;
        }

        /// <summary>
        /// Same as TableSort, for the second grid and its buffers.
        /// </summary>
        void TableSort2() {
            int x, j;

            for (x = j = 0; x < 10; ++x) {
                float x_value = ObjectToFloat(dataGridViewInter2.Rows[x].Cells[0].Value);
                float y_value = ObjectToFloat(dataGridViewInter2.Rows[x].Cells[1].Value);
                if ((!float.IsNaN(x_value)) && (!float.IsNaN(y_value))) {
                    InterPointsInput2[j] = x_value;
                    InterPointsOutput2[j] = y_value;
                    ++j;
                }
            }

            InterPointsCount2 = j;

            BufferToTable2();
            return;
        }

        void BufferToTable2() {
            int x;
            // Unlike BufferToTable, this table is ordered by its output values, because the output
            // array is the one passed as bubbleSort's sort key.
            int Count = InterPointsCount2;

            // sorting
            bubbleSort(ref InterPointsInput2, ref InterPointsOutput2, Count);
            float min = float.MaxValue;
            float max = float.MinValue;
            for (x = 0; x < Count; x++) {
                dataGridViewInter2.Rows[x].Cells[0].Value = InterPointsInput2[x].ToString();
                dataGridViewInter2.Rows[x].Cells[1].Value = InterPointsOutput2[x].ToString();
                dataGridViewInter2.Rows[x].ErrorText = null;
                if (min > InterPointsOutput2[x]) {
                    min = InterPointsOutput2[x];
                }
                if (max < InterPointsOutput2[x]) {
                    max = InterPointsOutput2[x];
                }
            }

            for (; x < 10; x++) {
                dataGridViewInter2.Rows[x].Cells[0].Value = "";
                dataGridViewInter2.Rows[x].Cells[1].Value = "";
                dataGridViewInter2.Rows[x].ErrorText = null;
            }
            return;
        }

        // A bubbleSort function, ordered by arr2
        void bubbleSort(ref float[] arr1, ref float[] arr2, int n) {
            // Sorts both arrays by arr2 ascending, moving arr1 in step so pairs stay aligned; only
            // the first n entries are touched.
            int i, j;
            for (i = 0; i < n - 1; ++i) {
                // Last i elements are already 
                //      in place, so the loop will only 
                // run till n-i-1.
                for (j = 0; j < n - i - 1; ++j) {
                    // A pair that is NaN in both arrays is not compared; comparisons with NaN are
                    // false anyway, so it would not be swapped.
                    if (float.IsNaN(arr1[j]) && float.IsNaN(arr2[j])) {
                        arr1[j] = float.NaN;
                        arr2[j] = float.NaN;
                    } else if (arr2[j] > arr2[j + 1]) {
                        float swap = arr2[j];
                        arr2[j] = arr2[j + 1];
                        arr2[j + 1] = swap;

                        float swap2 = arr1[j];
                        arr1[j] = arr1[j + 1];
                        arr1[j + 1] = swap2;
                    }
                }
            }
        }

        /// <summary>
        /// Sizes the 10 rows and 2 columns to fill the client area after reserving header space,
        /// placing each boundary at a rounded cumulative position so that rounding never adds up.
        /// </summary>
        private void FitClientSize(System.Windows.Forms.DataGridView dgv) {
            const int HeaderWidthW = 55;
            const int HeaderWidthH = 28;

            int clientWidth = dgv.ClientSize.Width - HeaderWidthW;
            int clientHeight = dgv.ClientSize.Height - HeaderWidthH;
            int x;

            // 10 rows over the client height
            int position = 0;
            // With 205 pixels, each row is 20.5; Convert.ToInt32 rounds halves to even, so the
            // boundaries go 20, 41, 62, 82, 102 and the heights total 205.
            float cell_height_f = (float)(clientHeight) / 10;
            for (x = 0; x < 10; ++x) {
                int pointY = Convert.ToInt32(cell_height_f * (x + 1));
                dgv.Rows[x].Height = pointY - position;
                position = pointY;
            }

            dgv.ColumnHeadersHeight = HeaderWidthH - 2;

            // 2 columns over the client width
            position = 0;
            float cell_width_f = (float)(clientWidth) / 2;
            for (x = 0; x < 2; ++x) {
                int pointX = Convert.ToInt32(cell_width_f * (x + 1));
                dgv.Columns[x].Width = pointX - position;
                position = pointX;
            }

            dgv.RowHeadersWidth = HeaderWidthW - 2;
        }

        /// <summary>
        /// After an edit, sorts the table once the row is complete (both cells set) or fully
        /// cleared; a row with only one cell set gets an error text instead.
        /// </summary>
        private void dataGridViewInter_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e) {
            // TableSort rewrites every cell, so the flag makes these handlers return early for
            // grid events raised during that rewrite.
            if (_dgv_sorting) {
                return;
            }
            string sX = ObjectToString(dataGridViewInter.Rows[e.RowIndex].Cells[0].Value);
            string sY = ObjectToString(dataGridViewInter.Rows[e.RowIndex].Cells[1].Value);
            // A fully cleared row is valid and is dropped from the table by re-sorting.
            if (sX == "" && sY == "") {
                dataGridViewInter.Rows[e.RowIndex].ErrorText = null;
                _dgv_sorting = true;
                TableSort();
                _dgv_sorting = false;
                return;
            }

            string errorText = "";
            int emptyCount = 0;
            if (sX == "") {
                errorText = "Input ";
                ++emptyCount;
            }
            if (sY == "") {
                errorText += "Output ";
                ++emptyCount;
            }
            if (emptyCount > 0) {
                errorText += "can not empty";
                dataGridViewInter.Rows[e.RowIndex].ErrorText = errorText;
            } else {
                dataGridViewInter.Rows[e.RowIndex].ErrorText = null;
                _dgv_sorting = true;
                TableSort();
                _dgv_sorting = false;
            }
        }

        private void dataGridViewInter_CellValidating(object sender, System.Windows.Forms.DataGridViewCellValidatingEventArgs e) {
            if (_dgv_sorting) {
                return;
            }
            // An empty cell is allowed here; a non-numeric entry cancels validation and keeps the
            // user in the cell.
            string strValue = e.FormattedValue.ToString();
            if (strValue == "") //user enters ""
            {
                dataGridViewInter.Rows[e.RowIndex].ErrorText = "";
            } else {
                float input;
                if (!float.TryParse(strValue, out input)) {
                    e.Cancel = true;
                    dataGridViewInter.Rows[e.RowIndex].ErrorText = "the value must a float number";
                } else {
                    dataGridViewInter.Rows[e.RowIndex].ErrorText = "";
                }
            }
        }

        /// <summary>
        /// Runs the same completeness check as CellEndEdit when leaving a row, but a fully empty
        /// row is only cleared of errors and not re-sorted.
        /// </summary>
        private void dataGridViewInter_RowValidating(object sender, System.Windows.Forms.DataGridViewCellCancelEventArgs e) {
            if (_dgv_sorting) {
                return;
            }
            string sX = ObjectToString(dataGridViewInter.Rows[e.RowIndex].Cells[0].Value);
            string sY = ObjectToString(dataGridViewInter.Rows[e.RowIndex].Cells[1].Value);
            if (sX == "" && sY == "") {
                dataGridViewInter.Rows[e.RowIndex].ErrorText = null;
                return;
            }

            string errorText = "";
            int emptyCount = 0;
            if (sX == "") {
                errorText = "Input ";
                ++emptyCount;
            }
            if (sY == "") {
                errorText += "Output ";
                ++emptyCount;
            }
            if (emptyCount > 0) {
                errorText += "can not empty";
                dataGridViewInter.Rows[e.RowIndex].ErrorText = errorText;
            } else {
                dataGridViewInter.Rows[e.RowIndex].ErrorText = null;
                _dgv_sorting = true;
                TableSort();
                _dgv_sorting = false;
            }
        }

        private void buttonInterRead_Click(object sender, System.EventArgs e) {
            if (ThmFactoryControl.portOpen) {
                ThmFactoryControl.ctrlStatus = "Read Linear1 Table";
                // Reads 10 floats for the inputs and 10 for the outputs; only if both reads
                // succeed are the buffers counted and shown.
                if (Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.LINEAR1_input, 10, ref InterPointsInput1) && Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.LINEAR1_output, 10, ref InterPointsOutput1)) {
                    int x, j;
                    for (x = j = 0; x < 10; x++) {
                        // Counts pairs where both values are numbers; the device uses NaN for
                        // unused entries.
                        if (!float.IsNaN(InterPointsInput1[x]) && !float.IsNaN(InterPointsOutput1[x])) {
                            j++;
                        }
                    }

                    InterPointsCount1 = j;
                    BufferToTable();
                    this.updateStatusLabel();
                } else {
                    this.updateStatusLabel();
                    this.AckAction("ERROR", "Read Linear1 Point Failed");
                }
            }
        }

        private void buttonInterApply_Click(object sender, System.EventArgs e) {
            if (ThmFactoryControl.portOpen) {
                ThmFactoryControl.ctrlStatus = "Write Linear1 Table";
                // One read of 20 floats starting at the input address covers both tables, the
                // inputs in the first 10 and the outputs in the next 10.
                float[] datarow = new float[20];
                // Read both X and Y;
                if (Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.LINEAR1_input,
                                                                    20, ref datarow)) {
                    float[] newx = new float[10];
                    float[] newy = new float[10];
                    // Finds the first output entry that is NaN; if none is free, index 0 is used,
                    // so the first entry is overwritten.
                    short firstEmpty = -1;
                    for (int x = 0; x < 10; ++x) {
                        newx[x] = datarow[x];
                        newy[x] = datarow[x + 10];
                        if (float.IsNaN(datarow[x + 10]) && (firstEmpty == -1)) {
                            firstEmpty = (short)x;
                        }
                    }
                    if (firstEmpty == -1) {
                        firstEmpty = 0;
                    }

                    // Sets up the shared prompt fields before the dialog opens, which reads them,
                    // and afterwards reads calCancel and calInputValue back from the same object.
                    ThmFactoryControl.calInputx2 = false;
                    ThmFactoryControl.calInputTitle = "Temp. extrapolation point";
                    ThmFactoryControl.calInputQuantity[0] = "reference Point";
                    ThmFactoryControl.calInputQuantityUnit[0] = "°C";

                    DPM.Calib.FormInput fi = new DPM.Calib.FormInput();
                    fi.ShowDialog();
                    fi.Dispose();
                    if (!ThmFactoryControl.calCancel) {
                        // The offset grows by 4 registers per index, so with firstEmpty = 3 the
                        // write goes to LINEAR1_output + 12.
                        int address = Regs.LINEAR1_output + firstEmpty * 4;
                        // The float's four bytes are split into two 16-bit words, bytes 0 and 1
                        // first, and written as two registers.
                        byte[] bytes = BitConverter.GetBytes((float)ThmFactoryControl.calInputValue[0]);
                        ushort[] buffer = {
                            BitConverter.ToUInt16(bytes, 0),
                            BitConverter.ToUInt16(bytes, 2)
                        };
                        if (Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID, (ushort)address, 2, buffer)) {
                            // Re-reading after a successful write refreshes the grid from what the
                            // device now holds.
                            buttonInterRead_Click(null, null);
                        }
                    }
                } else {
                    this.AckAction("ERROR", "Write Linear1 Point Failed");
                }
                this.updateStatusLabel();
            }
        }

        private void buttonInterResetChart_Click(object sender, System.EventArgs e) {
            QueryBox fQueryBox = new QueryBox("Reset", "Reset Temp. Calib Tab?");

            fQueryBox.ShowDialog();
            // A ReturnValue of 0 means the user declined.
            if (fQueryBox.ReturnValue == 0) {
                return;
            }

            if (ThmFactoryControl.fts_factory_command(1026, 187)) {
                ThmFactoryControl.ctrlStatus = "Temp. Calib Reset Tab OK";
            } else {
                ThmFactoryControl.ctrlStatus = "Temp. Calib Reset Tab Fail";
            }

            // The local buffers are cleared to NaN whether or not the reset command succeeded, and
            // the read afterwards reloads what the device holds.
            for (int x = 0; x < 10; ++x)               // initial Value
            {
                InterPointsInput1[x] = InterPointsOutput1[x] = float.NaN;
            }
            InterPointsCount1 = 0;

            BufferToTable();
            buttonInterRead_Click(null, null);
            this.updateStatusLabel();
        }

        private void buttonInterEnable_Click(object sender, System.EventArgs e) {
            if (Modbus_Poll.modbus.IsOpen())
            {
                this.updateStatusLabel();
                ushort data = 0;
                Modbus_Poll.modbus.ReadSingleUInt16(ThmFactoryControl.unitTargetStationID, 232, ref data);
            }
        }

        /// <summary>
        /// Builds a column definition for CREATE TABLE, for example idx 3, tp 25 and unit "°C" give
        /// "[3, 25°C] VarChar"; the error limits are not used in the text.
        /// </summary>
        private string testpointToLabel(int idx, double tp, double errLo, double errHi, string unit) {
            return '[' + idx.ToString() + ", " + tp.ToString() + unit + "] VarChar";
        }

        private string testpointToLabel(int idx, double tp, double errLo, double errHi, string unit, string prefix) {
            return '[' + idx.ToString() + ", " + prefix + " " + tp.ToString() + unit + "] VarChar";
        }

        /// <summary>
        /// Quotes a value as an SQL literal, doubling embedded quotes: a'b becomes 'a''b', and null
        /// becomes ''.
        /// </summary>
        private string stringToSqlString(string s) {
            return "'" + (s == null ? "" : s.Replace("'", "''")) + "'";
        }
        #endregion

        #region Menu
        //support for new FTS-conect
        //***************************************************************************************
        //add a new menu name called "menu_config_block"  //write menu config ini file to EEPROM
        //***************************************************************************************
        public bool dpm_menu_config_block_read() {
            // Reads the whole block into a new BufferBlock, storing word i at byte offset i * 2;
            // the existing buffer is replaced only when the read succeeds.
            ushort[] work_buffer = new ushort[menu_config_block_word_size];
            if (Modbus_Poll.modbus.ReadUInt16(ThmFactoryControl.unitTargetStationID, Regs.Config_Block, menu_config_block_word_size, ref work_buffer)) {
                menu_config_block_buffer = new BufferBlock(menu_config_block_byte_size);
                for (int i = 0; i < menu_config_block_word_size; ++i) {
                    menu_config_block_buffer.Set((i * 2), work_buffer[i]);
                }
                return true;
            }
            return false;
        }

        public bool dpm_menu_config_block_write() {
            // Nothing can be written until dpm_menu_config_block_read has filled the buffer.
            if (menu_config_block_buffer == null) {
                return false;
            }
            ushort[] work_buffer = new ushort[menu_config_block_word_size];
            for (int i = 0; i < menu_config_block_word_size; ++i) {
                menu_config_block_buffer.Get((i * 2), out work_buffer[i]);
            }
            // The write covers the first word_size - 20 words, and the factory command is sent
            // only if that write succeeded.
            return Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID, Regs.Config_Block, menu_config_block_word_size - 20, work_buffer)
                && ThmFactoryControl.fts_factory_command(49155, 0);
        }

        /// <summary>
        /// These helpers return quoted literals for INSERT values: 1234 gives '12.34' here, and a
        /// short of -250 gives '-2.50'.
        /// </summary>
        private string ushort_div_100(ushort value) {
            return '\'' + (((float)value) / 100).ToString("F2") + '\'';
        }

        private string ushort_div_1000(ushort value) {
            return '\'' + (((float)value) / 1000).ToString("F3") + '\'';
        }
        private string ushort_to_string_sql(ushort value) {
            return '\'' + value.ToString() + '\'';
        }

        private string short_div_100(Int16 value) {
            return '\'' + (((float)value) / 100).ToString("F2") + '\'';
        }

        private string short_to_string(Int16 value) {
            return '\'' + value.ToString() + '\'';
        }

        /// <summary>
        /// Same sign-bit lookup as output_calc_ushort_to_real, returned as text for report cells.
        /// </summary>
        private string calc_ushort_to_real(ushort value, int offset_sign) {
            int index = offset_sign / 16;
            int bit = offset_sign % 16;
            double real_value = value;
            if ((LogADC_SignBitArray[index] & (1 << bit)) != 0) {
                real_value *= (-1);
            }
            return real_value.ToString();
        }

        private string ushort_array_to_string(ushort[] values, ushort dp) {
            return ushort_array_to_string(values, dp, 0, values.Length, null);
        }

        private string ushort_array_to_string(ushort[] values, ushort dp, string[] labels) {
            return ushort_array_to_string(values, dp, 0, values.Length, labels);
        }

        private string ushort_array_to_string(ushort[] values, ushort dp, string[] labels, int length) {
            return ushort_array_to_string(values, dp, 0, length, labels);
        }

        private string ushort_array_to_string(ushort[] values, ushort dp, int offset, int length) {
            return ushort_array_to_string(values, dp, offset, length, null);
        }
        /// <summary>
        /// Joins values[offset .. offset+length) as fixed-point text with dp decimals; 0xFFFF shows
        /// as the localized not-available text.
        /// </summary>
        private string ushort_array_to_string(ushort[] values, ushort dp, int offset, int length, string[] labels) {
            int l_idx = 0;
            int l_seq = 0;
            bool first = true;
            int multi = 1;
            string separator = ", ";

            // The format is built before dp is counted down to zero, so dp = 2 gives "F2" and a
            // divisor of 100.
            string format = "F" + dp.ToString();
            string sValues = "";
            while (dp > 0) {
                multi *= 10;
                --dp;
            }
            for (int i = offset; i < (offset + length); ++i) {
                if (first) {
                    first = false;
                } else {
                    sValues += separator;
                }
                // Labels go before every other value: labels A and B with values 100, 200, 300,
                // 400 and dp 1 give "A: 10.0, 20.0; B: 30.0, 40.0".
                if ((labels != null) && (l_idx < labels.Length)) {
                    if ((l_seq % 2) == 0) {
                        sValues += labels[l_idx++] + ": ";
                        separator = ", ";
                    } else {
                        // Once the labels run out this branch is skipped, so the rest of the
                        // values keep the last separator chosen.
                        separator = "; ";
                    }
                    ++l_seq;
                }

                string value_s;
                ushort value = values[i];
                if (value == 0xFFFF) {
                    value_s = get_local_string("Info_NA");
                } else {
                    value_s = ((((double)value) / ((double)multi)).ToString(format));
                }
                sValues += value_s;
            }
            return sValues;
        }

        /// <summary>
        /// If the insert fails and a new file was being created, the file is deleted and the insert
        /// tried once more; the flag is cleared first, so a second failure shows an error.
        /// </summary>
        private bool excel_open_insert(string FileName, string[] FieldNameAndType, string[] data) {
            bool ret = excel_open_insert_ex(FileName, FieldNameAndType, data);
            if (!ret && excel_create_new) {
                excel_create_new = false;
                try {
                    File.Delete(FileName);
                }
                catch (Exception e) {
                    AckAction(get_local_string("Info_File_Error"), get_local_string("Info_Excel_Error"));
                    return false;
                }
                return excel_open_insert_ex(FileName, FieldNameAndType, data);
            }
            return ret;
        }

        /// <summary>
        /// Appends one row to sheet SheetName in an Excel file through OLE DB, creating the sheet
        /// when missing; each data item must already be an SQL literal, such as those built by the
        /// quoting helpers above.
        /// </summary>
        private bool excel_open_insert_ex(string FileName, string[] FieldNameAndType, string[] data) {
            string cssProperties = "'Excel 8.0;";
            string strConn = "Data Source=" + FileName + ";Provider=Microsoft.Jet.OLEDB.4.0;Extended Properties=" + cssProperties + "HDR=Yes;IMEX=0';";
            OleDbConnection oleDbConn = null;
            try {
                oleDbConn = new OleDbConnection(strConn);
                // The first Open only probes the Jet provider; if it throws, the connection string
                // switches to the ACE provider and the real connection below uses that.
                try {
                    oleDbConn.Open();
                }
                catch (Exception e1) {
                    strConn = "Data Source=" + FileName + ";Provider=Microsoft.ACE.OLEDB.12.0;Extended Properties=" + cssProperties + "HDR=Yes;IMEX=0';";
                }
                oleDbConn.Dispose();
                oleDbConn = new OleDbConnection(strConn);
                oleDbConn.Open();

                bool                    bExists = false;
                using (System.Data.DataTable usedTable = oleDbConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null))
                {
                    int total = usedTable.Rows.Count;
                    for (int x = 0; x < total; ++x) {
                        // Column 2 of the OLE DB tables schema is the table name, and worksheets
                        // are listed with a trailing '$'.
                        if (usedTable.Rows[x][2].ToString().Trim() == SheetName + '$') {
                            bExists = true;
                            break;
                        }
                    }
                }

                {
                    string arg = "";
                    {
                        bool first = true;
                        // Field definitions are joined with commas into the CREATE TABLE column
                        // list.
                        for (int x = 0; x < FieldNameAndType.Length; ++x) {
                            if (!first) {
                                arg += ",";
                            } else {
                                first = false;
                            }
                            arg += FieldNameAndType[x];
                        }
                    }

                    if (!bExists) {
                        //CREAT TABLE
                        using (OleDbCommand cmd = new OleDbCommand("CREATE TABLE [" + SheetName + "] (" + arg + ")", oleDbConn)) {
                            cmd.ExecuteNonQuery();
                        }
                    }

                    arg = "";
                    {
                        bool first = true;
                        for (int x = 0; x < data.Length; ++x) {
                            if (!first) {
                                arg += ",";
                            } else {
                                first = false;
                            }
                            arg += data[x];
                        }
                    }

                    // The insert addresses the worksheet as SheetName$, with values in grid column
                    // order.
                    using (OleDbCommand cmd2 = new OleDbCommand("INSERT INTO [" + SheetName + "$] VALUES(" + arg + ")", oleDbConn)) {
                        cmd2.ExecuteNonQuery();
                    }
                    oleDbConn.Close();
                    oleDbConn.Dispose();
                }
            }
            catch (Exception e) {
                // Any failure, from opening to inserting, ends here; the error box is suppressed
                // on a first attempt at a new file, because excel_open_insert retries.
                if (oleDbConn != null)
                    oleDbConn.Dispose();
                if (!excel_create_new)
                    AckAction(get_local_string("Info_File_Error"), get_local_string("Info_Excel_Error"));
                return false;
            }
            return true;
        }

        private void ini_update_excel_filename() {
            IniFile info_file = new IniFile(ThmFactoryControl.FileNameIni);
            string text = info_file.IniReadValue("FILE", "InfoExcel");

            // An empty INI entry falls back to ExcelName in the current working directory.
            if (text == "") {
                ExcelFilePath = Directory.GetCurrentDirectory() + "\\" + ExcelName;
            } else {
                ExcelFilePath = text;
            }
        }

        private void ini_store_excel_filename() {
            IniFile info_file = new IniFile(ThmFactoryControl.FileNameIni);
            info_file.IniWriteValue("FILE", "InfoExcel", ExcelFilePath);
        }

        /// <summary>
        /// Falls back to "en" when no language is stored.
        /// </summary>
        private string ini_read_lang() {
            IniFile protocol_file = new IniFile(ThmFactoryControl.FileNameIni);
            string text = protocol_file.IniReadValue("FILE", "Language");
            if (text == "") {
                text = "en";
            }
            return text;
        }

        private void ini_write_lang(string _Lang) {
            IniFile protocol_file = new IniFile(ThmFactoryControl.FileNameIni);
            protocol_file.IniWriteValue("FILE", "Language", _Lang);
        }

        /// <summary>
        /// Each read overload leaves Value untouched when the key is empty or fails to parse, so
        /// the caller's preset value is the default.
        /// </summary>
        private void ini_read_modbus(string Item, ref string Value) {
            IniFile protocol_file = new IniFile(ThmFactoryControl.FileNameIni);
            string text = protocol_file.IniReadValue("MB", Item);
            if (text != "") {
                Value = text;
            }
        }

        private void ini_read_modbus(string Item, ref int Value) {
            IniFile protocol_file = new IniFile(ThmFactoryControl.FileNameIni);
            string text = protocol_file.IniReadValue("MB", Item);
            if (text != "") {
                int v;
                if (int.TryParse(text, out v)) {
                    Value = v;
                }
            }
        }

        private void ini_read_modbus(string Item, ref byte Value) {
            IniFile protocol_file = new IniFile(ThmFactoryControl.FileNameIni);
            string text = protocol_file.IniReadValue("MB", Item);
            if (text != "") {
                byte v;
                if (byte.TryParse(text, out v)) {
                    Value = v;
                }
            }
        }

        private void ini_read_modbus(string Item, ref bool Value) {
            IniFile protocol_file = new IniFile(ThmFactoryControl.FileNameIni);
            string text = protocol_file.IniReadValue("MB", Item);
            if (text != "") {
                bool v;
                if (bool.TryParse(text, out v)) {
                    Value = v;
                }
            }
        }

        private void ini_write_modbus(string Item, string Value) {
            IniFile protocol_file = new IniFile(ThmFactoryControl.FileNameIni);
            protocol_file.IniWriteValue("MB", Item, Value);
        }

        private void ini_write_modbus(string Item, int Value) {
            IniFile protocol_file = new IniFile(ThmFactoryControl.FileNameIni);
            protocol_file.IniWriteValue("MB", Item, Value.ToString());
        }

        private void ini_write_modbus(string Item, byte Value) {
            IniFile protocol_file = new IniFile(ThmFactoryControl.FileNameIni);
            protocol_file.IniWriteValue("MB", Item, Value.ToString());
        }

        private void ini_write_modbus(string Item, bool Value) {
            IniFile protocol_file = new IniFile(ThmFactoryControl.FileNameIni);
            protocol_file.IniWriteValue("MB", Item, Value.ToString());
        }
        private bool ini_read_AutoTest_ErrTable(string Item, out double Value) {
            IniFile windows_file = new IniFile(ThmFactoryControl.FileNameIni);
            string text = windows_file.IniReadValue("ErrTlb", Item);
            if (text != "") {
                Value = Convert.ToDouble(text);
                return true;
            } else {
                Value = 9999;
                return false;
            }
        }

        #endregion
        #endregion
    }
}
