/*
 * Routes a link or button action on a tax form to the matching dialog, form, slip view, copy or
 * clear operation. GotoForm takes a key string and the sender control, and one large switch
 * handles it in one of three ways: it calls a method on the IFormLinkDriver, calls a static input
 * manager or form processor, or reads and writes data through the current TaxEngineManager. Most
 * row-aware cases cast the sender to TaxFormWinFormComponent and use its Row, TableName or
 * ColumnName. A key that no case matches goes to the default branch, which first offers it to
 * T1AdditionalInputManager and otherwise opens a form of that name. The three Copy methods move
 * schedule-12 attachment rows between spouse returns, or between the two attachment tables of one
 * return. ShowHelp maps a table and column key pair to one of the bilingual help helpers at the
 * end.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;
using static ZenleRex.TaxEngine.TaxDataRep;
using MacFormsManager;


namespace ZenleRex
{
	public class FormLinkHandler 
	{
		/// <summary>
		/// Reads TaxApplication.CurrentEngineManager on every access, so each case in GotoForm
		/// works on whatever engine is current at the moment it runs, not on one captured earlier.
		/// </summary>
		private static TaxEngineManager taxEngine
		{
			get { return TaxApplication.CurrentEngineManager; }
		}

		/// <summary>
		/// Treats a value as zero when it lies strictly between -0.000001 and 0.000001; for example
		/// 0.0000005 gives true, while 0.000001 gives false.
		/// </summary>
		private static bool  Zero(double val) { return ((val > -0.000001) && (val < 0.000001)); }

		/// <summary>
		/// Copies every FS12Att row that has a Seq into the spouse's engine under the same Seq,
		/// then copies Line2 and Line3 of the first FS12 row. All exceptions are discarded, so a
		/// failure partway through ends the copy silently and keeps whatever rows were already
		/// written.
		/// </summary>
		public static void CopyFS12ToSpouceReturn(  TaxEngineManager  engineMgr)
		{
			try
			{
				// If SpouseEngineMgr is null, the DataCache access on the next line throws, and
				// the empty catch ends the method.
				TaxEngineManager taxEngineMgr = engineMgr.SpouseEngineMgr;
				// Rows[0] throws when the FS12 table has no rows. The as cast gives null when the
				// row is not an FS12Row, and the Line2 assignment further down then throws into
				// the catch.
				FS12Row fs12 = engineMgr.DataCache.FS12.Rows[0] as FS12Row;
				FS12Row fs12OtherReturn = taxEngineMgr.DataCache.FS12.Rows[0] as FS12Row;
				foreach (FS12AttRow f in engineMgr.DataCache.FS12Att.Rows)
				{
					int seq = -1;
					// Seq is the key that addresses the target row through SetData, so a row
					// without it cannot be placed and is skipped.
					if( f.IsSeqNull()  )  
						continue; 
					else
						seq = f.Seq; 
					foreach(DataColumn c in  engineMgr.DataCache.FS12Att.Columns)  
					{
						// Seq is passed as the row key rather than as data, and SIN is never
						// written, so the spouse return keeps its own value.
						if (c.ColumnName.Equals("Seq") || c.ColumnName.Equals("SIN"))
							continue;
						// Null cells are skipped, so the spouse's existing value in that column
						// stays as it is instead of being blanked.
						if (f.IsNull(c) == false)
							taxEngineMgr.SetData("FS12Att", c.ColumnName, seq, f[c]);
					}
				} 
				// These two lines are assigned straight onto the spouse's first FS12 row rather
				// than through SetData, and only after every attachment row has been copied.
				fs12OtherReturn.Line2 = fs12.Line2;
				fs12OtherReturn.Line3 = fs12.Line3;
			} 
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Follows the same pattern as the FS12 copy, but for PS12Att and the first PS12 row.
		/// Exceptions are discarded in the same way.
		/// </summary>
		public static void CopyPS12ToSpouceReturn(  TaxEngineManager  engineMgr)
		{
			try
			{
				TaxEngineManager btaxEngineMgr = engineMgr.SpouseEngineMgr;
				PS12Row ps12 = engineMgr.DataCache.PS12.Rows[0] as PS12Row;
				PS12Row ps12OtherReturn = btaxEngineMgr.DataCache.PS12.Rows[0] as PS12Row;
				foreach (PS12AttRow p in engineMgr.DataCache.PS12Att.Rows)
				{
					int seqb = -1;   
					if (p.IsSeqNull()) 
						continue; 
					else
						seqb = p.Seq; 
					foreach(DataColumn c in  engineMgr.DataCache.PS12Att.Columns) 
					{ 
						if (c.ColumnName.Equals("Seq") || c.ColumnName.Equals("SIN"))
							continue;
						if (p.IsNull(c) == false)
							btaxEngineMgr.SetData("PS12Att", c.ColumnName, seqb, p[c]);
					} 
				}
				ps12OtherReturn.Line2 = ps12.Line2;
				ps12OtherReturn.Line4 = ps12.Line5;

			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Copies within a single return: each FS12Att row with a Seq is written into PS12Att under
		/// the same Seq, using the FS12Att column names. The copy therefore relies on PS12Att
		/// accepting those names. No FS12 line values are copied, and errors are swallowed.
		/// </summary>
		public static void  CopyFS12ToPS12( TaxEngineManager  engineMgr)
		{
			try
			{
				foreach( FS12AttRow f in engineMgr.DataCache.FS12Att.Rows) 
				{ 
					int seqc = -1;   
					if(  f.IsSeqNull()  )  
						continue; 
					else
						seqc = f.Seq; 
					foreach(DataColumn c in  engineMgr.DataCache.FS12Att.Columns) 
					{ 
						if (c.ColumnName.Equals("Seq") || c.ColumnName.Equals("SIN"))
							continue;
						if( f.IsNull(c) == false )  engineMgr.SetData("PS12Att", c.ColumnName, seqc, f[c]); 
					} 
				} 
			}
			catch(Exception)
			{
			}
		}
		
		/// <summary>
		/// Maps a component row to a label in blocks of six: rows 0–5 give BUS 1–6, 6–11 give PROF
		/// 1–6, 12–17 give COMM 1–6, and 18–23 give T2121 1–6. For example, row 8 gives
		/// "T2125[PROF](3)". A negative row falls into the first branch.
		/// </summary>
		private static string GetT2125FormName(TaxFormWinFormComponent t2125cmp)
		{
			if (t2125cmp.Row < 6)
				return "T2125[BUS](" + (t2125cmp.Row + 1).ToString() + ")";
			else if (t2125cmp.Row < 12)
				return "T2125[PROF](" + (t2125cmp.Row - 5).ToString() + ")";
			else if (t2125cmp.Row < 18)
				return "T2125[COMM](" + (t2125cmp.Row - 11).ToString() + ")";
			else if (t2125cmp.Row < 24)
				return "T2121(" + (t2125cmp.Row - 17).ToString() + ")";
			// Row 24 and above gets an empty label, and callers still pass it to ConfirmCopy or
			// ConfirmClear.
			return "";
		}

		/// <summary>
		/// Dispatches a link key. The sender is cast separately in each case, so a case that needs
		/// row data does nothing, returns early or throws, depending on the case, when the sender
		/// is some other control. The copy and clear cases show a busy cursor and reset it in
		/// finally, so it is cleared even if a processor throws.
		/// </summary>
		public static void  GotoForm(IFormLinkDriver _driver, object sender, string toForm)
		{
			//copy to spouce return message
			string CopyToSpouseReturnMessageEn = "The copy is done. Please go to the spouse's return to review the copied information.";
			string CopyToSpouseReturnMessageFr = "La copie est terminée. S'il vous plaît aller à la déclaration du conjoint pour examiner les informations copiées";

			switch (toForm)
			{
				// The four T1 page keys map to zero-based page indexes 0 to 3.
				case "T1P1":  
				{ 
					_driver.T1Page(0);
				}break;
				case "T1P2":  
				{ 
					_driver.T1Page(1);
				}break;
				case "T1P3":  
				{ 
					_driver.T1Page(2); 
				}break;
				case "T1P4":  
				{ 
					_driver.T1Page(3); 
				}break;
				
				case "T776Copy":  
				{ 
					try
					{
						// The cursor is set before the sender cast, and the finally block resets
						// it even when the cast fails and nothing else happens.
						_driver.SetCursor(true);
						TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;

						if (cmp != null)
						{
							int row = cmp.Row;

							// The user sees a 1-based number, so row 0 is confirmed as "T776(1)",
							// while the processor receives the zero-based row.
							if (_driver.ConfirmCopy("T776(" + (row + 1).ToString() + ")"))
							{
								// The success message appears only when the processor returns
								// true. A declined confirmation or a false result leaves the user
								// with no message.
								if (TaxFormT776Processor.CopyToSpouceReturn(taxEngine, row))
									_driver.ShowError(CopyToSpouseReturnMessageEn, CopyToSpouseReturnMessageFr, TaxEngineSeverity.Info);
							};
						}
					}
					finally
					{
						_driver.SetCursor(false);
					}    
				}break;
				
				case "T2125Copy":  
				{
					try 
					{
						_driver.SetCursor(true);
						TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;

						if (cmp != null)
						{
							int row = cmp.Row;

							// The confirmation label comes from the six-row block mapping, but the
							// raw row is passed to the T2124 processor.
							if (_driver.ConfirmCopy(GetT2125FormName(cmp)))
							{
								if (TaxFormT2124Processor.CopyToSpouceReturn(taxEngine, row))
									_driver.ShowError(CopyToSpouseReturnMessageEn, CopyToSpouseReturnMessageFr, TaxEngineSeverity.Info);
							};
						}
					}
					finally
					{
						_driver.SetCursor(false);
					}    
				}break;
				
				case "T2042Copy":  
				{
					try
					{
						_driver.SetCursor(true);
						TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
						if (cmp != null)
						{
							int row = cmp.Row;
							// Uses the same 1-based label and zero-based processor row as the T776
							// copy.
							if (_driver.ConfirmCopy("T2042(" + (row + 1).ToString() + ")"))
							{
								if (TaxFormT2042Processor.CopyToSpouceReturn(taxEngine, row))
									_driver.ShowError(CopyToSpouseReturnMessageEn, CopyToSpouseReturnMessageFr, TaxEngineSeverity.Info);
							};
						}
					}
					finally
					{
						_driver.SetCursor(false);
					}    
				}break;
				
				case "FS12CP":  
				{
					try
					{
						_driver.SetCursor(true);
						// The French label is the default and is replaced only when the language
						// is English, so any other language setting shows the French text.
						string schdesc = "Annexe 12";
						if (TaxApplication.taxFormLanguage == TaxFormLanguage.eEnglish) schdesc = "Schedule 12";
						if (_driver.ConfirmCopy(schdesc))
						{
							// No completion message follows this copy, and because the copy method
							// swallows its errors, nothing tells the user whether it worked.
							CopyFS12ToSpouceReturn(taxEngine);
						};
					}
					finally
					{
						_driver.SetCursor(false);
					}    
				}break;
				
				case "PS12CP":  
				{ 
					try
					{
						_driver.SetCursor(true);
						string schdesc = "Annexe 12";
						if (TaxApplication.taxFormLanguage == TaxFormLanguage.eEnglish) schdesc = "Schedule 12";
						if (_driver.ConfirmCopy(schdesc))
						{
							CopyPS12ToSpouceReturn(taxEngine);
						};
					}
					finally
					{
						_driver.SetCursor(false);
					}    
				}break;
				
				case "FS2PS12CP":  
				{
					try
					{
						_driver.SetCursor(true);
						// Unlike the spouse copies, this in-return copy asks for no confirmation.
						CopyFS12ToPS12(taxEngine);
					}
					finally
					{
						_driver.SetCursor(false);
					}    
				}break;   
				
				case "CLEAR": 
				{
					try
					{
						_driver.SetCursor(true);
						TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
						if (cmp != null)
						{
							// A table name not listed below leaves the label empty, but the user
							// is still asked to confirm. A confirmed clear for such a table then
							// matches no case in the inner switch and changes nothing.
							string desc = "";

							switch (cmp.TableName)
							{
								case "T776P1": desc = "T776"; break;
								case "T777": desc = "T777"; break;
								case "T2124P1": desc = GetT2125FormName(cmp); break;
								case "T2042P1": desc = "T2042(" + (cmp.Row + 1).ToString() + ")"; break;
								case "T1163P1": desc = "T1163"; break;
							}
							if (_driver.ConfirmClear(desc))
							{
								switch (cmp.TableName)
								{

									case "T776P1":  TaxFormT776Processor.ClearForm(taxEngine, cmp.Row);
										break;
									case "T777":  TaxFormT777Processor.ClearForm(taxEngine, cmp.Row);
										break;
									case "T2124P1": TaxFormT2124Processor.ClearForm(taxEngine, cmp.Row);
										break;
									case "T2042P1":  TaxFormT2042Processor.ClearForm(taxEngine, cmp.Row);
										break;
									// T1163 is always cleared at row 0, whatever row the component
									// reports.
									case "T1163P1":  TaxFormT1163Processor.ClearForm(taxEngine, 0);
										break;
										
								}
							}
						}
					}
					finally
					{
						_driver.SetCursor(false);
					}    
				}break;
				    
				case "FS12Att":  
				{ 
					_driver.ShowFS12Att(); 
				}break;
				    
				case "PS12Att":  
				{  
					_driver.ShowPS12Att(); 
				}break;
				    
				case "FS3Attach":  
				{ 
					_driver.ShowFS3Att(); 
				}break;
				    
				
				case "L476":  
				{ 
					// The first argument names the detail table, and the next two are its English
					// and French titles.
					_driver.ShowDetailedAmount("L476Details",
												"Tax paid by instalments",
												"Impôt payé par acomptes provisionnels");
				}break;

				case "L221_2":  
				{ 
					_driver.ShowDetailedAmount("L221_2Details",
													"Interest expenses",
													"Frais d'intérêt");
				}break;

				case "T4":  
				{ 
					// Each T-slip key passes its EnumTSlip member, cast to int, to gotoTSlip. The
					// key text and the enum member name do not always match exactly, as with
					// T4RSP.
					_driver.gotoTSlip((int)EnumTSlip.T4); 
				}break;

				case "RC62":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.RC62); 
				}break;
				
				case "T4A":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T4A); 
				}break;
				    
				case "T4E":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T4E); 
				}break;
				    
				case "T4F":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T4F); 
				}break;
				    
				case "T4RSP":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T4RSSP); 
				}break;
				    
				case "T4RIF":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T4RIF); 
				}break;
				    
				case "T4PS":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T4PS); 
				}break;
				    
				case "T4A(OAS)":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T4AOAS); 
				}break;
				    
				case "T4A(P)":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T4AP); 
				}break;
				    
				case "T4A-RCA":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T4ARCA); 
				}break;
				    
				case "T5":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T5); 
				}break;
				    
				case "T5006":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T5006); 
				}break;
				    
				case "T5007":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T5007); 
				}break;
				    
				case "T5008":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T5008); 
				}break;
				    
				case "T3":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T3); 
				}break;
				    
				case "T5013":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T5013); 
				}break;
				    
				case "T10":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T10); 
				}break;
				    
				case "T2202":  
				{ 
					_driver.gotoTSlip((int)EnumTSlip.T2202); 
				}break;
				    
				case "RL1":  
				{ 
					// The RL keys follow the same pattern, but go through gotoRL with the RL
					// members of the same enum.
					_driver.gotoRL((int)EnumTSlip.RL1); 
				}break;
				    
				case "RL2":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL2); 
				}break;
				    
				case "RL3":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL3); 
				}break;
				    
				case "RL4":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL4); 
				}break;
				    
				case "RL5":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL5); 
				}break;
				    
				case "RL6":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL6); 
				}break;
				    
				case "RL7":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL7); 
				}break;
				    
				case "RL8":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL8); 
				}break;
				    
				case "RL10":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL10); 
				}break;
				    
				case "RL16":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL16); 
				}break;
				    
				case "RL18":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL18); 
				}break;
				    
				case "RL19":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL19); 
				}break;

				case "RL20":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL20); 
				}break;
				    
				case "RL22":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL22); 
				}break;
				    
				case "RL25":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL25); 
				}break;
				    
				case "RL26":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL26); 
				}break;
				    
				case "RL24":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL24); 
				}break;
				    
				case "RL30":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL30); 
				}break;
				    
				case "RL31":  
				{ 
					_driver.gotoRL((int)EnumTSlip.RL31); 
				}break;
				    

				case "T1GEN":  
				{ 
					_driver.StartWizard(); 
				}break;
				    

				case "T1Line104":  
				{  
					_driver.ShowT1Line104(); 
				}break;
				    

				case "Alimony":  
				{ 
					_driver.ShowTslipForm("Alimony");
				}break;
				    

				case "T1Line130":  
				{ 
					_driver.ShowT1Line130(); 
				}break;
				    

				case "T1Line115":  
				{ 
					_driver.ShowT1Line115(); 
				}break;
				    

				case "L6802":  
				{ 
					// Chooses in order. A checked LSp box opens the line dialog. Otherwise linked
					// returns get the T1032 help text. Otherwise the FWK form is added.
					if (taxEngine.IsChecked("T1032", "LSp"))
						_driver.ShowT1Line6802();
					else if (taxEngine.IsLinkedReturns)
                        ShowHelp(_driver, "T1032", "L6802");
					else _driver.AddTaxForm("FWK");
				}break;

				case "T1163L9896":  
				{ 
                    T1AdditionalInputManager.Show_T1163_L9896();
				}break;

				case "CPT30":  
				{ 
					_driver.ShowCPT30(); 
				}break;
				    
				case "L6804":  
				{ 
                    T1AdditionalInputManager.Show_T1032LineM();
				}break;

				case "T777L25":  
				{ 
                    T1AdditionalInputManager.Show_T777_Line25();
				}break;
				    

				case "T2209":  
				{ 
                    T1AdditionalInputManager.Show_ForeignInc();
				}break;
				    

				case "T1032O":  
				{ 
					// The optimizer needs linked returns and a checked LSplit box, and each
					// missing condition gives its own message. The flag passed to
					// ShowPensionOptimizer is true here and false in the TP_Q case.
					if (!taxEngine.IsLinkedReturns)
						_driver.ShowError(TaxEngineNLS.ErrorMessage(MSGID.BID_Not_Linked_Copies));
					else if (taxEngine.IsChecked("T1032", "LSplit"))
						_driver.ShowPensionOptimizer(true);
					else
						_driver.ShowError(TaxEngineNLS.ErrorMessage(MSGID.BID_T1032LSplit_M)); 
				}break;

				case "TP_Q":  
				{ 
					if (!taxEngine.IsLinkedReturns)
						_driver.ShowError(TaxEngineNLS.ErrorMessage(MSGID.BID_Not_Linked_Copies));
					else if (taxEngine.IsChecked("TP_Q", "Split") &&
							(taxEngine.GetValue("TP_Q", "Line10") > 0.0))
						_driver.ShowPensionOptimizer(false);
					else
						_driver.ShowError(TaxEngineNLS.ErrorMessage(MSGID.BID_TP_QSplit_M_L5)); 
				}break;
				    

				case "T1Line207":  
				{ 
					_driver.ShowT1Line207(); 
				}break;
				    

				case "T1Line256":  
				{ 
					T1AdditionalInputManager.Show_Line256(); 
				}break;
				    

				case "MED":  
				{ 
					_driver.ShowMedicaExp(); 
				}break;
				    

				case "RRSP":  
				{ 
					_driver.ShowRRSP(); 
				}break;
				    

				case "L252":  
				{ 
					T1AdditionalInputManager.Show_Line252(); 
				}break;
				    

				case "DEPS":  
				{  
					_driver.ShowDEPS(); 
				}break;
				    
				case "FT1M":  
				{ 
					_driver.ShowMovingExpenses(); 
				}break;
				    

				case "FT777":  
				{  
					_driver.ShowFT777(); 
				}break;
				    
				case "FT776":  
				{  
					_driver.ShowFT776(); 
				}break;
				    
				case "TP128":  
				{
					_driver.ShowTP128(); 
				}break;
				    

				case "FT2042":  
				{  
					_driver.ShowFT2042(); 
				}break;
				    

				case "FT2124":  
				{  
					// The offsets 0, 6, 12 and 18 passed to ShowFT2124 are the first rows of the
					// six-row blocks that GetT2125FormName uses.
					_driver.ShowFT2124(0); 
				}break;
				    



				case "FT2124C":  
				{  
					_driver.ShowFT2124(6); 
				}break;
				    

				case "FT2032":  
				{  
					_driver.ShowFT2124(12); 
				}break;
				    

				case "FT2121":  
				{ 
					_driver.ShowFT2124(18); 
				}break;
				    

				case "PKDEP":  
				{  
					// A negative id means no dependant was picked, and return leaves GotoForm at
					// once.
					int person = _driver.PickDependantId();
					if (person < 0) return;

					var dlgCmp = sender as TaxFormWinFormComponent;
					if (dlgCmp == null)
					{
						// An English and a French text are passed with Error severity when the
						// sender is not a form component.
						_driver.ShowError("Unexpected error. Cannot set the dependent.", "Erreur inattendue.", TaxEngineSeverity.Error);
						return;
					}
					PickNameHandler.HandlePickRequest(dlgCmp, person);
				}break;

				case "RMDEP":  
				{ 
					var dlgCmp= sender as TaxFormWinFormComponent;
					if (dlgCmp != null)
					{
						// A sender that is not a form component is ignored with no message.
						PickNameHandler.HandleClearRequest(dlgCmp);
					}
				}break;

				case "T778EI":  
				{ 
					T1AdditionalInputManager.Show_T778EarnedIncome(); 
				}break;
				    

				case "T1Line232":  
				{  
					T1AdditionalInputManager.Show_Line232(); 
				}break;
				    

				case "T1Line251":  
				{ 
					T1AdditionalInputManager.Show_Line251(); 
				}break;
				    

				case "T1Line129":  
				{ 
					T1AdditionalInputManager.Show_Line129(); 
				}break;
				    

				case "S9Line1":  
				{ 
					_driver.ShowDonations(); 
				}break;

				case "TPS":  
				{
					TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
					// This case passes cmp.RowId to the list selection, while the naics case below
					// passes cmp.Row.
					_driver.ListSelection(ListSelectionType.TPS, cmp.TableName, cmp.ColumnName, cmp.RowId); 
				}break;
 
				case "naics":  
				{
					TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
					_driver.ListSelection(ListSelectionType.NAICS, cmp.TableName, cmp.ColumnName, cmp.Row); 
				}break;

				case "ForInc":  
				{ 
					T1AdditionalInputManager.Show_ForeignInc();
				}break;

				case "ForBInc":  
				{
					T1AdditionalInputManager.Show_ForeignBInc(); 
				}break;
				    

				case "LogInc":  
				{  
					_driver.ShowLogging(); 
				}break;
				    

				case "PrYeCG":  
				{ 
					T1AdditionalInputManager.Show_PiorCapitalGains(); 
				}break;
				    

				case "BusInc":  
				{
					TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
					// Cases that need the sender's row return from GotoForm early when the sender
					// is not a form component.
					if (cmp == null) return;
					T1AdditionalInputManager.Show_BusInc(cmp.Row); 
				}break;
				    

				case "T2125B":  
				{
					TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
					if (cmp == null) return;

					// Rows 0–5 open the business income dialog, rows 6–11 open the commission
					// dialog, and every later row shows an error.
					if (cmp.Row < 6)
						T1AdditionalInputManager.Show_BusinessInc(cmp.Row);
					else if (cmp.Row < 12)
						T1AdditionalInputManager.Show_CommInc(cmp.Row);
					else
						_driver.ShowError(TaxEngineNLS.ErrorMessage(MSGID.BID_T2125_B)); 
				}break;
				    

				case "T2125P":  
				{
					TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
					if (cmp == null) return;
					// Only rows 12 and above open the dialog, and all lower rows show the error.
					if (cmp.Row >= 12)
                        T1AdditionalInputManager.Show_ProfesionalInc(cmp.Row);
					else
						_driver.ShowError(TaxEngineNLS.ErrorMessage(MSGID.BID_T2125_P)); 
				}break;
				    

				case "TP128_110":  
				{
					TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
					if (cmp == null) return;
					// The message gets the 1-based row number, so row 0 is reported as 1.
					_driver.ShowError(TaxEngineNLS.ErrorMessage1(MSGID.BID_TP128_110, Convert.ToString(cmp.Row + 1)));
				}break;
				    

				case "TP80_110":  
				{
					TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
					if (cmp == null) return;

					// Turns the component row into a 1-based row within its block and a column
					// code. Rows 0–5 use "135", 6–11 use "139", and 12 and above use "137". For
					// example, Row 8 gives row 3 with "139", and Row 14 gives row 3 with "137".
					int row = 1;
					string col = "135";

					if (cmp.Row < 6)
						row += cmp.Row;
					else if (cmp.Row < 12)
					{
						row += cmp.Row - 6;
						col = "139";
					}
					else
					{
						row += cmp.Row - 12;
						col = "137";
					}  
					_driver.ShowError(TaxEngineNLS.ErrorMessage2(MSGID.BID_TP80_110, Convert.ToString(row), col));
				}break;

				case "L8230":  
				{ 
					TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
					if (cmp == null) return; 
					T1AdditionalInputManager.Show_L8230(cmp.Row); 
				}break;
				    

				case "TP128L246":  
				{
					TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
					if (cmp == null) return;

					T1AdditionalInputManager.Show_TP128L246(cmp.Row); 
				}break;
				    

				case "TP128L346":  
				{
					TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
					if (cmp == null) return;
                    T1AdditionalInputManager.Show_TP128L346(cmp.Row);
				}break;
				    

				case "L212":  
				{ 
					T1AdditionalInputManager.Show_Line212(); 
				}break;
				    

				case "L249":  
				{ 
					T1AdditionalInputManager.Show_Line249(); 
				}break;
				    

				case "T936Line11":  
				{ 
					T1AdditionalInputManager.Show_T936Line11(); 
				}break;
				    

				case "T936Line12":  
				{ 
					T1AdditionalInputManager.Show_T936Line12(); 
				}break;
				    

				case "NLInsert":  
				{
					_driver.ShowNLInsert();
				}break;

				case "StChg":  
				{
					_driver.MaritalStatusChange();
				}break;

				case "SpsInc":
					{
						// MaritalStatus "1" or "2" sets result to false. That suppresses both the
						// spouse income dialog and the FS5 refresh below.
						bool result = true;
                        string maritalStatus = taxEngine.GetData("UserInfo", "MaritalStatus").ToString();

                        if (maritalStatus.Equals("1") || maritalStatus.Equals("2"))
                            result = false;
                        
						string SpouseFormCreated = taxEngine.GetData("Netfile", "L5522_1").ToString();
                        
						// Both sides are plain bools already computed, so the non-short-circuit &
						// gives the same result as &&.
						if (SpouseFormCreated.Equals("Yes") & result)
							{
                                T1AdditionalInputManager.Show_SpouceInc();

								// The dialog is shown again, after a message, for as long as the
								// spouse's net income is zero within Zero's tolerance and
								// SpouseNoInc does not start with "Y". The loop has no other way
								// out.
								while (
                                    (Zero(taxEngine.GetValue("UserInfo", "SpouceNetIncome")) == true) &&
                                        (taxEngine.GetData("UserInfo", "SpouseNoInc").ToString().StartsWith("Y") == false))
							{
                                _driver.ShowError(TaxEngineNLS.ErrorMessage(MSGID.BID_UserSC));
                                T1AdditionalInputManager.Show_SpouceInc();
							}
						}

						// The FS5 refresh depends only on the marital status test, so it runs even
						// when L5522_1 is not "Yes" and no dialog was shown.
						if (result) taxEngine.RefreshTable("FS5");
					}break;

	 			case "MBL6130":  
				{ 
					_driver.ShowMBL6130(); 
				}break;
				    

				case "TP1Line128":  
				{ 
					_driver.ShowTP1Line128(); 
				}break;
				    

				case "Netfile5347":  
				{ 
					T1AdditionalInputManager.Show_Netfile5347(); 
				}break;
				    

				case "HELP":  
				{
					TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;
					if (cmp != null) ShowHelp(_driver, cmp.TableName, cmp.ColumnName);
				}break;
				    

				case "GST":  
				{ 
					ShowHelp(_driver, "UserInfo", "GSTCredit"); 
				}break;
				    

				case "FS10Line1":  
				{ 
					T1AdditionalInputManager.Show_FS10Line1(); 
				}break;
				    

				case "FS10Line3":  
	 			{ 
					T1AdditionalInputManager.Show_FS10Line3(); 
				}break;
				    

				case "FS10Line9":  
				{ 
					T1AdditionalInputManager.Show_FS10Line9(); 
				}break;
				    

				case "FS10_379":  
				{ 
					T1AdditionalInputManager.Show_FS10Line379(); 
				}break;
				    

				case "Line364":  
				{ 
					T1AdditionalInputManager.Show_Line364(); 
				}break;
				    

				case "SK_SPP":  
				{ 
					T1AdditionalInputManager.Show_SK_SPP(); 
				}break;
				    

				case "F6835":  
				{ 
					T1AdditionalInputManager.Show_L6835(); 
				}break;
				    

				case "T1013":  
				{
					TaxFormWinFormComponent cmp = sender as TaxFormWinFormComponent;

					if (cmp != null)
					{
						// Opening this column copies the home and work phone numbers from UserInfo
						// into T1013.
						if (cmp.ColumnName.Equals("P1Fname"))
						{
                            taxEngine.SetData("T1013", "P1PhH", taxEngine.GetData("UserInfo", "PhoneHome"));
                            taxEngine.SetData("T1013", "P1PhW", taxEngine.GetData("UserInfo", "PhoneWork"));
						}
						else if (cmp.ColumnName.Equals("P2Rep"))
						{
							try
							{
                                // Defaults are read from a T1013DefaultConfig.xml file in the tax
                                // file save folder. When the file is missing, only the name is
                                // built.
                                string defaultValueFile = ApplicationStorage.TaxFileSaveDir + "T1013DefaultConfig.xml";

								if (System.IO.File.Exists(defaultValueFile) == true)
								{
									// Clone copies the T1013 schema without its rows, so ReadXml
									// loads the file against the same columns.
									DataTable tb = taxEngine.DataCache.T1013.Clone();

									tb.ReadXml(defaultValueFile);

									foreach (DataColumn c in tb.Columns)
									{
										// These columns are never taken from the defaults: the
										// identity and confirmation fields, the phones set from
										// UserInfo above, and P6Name, which is built below.
										if (c.ColumnName.Equals("SIN") ||
											c.ColumnName.Equals("Confirmation") ||
											c.ColumnName.Equals("FileTime") ||
											c.ColumnName.Equals("P1PhH") ||
											c.ColumnName.Equals("P1PhW") ||
											c.ColumnName.Equals("P6Name") ||
											c.ColumnName.Equals("P1Sin"))
											continue;

										// Only the first row of the file is used, and its null
										// cells leave the return's values unchanged. A file with
										// no rows throws here, and the catch then skips the name
										// step as well.
										if (tb.Rows[0].IsNull(c.ColumnName) == true)
											continue;

                                        taxEngine.SetData("T1013", c.ColumnName, tb.Rows[0][c.ColumnName]);
									}
								}

                                // Builds "first initial last" with single spaces. For example,
                                // "A", "B" and "C" give "A B C", and an empty initial gives "A C".
                                string pi = taxEngine.GetString("UserInfo", "Initial");

								if (pi.Length == 0)
									pi = " ";
								else
									pi = " " + pi + " ";

                                taxEngine.SetData("T1013", "P6Name", taxEngine.GetString("UserInfo", "FirstName") + pi + taxEngine.GetString("UserInfo", "LastName"));

							} 
							catch (Exception)
							{
							}
						}
						else if (cmp.ColumnName.Equals("SIN"))
						{
							// Opening the SIN column hands filing to the driver instead of
							// changing data.
							_driver.FileT1013();
						}
					}
				}break;
				    

				case "T1135":  
				{
					_driver.FileT1135(); 
				}break;
				    

				case "ON479":  
				{ 
					_driver.ShowOntarioONBENHelp(); 
				}break;
				    

				case "TSLIP":  
				{
					_driver.HandleTSLIPButton(sender);
				}break;
				    

				case "RC381":  
				{
					// A strictly positive amount on either FS8 Line3_2 or FS8Q Line2_2 adds FS8
					// instead of RC381. Zero or negative amounts on both add RC381.
					if (taxEngine.GetValue("FS8", "Line3_2") > 0.0 || taxEngine.GetValue("FS8Q", "Line2_2") > 0.0)
					 	_driver.AddTaxForm("FS8");
					else
				   		_driver.AddTaxForm("RC381");
				}break;
				    

				case "LR37":  
				{ 
					_driver.ShowLRCodes(); 
				}break;

				case "PRNT":
					{
						// This case and the next cast the sender to TaxFormBaseButton, not to a
						// form component. PRNT does nothing when the cast fails.
						var button = sender as TaxFormBaseButton;
						if (button!=null)
							_driver.PrintForm(button.TableName, button.ColumnName);

					}break;

				case "T1135_AT":
					{
						var button = sender as TaxFormBaseButton;
						_driver.ShowT1135_AT(button.ColumnName);
					} break;

				case "T2091":
					{
						// For QC, TP274(1) is added before T2091(1). Every other province gets
						// only T2091(1).
						if (taxEngine.ProvSymbol.Equals("QC"))
							_driver.AddTaxForm("TP274(1)");
						_driver.AddTaxForm("T2091(1)");
					} break;

				case "FS3":
					{
						// For QC, SG is added before FS3 itself, since toForm is "FS3" in this
						// case.
						if (taxEngine.ProvSymbol.Equals("QC"))
							_driver.AddTaxForm("SG");
						_driver.AddTaxForm(toForm);
					} break;

				case "ONS11_N":
					{
						// These two keys open a web page chosen by language. Any language other
						// than English opens the French page.
						if  (TaxApplication.taxFormLanguage == TaxFormLanguage.eEnglish)
							_driver.ShowHTTPpage("https://www.canada.ca/en/revenue-agency/services/forms-publications/tax-packages-years/general-income-tax-benefit-package/ontario/5006-pc/information-residents-ontario.html#Line_5856");
						else
							_driver.ShowHTTPpage("https://www.canada.ca/fr/agence-revenu/services/formulaires-publications/trousses-impot-toutes-annees-imposition/trousse-generale-impot-prestations/ontario/5006-pc/renseignements-residents-ontario.html#ligne_5856");
					} break;

				case "SKS11_N":
					{
						if  (TaxApplication.taxFormLanguage == TaxFormLanguage.eEnglish)
							_driver.ShowHTTPpage("https://www.canada.ca/en/revenue-agency/services/forms-publications/tax-packages-years/general-income-tax-benefit-package/saskatchewan/5008-pc/information-residents-saskatchewan.html#P94_8595");
						else
							_driver.ShowHTTPpage("https://www.canada.ca/fr/agence-revenu/services/formulaires-publications/trousses-impot-toutes-annees-imposition/trousse-generale-impot-prestations/saskatchewan/5008-pc/renseignements-residents-saskatchewan.html#P93_10184");
					} break;

				default:
					
                    // Any key without a case ends up here. It is first offered as additional
                    // input, and only if that returns false is it opened as a form name. A new
                    // link key therefore needs no case when it simply names a form.
                    if (T1AdditionalInputManager.ShowAdditionalInfo(toForm) == false)
					 	_driver.AddTaxForm(toForm);
				break;
			}
		}
		
		private static void NETFILE_L5507(IFormLinkDriver _driver)
		{
			string title = "";

			string helpMessage = "";


			// The help helpers test for French and show English otherwise. The copy cases above
			// test for English, so a language that is neither shows English help but French copy
			// labels.
			if (TaxApplication.taxFormLanguage == TaxFormLanguage.eFrench)
			{
				title = "Aide pour ligne 5507";
				helpMessage = "Déclarez les montants suivants à la ligne 5507:\n\nle montant de revenu (perte) agricole net relatif à \"un associé commanditaire ou non engagé de façon active\" inclus à la zone 141.\n\nSi le revenu déclaré aux lignes 135, 137, 139, 141, et 143 comprend un montant de provision de fin d’année fiscale d’une année antérieure, et que vous n’ête pas impliqué activement dans l’entreprise, mettre à jour la zone 5507 avec le montant de la provision.\n\nLe montant (inclus aux lignes 135, 137, 139, 141, et 143) qui représente la partie imposable d’un gain sur la disposition d’immobilisations admissibles provenant d’une entreprise que vous avez exploitée seul ou à laquelle vous avez participé activement comme associé.";
			}
			else
			{
				title = "Line 5507 help";
				helpMessage = "Report the following amounts at line 5507:\n\nAny limited or non-active partnership net farming income/loss.\n\nIf the self employment income reported at lines 135, 137, 139, 141, and 143 includes a fiscal year end reserve income from a prior year and you are not actively involved in the business, update line 5507 with the reserve amount.\n\nThe self-employment amount (included in lines 135, 137, 139, 141, and 143) that represents the taxable portion of gains on the disposition of eligible capital property from a business you carried alone or as an active partner.";
			}

			// The title and message go to the driver together as one help dialog.
			_driver.ShowHelpMessage(title, helpMessage);
		}

		/// <summary>
		/// Shows bilingual instructions for filling T1032 as pensioner or transferee. It is reached
		/// through ShowHelp for the T1032 key, including from the L6802 case when returns are
		/// linked.
		/// </summary>
		private static void T1032_help(IFormLinkDriver _driver)
		{
			string title = "";
			string helpMessage = "";

			if (TaxApplication.taxFormLanguage == TaxFormLanguage.eFrench)
			{
				title = "Aide pour T1032";
				helpMessage = "\nAu-dessus de l'étape 1, vous trouverez 2 cases. Vous devez cochez  une ou tous les deux cases dépendant si vous êtes le pensionné ou non.\n\nSi vous êtes le pensionné, alors étape 2 est remplie à partir de la grille de calcul (vous ne cochez pas la deuxième case au-dessus de l'étape 1). Si vous êtes le cessionnaire, alors vous cochez les deux cases et vous cliquez sur la ligne A pour inscrire le montant de la déclaration de votre conjoint.\n\nSi vous avez crée des déclarations coupler, alors le logiciel transférera à partir d'une déclaration à l'autre. Mais vous devez toujours cochez une ou les deux cases au-dessus de l'étape 1.";
			}
			else
			{
				title = "T1032 help";
				helpMessage = "\nThese are the instructions on how you can fill T1032.\n\nThe pensioner is the spouse who is transferring part of his/her pension to the other spouse. The pension transferee is the spouse getting the transfer.\n\nPlease start with the pensioner return. Above Step 1, you can see 2 check boxes. If you are the pensioner, then you need to check only the first box.\n"
					+"If you are the pensioner transferee, then you need to check both boxes.\n\nIf you are the pensioner, then Step 2 is filled from the worksheet(and you should not check the second check box above Step 1). If you are the pensioner transferee, and you created linked returns, then ZenleRex will transfer from one return to the other. But you still have to tick one or both check boxes above Step 1 as indicated above.\n\n"
					+"Please make sure to verify that the amount at line O of Step 5 on both returns is correct. Double click on line O if you need to modify the amount of line O.\nIf you created linked returns, then you can use the Optimizer button to maximize the split percentage.";
			}

			_driver.ShowHelpMessage(title, helpMessage);
		}

		/// <summary>
		/// Shows bilingual help about which parent claims child care expenses on T778.
		/// </summary>
		private static void T778_help(IFormLinkDriver _driver)
		{
			string title = "";
			string helpMessage = "";

			if (TaxApplication.taxFormLanguage == TaxFormLanguage.eFrench)
			{
				title = "Aide pour T778";
				helpMessage = "S.V.P veuillez noter que les frais de garde d’enfants sont demandés sur la déclaration du parent qui a un revenu net le moins élevé. Cependant, il y a des situations ou le parent avec le revenu net le plus élevé peut demander les frais de garde d’enfants; S.V.P referez-vous a la parti C de T778 pour plus de détails. En outre, la personne à charge doivent vivre avec vous (l'adresse de la personne à charge ne doit pas être fourni)";
			}
			else
			{
				title = "T778 help";
				helpMessage = "Please note that child care expenses are claimed on the parent's return with the lower net income. There are some situations where the parent with the higher income can claim the child care expenses; see Part C of T778 for details. Also, the dependant have to live with you(the address of the dependant should not be provided).";
			}

			_driver.ShowHelpMessage(title, helpMessage);
		}

		private static void S11_help(IFormLinkDriver _driver)
		{
			string title = "";
			string helpMessage = "";


			if (TaxApplication.taxFormLanguage == TaxFormLanguage.eFrench)
			{
				title = "Aide pour Annexe 11";
				helpMessage = "Selon les spécification de l'ARC le montant de la ligne 11 peut être différent de celle de la ligne 260 si votre revenu est supérieur au premier seuil de revenu de l’annexe 1. Dans ce cas la différence n'est pas due à une erreur de logiciel mais plutôt a une calcul spécifier par l'ARC.";
			}
			else
			{
				title = "Schedule 11 help";
				helpMessage = "As per CRA requirements the amount of line 11(and equivalent line of the provincial S11 form) may not equal the amount of line 260 if your income is higher than the first income threshold on schedule 1. In this case the difference is not due to a software error but due to an alternative method of computing this amount as specified by CRA.";
			}

			_driver.ShowHelpMessage(title, helpMessage);
		}

		/// <summary>
		/// Shows bilingual help about CPP or QPP and EI overpayment amounts.
		/// </summary>
		private static void S1_L308_help(IFormLinkDriver _driver)
		{
			string title = "";
			string helpMessage = "";

			if (TaxApplication.taxFormLanguage == TaxFormLanguage.eFrench)
			{
				title = "Aide pour cotisations au RPC ou au RRQ";
				helpMessage = "Ce-ci est dû à un paiement en trop au RPC. La différence est ajoutée a la ligne 448 de la page 4 de T1. Le maximum est ajusté en fonction du revenu. C'est également le même cas pour la ligne 312. La différence est ajoutée a la ligne 450 de la page 4 de T1.";
			}
			else
			{
				title = "CPP or QPP contributions help";
				helpMessage = "This is usually due to a CPP overpayment. The difference is added to line 448 on Page 4 of T1. Note that the maximum is pro-rated to the income. This is also the case for line 312 (EI premiums). EI overpayments are added to line 450.";
			}

			_driver.ShowHelpMessage(title, helpMessage);
		}
		/// <summary>
		/// Shows bilingual help saying the GST/HST credit no longer needs an application.
		/// </summary>
		private static void GST_help(IFormLinkDriver _driver)
		{
			string title = "";
			string helpMessage = "";

			if (TaxApplication.taxFormLanguage == TaxFormLanguage.eFrench)
			{
				title = "Aide pour demande du crédit pour la TPS/TVH";
				helpMessage = "Vous n’avez plus à demander le crédit pour la TPS/TVH. Quand vous produisez votre déclaration, l’ARC déterminera votre admissibilité et vous informera si vous y avez droit.";
			}
			else
			{
				title = "GST/HST credit application help";
				helpMessage ="You no longer have to apply for the GST/HST credit. When you file your return, the CRA will determine your eligibility and tell you if you are entitled to receive the credit.";
			}

			_driver.ShowHelpMessage(title, helpMessage);
		}

		/// <summary>
		/// Chooses a help text from the first key. Only NETFILE also checks the second key, and
		/// only for L5507. Any UserInfo column shows the GST help, which covers both the GST case
		/// and HELP links on UserInfo fields. Keys not listed here show nothing.
		/// </summary>
		private static void ShowHelp(IFormLinkDriver _driver, string _firstKey, string _secondKey)
		{
			switch (_firstKey)
			{
                case "NETFILE":
					switch (_secondKey)
					{

						case "L5507": NETFILE_L5507(_driver); return;
                        default: break;
					}
					// A NETFILE sub-key other than L5507 leaves through this break with no help
					// shown.
					break;

				case "T1032": T1032_help(_driver); return;

				case "UserT778": T778_help(_driver); return;

				case "UserSchedule11": S11_help(_driver); return;

				case "UserFederalTax":  S1_L308_help(_driver);  return;

				case "UserInfo": GST_help(_driver); return;

			}
        }
    }
}
