using BarCode;

namespace A
{
    /// <summary>
    /// The PDF417 painter (BarCode.RPDF417) under the names 004_A gives its settings: VI the data,
    /// YI the error correction level, PI the data columns, SV and BV the least and most rows, UI and
    /// ZI the height and width of a bar, QV and OI the top and left margins, II the compaction; for
    /// Macro PDF417 GV the file id, NV/EV reset and prepare the segments, AV their count, CV the one
    /// EI paints.
    /// </summary>
    public class SZ : RPDF417
    {
        /// <summary>Compaction: the painter compacts the data as text.</summary>
        public enum YZ { Auto = tCompaction.txt }

        public string VI { get { return PDFCode; } set { PDFCode = value; } }
        public int YI { get { return PDFECLevel; } set { PDFECLevel = value; } }
        public YZ II { get { return (YZ)PDFMode; } set { PDFMode = (tCompaction)value; } }
        public int PI { get { return PDFColumns; } set { PDFColumns = value; } }
        public int SV { get { return PDFRows; } set { PDFRows = value; } }
        public int BV { get { return PDFMaxRows; } set { PDFMaxRows = value; } }
        public int UI { get { return PDFBarHeight; } set { PDFBarHeight = value; } }
        public int ZI { get { return PDFBarWidth; } set { PDFBarWidth = value; } }
        public int QV { get { return PDFTopMargin; } set { PDFTopMargin = value; } }
        public int OI { get { return PDFLeftMargin; } set { PDFLeftMargin = value; } }
        public int[] GV { get { return PDFMacroFileId; } set { PDFMacroFileId = value; } }
        public int AV { get { return PDFMacroSegmentCount; } set { PDFMacroSegmentCount = value; } }
        public int CV { get { return PDFMacroSegment; } set { PDFMacroSegment = value; } }

        public void NV() { resetMacroPDF(); }
        public void EV() { prepareMacroPDF(); }
        public void EI(GraphicsWrapper canvas, bool clear) { paintBarCode(canvas, clear); }
    }
}
