/*
 * A wizard page that syncs two yes/no style questions with the tax engine: UserInfo.Language as
 * English or Francais, and UserIncome.ForeignProperty as yes or no. PageEnter loads the stored
 * codes into button cells and uses the EnableNext event to disable Next if either answer is
 * missing. Every cell action goes through SelectionChanged, which turns Next back on once both
 * questions have a selected cell. PageLeave writes the language when a cell is on. It writes
 * foreign property only when the stored value is unknown or the answer has changed.
 */
using System;
using System.Linq;
using System.Text;

using Foundation;
using AppKit;

using ZenleRex.TaxEngine;

namespace ElbeNor
{
    [Register ("WizardLanguagePage")]
	public class WizardLanguagePage : NSViewController, WizardPageInterface
	{
		private bool _isNewReturn;
		private bool _processingSpouseReturn;

		public event ProcessEnableNext EnableNext;
		public event ProcessEnableFinish EnableFinish;
		public event ProcessRequireRefresh RequireRefresh;
		public event ProcessReportError ReportError;
		public event ProcessReportError1 ReportError1;
		private TaxEngineManager taxEngine { get { return TaxApplication.CurrentEngineManager; } }

		#region Constructors

		// Called when created from unmanaged code
		public WizardLanguagePage(IntPtr handle) : base (handle)
		{
		}

		// Called when created directly from a XIB file
		public WizardLanguagePage() : base("WizardLanguagePage", null)
		{
		}
		#endregion

		public bool IsNewReturn { set { _isNewReturn = value; } }

		public bool ProcessingSpouseReturn {

			set { _processingSpouseReturn = value; }
		}

		public string SubTitle {
			get { return "CRA Questions";	}
		}

		public void PageEnter() {

			if (EnableNext != null) EnableNext(this, !_isNewReturn);
			string results = taxEngine.GetData("UserInfo", "Language").ToString();
			string results2 = taxEngine.GetData("UserIncome", "ForeignProperty").ToString();
			// Next starts out enabled here. Each fallback branch below turns it off again, so it
			// stays on only when both stored codes are known. For example, Language "English" with
			// ForeignProperty "none" sends true and then false.
			if (EnableNext != null) EnableNext(this, true);
			if (results.Equals("English")) {
				_languageEnglish.State = NSCellStateValue.On;
				_languageFrench.State = NSCellStateValue.Off;
			}
			else if (results.Equals("Francais")) {
				_languageEnglish.State = NSCellStateValue.Off;
				_languageFrench.State = NSCellStateValue.On;
			}
			else {
				// An unrecognised or unset language clears both cells and blocks Next until
				// SelectionChanged sees a choice.
				_languageEnglish.State = NSCellStateValue.Off;
				_languageFrench.State = NSCellStateValue.Off;
				if (EnableNext != null) EnableNext(this, false);
			}
			if (results2.Equals("ForeignPropYes")) {
				_foreignYes.State = NSCellStateValue.On;
				_foreignNo.State = NSCellStateValue.Off;
			}
			else if (results2.Equals("ForeignPropNo")) {
				_foreignYes.State = NSCellStateValue.Off;
				_foreignNo.State = NSCellStateValue.On;
			}
			else {
				// The same fallback applies to foreign property, which is checked on its own, so
				// either missing answer keeps Next off.
				_foreignYes.State = NSCellStateValue.Off;
				_foreignNo.State = NSCellStateValue.Off;
				if (EnableNext != null) EnableNext(this, false);
			}

		}


		/// <summary>
		/// When neither language cell is on, nothing is written and the stored language is left as
		/// it was.
		/// </summary>
		public void PageLeave() {
			// The previous value is read before any write, so the comparison below is made against
			// what was stored before this page was used.
			string prevResult = taxEngine.GetString("UserIncome", "ForeignProperty");
			if (_languageEnglish.State == NSCellStateValue.On) 
				taxEngine.SetData("UserInfo", "Language", 0, "English");
			else if (_languageFrench.State == NSCellStateValue.On)
				taxEngine.SetData("UserInfo", "Language", 0, "Francais");
			// Foreign property is written only when no known code is stored yet or the answer flipped
			// between yes and no. An unchanged answer is not written again.
			if ((!prevResult.Equals("ForeignPropYes") && !prevResult.Equals("ForeignPropNo")) ||
				(_foreignNo.State == NSCellStateValue.On && prevResult.Equals("ForeignPropYes")) ||
				(_foreignYes.State == NSCellStateValue.On && prevResult.Equals("ForeignPropNo"))) {
				// Even when the condition passes, a value is written only if a cell is on. For
				// example, a stored "none" with neither cell on leaves the field untouched.
				if (_foreignYes.State == NSCellStateValue.On) 
					taxEngine.SetData("UserIncome", "ForeignProperty", 0, "ForeignPropYes");
				else if (_foreignNo.State == NSCellStateValue.On)
					taxEngine.SetData("UserIncome", "ForeignProperty", 0, "ForeignPropNo");
			}
		}

		public void Initialize()
		{

		}
		/// <summary>
		/// This method only ever enables Next and never disables it. For example, after French and
		/// "no" are clicked, it fires with true.
		/// </summary>
		void SelectionChanged() {
			if ((_foreignYes.State == NSCellStateValue.On || _foreignNo.State == NSCellStateValue.On) &&
				(_languageFrench.State == NSCellStateValue.On || _languageEnglish.State == NSCellStateValue.On)) {
				if (EnableNext != null) EnableNext(this, true);
			}
		}
		#region Designer

		[Action ("ForeignProperty:")]
		void ForeignProperty (Foundation.NSObject sender)
		{
			SelectionChanged();
		}

		/// <summary>
		/// This action is sent to the same completeness check as the other two actions.
		/// </summary>
		[Action ("GST_HST_Set:")]
		void GST_HST_Set (Foundation.NSObject sender)
		{
			SelectionChanged();
		}

		[Action ("LanguageSet:")]
		void LanguageSet (Foundation.NSObject sender)
		{
			SelectionChanged();
		}

		/// <summary>
		/// Each outlet is disposed and set to null. The null checks make a repeated call harmless.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (_foreignNo != null) {
				_foreignNo.Dispose ();
				_foreignNo = null;
			}
			if (_foreignYes != null) {
				_foreignYes.Dispose ();
				_foreignYes = null;
			}
			if (_languageEnglish != null) {
				_languageEnglish.Dispose ();
				_languageEnglish = null;
			}
			if (_languageFrench != null) {
				_languageFrench.Dispose ();
				_languageFrench = null;
			}
		}

	
		/// <summary>
		/// This outlet is bound from the XIB. PageEnter, PageLeave and SelectionChanged read it
		/// without checking for null.
		/// </summary>
		[Outlet]
		AppKit.NSButtonCell _foreignNo { get; set; }

		[Outlet]
		AppKit.NSButtonCell _foreignYes { get; set; }

		[Outlet]
		AppKit.NSButtonCell _languageEnglish { get; set; }

		[Outlet]
		AppKit.NSButtonCell _languageFrench { get; set; }
		#endregion
	}
}
