/*
 * Unlocks the factory and admin parts of the main form through the About box and drives their
 * handlers by name. It checks the words and floats written to the instrument, the status bar text,
 * the texts recorded in Rig.Seen and the INI file the form saves. Dialogs opened by a handler are
 * answered in advance with Rig.Answer, and yes/no questions with Rig.Reply. ThmFactoryControl
 * keeps static calibration state across forms, so StartUnlocked resets part of it before each
 * start and RestoreFactoryTables puts the tables back after tests that change them. Several tests
 * finish the form and start a new one on the same INI to see saved values read at startup.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using DPM.Calib;
using Xunit;

namespace DPM.Tests
{
    /// <summary>
    /// The About box and what it unlocks: the Factory tab (DAC calibration, backup / recall, MNF,
    /// Tb offset and compensation, switches, heater), the factory File menu items (Set DAC Calib
    /// Points, Test Error Table, Offset Adjust), the period display and the Eng tab (simulation).
    /// </summary>
    [Collection("Rig")]
    public class FactoryTests
    {
        /// <summary>
        /// UNLOCK, WORK_MODE and SET_DAC are codes seen in the first of the two words at 768, with
        /// their value in the second word. SET_DAC plus 1, 2 or 3 drives the other outputs, as the
        /// calibration steps from SET_DAC to SET_DAC + 1 after OUT1 V.
        /// </summary>
        const ushort UNLOCK = 769, UNLOCK_KEY = 3679, WORK_MODE = 0xC002, SET_DAC = 0xC010;
        // OUT_VOLTAGE, OutVoltageDAC, OutCurrent, OutVoltage2, OutCurrent2, OutCurrentDAC2
        const ushort OUT_VOLTAGE = 0x05CE, OUT_VOLTAGE_DAC = 0x05D8, OUT_CURRENT = 0x05E2;
        /// <summary>
        /// These are the start addresses of the per-output point tables the calibration fills. Each
        /// table holds one word per point, with 0xFFFF in slots past the chosen point count.
        /// </summary>
        const ushort OUT_VOLTAGE2 = 0x044C, OUT_CURRENT2 = 0x0460, OUT_CURRENT_DAC2 = 0x046A;

        /// <summary>A started form unlocked with password, the factory DAC state at its start values.</summary>
        static FormMain StartUnlocked(string password = ThmFactoryControl.FACTORY_PASSWORD, string ini = null)
        {
            // These statics persist from earlier tests and forms, so they are set to one point and
            // calibration off before the form starts.
            ThmFactoryControl.factoryCalibDacPointCount = 1;
            ThmFactoryControl.factoryCalibDacEnabled = false;
            FormMain form = Rig.Start(ini: ini);
            Unlock(form, password);
            return form;
        }

        /// <summary>About: types password in the box and presses OK.</summary>
        static void Unlock(FormMain form, string password)
        {
            // The handler is registered before the menu click that opens the About box and runs
            // once the box is shown: it types the password and calls OK.
            Rig.Answer<AboutBox>(ab =>
            {
                Rig.Get<TextBox>(ab, "textBoxPassword").Text = password;
                Rig.Call(ab, "buttonOK_Click", null, EventArgs.Empty);
            });
            Rig.Call(form, "aaboutToolStripMenuItem_Click", null, EventArgs.Empty);
        }

        static ToolStripItem FileItem(FormMain form, string text)
        {
            // Looks only through the File menu's direct drop-down items, matching by text, and
            // returns null when none matches. This is how the tests tell whether the factory items
            // were added.
            foreach (ToolStripItem item in Rig.Get<ToolStripMenuItem>(form, "fileToolStripMenuItem").DropDownItems)
            {
                if (item.Text == text)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>A click on a switch button as the user makes it (the button toggles, then its handler runs).</summary>
        static void Click(Control button)
        {
            // Control has no public way to raise Click, so the protected OnClick is called by
            // name.
            Rig.Call(button, "OnClick", EventArgs.Empty);
        }

        static string Status(FormMain form)
        {
            // Most commands report their outcome in this status label, and the tests compare its
            // text exactly.
            return Rig.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelCtrl").Text;
        }

        /// <summary>Enters a tab (the form is not shown, so the tab control raises no Selected itself).</summary>
        static void Select(FormMain form, string page)
        {
            // SelectedTab is set first, then the handler is called with arguments that match it,
            // in the order a shown control would give.
            TabControl tabs = Rig.Get<TabControl>(form, "tabControlMain");
            tabs.SelectedTab = Rig.Get<TabPage>(form, page);
            Rig.Call(form, "tabControlMain_Selected", tabs, new TabControlEventArgs(tabs.SelectedTab, tabs.SelectedIndex, TabControlAction.Selected));
        }

        /// <summary>Closes the message boxes shown until the returned timer is disposed, recording their text in Rig.Seen.</summary>
        static Timer CloseMessageBoxes()
        {
            // This is the Windows Forms timer, so Tick runs on the UI thread and only while that
            // thread pumps messages, as a modal box does. Each tick closes at most one visible box
            // and returns, because closing a form changes Application.OpenForms while it is being
            // enumerated. Further boxes are handled on later ticks.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.GetType().Name == "MessageBoxForm" && f.Visible)
                    {
                        Rig.Seen.Add(Rig.Get<string>(f, "msgbox_text"));
                        f.Close();
                        return;
                    }
                }
            };
            timer.Start();
            return timer;
        }

        static void RestoreFactoryTables()
        {
            // Puts the DAC point state back to one point with calibration off, and copies the 5
            // default points into both point tables. It also sets every error limit to -0.5 and
            // 0.5, the values the error table test expects on entry.
            ThmFactoryControl.factoryCalibDacPointCount = 1;
            ThmFactoryControl.factoryCalibDacEnabled = false;
            Array.Copy(ThmFactoryControl.factoryCalibDacPointValueVolt_Default, ThmFactoryControl.factoryCalibDacPointValueVolt, 5);
            Array.Copy(ThmFactoryControl.factoryCalibDacPointValueCurr_Default, ThmFactoryControl.factoryCalibDacPointValueCurr, 5);
            for (int i = 0; i < ThmFactoryControl.factoryTestErrorLower_Default.Length; i++)
            {
                ThmFactoryControl.factoryTestErrorLower_Default[i] = -0.5;
                ThmFactoryControl.factoryTestErrorUpper_Default[i] = 0.5;
            }
        }

        [Fact]
        public void AboutShowsNameAndVersionAndItsPasswordsUnlockTheFactoryUiAndTheEngTab()
        {
            FormMain form = Rig.Start();
            try
            {
                TabControl tabs = Rig.Get<TabControl>(form, "tabControlMain");
                // After a wrong password, the first recorded text holds the product name, then
                // "Version " and the informational version, all taken from the assembly
                // attributes. The tab count stays 5 and factory mode stays off.
                Unlock(form, "wrong");
                System.Reflection.Assembly program = typeof(FormMain).Assembly;
                string name = ((System.Reflection.AssemblyProductAttribute)Attribute.GetCustomAttribute(program, typeof(System.Reflection.AssemblyProductAttribute))).Product;
                string version = ((System.Reflection.AssemblyInformationalVersionAttribute)Attribute.GetCustomAttribute(program, typeof(System.Reflection.AssemblyInformationalVersionAttribute))).InformationalVersion;
                Assert.Contains("|" + name + "|Version " + version + "|", Rig.Seen[0]);
                Assert.Equal(5, tabs.TabPages.Count);
                Assert.False(ThmFactoryControl.factoryModeEnabled);
                Assert.Null(FileItem(form, "Set DAC Calib Points"));

                // The factory password adds the Factory tab as the sixth page, sets bFactoryMode
                // and adds the three factory File menu items.
                Unlock(form, ThmFactoryControl.FACTORY_PASSWORD);
                Assert.Equal(6, tabs.TabPages.Count);
                Assert.Same(Rig.Get<TabPage>(form, "tabPageFactory"), tabs.TabPages[5]);
                Assert.True(Rig.Get<bool>(form, "bFactoryMode"));
                Assert.NotNull(FileItem(form, "Set DAC Calib Points"));
                Assert.NotNull(FileItem(form, "Test Error Table"));
                Assert.NotNull(FileItem(form, "Offset Adjust"));

                // The admin password adds the Eng tab as the seventh page on top of the factory
                // pages.
                Unlock(form, ThmFactoryControl.ADMIN_PASSWORD);
                Assert.Equal(7, tabs.TabPages.Count);
                Assert.Same(Rig.Get<TabPage>(form, "tabPageEng1"), tabs.TabPages[6]);
                // the factory items are not added twice
                Assert.Single(Rig.Get<ToolStripMenuItem>(form, "fileToolStripMenuItem").DropDownItems.Find("dynamicItem", false));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void DacCalibrationStoresEachPointAndMovesThroughTheChannelsUntilDone()
        {
            FormMain form = StartUnlocked();
            try
            {
                // the point count cycles 1..5
                Button points = Rig.Get<Button>(form, "buttonAnalogOutputCalibPoint");
                // The count starts from 1, as set by StartUnlocked. Four clicks give "2 Points"
                // through "5 Points", a fifth wraps to "1 Point", and one more leaves the count at
                // 2 for the run below.
                for (int n = 2; n <= 5; n++)
                {
                    Rig.Call(form, "buttonAnalogOutputCalibPoint_Click", null, EventArgs.Empty);
                    Assert.Equal(n + " Points", points.Text);
                }
                Rig.Call(form, "buttonAnalogOutputCalibPoint_Click", null, EventArgs.Empty);
                Assert.Equal("1 Point", points.Text);
                Rig.Call(form, "buttonAnalogOutputCalibPoint_Click", null, EventArgs.Empty);
                Assert.Equal(2, ThmFactoryControl.factoryCalibDacPointCount);

                // Enable: DAC mode, OUT1 V driven at its first point
                Rig.Call(form, "buttonAnalogOutputCalib_Click", null, EventArgs.Empty);
                Assert.True(ThmFactoryControl.factoryCalibDacEnabled);
                Assert.Equal(new ushort[] { SET_DAC, 2000 }, Rig.Words(768, 2));
                Assert.Equal("Set Output (DAC=2000) Successful", Status(form));

                // the relay switches on and off
                FormMain.SwitchButton relay = Rig.Get<FormMain.SwitchButton>(form, "buttonCh3Relay");
                // Each relay click toggles the relay and writes code 272, first with 1 and then
                // with 0.
                Click(relay);
                Assert.Equal(new ushort[] { 272, 1 }, Rig.Words(768, 2));
                Click(relay);
                Assert.Equal(new ushort[] { 272, 0 }, Rig.Words(768, 2));

                // 2 points for each of OUT1 V, OUT1 mA, OUT2 V, OUT2 mA
                TextBox measured = Rig.Get<TextBox>(form, "textBoxAnalogOutput");
                // Eight readings are entered in order: points 1 and 2 for OUT1 V, OUT1 mA, OUT2 V
                // and OUT2 mA. After the first reading, the same output moves to its second point,
                // 6000. After the second, the next output starts again at 2000.
                string[] values = { "1", "3", "2", "6", "1.5", "4.5", "4", "12" };
                for (int i = 0; i < values.Length; i++)
                {
                    measured.Text = values[i];
                    Rig.Call(form, "textBoxAnalogOutput_KeyPress", measured, new KeyPressEventArgs('\r'));
                    if (i == 0)
                    {
                        Assert.Equal(new ushort[] { SET_DAC, 6000 }, Rig.Words(768, 2));
                    }
                    if (i == 1)
                    {
                        Assert.Equal(new ushort[] { SET_DAC + 1, 2000 }, Rig.Words(768, 2));
                    }
                }
                // Each reading is stored times 1000 beside the DAC value that produced it. For
                // example, "1.5" for OUT2 V becomes 1500, and "4" and "12" for OUT2 mA become 4000
                // and 12000. Slots past the two points stay 0xFFFF.
                Assert.Equal(new ushort[] { 2000, 6000, 0xFFFF, 0xFFFF, 0xFFFF }, Rig.Words(OUT_VOLTAGE_DAC, 5));
                Assert.Equal(new ushort[] { 1000, 3000, 0xFFFF, 0xFFFF, 0xFFFF }, Rig.Words(OUT_VOLTAGE, 5));
                Assert.Equal(new ushort[] { 2000, 6000 }, Rig.Words(OUT_CURRENT, 2));
                Assert.Equal(new ushort[] { 1500, 4500 }, Rig.Words(OUT_VOLTAGE2, 2));
                Assert.Equal(new ushort[] { 4000, 12000, 0xFFFF }, Rig.Words(OUT_CURRENT2, 3));
                Assert.Equal(new ushort[] { 2000, 6000, 0xFFFF }, Rig.Words(OUT_CURRENT_DAC2, 3));

                // all done: DAC mode left
                Assert.False(ThmFactoryControl.factoryCalibDacEnabled);
                Assert.Equal(new ushort[] { WORK_MODE, 0 }, Rig.Words(768, 2));
                Assert.Equal("Enable", Rig.Get<Button>(form, "buttonAnalogOutputCalib").Text);
            }
            finally
            {
                RestoreFactoryTables();
                Rig.Finish(form);
            }
        }

        [Fact]
        public void DacCalibrationRefusesLettersAndKeepsThePointWhenTheMeasuredValueIsOutOfRange()
        {
            FormMain form = StartUnlocked();
            try
            {
                Rig.Call(form, "buttonAnalogOutputCalib_Click", null, EventArgs.Empty);
                TextBox measured = Rig.Get<TextBox>(form, "textBoxAnalogOutput");
                measured.Text = "";
                KeyPressEventArgs letter = new KeyPressEventArgs('a');
                // A letter key is marked handled, so it never reaches the box.
                Rig.Call(form, "textBoxAnalogOutput_KeyPress", measured, letter);
                Assert.True(letter.Handled);

                // "-1" is refused: the write fails, the output stays at 2000 on its first point
                // and the channel index stays 0. "70" below is not taken either.
                measured.Text = "-1";
                Rig.Call(form, "textBoxAnalogOutput_KeyPress", measured, new KeyPressEventArgs('\r'));
                Assert.Equal("Write DAC Point Failed", Status(form));
                Assert.Equal(new ushort[] { SET_DAC, 2000 }, Rig.Words(768, 2));
                Assert.Equal(0, Rig.Get<int>(form, "ChOutputChannelIdx"));

                measured.Text = "70";
                Rig.Call(form, "textBoxAnalogOutput_KeyPress", measured, new KeyPressEventArgs('\r'));
                Assert.Equal(0, Rig.Get<int>(form, "ChOutputChannelIdx"));

                // A sign alone is not a number, so a message is shown, nothing moves and DAC mode
                // stays on.
                measured.Text = "-";
                Rig.Ack();
                Rig.Call(form, "textBoxAnalogOutput_KeyPress", measured, new KeyPressEventArgs('\r'));
                Assert.Contains("The Input is an invalid number.", Rig.Seen[Rig.Seen.Count - 1]);
                Assert.Equal(0, Rig.Get<int>(form, "ChOutputChannelIdx"));
                Assert.True(ThmFactoryControl.factoryCalibDacEnabled);

                // leaving the Factory tab leaves DAC mode
                Rig.Call(form, "tabControlMain_Deselected", null,
                    new TabControlEventArgs(Rig.Get<TabPage>(form, "tabPageFactory"), 5, TabControlAction.Deselected));
                Assert.False(ThmFactoryControl.factoryCalibDacEnabled);
                Assert.Equal(new ushort[] { WORK_MODE, 0 }, Rig.Words(768, 2));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void SetDacDrivesTheSelectedOutputInDacModeSavesTheInNextStartAndResets()
        {
            FormMain form = StartUnlocked();
            // The INI path is captured while the form is running so the restarted form can load
            // the same file.
            string ini = ThmFactoryControl.FileNameIni;
            try
            {
                ushort[] opened = null, volt = null, curr = null;
                // The words at 768 are read inside the dialog after each change, because each
                // change writes at once and later writes overwrite them. After radioButton2 is
                // checked, the Curr3 box writes SET_DAC + 3.
                Rig.Answer<SetDAC>(d =>
                {
                    opened = Rig.Words(768, 2);
                    Rig.Get<NumericUpDown>(d, "numericUpDownVolt2").Value = 7000;
                    volt = Rig.Words(768, 2);
                    Rig.Get<RadioButton>(d, "radioButton2").Checked = true;
                    Rig.Get<NumericUpDown>(d, "numericUpDownCurr3").Value = 12000;
                    curr = Rig.Words(768, 2);
                    Rig.Call(d, "buttonSetDAC_Save_Click", null, EventArgs.Empty);
                    d.Close();
                });
                FileItem(form, "Set DAC Calib Points").PerformClick();
                // DAC mode entered, then both outputs driven to 0; the loaded points were not sent
                Assert.Equal(new ushort[] { SET_DAC + 2, 0 }, opened);
                Assert.Equal(new ushort[] { SET_DAC, 7000 }, volt);
                Assert.Equal(new ushort[] { SET_DAC + 3, 12000 }, curr);
                // Closing the dialog returns the instrument to WORK_MODE, and Save has written the
                // changed points into the INI as Volt2 and Curr3.
                Assert.Equal(new ushort[] { WORK_MODE, 0 }, Rig.Words(768, 2));
                string saved = File.ReadAllText(ini);
                Assert.Contains("Volt2=7000", saved);
                Assert.Contains("Curr3=12000", saved);

                // read back at the next start
                RestoreFactoryTables();
                Rig.Finish(form);
                // The new form reads the INI at start: Volt2 lands at index 1 of the voltage table
                // and Curr3 at index 2 of the current table. Defaults were put back just before,
                // so these values can only come from the file.
                form = StartUnlocked(ini: ini);
                Assert.Equal(7000, ThmFactoryControl.factoryCalibDacPointValueVolt[1]);
                Assert.Equal(12000, ThmFactoryControl.factoryCalibDacPointValueCurr[2]);

                // Reset restores and keeps the defaults
                Rig.Answer<SetDAC>(d =>
                {
                    // Reset puts back the defaults, Volt2 6000 and Curr3 10000, and writes them to
                    // the INI even though the dialog is then cancelled.
                    Rig.Call(d, "buttonSetDAC_Reset_Click", null, EventArgs.Empty);
                    Rig.Call(d, "buttonSetDAC_Cancel_Click", null, EventArgs.Empty);
                });
                FileItem(form, "Set DAC Calib Points").PerformClick();
                Assert.Equal(6000, ThmFactoryControl.factoryCalibDacPointValueVolt[1]);
                Assert.Contains("Volt2=6000", File.ReadAllText(ini));
                Assert.Contains("Curr3=10000", File.ReadAllText(ini));
            }
            finally
            {
                RestoreFactoryTables();
                Rig.Finish(form);
            }
        }

        [Fact]
        public void CalibrationBackupAndRecallAskFirstAndTheMnfSwitchGoesBothWays()
        {
            FormMain form = StartUnlocked();
            try
            {
                // The two words at 188 hold the backup date, and a declined question must leave
                // them and the command word unwritten.
                ushort[] date = Rig.Words(188, 2);
                Rig.Reply(false);
                Rig.Call(form, "buttonFat_Calib_Backup_Ex_Click", null, EventArgs.Empty);
                Assert.Equal(date, Rig.Words(188, 2));
                Assert.NotEqual(1025, Rig.Words(768, 1)[0]);

                // a click as the user makes it (the button acts on mouse up) keeps the button's text
                Rig.Reply(true);
                Button backup = Rig.Get<Button>(form, "buttonFat_Calib_Backup_Ex");
                Rig.Call(backup, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.Equal("Calib Backup", backup.Text);
                DateTime now = DateTime.Now;
                // The second date word packs the month in the high byte and the day in the low
                // byte, beside the full year.
                Assert.Equal(new ushort[] { (ushort)now.Year, (ushort)((now.Month << 8) | now.Day) }, Rig.Words(188, 2));
                // Backup writes code 1025 and recall writes 1026, each with 186.
                Assert.Equal(new ushort[] { 1025, 186 }, Rig.Words(768, 2));
                Assert.Equal("Calib Backup OK", Status(form));

                Rig.Reply(true);
                Rig.Call(form, "buttonFat_Calib_Recall_Ex_Click", null, EventArgs.Empty);
                Assert.Equal(new ushort[] { 1026, 186 }, Rig.Words(768, 2));
                Assert.Equal("Calib Recall OK", Status(form));
                Assert.Contains("Overwrite Backup Calibration ?", Rig.Seen[1]);
                Assert.Contains("Recall Backup Calibration ?", Rig.Seen[3]);

                // MNF on: unlocked, upgraded calibration data in use (bit 0 of 276 clear)
                FormMain.SwitchButton mnf = Rig.Get<FormMain.SwitchButton>(form, "buttonMNF_SW");
                Click(mnf);
                Assert.True(mnf.ActiveState);
                Assert.Equal(new ushort[] { UNLOCK, UNLOCK_KEY }, Rig.Words(768, 2));
                Assert.Equal(0, Rig.Words(276, 1)[0] & 1);
                // MNF off: factory calibration data (bit 0 set)
                Click(mnf);
                Assert.False(mnf.ActiveState);
                Assert.Equal(1, Rig.Words(276, 1)[0] & 1);
                Assert.Equal("Factory Calib Data Restore OK", Status(form));
                // an empty serial number names no station: MNF stays off
                Assert.True(Modbus_Poll.modbus.WriteUInt16(ThmFactoryControl.unitTargetStationID, 32, 8, new ushort[8]));
                Click(mnf);
                Assert.False(mnf.ActiveState);
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void ThePeriodCheckBoxSwitchesValue1AndItsChartName()
        {
            FormMain form = StartUnlocked();
            try
            {
                CheckBox period = Rig.Get<CheckBox>(form, "checkBoxOut1_rh_pd");
                Label value1 = Rig.Get<Label>(form, "labelValue1");
                Series series = Rig.Get<Chart>(form, "plot_chart").Series[0];

                // Checking the box shows currentPeriod with three decimals in value 1, blanks the
                // quantity and renames series 0. Unchecking brings back T, "OUT1 T [°C]" and a
                // temperature with two decimals.
                period.Checked = true;
                Assert.Equal("  ", Rig.Get<Label>(form, "labelQuantity1").Text);
                Assert.Equal("OUT1   [ ]", series.Name);
                Assert.Equal(Rig.Get<float>(form, "currentPeriod").ToString("F3"), value1.Text);

                period.Checked = false;
                Assert.Equal("T", Rig.Get<Label>(form, "labelQuantity1").Text);
                Assert.Equal("OUT1 T [°C]", series.Name);
                Assert.InRange(float.Parse(value1.Text), 0f, 100f);
                // The digits after the point are the length minus the point's index minus 1, so
                // "23.45" gives 5 − 2 − 1 = 2.
                Assert.Equal(2, value1.Text.Length - value1.Text.IndexOf('.') - 1);
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void ErrorTableSaveRefusesABadEntryAndKeepsGoodLimitsInTheIniForTheNextStart()
        {
            FormMain form = StartUnlocked();
            string ini = ThmFactoryControl.FileNameIni;
            try
            {
                double lowerAfterBad = 0, upperAfterBad = 0;
                Rig.Answer<ErrorTable>(t =>
                {
                    // Box 0 of Tbx is the lower limit and box 1 the upper limit of entry 0.
                    TextBox[] boxes = Rig.Get<TextBox[]>(t, "Tbx");
                    boxes[0].Text = "x";
                    boxes[1].Text = "0.7";
                    // With "x" in one box, the save is refused for the whole entry: both limits
                    // keep -0.5 and 0.5 even though 0.7 was valid. The AckBox's texts are
                    // recorded, and the loop stops after closing it.
                    Rig.Call(t, "buttonErrTlb_SAVE_Click", null, EventArgs.Empty);
                    foreach (Form f in Application.OpenForms)
                    {
                        if (f is AckBox)
                        {
                            Rig.Seen.Add(Rig.Texts(f));
                            f.Close();
                            break;
                        }
                    }
                    lowerAfterBad = ThmFactoryControl.factoryTestErrorLower_Default[0];
                    upperAfterBad = ThmFactoryControl.factoryTestErrorUpper_Default[0];
                    // With box 0 corrected, the save takes -0.3 and 0.7 and writes AO.C.L=-0.3 to
                    // the INI.
                    boxes[0].Text = "-0.3";
                    Rig.Call(t, "buttonErrTlb_SAVE_Click", null, EventArgs.Empty);
                    t.Close();
                });
                FileItem(form, "Test Error Table").PerformClick();
                Assert.Contains("Error|Invalid Number, Value Not Save|OK", Rig.Seen);
                Assert.Equal(-0.5, lowerAfterBad);
                Assert.Equal(0.5, upperAfterBad);
                Assert.Equal(-0.3, ThmFactoryControl.factoryTestErrorLower_Default[0]);
                Assert.Equal(0.7, ThmFactoryControl.factoryTestErrorUpper_Default[0]);
                Assert.Contains("AO.C.L=-0.3", File.ReadAllText(ini));

                // Limits are reset to -0.5 and 0.5 before the restart, so -0.3 and 0.7 afterwards
                // come from the INI. They are read without unlocking, and entry 13, never edited,
                // keeps 0.5.
                RestoreFactoryTables();
                Rig.Finish(form);
                form = Rig.Start(ini: ini);
                Assert.Equal(-0.3, ThmFactoryControl.factoryTestErrorLower_Default[0]);
                Assert.Equal(0.7, ThmFactoryControl.factoryTestErrorUpper_Default[0]);
                Assert.Equal(0.5, ThmFactoryControl.factoryTestErrorUpper_Default[13]);
            }
            finally
            {
                RestoreFactoryTables();
                Rig.Finish(form);
            }
        }

        [Fact]
        public void OffsetAdjustFromTheFileMenuSendsCode518WithTheValueAndRefusesText()
        {
            FormMain form = StartUnlocked();
            // The timer is started before the click, so the INVALID VALUE box is closed and
            // recorded while the dialog waits.
            Timer boxes = CloseMessageBoxes();
            try
            {
                bool openAfterText = false;
                Rig.Answer<OffsetAdj>(d =>
                {
                    TextBox value = Rig.Get<TextBox>(d, "textBoxValue");
                    value.Text = "abc";
                    // Text is refused: the dialog stays visible and a message is recorded before
                    // 2.5 is sent.
                    Rig.Call(d, "buttonSet_Click", null, EventArgs.Empty);
                    openAfterText = d.Visible;
                    value.Text = "2.5";
                    Rig.Call(d, "buttonSet_Click", null, EventArgs.Empty);
                });
                FileItem(form, "Offset Adjust").PerformClick();
                Assert.True(openAfterText);
                Assert.Contains("INVALID VALUE", Rig.Seen);
                // The value goes out as the two 16-bit halves of the float's bytes in BitConverter
                // order. On a little-endian machine, 2.5f (0x40200000) gives 0x0000 then 0x4020.
                byte[] f = BitConverter.GetBytes(2.5f);
                Assert.Equal(new ushort[] { 518, BitConverter.ToUInt16(f, 0), BitConverter.ToUInt16(f, 2) }, Rig.Words(768, 3));
                Assert.Equal("Offset Adjust Done", Status(form));
            }
            finally
            {
                boxes.Dispose();
                Rig.Finish(form);
            }
        }

        [Fact]
        public void TbOffsetSetAndResetShowTheThirdOffsetAndTbCompensationIsWrittenAndReadBack()
        {
            FormMain form = StartUnlocked();
            try
            {
                Label offset = Rig.Get<Label>(form, "labTbOFTdiffe");
                // FormInput's first box gets 1.25. OK sends code 1282 with the value times 100
                // (125), and the third of the three floats at 1872 then reads 1.25.
                Rig.Answer<FormInput>(f =>
                {
                    Rig.Get<TextBox[]>(f, "textBoxValue")[0].Text = "1.25";
                    Rig.Call(f, "buttonOK_Click", null, EventArgs.Empty);
                });
                Rig.Call(form, "butTbOffset_Click", null, EventArgs.Empty);
                Assert.Equal(new ushort[] { 1282, 125 }, Rig.Words(768, 2));
                Assert.Equal(1.25f, Rig.Floats(1872, 3)[2]);
                Assert.Equal("1.25", offset.Text);

                // Reply(true) accepts the reset question, which writes 1546 with 2, and the label
                // then shows 0.00.
                Rig.Reply(true);
                Rig.Call(form, "butTbReset_Click", null, EventArgs.Empty);
                Assert.Equal(new ushort[] { 1546, 2 }, Rig.Words(768, 2));
                Assert.Equal("0.00", offset.Text);

                // The six boxes get 0.5 through 5.5 in order, so textC3, the fifth, holds 4.5.
                string[] boxes = { "textC1", "textC1_1", "textC2", "textC2_1", "textC3", "textC3_1" };
                for (int i = 0; i < boxes.Length; i++)
                {
                    Rig.Get<TextBox>(form, boxes[i]).Text = (i + 0.5).ToString();
                }
                // The enable radio is clicked before writing, so word 1464 reads 1 and the six
                // values land as floats from 1440.
                Rig.Call(form, "radio_k_En_Click", null, EventArgs.Empty);
                Rig.Call(form, "butWTk_Click", null, EventArgs.Empty);
                Assert.Equal(new float[] { 0.5f, 1.5f, 2.5f, 3.5f, 4.5f, 5.5f }, Rig.Floats(1440, 6));
                Assert.Equal(1, Rig.Words(1464, 1)[0]);

                // entering the Factory tab reads them back
                Rig.Call(form, "radio_k_En_Click", null, EventArgs.Empty);
                // The radio is clicked again and textC3 cleared, so the values seen after entering
                // the tab come from the read-back, not from what was typed.
                Rig.Get<TextBox>(form, "textC3").Text = "";
                Select(form, "tabPageFactory");
                Assert.Equal("4.5", Rig.Get<TextBox>(form, "textC3").Text);
                Assert.True(Rig.Get<RadioButton>(form, "radio_k_En").Checked);
                Assert.Equal("Read Tb compe Successful", Status(form));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void FrequencySimulationAndSimulationPointsAreWrittenAndReadOnTheEngTab()
        {
            // The admin password also opens the Eng tab with the simulation controls.
            FormMain form = StartUnlocked(ThmFactoryControl.ADMIN_PASSWORD);
            try
            {
                // The click checks the radio, and writing then sets word 160 to 1 and the float at
                // 162 to the frequency. A second click and write set 160 back to 0.
                Rig.Call(form, "radioButSimulation_Click", null, EventArgs.Empty);
                Assert.True(Rig.Get<RadioButton>(form, "radioButSimulation").Checked);
                Rig.Get<TextBox>(form, "textSimulation").Text = "1234.5";
                Rig.Call(form, "butSimulation_Click", null, EventArgs.Empty);
                Assert.Equal(1, Rig.Words(160, 1)[0]);
                Assert.Equal(1234.5f, Rig.Floats(162, 1)[0]);
                Assert.Equal("Simulation Feq. Successful", Status(form));
                Rig.Call(form, "radioButSimulation_Click", null, EventArgs.Empty);
                Rig.Call(form, "butSimulation_Click", null, EventArgs.Empty);
                Assert.Equal(0, Rig.Words(160, 1)[0]);

                // The upper and lower points are written separately as period and RH pairs. They
                // land as four floats from 1568: upper period, upper RH, lower period, lower RH.
                Rig.Get<TextBox>(form, "textSimUP_pd").Text = "12000";
                Rig.Get<TextBox>(form, "textSimUP_RH").Text = "90";
                Rig.Call(form, "butSimUP_per_Click", null, EventArgs.Empty);
                Rig.Get<TextBox>(form, "textSimLO_pd").Text = "10500";
                Rig.Get<TextBox>(form, "textSimLO_RH").Text = "10";
                Rig.Call(form, "butSimLO_per_Click", null, EventArgs.Empty);
                Assert.Equal(new float[] { 12000f, 90f, 10500f, 10f }, Rig.Floats(1568, 4));
                DateTime now = DateTime.Now;
                // The write also stores a packed date word at 248: the day in the low 5 bits, the
                // month in the next 4 and the years since 2000 above them.
                Assert.Equal((((now.Year - 2000) << 4 | now.Month) << 5) | now.Day, Rig.Words(248, 1)[0]);

                // With the RH box cleared, entering the tab fills it from the instrument with two
                // decimals.
                Rig.Get<TextBox>(form, "textSimUP_RH").Text = "";
                Select(form, "tabPageEng1");
                Assert.Equal("90.00", Rig.Get<TextBox>(form, "textSimUP_RH").Text);
                Assert.Equal("10500", Rig.Get<TextBox>(form, "textSimLO_pd").Text);
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void SwitchesAndHeaterWriteTheirRegistersAndABadPowerLevelIsRefused()
        {
            FormMain form = StartUnlocked();
            Timer messages = CloseMessageBoxes();
            try
            {
                // Word 1888 holds both switches: RH100 toggles 0x0001 and Tb_T toggles 0x0100. So
                // on, on, off gives 0x0001, 0x0101, 0x0100.
                Click(Rig.Get<FormMain.SwitchButton>(form, "switchButRH100Limite"));
                Assert.Equal(0x0001, Rig.Words(1888, 1)[0]);
                Click(Rig.Get<FormMain.SwitchButton>(form, "switchButTb_T"));
                Assert.Equal(0x0101, Rig.Words(1888, 1)[0]);
                Click(Rig.Get<FormMain.SwitchButton>(form, "switchButRH100Limite"));
                Assert.Equal(0x0100, Rig.Words(1888, 1)[0]);

                FormMain.SwitchButton compensation = Rig.Get<FormMain.SwitchButton>(form, "switchButTempCompensation");
                // Word 240 is preset to 0x0407. The compensation switch clears and then sets
                // 0x0400, leaving the other bits, 0x0007, alone.
                Assert.True(Modbus_Poll.modbus.WriteSingleUInt16(ThmFactoryControl.unitTargetStationID, 240, 0x0407));
                Click(compensation);
                Assert.Equal(0x0007, Rig.Words(240, 1)[0]);
                Click(compensation);
                Assert.Equal(0x0407, Rig.Words(240, 1)[0]);

                FormMain.SwitchButton heater = Rig.Get<FormMain.SwitchButton>(form, "switchButtonHeatOnOff");
                TextBox power = Rig.Get<TextBox>(form, "textBox_Tcomp_C1");
                power.Text = "30";
                // Heater on writes 0xAA00 with the power from textBox_Tcomp_C1, and off writes it
                // with 0.
                Click(heater);
                Assert.Equal(new ushort[] { 0xAA00, 30 }, Rig.Words(768, 2));
                Assert.Equal("Set Heater ON", Status(form));
                Click(heater);
                Assert.Equal(new ushort[] { 0xAA00, 0 }, Rig.Words(768, 2));
                Assert.Equal("Set Heater OFF", Status(form));

                // A power that is not a number shows a message, closed by the timer, and the words
                // at 768 stay as they were.
                power.Text = "x";
                Click(heater);
                Assert.Contains("The Input is an invalid number.", Rig.Seen);
                Assert.Equal(new ushort[] { 0xAA00, 0 }, Rig.Words(768, 2));
            }
            finally
            {
                messages.Dispose();
                Rig.Finish(form);
            }
        }
    }
}
