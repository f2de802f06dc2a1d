/*
 * Declares a drawing surface contract that is cleared, then drawn on with line segments.
 */
using System.Security.Cryptography;
using CoreGraphics;
using Foundation;

namespace BarCode
{
    public interface GraphicsWrapper
    {
        void Clear();

        void DrawLine(object pen, CGPoint point1, CGPoint point2);
    }
}
