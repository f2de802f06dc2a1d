// Stands in for Xamarin.Mac's AppKit views: NSResponder and NSView keep frame, hierarchy and flags; nothing is drawn.
using System;
using System.Collections.Generic;
using CoreGraphics;
using Foundation;

namespace AppKit
{
    public class NSResponder : NSObject
    {
        public NSResponder() { }
        public NSResponder(IntPtr handle) : base(handle) { }
        public NSResponder(NSCoder coder) : base(coder) { }
        public NSResponder NextResponder { get; set; }
        public virtual bool BecomeFirstResponder() => true;
        public virtual bool ResignFirstResponder() => true;
    }

    public class NSView : NSResponder
    {
        readonly List<NSView> subviews = new List<NSView>();
        CGRect frame;

        public NSView() { }
        public NSView(CGRect frameRect) { frame = frameRect; }
        public NSView(IntPtr handle) : base(handle) { }
        public NSView(NSCoder coder) : base(coder) { }

        public virtual CGRect Frame { get => frame; set => frame = value; }
        public virtual CGRect Bounds { get => new CGRect(CGPoint.Empty, frame.Size); set => frame.Size = value.Size; }
        public void SetFrameOrigin(CGPoint origin) => Frame = new CGRect(origin, frame.Size);
        public void SetFrameSize(CGSize size) => Frame = new CGRect(frame.Location, size);

        public NSView Superview { get; private set; }
        public NSView[] Subviews => subviews.ToArray();
        public NSWindow Window => Superview != null ? Superview.Window : ownerWindow;
        internal NSWindow ownerWindow;

        public virtual void AddSubview(NSView view)
        {
            view.RemoveFromSuperview();
            subviews.Add(view);
            view.Superview = this;
        }

        public virtual void RemoveFromSuperview()
        {
            Superview?.subviews.Remove(this);
            Superview = null;
        }

        public virtual bool Hidden { get; set; }
        public virtual string ToolTip { get; set; }
        public virtual nint Tag { get; set; }
        public virtual bool NeedsDisplay { get; set; }
        public virtual bool WantsLayer { get; set; }
        public virtual CoreAnimation.CALayer Layer { get; set; } = new CoreAnimation.CALayer();
        public virtual NSViewResizingMask AutoresizingMask { get; set; }
        public virtual void DrawRect(CGRect dirtyRect) { }
        public virtual CGRect GetAlignmentRectForFrame(CGRect frame) => frame;
        public void AddTrackingArea(NSTrackingArea trackingArea) { }
        public void AddCursorRect(CGRect rect, NSCursor cursor) { }
        public virtual void ResetCursorRects() { }
        public virtual bool KnowsPageRange(ref NSRange aRange) => false;
        public virtual CGRect RectForPage(nint pageNumber) => Bounds;
        public void Print(NSObject sender) => NSPrintOperation.FromView(this).RunOperation();
    }

    public class NSTrackingArea : NSObject { }

    public class NSBox : NSView
    {
        public NSBox() { }
        public NSBox(IntPtr handle) : base(handle) { }
        public string Title { get; set; }
        public NSColor FillColor { get; set; }
    }

    public class NSImageView : NSControl
    {
        public NSImageView() { }
        public NSImageView(CGRect frameRect) : base(frameRect) { }
        public NSImage Image { get; set; }
    }

    public class NSClipView : NSView
    {
        public void ScrollPoint(CGPoint point) { }
    }

    public class NSScroller : NSControl { }

    public class NSScrollView : NSView
    {
        public NSScrollView() { }
        public NSScrollView(CGRect frameRect) : base(frameRect) { }
        public NSScrollView(IntPtr handle) : base(handle) { }
        public bool HasVerticalScroller { get; set; }
        public bool HasHorizontalScroller { get; set; }
        public bool AutohidesScrollers { get; set; }
        public NSScroller VerticalScroller { get; set; } = new NSScroller();
        public NSClipView ContentView { get; } = new NSClipView();
        public CGSize ContentSize => Frame.Size;
        public NSView DocumentView
        {
            get => ContentView.Subviews.Length > 0 ? ContentView.Subviews[0] : null;
            set { DocumentView?.RemoveFromSuperview(); ContentView.AddSubview(value); }
        }
    }

    public class NSTabViewItem : NSObject
    {
        public string Label { get; set; }
        public NSView View { get; set; }
    }

    public class NSTabView : NSView
    {
        readonly List<NSTabViewItem> items = new List<NSTabViewItem>();
        public NSTabViewItem[] Items => items.ToArray();
        public NSTabViewItem Selected { get; private set; }
        public void Add(NSTabViewItem item) { items.Add(item); if (Selected == null) Selected = item; }
        public void Remove(NSTabViewItem item) { items.Remove(item); if (Selected == item) Selected = items.Count > 0 ? items[0] : null; }
        public void Select(NSTabViewItem item) => Selected = item;
    }

    public class NSProgressIndicator : NSView
    {
        public bool Indeterminate { get; set; }
        public bool UsesThreadedAnimation { get; set; }
        public bool Animating { get; private set; }
        public void StartAnimation(NSObject sender) => Animating = true;
        public void StopAnimation(NSObject sender) => Animating = false;
    }
}
