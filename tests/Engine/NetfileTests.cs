using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml;
using Xunit;
using ZenleRex;
using ZenleRex.TaxEngine;

namespace Tests.Engine
{
    /// <summary>
    /// The documents sent for a return, built through the return's NETFILE handler as the
    /// programs' NETFILE, T1135 and print steps build them: generated, parsed back, and read for
    /// the return's values.
    /// </summary>
    public class NetfileTests
    {
        /// <summary>
        /// What the interview wizard asks before filing.
        /// </summary>
        internal static void Identify(TaxEngineManager eng, string city, string prov, string postalCode)
        {
            FormProcessorTests.Set(eng, "UserInfo", "SIN", "527000145", "Language", "English", "StreetNumb", "12",
                "StreetName", "Main St", "City", city, "ProvTerr", prov, "PostalCode", postalCode);
            eng.SetData("UserIncome", "ForeignProperty", "ForeignPropNo");
        }

        static TaxEngineManager ManitobaT4Return()
        {
            TaxEngineManager eng = ReturnTests.ManitobaReturnWithT4(50000, 8000);
            Identify(eng, "Winnipeg", "MB", "R3C1A1");
            eng.SetData("T4", "Line10", "Manitoba");
            return eng;
        }

        /// <summary>
        /// Runs a generator between the netfile-only lines and their undoing, as the NETFILE
        /// wizard does, and reads the file it writes, or with sent the return in the request that
        /// the Mac program's CRA handler makes of that file.
        /// </summary>
        internal static XmlDocument Generate(TaxEngineManager eng, Action<NetfileEfileHandlerInterface, string> gen, bool sent = false)
        {
            NetfileEfileHandlerInterface handler = eng.NetfileEfileHandler;
            string file = Path.GetTempFileName();
            try
            {
                eng.DisableNotification = true;
                handler.ProcessNetfileOnlyLines();
                eng.DisableNotification = false;
                gen(handler, file);
                XmlDocument doc = new XmlDocument();
                if (!sent)
                    doc.Load(file);
                else
                {
                    MethodInfo content = typeof(CRAWebServiceHandler).GetMethod("TaxFileContent", BindingFlags.Instance | BindingFlags.NonPublic);
                    object body = content.Invoke(new CRAWebServiceHandler(), new object[] { file });
                    XmlDocument request = new XmlDocument();
                    // A first filer's request declares fewer prefixes than the others'.
                    request.LoadXml(string.Format(CRAWebServiceHandler.FileReturnRequestFirstTimeFiler, "527000145", "1980-01-15", "2016", "0", body, "Jane", "X", "Doe"));
                    request.LoadXml(string.Format(CRAWebServiceHandler.FileReturnRequest, "527000145", "1980-01-15", "2016", "0", body));
                    doc.AppendChild(doc.ImportNode(request.GetElementsByTagName("T1Return", "*")[0], true));
                }
                return doc;
            }
            finally
            {
                eng.DisableNotification = true;
                handler.PostProcessNetfile();
                eng.DisableNotification = false;
                File.Delete(file);
            }
        }

        static string Text(XmlDocument doc, string localName)
        {
            XmlNodeList nodes = doc.GetElementsByTagName(localName, "*");
            return nodes.Count == 0 ? null : nodes[0].InnerText;
        }

        /// <summary>
        /// The value of a NETFILE return line (field code, then value).
        /// </summary>
        internal static string Line(XmlNode parent, string code)
        {
            foreach (XmlNode line in parent.SelectNodes(".//*[local-name()='ReturnLine']"))
                if (line.FirstChild.InnerText == code)
                    return line.LastChild.InnerText;
            return null;
        }

        /// <summary>
        /// The T1135 document, read from its UTF-8 bytes as it is sent.
        /// </summary>
        static XmlDocument T1135(TaxEngineManager eng)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(new MemoryStream(Encoding.UTF8.GetBytes(eng.NetfileEfileHandler.GenT1135XMLNetFile())));
            return doc;
        }

        [Fact]
        public void NetfileXmlCarriesTheReturnLines()
        {
            TaxEngineManager eng = ManitobaT4Return();
            // The wizard's checks find nothing that stops this return from being filed.
            Assert.Empty(eng.NetfileEfileHandler.EligibleForNetfile(false));
            Assert.Empty(eng.NetfileEfileHandler.ValidateForNetfile(false));
            XmlDocument doc = Generate(eng, (h, f) => h.GenNetFile(f, null), true);
            Assert.Equal("527000145", Text(doc, "TaxpayerSocialInsuranceNumber"));
            Assert.Equal("2016", Text(doc, "TaxYear"));
            Assert.Equal("12 Main St", Text(doc, "AddressStreetText"));
            Assert.Null(Text(doc, "AmendedTaxReturnIndicator"));
            Assert.Equal("50000", Line(doc, "101"));
            Assert.Equal("50000", Line(doc, "150"));
            Assert.Equal("5398", Line(doc, "420"));
            Assert.Equal("4449", Line(doc, "428"));
            Assert.Equal("8000", Line(doc, "437"));
            Assert.Equal("1848", Line(doc, "485"));
            Assert.Null(Line(doc, "484"));
        }

        [Fact]
        public void RefileIsMarkedAmendedAndCarriesTheChangedLines()
        {
            TaxEngineManager eng = ManitobaT4Return();
            eng.SetData("T4", "Line22", 11000.0);
            XmlDocument doc = Generate(eng, (h, f) => h.GenRefile(f, null), true);
            Assert.Equal("1", Text(doc, "AmendedTaxReturnIndicator"));
            Assert.Equal("11000", Line(doc, "437"));
            Assert.Equal("1151", Line(doc, "484"));
            Assert.Null(Line(doc, "485"));
        }

        [Fact]
        public void NetfileXmlCarriesTheBusinessStatement()
        {
            TaxEngineManager eng = ManitobaT4Return();
            FormProcessorTests.Set(eng, "T2124P1", "IC", "541510", "Fdate", "20160101", "Tdate", "20161231",
                "OInc2", 60000.0, "L8521", 2000.0);
            eng.SetData("UserInfo", "ResSelf", "Manitoba");
            XmlDocument doc = Generate(eng, (h, f) => h.GenNetFile(f, null));
            XmlNode business = doc.GetElementsByTagName("BusinessActivityData", "*")[0];
            Assert.Equal("01", Text(doc, "SelectedFinancialDataRecordCount"));
            Assert.Equal("541510", Text(doc, "NAICSCode"));
            Assert.Equal("60000", Line(business, "8299"));
            Assert.Equal("58000", Line(business, "9946"));
            Assert.Equal("58000", Line(doc.DocumentElement, "135"));
            Assert.Equal("60000", Line(doc.DocumentElement, "162"));
        }

        [Fact]
        public void BarcodeDataCarriesTheReturnLines()
        {
            TaxEngineManager eng = ManitobaT4Return();
            TaxFormProcessor processor = (TaxFormProcessor)eng.NetfileEfileHandler;
            eng.DisableNotification = true;
            processor.ProcessNetfileOnlyLines();
            string data = processor.GenBarCodeData();
            processor.PostProcessNetfile();
            eng.DisableNotification = false;
            // A four-digit length that counts itself, the header, then code+value records.
            Assert.Equal(data.Length, int.Parse(data.Substring(0, 4)));
            Assert.Contains("527000145", data);
            Assert.Contains("-10150000-", data);
            Assert.Contains("-4378000-", data);
            // Line 308 is filed in cents.
            Assert.Contains("-308230000-", data);
            Assert.Contains("-4851848-", data);
            Assert.EndsWith("-EOD", data);
        }

        [Fact]
        public void StatementBarcodeCarriesTheBusinessStatement()
        {
            TaxEngineManager eng = ManitobaT4Return();
            FormProcessorTests.Set(eng, "T2124P1", "IC", "541510", "Fdate", "20160101", "Tdate", "20161231",
                "OInc2", 60000.0, "L8521", 2000.0);
            TaxFormProcessor processor = (TaxFormProcessor)eng.NetfileEfileHandler;
            Assert.Equal(1, processor.SFDBarCodeCount);
            string data = processor.GenBarCodeDataForSFD(true);
            Assert.Equal(data.Length, int.Parse(data.Substring(0, 4)));
            // Record 03, first barcode, a business statement (type 2) of this industry and SIN.
            Assert.StartsWith("03012  0541510527000145", data.Substring(4));
            Assert.EndsWith("-829960000-851960000-85212000-93682000-936958000-994658000-EOD", data);
        }

        [Fact]
        public void FarmingStatementBarcodeKeepsItsFieldsInPlaceWithoutDates()
        {
            TaxEngineManager eng = ManitobaT4Return();
            // No accounting method and no fiscal period chosen yet.
            FormProcessorTests.Set(eng, "T2042P1", "IndCode", "111110", "PartFilerId", "123456789", "L9371", 50000.0);
            TaxFormProcessor processor = (TaxFormProcessor)eng.NetfileEfileHandler;
            string data = processor.GenBarCodeDataForSFD(true).Substring(4);
            Assert.StartsWith("03015  1111110527000145", data);
            // Name 30, address 30, postal code 6, then the two 8-character dates and the partnership.
            Assert.Equal(new string(' ', 16) + "123456789", data.Substring(23 + 66, 25));
        }

        [Fact]
        public void QuebecDeclarationCarriesTheTP1Lines()
        {
            TaxEngineManager eng = FormProcessorTests.Return("Quebec");
            Identify(eng, "Montreal", "QC", "H2X1Y4");
            eng.SetData("TP_D", "Sex", "2");
            FormProcessorTests.Set(eng, "T4", "Line10", "Quebec", "Line14", 50000.0, "Line22", 6000.0);
            FormProcessorTests.Set(eng, "RL1", "LineA", 50000.0, "LineE", 9000.0);
            XmlDocument doc = Generate(eng, (h, f) => h.GenQCNetFile(f, null, false));
            Assert.Equal("527000145", Text(doc, "TP11"));
            Assert.Equal("50000.00", Text(doc, "TP101"));
            // 50,000 less the 1,130 deduction for workers; tax 42,390 x 16% + 6,480 x 20%, less
            // 11,550 x 20% of credits.
            Assert.Equal("48870.00", Text(doc, "TP299"));
            Assert.Equal("8078.40", Text(doc, "TP401"));
            Assert.Equal("5768.40", Text(doc, "TP432"));
            Assert.Equal("9000.00", Text(doc, "TP451"));
        }

        class Steps : NetfileProgress
        {
            public int Count;
            public void NewStep() { Count++; }
        }

        [Fact]
        public void QuebecDeclarationCarriesTheTP80AndTP128Statements()
        {
            TaxEngineManager eng = FormProcessorTests.Return("Quebec");
            Identify(eng, "Montreal", "QC", "H2X1Y4");
            eng.SetData("TP_D", "Sex", "1");
            FormProcessorTests.Set(eng, "T2124P1", "IC", "541510", "Fdate", "20160101", "Tdate", "20161231", "PC", "H2X1Y4",
                "OInc2", 60000.0, "L8521", 2000.0);
            FormProcessorTests.Set(eng, "T776P1", "Gross1", 24000.0, "L8710", 6000.0, "PrPC", "H2X1Y5");
            Steps steps = new Steps();
            XmlDocument doc = Generate(eng, (h, f) => h.GenQCNetFile(f, steps, false));
            Assert.Equal(2, steps.Count);
            Assert.Equal("541510", Text(doc, "U34"));
            Assert.Equal("60000.00", Text(doc, "U130"));
            Assert.Equal("58000.00", Text(doc, "U264"));
            Assert.Equal("24000.00", Text(doc, "Z110"));
            Assert.Equal("18000.00", Text(doc, "Z394"));
            Assert.Equal("76000.00", Text(doc, "TP199"));
        }

        [Fact]
        public void T1135XmlCarriesTheForeignFunds()
        {
            TaxEngineManager eng = ManitobaT4Return();
            FormProcessorTests.Set(eng, "T1135", "AorB", "B", "L1_1_1", "Bank of X", "L1_2_1", "USA",
                "L1_3_1", 150000.0, "L1_4_1", 140000.0, "L1_5_1", 2000.0, "c_date", "20170301", "c_pname", "Jane Doe");
            Assert.Empty(eng.NetfileEfileHandler.ValidateT1135());
            XmlDocument doc = T1135(eng);
            Assert.Equal("527000145", Text(doc, "SocialInsuranceNumber"));
            Assert.Equal("Bank of X", Text(doc, "ForeignFundsBankEntityName"));
            Assert.Equal("150000", Text(doc, "ForeignFundsMaximumYearlyHeldAmount"));
            Assert.Equal("140000", Text(doc, "ForeignFundsTotalHeldYearEndAmount"));
            Assert.Equal("2000", Text(doc, "ForeignFundsTotalIncomeAmount"));
            Assert.Equal("2017-03-01", Text(doc, "CertificationDate"));
        }

        [Fact]
        public void T1135SimplifiedMethodCarriesCountriesAndTotals()
        {
            TaxEngineManager eng = ManitobaT4Return();
            FormProcessorTests.Set(eng, "T1135", "AorB", "A", "Cnt1", "USA", "Cnt2", "GBR", "A1", "Yes",
                "Revenu", 1200.0, "GorP", -300.0);
            XmlDocument doc = T1135(eng);
            Assert.Equal(2, doc.GetElementsByTagName("ForeignPropertyCountryCodes", "*")[0].ChildNodes.Count);
            Assert.Equal("1", Text(doc, "ForeignFundsIndicator"));
            Assert.Equal("1200", Text(doc, "AllForeignPropertyIncomeAmount"));
            Assert.Equal("-300", Text(doc, "AllForeignPropertyDispositionGainLossAmount"));
            Assert.Null(Text(doc, "ForeignPropertyDetailedData"));
        }
    }
}
