using System.Collections.Generic;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Engine
{
    /// <summary>
    /// Each form processor run as the programs run it: the user's entries are set on the return and
    /// the engine's processing builds the form and carries its result to the T1 (2016 rules).
    /// </summary>
    public class FormProcessorTests
    {
        internal static TaxEngineManager Return(string province = "Manitoba")
        {
            TaxEngineManager eng = ReturnTests.NewReturn(province);
            eng.Loading = true;
            if (province == "Quebec")
                new QuebecTaxProcessor(eng, eng.ID, true);
            else
                new ManitobaTaxProcessor(eng, eng.ID);
            eng.Loading = false;
            return eng;
        }

        internal static void Set(TaxEngineManager eng, string table, params object[] colValues)
        {
            for (int i = 0; i < colValues.Length; i += 2)
                eng.SetData(table, (string)colValues[i], colValues[i + 1]);
        }

        static void BusinessWithCca(TaxEngineManager eng)
        {
            // Sales 60,000, advertising 2,000, office 1,000; class 10 UCC 10,000 at 30%.
            Set(eng, "T2124P1", "OInc2", 60000.0, "L8521", 2000.0, "L8810", 1000.0);
            Set(eng, "T2124P3", "A11", 10.0, "A21", 10000.0);
        }

        static void RentalWithCca(TaxEngineManager eng, double rent)
        {
            // Expenses 9,000 of which 200 personal; class 1 building 200,000 at 4%.
            Set(eng, "T776P1", "Gross1", rent, "L8710", 6000.0, "L9180", 2000.0, "L8960", 1000.0, "L8960_1", 200.0);
            Set(eng, "T776P2", "A11", 1.0, "A21", 200000.0);
        }

        [Fact]
        public void T2124BusinessStatementGivesNetBusinessIncome()
        {
            TaxEngineManager eng = Return();
            BusinessWithCca(eng);
            // 60,000 - 3,000 expenses - 3,000 CCA = 54,000.
            Assert.Equal(3000, eng.GetValue("T2124P1", "L9936"), 2);
            Assert.Equal(54000, eng.GetValue("UserIncome", "Line135"), 2);
            Assert.Equal(60000, eng.GetValue("UserIncome", "Line162"), 2);
            // Half the self-employed CPP, (54,000 - 3,500) x 4.95%, is deducted on line 222.
            Assert.Equal(51500.25, eng.GetValue("UserNetIncome", "Line236"), 2);
        }

        [Fact]
        public void T776RentalStatementGivesNetRentalIncome()
        {
            TaxEngineManager eng = Return();
            RentalWithCca(eng, 24000);
            // 24,000 - 8,800 deductible expenses - 8,000 CCA = 7,200.
            Assert.Equal(8000, eng.GetValue("T776P1", "L9936"), 2);
            Assert.Equal(7200, eng.GetValue("UserIncome", "Line126"), 2);
            Assert.Equal(24000, eng.GetValue("UserIncome", "Line160"), 2);
        }

        [Fact]
        public void T2042FarmingStatementGivesNetFarmingIncome()
        {
            TaxEngineManager eng = Return();
            Set(eng, "T2042P1", "L9371", 50000.0);
            Set(eng, "T2042P2", "L9661", 8000.0, "L9764", 4000.0);
            // Class 8 at 20% of 20,000: a claim of 9,999 is cut to 4,000.
            Set(eng, "T2042P3", "E11", 8.0, "E21", 20000.0, "E91", 9999.0);
            Assert.Equal(4000, eng.GetValue("T2042P3", "E91"), 2);
            Assert.Equal(34000, eng.GetValue("UserIncome", "Line141"), 2);
            Assert.Equal(50000, eng.GetValue("UserIncome", "Line168"), 2);
        }

        [Fact]
        public void T1163AgriStabilityStatementGivesNetFarmingIncome()
        {
            TaxEngineManager eng = Return();
            Set(eng, "T1163P2", "C31", 30000.0, "C32", 10000.0, "L9540", 2000.0);
            Set(eng, "T1163P3", "C31", 5000.0, "L9661", 3000.0, "L9760", 1000.0);
            // Class 10 at 30% of 10,000: a claim of 5,000 is cut to 3,000.
            Set(eng, "T1175P1", "E11", 10.0, "E21", 10000.0, "E91", 5000.0);
            // 42,000 - (5,000 + 3,000 + 1,000 + 3,000 CCA) = 30,000.
            Assert.Equal(42000, eng.GetValue("UserIncome", "Line168"), 2);
            Assert.Equal(30000, eng.GetValue("UserIncome", "Line141"), 2);
        }

        [Fact]
        public void T1163CountsEveryExpenseLine()
        {
            TaxEngineManager eng = Return();
            Set(eng, "T1163P2", "C31", 30000.0);
            Set(eng, "T1163P3", "ex32", 1000.0, "ex318", 500.0);
            // 30,000 - (1,000 + 500) = 28,500.
            Assert.Equal(1500, eng.GetValue("T1163P3", "TotalD"), 2);
            Assert.Equal(28500, eng.GetValue("UserIncome", "Line141"), 2);
        }

        [Fact]
        public void Schedule3TakesHalfOfTheCapitalGains()
        {
            TaxEngineManager eng = Return();
            Set(eng, "UserCapitalGain", "Line131_1", 10000.0, "AC_1", 6000.0, "OE_1", 100.0);
            Set(eng, "UserSchedule3", "Line136_1", 300000.0, "Line138AC_1", 250000.0, "Line138OE_1", 15000.0);
            Set(eng, "UserT3", "Line21", 1000.0);
            // Shares 3,900 + real estate 35,000 + T3 1,000 = 39,900, half taxable.
            Assert.Equal(39900, eng.GetValue("UserSchedule3", "Line197"), 2);
            Assert.Equal(19950, eng.GetValue("UserIncome", "Line127"), 2);
        }

        [Fact]
        public void T657DeductsTheGainOnSmallBusinessShares()
        {
            TaxEngineManager eng = Return();
            eng.SetData("T4", "Line14", 40000.0);
            Set(eng, "UserSchedule3", "Line106_1", 150000.0, "Line107AC_1", 50000.0);
            // The 50,000 taxable gain is under the 412,088 limit, so all of it is deducted.
            Assert.Equal(50000, eng.GetValue("UserIncome", "Line127"), 2);
            Assert.Equal(50000, eng.GetValue("UserTaxableIncome", "Line254"), 2);
            Assert.Equal(40000, eng.GetValue("UserTaxableIncome", "Line260"), 2);
        }

        [Fact]
        public void GST370RebateIsTheTaxIncludedInTheExpenses()
        {
            TaxEngineManager eng = Return();
            Set(eng, "GST370", "GST1_1", 2100.0, "GST2_1", 100.0, "GSTB1", 1050.0);
            eng.SetData("HST370_13", "HST1_1", 1130.0);
            // (2,000 + 1,050) x 5/105 + 1,130 x 13/113 = 145.24 + 130.
            Assert.Equal(275.24, eng.GetValue("UserTaxResult", "Line457"), 2);
        }

        [Fact]
        public void T2222NorthernResidentsDeduction()
        {
            TaxEngineManager eng = Return();
            eng.SetData("T4", "Line14", 50000.0);
            Set(eng, "T2222", "FDate1", "20160101", "TDate1", "20161231", "Zn1", "A");
            Set(eng, "T2222Att", "Zone", "A", "Col3", 1200.0, "Col4", 1000.0, "Col5", 1500.0);
            // 366 days x 11 = 4,026 (under 20% of 50,000) + zone A travel 1,000.
            Assert.Equal(5026, eng.GetValue("UserTaxableIncome", "Line255"), 2);
            Assert.Equal(44974, eng.GetValue("UserTaxableIncome", "Line260"), 2);
        }

        [Fact]
        public void T1229ResourceDeductionsAndCredit()
        {
            TaxEngineManager eng = Return();
            eng.SetData("T4", "Line14", 50000.0);
            // CEE at 100%; CDE limited to 30% of 10,000; investment tax credit 400.
            Set(eng, "T1229", "ce11", 10000.0, "ceB", 10000.0, "cd11", 10000.0, "cdB", 5000.0, "itc11", 400.0);
            Assert.Equal(3000, eng.GetValue("T1229", "cdB"), 2);
            Assert.Equal(13000, eng.GetValue("UserNetIncome", "Line224"), 2);
            Assert.Equal(400, eng.GetValue("T2038", "L6717"), 2);
        }

        [Fact]
        public void T1229Line34TakesTheEnteredRateOfLine33()
        {
            TaxEngineManager eng = Return();
            eng.SetData("T4", "Line14", 50000.0);
            // 10,000 at an entered rate of 40%, then 25%: 1,000 on line 34 and line 224.
            Set(eng, "T1229", "L33", 10000.0, "L33_1", 40.0);
            Assert.Equal(1000, eng.GetValue("T1229", "L34"), 2);
            Assert.Equal(1000, eng.GetValue("UserNetIncome", "Line224"), 2);
        }

        [Fact]
        public void T1AShowsTheNonCapitalAndNetCapitalLosses()
        {
            TaxEngineManager eng = Return();
            eng.SetData("T4", "Line14", 10000.0);
            Set(eng, "T2124P1", "OInc2", 5000.0, "L8810", 25000.0);
            Set(eng, "UserCapitalGain", "Line131_1", 6000.0, "AC_1", 10000.0);
            Set(eng, "T1A", "L6625", 3000.0, "L6636", 5000.0);
            // Business loss 20,000 against employment 10,000: non-capital loss 10,000, 3,000 of
            // it carried back. Capital loss 4,000 gives a net capital loss of 2,000, the most
            // that can be carried back.
            Assert.Equal(10000, eng.GetValue("T1A", "LD"), 2);
            Assert.Equal(7000, eng.GetValue("T1A", "LFG"), 2);
            Assert.Equal(2000, eng.GetValue("T1A", "LK"), 2);
            Assert.Equal(2000, eng.GetValue("T1A", "L6636"), 2);
            Assert.Equal(0, eng.GetValue("UserIncome", "Line127"), 2);
        }

        [Fact]
        public void T691MinimumTaxOnAGainCoveredByTheCapitalGainsDeduction()
        {
            TaxEngineManager eng = Return();
            Set(eng, "UserSchedule3", "Line106_1", 900000.0, "Line107AC_1", 100000.0);
            // Taxable income is 0 after the 400,000 deduction; the minimum tax base adds 3/5 of the
            // 400,000 taxable gain: (240,000 - 40,000) x 15% - 11,474 x 15% = 28,278.90.
            Assert.Equal(0, eng.GetValue("UserTaxableIncome", "Line260"), 2);
            Assert.Equal(28278.90, eng.GetValue("T691", "L95"), 2);
            Assert.Equal(28278.90, eng.GetValue("UserNetFederalTax", "Line420"), 2);
        }

        [Fact]
        public void T777EmploymentExpensesAreDeducted()
        {
            TaxEngineManager eng = Return();
            eng.SetData("T4", "Line14", 60000.0);
            Set(eng, "T777", "L8810", 500.0, "Line3", 15000.0, "Line4", 20000.0, "Line5", 4000.0, "B3_1", 20000.0,
                "Line17", 1000.0, "Line18", 1000.0, "Line22", 1500.0);
            // Vehicle: (4,000 fuel + 3,000 CCA) x 15,000/20,000 = 5,250; supplies 500; home 500.
            Assert.Equal(5250, eng.GetValue("T777", "L9281"), 2);
            Assert.Equal(6250, eng.GetValue("UserNetIncome", "Line229"), 2);
        }

        [Fact]
        public void TP80CarriesTheBusinessStatementToTheQuebecReturn()
        {
            TaxEngineManager eng = Return("Quebec");
            Set(eng, "T2124P1", "OInc2", 60000.0, "L8521", 2000.0, "L8810", 1000.0);
            Assert.Equal(60000, eng.GetValue("TP80P2", "L130"), 2);
            Assert.Equal(3000, eng.GetValue("TP80P2", "L248"), 2);
            Assert.Equal(57000, eng.GetValue("TP80P2", "L264"), 2);
            Assert.Equal(57000, eng.GetValue("TP_D", "Line164"), 2);
        }

        [Fact]
        public void TP128CarriesTheRentalStatementToTheQuebecReturn()
        {
            TaxEngineManager eng = Return("Quebec");
            RentalWithCca(eng, 24000);
            // 24,000 - 8,800 = 15,200 before CCA; class 1 CCA 8,000.
            Assert.Equal(15200, eng.GetValue("TP128", "L378"), 2);
            Assert.Equal(8000, eng.GetValue("TP128", "L500"), 2);
            Assert.Equal(7200, eng.GetValue("TP_D", "Line136"), 2);
            Assert.Equal(24000, eng.GetValue("TP_D", "Line168"), 2);
        }

        [Fact]
        public void TP128CcaFollowsAChangedShareOfTheRental()
        {
            TaxEngineManager eng = Return("Quebec");
            RentalWithCca(eng, 24000);
            eng.SetData("T776P1", "Perc", 50.0);
            eng.SetData("T776P1", "Perc", 80.0);
            // 80% of the 200,000 building, not 80% of the 50% already taken.
            Assert.Equal(160000, eng.GetValue("TP128", "A21"), 2);
        }

        [Theory]
        [InlineData(TaxFormLanguage.English, 0, "not valid", "T2125[BUS](1)")]
        [InlineData(TaxFormLanguage.French, 12, "pas valide", "T2125[PROF](1)")]
        public void ProcessorErrorsAreReportedInTheFormLanguage(TaxFormLanguage language, int slot, string word, string form)
        {
            TaxFormLanguage before = TaxApplication.taxFormLanguage;
            var messages = new List<string>();
            TaxApplication.ProcessErrorEventHandler handler = (sender, msg, sev) => messages.Add(msg);
            TaxApplication.ProcessError += handler;
            try
            {
                TaxApplication.taxFormLanguage = language;
                TaxEngineManager eng = Return();
                // A share over 100% is refused and reset, with a message naming the statement.
                eng.SetData("T2124P1", "perc", slot, 150.0);
                Assert.Contains(messages, m => m.Contains(word) && m.Contains(form));
                Assert.Equal(0, eng.GetValue("T2124P1", "perc", slot), 2);
            }
            finally
            {
                TaxApplication.ProcessError -= handler;
                TaxApplication.taxFormLanguage = before;
            }
        }
    }

    /// <summary>
    /// The rules the form processors rest on.
    /// </summary>
    public class FormRulesTests
    {
        [Theory]
        // UCC at the start of the year: the whole balance at the class rate.
        [InlineData(10, 10000, 0, 3000)]
        // An addition in the year counts at half (half-year rule): 10,000 / 2 x 30%.
        [InlineData(10, 0, 10000, 1500)]
        // Class 52 is exempt from the half-year rule and written off at 100%.
        [InlineData(52, 0, 10000, 10000)]
        public void CapitalCostAllowanceOfABusinessClass(double cls, double ucc, double addition, double cca)
        {
            TaxEngineManager eng = FormProcessorTests.Return();
            FormProcessorTests.Set(eng, "T2124P1", "OInc2", 60000.0);
            // Additions come from the equipment chart (cost less the part that is personal).
            FormProcessorTests.Set(eng, "T2124P3", "B11", cls, "B31", addition, "A11", cls, "A21", ucc);
            Assert.Equal(cca, eng.GetValue("T2124P3", "A91"), 2);
            Assert.Equal(60000 - cca, eng.GetValue("UserIncome", "Line135"), 2);
        }

        [Fact]
        public void AnOverriddenBusinessCcaTotalIsCutToTheComputedTotal()
        {
            TaxEngineManager eng = FormProcessorTests.Return();
            FormProcessorTests.Set(eng, "T2124P1", "OInc2", 60000.0);
            FormProcessorTests.Set(eng, "T2124P3", "A11", 10.0, "A21", 10000.0, "A9TOver", "Yes", "A9T", 10000.0);
            Assert.Equal(3000, eng.GetValue("T2124P3", "A9T"), 2);
            Assert.Equal(57000, eng.GetValue("UserIncome", "Line135"), 2);
        }

        [Theory]
        [InlineData(24000, 8000, 7200)]
        // 10,000 - 8,800 leaves 1,200: CCA may not create a rental loss.
        [InlineData(10000, 1200, 0)]
        public void RentalCcaIsLimitedToTheIncomeBeforeIt(double rent, double cca, double net)
        {
            TaxEngineManager eng = FormProcessorTests.Return();
            FormProcessorTests.Set(eng, "T776P1", "Gross1", rent, "L8710", 6000.0, "L9180", 2000.0, "L8960", 1000.0, "L8960_1", 200.0);
            FormProcessorTests.Set(eng, "T776P2", "A11", 1.0, "A21", 200000.0);
            Assert.Equal(cca, eng.GetValue("T776P1", "L9936"), 2);
            Assert.Equal(net, eng.GetValue("UserIncome", "Line126"), 2);
        }

        [Theory]
        // A restricted farm loss is allowed up to 2,500 plus half of the next 30,000.
        [InlineData(20000, 11250)]
        [InlineData(40000, 17500)]
        public void RestrictedFarmLossIsLimited(double loss, double allowed)
        {
            TaxEngineManager eng = FormProcessorTests.Return();
            eng.SetData("T4", "Line14", 60000.0);
            FormProcessorTests.Set(eng, "T2042P2", "Sec31", "Yes", "L9661", loss);
            Assert.Equal(-loss, eng.GetValue("T2042P2", "L9946"), 2);
            Assert.Equal(-allowed, eng.GetValue("UserIncome", "Line141"), 2);
        }

        [Theory]
        // A fiscal period of January 1 to September 30, 2016 (274 days, both ends counted) adds
        // 92/274 of its net income for the rest of the year: 27,400 gives 9,200.
        [InlineData("T2124")]
        [InlineData("T2042")]
        public void FiscalPeriodEndingInTheYearAddsIncomeForTheRestOfTheYear(string form)
        {
            TaxEngineManager eng = FormProcessorTests.Return();
            if (form == "T2124")
                FormProcessorTests.Set(eng, "T2124P1", "OInc2", 27400.0, "Fdate", "20160101", "Tdate", "20160930");
            else
                FormProcessorTests.Set(eng, "T2042P1", "L9371", 27400.0, "from", "20160101", "to", "20160930");
            eng.SetData(form + "P4", "Elec1", "Yes");
            Assert.Equal(9200, eng.GetValue(form + "P4", "LineG"), 2);
            Assert.Equal(36600, eng.GetValue(form + "P4", "Result"), 2);
        }

        [Theory]
        // Zone A: 11 a day; zone B: half of it, 5.50 a day.
        [InlineData("A", 50000, 4026)]
        [InlineData("B", 50000, 2013)]
        // Either way the residency deduction is at most 20% of net income.
        [InlineData("A", 15000, 3000)]
        public void NorthernResidencyDeductionByZone(string zone, double income, double deduction)
        {
            TaxEngineManager eng = FormProcessorTests.Return();
            eng.SetData("T4", "Line14", income);
            string period = zone == "A" ? "1" : "2";
            FormProcessorTests.Set(eng, "T2222", "FDate" + period, "20160101", "TDate" + period, "20161231");
            Assert.Equal(deduction, eng.GetValue("UserTaxableIncome", "Line255"), 2);
        }

        [Fact]
        public void NorthernResidencyDeductionTakesTheZoneOfThePeriod()
        {
            TaxEngineManager eng = FormProcessorTests.Return();
            eng.SetData("T4", "Line14", 50000.0);
            // The first period spent in zone B: 366 days x 5.50.
            FormProcessorTests.Set(eng, "T2222", "Zn1", "B", "FDate1", "20160101", "TDate1", "20161231");
            Assert.Equal(2013, eng.GetValue("UserTaxableIncome", "Line255"), 2);
        }

        [Fact]
        public void NoMinimumTaxWhenTheRegularTaxIsHigher()
        {
            TaxEngineManager eng = ReturnTests.ManitobaReturnWithT4(50000, 8000);
            // (50,000 - 40,000) x 15% = 1,500 is less than the 2,360.25 of credits, so the minimum
            // amount is nil and the regular 5,398.94 stands.
            Assert.Equal(1500, eng.GetValue("T691", "L53"), 2);
            Assert.Equal(0, eng.GetValue("T691", "L95"), 2);
            Assert.Equal(5398.94, eng.GetValue("UserNetFederalTax", "Line420"), 2);
        }
    }
}
