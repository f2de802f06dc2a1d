using Foundation;

namespace ElbeNor
{
	[Register ("T1Line130")]
	partial class T1Line130
	{
		[Outlet]
		AppKit.NSTextField fromOther { get; set; }

		[Outlet]
		AppKit.NSTextField fromOtherProp { get; set; }

		[Outlet]
		AppKit.NSTextField fromRecovery { get; set; }

		[Outlet]
		AppKit.NSTextField fromT3Val { get; set; }

		[Outlet]
		AppKit.NSTextField fromT4AVal { get; set; }

		[Outlet]
		AppKit.NSTextField fromT4RIF { get; set; }

		[Outlet]
		AppKit.NSTextField textBoxL105 { get; set; }

		[Outlet]
		AppKit.NSTextField textBoxL105_1 { get; set; }

		[Outlet]
		AppKit.NSTextField textBoxL105_2 { get; set; }

		[Outlet]
		AppKit.NSTextField textBoxL205T { get; set; }

		[Outlet]
		AppKit.NSTextField totalVal { get; set; }

		[Action ("CancelClicked:")]
		partial void CancelClicked (Foundation.NSObject sender);

		[Action ("OKClicked:")]
		partial void OKClicked (Foundation.NSObject sender);

		[Action ("OtherIncomeClicked:")]
		partial void OtherIncomeClicked (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (fromOther != null) {
				fromOther.Dispose ();
				fromOther = null;
			}

			if (fromOtherProp != null) {
				fromOtherProp.Dispose ();
				fromOtherProp = null;
			}

			if (fromRecovery != null) {
				fromRecovery.Dispose ();
				fromRecovery = null;
			}

			if (fromT3Val != null) {
				fromT3Val.Dispose ();
				fromT3Val = null;
			}

			if (fromT4AVal != null) {
				fromT4AVal.Dispose ();
				fromT4AVal = null;
			}

			if (fromT4RIF != null) {
				fromT4RIF.Dispose ();
				fromT4RIF = null;
			}

			if (textBoxL105 != null) {
				textBoxL105.Dispose ();
				textBoxL105 = null;
			}

			if (textBoxL105_1 != null) {
				textBoxL105_1.Dispose ();
				textBoxL105_1 = null;
			}

			if (textBoxL105_2 != null) {
				textBoxL105_2.Dispose ();
				textBoxL105_2 = null;
			}

			if (textBoxL205T != null) {
				textBoxL205T.Dispose ();
				textBoxL205T = null;
			}

			if (totalVal != null) {
				totalVal.Dispose ();
				totalVal = null;
			}
		}
	}
}
