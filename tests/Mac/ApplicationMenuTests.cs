using System;
using System.Reflection;
using System.Threading;
using AppKit;
using ElbeNor;
using Xunit;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace Tests.Mac
{
    /// <summary>The options, about box, help and update check of the Mac program.</summary>
    public class ApplicationMenuTests : MacTest
    {
        [Fact]
        public void Options_StoreTheFormsRefreshSettingAndShowItAgain()
        {
            bool shownOn = true;
            Modal = w =>
            {
                NSButton refresh = Member<NSButton>(w.WindowController, "_enableFormsRefresh");
                shownOn = refresh.State == NSCellStateValue.On;
                refresh.State = shownOn ? NSCellStateValue.Off : NSCellStateValue.On;
                Act(w.WindowController, "CloseBnt:");
            };

            Menu("MenuTools:", 10);
            Assert.True(shownOn);
            Assert.Equal("1", ApplicationStorage.GetProperty("FormsRefresh"));
            Assert.Equal(1, TaxFormPage.FormsRefreshOption);
            Menu("MenuTools:", 10);
            Assert.False(shownOn);
            Assert.Equal("2", ApplicationStorage.GetProperty("FormsRefresh"));
        }

        [Fact]
        public void About_ShowsTheVersionUntilClosed()
        {
            NSPanel about = Member<NSPanel>(Window, "_aboutPanel");
            string version = null;
            Modal = w =>
            {
                Assert.Same(about, w);
                version = Member<NSTextField>(Window, "_softwareVersion").StringValue;
                Act(Window, "CloseAboutBox:");
            };

            Menu("AboutZenleRex:", 0);
            Assert.Equal("5.6.2", version);
            Assert.False(about.IsVisible);
        }

        /// <summary>
        /// The update check asks the address in the VersionUrl setting, here the version file of the
        /// update pages on this machine, and notes an update when the answer is long enough. Nothing
        /// in the program calls it.
        /// </summary>
        [Fact]
        public void UpdateCheck_AsksTheAddressOfTheSettingAndNotesAnUpdate()
        {
            System.IO.File.WriteAllText(System.IO.Path.Combine(Data, "CheckVerUpdatesMC.txt"), "5.6.3 2022-09-01 a new version is available");
            ApplicationStorage.SetProperty("VersionUrl", Services + "CheckVerUpdatesMC.txt");
            ApplicationStorage.SetProperty("CheckVerUpdates", "");

            typeof(MainWindow).GetMethod("SeeIfItIsAnewInstall", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
            for (int i = 0; i < 100 && ApplicationStorage.GetProperty("CheckVerUpdates") != "Yes"; i++)
                Thread.Sleep(100);

            Assert.Equal("Yes", ApplicationStorage.GetProperty("CheckVerUpdates"));
        }
    }
}
