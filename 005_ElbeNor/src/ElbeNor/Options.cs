/*
 * Options sheet with one switch for form refreshing, stored in ApplicationStorage under
 * FormsRefresh as 2 for on and 1 for off. Init reads it when the nib loads; CloseBnt writes it
 * back and updates TaxFormPage.FormsRefreshOption before closing the sheet.
 */
using System;

using Foundation;
using AppKit;
using CoreGraphics;

using ZenleRex;
using ZenleRex.TaxEngine;
using ZenleRex.Graphics;
using MacFormsManager;

namespace ElbeNor
{
	[Register("Options")]
	public partial class Options : NSWindowController
	{
		public Options(IntPtr handle) : base(handle)
		{
		}

		public Options() : base("Options")
		{
		}

		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
			Init();
		}

		public void ShowModal(NSWindow NewParent)
		{
			NSApplication.SharedApplication.BeginSheet(Window, NewParent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
		}
		private void Init()
		{
			_enableFormsRefresh.State = NSCellStateValue.On;
			string strVal = ApplicationStorage.GetProperty("FormsRefresh");
			if (!String.IsNullOrEmpty(strVal))
			{
				// A missing value leaves the box on. Any stored value other than 2 turns it off;
				// text that does not parse, such as "x", makes TryParse set option to 0, so off.
				int option = 2;
				int.TryParse(strVal, out option);
				_enableFormsRefresh.State = (option == 2 ? NSCellStateValue.On : NSCellStateValue.Off);
			}
		}

		partial void CloseBnt(NSObject sender)
		{
			if (_enableFormsRefresh.State == NSCellStateValue.On)
			{
				ApplicationStorage.SetProperty("FormsRefresh", "2");
				TaxFormPage.FormsRefreshOption = 2;
			}
			else
			{
				ApplicationStorage.SetProperty("FormsRefresh", "1");
				TaxFormPage.FormsRefreshOption = 1;
			}

			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(Window);
			Window.OrderOut(sender);
		}
	}
}
