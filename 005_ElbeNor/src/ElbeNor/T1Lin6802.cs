using System;
using System.Linq;
using Foundation;
using AppKit;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
	[Register ("T1Lin6802")]
	public partial class T1Lin6802 : NSWindowController
	{
		public T1Lin6802 (IntPtr handle) : base (handle)
		{
		}

		private TaxEngineManager taxEngine { get { return TaxApplication.CurrentEngineManager; } }

		// Call to load from the XIB/NIB file
		public T1Lin6802 () : base ("T1Lin6802")
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			Init ();
		}
		public void ShowModal(NSWindow NewParent)
		{
			NSApplication.SharedApplication.BeginSheet (this.Window, NewParent);
			NSApplication.SharedApplication.RunModalForWindow (this.Window);
		}
		private void Init ()
		{
			// When the split box is not checked the dialog shows its nib defaults, and OK writes
			// nothing back.
			if (!TaxApplication.CurrentEngineManager.IsChecked ("T1032", "LSplit")) return;
			bool IsNotePad = !TaxApplication.CurrentEngineManager.IsChecked ("T1032", "LSp");
			// The single | evaluates both operands; either a linked return or an unchecked LSp
			// makes these fields read-only.
			if (taxEngine.IsLinkedReturns|IsNotePad) {
				line6802.Editable =false;
				textT4RIF.Editable =false;
				textT4A.Editable =false;
				textT4A28.Editable =false;
				textT4RSP.Editable = false;
				textT5.Editable = false;
			}
			line6802.StringValue = taxEngine.GetData ("T1032", "L6802").ToString ();
			textT4RIF.StringValue =taxEngine.GetData("T1032","L6802_1").ToString();
			textT4RSP.StringValue = taxEngine.GetData ("T1032", "L6802_2").ToString ();
			textT4A.StringValue =taxEngine.GetData("T1032","L6802_3").ToString ();
			textT4A28.StringValue =taxEngine.GetData("T1032","L6802_4").ToString ();
			textT5.StringValue =taxEngine.GetData("T1032","L6802_5").ToString ();
			textOther.StringValue =taxEngine.GetData("T1032","L6802_6").ToString ();
		}
		partial void cancelCliked (Foundation.NSObject sender)
		{
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this.Window);
			this.Window.OrderOut (sender);
		}
		partial void okClicked (Foundation.NSObject sender)
		{
			if (!TaxApplication.CurrentEngineManager.IsChecked ("T1032", "LSplit")) {
				// cancelCliked already stops the modal loop and hides the sheet, so the method
				// must return at once.
				cancelCliked (sender);
				return;
			}
			try
			{
				// Processing stays suspended across all seven writes and is resumed before
				// RefreshTable runs.
				taxEngine.SuspendProcessing (true);
				this.taxEngine.SetData ("T1032", "L6802", 0, AdditionInfo.ConvertToDouble (this.line6802.StringValue));
				this.taxEngine.SetData ("T1032", "L6802_1", 0, AdditionInfo.ConvertToDouble (this.textT4RIF.StringValue));
				this.taxEngine.SetData ("T1032", "L6802_2", 0, AdditionInfo.ConvertToDouble (this.textT4RSP.StringValue));
				this.taxEngine.SetData ("T1032", "L6802_3", 0, AdditionInfo.ConvertToDouble (this.textT4A.StringValue));
				this.taxEngine.SetData ("T1032", "L6802_4", 0, AdditionInfo.ConvertToDouble (this.textT4A28.StringValue));
				this.taxEngine.SetData ("T1032", "L6802_5", 0, AdditionInfo.ConvertToDouble (this.textT5.StringValue));
				this.taxEngine.SetData ("T1032", "L6802_6", 0, AdditionInfo.ConvertToDouble (this.textOther.StringValue));
				taxEngine.ResumeProcessing();
				taxEngine.RefreshTable ("T1032");
			} catch (Exception ex) {
				taxEngine.ResumeProcessing();
			}
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this.Window);
			this.Window.OrderOut (sender);
		}
	}
}
