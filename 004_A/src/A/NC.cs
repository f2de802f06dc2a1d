using System;
using System.Drawing;
using BarCode;
using CoreGraphics;
using PdfSharp.Drawing;

namespace A
{
    /// <summary>
    /// The surface a barcode paints on (GraphicsWrapper) over a printer page (Graphics) or a PDF page
    /// (XGraphics): each bar is a black line as wide as its pen, drawn at once, so Clear has nothing
    /// pending to drop.
    /// </summary>
    public class NC : GraphicsWrapper
    {
        private readonly Graphics graphics;
        private readonly XGraphics pdf;

        public NC(Graphics graphics)
        {
            this.graphics = graphics;
        }

        public NC(XGraphics pdf)
        {
            this.pdf = pdf;
        }

        public void Clear()
        {
        }

        public void DrawLine(object pen, CGPoint point1, CGPoint point2)
        {
            float width = Convert.ToSingle(pen);
            if (graphics != null)
            {
                using (Pen line = new Pen(Color.Black, width))
                    graphics.DrawLine(line, (float)point1.X, (float)point1.Y, (float)point2.X, (float)point2.Y);
            }
            else
            {
                pdf.DrawLine(new XPen(XColors.Black, width), (double)point1.X, (double)point1.Y, (double)point2.X, (double)point2.Y);
            }
        }
    }
}
