using Foundation;

namespace ElbeNor
{
    [Register("WizardFinishPage")]
    partial class WizardFinishPage
    {
        [Outlet]
        AppKit.NSButton _addItemsBnt { get; set; }

        [Outlet]
        AppKit.NSButton _AFRCancelBnt { get; set; }

        [Outlet]
        AppKit.NSButton _AFRCloseBnt { get; set; }

        [Outlet]
        AppKit.NSTextField _AFRMsgTest { get; set; }

        [Outlet]
        AppKit.NSPanel _AFRProgressPanel { get; set; }

        [Outlet]
        AppKit.NSProgressIndicator _AFRProgressSpinner { get; set; }

        [Outlet]
        AppKit.NSView _bgListView { get; set; }

        [Outlet]
        AppKit.NSScrollView _dataListView { get; set; }

        [Outlet]
        AppKit.NSPanel _disclaimerPanel { get; set; }

        [Outlet]
        AppKit.NSTextView _disclaimerTextView { get; set; }

        [Outlet]
        AppKit.NSScrollView _disclaimerView { get; set; }

        [Outlet]
        AppKit.NSTextView _NOATextView { get; set; }

        [Outlet]
        AppKit.NSScrollView _NOAViewer { get; set; }

        [Outlet]
        WebKit.WebView _NOAWebView { get; set; }

        [Outlet]
        AppKit.NSPanel _NOAWindow { get; set; }

        [Outlet]
        AppKit.NSImageView _NoImageView { get; set; }

        [Outlet]
        AppKit.NSImageView _OKimageView { get; set; }

        [Outlet]
        AppKit.NSScrollView _preview { get; set; }

        [Outlet]
        AppKit.NSTextView _previewTextView { get; set; }

        [Outlet]
        AppKit.NSButton _printBnt { get; set; }

        [Outlet]
        AppKit.NSButton _selectAllCheckBox { get; set; }

        [Outlet]
        AppKit.NSView _statusView { get; set; }

        [Outlet]
        AppKit.NSTextField _testSIN { get; set; }

        [Outlet]
        AppKit.NSBox _webVGrParnt { get; set; }

        [Outlet]
        AppKit.NSView _webviewParent { get; set; }

        [Outlet]
        AppKit.NSView NOAView { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (_addItemsBnt != null)
            {
                _addItemsBnt.Dispose();
                _addItemsBnt = null;
            }

            if (_AFRCancelBnt != null)
            {
                _AFRCancelBnt.Dispose();
                _AFRCancelBnt = null;
            }

            if (_AFRCloseBnt != null)
            {
                _AFRCloseBnt.Dispose();
                _AFRCloseBnt = null;
            }

            if (_AFRMsgTest != null)
            {
                _AFRMsgTest.Dispose();
                _AFRMsgTest = null;
            }

            if (_AFRProgressPanel != null)
            {
                _AFRProgressPanel.Dispose();
                _AFRProgressPanel = null;
            }

            if (_AFRProgressSpinner != null)
            {
                _AFRProgressSpinner.Dispose();
                _AFRProgressSpinner = null;
            }

            if (_bgListView != null)
            {
                _bgListView.Dispose();
                _bgListView = null;
            }

            if (_dataListView != null)
            {
                _dataListView.Dispose();
                _dataListView = null;
            }

            if (_disclaimerPanel != null)
            {
                _disclaimerPanel.Dispose();
                _disclaimerPanel = null;
            }

            if (_disclaimerTextView != null)
            {
                _disclaimerTextView.Dispose();
                _disclaimerTextView = null;
            }

            if (_disclaimerView != null)
            {
                _disclaimerView.Dispose();
                _disclaimerView = null;
            }

            if (_NOATextView != null)
            {
                _NOATextView.Dispose();
                _NOATextView = null;
            }

            if (_NOAViewer != null)
            {
                _NOAViewer.Dispose();
                _NOAViewer = null;
            }

            if (_NOAWindow != null)
            {
                _NOAWindow.Dispose();
                _NOAWindow = null;
            }

            if (_NoImageView != null)
            {
                _NoImageView.Dispose();
                _NoImageView = null;
            }

            if (_OKimageView != null)
            {
                _OKimageView.Dispose();
                _OKimageView = null;
            }

            if (_preview != null)
            {
                _preview.Dispose();
                _preview = null;
            }

            if (_previewTextView != null)
            {
                _previewTextView.Dispose();
                _previewTextView = null;
            }

            if (_printBnt != null)
            {
                _printBnt.Dispose();
                _printBnt = null;
            }

            if (_selectAllCheckBox != null)
            {
                _selectAllCheckBox.Dispose();
                _selectAllCheckBox = null;
            }

            if (_statusView != null)
            {
                _statusView.Dispose();
                _statusView = null;
            }

            if (_testSIN != null)
            {
                _testSIN.Dispose();
                _testSIN = null;
            }

            if (_NOAWebView != null)
            {
                _NOAWebView.Dispose();
                _NOAWebView = null;
            }

            if (NOAView != null)
            {
                NOAView.Dispose();
                NOAView = null;
            }

            if (_webviewParent != null)
            {
                _webviewParent.Dispose();
                _webviewParent = null;
            }

            if (_webVGrParnt != null)
            {
                _webVGrParnt.Dispose();
                _webVGrParnt = null;
            }
        }
    }
}
