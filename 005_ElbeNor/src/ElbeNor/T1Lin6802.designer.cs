using Foundation;

namespace ElbeNor
{
	partial class T1Lin6802
	{
		[Outlet]
		AppKit.NSTextField line6802 { get; set; }

		[Outlet]
		AppKit.NSTextField textOther { get; set; }

		[Outlet]
		AppKit.NSTextField textT4A { get; set; }

		[Outlet]
		AppKit.NSTextField textT4A28 { get; set; }

		[Outlet]
		AppKit.NSTextField textT4RIF { get; set; }

		[Outlet]
		AppKit.NSTextField textT4RSP { get; set; }

		[Outlet]
		AppKit.NSTextField textT5 { get; set; }

		[Action ("cancelCliked:")]
		partial void cancelCliked (Foundation.NSObject sender);

		[Action ("okClicked:")]
		partial void okClicked (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (line6802 != null) {
				line6802.Dispose ();
				line6802 = null;
			}

			if (textT4RIF != null) {
				textT4RIF.Dispose ();
				textT4RIF = null;
			}

			if (textT4RSP != null) {
				textT4RSP.Dispose ();
				textT4RSP = null;
			}

			if (textT4A != null) {
				textT4A.Dispose ();
				textT4A = null;
			}

			if (textT4A28 != null) {
				textT4A28.Dispose ();
				textT4A28 = null;
			}

			if (textT5 != null) {
				textT5.Dispose ();
				textT5 = null;
			}

			if (textOther != null) {
				textOther.Dispose ();
				textOther = null;
			}
		}
	}
}
