using System;
using System.Reflection;
using System.Windows.Forms;
using A;
using Crownwood.Magic.Controls;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Windows
{
    /// <summary>
    /// The Windows program's client wizard (YB) on a new return, as File > New starts it: the
    /// program makes the return (YFI.BV) and shows the wizard, whose pages are filled here as a user
    /// fills them, with its buttons clicked.
    /// </summary>
    public class ClientWizardTests : IDisposable
    {
        readonly YB wizard;
        string reported;

        public ClientWizardTests()
        {
            Engine.ReturnTests.CloseReturns();
            TaxApplication.ProcessError += Reported;
            YFI.BV(true);
            wizard = new YB(true);
            wizard.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            TaxApplication.ProcessError -= Reported;
            wizard.Dispose();
        }

        void Reported(object sender, string message, TaxEngineSeverity severity)
        {
            reported = message;
        }

        T Field<T>(string name)
        {
            return (T)typeof(YB).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard);
        }

        WizardControl Wizard { get { return Field<WizardControl>("D"); } }

        WizardPage Page { get { return Wizard.WizardPages[Wizard.SelectedIndex]; } }

        void Next()
        {
            Wizard.NextButton.PerformClick();
            Application.DoEvents();
        }

        void Personal(string sin)
        {
            Assert.Same(Field<WizardPage>("R"), Page);
            Field<TextBox>("ZP").Text = "Jane";
            Field<TextBox>("UP").Text = "Doe";
            Field<RadioButton>("TU").Checked = true;
            Field<TextBox>("LP").Text = "1980";
            Field<ComboBox>("PS").SelectedIndex = 0;
            Field<ComboBox>("GP").SelectedIndex = 14;
            Field<TextBox>("RP").Text = sin.Substring(0, 3);
            Field<TextBox>("AP").Text = sin.Substring(3, 3);
            Field<TextBox>("JP").Text = sin.Substring(6, 3);
        }

        void Address()
        {
            Assert.Same(Field<WizardPage>("K"), Page);
            Field<TextBox>("GV").Text = "Calgary";
            Field<ComboBox>("DV").SelectedItem = "AB";
            Field<TextBox>("WI").Text = "T2P";
            Field<TextBox>("QI").Text = "1J9";
            Field<ComboBox>("AI").SelectedIndex = 0;
        }

        [Fact]
        public void FinishedWizardLeavesTheNewReturnWithTheTaxpayersSin()
        {
            Next();
            Personal("046454286");
            Next();
            Address();
            Next();
            Assert.Same(Field<WizardPage>("IS"), Page);
            Field<ComboBox>("NH").SelectedIndex = 5;
            Next();
            for (int page = 0; page < 10 && !Wizard.FinishButton.Enabled; page++)
            {
                if (Page == Field<WizardPage>("UI"))
                {
                    Field<RadioButton>("CI").Checked = true;
                    Field<RadioButton>("TI").Checked = true;
                }
                Next();
            }
            Assert.Same(Field<WizardPage>("GH"), Page);

            Wizard.FinishButton.PerformClick();

            Assert.False(wizard.Visible);
            Assert.False(wizard.LT);
            Assert.True(wizard.HT);
            Assert.Equal(1, TaxApplication.NumberOfReturns());
            Assert.Equal(46454286, TaxApplication.CurrentEngineManager.SIN);
        }

        [Fact]
        public void SinFailingTheCheckDigitIsRefusedAndNextStaysOff()
        {
            Next();
            Personal("046454287");

            Assert.Equal(TaxEngineNLS.ErrorMessage(MSGID.InvalidPin), reported);
            Assert.Equal("", Field<TextBox>("RP").Text);
            Assert.False(Wizard.NextButton.Enabled);
            Next();
            Assert.Same(Field<WizardPage>("R"), Page);
        }

        [Fact]
        public void LinkedSpouseGetsAReturnOfItsOwnWhenTheMaritalPageIsLeft()
        {
            Next();
            Personal("046454286");
            Next();
            Address();
            Next();
            Field<CheckBox>("SH").Checked = true;
            Field<TextBox>("TS").Text = "John";
            Field<TextBox>("AS").Text = "Doe";
            Field<TextBox>("HS").Text = "1979";
            Field<ComboBox>("BS").SelectedIndex = 5;
            Field<ComboBox>("SS").SelectedIndex = 9;
            Field<TextBox>("MS").Text = "130";
            Field<TextBox>("GS").Text = "692";
            Field<TextBox>("CS").Text = "544";
            Field<ComboBox>("NH").SelectedIndex = 0;
            Assert.Equal(1, TaxApplication.NumberOfReturns());

            Next();

            Assert.Equal(2, TaxApplication.NumberOfReturns());
            Assert.True(TaxApplication.CurrentEngineManager.IsLinkedReturns);
            Assert.NotNull(TaxApplication.Engine(130692544));
            Assert.Same(Field<WizardPage>("EE"), Page);
        }
    }
}
