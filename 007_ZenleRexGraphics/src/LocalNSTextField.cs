/*
 * An NSTextField whose alignment rectangle is its own frame, so layout aligns it with no insets.
 */
using AppKit;
using CoreGraphics;
using Foundation;

namespace ZenleRex.Graphics
{
    public class LocalNSTextField : NSTextField
    {
		public LocalNSTextField (CGRect rect) :base(rect)
		{
		}

		public override CoreGraphics.CGRect GetAlignmentRectForFrame (CoreGraphics.CGRect frame)
		{
			return frame;
		}

    }
}
