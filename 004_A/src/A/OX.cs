using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// The program's button: its own colours for text (ZV, AV under the mouse), border (YV outer,
    /// KV inner), background (RV to UV when EV is set, in the direction MV), rounded corners of
    /// radius BV, and the tooltip NV, shown when JP is set.
    /// </summary>
    public class OX : Button
    {
        public enum WL { O, P }

        private static readonly ToolTip tips = new ToolTip();
        private Color zv = SystemColors.ControlText, av = SystemColors.ControlText, yv = Color.Transparent, kv = Color.Transparent;
        private Color rv = Color.Transparent, uv = Color.Transparent;
        private int bv;
        private bool jp, ev, hot;
        private string nv = "";
        private WL mv = WL.O;

        public OX()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            BackColor = Color.Transparent;
        }

        public Color ZV { get { return zv; } set { zv = value; Invalidate(); } }
        public Color AV { get { return av; } set { av = value; Invalidate(); } }
        public Color YV { get { return yv; } set { yv = value; Invalidate(); } }
        public Color KV { get { return kv; } set { kv = value; Invalidate(); } }
        public Color RV { get { return rv; } set { rv = value; Invalidate(); } }
        public Color UV { get { return uv; } set { uv = value; Invalidate(); } }
        public int BV { get { return bv; } set { bv = value; Invalidate(); } }
        public bool EV { get { return ev; } set { ev = value; Invalidate(); } }
        public WL MV { get { return mv; } set { mv = value; Invalidate(); } }
        public bool JP { get { return jp; } set { jp = value; tips.SetToolTip(this, jp ? nv : null); } }
        public string NV { get { return nv; } set { nv = value ?? ""; if (jp) tips.SetToolTip(this, nv); } }

        protected override void OnMouseEnter(System.EventArgs e) { hot = true; Invalidate(); base.OnMouseEnter(e); }
        protected override void OnMouseLeave(System.EventArgs e) { hot = false; Invalidate(); base.OnMouseLeave(e); }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            using (GraphicsPath shape = Shape(bounds, bv))
            {
                if (ev && bounds.Width > 0 && bounds.Height > 0)
                    using (Brush back = new LinearGradientBrush(bounds, rv, uv, mv == WL.P ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical))
                        g.FillPath(back, shape);
                Image image = Image ?? (ImageList != null && ImageIndex >= 0 && ImageIndex < ImageList.Images.Count ? ImageList.Images[ImageIndex] : null);
                if (image != null)
                    g.DrawImage(image, Place(image.Size, ImageAlign));
                TextRenderer.DrawText(g, Text, Font, bounds, Enabled ? (hot ? av : zv) : SystemColors.GrayText, Flags(TextAlign));
                using (Pen outer = new Pen(yv))
                    g.DrawPath(outer, shape);
                bounds.Inflate(-1, -1);
                using (GraphicsPath inner = Shape(bounds, bv - 1))
                using (Pen pen = new Pen(kv))
                    g.DrawPath(pen, inner);
            }
        }

        private static GraphicsPath Shape(Rectangle r, int radius)
        {
            GraphicsPath path = new GraphicsPath();
            int d = System.Math.Min(2 * radius, System.Math.Min(r.Width, r.Height));
            if (d <= 1)
            {
                path.AddRectangle(r);
                return path;
            }
            path.AddArc(r.X, r.Y, d, d, 180, 90);
            path.AddArc(r.Right - d, r.Y, d, d, 270, 90);
            path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            path.AddArc(r.X, r.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }

        private Rectangle Place(Size size, ContentAlignment align)
        {
            int x = (align & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0 ? 2
                : (align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0 ? Width - size.Width - 2 : (Width - size.Width) / 2;
            int y = (align & (ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight)) != 0 ? 2
                : (align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0 ? Height - size.Height - 2 : (Height - size.Height) / 2;
            return new Rectangle(new Point(x, y), size);
        }

        private static TextFormatFlags Flags(ContentAlignment align)
        {
            TextFormatFlags flags = TextFormatFlags.WordBreak;
            if ((align & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0) flags |= TextFormatFlags.Left;
            else if ((align & (ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight)) != 0) flags |= TextFormatFlags.Right;
            else flags |= TextFormatFlags.HorizontalCenter;
            if ((align & (ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight)) != 0) flags |= TextFormatFlags.Top;
            else if ((align & (ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight)) != 0) flags |= TextFormatFlags.Bottom;
            else flags |= TextFormatFlags.VerticalCenter;
            return flags;
        }
    }
}
