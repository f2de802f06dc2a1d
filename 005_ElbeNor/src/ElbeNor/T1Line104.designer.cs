using Foundation;

namespace ElbeNor
{
	[Register ("T1Line104")]
	partial class T1Line104
	{
		[Outlet]
		AppKit.NSTextField ClericAllow { get; set; }

		[Outlet]
		AppKit.NSTextField foreign { get; set; }

		[Outlet]
		AppKit.NSTextField fromOther { get; set; }

		[Outlet]
		AppKit.NSTextField fromT4AVal { get; set; }

		[Outlet]
		AppKit.NSTextField fromT4ps { get; set; }

		[Outlet]
		AppKit.NSTextField fromT4Val { get; set; }

		[Outlet]
		AppKit.NSTextField fromT5 { get; set; }

		[Outlet]
		AppKit.NSTextField grant { get; set; }

		[Outlet]
		AppKit.NSTextField grantExp { get; set; }

		[Outlet]
		AppKit.NSTextField grantNet { get; set; }

		[Outlet]
		AppKit.NSTextField grantNet2 { get; set; }

		[Outlet]
		AppKit.NSTextField totalVal { get; set; }

		[Outlet]
		AppKit.NSTextField wlpp { get; set; }

		[Outlet]
		AppKit.NSTextField wlppExp { get; set; }

		[Outlet]
		AppKit.NSTextField wlppNet { get; set; }

		[Outlet]
		AppKit.NSTextField wlppNet2 { get; set; }

		[Action ("CancelClicked:")]
		partial void CancelClicked (Foundation.NSObject sender);

		[Action ("OKClicked:")]
		partial void OKClicked (Foundation.NSObject sender);

		[Action ("OtherEmplInc:")]
		partial void OtherEmplInc (Foundation.NSObject sender);

		void ReleaseDesignerOutlets ()
		{
			if (ClericAllow != null) {
				ClericAllow.Dispose ();
				ClericAllow = null;
			}

			if (foreign != null) {
				foreign.Dispose ();
				foreign = null;
			}

			if (fromOther != null) {
				fromOther.Dispose ();
				fromOther = null;
			}

			if (fromT4AVal != null) {
				fromT4AVal.Dispose ();
				fromT4AVal = null;
			}

			if (fromT4ps != null) {
				fromT4ps.Dispose ();
				fromT4ps = null;
			}

			if (fromT4Val != null) {
				fromT4Val.Dispose ();
				fromT4Val = null;
			}

			if (fromT5 != null) {
				fromT5.Dispose ();
				fromT5 = null;
			}

			if (grant != null) {
				grant.Dispose ();
				grant = null;
			}

			if (grantExp != null) {
				grantExp.Dispose ();
				grantExp = null;
			}

			if (grantNet != null) {
				grantNet.Dispose ();
				grantNet = null;
			}

			if (grantNet2 != null) {
				grantNet2.Dispose ();
				grantNet2 = null;
			}

			if (totalVal != null) {
				totalVal.Dispose ();
				totalVal = null;
			}

			if (wlpp != null) {
				wlpp.Dispose ();
				wlpp = null;
			}

			if (wlppExp != null) {
				wlppExp.Dispose ();
				wlppExp = null;
			}

			if (wlppNet != null) {
				wlppNet.Dispose ();
				wlppNet = null;
			}

			if (wlppNet2 != null) {
				wlppNet2.Dispose ();
				wlppNet2 = null;
			}
		}
	}
}
