/*
 * Each test starts the instrument and a main form, selects the Output or Setting tab so the form
 * reads its register blocks, and checks that the controls show those values. It then changes
 * controls, calls the Apply or menu-block handlers through the rig and compares the instrument's
 * registers with the expected word layout. Modal message boxes and file dialogs are answered ahead
 * of time through Rig.AnswerWhere, and their texts are checked in Rig.Seen as "caption|text".
 * Serial settings and the retry count live in static fields on ThmFactoryControl, so tests that
 * move them put them back in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DPM.Tests
{
    /// <summary>
    /// Output tab (outputs 1, 2 and the relay) and Setting tab (RS-485 settings, menu
    /// configuration block, offsets and response times), against the instrument stand-in.
    /// </summary>
    [Collection("Rig")]
    public class OutputSettingTests
    {
        /// <summary>
        /// Selects a tab and raises the form's tab handler, which is what loads that tab's values
        /// from the instrument.
        /// </summary>
        static void Enter(FormMain form, string page)
        {
            // as the tab control raises it when the user picks the tab
            TabControl tabs = Rig.Get<TabControl>(form, "tabControlMain");
            TabPage tab = Rig.Get<TabPage>(form, page);
            // Set before the handler is called so that the handler sees this page as the current
            // tab.
            tabs.SelectedTab = tab;
            Rig.Call(form, "tabControlMain_Selected", tabs, new TabControlEventArgs(tab, tabs.TabPages.IndexOf(tab), TabControlAction.Selected));
        }

        /// <summary>
        /// Short form of Rig.Get, so that control lookups stay on one line.
        /// </summary>
        static T C<T>(FormMain form, string name)
        {
            return Rig.Get<T>(form, name);
        }

        /// <summary>Puts back the serial settings that a test moved, for the tests after it.</summary>
        static void RestoreSerialSettings()
        {
            // 9600 baud, no parity, eight data bits and one stop bit, the instrument's reading on
            // a fresh start (baud and frame index 0).
            ThmFactoryControl.portRate = 9600;
            ThmFactoryControl.portDataType = "None-8Bit-1Stop";
            ThmFactoryControl.portParity = System.IO.Ports.Parity.None;
            ThmFactoryControl.portStopBits = System.IO.Ports.StopBits.One;
        }

        static string Status(FormMain form)
        {
            return C<ToolStripStatusLabel>(form, "toolStripStatusLabelCtrl").Text;
        }

        /// <summary>Closes the next MessageBox with OK.</summary>
        static void AnswerMessageBox()
        {
            // Matched by the runtime type name because the message box window class cannot be
            // referred to by type here.
            Rig.AnswerWhere(f => f.GetType().Name == "MessageBoxForm", f => f.Close());
        }

        /// <summary>Types path into the next file dialog and presses its Save / Open button.</summary>
        static void AnswerFileDialog(string path)
        {
            Rig.AnswerWhere(f => f.GetType().Name == "DialogForm", f =>
            {
                // The file name field is the editable combo box, so the path is typed there before
                // any button is pressed.
                foreach (Control c in f.Controls)
                {
                    if (c is ComboBox && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDown)
                    {
                        c.Text = path;
                    }
                }
                // A second pass so the click happens only after the path is set, whatever the
                // order of the dialog's controls.
                foreach (Control c in f.Controls)
                {
                    // Matches the English button captions only.
                    if (c is Button && (c.Text == "Save" || c.Text == "Open"))
                    {
                        ((Button)c).PerformClick();
                    }
                }
            });
        }

        [Fact]
        public void Output1_EnteringTheTabReadsBlock544_ApplyWritesItBack()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                Enter(form, "tabPageOutput");
                // These values are the ones read from block 544 when the tab was entered.
                Assert.Equal("%RH", C<ComboBox>(form, "comboBoxOutGroup1").Text);
                Assert.True(C<RadioButton>(form, "radioButtonCurr1").Checked);
                Assert.Equal("4-20 mA", C<ComboBox>(form, "comboBoxAnalogRange1").Text);
                Assert.Equal(1, C<ComboBox>(form, "comboBoxAnalogDecimal1").SelectedIndex);
                Assert.Equal(100.0m, C<NumericUpDown>(form, "numericUpDownAnalogUpper1").Value);
                Assert.Equal(20.0m, C<NumericUpDown>(form, "numericUpDownLevelUpper1").Value);
                Assert.Equal(4.0m, C<NumericUpDown>(form, "numericUpDownLevelLower1").Value);
                Assert.False(C<CheckBox>(form, "checkBoxAlarmEnable1").Checked);

                // Index 2 of the group list is the Td entry, written as the 2 in the fourth word
                // below.
                C<ComboBox>(form, "comboBoxOutGroup1").SelectedIndex = 2;
                // Index 0 is 0-20 mA, so both range words become 200, that is 20.0 mA in tenths.
                C<ComboBox>(form, "comboBoxAnalogRange1").SelectedIndex = 0;
                C<NumericUpDown>(form, "numericUpDownAnalogUpper1").Value = 95.5m;
                // At one decimal this is -100 counts, stored as a 32-bit pair, low word 0xFF9C and
                // then high word 0xFFFF.
                C<NumericUpDown>(form, "numericUpDownAnalogLower1").Value = -10.0m;
                C<CheckBox>(form, "checkBoxAlarmEnable1").Checked = true;
                C<NumericUpDown>(form, "numericUpDownSwitchUpper1").Value = 90.0m;
                C<NumericUpDown>(form, "numericUpDownLevelUpper1").Value = 12.5m;
                C<NumericUpDown>(form, "numericUpDownResponseRate1").Value = 20;
                Rig.Call(form, "buttonOutputApply1_Click", null, EventArgs.Empty);

                // current, 0..20 mA in tenths, Td, 95.5 / -10.0 at 1 decimal, rate 20,
                // alarm on with 1 decimal (3), points 90.0 / 20.0, levels 12.5 / 4.0 mA
                Assert.Equal(new ushort[] { 1, 200, 0, 2, 955, 0, 0xFF9C, 0xFFFF, 20, 3, 900, 0, 200, 0, 125, 40 }, Rig.Words(544, 16));
                Assert.Equal("Write Output1 Succesful ", Status(form));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void Output2_ApplyWritesBlock576_AndItsVoltCurrentSwitchLooksUpItsOwnTable()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                Enter(form, "tabPageOutput");
                // Output 2 reads back on voltage, 0-10 V, with 125.0 / -40.0, independently of
                // output 1.
                Assert.True(C<RadioButton>(form, "radioButtonVolt2").Checked);
                Assert.Equal("0-10 V", C<ComboBox>(form, "comboBoxAnalogRange2").Text);
                Assert.Equal(125.0m, C<NumericUpDown>(form, "numericUpDownAnalogUpper2").Value);
                Assert.Equal(-40.0m, C<NumericUpDown>(form, "numericUpDownAnalogLower2").Value);

                // output 1 on voltage, output 2 on 2-10 V
                C<RadioButton>(form, "radioButtonVolt1").Checked = true;
                // Index 4 of the voltage table is 2-10 V, written as 100 and 20, that is 10.0 V
                // and 2.0 V in tenths.
                C<ComboBox>(form, "comboBoxAnalogRange2").SelectedIndex = 4;
                Rig.Call(form, "buttonOutputApply2_Click", null, EventArgs.Empty);
                // The first word is 0 for voltage. Output 1 being switched to voltage does not
                // affect it, so output 2 follows its own selection only.
                Assert.Equal(new ushort[] { 0, 100, 20, 1 }, Rig.Words(576, 4));
                Assert.Equal("Write Output2 Succesful ", Status(form));

                // output 2 to current: its 2-10 V pair is not a current range, so the first one
                C<RadioButton>(form, "radioButtonCurr2").Checked = true;
                // Switching to current rebuilds the range list from the current table and falls
                // back to its first entry.
                Assert.Equal("0-20 mA", C<ComboBox>(form, "comboBoxAnalogRange2").Text);
                // Index 1 is 4-20 mA, written as 200 and 40 with the first word 1 for current.
                C<ComboBox>(form, "comboBoxAnalogRange2").SelectedIndex = 1;
                Rig.Call(form, "buttonOutputApply2_Click", null, EventArgs.Empty);
                Assert.Equal(new ushort[] { 1, 200, 40, 1 }, Rig.Words(576, 4));

                // decimals 1 -> 2 with the alarm on: the switch points keep their counts, as the range does
                C<CheckBox>(form, "checkBoxAlarmEnable2").Checked = true;
                C<NumericUpDown>(form, "numericUpDownSwitchUpper2").Value = 50.5m;
                C<NumericUpDown>(form, "numericUpDownSwitchLower2").Value = 10.5m;
                C<ComboBox>(form, "comboBoxAnalogDecimal2").SelectedIndex = 2;
                Rig.Call(form, "buttonOutputApply2_Click", null, EventArgs.Empty);
                // 50.5 and 10.5 at one decimal are 505 and 105 counts. After the change to two
                // decimals the boxes read 5.05 and 1.05 but the same counts are written, each as a
                // low word and a zero high word.
                Assert.Equal(new ushort[] { 505, 0, 105, 0 }, Rig.Words(596, 4));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void OutputAlarmWithUpperNotAboveLower_ShowsTheMessageAndWritesNothing()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                Enter(form, "tabPageOutput");
                // Snapshots of both blocks, compared at the end to prove that no register was
                // touched.
                ushort[] out1 = Rig.Words(544, 16);
                ushort[] out2 = Rig.Words(576, 16);
                foreach (string ch in new string[] { "1", "2" })
                {
                    C<CheckBox>(form, "checkBoxAlarmEnable" + ch).Checked = true;
                    C<NumericUpDown>(form, "numericUpDownSwitchUpper" + ch).Value = 30.0m;
                    // Upper equal to lower fails the check, since the upper point must be strictly
                    // above the lower one.
                    C<NumericUpDown>(form, "numericUpDownSwitchLower" + ch).Value = 30.0m;
                    // Queued before each call, because each rejected write shows its own modal
                    // message.
                    AnswerMessageBox();
                    // The write methods return false when the check fails, before anything is
                    // sent.
                    Assert.False((bool)Rig.Call(form, "output_write_config" + ch));
                }
                // Exactly one message for each output.
                Assert.Equal(2, Rig.Seen.Count);
                Assert.All(Rig.Seen, s => Assert.Equal("Data Check|Invalid Alarm Point (Must Upper > Lower), Setting Not Written", s));
                Assert.Equal(out1, Rig.Words(544, 16));
                Assert.Equal(out2, Rig.Words(576, 16));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void Relay_EnteringTheTabReadsBlock698_ApplyWritesItBack()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                Enter(form, "tabPageOutput");
                // These values are the ones read from block 698 when the tab was entered.
                Assert.Equal(3, C<ComboBox>(form, "comboBoxRelayEr").SelectedIndex);
                Assert.Equal(0, C<ComboBox>(form, "comboBoxRelayLevel3").SelectedIndex);
                Assert.Equal(1, C<ComboBox>(form, "comboBoxRelayDecimal3").SelectedIndex);
                Assert.Equal(80.0m, C<NumericUpDown>(form, "numericUpDownSwitchSetPoint3").Value);
                Assert.Equal(5.0m, C<NumericUpDown>(form, "numericUpDownSwitchHysteresis3").Value);

                C<ComboBox>(form, "comboBoxRelayEr").SelectedIndex = 0;
                C<ComboBox>(form, "comboBoxRelayLevel3").SelectedIndex = 1;
                C<NumericUpDown>(form, "numericUpDownSwitchSetPoint3").Value = 75.5m;
                C<NumericUpDown>(form, "numericUpDownSwitchHysteresis3").Value = 3.0m;
                C<NumericUpDown>(form, "numericUpDownLevelDelayOn3").Value = 2;
                C<NumericUpDown>(form, "numericUpDownLevelDelayOff3").Value = 4;
                // 2 decimals: the boxes keep their counts (75.5 becomes 7.55)
                C<ComboBox>(form, "comboBoxRelayDecimal3").SelectedIndex = 2;
                // Changing the decimals rescales the displayed value so the count stays 755, which
                // is the 755 in the block below.
                Assert.Equal(7.55m, C<NumericUpDown>(form, "numericUpDownSwitchSetPoint3").Value);
                Rig.Call(form, "buttonRelayApply3_Click", null, EventArgs.Empty);

                // The word 16 | (2 << 1), which is 20, carries the decimal count 2 shifted up one
                // bit together with bit 4. The set point 7.55 is 755, 0 and the hysteresis 0.30 is
                // 30, 0, each as a low/high pair, followed by the delays 2 and 4.
                Assert.Equal(new ushort[] { 1, 0, 0, 0, 1000, 0, 0, 0, 98, 16 | (2 << 1), 755, 0, 30, 0, 2, 4 }, Rig.Words(698, 16));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void Rs485_ReadShowsIdBaudFrame_ApplyWritesThemAndReopensThePortOrMovesTheStation()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                Enter(form, "tabPageSetting");
                Assert.Equal(1m, C<NumericUpDown>(form, "numericUpDownDeviceID").Value);
                Assert.Equal("9600", C<ComboBox>(form, "comboBoxDeviceBaudRate").Text);
                Assert.Equal("None-8Bit-1Stop", C<ComboBox>(form, "comboBoxDeviceFrameType").Text);
                Assert.Equal("Read Setting", Status(form));

                // Baud index 1 is 19200 and frame index 2 is Even-8Bit-1Stop, the 1 and 2 stored
                // at registers 49 and 50.
                C<ComboBox>(form, "comboBoxDeviceBaudRate").SelectedIndex = 1;
                C<ComboBox>(form, "comboBoxDeviceFrameType").SelectedIndex = 2;
                Rig.Call(form, "buttonSettingApply_Click", null, EventArgs.Empty);
                Assert.Equal("Write Setting", Status(form));
                // After the write the program reopens its own port with the new settings, so it
                // can go on talking to the instrument.
                Assert.True(ThmFactoryControl.portOpen);
                Assert.Equal(19200, ThmFactoryControl.portRate);
                Assert.Equal("Even-8Bit-1Stop", ThmFactoryControl.portDataType);
                Assert.Contains("19200 Even-8Bit-1Stop Opened", C<ToolStripStatusLabel>(form, "toolStripStatusLabelMb").Text);
                // Register 48 holds the ID, 49 the baud index and 50 the frame index.
                Assert.Equal(new ushort[] { 1, 1, 2 }, Rig.Words(48, 3));

                // a primary unit (276 bit 0) with a new ID: the program polls the new station
                C<NumericUpDown>(form, "numericUpDownDeviceID").Value = 5;
                Rig.Call(form, "buttonSettingApply_Click", null, EventArgs.Empty);
                // The program follows the unit to its new ID without asking, since the unit is a
                // primary.
                Assert.Equal(5, ThmFactoryControl.unitTargetStationID);
                Assert.Equal(new ushort[] { 5, 1, 2 }, Rig.Words(48, 3));
                // Nothing is shown for a primary unit, not even the overwrite question.
                Assert.Empty(Rig.Seen);
            }
            finally
            {
                Rig.Finish(form);
                RestoreSerialSettings();
            }
        }

        [Fact]
        public void Rs485_NewIdOnASecondaryUnitAsksFirst_NoWritesNothing_AFailedWriteSaysSo()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                Enter(form, "tabPageSetting");
                // Clears register 276, making the unit a secondary, so that a new ID triggers the
                // overwrite question.
                Assert.True(Modbus_Poll.modbus.WriteSingleUInt16(1, 276, 0));
                C<NumericUpDown>(form, "numericUpDownDeviceID").Value = 9;
                // Answers No to that question.
                Rig.Reply(false);
                Rig.Call(form, "buttonSettingApply_Click", null, EventArgs.Empty);
                Assert.Contains("The station ID will be overwritten. Continue?", Rig.Seen[0]);
                Assert.Equal("Cancelled by user", Status(form));
                // The registers keep the instrument's start values: ID 1, baud index 0, frame
                // index 0.
                Assert.Equal(new ushort[] { 1, 0, 0 }, Rig.Words(48, 3));

                // no instrument: the write fails
                ThmFactoryControl.portMaxTrial = 0;
                Rig.StopInstrument();
                Rig.Call(form, "buttonSettingApply_Click", null, EventArgs.Empty);
                Assert.Equal("Write Setting Error", Status(form));
            }
            finally
            {
                ThmFactoryControl.portMaxTrial = 3;
                Rig.Finish(form);
            }
        }

        [Fact]
        public void MenuBlock_ReadShowsBytes_SaveAndOpenKeepTheCrc_WriteRestartsAndFollowsItsProtocol()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            // A unique temp file so that runs do not collide. It is deleted in finally.
            string file = Path.Combine(Path.GetTempPath(), "dpm-menu-" + Guid.NewGuid().ToString("N") + ".dat");
            try
            {
                TextBox info = C<TextBox>(form, "textBoxMenu_Info");
                // Reads the menu block from the instrument and lists its bytes, ten to a line, in
                // the info box.
                Rig.Call(form, "buttonSetting_Menu_Read_Click", null, EventArgs.Empty);
                // block offsets 4..: CH1 0, DECP1 1, DILO1 0, DIHI1 1000 (0x03E8)
                Assert.StartsWith("0x00,0x00,0x00,0x00,0x00,0x01,0x00,0x00,0x00,0x00,\r\n0xE8,0x03,", info.Text);

                AnswerFileDialog(file);
                Rig.Call(form, "buttonSetting_Menu_Save_Click", null, EventArgs.Empty);
                byte[] saved = File.ReadAllBytes(file);
                // 202 bytes: the 100-word block as 200 little-endian bytes, followed by a 2-byte
                // CRC.
                Assert.Equal(202, saved.Length);
                // Byte 78 is the low byte of word 39, the station ID 1.
                Assert.Equal(1, saved[78]);

                // the file with the protocol changed to ID 7, 38400, even parity, 1 stop bit
                ushort[] block = new ushort[100];
                // Reassembles the words from the file's little-endian bytes so that two fields can
                // be changed and the CRC computed again.
                Buffer.BlockCopy(saved, 0, block, 0, 200);
                // The low byte is the ID 7 and the high byte 2 is the baud index shown as 38400.
                // Word 40 set to 1 reads back as even parity.
                block[39] = 7 | (2 << 8);
                block[40] = 1;
                using (BinaryWriter w = new BinaryWriter(File.Create(file)))
                {
                    foreach (ushort v in block) w.Write(v);
                    // A new CRC over the edited words lets the open check accept the file.
                    w.Write(Modbus_Poll.modbus.CalcCRC(block));
                }
                AnswerFileDialog(file);
                Rig.Call(form, "buttonSetting_Menu_Open_Click", null, EventArgs.Empty);
                Assert.Contains("=== PROTOCOL ===\nID=7\nBAUD=38400\nP.CHK=EVEN\nS.BIT=1", info.Text.Replace("\r\n", "\n"));
                Assert.Contains("MEASURES %RH", info.Text);

                // Writing the block restarts the unit on its new protocol. The program then moves
                // its port and its station to match, so the writes to registers 48 to 50 reach ID
                // 7.
                Rig.Call(form, "buttonSetting_Menu_Write_Click", null, EventArgs.Empty);
                Assert.Equal(7, ThmFactoryControl.unitTargetStationID);
                Assert.Equal(38400, ThmFactoryControl.portRate);
                Assert.Equal("Even-8Bit-1Stop", ThmFactoryControl.portDataType);
                Assert.True(ThmFactoryControl.portOpen);
                // Registers 48 to 50 read through the moved port: ID 7, baud index 2, frame index
                // 2.
                Assert.Equal(new ushort[] { 7, 2, 2 }, Rig.Words(48, 3));

                // one changed byte: CRC error
                byte[] bad = File.ReadAllBytes(file);
                // Flipping the lowest bit of one data byte makes the stored CRC disagree with the
                // content.
                bad[10] ^= 0x01;
                File.WriteAllBytes(file, bad);
                string before = info.Text;
                AnswerFileDialog(file);
                // Lets the CRC error box be closed.
                Rig.Ack();
                Rig.Call(form, "buttonSetting_Menu_Open_Click", null, EventArgs.Empty);
                Assert.Contains("Menu Block CRC Error", Rig.Seen[Rig.Seen.Count - 1]);
                // A rejected file leaves the info box and the loaded block as they were.
                Assert.Equal(before, info.Text);
                // The 80 words from register 304 are read before the write and again after it to
                // show the block written is the one kept from before, not the rejected file.
                ushort[] kept = Rig.Words(304, 80);
                Rig.Call(form, "buttonSetting_Menu_Write_Click", null, EventArgs.Empty);
                Assert.Equal(kept, Rig.Words(304, 80));
            }
            finally
            {
                File.Delete(file);
                Rig.Finish(form);
                RestoreSerialSettings();
            }
        }

        [Fact]
        public void Offsets_ReadFillsOffsetsAndResponseTimes_ApplyWrites1872And1884()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                Enter(form, "tabPageSetting");
                // These values are the ones read when the tab was entered: zero offsets and
                // response times of 10.
                Assert.Equal("0", C<TextBox>(form, "textBox_rh_offset").Text);
                Assert.Equal("0", C<TextBox>(form, "textBox_temperature_offset").Text);
                Assert.Equal("10", C<NumericUpDown>(form, "numericUpDownTempResponse").Text);
                Assert.Equal("10", C<NumericUpDown>(form, "numericUpDownRhResponse").Text);

                C<TextBox>(form, "textBox_rh_offset").Text = "1.5";
                C<TextBox>(form, "textBox_temperature_offset").Text = "-0.25";
                C<NumericUpDown>(form, "numericUpDownTempResponse").Text = "20";
                C<NumericUpDown>(form, "numericUpDownRhResponse").Text = "30";
                Rig.Call(form, "buttonOffsetApply_Click", null, EventArgs.Empty);
                // The two offsets are floats, each spanning two registers from 1872. The response
                // times are plain words at 1884 and 1885.
                Assert.Equal(new float[] { 1.5f, -0.25f }, Rig.Floats(1872, 2));
                Assert.Equal(new ushort[] { 20, 30 }, Rig.Words(1884, 2));
                Assert.Equal("Write Offset Parameters Done", Status(form));
                // The button text is checked after the write.
                Assert.Equal("Apply", C<Button>(form, "buttonOffsetApply").Text);
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void Offsets_ABadNumberShowsItsMessageAndWritesNothing()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                Enter(form, "tabPageSetting");
                // Each case makes one field invalid, with the fields before it valid, so the
                // message names that field.
                string[][] cases = new string[][]
                {
                    new string[] { "abc", "0", "10", "Value of Rh offset is invalid" },
                    new string[] { "1", "x", "10", "Value of temperature offset is invalid" },
                    new string[] { "1", "2", "", "Value of temperature/rh Response is invalid" },
                };
                foreach (string[] c in cases)
                {
                    C<TextBox>(form, "textBox_rh_offset").Text = c[0];
                    C<TextBox>(form, "textBox_temperature_offset").Text = c[1];
                    // typed into the box's edit field, as a user clears it
                    foreach (Control edit in C<NumericUpDown>(form, "numericUpDownTempResponse").Controls)
                    {
                        if (edit is TextBox) edit.Text = c[2];
                    }
                    AnswerMessageBox();
                    Rig.Call(form, "buttonOffsetApply_Click", null, EventArgs.Empty);
                    // The newest entry in Seen is checked, since it comes from this case's box.
                    Assert.Equal("Input Error|" + c[3], Rig.Seen[Rig.Seen.Count - 1]);
                }
                // Zero offsets and the 10 / 10 response times are still the values read on entry,
                // so none of the three cases wrote anything.
                Assert.Equal(new float[] { 0f, 0f }, Rig.Floats(1872, 2));
                Assert.Equal(new ushort[] { 10, 10 }, Rig.Words(1884, 2));
            }
            finally
            {
                Rig.Finish(form);
            }
        }
    }
}
