using System.Drawing;
using System.Windows.Forms;

namespace A
{
    /// <summary>The toolbar under the menu: a panel framed by a line of colour IV and width SV.</summary>
    public class ZX : Panel
    {
        private Color iv = Color.Transparent;
        private int sv;

        public ZX() { DoubleBuffered = true; }

        public Color IV { get { return iv; } set { iv = value; Invalidate(); } }
        public int SV { get { return sv; } set { sv = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (sv <= 0) return;
            using (Pen pen = new Pen(iv, sv))
                e.Graphics.DrawRectangle(pen, sv / 2, sv / 2, Width - sv, Height - sv);
        }
    }
}
