/*
 * Turns a parsed tax-data download (TDDDataRep) into a list of previewable items and renders each
 * item as a bilingual HTML page. PreviewTaxData walks the typed tables in a fixed order, raises
 * NewDataItem once per item to get an id for its title from the subscriber, and returns a sorted
 * id-to-TaxListItem map. PreviewItem later takes one of those items, switches on its TaxRowType
 * and hands its row or row collection to a matching Preview* renderer. Every renderer wraps its
 * body between HTMLmessageHeader and HTMLmessageTail. All of them read the current form language
 * from TaxApplication.taxFormLanguage on each call. A NewDataItem handler must be attached before
 * PreviewTaxData runs, or that method returns an empty map.
 */
using System;
using System.Data;
using System.Collections.Generic;

using ZenleRex.TDD.Schema;
using ZenleRex.TaxEngine;

namespace ZenleRex.TDD
{
	/// <summary>
	/// Stateless apart from the static event and the two shared HTML wrapper strings, so every
	/// member is static and can be called without an instance.
	/// </summary>
	public class TDDPreview
	{
		/// <summary>
		/// The handler receives the display title built for an item and must return, through the
		/// out parameter, the id under which the caller registered it; PreviewTaxData uses that id
		/// as the dictionary key.
		/// </summary>
		public delegate void NewDataItemEventHandler (string title, out int id);
		/// <summary>
		/// Subscribers supply the ids used as keys in PreviewTaxData's result, so each call must
		/// hand back an id not already returned during the same PreviewTaxData run.
		/// </summary>
		public static event NewDataItemEventHandler NewDataItem;

		/// <summary>
		/// Only called from PreviewTaxData after it has checked that NewDataItem has a subscriber,
		/// so the invocation below cannot hit a null delegate on that path.
		/// </summary>
		private static int NewItem (string title)
		{
			int id = -1;
			// With several subscribers, the out value seen here is the one left by the last
			// handler invoked, so only that handler's id is used as the key.
			NewDataItem (title, out id);
			return id;
		}

		/// <summary>
		/// Tables are visited in a fixed order: slips first, then carry-overs, tuition, capital
		/// gains, non-capital losses, client info and load logs. The returned SortedDictionary is
		/// ordered by the ids the handler returned, not by that visiting order. Each qualifying
		/// row, or table for the aggregated kinds, becomes one TaxListItem whose data is a DataRow
		/// or a DataRowCollection. PreviewItem casts data back on the same per-type basis, so the
		/// two methods must stay in step.
		/// </summary>
		public static SortedDictionary<int, TaxListItem> PreviewTaxData (TDDDataRep datarep)
		{
			// Keys come from NewItem; SortedDictionary.Add throws ArgumentException if a handler
			// returns an id already used, which aborts the whole preview build.
			SortedDictionary<int, TaxListItem> itemIds = new SortedDictionary<int, TaxListItem> ();

			// Without a subscriber there is no way to obtain ids, so an empty map is returned and
			// no table is examined.
			if (NewDataItem == null)
				return itemIds;

			// The language is captured once here, so every title in this call uses the same
			// language even if the global setting changes meanwhile. The HTML itself is produced
			// later by PreviewItem, which reads the setting again.
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);

			// Every slip table follows the same pattern: skip rows whose HasData is null or not
			// exactly 1, build a localized title, get an id, store the typed row. The Rows.Count >
			// 0 test only skips the loop and changes nothing for an empty table.
			if (datarep.T4.Rows != null) {
				if (datarep.T4.Rows.Count > 0) {
					foreach (DataRow row in datarep.T4.Rows) {
						TDDDataRep.T4Row t4Row = row as TDDDataRep.T4Row;
						// HasData acts as the inclusion flag, and a null value is treated like 0,
						// so such a row never reaches the list.
						if (t4Row.IsHasDataNull () || t4Row.HasData != 1)
							continue;

						string title = (englishMode ? "T4 Statement" : "État T4");
						// The employer name is appended only when present and non-empty; for
						// example EmpNm "ACME" gives "T4 Statement - ACME", while a null or ""
						// name leaves just "T4 Statement".
						string t4title = (!t4Row.IsEmpNmNull () && t4Row.EmpNm.Length > 0) ? title + " - " + t4Row.EmpNm : title;
						Int32 id = NewItem (t4title);
						// The row itself is stored, so the later preview reads live values from
						// the DataTable rather than a snapshot.
						itemIds.Add (id, new TaxListItem (TaxRowType.T4, t4Row));
					}
				}
			}

			if (datarep.T4A.Rows != null) {
				if (datarep.T4A.Rows.Count > 0) {
					foreach (DataRow row in datarep.T4A.Rows) {
						TDDDataRep.T4ARow t4aRow = row as TDDDataRep.T4ARow;
						if (t4aRow.IsHasDataNull () || t4aRow.HasData != 1)
							continue;

						string title = (englishMode ? "T4A Statement" : "État T4A");
						// Unlike T4, which uses EmpNm, this and the other slip kinds below use the
						// Desc column as the title suffix.
						string t4atitle = (!t4aRow.IsDescNull () && t4aRow.Desc.Length > 0) ? title + " - " + t4aRow.Desc : title;
						Int32 id = NewItem (t4atitle);
						itemIds.Add (id, new TaxListItem (TaxRowType.T4A, t4aRow));
					}
				}
			}

			if (datarep.T4E.Rows != null) {
				if (datarep.T4E.Rows.Count > 0) {
					foreach (DataRow row in datarep.T4E.Rows) {
						TDDDataRep.T4ERow t4eRow = row as TDDDataRep.T4ERow;
						if (t4eRow.IsHasDataNull () || t4eRow.HasData != 1)
							continue;

						string title = (englishMode ? "T4E Statement" : "État T4E");
						string t4etitle = (!t4eRow.IsDescNull () && t4eRow.Desc.Length > 0) ? title + " - " + t4eRow.Desc : title;
						Int32 id = NewItem (t4etitle);
						itemIds.Add (id, new TaxListItem (TaxRowType.T4E, t4eRow));
					}
				}
			}

			if (datarep.T4AOAS.Rows != null) {
				if (datarep.T4AOAS.Rows.Count > 0) {
					foreach (DataRow row in datarep.T4AOAS.Rows) {
						TDDDataRep.T4AOASRow t4oasRow = row as TDDDataRep.T4AOASRow;
						if (t4oasRow.IsHasDataNull () || t4oasRow.HasData != 1)
							continue;

						string title = (englishMode ? "T4A(OAS) Statement" : "État T4A(OAS)");
						string t4oastitle = (!t4oasRow.IsDescNull () && t4oasRow.Desc.Length > 0) ? title + " - " + t4oasRow.Desc : title;
						Int32 id = NewItem (t4oastitle);
						itemIds.Add (id, new TaxListItem (TaxRowType.T4AOAS, t4oasRow));
					}
				}
			}

			if (datarep.T4AP.Rows != null) {
				if (datarep.T4AP.Rows.Count > 0) {
					foreach (DataRow row in datarep.T4AP.Rows) {
						TDDDataRep.T4APRow t4apRow = row as TDDDataRep.T4APRow;
						if (t4apRow.IsHasDataNull () || t4apRow.HasData != 1)
							continue;

						// T4A(P) items get the bare title with no suffix, so several such slips
						// appear with identical titles and differ only by id.
						string title = (englishMode ? "T4A(P) Statement" : "État T4A(P)");
						Int32 id = NewItem (title);
						itemIds.Add (id, new TaxListItem (TaxRowType.T4AP, t4apRow));
					}
				}
			}

			if (datarep.T4RSP.Rows != null) {
				if (datarep.T4RSP.Rows.Count > 0) {
					foreach (DataRow row in datarep.T4RSP.Rows) {
						TDDDataRep.T4RSPRow t4rspRow = row as TDDDataRep.T4RSPRow;
						if (t4rspRow.IsHasDataNull () || t4rspRow.HasData != 1)
							continue;

						string title = (englishMode ? "T4RSP Statement" : "État T4RSP");
						string t4rsptitle = (!t4rspRow.IsDescNull () && t4rspRow.Desc.Length > 0) ? title + " - " + t4rspRow.Desc : title;
						Int32 id = NewItem (t4rsptitle);
						itemIds.Add (id, new TaxListItem (TaxRowType.T4RSP, t4rspRow));
					}
				}
			}

			if (datarep.T4RIF.Rows != null) {
				if (datarep.T4RIF.Rows.Count > 0) {
					foreach (DataRow row in datarep.T4RIF.Rows) {
						TDDDataRep.T4RIFRow t4rifRow = row as TDDDataRep.T4RIFRow;
						if (t4rifRow.IsHasDataNull () || t4rifRow.HasData != 1)
							continue;

						string title = (englishMode ? "T4RIF Statement" : "État T4RIF");
						string t4riftitle = (!t4rifRow.IsDescNull () && t4rifRow.Desc.Length > 0) ? title + " - " + t4rifRow.Desc : title;
						Int32 id = NewItem (t4riftitle);
						itemIds.Add (id, new TaxListItem (TaxRowType.T4RIF, t4rifRow));
					}
				}
			}

			if (datarep.T5007.Rows != null) {
				if (datarep.T5007.Rows.Count > 0) {
					foreach (DataRow row in datarep.T5007.Rows) {
						TDDDataRep.T5007Row t5007Row = row as TDDDataRep.T5007Row;
						if (t5007Row.IsHasDataNull () || t5007Row.HasData != 1)
							continue;

						string title = (englishMode ? "T5007 Statement" : "État T5007");
						string t5007title = (!t5007Row.IsDescNull () && t5007Row.Desc.Length > 0) ? title + " - " + t5007Row.Desc : title;
						Int32 id = NewItem (t5007title);
						itemIds.Add (id, new TaxListItem (TaxRowType.T5007, t5007Row));
					}
				}
			}

			if (datarep.T3.Rows != null) {
				if (datarep.T3.Rows.Count > 0) {
					foreach (DataRow row in datarep.T3.Rows) {
						TDDDataRep.T3Row t3Row = row as TDDDataRep.T3Row;
						if (t3Row.IsHasDataNull () || t3Row.HasData != 1)
							continue;

						string title = (englishMode ? "T3 Statement" : "État T3");
						string t3title = (!t3Row.IsDescNull () && t3Row.Desc.Length > 0) ? title + " - " + t3Row.Desc : title;
						Int32 id = NewItem (t3title);
						itemIds.Add (id, new TaxListItem (TaxRowType.T3, t3Row));
					}
				}
			}

			if (datarep.T5.Rows != null) {
				if (datarep.T5.Rows.Count > 0) {
					foreach (DataRow row in datarep.T5.Rows) {
						TDDDataRep.T5Row t5Row = row as TDDDataRep.T5Row;
						if (t5Row.IsHasDataNull () || t5Row.HasData != 1)
							continue;

						string title = (englishMode ? "T5 Statement" : "État T5");
						string t5title = (!t5Row.IsDescNull () && t5Row.Desc.Length > 0) ? title + " - " + t5Row.Desc : title;
						Int32 id = NewItem (t5title);
						itemIds.Add (id, new TaxListItem (TaxRowType.T5, t5Row));
					}
				}
			}

			if (datarep.T5008.Rows != null) {
				if (datarep.T5008.Rows.Count > 0) {
					foreach (DataRow row in datarep.T5008.Rows) {
						TDDDataRep.T5008Row t5008Row = row as TDDDataRep.T5008Row;
						if (t5008Row.IsHasDataNull () || t5008Row.HasData != 1)
							continue;

						string title = (englishMode ? "T5008 Statement" : "État T5008");
						string t5008title = (!t5008Row.IsDescNull () && t5008Row.Desc.Length > 0) ? title + " - " + t5008Row.Desc : title;
						Int32 id = NewItem (t5008title);
						itemIds.Add (id, new TaxListItem (TaxRowType.T5008, t5008Row));
					}
				}
			}

			if (datarep.T1204.Rows != null) {
				if (datarep.T1204.Rows.Count > 0) {
					foreach (DataRow row in datarep.T1204.Rows) {
						TDDDataRep.T1204Row t1204Row = row as TDDDataRep.T1204Row;
						if (t1204Row.IsHasDataNull () || t1204Row.HasData != 1)
							continue;

						// Government service contract slips, like PRPP and Rent Assist below, also
						// get a fixed title with no per-row suffix.
						string titile = (englishMode ? "Government Service Contract Payments" : "Paiements contractuels de services du gouvernement");
						Int32 id = NewItem (titile);
						itemIds.Add (id, new TaxListItem (TaxRowType.T1204, t1204Row));
					}
				}
			}
			if (datarep.PRPP.Rows != null) {
				if (datarep.PRPP.Rows.Count > 0) {
					foreach (DataRow row in datarep.PRPP.Rows) {
						TDDDataRep.PRPPRow prppRow = row as TDDDataRep.PRPPRow;
						if (prppRow.IsHasDataNull () || prppRow.HasData != 1)
							continue;

						string title = (englishMode ? "PRPP contribution receipt" : "Reçu de cotisation RPAC");
						Int32 id = NewItem (title);
						itemIds.Add (id, new TaxListItem (TaxRowType.PRPP, prppRow));
					}
				}
			}

			if (datarep.RRSP.Rows != null) {
				if (datarep.RRSP.Rows.Count > 0) {
					foreach (DataRow row in datarep.RRSP.Rows) {
						TDDDataRep.RRSPRow rrspRow = row as TDDDataRep.RRSPRow;
						if (rrspRow.IsHasDataNull () || rrspRow.HasData != 1)
							continue;

						string title = (englishMode ? "RRSP contribution receipt" : "Reçu de cotisation REER");
						// RRSP receipts are suffixed with IssuerName rather than Desc, for example
						// "RRSP contribution receipt - Bank X".
						string contitle = (!rrspRow.IsIssuerNameNull () && rrspRow.IssuerName.Length > 0) ? title + " - " + rrspRow.IssuerName : title;
						Int32 id = NewItem (contitle);
						itemIds.Add (id, new TaxListItem (TaxRowType.RRSP, rrspRow));
					}
				}
			}

			if (datarep.RentAssist.Rows != null) {
				if (datarep.RentAssist.Rows.Count > 0) {
					foreach (DataRow row in datarep.RentAssist.Rows) {
						TDDDataRep.RentAssistRow rentAssistRow = row as TDDDataRep.RentAssistRow;
						if (rentAssistRow.IsHasDataNull () || rentAssistRow.HasData != 1)
							continue;

						string title = (englishMode ? "Manitoba Rent Assist benefits" : "Allocations selon le Programme de l'allocation pour le loyer du Manitoba");
						Int32 id = NewItem (title);
						itemIds.Add (id, new TaxListItem (TaxRowType.RENT_ASSIST, rentAssistRow));
					}
				}
			}

			if (datarep.RC210.Rows != null) {
				if (datarep.RC210.Rows.Count > 0) {
					foreach (DataRow row in datarep.RC210.Rows) {
						TDDDataRep.RC210Row rc210Row = row as TDDDataRep.RC210Row;
						if (rc210Row.IsHasDataNull () || rc210Row.HasData != 1)
							continue;

						string title = (englishMode ? "RC210 Statement" : "État RC210");
						string rc210title = (!rc210Row.IsDescNull () && rc210Row.Desc.Length > 0) ? title + " - " + rc210Row.Desc : title;
						Int32 id = NewItem (rc210title);
						itemIds.Add (id, new TaxListItem (TaxRowType.RC210, rc210Row));
					}
				}
			}

			if (datarep.RC62.Rows != null) {
				if (datarep.RC62.Rows.Count > 0) {
					foreach (DataRow row in datarep.RC62.Rows) {
						TDDDataRep.RC62Row rc62Row = row as TDDDataRep.RC62Row;
						if (rc62Row.IsHasDataNull () || rc62Row.HasData != 1)
							continue;

						string title = (englishMode ? "RC62 Statement" : "État RC62");
						string rc62title = (!rc62Row.IsDescNull () && rc62Row.Desc.Length > 0) ? title + " - " + rc62Row.Desc : title;
						Int32 id = NewItem (rc62title);
						itemIds.Add (id, new TaxListItem (TaxRowType.RC62, rc62Row));
					}
				}
			}

			// A single CarryOvers row can yield up to six independent items, each pointing at the
			// same row but tagged with a different TaxRowType. The matching renderer then shows
			// only the fields for that type. No HasData check is applied here; each item is
			// triggered by its own field.
			if (datarep.CarryOvers.Rows != null) {
				if (datarep.CarryOvers.Rows.Count > 0) {
					foreach (DataRow row in datarep.CarryOvers.Rows) {
						TDDDataRep.CarryOversRow coRow = row as TDDDataRep.CarryOversRow;
						Int32 id = 0;
						// One RRSP info item covers both the deduction limit and unused
						// contributions; it is added if either is positive, for example limit 0
						// and unused 500 still qualifies.
						if ((!coRow.IsRRSPLimitNull () && coRow.RRSPLimit > 0) || (!coRow.IsRRSPUnusedNull () && coRow.RRSPUnused > 0)) {
							id = NewItem (englishMode ? "RRSP info" : "Info REER");
							itemIds.Add (id, new TaxListItem (TaxRowType.RRSPInfo, coRow));
						}
						// HBP, LLP and Instalment items appear only for strictly positive amounts;
						// zero, negative and null values produce no entry.
						if (!coRow.IsHBPNull () && coRow.HBP > 0) {
							id = NewItem (englishMode ? "HBP info" : "Info RAP");
							itemIds.Add (id, new TaxListItem (TaxRowType.HBPInfo, coRow));
						}
						if (!coRow.IsLLPNull () && coRow.LLP > 0) {
							id = NewItem (englishMode ? "LLP info" : "Info REEP");
							itemIds.Add (id, new TaxListItem (TaxRowType.LLPInfo, coRow));
						}
						if (!coRow.IsInstalmentNull () && coRow.Instalment > 0) {
							id = NewItem (englishMode ? "Instalments" : "Acomptes provisionnels");
							itemIds.Add (id, new TaxListItem (TaxRowType.Instalment, coRow));
						}
						// The email and direct-deposit flags count as set when their text starts
						// with an uppercase "Y"; "y", "N", "" or null do not.
						if (!coRow.IsHasEmailNull () && coRow.HasEmail.StartsWith ("Y")) {
							id = NewItem (englishMode ? "Online email" : "Email en ligne");
							itemIds.Add (id, new TaxListItem (TaxRowType.HasEmail, coRow));
						}
						if (!coRow.IsHasDDNull () && coRow.HasDD.StartsWith ("Y")) {
							id = NewItem (englishMode ? "Direct deposit" : "Dépôt direct");
							itemIds.Add (id, new TaxListItem (TaxRowType.HasDD, coRow));
						}
					}
				}
			}

			// Tuition carry-overs are shown as one item for the whole table, not one per year.
			if (datarep.TuitionEducationTextBook.Rows != null) {
				if (datarep.TuitionEducationTextBook.Rows.Count > 0) {
					foreach (DataRow row in datarep.TuitionEducationTextBook.Rows) {
						TDDDataRep.TuitionEducationTextBookRow teletRow = row as TDDDataRep.TuitionEducationTextBookRow;
						// The first row with a non-empty TaxYear is enough to add the item; rows
						// before it that lack a year do not prevent it.
						if (!teletRow.IsTaxYearNull () && teletRow.TaxYear.Length > 0) {
							Int32 id = NewItem (englishMode ? "Tuition info" : "Info des frais de scolarité");
							// The whole Rows collection is stored, so PreviewTuition later renders
							// every row, including rows without a TaxYear.
							itemIds.Add (id, new TaxListItem (TaxRowType.Tuition, datarep.TuitionEducationTextBook.Rows));
							// Breaking here guarantees at most one Tuition item regardless of how
							// many year rows exist.
							break;
						}
					}
				}
			}

			// Capital gains deductions, capital gains/losses and non-capital losses follow the
			// same pattern. The first row with HasData == 1 adds a single item holding the whole
			// table, and the renderer later re-applies the HasData filter row by row.
			if (datarep.CapitalGainDeduction.Rows != null) {
				if (datarep.CapitalGainDeduction.Rows.Count > 0) {
					foreach (DataRow row in datarep.CapitalGainDeduction.Rows) {
						TDDDataRep.CapitalGainDeductionRow cgd = row as TDDDataRep.CapitalGainDeductionRow;
						if (!cgd.IsHasDataNull () && cgd.HasData == 1) {
							Int32 id = NewItem (englishMode ? "Capital Gains Deduction" : "Déduction pour gains en capital");
							// The item holds the collection, not the triggering row, matching the
							// DataRowCollection cast in PreviewItem.
							itemIds.Add (id, new TaxListItem (TaxRowType.CapitalGainDeductions, datarep.CapitalGainDeduction.Rows));
							// The break stops the scan, so only one Capital Gains Deduction item
							// is produced per table.
							break;
						}
					}
				}
			}
			// Same scheme as the deduction table: one item for the whole table once any row
			// carries HasData == 1.
			if (datarep.CapitalGainLoss.Rows != null) {
				if (datarep.CapitalGainLoss.Rows.Count > 0) {
					foreach (DataRow row in datarep.CapitalGainLoss.Rows) {
						TDDDataRep.CapitalGainLossRow cgl = row as TDDDataRep.CapitalGainLossRow;
						if (!cgl.IsHasDataNull () && cgl.HasData == 1) {
							Int32 id = NewItem (englishMode ? "Capital gains and losses" : "Gains et pertes en capital");
							itemIds.Add (id, new TaxListItem (TaxRowType.CapitalGainLosses, datarep.CapitalGainLoss.Rows));
							break;
						}
					}
				}
			}
			// Same scheme again, yielding a single Non-Capital Losses item at most.
			if (datarep.NonCapitalLoss.Rows != null) {
				if (datarep.NonCapitalLoss.Rows.Count > 0) {
					foreach (DataRow row in datarep.NonCapitalLoss.Rows) {
						TDDDataRep.NonCapitalLossRow ncl = row as TDDDataRep.NonCapitalLossRow;
						if (!ncl.IsHasDataNull () && ncl.HasData == 1) {
							Int32 id = NewItem (englishMode ? "Non-Capital Losses" : "Pertes autres que des pertes en capital");
							itemIds.Add (id, new TaxListItem (TaxRowType.NonCapitalLosses, datarep.NonCapitalLoss.Rows));
							break;
						}
					}
				}
			}

			// Only the first Client row with HasData == 1 becomes an item, and the break ignores
			// any later rows. That row, not the collection, is stored for PreviewClientInfo.
			if (datarep.Client.Rows != null) {
				if (datarep.Client.Rows.Count > 0) {
					foreach (DataRow row in datarep.Client.Rows) {
						TDDDataRep.ClientRow clientInfoRow = row as TDDDataRep.ClientRow;
						if (clientInfoRow.IsHasDataNull () || clientInfoRow.HasData != 1)
							continue;

						Int32 id = NewItem (englishMode ? "Additional Client's information" : "Information supplémentaires du client");
						itemIds.Add (id, new TaxListItem (TaxRowType.ClientInfo, clientInfoRow));
						// Stopping at the first qualifying row keeps at most one
						// client-information item in the list.
						break;
					}
				}
			}

			// Load logs list tax data the program did not map elsewhere, and become a single item
			// for the whole table.
			if (datarep.LoadLogs.Rows != null) {
				// An item is created when there are two or more log rows, or exactly one whose
				// Tslip column is not null. A table with a single row and a null Tslip therefore
				// yields nothing, while two rows qualify even if both have null Tslip.
				if (datarep.LoadLogs.Rows.Count > 0 && (datarep.LoadLogs.Rows.Count > 1 || !datarep.LoadLogs.Rows [0].IsNull ("Tslip"))) {
					Int32 id = NewItem (englishMode ? "Unhandled tax data" : "Données fiscales non gérée");
					itemIds.Add (id, new TaxListItem (TaxRowType.LoadLogs, datarep.LoadLogs.Rows));
				}
			}

			// Callers look items up by the ids their handler returned, which is why those ids must
			// be unique within one call.
			return itemIds;
		}

		/// <summary>
		/// Every renderer starts its page with this prologue, which declares the style1 to style6
		/// CSS classes the table code refers to and leaves a paragraph open. HTMLmessageTail closes
		/// that paragraph and the document. Being public and mutable, a change here restyles every
		/// preview.
		/// </summary>
		static public string HTMLmessageHeader = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">" +
													"<html xmlns=\"http://www.w3.org/1999/xhtml\">" +
													"<head>" +
													"<meta http-equiv=\"Content-Type\" content=\"text/html; charset=ISO-8859-1\" />" +
													"<title>Untitled Document</title>" +
													"<style type=\"text/css\">" +
													"<!--.style1 {font-size: 14px;font-weight: bold;color: #0000CC;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
													".style2 {font-size: 10px;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
													".style3 {font-size: 14px;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
													".style4 {font-size: 16px;font-weight: bold;color: #FF0000;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
													".style5 {font-size: 12px;font-weight: bold;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
													".style6 {font-size: 14px;font-weight: bold;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
													"--></style></head><body><p class=\"style2\">";
		/// <summary>
		/// Must be appended after any renderer's body so the paragraph, body and html elements
		/// opened by the header are closed.
		/// </summary>
		static public string HTMLmessageTail = "</p></body></html>";
		/// <summary>
		/// Dispatches on the item type to a renderer and returns a full HTML page. Most slip types
		/// go through PreviewTSLIP with a column-definition table from TSlipDefinitions, while
		/// RRSP, RC210 and the carry-over and aggregated kinds have dedicated methods. The data
		/// casts must match what PreviewTaxData stored: a DataRow for per-row items, a
		/// DataRowCollection for Tuition, the capital-gain and loss tables and LoadLogs.
		/// </summary>
		public static string PreviewItem (TaxListItem taxItem)
		{
			// Each case's cast is a direct cast, so a TaxListItem whose data holds the other kind
			// of object throws InvalidCastException instead of falling through.
			switch (taxItem.type) {
			case TaxRowType.T4:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.T4Def);
			case TaxRowType.T4A:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.T4ADef);
			case TaxRowType.T4E:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.T4EDef);
			case TaxRowType.T4AOAS:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.T4AOASDef);
			case TaxRowType.T4AP:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.T4APDef);
			case TaxRowType.T4RSP:		
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.T4RSPDef);
			case TaxRowType.T4RIF:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.T4RIFDef);
			case TaxRowType.T5007:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.T5007Def);
			case TaxRowType.T3:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.T3Def);
			case TaxRowType.T5:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.T5Def);
			case TaxRowType.T5008:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.T5008Def);
			case TaxRowType.T1204:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.T1204Def);
			case TaxRowType.RRSP:
				return PreviewRRSP ((DataRow)(taxItem.data));
			case TaxRowType.RENT_ASSIST:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.RentAssitDef);
			case TaxRowType.PRPP:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.PRPPDef);
			case TaxRowType.RC62:
				return PreviewTSLIP ((DataRow)(taxItem.data), TSlipDefinitions.RC62Def);
			case TaxRowType.RC210:
				return PreviewRC210 ((DataRow)(taxItem.data));
			case TaxRowType.RRSPInfo:
				return PreviewRRSPInfo ((DataRow)(taxItem.data));
			case TaxRowType.HBPInfo:
				return PreviewHBPInfo ((DataRow)(taxItem.data));
			case TaxRowType.LLPInfo:
				return PreviewLLPInfo ((DataRow)(taxItem.data));
			case TaxRowType.Instalment:
				return PreviewInstalment ((DataRow)(taxItem.data));
			case TaxRowType.HasEmail:
				return PreviewOnlineEmail ((DataRow)(taxItem.data));
			case TaxRowType.HasDD:
				return PreviewDD ((DataRow)(taxItem.data));
			case TaxRowType.Tuition:
				// The aggregated kinds carry the whole table, so these casts are to
				// DataRowCollection rather than DataRow.
				return PreviewTuition ((DataRowCollection)(taxItem.data));
			case TaxRowType.ClientInfo:
				return PreviewClientInfo ((DataRow)(taxItem.data));
			case TaxRowType.CapitalGainDeductions:
				return PreviewCapitalGainDeductions ((DataRowCollection)(taxItem.data));
			case TaxRowType.CapitalGainLosses:
				return PreviewCapitalGainLosses ((DataRowCollection)(taxItem.data));
			case TaxRowType.NonCapitalLosses:
				return PreviewNonCapitalLosses ((DataRowCollection)(taxItem.data));
			case TaxRowType.LoadLogs:
				return PreviewLoadLogs ((DataRowCollection)(taxItem.data));
			}

			// Any TaxRowType without a case, including values never produced by PreviewTaxData,
			// yields an empty string rather than an HTML page.
			return "";
		}

		/// <summary>
		/// Builds a two-column Description/Entry table for one RRSP receipt. Text fields appear
		/// only when non-null and non-empty, and the two amounts only when strictly positive. A
		/// receipt with nothing filled in gives just the title and column headings.
		/// </summary>
		static string PreviewRRSP (DataRow row)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			string htmlStr = HTMLmessageHeader;

			htmlStr += "<table border=\"1\" cellpadding=\"5\" cellspacing=\"5\">";
			htmlStr += "<colgroup><col span=\"1\" style=\"width: 60%;\"><col span=\"1\" style=\"width: 40%;\"></colgroup>";
			htmlStr += String.Format ("<thead><tr><td colspan=\"2\"><span class=\"style1\">{0}</span></td></tr></thead>",
			                          (englishMode ? "RRSP contribution receipt" : "Reçu de cotisation  REER"));
			if (englishMode)
				htmlStr += "<tr><th>Description</th><th>Entry</th></tr>";
			else
				htmlStr += "<tr><th>Description</th><th>Montant</th></tr>";

			string rowStr = "<tr><td>{0}</td><td>{1}</td></tr>";

			// The row must be a typed RRSPRow; the as-cast returns null otherwise and the first
			// member access would throw.
			TDDDataRep.RRSPRow rrsp2Row = row as TDDDataRep.RRSPRow;
			if (!rrsp2Row.IsRRSPNumberNull () && rrsp2Row.RRSPNumber.Length > 0)
				htmlStr += String.Format (rowStr, (englishMode ? "RRSP Specimen Plan Number" : "Numéro de modèle du régime du REER"),
				                               rrsp2Row.RRSPNumber);
			if (!rrsp2Row.IsContractNumberNull () && rrsp2Row.ContractNumber.Length > 0)
				htmlStr += String.Format (rowStr, (englishMode ? "Contract Number" : "Numéro de contrat"),
				                               rrsp2Row.ContractNumber);
			if (!rrsp2Row.IsIssuerNameNull () && rrsp2Row.IssuerName.Length > 0)
				htmlStr += String.Format (rowStr, (englishMode ? "Payer’s Name" : "Nom du payeur "),
				                               rrsp2Row.IssuerName);
			if (!rrsp2Row.IsIsSpouseNull () && rrsp2Row.IsSpouse.Length > 0)
				htmlStr += String.Format (rowStr, (englishMode ? "Spouse is the contributor" : "Conjoint est le contributeur"),
				                               (rrsp2Row.IsSpouse.StartsWith ("Y") ? (englishMode ? "Yes" : "Oui") : (englishMode ? "No" : "Non")));
			// PriorYear and CurrentYear are read without a null test, and a zero or negative
			// amount suppresses the row.
			if (rrsp2Row.PriorYear > 0)
				htmlStr += String.Format (rowStr, (englishMode ? "Prior year's amount" : "Montant de l’année précédente"),
				                               UtilityCtrl.AmountToString (rrsp2Row.PriorYear));
			if (rrsp2Row.CurrentYear > 0)
				htmlStr += String.Format (rowStr, (englishMode ? "Current year's amount" : "Montant de l’année courante"),
				                               UtilityCtrl.AmountToString (rrsp2Row.CurrentYear));

			htmlStr += "</table>";
			htmlStr += HTMLmessageTail;
			return htmlStr;
		}

		/// <summary>
		/// Always renders exactly one data row, box 10, from Line10, formatted by
		/// UtilityCtrl.AmountToString even when the value is zero.
		/// </summary>
		static string PreviewRC210 (DataRow row)
		{
			TDDDataRep.RC210Row rc210Row = row as TDDDataRep.RC210Row;
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			string htmlStr = HTMLmessageHeader;

			htmlStr += "<table border=\"1\" cellpadding=\"5\" cellspacing=\"5\">";
			htmlStr += "<colgroup><col span=\"1\" style=\"width: 15%;\"><col span=\"1\" style=\"width: 60%;\"><col span=\"1\" style=\"width: 30%;\"></colgroup>";
			htmlStr += String.Format ("<thead><tr><td colspan=\"3\"><span class=\"style1\">{0}</span></td></tr></thead>",
			                          (englishMode ? "RC210 Slip" : "Feuillet RC210"));
			if (englishMode)
				htmlStr += "<tr><th>Box</th><th>Description</th><th>Entry</th></tr>";
			else
				htmlStr += "<tr><th>Box</th><th>Description</th><th>Montant</th></tr>";

			string rowStr = "<tr><td>{0}</td><td>{1}</td><td>{2}</td></tr>";
			// The box number is a literal here rather than coming from a definition table as in
			// PreviewTSLIP.
			htmlStr += String.Format (rowStr, "10", (englishMode ? "Working Income Tax Benefit Advance Payment" : "Versements anticipés de la prestation fiscale pour le revenu de travail"),
			                               UtilityCtrl.AmountToString (rc210Row.Line10));

			htmlStr += "</table>";
			htmlStr += HTMLmessageTail;
			return htmlStr;
		}

		/// <summary>
		/// Shows the RRSP deduction limit and unused contributions from a CarryOvers row, each only
		/// when positive. A blank line separates the two when the limit is shown. PreviewTaxData
		/// adds this item only when at least one of them is positive, so the body is never empty on
		/// that path.
		/// </summary>
		static string PreviewRRSPInfo (DataRow row)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			TDDDataRep.CarryOversRow carryOversRow = row as TDDDataRep.CarryOversRow;
			string HTMLstr = HTMLmessageHeader;
			// AmountToString here is the local helper, which would print a blank placeholder for
			// zero; the > 0 test keeps zero values out entirely.
			if (!carryOversRow.IsRRSPLimitNull () && carryOversRow.RRSPLimit > 0)
				HTMLstr += "<span class=\"style3\">" + (englishMode ? "RRSP deduction limit: " : "Maximum déductible au titre des REER: ") + "</span>"
				                        + "<span class=\"style1\">" + AmountToString (carryOversRow.RRSPLimit) + "</span>"
				                         + "<br/><br/>";
			if (!carryOversRow.IsRRSPUnusedNull () && carryOversRow.RRSPUnused > 0)
				HTMLstr += "<span class=\"style3\">" + (englishMode ? "Unused RRSP contributions: " : "Cotisations inutilisées versées à un REER: ") + "</span>"
				                        + "<span class=\"style1\">" + AmountToString (carryOversRow.RRSPUnused) + "</span>";
			HTMLstr += HTMLmessageTail;
			return HTMLstr;
		}

		/// <summary>
		/// Same layout as PreviewRRSPInfo for the home buyers' figures: required repayment and
		/// outstanding balance, each shown only when positive. The outstanding balance can still be
		/// shown alone, but PreviewTaxData creates the item only when HBP itself is positive.
		/// </summary>
		static string PreviewHBPInfo (DataRow row)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			TDDDataRep.CarryOversRow carryOversRow = row as TDDDataRep.CarryOversRow;
			string HTMLstr = HTMLmessageHeader;
			if (!carryOversRow.IsHBPNull () && carryOversRow.HBP > 0)
				HTMLstr += "<span class=\"style3\">" + (englishMode ? "Required HBP repayment amount for the current tax year: " : "Montant du remboursement requis du RAP pour l’année d’imposition  courante: ") + "</span>"
				                        + "<span class=\"style1\">" + AmountToString (carryOversRow.HBP) + "</span>"
				                         + "<br/><br/>";
			if (!carryOversRow.IsHBPoutstandingNull () && carryOversRow.HBPoutstanding > 0)
				HTMLstr += "<span class=\"style3\">" + (englishMode ? "HBP outstanding balance amount: " : "Montant du solde impayé du RAP: ") + "</span>"
				                        + "<span class=\"style1\">" + AmountToString (carryOversRow.HBPoutstanding) + "</span>";
			HTMLstr += HTMLmessageTail;
			return HTMLstr;
		}

		/// <summary>
		/// Mirrors PreviewHBPInfo for LLP: the repayment line triggers the item in PreviewTaxData,
		/// and the outstanding balance is an optional second line.
		/// </summary>
		static string PreviewLLPInfo (DataRow row)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			TDDDataRep.CarryOversRow carryOversRow = row as TDDDataRep.CarryOversRow;
			string HTMLstr = HTMLmessageHeader;
			if (!carryOversRow.IsLLPNull () && carryOversRow.LLP > 0)
				HTMLstr += "<span class=\"style3\">" + (englishMode ? "LLP repayment amount for the current tax year: " : "Montant du remboursement requis du REEP pour l’année d’imposition  courante: ") + "</span>"
				                        + "<span class=\"style1\">" + AmountToString (carryOversRow.LLP) + "</span>"
				                         + "<br/><br/>";
			if (!carryOversRow.IsLLPoutstandingNull () && carryOversRow.LLPoutstanding > 0)
				HTMLstr += "<span class=\"style3\">" + (englishMode ? "LLP outstanding balance amount: " : "Montant du solde impayé du REEP: ") + "</span>"
				                        + "<span class=\"style1\">" + AmountToString (carryOversRow.LLPoutstanding) + "</span>";
			HTMLstr += HTMLmessageTail;
			return HTMLstr;
		}

		/// <summary>
		/// Shows the single Instalment amount, which PreviewTaxData already required to be
		/// positive.
		/// </summary>
		static string PreviewInstalment (DataRow row)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			TDDDataRep.CarryOversRow carryOversRow = row as TDDDataRep.CarryOversRow;
			string HTMLstr = HTMLmessageHeader;
			if (!carryOversRow.IsInstalmentNull () && carryOversRow.Instalment > 0)
				HTMLstr += "<span class=\"style3\">" + (englishMode ? "Instalment payments for the current tax year: " : "Les versements d’acomptes provisionnels pour l’année d’imposition  courante: ") + "</span>"
				                        + "<span class=\"style1\">" + AmountToString (carryOversRow.Instalment) + "</span>";
			HTMLstr += HTMLmessageTail;
			return HTMLstr;
		}

		/// <summary>
		/// The row is not read: the item exists only because HasEmail started with "Y", so a fixed
		/// sentence is enough.
		/// </summary>
		static string PreviewOnlineEmail (DataRow row)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			string HTMLstr = HTMLmessageHeader;
			HTMLstr += "<span class=\"style3\">" + (englishMode ? "Registered for online email" : "Enregistré pour email en ligne") + "</span>";
			HTMLstr += HTMLmessageTail;
			return HTMLstr;
		}

		/// <summary>
		/// Like PreviewOnlineEmail, the row argument is ignored and a fixed registration message is
		/// produced.
		/// </summary>
		static string PreviewDD (DataRow row)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			string HTMLstr = HTMLmessageHeader;
			HTMLstr += "<span class=\"style3\">" + (englishMode ? "Registered for the direct deposit" : "Enregistré pour le dépôt direct") + "</span>";
			HTMLstr += HTMLmessageTail;
			return HTMLstr;
		}

		/// <summary>
		/// Renders a Year, Federal and Provincial table with one line per row in the collection,
		/// unfiltered. A null year becomes an empty cell, and null or zero amounts become the blank
		/// placeholder from AmountToString.
		/// </summary>
		static string PreviewTuition (DataRowCollection rows)
		{
			string htmlStr = HTMLmessageHeader;
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);

			htmlStr += "<table border=\"1\" cellpadding=\"5\" cellspacing=\"5\">";
			htmlStr += "<colgroup><col span=\"1\" style=\"width: 20%;\"><col span=\"1\" style=\"width: 40%;\"><col span=\"1\" style=\"width: 40%;\"></colgroup>";
			htmlStr += String.Format ("<thead><tr><td colspan=\"3\"><span class=\"style1\">{0}</span></td></tr></thead>",
			                          (englishMode ? "Tuition Carryover" : "Frais de scolarité pour une année future"));
			if (englishMode)
				htmlStr += "<tr><th>Year</th><th>Federal Tuition</th><th>Provincial Tuition</th></tr>";
			else
				htmlStr += "<tr><th>Année</th><th>Frais de scolarité fédéral</th><th>Frais de scolarité provinciale</th></tr>";

			string rowStr = "<tr><td>{0}</td><td>{1}</td><td>{2}</td></tr>";

			// Every row in the table is listed, including rows without a TaxYear that did not
			// trigger the item in PreviewTaxData.
			foreach (DataRow row in rows) {
				TDDDataRep.TuitionEducationTextBookRow teletRow = row as TDDDataRep.TuitionEducationTextBookRow;
				// Null carry-forward values are replaced by 0 before formatting, so they render as
				// blank cells rather than throwing on the typed accessors.
				htmlStr += String.Format (rowStr, (!teletRow.IsTaxYearNull () ? teletRow.TaxYear : ""), AmountToString (!teletRow.IsFedCarryForwardNull () ? teletRow.FedCarryForward : 0),
				                               AmountToString (!teletRow.IsProvCarryForwardNull () ? teletRow.ProvCarryForward : 0));
			}

			htmlStr += "</table>";
			htmlStr += HTMLmessageTail;
			return htmlStr;
		}

		/// <summary>
		/// Builds a bulleted list of client notices from one Client row, using AddItem for each
		/// line. Each flag-style field is shown only when it starts with "Y", and each text field
		/// only when non-empty. Amounts are shown only when positive. Items appear in the fixed
		/// order of the checks below, and a row with nothing set produces just the heading and an
		/// empty list.
		/// </summary>
		static string PreviewClientInfo (DataRow row)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			TDDDataRep.ClientRow clientRow = row as TDDDataRep.ClientRow;
			string rowStr = "<li>{0}</li>";
			string htmlStr = HTMLmessageHeader;
			// This opens a paragraph nested inside the one left open by HTMLmessageHeader, and the
			// "</p><ul>" below closes it before the list starts.
			htmlStr += "<p class=\"style2\">";
			htmlStr = htmlStr + "<span class=\"style1\">" + (englishMode ? "Additional Client's information" : "Information supplémentaires du client") + "</span>";
			htmlStr += "</p><ul>";
			if (!clientRow.IsBalancingOwingNull () && clientRow.BalancingOwing > 0)
				htmlStr += AddItem ("Balance owing: ", "Solde dû: ", AmountToString (clientRow.BalancingOwing));
			// DisabilityAmountEligibility is a comma-separated list of codes turned into a
			// readable phrase, for example "SELF,SPOUSE" gives "him/her self, the spouse" in
			// English.
			if (!clientRow.IsDisabilityAmountEligibilityNull () && clientRow.DisabilityAmountEligibility.Length > 0) {
				// Splitting keeps surrounding spaces, and the switch compares exactly, so " DEP"
				// or "dep" match no case and add no wording.
				string[] entityString = clientRow.DisabilityAmountEligibility.Split (new Char[] { ',' });
				string entity = "";
				// The ", " separator is added before every code after the first real one, based on
				// whether entity is already non-empty.
				foreach (string ent in entityString) {
					if (!entity.Equals (""))
						entity += ", ";
					switch (ent) {
					case "SELF":
						entity += (englishMode ? "him/her self" : "soi-même");
						break;
					case "DEP":
						entity += (englishMode ? "a dependant" : "une personne à charge");
						break;
					case "SPOUSE":
						entity += (englishMode ? "the spouse" : "le conjoint");
						break;
					}
				}
				// The eligibility phrase is built into the title itself, so the value argument is
				// empty.
				htmlStr += AddItem ("The client may be eligible for disablity amount for: " + entity, "Le client  peut être  admissible à un montant pour personnes handicapées pour: " + entity, "");
			}
			if (!clientRow.IsUnfiledReturnsNull () && clientRow.UnfiledReturns.Length > 0)
				htmlStr += AddItem ("The following prior-year returns have not been filed: ", "Les déclarations des années antérieures suivantes n’ont pas été produites: ",
				                                             clientRow.UnfiledReturns);
			// Only RefundSetoff_en is tested for presence, while the text shown below is chosen by
			// language between the _en and _fr columns.
			if (!clientRow.IsRefundSetoff_enNull () && clientRow.RefundSetoff_en.Length > 0)
			{
				htmlStr += AddItem ("Refund set off: <br/>", "Compensation de dettes  par remboursement: <br/>", "");
				// The set-off text is appended raw after the list item, not wrapped in its own li
				// element.
				htmlStr = htmlStr + (englishMode ? clientRow.RefundSetoff_en : clientRow.RefundSetoff_fr) + "<br/>";
			}
			// RefundSetoffProg_en holds comma-separated "code:amount" entries, for example
			// "A:12.5,B:30" gives two lines. Each entry needs a colon, since tmp[1] is read
			// unconditionally.
			if (!clientRow.IsRefundSetoffProg_enNull () && clientRow.RefundSetoffProg_en.Length > 0) {
				string[] s = clientRow.RefundSetoffProg_en.Split (new Char[] { ',' });
				foreach (string s1 in s) {
					// Splitting on ':' puts the program code in tmp[0] and the amount text in
					// tmp[1].
					string[] tmp = s1.Split (new Char[] { ':' });
					double amt = 0;
					// If parsing fails, TryParse leaves amt at 0, so the line still appears with a
					// zero amount instead of throwing.
					double.TryParse (tmp [1].Trim (), out amt);
					string amt_str = "$" + AmountToString (amt);
					// The dollar sign goes before the number in English and after it in French,
					// for example "$12.50" versus "12.50$" if UtilityCtrl formats 12.5 that way.
					if (!englishMode)
						amt_str = AmountToString (amt) + "$";
					// The code is converted to a program name by TDDparser, and non-breaking
					// spaces pad the amount from the name.
					htmlStr = htmlStr + "&nbsp;" + amt_str + "&nbsp;&nbsp;&nbsp;&nbsp;" + TDDparser.GetRefundSetoffProgramCode (tmp [0]) + "<br/>";
				}
			}
			// Reassessments is written verbatim after a Year / Date Processed caption, so any line
			// breaks must already be inside that text.
			if (!clientRow.IsReassessmentsNull () && clientRow.Reassessments.Length > 0) {
				htmlStr += AddItem ("The CRA has reassessed the following prior-year returns in the last 12 months: <br/>",
				                                         "l’ARC a établi au moins une nouvelle cotisation pour les déclarations des annés précédente au cours des 12 derniers mois: <br/>", "");
				htmlStr += englishMode ? "Year&nbsp;&nbsp;&nbsp;&nbsp;Date Processed" : "Année&nbsp;&nbsp;&nbsp;Date de traitement";
				htmlStr += "<br/>";
				htmlStr += clientRow.Reassessments;
			}
			if (!clientRow.IsReassessmentInProgressNull () && clientRow.ReassessmentInProgress.Length > 0)
				htmlStr += AddItem (String.Format ("A reassessment is in progress for the {0} tax year", clientRow.ReassessmentInProgress),
				                                             String.Format ("Une nouvelle  cotisation  est établie pour l’année d’imposition  {0}", clientRow.ReassessmentInProgress), "");
			if (!clientRow.IsIsRefundExaminationNull () && clientRow.IsRefundExamination.StartsWith ("Y"))
				htmlStr += AddItem ("The CRA may review this taxpayer’s income tax and benefit return. ",
				                                         "L’ARC peut examiner la déclaration de revenus et de prestations de ce contribuable", "");
			if (!clientRow.IsIsGSTHSTReturnNull () && clientRow.IsGSTHSTReturn.StartsWith ("Y"))
				htmlStr += AddItem ("Client may have outstanding GST/HST returns.",
				                                         "Ce client peut avoir des déclarations de la TPS/TVH en souffrance.", "");
			if (!clientRow.IsIsWorkingIncomeTaxBenefitNull () && clientRow.IsWorkingIncomeTaxBenefit.StartsWith ("Y"))
				htmlStr += AddItem ("A refundable tax credit for eligible working low-income individuals and families.",
				                                         "Un crédit d’impôt remboursable pour les travailleurs et les familles de travailleurs à faible revenu qui sont admissibles à la prestation.", "");
			if (!clientRow.IsIsCurrentYearReturnNull () && clientRow.IsCurrentYearReturn.StartsWith ("Y"))
				htmlStr += AddItem ("A return has been received by the CRA for the current tax year.",
				                                         "Une déclaration de revenus a déjà été produite pour l’année courante.", "");
			if (!clientRow.IsIsBankruptNull () && clientRow.IsBankrupt.StartsWith ("Y"))
				htmlStr += AddItem ("Client is bankrupt.", "Ce client est en faillite.", "");
			if (!clientRow.IsEmigrationDateNull () && clientRow.EmigrationDate.Length > 0)
				htmlStr += AddItem ("The most recent emigration date on record: ",
				                                         "La date d’émigration la plus récente dans nos dossiers: ", clientRow.EmigrationDate);
			if (!clientRow.IsImmigrationDateNull () && clientRow.ImmigrationDate.Length > 0)
				htmlStr += AddItem ("The client's immigration date on record: ",
				                                         "La date d’immigration du client dans nos dossiers: ", clientRow.ImmigrationDate);
			if (!clientRow.IsIsNoEfileNull () && clientRow.IsNoEfile.StartsWith ("Y"))
				htmlStr += AddItem ("This account is ineligible to file electronically",
				                                         "Ce compte est inéligible pour le dépôt électronique", "");
			if (!clientRow.IsIsF266Null () && clientRow.IsF266.StartsWith ("Y"))
				htmlStr += AddItem ("Field 266 was completed on the previous year’s tax return",
				                                         "Le champ 266 a été complété sur la déclaration de revenus de l'année précédente", "");
			if (!clientRow.IsNoCRAdebtNull () && clientRow.NoCRAdebt.StartsWith ("Y"))
				htmlStr += AddItem ("There is no outstanding balance with the CRA or with any other federal, provincial, territorial, agency, or Crown Corporation programs.",
				                                         "Il n'y a pas de solde impayé avec l'ARC ou avec d'autres programmes fédéraux, provinciaux, territoriaux, d'organismes ou de sociétés d'État.", "");
			if (!clientRow.IsIsNoDDNull () && clientRow.IsNoDD.StartsWith ("Y"))
				htmlStr += AddItem ("Not registered for direct deposit with the CRA",
				                                         "Non enregistré pour dépôt direct auprès de l'ARC", "");
			if (!clientRow.IsIsInsolvedNull () && clientRow.IsInsolved.StartsWith ("Y"))
				htmlStr += AddItem ("Taxpayer may be insolvent",
				                                         "Le contribuable peut être insolvable", "");
			if (!clientRow.IsEmailRegdNull () && clientRow.EmailRegd.StartsWith ("Y"))
				htmlStr += AddItem ("A valid email address is stored in CRA records",
				                                         "Une adresse e-mail valide est enregistrée dans les enregistrements de l'ARC", "");
			// TaxEngineManager.TAX_YEARST is appended directly after the date text, so the
			// sentence reads with whatever year string that constant holds.
			if (!clientRow.IsRecAccessNull () && clientRow.RecAccess.StartsWith ("Y"))
				htmlStr += AddItem ("CRA records show that information on this taxpayer’s account has previously been requested by another electronic filer since December 1," + TaxEngineManager.TAX_YEARST,
				                                         "Les dossiers de l'ARC montrent que les renseignements sur le compte de ce contribuable ont déjà été demandés par un autre préparateur depuis le 1er décembre " + TaxEngineManager.TAX_YEARST, "");
			if (!clientRow.IsColDebtNull () && clientRow.ColDebt.StartsWith ("Y"))
				htmlStr += AddItem ("Taxpayer has a debt in other CRA accounts.",
				                                         "Le contribuable a une dette dans d'autres comptes de l'ARC.", "");
			// Closes the list opened after the heading; the header's outer paragraph is closed by
			// HTMLmessageTail.
			htmlStr += "</ul>";
			htmlStr += HTMLmessageTail;
			return htmlStr;
		}

		/// <summary>
		/// Returns one li element in the current language. The title sits in a bold style6 span,
		/// and val follows in a style2 span. An empty val leaves just the title.
		/// </summary>
		static string AddItem(string title_en, string title_fr, string val)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			string rowStr = "<li><span class=\"style6\">{0}</span></li>";
			// The inserted "</span><span class=\"style2\">" closes the title span and opens the
			// value span. The template's own closing span tag then ends the value span, so the
			// tags balance.
			return String.Format(rowStr, ( (englishMode ? title_en : title_fr) + "</span><span class=\"style2\">" + val));
		}
		/// <summary>
		/// Renders a slip from a definition table. Row 0 holds the English and French titles in
		/// columns 0 and 1. Each later row i holds the English description [i,0], French
		/// description [i,1], box label [i,2], DataRow column name [i,3] and format code [i,4].
		/// Null cells are skipped, and each format code decides how a value is cast, shown or
		/// suppressed.
		/// </summary>
		static string PreviewTSLIP (DataRow row, string[,] TslipDef)
		{
			// tslip is read from the header row but not used further in this method.
			string tslip = TslipDef [0, 3];
			string id = TslipDef [0, 0];
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			string htmlStr = HTMLmessageHeader;

			htmlStr += "<table border=\"1\" cellpadding=\"5\" cellspacing=\"5\">";
			htmlStr += "<colgroup><col span=\"1\" style=\"width: 15%;\"><col span=\"1\" style=\"width: 60%;\"><col span=\"1\" style=\"width: 30%;\"></colgroup>";
			// The header cell shows TslipDef[0,0] in English or TslipDef[0,1] in French.
			htmlStr += String.Format ("<thead><tr><td colspan=\"3\"><span class=\"style1\">{0} </span></td></tr></thead>",
			                          TslipDef [0, (englishMode ? 0 : 1)]);

			if (englishMode)
				htmlStr += "<tr><th align=\"center\">Box</th><th>Description</th><th align=\"center\">Amount</th></tr>";
			else
				htmlStr += "<tr><th align=\"center\">Box</th><th>Description</th><th align=\"center\">Montant</th></tr>";

			string rowStr = "<tr><td align=\"center\">{0}</td><td>{1}</td><td align=\"center\">{2}</td></tr>";
			// The tax-year row is added for every definition except those whose English title
			// starts with "RC", for example the RC62 definition. It assumes the row has a TaxYear
			// column holding a string.
			if (!id.StartsWith ("RC") && !row.IsNull ("TaxYear"))
				htmlStr += String.Format (rowStr, " - ", (englishMode ? "Tax Year" : "Année fiscale"),
				                               (string)row ["TaxYear"]);

			string content;
			double amt;

			// Definition rows are processed in table order starting at 1, since row 0 is the title
			// row, so the on-screen box order is the definition's order.
			for (int i = 1; i < TslipDef.GetLength(0); ++i)
			{
				// A null cell never produces an output row, whatever its format code, which also
				// keeps the casts below from hitting DBNull.
				if (row.IsNull (TslipDef [i, 3]))
					continue;

				// The casts below are unboxing casts, so each column's stored type must match its
				// code: string for T, b and PV, double for $, d and %, int for i. Otherwise
				// InvalidCastException is thrown. Unknown codes fall through without output.
				switch (TslipDef [i, 4]) {
				// Text is hidden when empty or exactly "0", so a text column containing "0" is
				// treated as no value.
				case "T":
					content = (string)row [TslipDef [i, 3]];
					if (content.Length > 0 && !content.Equals ("0"))
						htmlStr += String.Format (rowStr, TslipDef [i, 2], (englishMode ? TslipDef [i, 0] : TslipDef [i, 1]),
						                               content);
					break;
				// "$" and "d" share one branch: both are read as double and hidden when exactly
				// zero, while negative amounts are still shown.
				case "$":
				case "d":
					amt = (double)row [TslipDef [i, 3]];
					if (amt != 0d)
						htmlStr += String.Format (rowStr, TslipDef [i, 2], (englishMode ? TslipDef [i, 0] : TslipDef [i, 1]),
						                               UtilityCtrl.AmountToString (amt));
					break;
				// Percent values use the amount formatter followed by a literal "%", for example 5
				// gives "5%" with UtilityCtrl's number format applied.
				case "%":
					double percent = (double)row [TslipDef [i, 3]];
					if (percent != 0)
						htmlStr += String.Format (rowStr, TslipDef [i, 2], (englishMode ? TslipDef [i, 0] : TslipDef [i, 1]),
						                               (UtilityCtrl.AmountToString (percent) + "%"));
					break;
				// Boolean-like text shows "Yes"/"Oui" only when it starts with "Y"; any other
				// value, including "N", produces no row at all.
				case "b":
					content = (string)row [TslipDef [i, 3]];
					if (content.StartsWith ("Y"))
						htmlStr += String.Format (rowStr, TslipDef [i, 2], (englishMode ? TslipDef [i, 0] : TslipDef [i, 1]),
						                               (englishMode ? "Yes" : "Oui"));
					break;
				// Integer fields are shown as plain decimal text and omitted when 0.
				case "i":
					int val = (int)row [TslipDef [i, 3]];
					if (val != 0)
						htmlStr += String.Format (rowStr, TslipDef [i, 2], (englishMode ? TslipDef [i, 0] : TslipDef [i, 1]),
					                               Convert.ToString (val));
					break;
				// Province values are shown unconditionally once non-null, even an empty string.
				case "PV":
					// Province names
					content = (string)row [TslipDef [i, 3]];
					htmlStr += String.Format (rowStr, TslipDef [i, 2], (englishMode ? TslipDef [i, 0] : TslipDef [i, 1]),
					                               content);
					break;
				// This code is recognized but deliberately produces no row.
				case "B$":
					break;

				}
			}
			htmlStr += "</table>";
			htmlStr += HTMLmessageTail;
			return htmlStr;
		}

		/// <summary>
		/// Lists capital gains deduction rows with HasData == 1 in a Year, Deduction, Net
		/// investment, Farm and Small Business table. Zero amounts show as blank cells via
		/// AmountToString.
		/// </summary>
		static string PreviewCapitalGainDeductions (DataRowCollection rows)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			string htmlStr = HTMLmessageHeader;

			htmlStr += "<table border=\"1\" cellpadding=\"5\" cellspacing=\"5\">";
			htmlStr += "<colgroup><col span=\"1\" style=\"width: 10%;\"><col span=\"1\" style=\"width: 20%;\"><col span=\"1\" style=\"width: 20%;\"><col span=\"1\" style=\"width: 20%;\"><col span=\"1\" style=\"width: 20%;\"><col span=\"1\"></colgroup>";
			htmlStr += String.Format ("<thead><tr><td colspan=\"6\"><span class=\"style1\">{0}</span></td></tr></thead>",
			                          (englishMode ? "Capital Gains Deduction" : "Déduction pour gains en capital"));

			if (englishMode)
				htmlStr += "<tr><th align=\"center\">Year</th><th align=\"center\">Capital Gains Deduction</th><th align=\"center\">Net investment gain</th><th align=\"center\">Farm Property</th><th align=\"center\">Small Business Shares</th></tr>";
			else
				htmlStr += "<tr><th align=\"center\">Année</th><th align=\"center\">Déduction pour gains en capital</th><th align=\"center\">Perte nette sur placements</th><th align=\"center\">Biens agricoles</th><th align=\"center\">Actions de petite entreprise</th></tr>";

			string rowStr = "<tr><td align=\"center\">{0}</td><td align=\"center\">{1}</td><td align=\"center\">{2}</td><td align=\"center\">{3}</td><td align=\"center\">{4}</td></tr>";

			foreach (DataRow row in rows) {
				TDDDataRep.CapitalGainDeductionRow cgDeductRow = row as TDDDataRep.CapitalGainDeductionRow;
				// A null HasData counts as no data here, as in PreviewTaxData.
				if (cgDeductRow.IsHasDataNull () || cgDeductRow.HasData != 1)
					continue;

				// TaxYear and the four amounts are read through typed accessors without null
				// checks, unlike the HasData flag tested above.
				htmlStr += String.Format (rowStr, cgDeductRow.TaxYear,
				                               AmountToString(cgDeductRow.CapitalGainDeduction),
				                               AmountToString(cgDeductRow.NetCapitalGainLoss),
				                               AmountToString(cgDeductRow.NetFarmPropertyDisposition),
				                               AmountToString(cgDeductRow.NetSmallBusinessShareDisposition));
			}
			htmlStr += "</table>";
			htmlStr += HTMLmessageTail;
			return htmlStr;
		}

		/// <summary>
		/// Lists capital gains and loss history rows with HasData == 1. The inclusion rate is
		/// formatted by PercentToString to four decimals, and the amounts by AmountToString, so
		/// zeros show as blank cells.
		/// </summary>
		static string PreviewCapitalGainLosses (DataRowCollection rows)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			string htmlStr = HTMLmessageHeader;

			htmlStr += "<table border=\"1\" cellpadding=\"5\" cellspacing=\"5\">";
			htmlStr += "<colgroup><col span=\"1\" style=\"width: 10%;\"><col span=\"1\" style=\"width: 20%;\"><col span=\"1\" style=\"width: 10%;\"><col span=\"1\" style=\"width: 20%;\"><col span=\"1\" style=\"width: 20%;\"><col span=\"1\" style=\"width: 20%;\"></colgroup>";
			htmlStr += String.Format ("<thead><tr><td colspan=\"6\"><span class=\"style1\">{0}</<span></td></tr></thead>",
			                          (englishMode ? "Capital gains and losses" : "Gains et pertes en capital"));

			if (englishMode)
				htmlStr += "<tr><th align=\"center\">Year</th><th align=\"center\">Inclusion Rate</th><th align=\"center\">Line 127</th><th align=\"center\">Unapplied Net Loss</th align=\"center\"><th align=\"center\">Net Loss Applied From Prior Year</th align=\"center\"><th>Net Loss Applied from Subsequent Year</th></tr>";
			else
				htmlStr += "<tr><th align=\"center\">Année</th align=\"center\"><th align=\"center\">Taux d'inclusion</th><th align=\"center\">Ligne 127</th><th align=\"center\">Perte nette non appliquée</th><th align=\"center\">Perte nette appliquée d’une année précédente</th><th align=\"center\">Perte nette appliquée d’une année subséquente</th></tr>";

			string rowStr = "<tr><td align=\"center\">{0}</td><td align=\"center\">{1}</td><td align=\"center\">{2}</td><td align=\"center\">{3}</td><td align=\"center\">{4}</td><td align=\"center\">{5}</td></tr>";

			// Same filter as PreviewTaxData: a null or non-1 HasData row is left out, so the table
			// can contain fewer rows than the collection.
			foreach (DataRow row in rows) {
				TDDDataRep.CapitalGainLossRow cgLossRow = row as TDDDataRep.CapitalGainLossRow;
				if (cgLossRow.IsHasDataNull () || cgLossRow.HasData != 1)
					continue;

				htmlStr += String.Format (rowStr, cgLossRow.TaxYear,
				                               PercentToString(cgLossRow.InclusionRate),
				                               AmountToString(cgLossRow.TaxableCapitalGainAmount),
				                               AmountToString(cgLossRow.UnappliedNetLoss),
				                               AmountToString(cgLossRow.PriorYearNetLoss),
				                               AmountToString(cgLossRow.SubsequentYearNetLoss));
			}
			htmlStr += "</table>";
			htmlStr += HTMLmessageTail;
			return htmlStr;
		}

		static string AmountToString (double amt)
		{
			// Only an exact 0 is blanked; a value like 0.001 is still passed to UtilityCtrl for
			// formatting.
			if (amt == 0)
				return "&nbsp";
			else 
				return UtilityCtrl.AmountToString (amt);
 		}

		/// <summary>
		/// Formats a rate with four decimals, for example 0.5 gives "0.5000", and zero gives the
		/// same placeholder as AmountToString.
		/// </summary>
		static string PercentToString (double numb)
		{
			if (numb == 0)
				return "&nbsp";
			else if (numb != 0)
				return String.Format ("{0:0.0000}", numb);
			else
				return "";
 		}

		/// <summary>
		/// Lists non-capital loss rows with HasData == 1 as Year, Current, Prior and Subsequent
		/// columns, blanking zero amounts.
		/// </summary>
		static string PreviewNonCapitalLosses (DataRowCollection rows)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			string htmlStr = HTMLmessageHeader;

			htmlStr += "<table border=\"1\" cellpadding=\"5\" cellspacing=\"5\">";
			htmlStr += "<colgroup><col span=\"1\" style=\"width: 25%;\"><col span=\"1\" style=\"width: 25%;\"><col span=\"1\" style=\"width: 25%;\"><col span=\"1\" style=\"width: 25%;\"></colgroup>";
			htmlStr += String.Format ("<thead><tr><td colspan=\"4\"><span class=\"style1\">{0} </span></td></tr></thead>",
			                          (englishMode ? "Non-Capital Losses" : "Pertes autres que des pertes en capital"));

			if (englishMode)
				htmlStr += "<tr><th align=\"center\">Year</th><th align=\"center\">Current Year</th><th align=\"center\">Prior Year</th><th align=\"center\">Subsequent Year</th></tr>";
			else
				htmlStr += "<tr><th align=\"center\">Année</th><th align=\"center\">Année courante</th><th align=\"center\">Année précédente</th><th align=\"center\">Année suivante</th></tr>";

			string rowStr = "<tr><td align=\"center\">{0}</td><td align=\"center\">{1}</td><td align=\"center\">{2}</td><td align=\"center\">{3}</td></tr>";

			// Rows lacking HasData == 1 are skipped, matching the trigger in PreviewTaxData, so
			// the item cannot come out with an empty table.
			foreach (DataRow row in rows) {
				TDDDataRep.NonCapitalLossRow ncLossRow = row as TDDDataRep.NonCapitalLossRow;
				if (ncLossRow.IsHasDataNull () || ncLossRow.HasData != 1)
					continue;

				htmlStr += String.Format (rowStr, ncLossRow.TaxYear,
				                               AmountToString(ncLossRow.CurrentYearNonCapitalLoss),
				                               AmountToString(ncLossRow.PriorYearNonCapitalLoss),
				                               AmountToString(ncLossRow.SubsequentYearNonCapitalLoss));
			}

			htmlStr += "</table>";
			htmlStr += HTMLmessageTail;
			return htmlStr;
		}

		/// <summary>
		/// Lists every load-log row as source, description and value. Source is Tslip followed by
		/// the box in brackets, for example "T4[14]". Rows are not filtered, so the single
		/// null-Tslip row that PreviewTaxData ignores on its own is still listed when other rows
		/// exist.
		/// </summary>
		static string PreviewLoadLogs (DataRowCollection rows)
		{
			bool englishMode = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
			string htmlStr = HTMLmessageHeader;

			htmlStr += "<table border=\"1\" cellpadding=\"5\" cellspacing=\"5\">";
			htmlStr += "<colgroup><col span=\"1\" style=\"width: 15%;\"><col span=\"1\" style=\"width: 60%;\"><col span=\"1\" style=\"width: 30%;\"></colgroup>";
			htmlStr += String.Format ("<thead><tr><td colspan=\"3\">{0}</td></tr></thead>",
			                          (englishMode ? "The following tax data is not handled by ZenleRex" : "Les données d'impôt suivants ne sont pas pris en charge par ZenleRex"));
			if (englishMode)
				htmlStr += "<tr><th>Source</th><th>Description</th><th>Amount</th></tr>";
			else
				htmlStr += "<tr><th>Source</th><th>Description</th><th>Montant</th></tr>";

			string rowStr = "<tr><td>{0}</td><td>{1}</td><td>{2}</td></tr>";

			// Each row is cast to LoadLogsRow, so the collection must come from the typed LoadLogs
			// table.
			foreach (DataRow row in rows) {
				TDDDataRep.LoadLogsRow llRow = row as TDDDataRep.LoadLogsRow;

				string ifAmountorString="";
				// A non-empty StringVal takes priority and is shown as text; otherwise the numeric
				// Amount is formatted, zero included, since UtilityCtrl is called directly here.
				if (!llRow.IsStringValNull() && llRow.StringVal.Length > 0)
					ifAmountorString=llRow.StringVal;
				else
					ifAmountorString=UtilityCtrl.AmountToString(llRow.Amount);

				// Tslip and Box are concatenated directly, so a null value there adds nothing
				// between the brackets instead of failing.
				htmlStr += String.Format (rowStr, (llRow.Tslip + "[" + llRow.Box + "]"),
				                               (englishMode ? llRow.Desc_en : llRow.Desc_fr),
				                               ifAmountorString);
			}

			htmlStr += "</table>";
			htmlStr += HTMLmessageTail;
			return htmlStr;
		}


	}
}
