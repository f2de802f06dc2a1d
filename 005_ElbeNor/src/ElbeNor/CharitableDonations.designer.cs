using Foundation;

namespace ElbeNor
{
	partial class CharitableDonations
	{
		[Outlet]
		AppKit.NSTextField fromTslips { get; set; }

		[Outlet]
		AppKit.NSTextField labelFromSp { get; set; }

		[Outlet]
		AppKit.NSTextField labelToSpouse { get; set; }

		[Outlet]
		AppKit.NSBox lineFromSp { get; set; }

		[Outlet]
		AppKit.NSBox lineToSpouse { get; set; }

		[Outlet]
		AppKit.NSTextField textCarryForward { get; set; }

		[Outlet]
		AppKit.NSTextField textFromSpouse { get; set; }

		[Outlet]
		AppKit.NSTextField textOther { get; set; }

		[Outlet]
		AppKit.NSTextField textToCarryForward { get; set; }

		[Outlet]
		AppKit.NSTextField textTOClaim { get; set; }

		[Outlet]
		AppKit.NSTextField textToSpouse { get; set; }

		[Outlet]
		AppKit.NSTextField textTotalAvailable { get; set; }

		[Action ("cancelClicked:")]
		partial void cancelClicked (Foundation.NSObject sender);

		[Action ("okClicked:")]
		partial void okClicked (Foundation.NSObject sender);

		[Action ("OtherDonations:")]
		partial void OtherDonations (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (fromTslips != null) {
				fromTslips.Dispose ();
				fromTslips = null;
			}

			if (textCarryForward != null) {
				textCarryForward.Dispose ();
				textCarryForward = null;
			}

			if (textOther != null) {
				textOther.Dispose ();
				textOther = null;
			}

			if (textToCarryForward != null) {
				textToCarryForward.Dispose ();
				textToCarryForward = null;
			}

			if (textTOClaim != null) {
				textTOClaim.Dispose ();
				textTOClaim = null;
			}

			if (textTotalAvailable != null) {
				textTotalAvailable.Dispose ();
				textTotalAvailable = null;
			}

			if (textFromSpouse != null) {
				textFromSpouse.Dispose ();
				textFromSpouse = null;
			}

			if (textToSpouse != null) {
				textToSpouse.Dispose ();
				textToSpouse = null;
			}

			if (labelFromSp != null) {
				labelFromSp.Dispose ();
				labelFromSp = null;
			}

			if (lineFromSp != null) {
				lineFromSp.Dispose ();
				lineFromSp = null;
			}

			if (labelToSpouse != null) {
				labelToSpouse.Dispose ();
				labelToSpouse = null;
			}

			if (lineToSpouse != null) {
				lineToSpouse.Dispose ();
				lineToSpouse = null;
			}
		}
	}
}
