using System.Windows.Forms;
using Xunit;

namespace DPM.Tests
{
    [Collection("Rig")]
    public class StartTests
    {
        [Fact]
        public void StartShowsTheUserTabsChartAndTablesAndOpensThePortFromTheMenu()
        {
            FormMain form = Rig.Start();
            try
            {
                TabControl tabs = Rig.Get<TabControl>(form, "tabControlMain");
                Assert.Equal(5, tabs.TabPages.Count);
                Assert.False(tabs.TabPages.Contains(Rig.Get<TabPage>(form, "tabPageFactory")));
                Assert.Equal(10, Rig.Get<DataGridView>(form, "dataGridViewInter").Rows.Count);
                Assert.Equal(10, Rig.Get<DataGridView>(form, "dataGridViewInter2").Rows.Count);
                Assert.True(Rig.Get<bool>(form, "_plot_init"));
                Assert.True(ThmFactoryControl.portOpen);
                Assert.Equal("Close", Rig.Get<ToolStripMenuItem>(form, "openToolStripMenuItem").Text);
                Assert.Contains("Opened", Rig.Get<ToolStripStatusLabel>(form, "toolStripStatusLabelMb").Text);
            }
            finally
            {
                Rig.Finish(form);
            }
        }
    }
}
