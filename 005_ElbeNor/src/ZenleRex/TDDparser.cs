/*
 * Turns a tax data delivery response, of either the e-file or the netfile SOAP type, into one
 * TDDDataRep dataset per taxpayer. The constructor stores the response and runs Initialize at
 * once. The manifest is read first. It creates one TaxPayerData entry per line, holding the
 * taxpayer id, the result code and a dataset with one zeroed row per table. Each taxpayer's tax
 * data is then matched to its dataset through GetDataRep and filled by the summary, carry-over and
 * slip routines, plus the client routine for e-file only. Multi-row tables grow through AddRow,
 * which reuses the seeded row for index 0. Slip boxes without a table column are written to
 * LoadLogs through AddLog.
 */
using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Data;

using System.IO;

using ZenleRex;
using ZenleRex.TaxEngine;
using ZenleRex.TDD_SOAP;
using ZenleRex.TDD.Schema;



namespace ZenleRex
{
	/// <summary>
	/// All parsing happens inside the constructor; the public members only read the state it leaves
	/// behind.
	/// </summary>
	public class TDDparser
	{
		#region Private Variables

		/// <summary>
		/// True when built from EFileTaxDataDelivery; Initialize uses it to choose which of the two
		/// response fields to walk.
		/// </summary>
		private bool _isEfile;
		/// <summary>
		/// Each constructor sets one of these two fields and clears the other to null.
		/// </summary>
		private EFileTaxDataDelivery _craEfileResponse;
		private TaxDataDelivery _craNetfileResponse;

		/// <summary>
		/// One entry per manifest line, in manifest order; it stays null until InitManifest sees at
		/// least one line, and GetDataRep searches it by user_id.
		/// </summary>
		private TaxPayerData[] _taxPayers;
		/// <summary>
		/// Tax year copied from the manifest; it is set even when the manifest has no lines.
		/// </summary>
		private string _taxYear;
		#endregion

		#region Client Initializtion
		/// <summary>
		/// Builds a comma-separated list of code:amount pairs, one per refund set-off program. For
		/// example, two programs with amounts 120.50 and 30 give the first code, a colon and
		/// 120.50, then a comma, the second code, a colon and 30. The amount text comes from
		/// Convert.ToString, so its decimal separator follows the current culture. The caller must
		/// check RefundSetOffs for null first; an empty array yields an empty string.
		/// </summary>
		private void SetRefundSetoffProgramCode(ClientType craClient, TDDDataRep.ClientRow client)
		{
			string refundProgStr = "";

			// Iteration follows the array order, so the text keeps the order the service sent.
			foreach (RefundSetoffType rst in craClient.RefundSetOffs)
			{ 
				// The separator goes in before every entry but the first, so the list has no
				// leading or trailing comma.
				if (refundProgStr.Length != 0) refundProgStr += ",";
				decimal refundValue = rst.RefundSetoffProgramAmount;                
				refundProgStr += rst.RefundSetoffProgramCode.Value+":" + Convert.ToString(refundValue);
			}
			client.RefundSetoffProg_en = refundProgStr;
		}

        /// <summary>
        /// Returns an empty string for any progCode; the try block holds no statements, so the
        /// catch cannot run.
        /// </summary>
        public static string GetRefundSetoffProgramCode(string progCode)
        {
            string refundProg = "";
            try
            {
            }
            catch (Exception) { }
            return refundProg;
        }
		/// <summary>
		/// Copies the client-level details of an e-file response into the single Client row seeded
		/// by InitDataRep. HasData is raised to 1 as soon as any field carries information. The
		/// boolean indicators are written as Yes or No whenever they are specified, but only a true
		/// value marks the row as having data.
		/// </summary>
		private void InitClient(ClientType craClient, TDDDataRep dataRep)
		{
			// Row 0 exists because InitDataRep adds one row per table when the manifest is read.
			TDDDataRep.ClientRow client = dataRep.Client.Rows[0] as TDDDataRep.ClientRow;

			// Reset to empty so the comma test below compares against an empty string instead of
			// DBNull.
			client.DisabilityAmountEligibility = "";
			if (craClient.DisabilityEligibilities != null)
			{
				foreach (DisabilityAmountEligibilityCodeType disabilityCode in craClient.DisabilityEligibilities)
				{
					// HasData is raised for every listed code, including one that matches no case
					// below.
					client.HasData = 1;
					// Entries join with commas; for example, SELF followed by DEPENDENTS gives
					// SELF,DEP.
					if (!client.DisabilityAmountEligibility.Equals("")) client.DisabilityAmountEligibility += ",";
					switch (disabilityCode)
					{
						case DisabilityAmountEligibilityCodeType.DEPENDENTS:
							client.DisabilityAmountEligibility += "DEP";
							break;
						case DisabilityAmountEligibilityCodeType.SELF:
							client.DisabilityAmountEligibility += "SELF";
							break;
						case DisabilityAmountEligibilityCodeType.SPOUSECOMMONLAW:
							client.DisabilityAmountEligibility += "SPOUSE";
							break;
						default:
							break;
					}
				}
			}
            // The three set-off codes pick English and French notice texts. A specified code that
            // matches none of them still marks the row as having data but leaves both texts
            // untouched.
            if (craClient.RefundSetoffCodeSpecified)
            {
                client.HasData = 1;
                if (craClient.RefundSetoffCode == RefundSetoffCodeType.EXTERNAL)
                {
                    client.RefundSetoff_en = "Client has an outstanding debt with the following federal, provincial, or territorial government program(s). If you have questions, call the program representative at the number provided: ";
                    client.RefundSetoff_fr = "Le client dispose d’une dette échue à l’endroit d’un ou plusieurs autres programmes suivants, au gouvernement fédéral, provincial ou territorial. Si vous avez des questions, veuillez téléphoner le représentant du programme au numéro indiqué : ";
                }
                else if (craClient.RefundSetoffCode == RefundSetoffCodeType.INTERNAL)
                {
                    client.RefundSetoff_en = "The tax refund may be used to pay debts owed to the CRA"; 
                    client.RefundSetoff_fr = "Le remboursement d’impôt peut être appliqué (compensation) aux dettes envers l’ARC";
                }
                else if (craClient.RefundSetoffCode == RefundSetoffCodeType.BOTH)
                {
                    client.RefundSetoff_en = "The tax refund may be used to pay debts owed to the CRA and debts owed under federal, provincial, or territorial programs"; 
                    client.RefundSetoff_fr = "Le remboursement d’impôt peut être appliqué (compensation) aux dettes envers l’ARC et dettes envers les programmes fédéraux, provinciaux, ou territoriaux";
                }
            }
            // HasData is raised only when the joined program list is non-empty, so an empty
            // RefundSetOffs array only sets the text to empty.
            if (craClient.RefundSetOffs != null)
            {
                SetRefundSetoffProgramCode(craClient, client);              
                if (client.RefundSetoffProg_en.Length > 0) client.HasData = 1;
            }
			// Years are joined with a space before each comma, so 2014 and 2015 give "2014 ,2015".
			if (craClient.UnfiledReturn != null && craClient.UnfiledReturn.Length!= 0)
			{
				client.HasData = 1;
				client.UnfiledReturns = "";
				foreach (string year in craClient.UnfiledReturn)
				{
					if (client.UnfiledReturns.Length > 0) client.UnfiledReturns += " ,";
					client.UnfiledReturns += year;
				}
			}
			if (craClient.Reassessments != null && craClient.Reassessments.Length != 0)
			{
				// Built in a local and assigned once, so the Reassessments column is written only
				// when at least one entry exists.
				string reassessments ="";
				foreach (ReassessmentType r in craClient.Reassessments)
				{
					// The text is HTML for display. Entries are separated by "<br/> " and the year
					// is followed by four non-breaking spaces and then the short date, for example
					// "2016&nbsp;&nbsp;&nbsp;&nbsp;" followed by the date. ToShortDateString
					// follows the current culture.
					if (reassessments.Length > 0) reassessments += "<br/> ";
					reassessments += r.TaxYear + "&nbsp;&nbsp;&nbsp;&nbsp;" + r.ReassessmentDate.ToShortDateString();
					client.HasData = 1;
				}
				client.Reassessments = reassessments;
			}
			// The tax year is copied only when the in-progress indicator is specified; HasData
			// then depends on the copied text being non-null and non-empty.
			if (craClient.ReassessmentInProgress != null && craClient.ReassessmentInProgress.ReassessmentInProgressIndicatorSpecified)
			{
				client.ReassessmentInProgress = craClient.ReassessmentInProgress.ReassessmentTaxYear;
				if (!client.IsReassessmentInProgressNull() && client.ReassessmentInProgress.Length > 0) client.HasData = 1;
			}
			// Dates are stored as text through ToShortDateString, so the format follows the
			// current culture.
			if (craClient.ImmigrationDateSpecified && craClient.ImmigrationDate != null)
			{
				client.ImmigrationDate = craClient.ImmigrationDate.ToShortDateString();
				client.HasData = 1;
			}
			if (craClient.EmigrationDateSpecified && craClient.EmigrationDate != null)
			{
				client.HasData = 1;
				client.EmigrationDate = craClient.EmigrationDate.ToShortDateString();
			}
			// The bankrupt, refund examination, GST/HST return, working income tax benefit and
			// current year return flags share one pattern. Each is Yes or No when specified, and
			// only Yes raises HasData. An unspecified flag leaves its column as it was.
			if (craClient.BankruptIndicatorSpecified)
			{
				client.IsBankrupt = craClient.BankruptIndicator ? "Yes" :"No";
				if (craClient.BankruptIndicator) client.HasData = 1;
			}
			if (craClient.RefundExaminationIndicatorSpecified)
			{
				client.IsRefundExamination = craClient.RefundExaminationIndicator ? "Yes" : "No";
				if (craClient.RefundExaminationIndicator) client.HasData = 1;
			}
			if (craClient.GSTHSTReturnIndicatorSpecified)
			{
				client.IsGSTHSTReturn = craClient.GSTHSTReturnIndicator ? "Yes" : "No";
				if (craClient.GSTHSTReturnIndicator) client.HasData = 1;
			}
			if (craClient.WorkingIncomeTaxBenefitIndicatorSpecified)
			{
				client.IsWorkingIncomeTaxBenefit = craClient.WorkingIncomeTaxBenefitIndicator ? "Yes" : "No";
				if (craClient.WorkingIncomeTaxBenefitIndicator) client.HasData = 1;
			}
			if (craClient.CurrentYearReturnIndicatorSpecified)
			{
				client.IsCurrentYearReturn = craClient.CurrentYearReturnIndicator ? "Yes" : "No";
				if (craClient.CurrentYearReturnIndicator) client.HasData = 1;
			}
			// The decimal amount is cast to double for the dataset column. Any specified amount,
			// zero included, marks the row as having data.
			if (craClient.BalancingOwingAmountSpecified)
			{
				client.BalancingOwing = (double)craClient.BalancingOwingAmount;
				client.HasData = 1;
			}
		}

		#endregion
		#region Constructor
		/// <summary>
		/// Builds from an e-file response and parses it at once, so TaxPayers and the datasets are
		/// filled when this returns. Initialize reads the response's Manifest before any check, so
		/// a null response throws NullReferenceException.
		/// </summary>
		public TDDparser(TDD_SOAP.EFileTaxDataDelivery CRAresponse)
		{
			_isEfile = true;
			_craEfileResponse = CRAresponse;
			_craNetfileResponse = null;
			_taxPayers = null;

			// Initialize runs last because it reads both response fields and _taxPayers, which are
			// set above.
			Initialize();
		}
		/// <summary>
		/// Netfile counterpart; clearing the e-file field makes only the netfile branch of
		/// Initialize run.
		/// </summary>
		public TDDparser(TDD_SOAP.TaxDataDelivery CRAresponse)
		{
			_isEfile = false;
			_craNetfileResponse = CRAresponse;
			_craEfileResponse = null;
			_taxPayers = null;

			Initialize();
		}


        /// <summary>
        /// Compares the application-wide form language with en_CA on each access, so the choice
        /// reflects the language at the moment a slip is parsed.
        /// </summary>
        private bool isEn
        {
            get { return TaxApplication.taxFormLanguage == TaxFormLanguage.en_CA; }
        }
        /// <summary>
        /// Always empty; slip rows start with this description, and only the payer-name branches
        /// replace it.
        /// </summary>
        private string Desc
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// Label placed before payer, trust or issuer names in slip descriptions; it is English
        /// when the form language is en_CA and French otherwise.
        /// </summary>
        private string PayerName
        {
            get
            {
                return (isEn) ? "Payer's name: " : "Nom du payeur: ";
            }
        }
		/// <summary>
		/// Reads the manifest before any tax data, because GetDataRep searches the _taxPayers array
		/// that InitManifest builds. Each tax data entry is then matched to its dataset by
		/// IndividualTaxpayerIdentifier. The fill order is summary, carry-over, slips, then client.
		/// </summary>
		private void Initialize()
		{
			if (_isEfile)
			{
				// The manifest is optional here, but a tax data entry gets a dataset only if its
				// taxpayer is listed in a manifest line.
				if (_craEfileResponse.Manifest != null) InitManifest(_craEfileResponse.Manifest);
				foreach (EFileIndividualIncomeTaxDataType ii in _craEfileResponse.EFileTaxData)
				{
					// GetDataRep returns the first match, so if an identifier appears twice in the
					// manifest, only the first dataset receives data.
					TDDDataRep dataRep = GetDataRep(ii.IndividualTaxpayerIdentifier);
					InitSummary(ii.Summary, dataRep);
					InitCarryOver(ii.CarryOver, dataRep);
					InitSlips(ii.Slips, dataRep);
					InitClient(ii.Client, dataRep);
				}
			}
			else
			{
				if (_craNetfileResponse.Manifest != null) InitManifest(_craNetfileResponse.Manifest);
				// Netfile tax data fills summary, carry-over and slips only; its Client row keeps
				// the defaults seeded by InitDataRep.
				foreach(IndividualIncomeTaxDataType ii in _craNetfileResponse.TaxData)
				{
					TDDDataRep dataRep = GetDataRep(ii.IndividualTaxpayerIdentifier);
					InitSummary(ii.Summary, dataRep);
					InitCarryOver(ii.CarryOver, dataRep);
					InitSlips(ii.Slips, dataRep);

				}
			}
		}
		/// <summary>
		/// Creates one TaxPayerData per manifest line, in the same order. Each entry gets the
		/// referenced taxpayer id, the result code translated from ResultCode to
		/// SINLevelReturnType, and a new dataset seeded by InitDataRep. A ResultCode outside the
		/// four handled values leaves code at its default. With no lines, _taxPayers is left as it
		/// was.
		/// </summary>
		private void InitManifest(Manifest manifest)
		{
			_taxYear = manifest.TaxYear;
			if (manifest.ManifestLine.Length != 0)
			{
				// The array is sized once from the line count, and j indexes it in step with the
				// foreach.
				_taxPayers = new TaxPayerData[manifest.ManifestLine.Length];
				int j = 0;
				foreach(ManifestType m in manifest.ManifestLine)
				{
					_taxPayers[j].user_id = m.ReferencedIndividualTaxpayerIdentifier;
					switch(m.ResultCode)
					{
						case ResultCode.FOUND:
							_taxPayers[j].code = SINLevelReturnType.FOUND; 
							break;
						case ResultCode.FOUND_INCOMPLETE:
							_taxPayers[j].code = SINLevelReturnType.FOUND_INCOMPLETE;
							break;
						case ResultCode.NO_DATA:
							_taxPayers[j].code = SINLevelReturnType.NO_DATA;
							break;
						case ResultCode.ERROR:
							_taxPayers[j].code = SINLevelReturnType.ERROR;
							break;
					}
					// Seeding here ensures every table of every taxpayer has row 0 before any Init
					// routine indexes Rows[0].
					_taxPayers[j].data_rep = new TDDDataRep();
					InitDataRep(_taxPayers[j].data_rep);
					j++;
				}
			}
		}
		/// <summary>
		/// Adds exactly one row to every table, with Double and Int32 columns set to 0; columns of
		/// any other type, such as strings, stay DBNull. The Client, CarryOvers and LoadLogs
		/// routines rely on this row existing, and AddRow treats it as the row for index 0.
		/// </summary>
		private void InitDataRep(TDDDataRep dataRep)
		{
			foreach(DataTable dt in dataRep.Tables)
			{
				DataRow dr =dt.NewRow();
				foreach(DataColumn dc in dt.Columns)
				{
					// Types are matched by full type name, so only System.Double and System.Int32
					// columns get a zero default.
					if (dc.DataType.ToString().Equals("System.Double")) dr[dc.ColumnName] = 0d;
					else if (dc.DataType.ToString().Equals("System.Int32")) dr[dc.ColumnName] = 0;
				}
				dt.Rows.Add(dr);
			}
		}
		/// <summary>
		/// Ensures that row seq exists for a loop that counts from 0. For seq 0 it only stamps Seq
		/// on the row seeded by InitDataRep; for any other seq it appends a zero-filled row.
		/// Rows[seq] lines up with seq only while callers pass 0, 1, 2 and so on, in order, to a
		/// table holding just the seeded row. For example, three T4 slips give row 0 (seeded) and
		/// rows 1 and 2 (appended).
		/// </summary>
		private void AddRow(DataTable dt, int seq)
		{
			if ( seq == 0)
			{
				// Row 0 already exists, so index 0 never adds a row, and calling AddRow twice with
				// 0 still leaves one row.
				dt.Rows[0]["Seq"] = 0;
			}
			else
			{
				DataRow dr = dt.NewRow();
				foreach (DataColumn dc in dt.Columns)
				{
					// Same zero defaults as InitDataRep, so numeric columns of new rows read 0
					// rather than DBNull.
					if (dc.DataType.ToString().Equals("System.Double")) dr[dc.ColumnName] = 0d;
					else if (dc.DataType.ToString().Equals("System.Int32")) dr[dc.ColumnName] = 0;
				}
				// Seq records the row's position and matches the caller's loop index.
				dr["Seq"] = seq;
				dt.Rows.Add(dr);
			}
		}
		/// <summary>
		/// Writes summary values into the seeded CarryOvers row. Amounts and dates are copied only
		/// when their Specified flag is set, except the RRSP update date, which is copied whenever
		/// the RRSP element is present. Dates become short date text in the current culture.
		/// </summary>
		private void InitSummary(SummaryType summary, TDDDataRep dataRep)
		{
			// All summary values land in the single CarryOvers row, so a taxpayer has one set of
			// instalment, HBP, LLP and RRSP figures.
			TDDDataRep.CarryOversRow carryOvers = dataRep.CarryOvers.Rows[0] as TDDDataRep.CarryOversRow;
			if (summary.InstalmentAmountSpecified) carryOvers.Instalment = (double)summary.InstalmentAmount;
			if (summary.HomeBuyerPlan != null)
			{
				if (summary.HomeBuyerPlan.HomeBuyerPlanRequiredRepaymentAmountSpecified) carryOvers.HBP = (double)summary.HomeBuyerPlan.HomeBuyerPlanRequiredRepaymentAmount;
				if (summary.HomeBuyerPlan.HomeBuyerPlanOutstandingBalanceAmountSpecified) carryOvers.HBPoutstanding = (double)summary.HomeBuyerPlan.HomeBuyerPlanOutstandingBalanceAmount;
				if (summary.HomeBuyerPlan.UpdateDateSpecified) carryOvers.HBPupdateDt = summary.HomeBuyerPlan.UpdateDate.ToShortDateString();
			}
			if (summary.LifeLongLearningPlan != null)
			{
				if (summary.LifeLongLearningPlan.LifeLongLearningPlanRequiredRepaymentAmountSpecified)
					carryOvers.LLP = (double)summary.LifeLongLearningPlan.LifeLongLearningPlanRequiredRepaymentAmount;
				if (summary.LifeLongLearningPlan.LifeLongLearningPlanOutstandingBalanceAmountSpecified)
					carryOvers.LLPoutstanding = (double)summary.LifeLongLearningPlan.LifeLongLearningPlanOutstandingBalanceAmount;
				if (summary.LifeLongLearningPlan.UpdateDateSpecified)
				carryOvers.LLPupdateDt = summary.LifeLongLearningPlan.UpdateDate.ToShortDateString();
			}
			if (summary.RegisteredRetirementSavingsPlan != null)
			{
				if (summary.RegisteredRetirementSavingsPlan.DeductionLimitAmountSpecified)
					carryOvers.RRSPLimit = (double)summary.RegisteredRetirementSavingsPlan.DeductionLimitAmount;
				if (summary.RegisteredRetirementSavingsPlan.UnusedContributionAmountSpecified)
					carryOvers.RRSPUnused = (double)summary.RegisteredRetirementSavingsPlan.UnusedContributionAmount;
				carryOvers.RRSPupdateDt = summary.RegisteredRetirementSavingsPlan.updatedDate.ToShortDateString();
			}
			// HasEmail and HasDD are reset to empty first, so an unspecified indicator reads as
			// empty rather than No.
			carryOvers.HasEmail = "";
			if (summary.ManageOnlineMailIndicatorSpecified) carryOvers.HasEmail = summary.ManageOnlineMailIndicator ? "Yes" : "No";
			carryOvers.HasDD = "";
			if (summary.DirectDepositIndicatorSpecified) carryOvers.HasDD = summary.DirectDepositIndicator ? "Yes" : "No";
		}

		/// <summary>
		/// Fills the multi-row carry-over tables from index 0 upward. For the capital gain and
		/// non-capital loss arrays, a row is added for every position before the null check. A null
		/// entry therefore still leaves a row in place, without HasData raised, and later entries
		/// keep their index. Tuition amounts merge the federal and provincial arrays into one table
		/// by position.
		/// </summary>
		private void InitCarryOver(CarryOverType carryOver, TDDDataRep dataRep)
		{
			if (carryOver.CapitalGainDeductions.Length != 0)
			{
				for (int j = 0; j < carryOver.CapitalGainDeductions.Length; j++)
				{
					int i = j;
					AddRow(dataRep.CapitalGainDeduction, i);
					TDDDataRep.CapitalGainDeductionRow cg = dataRep.CapitalGainDeduction.Rows[i] as TDDDataRep.CapitalGainDeductionRow;
					CapitalGainDeductionType cgd = carryOver.CapitalGainDeductions[i];
					// Skipping a null entry keeps row i in the table with only its defaults and
					// Seq.
					if (cgd == null) continue;
					cg.HasData = 1;
					if (cgd.TaxYear != null) cg.TaxYear = cgd.TaxYear;
					cg.CapitalGainDeduction = (double)cgd.CapitalGainDeductionAmount;
					cg.NetCapitalGainLoss = (double)cgd.NetCapitalGainLossAmount;
					cg.NetFarmPropertyDisposition = (double)cgd.NetFarmPropertyDispositionAmount;
					cg.NetSmallBusinessShareDisposition = (double)cgd.NetSmallBusinessShareDispositionAmount;
				}
			}
			// Same per-position pattern as the capital gain deductions, writing to the
			// CapitalGainLoss table.
			if (carryOver.CapitalGainLosses.Length != 0)
			{
				for (int j = 0; j < carryOver.CapitalGainLosses.Length; ++j)
				{
					int i = j;
					AddRow(dataRep.CapitalGainLoss, i);
					TDDDataRep.CapitalGainLossRow cg = dataRep.CapitalGainLoss.Rows[i] as TDDDataRep.CapitalGainLossRow;
					CapitalGainLossType cgl = carryOver.CapitalGainLosses[i];
					if (cgl == null) continue;
					cg.HasData = 1;
					if (cgl.TaxYear != null) cg.TaxYear = cgl.TaxYear;
					// The inclusion rate is copied as a plain number; no scaling is applied here.
					cg.InclusionRate = (double)cgl.InclusionRate;
					cg.TaxableCapitalGainAmount = (double)cgl.TaxableCapitalGainAmount;
					cg.UnappliedNetLoss = (double)cgl.UnappliedNetLossAmount;
					cg.PriorYearNetLoss = (double)cgl.PriorYearNetLossAmount;
					cg.SubsequentYearNetLoss = (double)cgl.SubsequentYearNetLossAmount;
				}
			}
			// Non-capital losses follow the same per-position pattern into NonCapitalLoss.
			if (carryOver.NonCapitalLosses.Length != 0)
			{
				for (int j = 0; j < carryOver.NonCapitalLosses.Length; j++)
				{
					int i = j;
					AddRow(dataRep.NonCapitalLoss, i);
					TDDDataRep.NonCapitalLossRow cg = dataRep.NonCapitalLoss.Rows[i] as TDDDataRep.NonCapitalLossRow;
					NonCapitalLossType ncgl = carryOver.NonCapitalLosses[i];
					if (ncgl == null) continue;
					cg.HasData = 1;
					cg.TaxYear = ncgl.TaxYear;
					cg.CurrentYearNonCapitalLoss = (double)ncgl.CurrentYearNonCapitalLossAmount;
					cg.PriorYearNonCapitalLoss = (double)ncgl.PriorYearNonCapitalLossAmount;
					cg.SubsequentYearNonCapitalLoss = (double)ncgl.SubsequentYearNonCapitalLossAmount;

				}
			}
			// len is the larger of the two array lengths; it only decides whether the tuition
			// block runs at all.
			int len = carryOver.FederalTuitionEducationTextBookAmounts.Length;
			if (len < carryOver.ProvincialTuitionEducationTextBookAmounts.Length) len = carryOver.ProvincialTuitionEducationTextBookAmounts.Length;
			if (len > 0)
			{
				// Rows are first created for every federal position and then filled, so row i
				// holds federal entry i.
				for (int i = 0; i < carryOver.FederalTuitionEducationTextBookAmounts.Length; i++)
					AddRow(dataRep.TuitionEducationTextBook, i);
				for (int i = 0; i < carryOver.FederalTuitionEducationTextBookAmounts.Length; i++)
				{
					TDDDataRep.TuitionEducationTextBookRow ted =
						dataRep.TuitionEducationTextBook.Rows[i] as TDDDataRep.TuitionEducationTextBookRow;
					TuitionEducationTextBookAmountType ted2 = carryOver.FederalTuitionEducationTextBookAmounts[i];
					if (ted2 == null) continue;
					ted.TaxYear = ted2.TaxYear;
					ted.FedCarryForward = (double)ted2.CarryForwardAvailableAmount;
				}
				// i walks the provincial array and j the table row, and they advance together, so
				// provincial entry k lands on row k. Positions beyond the federal count get a
				// fresh row.
				for (int i = 0, j = 0; i < carryOver.ProvincialTuitionEducationTextBookAmounts.Length; i++, j++)
				{
					if ( j >= carryOver.FederalTuitionEducationTextBookAmounts.Length)
						AddRow(dataRep.TuitionEducationTextBook, j);
					TDDDataRep.TuitionEducationTextBookRow ted =
						dataRep.TuitionEducationTextBook.Rows[j] as TDDDataRep.TuitionEducationTextBookRow;
					TuitionEducationTextBookAmountType ted2 = carryOver.ProvincialTuitionEducationTextBookAmounts[i];
					// A provincial entry is dropped when its row already has a different TaxYear.
					// Example: federal years 2015 and 2016 with provincial 2015, 2017 and 2018.
					// Entry 0 fills row 0, since the year matches. Entry 1 is skipped because row
					// 1 holds 2016. Entry 2 gets a new row 2 with TaxYear 2018.
					if (ted2 == null || (!ted.IsTaxYearNull() && ted.TaxYear != ted2.TaxYear)) continue;
					ted.TaxYear = ted2.TaxYear;
					ted.ProvCarryForward = (double)ted2.CarryForwardAvailableAmount;
				}
			}
			
		}

		/// <summary>
		/// Dispatches each non-empty slip array to its routine; null and empty arrays are both
		/// skipped. RC210 and RC62 slips are handled inline with the same row pattern. Each routine
		/// writes to its own table, so the call order only affects the order of LoadLogs entries.
		/// </summary>
		private void InitSlips(Slips slips, TDDDataRep dataRep)
		{
			if (slips.T4Slip != null && slips.T4Slip.Length != 0)
				InitT4(slips.T4Slip, dataRep);
			if (slips.T4ASlip != null && slips.T4ASlip.Length != 0)
				InitT4A(slips.T4ASlip, dataRep);
			if (slips.T4APSlip != null && slips.T4APSlip.Length != 0)
				InitT4AP(slips.T4APSlip, dataRep);
			if (slips.T4AOASSlip != null && slips.T4AOASSlip.Length != 0)
				InitT4AOAS(slips.T4AOASSlip, dataRep);
			if (slips.T4ESlip != null && slips.T4ESlip.Length != 0)
				InitT4E(slips.T4ESlip, dataRep);
			if (slips.T5Slip != null && slips.T5Slip.Length != 0)
				InitT5(slips.T5Slip, dataRep);
			if (slips.T4RSPSlip != null && slips.T4RSPSlip.Length != 0)
				InitT4RSP(slips.T4RSPSlip, dataRep);
			if (slips.T4RIFSlip != null && slips.T4RIFSlip.Length != 0)
				InitT4RIF(slips.T4RIFSlip, dataRep);
			if (slips.T3Slip != null && slips.T3Slip.Length != 0)
				InitT3(slips.T3Slip, dataRep);
			if (slips.T5007Slip != null && slips.T5007Slip.Length != 0)
				InitT5007(slips.T5007Slip, dataRep);
			if (slips.T5008Slip != null && slips.T5008Slip.Length != 0)
				InitT5008(slips.T5008Slip, dataRep);
			if (slips.RRSPContributionReceiptSlip != null && slips.RRSPContributionReceiptSlip.Length != 0)
				InitRRSP(slips.RRSPContributionReceiptSlip, dataRep);

			// RC210 rows are added inline in the same sequence as the routines: AddRow, then
			// Rows[i], then i++.
			if (slips.RC210Slip != null && slips.RC210Slip.Length != 0)
			{
				int i = 0;
				foreach (RC210SlipType r in slips.RC210Slip)
				{
					// A row is created for every RC210 slip, but HasData is raised only when the
					// advance payment amount is present.
					AddRow(dataRep.RC210, i);
					TDDDataRep.RC210Row r2 = dataRep.RC210.Rows[i] as TDDDataRep.RC210Row;
					if (r.WorkingIncomeTaxBenefitAdvancePaymentAmount != null)
					{ r2.Line10 = (double)r.WorkingIncomeTaxBenefitAdvancePaymentAmount.Value; r2.HasData = 1; }
					i++;
				}
			}
			if (slips.RC62Slip != null && slips.RC62Slip.Length != 0)
			{
				int i = 0;
				foreach (RC62SlipType r in slips.RC62Slip)
				{
					AddRow(dataRep.RC62, i);
					TDDDataRep.RC62Row r2 = dataRep.RC62.Rows[i] as TDDDataRep.RC62Row;
					// Either the payment or the repayment amount is enough to mark the RC62 row as
					// having data.
					if (r.UniversalChildCareBenefitPaymentAmount != null) { r2.Line10 = (double)r.UniversalChildCareBenefitPaymentAmount.Value; r2.HasData = 1; }
					if (r.UniversalChildCareBenefitRepaymentAmount != null) { r2.Line12 = (double)r.UniversalChildCareBenefitRepaymentAmount.Value; r2.HasData = 1; }
					i++;
				}
			}
			if (slips.T1204Slip != null && slips.T1204Slip.Length != 0)
			{
				InitT1204(slips.T1204Slip, dataRep);
			}
			if (slips.PRPPSlip != null && slips.PRPPSlip.Length != 0)
				InitPRPP(slips.PRPPSlip, dataRep);
            if (slips.ManitobaRentAssistSlip != null && slips.ManitobaRentAssistSlip.Length != 0)
                InitManitobaRentAssist(slips.ManitobaRentAssistSlip, dataRep);
		}
		/// <summary>
		/// One T4 row per slip. Boxes with a table column are copied directly when present. Boxes
		/// without a column are recorded through AddLog under the slip label T4, which carries no
		/// slip index, so logs from several T4 slips are told apart only by order.
		/// </summary>
		private void InitT4(T4SlipType[] T4s, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;

			int i = 0;
			foreach(T4SlipType T4 in T4s)
			{
				// In case there are more than 1.  Make sure data row exists
				AddRow(dataRep.T4, i);
				// Rows[i] is read before i is incremented, so it is the row AddRow just ensured.
				TDDDataRep.T4Row T4Table = dataRep.T4.Rows[i] as TDDDataRep.T4Row;
				i++;
				T4Table.HasData = 1;
				// TaxYear is overwritten only when the slip carries one; otherwise the column
				// stays DBNull.
				if (T4.TaxYear != null) T4Table.TaxYear = T4.TaxYear;
				// Desc is cleared rather than taken from the Desc property; the employer name goes
				// to EmpNm instead.
				T4Table.Desc = "";
				if (T4.EmployerName != null) T4Table.EmpNm = T4.EmployerName.Value;
				if (T4.EmploymentProvinceCode != null) T4Table.Line10 = T4.EmploymentProvinceCode.Value;
				if (T4.EmploymentIncomeAmount != null) T4Table.Line14 = (double)T4.EmploymentIncomeAmount.Value;
				if (T4.EmploymentCPPContributionAmount != null) T4Table.Line16 = (double)T4.EmploymentCPPContributionAmount.Value;
				if (T4.EmploymentQPPContributionAmount != null) T4Table.Line17 = (double)T4.EmploymentQPPContributionAmount.Value;
				if (T4.EmployeeEmploymentInsurancePremiumAmount != null) T4Table.Line18 = (double)T4.EmployeeEmploymentInsurancePremiumAmount.Value;
				if (T4.EmployeeRegisteredPensionPlanContributionAmount != null) T4Table.Line20 = (double)T4.EmployeeRegisteredPensionPlanContributionAmount.Value;
				if (T4.IncomeTaxDeductedAmount != null) T4Table.Line22 = (double)T4.IncomeTaxDeductedAmount.Value;
				if (T4.EmploymentInsuranceInsurableEarningsAmount != null) T4Table.Line24 = (double)T4.EmploymentInsuranceInsurableEarningsAmount.Value;
				if (T4.CPPQPPPensionableEarningsAmount != null) T4Table.Line26 = (double)T4.CPPQPPPensionableEarningsAmount.Value;
				// The three box 28 exemption codes become Y when the code's underlying integer
				// value is 0, and N for any other value.
				if (T4.CPPQPPExemptCode != null) T4Table.Line28_1 = (int)T4.CPPQPPExemptCode.Value == 0 ? "Y" : "N";
				if (T4.EmploymentInsurancePremiumExemptCode != null) T4Table.Line28_2 = (int)T4.EmploymentInsurancePremiumExemptCode.Value == 0 ? "Y" : "N";
				if (T4.ProvincialParentalInsurancePlanExemptCode != null) T4Table.Line28_3 = (int)T4.ProvincialParentalInsurancePlanExemptCode.Value == 0 ? "Y" : "N";
				if (T4.UnionDueAmount != null) T4Table.Line44 = (double)T4.UnionDueAmount.Value;
				if (T4.CharitableDonationAmount != null) T4Table.Line46 = (double)T4.CharitableDonationAmount.Value;
				if (T4.EmployeePensionAdjustmentAmount != null) T4Table.Line52 = (double)T4.EmployeePensionAdjustmentAmount.Value;
				if (T4.ProvincialParentalInsurancePlanPremiumAmount != null) T4Table.Line55 = (double)T4.ProvincialParentalInsurancePlanPremiumAmount.Value;
				if (T4.ProvincialParentalInsurancePlanInsurableEarningsAmount != null) T4Table.Line56 = (double)T4.ProvincialParentalInsurancePlanInsurableEarningsAmount.Value;
				if (T4.HousingBoardLodgingSubsidyAmount != null) T4Table.Line30 = (double)T4.HousingBoardLodgingSubsidyAmount.Value;
				// Box 31 has no T4 column, so it is logged with the notUsed flag set to true.
				if (T4.SpecialWorkSiteBenefitAmount != null) AddLog(dataRep, "T4", "31", T4.SpecialWorkSiteBenefitAmount.Value, null, true, "Special work site benefit", "Chantier particulier");
				if (T4.PrescribedZoneTravelAssistanceAmount != null) T4Table.Line32 = (double)T4.PrescribedZoneTravelAssistanceAmount.Value;
				if (T4.MedicalTravelAssistanceAmount != null) T4Table.Line33 = (double)T4.MedicalTravelAssistanceAmount.Value;
				if (T4.EmployerAutomobileMotorVehicleBenefitAmount != null) T4Table.Line34 = (double)T4.EmployerAutomobileMotorVehicleBenefitAmount.Value;
				if (T4.LowerInterestLoanBenefitAmount != null) T4Table.Line36 = (double)T4.LowerInterestLoanBenefitAmount.Value;
				if (T4.EmployeeHomeRelocationLoanDedutionAmount != null) T4Table.Line37 = (double)T4.EmployeeHomeRelocationLoanDedutionAmount.Value;
				if (T4.SecurityOptionBenefitAmount != null) T4Table.Line38 = (double)T4.SecurityOptionBenefitAmount.Value;
				if (T4.FirstSecurityOptionDeductionAmount != null) T4Table.Line39 = (double)T4.FirstSecurityOptionDeductionAmount.Value;
				if (T4.OtherTaxableAllowanceBenefitAmount != null) T4Table.Line40 = (double)T4.OtherTaxableAllowanceBenefitAmount.Value;
				if (T4.SecondSecurityOptionDeductionAmount != null) T4Table.Line41 = (double)T4.SecondSecurityOptionDeductionAmount.Value;
				if (T4.EmploymentCommissionAmount != null) T4Table.Line42 = (double)T4.EmploymentCommissionAmount.Value;
				if (T4.CanadianForcesPersonnelPoliceDeductionAmount != null) T4Table.Line43 = (double)T4.CanadianForcesPersonnelPoliceDeductionAmount.Value;

				if (T4.EligibleRetiringAllowanceAmount != null) T4Table.Line66 = (double)T4.EligibleRetiringAllowanceAmount.Value;
				if (T4.NonEligibleRetiringAllowanceAmount != null) T4Table.Line67 = (double)T4.NonEligibleRetiringAllowanceAmount.Value;
				if (T4.IndianExemptIncomeEligibleRetiringAllowanceAmount != null) AddLog(dataRep, "T4", "68", T4.IndianExemptIncomeEligibleRetiringAllowanceAmount.Value, null, true, "Indian (exempt income)-Eligible retiring allowances", "Indien ayant un revenu exonéré ");
				if (T4.IndianExemptIncomeNonEligibleRetiringAllowanceAmount != null) AddLog(dataRep, "T4", "69", T4.IndianExemptIncomeNonEligibleRetiringAllowanceAmount.Value, null, true, "Indian (exempt income)-Non-eligible retiring allowances", "Indien ayant un revenu exonéré ");
				if (T4.MunicipalOfficerExpenseAllowanceAmount != null) T4Table.Line70 = (double)T4.MunicipalOfficerExpenseAllowanceAmount.Value;
				if (T4.IndianExemptIncomeEmploymentAmount != null) T4Table.Line71 = (double)T4.IndianExemptIncomeEmploymentAmount.Value;
				if (T4.OverseaEmploymentTaxCreditAmount != null) AddLog(dataRep, "T4", "72", T4.OverseaEmploymentTaxCreditAmount.Value, null, false, "Section 122.3 income – Employment outside Canada – See Form T626", "Revenu selon l'article 122.3 – Emploi hors du Canada – Consultez le formulaire T626");
				// A day count goes through the string argument, with 0 passed as the amount.
				if (T4.OverseaEmploymentDayCount != null) AddLog(dataRep, "T4", "73", 0, T4.OverseaEmploymentDayCount.Value, false, "Number of days outside Canada – See Form T626", "Nombre de jours hors du Canada – Consultez le formulaire T626");
				if (T4.PriorPastServiceRegisteredPensionPlanContributorAmount != null) AddLog(dataRep, "T4", "74", T4.PriorPastServiceRegisteredPensionPlanContributorAmount.Value, null, false, "Past service contributions for 1989 or earlier years while a contributor", "Services passés pour 1989 et les années précédentes pendant que l'employé cotisait");
				if (T4.PriorPastServiceRegisteredPensionPlanNonContributorAmount != null) AddLog(dataRep, "T4", "75", T4.PriorPastServiceRegisteredPensionPlanNonContributorAmount.Value, null, false, "Past service contributions for 1989 or earlier years while not a contributor – See line 207 in your tax guide", "Services passés pour 1989 et les années précédentes pendant que l'employé ne cotisait pas – Lisez la ligne 207 de votre guide d'impôt");
				
				if (T4.WorkerCompensationBenefitRepaymentAmount != null) T4Table.Line77 = (double)T4.WorkerCompensationBenefitRepaymentAmount.Value;
				if (T4.FisherGrossIncomeAmount != null) T4Table.Line78 = (double)T4.FisherGrossIncomeAmount.Value;
				if (T4.FisherNetPartnershipAmount != null) T4Table.Line79 = (double)T4.FisherNetPartnershipAmount.Value;
				if (T4.FisherSharepersonAmount != null) T4Table.Line80 = (double)T4.FisherSharepersonAmount.Value;
				if (T4.PlacementEmploymentAgencyWorkerIncomeAmount != null) T4Table.Line81 = (double)T4.PlacementEmploymentAgencyWorkerIncomeAmount.Value;
				if (T4.TaxiDriverGrossIncomeAmount != null) AddLog(dataRep, "T4", "82", T4.TaxiDriverGrossIncomeAmount.Value, null, false, "Taxi drivers and drivers of other passenger-carrying vehicle. See Form T2125", "Chauffeurs de taxi ou d'un autre véhicule de transport de passager - Consultez le formulaire T2125");
				if (T4.BarberHairdresserGrossIncomeAmount != null) AddLog(dataRep, "T4", "83", T4.BarberHairdresserGrossIncomeAmount.Value, null, false, "Barbers or hairdressers", "Coiffeurs pour hommes ou dames");

				if (T4.PublicTransitPassCostAmount != null) T4Table.Line84 = (double)T4.PublicTransitPassCostAmount.Value;
				if (T4.EmployeePaidHealthServicePlanAmount != null) T4Table.Line85 = (double)T4.EmployeePaidHealthServicePlanAmount.Value;
				if (T4.SecurityOptionCashOutAmount != null) T4Table.Line86 = (double)T4.SecurityOptionCashOutAmount.Value;
				if (T4.VolunteerFirefighterExemptAmount != null) T4Table.Line87 = (double)T4.VolunteerFirefighterExemptAmount.Value;
				if (T4.IndianTaxExemptSelfEmploymentIncomeAmount != null) AddLog(dataRep, "T4", "88", T4.IndianTaxExemptSelfEmploymentIncomeAmount.Value, null, false, "Indian (exempt income) – Self-employment", "Indien ayant un revenu exonéré – travail indépendant");
			}
		}

		/// <summary>
		/// One T4A row per slip. The log label carries a 1-based slip number because i is
		/// incremented before the label is built, so the first slip logs as T4A[1].
		/// </summary>
		private void InitT4A(T4ASlipType[] T4As, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;
			int i = 0;
			foreach (T4ASlipType T4A in T4As)
			{
				AddRow(dataRep.T4A, i);
				TDDDataRep.T4ARow T4ATable = dataRep.T4A.Rows[i] as TDDDataRep.T4ARow;
				i++;
				T4ATable.HasData = 1;
				string slip = "T4A" + "[" + i.ToString() + "]";
				if (T4A.TaxYear != null) T4ATable.TaxYear = T4A.TaxYear;

				T4ATable.Desc = Desc;
				// The payer prefix is chosen inline here, using the same texts as the PayerName
				// property.
				if (T4A.PayerName != null && T4A.PayerName.Value != null) T4ATable.Desc = (isEn ? "Payer's name: " : "Nom du payeur: ") + T4A.PayerName.Value;
				if (T4A.PensionSuperannuationPaymentAmount != null) T4ATable.Line16 = (double)T4A.PensionSuperannuationPaymentAmount.Value;
				if (T4A.LumpSumPaymentAmount != null) T4ATable.Line18 = (double)T4A.LumpSumPaymentAmount.Value;
				if (T4A.SelfEmploymentCommissionIncomeAmount != null) T4ATable.Line20 = (double)T4A.SelfEmploymentCommissionIncomeAmount.Value;
				if (T4A.IncomeTaxDeductedAmount != null) T4ATable.Line22 = (double)T4A.IncomeTaxDeductedAmount.Value;
				if (T4A.AnnuityIncomeAmount != null) T4ATable.Line24 = (double)T4A.AnnuityIncomeAmount.Value;
				if (T4A.ServiceFeeIncomeAmount != null) T4ATable.Line48 = (double)T4A.ServiceFeeIncomeAmount.Value;
				// Recipient and plan registration numbers are text, so they go through the string
				// argument with an amount of 0.
				if (T4A.EmployerSponsoredPensionRecipientNumber != null) AddLog(dataRep, slip, "14", 0, T4A.EmployerSponsoredPensionRecipientNumber.Value, true, "Recipient number", "Numéro du bénéficiair");
				if (T4A.EligibleRetirementAllowanceAmount != null) T4ATable.Line26 = (double)T4A.EligibleRetirementAllowanceAmount.Value;
				if (T4A.NonEligibleRetirementAllowanceAmount != null) T4ATable.Line27 = (double)T4A.NonEligibleRetirementAllowanceAmount.Value;
				if (T4A.OtherIncomeAmount != null) T4ATable.Line28 = (double)T4A.OtherIncomeAmount.Value;
				if (T4A.PatronageAllocationIncomeAmount != null) T4ATable.Line30 = (double)T4A.PatronageAllocationIncomeAmount.Value;
				if (T4A.PastServicePensionPlanContributionAmount != null) T4ATable.Line32 = (double)T4A.PastServicePensionPlanContributionAmount.Value;
				if (T4A.PensionAdjustmentAmount != null) T4ATable.Line34 = (double)T4A.PensionAdjustmentAmount.Value;
				if (T4A.EmployerSponsoredPlanRegistrationNumber != null) AddLog(dataRep, slip, "36", 0, T4A.EmployerSponsoredPlanRegistrationNumber.Value, true, "Plan registration number", "Numéro d'agrément du régime");
				if (T4A.RESPAccumulatedIncomePaymentAmount != null) T4ATable.Line40 = (double)T4A.RESPAccumulatedIncomePaymentAmount.Value;
				if (T4A.RESPEducationalAssistancePaymentAmount != null) T4ATable.Line42 = (double)T4A.RESPEducationalAssistancePaymentAmount.Value;
				if (T4A.CharitableDonationAmount != null) T4ATable.Line46 = (double)T4A.CharitableDonationAmount.Value;
				if (T4A.NonResidentLumpSumTransferredAmount != null) AddLog(dataRep, slip, "102", T4A.NonResidentLumpSumTransferredAmount.Value, null, false, "Lump-sum payments – non-resident services transferred under paragraph 60(j)", "Paiements forfaitaires – transfert de services de non-résidents selon l'alinéa 60(j)");
				if (T4A.ResearchGrantAmount != null) T4ATable.Line104 = (double)T4A.ResearchGrantAmount.Value;
				if (T4A.ScholarshipBursaryIncomeAmount != null) T4ATable.Line105 = (double)T4A.ScholarshipBursaryIncomeAmount.Value;
				if (T4A.DeathBenefitAmount != null) T4ATable.Line106 = (double)T4A.DeathBenefitAmount.Value;
				if (T4A.WageLossReplacementPlanPaymentAmount != null) T4ATable.Line107 = (double)T4A.WageLossReplacementPlanPaymentAmount.Value;
				if (T4A.EligibleRegisteredPensionPlanLumpSumPaymentAmount != null) AddLog(dataRep, slip, "108", T4A.EligibleRegisteredPensionPlanLumpSumPaymentAmount.Value, null, true, "Lump-sum payments from a registered pension plan (RPP) that you cannot transfer", "Paiements forfaitaires d'un régime de pension agréé (RPA) non admissible à un transfer");
				if (T4A.UnregisteredPensionPlanBenefitAmount != null) T4ATable.Line109 = (double)T4A.UnregisteredPensionPlanBenefitAmount.Value;
				if (T4A.PriorAccruedPensionLumpSumPaymentAmount != null) AddLog(dataRep, slip, "110", T4A.PriorAccruedPensionLumpSumPaymentAmount.Value, null, true, "Lump-sum payments accrued to December 31, 1971", "Paiements fortaitaires accumulés avant le 31 décembre 1971");
				if (T4A.IncomeAveragingAnnuityContractPaymentAmount != null) AddLog(dataRep, slip, "111", T4A.IncomeAveragingAnnuityContractPaymentAmount.Value, null, true, "Income averaging annuity contracts (IAAC)", "Contrat de rentes à versement invariable (CRVI)");
				if (T4A.DeferredProfitSharingPlanInstalmentAnnuityAmount != null) AddLog(dataRep, slip, "115", T4A.DeferredProfitSharingPlanInstalmentAnnuityAmount.Value, null, true, "Deferred profit-sharing plan (DPSP) annuity or instalment payment", "Paiements d'une rente ou versements selon un régime de participation différée aux bénéfices (RPDB)");
				if (T4A.MedicalTravelAssistanceAmount != null) AddLog(dataRep, slip, "116", T4A.MedicalTravelAssistanceAmount.Value, null, true, "Medical travel assistanc", "Aide financière pour voyages pour soins médicaux");
				if (T4A.ShareholderLoanBenefitAmount != null) T4ATable.Line117 = (double)T4A.ShareholderLoanBenefitAmount.Value;
				if (T4A.MedicalInsurancePremiumBenefitAmount != null) T4ATable.Line118 = (double)T4A.MedicalInsurancePremiumBenefitAmount.Value;
				if (T4A.GroupTermLifeInsuranceBenefitAmount != null) T4ATable.Line119 = (double)T4A.GroupTermLifeInsuranceBenefitAmount.Value;
				if (T4A.NonSubscriberRESPAccumulatedIncomePaymentAmount != null) AddLog(dataRep, slip, "122", T4A.NonSubscriberRESPAccumulatedIncomePaymentAmount.Value, null, false, "RESP accumulated income payments paid to other (included in box 040)", "Paiements de revenu accumulé d'un REEE payé à un tiers (inclus dans la case 040)");
				if (T4A.RevokedDeferredProfitSharingPlanPaymentAmount != null) T4ATable.Line123 = (double)T4A.RevokedDeferredProfitSharingPlanPaymentAmount.Value;
				if (T4A.SpecialWorkSiteBoardLodgingBenefitAmount != null) AddLog(dataRep, slip, "124", T4A.SpecialWorkSiteBoardLodgingBenefitAmount.Value, null, true, "Board and lodging at special work site", "Logement et repas sur les chantiers particulier");
				if (T4A.PensionSuperannuationDisabilityBenefitAmount != null) T4ATable.Line125 = (double)T4A.PensionSuperannuationDisabilityBenefitAmount.Value;
				if (T4A.PriorPastServiceRegisteredPensionPlanContributorAmount != null) AddLog(dataRep, slip, "126", T4A.PriorPastServiceRegisteredPensionPlanContributorAmount.Value, null, true, "Pre-1990 past service contributions while a contributor (included in box 032)", "Cotisations pour services passés avant 1990 alors que vous cotisiez (incluses à la case 032)");
				if (T4A.VeteranBenefitAmount != null) T4ATable.Line127 = (double)T4A.VeteranBenefitAmount.Value;
				if (T4A.AgriculturalTaxDeferredPatronageDividendAmount != null) T4ATable.Line129 = (double)T4A.AgriculturalTaxDeferredPatronageDividendAmount.Value;
				if (T4A.ApprenticeshipIncentiveCompletionGrantAmount != null) T4ATable.Line130 = (double)T4A.ApprenticeshipIncentiveCompletionGrantAmount.Value;
				if (T4A.RegisteredDisabilitySavingsPlanPaymentAmount != null) T4ATable.Line131 = (double)T4A.RegisteredDisabilitySavingsPlanPaymentAmount.Value;
				if (T4A.WageEarnerProtectionProgramPaymentAmount != null) T4ATable.Line132 = (double)T4A.WageEarnerProtectionProgramPaymentAmount.Value;
				if (T4A.VariablePensionBenefitAmount != null) T4ATable.Line133 = (double)T4A.VariablePensionBenefitAmount.Value;
				if (T4A.TaxableTaxFreeSavingsAccountPaymentAmount != null) T4ATable.Line134 = (double)T4A.TaxableTaxFreeSavingsAccountPaymentAmount.Value;
				if (T4A.RecipientPaidPrivateHealthServicePlanPremiumAmount != null) T4ATable.Line135 = (double)T4A.RecipientPaidPrivateHealthServicePlanPremiumAmount.Value;
				if (T4A.ParentOfMurderedMissingChildIncomeSupportAmount != null) AddLog(dataRep, slip, "136", T4A.ParentOfMurderedMissingChildIncomeSupportAmount.Value, null, false, "Federal Income Support for Parents of Murdered or Missing Children grant (PMMC)", "Soutien du revenu pour les parents d'enfants assassinés ou disparus (PEAD)");
				if (T4A.IndianTaxExemptEligibleRetiringAllowanceAmount != null) AddLog(dataRep, slip, "142", T4A.IndianTaxExemptEligibleRetiringAllowanceAmount.Value, null, true, "Indian (exempt income) – Eligible retiring allowance", "Indien (revenu exonéré) – Allocations de retraite admissible");
				if (T4A.IndianTaxExemptNonEligibleRetiringAllowanceAmount != null) AddLog(dataRep, slip, "143", T4A.IndianTaxExemptNonEligibleRetiringAllowanceAmount.Value, null, true, "Indian (exempt income) – Non-eligible retiring allowance", "Indien (revenu exonéré) – Allocations de retraite non admissible");
				if (T4A.IndianTaxExemptOtherIncomeAmount != null) AddLog(dataRep, slip, "144", T4A.IndianTaxExemptOtherIncomeAmount.Value, null, true, "Indian (exempt income) – Other income", "Indien (revenu exonéré) – Autres revenus");
				if (T4A.IndianTaxExemptPensionSuperannuationPaymentAmount != null) AddLog(dataRep, slip, "146", T4A.IndianTaxExemptPensionSuperannuationPaymentAmount.Value, null, true, "Indian (exempt income) – Pension or superannuation", "Indien (revenu exonéré) – Prestations de retraite ou autres pensions");
				if (T4A.IndianTaxExemptLumpSumIncomeAmount != null) AddLog(dataRep, slip, "148", T4A.IndianTaxExemptLumpSumIncomeAmount.Value, null, true, "Indian (exempt income) – Lump-sum payment", "Indien (revenu exonéré) – Paiements forfaitaire");
				if (T4A.LabourAdjustmentBenefitActAppropriationActPaymentAmount != null) T4ATable.Line150 = (double)T4A.LabourAdjustmentBenefitActAppropriationActPaymentAmount.Value;

				if (T4A.SupplementaryUnemploymentBenefitPlanPaymentAmount != null) T4ATable.Line152 = (double)T4A.SupplementaryUnemploymentBenefitPlanPaymentAmount.Value;
				if (T4A.EmploymentCashAwardPrizeAmount != null) T4ATable.Line154 = (double)T4A.EmploymentCashAwardPrizeAmount.Value;
				if (T4A.BankruptcyWageSettlementPaymentAmount != null) T4ATable.Line156 = (double)T4A.BankruptcyWageSettlementPaymentAmount.Value;
				if (T4A.NonEligibleLumpSumPaymentAmount != null) AddLog(dataRep, slip, "158", T4A.NonEligibleLumpSumPaymentAmount.Value, null, true, "Lump-sum payments that you cannot transfer that are not reported elsewhere", "Paiements forfaitaires non admissibles à un transfert, et qui ne sont pas déclarés ailleurs");
				if (T4A.PriorPastServiceRegisteredPensionPlanNonContributorAmount != null) AddLog(dataRep, slip, "162", T4A.PriorPastServiceRegisteredPensionPlanNonContributorAmount.Value, null, false, "Pre-1990 past service contributions while not a contributor (included in box 032)", "Cotisations pour services passés avant 1990 alors que vous ne cotisiez pas (incluses à la case 032)");
				if (T4A.NonEligibleDeferreProfitSharingPlanLumpSumPaymentAmount != null) AddLog(dataRep, slip, "180", T4A.NonEligibleDeferreProfitSharingPlanLumpSumPaymentAmount.Value, null, true, "Lump-sum payments from a deferred profit-sharing plan (DPSP) that you cannot transfer", "Cotisations pour services passés avant 1990 alors que vous ne cotisiez pas (incluses à la case 032)");
				if (T4A.UnregisteredPensionPlanLumpSumPaymentAmount != null) AddLog(dataRep, slip, "190", T4A.UnregisteredPensionPlanLumpSumPaymentAmount.Value, null, true, "Lump-sum payments from an unregistered plan", "Paiements forfaitaires – Prestations d'un régime de pension non agrée");
				if (T4A.PooledRegisteredPensionPlanTaxableIncomePaymentAmount != null) T4ATable.Line194 = (double)T4A.PooledRegisteredPensionPlanTaxableIncomePaymentAmount.Value;
				if (T4A.PooledRegisteredPensionPlanTaxExemptIncomePaymentAmount != null) AddLog(dataRep, slip, "195", T4A.PooledRegisteredPensionPlanTaxExemptIncomePaymentAmount.Value, null, true, " Indian (exempt income) – PRPP payments", "Indien (revenu exonéré) – Paiements d'un RPAC");
			}
		}

		/// <summary>
		/// T4A(P) slips: every box that holds a value has a column, so nothing is logged.
		/// </summary>
		private void InitT4AP(T4APSlipType[] T4APs, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;
			int i = 0;
			foreach (T4APSlipType T4AP in T4APs)
			{
				AddRow(dataRep.T4AP, i);
				TDDDataRep.T4APRow T4APTable = dataRep.T4AP.Rows[i] as TDDDataRep.T4APRow;
				i++;
				T4APTable.HasData = 1;
				string slip = "T4AP[" + i.ToString() + "]";
				if (T4AP.TaxYear != null) T4APTable.TaxYear = T4AP.TaxYear;

				T4APTable.Desc = Desc;
				if (T4AP.CanadaQuebecPensionPlanRetirementBenefitAmount != null) T4APTable.Line14 = (double)T4AP.CanadaQuebecPensionPlanRetirementBenefitAmount.Value;
				if (T4AP.CanadaQuebecPensionPlanSurvivorBenefitAmount != null) T4APTable.Line15 = (double)T4AP.CanadaQuebecPensionPlanSurvivorBenefitAmount.Value;
				if (T4AP.CanadaQuebecPensionPlanDisabilityBenefitAmount != null) T4APTable.Line16 = (double)T4AP.CanadaQuebecPensionPlanDisabilityBenefitAmount.Value;
				if (T4AP.CanadaQuebecPensionPlanChildBenefitAmount != null) T4APTable.Line17 = (double)T4AP.CanadaQuebecPensionPlanChildBenefitAmount.Value;
				if (T4AP.CanadaQuebecPensionPlanDeathBenefitAmount != null) T4APTable.Line18 = (double)T4AP.CanadaQuebecPensionPlanDeathBenefitAmount.Value;
				if (T4AP.CanadaQuebecPensionPlanPostRetirementBenefitAmount != null) T4APTable.Line19 = (double)T4AP.CanadaQuebecPensionPlanPostRetirementBenefitAmount.Value;
				if (T4AP.CanadaQuebecPensionPlanTaxableBenefitAmount != null) T4APTable.Line20 = (double)T4AP.CanadaQuebecPensionPlanTaxableBenefitAmount.Value;
				// Month counts arrive as text. TryParse leaves v at 0 when the text is not an
				// integer, so an unreadable count is stored as 0.
				if (T4AP.CanadaQuebecPensionPlanDisabilityBenefitMonthCount != null) { int v = 0; Int32.TryParse(T4AP.CanadaQuebecPensionPlanDisabilityBenefitMonthCount.Value, out v); T4APTable.Line21 = v; }
				if (T4AP.IncomeTaxDeductionAmount != null) T4APTable.Line22 = (double)T4AP.IncomeTaxDeductionAmount.Value;
				if (T4AP.CanadaQuebecPensionPlanRetirementBenefitMonthCount != null) { int v = 0; Int32.TryParse(T4AP.CanadaQuebecPensionPlanRetirementBenefitMonthCount.Value, out v); T4APTable.Line23 = v; }
			}
		}

		/// <summary>
		/// Old age security slips: six amounts are copied straight to columns, and the description
		/// stays empty.
		/// </summary>
		private void InitT4AOAS(T4AOASSlipType[] T4AOASs, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;

			int i = 0;
			foreach (T4AOASSlipType T4AOAS in T4AOASs)
			{
				AddRow(dataRep.T4AOAS, i);
				TDDDataRep.T4AOASRow T4AOASTable = dataRep.T4AOAS.Rows[i] as TDDDataRep.T4AOASRow;
				i++;
				T4AOASTable.HasData = 1;
				string slip = "T4A(OAS)" + "[" + i.ToString() + "]";
				if (T4AOAS.TaxYear != null) T4AOASTable.TaxYear = T4AOAS.TaxYear;

				T4AOASTable.Desc = Desc;
				if (T4AOAS.NetOldAgeSecurityPensionPaymentAmount != null) T4AOASTable.Line18 = (double)T4AOAS.NetOldAgeSecurityPensionPaymentAmount.Value;
				if (T4AOAS.GrossOldAgeSecurityPensionPaymentAmount != null) T4AOASTable.Line19 = (double)T4AOAS.GrossOldAgeSecurityPensionPaymentAmount.Value;
				if (T4AOAS.OldAgeSecurityOverpaymentRepaymentAmount != null) T4AOASTable.Line20 = (double)T4AOAS.OldAgeSecurityOverpaymentRepaymentAmount.Value;
				if (T4AOAS.OldAgeSecurityNetSupplementAmount != null) T4AOASTable.Line21 = (double)T4AOAS.OldAgeSecurityNetSupplementAmount.Value;
				if (T4AOAS.IncomeTaxDeductedAmount != null) T4AOASTable.Line22 = (double)T4AOAS.IncomeTaxDeductedAmount.Value;
				if (T4AOAS.QuebecIncomeTaxDeductedAmount != null) T4AOASTable.Line23 = (double)T4AOAS.QuebecIncomeTaxDeductedAmount.Value;
			}
		}

		/// <summary>
		/// Employment insurance slips; Line7 holds the repayment rate, cast from decimal like the
		/// amounts.
		/// </summary>
		private void InitT4E(T4ESlipType[] T4Es, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;
			int i = 0;
			foreach (T4ESlipType T4E in T4Es)
			{
				AddRow(dataRep.T4E, i);
				TDDDataRep.T4ERow T4ETable = dataRep.T4E.Rows[i] as TDDDataRep.T4ERow;
				i++;
				T4ETable.HasData = 1;
				string slip = "T4E" + "[" + i.ToString() + "]";
				if (T4E.TaxYear != null) T4ETable.TaxYear = T4E.TaxYear;

				T4ETable.Desc = Desc;
				if (T4E.EmploymentInsuranceBenefitRepaymentRate != null) T4ETable.Line7 = (double)T4E.EmploymentInsuranceBenefitRepaymentRate.Value;
				if (T4E.EmploymentInsuranceBenefitPaymentAmount != null) T4ETable.Line14 = (double)T4E.EmploymentInsuranceBenefitPaymentAmount.Value;
				if (T4E.RegularEmploymentInsuranceBenefitPaymentAmount != null) T4ETable.Line15 = (double)T4E.RegularEmploymentInsuranceBenefitPaymentAmount.Value;
				if (T4E.EmploymentInsuranceSupportPaymentAmount != null) T4ETable.Line17 = (double)T4E.EmploymentInsuranceSupportPaymentAmount.Value;
				if (T4E.TaxableTuitionAssistanceAmount != null) T4ETable.Line20 = (double)T4E.TaxableTuitionAssistanceAmount.Value;
				if (T4E.NonTaxableTuitionAssistanceAmount != null) T4ETable.Line21 = (double)T4E.NonTaxableTuitionAssistanceAmount.Value;
				if (T4E.IncomeTaxDeductedAmount != null) T4ETable.Line22 = (double)T4E.IncomeTaxDeductedAmount.Value;
				if (T4E.QuebecIncomeTaxDeductedAmount != null) T4ETable.Line23 = (double)T4E.QuebecIncomeTaxDeductedAmount.Value;
				if (T4E.TaxExemptEmploymentInsuranceBenefitAmount != null) T4ETable.Line18 = (double)T4E.TaxExemptEmploymentInsuranceBenefitAmount.Value;
				if (T4E.NonResidentIncomeTaxDeductedAmount != null) T4ETable.Line24 = (double)T4E.NonResidentIncomeTaxDeductedAmount.Value;
				if (T4E.EmploymentInsuranceOverpaymentRepaymentAmount != null) T4ETable.Line26 = (double)T4E.EmploymentInsuranceOverpaymentRepaymentAmount.Value;
				if (T4E.IncomeTaxDeductedReversalAmount != null) T4ETable.Line27 = (double)T4E.IncomeTaxDeductedReversalAmount.Value;
				if (T4E.EmploymentInsuranceBenefitRepaymentAmount != null) T4ETable.Line30 = (double)T4E.EmploymentInsuranceBenefitRepaymentAmount.Value;
				if (T4E.ConsolidatedRevenueFundPaymentAmount != null) T4ETable.Line33 = (double)T4E.ConsolidatedRevenueFundPaymentAmount.Value;
				if (T4E.ProvincialParentalInsurancePlanBenefitAmount != null) T4ETable.Line36 = (double)T4E.ProvincialParentalInsurancePlanBenefitAmount.Value;
			}
		}
		/// <summary>
		/// T5 slips: the description comes from the payer name when present, and the recipient type
		/// and currency codes are logged as text under label T5[n].
		/// </summary>
		private void InitT5(T5SlipType[] T5s, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;
			int i = 0;
			foreach (T5SlipType T5 in T5s)
			{
				AddRow(dataRep.T5, i);
				TDDDataRep.T5Row T5Table = dataRep.T5.Rows[i] as TDDDataRep.T5Row;
				i++;
				T5Table.HasData = 1;
				string slip = "T5" + "[" + i.ToString() + "]";
				if (T5.TaxYear != null) T5Table.TaxYear = T5.TaxYear;

				T5Table.Desc = Desc;
				// Uses the PayerName property, so the prefix follows the form language at the time
				// of parsing.
				if (T5.PayerName != null && T5.PayerName.Value != null) T5Table.Desc = PayerName + T5.PayerName.Value;
				if (T5.ActualNonEligibleDividendAmount != null) T5Table.Line10 = (double)T5.ActualNonEligibleDividendAmount.Value;
				if (T5.TaxableNonEligibleDividendAmount != null) T5Table.Line11 = (double)T5.TaxableNonEligibleDividendAmount.Value;
				if (T5.NonEligibleDividendTaxCreditAmount != null) T5Table.Line12 = (double)T5.NonEligibleDividendTaxCreditAmount.Value;
				if (T5.CanadianInterestAmount != null) T5Table.Line13 = (double)T5.CanadianInterestAmount.Value;
				if (T5.CapitalGainDividendAmount != null) T5Table.Line18 = (double)T5.CapitalGainDividendAmount.Value;
				if (T5.ActualEligibleDividendAmount != null) T5Table.Line24 = (double)T5.ActualEligibleDividendAmount.Value;
				if (T5.TaxableEligibleDividendAmount != null) T5Table.Line25 = (double)T5.TaxableEligibleDividendAmount.Value;
				if (T5.EligibleDividentTaxCreditAmount != null) T5Table.Line26 = (double)T5.EligibleDividentTaxCreditAmount.Value;
				if (T5.ReportedSlipRecipientTypeCode != null) AddLog(dataRep, slip, "23", 0, T5.ReportedSlipRecipientTypeCode.Value, false, "Beneficiary code", "Code du bénéficiaire");
				if (T5.CurrencyTypeCode != null) AddLog(dataRep, slip, "27", 0, T5.CurrencyTypeCode.Value, false, "Foreign currency code - See box 27 in the T4015 guide.", "Devises étrangère - Voir les renseignements à la case 27 du guide T4015.");
				if (T5.CanadianSourceOtherIncomeAmount != null) T5Table.Line14 = (double)T5.CanadianSourceOtherIncomeAmount.Value;
				if (T5.ForeignIncomeTaxPaidAmount != null) T5Table.Line16 = (double)T5.ForeignIncomeTaxPaidAmount.Value;
				if (T5.ForeignSourceIncomeAmount != null) T5Table.Line15 = (double)T5.ForeignSourceIncomeAmount.Value;
				if (T5.CanadianSourceRoyaltyAmount != null) T5Table.Line17 = (double)T5.CanadianSourceRoyaltyAmount.Value;
				if (T5.AnnuityAccruedIncomeAmount != null) T5Table.Line19 = (double)T5.AnnuityAccruedIncomeAmount.Value;
			}
		}

		/// <summary>
		/// RRSP income slips; the box 24 spouse indicator becomes Y when its underlying integer
		/// value is 0, and N otherwise.
		/// </summary>
		private void InitT4RSP(T4RSPSlipType[] T4RSPs, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;
			int i = 0;
			foreach (T4RSPSlipType T4RSP in T4RSPs)
			{
				AddRow(dataRep.T4RSP, i);
				TDDDataRep.T4RSPRow T4RSPTable = dataRep.T4RSP.Rows[i] as TDDDataRep.T4RSPRow;
				i++;
				T4RSPTable.HasData = 1;
				string slip = "T4RSP" + "[" + i.ToString() + "]";
				if (T4RSP.TaxYear != null) T4RSPTable.TaxYear = T4RSP.TaxYear;

				T4RSPTable.Desc = Desc;
				if (T4RSP.PayerName != null && T4RSP.PayerName.Value != null) T4RSPTable.Desc = PayerName + T4RSP.PayerName.Value;
				if (T4RSP.RRSPAnnuityIncomeAmount != null) T4RSPTable.Line16 = (double)T4RSP.RRSPAnnuityIncomeAmount.Value;
				if (T4RSP.RRSPSpouseRefundAmount != null) T4RSPTable.Line18 = (double)T4RSP.RRSPSpouseRefundAmount.Value;
				if (T4RSP.RRSPExcessContributionRefundAmount != null) T4RSPTable.Line20 = (double)T4RSP.RRSPExcessContributionRefundAmount.Value;
				if (T4RSP.RRSPWithdrawalCommutationAmount != null) T4RSPTable.Line22 = (double)T4RSP.RRSPWithdrawalCommutationAmount.Value;
				if (T4RSP.LLPWithdrawalAmount != null) T4RSPTable.Line25 = (double)T4RSP.LLPWithdrawalAmount.Value;
				if (T4RSP.RRSPDeregistrationAmount != null) T4RSPTable.Line26 = (double)T4RSP.RRSPDeregistrationAmount.Value;
				if (T4RSP.HBPWithdrawalAmount != null) T4RSPTable.Line27 = (double)T4RSP.HBPWithdrawalAmount.Value;
				if (T4RSP.OtherIncomeDeductionAmount != null) T4RSPTable.Line28 = (double)T4RSP.OtherIncomeDeductionAmount.Value;
				if (T4RSP.IncomeTaxDeductedAmount != null) T4RSPTable.Line30 = (double)T4RSP.IncomeTaxDeductedAmount.Value;
				if (T4RSP.DeceasedAnnuitantRRSPAmount != null) T4RSPTable.Line34 = (double)T4RSP.DeceasedAnnuitantRRSPAmount.Value;
				if (T4RSP.MarriageBreakdownTransferAmount != null) T4RSPTable.Line35 = (double)T4RSP.MarriageBreakdownTransferAmount.Value;
				if (T4RSP.RRSPSpouseContributionIndicator != null) T4RSPTable.Line24 = (int)T4RSP.RRSPSpouseContributionIndicator.Value == 0 ? "Y" : "N";
			}
		}
		/// <summary>
		/// RRIF income slips. The box 26 spouse indicator and the box 30 date are logged as text,
		/// and the date uses ToShortDateString, so its format follows the current culture.
		/// </summary>
		private void InitT4RIF(T4RIFSlipType[] T4RIFs, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;
			int i = 0;
			foreach (T4RIFSlipType T4RIF in T4RIFs)
			{
				AddRow(dataRep.T4RIF, i);
				TDDDataRep.T4RIFRow T4RIFTable = dataRep.T4RIF.Rows[i] as TDDDataRep.T4RIFRow;
				i++;
				T4RIFTable.HasData = 1;
				string slip = "T4RIF" + "[" + i.ToString() + "]";
				if (T4RIF.TaxYear != null) T4RIFTable.TaxYear = T4RIF.TaxYear;

				T4RIFTable.Desc = Desc;
				if (T4RIF.PayerName != null && T4RIF.PayerName.Value != null) T4RIFTable.Desc = PayerName + T4RIF.PayerName.Value;
				if (T4RIF.RIFTaxablePaymentAmount != null) T4RIFTable.Line16 = (double)T4RIF.RIFTaxablePaymentAmount.Value;
				if (T4RIF.DeceasedAnnuitantRIFAmount != null) T4RIFTable.Line18 = (double)T4RIF.DeceasedAnnuitantRIFAmount.Value;
				if (T4RIF.RIFDeregistrationAmount != null) T4RIFTable.Line20 = (double)T4RIF.RIFDeregistrationAmount.Value;
				if (T4RIF.OtherIncomeDeductionAmount != null) T4RIFTable.Line22 = (double)T4RIF.OtherIncomeDeductionAmount.Value;
				if (T4RIF.RIFExcessPaymentAmount != null) T4RIFTable.Line24 = (double)T4RIF.RIFExcessPaymentAmount.Value;
				if (T4RIF.RIFSpouseContributionIndicator != null) AddLog(dataRep, slip, "26", 0, (int)T4RIF.RIFSpouseContributionIndicator.Value == 0 ? "Y" : "N", false, "Spousal or common-law partner RRIF", "FERR au profit de l'époux ou conjoint de fait");
				if (T4RIF.IncomeTaxDeductedAmount != null) T4RIFTable.Line28 = (double)T4RIF.IncomeTaxDeductedAmount.Value;
				if (T4RIF.RIFDeceasedAnnuitantDate != null) AddLog(dataRep, slip, "30", 0, T4RIF.RIFDeceasedAnnuitantDate.Value.ToShortDateString(), false, "This is the RRIF annuitant's date of death", " Il s'agit de la date du décès du rentier du FERR");
				if (T4RIF.MarriageBreakdownTransferAmount != null) AddLog(dataRep, slip, "35", T4RIF.MarriageBreakdownTransferAmount.Value, null, true, "This is the RRIF annuitant's date of death", " Il s'agit de la date du décès du rentier du FERR");
				if (T4RIF.RIFTaxPaidAmount != null) AddLog(dataRep, slip, "36", T4RIF.RIFTaxPaidAmount.Value, null, false, "Tax-paid amount - See Guide T4040", "Montant libéré d'impôt - consultez le guide T4040");



			}
		}
		/// <summary>
		/// Benefit slips; the Manitoba percentage is logged through the amount argument, not as
		/// text.
		/// </summary>
		private void InitT5007(T5007SlipType[] T5007s, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;
			int i = 0;
			foreach (T5007SlipType T5007 in T5007s)
			{
				AddRow(dataRep.T5007, i);
				TDDDataRep.T5007Row T5007Table = dataRep.T5007.Rows[i] as TDDDataRep.T5007Row;
				i++;
				T5007Table.HasData = 1;
				string slip = "T5007" + "[" + i.ToString() + "]";
				if (T5007.TaxYear != null) T5007Table.TaxYear = T5007.TaxYear;

				T5007Table.Desc = Desc;
				if (T5007.PayerName != null && T5007.PayerName.Value != null) T5007Table.Desc = PayerName + T5007.PayerName.Value;
				if (T5007.WorkerCompensationBenefitAmount != null) T5007Table.Line10 = (double)T5007.WorkerCompensationBenefitAmount.Value;
				if (T5007.SocialAssistanceBenefitAmount != null) T5007Table.Line11 = (double)T5007.SocialAssistanceBenefitAmount.Value;
				if (T5007.ManitobaSocialAssistanceBenefitPercent != null) AddLog(dataRep, slip, "14", T5007.ManitobaSocialAssistanceBenefitPercent.Value, null, false, "Manitoba social assistance benefit percent", "Pourcentage du Manitoba de la prestations d’assistance sociale");
			}
		}

		/// <summary>
		/// Trust income slips; the trust name takes the place of the payer name in Desc. Boxes 18,
		/// 40, 41 and 45 to 48 are logged with label T3[n].
		/// </summary>
		private void InitT3(T3SlipType[] T3s, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;
			int i = 0;
			foreach (T3SlipType T3 in T3s)
			{
				AddRow(dataRep.T3, i);
				TDDDataRep.T3Row T3Table = dataRep.T3.Rows[i] as TDDDataRep.T3Row;
				i++;
				T3Table.HasData = 1;
				string slip = "T3" + "[" + i.ToString() + "]";
				if (T3.TaxYear != null) T3Table.TaxYear = T3.TaxYear;

				T3Table.Desc = Desc;
				if (T3.TrustName != null && T3.TrustName.Value != null) T3Table.Desc = PayerName + T3.TrustName.Value;
				if (T3.ActualEligibleDividendAmount != null) T3Table.Line49 = (double)T3.ActualEligibleDividendAmount.Value;
				if (T3.TaxableEligibleDividendAmount != null) T3Table.Line50 = (double)T3.TaxableEligibleDividendAmount.Value;
				if (T3.EligibleDividendTaxCreditAmount != null) T3Table.Line51 = (double)T3.EligibleDividendTaxCreditAmount.Value;
				if (T3.PostBudgetCapitalGainAmount != null) T3Table.Line21 = (double)T3.PostBudgetCapitalGainAmount.Value;
				if (T3.DeductibleCapitalGainAmount != null) T3Table.Line30 = (double)T3.DeductibleCapitalGainAmount.Value;
				if (T3.ActualNonEligibleDividendAmount != null) T3Table.Line23 = (double)T3.ActualNonEligibleDividendAmount.Value;
				if (T3.TaxableNonEligibleDividendAmount != null) T3Table.Line32 = (double)T3.TaxableNonEligibleDividendAmount.Value;
				if (T3.NonEligibleDividendTaxCreditAmount != null) T3Table.Line39 = (double)T3.NonEligibleDividendTaxCreditAmount.Value;
				if (T3.OtherIncomeAmount != null) T3Table.Line26 = (double)T3.OtherIncomeAmount.Value;
				if (T3.LumpSumPensionBenefitAmount != null) T3Table.Line22 = (double)T3.LumpSumPensionBenefitAmount.Value;
				if (T3.ForeignBusinessIncomeAmount != null) T3Table.Line24 = (double)T3.ForeignBusinessIncomeAmount.Value;
				if (T3.ForeignNonBusinessIncomeAmount != null) T3Table.Line25 = (double)T3.ForeignNonBusinessIncomeAmount.Value;
				if (T3.EligiblePensionIncomeAmount != null) T3Table.Line31 = (double)T3.EligiblePensionIncomeAmount.Value;
				if (T3.ForeignBusinessIncomeTaxPaidAmount != null) T3Table.Line33 = (double)T3.ForeignBusinessIncomeTaxPaidAmount.Value;
				if (T3.ForeignNonBusinessIncomeTaxPaidAmount != null) T3Table.Line34 = (double)T3.ForeignNonBusinessIncomeTaxPaidAmount.Value;
				if (T3.EligibleDeathBenefitAmount != null) T3Table.Line35 = (double)T3.EligibleDeathBenefitAmount.Value;
				if (T3.InsuranceSegregatedFundCapitalLossAmount != null) T3Table.Line37 = (double)T3.InsuranceSegregatedFundCapitalLossAmount.Value;
				if (T3.InvestmentTaxCreditAmount != null) T3Table.Line41 = (double)T3.InvestmentTaxCreditAmount.Value;
                if (T3.ReportedSlipRecipientTypeCode != null) AddLog(dataRep, slip, "18", 0, T3.ReportedSlipRecipientTypeCode.Value, false, "Beneficiary code", "Code du bénéficiaire");
				if (T3.InvestmentTaxCreditCostAmount != null) AddLog(dataRep, slip, "40", T3.InvestmentTaxCreditCostAmount.Value, null, false, "Investment tax credit – Include this amount on Form T2038(IND)", "Crédit d'impôt à l'investissement – Utilisez ce montant pour remplir le formulaire T2038(IND)");
				if (T3.InvestmentTaxCreditTypeCode != null) AddLog(dataRep, slip, "41", 0, T3.InvestmentTaxCreditTypeCode.Value, false, "  The investment code that should be identified as a footnote on this sl", "Le code de l'investissement qui devrait figurer dans l'espace réservé aux note");
				if (T3.PartXII2TrustTaxCreditAmount != null) T3Table.Line38 = (double)T3.PartXII2TrustTaxCreditAmount.Value;
				if (T3.OtherTrustCreditAmount != null) AddLog(dataRep, slip, "45", T3.OtherTrustCreditAmount.Value, null, false, "Other credits – Include the footnoted amount on Form T1129 for Newfoundland and Labrador or Form T1232 for Yukon, whichever applies", "Autres crédits – Utilisez le montant indiqué dans l'espace réservé aux notes pour remplir le formulaire T1129, pour Terre-Neuve-et-Labrador, ou le  formulaire T1232, pour le Yukon, selon le cas");
				if (T3.CostBaseAdjustmentAmount != null) T3Table.Line42 = (double)T3.CostBaseAdjustmentAmount.Value;
				if (T3.TransferrablePensionIncomeAmount != null) AddLog(dataRep, slip, "46", T3.TransferrablePensionIncomeAmount.Value, null, true, "OtherPension income qualifying for an eligible annuity for a minor", "Revenu de pension admissible pour l'acquisition d'une rente pour un mineur");
				if (T3.TransferrableRetirementAllowanceAmount != null) AddLog(dataRep, slip, "47", T3.TransferrableRetirementAllowanceAmount.Value, null, true, "Retiring allowance qualifying for transfer to an RPP or RRSP", " Allocation de retraite admissible au transfert dans un RPA ou un REER");
				if (T3.EligibleCharitableDonationAmount != null) AddLog(dataRep, slip, "48", T3.EligibleCharitableDonationAmount.Value, null, false, "Eligible amount of charitable donations – Depending on the type of donation, include this amount on line 337, 339, 340, or 342 of Schedule 9, whichever applies", "Montant admissible des dons de bienfaisance – Selon le genre de don de bienfaisance, inscrivez ce montant à la ligne 337, 339, 340 ou 342 de l'annexe 9, selon le cas");
			}
		}


		/// <summary>
		/// Securities disposition slips: the issuer name fills Desc, quantities and values go to
		/// columns, and codes and identification numbers are logged as text.
		/// </summary>
		private void InitT5008(T5008SlipType[] T5008s, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;
			int i = 0;
			foreach (T5008SlipType T5008 in T5008s)
			{
				AddRow(dataRep.T5008, i);
				TDDDataRep.T5008Row T5008Table = dataRep.T5008.Rows[i] as TDDDataRep.T5008Row;
				i++;
				T5008Table.HasData = 1;
				string slip = "T5008" + "[" + i.ToString() + "]";
				if (T5008.TaxYear != null) T5008Table.TaxYear = T5008.TaxYear;

				T5008Table.Desc = Desc;
				if (T5008.IssuerName != null && T5008.IssuerName.Value != null) T5008Table.Desc = PayerName + T5008.IssuerName.Value;
				if (T5008.CurrencyTypeCode != null) AddLog(dataRep, slip, "13", 0, T5008.CurrencyTypeCode.Value, false, "Foreign currency - you need to convert the amounts to Canadian dollars", "Devises étrangères - vous devez convertir les montants en dollars canadiens");
				if (T5008.SecuritySettlementAmount != null) T5008Table.Line21 = (double)T5008.SecuritySettlementAmount.Value;
				if (T5008.SecurityFaceValueAmount != null) T5008Table.Line19 = (double)T5008.SecurityFaceValueAmount.Value;
				if (T5008.SecurityBookValueAmount != null) T5008Table.Line20 = (double)T5008.SecurityBookValueAmount.Value;
				// The disposed quantity is a decimal cast to double, like the amounts.
				if (T5008.DisposedSecurityQuantity != null) T5008Table.Line16 = (double)T5008.DisposedSecurityQuantity.Value;
				if (T5008.DisposedSecurityDescription != null) T5008Table.Line17 = T5008.DisposedSecurityDescription.Value;
				if (T5008.ReportedSlipRecipientTypeCode != null) AddLog(dataRep, slip, "11", 0, T5008.ReportedSlipRecipientTypeCode.Value, true, "Beneficiary code", "Code du bénéficiaire");
				if (T5008.DisposedSecurityTypeCode != null) AddLog(dataRep, slip, "15", 0, T5008.DisposedSecurityTypeCode.Value, true, "Type code of securities", "Code de genre de titres");
				if (T5008.DisposedSecurityIdentificationNumber != null) AddLog(dataRep, slip, "18", 0, T5008.DisposedSecurityIdentificationNumber.Value, true, "ISIN/CUSIP number", "Numéro ISIN/CUSIP");
				// The received quantity uses the amount argument, while the box 22 and 24 entries
				// beside it use the string argument.
				if (T5008.ReceivedSecurityQuantity != null) AddLog(dataRep, slip, "23", T5008.ReceivedSecurityQuantity.Value, null, true, "Quantity of securities received on settlement", "Quantité de titres reçus en guise de règlement");
				if (T5008.ReceivedSecurityTypeCode != null) AddLog(dataRep, slip, "22", 0, T5008.ReceivedSecurityTypeCode.Value, true, "Type code of securities received on settlement", "Code de genre de titres reçus en guise de règlement");
				if (T5008.ReceivedSecurityIdentificationNumber != null) AddLog(dataRep, slip, "24", 0, T5008.ReceivedSecurityIdentificationNumber.Value, true, "Identification of securities received on settlement", "Désignation des titres reçus en guise de règlement");
			}
		}

		/// <summary>
		/// T1204 rows. PayName is copied only when the payer name element holds a non-empty
		/// value. An amended slip sets Amended to "Yes"; otherwise the column stays
		/// DBNull.
		/// </summary>
		private void InitT1204(T1204SlipType[] T1204s, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;
			int i = 0;
			foreach (T1204SlipType T1204 in T1204s)
			{
				AddRow(dataRep.T1204, i);
				TDDDataRep.T1204Row T1204Table = dataRep.T1204.Rows[i] as TDDDataRep.T1204Row;
				i++;
				T1204Table.HasData = 1;
				if (T1204.TaxYear != null) T1204Table.TaxYear = T1204.TaxYear;
				string slip = "T1204" + "[" + i.ToString() + "]";
				if (T1204.PayerName != null && T1204.PayerName.Value != null && T1204.PayerName.Value.Length > 0) T1204Table.PayName = T1204.PayerName.Value;
				if (T1204.ServicePaymentAmount != null) T1204Table.Line82 = (double)T1204.ServicePaymentAmount.Value;
				if (T1204.MixedServiceGoodsPaymentAmount != null) T1204Table.Line84 = (double)T1204.MixedServiceGoodsPaymentAmount.Value;
				if (T1204.SlipVersionDescription == SlipVersionDescriptionType.Amended) 
					T1204Table.Amended = "Yes";
			}
		}

		/// <summary>
		/// PRPP slips: the contract number is copied as is, and each contribution only when its
		/// Specified flag is set. Amended becomes Yes for an amended slip and otherwise keeps its
		/// row default.
		/// </summary>
		private void InitPRPP(PRPPSlipType[] RRPPs, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;
			int i = 0;
			foreach (PRPPSlipType r in RRPPs)
			{
				AddRow(dataRep.PRPP, i);
				TDDDataRep.PRPPRow PRPP = dataRep.PRPP.Rows[i] as TDDDataRep.PRPPRow;
				i++;
				string slip = "PRPP" + "[" + i.ToString() + "]";
				PRPP.HasData = 1;
				if (r.TaxYear != null) PRPP.TaxYear = r.TaxYear;
				if (r.PooledRegisteredPensionPlanContractNumber != null) PRPP.CtNum = r.PooledRegisteredPensionPlanContractNumber;
				if (r.EmployeeCurrentYearPooledRegisteredPensionPlanContributionAmountSpecified)
					PRPP.EC_acy = (double)r.EmployeeCurrentYearPooledRegisteredPensionPlanContributionAmount;
				if (r.EmployeeCurrentYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountSpecified)
					PRPP.EC_excy = (double)r.EmployeeCurrentYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmount;
				if (r.EmployeePriorYearPooledRegisteredPensionPlanContributionAmountSpecified)
					PRPP.EC_apy = (double)r.EmployeePriorYearPooledRegisteredPensionPlanContributionAmount;
				if (r.EmployeePriorYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmountSpecified)
					PRPP.EC_expy = (double)r.EmployeePriorYearTaxExemptIncomePooledRegisteredPensionPlanContributionAmount;
				if (r.EmployerPooledRegisteredPensionPlanContributionAmountSpecified)
					PRPP.EC_cm = (double)r.EmployerPooledRegisteredPensionPlanContributionAmount;
				if (r.SlipVersionDescription == SlipVersionDescriptionType.Amended) PRPP.Amended = "Yes";
			}
		}


		/// <summary>
		/// Manitoba rent assist slips; this routine writes no LoadLogs entries. The shelter benefit
		/// is copied on every slip, and Amend is always set: Yes for an amended slip, No otherwise.
		/// </summary>
		private void InitManitobaRentAssist(ManitobaRentAssistSlipType[] rents, TDDDataRep dataRep)
		{
			int i = 0;
			foreach (ManitobaRentAssistSlipType r in rents)
			{
				AddRow(dataRep.RentAssist, i);
				TDDDataRep.RentAssistRow rent = dataRep.RentAssist.Rows[i] as TDDDataRep.RentAssistRow;
				i++;
				rent.HasData = 1;
				if (r.TaxYear != null) rent.TaxYear = r.TaxYear;
				string slip = "Manitoba Rent Assist" + "[" + i.ToString() + "]";
				if (r.PayerName != null && r.PayerName.Value != null) rent.PayName = r.PayerName.Value;
                rent.MSB = (double)r.ManitobaShelterBenefitAmount;
				if (r.TaxYear != null) rent.TaxYear = r.TaxYear;
				rent.Amend = r.SlipVersionDescription == SlipVersionDescriptionType.Amended ? "Yes" : "No";
			}
			
		}
		/// <summary>
		/// RRSP contribution receipts. IssuerName starts empty so it is not left DBNull when the
		/// slip has no issuer element. Prior and current year contributions are copied on every
		/// slip.
		/// </summary>
		private void InitRRSP(RRSPContributionReceiptSlipType[] RRSPs, TDDDataRep dataRep)
		{
			TDDDataRep.LoadLogsRow logs = dataRep.LoadLogs.Rows[0] as TDDDataRep.LoadLogsRow;
			int i = 0;
			foreach (RRSPContributionReceiptSlipType r in RRSPs)
			{
				AddRow(dataRep.RRSP, i);
				TDDDataRep.RRSPRow RRSP = dataRep.RRSP.Rows[i] as TDDDataRep.RRSPRow;
				i++;
				string slip = "RRSP" + "[" + i.ToString() + "]";
				RRSP.HasData = 1;
				RRSP.IssuerName = "";
				if (r.IssuerName != null) RRSP.IssuerName = r.IssuerName.Value;
				if (r.RRSPNumber != null) RRSP.RRSPNumber = r.RRSPNumber;
				if (r.RRSPContractNumber != null) RRSP.ContractNumber = r.RRSPContractNumber;
				// IsSpouse is Yes only when the indicator equals the string 1; any other value
				// gives No.
				if (r.RRSPSpouseContributionIndicator != null) RRSP.IsSpouse = r.RRSPSpouseContributionIndicator.Equals("1") ? "Yes" : "No";
                RRSP.PriorYear = (double)r.PriorYearRRSPContributionAmount;
                RRSP.CurrentYear = (double)r.CurrentYearRRSPContributionAmount;
            }
		}
		/// <summary>
		/// Appends one informational entry to LoadLogs. The seeded row 0 is reused while it is the
		/// only row and its Tslip is still null; after that, every call adds a row. For example,
		/// the first call fills row 0, and the second sees Tslip set and adds row 1. Amount entries
		/// pass a null strVal, leaving StringVal DBNull; text entries pass 0 as value. notUsed is
		/// stored as Yes or No.
		/// </summary>
		private void AddLog(TDDDataRep dataRep, string slip, string box, decimal value, string strVal, bool notUsed, string desc_en, string desc_fr)
		{
			DataRow dr = null;
			// A new row is added unless the table holds exactly one row whose Tslip is still null.
			if (dataRep.LoadLogs.Rows.Count != 1
				|| !dataRep.LoadLogs.Rows[0].IsNull("Tslip"))
			{
				dr = dataRep.LoadLogs.NewRow();
				dataRep.LoadLogs.Rows.Add(dr);
			}
			else dr = dataRep.LoadLogs.Rows[0];
			TDDDataRep.LoadLogsRow log = dr as TDDDataRep.LoadLogsRow;
			log.Tslip = slip;
			log.Box = box;
			// The decimal value is stored as double, so text entries record an Amount of 0.
			log.Amount = (double)value;
			if (strVal != null) log.StringVal = strVal;
			log.Desc_en = desc_en;
			log.Desc_fr = desc_fr;
			log.NotUsed = notUsed ? "Yes" : "No";
		}

		#endregion
		/// <summary>
		/// Returns the array built by InitManifest, one entry per manifest line, or null when no
		/// manifest lines were read.
		/// </summary>
		public TaxPayerData[] TaxPayers { get { return _taxPayers; } }
		/// <summary>
		/// Linear search by user_id using string equality; the first match wins, and an unknown id
		/// gives null.
		/// </summary>
		public TDDDataRep GetDataRep(string id)
		{
			foreach(TaxPayerData d in _taxPayers)
			{
				if (d.user_id.Equals(id)) return d.data_rep;
			}
			return null;
		}
		/// <summary>
		/// When neither response is held, the result is UNEXPECTED_ERROR. Otherwise the switch runs
		/// on craResponseCode, which is set to 0 just before it, so the result is REQUEST_ACCEPTED.
		/// The remaining cases map numeric service codes to ReturnType values.
		/// </summary>
		public ReturnType ReturnCode
		{
			get
			{
				if (_craEfileResponse == null && _craNetfileResponse == null) return ReturnType.UNEXPECTED_ERROR;
				else
				{
					int craResponseCode = 0;
					switch (craResponseCode)
					{
							// success
						case 0:
							return ReturnType.REQUEST_ACCEPTED;
						case 10:
							return ReturnType.NOT_READY;
						case 20:
							return ReturnType.FOUND;
						case 201:
							return ReturnType.INVALID_REQUEST;
						case 202:
							return ReturnType.INVALID_SP_ID;
						case 203:
							return ReturnType.INVALID_TAX_YEAR;
						case 204:
							return ReturnType.INVALID_TOKEN;
						case 205:
							return ReturnType.INVALID_SIN;
						case 501:
							return ReturnType.SERVICE_UNAVAILABLE;
						case 502:
							return ReturnType.SYSTEM_BUSY;
						case 503:
							return ReturnType.SYSTEM_ERROR;
						default:
							return ReturnType.UNEXPECTED_ERROR;
					}
				}
			}
		}

		/// <summary>
		/// Saves the document into a memory stream and returns the object that the serializer reads
		/// back from it. Any exception is rethrown unchanged, keeping its stack trace.
		/// </summary>
		private static object DeserializeObject(System.Xml.XmlDocument xdoc, XmlSerializer xs)
		{
			try
			{
				MemoryStream memoryStream = new MemoryStream();
				// Save writes the whole document into the stream and leaves the position at its
				// end.
				xdoc.Save(memoryStream);
				// Rewinding is required; without it, Deserialize would start at the end of the
				// stream and find no content.
				memoryStream.Position = 0;
				XmlTextWriter xmlWriter = new System.Xml.XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);
				return xs.Deserialize(memoryStream);
			}
			catch (Exception)
			{ throw; }

		}
	}
}
