using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Engine
{
    /// <summary>
    /// Tax files saved, opened, protected, linked and imported as 005's mainWindow and
    /// FormTabPages do it.
    /// </summary>
    public class FileTests
    {
        static string TempFile(string name)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            if (File.Exists(file))
                File.Delete(file);
            return file;
        }

        readonly List<TaxProcessor> _processors = new List<TaxProcessor>();

        void Process(TaxEngineManager eng)
        {
            eng.Loading = true;
            _processors.Add(new ManitobaTaxProcessor(eng, eng.ID));
            TaxApplication.InitListOfdependants(eng);
            eng.RefreshTable("UserIncome");
            eng.RefreshReturn();
            eng.RefreshTable("NETFILE");
            eng.Loading = false;
        }

        TaxEngineManager NewReturn(int sin, string firstName)
        {
            TaxEngineManager eng = ReturnTests.NewReturn("Manitoba");
            eng.SIN = sin;
            eng.SetData("UserInfo", "SIN", 0, sin);
            eng.SIN = sin;
            eng.SetData("UserInfo", "FirstName", firstName);
            Process(eng);
            return eng;
        }

        static void SaveAs(TaxEngineManager eng, string file)
        {
            SQLiteDbDriver driver = new SQLiteDbDriver(file, eng.Password);
            driver.CreateNewDb();
            eng.SaveAsToDb(driver);
            if (eng.IsLinkedReturns)
                TaxApplication.EngineForId(eng.SpouseReturnId).SaveAsToDb(driver);
            eng.CloseDriverDb();
        }

        TaxEngineManager Open(string file, string password)
        {
            SQLiteDbDriver driver = new SQLiteDbDriver(file, password);
            driver.Open();
            SchemaVersion.VersionCheck(driver, ProductVersionType.Any);
            List<UserId> users = driver.ListUsers();
            TaxApplication.Load(driver, users[0]);
            TaxApplication.Activate(users[0].SIN);
            TaxEngineManager eng = TaxApplication.CurrentEngineManager;
            eng.Password = password;
            if (eng.GetString("UserInfo", "LinkedReturn").Equals("Yes"))
            {
                UserId spouse = users.Find(u => u.SIN == eng.GetNumber("UserInfo", "SpouseSIN"));
                TaxEngineManager sp = TaxApplication.EngineForId(TaxApplication.Load(driver, spouse));
                sp.LinkReturns(eng.SIN);
                eng.LinkReturns(spouse.SIN);
                Process(sp);
            }
            Process(eng);
            return eng;
        }

        /// <summary>
        /// Closes the return (and its linked spouse) as 005's CloseCurrent does, with its processors.
        /// </summary>
        void Close(TaxEngineManager eng)
        {
            eng.CloseDb();
            eng.Close();
            foreach (TaxProcessor p in _processors)
                p.Deactivate();
            _processors.Clear();
        }

        [Fact]
        public void ASavedReturnReopensWithTheSameValuesAndTax()
        {
            TaxEngineManager eng = NewReturn(111111118, "Jane");
            eng.SetData("T4", "Line14", 50000.0);
            eng.SetData("T4", "Line22", 8000.0);
            eng.SetData("T4", "Line14", 1, 12000.0);
            eng.SetData("Dependant", "fname", 0, "Kid");
            // Each of these shares a column name with a table of the same storage group.
            eng.SetData("UserFedWorkSheet", "Line316", "Y");
            eng.SetData("T2124P3", "LineA", 300.0);
            eng.SetData("T2124P4", "LineA", 400.0);
            string file = TempFile("zr-filetests-save.16t");
            SaveAs(eng, file);
            eng.SetData("T4", "Line22", 9000.0);
            eng.Save();
            double owing = eng.GetValue("UserTaxResult", "Line485");
            double provincial = eng.GetValue("UserTaxResult", "Line428");
            int forms = eng.RowCount("T2042P1");
            Close(eng);

            TaxEngineManager back = Open(file, "");
            Assert.Equal("Jane", back.GetString("UserInfo", "FirstName"));
            Assert.Equal(9000.0, back.GetValue("T4", "Line22"));
            Assert.Equal(12000.0, back.GetValue("T4", "Line14", 1));
            Assert.Equal("Kid", back.GetString("Dependant", "fname", 0));
            Assert.Equal("Y", back.GetString("UserFedWorkSheet", "Line316"));
            Assert.Equal(300.0, back.GetValue("T2124P3", "LineA", 0));
            Assert.Equal(400.0, back.GetValue("T2124P4", "LineA", 0));
            Assert.True(owing > 0);
            Assert.Equal(owing, back.GetValue("UserTaxResult", "Line485"), 2);
            Assert.Equal(provincial, back.GetValue("UserTaxResult", "Line428"), 2);
            Assert.Equal(forms, back.RowCount("T2042P1"));
            Close(back);
        }

        [Fact]
        public void APasswordProtectedFileOpensWithItsPasswordOnly()
        {
            TaxEngineManager eng = NewReturn(222222226, "Jane");
            eng.SetData("T4", "Line14", 30000.0);
            eng.Password = "secret";
            string file = TempFile("zr-filetests-password.16t");
            SaveAs(eng, file);
            Close(eng);

            Assert.Equal("PASSWORD", Assert.Throws<Exception>(() => new SQLiteDbDriver(file).Open()).Message);
            Assert.Equal("PASSWORD", Assert.Throws<Exception>(() => new SQLiteDbDriver(file, "wrong").Open()).Message);
            TaxEngineManager back = Open(file, "secret");
            Assert.Equal(30000.0, back.GetValue("T4", "Line14"));
            Close(back);

            SQLiteDbDriver driver = new SQLiteDbDriver(file, "secret");
            driver.Open();
            driver.ChangePassword("other");
            driver.Close();
            Assert.Equal("PASSWORD", Assert.Throws<Exception>(() => new SQLiteDbDriver(file, "secret").Open()).Message);
            driver = new SQLiteDbDriver(file, "other");
            driver.Open();
            Assert.Equal(222222226, driver.ListUsers()[0].SIN);
            driver.Close();
        }

        [Fact]
        public void LinkedSpouseReturnsStayLinkedAfterAReopen()
        {
            TaxEngineManager eng = NewReturn(333333334, "Jane");
            eng.SetData("UserInfo", "MaritalStatus", "1");
            eng.SetData("UserInfo", "SpouseSIN", 0, 444444442);
            // As the Mac wizard's marital status page does it.
            TaxEngineManager sp = TaxApplication.EngineForId(eng.NewSpouseReturn());
            eng.SetData("UserInfo", "LinkedReturn", 0, "Yes");
            sp.SetData("UserInfo", "SIN", 0, 444444442);
            sp.SIN = 444444442;
            sp.SetData("UserInfo", "FirstName", "John");
            sp.SetData("UserInfo", "LastName", "Doe");
            sp.SetData("UserInfo", "DateOfBirth", "19790610");
            sp.SetData("UserInfo", "SpouseSIN", 0, 333333334);
            sp.SetData("UserInfo", "LinkedReturn", 0, "Yes");
            sp.SetData("UserInfo", "ResDec31", "Manitoba");
            sp.SetData("UserInfo", "MaritalStatus", "1");
            Process(sp);
            sp.SetData("T4", "Line14", 20000.0);
            string file = TempFile("zr-filetests-linked.16t");
            SaveAs(eng, file);
            Close(eng);

            TaxEngineManager back = Open(file, "");
            Assert.True(back.IsLinkedReturns);
            Assert.Equal("John", back.SpouseEngineMgr.GetString("UserInfo", "FirstName"));
            Assert.Equal(20000.0, back.SpouseEngineMgr.GetValue("T4", "Line14"));
            Assert.Equal(back.ID, back.SpouseEngineMgr.SpouseReturnId);

            TaxEngineManager spouse = back.SpouseEngineMgr;
            back.UnlinkReturns();
            back.Save();
            spouse.Save();
            Close(back);
            back = Open(file, "");
            Assert.False(back.IsLinkedReturns);

            // Linked again as 005's Link Returns menu does it, on the two open returns.
            List<UserId> users = ((SQLiteDbDriver)back.DBDriver).ListUsers();
            spouse = TaxApplication.EngineForId(TaxApplication.Load(back.DBDriver, users[1]));
            Process(spouse);
            back.LinkReturns(spouse.SIN);
            spouse.LinkReturns(back.SIN);
            file = TempFile("zr-filetests-relinked.16t");
            SaveAs(back, file);
            Close(back);
            back = Open(file, "");
            Assert.Equal("John", back.SpouseEngineMgr.GetString("UserInfo", "FirstName"));
            Close(back);
        }

        [Fact]
        public void ImportFromLastYearCarriesTheTaxpayerAndTheUnusedAmounts()
        {
            TaxEngineManager last = NewReturn(555555556, "Jane");
            last.SetData("UserInfo", "City", "Winnipeg");
            last.SetData("Dependant", "child", 0, "Kid Doe");
            last.SetData("Dependant", "fname", 0, "Kid");
            last.SetData("Dependant", "dob", 0, "20100101");
            last.SetData("T4", "Line14", 20000.0);
            // Tuition of 9,000 and 8 full-time months, more than the tax needs; an RRSP
            // contribution that is not deducted.
            last.SetData("T2202", "LineA", 9000.0);
            last.SetData("T2202", "LineB", 8);
            last.SetData("RRSP1Details", "Amount", 5000.0);
            double unusedTuition = last.GetValue("UserSchedule11", "Line25");
            Assert.True(unusedTuition > 0);
            last.Password = "secret";
            string file = TempFile("zr-filetests-lastyear.15t");
            SaveAs(last, file);
            Close(last);

            TaxEngineManager eng = TaxApplication.NewReturn(true);
            Assert.Equal("PASSWORD", Assert.Throws<Exception>(() => eng.ImportFromLastYear(file, "")).Message);
            eng.ImportFromLastYear(file, "secret");
            Assert.Equal(555555556, eng.SIN);
            Assert.Equal("Winnipeg", eng.GetString("UserInfo", "City"));
            Assert.Equal("Kid Doe", eng.GetString("Dependant", "child", 0));
            Assert.Equal(unusedTuition, eng.GetValue("UserSchedule11", "Line1"), 2);
            Assert.Equal(5000.0, eng.GetValue("UserSchedule7", "Line1"), 2);
            Assert.Equal(0.0, eng.GetValue("T4", "Line14"));
            Close(eng);
        }

        /// <summary>
        /// Saved in the tax file folder, a protected return leaves nothing there that shows the
        /// taxpayer in plain text: no copy beside the tax file, and the tax file is not readable.
        /// </summary>
        [Fact]
        public void APasswordProtectedSaveLeavesNoReadableCopyOfTheReturn()
        {
            string folder = Path.Combine(Path.GetTempPath(), "zr-filetests-protected");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            string saveDir = ApplicationStorage.GetProperty("TaxFileSaveDir");
            ApplicationStorage.TaxFileSaveDir = folder;
            try
            {
                TaxEngineManager eng = NewReturn(666666664, "Secretive");
                eng.Password = "secret";
                SaveAs(eng, Path.Combine(folder, "zr-filetests-protected.16t"));
                eng.Save();
                Close(eng);
                foreach (string file in Directory.GetFiles(folder))
                    Assert.DoesNotContain("Secretive", Encoding.GetEncoding("iso-8859-1").GetString(File.ReadAllBytes(file)));
            }
            finally
            {
                ApplicationStorage.SetProperty("TaxFileSaveDir", saveDir);
                Directory.Delete(folder, true);
            }
        }
    }
}
