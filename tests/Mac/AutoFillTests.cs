using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using AppKit;
using ElbeNor;
using Foundation;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Mac
{
    /// <summary>
    /// Auto-fill my return and the notice of assessment, from the CRA menu through the disclaimer
    /// and the download from the CRA's tax data service of the settings: here the stand-in on this
    /// machine, which keeps tax data for the SIN 130692544 only.
    /// </summary>
    public class AutoFillTests : MacTest
    {
        /// <summary>The tax data kept for 130692544: a Manitoba T4 of 41,000, as the service delivers it.</summary>
        const string Slips = "<TaxDataDelivery xmlns=\"http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0\">"
            + "<Manifest xmlns=\"http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0\"><TaxYear>2016</TaxYear><Timestamp>2017-02-20T00:00:00</Timestamp>"
            + "<ManifestLine><ReferencedIndividualTaxpayerIdentifier>130692544</ReferencedIndividualTaxpayerIdentifier><ResultCode>FOUND</ResultCode></ManifestLine></Manifest>"
            + "<TaxData><IndividualTaxpayerIdentifier>130692544</IndividualTaxpayerIdentifier><Summary/><CarryOver><NonCapitalLosses/><CapitalGainLosses/>"
            + "<CapitalGainDeductions/><FederalTuitionEducationTextBookAmounts/><ProvincialTuitionEducationTextBookAmounts/></CarryOver>"
            + "<Slips><T4Slip><TaxYear>2016</TaxYear><EmployerName>Acme Ltd</EmployerName><EmploymentProvinceCode>MB</EmploymentProvinceCode>"
            + "<EmploymentIncomeAmount>41000</EmploymentIncomeAmount></T4Slip></Slips></TaxData></TaxDataDelivery>";

        string shown;

        /// <summary>
        /// The program's main thread as the download sees it: the work handed to it runs on the
        /// thread pool, and what fails there is kept. The sign-in page opens in a browser there,
        /// which this machine has not.
        /// </summary>
        sealed class MainThread : SynchronizationContext
        {
            public readonly List<Exception> Failed = new List<Exception>();

            public override void Post(SendOrPostCallback work, object state)
            {
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    try { work(state); }
                    catch (Exception e) { lock (Failed) Failed.Add(e); }
                });
            }
        }

        public AutoFillTests()
        {
            File.WriteAllText(Path.Combine(Data, "taxdata", "130692544-2016.xml"), Slips);
            ApplicationStorage.SetProperty("TDDServer", Services + "tdd");
            ApplicationStorage.SetProperty("TDDSignInUrl", Services + "signin.html");
            ApplicationStorage.SetProperty("TDDPingHost", "127.0.0.1");
        }

        /// <summary>
        /// Accepts the disclaimer; when the download asks the taxpayer to sign in, hands the
        /// program back the address that the browser would (with no token of its own, so the staged
        /// one goes on); once the download is over, notes its message and closes.
        /// </summary>
        void Answer(NSWindow w)
        {
            if (w.WeakDelegate is WizardFinishPage page)
            {
                if (w == Member<NSPanel>(page, "_disclaimerPanel"))
                    Act(page, "DisclaimerOK:");
                else
                {
                    bool signedIn = false;
                    for (int i = 0; i < 100 && !Member<NSButton>(page, "_AFRCloseBnt").Enabled; i++)
                    {
                        if (!signedIn && Member<NSTextField>(page, "_AFRMsgTest").StringValue.StartsWith("Sign in"))
                            signedIn = typeof(MainWindow).GetMethod("HandleGetURLEvent", BindingFlags.Instance | BindingFlags.NonPublic)
                                .Invoke(Window, new object[] { new NSAppleEventDescriptor { StringValue = "zenlerex://signedin" }, null }) == null;
                        Thread.Sleep(100);
                    }
                    // The completion handler writes its message just after it enables Close.
                    Thread.Sleep(100);
                    shown = Member<NSTextField>(page, "_AFRMsgTest").StringValue;
                    Act(page, "ClosePressed:");
                }
            }
        }

        [Fact]
        public void AutoFill_AddsTheSlipsKeptForTheReturnsSIN()
        {
            TaxEngineManager eng = NewReturn(sin: "130692544");
            Modal = w =>
            {
                if (w == Member<NSPanel>(Window, "_AFRPanel"))
                {
                    WizardFinishPage page = (WizardFinishPage)Member<NSView>(Window, "_AFRView").Subviews[0].NextResponder;
                    Act(page, "StartTDD:");
                    Act(page, "AddSelectedItems:");
                    Act(Window, "AFRWinBntClose:");
                }
                else if (w.WeakDelegate == null && w.WindowController == null)
                    Press(w, "OK");
                else
                    Answer(w);
            };
            MainThread main = new MainThread();
            SynchronizationContext test = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(main);
            try
            {
                Menu("MenuCRA:", 2);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(test);
            }

            Assert.All(main.Failed, e => Assert.Contains("Process.Start", e.StackTrace));
            Assert.Equal("The tax data is retrieved successfully. Press Close to manage the retrieved data.", shown);
            Assert.Equal(2, eng.RowCount("T4"));
            Assert.Equal(41000.0, eng.GetValue("T4", "Line14", 1));
        }

        [Fact]
        public void NoticeOfAssessment_IsRefusedForASINWithNoTaxData()
        {
            NewReturn(sin: "210000006");
            Modal = Answer;
            Menu("MenuCRA:", 4);

            // A refused notice is told as an internal error, and no notice is shown.
            Assert.Equal("Internal error", shown);
            Assert.False(Member<NSPanel>(Window, "_AFRPanel").IsVisible);
        }
    }
}
