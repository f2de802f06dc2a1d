using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Windows
{
    /// <summary>The Windows program as it starts: its main window, and File > New.</summary>
    public class MainWindowTests : IClassFixture<RunningProgram>
    {
        private readonly RunningProgram program;

        public MainWindowTests(RunningProgram program) { this.program = program; }

        [Fact]
        public void StartShowsTheMainWindowWithItsMenusAndToolbar()
        {
            Assert.NotNull(program.Window);
            program.OnWindow(() =>
            {
                MenuStrip menus = program.Field<MenuStrip>("FP");
                Assert.Equal(5, menus.Items.Count);
                Assert.All(menus.Items.Cast<ToolStripMenuItem>(), menu => Assert.NotEmpty(menu.DropDownItems));
                // With no return open the toolbar holds New, Open, the language and help buttons.
                Assert.Equal(4, program.Field<A.ZX>("KV").Controls.OfType<A.OX>().Count());
                Assert.Equal(A.OJ.V(48268) + TaxEngineManager.TAX_YEARST, program.Window.Text);
            });
        }

        /// <summary>
        /// File > New reads the return allowance from a hidden string; with the tokens that stand
        /// for them it is no number, so the handler throws before the licence and trial test, and
        /// neither the wizard nor a return is made.
        /// </summary>
        [Fact]
        public void FileNewStopsAtTheAllowanceItCannotRead()
        {
            int returns = TaxApplication.NumberOfReturns();
            int dialogs = program.Seen.Count;
            program.OnWindow(() =>
            {
                ToolStripMenuItem file = (ToolStripMenuItem)program.Field<MenuStrip>("FP").Items[0];
                Assert.Throws<FormatException>(() => file.DropDownItems[0].PerformClick());
            });
            Assert.Equal(returns, TaxApplication.NumberOfReturns());
            Assert.Equal(dialogs, program.Seen.Count);
        }
    }
}
