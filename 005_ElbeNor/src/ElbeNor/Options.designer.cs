using Foundation;
using System.CodeDom.Compiler;

namespace ElbeNor
{
	partial class Options
	{
		[Outlet]
		AppKit.NSButton _enableFormsRefresh { get; set; }

		[Action("CloseBnt:")]
		partial void CloseBnt(Foundation.NSObject sender);

		void ReleaseDesignerOutlets()
		{
			if (_enableFormsRefresh != null)
			{
				_enableFormsRefresh.Dispose();
				_enableFormsRefresh = null;
			}
		}
	}
}
