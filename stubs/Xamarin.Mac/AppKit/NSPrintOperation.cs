// Stands in for Xamarin.Mac's AppKit printing: RunOperation has the view lay out and draw each page into a print
// context (NSGraphicsContext.CurrentContext.IsDrawingToScreen is false meanwhile) that produces no output.
using System;
using CoreGraphics;
using Foundation;

namespace AppKit
{
    public enum NSPrintingPaginationMode : ulong { Auto, Fit, Clip }

    [Flags]
    public enum NSPrintPanelOptions : long { ShowsCopies = 1, ShowsPageRange = 2, ShowsPaperSize = 4, ShowsOrientation = 8, ShowsScaling = 16, ShowsPrintSelection = 32, ShowsPageSetupAccessory = 256, ShowsPreview = 131072 }

    public class NSPrintInfo : NSObject
    {
        public CGSize PaperSize { get; set; } = new CGSize(612, 792);
        public nfloat TopMargin { get; set; } = 72;
        public nfloat BottomMargin { get; set; } = 72;
        public nfloat LeftMargin { get; set; } = 72;
        public nfloat RightMargin { get; set; } = 72;
        public NSPrintingPaginationMode HorizontalPagination { get; set; }
        public NSPrintingPaginationMode VerticalPagination { get; set; }
        public nfloat ScalingFactor { get; set; } = 1;
    }

    public class NSPrintPanel : NSObject
    {
        public NSPrintPanelOptions Options { get; set; }
    }

    public class NSPrintOperation : NSObject
    {
        readonly NSView view;
        NSPrintOperation(NSView view) { this.view = view; }
        public static NSPrintOperation FromView(NSView view) => new NSPrintOperation(view);
        public NSPrintInfo PrintInfo { get; set; } = new NSPrintInfo();
        public NSPrintPanel PrintPanel { get; set; } = new NSPrintPanel();

        public bool RunOperation()
        {
            NSGraphicsContext.CurrentContext = new NSGraphicsContext(false);
            try
            {
                var range = new NSRange(1, 1);
                if (!view.KnowsPageRange(ref range))
                    view.DrawRect(view.Bounds);
                else
                    for (nint page = range.Location; page < range.Location + range.Length; page++)
                        view.DrawRect(view.RectForPage(page));
            }
            finally
            {
                NSGraphicsContext.Reset();
            }
            return true;
        }
    }
}
