using Foundation;
using System.CodeDom.Compiler;

namespace ElbeNor
{
	partial class File1035
	{
		[Outlet]
		AppKit.NSButton _confirmCheck { get; set; }

		[Outlet]
		AppKit.NSClipView _errorView { get; set; }

		[Outlet]
		AppKit.NSButton _linkBtn { get; set; }

		[Outlet]
		AppKit.NSTextField _transsStatus { get; set; }

		[Outlet]
		AppKit.NSButton _trsmtBnt { get; set; }

		[Outlet]
		AppKit.NSTextView _webErrorMsg { get; set; }

		[Outlet]
		AppKit.NSTextField linkText { get; set; }

		[Action("ClosePress:")]
		partial void ClosePress(Foundation.NSObject sender);

		[Action("ConfirmCheck:")]
		partial void ConfirmCheck(Foundation.NSObject sender);

		[Action("LinkButtonPress:")]
		partial void LinkButtonPress(Foundation.NSObject sender);

		[Action("PrintPress:")]
		partial void PrintPress(Foundation.NSObject sender);

		[Action("TransmitClick:")]
		partial void TransmitClick(Foundation.NSObject sender);

		void ReleaseDesignerOutlets()
		{
			if (_confirmCheck != null)
			{
				_confirmCheck.Dispose();
				_confirmCheck = null;
			}

			if (_errorView != null)
			{
				_errorView.Dispose();
				_errorView = null;
			}

			if (_linkBtn != null)
			{
				_linkBtn.Dispose();
				_linkBtn = null;
			}

			if (_trsmtBnt != null)
			{
				_trsmtBnt.Dispose();
				_trsmtBnt = null;
			}

			if (_webErrorMsg != null)
			{
				_webErrorMsg.Dispose();
				_webErrorMsg = null;
			}

			if (linkText != null)
			{
				linkText.Dispose();
				linkText = null;
			}

			if (_transsStatus != null)
			{
				_transsStatus.Dispose();
				_transsStatus = null;
			}
		}
	}
}
