using System;
using System.Collections.Generic;
using System.Linq;
using CoreGraphics;
using ZXing;
using ZXing.Common;
using ZXing.PDF417;
using ZXing.PDF417.Internal;

namespace BarCode
{
    /// <summary>
    /// PDF417 painter. ZXing encodes PDFCode into the symbol's module matrix, and paintBarCode draws
    /// each dark module as a bar PDFBarWidth wide and PDFBarHeight high, from PDFLeftMargin and
    /// PDFTopMargin, through a GraphicsWrapper. For Macro PDF417, prepareMacroPDF splits the code
    /// into PDFMacroSegmentCount segments (more when a segment does not fit PDFMaxRows rows) and
    /// PDFMacroSegment picks the one to paint. PDFColumns data columns are used, with PDFRows to
    /// PDFMaxRows rows; txt, the only PDFMode, is text compaction.
    /// </summary>
    public class RPDF417
    {
        public enum tCompaction { txt }

        List<string> segments;

        public string PDFCode { get; set; }
        public int PDFECLevel { get; set; }
        public tCompaction PDFMode { get; set; }
        public int PDFColumns { get; set; }
        public int PDFRows { get; set; }
        public int PDFMaxRows { get; set; }
        public int PDFBarWidth { get; set; }
        public int PDFBarHeight { get; set; }
        public int PDFTopMargin { get; set; }
        public int PDFLeftMargin { get; set; }
        public int[] PDFMacroFileId { get; set; }
        public int PDFMacroSegmentCount { get; set; }
        public int PDFMacroSegment { get; set; }

        public void resetMacroPDF()
        {
            segments = null;
            PDFMacroSegment = 0;
        }

        /// <summary>
        /// Splits PDFCode into equal parts, starting with PDFMacroSegmentCount of them and adding one
        /// while any part is too long for its symbol; PDFMacroSegmentCount then holds the count used.
        /// </summary>
        public void prepareMacroPDF()
        {
            for (int count = Math.Max(1, PDFMacroSegmentCount); ; count++)
            {
                int len = (PDFCode.Length + count - 1) / count;
                segments = new List<string>();
                for (int start = 0; start < PDFCode.Length; start += len)
                    segments.Add(PDFCode.Substring(start, Math.Min(len, PDFCode.Length - start)));
                PDFMacroSegmentCount = segments.Count;
                try
                {
                    for (int i = 0; i < segments.Count; i++)
                        Encode(i);
                    return;
                }
                catch (WriterException)
                {
                }
            }
        }

        /// <summary>
        /// Paints the symbol (the current segment once prepareMacroPDF has run); clear first drops
        /// the surface's pending drawing.
        /// </summary>
        public void paintBarCode(GraphicsWrapper g, bool clear)
        {
            BitMatrix modules = Encode(segments == null ? -1 : PDFMacroSegment);
            if (clear)
                g.Clear();
            for (int row = 0; row < modules.Height; row++)
            {
                float top = PDFTopMargin + row * PDFBarHeight;
                for (int col = 0; col < modules.Width; col++)
                {
                    if (!modules[col, row])
                        continue;
                    float x = PDFLeftMargin + col * PDFBarWidth + PDFBarWidth / 2f;
                    g.DrawLine(PDFBarWidth, new CGPoint(x, top), new CGPoint(x, top + PDFBarHeight));
                }
            }
        }

        /// <summary>
        /// The module matrix of the whole code (segment -1) or of one macro segment: one matrix row
        /// per symbol row, no quiet zone.
        /// </summary>
        BitMatrix Encode(int segment)
        {
            var options = new PDF417EncodingOptions
            {
                ErrorCorrection = (PDF417ErrorCorrectionLevel)PDFECLevel,
                Compaction = Compaction.TEXT,
                Dimensions = new Dimensions(PDFColumns, PDFColumns, PDFRows, PDFMaxRows),
                AspectRatio = PDF417AspectRatio.A1,
                Margin = 0
            };
            string data = PDFCode;
            if (segment >= 0)
            {
                data = segments[segment];
                options.Hints[EncodeHintType.PDF417_MACRO_META_DATA] = new PDF417MacroMetadata
                {
                    SegmentIndex = segment,
                    SegmentCount = segments.Count,
                    FileId = string.Concat(PDFMacroFileId.Select(id => id.ToString("000")))
                };
            }
            return new PDF417Writer().encode(data, BarcodeFormat.PDF_417, 0, 0, options.Hints);
        }
    }
}
