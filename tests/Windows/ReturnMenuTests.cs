using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Crownwood.Magic.Controls;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Windows
{
    /// <summary>
    /// The Tools menu and the toolbar's commands on a return opened from the start page (which
    /// leaves it current in the engine and on the return list, with no province page: see
    /// FileMenuTests). The Tools menu stays disabled without a return shown; its items are clicked
    /// all the same, and the handlers of the items the window disables are run directly.
    /// </summary>
    public class ReturnMenuTests : IClassFixture<RunningProgram>
    {
        private readonly RunningProgram program;

        public ReturnMenuTests(RunningProgram program)
        {
            this.program = program;
            program.Answer = form => false;
        }

        static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Tools > Client information: the wizard on the return. Its boxes show what is read under
        /// hidden names and write back under them, except the SIN, which the return takes.
        /// </summary>
        [Fact]
        public void ClientInformationChangesTheSin()
        {
            program.OpenFromStartPage(710000001);
            program.Answer = form =>
            {
                if (!(form is A.YB)) return false;
                WizardControl wizard = Field<WizardControl>(form, "D");
                wizard.NextButton.PerformClick();
                Field<TextBox>(form, "ZP").Text = "Jane";
                Field<TextBox>(form, "UP").Text = "Doe";
                Field<RadioButton>(form, "TU").Checked = true;
                Field<TextBox>(form, "LP").Text = "1980";
                Field<ComboBox>(form, "PS").SelectedIndex = 0;
                Field<ComboBox>(form, "GP").SelectedIndex = 14;
                Field<TextBox>(form, "RP").Text = "130";
                Field<TextBox>(form, "AP").Text = "692";
                Field<TextBox>(form, "JP").Text = "544";
                wizard.NextButton.PerformClick();
                wizard.FinishButton.PerformClick();
                return true;
            };

            program.OnWindow(() => program.Menu(1, 0).PerformClick());

            Assert.Equal(130692544, TaxApplication.CurrentEngineManager.SIN);
            Assert.NotNull(TaxApplication.Engine(130692544));
        }

        /// <summary>
        /// Tools > Unlink parts a couple linked in the engine (as the wizard's marital page links
        /// one); Tools > Link then reads the spouse's SIN under a hidden name, gets 0 (no spouse
        /// entered) and links nothing.
        /// </summary>
        [Fact]
        public void UnlinkPartsTheCoupleAndLinkFindsNoSpouse()
        {
            program.OpenFromStartPage(46454286);
            TaxEngineManager taxpayer = TaxApplication.CurrentEngineManager;
            taxpayer.SetData("UserInfo", "MaritalStatus", "1");
            taxpayer.SetData("UserInfo", "SpouseSIN", 0, 527000145);
            TaxEngineManager spouse = TaxApplication.EngineForId(taxpayer.NewSpouseReturn());
            spouse.SIN = 527000145;
            spouse.SetData("UserInfo", "SIN", 0, 527000145);
            spouse.SetData("UserInfo", "SpouseSIN", 0, 46454286);
            spouse.LinkReturns(46454286);
            taxpayer.LinkReturns(527000145);

            program.Handler("YN");

            Assert.False(taxpayer.IsLinkedReturns);
            Assert.False(spouse.IsLinkedReturns);

            program.Handler("EN");

            Assert.False(taxpayer.IsLinkedReturns);
        }

        /// <summary>
        /// Tools > Recalculate tidies the open forms from the province page, which is missing, so
        /// they stay as they were.
        /// </summary>
        [Fact]
        public void RecalculateLeavesTheForms()
        {
            program.OpenFromStartPage(111111118);
            A.T[] forms = program.Field<A.Q>("JP").GZ;
            int open = forms.Count(form => form != null && form.XP);

            program.OnWindow(() => program.Menu(1, 12).PerformClick());

            Assert.Equal(open, forms.Count(form => form != null && form.XP));
        }

        /// <summary>The Tools menu's worksheets open on the current return: RRSP, forms guide, medical expenses, donations.</summary>
        [Fact]
        public void ToolsMenuOpensItsDialogs()
        {
            program.OpenFromStartPage(333333334);
            int seen = program.Seen.Count;

            program.OnWindow(() =>
            {
                for (int item = 1; item <= 4; item++)
                    program.Menu(1, item).PerformClick();
            });

            string[] dialogs = program.Seen.Skip(seen).Select(s => s.Substring(0, s.IndexOf(':'))).Where(s => s != "MessageBoxForm").ToArray();
            Assert.Equal(new[] { "KC", "EY", "XX", "GG" }, dialogs);
        }

        /// <summary>The copy-and-print dialog closed with its close box no longer draws on the pages rendered after it.</summary>
        [Fact]
        public void CopyAndPrintClosedWithItsCloseBoxLetsGoOfThePages()
        {
            program.OpenFromStartPage(222222226);
            program.Answer = form =>
            {
                if (!(form is A.VU)) return false;
                form.Close();
                return true;
            };

            program.Handler("OL");

            Delegate rendered = (Delegate)typeof(A.EQY).GetField("O", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Assert.DoesNotContain(rendered?.GetInvocationList() ?? new Delegate[0], handler => handler.Target is A.VU);
        }
    }
}
