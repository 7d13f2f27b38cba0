/*
 * Drives the main form's display tab without showing the form. Each test starts a form through
 * Rig, calls its handlers and members by name, and checks the labels, the chart's series and axes,
 * the clipboard and the CSV files that export and logging write. Readings come from the instrument
 * through Modbus_Poll.modbus and one display timer tick, or are pushed straight in through
 * plot_add as four floats, one per series. File dialogs are answered before the click by
 * AnswerSave. Each test ends with Rig.Finish inside finally, so the form is finished even when an
 * assertion fails.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace DPM.Tests
{
    /// <summary>
    /// The shared "Rig" collection keeps these tests from running in parallel with each other or
    /// with FactoryTests, which uses the same collection. They share the instrument connection,
    /// static settings and the clipboard.
    /// </summary>
    [Collection("Rig")]
    public class DisplayTests
    {
        /// <summary>
        /// Returns the form's member named plot_chart. Every chart assertion goes through this
        /// chart's series and its first chart area.
        /// </summary>
        static Chart ChartOf(FormMain form)
        {
            return Rig.Get<Chart>(form, "plot_chart");
        }

        /// <summary>
        /// Calls a click-style handler by name with a null sender and empty arguments, the way a
        /// Click event would reach it.
        /// </summary>
        static void Click(FormMain form, string handler)
        {
            Rig.Call(form, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Searches depth first, checking c itself before its children, and returns the first
        /// control of type T that passes match, or null when none does. This is how the tests reach
        /// controls inside dialogs and the text box inside a NumericUpDown.
        /// </summary>
        static T Find<T>(Control c, Func<T, bool> match) where T : Control
        {
            T t = c as T;
            if (t != null && match(t))
            {
                return t;
            }
            foreach (Control child in c.Controls)
            {
                T found = Find(child, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>Types a full path into the save dialog's file name box and presses Save.</summary>
        static void AnswerSave(string path)
        {
            // The predicate picks the next dialog whose form type is nested in CommonDialog. The
            // first DropDown-style combo box found in it is taken as the file name box.
            Rig.AnswerWhere(d => d.GetType().DeclaringType == typeof(CommonDialog), f =>
            {
                Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                Find<Button>(f, b => b.Text == "Save").PerformClick();
            });
        }

        static string TempFile(string ext)
        {
            // The "N" format gives 32 hex digits without hyphens, so each call names a new file.
            // Callers delete it in finally.
            return Path.Combine(Path.GetTempPath(), "dpm-display-" + Guid.NewGuid().ToString("N") + ext);
        }

        [Fact]
        public void LiveReadingsShowTheValuesNaAndPeriodAndAddAPointToEachSeries()
        {
            FormMain form = Rig.Start();
            try
            {
                // a NaN temperature offset makes T, Td and Tb NaN in the instrument
                Assert.True(Modbus_Poll.modbus.WriteFloat(ThmFactoryControl.unitTargetStationID, 1876, 1, new float[] { float.NaN }));
                // One tick of the display timer reads the instrument and updates the labels and
                // the chart. The five floats at 1904 are then read back to compare with what was
                // shown.
                Click(form, "timerDisplay_Tick");
                float[] live = Rig.Floats(1904, 5);

                // The label is parsed in the current culture and compared within 0.1 of live[1],
                // which leaves room for rounding in the shown text.
                float rh = float.Parse(Rig.Get<Label>(form, "labelValue2").Text, CultureInfo.CurrentCulture);
                Assert.InRange(rh, live[1] - 0.1f, live[1] + 0.1f);
                // With T set to NaN, labels 1, 3 and 4 show N/A while RH keeps its number.
                Assert.Equal("N/A", Rig.Get<Label>(form, "labelValue1").Text);
                Assert.Equal("N/A", Rig.Get<Label>(form, "labelValue3").Text);
                Assert.Equal("N/A", Rig.Get<Label>(form, "labelValue4").Text);
                Assert.StartsWith("Period 1", Rig.Get<Label>(form, "labNowPd").Text);

                Chart chart = ChartOf(form);
                // One tick adds exactly one point to each of the four series, and the NaN T
                // reading goes in as an empty point rather than a value.
                Assert.Equal(4, chart.Series.Count);
                foreach (Series s in chart.Series)
                {
                    Assert.Single(s.Points);
                }
                Assert.True(chart.Series[0].Points[0].IsEmpty);
                Assert.InRange(chart.Series[1].Points[0].YValues[0], live[1] - 0.1, live[1] + 0.1);
                // Puts the offset back to 0 so later tests in the collection read numeric
                // temperatures.
                Assert.True(Modbus_Poll.modbus.WriteFloat(ThmFactoryControl.unitTargetStationID, 1876, 1, new float[] { 0f }));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void ChartButtonsChangeLineTypeChannelColourAxisTitlesLegendAndXZoom()
        {
            FormMain form = Rig.Start();
            try
            {
                Chart chart = ChartOf(form);
                ChartArea area = chart.ChartAreas[0];
                // Adds forty points with T rising from 50 to 89 and the other three values fixed,
                // which is more than the 30 s view holds.
                for (int i = 0; i < 40; i++)
                {
                    Rig.Call(form, "plot_add", new float[] { 50 + i, 20, 10, 21 });
                }

                // The line type button switches the series to Spline, checked here on the last
                // one.
                Click(form, "plot_buttonLineType_Click");
                Assert.Equal(SeriesChartType.Spline, chart.Series[3].ChartType);

                // The channel button steps the selected channel to OUT2, so the colour and axis
                // buttons below act on series index 1.
                Click(form, "plot_buttonChName_Click");
                Assert.Equal("OUT2", Rig.Get<Button>(form, "plot_buttonChName").Text);
                // The colour is preset and the dialog is answered with OK, so the colour handler
                // reads Magenta back. Comparing ToArgb values avoids the inequality between a
                // named colour and the same plain colour.
                Rig.Get<ColorDialog>(form, "plot_colorDialogLine").Color = Color.Magenta;
                Rig.AnswerWhere(d => d.GetType().DeclaringType == typeof(CommonDialog), f => Find<Button>(f, b => b.Text == "OK").PerformClick());
                Click(form, "plot_buttonChColor_Click");
                Assert.Equal(Color.Magenta.ToArgb(), chart.Series[1].Color.ToArgb());
                // OUT2 sits on the secondary Y axis, so that axis's labels take the series colour
                // too.
                Assert.Equal(Color.Magenta.ToArgb(), area.AxisY2.LabelStyle.ForeColor.ToArgb());

                Assert.Equal(AxisType.Secondary, chart.Series[1].YAxisType);
                // Moving OUT2 to the primary axis leaves nothing on the secondary one. AxisY2 is
                // disabled, the primary title is cleared and the Y title button is greyed out.
                Click(form, "plot_buttonAxis2_Click");
                Assert.Equal(AxisType.Primary, chart.Series[1].YAxisType);
                Assert.Equal(AxisEnabled.False, area.AxisY2.Enabled);
                Assert.Equal("", area.AxisY.Title);
                Assert.False(Rig.Get<Button>(form, "plot_buttonYTitle").Enabled);

                // The X title and legend buttons each toggle off from their start state.
                Click(form, "plot_buttonXTitle_Click");
                Assert.Equal("", area.AxisX.Title);
                Click(form, "plot_buttonLegend_Click");
                Assert.False(chart.Legends[0].Enabled);

                // 40 points: the 30 s view shows the last ones, the 1 min view all of them
                Assert.Equal(11, area.AxisX.ScaleView.ViewMinimum);
                // Setting Value raises the track bar's ValueChanged, and the view widens to start
                // at 1 with the axis maximum at 61.
                Rig.Get<TrackBar>(form, "plot_trackBarXZoom").Value = 1;
                Assert.Equal(1, area.AxisX.ScaleView.ViewMinimum);
                Assert.Equal(61, area.AxisX.Maximum);
                Assert.Equal("1 min", Rig.Get<Label>(form, "plot_labelXZoom").Text);

                // Clear empties the series but leaves one empty point in series 0, the same kind a
                // NaN reading gives.
                Click(form, "plot_buttonClear_Click");
                Assert.Single(chart.Series[0].Points);
                Assert.True(chart.Series[0].Points[0].IsEmpty);
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void YZoomSetWithAnEmptyBoxOrMaxNotAboveMinGivesItsMessageAndFallsBack()
        {
            FormMain form = Rig.Start();
            try
            {
                Chart chart = ChartOf(form);
                // Two points, with T at 50 and 52, give the chart data to scale.
                Rig.Call(form, "plot_add", new float[] { 50, 20, 10, 21 });
                Rig.Call(form, "plot_add", new float[] { 52, 20, 10, 21 });
                TrackBar y = Rig.Get<TrackBar>(form, "plot_trackBarYZoom");
                NumericUpDown upper = Rig.Get<NumericUpDown>(form, "plot_numericUpDownYUpper");
                NumericUpDown lower = Rig.Get<NumericUpDown>(form, "plot_numericUpDownYLower");

                // At track bar value 2 the Y axis follows the two boxes, so upper 80 and lower 40
                // become its bounds.
                y.Value = 2;
                upper.Value = 80;
                lower.Value = 40;
                Assert.Equal(80, chart.ChartAreas[0].AxisY.Maximum);
                Assert.Equal(40, chart.ChartAreas[0].AxisY.Minimum);

                // max not above min: the last bounds come back, the message comes from its thread
                upper.Value = 30;
                // Rig.Ack is called before the change that raises a message, and the message's
                // text then appears in Rig.Seen. The loop pumps Windows Forms messages for up to 5
                // s until the first text arrives.
                DateTime until = DateTime.Now.AddSeconds(5);
                Rig.Ack();
                while (Rig.Seen.Count == 0 && DateTime.Now < until)
                {
                    Application.DoEvents();
                }
                Assert.Contains("maximum must be above the minimum", Rig.Seen[0]);
                // Upper 30 is below lower 40, so both boxes and the axis keep 80 and 40.
                Assert.Equal(80m, upper.Value);
                Assert.Equal(40m, lower.Value);
                Assert.Equal(80, chart.ChartAreas[0].AxisY.Maximum);

                // an empty box: its message, and the zoom falls back to Full
                y.Value = 0;
                // Value cannot be empty, so the NumericUpDown's inner text box is cleared
                // directly. The zoom is moved to 0 first so that going back to 2 is a change and
                // runs the check.
                Find<TextBox>(upper, t => true).Text = "";
                Rig.Ack();
                y.Value = 2;
                Assert.Contains("maximum cannot be empty", Rig.Seen[1]);
                // The refused zoom lands on 1, shown as Full.
                Assert.Equal(1, y.Value);
                Assert.Equal("Full", Rig.Get<Label>(form, "plot_labelYZoom").Text);

                // a sign alone and Enter: nothing taken, nothing thrown
                Find<TextBox>(lower, t => true).Text = "-";
                // Both key handlers get Enter while only "-" is in the box, and neither may throw.
                Rig.Call(form, "plot_numericUpDownYLower_KeyDown", lower, new KeyEventArgs(Keys.Return));
                Rig.Call(form, "plot_numericUpDownYLower_KeyPress", lower, new KeyPressEventArgs('\r'));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void FreezePlotKeepsTheXViewAndLockTabKeepsTheDisplayTab()
        {
            FormMain form = Rig.Start();
            try
            {
                ChartArea area = ChartOf(form).ChartAreas[0];
                // 35 points are more than the 30 s view holds, so its minimum has already moved
                // off the start.
                for (int i = 0; i < 35; i++)
                {
                    Rig.Call(form, "plot_add", new float[] { 50, 20, 10, 21 });
                }
                double low = area.AxisX.ScaleView.ViewMinimum;
                // While the plot is frozen, a new point leaves ViewMinimum where it was.
                Rig.Get<ToolStripMenuItem>(form, "FreezePlotStripMenuItem").PerformClick();
                Rig.Call(form, "plot_add", new float[] { 50, 20, 10, 21 });
                Assert.Equal(low, area.AxisX.ScaleView.ViewMinimum);
                Rig.Get<ToolStripMenuItem>(form, "FreezePlotStripMenuItem").PerformClick();
                Rig.Call(form, "plot_add", new float[] { 50, 20, 10, 21 });
                // After unfreezing, the next point scrolls the view past both points added since
                // low was read, so it reads low + 2.
                Assert.Equal(low + 2, area.AxisX.ScaleView.ViewMinimum);

                TabControl tabs = Rig.Get<TabControl>(form, "tabControlMain");
                // Reading Handle forces the tab control's window to exist, since the form is never
                // shown.
                Assert.NotEqual(IntPtr.Zero, tabs.Handle);
                // With LockTab checked, selecting the Info tab is undone and Display stays
                // selected. Once it is unchecked, the selection sticks.
                Rig.Get<ToolStripMenuItem>(form, "LockTabStripMenuItem").PerformClick();
                tabs.SelectedTab = Rig.Get<TabPage>(form, "tabPageInfo");
                Assert.Same(Rig.Get<TabPage>(form, "tabPageDisplay"), tabs.SelectedTab);
                Rig.Get<ToolStripMenuItem>(form, "LockTabStripMenuItem").PerformClick();
                tabs.SelectedTab = Rig.Get<TabPage>(form, "tabPageInfo");
                Assert.Same(Rig.Get<TabPage>(form, "tabPageInfo"), tabs.SelectedTab);
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void SnapshotPutsTheChartImageOnTheClipboard()
        {
            FormMain form = Rig.Start();
            try
            {
                // Mono's X11 clipboard takes the image (ContainsImage) but cannot hand it back
                // (GetImage gives null), so the test sees the claim and the colours put back.
                Chart chart = ChartOf(form);
                // One point gives the chart content. Clipboard.Clear makes ContainsImage false, so
                // a true result afterwards comes from the snapshot.
                Rig.Call(form, "plot_add", new float[] { 50, 20, 10, 21 });
                Clipboard.Clear();
                Assert.False(Clipboard.ContainsImage());
                Click(form, "plot_buttonSnapshot_Click");
                Assert.True(Clipboard.ContainsImage());
                // After the snapshot, the chart's back colour matches the display tab again and
                // the legend's matches the chart.
                Assert.Equal(Rig.Get<TabPage>(form, "tabPageDisplay").BackColor, chart.BackColor);
                Assert.Equal(chart.BackColor, chart.Legends[0].BackColor);
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void ExportWritesTheSeriesNamesAndOneRowPerPoint()
        {
            FormMain form = Rig.Start();
            string path = TempFile(".csv");
            try
            {
                // Two rows are added, the first with NaN for OUT3.
                Rig.Call(form, "plot_add", new float[] { 50.5f, 20, float.NaN, 21 });
                Rig.Call(form, "plot_add", new float[] { 51.5f, 22, 11, 23 });
                AnswerSave(path);
                Click(form, "plot_buttonExport_Click");

                string[] lines = File.ReadAllLines(path);
                // The file holds one header line plus one row per point. Each row starts with a
                // time column, NaN is written as the text NaN, and whole numbers have no decimals
                // (20, not 20.0).
                Assert.Equal(3, lines.Length);
                Assert.Equal("Time,OUT1 T [°C],OUT2 RH [%],OUT3 Td [°C],OUT4 Tb [°C]", lines[0]);
                Assert.EndsWith(",50.5,20,NaN,21", lines[1]);
                Assert.EndsWith(",51.5,22,11,23", lines[2]);
            }
            finally
            {
                Rig.Finish(form);
                File.Delete(path);
            }
        }

        [Fact]
        public void ExportRowsKeepTheirTimesWhenTheOldestPointsRollOff()
        {
            FormMain form = Rig.Start();
            string path = TempFile(".csv");
            try
            {
                Rig.Call(form, "plot_add", new float[] { 1, 1, 1, 1 });
                // The first point's timestamp is overwritten through the form's time list, so it
                // can be spotted if it shows up again.
                Rig.Get<System.Collections.Generic.List<DateTime>>(form, "_plot_data_time")[0] = new DateTime(2000, 1, 1);
                // 3600 more points follow. The export then has 3600 rows plus the header, so the
                // marked first point has rolled off and no row carries its time.
                for (int i = 0; i < 3600; i++)
                {
                    Rig.Call(form, "plot_add", new float[] { 2, 2, 2, 2 });
                }
                // plot_export_to_file is called directly with the path, with no dialog, and
                // returns true when it writes the file.
                Assert.True((bool)Rig.Call(form, "plot_export_to_file", path));

                string[] lines = File.ReadAllLines(path);
                Assert.Equal(3601, lines.Length);
                Assert.DoesNotContain(lines, l => l.StartsWith("2000/01/01"));
            }
            finally
            {
                Rig.Finish(form);
                File.Delete(path);
            }
        }

        [Fact]
        public void LogWritesOneAveragedRowPerIntervalAndHoldsLockTabUntilOff()
        {
            FormMain form = Rig.Start();
            string path = TempFile(".csv");
            try
            {
                // Selects the 10 s interval, and its menu item gets the check.
                Click(form, "LogIntervalToolStripMenuItem_10_Click");
                Assert.True(Rig.Get<ToolStripMenuItem>(form, "LogInterval10sToolStripMenuItem").Checked);
                AnswerSave(path);
                // Starting the log asks for a file, answered by AnswerSave. It sets the button
                // text and checks LockTab so the display tab stays selected while logging.
                Click(form, "plot_buttonLog_Click");
                Assert.Equal("Log (ON)", Rig.Get<Button>(form, "plot_buttonLog").Text);
                Assert.Equal(CheckState.Checked, Rig.Get<ToolStripMenuItem>(form, "LockTabStripMenuItem").CheckState);

                // Each row averages ten samples here. Samples 0..9 give T 4.5 and RH 9, and
                // samples 10..19 give 14.5 and 29. At i = 5, the NaN in OUT3 is replaced by the
                // previous 1, so OUT3 averages 1.
                for (int i = 0; i < 25; i++)
                {
                    // a NaN sample counts as the last good one
                    Rig.Call(form, "plot_add", new float[] { i, 2 * i, i == 5 ? float.NaN : 1, 7 });
                }
                // a new interval drops the average begun at the old one
                Click(form, "LogIntervalToolStripMenuItem_1_Click");
                // At the 1 s interval this one sample makes its own row: 30, 60, 1, 7. Stopping
                // the log then unchecks LockTab.
                Rig.Call(form, "plot_add", new float[] { 30, 60, 1, 7 });
                Click(form, "plot_buttonLog_Click");
                Assert.Equal("Log (OFF)", Rig.Get<Button>(form, "plot_buttonLog").Text);
                Assert.Equal(CheckState.Unchecked, Rig.Get<ToolStripMenuItem>(form, "LockTabStripMenuItem").CheckState);

                string[] lines = File.ReadAllLines(path);
                // The file holds the header plus three rows; the unfinished samples 20..24 left no
                // row.
                Assert.Equal(4, lines.Length);
                Assert.StartsWith("Time,OUT1 T [°C]", lines[0]);
                Assert.EndsWith(",4.5,9,1,7", lines[1]);
                Assert.EndsWith(",14.5,29,1,7", lines[2]);
                Assert.EndsWith(",30,60,1,7", lines[3]);
            }
            finally
            {
                Rig.Finish(form);
                File.Delete(path);
            }
        }

        [Fact]
        public void LogGoesOnInANumberedFileAfterTheMaximumRows()
        {
            FormMain form = Rig.Start();
            string path = TempFile(".csv");
            // The continuation name is the chosen path with "_002" inserted before ".csv", the 4
            // characters removed from the end.
            string next = path.Substring(0, path.Length - 4) + "_002.csv";
            try
            {
                AnswerSave(path);
                Click(form, "plot_buttonLog_Click");
                Rig.Call(form, "plot_add", new float[] { 1, 1, 1, 1 });
                // Setting the row counter straight to PLOT_LOGGER_DATA_MAXIMUM makes the next
                // sample overflow the first file without writing that many rows.
                Rig.Set(form, "_plot_logger_data_counter", Rig.Get<int>(typeof(FormMain), "PLOT_LOGGER_DATA_MAXIMUM"));
                Rig.Call(form, "plot_add", new float[] { 2, 2, 2, 2 });
                Click(form, "plot_buttonLog_Click");

                // The first file keeps its header and its one row. The second starts with its own
                // header and holds the sample that went over.
                Assert.Equal(2, File.ReadAllLines(path).Length);
                string[] lines = File.ReadAllLines(next);
                Assert.Equal(2, lines.Length);
                Assert.StartsWith("Time,", lines[0]);
                Assert.EndsWith(",2,2,2,2", lines[1]);
            }
            finally
            {
                Rig.Finish(form);
                File.Delete(path);
                File.Delete(next);
            }
        }
    }
}
