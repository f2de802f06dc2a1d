using System.Drawing.Printing;

namespace A
{
    /// <summary>
    /// The size of the page being drawn, from a printer page or a PDF page (SC): D and T the whole
    /// page, C and M the part inside the margins, N the printer's hard left margin that the drawing
    /// origin already sits at. Printer pages count in hundredths of an inch, PDF pages in points.
    /// </summary>
    public class YC
    {
        public int D { get; private set; }
        public int T { get; private set; }
        public int C { get; private set; }
        public int M { get; private set; }
        public int N { get; private set; }

        public YC(PrintPageEventArgs args)
        {
            D = args.PageBounds.Width;
            T = args.PageBounds.Height;
            C = args.MarginBounds.Width;
            M = args.MarginBounds.Height;
            N = (int)args.PageSettings.HardMarginX;
        }

        public YC(SC page)
        {
            D = C = (int)page.V.Width.Point;
            T = M = (int)page.V.Height.Point;
        }
    }
}
