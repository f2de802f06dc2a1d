using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using AppKit;
using ElbeNor;
using Foundation;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Mac
{
    /// <summary>
    /// The Mac program as MainWindowTests starts it, once per run. While a test of this kind runs,
    /// its modal windows are answered here alone: the wizard with the return the test asked for,
    /// any other window by <see cref="Modal"/>, and, without one, an alert with No, else its only
    /// button. On leaving, the open returns are closed unsaved and the other answerers come back.
    /// </summary>
    public abstract class MacTest : IDisposable
    {
        static readonly FieldInfo answerers = typeof(NSApplication).GetField("WillRunModal", BindingFlags.Instance | BindingFlags.NonPublic);
        static Delegate saved;
        protected static MainWindow Window;
        protected static readonly string Folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "elbenor-" + Guid.NewGuid().ToString("N"));
        /// <summary>The running test's answers to the windows other than the wizard.</summary>
        protected Action<NSWindow> Modal;
        static MacTest current;
        /// <summary>The data folder of the CRA's services and the update pages (stubs/CRAServices), which answer at Services.</summary>
        protected static readonly string Data = System.IO.Path.Combine(Folder, "cra");
        protected static string Services;
        static CRAServices.Server services;
        string sin, spouseSin;
        /// <summary>False: the wizard keeps what the return holds and answers only the year's questions (name change, spouse's income, language).</summary>
        protected bool Fill = true;

        protected MacTest()
        {
            System.IO.Directory.CreateDirectory(Folder);
            Engine.ReturnTests.CloseReturns();
            // The program reads its help pages next to itself; under the test runner, that is the runner's folder.
            string help = System.IO.Path.Combine(ApplicationStorage.InstallDir, "Support", "Help");
            System.IO.Directory.CreateDirectory(help);
            foreach (string page in System.IO.Directory.GetFiles(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(MacTest).Assembly.Location), "Support", "Help")))
                System.IO.File.Copy(page, System.IO.Path.Combine(help, System.IO.Path.GetFileName(page)), true);
            if (Window == null)
                Window = (MainWindow)typeof(MainWindowTests).GetMethod("Start", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            if (services == null)
            {
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Data, "taxdata"));
                System.Net.Sockets.TcpListener free = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
                free.Start();
                int port = ((System.Net.IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
                services = new CRAServices.Server(Data, port);
                Services = "http://127.0.0.1:" + port + "/";
            }
            // The settings are shared with the other programs' tests in this process; these read the English texts.
            TaxApplication.taxFormLanguage = TaxFormLanguage.English;
            saved = (Delegate)answerers.GetValue(NSApplication.SharedApplication);
            answerers.SetValue(NSApplication.SharedApplication, new Action<NSWindow>(w => current.Answer(w)));
            current = this;
        }

        public void Dispose()
        {
            Modal = null;
            try
            {
                while (TaxApplication.NumberOfReturns() > 0 && Window.CloseCurrent()) { }
            }
            finally
            {
                answerers.SetValue(NSApplication.SharedApplication, saved);
            }
        }

        public static T Member<T>(object owner, string name)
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
        public static void Act(object target, string selector, NSObject sender = null)
        {
            MethodInfo action = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Single(m => m.GetCustomAttribute<ExportAttribute>()?.Selector == selector);
            action.Invoke(target, new object[] { sender });
        }

        /// <summary>A menu item of the program's menu bar, chosen by its tag.</summary>
        protected static void Menu(string action, int tag) => Act(NSApplication.SharedApplication.Delegate, action, new NSMenuItem { Tag = tag });

        /// <summary>Presses the alert's button with that title.</summary>
        protected static void Press(NSWindow alert, string title) =>
            NSApplication.SharedApplication.StopModalWithCode(alert.ContentView.Subviews.OfType<NSButton>().Single(b => b.Title == title).Tag);

        protected static void Type(object owner, string field, string text) => Member<NSTextField>(owner, field).StringValue = text;

        /// <summary>Answers a save or open panel with a path, as OK.</summary>
        protected static void Choose(NSWindow panel, string path)
        {
            ((NSSavePanel)panel).DirectoryUrl = new NSUrl(System.IO.Path.GetDirectoryName(path));
            ((NSSavePanel)panel).NameFieldStringValue = System.IO.Path.GetFileName(path);
            NSApplication.SharedApplication.StopModalWithCode(1);
        }

        void Answer(NSWindow modal)
        {
            WizardController wizard = Member<WizardController>(Window, "wizard");
            if (wizard != null && modal == wizard.Window)
                RunWizard(wizard);
            else if (Modal != null)
                Modal(modal);
            NSButton[] buttons = modal.ContentView.Subviews.OfType<NSButton>().ToArray();
            if (modal.WindowController != null || modal is NSSavePanel || buttons.Length == 0)
                return;
            // The wizard offers to link the spouse's return: Yes (the first button) when the test
            // gave the spouse's SIN; otherwise No, the second button, where there is one.
            bool yes = spouseSin != null && modal.ContentView.Subviews.OfType<NSTextField>().First().StringValue.Contains("spousal linked return");
            if (Modal == null || yes)
                NSApplication.SharedApplication.StopModalWithCode(buttons[yes ? 0 : Math.Min(1, buttons.Length - 1)].Tag);
        }

        /// <summary>
        /// A new return through the toolbar's New and the wizard: Jane Doe of Winnipeg, born 15
        /// January 1980, married to John Doe, whose return is made with hers and linked when his SIN
        /// is given, with 5,000 of net income otherwise; and a Manitoba T4 of 50,000.
        /// </summary>
        protected TaxEngineManager NewReturn(string sin = "046454286", string spouseSin = null)
        {
            this.sin = sin;
            this.spouseSin = spouseSin;
            Act(Window, "ToolBarNew:");
            TaxEngineManager eng = TaxApplication.CurrentEngineManager;
            eng.SetData("T4", "Line10", "Manitoba");
            eng.SetData("T4", "Line14", 50000.0);
            eng.SetData("T4", "Line16", 2300.0);
            eng.SetData("T4", "Line18", 800.0);
            return eng;
        }

        void RunWizard(WizardController wizard)
        {
            List<NSViewController> pages = Member<List<NSViewController>>(wizard, "_pages");
            for (int i = Member<int>(wizard, "_currentVcIndex"); i < pages.Count - 1; i = Member<int>(wizard, "_currentVcIndex"))
            {
                switch (pages[i])
                {
                case WizardInfoPage info when !Fill:
                    Member<NSButtonCell>(info, "_radio3").State = NSCellStateValue.On;
                    Act(info, "InformationChanged:");
                    break;
                case WizardInfoPage info:
                    Type(info, "_firstName", "Jane");
                    Type(info, "_lastName", "Doe");
                    Type(info, "_sin1", sin.Substring(0, 3));
                    Type(info, "_sin2", sin.Substring(3, 3));
                    Type(info, "_sin3", sin.Substring(6));
                    Type(info, "_dobYear", "1980");
                    Member<NSPopUpButton>(info, "_dobMonth").SelectItem(0);
                    Member<NSPopUpButton>(info, "_dobDay").SelectItem(14);
                    Member<NSButtonCell>(info, "_radio3").State = NSCellStateValue.On;
                    Act(info, "InformationChanged:");
                    break;
                case WizardAddrPage address when Fill:
                    Type(address, "_streetNumb", "10");
                    Type(address, "_streetName", "Main Street");
                    Type(address, "_city", "Winnipeg");
                    Member<NSPopUpButton>(address, "_provTerr").SelectItem("MB");
                    Type(address, "_postalCode1", "R3C");
                    Type(address, "_postalCode2", "4T3");
                    Member<NSPopUpButton>(address, "_resDec31").SelectItem("Manitoba");
                    Act(address, "AddressChanged:");
                    break;
                case WizardMaritalStatus marital when Fill:
                    // The window keeps its wizard; a box ticked for an earlier linked return stays ticked.
                    Member<NSButton>(marital, "_createLinkedReturn").State = NSCellStateValue.Off;
                    Member<NSPopUpButton>(marital, "_maritalStatusList").SelectItem(0);
                    Act(marital, "MaritalStatusSelection:");
                    Type(marital, "_firstNameTxt", "John");
                    Type(marital, "_lastNameTxt", "Doe");
                    if (spouseSin != null)
                    {
                        Type(marital, "_sin1Txt", spouseSin.Substring(0, 3));
                        Type(marital, "_sin2Txt", spouseSin.Substring(3, 3));
                        Type(marital, "_sin3Txt", spouseSin.Substring(6));
                        Type(marital, "_yearTxt", "1978");
                        Member<NSPopUpButton>(marital, "_monthList").SelectItem(5);
                        Member<NSPopUpButton>(marital, "_dayList").SelectItem(5);
                    }
                    Act(marital, "FirstNameChange:");
                    break;
                case WizardSpouseIncome spouse:
                    Type(spouse, "_netIncome", "5000");
                    Act(spouse, "IncomeChanged:");
                    break;
                case WizardLanguagePage language:
                    Member<NSButtonCell>(language, "_languageEnglish").State = NSCellStateValue.On;
                    Member<NSButtonCell>(language, "_foreignNo").State = NSCellStateValue.On;
                    Act(language, "LanguageSet:");
                    break;
                }
                Assert.True(Member<NSButton>(wizard, "_buttonNext").Enabled, pages[i].GetType().Name);
                Act(wizard, "NextClicked:");
            }
            Act(wizard, "FinishClicked:");
        }
    }
}
