using System.Collections.Generic;
using System.Linq;
using BarCode;
using CoreGraphics;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.PDF417;

namespace Tests.Graphics
{
    public class RPDF417Tests
    {
        /// <summary>Keeps the bars a painter draws, as (column, row) modules.</summary>
        class BarRecorder : GraphicsWrapper
        {
            public readonly List<CGPoint[]> Lines = new List<CGPoint[]>();
            public int Clears;
            public void Clear() => Clears++;
            public void DrawLine(object pen, CGPoint point1, CGPoint point2) => Lines.Add(new[] { point1, point2 });
        }

        static RPDF417 Painter(string code) => new RPDF417
        {
            PDFCode = code, PDFECLevel = 4, PDFMode = RPDF417.tCompaction.txt, PDFColumns = 10,
            PDFRows = 50, PDFMaxRows = 90, PDFBarHeight = 2, PDFBarWidth = 1, PDFTopMargin = 586, PDFLeftMargin = 334
        };

        /// <summary>Reads the recorded bars back as an image, as a scanner would, and decodes it.</summary>
        static Result Scan(BarRecorder bars, RPDF417 pdf)
        {
            const int scaleX = 3, scaleY = 9, quiet = 30;
            var modules = bars.Lines.Select(l => (col: (int)((l[0].X - pdf.PDFLeftMargin) / pdf.PDFBarWidth), row: (int)((l[0].Y - pdf.PDFTopMargin) / pdf.PDFBarHeight))).ToList();
            int width = (modules.Max(m => m.col) + 1) * scaleX + 2 * quiet, height = (modules.Max(m => m.row) + 1) * scaleY + 2 * quiet;
            var gray = Enumerable.Repeat((byte)255, width * height).ToArray();
            foreach (var (col, row) in modules)
                for (int y = 0; y < scaleY; y++)
                    for (int x = 0; x < scaleX; x++)
                        gray[(quiet + row * scaleY + y) * width + quiet + col * scaleX + x] = 0;
            var source = new RGBLuminanceSource(gray, width, height, RGBLuminanceSource.BitmapFormat.Gray8);
            return new PDF417Reader().decode(new BinaryBitmap(new HybridBinarizer(source)));
        }

        [Fact]
        public void PaintBarCode_DrawsTheBarsOfTheSymbol()
        {
            string code = "T1;2016;046454286;SMITH;JOHN;L150=52000.00;L260=48500.00;L435=7750.25";
            var pdf = Painter(code);
            var bars = new BarRecorder();

            pdf.paintBarCode(bars, true);

            Assert.Equal(1, bars.Clears);
            Assert.All(bars.Lines, l => Assert.Equal(l[0].Y + pdf.PDFBarHeight, l[1].Y));
            // 239 modules across: start, left indicator, 10 data columns, right indicator (17 each)
            // and stop (18); PDFRows rows at least.
            Assert.Equal(238, (int)(bars.Lines.Max(l => l[0].X) - pdf.PDFLeftMargin));
            Assert.Equal(50, (int)((bars.Lines.Max(l => l[0].Y) - pdf.PDFTopMargin) / pdf.PDFBarHeight) + 1);
            Assert.Equal(code, Scan(bars, pdf).Text);
        }

        [Fact]
        public void MacroPDF_SplitsTheCodeIntoSegmentsThatReadBackInOrder()
        {
            string code = string.Concat(Enumerable.Range(0, 60).Select(i => "L" + (100 + i) + "=" + (i * 1234.5).ToString("0.00") + ";"));
            var pdf = Painter(code);
            pdf.PDFMacroFileId = new[] { 1, 2, 3 };
            pdf.PDFMacroSegmentCount = 2;
            pdf.PDFRows = 40;
            pdf.PDFMaxRows = 60;
            pdf.resetMacroPDF();
            pdf.prepareMacroPDF();

            Assert.Equal(2, pdf.PDFMacroSegmentCount);
            string read = "";
            for (int segment = 0; segment < 2; segment++)
            {
                var bars = new BarRecorder();
                pdf.PDFMacroSegment = segment;
                pdf.paintBarCode(bars, segment == 0);
                var result = Scan(bars, pdf);
                var macro = (PDF417ResultMetadata)result.ResultMetadata[ResultMetadataType.PDF417_EXTRA_METADATA];
                Assert.Equal(segment, macro.SegmentIndex);
                Assert.Equal("001002003", macro.FileId);
                read += result.Text;
            }
            Assert.Equal(code, read);
        }

        [Fact]
        public void PrepareMacroPDF_AddsSegmentsWhenTheCodeDoesNotFitTheRows()
        {
            var pdf = Painter(new string('X', 1300));
            pdf.PDFMacroFileId = new[] { 1, 2, 3 };
            pdf.PDFMacroSegmentCount = 1;
            pdf.PDFRows = 3;
            pdf.PDFMaxRows = 30;

            pdf.prepareMacroPDF();

            Assert.True(pdf.PDFMacroSegmentCount > 2);
        }
    }
}
