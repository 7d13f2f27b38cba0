/*
 * Reads and writes the transmitter's settings over Modbus and keeps the form's controls consistent
 * with them. Sensor offsets and response times go straight to fixed registers. Each of the two
 * analog outputs and the relay output is handled by a read routine, which decodes a fetched
 * output-config block into the controls, and a write routine, which packs the controls back into
 * that block. Values on the wire are integer counts, and a decimals setting packed into alarmMode
 * says where the point goes. The output_range_setup overloads move NumericUpDown bounds and values
 * between counts and display, and the event handlers keep control states and ranges in step. The
 * unit-conversion pair maps quantities between the device's base units and display units, with
 * output_unit_conversion_ex undoing output_unit_conversion.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Ctrl_Profile;
using Ctrl_Profile.Class;

namespace DPM
{
    public partial class FormMain : System.Windows.Forms.Form
    {
        #region PRIVATE METHOD

        /// <summary>
        /// Finds which entry of the voltage or current range table matches a stored min/max output
        /// pair. The table is picked from the live radio button of the channel (1 means output 1,
        /// any other value means output 2), so callers must set the radio button first. The search
        /// is linear over the paired min/max arrays, and index 0 is returned when nothing matches.
        /// </summary>
        private int output_analogOutRange_to_idx(ushort min, ushort max, int Channel)
        {
            bool usevoltage = false;
            if (Channel == 1)
            {
                if (radioButtonVolt1.Checked)
                    usevoltage = true;
            }
            else
            {
                if (radioButtonVolt2.Checked)
                    usevoltage = true;
            }
            if (usevoltage)
            {
                for (int i = 0; i < voltage_ranges_max.Length; i++)
                {
                    if ((min == voltage_ranges_min[i]) && (max == voltage_ranges_max[i]))
                        return i;
                }
            }
            else
            {
                for (int i = 0; i < current_ranges_max.Length; i++)
                {
                    if ((min == current_ranges_min[i]) && (max == current_ranges_max[i]))
                        return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Changes a box's decimal places while keeping its underlying integer count. Example:
        /// DecimalPlaces 1, Value 12.3 (count 123), new decimals 2 gives a difference of -1 and a
        /// multiplier of 0.1, so Value becomes 1.23 (still count 123). Maximum and Minimum are
        /// scaled the same way.
        /// </summary>
        private void output_range_setup(object obj, int decimals)
        {
            NumericUpDown numbox = (NumericUpDown)obj;
            int difference = numbox.DecimalPlaces - decimals;
            double baseMultiplier = Math.Pow(10, difference);
            double numBase;
            double minBase;

            double value = Convert.ToDouble(numbox.Value);

            // The old value is saved in value and the box is parked at 0, so that the new bounds
            // below do not clamp the old value before it is restored in scaled form.
            numbox.Value = 0;
            numBase = Convert.ToDouble(numbox.Maximum);
            numBase *= baseMultiplier;

            minBase = Convert.ToDouble(numbox.Minimum);
            minBase *= baseMultiplier;

            value *= baseMultiplier;
            numbox.DecimalPlaces = decimals;

            numbox.Maximum = Convert.ToDecimal(numBase);
            numbox.Minimum = Convert.ToDecimal(minBase);

            numbox.Value = Convert.ToDecimal(value);
        }

        /// <summary>
        /// Sets the bounds from integer counts at the given decimals, and rescales the current
        /// value as the two-argument overload does. Example: MAX 99999 at 2 decimals gives a
        /// Maximum of 999.99.
        /// </summary>
        private void output_range_setup(object obj, int decimals, int MAX, int MIN)
        {
            NumericUpDown numbox = (NumericUpDown)obj;
            double extend;
            int difference;
            double baseMultiplier, numBase;

            double value = Convert.ToDouble(numbox.Value);

            numbox.Value = 0;
            extend = Math.Pow(10, decimals);
            numBase = MAX / extend;
            numbox.Maximum = Convert.ToDecimal(numBase);
            numBase = MIN / extend;
            numbox.Minimum = Convert.ToDecimal(numBase);
            // The multiplier is taken from the DecimalPlaces the box still has, so the decimals
            // field must not change before this line.
            difference = numbox.DecimalPlaces - decimals;
            baseMultiplier = Math.Pow(10, difference);

            value *= baseMultiplier;
            numbox.DecimalPlaces = decimals;

            numbox.Value = Convert.ToDecimal(value);
        }

        /// <summary>
        /// Loads a box straight from device counts. Bounds and value are all divided by
        /// 10^decimals, and the box's previous value is ignored. Example: VALUE 2550 at 2 decimals
        /// shows 25.50, and MAX 99999 allows up to 999.99.
        /// </summary>
        private void output_range_setup(object obj, int decimals, int MAX, int MIN, int VALUE)
        {
            NumericUpDown numbox = (NumericUpDown)obj;
            double extend;
            double numBase;

            double value = Convert.ToDouble(numbox.Value);
            numbox.Value = 0;
            extend = Math.Pow(10, decimals);
            numBase = MAX / extend;
            numbox.Maximum = Convert.ToDecimal(numBase);
            numBase = MIN / extend;
            numbox.Minimum = Convert.ToDecimal(numBase);
            value = VALUE / extend;

            numbox.DecimalPlaces = decimals;

            numbox.Value = Convert.ToDecimal(value);
        }

        /// <summary>
        /// Converts x from base units into the unit named by eQuantity. The set of units depends on
        /// ThmFactoryControl.output_cfg_velocity_based. Any quantity not handled in the active
        /// branch returns 0; in the non-velocity branch this includes VELOCITY and VOLUME_IMPERIAL.
        /// </summary>
        private float output_unit_conversion(float x, int eQuantity)
        {
            double value = 0;
            if (ThmFactoryControl.output_cfg_velocity_based)
            {
                if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.VELOCITY)
                {
                    value = x;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.VOLUME_IMPERIAL)
                {
                    // Multiplies by the metre-to-foot factor.
                    value = x * 3.28084f;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.HUMIDITY)
                {
                    value = x;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.TEMPERATURE_IMPERIAL)
                {
                    // Celsius to Fahrenheit: 20 becomes 20 × 1.8 + 32 = 68.
                    value = (x * 1.8f) + 32;
                }
                else
                {
                    // In velocity mode, flow units come from velocity times
                    // output_cfg_pipe_area_x_pf, then a per-unit time factor: ×60000 for
                    // FLOWRATE_LM, ×3600 for CFH, ×60 for CFM. Example: flow 0.5 gives 30000 for
                    // LM. Any other quantity here leaves value at 0.
                    float flow = x * ThmFactoryControl.output_cfg_pipe_area_x_pf;
                    if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.FLOWRATE_LM)
                    {
                        value = flow * 1000 * 60;
                    }
                    else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.FLOWRATE_CFH)
                    {
                        value = flow * 3600;
                    }
                    else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.FLOWRATE_CFM)
                    {
                        value = flow * 60;
                    }
                }
            }
            else
            {
                if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.FLOWRATE_LM)
                {
                    // Without velocity mode, the base flow is taken as the CFH value: LM is x ×
                    // 1000 / 60 and CFM is x / 60, so 120 gives 2000 LM or 2 CFM.
                    value = (x * 1000) / 60;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.FLOWRATE_CFH)
                {
                    value = x;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.FLOWRATE_CFM)
                {
                    value = x / 60f;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.HUMIDITY)
                {
                    value = x;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.TEMPERATURE_IMPERIAL)
                {
                    value = (x * 1.8f) + 32;
                }
                else
                {
                    value = 0;
                }
            }
            return (Convert.ToSingle(value));
        }

        /// <summary>
        /// Inverse of output_unit_conversion for the same mode and quantity: it turns a display
        /// value back into base units. Unhandled quantities return 0, as in the forward method.
        /// </summary>
        private float output_unit_conversion_ex(float x, int eQuantity)
        {
            double value = 0;
            if (ThmFactoryControl.output_cfg_velocity_based)
            {
                if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.VELOCITY)
                {
                    value = x;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.VOLUME_IMPERIAL)
                {
                    value = x / 3.28084f;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.HUMIDITY)
                {
                    value = x;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.TEMPERATURE_IMPERIAL)
                {
                    // Fahrenheit to Celsius: 68 becomes (68 − 32) × 5 / 9 = 20.
                    value = (x - 32) * 5f / 9;
                }
                else
                {
                    // Divides by the pipe-area factor before removing the time factor. Float
                    // division by a zero factor yields infinity or NaN rather than an exception.
                    float flow = x / ThmFactoryControl.output_cfg_pipe_area_x_pf;
                    if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.FLOWRATE_LM)
                    {
                        value = flow / (1000f * 60f);
                    }
                    else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.FLOWRATE_CFH)
                    {
                        value = flow / 3600f;
                    }
                    else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.FLOWRATE_CFM)
                    {
                        value = flow / 60f;
                    }
                }
            }
            else
            {
                if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.FLOWRATE_LM)
                {
                    // Inverse of the LM factor: 2000 LM becomes 2000 × 60 / 1000 = 120.
                    value = (x * 60f) / 1000;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.FLOWRATE_CFH)
                {
                    value = x;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.FLOWRATE_CFM)
                {
                    value = x * 60f;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.HUMIDITY)
                {
                    value = x;
                }
                else if (eQuantity == (int)Ctrl_Profile.Class.PhyQuantity.TEMPERATURE_IMPERIAL)
                {
                    value = (x - 32) * 5f / 9;
                }
                else
                {
                    value = 0;
                }
            }
            return (Convert.ToSingle(value));
        }

        /// <summary>
        /// Writes the RH and temperature offsets and the two response times. It does nothing while
        /// the port is closed, and it stops with a message at the first input that fails its check.
        /// </summary>
        private void buttonOffsetApply_Click(object sender, EventArgs e)
        {
            if (ThmFactoryControl.portOpen == false)
                return;
            float[] value_float = new float[2];
            ushort[] value_word = new ushort[2];

            try
            {

                if (!float.TryParse(textBox_rh_offset.Text, out value_float[0]))
                {
                    MessageBox.Show("Value of Rh offset is invalid", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else if (!float.TryParse(textBox_temperature_offset.Text, out value_float[1]))
                {
                    MessageBox.Show("Value of temperature offset is invalid", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else if ((numericUpDownTempResponse.Text == "") || (numericUpDownRhResponse.Text == ""))
                {
                    MessageBox.Show("Value of temperature/rh Response is invalid", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    // Response times above 100 are clamped to 100.
                    // Convert.ToUInt16 throws on text that is not a whole number in range, and the
                    // catch below then reports the error.
                    value_word[0] = (Convert.ToUInt16(numericUpDownTempResponse.Text) <= 100) ? Convert.ToUInt16(numericUpDownTempResponse.Text) : (ushort)100;
                    value_word[1] = (Convert.ToUInt16(numericUpDownRhResponse.Text) <= 100) ? Convert.ToUInt16(numericUpDownRhResponse.Text) : (ushort)100;
                }

                // Registers 1872 onward take the RH offset and then the temperature offset, two
                // floats in that order. If this write fails, the response times are not written.
                if (!Modbus_Poll.modbus.WriteFloat(ThmFactoryControl.unitTargetStationID, Regs.Process, 2, value_float))
                {
                    ThmFactoryControl.ctrlStatus = "Write Offset Parameters Error";
                    updateStatusLabel();
                    return;
                }
                // The pause spaces the two Modbus transactions apart.
                System.Threading.Thread.Sleep(250);
                // Registers 1884 onward take the temperature response and then the RH response,
                // the reverse of the offset order.
                if (Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID, 1884, 2, value_word))
                {
                    ThmFactoryControl.ctrlStatus = "Write Offset Parameters Done";
                }
                else
                {
                    ThmFactoryControl.ctrlStatus = "Write Offset Parameters Error";
                }
                updateStatusLabel();

            }
            catch (Exception exception)
            {
                ThmFactoryControl.ctrlStatus = "Write Offset Parameters Error";
                updateStatusLabel();
            }
        }

        /// <summary>
        /// Fills the offset and response controls from the device. Each read is independent, so a
        /// failed read leaves its own controls unchanged.
        /// </summary>
        private void buttonOffsetRead_Click(object sender, EventArgs e)
        {
            if (ThmFactoryControl.portOpen == false)
                return;
            float[] value_float = new float[3];
            ushort[] value_word = new ushort[2];
            // Three floats are fetched from 1872, but only the first two are shown: RH offset,
            // then temperature offset.
            if (Modbus_Poll.modbus.ReadFloat(ThmFactoryControl.unitTargetStationID, Regs.Process, 3, ref value_float))
            {
                float _offset_rh = value_float[0];
                float _offset_temperature = value_float[1];
                textBox_rh_offset.Text = _offset_rh.ToString();
                textBox_temperature_offset.Text = _offset_temperature.ToString();
            }

            System.Threading.Thread.Sleep(250);
            if (Modbus_Poll.modbus.ReadUInt16(ThmFactoryControl.unitTargetStationID, 1884, 2, ref value_word))
            {
                numericUpDownTempResponse.Text = value_word[0].ToString();
                numericUpDownRhResponse.Text = value_word[1].ToString();
            }

        }

        /// <summary>
        /// Changing output 1's decimals shifts the decimal point on all four of its boxes and keeps
        /// their raw counts unchanged.
        /// </summary>
        private void comboBoxAnalogDecimal1_SelectedIndexChanged(object sender, EventArgs e)
        {
            output_range_setup(numericUpDownAnalogUpper1, comboBoxAnalogDecimal1.SelectedIndex);
            output_range_setup(numericUpDownAnalogLower1, comboBoxAnalogDecimal1.SelectedIndex);
            output_range_setup(numericUpDownSwitchUpper1, comboBoxAnalogDecimal1.SelectedIndex);
            output_range_setup(numericUpDownSwitchLower1, comboBoxAnalogDecimal1.SelectedIndex);
        }

        private void comboBoxAnalogDecimal2_SelectedIndexChanged(object sender, EventArgs e)
        {
            output_range_setup(numericUpDownAnalogUpper2, comboBoxAnalogDecimal2.SelectedIndex);
            output_range_setup(numericUpDownAnalogLower2, comboBoxAnalogDecimal2.SelectedIndex);
            output_range_setup(numericUpDownSwitchUpper2, comboBoxAnalogDecimal2.SelectedIndex);
            output_range_setup(numericUpDownSwitchLower2, comboBoxAnalogDecimal2.SelectedIndex);
        }

        private void comboBoxRealyDecimal3_SelectedIndexChanged(object sender, EventArgs e)
        {
            output_range_setup(numericUpDownRelayUpper3, comboBoxRelayDecimal3.SelectedIndex);
            output_range_setup(numericUpDownRelayLower3, comboBoxRelayDecimal3.SelectedIndex);
            output_range_setup(numericUpDownSwitchSetPoint3, comboBoxRelayDecimal3.SelectedIndex);
            output_range_setup(numericUpDownSwitchHysteresis3, comboBoxRelayDecimal3.SelectedIndex);
        }

        /// <summary>
        /// The event fires on both check and uncheck, so only the button that becomes checked
        /// rebuilds the range list. The saved index is then looked up again in the voltage table.
        /// </summary>
        private void radioButtonVolt1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonVolt1.Checked)
            {
                comboBoxAnalogRange1.Items.Clear();
                foreach (String name in voltage_ranges)
                {
                    comboBoxAnalogRange1.Items.Add(name);
                }
                comboBoxAnalogRange1.SelectedIndex = output_analogOutRange_to_idx(OutputCfg1.lowerOutRange, OutputCfg1.upperOutRange, 1);
            }
        }

        private void radioButtonCurr1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButtonCurr1.Checked)
            {
                comboBoxAnalogRange1.Items.Clear();
                foreach (String name in current_ranges)
                {
                    comboBoxAnalogRange1.Items.Add(name);
                }
                comboBoxAnalogRange1.SelectedIndex = output_analogOutRange_to_idx(OutputCfg1.lowerOutRange, OutputCfg1.upperOutRange, 1);
            }
        }
        /// <summary>
        /// Bounds the two alarm level boxes by the chosen output range. Table values are
        /// integer-divided by 10 on ushort, so 200 gives 20 and 205 also gives 20. Levels are
        /// handled in tenths elsewhere: read divides by 10 and write multiplies by 10.
        /// </summary>
        private void comboBoxAnalogRange1_SelectedIndexChanged(object sender, EventArgs e)
        {
            ushort max, min;

            if (radioButtonVolt1.Checked)
            {
                min = voltage_ranges_min[comboBoxAnalogRange1.SelectedIndex];
                max = voltage_ranges_max[comboBoxAnalogRange1.SelectedIndex];
            }
            else
            {
                min = current_ranges_min[comboBoxAnalogRange1.SelectedIndex];
                max = current_ranges_max[comboBoxAnalogRange1.SelectedIndex];
            }
            numericUpDownLevelUpper1.Maximum = max / 10;
            numericUpDownLevelUpper1.Minimum = min / 10;
            numericUpDownLevelLower1.Maximum = max / 10;
            numericUpDownLevelLower1.Minimum = min / 10;
        }

        /// <summary>
        /// An enabled alarm locks the output range choice and unlocks the switch and level boxes. A
        /// disabled alarm does the opposite.
        /// </summary>
        private void checkBoxAlarmEnable1_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxAlarmEnable1.Checked == true)
            {
                this.comboBoxAnalogRange1.Enabled = false;
                this.numericUpDownSwitchUpper1.Enabled = true;
                this.numericUpDownSwitchLower1.Enabled = true;
                this.numericUpDownLevelUpper1.Enabled = true;
                this.numericUpDownLevelLower1.Enabled = true;
            }
            else
            {
                this.comboBoxAnalogRange1.Enabled = true;
                this.numericUpDownSwitchUpper1.Enabled = false;
                this.numericUpDownSwitchLower1.Enabled = false;
                this.numericUpDownLevelUpper1.Enabled = false;
                this.numericUpDownLevelLower1.Enabled = false;
            }
        }

        private void checkBoxAlarmEnable2_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxAlarmEnable2.Checked == true)
            {
                this.comboBoxAnalogRange2.Enabled = false;
                this.numericUpDownSwitchUpper2.Enabled = true;
                this.numericUpDownSwitchLower2.Enabled = true;
                this.numericUpDownLevelUpper2.Enabled = true;
                this.numericUpDownLevelLower2.Enabled = true;
            }
            else
            {
                this.comboBoxAnalogRange2.Enabled = true;
                this.numericUpDownSwitchUpper2.Enabled = false;
                this.numericUpDownSwitchLower2.Enabled = false;
                this.numericUpDownLevelUpper2.Enabled = false;
                this.numericUpDownLevelLower2.Enabled = false;
            }
        }
        private void buttonOutputApply1_Click(object sender, EventArgs e)
        {
            output_write_config1();
        }

        private void buttonOutputApply2_Click(object sender, EventArgs e)
        {
            output_write_config2();
        }


        /// <summary>
        /// Loads output 1's block from 544 into OutputCfg1 and then into the controls. It returns
        /// false if the read fails or any control assignment throws, for example a phyQuantity
        /// beyond the mapping table or a value outside a box's bounds. In that case the controls
        /// set before the throw keep their new values.
        /// </summary>
        private bool output_read_config1()
        {
            if (!ThmFactoryControl.fcm_read_output_config(Regs.ch1_voltageOrCurrent, ref OutputCfg1))
                return false;

            try
            {
                int maxBox = 99999; //default value
                int minBox = -99999;
                int decimals;
                comboBoxOutGroup1.SelectedIndex = output_quantity_index_fw_to_ui[OutputCfg1.phyQuantity];
                numericUpDownResponseRate1.Value = OutputCfg1.responseRate;
                // alarmMode packs the alarm enable in bit 0 and the decimals in the bits above.
                // Example: 5 means alarm on with 2 decimals.
                checkBoxAlarmEnable1.Checked = (OutputCfg1.alarmMode & 1) != 0;
                decimals = OutputCfg1.alarmMode >> 1;


                // The radio button is set before the range lookup because
                // output_analogOutRange_to_idx picks its table from it.
                if (OutputCfg1.voltageOrCurrent == 0)
                {
                    radioButtonVolt1.Checked = true;
                }
                else
                {
                    radioButtonCurr1.Checked = true;
                }
                comboBoxAnalogRange1.SelectedIndex = output_analogOutRange_to_idx(OutputCfg1.lowerOutRange, OutputCfg1.upperOutRange, 1);

                // Measure ranges and switch points arrive as counts, with box bounds of ±99999
                // counts at the stored decimals.
                output_range_setup(numericUpDownAnalogUpper1, decimals, maxBox, minBox, OutputCfg1.upperMeasureRange);
                output_range_setup(numericUpDownAnalogLower1, decimals, maxBox, minBox, OutputCfg1.lowerMeasureRange);
                output_range_setup(numericUpDownSwitchUpper1, decimals, maxBox, minBox, OutputCfg1.upperPoint);
                output_range_setup(numericUpDownSwitchLower1, decimals, maxBox, minBox, OutputCfg1.lowerPoint);

                // Levels are stored in tenths: 125 shows as 12.5.
                numericUpDownLevelUpper1.Value = Convert.ToDecimal(OutputCfg1.upperLevel / 10f);
                numericUpDownLevelLower1.Value = Convert.ToDecimal(OutputCfg1.lowerLevel / 10f);

                // Set last: the boxes already carry these decimals, so a rescale through
                // comboBoxAnalogDecimal1_SelectedIndexChanged finds a zero difference and changes
                // nothing.
                comboBoxAnalogDecimal1.SelectedIndex = decimals;

            }
            catch (Exception exception)
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Packs output 1's controls into OutputCfg1 and writes it to 544, then reports success or
        /// failure through the status label.
        /// </summary>
        private bool output_write_config1()
        {
            ushort alarmMode;
            int numBase;
            // With the alarm enabled, the upper switch point must be strictly greater than the
            // lower one, or nothing is written.
            if ((checkBoxAlarmEnable1.Checked == true) && (numericUpDownSwitchUpper1.Value <= numericUpDownSwitchLower1.Value))
            {
                MessageBox.Show("Invalid Alarm Point (Must Upper > Lower), Setting Not Written", "Data Check", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            OutputCfg1.phyQuantity = (ushort)output_quantity_index_ui_to_fw[comboBoxOutGroup1.SelectedIndex];
            OutputCfg1.responseRate = (ushort)numericUpDownResponseRate1.Value;
            // numBase turns display values into counts: at 2 decimals 12.34 becomes 1234.
            numBase = Convert.ToInt32(Math.Pow(10, comboBoxAnalogDecimal1.SelectedIndex));
            // Packed as on read: decimals shifted left by one, plus the enable bit. Example: 2
            // decimals with the alarm on gives 5.
            alarmMode = (ushort)(comboBoxAnalogDecimal1.SelectedIndex << 1);
            alarmMode |= (ushort)((checkBoxAlarmEnable1.Checked == true) ? 1 : 0);

            OutputCfg1.alarmMode = alarmMode;
            OutputCfg1.voltageOrCurrent = (ushort)((radioButtonVolt1.Checked == true) ? 0 : 1);
            OutputCfg1.upperOutRange = output_ui_to_analogOutRange(true, 1);
            OutputCfg1.lowerOutRange = output_ui_to_analogOutRange(false, 1);

            OutputCfg1.upperMeasureRange = Convert.ToInt32(this.numericUpDownAnalogUpper1.Value * numBase);
            OutputCfg1.lowerMeasureRange = Convert.ToInt32(this.numericUpDownAnalogLower1.Value * numBase);

            OutputCfg1.upperPoint = Convert.ToInt32(this.numericUpDownSwitchUpper1.Value * numBase);
            OutputCfg1.lowerPoint = Convert.ToInt32(this.numericUpDownSwitchLower1.Value * numBase);

            // Levels are stored in tenths: 12.5 becomes 125.
            OutputCfg1.upperLevel = Convert.ToUInt16(this.numericUpDownLevelUpper1.Value * 10);
            OutputCfg1.lowerLevel = Convert.ToUInt16(this.numericUpDownLevelLower1.Value * 10);

            bool ret = false;

            if (ThmFactoryControl.fcm_write_output_config(Regs.ch1_voltageOrCurrent, OutputCfg1))
            {

                ThmFactoryControl.ctrlStatus = "Write Output1 Succesful ";
                ret = true;
            }
            else
            {
                ThmFactoryControl.ctrlStatus = "Write Output1 Fail ";
                ret = false;
            }
            updateStatusLabel();
            return ret;
        }

        /// <summary>
        /// Same as output_read_config1 for output 2, using block 576, OutputCfg2 and the channel-2
        /// controls.
        /// </summary>
        private bool output_read_config2()
        {
            if (!ThmFactoryControl.fcm_read_output_config(Regs.ch2_voltageOrCurrent, ref OutputCfg2))
                return false;

            try
            {
                int maxBox = 99999; //default value
                int minBox = -99999;
                int decimals;
                comboBoxOutGroup2.SelectedIndex = output_quantity_index_fw_to_ui[OutputCfg2.phyQuantity];
                numericUpDownResponseRate2.Value = OutputCfg2.responseRate;

                checkBoxAlarmEnable2.Checked = (OutputCfg2.alarmMode & 1) != 0;
                decimals = OutputCfg2.alarmMode >> 1;

                if (OutputCfg2.voltageOrCurrent == 0)
                {
                    radioButtonVolt2.Checked = true;
                }
                else
                {
                    radioButtonCurr2.Checked = true;
                }
                comboBoxAnalogRange2.SelectedIndex = output_analogOutRange_to_idx(OutputCfg2.lowerOutRange, OutputCfg2.upperOutRange, 2);

                output_range_setup(numericUpDownAnalogUpper2, decimals, maxBox, minBox, OutputCfg2.upperMeasureRange);
                output_range_setup(numericUpDownAnalogLower2, decimals, maxBox, minBox, OutputCfg2.lowerMeasureRange);
                output_range_setup(numericUpDownSwitchUpper2, decimals, maxBox, minBox, OutputCfg2.upperPoint);
                output_range_setup(numericUpDownSwitchLower2, decimals, maxBox, minBox, OutputCfg2.lowerPoint);
                numericUpDownLevelUpper2.Value = Convert.ToDecimal(OutputCfg2.upperLevel / 10f);
                numericUpDownLevelLower2.Value = Convert.ToDecimal(OutputCfg2.lowerLevel / 10f);
                comboBoxAnalogDecimal2.SelectedIndex = decimals;
            }
            catch (Exception exception)
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Same as output_write_config1 for output 2, with the same upper-greater-than-lower check,
        /// writing OutputCfg2 to 576.
        /// </summary>
        private bool output_write_config2()
        {
            ushort alarmMode;
            int numBase;
            if ((checkBoxAlarmEnable2.Checked == true) && (numericUpDownSwitchUpper2.Value <= numericUpDownSwitchLower2.Value))
            {
                MessageBox.Show("Invalid Alarm Point (Must Upper > Lower), Setting Not Written", "Data Check", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            OutputCfg2.phyQuantity = (ushort)output_quantity_index_ui_to_fw[comboBoxOutGroup2.SelectedIndex];
            OutputCfg2.responseRate = (ushort)this.numericUpDownResponseRate2.Value;
            numBase = Convert.ToInt32(Math.Pow(10, comboBoxAnalogDecimal2.SelectedIndex));
            alarmMode = (ushort)(comboBoxAnalogDecimal2.SelectedIndex << 1);
            alarmMode |= (ushort)((checkBoxAlarmEnable2.Checked == true) ? 1 : 0);

            OutputCfg2.alarmMode = alarmMode;
            OutputCfg2.voltageOrCurrent = (ushort)((radioButtonVolt2.Checked == true) ? 0 : 1);
            OutputCfg2.upperOutRange = output_ui_to_analogOutRange(true, 2);
            OutputCfg2.lowerOutRange = output_ui_to_analogOutRange(false, 2);

            OutputCfg2.upperMeasureRange = Convert.ToInt32(numericUpDownAnalogUpper2.Value * numBase);
            OutputCfg2.lowerMeasureRange = Convert.ToInt32(numericUpDownAnalogLower2.Value * numBase);

            OutputCfg2.upperPoint = Convert.ToInt32(numericUpDownSwitchUpper2.Value * numBase);
            OutputCfg2.lowerPoint = Convert.ToInt32(numericUpDownSwitchLower2.Value * numBase);

            OutputCfg2.upperLevel = Convert.ToUInt16(numericUpDownLevelUpper2.Value * 10);
            OutputCfg2.lowerLevel = Convert.ToUInt16(numericUpDownLevelLower2.Value * 10);
            bool ret = false;

            if (ThmFactoryControl.fcm_write_output_config(Regs.ch2_voltageOrCurrent, OutputCfg2))
            {
                ThmFactoryControl.ctrlStatus = "Write Output2 Succesful ";
                ret = true;
            }
            else
            {
                ThmFactoryControl.ctrlStatus = "Write Output2 Fail ";
                ret = false;
            }     
            updateStatusLabel();
            return ret;
        }



        /// <summary>
        /// Loads the relay block from 698 into OutputCfg3 and the relay controls. Several fields
        /// are reused: upperOutRange holds the comboBoxRelayEr index, voltageOrCurrent holds the
        /// relay level index, and upperLevel and lowerLevel hold the on and off delays unscaled.
        /// </summary>
        private bool output_read_config3()
        {

            if (!ThmFactoryControl.fcm_read_output_config(Regs.ch3_voltageOrCurrent, ref OutputCfg3))
                return false;

            try
            {
                int maxBox = 99999; //default value
                int minBox = -99999;
                
                comboBoxOutGroup3.SelectedIndex = output_quantity_index_fw_to_ui[OutputCfg3.phyQuantity];
                int decimals = OutputCfg3.alarmMode >> 1;
                // The mask keeps three bits because output_write_config3 also sets value 16 in
                // alarmMode. Example: 16 | (2 << 1) = 20, 20 >> 1 = 10, and 10 & 7 = 2 decimals.
                decimals &= 0x7;
                int mx, mi, d;
                // With bit 0 set, the set point and hysteresis take bounds and decimals from the
                // output_relay_range fields. Otherwise they use ±99999 counts and the stored
                // decimals. output_write_config3 never sets bit 0.
                if ((OutputCfg3.alarmMode & 1) != 0)
                {
                    mx = output_relay_range_max;
                    mi = output_relay_range_min;
                    d = output_relay_range_decimal;
                }
                else
                {
                    mx = maxBox;
                    mi = minBox;
                    d = decimals;
                }
                comboBoxRelayEr.SelectedIndex = OutputCfg3.upperOutRange;
                comboBoxRelayLevel3.SelectedIndex = OutputCfg3.voltageOrCurrent;
                output_range_setup(numericUpDownRelayUpper3, decimals, maxBox, minBox, OutputCfg3.upperMeasureRange);
                output_range_setup(numericUpDownRelayLower3, decimals, maxBox, minBox, OutputCfg3.lowerMeasureRange);
                output_range_setup(numericUpDownSwitchSetPoint3, d, mx, mi, OutputCfg3.upperPoint);
                // The hysteresis floor is 0 counts, so it cannot go negative.
                output_range_setup(numericUpDownSwitchHysteresis3, d, mx, 0, OutputCfg3.lowerPoint);
                numericUpDownLevelDelayOn3.Value = OutputCfg3.upperLevel;
                numericUpDownLevelDelayOff3.Value = OutputCfg3.lowerLevel;
                comboBoxRelayDecimal3.SelectedIndex = decimals;
              }
            catch (Exception exception)
            {
                return (false);
            }
            return (true);
        }

        /// <summary>
        /// Packs the relay controls into OutputCfg3 and writes them to 698. It does not check the
        /// set point against the hysteresis and does not update the status, and it returns the
        /// write result.
        /// </summary>
        private bool output_write_config3()
        {

            ushort alarmMode;
            int numBase;

            OutputCfg3.phyQuantity = (ushort)output_quantity_index_ui_to_fw[comboBoxOutGroup3.SelectedIndex];
            // The relay block always gets a response rate of 98.
            OutputCfg3.responseRate = 98;
            OutputCfg3.voltageOrCurrent = (ushort)comboBoxRelayLevel3.SelectedIndex;
            numBase = Convert.ToInt32(Math.Pow(10, comboBoxRelayDecimal3.SelectedIndex));
            alarmMode = (ushort)(comboBoxRelayDecimal3.SelectedIndex << 1);
            int alNumBase = numBase;
            // Value 16 is always set next to the decimals bits and the enable bit is left clear.
            // The read side masks the 16 back out.
            alarmMode |= 16;

            OutputCfg3.alarmMode = alarmMode;
            OutputCfg3.upperOutRange = (ushort)comboBoxRelayEr.SelectedIndex;

            OutputCfg3.upperMeasureRange = Convert.ToInt32(numericUpDownRelayUpper3.Value * numBase);
            OutputCfg3.lowerMeasureRange = Convert.ToInt32(numericUpDownRelayLower3.Value * numBase);

            // alNumBase equals numBase, so the set point and hysteresis use the same decimals as
            // the relay range boxes.
            OutputCfg3.upperPoint = Convert.ToInt32(numericUpDownSwitchSetPoint3.Value * alNumBase);
            OutputCfg3.lowerPoint = Convert.ToInt32(numericUpDownSwitchHysteresis3.Value * alNumBase);

            // The delays are written as whole numbers without scaling, matching how they are read.
            OutputCfg3.upperLevel = Convert.ToUInt16(numericUpDownLevelDelayOn3.Value);
            OutputCfg3.lowerLevel = Convert.ToUInt16(numericUpDownLevelDelayOff3.Value);

            return ThmFactoryControl.fcm_write_output_config(Regs.ch3_voltageOrCurrent, OutputCfg3);
        }

        /// <summary>
        /// Reads six registers from 1332 into raw and returns false on failure, leaving area
        /// untouched. Registers 4 (low word) and 5 (high word) together form one IEEE single.
        /// </summary>
        private bool read_pipe_setting(ref ushort[] raw,ref float area)
        {
            if (Modbus_Poll.modbus.ReadUInt16(ThmFactoryControl.unitTargetStationID, 1332, 6, ref raw))
            {
                // The high word goes in bits 16–31. Example: raw[5] 0x3F80 and raw[4] 0x0000 give
                // 0x3F800000, which is 1.0f.
                uint bits = raw[5];
                bits <<= 16;
                bits += raw[4];
                // GetBytes and ToSingle use the same byte order, so the 32 bits are reinterpreted
                // as a float unchanged.
                area = BitConverter.ToSingle(BitConverter.GetBytes(bits), 0);
                return true;
            }
            else
            {
                return false;
            }

        }

        #endregion

        /// <summary>
        /// Releases the designer's component container when disposing explicitly, then lets the
        /// base form free its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
