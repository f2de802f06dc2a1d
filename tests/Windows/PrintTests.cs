using System;
using System.IO;
using System.Reflection;
using Crownwood.Magic.Controls;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Xunit;
using ZenleRex.TaxEngine;
using Tests.Engine;
using A;

namespace Tests.Windows
{
    public class PrintTests
    {
        static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);

        /// <summary>
        /// The print wizard over the current (Manitoba) return, PDF chosen: its summary page lists the
        /// pages, and its PDF output renders them one PDF page each, as DoOutput does, into a file.
        /// </summary>
        [Fact]
        public void PdfOfTheCurrentReturn_HasItsPages()
        {
            TaxEngineManager ret = ReturnTests.NewReturn("Manitoba");
            ret.Loading = true;
            var processor = new ManitobaTaxProcessor(ret, ret.ID);
            ret.Loading = false;
            var tabs = new TL(new TabGroupLeaf());
            var federal = new global::A.A(ret, tabs, 850, 1100);
            var manitoba = new OP(ret, tabs, 850, 1100);
            federal.FU();
            manitoba.FU();
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".pdf");
            using (var wizard = new TB(ret, processor, federal, manitoba, false, true))
            {
                Call(wizard, "BuildPageList", null, EventArgs.Empty);
                PdfFonts.Use();
                var document = new PdfDocument();
                SC page;
                do
                {
                    PdfPage pdfPage = document.AddPage();
                    page = new SC(XGraphics.FromPdfPage(pdfPage), pdfPage);
                    Call(wizard, "PrintDocument_PrintPage", wizard, page);
                }
                while (page.O);
                document.Save(file);
            }
            Assert.True(PdfReader.Open(file, PdfDocumentOpenMode.Import).PageCount >= 2);
            File.Delete(file);
        }
    }
}
