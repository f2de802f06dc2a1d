using System.IO;
using AppKit;
using ElbeNor;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Mac
{
    /// <summary>Import of last year's return and the password of a saved one, through the Mac program's window.</summary>
    public class FileTests : MacTest
    {
        /// <summary>Saves the current return to path through the toolbar's Save, sets its password if one is given, and closes it.</summary>
        void SaveAndClose(string path, string password = null)
        {
            Modal = w => { if (w is NSSavePanel) Choose(w, path); };
            Act(Window, "ToolBarSave:");
            Modal = w =>
            {
                Type(Window, "_passText1", password);
                Type(Window, "_passText2", password);
                Act(Window, "PassOKClicked:");
            };
            if (password != null)
                Menu("MenuTools:", 9);
            Modal = null;
            Menu("MenuFile:", 2);
            Assert.Equal(0, TaxApplication.NumberOfReturns());
        }

        [Fact]
        public void Import_StartsTheNewReturnFromLastYearsFile()
        {
            TaxEngineManager last = NewReturn();
            last.SetData("UserInfo", "City", "Brandon");
            string file = Path.Combine(Folder, "JaneDoe.16t");
            SaveAndClose(file);

            Fill = false;
            Modal = w => { if (w is NSSavePanel) Choose(w, file); };
            Act(Window, "ImportBnt:");

            TaxEngineManager eng = TaxApplication.CurrentEngineManager;
            Assert.Equal(1, TaxApplication.NumberOfReturns());
            Assert.Equal(46454286, eng.SIN);
            Assert.Equal("Brandon", eng.GetString("UserInfo", "City"));
            Assert.Equal(0, eng.GetValue("T4", "Line14"));
            Assert.True(Member<NSWindow>(Window, "_ZenleRexEditor").IsVisible);
        }

        [Fact]
        public void Import_AsksThePasswordOfAProtectedFileAgainAfterAWrongOne()
        {
            NewReturn();
            string file = Path.Combine(Folder, "Protected.16t");
            SaveAndClose(file, "secret");

            Fill = false;
            int asked = 0;
            string shown = null;
            Modal = w =>
            {
                if (w is NSSavePanel)
                    Choose(w, file);
                else if (w == Window)
                {
                    shown = Member<NSTextField>(Window, "_passGetMsg").StringValue;
                    Type(Window, "_passGetText", asked++ == 0 ? "wrong" : "secret");
                    Act(Window, "PassGetOKClicked:");
                }
            };
            Act(Window, "ImportBnt:");

            Assert.Equal(2, asked);
            Assert.Equal("The password is incorrect or invalid. Try again or press Cancel", shown);
            Assert.Equal(46454286, TaxApplication.CurrentEngineManager.SIN);
        }

        /// <summary>A saved return opened from the Finder or the Dock while the program runs.</summary>
        [Fact]
        public void OpenFromFinder_OpensTheSavedReturn()
        {
            NewReturn();
            string file = Path.Combine(Folder, "Finder.16t");
            SaveAndClose(file);

            NSApplication.SharedApplication.Delegate.OpenFiles(NSApplication.SharedApplication, new[] { file });

            Assert.Equal(1, TaxApplication.NumberOfReturns());
            Assert.Equal(50000, TaxApplication.CurrentEngineManager.GetValue("T4", "Line14"), 2);
        }

        [Fact]
        public void Password_IsAskedWhenTheSavedReturnOpensAgain()
        {
            NewReturn();
            string file = Path.Combine(Folder, "JaneDoe.17t");
            SaveAndClose(file, "secret");

            int asked = 0;
            Modal = w =>
            {
                if (w is NSSavePanel)
                    Choose(w, file);
                else if (w == Window)
                {
                    asked++;
                    Type(Window, "_passGetText", "secret");
                    Act(Window, "PassGetOKClicked:");
                }
            };
            Act(Window, "ToolBarOpen:");

            TaxEngineManager eng = TaxApplication.CurrentEngineManager;
            Assert.Equal(1, asked);
            Assert.Equal("secret", eng.Password);
            Assert.Equal(50000, eng.GetValue("T4", "Line14"), 2);
        }
    }
}
