using System.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// What a form page draws on: GDI+ (C, the screen and the printer) or a PDF page (D). The scales
    /// take form units to the page's units and the offset moves the page; drawLg is the language
    /// drawn. EQY.O's handlers get it to draw on the same page.
    /// </summary>
    public class XOS : TaxFormDrawContext
    {
        /// <summary>The taxpayer's names, as VU reads them from the return (DataSet.TAXPAYER).</summary>
        public const string KEY_FOR_3_LETTER_ID = "FirstName";
        public const string KEY_FOR_NAME_LAST = "LastName";

        private static readonly TaxFormMacDrawContext palette = new TaxFormMacDrawContext();
        private readonly float left;
        private readonly float top;

        public Graphics C { get; private set; }
        public XGraphics D { get; private set; }

        public XOS(Graphics graphics, float scale, int x, int y) : this(scale, x, y)
        {
            C = graphics;
        }

        public XOS(XGraphics graphics, float scale, int x, int y) : this(scale, x, y)
        {
            D = graphics;
        }

        private XOS(float scale, int x, int y)
        {
            xScale = yScale = scale;
            left = x;
            top = y;
            drawLg = TaxApplication.taxFormLanguage;
        }

        /// <summary>A colour named as the form layouts name them ("Red", "RGB 255 128 0", "C3", ...).</summary>
        internal static Color ColorOf(string name)
        {
            System.nfloat[] rgba;
            palette.GetColor(name).GetComponents(out rgba);
            return Color.FromArgb((int)(rgba[3] * 255), (int)(rgba[0] * 255), (int)(rgba[1] * 255), (int)(rgba[2] * 255));
        }

        internal void Line(float x1, float y1, float x2, float y2, float width)
        {
            width = width * yScale <= 0 ? 1 : width * yScale;
            if (C != null)
            {
                using (Pen pen = new Pen(Color.Black, width))
                    C.DrawLine(pen, X(x1), Y(y1), X(x2), Y(y2));
            }
            else
            {
                D.DrawLine(new XPen(XColors.Black, width), X(x1), Y(y1), X(x2), Y(y2));
            }
        }

        internal void Rectangle(STPoint p1, STPoint p2, Color color, bool fill)
        {
            float x = X(p1.X), y = Y(p1.Y), w = (p2.X - p1.X) * xScale, h = (p2.Y - p1.Y) * yScale;
            if (C != null)
            {
                if (fill)
                {
                    using (SolidBrush brush = new SolidBrush(color))
                        C.FillRectangle(brush, x, y, w, h);
                }
                else
                {
                    using (Pen pen = new Pen(color))
                        C.DrawRectangle(pen, x, y, w, h);
                }
            }
            else
            {
                XColor xcolor = XColor.FromArgb(color.A, color.R, color.G, color.B);
                if (fill)
                    D.DrawRectangle(new XSolidBrush(xcolor), x, y, w, h);
                else
                    D.DrawRectangle(new XPen(xcolor), x, y, w, h);
            }
        }

        /// <summary>
        /// Text whose top left corner is at (x, y) in form units, or whose right end is at right when
        /// right is not negative. size is in form units.
        /// </summary>
        internal void Text(string text, float x, float y, float size, bool bold, bool italic, Color color, float right)
        {
            if (string.IsNullOrEmpty(text))
                return;
            float height = size * yScale;
            if (C != null)
            {
                FontStyle style = (bold ? FontStyle.Bold : FontStyle.Regular) | (italic ? FontStyle.Italic : FontStyle.Regular);
                using (Font font = new Font(FontFamily.GenericSansSerif, height, style, GraphicsUnit.World))
                using (SolidBrush brush = new SolidBrush(color))
                {
                    float at = right < 0 ? X(x) : X(right) - C.MeasureString(text, font).Width;
                    C.DrawString(text, font, brush, at, Y(y));
                }
            }
            else
            {
                XFontStyleEx style = (bold ? XFontStyleEx.Bold : XFontStyleEx.Regular) | (italic ? XFontStyleEx.Italic : XFontStyleEx.Regular);
                XFont font = new XFont("Arial", height, style, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
                XBrush brush = new XSolidBrush(XColor.FromArgb(color.A, color.R, color.G, color.B));
                double at = right < 0 ? X(x) : X(right) - D.MeasureString(text, font).Width;
                D.DrawString(text, font, brush, at, Y(y), XStringFormats.TopLeft);
            }
        }

        private float X(float x)
        {
            return left + x * xScale;
        }

        private float Y(float y)
        {
            return top + y * yScale;
        }
    }
}
