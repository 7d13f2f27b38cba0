/*
 * Lets a technician set five voltage and five current calibration points for the instrument's
 * outputs, writing each edited value straight to the selected output through ThmFactoryControl so
 * it can be measured. The constructor loads the points from ThmFactoryControl's shared static
 * arrays and calls gth_factory_dac(1). Only when that call succeeds does it set InitDone, which
 * gates every write in set_dac_output. All spinner ValueChanged and Click handlers funnel into
 * set_dac_output, with a channel taken from the radio buttons and a type of 0 for voltage or 1 for
 * current. Save copies the spinners back into the shared arrays and calls StoreDACPoints, and
 * closing the form always sends gth_factory_dac(0).
 */
using System;
using System.Windows.Forms;

namespace DPM.Calib
{
    public partial class SetDAC : Form
    {
        /// <summary>
        /// Stays false until gth_factory_dac(1) succeeds. While it is false, set_dac_output drops
        /// every write, so values set during construction or after a failed start never reach the
        /// device.
        /// </summary>
        bool InitDone;

        public SetDAC()
        {
            InitializeComponent();

            // The designer sets Maximum and Value to 65535, so lowering Maximum to 20000 clamps
            // Value to 20000. Any ValueChanged raised by that clamp is dropped because InitDone is
            // still false. Points are therefore limited to 0..20000, which also fits the ushort
            // casts used when saving and sending.
            numericUpDownVolt1.Maximum = 20000;
            numericUpDownVolt2.Maximum = 20000;
            numericUpDownVolt3.Maximum = 20000;
            numericUpDownVolt4.Maximum = 20000;
            numericUpDownVolt5.Maximum = 20000;

            numericUpDownCurr1.Maximum = 20000;
            numericUpDownCurr2.Maximum = 20000;
            numericUpDownCurr3.Maximum = 20000;
            numericUpDownCurr4.Maximum = 20000;
            numericUpDownCurr5.Maximum = 20000;

            // Loading the shared points raises ValueChanged as well, but nothing is sent yet. A
            // stored point above 20000 would make the Value setter throw
            // ArgumentOutOfRangeException.
            numericUpDownVolt1.Value = ThmFactoryControl.factoryCalibDacPointValueVolt[0];
            numericUpDownVolt2.Value = ThmFactoryControl.factoryCalibDacPointValueVolt[1];
            numericUpDownVolt3.Value = ThmFactoryControl.factoryCalibDacPointValueVolt[2];
            numericUpDownVolt4.Value = ThmFactoryControl.factoryCalibDacPointValueVolt[3];
            numericUpDownVolt5.Value = ThmFactoryControl.factoryCalibDacPointValueVolt[4];

            numericUpDownCurr1.Value = ThmFactoryControl.factoryCalibDacPointValueCurr[0];
            numericUpDownCurr2.Value = ThmFactoryControl.factoryCalibDacPointValueCurr[1];
            numericUpDownCurr3.Value = ThmFactoryControl.factoryCalibDacPointValueCurr[2];
            numericUpDownCurr4.Value = ThmFactoryControl.factoryCalibDacPointValueCurr[3];
            numericUpDownCurr5.Value = ThmFactoryControl.factoryCalibDacPointValueCurr[4];

            numericUpDownVolt1.Focus();

            // On failure the form still opens, but InitDone stays false, so every later spinner
            // change is silently ignored. FormClosed still calls gth_factory_dac(0).
            if (!ThmFactoryControl.gth_factory_dac(1))
            {
                MessageBox.Show("Modbus Communication Failure, Function May Not Work!");
                return;
            }

            InitDone = true;

            // Drives both channels with type 0 and value 0 as a known starting state before any
            // point is tried.
            set_dac_output(1, 0, 0);
            set_dac_output(2, 0, 0);
        }

        /// <summary>
        /// This is the single write path. ch is 1 or 2 from the radio buttons, type is 0 for
        /// voltage spinners and 1 for current spinners, and value is the raw spinner value.
        /// Example: Curr3 set to 12000 with Output 2 selected sends (2, 1, 12000).
        /// </summary>
        void set_dac_output(ushort ch, ushort type, ushort value)
        {
            if (!InitDone)
            {
                return;
            }
            ThmFactoryControl.gth_dac_calib_set_dac(ch,type, value);
        }

        /// <summary>
        /// Copies all ten spinners back into the shared arrays, with point 1 going to index 0, then
        /// persists them with StoreDACPoints. It ignores sender and e, so it can be called
        /// directly.
        /// </summary>
        private void buttonSetDAC_Save_Click(object sender, EventArgs e)
        {
            // The decimal-to-ushort casts cannot overflow because Maximum is 20000 and Minimum
            // keeps its default of 0.
            ThmFactoryControl.factoryCalibDacPointValueVolt[0] = (ushort)numericUpDownVolt1.Value;
            ThmFactoryControl.factoryCalibDacPointValueVolt[1] = (ushort)numericUpDownVolt2.Value;
            ThmFactoryControl.factoryCalibDacPointValueVolt[2] = (ushort)numericUpDownVolt3.Value;
            ThmFactoryControl.factoryCalibDacPointValueVolt[3] = (ushort)numericUpDownVolt4.Value;
            ThmFactoryControl.factoryCalibDacPointValueVolt[4] = (ushort)numericUpDownVolt5.Value;

            ThmFactoryControl.factoryCalibDacPointValueCurr[0] = (ushort)numericUpDownCurr1.Value;
            ThmFactoryControl.factoryCalibDacPointValueCurr[1] = (ushort)numericUpDownCurr2.Value;
            ThmFactoryControl.factoryCalibDacPointValueCurr[2] = (ushort)numericUpDownCurr3.Value;
            ThmFactoryControl.factoryCalibDacPointValueCurr[3] = (ushort)numericUpDownCurr4.Value;
            ThmFactoryControl.factoryCalibDacPointValueCurr[4] = (ushort)numericUpDownCurr5.Value;

            ThmFactoryControl.StoreDACPoints();
        }

        /// <summary>
        /// Loads the _Default arrays into the spinners. Each value that actually changes raises
        /// ValueChanged and is written to the selected output, so the last write comes from the
        /// last spinner that changed. It then saves at once, so the defaults replace the stored
        /// points without a separate SAVE.
        /// </summary>
        private void buttonSetDAC_Reset_Click(object sender, EventArgs e)
        {
            numericUpDownVolt1.Value = ThmFactoryControl.factoryCalibDacPointValueVolt_Default[0];
            numericUpDownVolt2.Value = ThmFactoryControl.factoryCalibDacPointValueVolt_Default[1];
            numericUpDownVolt3.Value = ThmFactoryControl.factoryCalibDacPointValueVolt_Default[2];
            numericUpDownVolt4.Value = ThmFactoryControl.factoryCalibDacPointValueVolt_Default[3];
            numericUpDownVolt5.Value = ThmFactoryControl.factoryCalibDacPointValueVolt_Default[4];

            numericUpDownCurr1.Value = ThmFactoryControl.factoryCalibDacPointValueCurr_Default[0];
            numericUpDownCurr2.Value = ThmFactoryControl.factoryCalibDacPointValueCurr_Default[1];
            numericUpDownCurr3.Value = ThmFactoryControl.factoryCalibDacPointValueCurr_Default[2];
            numericUpDownCurr4.Value = ThmFactoryControl.factoryCalibDacPointValueCurr_Default[3];
            numericUpDownCurr5.Value = ThmFactoryControl.factoryCalibDacPointValueCurr_Default[4];

            // Passing null sender and args works because the save handler reads only the spinners.
            buttonSetDAC_Save_Click(null,null);

            numericUpDownVolt1.Focus();
        }

        private void buttonSetDAC_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Runs on every close, including after a failed start, and sends gth_factory_dac(0).
        /// Spinner values that were not saved are not copied into the shared arrays.
        /// </summary>
        private void SetDAC_FormClosed(object sender, FormClosedEventArgs e)
        {
            ThmFactoryControl.gth_factory_dac(0);
        }

        /// <summary>
        /// Wired to numericUpDownVolt1.ValueChanged. It sends the new point as type 0 to channel 1
        /// when Output 1 is checked, otherwise to channel 2. The hard cast requires the sender to
        /// be a NumericUpDown.
        /// </summary>
        private void numericUpDownVolt1_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 0, (ushort)control.Value);
        }

        /// <summary>
        /// Shared by numericUpDownVolt1.Click and radioButton1.Click. Clicking the spinner re-sends
        /// its current value even when it has not changed, so a point can be reapplied after
        /// switching outputs.
        /// </summary>
        private void numericUpDownVolt1_Click(object sender, EventArgs e)
        {
            NumericUpDown control = sender as NumericUpDown;
            // When raised by radioButton1, the sender is a RadioButton, so the as-cast gives null
            // and nothing is sent.
            if (control == null)
            {
                return;
            }
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 0, (ushort)control.Value);
        }

        private void numericUpDownVolt12_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton2.Checked ? (ushort)1 : (ushort)2, 0, (ushort)control.Value);
        }

        private void numericUpDownVolt12_Click(object sender, EventArgs e)
        {
            // Wired to radioButton2.Click, whose sender is a RadioButton, so it returns at the
            // null check without sending.
            NumericUpDown control = sender as NumericUpDown;
            if (control == null)
            {
                return;
            }
            set_dac_output(radioButton2.Checked ? (ushort)1 : (ushort)2, 0, (ushort)control.Value);
        }

        /// <summary>
        /// Voltage points 2 to 5 follow the pattern of point 1: ValueChanged sends on each edit and
        /// Click re-sends the current value, both with type 0.
        /// </summary>
        private void numericUpDownVolt2_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 0, (ushort)control.Value);
        }

        private void numericUpDownVolt2_Click(object sender, EventArgs e)
        {
            // Unlike numericUpDownVolt1_Click, this uses a hard cast, so it must only be attached
            // to a NumericUpDown.
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 0, (ushort)control.Value);
        }

        private void numericUpDownVolt3_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 0, (ushort)control.Value);
        }

        private void numericUpDownVolt3_Click(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 0, (ushort)control.Value);
        }

        private void numericUpDownVolt4_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 0, (ushort)control.Value);
        }

        private void numericUpDownVolt4_Click(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 0, (ushort)control.Value);
        }

        private void numericUpDownVolt5_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 0, (ushort)control.Value);
        }

        private void numericUpDownVolt5_Click(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 0, (ushort)control.Value);
        }

        /// <summary>
        /// The current handlers mirror the voltage ones but pass type 1. numericUpDownCurr1 is
        /// wired to these Curr11 handlers.
        /// </summary>
        private void numericUpDownCurr1_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 1, (ushort)control.Value);
        }

        private void numericUpDownCurr1_Click(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 1, (ushort)control.Value);
        }

        private void numericUpDownCurr12_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 1, (ushort)control.Value);
        }

        private void numericUpDownCurr12_Click(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 1, (ushort)control.Value);
        }

        private void numericUpDownCurr2_ValueChanged(object sender, EventArgs e)
        {
            // Example: Curr2 set to 8000 with Output 1 checked sends (1, 1, 8000).
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 1, (ushort)control.Value);
        }

        private void numericUpDownCurr2_Click(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 1, (ushort)control.Value);
        }

        private void numericUpDownCurr3_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 1, (ushort)control.Value);
        }

        private void numericUpDownCurr3_Click(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 1, (ushort)control.Value);
        }

        private void numericUpDownCurr4_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 1, (ushort)control.Value);
        }

        private void numericUpDownCurr4_Click(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 1, (ushort)control.Value);
        }

        private void numericUpDownCurr5_ValueChanged(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 1, (ushort)control.Value);
        }

        /// <summary>
        /// For point 5 current, after RESET this handler produces the last write whenever the Curr5
        /// default differs from the value shown.
        /// </summary>
        private void numericUpDownCurr5_Click(object sender, EventArgs e)
        {
            NumericUpDown control = (NumericUpDown)sender;
            set_dac_output(radioButton1.Checked ? (ushort)1 : (ushort)2, 1, (ushort)control.Value);
        }
    }
}
