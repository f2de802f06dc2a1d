using System.Xml;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Engine
{
    /// <summary>
    /// 2016 provincial tax of a single resident with one T4 (box 14 income, box 16 CPP, box 18
    /// EI), the processor created as the Mac program's FormTabPages creates it.
    /// </summary>
    public class ProvincesTests
    {
        static TaxEngineManager T4Resident(string province, double income, double cpp, double ei)
        {
            var eng = TaxApplication.NewReturn(true);
            eng.SetData("UserInfo", "ResDec31", province);
            eng.SetData("UserInfo", "MaritalStatus", "6");
            eng.SetData("UserInfo", "DateOfBirth", "19800101");
            eng.SetData("UserInfo", "FirstName", "Pat");
            eng.SetData("UserInfo", "LastName", "Doe");
            eng.Loading = true;
            switch (province)
            {
                case "Manitoba": new ManitobaTaxProcessor(eng, eng.ID); break;
                case "Ontario": new OntarioTaxProcessor(eng, eng.ID); break;
                case "Alberta": new AlbertaTaxProcessor(eng, eng.ID); break;
                case "British Columbia": new BCTaxProcessor(eng, eng.ID); break;
                case "Saskatchewan": new SaskatchewanTaxProcessor(eng, eng.ID); break;
            }
            eng.Loading = false;
            eng.SetData("T4", "Line14", income);
            eng.SetData("T4", "Line16", cpp);
            eng.SetData("T4", "Line18", ei);
            return eng;
        }

        [Theory]
        // 2098 + 8464 x 9.15% = 2872.46; credits (10011 + 2301.75 + 940) x 5.05% = 669.26;
        // no surtax or reduction; health premium 600: 2203.20 + 600
        [InlineData("Ontario", 50000, 2301.75, 940, 2803.20)]
        // 909.00 - (10011 + 717.75 + 338.40) x 5.05% = 350.11; reduction 462 - 350.11 = 111.89;
        // no health premium at 20000 or less
        [InlineData("Ontario", 18000, 717.75, 338.40, 238.22)]
        // 5000 - (18451 + 2301.75 + 940) x 10% = 5000 - 2169.28
        [InlineData("Alberta", 50000, 2301.75, 940, 2830.72)]
        // 1933 + 11790 x 7.7% = 2840.83 - (10027 + 2301.75 + 940) x 5.06% = 671.40;
        // tax reduction 436 - 30600 x 3.56% is nil
        [InlineData("British Columbia", 50000, 2301.75, 940, 2169.43)]
        // 1265 - 585.00 = 680.00 less tax reduction 436 - 5600 x 3.56% = 236.64
        [InlineData("British Columbia", 25000, 1064.25, 470, 443.36)]
        // 4906 + 5399 x 13% = 5607.87 - (15843 + 2301.75 + 940) x 11% = 2099.32
        [InlineData("Saskatchewan", 50000, 2301.75, 940, 3508.55)]
        public void ProvincialTaxOfAT4Resident(string province, double income, double cpp, double ei, double expected)
        {
            var eng = T4Resident(province, income, cpp, ei);

            Assert.Equal(expected, eng.GetValue("UserTaxResult", "Line428"), 2);
        }

        [Theory]
        [InlineData(18000, 717.75, 338.40, 0, 0)]
        // 36000 < 50000 <= 48600: premium 600; basic tax 2203.20 is below 4484
        [InlineData(50000, 2301.75, 940, 0, 600)]
        // basic tax 7786.83 - 682.27 = 7104.56: 20% x 2620.56 + 36% x 1365.56 = 524.11 + 491.60
        [InlineData(100000, 2544.30, 955.04, 1015.71, 750)]
        public void OntarioSurtaxAndHealthPremium(double income, double cpp, double ei, double surtax, double premium)
        {
            var eng = T4Resident("Ontario", income, cpp, ei);

            Assert.Equal(surtax, eng.GetValue("P428", "Line51"), 2);
            Assert.Equal(premium, eng.GetValue("P428", "Line64"), 2);
        }

        [Fact]
        public void OntarioTaxReductionCountsAChildEnteredWithoutAName()
        {
            // Basic tax 350.11 is below the reduction 2 x 231 + 427 for one child.
            var eng = T4Resident("Ontario", 18000, 717.75, 338.40);
            eng.SetData("Dependant", "dob", 0, "20100101");
            eng.SetData("T4", "Line22", 500.0);
            Assert.Equal(0, eng.GetValue("UserTaxResult", "Line428"), 2);
        }

        /// <summary>
        /// An unmarried filer's provincial schedule 2 transfer is cleared, unless the status changed
        /// in the year without a breakdown of 90 days or more (L5522_1).
        /// </summary>
        [Theory]
        [InlineData("No", 0)]
        [InlineData("Yes", 2000)]
        public void ProvincialSchedule2NeedsASpouse(string statusChanged, double transfer)
        {
            var eng = T4Resident("Manitoba", 50000, 2300, 800);
            eng.SetData("NETFILE", "L5522_1", statusChanged);
            eng.SetData("PS2", "Line1", 2000.0);
            Assert.Equal(transfer, eng.GetValue("PS2", "Line9"));
        }

        /// <summary>
        /// The province's NETFILE table files and barcodes its 428 lines: the basic personal amount
        /// (line 5804) and the T4's CPP contributions (line 5824).
        /// </summary>
        [Theory]
        [InlineData("Manitoba", "MB", "Winnipeg", "R3C1A1", "9134")]
        [InlineData("Ontario", "ON", "Toronto", "M5V2T6", "10011")]
        public void ProvincialLinesAreFiledAndBarcoded(string province, string symbol, string city, string postalCode,
            string basic)
        {
            var eng = T4Resident(province, 50000, 2300, 940);
            NetfileTests.Identify(eng, city, symbol, postalCode);
            string data = null;
            XmlDocument doc = NetfileTests.Generate(eng, (h, f) =>
            {
                h.GenNetFile(f, null);
                data = ((TaxFormProcessor)h).GenBarCodeData();
            });

            Assert.Equal(basic, NetfileTests.Line(doc, "5804"));
            Assert.Equal("2300", NetfileTests.Line(doc, "5824"));
            Assert.Contains("-5804" + basic + "-", data);
            Assert.Contains("-58242300-", data);
        }

        static TaxEngineManager QuebecT4Resident(double income)
        {
            TaxEngineManager eng = FormProcessorTests.Return("Quebec");
            FormProcessorTests.Set(eng, "T4", "Line10", "Quebec", "Line14", income);
            eng.SetData("RL1", "LineA", income);
            return eng;
        }

        [Fact]
        public void QuebecChildcareContributionIsNilAtOrBelowTheFamilyIncomeThreshold()
        {
            // Family income 28,870 is below 50,545: 200 childcare days add no contribution.
            TaxEngineManager eng = QuebecT4Resident(30000);
            FormProcessorTests.Set(eng, "TP_I", "Line40_1", 200, "Line47_1", "Yes");
            Assert.Equal(0, eng.GetValue("TP_D", "Line434"), 2);
        }

        [Fact]
        public void QuebecDonationCreditCountsScheduleNineLine333()
        {
            // 500 given: 20% of 200 + 24% of 300.
            TaxEngineManager eng = QuebecT4Resident(50000);
            eng.SetData("UserSchedule9", "Line333", 500.0);
            Assert.Equal(112, eng.GetValue("TP_D", "Line395"), 2);
        }

        [Fact]
        public void QuebecScheduleTEnteredLine38DrawsOnTheSamePool()
        {
            // Tax 3,019.20 less 2,310 of credits leaves 709.20 for lines 38 and 46: an entered
            // line 38 of 600 (20% of 3,000 tuition) leaves 109.20 of the 400 (8% of 5,000) on 46.
            TaxEngineManager eng = QuebecT4Resident(20000);
            FormProcessorTests.Set(eng, "TP_T", "Line34", 3000.0, "L38Over", "Y", "Line38", 600.0);
            eng.SetData("RL8", "LineB2", 5000.0);
            Assert.Equal(600, eng.GetValue("TP_T", "Line38"), 2);
            Assert.Equal(109.20, eng.GetValue("TP_T", "Line46"), 2);
            Assert.Equal(709.20, eng.GetValue("TP_D", "Line398"), 2);
        }
    }
}
