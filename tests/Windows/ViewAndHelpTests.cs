using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using A;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Windows
{
    /// <summary>The language button, the View menu and the Help menu of the program as it starts.</summary>
    public class ViewAndHelpTests : IClassFixture<RunningProgram>
    {
        private readonly RunningProgram program;

        public ViewAndHelpTests(RunningProgram program)
        {
            this.program = program;
            program.Answer = form => false;
        }

        /// <summary>The toolbar's language button switches the menus to their other captions and keeps the choice; a second click switches back.</summary>
        [Fact]
        public void LanguageButtonSwitchesTheCaptionsAndKeepsTheChoice()
        {
            ToolStripItem file = program.Field<MenuStrip>("FP").Items[0];

            program.OnWindow(() => program.Field<OX>("YP").PerformClick());

            Assert.Equal(OJ.V(49338), file.Text);
            Assert.Equal("F", ApplicationStorage.GetProperty("Language"));
            Assert.True(TaxEngineNLS.IsFrensh);

            program.OnWindow(() => program.Field<OX>("YP").PerformClick());

            Assert.Equal(OJ.V(49140), file.Text);
            Assert.Equal("E", ApplicationStorage.GetProperty("Language"));
        }

        /// <summary>View > Zoom > 150% checks that item and keeps the zoom in the settings.</summary>
        [Fact]
        public void ZoomIsCheckedAndKept()
        {
            ToolStripMenuItem zoom = program.Menu(3, 0);

            program.OnWindow(() => zoom.DropDownItems[3].PerformClick());

            Assert.Equal(150, program.Window.WU);
            Assert.Equal("150", ApplicationStorage.GetProperty(OJ.V(65990)));
            Assert.Equal(new[] { false, false, false, true, false, false }, zoom.DropDownItems.Cast<ToolStripMenuItem>().Select(i => i.Checked));
            program.OnWindow(() => zoom.DropDownItems[1].PerformClick());
        }

        /// <summary>Help > Index hands the help file (a hidden name) to the system's help viewer; none is installed here, which Mono reports.</summary>
        [Fact]
        public void HelpIndexAsksTheHelpViewerForTheHelpFile()
        {
            program.OnWindow(() => program.Menu(4, 2).PerformClick());

            Assert.StartsWith("MessageBoxForm: ", program.Seen.Last());
            Assert.Contains(OJ.V(65890), program.Seen.Last());
        }

        /// <summary>Help > About opens a window with the program's version and build date.</summary>
        [Fact]
        public void AboutShowsTheVersionAndBuildDate()
        {
            string about = null;
            program.OnWindow(() =>
            {
                program.Menu(4, 7).PerformClick();
                Form window = Application.OpenForms.OfType<UX>().Single();
                about = window.Controls.OfType<TextBox>().Single().Text;
                window.Close();
            });

            Assert.Contains(TaxFormProcessor.CurrentVersion, about);
            Assert.Contains(TaxFormProcessor.BuildDate, about);
        }

        /// <summary>
        /// Help > Register: the licence refuses the serial typed (the stand-in refuses every
        /// serial), so the dialog says so and stays; after Cancel the program is still unregistered.
        /// </summary>
        [Fact]
        public void RegistrationRefusesTheSerial()
        {
            int tries = 0;
            program.Answer = form =>
            {
                if (!(form is SH)) return false;
                VC buttons = form.Controls.OfType<VC>().Single();
                form.Controls.OfType<TextBox>().Single().Text = "ABCD-1234-EFGH";
                string press = tries++ == 0 ? "OK" : "Cancel";
                buttons.Controls[0].Controls.OfType<Button>().Single(b => b.Text == press).PerformClick();
                return true;
            };

            program.OnWindow(() => program.Menu(4, 5).PerformClick());

            Assert.Equal(2, tries);
            Assert.Contains("MessageBoxForm: " + TaxEngineNLS.ErrorMessage(MSGID.InvalidPin), program.Seen);
            Assert.True(ApplicationStorage.OP());
        }

        /// <summary>At start the program asks the update address of its setting; a reply of 30 characters or more is kept as an update to offer.</summary>
        [Fact]
        public void StartAsksTheUpdateAddress()
        {
            for (int wait = 0; wait < 100 && ApplicationStorage.GetProperty("CheckVerUpdatesEnt") != "Yes"; wait++)
                Thread.Sleep(100);

            Assert.Equal("Yes", ApplicationStorage.GetProperty("CheckVerUpdatesEnt"));
        }
    }
}
