/*
 * Supplies the federal form catalogue for the application's form tabs and decides which federal
 * forms go into printed output. A static table of ZenleRexForm entries, each with an ID, a short
 * name, page files and English and French titles, is exposed through AllForms. AllForms hands out
 * that table as is, a copy without four entries under a NETFILE product version, or a Quebec
 * variant in which forms paged from the Quebec folder replace four federal schedules and a Quebec
 * schedule 10 is appended. Tabs are filled from the engine's saved federal form list, and each add
 * or remove is reported back to the engine. For printing, GetPrintForms and
 * GetNonCondensedPrintForms return form names chosen by testing engine values, while
 * BuildCondensedPrintForms adds data-set pages with section headings to a dynamic form manager.
 */
using System;
using System.Collections.Specialized;

using ZenleRex.TaxEngine;
using ZenleRex.Graphics;

namespace ZenleRex.Forms
{
	/// <summary>
	/// Federal form set built on the ZenleRexForms base, which receives the engine, the tab
	/// collection and the device size. GetValue, GetString, Nzero, taxEngine and pageCol are used
	/// unqualified here and are not declared in this class, so they are inherited from the base.
	/// Every form-list field is static, so all instances share the same table and the same cached
	/// copies.
	/// </summary>
	public class ZenleRexFedForms : ZenleRexForms
	{
		/// <summary>
		/// Cache for the Quebec form list. It is filled the first time AllForms is read while the
		/// province symbol is "QC" and is returned unchanged on every later Quebec read; nothing in
		/// this class clears it.
		/// </summary>
		static ZenleRexForm[] qcFedForms = null;
		/// <summary>
		/// Copy of fedForms built once by AllForms for the Free version or for Quebec. Under a
		/// NETFILE product version it lacks the RC71, RC72, FT183 and FT1013 entries; otherwise it
		/// matches fedForms entry for entry, leading nulls included. The Quebec list is derived
		/// from this copy, not from fedForms.
		/// </summary>
		static ZenleRexForm[] _fedCopyForms = null;
		/// <summary>
		/// Eleven page files for the FT657 entry. Entries built from a page array pass an int
		/// before it: -1 for a form with a single instance, as here, or 0, 1, 2 and so on when
		/// several numbered entries share one array.
		/// </summary>
		static string[] t657Form = { "Federal\\T657p1.tfd", "Federal\\T657p2.tfd",
		"Federal\\T657p3.tfd", "Federal\\T657p4.tfd", "Federal\\T657p5.tfd",
		"Federal\\T657p6.tfd", "Federal\\T657p7.tfd", "Federal\\T657p8.tfd",
		"Federal\\T657p9.tfd", "Federal\\T657p10.tfd", "Federal\\T657p11.tfd"};
		static string[] fs5 = { "Federal\\5000-s5-p1.tfd",
			"Federal\\5000-s5-p2.tfd"};
		/// <summary>
		/// The next three arrays are the page lists for FT778, FT2038 and FT691, each handed to one
		/// fedForms entry with -1 as its index; the page order in the array is the order given to
		/// that entry.
		/// </summary>
		static string[] t778Form = { "Federal\\T778P1.tfd", "Federal\\T778P2.tfd",
			"Federal\\T778P3.tfd" };
		static string[] t2038Form = { "Federal\\t2038_ind-p1.tfd", "Federal\\t2038_ind-p2.tfd",
			"Federal\\t2038_ind-p3.tfd" };
		static string[] t691Form = { "Federal\\T691P1.tfd", "Federal\\T691P2.tfd",
			"Federal\\T691P3.tfd", "Federal\\T691P4.tfd", "Federal\\T691P5.tfd",
			"Federal\\T691P6.tfd" };
		/// <summary>
		/// Pages for the single FWK worksheet entry in fedForms.
		/// </summary>
		static string[] fws = { "Federal\\5000-d1-p1.tfd", "Federal\\5000-d1-p2.tfd",
			"Federal\\5000-d1-p3.tfd" };
		/// <summary>
		/// Pages for the GSTC entry near the end of fedForms.
		/// </summary>
		static string[] gstc = { "Federal\\RC4210P1.tfd", "Federal\\RC4210P2.tfd",
			"Federal\\RC4210P3.tfd" };
		/// <summary>
		/// Six pages for the FT1135 entry; the seven ZenleRexT1135AttachForm entries that follow it
		/// in fedForms are separate forms with their own IDs.
		/// </summary>
		static string[] t1135 = { "Federal\\T1135p1.tfd", "Federal\\T1135p2.tfd",
			"Federal\\T1135p3.tfd", "Federal\\T1135p4.tfd",
			"Federal\\T1135p5.tfd", "Federal\\T1135p6.tfd"};
		/// <summary>
		/// Pages for the FT1206 entry.
		/// </summary>
		static string[] t1206 = { "Federal\\t1206p1.tfd", "Federal\\t1206p2.tfd", "Federal\\t1206p3.tfd" };
		/// <summary>
		/// Pages for the RC269 entry.
		/// </summary>
		static string[] rc269 = { "Federal\\RC269P1.tfd", "Federal\\RC269P2.tfd" };
		/// <summary>
		/// Shared by the twelve FT776 entries, which differ only by index 0 to 11 and the number in
		/// their names; GetLocalPrintForms asks for the matching twelve T776P1 processors.
		/// </summary>
		static string[] rental = { "Federal\\T776P1.tfd", "Federal\\T776P2.tfd",
			"Federal\\T776P3.tfd" };
		/// <summary>
		/// Shared by FT777(1) to FT777(3), passed with index 0, 1 and 2.
		/// </summary>
		static string[] t777 = { "Federal\\T777P1.tfd", "Federal\\T777P2.tfd" };
		/// <summary>
		/// Shared by the three FTL2 entries, index 0 to 2, matching the three TL2 instances that
		/// GetLocalPrintForms reads.
		/// </summary>
		static string[] tl2 = { "Federal\\TL2p1.tfd", "Federal\\TL2p2.tfd" };
		/// <summary>
		/// Shared by FT1M(1) to FT1M(3), index 0 to 2.
		/// </summary>
		static string[] t1m = { "Federal\\T1MP1.tfd", "Federal\\T1MP2.tfd" };
		/// <summary>
		/// Four pages for the GST370 entry.
		/// </summary>
		static string[] gst = { "Federal\\GST370P1.tfd", "Federal\\GST370P2.tfd",
			"Federal\\GST370P3.tfd", "Federal\\GST370P4.tfd" };
		/// <summary>
		/// Pages for the RC381 entry, which the print lists include only when the processor reports
		/// IsUsingRC381.
		/// </summary>
		static string[] rc381 = { "Federal\\RC381_p1.tfd", "Federal\\RC381_p2.tfd",
			"Federal\\RC381_p3.tfd", "Federal\\RC381_p4.tfd"};
		static string[] t1dd = { "Federal\\T1DD_p1.tfd", "Federal\\T1DD_p2.tfd",
			"Federal\\T1DD_p3.tfd" };
		/// <summary>
		/// Pages for the federal FS3 entry.
		/// </summary>
		static string[] fs3 = { "Federal\\5000-s3-p1.tfd", "Federal\\5000-s3-p2.tfd", "Federal\\5000-s3-p3.tfd" };
		/// <summary>
		/// Pages for the FT1032 entry, printed when the T1032 LSplit text is "Y".
		/// </summary>
		static string[] t1032 = { "Federal\\T1032p1.tfd", "Federal\\T1032p2.tfd", "Federal\\T1032p3.tfd" };
		/// <summary>
		/// Shared by T2091(1) to T2091(3); the T1255 list below is shared the same way, and
		/// GetLocalPrintForms chooses between the two families from the same T2091 data depending
		/// on IsDead.
		/// </summary>
		static string[] t2091 = { "Federal\\T2091p1.tfd", "Federal\\T2091p2.tfd", "Federal\\T2091p3.tfd" };
		static string[] t1255 = { "Federal\\T1255p1.tfd", "Federal\\T1255p2.tfd", "Federal\\T1255p3.tfd" };
		/// <summary>
		/// Pages for the federal FS8 entry.
		/// </summary>
		static string[] fs8 = { "Federal\\5000-s8-p1.tfd", "Federal\\5000-s8-p2.tfd",
			"Federal\\5000-s8-p3.tfd" };
		/// <summary>
		/// Same three-page layout from the Quebec folder, used only by the Quebec FS8 in qcForms.
		/// </summary>
		static string[] fs8Q = { "Quebec\\5005-s8-p1.tfd", "Quebec\\5005-s8-p2.tfd",
			"Quebec\\5005-s8-p3.tfd" };
		/// <summary>
		/// Pages for the SUM entry, which passes false as its last argument as FS1 does.
		/// </summary>
		static string[] summary = { "Federal\\summary_p1.tfd", "Federal\\summary_p2.tfd", "Federal\\summary_p3.tfd" };
		/// <summary>
		/// Quebec replacements, addressed by position in AllForms: [0] FS1, [1] FS2, [2] FS10, [3]
		/// FS11 and [4] FS8. The IDs written here are overwritten when AllForms first builds the
		/// Quebec list, each form taking the ID of the slot it fills. FS10 has no federal
		/// counterpart; it is appended at the end of the Quebec list. Reordering this array without
		/// changing the indexes in AllForms would put the wrong forms in place.
		/// </summary>
		static ZenleRexForm[] qcForms = new ZenleRexForm[] { 
			new ZenleRexForm(79, "FS1", "Quebec\\5005-s1-p1.tfd", "Quebec\\5005-s1-p2.tfd", "Schedule1: Federal Tax", "Annexe1: Impôt fédéral", false), 
			new ZenleRexForm(82, "FS2", "Quebec\\5005-s2.tfd", "Schedule2: Federal Amounts Transferred From Your Spouse or Common-law Partner", "Annexe2: Montants fédéraux transférés de votre époux ou conjoint de fait"), 
			new ZenleRexForm(91, "FS10", "Quebec\\5005-s10.tfd", "Schedule10: Employment Insurance (EI) and Provincial Parental Insurance Plan (PPIP) Premiums", "Annexe10: Cotisations à l'assurance-emploi (AE) et au Régime provincial d'assurance parentale (RPAP)"),  
			new ZenleRexForm(92, "FS11", "Quebec\\5005-s11.tfd", "Schedule11: Federal Tuition and Education Amounts", "Annexe11: Frais de scolarité et montant relatif aux études fédéraux"),  
			new ZenleRexForm(88, "FS8", -1, fs8Q, "Schedule8: CPP Contributions on Self-Employment and Other Earnings", "Annexe8: Cotisations au RPC pour le revenu d’un travail indépendant et pour d’autres revenus")}; 

		/// <summary>
		/// ID counter for the fedForms initializer. Static field initializers run in textual order,
		/// so it is still 79 when fedForms is built, and each _fedFrmId++ hands out the next
		/// number. Traced: FS1 79, SUM 80, SUM2 81, FS2 82, FS3 83, S3 attach 84, FS4 85, FS5 86,
		/// FS6 87, FS7 88, FS8 89, FS9 90. frmS11Id then gives FS11 93 and moves the counter to 94,
		/// so FS12 gets 94 and AllForms later gives Quebec FS10 92.
		/// </summary>
		static int _fedFrmId = 79;
		/// <summary>
		/// Master federal table. Slots 0 to 3 are null; AllForms keeps them null in its copies and
		/// starts its Quebec work at index 4. Entry order is the order of the list handed out.
		/// Repeated forms pass an instance index: 0 to 2 for T1255, T2091, T1M, TL2 and T777, 0 to
		/// 11 for T776, 0 to 17 across the business, commission and professional entries, 0 to 5
		/// for farming and 18 to 23 for fishing. Netfile uses the fixed ID 300 instead of the
		/// counter.
		/// </summary>
		static ZenleRexForm[] fedForms = new ZenleRexForm[] {null, null, null, null, 
					new ZenleRexForm(_fedFrmId++, "FS1", "Federal\\5000-s1-p1.tfd", "Federal\\5000-s1-p2.tfd", "Schedule1: Federal Tax","Annexe1: Impôt fédéral", false), 
					new ZenleRexForm(_fedFrmId++, "SUM", -1, summary, "Summary: Summary","Résumé: Résumé", false), 
					new ZenleRexForm(_fedFrmId++, "SUM2", "Federal\\summary-s.tfd", "SUM: Short summary","SUM: Court résumé"), 
					new ZenleRexForm(_fedFrmId++, "FS2", "Federal\\5000-s2.tfd", "Schedule2: Federal Amounts Transferred From Your Spouse or Common-law Partner", "Annexe2: Montants fédéraux transférés de votre époux ou conjoint de fait"), 
					new ZenleRexForm(_fedFrmId++, "FS3", -1, fs3, "Schedule3: Capital Gains (or Losses)", "Annexe3: Gains (ou pertes) en capital"), 
					new ZenleRexS3AttachForm(_fedFrmId++),
					new ZenleRexForm(_fedFrmId++, "FS4", "Federal\\5000-s4.tfd", "Schedule4: Statement of Investment Income", "Annexe4: État des revenus de placements"), 
					new ZenleRexS5Form(_fedFrmId++, "FS5", -1, "Schedule5: Amounts for Spouse or Common-Law Partner  and Dependants", "Annexe5: Montants pour époux ou conjoint de fait et   les personnes à charge"), 
					new ZenleRexForm(_fedFrmId++, "FS6", "Federal\\5000-s6-p1.tfd", "Federal\\5000-s6-p2.tfd", "Schedule6: Working Income Tax Benefit", "Annexe6: Prestation fiscale pour le revenu de travail"), 
					new ZenleRexForm(_fedFrmId++, "FS7", "Federal\\5000-s7-p1.tfd", "Federal\\5000-s7-p2.tfd", "Schedule7: RRSP and PRPP Unused Contributions, Transfers, and HBP or LLP Activities", "Annexe7: REER et RPAC - Cotisations inutilisées, transferts et opérations dans le cadre du RAP ou du REEP"), 
					new ZenleRexForm(_fedFrmId++, "FS8", -1, fs8, "Schedule8: CPP Contributions on Self-Employment and Other Earnings", "Annexe8: Cotisations au RPC pour le revenu d’un travail indépendant et pour d’autres revenus"), 
					new ZenleRexForm(_fedFrmId++, "FS9", "Federal\\5000-s9-p1.tfd", "Federal\\5000-s9-p2.tfd", "Schedule9: Donations and Gifts", "Annexe9: Dons"), 
                    new ZenleRexForm(frmS11Id, "FS11", "Federal\\5000-s11.tfd", "Schedule11: Federal Tuition and Education Amounts", "Annexe11: Frais de scolarité et montant relatif aux études fédéraux"), 
					new ZenleRexForm(_fedFrmId++, "FS12", "Federal\\5000-s12.tfd", "Schedule12: Home Accessibility Expenses", "Annexe12: Dépenses pour l’accessibilité domiciliaire"),
                    new ZenleRexS12AttachForm(_fedFrmId++, true, true, true), 
					new ZenleRexForm(_fedFrmId++, "FS13", "Federal\\5000-s13.tfd", "Schedule13: Employment Insurance Premiums on Self-Employment and Other Eligible Earnings", "Annexe13: Cotisations à l'assurance-emploi pour le revenu d'un travail indépendant et pour d'autres revenus admissibles"), 
					new ZenleRexForm(_fedFrmId++, "CPT20", "Federal\\CPT20-p1.tfd", "Federal\\CPT20-p2.tfd", "CPT20: Election To Pay Canada Pension Plan Contributions", "CPT20: Choix de verser des cotisations au Régime de pensions du Canada"),  
					new ZenleRexForm(_fedFrmId++, "FT1032", -1, t1032, "T1032: Joint election to split pension income", "T1032: Choix conjoint visant le fractionnement du revenu de pension"), 
					new ZenleRexForm(_fedFrmId++, "FT1135", -1, t1135, "T1135: Foreign Income Verification Statement", "T1135: Bilan de vérification du revenu étranger"),
					new ZenleRexT1135AttachForm(_fedFrmId++, "1"), 
					new ZenleRexT1135AttachForm(_fedFrmId++, "2"), 
					new ZenleRexT1135AttachForm(_fedFrmId++, "3"), 
					new ZenleRexT1135AttachForm(_fedFrmId++, "4"), 
					new ZenleRexT1135AttachForm(_fedFrmId++, "5"), 
					new ZenleRexT1135AttachForm(_fedFrmId++, "6"), 
					new ZenleRexT1135AttachForm(_fedFrmId++, "7"), 
					new ZenleRexForm(_fedFrmId++, "FT1170", "Federal\\T1170.tfd", "T1170: Capital gains on gifts of certain capital property","T1170: Gains en capital résultant du don de certaines immobilisations"), 
					new ZenleRexForm(_fedFrmId++, "FT1172", "Federal\\T1172.tfd", "T1172: Additional tax on accumulated income payments from RESPs","T1172: Impôt supplémentaire sur les paiements de revenu accumulé de REEE"), 
					new ZenleRexForm(_fedFrmId++, "FT1206", -1, t1206, "T1206: Tax on split income", "T1206: Impôt sur le revenu fractionné"), 
					new ZenleRexForm(_fedFrmId++, "FT1212", "Federal\\T1212.tfd", "T1212: Statement of deferred security options benefits", "T1212: État du report des avantages liés aux options d’achat de titres"), 
					new ZenleRexForm(_fedFrmId++, "T1223", "Federal\\T1223P1.tfd", "Federal\\T1223P2.tfd", "T1223: Clergy residence deduction", "T1223: Déduction pour la résidence d'un membre du clergé"), 
					new ZenleRexForm(_fedFrmId++, "FT1229", "Federal\\T1229.tfd", "T1229: Statement of exploration and development expenses and depletion allowance", "T1229: État de frais d’exploration et d’aménagement et de déductions pour épuisement"), 
					new ZenleRexForm(_fedFrmId++, "T1255(1)", 0, t1255, "T1255(1): Designation of a property as a principal residence by the legal representative of a deceased individual.","T1255(1): Désignation d'un bien comme résidence principale par le représentant légal d'un particulier décédé "), 
					new ZenleRexForm(_fedFrmId++, "T1255(2)", 1, t1255, "T1255(2): Designation of a property as a principal residence by the legal representative of a deceased individual.","T1255(2): Désignation d'un bien comme résidence principale par le représentant légal d'un particulier décédé "), 
					new ZenleRexForm(_fedFrmId++, "T1255(3)", 2, t1255, "T1255(3): Designation of a property as a principal residence by the legal representative of a deceased individual.","T1255(3): Désignation d'un bien comme résidence principale par le représentant légal d'un particulier décédé "), 
					new ZenleRexForm(_fedFrmId++, "FT2204", "Federal\\T2204.tfd","T2204: Employee Overpayment of Employment Insurance Premiums", "T2204: Paiement en trop de cotisations d'employé à l'assurance-emploi"), 
					new ZenleRexForm(_fedFrmId++, "FT2209", "Federal\\T2209.tfd","T2209: Federal foreign tax credits", "T2209: Crédits fédéraux pour impôt étranger"), 
					new ZenleRexForm(_fedFrmId++, "T2209Att", "Federal\\T2209_att.tfd","T2209-Att: Non-business foreign income and tax paid worksheet", "T2209-Att: Feuille de calcul des revenus étrangers et des impôts payés"), 
					new ZenleRexForm(_fedFrmId++, "FT2017", "Federal\\T2017p1.tfd", "Federal\\T2017p2.tfd", "T2017: Summary of reserves on dispositions of capital property", "T2017: Sommaire des provisions concernant des dispositions d'immobilisations par un particulier."), 
					new ZenleRexForm(_fedFrmId++, "FT2036", "Federal\\T2036.tfd", "T2036: Provincial or territorial foreign tax credit", "T2036: Crédit provincial ou territorial pour impôt étranger"), 
					new ZenleRexForm(_fedFrmId++, "FT2038", -1, t2038Form, "T2038(IND): Investment tax credit (individuals)", "T2038(IND): Crédit d'impôt à l'investissement (particuliers)"),
					new ZenleRexForm(_fedFrmId++, "T2091(1)", 0, t2091, "T2091(IND)(1): Designation of a property as a principal residence by an an individual.", "T2091(IND)(1): Désignation d'un bien comme résidence principale "),
					new ZenleRexForm(_fedFrmId++, "T2091(2)", 1, t2091, "T2091(IND)(2): Designation of a property as a principal residence by an an individual.", "T2091(IND)(2): Désignation d'un bien comme résidence principale "), 
					new ZenleRexForm(_fedFrmId++, "T2091(3)", 2, t2091, "T2091(IND)(3): Designation of a property as a principal residence by an an individual.", "T2091(IND)(3): Désignation d'un bien comme résidence principale "),
					new ZenleRexForm(_fedFrmId++, "FT2222", "Federal\\t2222p1.tfd","Federal\\t2222p2.tfd", "T2222: Northern residents deductions", "T2222: Déductions pour les habitants de régions éloignées "), 
					new ZenleRexForm(_fedFrmId++, "FT5004", "Federal\\T5004.tfd", "T5004: Claim for tax shelter loss or deduction", "T5004: Demande des pertes et des déductions rattachées à un abri fiscal"), 
					new ZenleRexForm(_fedFrmId++, "FT657", -1, t657Form,  "T657:Calculation of capital gains deduction", "T657:Calcul de la déduction pour gains en capital"), 
					new ZenleRexForm(_fedFrmId++, "FT691", -1, t691Form, "T691: Alternative minimum tax", "T691: Impôt minimum de remplacement"), 
					new ZenleRexForm(_fedFrmId++, "FT778", -1, t778Form, "T778: Child care expenses deduction", "T778: Déduction pour frais de garde d'enfants"), 
					new ZenleRexForm(_fedFrmId++, "FT929", "Federal\\T929.tfd", "T929: Disability supports deduction", "T929: Déduction de soutien aux personnes handicapées"), 
					new ZenleRexForm(_fedFrmId++, "FT936", "Federal\\T936p1.tfd", "Federal\\T936p2.tfd", "T936: Calculation of cumulative net investment loss (CNIL)", "T936: Calcul de la perte nette cumulative sur placements (PNCP)"), 
					new ZenleRexForm(_fedFrmId++, "GST370", -1, gst, "GST370: Employee and partner gst/hst rebate application", "GST370: Demande de remboursement de la tps/tvh à l'intention des salariés et des associés"), 
					new ZenleRexForm(_fedFrmId++, "FT1M(1)", 0, t1m, "T1M(1):MOVING EXPENSES DEDUCTION", "T1M(1):DÉDUCTION POUR FRAIS DE DÉMÉNAGEMENT"), 
					new ZenleRexForm(_fedFrmId++, "FT1M(2)", 1, t1m, "T1M(2):MOVING EXPENSES DEDUCTION", "T1M(2):DÉDUCTION POUR FRAIS DE DÉMÉNAGEMENT"),
					new ZenleRexForm(_fedFrmId++, "FT1M(3)", 2, t1m, "T1M(3):MOVING EXPENSES DEDUCTION", "T1M(3):DÉDUCTION POUR FRAIS DE DÉMÉNAGEMENT"),
					new ZenleRexForm(_fedFrmId++, "FT1A", "Federal\\T1AP1.tfd", "Federal\\T1AP2.tfd", "T1A: Request for loss carryback", "T1A: Demande de report rétrospectif d'une perte"),
					new ZenleRexForm(_fedFrmId++, "BusLoss", "Federal\\L217Loss.tfd", "Loss: Allowable business investment loss", "Perte: Perte déductible au titre d'un placement d'entreprise"), 
					new ZenleRexForm(_fedFrmId++, "FWK", -1, fws, "Federal Worksheet", "Grilles de calcul fédérales"), 
					new ZenleRexForm(_fedFrmId++, "RRSPlimit", "Federal\\RRSPlimit.tfd", "RRSP room: Next year's RRSP deduction limit calculation", "REER: Calcul du maximum déductible au titre des REER"), 
					new ZenleRexForm(_fedFrmId++, "FTL2(1)", 0, tl2, "TL2(1): Claim for meals and lodging expenses", "TL2(1): Déduction de frais de repas et d’hébergement"), 
					new ZenleRexForm(_fedFrmId++, "FTL2(2)", 1, tl2, "TL2(2): Claim for meals and lodging expenses", "TL2(2): Déduction de frais de repas et d’hébergement"),
					new ZenleRexForm(_fedFrmId++, "FTL2(3)", 2, tl2, "TL2(3): Claim for meals and lodging expenses", "TL2(3): Déduction de frais de repas et d’hébergement"), 
					new ZenleRexForm(_fedFrmId++, "T1ADJ", "Federal\\T1ADJp1.tfd", "Federal\\T1ADJp2.tfd", "T1-ADJ:T1 Adjustment Request", "T1-ADJ:Demande de Redressement d'une T1"),
					new ZenleRexForm(_fedFrmId++, "FT183", "Federal\\T183P1.tfd", "Federal\\T183P2.tfd", "T183:Information return for electronic filing of an individual's income tax and benefit return", "T183:Déclaration de renseignements pour la transmission électronique d'une déclaration de revenus et de prestations d'un particulier", false),
					new ZenleRexForm(_fedFrmId++, "FT1013", "Federal\\T1013P1.tfd", "Federal\\T1013P2.tfd", "T1013:Authorizing or Cancelling a Representative", "T1013:Demander ou annuler l'autorisation d'un représentant"),
					new ZenleRexForm(_fedFrmId++, "RC71", "Federal\\RC71P1.tfd", "Federal\\RC71P2.tfd", "RC71:Statement of discounting transaction", "RC71:Déclaration relative à l'opération d'escompte", true),
					new ZenleRexForm(_fedFrmId++, "RC72", "Federal\\RC72.tfd", "RC72: Notice of the Actual Amount of the Refund of Tax ", "RC72: Avis du montant du remboursement d'impôt réel  ", true),
					new ZenleRexForm(_fedFrmId++, "RC267", "Federal\\RC267.tfd", "RC267: Contributions to a United States Employer-Sponsored Retirement Plan","RC267: Cotisations à un régime de retraite des États-Unis offert par un employeur"), 
					new ZenleRexForm(_fedFrmId++, "RC268", "Federal\\RC268.tfd", "RC268: Contributions to a United States Retirement Plan by a Commuter from Canada","RC268: Cotisations à un régime de retraite des États-Unis par un frontalier du Canada"), 
					new ZenleRexForm(_fedFrmId++, "RC269", -1, rc269, "RC269: Contributions to a Foreign Employer-Sponsored Pension Plan or to a Social Security Arrangement (other than a United States Arrangement)","RC269: Cotisations à un régime de pension étranger offert par un employeur ou à un arrangement de sécurité sociale (autre qu'un arrangement des États- Unis)"), 
					new ZenleRexForm(_fedFrmId++, "RC359", "Federal\\RC359.tfd", "RC359: Tax on Excess Employees Profit-SharingPlan Amounts", "RC359: Impôt sur les excédents aux régimes de participation des employés aux bénéfices"), 
					new ZenleRexForm(_fedFrmId++, "RC381", -1, rc381, "RC381: Inter-provincial calculation for CPP and QPP contributions and overpayments for 2013", "RC381: Calcul interprovincial pour les cotisations et les paiements en trop au RPC et au RRQ pour 2013"),
					new ZenleRexForm(_fedFrmId++, "RC383", "Federal\\RC383.tfd", "RC383: Tax-exempt Earned Income Information for a Pooled Registered Pension Plan", "RC383: Renseignements sur le revenu exonéré d'impôt gagné pour un régime de pension agréé collectif"), 
					new ZenleRexForm(_fedFrmId++, "CCB", "Federal\\CCB-p1.tfd", "Federal\\CCB-p2.tfd", "CCB: Canada child benefit (CCB)", "ACE: Allocation canadienne pour enfants (ACE)"), 
					new ZenleRexForm(_fedFrmId++, "GSTC", -1, gstc, "GST/HST: Goods and Services Tax/Harmonized Sales Credit", "TPS/TVH: crédit pour la taxe sur les produits et services/taxe de vente harmonisée"), 
					new ZenleRexBusinessForm(_fedFrmId++, "FT2124(1)", 0, "T2125(1):Business activities", "T2125(1):Activités d’une entreprise"), 
					new ZenleRexBusinessForm(_fedFrmId++, "FT2124(2)", 1, "T2125(2):Business activities", "T2125(2):Activités d’une entreprise"), 
					new ZenleRexBusinessForm(_fedFrmId++, "FT2124(3)", 2, "T2125(3):Business activities", "T2125(3):Activités d’une entreprise"), 
					new ZenleRexBusinessForm(_fedFrmId++, "FT2124(4)", 3, "T2125(4):Business activities", "T2125(4):Activités d’une entreprise"), 
					new ZenleRexBusinessForm(_fedFrmId++, "FT2124(5)", 4, "T2125(5):Business activities", "T2125(5):Activités d’une entreprise"), 
					new ZenleRexBusinessForm(_fedFrmId++, "FT2124(6)", 5, "T2125(6):Business activities", "T2125(6):Activités d’une entreprise"),
					new ZenleRexBusinessForm(_fedFrmId++, "FT2124C(1)", 6, "Commission(1): Self-Employed Commission Business activities", "Commission(1): Activités de Commissions d'un travail indépendant"),
					new ZenleRexBusinessForm(_fedFrmId++, "FT2124C(2)", 7, "Commission(2): Self-Employed Commission Business activities", "Commission(2): Activités de Commissions d'un travail indépendant"),
					new ZenleRexBusinessForm(_fedFrmId++, "FT2124C(3)", 8, "Commission(3): Self-Employed Commission Business activities", "Commission(3): Activités de Commissions d'un travail indépendant"),
					new ZenleRexBusinessForm(_fedFrmId++, "FT2124C(4)", 9, "Commission(4): Self-Employed Commission Business activities", "Commission(4): Activités de Commissions d'un travail indépendant"),
					new ZenleRexBusinessForm(_fedFrmId++, "FT2124C(5)", 10, "Commission(5): Self-Employed Commission Business activities", "Commission(5): Activités de Commissions d'un travail indépendant"),
					new ZenleRexBusinessForm(_fedFrmId++, "FT2124C(6)", 11, "Commission(6): Self-Employed Commission Business activities", "Commission(6): Activités de Commissions d'un travail indépendant"),
					new ZenleRexBusinessForm(_fedFrmId++, "FT2032(1)", 12, "T2125(1): Statement of professional activities","T2125(1): État des résultats des activités d’une profession libérale"),
					new ZenleRexBusinessForm(_fedFrmId++, "FT2032(2)", 13, "T2125(2): Statement of professional activities","T2125(2): État des résultats des activités d’une profession libérale"),
					new ZenleRexBusinessForm(_fedFrmId++, "FT2032(3)", 14, "T2125(3): Statement of professional activities","T2125(3): État des résultats des activités d’une profession libérale"),
					new ZenleRexBusinessForm(_fedFrmId++, "FT2032(4)", 15, "T2125(4): Statement of professional activities","T2125(4): État des résultats des activités d’une profession libérale"),
					new ZenleRexBusinessForm(_fedFrmId++, "FT2032(5)", 16, "T2125(5): Statement of professional activities","T2125(5): État des résultats des activités d’une profession libérale"),
					new ZenleRexBusinessForm(_fedFrmId++, "FT2032(6)", 17, "T2125(6): Statement of professional activities","T2125(6): État des résultats des activités d’une profession libérale"),
					new ZenleRexForm(_fedFrmId++, "FT776(1)", 0, rental, "T776(1):Real Estate Rentals", "T776(1):Loyers De Biens Immeubles"), 
					new ZenleRexForm(_fedFrmId++, "FT776(2)", 1, rental, "T776(2):Real Estate Rentals", "T776(2):Loyers De Biens Immeubles"), 
					new ZenleRexForm(_fedFrmId++, "FT776(3)", 2, rental, "T776(3):Real Estate Rentals", "T776(3):Loyers De Biens Immeubles"), 
					new ZenleRexForm(_fedFrmId++, "FT776(4)", 3, rental, "T776(4):Real Estate Rentals", "T776(4):Loyers De Biens Immeubles"), 
					new ZenleRexForm(_fedFrmId++, "FT776(5)", 4, rental, "T776(5):Real Estate Rentals", "T776(5):Loyers De Biens Immeubles"), 
					new ZenleRexForm(_fedFrmId++, "FT776(6)", 5, rental, "T776(6):Real Estate Rentals", "T776(6):Loyers De Biens Immeubles"), 
					new ZenleRexForm(_fedFrmId++, "FT776(7)", 6, rental, "T776(7):Real Estate Rentals", "T776(7):Loyers De Biens Immeubles"), 
					new ZenleRexForm(_fedFrmId++, "FT776(8)", 7, rental, "T776(8):Real Estate Rentals", "T776(8):Loyers De Biens Immeubles"), 
					new ZenleRexForm(_fedFrmId++, "FT776(9)", 8, rental, "T776(9):Real Estate Rentals", "T776(9):Loyers De Biens Immeubles"), 
					new ZenleRexForm(_fedFrmId++, "FT776(10)", 9, rental, "T776(10):Real Estate Rentals", "T776(10):Loyers De Biens Immeubles"), 
					new ZenleRexForm(_fedFrmId++, "FT776(11)", 10, rental, "T776(11):Real Estate Rentals", "T776(11):Loyers De Biens Immeubles"), 
					new ZenleRexForm(_fedFrmId++, "FT776(12)", 11, rental, "T776(12):Real Estate Rentals", "T776(12):Loyers De Biens Immeubles"), 
					new ZenleRexForm(_fedFrmId++, "FT777(1)", 0, t777, "T777(1):Statement of employment expenses", "T777(1):État des dépenses d’emploi"), 
					new ZenleRexForm(_fedFrmId++, "FT777(2)", 1, t777, "T777(2):Statement of employment expenses", "T777(2):État des dépenses d’emploi"), 
					new ZenleRexForm(_fedFrmId++, "FT777(3)", 2, t777, "T777(3):Statement of employment expenses", "T777(3):État des dépenses d’emploi"), 
                    new ZenleRexCAISForm(_fedFrmId++),
					new ZenleRexForm(_fedFrmId++, "FT1175", "Federal\\t1175p1.tfd","Federal\\t1175p2.tfd", "T1175:FARMING – Calculation of Capital Cost Allowance (CCA) and Business-use-of-home Expenses", "T1175:AGRICULTURE – Calcul de la déduction pour amortissement (DPA) et des frais d'utilisation de la résidence aux fins de l'entreprise"), 
					new ZenleRexFarmingForm(_fedFrmId++, "FT2042(1)", 0, "T2042(1):Farming activities", "T2042(1):Entreprise agricole"), 
					new ZenleRexFarmingForm(_fedFrmId++, "FT2042(2)", 1, "T2042(2):Farming activities", "T2042(2):Entreprise agricole"), 
					new ZenleRexFarmingForm(_fedFrmId++, "FT2042(3)", 2, "T2042(3):Farming activities", "T2042(3):Entreprise agricole"), 
					new ZenleRexFarmingForm(_fedFrmId++, "FT2042(4)", 3, "T2042(4):Farming activities", "T2042(4):Entreprise agricole"), 
					new ZenleRexFarmingForm(_fedFrmId++, "FT2042(5)", 4, "T2042(5):Farming activities", "T2042(5):Entreprise agricole"), 
					new ZenleRexFarmingForm(_fedFrmId++, "FT2042(6)", 5, "T2042(6):Farming activities", "T2042(6):Entreprise agricole"), 
					new ZenleRexFishingForm(_fedFrmId++, "FT2121(1)", 18, "T2121(1): Statement of fishing activities", "T2121(1): État des résultats des activités d’une entreprise de pêche"), 
					new ZenleRexFishingForm(_fedFrmId++, "FT2121(2)", 19, "T2121(2): Statement of fishing activities", "T2121(2): État des résultats des activités d’une entreprise de pêche"), 
					new ZenleRexFishingForm(_fedFrmId++, "FT2121(3)", 20, "T2121(3): Statement of fishing activities", "T2121(3): État des résultats des activités d’une entreprise de pêche"), 
					new ZenleRexFishingForm(_fedFrmId++, "FT2121(4)", 21, "T2121(4): Statement of fishing activities", "T2121(4): État des résultats des activités d’une entreprise de pêche"), 
					new ZenleRexFishingForm(_fedFrmId++, "FT2121(5)", 22, "T2121(5): Statement of fishing activities", "T2121(5): État des résultats des activités d’une entreprise de pêche"), 
					new ZenleRexFishingForm(_fedFrmId++, "FT2121(6)", 23, "T2121(6): Statement of fishing activities", "T2121(6): État des résultats des activités d’une entreprise de pêche"),
					new ZenleRexForm(300, "Netfile", "Federal\\Netfile.tfd", "NetFile: Additional Information", "IMPÔTNET: Informations additionnelles", false)};

        /// <summary>
        /// Adds no state of its own; every argument goes to the base constructor.
        /// </summary>
        public ZenleRexFedForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight):
            base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

        /// <summary>
        /// Keeps the engine's saved federal list in step with the tabs: the name added here is what
        /// AddForms later gets back from GetFedForms.
        /// </summary>
        public override void FormAdded(string name)
        {
            // Unlike the print lists, this name is not checked against fedForms here.
            taxEngine.AddFedForm(name);
        }

        /// <summary>
        /// Counterpart of FormAdded: drops the name from the engine's federal list so the form is
        /// not reopened by a later AddForms.
        /// </summary>
        public override void FormRemoved(string name)
        {
            taxEngine.RemoveFedForm(name);
        }

        /// <summary>
        /// Rebuilds the federal tabs: the base step runs first, then one AddForm per saved federal
        /// name in the engine's order, then the first tab is selected.
        /// </summary>
        public override void AddForms()
        {
            // Runs before the saved names are added, so anything the base sets up is in place
            // before the first AddForm call.
            base.AddForms();

            // Names come back in the order the engine returns them, and each becomes one AddForm
            // call; an empty list adds nothing.
            foreach (string name in taxEngine.GetFedForms())
            {
                AddForm(name);
            }

            // With no federal forms saved the collection can be empty, and Get(0) is reached only
            // when at least one page exists.
            if (pageCol.Count > 0)
            {                
                pageCol.Get(0).Selected = true;
            }
          
        }

        /// <summary>
        /// Returns one of three arrays. Any version other than Free outside Quebec gets fedForms
        /// itself. Otherwise a filtered copy is built once and cached, and outside Quebec that copy
        /// is returned. In Quebec a second cached array is built from the copy, with Quebec forms
        /// in the FS1, FS2, FS8 and FS11 slots and Quebec FS10 added at the end. Once built, each
        /// cache is reused without checking the version again.
        /// </summary>
        public override ZenleRexForm[] AllForms
        {
            get
            {
                // The province test uses ordinal string equality, so only the exact text "QC"
                // selects the Quebec path.
                if (TaxApplication.ProductVersion != ProductVersionType.Free && !taxEngine.ProvSymbol.Equals("QC"))
                {
                    // No copy and no NETFILE filtering on this path: the nulls and all four
                    // NETFILE-sensitive entries are kept.
                    return fedForms;
                }

                // Must equal the number of names the filter below removes; if fewer than four of
                // those names were present, the loop would copy more entries than the smaller
                // array holds.
                int numNetfileIdToRemove = 4;
                // Built on the first read that reaches this point and then kept, so later reads
                // reuse the same array.
                if (_fedCopyForms == null)
                {
                    if (TaxApplication.IsProductVersionNetfile) // leave out RC71, RC72, T183 and T1013 when filing through NETFILE
                        _fedCopyForms = new ZenleRexForm[fedForms.GetLength(0) - numNetfileIdToRemove];
                    else
                        _fedCopyForms = new ZenleRexForm[fedForms.GetLength(0)];

                    // Next free position in the copy; it falls behind i by one for each entry
                    // skipped.
                    int Id = 0;
                    for (int i = 0; i < fedForms.GetLength(0); i++)
                    {
                        // && binds tighter than ||, so an entry is copied when it is null, when
                        // the product is not NETFILE, or when its name is none of the four listed.
                        // The null head is always copied, so indexes 0 to 3 of the copy stay null,
                        // as the Quebec pass below expects. The four excluded entries all sit
                        // after index 4, so FS1, FS2, FS8 and FS11 keep their positions.
                        if (fedForms[i] == null || !TaxApplication.IsProductVersionNetfile || !fedForms[i].name.Equals("RC71") && !fedForms[i].name.Equals("RC72") &&
                            !fedForms[i].name.Equals("FT183") && !fedForms[i].name.Equals("FT1013"))
                            _fedCopyForms[Id++] = fedForms[i];
                    }
                }
              
                // Both the Quebec list and its cache depend on the copy built just above, which is
                // why the copy is made first.
                if (taxEngine.ProvSymbol.Equals("QC"))
                {
                    // Later Quebec reads return the same array with the same form objects.
                    if (qcFedForms != null)
                    {
                        return qcFedForms;
                    }

                    // The extra slot holds Quebec FS10, placed there after the replacement loop.
                    qcFedForms = new ZenleRexForm[_fedCopyForms.GetLength(0) + 1]; // copy all forms but replace FS1, FS2, FS8 and FS11
                    // Mirrors the null head of fedForms, which both copy loops skip.
                    qcFedForms[0] = qcFedForms[1] = qcFedForms[2] = qcFedForms[3] = null;
                    int i;
                    // The copied entries are the same objects as in the copy, not clones.
                    for (i = 4; i < _fedCopyForms.GetLength(0); i++)
                        qcFedForms[i] = _fedCopyForms[i];
                    // Names are read from the copy, which this loop never changes, so a slot
                    // already holding a Quebec form is not consulted. The Quebec form takes the ID
                    // of the federal form in that slot, so form IDs stay the same in both lists. A
                    // null entry beyond index 4 would make .name fail here.
                    for (i = 4; i < _fedCopyForms.GetLength(0); i++) // first 4 forms are null
                    {
                        switch (_fedCopyForms[i].name)
                        {
                            case "FS1":
                                // Quebec FS1 takes the federal FS1 ID, 79 in the table as built.
                                qcForms[0].ID = qcFedForms[i].ID;
                                qcFedForms[i] = qcForms[0];
                                break;
                            case "FS2":
                                // Quebec FS2 takes 82.
                                qcForms[1].ID = qcFedForms[i].ID;
                                qcFedForms[i] = qcForms[1];
                                break;
                            case "FS11":
                                // FS10 is numbered one below FS11: with federal FS11 at 93, FS10
                                // gets 92, the number frmS11Id left unused, and Quebec FS11 takes
                                // 93. Only FS11 goes into this slot.
                                qcForms[2].ID = qcFedForms[i].ID - 1;
                                qcForms[3].ID = qcFedForms[i].ID;
                                qcFedForms[i] = qcForms[3];
                                break;
                            case "FS8":
                                // Quebec FS8 takes the federal FS8 ID, 89, so a saved "FS8" tab
                                // refers to the Quebec version here.
                                qcForms[4].ID = qcFedForms[i].ID;
                                qcFedForms[i] = qcForms[4];
                                break;
                            default:
                                break;
                        }
                    }
                    // After the loop i equals the copy's length, which is the last index of
                    // qcFedForms, so FS10 is always the final entry.
                    qcFedForms[i] = qcForms[2];
                    return qcFedForms;
                }
                // Free version outside Quebec: the filtered copy, with NETFILE removals when that
                // version is active.
                return _fedCopyForms;
            }
        }
        
        #region Print

        /// <summary>
        /// Federal print names come from GetPrintForms and GetNonCondensedPrintForms instead; this
        /// property hands out a new empty collection on every read.
        /// </summary>
        public override StringCollection PrintForms
        {
            get
            {
                return new StringCollection();
            }
        }

        /// <summary>
        /// Decides whether Schedule 3 is printed. It is used by both the full print list and the
        /// condensed build, so changing it affects both.
        /// </summary>
        private bool PrintS3
        {
            get
            {
                int numEx = 0;
                // Line179 is read as text. An empty string skips the parse, and text that
                // int.TryParse rejects leaves numEx at 0; "2" sets numEx to 2 and the property
                // returns true without checking any amount.
                string ex = GetString("UserSchedule3", "Line179");
                if (ex.Length != 0)
                    int.TryParse(ex, out numEx);

                // Otherwise Schedule 3 prints if any listed line passes Nzero. Two of the lines,
                // 131 and 132, are read from UserCapitalGain; all the others are read from
                // UserSchedule3.
                return (numEx >= 1) || Nzero(GetValue("UserSchedule3", "Line199")) || Nzero(GetValue("UserSchedule3", "Line161")) ||
                    Nzero(GetValue("UserSchedule3", "Line173")) || Nzero(GetValue("UserSchedule3", "Line174")) ||
                    Nzero(GetValue("UserSchedule3", "Line176")) || Nzero(GetValue("UserSchedule3", "Line178")) ||
                    Nzero(GetValue("UserSchedule3", "Line182")) || Nzero(GetValue("UserSchedule3", "Line106")) ||
                    Nzero(GetValue("UserSchedule3", "Line107")) || Nzero(GetValue("UserSchedule3", "Line109")) ||
                    Nzero(GetValue("UserSchedule3", "Line110")) || Nzero(GetValue("UserSchedule3", "Line123")) ||
                    Nzero(GetValue("UserSchedule3", "Line124")) || Nzero(GetValue("UserCapitalGain", "Line131")) ||
                    Nzero(GetValue("UserCapitalGain", "Line132")) || Nzero(GetValue("UserSchedule3", "Line136")) ||
                    Nzero(GetValue("UserSchedule3", "Line138")) || Nzero(GetValue("UserSchedule3", "Line151")) ||
                    Nzero(GetValue("UserSchedule3", "Line153")) || Nzero(GetValue("UserSchedule3", "Line154")) ||
                    Nzero(GetValue("UserSchedule3", "Line155")) || Nzero(GetValue("UserSchedule3", "Line158")) ||
                    Nzero(GetValue("UserSchedule3", "Line159"));
            }
        }

        /// <summary>
        /// Builds the list of federal form names to print in a fixed order. Every test reads
        /// current engine values, and the names must match entry names in AllForms for the forms to
        /// be found. Tests marked with incCondensed run only when the flag is true; most of the
        /// forms they guard have a counterpart that BuildCondensedPrintForms adds as data-set
        /// pages. With false, only the unmarked tests contribute.
        /// </summary>
        private StringCollection GetLocalPrintForms(TaxProcessor processor, bool incCondensed)
        {
            StringCollection col = new StringCollection();

            if (incCondensed)
            {
                // Schedule 1 is listed unconditionally whenever the flag is set.
                col.Add("FS1");      
            }
            if (incCondensed && Nzero(GetValue("UserSchedule2", "Line9")))
            {
                col.Add("FS2"); 
            }
            // FS3Attach is nested under FS3, so it is listed only together with FS3 and only when
            // Line131_9 or Line132_9 passes Nzero.
            if (incCondensed && PrintS3)
            {
                col.Add("FS3");
                if (Nzero(GetValue("UserCapitalGain", "Line131_9")) || Nzero(GetValue("UserCapitalGain", "Line132_9")))
                    col.Add("FS3Attach");
            }
            if (incCondensed) 
            {
                // FS6 depends on its computed lines L28 and L42.
                if(Nzero(GetValue("FS6", "L28")) || Nzero(GetValue("FS6", "L42")))
                    col.Add("FS6");
            }

            // FS4 is listed with either flag value; it tests != 0 directly rather than Nzero.
            if (GetValue("UserSchedule4", "Line120") != 0 || GetValue("UserSchedule4", "Line121") != 0 ||
                GetValue("UserSchedule4", "Line122") != 0 || GetValue("UserSchedule4", "Line221") != 0)
            {
                col.Add("FS4");
            }
            
            if (Nzero(GetValue("UserFederalTax", "Line303")) || Nzero(GetValue("FS5", "L304L5")) || Nzero(GetValue("FS5", "L305CL")) ||
                Nzero(GetValue("FS5", "L307T")))
            {
                col.Add("FS5");
            }
            if (incCondensed)
            {
                if (Nzero(GetValue("UserSchedule7", "Line5")) || Nzero(GetValue("UserSchedule7", "Line8")) || Nzero(GetValue("UserSchedule7", "Line13")) ||
                    Nzero(GetValue("UserSchedule7", "Line14")) || Nzero(GetValue("UserSchedule7", "Line15")) || Nzero(GetValue("UserSchedule7", "Line17")))
                    col.Add("FS7");
            }
            
            // Schedule 8 and RC381 exclude each other: with IsUsingRC381 this block is skipped and
            // the RC381 test further down applies instead.
            if (incCondensed && !processor.IsUsingRC381)
            {
                // In Quebec the data comes from FS8Q but the name added is still "FS8", which in
                // the Quebec list from AllForms is the Quebec schedule.
                if (taxEngine.ProvSymbol.Equals("QC"))
                {
                    if (Nzero(GetValue("FS8Q", "L373")) || taxEngine.GetInt("FS8Q", "L371") != 0 || Nzero(GetValue("FS8Q", "Line4_23")))
                    col.Add("FS8"); 
                }
                else
                {
                    // Outside Quebec either the amount lines or a non-zero integer at L372 or L374
                    // add FS8.
                    if (Nzero(GetValue("FS8", "Line3_8")) || Nzero(GetValue("FS8", "Line4_8")) || Nzero(GetValue("FS8", "Line5_24")) ||
                        Nzero(GetValue("FS8", "L373")) || Nzero(GetValue("FS8", "L399")) ||
                        taxEngine.GetInt("FS8", "L372") != 0 || taxEngine.GetInt("FS8", "L374") != 0)
                        col.Add("FS8");
                }
            }

            if (incCondensed)
            {
                if (Nzero(GetValue("UserSchedule9", "Line9")) || Nzero(GetValue("UserSchedule9", "Line333")) ||
                    Nzero(GetValue("UserSchedule9", "Line334")) || Nzero(GetValue("UserSchedule9", "Line2")) || Nzero(GetValue("UserSchedule9", "Line1")) ||
                    Nzero(GetValue("UserSchedule9", "Line342")))
                    col.Add("FS9"); 
            }

            // FS10 is only tested in Quebec, since it exists only in the Quebec form list.
            if (taxEngine.ProvSymbol.Equals("QC"))
            {
                if (incCondensed)
                {
                    if (Nzero(GetValue("UserSchedule11", "Line17")) ||
                        Nzero(GetValue("FS10", "L1")) || Nzero(GetValue("FS10", "L3")) || Nzero(GetValue("FS10", "L6")) ||
                        Nzero(GetValue("FS10", "L11")) || Nzero(GetValue("FS10", "L12")) || Nzero(GetValue("FS10", "L17")) || Nzero(GetValue("FS10", "L18")) || Nzero(GetValue("FS10", "L21")))
                        col.Add("FS10");
                }
            }
            if (incCondensed)
            {
                // Any of these UserSchedule11 lines adds FS11.
                if (Nzero(GetValue("UserSchedule11", "Line17")) || Nzero(GetValue("UserSchedule11", "Line24")) || 
                    Nzero(GetValue("UserSchedule11", "Line5")) || Nzero(GetValue("UserSchedule11", "Line8")) ||
                    Nzero(GetValue("UserSchedule11", "Line10")) || Nzero(GetValue("UserSchedule11", "Line24")) || 
                    Nzero(GetValue("UserSchedule11", "Line25")))
                    col.Add("FS11");
            }
            // FS12 and its attachment are listed with either flag value; FS12Att is nested, so it
            // only follows FS12.
            if (Nzero(GetValue("FS12", "Line4")))
            {
                col.Add("FS12");
                // The attachment test goes through taxEngine.GetValue directly rather than the
                // inherited GetValue.
                if (Nzero(taxEngine.GetValue("FS12", "LineT")))
                    col.Add("FS12Att");
            }

            if (incCondensed && Nzero(GetValue("UserFederalTax", "Line317")))
            {
                col.Add("FS13");
            }
            if (incCondensed)
            {
                // T1A, the loss carryback form, is triggered by any of its listed lines.
                if (Nzero(GetValue("T1A", "LF")) || Nzero(GetValue("T1A", "LG")) || Nzero(GetValue("T1A", "LH")) || 
                    Nzero(GetValue("T1A", "LO")) || Nzero(GetValue("T1A", "LIV1")) || Nzero(GetValue("T1A", "LIV2")) || Nzero(GetValue("T1A", "LV2")))
                {
                    col.Add("FT1A");
                }
            }
            
            // CPT20 is listed with either flag value.
            if (Nzero(GetValue("CPT20", "Line12")))
                col.Add("CPT20");
            // The third argument picks the T1M instance: 0, 1 and 2 map to FT1M(1), FT1M(2) and
            // FT1M(3), each tested on its own Line16.
            if (incCondensed && Nzero(taxEngine.GetValue("T1M", "Line16", 0))) 
            {
                col.Add("FT1M(1)");
            }
            if (incCondensed && Nzero(taxEngine.GetValue("T1M", "Line16", 1))) 
            {
                col.Add("FT1M(2)");
            }
            if (incCondensed && Nzero(taxEngine.GetValue("T1M", "Line16", 2))) 
            {
                col.Add("FT1M(3)");
            }

            if (incCondensed)
            {
                // FT691 is listed when any listed T691 line passes Nzero; unlike the condensed
                // build, L4, L7, L11 and L16 equal to 1 are not excluded here.
                if (Nzero(GetValue("T691", "L95")) || Nzero(GetValue("T691", "L4")) || Nzero(GetValue("T691", "L7")) ||
                    Nzero(GetValue("T691", "L11")) || Nzero(GetValue("T691", "L16")) || Nzero(GetValue("T691", "L19")) ||
                    Nzero(GetValue("T691", "L21")) || Nzero(GetValue("T691", "L22")) || Nzero(GetValue("T691", "L29")) ||
                    Nzero(GetValue("T691", "L30")) || Nzero(GetValue("T691", "L40")) || Nzero(GetValue("T691", "L107")))
                {
                    col.Add("FT691"); 
                }
            }

            if (incCondensed)
            {
                // FT778 is triggered by these UserT778 lines; line6795 is spelled in lowercase,
                // unlike the others.
                if (Nzero(GetValue("UserT778", "LineB9")) || Nzero(GetValue("UserT778", "LineC14")) ||
                    Nzero(GetValue("UserT778", "LineD25")) || Nzero(GetValue("UserT778", "line6795")) || Nzero(GetValue("UserT778", "Line6796")) ||
                    Nzero(GetValue("UserT778", "Line6798")) || Nzero(GetValue("UserT778", "Line6801")))
                {
                    col.Add("FT778");
                }
            }
            if (incCondensed)
            {
                if (Nzero(GetValue("T936", "Line6")) || Nzero(GetValue("T936", "Line11")) || Nzero(GetValue("T936", "Line12")) ||
                    Nzero(GetValue("T936", "LA11")) || Nzero(GetValue("T936", "LA12")))
                {
                    col.Add("FT936"); 
                }
            }
            // Ordinal comparison: only the exact string "Y" adds FT1032, and this test runs with
            // either flag value.
            if (GetString("T1032", "LSplit").Equals("Y"))
            {
                col.Add("FT1032");
            }
            if (incCondensed)
            {
                // FT1170 is triggered by any of these six T1170 lines.
                if (Nzero(GetValue("T1170", "Line1")) || Nzero(GetValue("T1170", "Line2")) || Nzero(GetValue("T1170", "L6822")) ||
                    Nzero(GetValue("T1170", "L6823")) || Nzero(GetValue("T1170", "L6824")) || Nzero(GetValue("T1170", "L6825")))
                {
                    col.Add("FT1170"); 
                }
            }
            if (incCondensed)
            {
                // FT1206 is triggered by Line5, L6834, Line21 or Line33.
                if (Nzero(GetValue("T1206", "Line5")) || Nzero(GetValue("T1206", "L6834")) || Nzero(GetValue("T1206", "Line21")) ||
                    Nzero(GetValue("T1206", "Line33")))
                {
                    col.Add("FT1206"); 
                }
            }
            if (incCondensed)
            {
                if (Nzero(GetValue("T1212", "Line5")) || Nzero(GetValue("T1212", "Line2")) || Nzero(GetValue("T1212", "Line4")))
                {
                    col.Add("FT1212"); 
                }
            }
            // T1223 is listed with either flag value when Line11 passes Nzero.
            if (Nzero(GetValue("T1223", "Line11")))
            {
                col.Add("T1223"); 
            }

            // Shares its test with the condensed build through PrintT2017.
            if (incCondensed && PrintT2017)  
            {
                col.Add("FT2017"); 
            }
            // FT2204 is considered only when all three FS13 lines fail Nzero, the same three lines
            // that make the condensed build add Schedule 13; then any of the four UserT2204 lines
            // adds it.
            if (!(Nzero(GetValue("FS13", "L5493")) || Nzero(GetValue("FS13", "L5478")) || 
                Nzero(GetValue("FS13", "L5494"))))
            {
                if (Nzero(GetValue("UserT2204", "Cpp6")) || Nzero(GetValue("UserT2204", "Cpp14")) ||
                    Nzero(GetValue("UserT2204", "Ei12")) || Nzero(GetValue("UserT2204", "Ei8")))
                    col.Add("FT2204");
            }
            if (incCondensed)
            {
                // FT2209 is triggered by T2209 Line3 or Line10.
                if (Nzero(GetValue("T2209", "Line3")) || Nzero(GetValue("T2209", "Line10")))
                {
                    col.Add("FT2209"); 
                }
            }
            if (incCondensed)
            {
                // FT2222 is triggered by any of these seven T2222 lines.
                if (Nzero(GetValue("T2222", "Line21")) || Nzero(GetValue("T2222", "Line7")) || Nzero(GetValue("T2222", "Line8")) || 
                    Nzero(GetValue("T2222", "Line12")) || Nzero(GetValue("T2222", "Line13")) || Nzero(GetValue("T2222", "Line18")) ||
                    Nzero(GetValue("T2222", "Line19"))) 
                {
                    col.Add("FT2222"); 
                }
            }
            // FT5004 hangs on a single line, L6765.
            if (incCondensed && Nzero(GetValue("T5004", "L6765")))
            {
                col.Add("FT5004"); 
            }
            if (incCondensed)
            {
                // RC267 is triggered by the two L5124 parts or by L5122.
                if (Nzero(GetValue("RC267", "L5124_1")) || Nzero(GetValue("RC267", "L5124_2")) || Nzero(GetValue("RC267", "L5122")))
                {
                    col.Add("RC267"); 
                }
            }
            if (incCondensed)
            {
                // RC268 is triggered by L5125 or L5123_7.
                if (Nzero(GetValue("RC268", "L5125")) ||
                    Nzero(GetValue("RC268", "L5123_7")))
                {
                    col.Add("RC268"); 
                }
            }
            if (incCondensed)
            {
                // RC269 is triggered by any line from L5118 to L5123.
                if (Nzero(GetValue("RC269", "L5118")) || Nzero(GetValue("RC269", "L5119")) || Nzero(GetValue("RC269", "L5120")) || Nzero(GetValue("RC269", "L5121")) || Nzero(GetValue("RC269", "L5122")) ||
                    Nzero(GetValue("RC269", "L5123")))
                {
                    col.Add("RC269"); 
                }
            }
            // RC359 tests its amount with != 0.0 rather than Nzero.
            if (incCondensed && GetValue("RC359", "L6821") != 0.0)
                col.Add("RC359");
            // Runs only when the Schedule 8 block above was skipped; it reads NETFILE,
            // UserNetIncome and UserTaxResult lines rather than RC381 itself.
            if (incCondensed && processor.IsUsingRC381)
            {
                if (Nzero(GetValue("NETFILE", "L5549")) || Nzero(GetValue("NETFILE", "L5548")) ||
                    Nzero(GetValue("UserNetIncome", "Line222")) || Nzero(GetValue("UserTaxResult", "Line448")))
                    col.Add("RC381");
            }
            // From here to the end no test depends on the flag, so these forms appear in both
            // print lists.
            if (Nzero(GetValue("RC383", "L5875")) || Nzero(GetValue("RC383", "L5881")))
            {
                col.Add("RC383"); 
            }

            // Each test from here on compares with 0.0 directly instead of calling Nzero.
            if (GetValue("GST370", "Line15") != 0.0)
                col.Add("GST370");
            if (GetValue("T1172", "Line1") != 0.0 || GetValue("T1172", "Line11") != 0.0 || GetValue("T1172", "Line16") != 0.0)
                col.Add("FT1172");
            if (GetValue("T1229", "L35") != 0.0 || GetValue("T1229", "L43") != 0.0 || GetValue("T1229", "L51") != 0.0)
                col.Add("FT1229");
            // FT2036 has no data of its own here; its trigger is line LP5 of T2209.
            if (GetValue("T2209", "LP5") != 0.0)
                col.Add("FT2036");
            if (GetValue("T929", "Line11") != 0.0)
                col.Add("FT929");
            // Any non-zero value among the T2038 lines adds FT2038.
            if (GetValue("T2038", "Col6") != 0.0 ||
                GetValue("T2038", "LA") != 0.0 || GetValue("T2038", "LB") != 0.0 ||
                GetValue("T2038", "L_iii") != 0.0 || GetValue("T2038", "Col6") != 0.0 || 
                GetValue("T2038", "Col9") != 0.0)
                col.Add("FT2038");
            // Both branches read T2091 line L9954 for instances 0 to 2; IsDead only chooses
            // whether the names T1255(n) or T2091(n) are listed.
            if (taxEngine.IsDead)
            {
                if (GetValue("T2091", "L9954", 0) != 0.0)
                    col.Add("T1255(1)");
                if (GetValue("T2091", "L9954", 1) != 0.0)
                    col.Add("T1255(2)");
                if (GetValue("T2091", "L9954", 2) != 0.0)
                    col.Add("T1255(3)");
            }
            else
            {
                if (GetValue("T2091", "L9954", 0) != 0.0)
                    col.Add("T2091(1)");
                if (GetValue("T2091", "L9954", 1) != 0.0)
                    col.Add("T2091(2)");
                if (GetValue("T2091", "L9954", 2) != 0.0)
                    col.Add("T2091(3)");
            }

            // RC71 depends on a checkbox state rather than an amount.
            if (taxEngine.IsChecked("RC71", "Discounted"))
                col.Add("RC71");
            // One processor variable is reused for every lookup below and overwritten by each
            // GetProcessor call.
            TaxFormProcessor processor2;
            // Instance i maps to name number i + 1; for example a non-zero L9200 on instance 1
            // adds "FTL2(2)".
            for (int i = 0; i < 3; i++) // up to three TL2s
            {
                if (GetValue("TL2", "L8523", i) != 0.0 || GetValue("TL2", "L9200", i) != 0.0)
                    col.Add("FTL2(" + Convert.ToString(i + 1) + ")");
            }
            if (GetValue("T657P2", "Line49") != 0.0)
                col.Add("FT657");

            // For these loops the processor decides through ShouldPrint; a null processor, meaning
            // no such instance, is skipped.
            for (int i = 0; i < 3; i++) // up to three T777s
            {
                processor2 = taxEngine.GetProcessor("T777", i);
                if (processor2 != null && processor2.ShouldPrint)
                    col.Add("FT777(" + Convert.ToString(i + 1) + ")");
            }
            // FT1175 is nested under FT1163, so it can only follow it.
            processor2 = taxEngine.GetProcessor("T1163P1", 0);
            if (processor2 != null && processor2.ShouldPrint)
            {
                col.Add("FT1163");
                if (GetValue("T1175P1", "E9i") != 0.0 || GetValue("T1175P1", "Pii") != 0.0 || GetValue("T1175P1", "B_T") != 0.0)
                    col.Add("FT1175");
            }
            // T776P1 instances 0 to 11 map to FT776(1) to FT776(12), the same indexes the fedForms
            // entries pass.
            for (int i = 0; i < 12; i++) // up to twelve T776s
            {
                processor2 = taxEngine.GetProcessor("T776P1", i);
                if (processor2 != null && processor2.ShouldPrint)
                    col.Add("FT776(" + Convert.ToString(i + 1) + ")");
            }
            // T2042P1 instances 0 to 5 map to FT2042(1) to FT2042(6).
            for (int i = 0; i < 6; i++) // up to six T2042s
            {
                processor2 = taxEngine.GetProcessor("T2042P1", i);
                if (processor2 != null && processor2.ShouldPrint)
                    col.Add("FT2042(" + Convert.ToString(i + 1) + ")");
            }
            // T2124P1 instances are partitioned by range: 6 to 11 here, matching index 6 to 11 of
            // the commission entries in fedForms. For example i = 0 reads instance 6 and adds
            // FT2124C(1).
            for (int i = 0; i < 6; i++) // six S124 commissions for self-employed
            {
                processor2 = taxEngine.GetProcessor("T2124P1", 6+i);
                if (processor2 != null && processor2.ShouldPrint)
                    col.Add("FT2124C(" + Convert.ToString(i + 1) + ")");
            }
            // Instances 12 to 17 map to FT2032(1) to FT2032(6).
            for (int i = 0; i < 6; i++) // six S124 T2032 for professional business (doctor, lawyer, etc.)
            {
                processor2 = taxEngine.GetProcessor("T2124P1", 12+i);
                if (processor2 != null && processor2.ShouldPrint)
                    col.Add("FT2032(" + Convert.ToString(i + 1) + ")");
            }
            // Instances 18 to 23 map to the fishing entries, whose fedForms indexes are 18 to 23.
            for (int i = 0; i < 6; i++) // six FT2121 Fishing businesses
            {
                processor2 = taxEngine.GetProcessor("T2124P1", 18 + i);
                if (processor2 != null && processor2.ShouldPrint)
                    col.Add("FT2121(" + Convert.ToString(i + 1) + ")");
            }
            // Instances 0 to 5 map to FT2124(1) to FT2124(6); being last, they follow the fishing
            // names in the returned list.
            for (int i = 0; i < 6; i++) // Six S124 for business
            {
                processor2 = taxEngine.GetProcessor("T2124P1", i);
                if (processor2 != null && processor2.ShouldPrint)
                    col.Add("FT2124(" + Convert.ToString(i + 1) + ")");
            }
            // The collection may be empty when nothing matches, and it is never null.
            return col;
        }

        /// <summary>
        /// With false, every flag-guarded test is skipped and only the unconditional forms are
        /// listed.
        /// </summary>
        public override StringCollection GetPrintForms(TaxProcessor processor)
        {
            return GetLocalPrintForms(processor, false);
        }

        /// <summary>
        /// With true, every test runs, so this list is a superset of GetPrintForms for the same
        /// values.
        /// </summary>
        public override StringCollection GetNonCondensedPrintForms(TaxProcessor processor)
        {
            return GetLocalPrintForms(processor, true);
        }

        /// <summary>
        /// Adds the condensed print pages to frm: two fixed pages, then schedules, then forms. Each
        /// AddFormFromDS gets a data-set name, a section heading and a label, and the heading is
        /// non-empty only on the first entry of its section. The tests mostly mirror those in
        /// GetLocalPrintForms, with the differences noted below.
        /// </summary>
        public override void BuildCondensedPrintForms(TaxProcessor processor, ZenleRexDynamicFormMgr frm)
        {
            // The trailing backslash lets page file names be appended directly.
            string frmPath = ApplicationStorage.InstallDir + @"Support\Forms\Federal\";
            // isFree is true when the form language is FR and selects the French headings and
            // labels; it does not look at the product version.
            bool isFree = (TaxApplication.taxFormLanguage == TaxFormLanguage.FR);

            // These two pages are added before any schedule, whatever the data.
            frm.AddForm(frmPath + "CNDP2.tfd");
            frm.AddForm(frmPath + "CNDP3.tfd");
            //Schedule Forms
            string schedStr = isFree ? "Annexe " : "Schedule ";
            // Schedule 1 is always added and carries the section heading, so the following
            // schedules pass an empty heading.
            frm.AddFormFromDS("Schedule1", isFree? "Annexes fédérales" : "Federal Schedules", schedStr + "1");
            // Same Line9 test as FS2 in GetLocalPrintForms.
            if (Nzero(GetValue("UserSchedule2", "Line9")))
            {
                frm.AddFormFromDS("Schedule2", "", schedStr + "2");
            }
            if (PrintS3)
                frm.AddFormFromDS("Schedule3", "", schedStr + "3");
 
            // Same FS6 lines, L28 and L42, as in the full print list.
            if(Nzero(GetValue("FS6", "L28")) || Nzero(GetValue("FS6", "L42")))
                frm.AddFormFromDS("Schedule6", "", schedStr + "6");

            //Schedule7
            if (Nzero(GetValue("UserSchedule7", "Line4")) || Nzero(GetValue("UserSchedule7", "Line8")) ||
                Nzero(GetValue("UserSchedule7", "Line11")) || Nzero(GetValue("UserSchedule7", "Line15")) || Nzero(GetValue("UserSchedule7", "Line17")))
            {
                frm.AddFormFromDS("Schedule7", "", schedStr + "7");
            }
            // schedule8
            if (!processor.IsUsingRC381)
            {
                // Quebec reads FS8Q and also counts non-zero integers at Line2_8 and Line3_8,
                // which the full print list does not test.
                if (taxEngine.ProvSymbol.Equals("QC"))
                {
                    if (Nzero(GetValue("FS8Q", "L373")) || taxEngine.GetInt("FS8Q", "L371") != 0 || taxEngine.GetInt("FS8Q", "Line2_8") != 0 || taxEngine.GetInt("FS8Q", "Line3_8") != 0 || Nzero(GetValue("FS8Q", "Line4_23")))
                        frm.AddFormFromDS("Schedule8", "", schedStr + "8"); // 3 pages
                }
                else
                {
                    // Outside Quebec, a non-zero NETFILE L5549 together with FS8 Line5_1 also adds
                    // Schedule 8, a case the full print list does not have.
                    if (Nzero(GetValue("FS8", "Line3_8")) || Nzero(GetValue("FS8", "Line5_24")) || 
                        Nzero(GetValue("FS8", "Line4_8")) || Nzero(GetValue("FS8", "L373")) || Nzero(GetValue("FS8", "L399")) ||
                        (taxEngine.GetInt("NETFILE", "L5549") != 0 && Nzero(GetValue("FS8", "Line5_1"))) ||
                        (taxEngine.GetInt("FS8", "L372") != 0 || taxEngine.GetInt("FS8", "L374") != 0))
                        frm.AddFormFromDS("Schedule8", "", schedStr + "8"); // 3 pages
                }
            }

            if (Nzero(GetValue("UserSchedule9", "Line9")) || Nzero(GetValue("UserSchedule9", "Line333")) ||
                Nzero(GetValue("UserSchedule9", "Line334")) || Nzero(GetValue("UserSchedule9", "Line2")) || Nzero(GetValue("UserSchedule9", "Line1")) ||
                Nzero(GetValue("UserSchedule9", "Line342")))
            {
                frm.AddFormFromDS("Schedule9", "", schedStr + "9");
            }

            // Quebec only, and keyed on FS10 L1, L379 and L380 rather than the line set used in
            // GetLocalPrintForms.
            if (taxEngine.ProvSymbol.Equals("QC"))
            {
                if (Nzero(GetValue("FS10", "L1")) ||
                    Nzero(GetValue("FS10", "L379")) || Nzero(GetValue("FS10", "L380")))
                    frm.AddFormFromDS("Schedule10", "", schedStr + "10");
            }

            if (Nzero(GetValue("UserSchedule11", "Line2")) || Nzero(GetValue("UserSchedule11", "Line5")) ||
                Nzero(GetValue("UserSchedule11", "Line8")) || Nzero(GetValue("UserSchedule11", "Line24")))
            {
                frm.AddFormFromDS("Schedule11", "", schedStr + "11");
            }

            // The same three lines decide FT2204 in GetLocalPrintForms, so a return adds either
            // Schedule 13 here or is eligible for FT2204 there, not both.
            if (Nzero(GetValue("FS13", "L5493")) || Nzero(GetValue("FS13", "L5478")) || Nzero(GetValue("FS13", "L5494")))
            {
                frm.AddFormFromDS("Schedule13", "", schedStr + "13");
            }

            // Forms section heading. Each branch below passes it and then clears it, so only the
            // first form added shows the heading; for example with T1A skipped and T691 added,
            // T691 gets "Forms" and later forms get "".
            string strs = isFree ? "Formulaires" : "Forms";
            //Forms
            if (Nzero(GetValue("T1A", "LF")) || Nzero(GetValue("T1A", "LG")) || Nzero(GetValue("T1A", "LH")) ||
                Nzero(GetValue("T1A", "LO")) || Nzero(GetValue("T1A", "LIV1")) || Nzero(GetValue("T1A", "LIV2")) || Nzero(GetValue("T1A", "LV2")))
            {
                // T1A uses the same seven lines as FT1A in the full print list.
                frm.AddFormFromDS("T1A", strs, "T1A");
                strs = "";
            }
            // L4, L7, L11 and L16 count only when they pass Nzero and are not exactly 1. With L4 =
            // 1 and every other listed line failing Nzero, T691 is skipped here, while the full
            // print list still lists FT691 if Nzero passes for 1.
            if (Nzero(GetValue("T691", "L95")) || (Nzero(GetValue("T691", "L4")) && GetValue("T691", "L4") != 1) || (Nzero(GetValue("T691", "L7")) && GetValue("T691", "L7") != 1) || (Nzero(GetValue("T691", "L11")) && GetValue("T691", "L11") != 1) ||
                (Nzero(GetValue("T691", "L16")) && GetValue("T691", "L16") != 1) || Nzero(GetValue("T691", "L19")) || Nzero(GetValue("T691", "L21")) || Nzero(GetValue("T691", "L22")) || Nzero(GetValue("T691", "L29")) ||
                Nzero(GetValue("T691", "L30")) || Nzero(GetValue("T691", "L40")) || Nzero(GetValue("T691", "L107")))
            {
                frm.AddFormFromDS("T691", strs, "T691");
                strs = "";
            }
            if (Nzero(GetValue("UserT778", "LineB9")) || Nzero(GetValue("UserT778", "LineC14")) ||
                Nzero(GetValue("UserT778", "LineD25")) || Nzero(GetValue("UserT778", "line6795")) || Nzero(GetValue("UserT778", "Line6796")) ||
                Nzero(GetValue("UserT778", "Line6798")) || Nzero(GetValue("UserT778", "Line6801")))
            {
                frm.AddFormFromDS("T778", strs, "T778");
                strs = "";
            }
            if (Nzero(GetValue("T936", "Line6")) || Nzero(GetValue("T936", "Line11")) || Nzero(GetValue("T936", "Line12")) ||
                Nzero(GetValue("T936", "LA11")) || Nzero(GetValue("T936", "LA12")))
            {
                frm.AddFormFromDS("T936", strs, "T936");
                strs = "";
            }
            if (Nzero(GetValue("T1170", "Line1")) || Nzero(GetValue("T1170", "Line2")) || Nzero(GetValue("T1170", "L6822")) ||
                Nzero(GetValue("T1170", "L6823")) || Nzero(GetValue("T1170", "L6824")) || Nzero(GetValue("T1170", "L6825")))
            {
                frm.AddFormFromDS("T1170", strs, "T1170");
                strs = "";
            }
            if (Nzero(GetValue("T1206", "Line5")) || Nzero(GetValue("T1206", "L6834")) || Nzero(GetValue("T1206", "Line21")) ||
                Nzero(GetValue("T1206", "Line33")))
            {
                frm.AddFormFromDS("T1206", strs, "T1206");
                strs = "";
            }
            if (Nzero(GetValue("T1212", "Line5")) || Nzero(GetValue("T1212", "Line2")) || Nzero(GetValue("T1212", "Line4")))
            {
                frm.AddFormFromDS("T1212", strs, "T1212");
                strs = "";
            }
            // Shares its test with FT2017 in GetLocalPrintForms.
            if (PrintT2017)
            {
                frm.AddFormFromDS("T2017", strs, "T2017");
                strs = "";
            }
            if (Nzero(GetValue("T2209", "Line3")) || Nzero(GetValue("T2209", "Line10")))
            {
                frm.AddFormFromDS("T2209", strs, "T2209");
                strs = "";
            }
            if (Nzero(GetValue("T2222", "Line21")) || Nzero(GetValue("T2222", "Line7")) || Nzero(GetValue("T2222", "Line8")) ||
                Nzero(GetValue("T2222", "Line12")) || Nzero(GetValue("T2222", "Line13")) || Nzero(GetValue("T2222", "Line18")) ||
                Nzero(GetValue("T2222", "Line19")))
            {
                frm.AddFormFromDS("T2222", strs, "T2222");
                strs = "";
            }
            if (Nzero(GetValue("T5004", "L6765")))
            {
                frm.AddFormFromDS("T5004", strs, "T5004");
                strs = "";
            }
            if (Nzero(GetValue("RC267", "L5124_1")) || Nzero(GetValue("RC267", "L5124_2")) || Nzero(GetValue("RC267", "L5122")))
            {
                frm.AddFormFromDS("RC267", strs, "RC267");
                strs = "";
            }
            if (Nzero(GetValue("RC268", "L5125")) || Nzero(GetValue("RC268", "L5123_7")))
            {
                frm.AddFormFromDS("RC268", strs, "RC268");
                strs = "";
            }
            if (Nzero(GetValue("RC269", "L5118")) || Nzero(GetValue("RC269", "L5119")) || Nzero(GetValue("RC269", "L5120")) || Nzero(GetValue("RC269", "L5121")) || Nzero(GetValue("RC269", "L5122")) ||
                Nzero(GetValue("RC269", "L5123")))
            {
                frm.AddFormFromDS("RC269", strs, "RC269");
                strs = "";
            }
            if (Nzero(GetValue("RC359", "L6821")))
            {
                frm.AddFormFromDS("RC359", strs, "RC359");
                strs = "";
            }
            // Mirror of the RC381 test in GetLocalPrintForms; Schedule 8 above was skipped in this
            // case.
            if(processor.IsUsingRC381)
            {
                if (Nzero(GetValue("NETFILE", "L5549")) ||  Nzero(GetValue("NETFILE", "L5548")) ||
                    Nzero(GetValue("UserNetIncome", "Line222")) || Nzero(GetValue("UserTaxResult", "Line448")))
                {
                frm.AddFormFromDS("RC381", strs, "RC381");
                strs = "";
                }
            }
            // Last form of the section; strs is cleared here even though nothing follows.
            if (Nzero(GetValue("RC383", "L5875")) || Nzero(GetValue("RC383", "L5881")))
            {
                frm.AddFormFromDS("RC383", strs, "RC383");
                strs = "";
            }
        }

        /// <summary>
        /// True when any of the fifteen listed T2017 lines passes Nzero; both print paths use it,
        /// so one change covers both.
        /// </summary>
        private bool PrintT2017
        {
            get
            {
                return (Nzero(GetValue("T2017", "L6706")) || Nzero(GetValue("T2017", "L6680")) || Nzero(GetValue("T2017", "L6681")) ||
                        Nzero(GetValue("T2017", "L6708")) || Nzero(GetValue("T2017", "L6684")) || Nzero(GetValue("T2017", "L6687")) ||
                        Nzero(GetValue("T2017", "L6688")) || Nzero(GetValue("T2017", "L6709")) || Nzero(GetValue("T2017", "L6685")) ||
                        Nzero(GetValue("T2017", "L6691")) || Nzero(GetValue("T2017", "L6692")) || Nzero(GetValue("T2017", "L6696")) ||
                        Nzero(GetValue("T2017", "L6699")) || Nzero(GetValue("T2017", "L6703")) || Nzero(GetValue("T2017", "L6704")));
            }
        }


        /// <summary>
        /// Appends the page names in array order; StringCollection keeps duplicates, so a name
        /// already in col is added again.
        /// </summary>
        private void AddPrintForms(StringCollection col, string [] pages)
        {
            foreach (string s in pages)
            {
                col.Add(s);
            }
        }
        /// <summary>
        /// Every read adds two to _fedFrmId, returns the new value and then increments it like
        /// the ++ calls do. It is read once, in the fedForms initializer, to leave a gap for the Quebec
        /// FS10 ID.
        /// </summary>
        private static int frmS11Id { get { _fedFrmId += 2; return _fedFrmId++; } }
        #endregion
	}
}
