// Stands in for Xamarin.Mac's WebKit: a web view keeps the HTML it is given and renders nothing.
using AppKit;
using Foundation;

namespace WebKit
{
    public class WebFrameView : NSView
    {
        public NSView DocumentView { get; } = new NSView();
    }

    public class WebFrame : NSObject
    {
        public string Html { get; private set; }
        public WebFrameView FrameView { get; } = new WebFrameView();
        public void LoadHtmlString(string htmlString, NSUrl baseUrl) => Html = htmlString;
        public void Reload() { }
    }

    public class WebView : NSView
    {
        public WebView() { }
        public WebView(System.IntPtr handle) : base(handle) { }
        public WebFrame MainFrame { get; } = new WebFrame();
    }
}
