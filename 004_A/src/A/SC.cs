using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace A
{
    /// <summary>
    /// One PDF page handed to the page renderer: P draws on V; the renderer sets O when another page
    /// follows.
    /// </summary>
    public class SC
    {
        public XGraphics P { get; private set; }
        public PdfPage V { get; private set; }
        public bool O { get; set; }

        public SC(XGraphics graphics, PdfPage page)
        {
            P = graphics;
            V = page;
        }
    }
}

namespace A
{
    /// <summary>
    /// PDFsharp 6 does not look for system fonts under Mono: each PDF job first lets every font
    /// family fall back to the fonts PDFsharp ships.
    /// </summary>
    public static class PdfFonts
    {
        public static void Use()
        {
            if (PdfSharp.Fonts.GlobalFontSettings.FallbackFontResolver == null)
                PdfSharp.Fonts.GlobalFontSettings.FallbackFontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
        }
    }
}
