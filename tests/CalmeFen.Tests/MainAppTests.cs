/*
 * Checks the main window's menu: its three top entries in order, and that File then New Project
 * offers both project kinds.
 */
using System.Linq;
using System.Windows.Forms;
using CalmeFen;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CalmeFen.Tests
{
    public class MainAppTests : FormTest
    {
        /// <summary>
        /// Searches every nested control for the name and skips hidden ones; Single throws when
        /// none or several are visible, so a missing button fails the test here.
        /// </summary>
        internal static Button Find(Control root, string label) =>
            (Button)root.Controls.Find("button_" + label, true).Single(c => c.Visible);

        [Fact]
        public void FileNewProjectShowsBothProjectKinds()
        {
            using (var app = new MainApp())
            {
                app.Show();
                Assert.Equal(new[] { "File", "Settings", "About" }, app.Controls.Find("panel_menu", false)[0].Controls.Cast<Control>().Select(c => c.Text));
                Find(app, "File").PerformClick();
                Find(app, "New Project ►").PerformClick();
                Assert.NotNull(Find(app, "LDSU Project"));
                Assert.NotNull(Find(app, "LDSBus Project"));
            }
        }
    }
}
