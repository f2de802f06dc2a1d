/*
 * Edits two dates stored as eight-character year-month-day strings in the "FS8" table under
 * "CPT30dt1" and "CPT30dt2", each shown as a year text field plus month and day pop-ups.
 * AwakeFromNib fills the pop-ups and loads the stored dates. ShowModal then presents the window as
 * a sheet and blocks in a modal loop. OK rebuilds each date from the controls and writes it back,
 * and Cancel writes nothing; both stop the loop, end the sheet and hide the window.
 */
using System;
using System.Linq;
using System.Text;
using Foundation;
using AppKit;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
	[Register ("CPT30Info")]
	public partial class CPT30Info : NSWindowController
	{
		public CPT30Info (IntPtr handle) : base (handle)
		{
		}

		/// <summary>
		/// Read from TaxApplication on every access, so reads and writes go to whichever engine is
		/// current at that moment.
		/// </summary>
		private TaxEngineManager taxEngine { get { return TaxApplication.CurrentEngineManager; } }

		// Call to load from the XIB/NIB file
		public CPT30Info () : base ("CPT30Info")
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
			// Does not return until cancelClicked or okClicked calls StopModal.
			NSApplication.SharedApplication.RunModalForWindow (this.Window);
		}

		void Init ()
		{
			if (TaxApplication.taxFormLanguage == TaxFormLanguage.English) {
				this.elecMonth.RemoveAllItems ();
				// The blank item holds index 0, which okClicked treats as "no month"; the entries
				// after it take indexes from 1, and that index is what gets stored as the month
				// number.
				this.elecMonth.AddItem (" ");
				this.elecMonth.AddItems (WizardController.months);
				this.revocMonth.RemoveAllItems ();
				this.revocMonth.AddItem (" ");
				this.revocMonth.AddItems (WizardController.months);
			} else {
				this.elecMonth.RemoveAllItems ();
				this.elecMonth.AddItem (" ");
				this.elecMonth.AddItems (WizardController.mois);
				this.revocMonth.RemoveAllItems ();
				this.revocMonth.AddItem (" ");
				this.revocMonth.AddItems (WizardController.mois);
			}
			this.elecDay.RemoveAllItems ();
			this.revocDay.RemoveAllItems ();
			this.elecDay.AddItem (" ");
			this.revocDay.AddItem (" ");
			// Days 1 to 31 land at indexes 1 to 31, so the selected index equals the day number
			// whatever the month.
			for (int i = 1; i <= 31; i++) {
				this.elecDay.AddItem (Convert.ToString (i));
				this.revocDay.AddItem (Convert.ToString (i));
			}

			string elecDate = taxEngine.GetString ("FS8", "CPT30dt1");
			// Only an eight-character value is split; for "20230715" that gives year "2023", month
			// index 7 and day index 15, while other lengths leave the blank selections.
			if (elecDate.Length == 8) {
				elecYear.StringValue = elecDate.Substring (0, 4);
				this.elecMonth.SelectItem(Convert.ToInt32 (elecDate.Substring (4, 2)));
				this.elecDay.SelectItem (Convert.ToInt32 (elecDate.Substring (6, 2)));
			}
			string revocDate = taxEngine.GetString ("FS8", "CPT30dt2");
			if (revocDate.Length == 8) {
				revocYear.StringValue = revocDate.Substring (0, 4);
				this.revocMonth.SelectItem (Convert.ToInt32 (revocDate.Substring (4, 2)));
				this.revocDay.SelectItem (Convert.ToInt32 (revocDate.Substring (6, 2)));
			}

		}

		partial void cancelClicked (Foundation.NSObject sender)
		{
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this.Window);
			this.Window.OrderOut (sender);
		}
		partial void okClicked (Foundation.NSObject sender)
		{
			string tmp = "";
			// A date is kept only with a four-character year and both pop-ups past the blank;
			// otherwise tmp stays empty and the stored date is overwritten with "".
			if(elecYear.StringValue.Length ==4 && elecMonth.IndexOfSelectedItem > 0 && elecDay.IndexOfSelectedItem > 0){
				// Indexes below 10 get a leading zero so the result stays eight characters: year
				// "2023", month 7 and day 5 give "20230705".
				string mon = (elecMonth.IndexOfSelectedItem < 10 ?"0":"") + Convert.ToString((long)elecMonth.IndexOfSelectedItem);
				string day = (elecDay.IndexOfSelectedItem < 10 ? "0" : "") + Convert.ToString((long)elecDay.IndexOfSelectedItem);
				tmp = elecYear.StringValue + mon + day;
			}
			taxEngine.SetData ("FS8", "CPT30dt1",0, tmp);
			tmp = "";
			if(revocYear.StringValue.Length ==4 && revocMonth.IndexOfSelectedItem > 0 && revocDay.IndexOfSelectedItem > 0){
				string mon = (revocMonth.IndexOfSelectedItem < 10 ?"0":"") + Convert.ToString((long)revocMonth.IndexOfSelectedItem);
				string day = (revocDay.IndexOfSelectedItem < 10 ? "0" : "") + Convert.ToString((long)revocDay.IndexOfSelectedItem);
				tmp = revocYear.StringValue + mon + day;
			}
			taxEngine.SetData ("FS8", "CPT30dt2",0, tmp);
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this.Window);
			this.Window.OrderOut (sender);
		}
	}
}
