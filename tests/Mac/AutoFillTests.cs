using System.Threading;
using AppKit;
using ElbeNor;
using Xunit;
using ZenleRex.TaxEngine;

namespace Tests.Mac
{
    /// <summary>
    /// Auto-fill my return and the notice of assessment, from the CRA menu through the disclaimer
    /// to the request that stages the download at the CRA's tax data server of the settings: here a
    /// server on this machine that refuses it.
    /// </summary>
    public class AutoFillTests : MacTest
    {
        const string Refusal = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"><soapenv:Body>"
            + "<StageTDDNetfileResponse xmlns=\"http://www.cra-arc.gc.ca/xmlns/tdd/2-2-0\"><ReturnCode xmlns=\"http://www.cra-arc.gc.ca/xmlns/tdd/2-1-0\">7</ReturnCode>"
            + "</StageTDDNetfileResponse></soapenv:Body></soapenv:Envelope>";

        string shown;

        /// <summary>Accepts the disclaimer and, once the download is over, notes its message and closes.</summary>
        void Answer(NSWindow w)
        {
            if (w.WeakDelegate is WizardFinishPage page)
            {
                if (w == Member<NSPanel>(page, "_disclaimerPanel"))
                    Act(page, "DisclaimerOK:");
                else
                {
                    for (int i = 0; i < 100 && !Member<NSButton>(page, "_AFRCloseBnt").Enabled; i++)
                        Thread.Sleep(100);
                    shown = Member<NSTextField>(page, "_AFRMsgTest").StringValue;
                    Act(page, "ClosePressed:");
                }
            }
        }

        System.Threading.Tasks.Task<string> Server()
        {
            NewReturn(sin: "130692544");
            var staged = Serve(Refusal, out string server);
            ApplicationStorage.SetProperty("TDDServer", server);
            ApplicationStorage.SetProperty("TDDPingHost", "127.0.0.1");
            return staged;
        }

        [Fact]
        public void AutoFill_AsksTheCRAForTheTaxDataOfTheReturnsSIN()
        {
            var staged = Server();
            Modal = w =>
            {
                if (w == Member<NSPanel>(Window, "_AFRPanel"))
                {
                    Act(Member<NSView>(Window, "_AFRView").Subviews[0].NextResponder, "StartTDD:");
                    Act(Window, "AFRWinBntClose:");
                }
                else
                    Answer(w);
            };
            Menu("MenuCRA:", 2);

            Assert.True(staged.Wait(10000));
            Assert.Contains("<Sin>130692544</Sin>", staged.Result);
            Assert.Contains("<TaxYear>2016</TaxYear>", staged.Result);
            Assert.EndsWith("refused the request, code 7", shown);
        }

        [Fact]
        public void NoticeOfAssessment_AsksTheCRAForTheReturnsSIN()
        {
            var staged = Server();
            Modal = Answer;
            Menu("MenuCRA:", 4);

            Assert.True(staged.Wait(10000));
            Assert.Contains("<Sin>130692544</Sin>", staged.Result);
            // A refused notice is told as an internal error, and no notice is shown.
            Assert.Equal("Internal error", shown);
            Assert.False(Member<NSPanel>(Window, "_AFRPanel").IsVisible);
        }
    }
}
