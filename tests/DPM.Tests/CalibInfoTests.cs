/*
 * Drives the calibration and information tabs of FormMain without a user, by calling its private
 * event handlers through Rig and then checking the registers the instrument holds. Input queues an
 * answer for the next FormInput prompt and Rig.Reply queues one for the next yes/no question, so
 * both must be set up before the click that raises them. Grid edits go through EditCell, which
 * sets the cell and then raises the form's CellEndEdit handler, so the form's sorting and row
 * checks run as they would after typing. Each test releases its form with Rig.Finish in finally,
 * and the Rig collection keeps these tests from running in parallel with others that share the
 * same rig.
 */
using System;
using System.Windows.Forms;
using DPM.Calib;
using Xunit;

namespace DPM.Tests
{
    /// <summary>
    /// Calib tab (linear tables, RH 0% calibration, calibration points and offsets) and Info tab.
    /// </summary>
    [Collection("Rig")]
    public class CalibInfoTests
    {
        /// <summary>Answers the next FormInput with text (OK), or with Cancel when text is null.</summary>
        static void Input(string text)
        {
            // The answer is registered before the click that shows FormInput, and it fills only
            // the first box of textBoxValue, so it suits single-value prompts.
            Rig.Answer<FormInput>(f =>
            {
                if (text == null)
                {
                    // Cancel returns before any text is written, so the calling handler sees a
                    // dismissed prompt.
                    Rig.Call(f, "buttonCancel_Click", null, EventArgs.Empty);
                    return;
                }
                Rig.Get<TextBox[]>(f, "textBoxValue")[0].Text = text;
                Rig.Call(f, "buttonOK_Click", null, EventArgs.Empty);
            });
        }

        static void Click(FormMain form, string handler)
        {
            Rig.Call(form, handler, null, EventArgs.Empty);
        }

        static string Status(FormMain form)
        {
            return Rig.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelCtrl").Text;
        }

        /// <summary>Ends the edit of one cell as the grid does after the user typed value.</summary>
        static void EditCell(FormMain form, string grid, int row, int col, object value)
        {
            DataGridView dgv = Rig.Get<DataGridView>(form, grid);
            // The value is set first, as the grid would have committed it, so the handler finds
            // the new text in the cell when it runs.
            dgv.Rows[row].Cells[col].Value = value;
            // The grid is passed as sender, and the event arguments take the column before the
            // row.
            Rig.Call(form, grid + "_CellEndEdit", dgv, new DataGridViewCellEventArgs(col, row));
        }

        /// <summary>Types a row into a grid, one cell after the other.</summary>
        static void EditRow(FormMain form, string grid, int row, object x, object y)
        {
            // Column 0 ends its edit before column 1, so each cell's end-of-edit handling runs in
            // typing order.
            EditCell(form, grid, row, 0, x);
            EditCell(form, grid, row, 1, y);
        }

        static string Cell(FormMain form, string grid, int row, int col)
        {
            // The cast relies on the form storing its cells as strings, which the equality checks
            // against text depend on.
            return (string)Rig.Get<DataGridView>(form, grid).Rows[row].Cells[col].Value;
        }

        static ushort PackedToday()
        {
            DateTime now = DateTime.Now;
            // Year minus 2000 sits above the month's 4 bits and both above the day's 5 bits; for
            // example year offset 10, month 6 and day 9 give ((10 << 4) | 6) << 5 | 9 = 5321.
            return (ushort)((((now.Year - 2000) << 4) | now.Month) << 5 | now.Day);
        }

        [Fact]
        public void TemperatureTableApplyWriteReadAndReset()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                // Apply: the reference point goes into the first empty output slot at 1400,
                // the instrument pairs it with its reading, and the grid reads it back.
                Input("25.5");
                // The typed value becomes the Y of the first empty slot, and the X of that row
                // comes from the instrument, so only its presence is checked.
                Click(form, "buttonInterApply_Click");
                Assert.Equal(25.5f, Rig.Floats(1400, 1)[0]);
                Assert.Equal("25.5", Cell(form, "dataGridViewInter", 0, 1));
                Assert.NotEqual("", Cell(form, "dataGridViewInter", 0, 0));

                // Write Table T: the grid's 10 points at 2128, read back through 1360 / 1400.
                EditRow(form, "dataGridViewInter", 1, "40", "41");
                // Row 2 is set to nulls so the write meets an empty point, which must come out as
                // NaN in both halves of the table.
                Rig.Get<DataGridView>(form, "dataGridViewInter").Rows[2].SetValues(null, null);
                Click(form, "butWriteTableT_Click");
                // The 20 floats are the 10 X values followed by the 10 Y values, so index 11 is
                // row 1's Y and indices 2 and 12 are row 2's pair.
                float[] table = Rig.Floats(2128, 20);
                Assert.Equal(41f, table[11]);
                Assert.True(float.IsNaN(table[2]) && float.IsNaN(table[12]));
                // Row 1 is blanked in the grid before the read, so the values checked afterwards
                // can only have come from the instrument.
                EditRow(form, "dataGridViewInter", 1, "", "");
                Click(form, "buttonInterRead_Click");
                Assert.Equal("40", Cell(form, "dataGridViewInter", 1, 0));
                Assert.Equal("41", Cell(form, "dataGridViewInter", 1, 1));

                // Reset asks first, sends 1026 / 187 and leaves the grid empty.
                Rig.Reply(true);
                Click(form, "buttonInterResetChart_Click");
                Assert.Equal(new ushort[] { 1026, 187 }, Rig.Words(768, 2));
                Assert.Equal("", Cell(form, "dataGridViewInter", 0, 0));
                // The slot filled by Apply is NaN again, so the reset clears the instrument's
                // table and not only the grid.
                Assert.True(float.IsNaN(Rig.Floats(1400, 1)[0]));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void TemperatureGridSortsKeepsPairsFlagsEmptyCellsAndRefusesText()
        {
            FormMain form = Rig.Start();
            try
            {
                DataGridView dgv = Rig.Get<DataGridView>(form, "dataGridViewInter");
                EditRow(form, "dataGridViewInter", 0, "10", "11");
                EditRow(form, "dataGridViewInter", 1, "20", "21");
                EditRow(form, "dataGridViewInter", 2, "25", "26");
                // Moving the first point to the end must keep every pair.
                EditCell(form, "dataGridViewInter", 0, 0, "30");
                Assert.Equal(new[] { "20", "25", "30" }, new[] { Cell(form, "dataGridViewInter", 0, 0), Cell(form, "dataGridViewInter", 1, 0), Cell(form, "dataGridViewInter", 2, 0) });
                Assert.Equal(new[] { "21", "26", "11" }, new[] { Cell(form, "dataGridViewInter", 0, 1), Cell(form, "dataGridViewInter", 1, 1), Cell(form, "dataGridViewInter", 2, 1) });

                // A row with one empty cell shows its error; cleared again, the row is empty and
                // Write Table writes it as an empty point.
                EditRow(form, "dataGridViewInter", 3, "60", "");
                // The error appears once Y is left empty while X holds a value.
                Assert.Equal("Output can not empty", dgv.Rows[3].ErrorText);
                EditRow(form, "dataGridViewInter", 3, string.Copy(""), string.Copy(""));
                Assert.True(string.IsNullOrEmpty(dgv.Rows[3].ErrorText));
                // Points are addressed 4 units apart, so 2128 + 3 * 4 is the X of the empty row 3,
                // which must read back as NaN.
                Click(form, "butWriteTableT_Click");
                Assert.True(float.IsNaN(Rig.Floats(2128 + 3 * 4, 1)[0]));

                // The validating handler registered at start refuses a cell that is not a number.
                form.Show();
                dgv.CurrentCell = dgv.Rows[4].Cells[0];
                Assert.True(dgv.BeginEdit(false));
                dgv.EditingControl.Text = "abc";
                // EndEdit reports false because the validating handler cancels the commit of the
                // text.
                Assert.False(dgv.EndEdit());
                Assert.Equal("the value must a float number", dgv.Rows[4].ErrorText);
                // CancelEdit drops the refused text so the grid is not left in edit mode when the
                // form is finished.
                dgv.CancelEdit();
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void RhTableApplyFillsSlotsInOrderWriteReadAndReset()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                // Two reference points on an empty table land in slots 0 and 1 at 1320.
                Input("55");
                Click(form, "buttonInterApply2_Click");
                Input("65");
                Click(form, "buttonInterApply2_Click");
                float[] y = Rig.Floats(1320, 3);
                Assert.Equal(new[] { 55f, 65f }, new[] { y[0], y[1] });
                Assert.True(float.IsNaN(y[2]));
                Assert.Equal("65", Cell(form, "dataGridViewInter2", 1, 1));

                // Write Table RH at 2048, read back through 1280 / 1320.
                EditRow(form, "dataGridViewInter2", 2, "90", "95");
                // Row 3 is cleared so the write carries an empty point at index 3.
                Rig.Get<DataGridView>(form, "dataGridViewInter2").Rows[3].SetValues(null, null);
                Click(form, "butWriteTableRH_Click");
                // The RH table is laid out like the temperature table: its Y values start 40
                // units, that is 10 points of 4, after 2048, so 2048 + 40 + 2 * 4 is row 2's Y.
                Assert.Equal(95f, Rig.Floats(2048 + 40 + 2 * 4, 1)[0]);
                Assert.True(float.IsNaN(Rig.Floats(2048 + 3 * 4, 1)[0]));
                // The read is checked against row 2's X, which was typed and written before.
                Click(form, "buttonInterRead2_Click");
                Assert.Equal("90", Cell(form, "dataGridViewInter2", 2, 0));

                // Reset: No leaves the table, Yes sends 1026 / 188 and empties it.
                Rig.Reply(false);
                Click(form, "buttonInterResetChart2_Click");
                Assert.Equal("95", Cell(form, "dataGridViewInter2", 2, 1));
                Rig.Reply(true);
                Click(form, "buttonInterResetChart2_Click");
                Assert.Equal(new ushort[] { 1026, 188 }, Rig.Words(768, 2));
                Assert.Equal("", Cell(form, "dataGridViewInter2", 0, 1));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void Rh0CalibrationWriteThenRead()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                // The temperature goes out in hundredths, so 30.5 becomes 3050, while the count
                // 512 is sent as typed; the first word follows the radioButton1 choice.
                Rig.Get<TextBox>(form, "textuptemp").Text = "30.5";
                Rig.Get<TextBox>(form, "textupRH_Count").Text = "512";
                Click(form, "radioButton1_Click");
                Click(form, "buttRH0CalibWrite_Click");
                Assert.Equal(new ushort[] { 1, 3050, 512 }, Rig.Words(512, 3));

                Rig.Get<TextBox>(form, "textuptemp").Text = "";
                Rig.Get<TextBox>(form, "textupRH_Count").Text = "";
                // Ack answers the message box raised by the empty fields, and Seen keeps its text
                // for the check below.
                Rig.Ack();
                Click(form, "buttRH0CalibWrite_Click");
                Assert.Contains("The Input is an invalid number.", Rig.Seen[Rig.Seen.Count - 1]);
                // Invalid input leaves the three words exactly as the first write left them.
                Assert.Equal(new ushort[] { 1, 3050, 512 }, Rig.Words(512, 3));
                Click(form, "radioButton1_Click");
                // The read fills the fields from the instrument, giving the temperature two
                // decimals and checking radioButton1 again.
                Click(form, "buttRH0CalibRead_Click");
                Assert.Equal("30.50", Rig.Get<TextBox>(form, "textuptemp").Text);
                Assert.Equal("512", Rig.Get<TextBox>(form, "textupRH_Count").Text);
                Assert.True(Rig.Get<RadioButton>(form, "radioButton1").Checked);
                Assert.Equal("10500.00 Period", Rig.Get<Label>(form, "labRH_Feq0Point").Text);
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void CalibrationPointsAndOffsetsWriteTheirRegisters()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                // Points are sent in hundredths, so 80.5 becomes 8050 and 20.25 becomes 2025 in
                // the two words at 140.
                Input("80.5");
                Click(form, "pressButRH_Up_Click");
                Input("20.25");
                Click(form, "pressButRH_Low_Click");
                Assert.Equal(new ushort[] { 8050, 2025 }, Rig.Words(140, 2));
                // Setting an RH point also stamps the packed current date into the word at 248.
                Assert.Equal(PackedToday(), Rig.Words(248, 1)[0]);

                Input("55.5");
                Click(form, "pressButTemp_Up_Click");
                Input("-5.25");
                Click(form, "pressButTemp_Low_Click");
                // A negative point goes out as 16-bit two's complement: -5.25 gives -525, which is
                // 65011 as a ushort.
                Assert.Equal(new ushort[] { 5550, unchecked((ushort)-525) }, Rig.Words(148, 2));

                Input("1.5");
                Click(form, "but_RhOffset_Click");
                // Offsets go through the two command words at 768, a code followed by the value in
                // hundredths, so 1.5 gives 150.
                Assert.Equal(new ushort[] { 1281, 150 }, Rig.Words(768, 2));
                Rig.Reply(true);
                Click(form, "but_RhOffCler_Click");
                // The clear asks first, and with Yes it leaves its own code followed by 0.
                Assert.Equal(new ushort[] { 1284, 0 }, Rig.Words(768, 2));
                Input("-0.5");
                Click(form, "but_TempOffset_Click");
                Assert.Equal(new ushort[] { 1280, unchecked((ushort)-50) }, Rig.Words(768, 2));
                Rig.Reply(true);
                Click(form, "but_TempOffCler_Click");
                // The temperature clear leaves a different pair, 1546 and 1, in the same command
                // words.
                Assert.Equal(new ushort[] { 1546, 1 }, Rig.Words(768, 2));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void CalibrationPointLimitsCancelAndNoWriteNothing()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                // The six words from 140 are captured so that the refused and cancelled inputs
                // below can be shown to change none of them.
                ushort[] before = Rig.Words(140, 6);
                // 327.01 and -327.01 lie just outside the accepted range and are refused with a
                // status message instead of a write.
                Input("327.01");
                Click(form, "pressButTemp_Up_Click");
                Assert.Equal("The upper temperature limit has been exceeded", Status(form));
                Input("-327.01");
                Click(form, "pressButTemp_Low_Click");
                Assert.Equal("The lower temperature limit has been exceeded", Status(form));
                // Input(null) cancels the prompt, which must write nothing either.
                Input(null);
                Click(form, "pressButRH_Up_Click");
                Input(null);
                Click(form, "pressButTemp_Low_Click");
                Assert.Equal(before, Rig.Words(140, 6));
                // No point was accepted, so the date word must not hold the current stamp.
                Assert.NotEqual(PackedToday(), Rig.Words(248, 1)[0]);

                // The command words are captured before the cancelled offset and the two clears
                // that are answered No.
                ushort[] command = Rig.Words(768, 2);
                Input(null);
                Click(form, "but_RhOffset_Click");
                Rig.Reply(false);
                Click(form, "but_RhOffCler_Click");
                Rig.Reply(false);
                Click(form, "but_TempOffCler_Click");
                Assert.Equal(command, Rig.Words(768, 2));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void InfoTabShowsTheInstrumentsRegistersOrNotAvailable()
        {
            Rig.StartInstrument();
            FormMain form = Rig.Start();
            try
            {
                TabControl tabs = Rig.Get<TabControl>(form, "tabControlMain");
                TabPage info = Rig.Get<TabPage>(form, "tabPageInfo");
                // Raising Selected for the Info page is what starts the read; the handler is
                // called directly without switching the visible tab.
                Rig.Call(form, "tabControlMain_Selected", tabs, new TabControlEventArgs(info, tabs.TabPages.IndexOf(info), TabControlAction.Selected));
                Func<string, string> text = name => Rig.Get<Label>(form, name).Text;
                Assert.Equal("DPM-RHT", text("labelInfo_ModelName"));
                Assert.Equal("V1.03", text("labelInfo_FwVer"));
                Assert.Equal("0x5A3C", text("labelInfo_FwChkSum"));
                Assert.Equal("DP231101", text("labelInfo_SerialNo"));
                Assert.Equal("2023/11/20", text("labelInfo_RHCalDate"));
                Assert.Equal("2023/11/20", text("label51"));
                // Both readings are shown with two decimals and separated by " / ", the first
                // value before the second.
                Assert.Equal("75.00% / 11.00%", text("labelInfo_RH"));
                Assert.Equal("40.00°C / 10.00°C", text("labelInfo_TEMP"));
                Assert.Equal("ON", text("labelInfo_FactoryMode"));
                Assert.Equal("RH/T Dewpoint Meter", text("label9"));
                Assert.Equal("ID 1 9600 None-8Bit-1Stop", text("labelRS485"));
                Assert.Equal("0x0007", text("label43"));
                Assert.Equal("0x007F", text("label45"));

                // With the instrument stopped, a fresh info_read_all replaces each reading with
                // N/A instead of keeping the earlier text.
                Rig.StopInstrument();
                Rig.Call(form, "info_read_all");
                Assert.Equal("N/A", text("labelInfo_ModelName"));
                Assert.Equal("N/A", text("labelInfo_RHCalDate"));
                Assert.Equal("N/A", text("labelInfo_RH"));
                Assert.Equal("N/A", text("labelRS485"));
            }
            finally
            {
                Rig.Finish(form);
            }
        }
    }
}
