/*
 * Drives the File > Language handlers on a running main form and checks what each choice leaves
 * behind. It checks the prompt it raises, the value stored in the INI file and which menu item is
 * ticked. It then tears the form down and builds a new one on the same INI file, as a restart
 * would, and checks the texts served by that form and by a fresh setup dialog. The thread's UI
 * culture is saved first and put back at the end, because building forms under a new language can
 * change it for the tests that follow.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Ini;
using Xunit;

namespace DPM.Tests
{
    /// <summary>
    /// Tests in the "Rig" collection are not run in parallel by xUnit, so they can share the one
    /// rig, its static port settings and its message log.
    /// </summary>
    [Collection("Rig")]
    public class LanguageTests
    {
        /// <summary>
        /// File > Language: each choice is kept in [FILE] Language with the restart question
        /// (answered No here), and the form built again on that INI file, as the restarted
        /// program is, serves the names and its own texts (menus, tabs, labels), and the setup
        /// dialog its texts, in that language.
        /// </summary>
        [Fact]
        public void LanguageMenuKeepsTheChoiceAndTheRestartedFormServesItsTexts()
        {
            // Kept so the finally block can put back the UI culture after the rebuilt forms have
            // switched language.
            CultureInfo ui = Thread.CurrentThread.CurrentUICulture;
            FormMain form = Rig.Start(false);
            // Read once, before any restart, so every rebuilt form in the loop is pointed at the
            // same INI file the menu handlers write to.
            string ini = ThmFactoryControl.FileNameIni;
            try
            {
                // Each row holds the handler, the expected INI value, the expected "MB_Open" text
                // and the expected restart question, then the File menu, Display tab, temperature
                // label and Apply button texts. Each question is in the previous row's language,
                // because it is asked by the form still running before the switch, and the first
                // row's question is in English.
                string[,] steps =
                {
                    { "chineseToolStripMenuItem_Click", "zh-TW", "開啟", "The new language takes effect after a restart. Restart now?", "檔案", "顯示", "溫度", "套用" },
                    { "simplifiedChineseToolStripMenuItem_Click", "zh-CN", "打开", "新語言將在重新啟動後生效，是否立即重新啟動？", "文件", "显示", "温度", "应用" },
                    { "englishToolStripMenuItem_Click", "en", "Open", "新语言将在重启后生效，是否立即重启？", "File", "Display", "Temperature", "Apply" },
                };
                // The rows run in order and each depends on the one before, since the question's
                // language comes from the last restart.
                for (int i = 0; i < steps.GetLength(0); i++)
                {
                    // Queues a No for the restart question so the modal prompt closes and the
                    // handler returns without restarting.
                    Rig.Reply(false);
                    Rig.Call(form, steps[i, 0], null, EventArgs.Empty);
                    // Seen[0] is the first message shown since the reply was queued, here the
                    // restart question.
                    Assert.Contains(steps[i, 3], Rig.Seen[0]);
                    Assert.Equal(steps[i, 1], new IniFile(ini).IniReadValue("FILE", "Language"));
                    // With the three checks below, exactly one language item is ticked, the one
                    // matching the stored choice.
                    Assert.Equal(steps[i, 1] == "zh-TW", Rig.Get<ToolStripMenuItem>(form, "chineseToolStripMenuItem").Checked);
                    Assert.Equal(steps[i, 1] == "zh-CN", Rig.Get<ToolStripMenuItem>(form, "simplifiedChineseToolStripMenuItem").Checked);
                    Assert.Equal(steps[i, 1] == "en", Rig.Get<ToolStripMenuItem>(form, "englishToolStripMenuItem").Checked);

                    // Closing and starting again on the INI path reproduces a restart, so the
                    // assertions below see texts loaded from the stored language.
                    Rig.Finish(form);
                    form = Rig.Start(false, ini);
                    Assert.Equal(steps[i, 2], form.get_local_string("MB_Open"));
                    Assert.Equal(steps[i, 2], Rig.Get<ToolStripMenuItem>(form, "openToolStripMenuItem").Text);
                    Assert.Equal(steps[i, 4], Rig.Get<ToolStripMenuItem>(form, "fileToolStripMenuItem").Text);
                    Assert.Equal(steps[i, 5], Rig.Get<TabPage>(form, "tabPageDisplay").Text);
                    Assert.Equal(steps[i, 6], Rig.Get<Label>(form, "labelQuantity1").Text);
                    // Built after the restart, so its button text comes from the language state
                    // the rebuilt form set up.
                    using (FormInterface d = new FormInterface())
                    {
                        Assert.Equal(steps[i, 7], Rig.Get<Button>(d, "buttonApply").Text);
                    }
                }
            }
            finally
            {
                // Finishes whichever form is current, the first one or the last rebuilt one.
                Rig.Finish(form);
                Thread.CurrentThread.CurrentUICulture = ui;
            }
        }

        /// <summary>
        /// Choosing the language already kept asks nothing.
        /// </summary>
        [Fact]
        public void KeptLanguageIsNotAskedAgain()
        {
            // The rig starts in English, so the English item is the language already kept.
            FormMain form = Rig.Start(false);
            try
            {
                // A No is queued anyway so that an unexpected prompt would close instead of
                // blocking the test.
                Rig.Reply(false);
                Rig.Call(form, "englishToolStripMenuItem_Click", null, EventArgs.Empty);
                // Pumps pending window messages so that any prompt raised by the click would be
                // recorded before Seen is checked.
                Application.DoEvents();
                Assert.Empty(Rig.Seen);
            }
            finally
            {
                Rig.Finish(form);
            }
        }
    }
}
