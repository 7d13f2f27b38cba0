/*
 * Exercises the connection side of FormMain and FormInterface: serial setup through the dialog, a
 * device scan, Open and Close from the menu, the watch that takes over when the instrument stops
 * answering, and Exit. The port settings are static fields of ThmFactoryControl that outlast a
 * test, so tests that change them restore them with Defaults, and tests that stop the instrument
 * start it again in finally, leaving later tests in the Rig collection on known ground. Dialogs
 * are answered through Rig.Answer and Rig.AnswerWhere, registered before the call that shows them.
 * Work that reaches the controls through Invoke from another thread is waited for with PumpUntil.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace DPM.Tests
{
    /// <summary>Interface menu: serial setup dialog, device scan, Open / Close, link watch, Exit.</summary>
    [Collection("Rig")]
    public class ConnectionTests
    {
        /// <summary>The saved port settings back at their start values, for the tests that follow.</summary>
        static void Defaults()
        {
            // These are the values the other tests expect to find, such as 9600 baud and station 1
            // in the failed-Apply test.
            ThmFactoryControl.portRate = 9600;
            ThmFactoryControl.portRateIndex = 0;
            ThmFactoryControl.portDataType = "None-8Bit-1Stop";
            ThmFactoryControl.frameTypeIndex = 0;
            ThmFactoryControl.portParity = Parity.None;
            ThmFactoryControl.portStopBits = StopBits.One;
            // Read and write timeouts share one value here, and the scan test lowers both
            // together.
            ThmFactoryControl.portReadTimeout = ThmFactoryControl.portWriteTimeout = 500;
            ThmFactoryControl.portMaxTrial = 3;
            ThmFactoryControl.unitTargetStationID = 1;
        }

        /// <summary>Pumps messages until done() or about 5 s have passed.</summary>
        static bool PumpUntil(Func<bool> done)
        {
            // DoEvents runs queued messages, including Invoke calls posted from other threads, so
            // work that finishes on this UI thread can complete while the loop waits.
            Stopwatch watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            // done() is checked once more, so the result reflects the final state even when the
            // time ran out.
            return done();
        }

        /// <summary>A port in the dialog's list (the name does not matter, the frames go to the stand-in).</summary>
        static void PortListed(FormInterface d)
        {
            ComboBox port = Rig.Get<ComboBox>(d, "comboBoxPort");
            // A port is added only when the machine lists none, so Apply and Scan always have a
            // port to work with.
            if (port.Items.Count == 0)
            {
                port.Items.Add("COM1");
                port.SelectedIndex = 0;
            }
        }

        [Fact]
        public void ConfigApplyOpensThePortWithTheChosenSettingsAndTheMenuTitleAndStatusFollow()
        {
            FormMain form = Rig.Start(open: false);
            try
            {
                // a failed Interface > Open shows its port error until the port opens
                Rig.StopInstrument();
                Rig.Call(form, "openToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("Port Error COM1", Rig.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelCtrl").Text);
                Rig.StartInstrument();
                Rig.Answer<FormInterface>(d =>
                {
                    PortListed(d);
                    // Index 1 of the baud list is 19200 and index 2 of the frame list is
                    // Even-8Bit-1Stop, as the assertions below confirm.
                    Rig.Get<ComboBox>(d, "comboBoxBaud").SelectedIndex = 1;
                    Rig.Get<ComboBox>(d, "comboBoxData").SelectedIndex = 2;
                    Rig.Get<TrackBar>(d, "trackBarTimeout").Value = 200;
                    Rig.Get<TrackBar>(d, "trackBarRetry").Value = 1;
                    Rig.Get<TextBox>(d, "textBoxStationID").Text = "1";
                    Rig.Call(d, "buttonApply_Click", null, EventArgs.Empty);
                });
                // The dialog's answer is already queued, so this call shows the dialog and returns
                // once that answer has run.
                Rig.Call(form, "configToolStripMenuItem_Click", null, EventArgs.Empty);

                Assert.True(ThmFactoryControl.portOpen);
                Assert.Equal(19200, ThmFactoryControl.portRate);
                Assert.Equal("Even-8Bit-1Stop", ThmFactoryControl.portDataType);
                Assert.Equal(Parity.Even, ThmFactoryControl.portParity);
                Assert.Equal(200, ThmFactoryControl.portReadTimeout);
                Assert.Equal(1, ThmFactoryControl.portMaxTrial);
                Assert.Equal("Close", Rig.Get<ToolStripMenuItem>(form, "openToolStripMenuItem").Text);
                Assert.EndsWith("ID 1 - Connected", form.Text);
                Assert.EndsWith("19200 Even-8Bit-1Stop Opened", Rig.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelMb").Text);
                Assert.Equal("", Rig.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelCtrl").Text);
                // Apply also saves the chosen settings to the ini file.
                Assert.Contains("portRate=19200", File.ReadAllText(ThmFactoryControl.FileNameIni));
                // The word at 48 holds the station ID that was connected to, 1 here and 5 in the
                // scan test.
                Assert.Equal(new ushort[] { 1 }, Rig.Words(48, 1));
            }
            finally
            {
                Rig.Finish(form);
                Defaults();
            }
        }

        [Fact]
        public void ConfigApplyThatCannotOpenKeepsTheSettingsAndTheDialogAndCancelClosesIt()
        {
            FormMain form = Rig.Start(open: false);
            bool stillShown = false;
            try
            {
                Rig.StopInstrument();
                Rig.Answer<FormInterface>(d =>
                {
                    PortListed(d);
                    Rig.Get<ComboBox>(d, "comboBoxBaud").SelectedIndex = 2;
                    Rig.Get<TextBox>(d, "textBoxStationID").Text = "7";
                    Rig.Call(d, "buttonApply_Click", null, EventArgs.Empty);
                    // This is read inside the answer and before Cancel, because a failed Apply
                    // must keep the dialog open with Apply still usable.
                    stillShown = d.Visible && Rig.Get<Button>(d, "buttonApply").Enabled;
                    Rig.Call(d, "buttonCancel_Click", null, EventArgs.Empty);
                });
                Rig.Call(form, "configToolStripMenuItem_Click", null, EventArgs.Empty);

                Assert.True(stillShown);
                Assert.False(ThmFactoryControl.portOpen);
                // Nothing from the failed Apply is kept: 9600 baud and station 1 remain, although
                // baud index 2 and station 7 were chosen.
                Assert.Equal(9600, ThmFactoryControl.portRate);
                Assert.Equal(1, ThmFactoryControl.unitTargetStationID);
                Assert.Equal("Open", Rig.Get<ToolStripMenuItem>(form, "openToolStripMenuItem").Text);
                Assert.EndsWith("Disconnected", form.Text);
                Assert.EndsWith("Closed", Rig.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelMb").Text);
            }
            finally
            {
                Rig.Finish(form);
                // The instrument is restarted so the next test finds it answering.
                Rig.StartInstrument();
                Defaults();
            }
        }

        [Fact]
        public void StationIdTakesDigitsOnlyAndNoBackspaceOrEnterOnAnEmptyBox()
        {
            FormMain form = Rig.Start(open: false);
            // The dialog is built but never shown, and its handlers are called directly.
            FormInterface d = new FormInterface();
            try
            {
                TextBox box = Rig.Get<TextBox>(d, "textBoxStationID");
                // refused sends KeyDown and then KeyPress as the keyboard would, and reports
                // whether KeyPress was marked handled, which is how the box turns a key away.
                Func<Keys, char, bool> refused = (key, c) =>
                {
                    Rig.Call(d, "textBoxStationID_KeyDown", box, new KeyEventArgs(key));
                    KeyPressEventArgs press = new KeyPressEventArgs(c);
                    Rig.Call(d, "textBoxStationID_KeyPress", box, press);
                    return press.Handled;
                };
                box.Text = "1";
                Assert.False(refused(Keys.D5, '5'));
                Assert.False(refused(Keys.NumPad3, '3'));
                Assert.True(refused(Keys.A, 'a'));
                Assert.True(refused(Keys.OemMinus, '-'));
                Assert.True(refused(Keys.OemPeriod, '.'));
                // Backspace passes while the box has text but is refused on an empty box, as is
                // Enter.
                Assert.False(refused(Keys.Back, '\b'));
                box.Text = "";
                Assert.True(refused(Keys.Back, '\b'));
                Assert.True(refused(Keys.Return, '\r'));

                // Apply with no station ID: nothing changes and Apply stays usable
                PortListed(d);
                // The box is still empty from above, so Apply sets no station and opens no port.
                Rig.Call(d, "buttonApply_Click", null, EventArgs.Empty);
                Assert.True(Rig.Get<Button>(d, "buttonApply").Enabled);
                Assert.Equal(1, ThmFactoryControl.unitTargetStationID);
                Assert.False(ThmFactoryControl.portOpen);

                // no port listed: Apply is off, and Enter in the box does not apply
                Rig.Get<ComboBox>(d, "comboBoxPort").Items.Clear();
                Rig.Get<Button>(d, "buttonApply").Enabled = false;
                box.Text = "2";
                Assert.False(refused(Keys.Return, '\r'));
                Assert.Equal(1, ThmFactoryControl.unitTargetStationID);
            }
            finally
            {
                d.Dispose();
                Rig.Finish(form);
            }
        }

        [Fact]
        public void PortListIsRebuiltWhenTheDeviceWatcherReportsAChange()
        {
            FormMain form = Rig.Start(open: false);
            FormInterface d = new FormInterface();
            try
            {
                // the rebuild reaches the controls through Invoke, which needs the handle
                Assert.NotEqual(IntPtr.Zero, d.Handle);
                ComboBox port = Rig.Get<ComboBox>(d, "comboBoxPort");
                // port_last is replaced by a copy with one extra entry, 99, and COM99 is added to
                // the list, so the rebuild has a vanished port to remove.
                int[] listed = Rig.Get<int[]>(d, "port_last");
                int[] withGone = new int[listed.Length + 1];
                listed.CopyTo(withGone, 0);
                withGone[listed.Length] = 99;
                Rig.Set(d, "port_last", withGone);
                port.Items.Add("COM99");

                // HandleEvent is called as the device watcher would call it, with no sender or
                // arguments.
                Rig.Call(d, "HandleEvent", null, null);

                // The rebuild finishes on the UI thread through Invoke, so messages are pumped
                // until port_last is back to its original length.
                Assert.True(PumpUntil(() => Rig.Get<int[]>(d, "port_last").Length == listed.Length));
                Assert.False(port.Items.Contains("COM99"));
                Assert.Equal(listed, Rig.Get<int[]>(d, "port_last"));
                // Apply and Scan are enabled exactly when at least one port is listed.
                Assert.Equal(listed.Length > 0, Rig.Get<Button>(d, "buttonApply").Enabled);
                Assert.Equal(listed.Length > 0, Rig.Get<Button>(d, "buttonScanModbus").Enabled);
            }
            finally
            {
                d.Close();
                d.Dispose();
                Rig.Finish(form);
            }
        }

        [Fact]
        public void ScanFindsTheStationFillsTheTableAndFieldsAndApplyConnectsToIt()
        {
            // A short timeout and no retries keep each unanswered probe brief while the scan walks
            // the stations.
            ThmFactoryControl.portReadTimeout = ThmFactoryControl.portWriteTimeout = 100;
            ThmFactoryControl.portMaxTrial = 0;
            FormMain form = Rig.Start(open: false);
            string[] row = null;
            string station = null;
            int baud = -1;
            int probeBaud = 0;
            try
            {
                // The instrument answers at station 5 in this test, which the row, the station
                // field and the word at 48 all reflect.
                Rig.StartInstrument(5);
                Rig.Answer<FormInterface>(d =>
                {
                    PortListed(d);
                    Rig.Get<ComboBox>(d, "comboBoxBaud").SelectedIndex = 1;
                    // The Scan window is answered when it appears: it waits for the first device
                    // found, records the baud rate the probe uses, and then stops the scan.
                    Rig.AnswerWhere(f => f is Scan, s =>
                    {
                        PumpUntil(() => ThmFactoryControl.mb_device_count > 0);
                        // baudRate is read from the static modbus type, not from an instance.
                        probeBaud = Rig.Get<int>(typeof(Modbus_Poll.modbus), "baudRate");
                        Rig.Call(s, "buttonStop_Click", null, EventArgs.Empty);
                    });
                    Rig.Call(d, "buttonScanModbus_Click", null, EventArgs.Empty);

                    // The first row of the device table is read as soon as the scan handler
                    // returns.
                    DataGridView grid = Rig.Get<DataGridView>(d, "dataGridViewDevice");
                    row = new string[5];
                    for (int i = 0; i < 5; i++)
                    {
                        row[i] = (string)grid.Rows[0].Cells[i].Value;
                    }
                    station = Rig.Get<TextBox>(d, "textBoxStationID").Text;
                    baud = Rig.Get<ComboBox>(d, "comboBoxBaud").SelectedIndex;

                    // a click on the row fills the fields again
                    Rig.Get<TextBox>(d, "textBoxStationID").Text = "9";
                    Rig.Get<ComboBox>(d, "comboBoxBaud").SelectedIndex = 0;
                    Rig.Call(d, "dataGridViewDevice_CellClick", grid, new DataGridViewCellEventArgs(1, 0));
                    Rig.Call(d, "buttonApply_Click", null, EventArgs.Empty);
                });
                Rig.Call(form, "configToolStripMenuItem_Click", null, EventArgs.Empty);

                // The probe ran at the baud rate chosen in the dialog, 19200.
                Assert.Equal(19200, probeBaud);
                Assert.Equal(new[] { "5", "19200", "None-8Bit-1Stop", "DPM-RHT", "V1.03" }, row);
                Assert.Equal("5", station);
                Assert.Equal(1, baud);
                Assert.True(ThmFactoryControl.portOpen);
                Assert.Equal(5, ThmFactoryControl.unitTargetStationID);
                Assert.Equal(19200, ThmFactoryControl.portRate);
                Assert.EndsWith("ID 5 - Connected", form.Text);
                Assert.Equal(new ushort[] { 5 }, Rig.Words(48, 1));
            }
            finally
            {
                Rig.Finish(form);
                Rig.StartInstrument();
                Defaults();
            }
        }

        [Fact]
        public void ScanOnAPortThatCannotBeOpenedSaysSo()
        {
            FormMain form = Rig.Start(open: false);
            string ack = null;
            try
            {
                // With no instrument running, the scan's port open fails and an AckBox reports it.
                Rig.StopInstrument();
                Rig.Answer<FormInterface>(d =>
                {
                    PortListed(d);
                    Rig.AnswerWhere(f => f is AckBox, a =>
                    {
                        // The box's texts are kept for the assertions, and the box is closed so
                        // the scan handler can return.
                        ack = Rig.Texts(a);
                        a.Close();
                    });
                    Rig.Call(d, "buttonScanModbus_Click", null, EventArgs.Empty);
                    // Closing the dialog here lets configToolStripMenuItem_Click return.
                    d.Close();
                });
                Rig.Call(form, "configToolStripMenuItem_Click", null, EventArgs.Empty);

                Assert.StartsWith("Port Error|Cannot open COM", ack);
                Assert.Contains("so the scan cannot start.", ack);
                // TryOpenNow is left false after the failed scan.
                Assert.False(Modbus_Poll.modbus.TryOpenNow);
            }
            finally
            {
                Rig.Finish(form);
                Rig.StartInstrument();
            }
        }

        [Fact]
        public void OpenAndCloseFollowTheMenuAndAPortLeftOpenReopensAtTheNextStart()
        {
            FormMain form = Rig.Start(open: false);
            // The ini path is kept so the second Start reads the file written by the first form.
            string ini = ThmFactoryControl.FileNameIni;
            try
            {
                Rig.StopInstrument();
                Rig.Call(form, "openToolStripMenuItem_Click", null, EventArgs.Empty);
                Rig.StartInstrument();
                // The first Open failed with the instrument stopped, and this second one, after
                // the instrument starts, succeeds.
                Rig.Call(form, "openToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.True(ThmFactoryControl.portOpen);
                Assert.Equal("", Rig.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelCtrl").Text);
                Assert.True(Rig.Get<System.Windows.Forms.Timer>(form, "timerDisplay").Enabled);
                Assert.Equal("Close", Rig.Get<ToolStripMenuItem>(form, "openToolStripMenuItem").Text);
                Assert.EndsWith("Connected", form.Text);
                Assert.Contains("unitConnect=True", File.ReadAllText(ini));
                // The form is finished while still connected, so unitConnect=True in the ini makes
                // the next Start open the port by itself.
                Rig.Finish(form);

                form = Rig.Start(open: false, ini: ini);
                Assert.True(ThmFactoryControl.portOpen);
                Assert.Equal("Close", Rig.Get<ToolStripMenuItem>(form, "openToolStripMenuItem").Text);

                // Close from the same menu item shuts the modbus port, clears the flag and saves
                // unitConnect=False.
                Rig.Call(form, "openToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.False(ThmFactoryControl.portOpen);
                Assert.False(Modbus_Poll.modbus.IsOpen());
                Assert.Equal("Open", Rig.Get<ToolStripMenuItem>(form, "openToolStripMenuItem").Text);
                Assert.EndsWith("Disconnected", form.Text);
                Assert.EndsWith("Closed", Rig.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelMb").Text);
                Assert.Contains("unitConnect=False", File.ReadAllText(ini));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void LinkWatchStopsPollingWhenTheInstrumentIsGoneAndResumesWhenItAnswers()
        {
            FormMain form = Rig.Start();
            System.Windows.Forms.Timer timer = Rig.Get<System.Windows.Forms.Timer>(form, "timerDisplay");
            try
            {
                Rig.StopInstrument();
                // One tick with no answer disables the timer, marks the title No Response and
                // starts display_timer_thread.
                Rig.Call(form, "timerDisplay_Tick", null, EventArgs.Empty);
                Assert.False(timer.Enabled);
                Assert.EndsWith("No Response", form.Text);
                Thread watch = Rig.Get<Thread>(form, "display_timer_thread");
                Assert.True(watch.IsAlive);

                Rig.StartInstrument();
                // Once the instrument answers again, the watch thread ends and the timer runs
                // again, and display_timer_enable is left false.
                Assert.True(PumpUntil(() => timer.Enabled && !watch.IsAlive));
                Assert.EndsWith("Connected", form.Text);
                Assert.False(Rig.Get<bool>(form, "display_timer_enable"));
            }
            finally
            {
                Rig.Finish(form);
            }
        }

        [Fact]
        public void LinkWatchEndsWhenThePortIsClosedFromTheMenu()
        {
            FormMain form = Rig.Start();
            try
            {
                Rig.StopInstrument();
                Rig.Call(form, "timerDisplay_Tick", null, EventArgs.Empty);
                Thread watch = Rig.Get<Thread>(form, "display_timer_thread");
                // Closing the port from the menu while the watch thread runs must end the thread
                // and leave the timer off.
                Rig.Call(form, "openToolStripMenuItem_Click", null, EventArgs.Empty);

                Assert.True(PumpUntil(() => !watch.IsAlive));
                Assert.False(Rig.Get<System.Windows.Forms.Timer>(form, "timerDisplay").Enabled);
                Assert.EndsWith("Disconnected", form.Text);
            }
            finally
            {
                Rig.Finish(form);
                Rig.StartInstrument();
            }
        }

        [Fact]
        public void ExitSavesTheSettingsAndClosesThePort()
        {
            FormMain form = Rig.Start();
            try
            {
                // A changed timeout makes the save on Exit visible in the ini.
                ThmFactoryControl.portReadTimeout = 300;
                form.Show();
                Rig.Call(form, "exitToolStripMenuItem_Click", null, EventArgs.Empty);

                Assert.False(Modbus_Poll.modbus.IsOpen());
                Assert.False(ThmFactoryControl.portOpen);
                string ini = File.ReadAllText(ThmFactoryControl.FileNameIni);
                Assert.Contains("portReadTimeout=300", ini);
                // unitConnect stays True because the port was open when Exit ran, so the next
                // Start reconnects.
                Assert.Contains("unitConnect=True", ini);
            }
            finally
            {
                Rig.Finish(form);
                // Defaults undoes the 300 ms timeout set above for the tests that follow.
                Defaults();
            }
        }
    }
}
