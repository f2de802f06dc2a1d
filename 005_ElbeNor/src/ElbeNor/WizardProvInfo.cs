using System;
using AppKit;
using Foundation;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
	/// <summary>
	/// A wizard page that the address page's province of residence adds: the questions of page 1 of
	/// the return that only that province asks. Next turns on once they are answered.
	/// </summary>
	public abstract class WizardProvInfo : NSViewController, WizardPageInterface
	{
		protected TaxEngineManager taxEngine {
			get { return TaxApplication.CurrentEngineManager; }
		}

		protected WizardProvInfo (string nibName) : base (nibName, null)
		{
		}

		public event ProcessEnableNext EnableNext;
		public event ProcessEnableFinish EnableFinish;
		public event ProcessRequireRefresh RequireRefresh;
		public event ProcessReportError ReportError;
		public event ProcessReportError1 ReportError1;
		public bool IsNewReturn { set { } }
		public bool ProcessingSpouseReturn { set { } }
		public abstract string SubTitle { get; }
		protected abstract bool Answered { get; }
		public abstract void PageEnter ();
		public abstract void PageLeave ();

		public void Initialize ()
		{
		}

		protected void TryEnableNext ()
		{
			if (EnableNext != null)
				EnableNext (this, Answered);
		}

		/// <summary>
		/// Shows a stored "Yes" or "No" on a pair of radio cells; anything else leaves both off.
		/// </summary>
		protected static void ShowYesNo (NSButtonCell yes, NSButtonCell no, string value)
		{
			yes.State = value.Equals ("Yes") ? NSCellStateValue.On : NSCellStateValue.Off;
			no.State = value.Equals ("No") ? NSCellStateValue.On : NSCellStateValue.Off;
		}

		protected static string YesNo (NSButtonCell yes, NSButtonCell no)
		{
			return yes.State == NSCellStateValue.On ? "Yes" : no.State == NSCellStateValue.On ? "No" : "";
		}

		[Action ("AnswerChanged:")]
		void AnswerChanged (NSObject sender)
		{
			TryEnableNext ();
		}
	}

	/// <summary>
	/// Québec: the sex that the TP-1 identification requires ("1" male, "2" female).
	/// </summary>
	[Register ("WizardQCProvInfo")]
	public class WizardQCProvInfo : WizardProvInfo
	{
		public WizardQCProvInfo () : base ("WizardQCProvInfo")
		{
		}

		public override string SubTitle { get { return "Québec information"; } }

		protected override bool Answered {
			get { return _male.State == NSCellStateValue.On || _female.State == NSCellStateValue.On; }
		}

		public override void PageEnter ()
		{
			string sex = taxEngine.GetString ("TP_D", "Sex");
			_male.State = sex.Equals ("1") ? NSCellStateValue.On : NSCellStateValue.Off;
			_female.State = sex.Equals ("2") ? NSCellStateValue.On : NSCellStateValue.Off;
			TryEnableNext ();
		}

		public override void PageLeave ()
		{
			if (Answered)
				taxEngine.SetData ("TP_D", "Sex", 0, _male.State == NSCellStateValue.On ? "1" : "2");
		}

		[Outlet]
		NSButtonCell _male { get; set; }

		[Outlet]
		NSButtonCell _female { get; set; }
	}

	/// <summary>
	/// Northwest Territories: residence on Tłı̨chǫ lands (FirstNationId), the community (1 to 5, in
	/// Tlicho) that goes with a yes, and Tłı̨chǫ citizenship (Tlicho2).
	/// </summary>
	[Register ("WizardNTProvInfo")]
	public class WizardNTProvInfo : WizardProvInfo
	{
		public WizardNTProvInfo () : base ("WizardNTProvInfo")
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			_community.RemoveAllItems ();
			_community.AddItems (new [] { "1", "2", "3", "4", "5" });
		}

		public override string SubTitle { get { return "Northwest Territories information"; } }

		protected override bool Answered {
			get {
				string lands = YesNo (_landsYes, _landsNo);
				return lands.Equals ("No") || (lands.Equals ("Yes") && _community.IndexOfSelectedItem != -1);
			}
		}

		public override void PageEnter ()
		{
			ShowYesNo (_landsYes, _landsNo, taxEngine.GetString ("UserInfo", "FirstNationId"));
			_community.SelectItem (taxEngine.GetString ("UserInfo", "Tlicho").Trim ());
			ShowYesNo (_citizenYes, _citizenNo, taxEngine.GetString ("UserInfo", "Tlicho2"));
			TryEnableNext ();
		}

		public override void PageLeave ()
		{
			string lands = YesNo (_landsYes, _landsNo);
			taxEngine.SetData ("UserInfo", "FirstNationId", 0, lands);
			taxEngine.SetData ("UserInfo", "Tlicho", 0, lands.Equals ("Yes") && _community.IndexOfSelectedItem != -1 ? _community.SelectedItem.Title : "");
			taxEngine.SetData ("UserInfo", "Tlicho2", 0, YesNo (_citizenYes, _citizenNo));
		}

		[Outlet]
		NSButtonCell _landsYes { get; set; }

		[Outlet]
		NSButtonCell _landsNo { get; set; }

		[Outlet]
		NSPopUpButton _community { get; set; }

		[Outlet]
		NSButtonCell _citizenYes { get; set; }

		[Outlet]
		NSButtonCell _citizenNo { get; set; }
	}

	/// <summary>
	/// Newfoundland and Labrador: residence on Labrador Inuit lands (Tlicho).
	/// </summary>
	[Register ("WizardNLProvInfo")]
	public class WizardNLProvInfo : WizardProvInfo
	{
		public WizardNLProvInfo () : base ("WizardNLProvInfo")
		{
		}

		public override string SubTitle { get { return "Newfoundland and Labrador information"; } }

		protected override bool Answered {
			get { return YesNo (_landsYes, _landsNo).Length != 0; }
		}

		public override void PageEnter ()
		{
			ShowYesNo (_landsYes, _landsNo, taxEngine.GetString ("UserInfo", "Tlicho"));
			TryEnableNext ();
		}

		public override void PageLeave ()
		{
			taxEngine.SetData ("UserInfo", "Tlicho", 0, YesNo (_landsYes, _landsNo));
		}

		[Outlet]
		NSButtonCell _landsYes { get; set; }

		[Outlet]
		NSButtonCell _landsNo { get; set; }
	}

	public partial class WizardController
	{
		/// <summary>
		/// Puts a province page right after the current (address) page, in place of one added
		/// before, and hooks it to the wizard's buttons as Initialize does for the other pages.
		/// </summary>
		void AddProvPage (WizardProvInfo page)
		{
			_pages.RemoveAll (p => p is WizardProvInfo);
			page.LoadView ();
			page.View.WantsLayer = true;
			page.Initialize ();
			page.IsNewReturn = _isNewReturn;
			page.EnableNext += (object sender, bool enable) => {
				_buttonNext.Enabled = enable;
			};
			page.EnableFinish += (object sender, bool enable) => {
				_buttonFinish.Enabled = enable;
			};
			page.RequireRefresh += (object sender) => {
				RequiresRefresh = true;
			};
			page.ReportError += (object sender, TaxEngineSeverity sev, MSGID msgId) => {
				ReportError (sev, msgId);
			};
			_pages.Insert (_currentVcIndex + 1, page);
		}
	}
}
