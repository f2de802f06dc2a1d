// WARNING
//
// This file has been generated automatically by MonoDevelop to store outlets and
// actions made in the UI designer. If it is removed, they will be lost.
// Manual changes to this file may not be handled correctly.
//
using Foundation;
using System.CodeDom.Compiler;

namespace ElbeNor
{
	[Register ("EditAmountList")]
	partial class EditAmountList
	{
		[Outlet]
		AppKit.NSButton _cancelBnt { get; set; }

		[Outlet]
		AppKit.NSView _contentView { get; set; }

		[Outlet]
		AppKit.NSButton _okBnt { get; set; }

		[Action ("CancelClick:")]
		partial void CancelClick (Foundation.NSObject sender);

		[Action ("OKClick:")]
		partial void OKClick (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (_cancelBnt != null) {
				_cancelBnt.Dispose ();
				_cancelBnt = null;
			}

			if (_okBnt != null) {
				_okBnt.Dispose ();
				_okBnt = null;
			}

			if (_contentView != null) {
				_contentView.Dispose ();
				_contentView = null;
			}
		}
	}
}
