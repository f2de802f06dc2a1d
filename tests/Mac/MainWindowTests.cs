using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AppKit;
using ElbeNor;
using Foundation;
using Xunit;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace Tests.Mac
{
    /// <summary>
    /// The Mac program on the AppKit stand-in, started through its Main and driven through its
    /// window's actions as AppKit sends them. The test answers each modal window as a user would:
    /// the wizard page by page, a file panel with a path, an alert with No when it offers one.
    /// </summary>
    public class MainWindowTests
    {
        static readonly string Folder = Path.Combine(Path.GetTempPath(), "elbenor-" + Guid.NewGuid().ToString("N"));
        static MainWindow window;
        static string panelPath;

        static T Member<T>(object owner, string name)
        {
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, all);
                if (f != null) return (T)f.GetValue(owner);
                PropertyInfo p = t.GetProperty(name, all);
                if (p != null) return (T)p.GetValue(owner);
            }
            throw new MissingMemberException(owner.GetType().Name, name);
        }

        /// <summary>Sends an action to its target by selector, as a button or menu item does.</summary>
        static void Act(object target, string selector, NSObject sender = null)
        {
            MethodInfo action = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Single(m => m.GetCustomAttribute<ExportAttribute>()?.Selector == selector);
            action.Invoke(target, new object[] { sender });
        }

        /// <summary>
        /// Starts the program once, with its settings in a folder of its own (so the return
        /// allowance is this run's) and no open return left by other tests. The T1 pages' tabs
        /// stand for the nib files this repository has none of.
        /// </summary>
        static MainWindow Start()
        {
            if (window != null)
                return window;
            Directory.CreateDirectory(Folder);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            Engine.ReturnTests.CloseReturns();

            typeof(MainWindow).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
            window = Member<MainWindowController>(NSApplication.SharedApplication.Delegate, "mainWindowController").Window;
            NSTabView t1 = Member<NSTabView>(window, "_t1GeneralTabGroup");
            for (int page = 0; page < 4; page++)
                t1.Add(new NSTabViewItem());
            NSApplication.SharedApplication.WillRunModal += Answer;
            return window;
        }

        static void Answer(NSWindow modal)
        {
            NSApplication app = NSApplication.SharedApplication;
            WizardController wizard = Member<WizardController>(window, "wizard");
            if (modal is NSSavePanel panel)
            {
                panel.DirectoryUrl = new NSUrl(Path.GetDirectoryName(panelPath));
                panel.NameFieldStringValue = Path.GetFileName(panelPath);
                app.StopModalWithCode(1);
            }
            else if (wizard != null && modal == wizard.Window)
                RunWizard(wizard);
            else
            {
                NSButton no = modal.ContentView.Subviews.OfType<NSButton>().FirstOrDefault(b => b.Title == "No");
                app.StopModalWithCode(no != null ? no.Tag : 1000);
            }
        }

        /// <summary>
        /// Jane Doe of Winnipeg, married, whose spouse earned 5,000: each page is filled, must
        /// then allow Next, and is left with Next; the last page finishes.
        /// </summary>
        static void RunWizard(WizardController wizard)
        {
            List<NSViewController> pages = Member<List<NSViewController>>(wizard, "_pages");
            for (int i = Member<int>(wizard, "_currentVcIndex"); i < pages.Count - 1; i = Member<int>(wizard, "_currentVcIndex"))
            {
                NSViewController page = pages[i];
                switch (page)
                {
                case WizardInfoPage info:
                    Member<NSTextField>(info, "_firstName").StringValue = "Jane";
                    Member<NSTextField>(info, "_lastName").StringValue = "Doe";
                    Member<NSTextField>(info, "_sin1").StringValue = "046";
                    Member<NSTextField>(info, "_sin2").StringValue = "454";
                    Member<NSTextField>(info, "_sin3").StringValue = "286";
                    Member<NSTextField>(info, "_dobYear").StringValue = "1980";
                    Member<NSPopUpButton>(info, "_dobMonth").SelectItem(0);
                    Member<NSPopUpButton>(info, "_dobDay").SelectItem(14);
                    Member<NSButtonCell>(info, "_radio3").State = NSCellStateValue.On;
                    Act(info, "InformationChanged:");
                    break;
                case WizardAddrPage address:
                    Member<NSTextField>(address, "_streetNumb").StringValue = "10";
                    Member<NSTextField>(address, "_streetName").StringValue = "Main Street";
                    Member<NSTextField>(address, "_city").StringValue = "Winnipeg";
                    Member<NSPopUpButton>(address, "_provTerr").SelectItem("MB");
                    Member<NSTextField>(address, "_postalCode1").StringValue = "R3C";
                    Member<NSTextField>(address, "_postalCode2").StringValue = "4T3";
                    Member<NSPopUpButton>(address, "_resDec31").SelectItem("Manitoba");
                    Act(address, "AddressChanged:");
                    break;
                case WizardMaritalStatus marital:
                    // The window keeps its wizard; a box ticked for an earlier linked return stays ticked.
                    Member<NSButton>(marital, "_createLinkedReturn").State = NSCellStateValue.Off;
                    Member<NSPopUpButton>(marital, "_maritalStatusList").SelectItem(0);
                    Act(marital, "MaritalStatusSelection:");
                    Member<NSTextField>(marital, "_firstNameTxt").StringValue = "John";
                    Member<NSTextField>(marital, "_lastNameTxt").StringValue = "Doe";
                    Act(marital, "FirstNameChange:");
                    break;
                case WizardSpouseIncome spouse:
                    Member<NSTextField>(spouse, "_netIncome").StringValue = "5000";
                    Act(spouse, "IncomeChanged:");
                    break;
                case WizardLanguagePage language:
                    Member<NSButtonCell>(language, "_languageEnglish").State = NSCellStateValue.On;
                    Member<NSButtonCell>(language, "_foreignNo").State = NSCellStateValue.On;
                    Act(language, "LanguageSet:");
                    break;
                }
                Assert.True(Member<NSButton>(wizard, "_buttonNext").Enabled, page.GetType().Name);
                Act(wizard, "NextClicked:");
            }
            Act(wizard, "FinishClicked:");
        }

        /// <summary>A new return through the toolbar's New, the wizard, and a T4 on it.</summary>
        static TaxEngineManager NewReturn()
        {
            // The settings are shared with the other programs' tests in this process; Answer reads the English texts.
            TaxApplication.taxFormLanguage = TaxFormLanguage.English;
            Engine.ReturnTests.CloseReturns();
            Act(Start(), "ToolBarNew:");
            TaxEngineManager eng = TaxApplication.CurrentEngineManager;
            eng.SetData("T4", "Line14", 50000.0);
            eng.SetData("T4", "Line16", 2300.0);
            eng.SetData("T4", "Line18", 800.0);
            eng.SetData("T4", "Line22", 8000.0);
            return eng;
        }

        static void CloseReturn() => Act(NSApplication.SharedApplication.Delegate, "MenuFile:", new NSMenuItem { Tag = 2 });

        [Fact]
        public void Start_ReachesMainWindowAwakeFromNibWithItsOutlets()
        {
            MainWindow main = Start();

            Assert.True(main.IsVisible);
            Assert.NotNull(Member<NSWindow>(main, "_ZenleRexEditor"));
            Assert.NotNull(Member<TaxExplorer>(main, "_taxExplorer"));
            Assert.Equal(ApplicationStorage.InstallDir + "Support\\Forms\\", Member<string>(main, "tfdFileRepository"));
        }

        [Fact]
        public void NewReturn_IsTaxedFromWhatTheWizardSet()
        {
            TaxEngineManager eng = NewReturn();
            try
            {
                Assert.Equal("Manitoba", eng.GetString("UserInfo", "ResDec31"));
                Assert.Equal("R3C4T3", eng.GetString("UserInfo", "PostalCode"));
                Assert.Equal(5000, eng.GetValue("UserInfo", "SpouceNetIncome"), 2);
                // Federal credits: 15% of (11,474 basic + 6,474 spouse (11,474 - 5,000) + 2,300 CPP
                // + 800 EI + 1,161 employment) = 3,331.35, off 7,759.19 of tax on 50,000.
                Assert.Equal(3331.35, eng.GetValue("UserFederalTax", "Line350"), 2);
                Assert.Equal(4427.84, eng.GetValue("UserNetFederalTax", "Line420"), 2);
                // Manitoba: 5,770.50 less 10.8% of (9,134 + 4,134 spouse (9,134 - 5,000) + 2,300 + 800).
                Assert.Equal(4002.76, eng.GetValue("UserTaxResult", "Line428"), 2);
            }
            finally
            {
                CloseReturn();
            }
        }

        /// <summary>
        /// The wizard, run again on a return, shows its bankruptcy date and the income after it,
        /// and keeps them.
        /// </summary>
        [Fact]
        public void Wizard_KeepsTheBankruptcyOfTheReturn()
        {
            TaxEngineManager eng = NewReturn();
            try
            {
                eng.SetData("UserInfo", "DateOfBankrupt", 0, "20160601");
                eng.SetData("UserInfo", "PostBankruptInc", 0, 3000.0);
                Act(window, "ToolBarWizard:");
                Assert.Equal("20160601", eng.GetString("UserInfo", "DateOfBankrupt"));
                Assert.Equal(3000, eng.GetValue("UserInfo", "PostBankruptInc"), 2);
            }
            finally
            {
                CloseReturn();
            }
        }

        [Fact]
        public void SavedReturn_OpensAgainWithItsAmounts()
        {
            NewReturn();
            panelPath = Path.Combine(Folder, "JaneDoe.17t");
            string usage = ApplicationStorage.GetProperty("Usage");
            int allowance = string.IsNullOrEmpty(usage) ? 20 : int.Parse(usage);

            Act(window, "ToolBarSave:");
            CloseReturn();
            Assert.Equal(0, TaxApplication.NumberOfReturns());
            Act(window, "ToolBarOpen:");

            TaxEngineManager eng = TaxApplication.CurrentEngineManager;
            try
            {
                Assert.True(File.Exists(panelPath));
                Assert.Equal((allowance - 1).ToString(), ApplicationStorage.GetProperty("Usage"));
                Assert.Equal("Jane", eng.GetString("UserInfo", "FirstName"));
                Assert.Equal(50000, eng.GetValue("T4", "Line14"), 2);
                Assert.Equal(4002.76, eng.GetValue("UserTaxResult", "Line428"), 2);
            }
            finally
            {
                CloseReturn();
            }
        }
    }
}
