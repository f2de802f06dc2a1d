using CoreGraphics;
using ZenleRex.Graphics;

namespace BarCode
{
    /// <summary>
    /// Draws barcode lines into a form page's context. Points are form units measured from the top
    /// left, as the page's components use them; Y_Scale stretches the vertical axis, so a bar at
    /// y 100 with Y_Scale 1.7 lands at form y 170. Lines collect between StartPath and EndPath and
    /// are stroked in black, each as wide as its pen.
    /// </summary>
    public class BarCodeGraphicWrapper : GraphicsWrapper
    {
        readonly TaxFormMacDrawContext drwCtx;

        public BarCodeGraphicWrapper(TaxFormMacDrawContext drwCtx)
        {
            this.drwCtx = drwCtx;
            Y_Scale = 1f;
        }

        public float Y_Scale { get; set; }

        public void StartPath()
        {
            drwCtx.context.BeginPath();
        }

        public void EndPath()
        {
            drwCtx.context.SetStrokeColor(TaxComponentWinCollection.BLACK_cl);
            drwCtx.context.StrokePath();
        }

        /// <summary>
        /// Drops the lines not yet stroked; what is already on the page stays.
        /// </summary>
        public void Clear()
        {
            drwCtx.context.BeginPath();
        }

        public void DrawLine(object pen, CGPoint point1, CGPoint point2)
        {
            drwCtx.context.SetLineWidth(System.Convert.ToSingle(pen) * drwCtx.xScale);
            drwCtx.context.AddLines(new CGPoint[] { ToDevice(point1), ToDevice(point2) });
        }

        CGPoint ToDevice(CGPoint pt)
        {
            return new CGPoint(pt.X * drwCtx.xScale, (drwCtx.WorldHeight - pt.Y * Y_Scale) * drwCtx.yScale);
        }
    }
}
