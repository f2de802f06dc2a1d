using AppKit;
using ElbeNor;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Mac
{
    /// <summary>The return's checks and the optimizer of linked returns, from the toolbar.</summary>
    public class ReturnToolsTests : MacTest
    {
        [Fact]
        public void Validate_ListsTheReturnsErrorsInTheMessagesPane()
        {
            TaxEngineManager eng = NewReturn();
            eng.SetData("T4", "Line10", "");
            Act(Window, "ToolBarValidate:");
            Assert.Contains("T4: Please set the province of employment at box 10", Member<NSTextView>(Window, "_messagesTextView").Value);
        }

        /// <summary>
        /// Jane and John file linked returns; John, who earns nothing, gave 1,000 to charity. The
        /// optimizer moves his donations to Jane, whose tax they reduce.
        /// </summary>
        [Fact]
        public void Optimizer_MovesTheDonationsToTheSpouseWhoPaysTax()
        {
            TaxEngineManager jane = NewReturn(spouseSin: "130692544");
            TaxEngineManager john = jane.SpouseEngineMgr;
            john.SetData("S9Details", "Desc", 0, "Food bank");
            john.SetData("S9Details", "Amount", 0, 1000.0);
            double tax = jane.GetValue("UserTaxResult", "Line435");
            Modal = w =>
            {
                Optimizer optimizer = (Optimizer)w.WindowController;
                Member<NSButton>(optimizer, "_checkDonation").State = NSCellStateValue.On;
                Act(optimizer, "StartTheOptimizer:");
                Act(optimizer, "AcceptAndClose:");
            };
            Act(Window, "ToolBarOptimizer:");

            Assert.Equal(1000, john.GetValue("UserSchedule9", "ToSp"), 2);
            Assert.True(jane.GetValue("UserTaxResult", "Line435") < tax);
        }
    }
}
