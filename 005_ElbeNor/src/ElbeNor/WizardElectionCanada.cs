/*
 * A wizard page that shows the stored Citizen and ElectionsCanada answers as pairs of yes/no
 * button cells and writes them back to the tax engine's UserInfo record. PageEnter turns each
 * stored code into cell states, and PageLeave turns the cell states back into the same codes, with
 * "none" when neither cell is on. The button actions do nothing, so the cells are only read when
 * the page is left. The engine is looked up afresh every time it is used.
 */
using System;
using System.Linq;

using Foundation;
using AppKit;

using ZenleRex.TaxEngine;

namespace ElbeNor
{
    [Register ("WizardElectionCanada")]
	public class WizardElectionCanada : NSViewController, WizardPageInterface
	{
		private bool _isNewReturn;
		private bool _processingSpouseReturn;

		public event ProcessEnableNext EnableNext;
		public event ProcessEnableFinish EnableFinish;
		public event ProcessRequireRefresh RequireRefresh;
		public event ProcessReportError ReportError;
		public event ProcessReportError1 ReportError1;
		/// <summary>
		/// This is resolved on every access, so reads and writes go to whichever engine manager is
		/// current at that moment, not one captured when the page was built.
		/// </summary>
		private TaxEngineManager taxEngine { get { return TaxApplication.CurrentEngineManager; } }

		#region Constructors

		// Called when created from unmanaged code
		public WizardElectionCanada(IntPtr handle) : base (handle)
		{
		}

		// Called when created directly from a XIB file
		public WizardElectionCanada() : base("WizardElectionCanada", null)
		{
		}
		#endregion

		public bool IsNewReturn { set { _isNewReturn = value; } }

		public bool ProcessingSpouseReturn {

			set { _processingSpouseReturn = value; }
		}

		public string SubTitle {
			get { return "Election Canada";	}
		}

		/// <summary>
		/// For each field, a known code turns on one cell and turns off its partner. Any other
		/// value, including the "none" that PageLeave stores, clears both cells so the question
		/// shows as unanswered.
		/// </summary>
		public void PageEnter() {

			string results = taxEngine.GetData("UserInfo", "Citizen").ToString();
			if (results.Equals("CitYes")) {
				_citizenYes.State = NSCellStateValue.On;
				_citizenNo.State = NSCellStateValue.Off;
			}
			else if (results.Equals("CitNo")) {
				_citizenYes.State = NSCellStateValue.Off;
				_citizenNo.State = NSCellStateValue.On;
			}
			else {
                _citizenYes.State = NSCellStateValue.Off;
                _citizenNo.State = NSCellStateValue.Off;
			}

			results = taxEngine.GetData("UserInfo", "ElectionsCanada").ToString();
			if (results.Equals("ElectYes")) {
				_electionYes.State = NSCellStateValue.On;
				_electionNo.State = NSCellStateValue.Off;
			}
			else if (results.Equals("ElectNo")) {
                _electionYes.State = NSCellStateValue.Off;
                _electionNo.State = NSCellStateValue.On;
			}
			else {
                _electionYes.State = NSCellStateValue.Off;
                _electionNo.State = NSCellStateValue.Off;
			}

		}


		/// <summary>
		/// Cell states are mapped back to the codes that PageEnter recognises. When neither cell is
		/// on, "none" is stored, which the next PageEnter reads as unanswered.
		/// </summary>
		public void PageLeave() {

			// The yes cell is tested first, so if both cells were on, ElectYes would be stored.
			if (_electionYes.State == NSCellStateValue.On)
				taxEngine.SetData("UserInfo", "ElectionsCanada", 0, "ElectYes");
			else if (_electionNo.State == NSCellStateValue.On)
				taxEngine.SetData("UserInfo", "ElectionsCanada", 0, "ElectNo");
			else taxEngine.SetData("UserInfo", "ElectionsCanada", 0, "none");

			if (_citizenYes.State == NSCellStateValue.On)
				taxEngine.SetData("UserInfo", "Citizen", "CitYes");
			else if (_citizenNo.State == NSCellStateValue.On)
				taxEngine.SetData("UserInfo", "Citizen", "CitNo");
			else taxEngine.SetData("UserInfo", "Citizen", "none");
		}



		public void Initialize()
		{

		}
		#region Designer

		/// <summary>
		/// The click needs no handling here, because PageLeave reads the cell state from the
		/// outlet.
		/// </summary>
		[Action ("CanadianCitizen:")]
		void CanadianCitizen (Foundation.NSObject sender)
		{
		}

		[Action ("ElectionCanada:")]
		void ElectionCanada (Foundation.NSObject sender)
		{
		}

		/// <summary>
		/// Each outlet is disposed and then set to null. The null checks make a second call
		/// harmless.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (_electionCanBox != null) {
				_electionCanBox.Dispose ();
				_electionCanBox = null;
			}
			if (_citizenYes != null) {
				_citizenYes.Dispose ();
				_citizenYes = null;
			}
			if (_citizenNo != null) {
				_citizenNo.Dispose ();
				_citizenNo = null;
			}
			if (_electionYes != null) {
				_electionYes.Dispose ();
				_electionYes = null;
			}
			if (_electionNo != null) {
				_electionNo.Dispose ();
				_electionNo = null;
			}
		}

	
		/// <summary>
		/// This outlet is bound from the XIB. PageEnter and PageLeave use it without checking for
		/// null.
		/// </summary>
		[Outlet]
		AppKit.NSButtonCell _citizenNo { get; set; }

		[Outlet]
		AppKit.NSButtonCell _citizenYes { get; set; }

		[Outlet]
		AppKit.NSBox _electionCanBox { get; set; }

		[Outlet]
		AppKit.NSButtonCell _electionNo { get; set; }

		[Outlet]
		AppKit.NSButtonCell _electionYes { get; set; }
		#endregion
	}
}
