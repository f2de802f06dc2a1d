using System.Linq;
using AppKit;
using ElbeNor;
using Xunit;
using ZenleRex;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace Tests.Mac
{
    /// <summary>
    /// The detail dialogs, opened as the program opens them: from a form's link (what a link on a
    /// page sends through the return), or from the toolbar and the Tools menu; each is filled and
    /// accepted as a user would, and writes its amount to the return.
    /// </summary>
    public class DetailDialogTests : MacTest
    {
        /// <summary>A page's link to form, as its link component sends it.</summary>
        static void Link(string form) => TaxApplication.CurrentEngineManager.GotoForm(null, form);

        /// <summary>Answers the dialog of type T with fill, then presses its OK button (selector ok).</summary>
        void On<T>(string ok, System.Action<T> fill) where T : NSWindowController =>
            Modal = w => { if (w.WindowController is T dialog) { fill(dialog); Act(dialog, ok); } };

        /// <summary>Adds one amount to a list of amounts (EditAmountList) and accepts it.</summary>
        static void AddAmount(NSWindow w, string desc, string amount)
        {
            if (w.WindowController is EditAmountList list)
            {
                Act(Member<DetailedAmountViewController>(list, "detail"), "AddEntry:");
                Act(list, "OKClick:");
            }
            else if (w.WindowController is EditAmount entry)
            {
                Type(entry, "_descField", desc);
                Type(entry, "_amountField", amount);
                Act(entry, "OkClick:");
            }
        }

        [Fact]
        public void Line104_ForeignEmploymentIncomeIsAddedToTheReturn()
        {
            TaxEngineManager eng = NewReturn();
            On<T1Line104>("OKClicked:", d => Type(d, "foreign", "1200"));
            Link("T1Line104");
            Assert.Equal(1200, eng.GetValue("UserIncome", "Line104"), 2);
            Assert.Equal(51200, eng.GetValue("UserIncome", "Line150"), 2);
        }

        [Fact]
        public void Line115_OtherPensionIsAddedToTheReturn()
        {
            TaxEngineManager eng = NewReturn();
            On<T1Line115>("OKClicked:", d => Type(d, "fromOther", "3000"));
            Link("T1Line115");
            Assert.Equal(3000, eng.GetValue("UserIncome", "Line115"), 2);
        }

        [Fact]
        public void Line130_OtherIncomeListIsAddedToTheReturn()
        {
            TaxEngineManager eng = NewReturn();
            Modal = w =>
            {
                if (w.WindowController is T1Line130 line130)
                {
                    Act(line130, "OtherIncomeClicked:");
                    Act(line130, "OKClicked:");
                }
                else
                    AddAmount(w, "Prize", "700");
            };
            Link("T1Line130");
            Assert.Equal(700, eng.GetValue("UserIncome", "Line130"), 2);
        }

        [Fact]
        public void Line6802_ElectedSplitPensionIsStored()
        {
            TaxEngineManager eng = NewReturn();
            eng.SetData("T1032", "LSplit", "Yes");
            eng.SetData("T1032", "LSp", "Yes");
            On<T1Lin6802>("okClicked:", d => Type(d, "line6802", "6000"));
            Link("L6802");
            Assert.Equal(6000, eng.GetValue("T1032", "L6802"), 2);
        }

        [Fact]
        public void Dependants_AddedChildIsOnTheReturn()
        {
            TaxEngineManager eng = NewReturn();
            Modal = w =>
            {
                DependantInfo deps = Member<DependantInfo>(w.WindowController, "_clientView");
                if (Member<NSPanel>(deps, "_depNamePanel").IsVisible)
                {
                    Type(deps, "_depFirstName", "Kid");
                    Type(deps, "_depLastName", "Doe");
                    Act(deps, "DepOKBnt:");
                    return;
                }
                Act(deps, "AddBnt:");
                Type(deps, "_dobYear", "2010");
                Member<NSPopUpButton>(deps, "_dobMonth").SelectItem(4);
                Member<NSPopUpButton>(deps, "_dobDay").SelectItem(9);
                Act(deps, "DOBDay:");
                Act(w.WindowController, "OKPressed:");
            };
            Act(Window, "ToolBarDependants:");
            Assert.Equal("Kid Doe", eng.GetString("Dependant", "child", 0));
            Assert.Equal("20100510", eng.GetString("Dependant", "dob", 0));
        }

        /// <summary>The medical expenses of one dependant are not claimed again for the next, whose sheet is accepted as it opens.</summary>
        [Fact]
        public void Dependants_MedicalExpensesStayWithTheirDependant()
        {
            TaxEngineManager eng = NewReturn();
            string[] kids = { "One", "Two" };
            int added = 0;
            Modal = w =>
            {
                DependantInfo deps = Member<DependantInfo>(w.WindowController, "_clientView");
                if (Member<NSPanel>(deps, "_depNamePanel").IsVisible)
                {
                    Type(deps, "_depFirstName", kids[added++]);
                    Type(deps, "_depLastName", "Doe");
                    Act(deps, "DepOKBnt:");
                    return;
                }
                if (Member<NSWindow>(deps, "_medicalExpWindow").IsVisible)
                {
                    if (added == 1)
                    {
                        Type(deps, "_medOth", "600");
                        Act(deps, "MedAOV:");
                    }
                    Act(deps, "MedOK:");
                    return;
                }
                for (int i = 0; i < kids.Length; i++)
                {
                    Act(deps, "AddBnt:");
                    Member<NSArrayController>(deps, "_depArrayControler").SelectionIndex = i;
                    Act(deps, "NameListSelection:");
                    Act(deps, "MedicalExp:");
                }
                Act(w.WindowController, "OKPressed:");
            };
            Act(Window, "ToolBarDependants:");
            Assert.Equal(600, eng.GetValue("Dependant", "med", 0), 2);
            Assert.Equal(0, eng.GetValue("Dependant", "med", 1), 2);
        }

        /// <summary>A page's dependant pick (PKDEP) that is cancelled names no dependant on the line.</summary>
        [Fact]
        public void DependantPick_CancelledLeavesTheLineEmpty()
        {
            TaxEngineManager eng = NewReturn();
            eng.SetData("Dependant", "fname", 0, "Kid");
            eng.SetData("Dependant", "lname", 0, "Doe");
            eng.SetData("Dependant", "child", 0, "Kid Doe");
            On<DependantPicker>("cancelClicked:", d => { });
            eng.GotoForm(new TaxFormButton { TableName = "UserFedWorkSheet", ColumnName = "Line318_FN", RowId = 0 }, "PKDEP");
            Assert.Equal("", eng.GetString("UserFedWorkSheet", "Line318_FN"));
        }

        /// <summary>A page's relation link (TPS) stores the relation chosen in its list.</summary>
        [Fact]
        public void Relation_ChosenInTheListIsStored()
        {
            TaxEngineManager eng = NewReturn();
            eng.SetData("Dependant", "child", 0, "Kid Doe");
            On<ListSelection>("OKPressed:", d => Member<NSArrayController>(d, "_listArrayControler").SelectionIndex = 1);
            eng.GotoForm(new TaxFormButton { TableName = "Dependant", ColumnName = "relat", RowId = 0 }, "TPS");
            Assert.Equal("Son", eng.GetString("Dependant", "relat", 0));
        }

        [Fact]
        public void Medical_ExpensesAreClaimedAboveThreePercentOfNetIncome()
        {
            TaxEngineManager eng = NewReturn();
            Modal = w =>
            {
                if (w.WindowController is GenericDialog dialog)
                {
                    Act(Member<MedicalExpense>(dialog, "_clientView"), "OtherMedClicked:");
                    Act(dialog, "OKPressed:");
                }
                else
                    AddAmount(w, "Dentist", "4000");
            };
            Menu("MenuTools:", 2);
            Assert.Equal(4000, eng.GetValue("UserFederalTax", "Line330_O"), 2);
            Assert.Equal(4000 - 1500, eng.GetValue("UserFederalTax", "Line332"), 2);
        }

        [Fact]
        public void Donations_OtherDonationsAreClaimed()
        {
            TaxEngineManager eng = NewReturn();
            Modal = w =>
            {
                if (w.WindowController is CharitableDonations donations)
                {
                    Act(donations, "OtherDonations:");
                    Act(donations, "okClicked:");
                }
                else
                    AddAmount(w, "Food bank", "500");
            };
            Menu("MenuTools:", 3);
            Assert.Equal(500, eng.GetValue("S9Details", "Amount", 0), 2);
            Assert.Equal(500, eng.GetValue("UserSchedule9", "Claim"), 2);
        }

        [Fact]
        public void Rrsp_ContributionsWithinTheLimitAreDeducted()
        {
            TaxEngineManager eng = NewReturn();
            Modal = w =>
            {
                if (w.WindowController is RRSPWindow rrsp)
                {
                    Type(rrsp, "_rrspLimit", "10000");
                    Act(rrsp, "MrToDecContrib:");
                    Act(rrsp, "OkClick:");
                }
                else
                    AddAmount(w, "Bank RRSP", "3000");
            };
            Act(Window, "ToolBarRRSP:");
            Assert.Equal(3000, eng.GetValue("UserSchedule7", "Line10"), 2);
            Assert.Equal(47000, eng.GetValue("UserNetIncome", "Line236"), 2);
        }

        /// <summary>
        /// A T10's pension adjustment reversal for the year adds to the deduction limit of 2,000,
        /// so the 5,000 contributed is claimed up to 3,000 as soon as the dialog opens.
        /// </summary>
        [Fact]
        public void Rrsp_PensionAdjustmentReversalAddsToTheRoom()
        {
            TaxEngineManager eng = NewReturn();
            eng.SetData("UserT10", "Line1", 0, 2016.0);
            eng.SetData("UserT10", "Line2", 0, 1000.0);
            eng.SetData("UserSchedule7", "Limit", 0, 2000.0);
            eng.SetData("RRSP1Details", "Desc", 0, "Bank RRSP");
            eng.SetData("RRSP1Details", "Amount", 0, 5000.0);
            On<RRSPWindow>("OkClick:", d => { });
            Act(Window, "ToolBarRRSP:");
            Assert.Equal(3000, eng.GetValue("UserSchedule7", "Line10"), 2);
        }

        /// <summary>A box of an additional-information sheet (FS10 line 379), ticked and then cancelled, stays as stored.</summary>
        [Fact]
        public void AdditionalInfo_CancelKeepsTheBoxAsStored()
        {
            TaxEngineManager eng = NewReturn();
            string stored = eng.GetString("FS10", "L379Nil");
            On<AdditionInfo>("CancelBntClick:", d => Member<NSBox>(d, "_topView").Subviews.OfType<NSButton>().Single(b => b.Tag == 3).PerformClick(null));
            Link("FS10_379");
            Assert.Equal(stored, eng.GetString("FS10", "L379Nil"));
        }

        [Fact]
        public void Cpt30_ElectionDateIsStored()
        {
            TaxEngineManager eng = NewReturn();
            On<CPT30Info>("okClicked:", d =>
            {
                Type(d, "elecYear", "2016");
                Member<NSPopUpButton>(d, "elecMonth").SelectItem(3);
                Member<NSPopUpButton>(d, "elecDay").SelectItem(1);
            });
            Link("CPT30");
            Assert.Equal("20160301", eng.GetString("FS8", "CPT30dt1"));
        }

        [Fact]
        public void Manitoba6130_ShareOfTheYearIsStored()
        {
            TaxEngineManager eng = NewReturn();
            eng.SetData("UserT5007", "Line11", 3000.0);
            On<MBL6130Info>("okClicked:", d => Type(d, "percText", "0.5"));
            Link("MBL6130");
            Assert.Equal(0.5, eng.GetValue("P479", "Line40MB0"), 2);
            Assert.Equal(50, eng.GetValue("P479", "Line40"), 2);
        }

        [Fact]
        public void MaritalStatusChange_ConfirmedChangeIsStored()
        {
            TaxEngineManager eng = NewReturn();
            On<MaritalStatusChange>("okClicked:", d => Member<NSButton>(d, "checkBoxConfirm").State = NSCellStateValue.On);
            Link("StChg");
            Assert.Equal("Yes", eng.GetString("NETFILE", "L5522_4"));
            Assert.Equal("Yes", eng.GetString("NETFILE", "L5522_1"));
        }
    }
}
