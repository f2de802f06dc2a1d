using System;
using AppKit;
using Foundation;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
	/// <summary>
	/// The spouse's income for a return that is not linked to the spouse's: net income (or a nil
	/// income check), the universal child care benefit and its repayment, and RDSP income and
	/// repayment. The wizard drops the page for a single filer or linked returns.
	/// </summary>
	[Register ("WizardSpouseIncome")]
	public class WizardSpouseIncome : NSViewController, WizardPageInterface
	{
		bool _isNewReturn;
		bool _processingSpouseReturn;

		TaxEngineManager taxEngine {
			get { return TaxApplication.CurrentEngineManager; }
		}

		public WizardSpouseIncome (IntPtr handle) : base (handle)
		{
		}

		public WizardSpouseIncome () : base ("WizardSpouseIncome", null)
		{
		}

		#region WizardPageInterface
		public event ProcessEnableNext EnableNext;
		public event ProcessEnableFinish EnableFinish;
		public event ProcessRequireRefresh RequireRefresh;
		public event ProcessReportError ReportError;
		public event ProcessReportError1 ReportError1;
		public bool IsNewReturn { set { _isNewReturn = value; } }
		public bool ProcessingSpouseReturn { set { _processingSpouseReturn = value; } }
		public string SubTitle { get { return "Your spouse or common-law partner's income"; } }

		public void Initialize ()
		{
		}

		public void PageEnter ()
		{
			Show (_netIncome, "SpouceNetIncome");
			Show (_uccb, "SpouceUCCB");
			Show (_uccr, "SpouceUCCR");
			Show (_rdspIncome, "SpouceRDSPI");
			Show (_rdspRepaid, "SpouceRDSPR");
			_noIncome.State = taxEngine.GetString ("UserInfo", "SpouseNoInc").StartsWith ("Y") ? NSCellStateValue.On : NSCellStateValue.Off;
			TryEnableNext ();
		}

		/// <summary>
		/// Next needs the net income or the nil income check, as the return does before filing.
		/// </summary>
		void TryEnableNext ()
		{
			if (EnableNext != null)
				EnableNext (this, Amount (_netIncome) != 0 || _noIncome.State == NSCellStateValue.On);
		}

		public void PageLeave ()
		{
			double net = Amount (_netIncome);
			if (net != taxEngine.GetValue ("UserInfo", "SpouceNetIncome") && RequireRefresh != null)
				RequireRefresh (this);
			taxEngine.SetData ("UserInfo", "SpouceNetIncome", 0, net);
			taxEngine.SetData ("UserInfo", "SpouseNoInc", 0, _noIncome.State == NSCellStateValue.On ? "Yes" : "No");
			taxEngine.SetData ("UserInfo", "SpouceUCCB", 0, Amount (_uccb));
			taxEngine.SetData ("UserInfo", "SpouceUCCR", 0, Amount (_uccr));
			taxEngine.SetData ("UserInfo", "SpouceRDSPI", 0, Amount (_rdspIncome));
			taxEngine.SetData ("UserInfo", "SpouceRDSPR", 0, Amount (_rdspRepaid));
		}
		#endregion

		void Show (NSTextField field, string column)
		{
			double amount = taxEngine.GetValue ("UserInfo", column);
			field.StringValue = amount == 0 ? "" : amount.ToString ("0.00");
		}

		/// <summary>
		/// Empty or unreadable text counts as 0.
		/// </summary>
		static double Amount (NSTextField field)
		{
			return ZenleRex.UtilityCtrl.ConvertToDouble (field.StringValue);
		}

		[Action ("IncomeChanged:")]
		void IncomeChanged (NSObject sender)
		{
			TryEnableNext ();
		}

		[Outlet]
		NSTextField _netIncome { get; set; }

		[Outlet]
		NSButton _noIncome { get; set; }

		[Outlet]
		NSTextField _uccb { get; set; }

		[Outlet]
		NSTextField _uccr { get; set; }

		[Outlet]
		NSTextField _rdspIncome { get; set; }

		[Outlet]
		NSTextField _rdspRepaid { get; set; }
	}
}
