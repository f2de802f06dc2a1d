using System;
using System.Reflection;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Engine
{
    /// <summary>
    /// A return made as the programs make one: TaxApplication holds it, the provincial processor is
    /// created as 005's FormTabPages creates it, and values set on the engine are processed.
    /// </summary>
    public class ReturnTests
    {
        internal static TaxEngineManager NewReturn(string province)
        {
            TaxEngineManager eng = TaxApplication.NewReturn(true);
            eng.SetData("UserInfo", "FirstName", "Jane");
            eng.SetData("UserInfo", "LastName", "Doe");
            eng.SetData("UserInfo", "DateOfBirth", "19800115");
            eng.SetData("UserInfo", "MaritalStatus", "5");
            eng.SetData("UserInfo", "ResDec31", province);
            eng.SetData("UserInfo", "ResCur", province);
            return eng;
        }

        /// <summary>
        /// Closes the returns that earlier tests left open and stops their processors, as the
        /// programs do when they close a return, so that none answers a later return's events.
        /// </summary>
        internal static void CloseReturns()
        {
            while (TaxApplication.NumberOfReturns() > 0)
                TaxApplication.RemoveReturnById(TaxApplication.CurrentEngineManager.ID);
            FieldInfo endLoading = typeof(TaxApplication).GetField("ProcessEndLoading", BindingFlags.Static | BindingFlags.NonPublic);
            foreach (Delegate handler in ((Delegate)endLoading.GetValue(null))?.GetInvocationList() ?? new Delegate[0])
                (handler.Target as TaxProcessor)?.Deactivate();
        }

        internal static TaxEngineManager ManitobaReturnWithT4(double income, double taxDeducted)
        {
            TaxEngineManager eng = NewReturn("Manitoba");
            eng.Loading = true;
            new ManitobaTaxProcessor(eng, eng.ID);
            eng.Loading = false;
            eng.SetData("T4", "Line14", income);
            eng.SetData("T4", "Line16", 2300.0);
            eng.SetData("T4", "Line18", 800.0);
            eng.SetData("T4", "Line22", taxDeducted);
            return eng;
        }

        [Fact]
        public void ManitobaT4ReturnIsComputedAndFollowsAChange()
        {
            TaxEngineManager eng = ManitobaReturnWithT4(50000, 8000);

            // Federal: 6,792 on the first 45,282 + 20.5% of 4,718 = 7,759.19, less 15% of
            // (11,474 basic + 2,300 CPP + 800 EI + 1,161 employment amount) = 2,360.25.
            Assert.Equal(2360.25, eng.GetValue("UserFederalTax", "Line350"), 2);
            Assert.Equal(5398.94, eng.GetValue("UserNetFederalTax", "Line420"), 2);
            // Manitoba: 10.8% of 31,000 + 12.75% of 19,000 = 5,770.50, less 10.8% of
            // (9,134 + 2,300 + 800) = 1,321.27.
            Assert.Equal(4449.23, eng.GetValue("UserTaxResult", "Line428"), 2);
            // 5,398.94 + 4,449.23 - 8,000 deducted = 1,848.17 owing.
            Assert.Equal(1848.17, eng.GetValue("UserTaxResult", "Line485"), 2);

            eng.SetData("T4", "Line22", 11000.0);
            Assert.Equal(0, eng.GetValue("UserTaxResult", "Line485"), 2);
            Assert.Equal(1151.83, eng.GetValue("UserTaxResult", "Line484"), 2);
        }

        [Theory]
        [InlineData(TaxFormLanguage.English, "Cannot find the form page Federal\\T1.tfd.")]
        [InlineData(TaxFormLanguage.French, "La page de formulaire Federal\\T1.tfd est introuvable.")]
        public void AMissingPageIsReportedInTheFormLanguage(TaxFormLanguage language, string text)
        {
            // A form page whose layout is missing reports it so, as 003 and 007 do.
            TaxFormLanguage before = TaxApplication.taxFormLanguage;
            string reported = null;
            TaxApplication.ProcessErrorEventHandler handler = (sender, msg, sev) => reported = msg;
            TaxApplication.ProcessError += handler;
            try
            {
                TaxApplication.taxFormLanguage = language;
                TaxApplication.CurrentEngineManager.ReportError1(TaxEngineSeverity.Error, MSGID.CannotFindPage, "Federal\\T1.tfd");
                Assert.Equal(text, reported);
            }
            finally
            {
                TaxApplication.ProcessError -= handler;
                TaxApplication.taxFormLanguage = before;
            }
        }
    }
}

namespace Tests.Engine
{
    public class FederalRulesTests
    {
        static TaxEngineManager Return(double income, double cpp, double ei)
        {
            TaxEngineManager eng = ReturnTests.NewReturn("Manitoba");
            eng.Loading = true;
            new ManitobaTaxProcessor(eng, eng.ID);
            eng.Loading = false;
            eng.SetData("T4", "Line14", income);
            eng.SetData("T4", "Line16", cpp);
            eng.SetData("T4", "Line18", ei);
            return eng;
        }

        // Schedule 1 takes 15% of taxable income up to 45,282 (column 1), and above it 6,792 plus
        // 20.5% of the excess (column 2), so one dollar over the edge gives 6,792.21 less credits.
        [Theory]
        [InlineData(45282, 6792.30)]
        [InlineData(45283, 6792.21)]
        public void FederalTaxSwitchesBracketAtTheFirstThreshold(double income, double taxOnIncome)
        {
            TaxEngineManager eng = Return(income, 0, 0);
            double credits = eng.GetValue("UserFederalTax", "Line350");
            Assert.Equal(taxOnIncome - credits, eng.GetValue("UserNetFederalTax", "Line420"), 2);
        }

        [Fact]
        public void CppAndEiCreditsStopAtTheRequiredContributionsAndTheExcessIsRefunded()
        {
            // On 45,282: CPP (45,282 - 3,500) x 4.95% = 2,068.21, EI 45,282 x 1.88% = 851.30.
            TaxEngineManager eng = Return(45282, 3000, 1200);
            Assert.Equal(2068.21, eng.GetValue("UserFederalTax", "Line308"), 2);
            Assert.Equal(851.30, eng.GetValue("UserFederalTax", "Line312"), 2);
            Assert.Equal(931.79, eng.GetValue("UserTaxResult", "Line448"), 2);
            Assert.Equal(348.70, eng.GetValue("UserTaxResult", "Line450"), 2);
        }

        [Fact]
        public void AChildsMedicalExpensesCountAtTheirFederalAmount()
        {
            // The child's 3,000 federal expenses (1,000 provincial), less 3% of 50,000: 1,500 at
            // 15% = 225 off the federal tax of 5,398.94.
            TaxEngineManager eng = Return(50000, 2300, 800);
            eng.SetData("Dependant", "fname", 0, "Kid");
            eng.SetData("Dependant", "lname", 0, "Doe");
            eng.SetData("Dependant", "dob", 0, "20100101");
            eng.SetData("Dependant", "relat", 0, "Son");
            eng.SetData("Dependant", "med", 0, 3000.0);
            eng.SetData("Dependant", "medA", 0, 1000.0);
            eng.SetData("Dependant", "MedClm", 0, "Yes");
            eng.SetData("T4", "Line22", 8000.0);
            Assert.Equal(3000, eng.GetValue("UserFederalTax", "Line330"), 2);
            Assert.Equal(5173.94, eng.GetValue("UserNetFederalTax", "Line420"), 2);
        }

        [Fact]
        public void EducatorSchoolSupplyCreditCountsAtMost1000OfExpenses()
        {
            // 2,000 of supplies: 15% of the 1,000 maximum.
            TaxEngineManager eng = Return(50000, 2300, 800);
            eng.SetData("UserTaxResult", "Line468", 2000.0);
            Assert.Equal(150, eng.GetValue("UserTaxResult", "Line469"), 2);
        }
    }
}
