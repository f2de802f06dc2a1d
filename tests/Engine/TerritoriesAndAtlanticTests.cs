using System;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Engine
{
    /// <summary>
    /// 2016 tax (line 428) and credits (line 479) of a single resident of Nova Scotia, New
    /// Brunswick, the Northwest Territories or Nunavut with one T4 (box 14, CPP box 16, EI box 18),
    /// the processor created as the Mac program's FormTabPages creates it.
    /// </summary>
    public class TerritoriesAndAtlanticTests
    {
        [Theory]
        // 2601 + 20410 x 14.95% = 5652.30 - (8481 + 2301.75 + 940) x 8.79% = 1030.43; the
        // low-income reduction 300 - 35000 x 5% is nil
        [InlineData("Nova Scotia", typeof(NovascotiaTaxProcessor), 50000, 2301.75, 940, 4621.87, 0)]
        // 16000 x 8.79% = 1406.40 - (8481 + 618.75 + 300.80) x 8.79% = 826.31 = 580.09, less the
        // low-income reduction 300 - 1000 x 5% = 250
        [InlineData("Nova Scotia", typeof(NovascotiaTaxProcessor), 16000, 618.75, 300.80, 330.09, 0)]
        // 3920 + 9508 x 14.82% = 5329.09 - (9758 + 2301.75 + 940) x 9.68% = 1258.38
        [InlineData("New Brunswick", typeof(NewBrunswickTaxProcessor), 50000, 2301.75, 940, 4070.71, 0)]
        // 20000 x 9.68% = 1936.00 - (9758 + 816.75 + 376) x 9.68% = 1060.03 = 875.97, less the
        // low-income reduction 633 - 3125 x 3% = 539.25
        [InlineData("New Brunswick", typeof(NewBrunswickTaxProcessor), 20000, 816.75, 376, 336.72, 0)]
        // 2420 + 8989 x 8.6% = 3193.05 - (14081 + 2301.75 + 940) x 5.9% = 1022.04; cost of living
        // credit 762 + 2000 x 1% = 782, above the 350 supplement
        [InlineData("Northwest Territories", typeof(NWTTaxProcessor), 50000, 2301.75, 940, 2171.01, 782)]
        // 1727 + 6824 x 7% = 2204.68 - (12947 + 2301.75 + 940) x 4% = 647.55; cost of living
        // credit 2% x 50000 = 1000
        [InlineData("Nunavut", typeof(NunavutTaxProcessor), 50000, 2301.75, 940, 1557.13, 1000)]
        public void TaxAndCreditsOfAT4Resident(string province, Type processor, double income, double cpp, double ei,
            double tax, double credits)
        {
            var eng = TaxApplication.NewReturn(true);
            eng.SetData("UserInfo", "ResDec31", province);
            eng.SetData("UserInfo", "MaritalStatus", "6");
            eng.SetData("UserInfo", "DateOfBirth", "19800101");
            eng.SetData("UserInfo", "FirstName", "Pat");
            eng.SetData("UserInfo", "LastName", "Doe");
            eng.Loading = true;
            Activator.CreateInstance(processor, eng, eng.ID);
            eng.Loading = false;
            eng.SetData("T4", "Line14", income);
            eng.SetData("T4", "Line16", cpp);
            eng.SetData("T4", "Line18", ei);

            Assert.Equal(tax, eng.GetValue("UserTaxResult", "Line428"), 2);
            Assert.Equal(credits, eng.GetValue("UserTaxResult", "Line479"), 2);
        }
    }
}
