/*
 * Sets up a per-return tax processor that subscribes to its engine manager's events, keeps track
 * of whether a spouse return is linked, and fills the return's summary row. The constructor turns
 * engine notification off while it wires handlers and seeds defaults, then restores the earlier
 * setting. Spouse figures are read through spouseEngMgr, which SetLinkOption refreshes when the
 * link changes. InitSummery drives the summary work: it counts dependants, picks one of three GST
 * credit charts, runs the child benefit calculation, then writes the rates and the quarterly GST
 * split. Deactivate later detaches the column-changed, end-loading and table-refresh handlers.
 */
using System;
using System.Collections.Specialized;
using System.Data;

using ZenleRex;

namespace ZenleRex.TaxEngine
{
	public abstract partial class TaxProcessor : T5013ProcessorBase
	{
		private int returnId;
		/// <summary>
		/// Set true by the constructor and false by Deactivate.
		/// </summary>
		private bool isActive;
		private string _taxYear;
		private bool _IsQuebecReturn;
		private bool _IsSinChanged;
		private int _oldSin;
		private bool _IsNewReturn;


        protected TaxEngineManager _spouseEngMgr;
		protected bool IsLinked;
		private TaxApplication.ProcessEndLoadingEventHandler endLoadingHandler;
        private TaxEngineManager.ProcessColumnChangedEventHandler columnChangedHandler;
        private TaxEngineManager.ProcessTableRefreshEventHandler tableRefreshEventHandler;
		private TaxEngineManager.StartRefreshReturnEventHandler startRefreshReturnEventHandler;
		private TaxEngineManager.EndRefreshReturnEventHandler endRefreshReturnEventHandler;
        protected double Fitness500LimitAmount;
        protected double Art500LimitAmount;
		
		public TaxProcessor(TaxEngineManager currentEngineMgr,int returnId):base(currentEngineMgr)
		{
			isActive = true;
			_IsSinChanged = false;
			// Stays -1 until a caller assigns OldSIN.
			_oldSin = -1;
			_IsNewReturn = true;
			// don't do anything during constructor
			bool notified = currentEngineMgr.DisableNotification;
			currentEngineMgr.DisableNotification = true;
			try
			{
				// engMgr must be assigned before SetLinkOption, which reads engMgr.SpouseReturnId
				// and engMgr.SpouseEngineMgr.
				this.engMgr = currentEngineMgr;
				// decide which taxpayer is growed own
				SetLinkOption();
				engMgr.ProcessLinkChanged +=  new TaxEngineManager.ProcessLinkChangedHandler(engMgr_ProcessLinkChanged); // register event handeler to respond when SIN# changed
				// The delegates are kept in fields so that Deactivate can remove the same
				// instances that were added here.
				columnChangedHandler = new TaxEngineManager.ProcessColumnChangedEventHandler(ValueChangedCallBack);
				endLoadingHandler = new TaxApplication.ProcessEndLoadingEventHandler(EndLoadingCallBack);
                tableRefreshEventHandler = new TaxEngineManager.ProcessTableRefreshEventHandler(engMgr_ProcessTableRefresh);
				startRefreshReturnEventHandler = new TaxEngineManager.StartRefreshReturnEventHandler(engMgr_StartRefreshReturn);
				endRefreshReturnEventHandler = new TaxEngineManager.EndRefreshReturnEventHandler(engMgr_EndRefreshReturn);

				engMgr.StartRefreshReturn +=  startRefreshReturnEventHandler;
				engMgr.EndRefreshReturn += endRefreshReturnEventHandler;
				engMgr.ProcessColumnChanged +=  columnChangedHandler; // register event handeler to respond when column changed
				TaxApplication.ProcessEndLoading +=  endLoadingHandler; // register event handeler to respond when return loading had been done
                engMgr.ProcessTableRefresh += tableRefreshEventHandler; // register event handeler to respond when return need to update table form side such as Profile table etc...

				this.returnId = returnId;
				// Every province except YT starts with Line432 at zero.
				if (!this.ProvSymbol.Equals("YT"))
				{
					userTaxResult.Line432 = 0.0;
				}
				_taxYear = Convert.ToString(TaxEngineManager.TAX_YEAR);
				_IsQuebecReturn = ProvSymbol.Equals("QC");
				FWS.Line235_16 = FWSLine235_16;
				FWS.Line316_1 = FWSLine316_1;
				FWS.Line316_3 = FWSLine316_3;
				FWS.Line452_12 = FWSLine452_12;
                
				// Seeds the T1135 row with an indicator and a period covering the whole tax year;
				// if TAX_YEARST were "2016", from would be "20160101" and to "20161231".
				engMgr.SetData("T1135", "id_ind", "Yes");
				engMgr.SetData("T1135", "from", TaxEngineManager.TAX_YEARST + "0101");
				engMgr.SetData("T1135", "to", TaxEngineManager.TAX_YEARST + "1231");
				// Runs last, after every field above has been given its starting value.
				InitFieldsRelations();
				
			}
			finally
			{
				currentEngineMgr.DisableNotification = notified;
			}
		}

		/// <summary>
		/// Calls SetLinkOption again whenever the cached manager is null. With no spouse return it
		/// stays null, so callers such as SPValue need the return to be linked.
		/// </summary>
		protected  TaxEngineManager spouseEngMgr
        {
            get
            {
                if (_spouseEngMgr == null)
                {
                    SetLinkOption();
                }
                return _spouseEngMgr;
            }
        }

        private void engMgr_ProcessLinkChanged()
        {
            SetLinkOption();
        }

        /// <summary>
        /// A SpouseReturnId of -1 means the return is unlinked. When it is linked, the spouse
        /// manager and the spouse's UserFederalTax row at this processor's rowId are cached;
        /// otherwise the cached manager is cleared.
        /// </summary>
        public void SetLinkOption()
        {
            //  ================================================================
            //  do it here for the future usage
            InitMarriedStatus();

            if (engMgr.SpouseReturnId != -1)
            {
                IsLinked = true;
                _spouseEngMgr = engMgr.SpouseEngineMgr;
                spUserFederalTax = _spouseEngMgr.DataCache.UserFederalTax.Rows[this.rowId] as TaxDataRep.UserFederalTaxRow;
            }
            else
            {
                IsLinked = false;
                _spouseEngMgr = null;
            }
        }

        /// <summary>
        /// Reads a spouse value through spouseEngMgr, so it depends on the return being linked.
        /// </summary>
        protected double SPValue(String tab, String col)
        {
            return spouseEngMgr.GetValue(tab, col);
        }

        protected double SPValue(String tab, String col, int row)
        {
            return spouseEngMgr.GetValue(tab, col, row);
        }
		
		public abstract void ClaimCredits(bool claim);

        public virtual void ClaimProvincialCredits(bool claim) { }

        /// <summary>
        /// This base form produces an empty string; subclasses do the provincial work through the
        /// abstract members below.
        /// </summary>
        public override string ProcessForm()
        {
            return "";
        }
		
		protected bool ClaimSpouseAmount = true;
		public abstract bool HandleProvincialTax(string tableName);

        public abstract void ProcessProvincialTax();

        public abstract void ClaimProvSpousalCredits(bool claim);

		private bool _isNewEmmigrant = false;
		/// <summary>
		/// Removes three of the handlers added in the constructor and marks the processor inactive.
		/// </summary>
		public void Deactivate()
		{
            engMgr.ProcessColumnChanged -= columnChangedHandler;
			TaxApplication.ProcessEndLoading -= endLoadingHandler;
            engMgr.ProcessTableRefresh -= tableRefreshEventHandler;
			isActive = false;
		}

		public bool SinChanged{
			get{return _IsSinChanged; } 
			set{_IsSinChanged = value; }
		}

		public int OldSIN{
			get{return _oldSin; } 
			set{_oldSin = value; }
		}

		public bool NewReturn{
			get{return _IsNewReturn; } 
			set{_IsNewReturn = value ; }
		}

		/// <summary>
		/// By default the column and row are ignored and only the table name is passed on.
		/// </summary>
		public virtual bool HandleProvincialTax(String tableName, String colName, int row){
			return HandleProvincialTax(tableName);
		}
		
		private bool _avoidInfiniteLoop;

		public virtual void ClearInputFields()
		{
			userTaxResult.Line432 = 0.0;
		}
   
		private double _pensionTax;
		private double _t4ARCAPensionTax;
   
		private double L144Ind;
   
		private bool _calledRecursively;
		private double _usedNetIncome;

		private bool ClaimingEligibleDependant;

		bool _isUseRC381;
		bool _skipT1032Processing;

		protected bool ClaimingT778Credit;

		private void InitSummery()
		{
			TaxDataRep.ProfileIncY1Row k1p1 =  (TaxDataRep.ProfileIncY1Row)((engMgr.DataCache.ProfileIncY1.Rows != null && engMgr.DataCache.ProfileIncY1.Rows.Count >= 1)?engMgr.DataCache.ProfileIncY1.Rows[0]:null);
			TaxDataRep.ProfileIncY1Row k1p2 =  (TaxDataRep.ProfileIncY1Row)((engMgr.DataCache.ProfileIncY1.Rows != null && engMgr.DataCache.ProfileIncY1.Rows.Count >= 2)?engMgr.DataCache.ProfileIncY1.Rows[1]:null);
			// The as-cast yields null only when the row is not a SummeryRow; in that case the
			// method returns before writing anything.
			TaxDataRep.SummeryRow sum = engMgr.DataCache.Summery.Rows[rowId] as TaxDataRep.SummeryRow;
			
			bool isLinked = engMgr.IsLinkedReturns;
			if(sum == null)
			{
				return;
			}
			if(k1p1 != null)
				k1p1.Prof = k1p1.Line135 + k1p1.Line137 + k1p1.Line139 + k1p1.Line141 + k1p1.Line143;
			if(k1p2 != null)
				k1p2.Prof = k1p2.Line135 + k1p2.Line137 + k1p2.Line139 + k1p2.Line141 + k1p2.Line143;

			if(k1p1 != null)
				k1p1.SocA = k1p1.Line144 + k1p1.Line145 + k1p1.Line146;
			if(k1p2 != null)
				k1p2.SocA = k1p2.Line144 + k1p2.Line145 + k1p2.Line146;
			
			
			// countOver18 counts dependants whose age is under 18. Each of them also adds to
			// count6 (under 6) or count17 (6 to 17), and to countDisabled when infirm is "2".
			int countOver18 = 0;
			int count17 = 0;
			int count6 = 0;
			int countDisabled = 0;
			foreach(System.Data.DataRow dr in engMgr.DataCache.Dependant.Rows)
			{
				TaxDataRep.DependantRow dependant = dr as TaxDataRep.DependantRow;
				// Only an 8-character dob with no addr is counted. Age is TAX_YEAR minus the first
				// four digits and ignores the month, so "20110305" with TAX_YEAR 2016 gives 5,
				// which goes to count6.
				if(!dependant.IsdobNull() && dependant.dob.Length == 8)
				{
					if(dependant.IsaddrNull() || dependant.addr.Length == 0)
					{
						int year = Convert.ToInt32(dependant.dob.Substring(0,4));
						int age = TaxEngineManager.TAX_YEAR - year;
						if(age < 18)
						{
							countOver18++;
							if(!dependant.IsinfirmNull() && dependant.infirm.Equals("2"))
								countDisabled++;
							if(age < 6)
								count6++;
							else
								count17++;
						}
					}
				}
			}
			// All three GST charts are cleared when the user is under 18 or GSTCredit is missing
			// or not "GstYes".
			if(this.UserAge() < 18 || userInfo.IsGSTCreditNull() || !userInfo.GSTCredit.Equals("GstYes"))
			{
				ClearGSTClaim();
			}
			else
			{
				// Chart 1 is used for a married user whose L5527_1 does not start with "Y", chart
				// 2 when there are no counted children, and chart 3 otherwise.
				if(IsMaried && (Netfile.IsL5527_1Null() || !Netfile.L5527_1.StartsWith("Y")))
				{
					DoGstChart1(countOver18);
				}
				else if(countOver18 == 0)
				{
					DoGstChart2(countOver18);
				}
				else
				{
					DoGstChart3(countOver18);
				}
			}
			// This return computes the child benefit when it is not linked or MyIncMoreSpInc is
			// false; otherwise its own CCB lines are zeroed and the spouse's summary amounts are
			// used.
			if(!isLinked || !MyIncMoreSpInc)
			{
				DoCCB(count6,count17,countDisabled);
				sum.LCCTBS = 0.0;
				sum.LROVS = 0.0;
				if(ProvSymbol.Equals("AB"))
				{
					// CHMON is the monthly figure. Alberta leaves LROV out, so LCCTB 6000 with
					// LROV 120 gives 500 in AB and 510 elsewhere.
					sum.CHMON = (sum.LCCTB + sum.LNCBS + sum.LCDB) / 12;
				}
				else
				{
					sum.CHMON = (sum.LCCTB + sum.LNCBS + sum.LCDB + sum.LROV) / 12;
				}
			}
			else
			{
				TaxDataRep.CCBRow ccb = engMgr.DataCache.CCB.Rows[rowId] as TaxDataRep.CCBRow;
				ccb.Line4 = ccb.Line6 = ccb.Line7 = ccb.Line8 = ccb.Line10 = ccb.Line11 = ccb.Line12 = ccb.Line13 = 0.0;
				sum.LCCTB = 0.0;
				sum.LROV = 0.0;
				
				if(isLinked)
				{
					sum.LCCTBS = spouseEngMgr.GetValue(spouseEngMgr.DataCache.Summery,"LCCTB");
					sum.LROVS = spouseEngMgr.GetValue(spouseEngMgr.DataCache.Summery,"LROV");
					sum.CHMON = (sum.LCCTBS + sum.LNCBSS + sum.LCDBS + sum.LROVS) / 12;
				}
				else
				{
					sum.LCCTBS = 0.0;
					sum.LNCBSS = 0.0;
					sum.LCDBS = 0.0;
					sum.LROVS = 0.0;
				}
				
			}
			
			sum.MyName = userInfo.FirstName;
			// A Line260 of zero or less gives a rate of 0 and avoids dividing by zero; for
			// example, 9000 tax on 60000 gives 15.
			if(userTaxableIncome.Line260 > 0.0)
				userTaxResult.AvrRate = userTaxResult.Line435 / userTaxableIncome.Line260 * 100.0;
			else
				userTaxResult.AvrRate = 0.0;
			userTaxResult.MrgRate = MarginalRate(userTaxableIncome.Line260);

			// On a linked return the spouse's rates, GST choice and amounts are copied for
			// side-by-side display; otherwise fixed placeholders are written.
			if(isLinked)
			{
				TaxEngineManager eng = engMgr.SpouseEngineMgr;
				
				sum.SpName = userInfo.SpouseFirstName;
				sum.MrgRateS = eng.GetValue(eng.DataCache.UserTaxResult,"MrgRate");
				sum.AvgRateS = eng.GetValue(eng.DataCache.UserTaxResult,"AvrRate");
				sum.GST_S = eng.GetString(eng.DataCache.UserInfo,"GSTCredit");
				sum.LGSTS = eng.GetValue(eng.DataCache.Summery,"LGST");
				sum.LCCTBS = eng.GetValue(eng.DataCache.Summery,"LCCTB");
			}
			else
			{
				sum.SpName = "N/A";
				sum.MrgRateS = 0.0;
				sum.AvgRateS = 0.0;
				sum.GST_S = "";
				sum.LGSTS = 0.0;
				sum.LCCTBS = 0.0;
			}
			// When the user's own LGST is zero, the spouse's LGSTS is used. Under 25 the whole
			// amount goes to July; otherwise each of the four payments is DolMultiply(amt, 0.25).
			double amt = sum.LGST;
			if(Zero(amt))
				amt = sum.LGSTS;
			if(amt < 25)
			{
				sum.July = amt;
				sum.Oct = 0;
				sum.Jan = 0;
				sum.Apr = 0;
			}
			else
			{
				sum.July = DolMultiply(amt,0.25);
				sum.Oct = DolMultiply(amt,0.25);
				sum.Jan = DolMultiply(amt,0.25);
				sum.Apr = DolMultiply(amt,0.25);
			}
		}
		/// <summary>
		/// Brackets come from userFederalTax Line3_2 to Line3_5 and the result is a percentage. An
		/// income above Line3_3 but at or below Line3_4 returns 26, and anything above Line3_5
		/// returns 33.
		/// </summary>
		protected virtual double MarginalRate(double netinc)
		{
			TaxDataRep.UserFederalTaxRow t = userFederalTax;
			if(netinc <= t.Line3_2)
				return 15;
			if(netinc <= t.Line3_3 && netinc > t.Line3_2)
				return 20.5;
			if(netinc <= t.Line3_4 && netinc > t.Line3_3)
				return 26;
			if(netinc <= t.Line3_5 && netinc > t.Line3_4)
				return 29;
			return 33;
		}

		private void ClearGSTClaim()
		{
			ClearGSTClaim1();
			ClearGSTClaim2();
			ClearGSTClaim3();
		}

		private void ClearGSTClaim1()
		{
			TaxDataRep.GSTC1Row dr = engMgr.DataCache.GSTC1.Rows[rowId] as TaxDataRep.GSTC1Row;
			if(dr == null)
				return;
			dr.Line3 = 0.0;
			dr.Line4 = 0.0;
			dr.Line5 = 0.0;
			dr.Line6 = 0.0;
			dr.Line7 = 0.0;
			dr.Line8 = 0.0;
			dr.Line10 = 0.0;
			dr.Line12 = 0.0;
			dr.Line13 = 0.0;
		}

		private void ClearGSTClaim2()
		{
			TaxDataRep.GSTC2Row dr = engMgr.DataCache.GSTC2.Rows[rowId] as TaxDataRep.GSTC2Row;
			if(dr == null)
				return;
			dr.Line2 = 0.0;
			dr.Line4 = 0.0;
			dr.Line6 = 0.0;
			dr.Line7 = 0.0;
			dr.Line8 = 0.0;
			dr.Line9 = 0.0;
			dr.Line10 = 0.0;
			dr.Line11 = 0.0;
			dr.Line12 = 0.0;
			dr.Line14 = 0.0;
			dr.Line16 = 0.0;
			dr.Line17 = 0.0;
		}
		
		/// <summary>
		/// This clears the chart 3 row.
		/// </summary>
		private void ClearGSTClaim3()
		{
			TaxDataRep.GSTC3Row dr = engMgr.DataCache.GSTC3.Rows[rowId] as TaxDataRep.GSTC3Row;
			if(dr == null)
				return;
			dr.Line3 = 0.0;
			dr.Line5 = 0.0;
			dr.Line6 = 0.0;
			dr.Line7 = 0.0;
			dr.Line8 = 0.0;
			dr.Line9 = 0.0;
			dr.Line11 = 0.0;
			dr.Line13 = 0.0;
			dr.Line14 = 0.0;
		}
		/// <summary>
		/// The other two charts are cleared so that only one chart holds figures. Line4 is 280 +
		/// 280 + 147 per child, so 2 children give 854. Line4 is reduced by 5% of the Line8 income
		/// above 36429, and the result goes to Summery LGST.
		/// </summary>
		private void DoGstChart1(int count)
		{
			TaxDataRep.GSTC1Row gst = engMgr.DataCache.GSTC1.Rows[rowId] as TaxDataRep.GSTC1Row;
			if(gst == null)
				return;
			ClearGSTClaim2();
			ClearGSTClaim3();
			gst.Line1 = 280;
			gst.Line2 = 280;
			gst.Line3_1 = count;
			gst.Line3 = count * 147;
			gst.Line4 = gst.Line1 + gst.Line2 + gst.Line3;
			// Family income is the user's Line236 less S3Line124Offset and RC310, plus the
			// spouse's net income less L5230.
			gst.Line5 = Sub(this.GetValue(engMgr.DataCache.UserNetIncome,"Line236"), S3Line124Offset + P479.RC310)
				+Sub(this.GetValue(engMgr.DataCache.UserInfo,"SpouceNetIncome"),Netfile.L5230);
			gst.Line6 = userIncome.Line117 + userInfo.SpouceUCCB;
			gst.Line7 = userInfo.SpouceUCCR + userNetIncome.Line213;
			gst.Line8 = gst.Line5 - gst.Line6 + gst.Line7;
			// Adjusted income is floored at zero before the threshold is applied.
			if(gst.Line8 < 0) gst.Line8 = 0;
			gst.Line9 = 36429;
			gst.Line10 = Sub(gst.Line8,gst.Line9);
			gst.Line12 = gst.Line10 * 0.05;
			gst.Line13 = Sub(gst.Line4,gst.Line12);
			SetValue("Summery","LGST",gst.Line13);
		}
		
		/// <summary>
		/// Chart 2 has no children. Line7 is 2% of income above 9073, capped at 147; Line2 15073
		/// gives Line4 6000 and Line7 120, so Line8 is 400 before the 5% income reduction.
		/// </summary>
		private void DoGstChart2(int count)
		{
			TaxDataRep.GSTC2Row gst = engMgr.DataCache.GSTC2.Rows[rowId] as TaxDataRep.GSTC2Row;
			if(gst == null)
				return;
			ClearGSTClaim1();
			ClearGSTClaim3();
			gst.Line1 = 280;
			gst.Line2 = Sub(this.GetValue(engMgr.DataCache.UserNetIncome,"Line236"),S3Line124Offset);
			gst.Line3 = 9073;
			gst.Line4 = Sub(gst.Line2 , gst.Line3);
			gst.Line6 = gst.Line4 * 0.02;
			gst.Line7 = gst.Line6;
			if(gst.Line7 > 147) gst.Line7 = 147;
			gst.Line8 = gst.Line1 + gst.Line7;
			gst.Line9 = gst.Line2;
			gst.Line10 = userIncome.Line117;
			gst.Line11 = userNetIncome.Line213;
			gst.Line12 = gst.Line9 - gst.Line10 + gst.Line11;
			if(gst.Line12 < 0) gst.Line12 = 0;
			gst.Line13 = 36429;
			gst.Line14 = Sub(gst.Line12,gst.Line13);
			gst.Line16 = gst.Line14 * 0.05;
			gst.Line17 = Sub(gst.Line8,gst.Line16);
			SetValue("Summery","LGST",gst.Line17);
		}
		
		/// <summary>
		/// The first child is counted at Line4's 147 and the others at Line3, so 3 children give
		/// 280 + 280 + 294 + 147 = 1001 before the 5% reduction on income above 36429.
		/// </summary>
		private void DoGstChart3(int count)
		{
			TaxDataRep.GSTC3Row gst = engMgr.DataCache.GSTC3.Rows[rowId] as TaxDataRep.GSTC3Row;
			if(gst == null)
				return;
			ClearGSTClaim1();
			ClearGSTClaim2();
			gst.Line1 = 280;
			gst.Line2 = 280;
			gst.Line3_1 = count-1;
			gst.Line3 = (count - 1) * 147;
			gst.Line4 = 147;
			gst.Line5 = gst.Line1 + gst.Line2 + gst.Line3 + gst.Line4;
			gst.Line6 = Sub(this.GetValue(engMgr.DataCache.UserNetIncome,"Line236"),S3Line124Offset + P479.RC310);
			gst.Line7 = userIncome.Line117;
			gst.Line8 = userNetIncome.Line213;
			gst.Line9 = gst.Line6 - gst.Line7 + gst.Line8;
			if(gst.Line9 < 0) gst.Line9 = 0;
			gst.Line11 = Sub(gst.Line9,36429);
			gst.Line13 = gst.Line11 * 0.05;
			gst.Line14 = Sub(gst.Line5,gst.Line13);
			SetValue("Summery","LGST",gst.Line14);
		}
		
		/// <summary>
		/// Unlike InitSummery, this counts every dependant with an 8-character dob, whatever its
		/// addr. It uses monthly band rates times 12, so one child aged 4 gives 113.08 * 12 =
		/// 1356.96.
		/// </summary>
		private double GetABValue()
		{
			int under7 = 0;
			int btwn7And11 = 0;
			int btwn12And15 = 0;
			int btwn16And17 = 0;
			foreach(System.Data.DataRow dr in engMgr.DataCache.Dependant.Rows)
			{
				TaxDataRep.DependantRow dependant = dr as TaxDataRep.DependantRow;
				if(!dependant.IsdobNull() && dependant.dob.Length == 8)
				{

					int year = Convert.ToInt32(dependant.dob.Substring(0,4));
					int age = TaxEngineManager.TAX_YEAR - year;
					if(age < 7)
						under7++;
					else if(age < 12)
						btwn7And11++;
					else if(age < 16)
						btwn12And15++;
					else if(age < 18)
						btwn16And17++;
				}
			}
			return (under7*113.08 + btwn7And11 * 120.75 + btwn12And15*135.08+btwn16And17*143.16)*12;

		}
		/// <summary>
		/// The base is 124.17 a month per child, with the Alberta bands replacing it, plus 8.67 a
		/// month for each child past two. It is reduced by 2% of family income above 44701, or 4%
		/// with more than one child, and written to LCCTB.
		/// </summary>
		private void DoCCTB(int count)
		{
			double v3 = count * 124.17 * 12;
			if(ProvSymbol.Equals("AB"))
				v3 = GetABValue();
			double v4 = 0;
			if(count > 2)
				v4 = (count - 2) * 8.67 * 12;

			double v5 = v3 + v4;

			double totalIncome = 
				this.GetValue(engMgr.DataCache.UserNetIncome,"Line236")
				+this.GetValue(engMgr.DataCache.UserInfo,"SpouceNetIncome");

			double v8 = 44701;
			double v11 = Sub(totalIncome,v8);
			double v13 = DolMultiply(v11 , 0.02);
			if(count > 1) v13 = DolMultiply(v11,0.04);
			double val3 = Sub(v5,v13);
			SetValue("Summery","LCCTB",val3);
		}
		/// <summary>
		/// The base grows with the number of children, and the income reduction rate rises from
		/// 0.122 to 0.23 with two children and 0.333 with three or more. The reduction applies to
		/// family income above 26358, and the result is written to LNCBS.
		/// </summary>
		private void DoNCB(int count)
		{
			double v3 = 0;
			double coeff = 0.122;
			if(count > 0)
				v3 = 2309.64;

			double v4 = 0;
			if(count > 1)
			{
				v4 = 2040;
				coeff = 0.23;
			}
			double v5 = 0;
			if(count > 2)
			{
				v5 = (count - 2) * 162 * 12;
				coeff = 0.333;
			}

			double v9 = v3 + v4 + v5;
			
			double totalIncome = 
				this.GetValue(engMgr.DataCache.UserNetIncome,"Line236")
				+this.GetValue(engMgr.DataCache.UserInfo,"SpouceNetIncome");

			double v8 = 26358;
			double v11 = Sub(totalIncome,v8);
			double v12 = DolMultiply(v11,coeff);
			double val3 = Sub(v9,v12);
			SetValue("Summery","LNCBS",val3);
		}

		/// <summary>
		/// 227.5 a month per disabled child, reduced by 2% of family income above 45260 (4% with
		/// two or more), written to LCDB.
		/// </summary>
		private void DoCDB(int countDisabled)
		{
			double v4 = countDisabled * 227.5 * 12;
			
			double totalIncome = 
				this.GetValue(engMgr.DataCache.UserNetIncome,"Line236")
				+this.GetValue(engMgr.DataCache.UserInfo,"SpouceNetIncome");

			
			double v11 = Sub(totalIncome,45260);
			double v13 = DolMultiply(v11 , 0.02);
			if(countDisabled > 1) v13 = DolMultiply(v11,0.04);
			double val3 = Sub(v4,v13);
			SetValue("Summery","LCDB",val3);
		}
		
		/// <summary>
		/// Family income adds Line213 and Line232_9 to each spouse's net income and removes Line117
		/// and Line125, or the spouse's UCCB and RDSP income. The base is 6400 per child under 6
		/// and 5400 per child aged 6 to 17.
		/// </summary>
		private void DoCCB(int count6,int count17,int countDisabled)
		{
			TaxDataRep.CCBRow ccb = engMgr.DataCache.CCB.Rows[rowId] as TaxDataRep.CCBRow;
			TaxDataRep.SummeryRow sum = engMgr.DataCache.Summery.Rows[rowId] as TaxDataRep.SummeryRow;
			double totalIncome = Sub(
				userNetIncome.Line236
				+userNetIncome.Line213
				+userNetIncome.Line232_9,
				userIncome.Line117
				+userIncome.Line125);
			         
			double spTotalIncome = Sub(
				userInfo.SpouceNetIncome
				+userInfo.SpouceUCCR
				+userInfo.SpouceRDSPR,
				userInfo.SpouceUCCB
				+userInfo.SpouceRDSPI);
			         
			double totalInc = totalIncome + spTotalIncome;
			
			ccb.Line1_1 = 6400;
			ccb.Line2_1 = 5400;
			
			ccb.Line5 = 30000;
			double v8 = 35000;
			
			ccb.Line9 = 65000;
			ccb.Line14_1 = 2700;
			ccb.Line14_2 = countDisabled; 
			ccb.Line16 = 65000;
			
			ccb.Line1_2 = count6;
			
			ccb.Line2_2 = count17;
			ccb.Line1 = ccb.Line1_1 * ccb.Line1_2;
			ccb.Line2 = ccb.Line2_1 * ccb.Line2_2;
			ccb.Line3 = ccb.Line1 + ccb.Line2;
			int v1 = count6 + count17;
			// With no children, or a family income of at most 30000, the first reduction is zero.
			if (v1 == 0)
			{
				ccb.Line8 = ccb.Line10 = ccb.Line11 = ccb.Line12 = ccb.Line13 = ccb.Line6 = ccb.Line7 = ccb.Line4 = 0.0;
			}
			else if (totalInc <= ccb.Line5)
			{
				ccb.Line8 = ccb.Line10 = ccb.Line11 = ccb.Line12 = ccb.Line6 = ccb.Line7 = ccb.Line4 = 0.0;
			}
			else
			{
				ccb.Line8 = 0.0;
				ccb.Line10 = 0.0;
				ccb.Line11 = 0.0;
				ccb.Line4 = totalInc;
				// The first reduction covers income between 30000 and 65000, capped at a 35000
				// band. The rate is 7%, 13.5%, 19% or 23% by child count, so one child with 50000
				// income gives DolMultiply(20000, 0.07).
				ccb.Line6 = Sub(ccb.Line4, ccb.Line5);
				if (ccb.Line6 > v8)
					ccb.Line6 = v8;
				if (v1 == 1)
					ccb.Line7 = DolMultiply(ccb.Line6, 0.07);
				else if (v1 == 2)
					ccb.Line7 = DolMultiply(ccb.Line6, 0.135);
				else if (v1== 3)
					ccb.Line7 = DolMultiply(ccb.Line6, 0.19);
				else
					ccb.Line7 = DolMultiply(ccb.Line6, 0.23);
			}
			
			// The second reduction applies to income above 65000 at 3.2%, 5.7%, 8% or 9.5% by
			// child count, and adds to Line12.
			if (totalInc > ccb.Line16)
			{
				ccb.Line8 = totalInc;
				ccb.Line10 = Sub(ccb.Line8, ccb.Line9);
				if (v1 == 1)
					ccb.Line11 = DolMultiply(ccb.Line10, 0.032);
				else if (v1 == 2)
					ccb.Line11 = DolMultiply(ccb.Line10, 0.057);
				else if (v1 == 3)
					ccb.Line11 = DolMultiply(ccb.Line10, 0.08);
				else
					ccb.Line11 = DolMultiply(ccb.Line10, 0.095);
			}
			ccb.Line12 = ccb.Line7 + ccb.Line11;
			ccb.Line13 = Sub(ccb.Line3, ccb.Line12);
			// The disability part is 2700 per disabled child, reduced by 3.2% for one or 5.7% for
			// more of the income above 65000. With none, the lines are zeroed and Line19 comes
			// from a Line14 of 0.
			ccb.Line14 = ccb.Line14_1 * ccb.Line14_2;
			ccb.Line15 = totalInc;
			ccb.Line17 = Sub(ccb.Line15, ccb.Line16);
			if (countDisabled == 0)
			{
				ccb.Line15 = ccb.Line19 = ccb.Line18 = 0.0;
			}
			else if (countDisabled == 1)
			{
				
				ccb.Line18 = DolMultiply(ccb.Line17, 0.032);
				
			}
			else
			{
				
				ccb.Line18 = DolMultiply(ccb.Line17, 0.057);
				
			}
			ccb.Line19 = Sub(ccb.Line14, ccb.Line18);
			ccb.Line20 = ccb.Line13 + ccb.Line19;
			double val4 = ccb.Line20;
			// The combined yearly benefit is written to LCCTB, and Line21 holds one twelfth of it.
			sum.LCCTB = val4;
			ccb.Line21 = ccb.Line20 / 12;
		}
		
		/// <summary>
		/// Per-child amounts of 736, 669, 401 and 134 apply to the first four children. The total
		/// is capped at 8% of Line101 plus spouse income above 2760, itself at most 1940, then
		/// reduced by 4% of family income above 35916. Two children give 1405; income 20000 caps it
		/// at 1379.2.
		/// </summary>
		private double DoABProv(int count)
		{
			double v3 = 0;
			
			double income = userIncome.Line101
				+this.GetValue(engMgr.DataCache.UserInfo,"SpouceNetIncome");
			
			double totalIncome = 
				this.GetValue(engMgr.DataCache.UserNetIncome,"Line236")
				+this.GetValue(engMgr.DataCache.UserInfo,"SpouceNetIncome");


			if(count > 0)
				v3 = v3 + 736;
			if(count > 1)
				v3 = v3 + 669;
			if(count > 2)
				v3 = v3 + 401;
			if(count > 3)
				v3 = v3 + 134;


			double v4 = Sub(income,2760)*0.08;
			if(v4 > 1940) 
				v4 = 1940;
			if(v3 > v4)
				v3 = v4;
			double v11 = Sub(totalIncome,35916)*0.04;
			return Sub(v3,v11);
		}

		private double DoBCProv(int count)
		{
			double val3 = 0;
			double v3 = 0;
			
			double income = userIncome.Line101
				+this.GetValue(engMgr.DataCache.UserInfo,"SpouceNetIncome");
			double totalIncome = 
				this.GetValue(engMgr.DataCache.UserNetIncome,"Line236")
				+this.GetValue(engMgr.DataCache.UserInfo,"SpouceNetIncome");

			// Returns zero unless income is above 10000 and family income is below 21480. After
			// that only children past two count, at 2.75 a month, so 4 children give 66.
			if(income <= 10000 || totalIncome >= 21480) return 0;

			if(count > 2)
				v3 = (count - 2) * 2.75 * 12;
			val3 = val3 + v3;
			return val3;

		}
		private void DoPROVChild(int count, int countDisabled)
		{
			double totalIncome = 
				this.GetValue(engMgr.DataCache.UserNetIncome,"Line236")
				+this.GetValue(engMgr.DataCache.UserInfo,"SpouceNetIncome");

			// Only AB and BC write LROV; other provinces leave the existing value.
			switch(ProvSymbol)
			{
				case "AB":
                    SetValue("Summery", "LROV", DoABProv(count));
					break;
				case "BC":
                    SetValue("Summery", "LROV", DoBCProv(count));
					break;
				default:
					break;
			}
		}
		private double _prorateFactor = -1.0;

		private string _startStr = "";
		private string _departStr = "";
		private string _bankruptStr = "";
		protected bool ClaimSpouseTransfer = true;

		/// <summary>
		/// These are distinct powers of two, so they can be combined as bits in one uint.
		/// </summary>
		private uint CN1 = 1;
		private uint CN2 = 2;
		private uint CN3 = 4;
		protected int CppMonths = 12;

		protected abstract void FixProvincialMed(int idx);

		/// <summary>
		/// No table, column or row is being processed until these are set.
		/// </summary>
		protected string ProcessingTableName = "";
		protected string ProcessingColName = "";
		protected int ProcessingRowId = -1;


		protected abstract double T1206LineCol2 {get;}
		protected abstract double T1206LineCol3 {set;}
		protected abstract double T1206LineCol4 {get;}
		protected abstract double T1206LineCol5 {get;}
		protected abstract double T1206LineCol6 {get;}
		protected abstract double T1206LineCol7 {get;}

		public abstract double Line5860 {get;set;}
        public abstract double Line5860Max { get;}
		private bool _ProvTaxHandlingNeeded;

		private bool _ProcessNetFederalTaxNeedHandling;

		// provide a processing layer to ensure we only call ProvinceTax after all fields in the finish return have been established.
		private bool _processingReturnRefresh;

		private System.Collections.Specialized.StringCollection _specialTabs;
		protected virtual void ComputeAlimony()
		{
		}
		/// <summary>
		/// Every Double and Int32 column in the three T1163 rows at rowId is set to zero, and
		/// columns of other types are left alone. All three rows must exist, since each row's Table
		/// is read. Afterwards the T1163P1 processor for row 0, if any, is run again.
		/// </summary>
		protected void ClearT1163()
		{
			TaxDataRep.T1163P1Row p1 = engMgr.DataCache.T1163P1.Rows[rowId] as TaxDataRep.T1163P1Row;
			TaxDataRep.T1163P2Row p2 = engMgr.DataCache.T1163P2.Rows[rowId] as TaxDataRep.T1163P2Row;
			TaxDataRep.T1163P3Row p3 = engMgr.DataCache.T1163P3.Rows[rowId] as TaxDataRep.T1163P3Row;
			
			foreach(System.Data.DataColumn col in p1.Table.Columns)
			{
				// The type is matched by its full name string, so only exactly System.Double and
				// System.Int32 columns are reset.
				if(col.DataType.ToString().Equals("System.Double"))
				{
					p1[col.ColumnName] = 0.0;
				}
				else if(col.DataType.ToString().Equals("System.Int32"))
				{
					p1[col.ColumnName] = 0;
				}
			}
			foreach(System.Data.DataColumn col in p2.Table.Columns)
			{
				if(col.DataType.ToString().Equals("System.Double"))
				{
					p2[col.ColumnName] = 0.0;
				}
				else if(col.DataType.ToString().Equals("System.Int32"))
				{
					p2[col.ColumnName] = 0;
				}
			}
			foreach(System.Data.DataColumn col in p3.Table.Columns)
			{
				if(col.DataType.ToString().Equals("System.Double"))
				{
					p3[col.ColumnName] = 0.0;
				}
				else if(col.DataType.ToString().Equals("System.Int32"))
				{
					p3[col.ColumnName] = 0;
				}
			}
			TaxFormProcessor  proc  =  this.engMgr.GetProcessor( "T1163P1", 0 );
			if(proc != null)
				proc.ProcessForm();
		}
    }
}
