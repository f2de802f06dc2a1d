using Foundation;

namespace ElbeNor
{
	partial class CPT30Info
	{
		[Outlet]
		AppKit.NSPopUpButton elecDay { get; set; }

		[Outlet]
		AppKit.NSPopUpButton elecMonth { get; set; }

		[Outlet]
		AppKit.NSTextField elecYear { get; set; }

		[Outlet]
		AppKit.NSPopUpButton revocDay { get; set; }

		[Outlet]
		AppKit.NSPopUpButton revocMonth { get; set; }

		[Outlet]
		AppKit.NSTextField revocYear { get; set; }

		[Action ("cancelClicked:")]
		partial void cancelClicked (Foundation.NSObject sender);

		[Action ("okClicked:")]
		partial void okClicked (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (elecYear != null) {
				elecYear.Dispose ();
				elecYear = null;
			}

			if (revocYear != null) {
				revocYear.Dispose ();
				revocYear = null;
			}

			if (elecMonth != null) {
				elecMonth.Dispose ();
				elecMonth = null;
			}

			if (elecDay != null) {
				elecDay.Dispose ();
				elecDay = null;
			}

			if (revocMonth != null) {
				revocMonth.Dispose ();
				revocMonth = null;
			}

			if (revocDay != null) {
				revocDay.Dispose ();
				revocDay = null;
			}
		}
	}
}
