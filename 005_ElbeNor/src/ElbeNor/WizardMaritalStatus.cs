/*
 * Runs one wizard page that collects the marital status and spouse details and can set up a linked
 * spouse return. AwakeFromNib fills the pop-ups once, and PageEnter then loads the stored values
 * from the current tax engine into the controls. Almost every control action ends in
 * ValidatePartnerLinkedPage, which reports errors and turns Next/Finish on or off through the page
 * events. PageLeave writes the controls back, and for a linked return it creates or reuses the
 * spouse engine and seeds it through InitSpouceData. The host must set IsNewReturn and
 * ProcessingSpouseReturn before PageEnter, because both steps branch on them.
 */
using System;
using Foundation;
using AppKit;
using ZenleRex.Graphics;
using ZenleRex;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
	/// <summary>
	/// Registers the class with the Objective-C runtime under the name the nib refers to, so the
	/// outlets and actions below can be bound.
	/// </summary>
	[Register ("WizardMaritalStatus")]
	public class WizardMaritalStatus : NSViewController, WizardPageInterface
	{
		/// <summary>
		/// Both flags are set only through the write-only properties below, and PageEnter,
		/// PageLeave, InitSpouceData and the selection handlers read them.
		/// </summary>
		bool _isNewReturn, _processingSpouseReturn;
		/// <summary>
		/// Only the NSWindow constructor sets this; a controller built from the native handle keeps
		/// it null.
		/// </summary>
		NSWindow _parentWindow; // used to attach modal diaolgs
		/// <summary>
		/// Position carries meaning: the stored status code is the list index plus one, and indexes
		/// 0 and 1 count as partnered and 2 as widowed throughout the class. For example,
		/// "Divorced" is index 3 and is stored as "4", so the French array must keep exactly the
		/// same order.
		/// </summary>
		private static string[] martialStatus_en = new string[] { "Married", "Living common-law", "Widowed", "Divorced", "Separated", "Single" };
		private static string[] martialStatus_fr = new string[] { "Marié(e)", "Conjoint de fait", "Veuf (veuve)", "Divorcé(e)", "Séparé(e)", "Célibataire" };
		/// <summary>
		/// Read again on every access, so the page always works on whichever engine TaxApplication
		/// currently holds rather than a cached one.
		/// </summary>
		private TaxEngineManager taxEngine { get { return TaxApplication.CurrentEngineManager;} }

		#region Constructors

		// Called when created from unmanaged code
		public WizardMaritalStatus (nint handle) : base (handle)
		{
		}
		
		/// <summary>
		/// Loads the view from the nib of the same name; a null bundle means the main bundle.
		/// </summary>
		public WizardMaritalStatus (NSWindow win) : base ("WizardMaritalStatus", null)
		{
			this._parentWindow = win;
		}
		
		#endregion

		#region Override Methods

		public override void AwakeFromNib()
		{
			base.AwakeFromNib ();
			// The lists are emptied before filling so they hold exactly the items added here,
			// which keeps the index-based status, month and day mappings aligned.
			this._maritalStatusList.RemoveAllItems();
			this._monthList.RemoveAllItems();
			this._dayList.RemoveAllItems();
			// The language is chosen once, when the nib wakes; the list texts are not rebuilt
			// later.
			if(TaxApplication.taxFormLanguage == TaxFormLanguage.English)
			{
				this._maritalStatusList.AddItems(martialStatus_en);
				this._monthList.AddItems(WizardController.months);
			}
			else
			{
				this._maritalStatusList.AddItems(martialStatus_fr);
				this._monthList.AddItems(WizardController.mois);
			}

			// Day items are "1" to "31", so a selected index is always the day minus one, whatever
			// the month.
			for(int i = 1 ;i <= 31; i++)this._dayList.AddItem(Convert.ToString(i));

			// The formatters cap the year at 4 digits and each SIN part at 3, and the validation
			// below relies on exactly these lengths.
			this._yearTxt.Formatter = new ZenleRexTextFormater(4,ZenleRexTextFormaterType.INT_ONLY);
			this._sin1Txt.Formatter = new ZenleRexTextFormater(3,ZenleRexTextFormaterType.INT_ONLY);
			this._sin2Txt.Formatter = new ZenleRexTextFormater(3,ZenleRexTextFormaterType.INT_ONLY);
			this._sin3Txt.Formatter = new ZenleRexTextFormater(3,ZenleRexTextFormaterType.INT_ONLY);
		}
		
		#endregion
		/// <summary>
		/// Cuts the year text to its first four characters, for example "20245" becomes "2024",
		/// then revalidates the page.
		/// </summary>
		private void FormatDidChange(NSNotification n)
		{
			if(this._yearTxt.StringValue.Length > 4)this._yearTxt.StringValue = this._yearTxt.StringValue.Substring(0,4);
			ValidatePartnerLinkedPage();
		}	

		/// <summary>
		/// Enables the linked-return checkbox and asks a yes/no question in the form language; only
		/// a Yes ticks the box, while No leaves its state unchanged.
		/// </summary>
		private void PromptForLinkingReturns()
		{
			this._createLinkedReturn.Enabled = true;
			string prompt = "Do you want to create a spousal linked return where both your return and your spouse's return are linked ?";
			if(ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == ZenleRex.TaxEngine.TaxFormLanguage.French) prompt = "voulez vous créer une déclaration de «couple» ?";
			if(Utilities.ShowMessage(this._parentWindow,prompt,"ZenleRex " + TaxEngineManager.TAX_YEARST, 
			                         MessageBoxButtons.YesNo,MessageBoxIcon.Question)== DialogResult.Yes)
			{
	        	this._createLinkedReturn.State = NSCellStateValue.On; 
			}
		}





        // properties to implement interface
        public event ProcessEnableNext EnableNext;
        public event ProcessEnableFinish EnableFinish;
        public event ProcessRequireRefresh RequireRefresh;
        public event ProcessReportError ReportError;
        public event ProcessReportError1 ReportError1;

        #region Properties
        /// <summary>
        /// Write-only; the value is used by PageEnter and PageLeave, so it must be set before the
        /// page is entered.
        /// </summary>
        public bool IsNewReturn { set { this._isNewReturn = value; } }
        public bool ProcessingSpouseReturn { set { this._processingSpouseReturn = value; } }
        public string SubTitle { get { return "Personal Information - Marital Status";} }


        #endregion

        /// <summary>
        /// Raises ReportError only when something is subscribed; otherwise the error is dropped.
        /// </summary>
        private void SendError(ZenleRex.TaxEngine.TaxEngineSeverity sev, ZenleRex.TaxEngine.MSGID msgId)
        {
            if (this.ReportError != null) this.ReportError(this, sev, msgId);
        }
        /// <summary>
        /// Same as SendError, but passes the offending text (here a name) along with the message
        /// id.
        /// </summary>
        private void SendError1(ZenleRex.TaxEngine.TaxEngineSeverity sev, ZenleRex.TaxEngine.MSGID msgId, string info)
        {
            if (this.ReportError1 != null) this.ReportError1(this, sev, msgId, info);
        }
		/// <summary>
		/// Next is switched off first, so every early return below leaves Next disabled until a
		/// later call finds the page complete.
		/// </summary>
		private void ValidatePartnerLinkedPage(){
			if(this.EnableNext != null)this.EnableNext(this,false);
			if(this._maritalStatusList.IndexOfSelectedItem == -1) return;
			this._maritalStatusChange.Enabled = true;
			// Non-partnered choices pass at once unless the NETFILE check L5522_2 is ticked. For
			// example, Divorced (index 3) with L5522_2 unticked enables Next and Finish and skips
			// all spouse checks, while Widowed (index 2) with L5522_2 ticked falls through to the
			// spouse checks.
			if(this._maritalStatusList.IndexOfSelectedItem != 0 &&
			   this._maritalStatusList.IndexOfSelectedItem != 1 &&
			   !this.taxEngine.IsChecked("NETFILE","L5522_2")) 
			{ // anytime you have either selected single or widowed and spouce did not file
				if(this.EnableNext != null)this.EnableNext(this,true);
				if(this.EnableFinish != null)this.EnableFinish(this,true);
				return;
			}
			// if reach here then it is either you are married or LCL or you are trying to check a linked return
			int sin;
			bool error;
			
			// State 0 is NSCellStateValue.Off, the branch for a partnered return that is not
			// linked.
			if(this._createLinkedReturn.State == 0)
			{
				// In this branch the spouse SIN is optional; it is checked only once all three
				// parts hold three characters, and a partial or empty SIN still lets Next be
				// enabled. For example, "046"+"454"+"286" parses to 46454286, so the leading zero
				// is lost in the integer.
				if(this._sin1Txt.StringValue.Length == 3 &&
				   this._sin2Txt.StringValue.Length == 3 &&
				   this._sin3Txt.StringValue.Length == 3)
				{
					//check validity of spouse sin
					sin = Convert.ToInt32(this._sin1Txt.StringValue+
					                      this._sin2Txt.StringValue+this._sin3Txt.StringValue);
					error = false;
					// Zero or a failed CheckMod10 reports NOT_VALIDATE_SIN; otherwise a match with
					// this return's own SIN reports SIN_BOTH_PARTNER. Only one of the two is
					// reported.
					if(sin ==0 || !TaxFormText.CheckMod10(sin))
					{
						this.SendError(ZenleRex.TaxEngine.TaxEngineSeverity.ERROR, 
						               ZenleRex.TaxEngine.MSGID.NOT_VALIDATE_SIN);
						error = true;
					}
					else if(sin == this.taxEngine.SIN)
					{
						this.SendError(ZenleRex.TaxEngine.TaxEngineSeverity.ERROR, 
						               ZenleRex.TaxEngine.MSGID.SIN_BOTH_PARTNER);
						error = true;
					}
					if(error)
					{
						// Clearing the parts makes the next validation skip this check until a
						// full number is typed again.
						this._sin1Txt.StringValue = this._sin2Txt.StringValue = this._sin3Txt.StringValue = "";
						return;
					}
					
				}
				if(this.EnableNext != null)this.EnableNext(this,true);
				if(this.EnableFinish != null)this.EnableFinish(this,true);
				// A passing unlinked return keeps the spouse box usable and hides the colour
				// choices, which only apply to linked returns.
				WizardController.SetBoxEnable(this._spouseInfoBox,true);
				this._colorThemeBox.Hidden = true;
			}
			else
			{
				// For a linked return the colour box is shown and enabled, and Next needs every
				// spouse field: both names, a 3/3/3 SIN, a 4-digit year, a month and a day.
				WizardController.SetBoxEnable(this._spouseInfoBox,true);
				this._colorThemeBox.Hidden = false;
				WizardController.SetBoxEnable(this._colorThemeBox,true);
				if(this._firstNameTxt.StringValue.Length != 0 &&
				   this._lastNameTxt.StringValue.Length != 0 &&
				   this._sin1Txt.StringValue.Length == 3 &&
				   this._sin2Txt.StringValue.Length == 3 &&
				   this._sin3Txt.StringValue.Length == 3 &&
				   this._yearTxt.StringValue.Length == 4 &&
				   this._monthList.IndexOfSelectedItem != -1 &&
				   this._dayList.IndexOfSelectedItem != -1)
				{
					//check validity of spouse sin
					int oldSin = Convert.ToInt32(this.taxEngine.GetData("UserInfo", "SpouseSIN"));
					sin = Convert.ToInt32(this._sin1Txt.StringValue+
					                          this._sin2Txt.StringValue+this._sin3Txt.StringValue);
					// Unlike the unlinked branch, these checks do not exclude one another, so
					// several errors can be reported in one pass.
					bool anError = false;
					if(sin == 0 || !TaxFormText.CheckMod10(sin))
					{
						this.SendError(ZenleRex.TaxEngine.TaxEngineSeverity.ERROR, 
						               ZenleRex.TaxEngine.MSGID.NOT_VALIDATE_SIN);
						anError = true;
					}
					else if(sin == this.taxEngine.SIN)
					{
						this.SendError(ZenleRex.TaxEngine.TaxEngineSeverity.ERROR, 
						               ZenleRex.TaxEngine.MSGID.SIN_BOTH_PARTNER);
						anError = true;
					}
					// The SIN already stored as the spouse's is exempt from the SinExists check.
					// Re-entering a linked return with an unchanged spouse SIN therefore does not
					// report SPOUSE_TO_ANOTHER_RETURN.
					if(oldSin != sin && this.taxEngine.SinExists(sin))
					{
						this.SendError(ZenleRex.TaxEngine.TaxEngineSeverity.ERROR, 
						               ZenleRex.TaxEngine.MSGID.SPOUSE_TO_ANOTHER_RETURN);
						anError = true;
					}
					if(anError)
					{
						this._sin1Txt.StringValue = this._sin2Txt.StringValue = this._sin3Txt.StringValue = "";
						return;
					}
					// Only Next is enabled on the linked path; Finish is not raised here.
					if(this.EnableNext != null)this.EnableNext(this,true);
					
				}	
			}
			
		}
		
		/// <summary>
		/// Rebuilds the controls from the engine each time the page is shown, then runs a
		/// validation pass.
		/// </summary>
		public void PageEnter()
		{
			this._colorThemeBox.Hidden = true;
			// The status list stays editable for a new return or an unlinked one; an existing
			// linked return keeps its status fixed.
			this._maritalStatusList.Enabled = this._isNewReturn || !this.taxEngine.IsLinkedReturns;
			this._sin1Txt.StringValue = this._sin2Txt.StringValue = this._sin3Txt.StringValue = "";
			string aStr = this.taxEngine.GetString("UserInfo", "MaritalStatus");
			// The stored status must be a single digit; "2" gives index 1 (common-law). Any other
			// length selects nothing and disables the spouse and colour boxes.
			if(aStr.Length == 1)
			{
				int ind =  Convert.ToInt32(aStr) - 1;
				// The linked-return checkbox is only considered for a partnered status or when
				// L5522_2 is ticked, and it is enabled only for a new return.
				if(ind == 0 || ind == 1 || this.taxEngine.IsChecked("NETFILE","L5522_2"))
				{
					if(this._isNewReturn)
					{
						this._createLinkedReturn.Enabled = true;
					}
					else
					{
						this._createLinkedReturn.Enabled = false;
					}
					// A stored "Yes" ticks the box and shows the colours. The saved colour strings
					// are applied only when a spouse return exists (id other than -1) and the
					// strings are not empty.
					String aString = this.taxEngine.GetData("UserInfo","LinkedReturn").ToString();
					if(aString.Equals("Yes"))
					{
						this._createLinkedReturn.State = NSCellStateValue.On;
						this._colorThemeBox.Hidden = false;
						int spouseReturnId = this.taxEngine.SpouseReturnId;
						if(spouseReturnId != -1) // check the color scheme
						{
							string colorString = this.taxEngine.GetProperty(TaxEngineManager.PROPERTIES.TAXENGINE_COLOR_SYSTEM1);
							if(colorString.Length != 0)this._colorTheme1.Color = Utilities.GetNSColor(colorString);
							colorString = this.taxEngine.GetProperty(TaxEngineManager.PROPERTIES.TAXENGINE_COLOR_SYSTEM2);
							if(colorString.Length != 0)this._colorTheme2.Color = Utilities.GetNSColor(colorString);
						}
					}
					else if(aString.Equals("No") || (!this._isNewReturn && !this.taxEngine.IsLinkedReturns))
					{
						// A stored "No", or an existing return that is not linked, locks the
						// checkbox.
						this._createLinkedReturn.Enabled = false;
					}
				}
				else
				{
					// Any other status both clears and locks the linked-return checkbox.
					this._createLinkedReturn.Enabled = false;
					this._createLinkedReturn.State = NSCellStateValue.Off;
				}
				this._maritalStatusList.SelectItem(ind);
				this._maritalStatusChange.Enabled = true;
				
			}
			else
			{
				this._maritalStatusList.SelectItem(-1);
				WizardController.SetBoxEnable(this._spouseInfoBox,false);
				WizardController.SetBoxEnable(this._colorThemeBox,false);
				this._maritalStatusChange.Enabled = false;
			}
			// Only the exact text "Yes" ticks the non-resident box; empty or any other value
			// leaves it off.
			string L = this.taxEngine.GetData("Netfile","L5527_1").ToString();
			this._spouseNonRes.State = (L.Length == 0 || !L.Equals("Yes"))? NSCellStateValue.Off: NSCellStateValue.On;
			
			this._firstNameTxt.StringValue = this.taxEngine.GetString("UserInfo", "SpouseFirstName");
			this._lastNameTxt.StringValue = this.taxEngine.GetString("UserInfo", "SpouseLastName");
			string sStr = this.taxEngine.GetString("UserInfo", "SpouseSIN");
			// The SIN is stored as a number, so a leading zero may be gone; 8 characters are
			// padded back. For example, "46454286" becomes "046454286" and splits into "046",
			// "454", "286". Any other length clears the three parts.
			if(sStr.Length == 8)sStr = "0" + sStr;
			if(sStr.Length == 9)
			{
				this._sin1Txt.StringValue = sStr.Substring(0,3); 
				this._sin2Txt.StringValue = sStr.Substring(3,3); 
				this._sin3Txt.StringValue = sStr.Substring(6,3); 
			}
			else
			{
				this._sin1Txt.StringValue = "";
				this._sin2Txt.StringValue = "";
				this._sin3Txt.StringValue = "";
			}
			string dob = this.taxEngine.GetString("UserInfo", "SpouseDOB");
			// The date is read as yyyymmdd: "19850307" gives year "1985", month index 2 and day
			// index 6. Any other length clears the date controls.
			if(dob.Length == 8)
			{
				this._yearTxt.StringValue = dob.Substring(0,4);
				this._monthList.SelectItem(Convert.ToInt32(dob.Substring(4,2))-1);
				this._dayList.SelectItem(Convert.ToInt32(dob.Substring(6,2))-1);
			}
			else
			{
				this._yearTxt.StringValue = "";
				this._monthList.SelectItem(-1);
				this._dayList.SelectItem(-1);
			}
			// Next is disabled before the validation pass, which may enable it again.
			if(this.EnableNext != null)this.EnableNext(this,false);
			this.ValidatePartnerLinkedPage();
		}
		
		/// <summary>
		/// Writes the page back to the engine; for a linked return it also creates or updates the
		/// spouse return.
		/// </summary>
		public void PageLeave()
		{
			// The status is stored as the index plus one, and RequireRefresh is raised only when
			// the code actually changes.
			if(this._maritalStatusList.IndexOfSelectedItem != -1)
			{
				string oldText = this.taxEngine.GetString("UserInfo", "MaritalStatus");
				String newText = Convert.ToString(this._maritalStatusList.IndexOfSelectedItem+1);
				if(!newText.Equals(oldText))
				{
					this.taxEngine.SetData("UserInfo", "MaritalStatus", 0, newText);
					if(this.RequireRefresh != null) this.RequireRefresh(this);
				}
	
			}
			// Non-partnered with neither L5522_2 nor L5522_1 ticked wipes every spouse field and
			// unlinks the returns. The early return means the non-resident flag at the end is not
			// saved, and L5527_1 is left empty.
			if(this._maritalStatusList.IndexOfSelectedItem != 0 &&
			   this._maritalStatusList.IndexOfSelectedItem != 1 &&
			   !this.taxEngine.IsChecked("NETFILE","L5522_2") && !this.taxEngine.IsChecked("NETFILE","L5522_1") )
			{
				this.taxEngine.SetData("UserInfo", "SpouseSelfEmployed", 0, "nil");
				this.taxEngine.SetData("UserInfo", "SpouceNetIncome", 0, 0d);
				this.taxEngine.SetData("UserInfo", "SpouseFirstName", 0, "");
				this.taxEngine.SetData("UserInfo", "SpouseLastName", 0, "");
				this.taxEngine.SetData("UserInfo", "SpouseSIN", 0, 0);
				this.taxEngine.SetData("UserInfo", "SpouseDOB", 0, "");
				this.taxEngine.SetData("Netfile", "L5527_1", 0, "");
				this.taxEngine.SetData("UserInfo", "SpouceUCCB", 0, 0d);
				this.taxEngine.SetData("UserInfo", "SpouceUCCR", 0, 0d);
				this.taxEngine.SetData("UserInfo", "SpouceRDSPI", 0, 0d);
				this.taxEngine.SetData("UserInfo", "SpouceRDSPR", 0, 0d);
				this.taxEngine.SetData("UserInfo", "SpouseEntryDate", 0, "");
				this.taxEngine.SetData("UserIncome", "L5263", 0, 0d);
				this.taxEngine.SetData("UserIncome", "L5267", 0, 0d);
				this.taxEngine.IsLinkedReturns = false;
				return;
			}
			
			// An invalid name is reported, but the text is still saved right after.
			if(this._firstNameTxt.StringValue.Length != 0)
				if(!WizardController.ValidName(this._firstNameTxt.StringValue))this.SendError1(ZenleRex.TaxEngine.TaxEngineSeverity.ERROR,
				                                                                               ZenleRex.TaxEngine.MSGID.NOT_VALIDATE_NAME,
				                                                                               this._firstNameTxt.StringValue);
			this.taxEngine.SetData("UserInfo", "SpouseFirstName", 0, this._firstNameTxt.StringValue);
			if(this._lastNameTxt.StringValue.Length != 0)
				if(!WizardController.ValidName(this._lastNameTxt.StringValue))this.SendError1(ZenleRex.TaxEngine.TaxEngineSeverity.ERROR,
				                                                                               ZenleRex.TaxEngine.MSGID.NOT_VALIDATE_NAME,
				                                                                               this._lastNameTxt.StringValue);
			this.taxEngine.SetData("UserInfo", "SpouseLastName", 0, this._lastNameTxt.StringValue);
			string dob = "";
			if(this._yearTxt.StringValue.Length == 4 && this._monthList.IndexOfSelectedItem != -1 &&
			   this._dayList.IndexOfSelectedItem != -1)
			{
				// Builds yyyymmdd with zero padding: month index 2 gives "03" and day index 11
				// gives "12", so "1985" becomes "19850312". An incomplete date leaves dob empty,
				// and the empty value is still passed to the spouse return below.
				dob = this._yearTxt.StringValue + (this._monthList.IndexOfSelectedItem < 9? "0":"") +
					Convert.ToString(this._monthList.IndexOfSelectedItem+1) + 
					(this._dayList.IndexOfSelectedItem < 9? "0":"") + Convert.ToString(this._dayList.IndexOfSelectedItem+1);
				// RequireRefresh is raised and the PS2 and UserSchedule2 tables are refreshed only
				// when the date differs from the stored one.
				if(!dob.Equals(this.taxEngine.GetData("UserInfo", "SpouseDOB").ToString()))
				{
					if(this.RequireRefresh != null) this.RequireRefresh(this);
					this.taxEngine.SetData("UserInfo", "SpouseDOB", 0, dob);
					this.taxEngine.RefreshTable("PS2");
					this.taxEngine.RefreshTable("UserSchedule2");
				}
			}
			// Any non-empty SIN part leads to parsing; only a full 9-character SIN is stored, and
			// a shorter one is reported as invalid.
			if(this._sin1Txt.StringValue.Length != 0 || this._sin2Txt.StringValue.Length != 0 || this._sin3Txt.StringValue.Length != 0)
			{
				string sin = this._sin1Txt.StringValue+this._sin2Txt.StringValue+this._sin3Txt.StringValue;
				int sinInt = Convert.ToInt32(sin);
				if(sin.Length == 9)this.taxEngine.SetData("UserInfo", "SpouseSIN", 0,sinInt);
				if(sin.Length != 9)
				{
					this.SendError(ZenleRex.TaxEngine.TaxEngineSeverity.ERROR, ZenleRex.TaxEngine.MSGID.NOT_VALIDATE_SIN);
					this._sin1Txt.LockFocus();
				}
				else if(this._createLinkedReturn.State == NSCellStateValue.On)
				{
					// A spouse return is created only when this page is not working on the
					// spouse's own return and none exists yet; otherwise the existing id is
					// reused.
					int spouseReturnId = this.taxEngine.SpouseReturnId;
					if(!this._processingSpouseReturn && spouseReturnId == -1) spouseReturnId = this.taxEngine.NewSpouseReturn();
					else spouseReturnId = this.taxEngine.SpouseReturnId;
					this.taxEngine.SetData("UserInfo", "LinkedReturn", 0, "Yes");
					this.taxEngine.SetProperty(TaxEngineManager.PROPERTIES.TAXENGINE_COLOR_SYSTEM1, 
					                      Utilities.GetRGBString(this._colorTheme1.Color));
					this.taxEngine.SetProperty(TaxEngineManager.PROPERTIES.TAXENGINE_COLOR_SYSTEM2, 
					                      Utilities.GetRGBString(this._colorTheme2.Color));
					
					// initialize spouce's return
					ZenleRex.TaxEngine.TaxEngineManager spEng = ZenleRex.TaxEngine.TaxApplication.EngineForId(spouseReturnId);
					
					spEng.SetData("UserInfo", "SIN", 0, sinInt);
					spEng.SIN = sinInt;	// must set both

					// Names and date of birth go to the spouse return through this engine's
					// id-based SetData, while the SIN is written on the spouse engine directly.
					this.taxEngine.SetData(spouseReturnId, "UserInfo", "FirstName", 0, this._firstNameTxt.StringValue);
					this.taxEngine.SetData(spouseReturnId, "UserInfo", "LastName", 0, this._lastNameTxt.StringValue);
					this.taxEngine.SetData(spouseReturnId, "UserInfo", "DateOfBirth", 0, dob);
					this.InitSpouceData(spEng);
					// if creating a new return, the batch processor will not be created until we turn off the wizard,
					// so let's create one. first one will be the spouse's 
					if(this._isNewReturn && WizardController._qcTmpSpTaxProcessor == null && this.taxEngine.GetString("UserInfo", "ResDec31").Equals("Québec"))
						WizardController._qcTmpSpTaxProcessor = new ZenleRex.TaxEngine.TmpQuebecTaxProcessor(spEng);
				}
				else
				{
					// With the box unticked, the returns are marked unlinked and LinkedReturn is
					// stored as "No".
					this.taxEngine.IsLinkedReturns = false;
					this.taxEngine.SetData("UserInfo", "LinkedReturn", 0, "No");
				}
			}
			else this.taxEngine.SetData("UserInfo", "SpouseSIN", 0, 0);
			// Every path that did not return early saves the non-resident flag and refreshes the
			// NETFILE table.
			string aStr = this._spouseNonRes.State == NSCellStateValue.On? "Yes": "No";
			this.taxEngine.SetData("Netfile", "L5527_1", 0, aStr);
			this.taxEngine.RefreshTable("NETFILE");
		}
		
		/// <summary>
		/// Mirrors this return into the spouse engine: the spouse's spouse fields get this user's
		/// name, SIN and birth date. The two colours are crossed over, so the spouse's first colour
		/// is this return's second. An existing return stops after the colours; only a new return
		/// also receives the address, residence, status and death date.
		/// </summary>
		private void InitSpouceData(ZenleRex.TaxEngine.TaxEngineManager spEng)
		{
			spEng.SetData("UserInfo", "SpouseFirstName", 0, this.taxEngine.GetData("UserInfo", "FirstName"));
			spEng.SetData("UserInfo", "SpouseLastName", 0, this.taxEngine.GetData("UserInfo", "LastName"));
			spEng.SetData("UserInfo", "SpouseSIN", 0, this.taxEngine.GetData("UserInfo", "SIN"));
			spEng.SetData("UserInfo", "SpouseDOB", 0, this.taxEngine.GetData("UserInfo", "DateOfBirth"));
			spEng.SetProperty(TaxEngineManager.PROPERTIES.TAXENGINE_COLOR_SYSTEM1, 
			                  Utilities.GetRGBString(this._colorTheme2.Color));
			spEng.SetProperty(TaxEngineManager.PROPERTIES.TAXENGINE_COLOR_SYSTEM2, 
			                  Utilities.GetRGBString(this._colorTheme1.Color));
			if(!this._isNewReturn) return;
			spEng.SetData("UserInfo", "LinkedReturn", 0, "No"); // force an update
			spEng.SetData("UserInfo", "LinkedReturn", 0, "Yes");// force an update
			spEng.SetData("UserInfo", "StreetNo", 0, "");		// force an update
			spEng.SetData("UserInfo", "AptNumb", 0, this.taxEngine.GetData("UserInfo", "AptNumb"));
			spEng.SetData("UserInfo", "StreetNumb", 0, this.taxEngine.GetData("UserInfo", "StreetNumb"));
			spEng.SetData("UserInfo", "StreetName", 0, this.taxEngine.GetData("UserInfo", "StreetName"));
			spEng.SetData("UserInfo", "CareOf", 0, this.taxEngine.GetData("UserInfo", "CareOf"));
			spEng.SetData("UserInfo", "PoBox", 0, this.taxEngine.GetData("UserInfo", "PoBox"));
			spEng.SetData("UserInfo", "City", 0, this.taxEngine.GetData("UserInfo", "City"));
			spEng.SetData("UserInfo", "ProvTerr", 0, this.taxEngine.GetData("UserInfo", "ProvTerr"));
			spEng.SetData("UserInfo", "PostalCode", 0, this.taxEngine.GetData("UserInfo", "PostalCode"));
			spEng.SetData("UserInfo", "PhoneHome", 0, this.taxEngine.GetData("UserInfo", "PhoneHome"));
			// The residence is stored first, and for "Québec" AddQuebecDB runs before ResCur is
			// copied.
			string  province = this.taxEngine.GetString("UserInfo", "ResDec31");
			spEng.SetData("UserInfo", "ResDec31", 0, province);
			if (province.Equals("Québec")) spEng.AddQuebecDB();
			spEng.SetData("UserInfo", "ResCur", 0, this.taxEngine.GetData("UserInfo", "ResCur"));
			string dod = this.taxEngine.GetString("UserInfo", "SpouseDOD"); // check if this spouce is deceased
			// An 8-character spouse date of death is copied as the spouse return's DateOfDeath,
			// and its status is set to 1, the first list entry. Otherwise the status is copied and
			// the death date cleared.
			if(dod.Length == 8)
			{
				spEng.SetData("UserInfo", "DateOfDeath", 0, dod);
				spEng.SetData("UserInfo", "MaritalStatus", 0, 1);
			}
			else
			{
				spEng.SetData("UserInfo", "MaritalStatus", 0, this.taxEngine.GetData("UserInfo", "MaritalStatus"));
				spEng.SetData("UserInfo", "DateOfDeath", 0, "");
			}
		}

        /// <summary>
        /// Kept empty; the page does all its set-up in AwakeFromNib and PageEnter.
        /// </summary>
        public void Initialize(){}

		#region Dynamic outlets and actions
		/// <summary>
		/// Outlets are bound when the nib loads and are null before that and after
		/// ReleaseDesignerOutlets, so the methods above expect a loaded view.
		/// </summary>
		[Outlet]
		AppKit.NSTextField _colorInstLbl { get; set; }

		[Outlet]
		AppKit.NSTextField _colorModSpouseLbl { get; set; }

		[Outlet]
		AppKit.NSTextField _colorModYoursLbl { get; set; }

		[Outlet]
		AppKit.NSColorWell _colorTheme1 { get; set; }

		[Outlet]
		AppKit.NSColorWell _colorTheme2 { get; set; }

		[Outlet]
		AppKit.NSBox _colorThemeBox { get; set; }

		[Outlet]
		AppKit.NSButton _createLinkedReturn { get; set; }

		[Outlet]
		AppKit.NSTextField _dayLbl { get; set; }

		[Outlet]
		AppKit.NSPopUpButton _dayList { get; set; }

		[Outlet]
		AppKit.NSBox _dobBox { get; set; }

		[Outlet]
		AppKit.NSTextField _firstNameLbl { get; set; }

		[Outlet]
		AppKit.NSTextField _firstNameTxt { get; set; }

		[Outlet]
		AppKit.NSTextField _lastNameLbl { get; set; }

		[Outlet]
		AppKit.NSTextField _lastNameTxt { get; set; }

		[Outlet]
		AppKit.NSBox _maritalStatusBox { get; set; }

		[Outlet]
		AppKit.NSButton _maritalStatusChange { get; set; }

		[Outlet]
		AppKit.NSPopUpButton _maritalStatusList { get; set; }

		[Outlet]
		AppKit.NSTextField _monthLbl { get; set; }

		[Outlet]
		AppKit.NSPopUpButton _monthList { get; set; }

		[Outlet]
		AppKit.NSTextField _SelectMaritalStatusLbl { get; set; }

		[Outlet]
		AppKit.NSTextField _sin1Txt { get; set; }

		[Outlet]
		AppKit.NSTextField _sin2Txt { get; set; }

		[Outlet]
		AppKit.NSTextField _sin3Txt { get; set; }

		[Outlet]
		AppKit.NSTextField _SINLbl { get; set; }

		[Outlet]
		AppKit.NSBox _spouseInfoBox { get; set; }

		[Outlet]
		AppKit.NSButton _spouseNonRes { get; set; }

		[Outlet]
		AppKit.NSTextField _yearLbl { get; set; }

		[Outlet]
		AppKit.NSTextField _yearTxt { get; set; }

		/// <summary>
		/// This action and the other simple actions below only rerun ValidatePartnerLinkedPage, so
		/// the Next/Finish state follows every edit.
		/// </summary>
		[Action ("ColorModSpouse:")]
		void ColorModSpouse (Foundation.NSObject sender)
		{
			this.ValidatePartnerLinkedPage();
		}
		
		[Action ("ColorModYours:")]
		void ColorModYours (Foundation.NSObject sender)
		{
			this.ValidatePartnerLinkedPage();
		}
		
		[Action ("CreateLinkedReturn:")]
		void CreateLinkedReturn (Foundation.NSObject sender)
		{
			this.ValidatePartnerLinkedPage();
		}
		
		[Action ("DaySelection:")]
		void DaySelection (Foundation.NSObject sender)
		{
			this.ValidatePartnerLinkedPage();
		}
		
		[Action ("FirstNameChange:")]
		void FirstNameChange (Foundation.NSObject sender)
		{
			this.ValidatePartnerLinkedPage();
		}
		
		[Action ("LastNameChange:")]
		void LastNameChange (Foundation.NSObject sender)
		{
			this.ValidatePartnerLinkedPage();
		}
		
		/// <summary>
		/// Maps the selection to a code for the MaritalStatusChange dialog: index 0 or 1 gives 'M',
		/// 2 gives 'W', and anything else, including no selection, gives 'S'. The branches after
		/// the modal use the code as the dialog leaves it.
		/// </summary>
		[Action ("MaritalStatusChanged:")]
		void MaritalStatusChanged (Foundation.NSObject sender)
		{
			MaritalStatusChange mst = new MaritalStatusChange();
			if(this._maritalStatusList.IndexOfSelectedItem == 0 || this._maritalStatusList.IndexOfSelectedItem == 1) mst.MStatus = 'M';
			else if(this._maritalStatusList.IndexOfSelectedItem == 2) mst.MStatus = 'W';
			else mst.MStatus = 'S'; // either separated or single
			mst.ShowModal(this._parentWindow);
			// For 'S' with L5522_1 ticked, the spouse income input is shown repeatedly, with an
			// NYI error each time, until the net income is non-zero or SpouseNoInc starts with
			// "Y".
			if(mst.MStatus == 'S' && this.taxEngine.IsChecked("NETFILE","L5522_1"))
			{
				T1AdditionalInputManager.Show_SpouceInc();
				double aDouble = this.taxEngine.GetValue("UserInfo", "SpouceNetIncome");
				// Values strictly between -0.001 and 0.001 count as zero; for example, 0.0005
				// keeps the loop going.
				while(aDouble > -0.001 && aDouble < 0.001 && !(this.taxEngine.GetData("UserInfo", "SpouseNoInc").ToString().StartsWith("Y")) )
				{
					this.SendError(ZenleRex.TaxEngine.TaxEngineSeverity.ERROR, ZenleRex.TaxEngine.MSGID.NYI);
					T1AdditionalInputManager.Show_SpouceInc();
					aDouble = this.taxEngine.GetValue("UserInfo", "SpouceNetIncome");
				}
			}
			else if(mst.MStatus == 'W' && this.taxEngine.IsChecked("NETFILE","L5522_2"))
			{
				WizardController.SetBoxEnable(this._spouseInfoBox,true);
				if(this._isNewReturn && this._createLinkedReturn.State == 0)
				{
					// Reloads the spouse controls from the engine, keeping the chosen status, so the
					// spouse box shows stored data once it is enabled.
					nint selectedStatus = this._maritalStatusList.IndexOfSelectedItem;
					this.PageEnter();
					this._maritalStatusList.SelectItem(selectedStatus);
					WizardController.SetBoxEnable(this._spouseInfoBox,true);
					this.ValidatePartnerLinkedPage();
				}
			}
			// The final validation runs on every path, after any dialogs have closed.
			this.ValidatePartnerLinkedPage();
		}
		
		/// <summary>
		/// A partnered index, Widowed with L5522_2, or L5522_1 without L5522_b opens the spouse
		/// box. Otherwise all spouse controls are cleared and the status dialog runs.
		/// </summary>
		[Action ("MaritalStatusSelection:")]
		void MaritalStatusSelection (Foundation.NSObject sender)
		{
			if(this._maritalStatusList.IndexOfSelectedItem == 0 || this._maritalStatusList.IndexOfSelectedItem == 1 ||
			   (this._maritalStatusList.IndexOfSelectedItem == 2 && this.taxEngine.IsChecked("NETFILE","L5522_2")) ||
			   (this.taxEngine.IsChecked("NETFILE","L5522_1") && !this.taxEngine.IsChecked("NETFILE","L5522_b")))
			{
				WizardController.SetBoxEnable(this._spouseInfoBox,true);
				// The linking question is asked only for a new return whose box is unticked and
				// where L5522_1 is not ticked. Otherwise the checkbox mirrors the engine's
				// IsLinkedReturns and is locked.
				if(this._isNewReturn && this._createLinkedReturn.State == 0 && !this.taxEngine.IsChecked("NETFILE","L5522_1"))
				{
					this.PromptForLinkingReturns();
				}
				else
				{
					this._createLinkedReturn.State = this.taxEngine.IsLinkedReturns? NSCellStateValue.On: NSCellStateValue.Off;
					this._createLinkedReturn.Enabled = false;
				}
				
			}
			else
			{
				this._createLinkedReturn.Enabled = false;
				this._createLinkedReturn.State = NSCellStateValue.Off;
				WizardController.SetBoxEnable(this._spouseInfoBox,false);
				this._spouseNonRes.State = 0;
				this._firstNameTxt.StringValue = this._lastNameTxt.StringValue = this._yearTxt.StringValue = "";
				this._monthList.SelectItem(-1);
				this._dayList.SelectItem(-1);
				this._sin1Txt.StringValue = this._sin2Txt.StringValue = this._sin3Txt.StringValue = "";
				// Calling MaritalStatusChanged here opens the modal status dialog right away, with
				// a null sender.
				this.MaritalStatusChanged(null);
			}
			this.ValidatePartnerLinkedPage();
		}
		
		[Action ("MonthSelection:")]
		void MonthSelection (Foundation.NSObject sender)
		{
			this.ValidatePartnerLinkedPage();
		}
		
		[Action ("Sin1Change:")]
		void Sin1Change (Foundation.NSObject sender)
		{
			this.ValidatePartnerLinkedPage();
		}
		
		[Action ("Sin2Change:")]
		void Sin2Change (Foundation.NSObject sender)
		{
			this.ValidatePartnerLinkedPage();
		}
		
		[Action ("Sin3Change:")]
		void Sin3Change (Foundation.NSObject sender)
		{
			this.ValidatePartnerLinkedPage();
		}
		
		[Action ("SpouseNonResident:")]
		void SpouseNonResident (Foundation.NSObject sender)
		{
			this.ValidatePartnerLinkedPage();
		}
		
		/// <summary>
		/// Swaps the two colour wells; the first colour is saved as an RGB string because its well
		/// is overwritten before the second one is set.
		/// </summary>
		[Action ("SwapColors:")]
		void SwapColors (Foundation.NSObject sender)
		{
			string aStr = Utilities.GetRGBString(this._colorTheme1.Color);
			this._colorTheme1.Color = this._colorTheme2.Color;
			this._colorTheme2.Color = Utilities.GetNSColor(aStr);
		}
		
		[Action ("YearChange:")]
		void YearChange (Foundation.NSObject sender)
		{
			this.ValidatePartnerLinkedPage();
		}
		/// <summary>
		/// Disposes each outlet and sets it to null; after this, any handler above would meet null
		/// controls.
		/// </summary>
		private void ReleaseDesignerOutlets()
		{
			if (_colorInstLbl != null) {
				_colorInstLbl.Dispose ();
				_colorInstLbl = null;
			}
			if (_colorModSpouseLbl != null) {
				_colorModSpouseLbl.Dispose ();
				_colorModSpouseLbl = null;
			}
			if (_colorModYoursLbl != null) {
				_colorModYoursLbl.Dispose ();
				_colorModYoursLbl = null;
			}
			if (_colorThemeBox != null) {
				_colorThemeBox.Dispose ();
				_colorThemeBox = null;
			}
			if (_createLinkedReturn != null) {
				_createLinkedReturn.Dispose ();
				_createLinkedReturn = null;
			}
			if (_dayLbl != null) {
				_dayLbl.Dispose ();
				_dayLbl = null;
			}
			if (_dayList != null) {
				_dayList.Dispose ();
				_dayList = null;
			}
			if (_dobBox != null) {
				_dobBox.Dispose ();
				_dobBox = null;
			}
			if (_firstNameLbl != null) {
				_firstNameLbl.Dispose ();
				_firstNameLbl = null;
			}
			if (_firstNameTxt != null) {
				_firstNameTxt.Dispose ();
				_firstNameTxt = null;
			}
			if (_lastNameLbl != null) {
				_lastNameLbl.Dispose ();
				_lastNameLbl = null;
			}
			if (_lastNameTxt != null) {
				_lastNameTxt.Dispose ();
				_lastNameTxt = null;
			}
			if (_maritalStatusBox != null) {
				_maritalStatusBox.Dispose ();
				_maritalStatusBox = null;
			}
			if (_maritalStatusChange != null) {
				_maritalStatusChange.Dispose ();
				_maritalStatusChange = null;
			}
			if (_maritalStatusList != null) {
				_maritalStatusList.Dispose ();
				_maritalStatusList = null;
			}
			if (_monthLbl != null) {
				_monthLbl.Dispose ();
				_monthLbl = null;
			}
			if (_monthList != null) {
				_monthList.Dispose ();
				_monthList = null;
			}
			if (_SelectMaritalStatusLbl != null) {
				_SelectMaritalStatusLbl.Dispose ();
				_SelectMaritalStatusLbl = null;
			}
			if (_sin1Txt != null) {
				_sin1Txt.Dispose ();
				_sin1Txt = null;
			}
			if (_sin2Txt != null) {
				_sin2Txt.Dispose ();
				_sin2Txt = null;
			}
			if (_sin3Txt != null) {
				_sin3Txt.Dispose ();
				_sin3Txt = null;
			}
			if (_SINLbl != null) {
				_SINLbl.Dispose ();
				_SINLbl = null;
			}
			if (_spouseInfoBox != null) {
				_spouseInfoBox.Dispose ();
				_spouseInfoBox = null;
			}
			if (_spouseNonRes != null) {
				_spouseNonRes.Dispose ();
				_spouseNonRes = null;
			}
			if (_yearLbl != null) {
				_yearLbl.Dispose ();
				_yearLbl = null;
			}
			if (_yearTxt != null) {
				_yearTxt.Dispose ();
				_yearTxt = null;
			}
			if (_colorTheme1 != null) {
				_colorTheme1.Dispose ();
				_colorTheme1 = null;
			}
			if (_colorTheme2 != null) {
				_colorTheme2.Dispose ();
				_colorTheme2 = null;
			}
		}
		#endregion

    }
}
