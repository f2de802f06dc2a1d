/*
 * Drives a dependant-entry screen for a tax return: it reads every row of the engine's "Dependant"
 * table into a ChildInfoCollection, attaches child-care expenses from "DependExp", shows one
 * dependant at a time, and writes the named entries back on Commit. AwakeFromNib fills the
 * pop-ups, wires the change handlers and calls Init. After that, selecting a name runs
 * NameListSelection, which maps the selected row to a ChildInfos index through CurrenChildId and
 * loads its fields, while each handler writes edits straight into that entry. Modal sheets for
 * names, child-care expenses, medical expenses and the disability transfer each open with
 * BeginSheet and RunModalForWindow and close with StopModal, EndSheet and OrderOut. When returns
 * are linked, most writes are mirrored to the spouse return.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Foundation;
using AppKit;
using CoreGraphics;
using ZenleRex;
using ZenleRex.TaxEngine;

namespace ElbeNor {
	/// <summary>
	/// Exposes the class to the Objective-C runtime under the name the nib refers to, so this
	/// string and the class name used in the interface file must stay in step.
	/// </summary>
	[Register ("DependantInfo")]
	public class DependantInfo : NSViewController, DataInfoInterface {

		#region Private Variables
		/// <summary>
		/// Window that sheets attach to and that message boxes use as owner; it is assigned only in
		/// SetParent.
		/// </summary>
		private NSWindow _topWindow;
		/// <summary>
		/// Row of the dependant list whose data is on screen, or -1 when none; NameListSelection
		/// updates it, and CurrenChildId and most change handlers do nothing while it is -1.
		/// </summary>
		private int selectedIndex;
		/// <summary>
		/// Commit returns at once when this is false; Init sets it to true, so a Commit that
		/// follows Init writes the tables.
		/// </summary>
		private bool _modified;
		/// <summary>
		/// Return id of the linked spouse return, captured in Init; LocalSetData and the claim
		/// writes in Commit use it as the target of mirrored writes.
		/// </summary>
		private int _spouceRetId;
		/// <summary>
		/// In-memory copy of all dependants, in the engine's row order from Init with names from
		/// DepOKBnt appended; the list's arranged order need not match it, which is why
		/// CurrenChildId resolves entries by name and not by index.
		/// </summary>
		private ChildInfoCollection ChildInfos;
		/// <summary>
		/// Transfer record shown in the disability-transfer panel; DisabilityTrsfPressed points it
		/// at the selected dependant's transfer, and the panel's refresh and override handlers
		/// write into it.
		/// </summary>
		private DependTrsfer _transfer;
		/// <summary>
		/// Set from the "ResDec31" value in UserInfo each time the medical sheet opens;
		/// ValueChanged uses it to pick the Ontario limits for the provincial column.
		/// </summary>
		private bool IsOntario;
		/// <summary>
		/// Dependant whose child-care expense sheet is open; the expense add, modify, remove and
		/// list methods work on it rather than on CurrenChildId.
		/// </summary>
		private ChildInfo _childInfo;
		/// <summary>
		/// Set true when a transfer is cleared, and false when a dependant is selected, when the
		/// transfer panel opens, or when SetParent runs.
		/// </summary>
		private bool _needsToPromptDisability;
		#endregion

		#region Properties
		/// <summary>
		/// Runs once the nib's outlets are connected. The pop-ups must be filled before Init,
		/// because Init and NameListSelection select month and day by index. The formatters are
		/// built with lengths 4 and 3, the same lengths SetDob and SinChanged require before they
		/// store a value.
		/// </summary>
		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();

			// Initialted the UI controls.
			_relatioship.RemoveAllItems ();
			_dobMonth.RemoveAllItems ();
			_dobDay.RemoveAllItems ();

			// SetDob turns month item index i into month number i+1, so the months must be in
			// calendar order.
			_dobMonth.AddItems (WizardController.months);
			_relatioship.AddItems (ChildInfo.Relation_en);

			// Item k-1 holds the text k, so a day's index plus one is its number; SetDob and the
			// dob parsing in Init and NameListSelection rely on this.
			for (int k = 1; k <= 31; k++)
				_dobDay.AddItem (Convert.ToString (k));

			// SelectItem(-1) leaves the pop-ups without a selection until a dependant's dob is
			// loaded.
			_dobDay.SelectItem (-1);
			_dobMonth.SelectItem (-1);
			_relatioship.SelectItem (-1);

			_dobYear.Formatter = new ZenleRexTextFormater (4, ZenleRexTextFormaterType.INT_ONLY);
			_sin1.Formatter = new ZenleRexTextFormater (3, ZenleRexTextFormaterType.INT_ONLY);
			_sin2.Formatter = new ZenleRexTextFormater (3, ZenleRexTextFormaterType.INT_ONLY);
			_sin3.Formatter = new ZenleRexTextFormater (3, ZenleRexTextFormaterType.INT_ONLY);

			// Handlers are wired before Init loads data; each one writes only once CurrenChildId
			// resolves a dependant.
			HookCallBack ();
			Init ();
		}

		/// <summary>
		/// Attaches the change and activation handlers of the main form. Each text handler resolves
		/// the dependant through CurrenChildId and writes the parsed field into that ChildInfos
		/// entry, so the collection, not the fields, holds what Commit saves; an emptied amount
		/// field stores 0.
		/// </summary>
		private void HookCallBack ()
		{
			_address.Changed += delegate {
				var index = CurrenChildId;
				if (index == -1)
					return;
				// Unlike its neighbours this handler has no selectedIndex test, but CurrenChildId
				// already returns -1 while selectedIndex is -1, so the effect is the same.
				ChildInfos [index].address = _address.StringValue;
			};

			_adoptionExp.Changed += delegate {
				if (selectedIndex == -1)
					return;
				var index = CurrenChildId;
				if (index == -1)
					return;
				// The provincial adoption amount is set equal to the federal one on every edit, so
				// an Adp_p value loaded by Init is replaced as soon as this field changes.
				if (_adoptionExp.StringValue.Length > 0)
					ChildInfos [index].adoption = AdditionInfo.ConvertToDouble (_adoptionExp.StringValue);
				else
					ChildInfos [index].adoption = 0;
				ChildInfos [index].adoptionP = ChildInfos [index].adoption;
			};

			_artsAmount.Changed += delegate {
				if (selectedIndex == -1)
					return;
				var index = CurrenChildId;				
				if (index == -1)
					return;		
				if (_artsAmount.StringValue.Length > 0)
					ChildInfos [index].arts = AdditionInfo.ConvertToDouble (_artsAmount.StringValue);
				else
					ChildInfos [index].arts = 0;
			};
			
			// Year edits share SetDob with the month and day pop-up actions.
			_dobYear.Changed += delegate {
				SetDob ();
			};
			
			_fitnessAmount.Changed += delegate {
				if (selectedIndex == -1)
					return;
				var index = CurrenChildId;
				if (index == -1)
					return;
				if (_fitnessAmount.StringValue.Length > 0)
					ChildInfos [index].fitness = AdditionInfo.ConvertToDouble (_fitnessAmount.StringValue);
				else
					ChildInfos [index].fitness = 0;
			};
			
			// After the income is stored, the displayed disability transfer is recomputed through
			// SetDisabilityTransfer on both the filled and the empty branch.
			_netIncome.Changed += delegate {
				if (selectedIndex == -1)
					return;
				var index = CurrenChildId;
				if (index == -1)
					return;				
				if (_netIncome.StringValue.Length > 0) {
					ChildInfos [index].netIncome = AdditionInfo.ConvertToDouble (_netIncome.StringValue);
					SetDisabilityTransfer ();
				} else {
					ChildInfos [index].netIncome = 0;
					SetDisabilityTransfer ();
				}					
			};
			
			// All three SIN parts call SinChanged, which stores nothing until each part has
			// exactly 3 characters.
			_sin1.Changed += delegate {
				SinChanged ();
			};
			
			_sin2.Changed += delegate {
				SinChanged ();
			};
			
			_sin3.Changed += delegate {
				SinChanged ();
			};
			
			// Federal tuition transfer goes to tuitionTrsf; the provincial field below writes the
			// separate tuitionTrsf_P, and Commit saves them as "TuiTr" and "TuiTr_p".
			_tuisFedTrs.Changed += delegate {
				if (selectedIndex == -1)
					return;
				var index = CurrenChildId;
				if (index == -1)
					return;			
				if (_tuisFedTrs.StringValue.Length > 0)
					ChildInfos [index].tuitionTrsf = AdditionInfo.ConvertToDouble (_tuisFedTrs.StringValue);
				else
					ChildInfos [index].tuitionTrsf = 0;
			};
			
			// Same pattern as the federal tuition handler; an empty field stores 0, which
			// NameListSelection later shows as an empty field.
			_tuisProvTrs.Changed += delegate {
				if (selectedIndex == -1)
					return;
				var index = CurrenChildId;
				if (index == -1)
					return;			
				if (_tuisProvTrs.StringValue.Length > 0)
					ChildInfos [index].tuitionTrsf_P = AdditionInfo.ConvertToDouble (_tuisProvTrs.StringValue);
				else
					ChildInfos [index].tuitionTrsf_P = 0;
			};

			// The ids 1, 2 and 3 select healthy, infirm and disabled in SetHealthStatus, which
			// stores them as the infirm codes "0", "1" and "2".
			_radioHealthy.Activated += delegate {
				SetHealthStatus (1);
			};

			_radioInfirm.Activated += delegate {
				SetHealthStatus (2);
			};

			_radioDisabled.Activated += delegate {
				SetHealthStatus (3);
			};

			// The transfer button follows the checkbox even when no dependant resolves; the claim
			// flag is stored only for a resolved dependant.
			_claimDisability.Activated += delegate {
				_disabilityTransferBnt.Enabled = _claimDisability.State == NSCellStateValue.On;
				var index = CurrenChildId;
				if (index == -1)
					return;
				ChildInfos [index].transfer.canClaimIt = _claimDisability.State == NSCellStateValue.On;
			};
		}

		/// <summary>
		/// Builds the stored dob as yyyyMMdd from the year text and the zero-based pop-up indexes,
		/// padding month and day to two digits. For year "2010", month index 2 and day index 8 the
		/// result is "2010"+"03"+"09" = "20100309"; day index 9 gives "10" with no pad. Nothing is
		/// stored until the year has 4 characters and both pop-ups have a selection, so a partial
		/// date keeps the previous dob.
		/// </summary>
		private void SetDob ()
		{
			if (selectedIndex != -1) {
				if (_dobYear.StringValue.Length == 4 && _dobMonth.IndexOfSelectedItem != -1 && _dobDay.IndexOfSelectedItem != -1) {
					String month = ((_dobMonth.IndexOfSelectedItem < 9) ? "0" : "") + Convert.ToString (_dobMonth.IndexOfSelectedItem + 1);
					String day = ((_dobDay.IndexOfSelectedItem < 9) ? "0" : "") + Convert.ToString (_dobDay.IndexOfSelectedItem + 1);
					var index = CurrenChildId;
					if (index == -1)
						return;
					ChildInfos [index].dob = _dobYear.StringValue + month + day;
				}			
			}
		}

		/// <summary>
		/// Joins the three parts into one 9-character SIN, e.g. "123", "456", "789" into
		/// "123456789"; NameListSelection splits it back at offsets 0, 3 and 6. While any part is
		/// shorter than 3, the stored SIN keeps its previous value, so clearing a part does not
		/// clear it.
		/// </summary>
		private void SinChanged ()
		{
			var index = CurrenChildId;
			if (index == -1)
				return;	
			if (_sin1.StringValue.Length == 3 && _sin2.StringValue.Length == 3 && _sin3.StringValue.Length == 3)
				ChildInfos [index].sin = _sin1.StringValue + _sin2.StringValue + _sin3.StringValue;
		}
		#endregion

		private bool _lessTh18 = false;
		/// <summary>
		/// Row of the expense table being edited, or -1 when the add sheet should append a new
		/// expense; ExpAddOK and ExpCancel reset it to -1.
		/// </summary>
		private int _modifyIndex = -1;

		/// <summary>
		/// Constructor used when the runtime creates the object from native code; no state is set
		/// here, AwakeFromNib does the setup.
		/// </summary>
		public DependantInfo (IntPtr handle) : base (handle)
		{
		}

		// Call to load from the XIB/NIB file
		public DependantInfo () : base ("DependantInfo", null)
		{
		}
		/// <summary>
		/// Toggles only the child-care expense button.
		/// </summary>
		private void enableBoxes (bool flag)
		{
			_childCareExpBnt.Enabled = flag;
		}

		/// <summary>
		/// Looked up on every access, so each call uses whichever engine manager is current at that
		/// moment.
		/// </summary>
		private TaxEngineManager taxEngine 
		{
			get { return TaxApplication.CurrentEngineManager;}
		}

		#region DataInfoInterface implementation

		/// <summary>
		/// Rebuilds ChildInfos from the engine's "Dependant" rows and attaches child-care expenses
		/// from "DependExp" rows. The first pass creates a blank entry per row; the second fills
		/// them, adds named ones to the list through AddNewDep and sets dob and claim controls. The
		/// form finally shows the selected dependant through NameListSelection(null), which forces
		/// a reload even when the selection index did not change.
		/// </summary>
		public void Init ()
		{
			_spouceRetId = taxEngine.SpouseReturnId;
			// The info box stays disabled until a name is in the list, and the list content is
			// emptied so a repeated Init does not add each name twice.
			WizardController.SetBoxEnable (_infoBox, false);
			((NSMutableArray)_depArrayControler.Content).RemoveAllObjects ();
			_modified = true;
			_removeBnt.Enabled = false;
			String childName;
			int depCnt = taxEngine.RowCount ("Dependant");
			// Row counts go into UserT778 through LocalSetData, so a linked spouse return gets
			// them too.
			LocalSetData ("UserT778", "dep_count", depCnt);
			ChildInfos = new ChildInfoCollection ();	
			for (int k = 0; k < depCnt; k++)
				ChildInfos.Add (new ChildInfo ("", ""));

			// Initialize ChildInfos.
			for (int k = 0; k < depCnt; k++) {
				// GetData results are turned into strings with ToString, so names, codes and dob
				// are text from here on.
				ChildInfos [k].firstName = taxEngine.GetData ("Dependant", "fname", k).ToString ();
				ChildInfos [k].lastName = taxEngine.GetData ("Dependant", "lname", k).ToString ();
				ChildInfos[k].netIncome = taxEngine.GetValue ("Dependant", "inc", k);
				ChildInfos[k].qcNetIncome = taxEngine.GetValue ("Dependant", "QC275", k);
				// Yes/No columns become booleans by comparison: IncNil and the claim columns are
				// true only for "Yes", while the tuition claim columns below are true for anything
				// but "No", including an empty value.
				ChildInfos[k].incomeNil = taxEngine.GetString ("Dependant", "IncNil", k).Equals ("Yes");
				ChildInfos [k].adoption = taxEngine.GetValue ("Dependant", "Adp", k);
				ChildInfos [k].adoptionP = taxEngine.GetValue ("Dependant", "Adp_p", k);
				ChildInfos[k].tuitionTrsf = taxEngine.GetValue ("Dependant", "TuiTr", k);
				ChildInfos[k].tuitionTrsf_claim = !taxEngine.GetString ("Dependant", "TuiTrCl", k).Equals ("No");
				ChildInfos[k].tuitionTrsf_P = taxEngine.GetValue ("Dependant", "TuiTr_p", k);
				ChildInfos[k].tuitionTrsf_P_claim = !taxEngine.GetString ("Dependant", "TuiTr_pCl", k).Equals ("No");
				ChildInfos [k].tuitionTrsf_P2 = taxEngine.GetValue ("Dependant", "TuiTr_p2", k);
				ChildInfos[k].fitness = taxEngine.GetValue ("Dependant", "Fitn", k);
				ChildInfos[k].arts = taxEngine.GetValue ("Dependant", "Art", k);
				ChildInfos[k].medicalExp_F = taxEngine.GetValue ("Dependant", "med", k);
				ChildInfos[k].medicalExp_P = taxEngine.GetValue ("Dependant", "medP", k);
				ChildInfos [k].medicalExpA = taxEngine.GetValue ("Dependant", "medA", k);
				ChildInfos [k].medicalExpV = taxEngine.GetValue ("Dependant", "medV", k);
				ChildInfos [k].medicalExpM = taxEngine.GetValue ("Dependant", "medM", k);
				ChildInfos [k].medicalExpO = taxEngine.GetValue ("Dependant", "medO", k);
				ChildInfos [k].med_claim = taxEngine.GetString ("Dependant", "MedClm", k).Equals ("Yes");
				ChildInfos [k].caregiver_claim = taxEngine.GetString ("Dependant", "CaregiverClm", k).Equals ("Yes");
				ChildInfos [k].eligible_dep_claim = taxEngine.GetString ("Dependant", "DependClm", k).Equals ("Yes");
				ChildInfos[k].infirm_claim = taxEngine.GetString ("Dependant", "InfirmClm", k).Equals ("Yes");
				// An empty infirm code is replaced by "0", the same code the healthy radio stores.
				ChildInfos[k].infirm = taxEngine.GetData ("Dependant", "infirm", k).ToString ();
				if (ChildInfos[k].infirm.Length == 0)
					ChildInfos[k].infirm = "0";
				// Get disability transfer info.
				ChildInfos [k].transfer.canClaimIt = false;
				// Transfer details are loaded only for a disabled dependant (code "2") whose claim
				// column is "Yes"; any other dependant keeps the transfer values of its new
				// ChildInfo with canClaimIt false.
				if (ChildInfos[k].infirm.Equals ("2") && taxEngine.GetString ("Dependant", "claim", k).Equals ("Yes")) {
					ChildInfos [k].transfer.canClaimIt = true;
					ChildInfos [k].transfer.fedLine2 = taxEngine.GetValue ("Dependant", "FWS_2", k);
					ChildInfos [k].transfer.fedLine2Over = taxEngine.GetString ("Dependant", "FWS_2Over", k).Equals ("Yes");
					ChildInfos [k].transfer.fedLine4 = taxEngine.GetValue ("Dependant", "FWS_4", k);
					ChildInfos [k].transfer.fedLine4Over = taxEngine.GetString ("Dependant", "FWS_4Over", k).Equals ("Yes");
					ChildInfos [k].transfer.fedLine6 = taxEngine.GetValue ("Dependant", "FWS_6", k);
					ChildInfos [k].transfer.provLine2 = taxEngine.GetValue ("Dependant", "PWS_2", k);
					ChildInfos [k].transfer.provLine2Over = taxEngine.GetString ("Dependant", "PWS_2Over", k).Equals ("Yes");
					ChildInfos [k].transfer.provLine4 = taxEngine.GetValue ("Dependant", "PWS_4", k);
					ChildInfos [k].transfer.provLine4Over = taxEngine.GetString ("Dependant", "PWS_4Over", k).Equals ("Yes");
					ChildInfos [k].transfer.provLine6 = taxEngine.GetValue ("Dependant", "PWS_6", k);
				}
				ChildInfos[k].sin = taxEngine.GetData ("Dependant", "sin_d", k).ToString ();
				// An empty withTP column counts as living with the taxpayer, but the lines after
				// the address read replace withTP, so after Init it is true exactly when the
				// address is empty.
				String txt = taxEngine.GetData ("Dependant", "withTP", k).ToString ();
				ChildInfos[k].withTP = (txt.Length == 0 || txt.Equals ("Yes")) ? true : false;
				ChildInfos[k].address = taxEngine.GetData ("Dependant", "addr", k).ToString ();
				if (ChildInfos[k].address.Length == 0)
					ChildInfos [k].withTP = true;
				else
					ChildInfos [k].withTP = false;                                 
				ChildInfos[k].infirmDesc = taxEngine.GetData ("Dependant", "infdesc", k).ToString ();
				ChildInfos [k].dob = taxEngine.GetData ("Dependant", "dob", k).ToString ();
				// Get Relationship
				ChildInfos [k].relation = taxEngine.GetData ("Dependant", "relat", k).ToString ();
								
				// Only entries with both names reach the list; an entry missing either stays in
				// ChildInfos, but CurrenChildId cannot select it and Commit skips it.
				if (ChildInfos[k].firstName.Length != 0 && ChildInfos[k].lastName.Length != 0) {
					AddNewDep (ChildInfos[k].firstName, ChildInfos[k].lastName);					
				}
				
				// Get dob.
				if (ChildInfos[k].dob.Length == 8) {
					// A stored dob "20100309" gives year "2010", month index 3-1 = 2 and day index
					// 9-1 = 8, the reverse of SetDob; these form values are overwritten on each
					// pass and again by the final NameListSelection.
					int m = Convert.ToInt32 (ChildInfos[k].dob.Substring (4, 2)) - 1;
					int d = Convert.ToInt32 (ChildInfos[k].dob.Substring (6, 2)) - 1;
					_dobYear.StringValue = ChildInfos[k].dob.Substring (0, 4);
					_dobMonth.SelectItem (m);
					_dobDay.SelectItem (d);
				}
				
				// Checkbox states set here end up reflecting the last dependant read;
				// NameListSelection at the end replaces them with the selected one's.
				_claimMedicalExp.State = (ChildInfos[k].med_claim) ? NSCellStateValue.On : NSCellStateValue.Off;
					
				claimCaregiverAmnt.State =  (ChildInfos[k].caregiver_claim) ? NSCellStateValue.On : NSCellStateValue.Off;

				claimEligibleDep.State =  (ChildInfos[k].eligible_dep_claim) ? NSCellStateValue.On : NSCellStateValue.Off;

				claimInfirmAmnt.State = (ChildInfos[k].infirm_claim) ? NSCellStateValue.On : NSCellStateValue.Off;
				
				// Expenses start empty and are filled only from the DependExp rows read below.
				ChildInfos [k].Expenses.Clear ();
			}
			
			// Select first one.
			if (depCnt != 0 && _depArrayControler.ArrangedObjects ().Length != 0)
				_depArrayControler.SelectionIndex = 0;
			
			// Initialize ChildCare expense.
			int expCnt = taxEngine.RowCount ("DependExp");
			LocalSetData ("UserT778",  "exp_count", expCnt);
			// Each DependExp row is attached to the first dependant whose first name equals its
			// fname; rows with an empty name or a zero federal amount are skipped. Last names are
			// not compared, so two dependants sharing a first name put all such expenses on the
			// first one.
			for (int k = 0; k <= expCnt; k++) {
				childName = taxEngine.GetData ("DependExp", "fname", k).ToString ();			
				for (int j = 0; j < ChildInfos.Count; j++) {
					if (childName.Length != 0 && childName.Equals (ChildInfos[j].firstName)) {
						double expFed = taxEngine.GetValue ("DependExp", "exp", k);
						double expProv = taxEngine.GetValue ("DependExp", "exp_qc", k);						
						if (expFed != 0) {
							string org = taxEngine.GetData ("DependExp", "prov", k).ToString ();
							int boardNum = taxEngine.GetNumber ("DependExp", "board", k);
							ChildInfos[j].Expenses.Add (new ChildCareExp (org, boardNum, expFed, expProv, 0));
						}
						break;
					}
				}
			}
			
			// This selection runs after the expenses are attached, so NameListSelection(null)
			// shows a total that includes them.
			if (_depArrayControler.ArrangedObjects ().Length != 0){
				 _depArrayControler.SelectionIndex = 0;
				 WizardController.SetBoxEnable (_infoBox, true);
			}
			NameListSelection (null);
		}

		/// <summary>
		/// Writes ChildInfos back inside one engine transaction. Every existing Dependant and
		/// DependExp row is blanked first, then named dependants are written in compacted order
		/// using p as the row and their non-zero expenses using q, so removed or unnamed dependants
		/// leave no gaps. Unused FS5List and FS5 slots are then cleared, the transaction is
		/// committed, and the name picker and the application's dependant list are refreshed.
		/// </summary>
		public void Commit ()
		{
			if (!_modified)
				return;
			
			taxEngine.StartTransaction ();
            _spinner.StartAnimation(this);
			
			if (_modified) {
				// Before update, set all the data to empty, in this way if there is no child at all
				// the code still update all the database column with empty value.		
				int cnt = taxEngine.RowCount ("Dependant");
				for (int k = 0; k < cnt; k++) {
					LocalSetData ("Dependant", "child", k, "");
					LocalSetData ("Dependant", "dob", k, "");
					LocalSetData ("Dependant", "fname", k, "");
					LocalSetData ("Dependant", "lname", k, "");
					LocalSetData ("Dependant", "infirm", k, "");
					LocalSetData ("Dependant", "inc", k, "");
					LocalSetData ("Dependant", "Adp", k, "");
					LocalSetData ("Dependant", "Adp_p", k, "");
					LocalSetData ("Dependant", "TuiTr_p", k, "");					
					// Claim columns are blanked with taxEngine.SetData directly, so only this
					// return's copy is cleared here; the spouse's copy is rewritten below with the
					// opposite answer.
					taxEngine.SetData ("Dependant", "TuiTr_pCl", k, "");                                                     
					LocalSetData ("Dependant", "TuiTr", k, "");					
					taxEngine.SetData ("Dependant", "TuiTrCl", k, "");					
					LocalSetData ("Dependant", "Fitn", k, "");
					LocalSetData ("Dependant", "Art", k, "");
					LocalSetData ("Dependant", "med", k, "");
					LocalSetData ("Dependant", "medP", k, "");
					LocalSetData ("Dependant", "medA", k, "");
					LocalSetData ("Dependant", "medV", k, "");
					LocalSetData ("Dependant", "medM", k, "");
					LocalSetData ("Dependant", "medO", k, "");
					LocalSetData ("Dependant", "sin_d", k, "");
					LocalSetData ("Dependant", "addr", k, "");
					LocalSetData ("Dependant", "infdesc", k, "");
					LocalSetData ("Dependant", "relat", k, "");
					taxEngine.SetData ("Dependant", "claim", k, "");
				}

			    // The numeric expense columns exp, exp_qc and exp_qcT are blanked with 0.0 rather
			    // than an empty string.
			    cnt = taxEngine.RowCount ("DependExp");
				for (int k = 0; k < cnt; k++) {
					LocalSetData ("DependExp", "fname", k, "");
					LocalSetData ("DependExp", "lname", k, "");
					LocalSetData ("DependExp", "exp", k, 0.0);
					LocalSetData ("DependExp", "exp_qc", k, 0.0);
					LocalSetData ("DependExp", "exp_qcT", k, 0.0);
					LocalSetData ("DependExp", "prov", k, "");
					LocalSetData ("DependExp", "board", k, "");
					LocalSetData ("DependExp", "dob", k, "");
				}
			}
			// Set child Name
			int p = 0;
			// p counts written dependant rows and q written expense rows; they differ from k
			// because unnamed entries are skipped and one dependant's expenses take several rows.
			int q = 0;
			// Makes the overflow message appear once per Commit, however many expenses exceed the
			// row limit.
			bool expFedErr = false;
			// Number of caregiver claims written to FS5List; rows from this count up to row 4 are
			// blanked after the loop.
			int nCaregiverListCount = 0;
			// Set when some dependant claims the eligible-dependant amount; when none does, the
			// FS5 L305 names are cleared.
			bool eligible_flag_F305 = false;
			for (int k = 0; k < ChildInfos.Count; k++) {
				if (ChildInfos[k].firstName.Length != 0 && ChildInfos[k].lastName.Length != 0){
					// The full name uses the same "first last" form that CurrenChildId and the
					// list rows use.
					LocalSetData ("Dependant", "child", p, ChildInfos[k].firstName + " " + ChildInfos[k].lastName); //child name					
					LocalSetData ("Dependant", "fname", p, ChildInfos[k].firstName); //child first name
					LocalSetData ("Dependant", "lname", p, ChildInfos[k].lastName); //child last name
					LocalSetData ("Dependant", "dob", p, ChildInfos[k].dob);
					LocalSetData ("Dependant", "inc", p, ChildInfos[k].netIncome);
					LocalSetData ("Dependant", "QC275", p, ChildInfos[k].qcNetIncome);
					LocalSetData ("Dependant", "IncNil", p, ChildInfos[k].incomeNil ? "Yes" : "No");
					LocalSetData ("Dependant", "Adp", p, ChildInfos[k].adoption);
					LocalSetData ("Dependant", "Adp_p", p, ChildInfos[k].adoptionP);
					LocalSetData ("Dependant", "TuiTr_p", p, ChildInfos[k].tuitionTrsf_P);
					// For linked returns the spouse's claim column gets the opposite answer, so
					// "Yes" here writes "No" there and the reverse, leaving only one return of the
					// pair claiming the transfer.
					taxEngine.SetData ("Dependant", "TuiTr_pCl", p, ChildInfos[k].tuitionTrsf_P_claim ? "Yes" : "No");
					if (taxEngine.IsLinkedReturns)
						taxEngine.SetData (_spouceRetId, "Dependant", "TuiTr_pCl", p, ChildInfos[k].tuitionTrsf_P_claim ? "No" : "Yes");
					LocalSetData ("Dependant", "TuiTr_p2", p, ChildInfos[k].tuitionTrsf_P2);
					LocalSetData ("Dependant", "TuiTr", p, ChildInfos[k].tuitionTrsf);
					taxEngine.SetData ("Dependant", "TuiTrCl", p, ChildInfos[k].tuitionTrsf_claim ? "Yes" : "No");
					if (taxEngine.IsLinkedReturns)
						taxEngine.SetData (_spouceRetId, "Dependant", "TuiTrCl", p, ChildInfos[k].tuitionTrsf_claim ? "No" : "Yes");
					LocalSetData ("Dependant", "Fitn", p, ChildInfos[k].fitness);
					LocalSetData ("Dependant", "Art", p, ChildInfos[k].arts);
					LocalSetData ("Dependant", "med", p, ChildInfos[k].medicalExp_F);
					LocalSetData ("Dependant", "medP", p, ChildInfos[k].medicalExp_P);
					LocalSetData ("Dependant", "medA", p, ChildInfos[k].medicalExpA);
					LocalSetData ("Dependant", "medV", p, ChildInfos[k].medicalExpV);
					LocalSetData ("Dependant", "medM", p, ChildInfos[k].medicalExpM);
					LocalSetData ("Dependant", "medO", p, ChildInfos[k].medicalExpO);
					taxEngine.SetData ("Dependant", "MedClm", p, ChildInfos[k].med_claim ? "Yes" : "No");
					// For these claims the spouse's flag is forced to "No" only when this return
					// claims; when this return does not, the spouse's flag is left as it was.
					if (taxEngine.IsLinkedReturns && ChildInfos[k].med_claim)
						taxEngine.SetData (_spouceRetId, "Dependant", "MedClm", p, "No");
					taxEngine.SetData ("Dependant", "CaregiverClm", p, ChildInfos[k].caregiver_claim ? "Yes" : "No");
					if (taxEngine.IsLinkedReturns && ChildInfos[k].caregiver_claim) {					    
						taxEngine.SetData (_spouceRetId, "Dependant", "CaregiverClm", p, "No");	
					}
					// Each caregiver claim takes the next FS5List row; with three such dependants
					// rows 0, 1 and 2 get names and rows 3 and 4 are blanked after the loop.
					if (ChildInfos[k].caregiver_claim) {
						taxEngine.SetData ("FS5List", "L307FN", nCaregiverListCount, ChildInfos[k].firstName);
						taxEngine.SetData ("FS5List", "L307LN", nCaregiverListCount, ChildInfos[k].lastName);
						nCaregiverListCount++;
					}
					taxEngine.SetData ("Dependant", "DependClm", p, ChildInfos[k].eligible_dep_claim ? "Yes" : "No");
					if (taxEngine.IsLinkedReturns && ChildInfos[k].eligible_dep_claim)
						taxEngine.SetData (_spouceRetId, "Dependant", "DependClm", p, "No");
					// FS5 holds a single L305 name pair, so if several entries carried the flag
					// the last one written would remain; CheckBoxEligibleDep refuses to turn the
					// flag on while another dependant holds it.
					if (ChildInfos[k].eligible_dep_claim) {
						taxEngine.SetData ("FS5", "L305FN", ChildInfos[k].firstName);
						taxEngine.SetData ("FS5", "L305LN", ChildInfos[k].lastName);
						eligible_flag_F305 = true;
					}
					taxEngine.SetData ("Dependant", "InfirmClm", p, ChildInfos[k].infirm_claim ? "Yes" : "No");
					if (taxEngine.IsLinkedReturns && ChildInfos[k].infirm_claim)
						taxEngine.SetData (_spouceRetId, "Dependant", "InfirmClm", p, "No");
					LocalSetData ("Dependant", "infirm", p, ChildInfos[k].infirm);
					LocalSetData ("Dependant", "sin_d", p, ChildInfos[k].sin);
					LocalSetData ("Dependant", "addr", p, ChildInfos[k].address);
					LocalSetData ("Dependant", "withTP", p, ChildInfos[k].withTP ? "Yes" : "No");
					LocalSetData ("Dependant", "infdesc", p, ChildInfos[k].infirmDesc);
					LocalSetData ("Dependant", "relat", p, ChildInfos[k].relation);
					
					// A claimable transfer writes the worksheet lines and override flags;
					// otherwise the lines are zeroed and the overrides set to "No". In both cases
					// a linked spouse gets the opposite claim answer.
					if (ChildInfos[k].transfer.canClaimIt) {
						taxEngine.SetData ("Dependant", "claim", p, "Yes");
						if (taxEngine.IsLinkedReturns)
							taxEngine.SetData (_spouceRetId, "Dependant", "claim", p, "No");
						taxEngine.SetData ("Dependant", "FWS_2", p, ChildInfos[k].transfer.fedLine2);
						taxEngine.SetData ("Dependant", "FWS_2Over", p, ChildInfos[k].transfer.fedLine2Over ? "Yes" : "No");
						taxEngine.SetData ("Dependant", "FWS_4", p, ChildInfos[k].transfer.fedLine4);
						taxEngine.SetData ("Dependant", "FWS_4Over", p, ChildInfos[k].transfer.fedLine4Over ? "Yes" : "No");
						taxEngine.SetData ("Dependant", "FWS_6", p, ChildInfos[k].transfer.fedLine6);			
						taxEngine.SetData ("Dependant", "PWS_2", p, ChildInfos[k].transfer.provLine2);
						taxEngine.SetData ("Dependant", "PWS_2Over", p, ChildInfos[k].transfer.provLine2Over ? "Yes" : "No");
						taxEngine.SetData ("Dependant", "PWS_4", p, ChildInfos[k].transfer.provLine4);
						taxEngine.SetData ("Dependant", "PWS_4Over", p, ChildInfos[k].transfer.provLine4Over ? "Yes" : "No");
						taxEngine.SetData ("Dependant", "PWS_6", p, ChildInfos[k].transfer.provLine6);
					} else {
						taxEngine.SetData ("Dependant", "claim", p, "No");
						if (taxEngine.IsLinkedReturns)
							taxEngine.SetData (_spouceRetId, "Dependant", "claim", p, "Yes");
						taxEngine.SetData ("Dependant", "FWS_2", p, 0.0);
						taxEngine.SetData ("Dependant", "FWS_2Over", p, "No");
						taxEngine.SetData ("Dependant", "FWS_4", p, 0.0);
						taxEngine.SetData ("Dependant", "FWS_4Over", p, "No");
						taxEngine.SetData ("Dependant", "FWS_6", p, 0.0);			
						taxEngine.SetData ("Dependant", "PWS_2", p, 0.0);
						taxEngine.SetData ("Dependant", "PWS_2Over", p, "No");
						taxEngine.SetData ("Dependant", "PWS_4", p, 0.0);
						taxEngine.SetData ("Dependant", "PWS_4Over", p, "No");
						taxEngine.SetData ("Dependant", "PWS_6", p, 0.0);
					}					
										
					// p advances before the expense loop, which uses q, so the expense rows are
					// unaffected.
					p++;
					for (int j = 0; j < ChildInfos[k].Expenses.Count; j++) {
						// Only non-zero expenses are written, into at most 30 rows (q from 0 to
						// 29), each row repeating the dependant's names and dob; a positive
						// expense that no longer fits shows the limit message instead, once per
						// Commit.
						if (ChildInfos[k].Expenses[j].Exp != 0 && q <= 29) {
							LocalSetData ("DependExp", "fname", q, ChildInfos[k].firstName);
							LocalSetData ("DependExp", "lname", q, ChildInfos[k].lastName);
							LocalSetData ("DependExp", "exp", q, ChildInfos[k].Expenses[j].Exp);
							LocalSetData ("DependExp", "exp_qc", q, ChildInfos[k].Expenses[j].ExpQC);
							LocalSetData ("DependExp", "prov", q, ChildInfos[k].Expenses[j].Org);
							LocalSetData ("DependExp", "board", q, ChildInfos[k].Expenses[j].Board);
							LocalSetData ("DependExp", "dob", q, ChildInfos[k].dob);
							q++;
						} else if (ChildInfos[k].Expenses[j].Exp > 0 && !expFedErr){
							Utilities.ShowMessage (_topWindow,
				            ZenleRex.TaxEngine.TaxEngineNLS.ErrorMessage (MSGID.DependentExpListExceedLimite),
							"", MessageBoxButtons.Close, MessageBoxIcon.Error);
				        	expFedErr = true;
				        }
					}
				}
			}
			
			//handle FS5List
			for (int i = nCaregiverListCount; i< 5; i++)
			{
				// Blanks caregiver rows from nCaregiverListCount up to row 4; with no caregiver
				// claims all five rows 0 to 4 are cleared.
				taxEngine.SetData ("FS5List", "L307FN", i, "");
				taxEngine.SetData ("FS5List", "L307LN", i, "");
			}
			
			//handle FS5		
			if (!eligible_flag_F305) {				
				// No dependant claimed the eligible-dependant amount, so the single FS5 name pair
				// is emptied.
				taxEngine.SetData ("FS5", "L305FN", "");
				taxEngine.SetData ("FS5", "L305LN", "");
			}	
		
			// The spinner runs from just after the transaction starts until after it is committed.
			taxEngine.CommitTransaction ();
            _spinner.StopAnimation(this);
			
			// Listeners are told to refresh only after the transaction is committed.
			if (_modified)
				PickNameHandler.DependantsModified ();

			TaxApplication.InitListOfdependants ();
		}

		/// <summary>
		/// Edits live only in ChildInfos until Commit, so there is nothing in the engine to undo.
		/// </summary>
		public void Cancel ()
		{
			// Nothing to do.
		}
	
		#endregion		

		/// <summary>
		/// Records the owner window and resets the selection and the collection. Because it
		/// replaces ChildInfos with an empty collection, running it after Init leaves the list
		/// showing names that CurrenChildId cannot resolve, so the handlers would do nothing.
		/// </summary>
		public void SetParent (NSWindow topWin)
		{
			_topWindow = topWin;
			_needsToPromptDisability = false;
			selectedIndex = -1;
			ChildInfos = new ChildInfoCollection ();
		}
		
		public double FederalTransfer {
			get {
				if (_trsfFedLine7.StringValue.Length > 0)
					return AdditionInfo.ConvertToDouble (_trsfFedLine8.StringValue);
				else
					return 0;
			}
		}
		
		public double ProvincialTransfer {
			get {				
				if (taxEngine.ProvSymbol.Equals ("YT"))
					return FederalTransfer;
				else if (_trsfProvLine7.StringValue.Length > 0)
					return AdditionInfo.ConvertToDouble (_trsfProvLine8.StringValue);
				else
					return 0;
			}
		}
		#region Local Function
		/// <summary>
		/// Writes a row cell to this return and, for linked returns, the same value to the spouse
		/// return in _spouceRetId. Commit calls taxEngine.SetData directly wherever the spouse must
		/// get a different value or none.
		/// </summary>
		private void LocalSetData (string tableName, string colName, int col, object val)
		{
			taxEngine.SetData (tableName, colName, col, val);
			if (taxEngine.IsLinkedReturns)
				taxEngine.SetData (_spouceRetId, tableName, colName, col, val);
		}

		/// <summary>
		/// Same mirroring for a table-level value with no row index, as used for the UserT778
		/// counts.
		/// </summary>
		private void LocalSetData (string tableName, string colName, object val)
		{
			taxEngine.SetData (tableName, colName, val);
			if (taxEngine.IsLinkedReturns)
				taxEngine.SetData (_spouceRetId, tableName, colName, val);
		}

		/// <summary>
		/// Each branch needs both its radio on and the matching id, so only the activated button's
		/// case runs. Healthy and infirm store "0" or "1", disable the disability box and clear the
		/// transfer. Disabled stores "2" and enables the box; a claimable transfer is recomputed,
		/// or its checkbox turned on if it was off, and otherwise the checkbox and transfer button
		/// are turned off and the transfer cleared.
		/// </summary>
		private void SetHealthStatus (int id)
		{
			var index = CurrenChildId;
			if (index == -1)
				return;					
			if (_radioHealthy.State == NSCellStateValue.On && id == 1) {
				ChildInfos [index].infirm = "0";
				WizardController.SetBoxEnable (_disabilityBox, false);
				_claimDisability.State = NSCellStateValue.Off;
				ClearDisabilityTransfer ();
			} else if (_radioInfirm.State == NSCellStateValue.On && id == 2) {
				ChildInfos [index].infirm = "1";
				WizardController.SetBoxEnable (_disabilityBox, false);
				_claimDisability.State = NSCellStateValue.Off;
				ClearDisabilityTransfer ();
			} else if (_radioDisabled.State == NSCellStateValue.On && id == 3) {
				ChildInfos [index].infirm = "2";
				WizardController.SetBoxEnable (_disabilityBox, true);
				if (ChildInfos [index].transfer.canClaimIt) {					
					if (_claimDisability.State == NSCellStateValue.On)
						SetDisabilityTransfer ();
					else
						_claimDisability.State = NSCellStateValue.On;
				} else {
					_claimDisability.State = NSCellStateValue.Off;
					_disabilityTransferBnt.Enabled = false;
					ClearDisabilityTransfer ();
				}
			} 										
		}
		
		private void InitDependDisabTrsf ()
		{
			// {0:#.##} prints at most two decimals and no trailing zeros, and prints zero as an
			// empty string, which the refresh methods read back as 0 through their empty-text
			// branches.
			_trsfFedLine1.StringValue = String.Format ("{0:#.##}", taxEngine.GetValue ("UserFedWorkSheet", "Line318_1"));
			_trsfFedLine2.StringValue = String.Format ("{0:#.##}", _transfer.fedLine2);		
			_trsfFedLine3.StringValue = "0.0";
			_trsfFedLine4.StringValue = String.Format ("{0:#.##}", _transfer.fedLine4);
			_trsfFedLine5.StringValue = "0.0";
			_trsfFedLine6.StringValue = String.Format ("{0:#.##}", _transfer.fedLine6);
			_trsfFedLine7.StringValue = "0.0";
								
			// For "YT" the provincial tab is taken out of the tab view; the provincial fields are
			// still filled below, and ProvincialTransfer returns the federal amount.
			if (taxEngine.ProvSymbol.Equals ("YT")) {
				_trsfTab.Remove (_trsfProvTabView);				
			}
			_trsfProvLine1.StringValue = String.Format ("{0:#.##}", taxEngine.GetValue ("PWS", "Line5848_1"));
			_trsfProvLine2.StringValue = String.Format ("{0:#.##}", _transfer.provLine2);		
			_trsfProvLine3.StringValue = "0.0";
			_trsfProvLine4.StringValue = String.Format ("{0:#.##}", _transfer.provLine4);
			_trsfProvLine5.StringValue = "0.0";
			_trsfProvLine6.StringValue = String.Format ("{0:#.##}", _transfer.provLine6);
			_trsfProvLine7.StringValue = "0.0";

			_trsfFedLine6.Changed += delegate {
				refreshFedTrf ();
			};

			_trsfFedLine4.Changed += delegate {
				refreshFedTrf ();
			};

			_trsfFedLine2.Changed += delegate {
				refreshFedTrf ();
			};

			_trsfProvLine4.Changed += delegate {
				refreshProvTrf ();
			};

			_trsfProvLine2.Changed += delegate {
				refreshProvTrf ();
			};

			_trsfProvCheckLine2.State = (_transfer.provLine2Over ? NSCellStateValue.On : NSCellStateValue.Off);
			_trsfProvCheckLine4.State = (_transfer.provLine4Over ? NSCellStateValue.On : NSCellStateValue.Off);
			_trsfFedCheckLine2.State = (_transfer.fedLine2Over ? NSCellStateValue.On : NSCellStateValue.Off);
			_trsfFedCheckLine4.State = (_transfer.fedLine4Over ? NSCellStateValue.On : NSCellStateValue.Off);
			refreshFedTrf ();
			refreshProvTrf ();
		}
		
		private void refreshFedTrf ()
		{
			double fedAmount = 0.0;
			double line1 = 0.0;
			double line3 = 0.0;
			double line5 = 0.0;
			
			if (_trsfFedLine1.StringValue.Length != 0)
				line1 = AdditionInfo.ConvertToDouble (_trsfFedLine1.StringValue);
			
			if (_trsfFedLine2.StringValue.Length != 0)
				_transfer.fedLine2 = AdditionInfo.ConvertToDouble (_trsfFedLine2.StringValue);
			else
				_transfer.fedLine2 = 0;
			
			line3 = line1 + _transfer.fedLine2;
			_trsfFedLine3.StringValue = String.Format ("{0:#.##}", line3);
			if (_trsfFedLine4.StringValue.Length != 0){
				_transfer.fedLine4 = AdditionInfo.ConvertToDouble (_trsfFedLine4.StringValue);		
			}
			else
				_transfer.fedLine4 = 0;			
			line5 = line3 + _transfer.fedLine4;
			_trsfFedLine5.StringValue = String.Format ("{0:#.##}", line5);
			if (_trsfFedLine6.StringValue.Length != 0)
				_transfer.fedLine6 = _transfer.provLine6 = AdditionInfo.ConvertToDouble (_trsfFedLine6.StringValue);
			else
				_transfer.fedLine6 = _transfer.provLine6 = 0;
			
			fedAmount = line5 - _transfer.fedLine6;
			if (fedAmount < 0)
				fedAmount = 0;
			_trsfFedLine7.StringValue = String.Format ("{0:#.##}", fedAmount);
			if (fedAmount > line3)
				_trsfFedLine8.StringValue = String.Format ("{0:#.##}", line3);
			else
				_trsfFedLine8.StringValue = String.Format ("{0:#.##}", fedAmount);
				
			refreshProvTrf ();
		}

		private void refreshProvTrf ()
		{
			double provAmount = 0.0;
			double line1 = 0.0;			
			double line3 = 0.0;
			double line5 = 0.0;
						
			if (_trsfProvLine1.StringValue.Length != 0)
				line1 = AdditionInfo.ConvertToDouble (_trsfProvLine1.StringValue);

			if (_trsfProvLine2.StringValue.Length != 0)
				_transfer.provLine2 = AdditionInfo.ConvertToDouble (_trsfProvLine2.StringValue);
			else
				_transfer.provLine2 = 0;

			line3 = line1 + _transfer.provLine2;
			_trsfProvLine3.StringValue = String.Format ("{0:#.##}", line3);
			
			if (_trsfProvLine4.StringValue.Length != 0)
				_transfer.provLine4 = AdditionInfo.ConvertToDouble (_trsfProvLine4.StringValue);
			else
				_transfer.provLine4 = 0;
			
			line5 = line3 + _transfer.provLine4;
			_trsfProvLine5.StringValue = String.Format ("{0:#.##}", line5);
			
			_trsfProvLine6.StringValue = String.Format ("{0:#.##}", _transfer.provLine6);
			
			provAmount = line5 - _transfer.provLine6;
			if (provAmount < 0)
				provAmount = 0;

			_trsfProvLine7.StringValue = String.Format ("{0:#.##}", provAmount);

			if (provAmount > line3)
				_trsfProvLine8.StringValue = String.Format ("{0:#.##}", line3);
			else
				_trsfProvLine8.StringValue = String.Format ("{0:#.##}", provAmount);
		}
		
		/// <summary>
		/// Blanks the displayed transfer amounts and marks the selected dependant as not claiming;
		/// the stored line values stay, and Commit zeroes them in the engine because canClaimIt is
		/// false.
		/// </summary>
		private void ClearDisabilityTransfer ()
		{
			_fedDisabilityTrsf.StringValue = "";
			_provDisabilityTrsf.StringValue = "";
			_needsToPromptDisability = true;
			if (CurrenChildId == -1)
				return;
			ChildInfos [CurrenChildId].transfer.canClaimIt = false;
		}
		
		private void SetDisabilityTransfer ()
		{	
			double fed5, prov5, line5, line3;
			fed5 = prov5 = line5 = line3 = 0.0;
			
			if (CurrenChildId == -1) {
				_fedDisabilityTrsf.StringValue = "";
				_provDisabilityTrsf.StringValue = "";
				return;		
			}			
			
			DependTrsfer transfer = ChildInfos [CurrenChildId].transfer;
			  
			if (!transfer.canClaimIt)
			{				
				_fedDisabilityTrsf.StringValue = "";
				_provDisabilityTrsf.StringValue = "";
				_claimDisability.State = NSCellStateValue.Off;
				return;
			}
			else{
			   _claimDisability.State = NSCellStateValue.On;
			}
			   
			
			double line1 = taxEngine.GetValue ("UserFedWorkSheet", "Line318_1");
			line3 = line1 + transfer.fedLine2;
			line5 = line3 + transfer.fedLine4;
			fed5 = line5 - transfer.fedLine6;
			if (fed5 < 0)
				fed5 = 0;
			
			if (fed5 > line3)
				fed5 = line3;
			
			_fedDisabilityTrsf.StringValue = String.Format ("{0:#.##}", fed5);

			// For "YT" the provincial amount is the federal text, matching ProvincialTransfer.
			if (taxEngine.ProvSymbol.Equals ("YT"))
				_provDisabilityTrsf.StringValue = _fedDisabilityTrsf.StringValue;
			else {
				line1 = taxEngine.GetValue ("PWS", "Line5848_1");
				line3 = line1 + transfer.provLine2;
				line5 = line3 + transfer.provLine4;
				prov5 = line5 - transfer.provLine6;
				if (prov5 < 0)
					prov5 = 0;

				if (prov5 > line3)
					prov5 = line3;
				
				_provDisabilityTrsf.StringValue = String.Format ("{0:#.##}", prov5);
			}
			
			transfer.canClaimIt = true;
		}

		/// <summary>
		/// Recalculates the medical sheet's federal and provincial columns from its four inputs.
		/// Attendant, van and moving amounts are capped at their TaxGlobalContants limits; in
		/// Ontario the provincial column uses the separate Ontario limits instead, and the other
		/// expense passes uncapped to both columns. Each total sums its column, and any exception
		/// while recomputing is ignored, leaving the fields as written so far.
		/// </summary>
		private void ValueChanged (NSTextField txt)
		{		
			double fedAmount = 0.0;
			double provAmount = 0.0;
			double tmp = 0.0;
			double attAmount;
			double vanAmount;
			double motAmount;
			double amt;
			double amountOV;

			try {
				// The edited field is cleaned first: commas are removed and text that does not
				// parse as a double becomes "0.0", so "1,250" becomes "1250", while "abc" or an
				// emptied field becomes "0.0".
				if (txt != null) {
					txt.StringValue = txt.StringValue.Replace (",", "");
					double check;
					if (!Double.TryParse (txt.StringValue, out check)) {
						txt.StringValue = "0.0";
					}				
				}
				
				if (_medAttend.StringValue.Length != 0) {
					tmp = AdditionInfo.ConvertToDouble (_medAttend.StringValue);
					
					double upLimt = tmp > TaxGlobalContants.MedicalExpAtt ? TaxGlobalContants.MedicalExpAtt : tmp;
					attAmount = upLimt;

					amountOV = attAmount;

					// With the override box on, the attendant amount is not capped in either
					// column; the Ontario cap applies only when the override is off.
					if (medAov.State == NSCellStateValue.On)//In case OV
						amountOV = attAmount = tmp;	
					
					if (medAov.State != NSCellStateValue.On && IsOntario)
						attAmount = tmp > TaxGlobalContants.MedicalExpONAtt ? TaxGlobalContants.MedicalExpONAtt : tmp;

					provAmount += attAmount;
					fedAmount += amountOV;

					_medAttendFed.StringValue = String.Format ("{0:#.##}", amountOV);
					// ".0" is appended when the formatted value has no decimal point, so 12 shows
					// as "12.0" while 12.5 stays "12.5".
					if (_medAttendFed.StringValue.IndexOf (".") == -1)
						_medAttendFed.StringValue += ".0";
					
					_medAttendProv.StringValue = String.Format ("{0:#.##}", attAmount);
					if (_medAttendProv.StringValue.IndexOf (".") == -1)
						_medAttendProv.StringValue += ".0";
				}
				
				if (_medVan.StringValue.Length != 0) {
					tmp = AdditionInfo.ConvertToDouble (_medVan.StringValue);
					double upLimt = tmp > TaxGlobalContants.MedicalExpVan ? TaxGlobalContants.MedicalExpVan : tmp;
					vanAmount = upLimt;
					amt = vanAmount;
					
					if (IsOntario) 
						vanAmount = tmp > TaxGlobalContants.MedicalExpONVan ? TaxGlobalContants.MedicalExpONVan : tmp;
					
					provAmount += vanAmount;
					fedAmount += amt;
					// Set to UI.
					_medVanFed.StringValue = String.Format ("{0:#.##}", amt);
					if (_medVanFed.StringValue.IndexOf (".") == -1)
						_medVanFed.StringValue += ".0";
					_medVanProv.StringValue = String.Format ("{0:#.##}", vanAmount);
					if (_medVanProv.StringValue.IndexOf (".") == -1)
						_medVanProv.StringValue += ".0";
				}
				
				if (_medMov.StringValue.Length != 0) {
					tmp = AdditionInfo.ConvertToDouble (_medMov.StringValue);
					double upLimt = tmp > TaxGlobalContants.MedicalExpMov ? TaxGlobalContants.MedicalExpMov : tmp;
					motAmount = upLimt;
					amt = motAmount;
					
					if (IsOntario) 					
						motAmount = tmp > TaxGlobalContants.MedicalExpONMov ? TaxGlobalContants.MedicalExpONMov : tmp;
					
					provAmount += motAmount;
					fedAmount += amt;
					_medMovFed.StringValue = String.Format ("{0:#.##}", amt);
					if (_medMovFed.StringValue.IndexOf (".") == -1)
						_medMovFed.StringValue += ".0";
					_medMovProv.StringValue = String.Format ("{0:#.##}", motAmount);
					if (_medMovProv.StringValue.IndexOf (".") == -1)
						_medMovProv.StringValue += ".0";
				}
				
				// Other expenses are copied to both columns as typed, with no caps and no
				// formatting.
				if (_medOth.StringValue.Length != 0) {
					amt = AdditionInfo.ConvertToDouble (_medOth.StringValue);
					fedAmount += amt;
					provAmount += amt;
					_medOthFed.StringValue = _medOth.StringValue;
					_medOthProv.StringValue = _medOth.StringValue;
				}
				
				_medTotFed.StringValue = String.Format ("{0:#.##}", fedAmount);
				if (_medTotFed.StringValue.IndexOf (".") == -1)
					_medTotFed.StringValue += ".0";
				_medTotProv.StringValue = String.Format ("{0:#.##}", provAmount);
				if (_medTotProv.StringValue.IndexOf (".") == -1)
					_medTotProv.StringValue += ".0";
                
			} catch (Exception) {
			}
		}		
		
		/// <summary>
		/// Resolves the selected list row to a ChildInfos index by reading the row's "Name" and
		/// finding the first entry whose "first last" equals it. Returns -1 when nothing is
		/// selected, when the index is past the arranged objects, or when no entry matches; two
		/// dependants with the same full name both resolve to the first.
		/// </summary>
		Int32 CurrenChildId {
			get {
				if (selectedIndex == -1 || !(selectedIndex < _depArrayControler.ArrangedObjects ().Length))
					return -1;

				NSDictionary dict = _depArrayControler.ArrangedObjects () [selectedIndex] as NSDictionary;
				string name = (NSString)(dict ["Name"]).ToString ();
				for (int k = 0; k < ChildInfos.Count; k++) {
					if (name.Equals (ChildInfos[k].firstName + " " + ChildInfos[k].lastName)) {
						return k;
					}
				}
				return -1;
			}
		}
		
		/// <summary>
		/// Adds a list row whose only key, "Name", holds "first last", the text CurrenChildId
		/// matches, then enables remove and the info box and reloads the form. An empty first or
		/// last name adds nothing; the caller must already hold the matching ChildInfos entry.
		/// </summary>
		private void AddNewDep (String fName, String lName)
		{
			if (fName.Length > 0 && lName.Length > 0) {
				NSMutableDictionary dict = NSMutableDictionary.FromObjectsAndKeys (
					                           new List<NSString> (){ new NSString (fName + " " + lName) }.ToArray (),					
					                           new List<NSString> (){ new NSString ("Name") }.ToArray ());
				_depArrayControler.AddObject (dict);
				_removeBnt.Enabled = true;
				
				if (_depArrayControler.ArrangedObjects ().Length != 0) {
					 WizardController.SetBoxEnable (_infoBox, true);
				}
				NameListSelection (null);
			}
		}
		
		/// <summary>
		/// Rebuilds the expense table for _childInfo in the order of its Expenses list, so a table
		/// index equals an Expenses index, which ExpAddOK and ExpRemove rely on. Zero amounts and
		/// zero board numbers show as empty cells, and modify and remove stay disabled when there
		/// are no expenses.
		/// </summary>
		private void UpdateExpenseList ()
		{	
			((NSMutableArray)_expArrayControler.Content).RemoveAllObjects ();
			string[] fields = {"", "", ""};
			int len = _childInfo.Expenses.Count;
			_expRemoveBnt.Enabled = false;
			_expModifyBnt.Enabled = false;
			for (int k = 0; k < len; k++) {
				fields[0] = _childInfo.Expenses[k].Exp != 0 ? String.Format ("{0:#.##}", _childInfo.Expenses [k].Exp) : "";
				fields[1] = _childInfo.Expenses [k].Org;
				fields[2] = _childInfo.Expenses[k].Board != 0 ? Convert.ToString (_childInfo.Expenses[k].Board) : "";
				NSMutableDictionary dict = NSMutableDictionary.FromObjectsAndKeys (
					                           new List<NSString> (){ new NSString (fields [0]), new NSString (fields [1]), new NSString (fields [2]) }.ToArray (),					
					                           new List<NSString> (){ new NSString ("Exp"), new NSString ("Org"), new NSString ("Board") }.ToArray ());
				_expArrayControler.AddObject (dict);
				_expRemoveBnt.Enabled = true;
				_expModifyBnt.Enabled = true;
			}
		}
		
		/// <summary>
		/// Sums the federal Exp of the selected dependant's expenses into the total field; 120.5
		/// and 80 show "200.5", and with no expenses {0:#.##} prints an empty string.
		/// </summary>
		private void ComputeExpenses ()
		{
			int index = CurrenChildId;
			if (index == -1)
				return;
			
			double total = 0.0;
			int len = ChildInfos[index].Expenses.Count;
			for (int k = 0; k < len; k++)
				total += ChildInfos[index].Expenses[k].Exp;
			
			_totalExp.StringValue = String.Format ("{0:#.##}", total);
		}
		
		
		/// <summary>
		/// Clears the name fields and runs the name sheet modally; DepOKBnt or DepCancelBnt must
		/// stop the modal session and end the sheet.
		/// </summary>
		[Action ("AddBnt:")]
		void AddBnt (NSObject sender)
		{		
			_depFirstName.StringValue = _depLastName.StringValue = "";
			NSApplication.SharedApplication.BeginSheet (_depNamePanel, _topWindow);
			NSApplication.SharedApplication.RunModalForWindow (_topWindow);
		}

		/// <summary>
		/// Checkbox actions like this one copy the checkbox state into the selected entry and do
		/// nothing when no dependant resolves.
		/// </summary>
		[Action ("CheckBoxClaimCaregiver:")]
		void CheckBoxClaimCaregiver (NSObject sender)
		{
			var index = CurrenChildId;
			if (index == -1)
				return;
			ChildInfos [index].caregiver_claim = (claimCaregiverAmnt.State == NSCellStateValue.On) ? true : false;
		}

		/// <summary>
		/// The infirm claim flag is kept apart from the health radios; Commit writes it as
		/// "InfirmClm" whatever the infirm code is.
		/// </summary>
		[Action ("CheckBoxClaimInfirm:")]
		void CheckBoxClaimInfirm (NSObject sender)
		{
			var index = CurrenChildId;
			if (index == -1)
				return;
			ChildInfos [index].infirm_claim = (claimInfirmAmnt.State == NSCellStateValue.On) ? true : false;
		}

		/// <summary>
		/// Turning the box on runs checks in order, unchecking it with a message on each failure:
		/// marital status "1" or "2" with NETFILE L5529 not 1; a relationship that is neither a
		/// valid parent nor child for TaxProcessor; a healthy child relationship aged 18 or more;
		/// an empty net income without the nil box; another dependant already holding the claim.
		/// Later checks still run after a failure, so several messages can appear, and the state
		/// that remains is stored.
		/// </summary>
		[Action ("CheckBoxEligibleDep:")]
		void CheckBoxEligibleDep (NSObject sender)
		{
			if (CurrenChildId == -1)
				return;
			
			if (claimEligibleDep.State == NSCellStateValue.On) {//checking  if its ON, validate it.

				string strMartial = taxEngine.GetString ("UserInfo", "MaritalStatus");
				int nFtypVal = taxEngine.GetInt ("NETFILE", "L5529");
				if ((strMartial.Equals ("1") || strMartial.Equals ("2")) && nFtypVal != 1) {
					claimEligibleDep.State = NSCellStateValue.Off;
					Utilities.ShowMessage (_topWindow,
					ZenleRex.TaxEngine.TaxEngineNLS.ErrorMessage (MSGID.UncheckL38ChildCareExepnse),
					"", MessageBoxButtons.Close, MessageBoxIcon.Error);
				} else {
					// Age is the tax year minus the birth year only; without a 4-character year it
					// stays -1, and a failed TryParse sets it to 0, so in both cases the adult
					// check cannot fail. A birth year of TAX_YEAR − 18 gives 18 and fails it.
					string str = _dobYear.StringValue;
					Int32 age = -1;
					if (str.Length == 4 && Int32.TryParse (str, out age))
						age = TaxEngineManager.TAX_YEAR - age;
					
					string strRelation = "";
					if (_relatioship.IndexOfSelectedItem != -1)//get relationship fileds.
						strRelation = _relatioship.SelectedItem.Title;
					
					if (!(TaxProcessor.ValidParentF305 (strRelation) || TaxProcessor.ValidChildF305 (strRelation))) {
						claimEligibleDep.State = NSCellStateValue.Off;
						Utilities.ShowMessage (_topWindow,
						ZenleRex.TaxEngine.TaxEngineNLS.ErrorMessage (MSGID.UncheckInvalidRelationshipInF305),
						"", MessageBoxButtons.Close, MessageBoxIcon.Error);
					} else if (age >= 18 && _radioHealthy.State == NSCellStateValue.On && TaxProcessor.ValidChildF305 (strRelation)) {
						claimEligibleDep.State = NSCellStateValue.Off;//qualified person
						Utilities.ShowMessage (_topWindow,
						ZenleRex.TaxEngine.TaxEngineNLS.ErrorMessage (MSGID.UncheckForParentAdultF305),
						"", MessageBoxButtons.Close, MessageBoxIcon.Error);
					}
					
					if (_netIncome.StringValue.Length == 0) {//net income check.
						if (_incomeIsNil.State == NSCellStateValue.Off) {
							claimEligibleDep.State = NSCellStateValue.Off;
							Utilities.ShowMessage (_topWindow,
							ZenleRex.TaxEngine.TaxEngineNLS.ErrorMessage (MSGID.UncheckF305NetIncomeLimit),
							"", MessageBoxButtons.Close, MessageBoxIcon.Error);
						}
					}
					
					// The selected entry is skipped by comparing k with CurrenChildId, which is
					// resolved again on every pass.
					for (int k = 0; k < ChildInfos.Count; k++) {
						if (CurrenChildId == k)
							continue;						
						// If one is found to be 'YES', then we shouldn't allow another one to be 'YES'.
						if (ChildInfos [k].eligible_dep_claim) {
							claimEligibleDep.State = NSCellStateValue.Off;
							Utilities.ShowMessage (_topWindow,
							ZenleRex.TaxEngine.TaxEngineNLS.ErrorMessage (MSGID.UncheckF305MultipleClaim),
							"", MessageBoxButtons.Close, MessageBoxIcon.Error);
							break;						
						}
					} 					
				}				
			}//state==ON
			// Turning the box off needs no checks; the stored flag follows whatever state the
			// checks above left.
			ChildInfos [CurrenChildId].eligible_dep_claim = claimEligibleDep.State == NSCellStateValue.On ? true : false;
		}


	
		
		/// <summary>
		/// Fixes _childInfo to the selected dependant before the sheet opens, so edits made in the
		/// sheet go to that entry.
		/// </summary>
		[Action ("ChildCareExp:")]
		void ChildCareExp (NSObject sender)
		{
			int index = CurrenChildId;
			if (index == -1)
				return;
			_childInfo = ChildInfos [index];
			UpdateExpenseList ();
			NSApplication.SharedApplication.BeginSheet (_expPanel, _topWindow);
			NSApplication.SharedApplication.RunModalForWindow (_topWindow);
		}

		/// <summary>
		/// Closes the name sheet without adding anything.
		/// </summary>
		[Action ("DepCancelBnt:")]
		void DepCancelBnt (NSObject sender)
		{				
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (_depNamePanel);
			_depNamePanel.OrderOut (sender);
		}

		/// <summary>
		/// The ChildInfo is added before AddNewDep, because AddNewDep reloads the form and
		/// CurrenChildId must find the new name. A blank first or last name closes the sheet
		/// without adding.
		/// </summary>
		[Action ("DepOKBnt:")]
		void DepOKBnt (NSObject sender)
		{				
			if (_depFirstName.StringValue.Length != 0 && _depLastName.StringValue.Length != 0) {
				ChildInfos.Add (new ChildInfo (_depFirstName.StringValue, _depLastName.StringValue));
				AddNewDep (_depFirstName.StringValue, _depLastName.StringValue);
			}
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (_depNamePanel);
			_depNamePanel.OrderOut (sender);
		}
		
		[Action ("DisabilityTrsfPressed:")]
		void DisabilityTrsfPressed (NSObject sender)
		{
			var index = CurrenChildId;
			if (index == -1)
				return;
			DependTrsfer trs = ChildInfos [index].transfer;

			_lessTh18 = false;
			if (_dobYear.StringValue.Length == 4) {
				int birth = Convert.ToInt32 (_dobYear.StringValue);
				if (TaxEngineManager.TAX_YEAR - birth < 18)
					_lessTh18 = true;

				if (!trs.fedLine4Over)
					trs.fedLine4 = taxEngine.GetValue("UserFederalTax","Line300");
				if (!trs.provLine4Over)
					trs.provLine4 = taxEngine.GetValue("P428","Line9");
				if (_lessTh18)  {
					if  (!trs.fedLine2Over)
						trs.fedLine2 = taxEngine.GetValue("UserFedWorkSheet", "Line316_1");
					if (!trs.provLine2Over)
						trs.provLine2 = taxEngine.GetValue("PWS", "Line5844_1");
				}
				else {
					trs.fedLine2 = 0;
					trs.provLine2 = 0;
				}
			}
			// The panel's refresh and override handlers write into _transfer, the record taken
			// from the selected ChildInfos entry.
			_transfer = trs;

			InitDependDisabTrsf ();
			_needsToPromptDisability = false;
			// _lessTh18 is recomputed for each dependant, and line 2 is made read-only when the
			// dependant is not known to be under 18.
			if (!_lessTh18) {
				_trsfFedLine2.Editable = false;
				_trsfProvLine2.Editable = false;
			}
			// Runs modally until DisTrsfOK or DisTrsfCancel stops the session and ends the sheet.
			NSApplication.SharedApplication.BeginSheet (_disabilityTrsfPanel, _topWindow);
			NSApplication.SharedApplication.RunModalForWindow (_topWindow);	
						
		}

		/// <summary>
		/// Closes the panel without copying amounts to the main form; line edits made in the panel
		/// were already written into _transfer by the refresh methods.
		/// </summary>
		[Action ("DisTrsfCancel:")]
		void DisTrsfCancel (NSObject sender)
		{
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (_disabilityTrsfPanel);
			_disabilityTrsfPanel.OrderOut (sender);
		}

		[Action ("DisTrsfOK:")]
		void DisTrsfOK (NSObject sender)
		{					
			_fedDisabilityTrsf.StringValue = String.Format("{0:#.##}", FederalTransfer);
			_provDisabilityTrsf.StringValue = String.Format("{0:#.##}", ProvincialTransfer);
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (_disabilityTrsfPanel);
			_disabilityTrsfPanel.OrderOut (sender);
		}

		/// <summary>
		/// Pop-up actions reuse SetDob, which stores the date only once year, month and day are all
		/// set.
		/// </summary>
		[Action ("DOBDay:")]
		void DOBDay (NSObject sender)
		{
			SetDob ();
		}

		/// <summary>
		/// Same as DOBDay for the month pop-up.
		/// </summary>
		[Action ("DOBMonth:")]
		void DOBMonth (NSObject sender)
		{
			SetDob ();
		}

		/// <summary>
		/// Opens the add sheet over the expense sheet with _modifyIndex at -1, so ExpAddOK appends
		/// a new expense.
		/// </summary>
		[Action ("ExpAdd:")]
		void ExpAdd (NSObject sender)
		{		
			_expAddExp.StringValue = "";
			_expAddOrg.StringValue = "";
			_expAddBoard.StringValue = "";
			NSApplication.SharedApplication.BeginSheet (_expAddPanel, _expPanel);
			NSApplication.SharedApplication.RunModalForWindow (_expPanel);
		}

		/// <summary>
		/// Accepts an entry only when the amount is non-empty, parses and is above 0, and the board
		/// is empty or an integer; an empty board is stored as 0. In modify mode the table row and
		/// the Expenses entry at _modifyIndex are both updated; otherwise a row and a ChildCareExp
		/// with a zero QC amount are appended. Invalid input closes the sheet with no change, and
		/// _modifyIndex returns to -1 in both cases.
		/// </summary>
		[Action ("ExpAddOK:")]
		void ExpAddOK (NSObject sender)
		{
			double val = 0.0;
			int num = 0;
			if (_modifyIndex != -1) {
				if (_expAddExp.StringValue.Length > 0 && double.TryParse (_expAddExp.StringValue, out val) && val > 0 &&(_expAddBoard.StringValue.Length == 0 || int.TryParse (_expAddBoard.StringValue, out num))) {
				    NSDictionary dict = _expArrayControler.ArrangedObjects () [_modifyIndex] as NSDictionary;                
				    dict ["Exp"] = new NSString (_expAddExp.StringValue);
				    dict ["Org"] = new NSString (_expAddOrg.StringValue);
				    dict ["Board"] = new NSString (_expAddBoard.StringValue);
				    _childInfo.Expenses [_modifyIndex].Org = _expAddOrg.StringValue;
				    _childInfo.Expenses [_modifyIndex].Exp = val;
				    _childInfo.Expenses [_modifyIndex].Board = num;
				    _expRemoveBnt.Enabled = true;
				    _expModifyBnt.Enabled = true;
				}
			} else {
				if (_expAddExp.StringValue.Length > 0 && double.TryParse (_expAddExp.StringValue, out val) && val > 0 &&(_expAddBoard.StringValue.Length == 0 || int.TryParse (_expAddBoard.StringValue, out num))) {
					NSMutableDictionary dict = NSMutableDictionary.FromObjectsAndKeys (
						                           new List<NSString> (){ new NSString (_expAddExp.StringValue), new NSString (_expAddOrg.StringValue), new NSString (_expAddBoard.StringValue) }.ToArray (),					
						                           new List<NSString> (){ new NSString ("Exp"), new NSString ("Org"), new NSString ("Board") }.ToArray ());
					_expArrayControler.AddObject (dict);
				
					_childInfo.Expenses.Add (new ChildCareExp (_expAddOrg.StringValue, num, val, 0, 0));
					_expRemoveBnt.Enabled = true;
					_expModifyBnt.Enabled = true;
				}
			}
			_modifyIndex = -1;
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (_expAddPanel);
			_expAddPanel.OrderOut (sender);		
		}

		/// <summary>
		/// Leaves the expense list untouched and resets _modifyIndex so the next sheet adds rather
		/// than modifies.
		/// </summary>
		[Action ("ExpCancel:")]
		void ExpCancel (NSObject sender)
		{
			_modifyIndex = -1;
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (_expAddPanel);
			_expAddPanel.OrderOut (sender);		
		}

		/// <summary>
		/// Refreshes the total on the main form before closing the expense sheet.
		/// </summary>
		[Action ("ExpClose:")]
		void ExpClose (NSObject sender)
		{
			ComputeExpenses ();
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (_expPanel);
			_expPanel.OrderOut (sender);
		}

		/// <summary>
		/// Loads the selected row's text into the add sheet and sets _modifyIndex so ExpAddOK edits
		/// that row instead of appending; the sheet does not open when no row is selected.
		/// </summary>
		[Action ("ExpModify:")]
		void ExpModify (NSObject sender)
		{
			_expAddExp.StringValue = "";
			_expAddOrg.StringValue = "";
			_expAddBoard.StringValue = "";
			_modifyIndex = (int)_expArrayControler.SelectionIndex;
			if (_expArrayControler.SelectionIndexes.Count == 0)
				return;
			
			NSDictionary dict = _expArrayControler.ArrangedObjects () [_modifyIndex] as NSDictionary;            
			_expAddExp.StringValue = (NSString)(dict ["Exp"]).ToString ();
			_expAddOrg.StringValue = (NSString)(dict ["Org"]).ToString ();
			_expAddBoard.StringValue = (NSString)(dict ["Board"]).ToString ();
			NSApplication.SharedApplication.BeginSheet (_expAddPanel, _expPanel);
			NSApplication.SharedApplication.RunModalForWindow (_expPanel);		
		}

		/// <summary>
		/// Removes the same index from Expenses and from the table, which keeps the two in the same
		/// order.
		/// </summary>
		[Action ("ExpRemove:")]
		void ExpRemove (NSObject sender)
		{
			if (_expArrayControler.SelectionIndexes.Count == 0)
				return;
			_childInfo.Expenses.RemoveAt ((int)_expArrayControler.SelectionIndex);
			_expArrayControler.RemoveAt ((int)_expArrayControler.SelectionIndex);
			if (_expArrayControler.SelectionIndexes.Count == 0) {
				_expRemoveBnt.Enabled = false;
				_expModifyBnt.Enabled = false;
			}
		}

		/// <summary>
		/// Enables modify and remove only while a row is selected.
		/// </summary>
		[Action ("ExpTabSelection:")]
		void ExpTabSelection (NSObject sender)
		{
			if (_expArrayControler.SelectionIndexes.Count == 0) {
				_expRemoveBnt.Enabled = false;
				_expModifyBnt.Enabled = false;
			} else {
				_expRemoveBnt.Enabled = true;
				_expModifyBnt.Enabled = true;
			}
		}

		/// <summary>
		/// Stores the federal tuition claim; Commit writes it as "TuiTrCl" and, for linked returns,
		/// the opposite answer to the spouse.
		/// </summary>
		[Action ("FedTuisTransferCheck:")]
		void FedTuisTransferCheck (NSObject sender)
		{
			var index = CurrenChildId;
			if (index == -1)
				return;
			ChildInfos [index].tuitionTrsf_claim = (_tuisFedClaim.State == NSCellStateValue.On) ? true : false;
		}

		/// <summary>
		/// Stores the code of whichever radio is on; unlike SetHealthStatus it changes neither the
		/// disability box nor the transfer.
		/// </summary>
		[Action ("HeathStatusCheck:")]
		void HeathStatusCheck (NSObject sender)
		{
			var index = CurrenChildId;
			if (index == -1)
				return;
			if (_radioHealthy.State == NSCellStateValue.On)
				ChildInfos [index].infirm = "0";
			else if (_radioInfirm.State == NSCellStateValue.On)
				ChildInfos [index].infirm = "1";
			else if (_radioDisabled.State == NSCellStateValue.On)
				ChildInfos [index].infirm = "2";
		}

		/// <summary>
		/// Stores the nil-income flag, which CheckBoxEligibleDep accepts in place of a net income.
		/// </summary>
		[Action ("IncNilCheck:")]
		void IncNilCheck (NSObject sender)
		{
			var index = CurrenChildId;
			if (index == -1)
				return;
			ChildInfos [index].incomeNil = (_incomeIsNil.State == NSCellStateValue.On) ? true : false;
		}

		/// <summary>
		/// Passing null recomputes the columns without cleaning any field.
		/// </summary>
		[Action ("MedAOV:")]
		void MedAOV (NSObject sender)
		{
			ValueChanged (null);
		}

		/// <summary>
		/// Discards the sheet's edits; ChildInfos is updated only in MedOK.
		/// </summary>
		[Action ("MedCancel:")]
		void MedCancel (NSObject sender)
		{
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (_medicalExpWindow);
			_medicalExpWindow.OrderOut (sender);
		}

		/// <summary>
		/// Stores the medical claim; Commit writes it as "MedClm" and, when claimed on a linked
		/// return, sets the spouse's flag to "No".
		/// </summary>
		[Action ("MedicalClmCheck:")]
		void MedicalClmCheck (NSObject sender)
		{
			var index = CurrenChildId;
			if (index == -1)
				return;
			ChildInfos [index].med_claim = (_claimMedicalExp.State == NSCellStateValue.On) ? true : false;
		}

		/// <summary>
		/// Loads the selected dependant's four medical amounts and override flag into the sheet,
		/// wires the fields to ValueChanged, computes the columns once and opens the sheet.
		/// IsOntario is refreshed before the selection check, so it follows the residence even when
		/// no dependant resolves.
		/// </summary>
		[Action ("MedicalExp:")]
		void MedicalExp (Foundation.NSObject origin)
		{
			string residence = taxEngine.GetData ("UserInfo", "ResDec31").ToString ();
			IsOntario = residence.Equals ("Ontario");
			var index = CurrenChildId;
			if (index == -1)
				return;
			_medAttend.StringValue = String.Format ("{0:#.##}", ChildInfos [index].medicalExpA);
			medAov.State = (ChildInfos [index].medAov) ? NSCellStateValue.On : NSCellStateValue.Off;
			_medVan.StringValue = String.Format ("{0:#.##}", ChildInfos [index].medicalExpV);
			_medMov.StringValue = String.Format ("{0:#.##}", ChildInfos [index].medicalExpM);
			_medOth.StringValue = String.Format ("{0:#.##}", ChildInfos [index].medicalExpO);

			_medAttend.Changed += delegate {
				ValueChanged (_medAttend);
			};

			_medVan.Changed += delegate {
				ValueChanged (_medVan);
			};

			_medMov.Changed += delegate {
				ValueChanged (_medMov);
			};

			_medOth.Changed += delegate {
				ValueChanged (_medOth);
			};

			ValueChanged (null);
			NSApplication.SharedApplication.BeginSheet (_medicalExpWindow, _topWindow);
			NSApplication.SharedApplication.RunModalForWindow (_topWindow);
		}

		/// <summary>
		/// Parses the inputs and the computed totals back into the dependant; the federal and
		/// provincial totals become medicalExp_F and medicalExp_P, which Commit writes to "med" and
		/// "medP".
		/// </summary>
		[Action ("MedOK:")]
		void MedOK (NSObject sender)
		{
			var index = CurrenChildId;
			if (index == -1)
				return;
			ChildInfos [index].medicalExpA = AdditionInfo.ConvertToDouble (_medAttend.StringValue);
			ChildInfos [index].medAov = medAov.State == NSCellStateValue.On;
			ChildInfos [index].medicalExpV = AdditionInfo.ConvertToDouble (_medVan.StringValue);
			ChildInfos [index].medicalExpM = AdditionInfo.ConvertToDouble (_medMov.StringValue);
			ChildInfos [index].medicalExpO = AdditionInfo.ConvertToDouble (_medOth.StringValue);
			ChildInfos [index].medicalExp_F = AdditionInfo.ConvertToDouble (_medTotFed.StringValue);
			ChildInfos [index].medicalExp_P = AdditionInfo.ConvertToDouble (_medTotProv.StringValue);
			_fedMedExp.StringValue = String.Format ("{0:#.##}", ChildInfos [index].medicalExp_F);
			_provMedExp.StringValue = String.Format ("{0:#.##}", ChildInfos [index].medicalExp_P);
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (_medicalExpWindow);
			_medicalExpWindow.OrderOut (sender);
		}

		/// <summary>
		/// Loads the selected dependant into the form. A non-null sender reloads only when the
		/// selection index changed, while null forces a reload, which Init, AddNewDep and RemoveBnt
		/// use after changing the list. The transfer fields are blanked first and then recomputed
		/// by SetDisabilityTransfer, and the expense total by ComputeExpenses.
		/// </summary>
		[Action ("NameListSelection:")]
		void NameListSelection (NSObject sender)
		{			
			if (_depArrayControler.SelectionIndexes.Count == 0)
				return;
			_needsToPromptDisability = false;
			_fedDisabilityTrsf.StringValue = "";
			_provDisabilityTrsf.StringValue = "";
			if (selectedIndex != (int)_depArrayControler.SelectionIndex || sender == null) {
				selectedIndex = (int)_depArrayControler.SelectionIndex;
				var index = CurrenChildId;
				if (index == -1)
					return;
				// Zero amounts are shown as empty fields rather than "0".
				_adoptionExp.StringValue = ChildInfos [index].adoption != 0 ? String.Format ("{0:#.##}", ChildInfos [index].adoption) : "";
				_fitnessAmount.StringValue = ChildInfos [index].fitness != 0 ? String.Format ("{0:#.##}", ChildInfos [index].fitness) : "";
				_artsAmount.StringValue = ChildInfos [index].arts != 0 ? String.Format ("{0:#.##}", ChildInfos [index].arts) : "";
				_tuisFedTrs.StringValue = ChildInfos [index].tuitionTrsf != 0 ? String.Format ("{0:#.##}", ChildInfos [index].tuitionTrsf) : "";
				_tuisProvTrs.StringValue = ChildInfos [index].tuitionTrsf_P != 0 ? String.Format ("{0:#.##}", ChildInfos [index].tuitionTrsf_P) : "";
				
				// Update dob field.
				if (ChildInfos[index].dob.Length == 8) {
					int m = Convert.ToInt32 (ChildInfos[index].dob.Substring (4, 2)) - 1;
					int d = Convert.ToInt32 (ChildInfos[index].dob.Substring (6, 2)) - 1;
					_dobYear.StringValue = ChildInfos[index].dob.Substring (0, 4);
					_dobMonth.SelectItem (m);
					_dobDay.SelectItem (d);
				} else {
					_dobYear.StringValue = "";
					_dobMonth.SelectItem (-1);
					_dobDay.SelectItem (-1);
				}

				// Update sin.
				if (ChildInfos[index].sin.Length == 9) {
					// A 9-character SIN is split at 0, 3 and 6, the reverse of SinChanged; any
					// other length blanks all three parts.
					String s = ChildInfos[index].sin;
					_sin1.StringValue = s.Substring (0, 3);
					_sin2.StringValue = s.Substring (3, 3);
					_sin3.StringValue = s.Substring (6, 3);			       
				} else {
					_sin1.StringValue = "";
					_sin2.StringValue = "";
					_sin3.StringValue = "";
			       
				}
                
				// Only positive income and medical totals are shown; zero or negative leaves the
				// field empty.
				if (ChildInfos [index].netIncome > 0) 
					_netIncome.StringValue = String.Format ("{0:#.##}", ChildInfos [index].netIncome);
				else
					_netIncome.StringValue = "";
				if (ChildInfos [index].medicalExp_F > 0) 
					_fedMedExp.StringValue = String.Format ("{0:#.##}", ChildInfos [index].medicalExp_F);
				else
					_fedMedExp.StringValue = "";
				if (ChildInfos [index].medicalExp_P > 0) 
					_provMedExp.StringValue = String.Format ("{0:#.##}", ChildInfos [index].medicalExp_P);
				else
					_provMedExp.StringValue = "";
				_claimMedicalExp.State = (ChildInfos [index].med_claim) ? NSCellStateValue.On : NSCellStateValue.Off;
				
				claimInfirmAmnt.State = (ChildInfos [index].infirm_claim) ? NSCellStateValue.On : NSCellStateValue.Off;


				claimCaregiverAmnt.State = (ChildInfos [index].caregiver_claim) ? NSCellStateValue.On : NSCellStateValue.Off;

				claimEligibleDep.State = (ChildInfos [index].eligible_dep_claim) ? NSCellStateValue.On : NSCellStateValue.Off;

				// All health radios and the disability checkbox are reset before one is set from
				// the infirm code: "0" healthy, "1" infirm, "2" disabled with the box enabled and
				// the checkbox on, and any other code healthy.
				_radioDisabled.State = NSCellStateValue.Off;
				_radioHealthy.State = NSCellStateValue.Off;
				_radioInfirm.State = NSCellStateValue.Off;
				_claimDisability.State = NSCellStateValue.Off;
				WizardController.SetBoxEnable (_disabilityBox, false);
				if (ChildInfos [index].infirm.Equals ("0"))
					_radioHealthy.State = NSCellStateValue.On;
				else if (ChildInfos [index].infirm.Equals ("1"))
					_radioInfirm.State = NSCellStateValue.On;
				else if (ChildInfos [index].infirm.Equals ("2")) {
					WizardController.SetBoxEnable (_disabilityBox, true);
					_radioDisabled.State = NSCellStateValue.On;					
					_claimDisability.State = NSCellStateValue.On;
				} else
					_radioHealthy.State = NSCellStateValue.On;
				// Keeps the disability checkbox off unless the disabled radio is on.
				if (_radioDisabled.State == NSCellStateValue.Off)
					_claimDisability.State = NSCellStateValue.Off;
				// Set Relationship
				if (ChildInfos [index].relation.Length != 0)
					_relatioship.SelectItem (_relatioship.IndexOfItem (ChildInfos [index].relation));
				else
					_relatioship.SelectItem (-1);
                
				// The address field is enabled only when withTP is false, that is, when the "not
				// living with" checkbox is on.
				_notLivingWithTP.State = (!ChildInfos [index].withTP) ? NSCellStateValue.On : NSCellStateValue.Off;
				_address.StringValue = ChildInfos [index].address;
				_address.Enabled = !ChildInfos [index].withTP;

				_tuisProvClaim.State = (ChildInfos [index].tuitionTrsf_P_claim) ? NSCellStateValue.On : NSCellStateValue.Off;
			
				_tuisFedClaim.State = (ChildInfos [index].tuitionTrsf_claim) ? NSCellStateValue.On : NSCellStateValue.Off;
				
				_incomeIsNil.State = (ChildInfos [index].incomeNil) ? NSCellStateValue.On : NSCellStateValue.Off;
				SetDisabilityTransfer ();
				ComputeExpenses ();
			} 
		}

		/// <summary>
		/// The checkbox is the inverse of withTP: checked means not living with the taxpayer, which
		/// enables the address field.
		/// </summary>
		[Action ("NotLivingTPCheck:")]
		void NotLivingTPCheck (NSObject sender)
		{
			var index = CurrenChildId;
			if (index == -1)
				return;
			ChildInfos [index].withTP = (_notLivingWithTP.State == NSCellStateValue.Off);
			_address.Enabled = !ChildInfos [index].withTP;
		}

		/// <summary>
		/// Stores the provincial tuition claim, which Commit writes as "TuiTr_pCl" with the
		/// opposite answer for a linked spouse.
		/// </summary>
		[Action ("ProvTuisTransferCheck:")]
		void ProvTuisTransferCheck (NSObject sender)
		{
			var index = CurrenChildId;
			if (index == -1)
				return;
			ChildInfos [index].tuitionTrsf_P_claim = (_tuisProvClaim.State == NSCellStateValue.On) ? true : false;
		}

		/// <summary>
		/// Stores the selected title, or an empty string when nothing is selected;
		/// CheckBoxEligibleDep reads the title from the pop-up instead.
		/// </summary>
		[Action ("Relationship:")]
		void Relationship (NSObject sender)
		{
			var index = CurrenChildId;
			if (index == -1)
				return;
			if (_relatioship.IndexOfSelectedItem != -1)
				ChildInfos [index].relation = _relatioship.SelectedItem.Title;
			else
				ChildInfos [index].relation = "";
		}

		/// <summary>
		/// Removes the ChildInfos entry found by name before removing the list row, because
		/// CurrenChildId needs the row to resolve it, then forces a reload for the new selection.
		/// The removed dependant's engine rows are blanked only when Commit runs.
		/// </summary>
		[Action ("RemoveBnt:")]
		void RemoveBnt (NSObject sender)
		{		
			if (_depArrayControler.SelectionIndexes.Count == 0)
				return;
			
			int k = CurrenChildId;
			if (k != -1)
				ChildInfos.RemoveAt (k);

			_depArrayControler.RemoveAt ((int)_depArrayControler.SelectionIndex);
			NameListSelection (null);
		}

		[Action ("TrsfFedCheckLine2:")]
		void TrsfFedCheckLine2 (NSObject sender)
		{
			_trsfFedLine2.Editable = (_trsfFedCheckLine2.State == NSCellStateValue.On ? true : false);
			_transfer.fedLine2Over = _trsfFedLine2.Editable;
		}

		[Action ("TrsfFedCheckLine4:")]
		void TrsfFedCheckLine4 (NSObject sender)
		{
			_trsfFedLine4.Editable = (_trsfFedCheckLine4.State == NSCellStateValue.On ? true : false);
			_transfer.fedLine4Over = _trsfFedLine4.Editable;
		}

		[Action ("TrsfProvCheckLine2:")]
		void TrsfProvCheckLine2 (NSObject sender)
		{
			_trsfProvLine2.Editable = (_trsfProvCheckLine2.State == NSCellStateValue.On ? true : false);
			_transfer.provLine2Over = _trsfProvLine2.Editable;
		}

		[Action ("TrsfProvCheckLine4:")]
		void TrsfProvCheckLine4 (NSObject sender)
		{
			_trsfProvLine4.Editable = (_trsfProvCheckLine4.State == NSCellStateValue.On ? true : false);
			_transfer.provLine4Over = _trsfProvLine4.Editable;
		}
		#endregion

		#region Outlets
		/// <summary>
		/// Outlets are connected from the nib by these property names, so renaming one breaks its
		/// connection.
		/// </summary>
		[Outlet]
		NSButton _addBnt { get; set; }

		[Outlet]
		NSTextField _address { get; set; }

		[Outlet]
		NSTextField _adoptionExp { get; set; }

		[Outlet]
		NSTextField _artsAmount { get; set; }

		[Outlet]
		NSButton _childCareExpBnt { get; set; }

		[Outlet]
		NSTableView _childCareNameList { get; set; }

		[Outlet]
		NSButton _claimDisability { get; set; }

		[Outlet]
		NSButton _claimMedicalExp { get; set; }

		/// <summary>
		/// Its arranged objects are dictionaries with a single "Name" key holding "first last",
		/// added by AddNewDep.
		/// </summary>
		[Outlet]
		NSArrayController _depArrayControler { get; set; }

		[Outlet]
		NSTextField _depFirstName { get; set; }

		[Outlet]
		NSTextField _depLastName { get; set; }

		[Outlet]
		NSPanel _depNamePanel { get; set; }

		[Outlet]
		NSBox _disabilityBox { get; set; }

		[Outlet]
		NSButton _disabilityTransferBnt { get; set; }

		[Outlet]
		NSPanel _disabilityTrsfPanel { get; set; }

		[Outlet]
		NSPopUpButton _dobDay { get; set; }

		[Outlet]
		NSPopUpButton _dobMonth { get; set; }

		[Outlet]
		NSTextField _dobYear { get; set; }

		[Outlet]
		NSButton _expAddBnt { get; set; }

		[Outlet]
		NSTextField _expAddBoard { get; set; }

		[Outlet]
		NSTextField _expAddExp { get; set; }

		[Outlet]
		NSTextField _expAddOrg { get; set; }

		[Outlet]
		NSPanel _expAddPanel { get; set; }

		/// <summary>
		/// Rows are dictionaries with "Exp", "Org" and "Board" string keys, kept in the same order
		/// as _childInfo.Expenses.
		/// </summary>
		[Outlet]
		NSArrayController _expArrayControler { get; set; }

		[Outlet]
		NSButton _expModifyBnt { get; set; }

		[Outlet]
		NSPanel _expPanel { get; set; }

		[Outlet]
		NSButton _expRemoveBnt { get; set; }

		[Outlet]
		NSTableView _expTableView { get; set; }

		[Outlet]
		NSTextField _fedDisabilityTrsf { get; set; }

		[Outlet]
		NSTextField _fedMedExp { get; set; }

		[Outlet]
		NSTextField _fitnessAmount { get; set; }

		[Outlet]
		NSButton _incomeIsNil { get; set; }

		[Outlet]
		NSBox _infoBox { get; set; }

		[Outlet]
		NSWindow _mainDependantWindow { get; set; }

		[Outlet]
		NSTextField _medAttend { get; set; }

		[Outlet]
		NSTextField _medAttendFed { get; set; }

		[Outlet]
		NSTextField _medAttendProv { get; set; }

		[Outlet]
		NSButton _medicalExp { get; set; }

		[Outlet]
		NSWindow _medicalExpWindow { get; set; }

		[Outlet]
		NSTextField _medMov { get; set; }

		[Outlet]
		NSTextField _medMovFed { get; set; }

		[Outlet]
		NSTextField _medMovProv { get; set; }

		[Outlet]
		NSTextField _medOth { get; set; }

		[Outlet]
		NSTextField _medOthFed { get; set; }

		[Outlet]
		NSTextField _medOthProv { get; set; }

		[Outlet]
		NSTextField _medTotFed { get; set; }

		[Outlet]
		NSTextField _medTotProv { get; set; }

		[Outlet]
		NSTextField _medVan { get; set; }

		[Outlet]
		NSTextField _medVanFed { get; set; }

		[Outlet]
		NSTextField _medVanProv { get; set; }

		[Outlet]
		NSTextField _netIncome { get; set; }

		[Outlet]
		NSButton _notLivingWithTP { get; set; }

		[Outlet]
		NSTextField _provDisabilityTrsf { get; set; }

		[Outlet]
		NSTextField _provMedExp { get; set; }

		/// <summary>
		/// Health radios are button cells; SetHealthStatus, HeathStatusCheck and NameListSelection
		/// read or set their State.
		/// </summary>
		[Outlet]
		NSButtonCell _radioDisabled { get; set; }

		[Outlet]
		NSButtonCell _radioHealthy { get; set; }

		[Outlet]
		NSButtonCell _radioInfirm { get; set; }

		[Outlet]
		NSPopUpButton _relatioship { get; set; }

		[Outlet]
		NSButton _removeBnt { get; set; }

		[Outlet]
		NSTextField _sin1 { get; set; }

		[Outlet]
		NSTextField _sin2 { get; set; }

		[Outlet]
		NSTextField _sin3 { get; set; }

		/// <summary>
		/// Animates while Commit's transaction is open.
		/// </summary>
		[Outlet]
		NSProgressIndicator _spinner { get; set; }

		[Outlet]
		NSTextField _totalExp { get; set; }

		[Outlet]
		NSButton _trsfFedCheckLine2 { get; set; }

		[Outlet]
		NSButton _trsfFedCheckLine4 { get; set; }

		[Outlet]
		NSTextField _trsfFedLine1 { get; set; }

		[Outlet]
		NSTextField _trsfFedLine2 { get; set; }

		[Outlet]
		NSTextField _trsfFedLine3 { get; set; }

		[Outlet]
		NSTextField _trsfFedLine4 { get; set; }

		[Outlet]
		NSTextField _trsfFedLine5 { get; set; }

		[Outlet]
		NSTextField _trsfFedLine6 { get; set; }

		[Outlet]
		NSTextField _trsfFedLine7 { get; set; }

		/// <summary>
		/// Holds the federal result that FederalTransfer returns and DisTrsfOK copies to the main
		/// form.
		/// </summary>
		[Outlet]
		NSTextField _trsfFedLine8 { get; set; }

		[Outlet]
		NSButton _trsfProvCheckLine2 { get; set; }

		[Outlet]
		NSButton _trsfProvCheckLine4 { get; set; }

		[Outlet]
		NSTextField _trsfProvLine1 { get; set; }

		[Outlet]
		NSTextField _trsfProvLine2 { get; set; }

		[Outlet]
		NSTextField _trsfProvLine3 { get; set; }

		[Outlet]
		NSTextField _trsfProvLine4 { get; set; }

		[Outlet]
		NSTextField _trsfProvLine5 { get; set; }

		[Outlet]
		NSTextField _trsfProvLine6 { get; set; }

		[Outlet]
		NSTextField _trsfProvLine7 { get; set; }

		[Outlet]
		NSTextField _trsfProvLine8 { get; set; }

		/// <summary>
		/// Removed from _trsfTab by InitDependDisabTrsf when the province symbol is "YT".
		/// </summary>
		[Outlet]
		NSTabViewItem _trsfProvTabView { get; set; }

		[Outlet]
		NSTabView _trsfTab { get; set; }

		[Outlet]
		NSButton _tuisFedClaim { get; set; }

		[Outlet]
		NSTextField _tuisFedTrs { get; set; }

		[Outlet]
		NSButton _tuisProvClaim { get; set; }

		[Outlet]
		NSTextField _tuisProvTrs { get; set; }

		[Outlet]
		NSButton claimCaregiverAmnt { get; set; }

		[Outlet]
		NSButton claimEligibleDep { get; set; }

		[Outlet]
		NSButton claimInfirmAmnt { get; set; }

		/// <summary>
		/// Override that lifts the attendant cap in ValueChanged; MedOK saves its state to the
		/// dependant's medAov.
		/// </summary>
		[Outlet]
		NSButton medAov { get; set; }
		#endregion

		/// <summary>
		/// Disposes each outlet that is set and clears its property, so a second call skips it;
		/// once it has run, handlers that use these outlets would meet null.
		/// </summary>
		private void ReleaseDesignerOutlets ()
		{
			if (_addBnt != null) {
				_addBnt.Dispose ();
				_addBnt = null;
			}

			if (_address != null) {
				_address.Dispose ();
				_address = null;
			}

			if (_adoptionExp != null) {
				_adoptionExp.Dispose ();
				_adoptionExp = null;
			}

			if (_artsAmount != null) {
				_artsAmount.Dispose ();
				_artsAmount = null;
			}

			if (_childCareExpBnt != null) {
				_childCareExpBnt.Dispose ();
				_childCareExpBnt = null;
			}

			if (_childCareNameList != null) {
				_childCareNameList.Dispose ();
				_childCareNameList = null;
			}

			if (_claimDisability != null) {
				_claimDisability.Dispose ();
				_claimDisability = null;
			}

			if (_claimMedicalExp != null) {
				_claimMedicalExp.Dispose ();
				_claimMedicalExp = null;
			}

			if (_depArrayControler != null) {
				_depArrayControler.Dispose ();
				_depArrayControler = null;
			}

			if (_depFirstName != null) {
				_depFirstName.Dispose ();
				_depFirstName = null;
			}

			if (_depLastName != null) {
				_depLastName.Dispose ();
				_depLastName = null;
			}

			if (_depNamePanel != null) {
				_depNamePanel.Dispose ();
				_depNamePanel = null;
			}

			if (_disabilityBox != null) {
				_disabilityBox.Dispose ();
				_disabilityBox = null;
			}

			if (_disabilityTransferBnt != null) {
				_disabilityTransferBnt.Dispose ();
				_disabilityTransferBnt = null;
			}

			if (_disabilityTrsfPanel != null) {
				_disabilityTrsfPanel.Dispose ();
				_disabilityTrsfPanel = null;
			}

			if (_dobDay != null) {
				_dobDay.Dispose ();
				_dobDay = null;
			}

			if (_dobMonth != null) {
				_dobMonth.Dispose ();
				_dobMonth = null;
			}

			if (_dobYear != null) {
				_dobYear.Dispose ();
				_dobYear = null;
			}

			if (_expAddBnt != null) {
				_expAddBnt.Dispose ();
				_expAddBnt = null;
			}

			if (_expAddBoard != null) {
				_expAddBoard.Dispose ();
				_expAddBoard = null;
			}

			if (_expAddExp != null) {
				_expAddExp.Dispose ();
				_expAddExp = null;
			}

			if (_expAddOrg != null) {
				_expAddOrg.Dispose ();
				_expAddOrg = null;
			}

			if (_expAddPanel != null) {
				_expAddPanel.Dispose ();
				_expAddPanel = null;
			}

			if (_expArrayControler != null) {
				_expArrayControler.Dispose ();
				_expArrayControler = null;
			}

			if (_expModifyBnt != null) {
				_expModifyBnt.Dispose ();
				_expModifyBnt = null;
			}

			if (_expPanel != null) {
				_expPanel.Dispose ();
				_expPanel = null;
			}

			if (_expRemoveBnt != null) {
				_expRemoveBnt.Dispose ();
				_expRemoveBnt = null;
			}

			if (_expTableView != null) {
				_expTableView.Dispose ();
				_expTableView = null;
			}

			if (_fedDisabilityTrsf != null) {
				_fedDisabilityTrsf.Dispose ();
				_fedDisabilityTrsf = null;
			}

			if (_fedMedExp != null) {
				_fedMedExp.Dispose ();
				_fedMedExp = null;
			}

			if (_fitnessAmount != null) {
				_fitnessAmount.Dispose ();
				_fitnessAmount = null;
			}

			if (_incomeIsNil != null) {
				_incomeIsNil.Dispose ();
				_incomeIsNil = null;
			}

			if (_infoBox != null) {
				_infoBox.Dispose ();
				_infoBox = null;
			}

			if (_mainDependantWindow != null) {
				_mainDependantWindow.Dispose ();
				_mainDependantWindow = null;
			}

			if (_medAttend != null) {
				_medAttend.Dispose ();
				_medAttend = null;
			}

			if (_medAttendFed != null) {
				_medAttendFed.Dispose ();
				_medAttendFed = null;
			}

			if (_medAttendProv != null) {
				_medAttendProv.Dispose ();
				_medAttendProv = null;
			}

			if (_medicalExp != null) {
				_medicalExp.Dispose ();
				_medicalExp = null;
			}

			if (_medicalExpWindow != null) {
				_medicalExpWindow.Dispose ();
				_medicalExpWindow = null;
			}

			if (_medMov != null) {
				_medMov.Dispose ();
				_medMov = null;
			}

			if (_medMovFed != null) {
				_medMovFed.Dispose ();
				_medMovFed = null;
			}

			if (_medMovProv != null) {
				_medMovProv.Dispose ();
				_medMovProv = null;
			}

			if (_medOth != null) {
				_medOth.Dispose ();
				_medOth = null;
			}

			if (_medOthFed != null) {
				_medOthFed.Dispose ();
				_medOthFed = null;
			}

			if (_medOthProv != null) {
				_medOthProv.Dispose ();
				_medOthProv = null;
			}

			if (_medTotFed != null) {
				_medTotFed.Dispose ();
				_medTotFed = null;
			}

			if (_medTotProv != null) {
				_medTotProv.Dispose ();
				_medTotProv = null;
			}

			if (_medVan != null) {
				_medVan.Dispose ();
				_medVan = null;
			}

			if (_medVanFed != null) {
				_medVanFed.Dispose ();
				_medVanFed = null;
			}

			if (_medVanProv != null) {
				_medVanProv.Dispose ();
				_medVanProv = null;
			}

			if (_netIncome != null) {
				_netIncome.Dispose ();
				_netIncome = null;
			}

			if (_notLivingWithTP != null) {
				_notLivingWithTP.Dispose ();
				_notLivingWithTP = null;
			}

			if (_provDisabilityTrsf != null) {
				_provDisabilityTrsf.Dispose ();
				_provDisabilityTrsf = null;
			}

			if (_provMedExp != null) {
				_provMedExp.Dispose ();
				_provMedExp = null;
			}

			if (_radioDisabled != null) {
				_radioDisabled.Dispose ();
				_radioDisabled = null;
			}

			if (_radioHealthy != null) {
				_radioHealthy.Dispose ();
				_radioHealthy = null;
			}

			if (_radioInfirm != null) {
				_radioInfirm.Dispose ();
				_radioInfirm = null;
			}

			if (_relatioship != null) {
				_relatioship.Dispose ();
				_relatioship = null;
			}

			if (_removeBnt != null) {
				_removeBnt.Dispose ();
				_removeBnt = null;
			}

			if (_sin1 != null) {
				_sin1.Dispose ();
				_sin1 = null;
			}

			if (_sin2 != null) {
				_sin2.Dispose ();
				_sin2 = null;
			}

			if (_sin3 != null) {
				_sin3.Dispose ();
				_sin3 = null;
			}

			if (_spinner != null) {
				_spinner.Dispose ();
				_spinner = null;
			}

			if (_totalExp != null) {
				_totalExp.Dispose ();
				_totalExp = null;
			}

			if (_trsfFedCheckLine2 != null) {
				_trsfFedCheckLine2.Dispose ();
				_trsfFedCheckLine2 = null;
			}

			if (_trsfFedCheckLine4 != null) {
				_trsfFedCheckLine4.Dispose ();
				_trsfFedCheckLine4 = null;
			}

			if (_trsfFedLine1 != null) {
				_trsfFedLine1.Dispose ();
				_trsfFedLine1 = null;
			}

			if (_trsfFedLine2 != null) {
				_trsfFedLine2.Dispose ();
				_trsfFedLine2 = null;
			}

			if (_trsfFedLine3 != null) {
				_trsfFedLine3.Dispose ();
				_trsfFedLine3 = null;
			}

			if (_trsfFedLine4 != null) {
				_trsfFedLine4.Dispose ();
				_trsfFedLine4 = null;
			}

			if (_trsfFedLine5 != null) {
				_trsfFedLine5.Dispose ();
				_trsfFedLine5 = null;
			}

			if (_trsfFedLine6 != null) {
				_trsfFedLine6.Dispose ();
				_trsfFedLine6 = null;
			}

			if (_trsfFedLine7 != null) {
				_trsfFedLine7.Dispose ();
				_trsfFedLine7 = null;
			}

			if (_trsfFedLine8 != null) {
				_trsfFedLine8.Dispose ();
				_trsfFedLine8 = null;
			}

			if (_trsfProvCheckLine2 != null) {
				_trsfProvCheckLine2.Dispose ();
				_trsfProvCheckLine2 = null;
			}

			if (_trsfProvCheckLine4 != null) {
				_trsfProvCheckLine4.Dispose ();
				_trsfProvCheckLine4 = null;
			}

			if (_trsfProvLine1 != null) {
				_trsfProvLine1.Dispose ();
				_trsfProvLine1 = null;
			}

			if (_trsfProvLine2 != null) {
				_trsfProvLine2.Dispose ();
				_trsfProvLine2 = null;
			}

			if (_trsfProvLine3 != null) {
				_trsfProvLine3.Dispose ();
				_trsfProvLine3 = null;
			}

			if (_trsfProvLine4 != null) {
				_trsfProvLine4.Dispose ();
				_trsfProvLine4 = null;
			}

			if (_trsfProvLine5 != null) {
				_trsfProvLine5.Dispose ();
				_trsfProvLine5 = null;
			}

			if (_trsfProvLine6 != null) {
				_trsfProvLine6.Dispose ();
				_trsfProvLine6 = null;
			}

			if (_trsfProvLine7 != null) {
				_trsfProvLine7.Dispose ();
				_trsfProvLine7 = null;
			}

			if (_trsfProvLine8 != null) {
				_trsfProvLine8.Dispose ();
				_trsfProvLine8 = null;
			}

			if (_trsfProvTabView != null) {
				_trsfProvTabView.Dispose ();
				_trsfProvTabView = null;
			}

			if (_trsfTab != null) {
				_trsfTab.Dispose ();
				_trsfTab = null;
			}

			if (_tuisFedClaim != null) {
				_tuisFedClaim.Dispose ();
				_tuisFedClaim = null;
			}

			if (_tuisFedTrs != null) {
				_tuisFedTrs.Dispose ();
				_tuisFedTrs = null;
			}

			if (_tuisProvClaim != null) {
				_tuisProvClaim.Dispose ();
				_tuisProvClaim = null;
			}

			if (_tuisProvTrs != null) {
				_tuisProvTrs.Dispose ();
				_tuisProvTrs = null;
			}

			// The last four outlets, named without a leading underscore, are released the same
			// way.
			if (medAov != null) {
				medAov.Dispose ();
				medAov = null;
			}

			if (claimEligibleDep != null) {
				claimEligibleDep.Dispose ();
				claimEligibleDep = null;
			}

			if (claimCaregiverAmnt != null) {
				claimCaregiverAmnt.Dispose ();
				claimCaregiverAmnt = null;
			}   

			if (claimInfirmAmnt != null) {
				claimInfirmAmnt.Dispose ();
				claimInfirmAmnt = null;
			}
		}
	}
} // end of namespace ElbeNor
