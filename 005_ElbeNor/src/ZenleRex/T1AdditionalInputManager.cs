/*
 * Holds bilingual row tables that describe the extra input panels behind individual tax-return
 * lines, and hands them to whichever code subscribes to two static events. Each table is a
 * six-column string array: a title row, body rows that each name a form or data section and a
 * field, and usually a closing Total row or blank row. The public Show methods pick a table and
 * raise ProcessShowInfo, or ProcessShowInfo2 when a row number travels with it. Some of them
 * choose between tables by reading province, linked-return, marital or checkbox state from
 * TaxApplication.CurrentEngineManager. ShowAdditionalInfo does the same selection from a string
 * key.
 */
using System;
using ZenleRex.TaxEngine;

namespace ZenleRex
{
	/// <summary>
	/// All members are static, so the tables and both events are shared by the whole process. A
	/// table handed to a subscriber is the array itself, because arrays are reference types. Any
	/// change a handler makes to a table therefore shows up the next time that table is displayed.
	/// </summary>
	public class T1AdditionalInputManager
	{
		/// <summary>
		/// The handler gets the whole table. Column 0 is the English label and column 1 the French
		/// label. Column 2 is a form or data-section name such as UserNetIncome or TP_D, and column
		/// 3 is a field name. Column 4 is a one-character code: "$" on the title row, and "N", "Y",
		/// "T", "B" or "D" on body rows. Column 5 is a number kept as a string. Nothing in this
		/// class reads columns 2 to 5; their meaning belongs to the subscriber.
		/// </summary>
		public delegate void ProcessShowInfoEventHandler(string[,] infoList);
		/// <summary>
		/// Static event, so a subscriber stays attached until it is removed. Raising it with no
		/// subscriber throws NullReferenceException. ShowAdditionalInfo tests for null first; the
		/// direct Show methods raise it without a test, so a handler must be attached before any of
		/// them is called.
		/// </summary>
		public static event ProcessShowInfoEventHandler ProcessShowInfo;

		/// <summary>
		/// Same table layout as the single-argument delegate, plus an int row that this class
		/// passes through untouched. What the row selects is decided by the handler.
		/// </summary>
		public delegate void ProcessShowInfo2EventHandler (string[,] infoList, int row);
		/// <summary>
		/// Raised only by Show_L8230, Show_CommInc, Show_BusinessInc, Show_ProfesionalInc and the
		/// two TP128 methods, and never with a null check, so a subscriber must be attached before
		/// they run.
		/// </summary>
		public static event ProcessShowInfo2EventHandler ProcessShowInfo2;

		/// <summary>
		/// Every table's row 0 has the same shape: the title in both languages, empty form and
		/// field names, "$" in column 4 and an empty last column. Handlers can rely on that to tell
		/// the heading from the inputs. Here the three body rows all point at UserT778. Only the
		/// adjustment row LineB6_3 is coded "Y"; B6_2 and the Total field B6_1 are "N".
		/// </summary>
		private static string[,] T778EarnedIncome =
			{
				{"Earned income for child care expense", "Revenu gagné pour les frais de garde d'enfants", "", "", "$", ""},
				{"Earned Income", "Revenu gagné", "UserT778", "LineB6_2", "N", "-1"},
				{"Earned income adjustment for child care expense", "Ajustement du revenu gagné pour les frais de garde d'enfants", "UserT778", "LineB6_3", "Y", "-1"},
				{"Total", "Total", "UserT778", "LineB6_1", "N", "-1"}
			};

		/// <summary>
		/// This is the only table whose rows come from several sources: UserT4AOAS, UserT4E, T1206
		/// and UserNetIncome. It is also the only table with a "D" code, on the row naming
		/// L232Details with an empty field name. The closing Total row is the field Line232 itself,
		/// so the total is an existing field rather than a sum made here.
		/// </summary>
		private static string[,] Line232 = {
			{"Other deductions","Autres déductions", "","","$", ""},
			{"From T4A(OAS) box 20: Overpayment recovered","Du T4A(SV) case 20 : Trop-payé recouvré","UserT4AOAS","Line20","N", "-1"},
			{"From T4E box 30: Total repayment","Du T4E case 30 : Total des remboursements","UserT4E","Line30","N", "-1"},
			{"Deduction for a refund of unused RRSP contributions","Déduction pour remboursement des cotisations inutilisées versées à un REER","UserNetIncome","Line232_10","Y", "-1"},
			{"Transfers to an RRIF or an annuity","Transferts à un FERR ou à une rente","UserNetIncome","Line232_11","Y", "-1"},
			{"Registered disability savings plan repayment","Remboursement des revenus d’un régime enregistré d’épargne-invalidité","UserNetIncome","Line232_9","Y", "-1"},
			{"From T1206","Du T1206","T1206","L6836","N", "-1"},
			{"OAS benefits repaid (Not included in T4A(OAS))","Remboursement des prestations de la SV (non inclus dans le T4A(SV))","UserNetIncome","Line232_7","Y", "-1"},
			{"EI benefits repaid (Not included in T4E)","Remboursement des prestations d'AE (non inclus dans le T4E)","UserNetIncome","Line232_5","Y", "-1"},
			{"The loan paid back of the shareholder","Prêt d'actionnaire remboursé","UserNetIncome","Line232_1","Y", "-1"},
			{"Excess foreign tax paid (subsection 20(11)) - See T2209","Impôt étranger payé en excès(paragraphe 20(11)) - Voir T2209","UserNetIncome","Line232_2_1","N", "-1"},
			{"Deduction allowed under subsection 20(12) - See T2209","Déductions permises selon paragraphe 20(12) - Voir T2209","UserNetIncome","Line232_2_2","N", "-1"},
			{"CCA on films and/or video tapes","DPA à l'égard de films et/ou de bandes-vidéo","UserNetIncome","Line232_4","Y", "-1"},
			{"T4A(P) exempt income under Section 87 of the Indian Act.","T4A(P) revenu exonéré selon l'article 87 de la Loi sur les Indiens","UserNetIncome","Line232_8","Y", "-1"},
			{"Other deductions...","Autres déductions...","L232Details","","D", "-1"},
			{"Total","Total","UserNetIncome","Line232","N", "-1"}
		};
		/// <summary>
		/// Every row is on UserIncome. Only the spousal RRSP row, Line129_4, is coded "Y". The HBP
		/// and LLP rows are "N", and their labels send the user to a separate button.
		/// </summary>
		private static string[,] Line129 = {
			{"RRSP income","Revenu d'un REER", "","","$", ""},
			{"From TSlips","À partir des feuillets T","UserIncome","Line129_1","N", "-1"},
			{"Home Buyers' Plan (HBP) repayment amount (use the RRSP/HBP/LLP button)","Montant du remboursement dans le cadre du Régime d'accession à la propriété (RAP) (cliquez sur le bouton REER/RAP/REEP)","UserIncome","Line129_2","N", "-1"},
			{"Lifelong Learning Plan (LLP) repayment amount (use the RRSP/HBP/LLP button)","Montant du remboursement dans le cadre du Régime d'encouragement à l'éducation permanente (REEP) (cliquez sur le bouton REER/RAP/REEP)","UserIncome","Line129_3","N", "-1"},
			{"Amounts from a spousal RRSP and calculated using T2205 (not included with ZenleRex)","Montants provenant d'un REER de conjoint et calculés à partir du T2205 (non inclus dans ZenleRex)","UserIncome","Line129_4","Y", "-1"},
			{"Total","Total","UserIncome","Line129","N", "-1"}
		};
		/// <summary>
		/// Three "Y" rows on UserTaxableIncome (L5353, L6792 and Line251_1) are followed by an "N"
		/// Total that names Line251.
		/// </summary>
		private static string[,] Line251 = { 
			{"Limited partnership losses of other years","Pertes comme commanditaire d’autres années", "","","$", ""},
			{"Loss carry forward from 1986 & 1987","Report prospectif des pertes de 1986 et 1987","UserTaxableIncome","L5353","Y", "-1"},
			{"Registered tax shelter’s partnership losses of other years","Pertes comme commanditaire d’un abri fiscal enregistré d’autres années","UserTaxableIncome","L6792","Y", "-1"},
			{"Other partnership losses of other years","Autres pertes comme commanditaire d’autres années","UserTaxableIncome","Line251_1","Y", "-1"},
			{"Total","Total","UserTaxableIncome","Line251","N", "-1"}
		};
		/// <summary>
		/// Same shape as Line251: three "Y" loss rows on UserTaxableIncome and an "N" Total named
		/// Line252.
		/// </summary>
		private static string[,] Line252 = { 
			{"Non-capital losses of other years","Pertes autres que des pertes en capital d'autres années", "","","$", ""},
			{"Farm/fish loss of previous years","Perte agricole/perte provenant de la pêche d'autres années","UserTaxableIncome","Line5492","Y", "-1"},
			{"Restricted farm loss of previous years","Perte agricole restreinte d'autres années","UserTaxableIncome","Line5496","Y", "-1"},
			{"Other losses of previous years","Autres pertes d'autres années","UserTaxableIncome","Line252_1","Y", "-1"},
			{"Total","Total","UserTaxableIncome","Line252","N", "-1"}
		};
		/// <summary>
		/// The single-return variant, which Show_S9Line1 picks when returns are not linked. It has
		/// one "N" slip row, one "Y" row and the Total field Line1.
		/// </summary>
		private static string[,] S9Line1 = { 
			{"Charitable donations and government gifts","Dons de bienfaisance et dons au gouvernement", "","","$", ""},
			{"From TSlips","À partir des feuillets T","UserSchedule9","Line1_1","N", "-1"},
			{"Other charitable donations","Autres dons de bienfaisance","UserSchedule9","Line1_2","Y", "-1"},
			{"Total","Total","UserSchedule9","Line1","N", "-1"}
		};
		/// <summary>
		/// The linked-returns variant of S9Line1. It keeps the same Line1_1, Line1_2 and Line1
		/// fields and adds the two "N" spouse transfer rows Line1_3 and Line1_4. A field renamed in
		/// one of the two tables and not the other makes the two views point at different data.
		/// </summary>
		private static string[,] S9Line1SP = {    
			{"Charitable donations and government gifts","Dons de bienfaisance et dons au gouvernement", "","","$", ""},
			{"From TSlips","À partir des feuillets T","UserSchedule9","Line1_1","N", "-1"},
			{"Transfered from the spouse TSlips","Transféré à partir des feuillets T du conjoint","UserSchedule9","Line1_3","N", "-1"},
			{"Transfered from the spouse other charitable donations","Transféré à partir des autres dons de bienfaisance du conjoint","UserSchedule9","Line1_4","N", "-1"},
			{"Other charitable donations","Autres dons de bienfaisance","UserSchedule9","Line1_2","Y", "-1"},
			{"Total (May be claimed on the spouse return)","Total (peut être demandé sur la déclaration du conjoint)","UserSchedule9","Line1","N", "-1"}
		};
		/// <summary>
		/// The default tuition table, used for the "S11Def" key when the province is neither ON nor
		/// SK. It closes with a fully blank row whose code column is "" instead of "N". All the S11
		/// tables and SK_SPP close this way.
		/// </summary>
		private static string[,] S11Def = {
			{"Tuition, Education, and Textbook Amounts Certificate","Certificat pour frais de scolarité, montant relatif aux études et montant pour manuels", "","","$", ""},
			{"Eligible tuition fees copied from T2202/T2202A slip (use the Tslips tab to enter this amount)","Frais de scolarité admissibles copiés à partir des feuillets T2202/T2202A (utilisez l'onglet Feuillets T pour inscrire ce montant)","UserSchedule11","Line2_1","N", "-1"},
			{"Other Eligible tuition fees NOT entered on T2202/T2202A slip","Autres frais de scolarité admissibles NON inscrits sur les feuillets T2202/T2202A","UserSchedule11","Line2_2","Y", "-1"},
			{"Number of months copied from T2202/T2202A slip for: Part-time","Nombre de mois copiés à partir des feuillets T2202/T2202A pour : Temps partiel","UserSchedule11","Line3_3","N", "-1"},
			{"Number of months NOT entered on T2202/T2202A slip for: Part-time","Nombre de mois NON inscrits sur les feuillets T2202/T2202A pour : Temps partiel","UserSchedule11","Line3_2","Y", "-1"},
			{"Number of months copied from T2202/T2202A slip for: Full-time","Nombre de mois copiés à partir des feuillets T2202/T2202A pour : Temps plein","UserSchedule11","Line6_3","N", "-1"},
			{"Number of months NOT entered on T2202/T2202A slip for: Full-time","Nombre de mois NON inscrits sur les feuillets T2202/T2202A pour : Temps plein","UserSchedule11","Line6_2","Y", "-1"},
			{"", "", "", "", "", "-1"}
		};
		/// <summary>
		/// The Ontario tuition table for the "S11Def" key. It has the rows of S11Def plus three "Y"
		/// rows: Line2_3, Line3_4 and Line6_4.
		/// </summary>
		private static string[,] S11ONDef = {
			{"Tuition, Education, and Textbook Amounts Certificate","Certificat pour frais de scolarité, montant relatif aux études et montant pour manuels", "","","$", ""},
			{"Eligible tuition fees copied from T2202/T2202A slip (use the Tslips tab to enter this amount)","Frais de scolarité admissibles copiés à partir des feuillets T2202/T2202A (utilisez l'onglet Feuillets T pour inscrire ce montant)","UserSchedule11","Line2_1","N", "-1"},
			{"Other Eligible tuition fees NOT entered on T2202/T2202A slip","Autres frais de scolarité admissibles NON inscrits sur les feuillets T2202/T2202A","UserSchedule11","Line2_2","Y", "-1"},
			{"Tuition fees paid on or after September 5, 2017(not eligible for Ontario credit).","Frais de scolarité payés pour les périodes d'études après le 5 septembre 2017 (non admissible au crédit de l'Ontario)","UserSchedule11","Line2_3","Y", "-1"},
			{"Number of months copied from T2202/T2202A slip for: Part-time","Nombre de mois copiés à partir des feuillets T2202/T2202A pour : Temps partiel","UserSchedule11","Line3_3","N", "-1"},
			{"Number of months NOT entered on T2202/T2202A slip for: Part-time","Nombre de mois NON inscrits sur les feuillets T2202/T2202A pour : Temps partiel","UserSchedule11","Line3_2","Y", "-1"},
			{"Number of part-time months after September 5, 2017(not eligible for Ontario credit)","Nombre de mois à temps partiel après le 5 septembre 2017 (non admissible au crédit de l'Ontario)","UserSchedule11","Line3_4","Y", "-1"},
			{"Number of months copied from T2202/T2202A slip for: Full-time","Nombre de mois copiés à partir des feuillets T2202/T2202A pour : Temps plein","UserSchedule11","Line6_3","N", "-1"},
			{"Number of months NOT entered on T2202/T2202A slip for: Full-time","Nombre de mois NON inscrits sur les feuillets T2202/T2202A pour : Temps plein","UserSchedule11","Line6_2","Y", "-1"},
			{"Number of full-time months after September 5, 2017(not eligible for Ontario credit)","Nombre de mois à temps plein après le 5 septembre 2017 (non admissible au crédit de l'Ontario)","UserSchedule11","Line6_4","Y", "-1"},
			{"", "", "", "", "", "-1"}
		};
		/// <summary>
		/// Same fields and order as S11ONDef, with two differences. Line2_2, Line3_2 and Line6_2
		/// are coded "N" instead of "Y". The Line2_2 label sends the user to the federal S11. It is
		/// reached only through the "ONS11Def" key.
		/// </summary>
		private static string[,] S11ONDef2 = {
			{"Tuition, Education, and Textbook Amounts Certificate","Certificat pour frais de scolarité, montant relatif aux études et montant pour manuels", "","","$", ""},
			{"Eligible tuition fees copied from T2202/T2202A slip (use the Tslips tab to enter this amount)","Frais de scolarité admissibles copiés à partir des feuillets T2202/T2202A (utilisez l'onglet Feuillets T pour inscrire ce montant)","UserSchedule11","Line2_1","N", "-1"},
			{"Other Eligible tuition fees NOT entered on T2202/T2202A slip(use the federal S11 to enter this amount)","Autres frais de scolarité admissibles NON inscrits sur les feuillets T2202/T2202A(utiliser le S11 fédéral pour inscrire ce montant)","UserSchedule11","Line2_2","N", "-1"},
			{"Tuition fees paid on or after September 5, 2017(not eligible for Ontario credit).","Frais de scolarité payés pour les périodes d'études après le 5 septembre 2017 (non admissible au crédit de l'Ontario)","UserSchedule11","Line2_3","Y", "-1"},
			{"Number of months copied from T2202/T2202A slip for: Part-time","Nombre de mois copiés à partir des feuillets T2202/T2202A pour : Temps partiel","UserSchedule11","Line3_3","N", "-1"},
			{"Number of months NOT entered on T2202/T2202A slip for: Part-time","Nombre de mois NON inscrits sur les feuillets T2202/T2202A pour : Temps partiel","UserSchedule11","Line3_2","N", "-1"},
			{"Number of part-time months after September 5, 2017(not eligible for Ontario credit)","Nombre de mois à temps partiel après le 5 septembre 2017 (non admissible au crédit de l'Ontario)","UserSchedule11","Line3_4","Y", "-1"},
			{"Number of months copied from T2202/T2202A slip for: Full-time","Nombre de mois copiés à partir des feuillets T2202/T2202A pour : Temps plein","UserSchedule11","Line6_3","N", "-1"},
			{"Number of months NOT entered on T2202/T2202A slip for: Full-time","Nombre de mois NON inscrits sur les feuillets T2202/T2202A pour : Temps plein","UserSchedule11","Line6_2","N", "-1"},
			{"Number of full-time months after September 5, 2017(not eligible for Ontario credit)","Nombre de mois à temps plein après le 5 septembre 2017 (non admissible au crédit de l'Ontario)","UserSchedule11","Line6_4","Y", "-1"},
			{"", "", "", "", "", "-1"}
		};
		/// <summary>
		/// The Saskatchewan counterpart of S11ONDef, with the same fields and codes. Only the
		/// cut-off date in the labels changes. The "S11Def" key selects it when ProvSymbol is "SK".
		/// </summary>
		private static string[,] S11SKDef = {
			{"Tuition, Education, and Textbook Amounts Certificate","Certificat pour frais de scolarité, montant relatif aux études et montant pour manuels", "","","$", ""},
			{"Eligible tuition fees copied from T2202/T2202A slip (use the Tslips tab to enter this amount)","Frais de scolarité admissibles copiés à partir des feuillets T2202/T2202A (utilisez l'onglet Feuillets T pour inscrire ce montant)","UserSchedule11","Line2_1","N", "-1"},
			{"Other Eligible tuition fees NOT entered on T2202/T2202A slip","Autres frais de scolarité admissibles NON inscrits sur les feuillets T2202/T2202A","UserSchedule11","Line2_2","Y", "-1"},
			{"Tuition fees paid on or after June 30, 2017(not eligible for Saskatchewan credit).","Frais de scolarité payés pour les périodes d'études après le 30 juin 2017 (non admissible au crédit du Saskatchewan )","UserSchedule11","Line2_3","Y", "-1"},
			{"Number of months copied from T2202/T2202A slip for: Part-time","Nombre de mois copiés à partir des feuillets T2202/T2202A pour : Temps partiel","UserSchedule11","Line3_3","N", "-1"},
			{"Number of months NOT entered on T2202/T2202A slip for: Part-time","Nombre de mois NON inscrits sur les feuillets T2202/T2202A pour : Temps partiel","UserSchedule11","Line3_2","Y", "-1"},
			{"Number of part-time months after June 30, 2017(not eligible for Saskatchewan credit)","Nombre de mois à temps partiel après le 30 juin 2017 (non admissible au crédit du Saskatchewan )","UserSchedule11","Line3_4","Y", "-1"},
			{"Number of months copied from T2202/T2202A slip for: Full-time","Nombre de mois copiés à partir des feuillets T2202/T2202A pour : Temps plein","UserSchedule11","Line6_3","N", "-1"},
			{"Number of months NOT entered on T2202/T2202A slip for: Full-time","Nombre de mois NON inscrits sur les feuillets T2202/T2202A pour : Temps plein","UserSchedule11","Line6_2","Y", "-1"},
			{"Number of full-time months after June 30, 2017(not eligible for Saskatchewan  credit)","Nombre de mois à temps plein après le 30 juin 2017 (non admissible au crédit du Saskatchewan )","UserSchedule11","Line6_4","Y", "-1"},
			{"", "", "", "", "", "-1"}
		};
		/// <summary>
		/// Relates to S11SKDef as S11ONDef2 relates to S11ONDef: the same three "NOT entered" rows
		/// switch from "Y" to "N". It is reached only through the "SKS11Def" key.
		/// </summary>
		private static string[,] S11SKDef2 = {
			{"Tuition, Education, and Textbook Amounts Certificate","Certificat pour frais de scolarité, montant relatif aux études et montant pour manuels", "","","$", ""},
			{"Eligible tuition fees copied from T2202/T2202A slip (use the Tslips tab to enter this amount)","Frais de scolarité admissibles copiés à partir des feuillets T2202/T2202A (utilisez l'onglet Feuillets T pour inscrire ce montant)","UserSchedule11","Line2_1","N", "-1"},
			{"Other Eligible tuition fees NOT entered on T2202/T2202A slip(use the federal S11 to enter this amount)","Autres frais de scolarité admissibles NON inscrits sur les feuillets T2202/T2202A(utiliser le S11 fédéral pour inscrire ce montant)","UserSchedule11","Line2_2","N", "-1"},
			{"Tuition fees paid on or after June 30, 2017(not eligible for Saskatchewan credit).","Frais de scolarité payés pour les périodes d'études après le 30 juin 2017 (non admissible au crédit du Saskatchewan)","UserSchedule11","Line2_3","Y", "-1"},
			{"Number of months copied from T2202/T2202A slip for: Part-time","Nombre de mois copiés à partir des feuillets T2202/T2202A pour : Temps partiel","UserSchedule11","Line3_3","N", "-1"},
			{"Number of months NOT entered on T2202/T2202A slip for: Part-time","Nombre de mois NON inscrits sur les feuillets T2202/T2202A pour : Temps partiel","UserSchedule11","Line3_2","N", "-1"},
			{"Number of part-time months after June 30, 2017(not eligible for Saskatchewan credit)","Nombre de mois à temps partiel après le 30 juin 2017 (non admissible au crédit du Saskatchewan)","UserSchedule11","Line3_4","Y", "-1"},
			{"Number of months copied from T2202/T2202A slip for: Full-time","Nombre de mois copiés à partir des feuillets T2202/T2202A pour : Temps plein","UserSchedule11","Line6_3","N", "-1"},
			{"Number of months NOT entered on T2202/T2202A slip for: Full-time","Nombre de mois NON inscrits sur les feuillets T2202/T2202A pour : Temps plein","UserSchedule11","Line6_2","N", "-1"},
			{"Number of full-time months after June 30, 2017(not eligible for Saskatchewan credit)","Nombre de mois à temps plein après le 30 juin 2017 (non admissible au crédit du Saskatchewan)","UserSchedule11","Line6_4","Y", "-1"},
			{"", "", "", "", "", "-1"}
		};
		/// <summary>
		/// Two FS13 rows, Line1_1 ("N") and Line1_2 ("Y"), with a blank closing row instead of a
		/// Total. It is reached through the key "FS13L1".
		/// </summary>
		private static string[,] S13Line1 = {
			{"Net self-employment income","Revenu net d'un travail indépendant", "","","$", ""},
			{"Amounts from line 122 and lines 135 to 143","Montants de la ligne 122 et des lignes 135 à 143","FS13","Line1_1","N", "-1"},
			{"Self-employment income for which you received a T4 slip","Revenu d’un travail indépendant pour lequel vous avez reçu un feuillet T4","FS13","Line1_2","Y", "-1"},
			{"", "", "", "", "", "-1"}
		};
		/// <summary>
		/// Mixes sections: the T4 box 24 amount comes from UserTaxResult Line450_1 and the untaxed
		/// income from FS13 L5478_1. It is reached through the key "FS13L6".
		/// </summary>
		private static string[,] S13Line6 = {
			{"Total EI insurable earnings","Total des gains assurables d'AE", "","","$", ""},
			{"Amount from box 24 of all your T4 slips","Montant de la case 24 de tous vos feuillets T4","UserTaxResult","Line450_1","N", "-1"},
			{"Employment income for which you did not get a T4 slip","Revenu d'emploi pour lequel vous n'avez pas reçu un feuillet T4","FS13","L5478_1","Y", "-1"},
			{"", "", "", "", "", "-1"}
		};
		/// <summary>
		/// All rows are on T2209. Two "N" slip rows come first, then three "T" rows for country
		/// names. After them come six "Y" rows that pair income and tax per country in the order
		/// FIRST, SECOND, THIRD. The numeric suffix ties each name field to its pair, for example
		/// ForNm2 to ForIcn2 and ForTcn2. The closing blank row is coded "N".
		/// </summary>
		private static string[,] ForeignInc = {
			{"Foreign non business income","Revenu étranger ne provenant pas d'une entreprise", "","","$", ""},
			{"Income from T3, T5, T4PS, and/or T5013 slips","Revenu calculé à partir des feuillets T3, T5, T4PS et/ou T5013","T2209","ForIncT","N", "-1"},
			{"Income tax paid from T3, T5, T4PS, and/or T5013 slips","Impôt payé à partir des feuillets T3, T5, T4PS et/ou T5013","T2209","ForTaxT","N", "-1"},
			{"FIRST foreign country name:","Nom du PREMIER pays étranger :","T2209","ForNm1","T", "-1"},
			{"SECOND foreign country name:","Nom du DEUXIÈME pays étranger :","T2209","ForNm2","T", "-1"},
			{"THIRD foreign country name:","Nom du TROISIÈME pays étranger :","T2209","ForNm3","T", "-1"},
			{"Other Income – FIRST country","Autre revenu – PREMIER pays","T2209","ForIcn1","Y", "-1"},
			{"Other Income tax paid – FIRST country","Autre impôt payé – PREMIER pays","T2209","ForTcn1","Y", "-1"},
			{"Other Income – SECOND country","Autre revenu – DEUXIÈME pays","T2209","ForIcn2","Y", "-1"},
			{"Other Income tax paid – SECOND country","Autre impôt payé – DEUXIÈME pays","T2209","ForTcn2","Y", "-1"},
			{"Other Income – THIRD country","Autre revenu – TROISIÈME pays","T2209","ForIcn3","Y", "-1"},
			{"Other Income tax paid – THIRD country","Autre impôt payé – TROISIÈME pays","T2209","ForTcn3","Y", "-1"},
			{"", "", "", "", "N", "-1"}
		};
		/// <summary>
		/// Row for row the same as ForeignInc, with a B after "For" in every field name, for
		/// example ForBIcn1. Any row added to one of the two tables needs a matching row in the
		/// other to keep them in step.
		/// </summary>
		private static string[,] ForeignBInc = {
			{"Foreign business income","Revenu étranger provenant d'une entreprise", "","","$", ""},
			{"Income from T3 slip","Revenu calculé à partir du feuillets T3","T2209","ForBIncT","N", "-1"},
			{"Income tax paid from T3 slip","Impôt payé à partir du feuillets","T2209","ForBTaxT","N", "-1"},
			{"FIRST foreign country name:","Nom du PREMIER pays étranger :","T2209","ForBNm1","T", "-1"},
			{"SECOND foreign country name:","Nom du DEUXIÈME pays étranger :","T2209","ForBNm2","T", "-1"},
			{"THIRD foreign country name:","Nom du TROISIÈME pays étranger :","T2209","ForBNm3","T", "-1"},
			{"Other Income – FIRST country","Autre revenu – PREMIER pays","T2209","ForBIcn1","Y", "-1"},
			{"Other Income tax paid – FIRST country","Autre impôt payé – PREMIER pays","T2209","ForBTcn1","Y", "-1"},
			{"Other Income – SECOND country","Autre revenu – DEUXIÈME pays","T2209","ForBIcn2","Y", "-1"},
			{"Other Income tax paid – SECOND country","Autre impôt payé – DEUXIÈME pays","T2209","ForBTcn2","Y", "-1"},
			{"Other Income – THIRD country","Autre revenu – TROISIÈME pays","T2209","ForBIcn3","Y", "-1"},
			{"Other Income tax paid – THIRD country","Autre impôt payé – TROISIÈME pays","T2209","ForBTcn3","Y", "-1"},
			{"", "", "", "", "N", "-1"}
		};
		/// <summary>
		/// Two "Y" rows on UserNetFederalTax, Line406_3 and Line406_2, and no Total row.
		/// </summary>
		private static string[,] LoggingInc = {
			{"Federal logging tax credit","Crédit d’impôt fédéral sur les opérations forestières", "","","$", ""},
			{"Logging tax paid to a province","Impôt provincial payé sur le revenu d’opérations forestières","UserNetFederalTax","Line406_3","Y", "-1"},
			{"Logging income","Revenu d’opérations forestières","UserNetFederalTax","Line406_2","Y", "-1"},
			{"", "", "", "", "N", "-1"}
		};
		/// <summary>
		/// Every row is on UserInfo. The title text repeats in the first body row. SpouseNoInc is a
		/// "B" row. The other field names start with "Spouce" and must stay spelled that way to
		/// match the data they name.
		/// </summary>
		private static string[,] SpouseInc = {
			{"The net income of the Spouse or common-law partner","Revenu net du conjoint ou du conjoint de fait", "","","$", ""},
			{"The net income of the Spouse or common-law partner","Revenu net du conjoint ou du conjoint de fait","UserInfo","SpouceNetIncome","Y", "-1"},
			{"Check if the income of the spouse or common-law partner is NIL or negative","Cochez si le revenu du conjoint ou du conjoint de fait est NÉANT ou négatif","UserInfo","SpouseNoInc","B", "-1"},
			{"Universal child care benefit of the spouse or common-law partner","Prestation universelle pour la garde d’enfants du conjoint ou du conjoint de fait","UserInfo","SpouceUCCB","Y", "-1"},
			{"The universal child care benefit repayment of the Spouse or common-law partner","Remboursement de la Prestation universelle pour la garde d’enfants du conjoint ou du conjoint de fait","UserInfo","SpouceUCCR","Y", "-1"},
			{"Registered Disability Savings Plan income of the spouse or common-law partner","Revenu d’un régime enregistré d’épargne-invalidité du conjoint ou du conjoint de fait","UserInfo","SpouceRDSPI","Y", "-1"},
			{"Registered Disability Savings Plan repaid during the tax year by the spouse or common-law partner","Régime enregistré d’épargne-invalidité remboursé au cours de l’année d’imposition par le conjoint ou le conjoint de fait","UserInfo","SpouceRDSPR","Y", "-1"},
			{"", "", "", "", "N", "-1"}
		};
		/// <summary>
		/// The table Show_Line212 shows outside Quebec. Its Line212_3 and Line212_1 fields also
		/// appear in Line373QC, so both views read and write the same two fields.
		/// </summary>
		private static string[,] Line212 = {
			{"Annual union, professional or like dues","Cotisations annuelles syndicales, professionnelles et semblables", "","","$", ""},
			{"From TSlips","À partir des feuillets T","UserNetIncome","Line212_3","N", "-1"},
			{"Other dues","Autres cotisations","UserNetIncome","Line212_1","Y", "-1"},
			{"Total","Total","UserNetIncome","Line212","N", "-1"}
		};
		/// <summary>
		/// Slip-computed Line207_1 ("N"), other amount Line207_O ("Y"), and Total Line207 ("N"),
		/// all on UserNetIncome.
		/// </summary>
		private static string[,] Line207 =  {
			{"T1 Line 207 - Registered pension plan (RPP) deduction","T1 Ligne 207 - Déduction pour régimes de pension agréés (RPA)", "","","$", ""},
			{"Computed from T Slips","Calculé à partir des feuillets T","UserNetIncome","Line207_1","N", "-1"},
			{"Other","Autre","UserNetIncome","Line207_O","Y", "-1"},
			{"Total","Total","UserNetIncome","Line207","N", "-1"}
		};

		/// <summary>
		/// Five "Y" rows on T691, one per loss period, followed by UserTaxableIncome Line253, which
		/// is also "Y". The applied amount is therefore an input, not a Total. It is reached
		/// through the key "L253", not "Line253".
		/// </summary>
		private static string[,] Line253 = {
			{"T1 Line 253 - Unapplied net capital losses","T1 Ligne 253 - Pertes en capital nettes non appliquées", "","","$", ""},
			{"Pre-1988 unapplied net capital losses","Pertes en capital nettes d'avant 1988 non appliquées","T691","L133_1","Y", "-1"},
			{"1988 and 1989 unapplied net capital losses","Pertes en capital nettes de 1988 et de 1989 non appliquées","T691","L134_1","Y", "-1"},
			{"1990 through 1999 unapplied net capital losses","Pertes en capital nettes de 1990 à 1999 non appliquées","T691","L135_1","Y", "-1"},
			{"2000 unapplied net capital losses","Pertes en capital nettes de 2000 non appliquées","T691","L136_1","Y", "-1"},
			{"2001 through 2016 unapplied net capital losses","Pertes en capital nettes de 2001 à 2016 non appliquées","T691","L137_1","Y", "-1"},
			{"Line 253: Net capital losses from the total of the above amounts applied to the current year","Ligne 253: Pertes en capital nettes du total des montants ci-dessus appliquées à l'année en cours","UserTaxableIncome","Line253","Y", "-1"},
			{"", "", "", "", "N", "-1"}
		};
		/// <summary>
		/// Three "N" rows filled from slips or computed amounts come before five "Y" rows, then the
		/// "N" Total Line256. All are on UserTaxableIncome.
		/// </summary>
		private static string[,] Line256 = {
			{"T1 Line 256 - Additional deductions","T1 Ligne 256 - Déductions supplémentaires", "","","$", ""},
			{"Box 21 from T4E Slip","Case 21 du feuillet T4E","UserTaxableIncome","Line256_1","N", "-1"},
			{"15% from the US social security benefits","15 % des prestations de sécurité sociale des É.-U.","UserTaxableIncome","Line256_2","N", "-1"},
			{"Other income exempt under a tax treaty (from T slips)","Autre revenu exonéré selon une convention fiscale (des feuillets)","UserTaxableIncome","Line256_8","N", "-1"},
			{"Other deductions from a foreign pension income declared at line 115","Autres déductions de revenu de pension étrangère déclaré à la ligne 115","UserTaxableIncome","Line256_7","Y", "-1"},
			{"Vow of perpetual poverty","Voeu de pauvreté perpétuelle","UserTaxableIncome","Line256_3","Y", "-1"},
			{"Employee of prescribed international organizations","Employé d'une organisation internationale visée par règlement","UserTaxableIncome","Line256_4","Y", "-1"},
			{"Other income exempt under a tax treaty","Autre revenu exonéré selon une convention fiscale","UserTaxableIncome","Line256_5","Y", "-1"},
			{"Other","Autre","UserTaxableIncome","Line256_6","Y", "-1"},
			{"Total","Total","UserTaxableIncome","Line256","N", "-1"}
		};
		/// <summary>
		/// Shown by Show_Line212 when ProvSymbol is "QC", and through the key "Line373QC". It
		/// reuses Line212_3 and Line212_1 from Line212 and adds Line212_2. It also adds two TP_D
		/// rows: the "Y" amount L397_1 and the "T" text row L397_D.
		/// </summary>
		private static string[,] Line373QC = {
			{"Annual union, professional or like dues","Cotisations annuelles syndicales, professionnelles et semblables", "","","$", ""},
			{"From TSlips","À partir des feuillets T","UserNetIncome","Line212_3","N", "-1"},
			{"Other eligible dues paid by employer (Quebec only)","Autres cotisations admissibles payées par l'employeur (Québec seulement)","UserNetIncome","Line212_2","Y", "-1"},
			{"Other dues","Autres cotisations","UserNetIncome","Line212_1","Y", "-1"},
			{"Minus any related amount included above and claimed on a different line","Moins tout montant connexe inclus ci-dessus et demandé à une ligne différente","TP_D","L397_1","Y", "-1"},
			{"Name of professional corporation or union that generated the dues","Nom de l’ordre professionnel ou de syndicat ayant généré les cotisations","TP_D","L397_D","T", "-1"},
			{"", "", "", "", "N", "-1"}
		};
		/// <summary>
		/// The title concatenates TaxEngineManager.TAX_YEARST. Static field initializers run once,
		/// when the class is first used, so the label keeps the year string that held at that
		/// moment.
		/// </summary>
		private static string[,] T936Line11 = {
			{"Other property income reported in "+TaxEngineManager.TAX_YEARST,"Autre revenu de biens déclaré pour "+TaxEngineManager.TAX_YEARST, "","","$", ""},
			{"From line 130","À partir de la ligne 130","UserT1Line130","L6810","N", "-1"},
			{"Other property income","Autre revenu de biens","T936","Line11_1","Y", "-1"},
			{"Total","Total","T936","Line11","N", "-1"}
		};
		/// <summary>
		/// Same three-row pattern as T936Line11. The slip row comes from UserT1Line130 L6811, the
		/// "Y" row is T936 Line12_1 and the Total is T936 Line12.
		/// </summary>
		private static string[,] T936Line12 = {
			{"50% of income from the recovery of exploration and development expenses","50 % du revenu provenant de la récupération des dépenses d'exploration et d'aménagement", "","","$", ""},
			{"From line 130","À partir de la ligne 130","UserT1Line130","L6811","N", "-1"},
			{"Other","Autre","T936","Line12_1","Y", "-1"},
			{"Total","Total","T936","Line12","N", "-1"}
		};

		/// <summary>
		/// The body rows carry "0" in the last column rather than the "-1" most tables use.
		/// Show_L8230 shows it through ProcessShowInfo2 together with a row number.
		/// </summary>
		private static string[,] L8230 = {
			{"Other income","Autre revenu", "","","$", ""},
			{"Recapture amount","Montant de la récupération","T2124P1","L8230_1","Y", "0"},
			{"Other income","Autre revenu","T2124P1","L8230","Y", "0"},
			{"Total","Total","T2124P1","L8230_2","N", "0"}
		};

		/// <summary>
		/// Uses the T2124P1 fields OInc1, OInc2 and La, the same fields as BusinessInc; only the
		/// labels differ. The last column is "1". Show_CommInc shows it with a row number, and
		/// Show_BusInc shows it without one when its row is 1.
		/// </summary>
		private static string[,] CommInc = { 
			{"Sales, commissions, or fees income","Revenus de ventes, de commissions ou d'autres rétributions", "","","$", ""},
			{"Self-employed commissions from box 20 of the T4A slip","Commissions d'un travail indépendant de la case 20 du feuillet T4A","T2124P1","OInc1","N", "1"},
			{"Other Sales, commissions, or fees income","Autres revenus de ventes, de commissions ou d'autres rétributions","T2124P1","OInc2","Y", "1"},
			{"Total","Total","T2124P1","La","N", "1"}
		};
		/// <summary>
		/// Same fields and codes as CommInc, with labels for T4A box 48 business income.
		/// Show_BusinessInc passes it to ProcessShowInfo2.
		/// </summary>
		private static string[,] BusinessInc = { 
			{"Business income","Revenu d'entreprise", "","","$", ""},
			{"Business income from the first box 48 of the T4A slips","Revenu d'entreprise de la case 48 des feuillets T4A","T2124P1","OInc1","N", "1"},
			{"Other business income","Autres revenu d'entreprise","T2124P1","OInc2","Y", "1"},
			{"Total","Total","T2124P1","La","N", "1"}
		};
		/// <summary>
		/// Professional counterpart of BusinessInc, on T2124P1 OIncP1, OIncP2 and total LD, with
		/// "1" in the last column.
		/// </summary>
		private static string[,] ProfesionalInc = { 
			{"Professional income","Revenu de profession libérale", "","","$", ""},
			{"Professional income from the second box 48 of the T4A slips","Revenu de profession de la case 48 des feuillets T4A","T2124P1","OIncP1","N", "1"},
			{"Other professional income","Autres revenu de profession","T2124P1","OIncP2","Y", "1"},
			{"Total","Total","T2124P1","LD","N", "1"}
		};
		/// <summary>
		/// A single "Y" row that writes directly to La. CommInc and BusinessInc show the same field
		/// as an "N" Total. Show_BusInc uses this table for every row other than 1.
		/// </summary>
		private static string[,] BusInc = {
			{"Sales, commissions, or fees income","Revenus de ventes, de commissions ou d'autres rétributions", "","","$", ""},
			{"Other Sales, commissions, or fees income","Autres revenus de ventes, de commissions ou d'autres rétributions","T2124P1","La","Y", "0"},
			{"", "", "", "", "N", "-1"}
		};
		/// <summary>
		/// The title and first body label are built from TAX_YEARST when the class initializes. The
		/// fields are on T657P1. Show_PiorCapitalGains shows it.
		/// </summary>
		private static string[,] CapitalGains = {
			{"2002 to "+TaxEngineManager.TAX_YEARST+" eligible taxable capital gains","Gains en capital imposables admissibles de 2002 à "+TaxEngineManager.TAX_YEARST, "","","$", ""},
			{TaxEngineManager.TAX_YEARST+" eligible taxable capital gains","Gains en capital imposables admissibles de "+TaxEngineManager.TAX_YEARST,"T657P1","Line10","N", "-1"},
			{"2002-2015 eligible taxable capital gains","Gains en capital imposables admissibles de 2002 à 2015","T657P1","Line22_1","Y", "-1"},
			{"Total","Total","T657P1","Line22","N", "-1"}
		};
		/// <summary>
		/// FS10 slip row L1_1 ("N"), untaxed income L1_2 ("Y") and Total L1 ("N").
		/// </summary>
		private static string[,] FS10Line1 = {
			{"Employment income (province of employment is other than Quebec)","Revenu d'emploi (la province d'emploi est autre que le Québec)", "","","$", ""},
			{"Employment income from box 14 of all your T4 slips","Revenu d'emploi selon la case 14 de tous vos feuillets T4","FS10","L1_1","N", "-1"},
			{"Employment income for which you did not get a T4 slip","Revenu d'emploi pour lequel vous n'avez pas reçu un feuillet T4","FS10","L1_2","Y", "-1"},
			{"Total","Total","FS10","L1","N", "-1"}
		};
		/// <summary>
		/// T1175 amount L9896_1 ("N"), other L9896_2 ("Y") and Total L9896, all on T1163P3.
		/// </summary>
		private static string[,] T1163_L9896 = {
			{"Other non-allowable Expenses","Autres dépenses non admissibles", "","","$", ""},
			{"Business-use-of-home expenses, T1175 Area B","Frais d'utilisation de la résidence aux fins de l'entreprise, T1175 section B","T1163P3","L9896_1","N", "-1"},
			{"Other","Autre","T1163P3","L9896_2","Y", "-1"},
			{"Total","Total","T1163P3","L9896","N", "-1"}
		};
		/// <summary>
		/// Same layout as FS10Line1 for PPIP earnings: L3_1 "N", L3_2 "Y", Total L3.
		/// </summary>
		private static string[,] FS10Line3 = {
			{"Total of PPIP insurable earnings (Quebec is the province of employment)","Total des gains assurables du RPAP (la province d'emploi est le Québec)", "","","$", ""},
			{"PPIP insurable earnings from box 56 of all your T4 slips","Gains assurables du RPAP selon la case 56 de tous vos feuillets T4","FS10","L3_1","N", "-1"},
			{"Insurable earnings for which you did not get a T4 slip","Gains assurables pour lesquels vous n'avez pas reçu un feuillet T4","FS10","L3_2","Y", "-1"},
			{"Total","Total","FS10","L3","N", "-1"}
		};

		/// <summary>
		/// Same layout again for EI premiums: L9_1 "N", L9_2 "Y", Total L9.
		/// </summary>
		private static string[,] FS10Line9 = {
			{"Total EI premiums","Total des cotisations d'AE", "","","$", ""},
			{"Box 18 of all your T4 slips","Case 18 de tous vos feuillets T4","FS10","L9_1","N", "-1"},
			{"EI premiums for which you did not get a T4 slip (shown on your pay stubs)","Cotisations d'AE pour lesquelles vous n'avez pas reçu un feuillet T4 (indiquées sur vos talons de paie)","FS10","L9_2","Y", "-1"},
			{"Total","Total","FS10","L9","N", "-1"}
		};
		/// <summary>
		/// Three "N" rows from different sections (UserTaxableIncome twice, then RC310 L6517) and
		/// one "Y" row on T691 L30, closed by the UserTaxableIncome Total Line249.
		/// </summary>
		private static string[,] Line249 = {
			{"Security options deductions","Déductions pour options d'achat de titres", "","","$", ""},
			{"From all the T4 slips","À partir de tous les feuillets T4","UserTaxableIncome","Line249_1","N", "-1"},
			{"From the T1212: Statement of deferred security options","À partir du T1212 : État du report des avantages liés aux options d'achat de titres","UserTaxableIncome","Line249_2","N", "-1"},
			{"From the RC310: Election for Special Relief for Tax Deferral Election on Employee Security Options","À partir du RC310 : Choix pour allègement spécial concernant le choix en vue de reporter l'impôt lié aux options d'achat de titres pour les employés","RC310","L6517","N", "-1"},
			{"Gifts of securities acquired under a security option plan","Dons de titres acquis dans le cadre d'une option d'achat de titres","T691","L30","Y", "-1"},
			{"Total","Total","UserTaxableIncome","Line249","N", "-1"}
		};
		/// <summary>
		/// One "Y" amount, FS10 L12, followed by two "B" flags, L12Over and L379Nil, and a blank
		/// "N" row.
		/// </summary>
		private static string[,] FS10Line379 = {
			{"Quebec Schedule L Net business income","Revenus nets d'entreprise de l'annexe L du Québec", "","","$", ""},
			{"Net business income (amount on line 27 of Schedule L of your income tax return for Quebec)","Revenus nets d'entreprise (montant de la ligne 27 de l'annexe L de votre déclaration de revenus du Québec)","FS10","L12","Y", "-1"},
			{"Check to override the above calculated amount","Cochez pour outrepasser le montant calculé ci-dessus","FS10","L12Over","B", "-1"},
			{"Check if your net business income is NIL or negative","Cochez si votre revenu net d'entreprise est NÉANT ou négatif","FS10","L379Nil","B", "-1"},
			{"", "", "", "", "N", "-1"}
		};
		/// <summary>
		/// T777 Line2 ("N"), the related amount Line25_2 ("Y") and Total Line25_3 ("N").
		/// </summary>
		private static string[,] T777_Line25 = {
			{"Calculation of Work-Space-in-the-Home Expenses","Calcul des frais de bureau à domicile", "","","$", ""},
			{"Amount from line 2","Montant de la ligne 2","T777","Line2","N", "-1"},
			{"Amount from line 207 and line 212 of your return that relates to this income","Montant des lignes 207 et 212 de votre déclaration lié à ce revenu","T777","Line25_2","Y", "-1"},
			{"Total","Total","T777","Line25_3","N", "-1"}
		};
		/// <summary>
		/// Netfile L5345_1 ("N"), L5345_2 ("Y") and Total L5345. It is reached through the key
		/// "L5345", not its field name.
		/// </summary>
		private static string[,] Netfile5345 = {
			{"Income with tax withheld at source","Revenus avec retenue d'impôt à la source", "","","$", ""},
			{"T4A income with tax withheld at source","Revenu T4A avec l'impôt retenu à la source","Netfile","L5345_1","N", "-1"},
			{"Other income with tax withheld at source","Autres revenus avec retenue d'impôt à la source","Netfile","L5345_2","Y", "-1"},
			{"Total","Total","Netfile","L5345","N", "-1"}
		};
		/// <summary>
		/// Netfile L5347_1 ("N"), L5347_2 ("Y") and Total L5347, shown only by Show_Netfile5347.
		/// </summary>
		private static string[,] Netfile5347 = {
			{"Exempt T4 employment income","Revenu d'emploi T4 exonéré", "","","$", ""},
			{"The non-taxable earnings amount from T4 (Box 71) and T4 income with tax withheld (Box 81)","Montant des gains non imposables du T4 (case 71) et revenu T4 avec impôt retenu (case 81)","Netfile","L5347_1","N", "-1"},
			{"Other non-taxable earnings amount from T4","Autres montants des gains non imposables du T4","Netfile","L5347_2","Y", "-1"},
			{"Total","Total","Netfile","L5347","N", "-1"}
		};
		/// <summary>
		/// Netfile L5378_1 ("N"), L5378_2 ("Y") and Total L5378, reached through the key "L5378".
		/// </summary>
		private static string[,] L5378 = {
			{"Other exempt income received by a Canadian Indian","Autre revenu exonéré reçu par un Indien du Canada", "","","$", ""},
			{"Amounts reported on T4E(box 18), T5007(box 10) for status Indian and the amount entered at line 232","Montant de la case 18 du T4E, case 10 du T5007 (pour Indien inscrit) et montant inscrit à la ligne 232 ","Netfile","L5378_1","N", "-1"},
			{"Other exempt income","Autre revenu exonéré","Netfile","L5378_2","Y", "-1"},
			{"Total","Total","Netfile","L5378","N", "-1"}
		};

		/// <summary>
		/// The unmarried public transit table. T4 Line84 ("N") and UserFederalTax Line364 ("Y")
		/// feed the Total Line364_1. Show_Line364 picks it when IsMaried is false.
		/// </summary>
		private static string[,] Line364 = {
			{"Public transit amount (only amounts from Jan 1 to Jun 30, 2017)","Montant pour le transport en commun (pour la période du 1er Jan au 30 juin 2017)", "","","$", ""},
			{"From T4 Slips (only amounts from Jan 1 to Jun 30, 2017)","À partir des feuillets T4 (pour la période du 1er Jan au 30 juin 2017)","T4","Line84","N", "-1"},
			{"Other public transit amount (only amounts from Jan 1 to Jun 30, 2017)","Autre montant pour le transport en commun (pour la période du 1er Jan au 30 juin 2017)","UserFederalTax","Line364","Y", "-1"},
			{"Total","Total","UserFederalTax","Line364_1","N", "-1"}
		};
		/// <summary>
		/// The married variant. It keeps the T4 Line84 and Line364 rows and adds two "Y" transfer
		/// rows, Line364_2 and Line364_3. It has no Total row, so Line364_1 is not shown.
		/// </summary>
		private static string[,] Line364_SP = {
			{"Public transit amount (only amounts from Jan 1 to Jun 30, 2017)","Montant pour le transport en commun (pour la période du 1er Jan au 30 juin 2017)", "","","$", ""},
			{"From T4 Slips (only amounts from Jan 1 to Jun 30, 2017)","À partir des feuillets T4 (pour la période du 1er Jan au 30 juin 2017)","T4","Line84","N", "-1"},
			{"Other public transit amount (only amounts from Jan 1 to Jun 30, 2017)","Autre montant pour le transport en commun (pour la période du 1er Jan au 30 juin 2017)","UserFederalTax","Line364","Y", "-1"},
			{"Public transit amount transferred from your spouse's return (only amounts from Jan 1 to Jun 30, 2017)","Montant pour le transport en commun transféré de la déclaration de votre conjoint (pour la période du 1er Jan au 30 juin 2017)","UserFederalTax","Line364_2","Y", "-1"},
			{"Public transit amount to claim on your spouse's return (only amounts from Jan 1 to Jun 30, 2017)","Montant pour le transport en commun à demander sur la déclaration de votre conjoint (pour la période du 1er Jan au 30 juin 2017)","UserFederalTax","Line364_3","Y", "-1"},
			{"", "", "", "", "N", "-1"}
		};

		/// <summary>
		/// UserTaxResult Line437_3 is "N". Line437_1 and Line437_2 are both "Y" inputs for relevés
		/// other than RL-1. There is no Total row. It is reached through the key "Line437".
		/// </summary>
		private static string[,] Line437 = {
			{"Line 437 - Total income tax deducted (from all information slips)","Ligne 437 - Impôt total retenu (à partir de tous les feuillets de renseignements)", "","","$", ""},
			{"Income tax deducted from T slips and relevé RL-1 slip","Impôt retenu à partir des feuillets T et du relevé RL-1","UserTaxResult","Line437_3","N", "-1"},
			{"Income tax deducted from the relevés (other than RL-1)","Impôt retenu à partir des relevés (autres que le RL-1)","UserTaxResult","Line437_1","Y", "-1"},
			{"Income from the relevés (other than RL-1) related to the above deducted tax","Revenu à partir des relevés (autres que le RL-1) lié à l'impôt retenu ci-dessus","UserTaxResult","Line437_2","Y", "-1"},
			{"", "", "", "", "N", "-1"}
		};
		/// <summary>
		/// Both labels add 1 to TaxEngineManager.TAX_YEAR for the closing date. For a tax year of
		/// 2017 they read March 2, 2017 to March 1, 2018. The text is fixed once, when the class's
		/// static fields are initialized. It ends with a blank row coded "".
		/// </summary>
		private static string[,] SK_SPP = {
			{"Saskatchewan pension plan (SPP)","Régime de pension de la Saskatchewan (RPS)", "","","$", ""},
			{"Enter the SPP contributions to your plan made from March 2, "+TaxEngineManager.TAX_YEARST+" to March 1, "+(TaxEngineManager.TAX_YEAR+1).ToString()+" (maximum $6,000)(to be claimed at line 208):",
				"Inscrivez les cotisations RPS versées à votre régime du 2 mars "+TaxEngineManager.TAX_YEARST+" au 1er mars "+(TaxEngineManager.TAX_YEAR+1).ToString()+" (maximum de 6 000 $)(demandé à la ligne 208) :",
				"UserSchedule7","Line3_1","Y", "-1"},
			{"Enter the SPP contributions to your spouse's plan made from March 2, "+TaxEngineManager.TAX_YEARST+" to March 1, "+(TaxEngineManager.TAX_YEAR+1).ToString()+" (maximum $6,000)(to be claimed at line 208):",
				"Inscrivez les cotisations RPS versées au régime de votre conjoint du 2 mars "+TaxEngineManager.TAX_YEARST+" au 1 mars "+(TaxEngineManager.TAX_YEAR+1).ToString()+" (maximum de 6 000 $)(demandé à la ligne 208) :",
				"UserSchedule7","Line3_2","Y", "-1"},
			{"","","","","","-1"}
		};
		/// <summary>
		/// The two "Y" rows on T1206 (L5572 and Line1_1) both put TAX_YEARST into their labels.
		/// They are closed by the "N" Total Line1.
		/// </summary>
		private static string[,] L6835 = {
			{"Federal tax on split income- Line 6835","Impôt fédéral sur le revenu fractionné - Ligne 6835", "","","$", ""},
			{"Eligible dividends paid before July 1, "+TaxEngineManager.TAX_YEARST,"Dividendes admissibles payés avant le 1er juillet "+TaxEngineManager.TAX_YEARST,"T1206","L5572","Y", "-1"},
			{"Eligible dividends paid on or after July 1, "+TaxEngineManager.TAX_YEARST+" and other than eligible dividents",
				"Dividendes admissibles payés le 1er juillet ou après "+TaxEngineManager.TAX_YEARST+" et autres que les dividendes admissibles",
				"T1206","Line1_1","Y", "-1"},
			{"Total","Total","T1206","Line1","N", "-1"}
		};

		/// <summary>
		/// Column 4 of row 1 is rewritten by Show_T1032LineM on every call that reaches the
		/// display. The "Y" written here is only the starting value. The closing row has empty
		/// labels but still names T1032 L6804.
		/// </summary>
		private static string[,] T1032LineM = {
			{"Step 5:  Income tax deducted (line M)","Étape 5 : Impôt retenu (ligne M)", "","","$", ""},
			{"Tax deducted from T Slips","Impôt retenu calculé a partir des feuillets T","T1032","L6804_1","Y", "-1"},
			{"The part of the above amount that relates to non-eligible pension income",
			"Partie du montant ci-dessus lié au revenu de pension non admissible","T1032","L6804_2","Y", "-1"},
			{"Other tax deducted that relates to the amount on line A of T1032",
			"Autre impôt retenu lié au montant de la ligne A du T1032","T1032","L6804_3","Y", "-1"},
			{"","","T1032","L6804","N", "-1"}
		};

		/// <summary>
		/// The form name is written NETFILE in upper case here and in L5532, but Netfile in
		/// Netfile5345, Netfile5347 and L5378. Keep each spelling as it stands rather than making
		/// them match.
		/// </summary>
		private static string[,] L5363 = {
			{"Canadian Indians with exempt income","Indiens du Canada ayant un revenu exonéré", "","","$", ""},
			{"Exempt T4 income","Revenu T4 exonéré","NETFILE","L5363_1","N", "-1"},
			{"Exempt Self-Employed Earnings","Revenu exonéré d'un travail indépendant","NETFILE","L5363_2","Y", "-1"},
			{"Total","Total","NETFILE","L5363","N", "-1"}
		};
		/// <summary>
		/// Shown only through Show_L5532, and only when the NETFILE L9905 checkbox is set. The
		/// first body row repeats the title text and names the "N" field L5532.
		/// </summary>
		private static string[,] L5532 = {
			{"Net self-employment income-loss adjustment amount","Le redressement du montant du revenu (perte) net tiré d'un travail indépendant", "","","$", ""},
			{"Net self-employment income-loss adjustment amount","Le redressement du montant du revenu (perte) net tiré d'un travail indépendant","NETFILE","L5532","N", "-1"},
			{"The self-employment income that is from a communal organization",
			"Le revenu de  travail indépendant qui provient d'une organisation communautaire","NETFILE","L5532_1","Y", "-1"},
			{"","","","","N", "-1"}
		};

		/// <summary>
		/// Two TP_D rows (Line101_1 "N", Line101_2 "Y") and one QC_NETFILE row (Line101_3 "Y"),
		/// with no Total.
		/// </summary>
		private static string[,] TP1Line101 = { 
			{"Employment income","Revenus d’emploi", "","","$", ""},
			{"From RL slips","À partir des relevés RL","TP_D","Line101_1","N", "-1"},
			{"Amount related to the deferred Taxation of Security Option Benefits","Montant lié au report de l’imposition d’un avantage lié à une option d’achat de titres","TP_D","Line101_2","Y", "-1"},
			{"The total of the amounts of box L-2 of Relevé 1", "Total des montants de la case L-2 du relevé 1","QC_NETFILE","Line101_3","Y", "-1"},
			{"","","","","N", "-1"}
		};
		/// <summary>
		/// Reached through the key "TPD102", not its field name. One TP_D slip row and one "Y" row.
		/// </summary>
		private static string[,] TP1Line102 = { 
			{"Taxable benefit, included on line 101","Avantage imposable, inclus à la ligne 101", "","","$", ""}, 
			{"From RL slips","À partir des relevés RL","TP_D","Line102_1","N", "-1"},
			{"Other Taxable benefit","Autre avantage imposable","TP_D","Line102_2","Y", "-1"},
			{"","","","","N", "-1"}
		};
		/// <summary>
		/// The hours label states a 200-hour minimum, but this class only displays the row and
		/// checks nothing. Both body rows are "Y", on different sections: TP_D Line390 and
		/// QC_NETFILE L390_1.
		/// </summary>
		private static string[,] TPLine390 = { 
			{"Volunteer firefighter","Pompier volontaire", "","","$", ""}, 
			{"From T4 (Box 87) slips","À partir des feuillets T4 (case 87)","TP_D","Line390","Y", "-1"},
			{"Enter the number of hours worked as a volunteer firefighter; must be 200 or more hours.",
			"Inscrivez le nombre d’heures travaillées à titre de pompier volontaire. Doit être 200 heures ou plus.","QC_NETFILE","L390_1","Y", "-1"},
			{"","","","","N", "-1"}
		};

		/// <summary>
		/// Mixes "Y" and "N" rows on TP_D. It includes a "T" description row, Line1071, placed just
		/// before the Total Line107.
		/// </summary>
		private static string[,] TP1Line107 = {
			{"Other employment income","Autre revenu d’emploi", "","","$", ""}, 
			{"Tips not included on the RL-1 slip","Pourboires non déclarés sur le relevé RL-1","TP_D","Line107_1","Y", "-1"},
			{"Wage loss replacement benefits (box O of the RL-1 slip)","Prestations d’assurance-salaire (case O du relevé RL-1)","TP_D","Line107_2","N", "-1"},
			{"Amounts allocated or paid under a profit-sharing plan","Montants attribués ou versés en vertu d’un régime de participation aux bénéfices","TP_D","Line107_3","N", "-1"},
			{"GST and QST rebates","Remboursements de la TPS et de la TVQ","TP_D","Line107_4","Y", "-1"},
			{"Other employment income","Autre revenu d’emploi","TP_D","Line107_6","Y", "-1"},
			{"Describe the other employment income","Décrivez l'autre revenu d’emploi","TP_D","Line1071","T", "-1"},
			{"Total","Total","TP_D","Line107","N", "-1"}
		};																		
		/// <summary>
		/// One slip row and two "Y" rows on TP_D, closed by the Total Line231.
		/// </summary>
		private static string[,] TP1Line231 = { 
			{"Carrying charges and interest expenses","Frais financiers et frais d’intérêts", "","","$", ""}, 
			{"From T5013/RL15 slip","À partir du relevé T5013/RL15","TP_D","Line231_1","N", "-1"},
			{"Other carrying charges","Autres frais financiers","TP_D","Line231_2","Y", "-1"},
			{"Other interest expenses","Autres frais d’intérêts","TP_D","Line231_3","Y", "-1"},
			{"Total","Total","TP_D","Line231","N", "-1"}
		};														
		/// <summary>
		/// Two "N" rows (RL slips and federal schedule 4) before the "Y" row Line130_2, then the
		/// Total Line130.
		/// </summary>
		private static string[,] TP1Line130 = { 
			{"Interest and other investment income","Intérêts et autres revenus de placements", "","","$", ""}, 
			{"From RL slips","À partir des relevés RL","TP_D","Line130_1","N", "-1"},
			{"From the federal schedule 4","À partir de l'annexe 4 fédérale","TP_D","Line130_3","N", "-1"},
			{"Other investment income","Autres revenus de placements","TP_D","Line130_2","Y", "-1"},
			{"Total","Total","TP_D","Line130","N", "-1"}
		};														
		/// <summary>
		/// Body rows live in section TP_D148, but the closing Total names TP_D Line148. Only Line5
		/// is "Y"; Line1481 is its "T" description.
		/// </summary>
		private static string[,] TP1Line148 = { 
			{"Income replacement indemnities and net federal supplements","Indemnités de remplacement du revenu et versement net des suppléments fédéraux", "","","$", ""}, 
			{"Workers’ compensation received from CSST","Indemnités pour accident du travail reçues de la CSST","TP_D148","Line1","N", "-1"},
			{"Indemnities received further to a precautionary cessation of work","Indemnités pour retrait préventif","TP_D148","Line2","N", "-1"},
			{"Indemnities received from SAAQ further to a traffic accident","Indemnités pour accident de la route reçues de la SAAQ","TP_D148","Line3","N", "-1"},
			{"Financial assistance received further to a means test","Aide financière reçue à la suite d’un examen des ressources","TP_D148","Line4","N", "-1"},
			{"Income replacement indemnities or compensation for the loss of financial support received under a law of Canada or a province other than Québec",
			"Indemnités de remplacement du revenu ou compensation pour la perte d’un soutien financier reçues en vertu d’une loi du Canada ou d’une autre province que le Québec","TP_D148","Line6","N", "-1"},
			{"Net federal supplements","Versement net des suppléments fédéraux","TP_D148","Line7","N", "-1"},
			{"Other indemnities","Autres indemnités","TP_D148","Line5","Y", "-1"},
			{"Nature of the other indemnities","Nature des autres indemnités","TP_D148","Line1481","T", "-1"},
			{"Total","Total","TP_D","Line148","N", "-1"}
		};

		/// <summary>
		/// All body rows are on TP_D154. The "Y" rows are scattered among the "N" ones, and two "T"
		/// rows, Line3_3 and L1541, describe the rows above them. The table ends with a blank row
		/// instead of a Total.
		/// </summary>
		private static string[,] TP1Line154 = {
				{"Other income (see the guide)","Autre revenu (consultez le guide)", "","","$", ""}, 
				{"Scholarships and bursaries","Bourses d’études","TP_D154","Line1","N", "-1"},
				{"Income supplement received under a government work-incentive project","Supplément de revenu reçu dans le cadre d’un programme gouvernemental d’incitation au travail","TP_D154","Line2","N", "-1"},
				{"Other income (box O of the RL-1 slip)","Autre revenu (case O du relevé RL-1)","TP_D154","Line3","N", "-1"},
				{"Net amount of research grants (see line 154, point 3(j), in the guide)","Montant net des subventions de recherche (voir la ligne 154 du guide, paragraphe j du point 3)","TP_D154","Line3_1","N", "-1"},
				{"Amount of expenses related to the research grants","Montant des dépenses liées aux subventions de recherche","TP_D154","Line3_2","Y", "-1"},
				{"Describe the type of expenses related to the research grants","Décrivez le type de dépenses liées aux subventions de recherche","TP_D154","Line3_3","T", "-1"},
				{"Refund of unused RRSP contributions","Remboursement des cotisations inutilisées versées à un REER","TP_D154","Line4","N", "-1"},
				{"Recovery of a deduction for contributions to a spousal RRSP","Recouvrement d’une déduction pour les cotisations versées à un REER de conjoint","TP_D154","Line5","Y", "-1"},
				{"Other income (box C of the RL-2 slip)","Autre revenu (case C du relevé RL-2)","TP_D154","Line6","N", "-1"},
				{"Other income (boxes D, E, G, H and K of the RL-2 slip)","Autre revenu (cases D, E, G, H et K du relevé RL-2)","TP_D154","Line7","N", "-1"},
				{"Other income (boxes B and G of the RL-16 slip)","Autre revenu (cases B et G du relevé RL-16)","TP_D154","Line8","N", "-1"},
				{"Amounts withdrawn from an RRSP under the HBP or LLP","Montants retirés d’un REER dans le cadre du RAP ou du REEP","TP_D154","Line9","N", "-1"},
				{"Amounts not repaid under the HBP or the LLP","Montants non remboursés dans le cadre du RAP ou du REEP","TP_D154","Line10","N", "-1"},
				{"Recovery of resource deductions","Recouvrement des déductions liées aux ressources","TP_D154","Line11","Y", "-1"},
				{"Wage Earner Protection Program (WEPP) payments","Prestations du Programme de protection des salariés (PPS)","TP_D154","Line12","N", "-1"},
				{"Recovery of deductions for the purchase of tools","Recouvrement des déductions pour achat d’outils","TP_D154","Line13","N", "-1"},
				{"Other taxable income that is not reported elsewhere in your return","Autres revenus imposables que vous ne devez pas inscrire ailleurs dans la déclaration","TP_D154","Line15","Y", "-1"},
				{"Describe the type of the other income","Décrivez le type des autres revenus","TP_D154","L1541","T", "-1"},
			{"","","","","N", "-1"}
		};
		

		/// <summary>
		/// TP_D Line205_1 ("N"), Line205_2 ("Y") and Total Line205.
		/// </summary>
		private static string[,] TP1Line205 = {
			{"TP1 Line 205 - Registered pension plan (RRP) deduction","TP1 Ligne 205 - Déduction pour régimes de pension agréés (RPA)", "","","$", ""}, 
			{"Computed from the RL Slips","Calculé à partir des relevés RL","TP_D","Line205_1","N", "-1"},
			{"Other","Autre","TP_D","Line205_2","Y", "-1"},
			{"Total","Total","TP_D","Line205","N", "-1"}
		};
		/// <summary>
		/// Body rows are on TP_D207, with "Y" and "N" mixed and a "T" description row Line2071. The
		/// Total names TP_D Line207, a different section from the body rows.
		/// </summary>
		private static string[,] TP1Line207 = {			
			{"TP1 Line 207 - Employment expenses and deductions","TP1 Ligne 207 - Dépenses d’emploi et déductions liées à l’emploi", "","","$", ""}, 
			{"Expenses as a forestry worker (form to fill TP-78-V)","Dépenses comme travailleur forestier (formulaire à remplir TP-78-V)","TP_D207","Line1","N", "-1"},
			{"Expenses as an employee of a transport business (form to fill TP-66-V)",
			"Dépenses comme employé d'une entreprise de transport (formulaire à remplir TP-66-V)","TP_D207","Line2","Y", "-1"},
			{"Expenses as a salaried musician (form to fill TP-78.4-V)","Dépenses comme musicien salarié (formulaire à remplir TP-78.4-V)","TP_D207","Line3","N", "-1"},
			{"Residence deduction for a member of the clergy or a religious order (form to fill TP-76-V)",
			"Déduction pour résidence d’un membre du clergé ou d’un ordre religieux (formulaire à remplir TP-76-V)","TP_D207","Line4","Y", "-1"},
			{"Expenses as an employee who earns commissions (form to fill TP-59-V)",
			"Dépenses comme employé à la commission (formulaire à remplir TP-59-V)","TP_D207","Line5","N", "-1"},
			{"Deduction for the purchase of tools (form to fill TP-75.2-V)","Déduction pour achat d’outils (formulaire à remplir TP-75.2-V)","TP_D207","Line6","N", "-1"},
			{"Expenses as an employee required to pay certain expenses (form to fill TP-59-V)",
			"Dépenses comme employé tenu de s’acquitter de certaines dépenses (formulaire à remplir TP-59-V)","TP_D207","Line7","N", "-1"},
			{"Deduction for professional liability insurance","Déduction pour assurance responsabilité professionnelle","TP_D207","Line8","Y", "-1"},
			{"Deduction for legal fees","Déduction pour frais juridiques","TP_D207","Line9","Y", "-1"},
			{"Deduction for a repayment of salary, wages or wage loss replacement benefits",
			"Déduction pour remboursement de salaire ou de prestations d’assurance-salaire","TP_D207","Line12","Y", "-1"},
			{"Other employment expenses or deductions","Autres dépenses d’emploi ou déductions liées à l’emploi","TP_D207","Line13","Y", "-1"},
			{"Describe the employment expenses","Décrivez les dépenses d’emploi","TP_D207","Line2071","T", "-1"},
			{"Total","Total","TP_D","Line207","N", "-1"}
		};

		/// <summary>
		/// One "Y" rent amount and one "T" landlord text field, both on TP_B.
		/// </summary>
		private static string[,] TPBLine61 = { 
			{"Amount of your rent","Montant de votre loyer", "","","$", ""}, 
			{"Amount of your rent","Montant de votre loyer","TP_B","Line61","Y", "-1"},
			{"Landlord information","Information sur le locateur","TP_B","Line61_1","T", "-1"},
			{"","","","","N", "-1"}
		};
		
		/// <summary>
		/// TP_B Line62_1 ("N"), Line62_2 ("Y") and Total Line62.
		/// </summary>
		private static string[,] TPBLine62 = { 
			{"Line 62: Property taxes","Ligne 62 : Impôts fonciers", "","","$", ""}, 
			{"Amount from the RL-4 slip","Montant provenant du relevé RL-4","TP_B","Line62_1","N", "-1"},
			{"Amount not included on the RL-4 slip","Montant non inclus sur le relevé RL-4","TP_B","Line62_2","Y", "-1"},
			{"Total","Total","TP_B","Line62","N", "-1"}
		};
		
		/// <summary>
		/// TP_L Line29_1 ("N"), Line29_2 ("Y") and Total Line29.
		/// </summary>
		private static string[,] TPLLine29 = { 
			{"Income from a partnership of which you were a specified member and foreign income",
			"Revenus provenant d’une société de personnes dans laquelle vous étiez un associé déterminé et revenus étrangers", "","","$", ""}, 
			{"Amount from RL-16 slip, box E","Montant provenant du relevé RL-16, case E","TP_L","Line29_1","N", "-1"},
			{"Other","Autre","TP_L","Line29_2","Y", "-1"},
			{"Total","Total","TP_L","Line29","N", "-1"}
		};

		/// <summary>
		/// A "B" eligibility flag, L21_1, followed by a "Y" month count, Line21_1. The two field
		/// names differ only in "L" versus "Line".
		/// </summary>
		private static string[,] TPBLine21 = { 
			{"Additional amount for a person living alone (single-parent family)",
			"Montant additionnel pour personne vivant seule (famille monoparentale)", "","","$", ""}, 
			{"Check if you are elegible for this credit","Cochez si vous êtes admissible à ce crédit","TP_B","L21_1","B", "-1"},
			{"Number of months for which you were entitled to the child assistance payment from the Régie des rentes du Québec",
			"Nombre de mois pour lesquels vous aviez droit au paiement de Soutien aux enfants versé par la Régie des rentes du Québec","TP_B","Line21_1","Y", "-1"},
			{"","","","","N", "-1"}
		};
		
		/// <summary>
		/// Two "B" flags on TP_B, L20_1 and L20_2, and no amount rows.
		/// </summary>
		private static string[,] TPBLine20 = { 
			{"amount for a person living alone","Montant pour personne vivant seule   ", "","","$", ""}, 
			{"Check if you are elegible for this credit","Cochez si vous êtes admissible à ce crédit","TP_B","L20_1","B", "-1"},
			{"Check if you are not living with your spouse following an involuntary separation",
			"Cochez si vous n'habitez pas avec votre conjoint suite à une séparation involontaire","TP_B","L20_2","B", "-1"},
			{"","","","","N", "-1"}
		};		
	
		/// <summary>
		/// Reached through the key "TP80P". Gross and net rows come in "N" pairs for TP-80-V and
		/// "Y" pairs for relevé 15, then a "T" text field L251.
		/// </summary>
		private static string[,] TPLLine15 = { 
			{"Profession income","Revenus de profession", "","","$", ""}, 
			{"Profession gross income (TP-80-V)","Revenus bruts de profession (TP-80-V)","TP_L","Line15_1","N", "-1"},
			{"Profession net income (TP-80-V)","Revenus nets de profession (TP-80-V)","TP_L","Line25_1","N", "-1"},
			{"Profession gross income (relevé 15)","Revenus bruts de profession (relevé 15)","TP_L","Line15_2","Y", "-1"},
			{"Profession net income (relevé 15)","Revenus nets de profession (relevé 15)","TP_L","Line25_2","Y", "-1"},
			{"Partnership identification number (relevé 15)","Numéro d’identification de la société de personnes (relevé 15)","TP_L","L251","T", "-1"},
			{"","","","","N", "-1"}
		};
		
		/// <summary>
		/// Business counterpart of TPLLine15, reached through the key "TPL22". The fields are
		/// Line12_x for gross and Line22_x for net, plus the "T" text field L221.
		/// </summary>
		private static string[,] TPLLine22 = { 
			{"Business income","Revenus d'entreprise ", "","","$", ""}, 
			{"Business gross income (TP-80-V)","Revenus bruts d'entreprise (TP-80-V)","TP_L","Line12_1","N", "-1"},
			{"Business net income (TP-80-V)","Revenus nets d'entreprise (TP-80-V)","TP_L","Line22_1","N", "-1"},
			{"Business gross income (relevé 15)","Revenus bruts d'entreprise (relevé 15)","TP_L","Line12_2","Y", "-1"},
			{"Business net income (relevé 15)","Revenus nets d'entreprise (relevé 15)","TP_L","Line22_2","Y", "-1"},
			{"Partnership identification number (relevé 15)","Numéro d’identification de la société de personnes (relevé 15)","TP_L","L221","T", "-1"},
			{"","","","","N", "-1"}
		};
		
		/// <summary>
		/// Two "N" plan rows, one "Y" row and a "T" text row L2871, closed by the Total Line287.
		/// </summary>
		private static string[,] TPDLine287 = { 
			{"Deductions for certain income","Déductions pour certains revenus", "","","$", ""}, 
			{"Deduction for a Stock Savings Plan II (SSP II)(TP-965.55-V)","Déduction pour un régime d’épargne-actions II (REA II)(TP-965.55-V)","TP_D","Line287_1","N", "-1"},
			{"Deduction for the Cooperative Investment Plan (CIP)(TP-965.32-V)","Déduction relative au régime d’investissement coopératif (RIC)(TP-965.32-V)","TP_D","Line287_2","N", "-1"},
			{"Additional deduction for Quebec resources","Déduction additionnelle relative aux ressources québécoises","TP_D","Line287_3","Y", "-1"},				
			{"Specify the nature of the strategic investments","Précisez la nature des investissements stratégiques","TP_D","L2871","T", "-1"},
			{"Total","Total","TP_D","Line287","N", "-1"}
		};																	
		
		/// <summary>
		/// Two "Y" amounts on TP_D, then five "T" year rows DD1 to DD5 on the separate section
		/// TP_D289, closed by the TP_D Total Line289T.
		/// </summary>
		private static string[,] TPDLine289 = { 
			{"Non-capital losses from other years","Pertes autres que des pertes en capital d’autres années", "","","$", ""}, 
			{"Limited partnership loss","Perte comme commanditaire","TP_D","Line289","Y", "-1"},
			{"Other non-capital losses from other years","Autres pertes autres que des pertes en capital d’autres années","TP_D","Line289_1","Y", "-1"},
			{"Enter the first year of the losses","Inscrivez la première année des pertes","TP_D289","DD1","T", "-1"},
			{"Enter the second year of the losses","Inscrivez la deuxième année des pertes","TP_D289","DD2","T", "-1"},
			{"Enter the third year of the losses","Inscrivez la troisième année des pertes","TP_D289","DD3","T", "-1"},
			{"Enter the fourth year of the losses","Inscrivez la quatrième année des pertes","TP_D289","DD4","T", "-1"},
			{"Enter the fifth year of the losses","Inscrivez la cinquième année des pertes","TP_D289","DD5","T", "-1"},
			{"Total","Total","TP_D","Line289T","N", "-1"}
		};														
									
		/// <summary>
		/// Body rows are on TP_D276 and the Total is TP_D Line276. The row for Line8 has its French
		/// text in column 0 and its English text in column 1.
		/// </summary>
		private static string[,] TPDLine276 = { 
			{"Adjustment of deductions","Rajustement des déductions", "","","$", ""}, 
			{"Repayment of social assistance payments or similar financial assistance",
			"Remboursement de prestations d’assistance sociale ou de toute aide financière semblable","TP_D276","Line1","N", "-1"},
			{"Repayment of net federal supplements or income replacement indemnities",
			"Remboursement d’un versement net des suppléments fédéraux ou d’indemnités de remplacement du revenu","TP_D276","Line2","N", "-1"},
			{"Repayment of a scholarship, bursary or similar financial assistance",
			"Remboursement d’une bourse d’études ou de toute aide financière semblable","TP_D276","Line3","N", "-1"},
			{"Repayment of support","Remboursement d’une pension alimentaire","TP_D276","Line4","N", "-1"},
			{"Support-payment arrears","Arrérages de pension alimentaire","TP_D276","Line5","Y", "-1"},
			{"Repayment of an amount included in your income for a previous year and deducted from your taxable income for that year",
			"Remboursement d’une somme incluse dans votre revenu d’une année passée et déduite de votre revenu imposable de cette année passée","TP_D276","Line6","Y", "-1"},
			{"Recovery of deductions for patronage dividends received from a cooperative",
			"Recouvrement des déductions pour ristournes reçues d’une coopérative","TP_D276","Line7","Y", "-1"},
			{"Mesure d’étalement du revenu pour un producteur forestier","Income averaging for forest producers","TP_D276","Line8","Y", "-1"},
			{"Adjustment of other investment expenses (Schedule N)","Rajustement des autres frais de placements (annexe N)","TP_D276","Line9","N", "-1"},
			{"Specify the nature of adjustment of other investment expenses","Précisez la nature du rajustement des autres frais de placements","TP_D276","L2761","T", "-1"},
			{"Total","Total","TP_D","Line276","N", "-1"}
		};														
									
		/// <summary>
		/// One "Y" total amount followed by five "T" year rows, L2901 to L2905. Unlike TPDLine289,
		/// the year rows are kept on TP_D itself.
		/// </summary>
		private static string[,] TPDLine290 = { 
			{"Net capital losses from other years","Pertes nettes en capital d’autres années", "","","$", ""}, 
			{"Total net capital losses from other years","Total des pertes nettes en capital d’autres années","TP_D","Line290","Y", "-1"},
			{"Enter the first year of the losses","Inscrivez la première année des pertes","TP_D","L2901","T", "-1"},
			{"Enter the second year of the losses","Inscrivez la deuxième année des pertes","TP_D","L2902","T", "-1"},
			{"Enter the third year of the losses","Inscrivez la troisième année des pertes","TP_D","L2903","T", "-1"},
			{"Enter the fourth year of the losses","Inscrivez la quatrième année des pertes","TP_D","L2904","T", "-1"},
			{"Enter the fifth year of the losses","Inscrivez la cinquième année des pertes","TP_D","L2905","T", "-1"},
			{"","","","","N", "-1"}
		};														
		
		/// <summary>
		/// The name says B but every row is on TP_D. It is reached through the key "TPBLine295".
		/// Two of its five body rows are "Y".
		/// </summary>
		private static string[,] TPBLine295 = { 
			{"Deductions for certain income","Déductions pour certains revenus", "","","$", ""}, 
			{"Deduction for certain benefits","Déduction pour certaines prestations","TP_D","Line295_1","N", "-1"},
			{"Deduction for scholarships, bursaries or similar financial assistance","Déduction pour bourses d’études ou toute aide financière semblable","TP_D","Line295_2","N", "-1"},				
			{"Deduction for assistance received for the payment of tuition fees","Déduction pour aide au paiement de frais de scolarité","TP_D","Line295_3","Y", "-1"},
			{"Deduction for split income of a child","Déduction pour revenu fractionné d’un enfant","TP_D","Line295_4","N", "-1"},
			{"Other deductions for certain income","Autres déductions pour certains revenus","TP_D","Line295_5","Y", "-1"},
			{"Total","Total","TP_D","Line295","N", "-1"}
		};														
		
		/// <summary>
		/// Pairs a federal field, UserSchedule9 NonElig, with a provincial one, TP_D Line393_1.
		/// Both are "Y".
		/// </summary>
		private static string[,] TP1Line393 = { 
			{"Adjust the claim of the provincial return","Rajuster le montant demandé de la déclaration provinciale", "","","$", ""}, 
			{"Enter the non eligible federal amount","Inscrivez le montant fédéral non admissible","UserSchedule9","NonElig","Y", "-1"},
			{"Enter the non eligible provincial amount","Inscrivez le montant provincial non admissible","TP_D","Line393_1","Y", "-1"},
			{"","","","","N", "-1"}
		};														
		
		/// <summary>
		/// Six "Y" special-tax rows on TP_D, then a "T" description row on QC_NETFILE L4431, and
		/// the TP_D Total Line443.
		/// </summary>
		private static string[,] TPLLine443 = { 
			{"Special taxes and tax adjustment"," Impôts spéciaux et redressement d’impôt", "","","$", ""}, 
			{"Special tax related to the Québec education savings incentive (QESI)",
			"Impôt spécial relatif à l’Incitatif québécois à l’épargne-études (IQEE)","TP_D","Line443_1","Y", "-1"},
			{"Special tax related to a registered education savings plan (RESP)",
			"Impôt spécial relatif à un régime enregistré d’épargne-études (REEE)","TP_D","Line443_2","Y", "-1"},
			{"Special tax related to the non-purchase of replacement shares in a labour-sponsored fund",
			"Impôt spécial relatif au non-achat d’actions de remplacement d’un fonds de travailleurs","TP_D","Line443_3","Y", "-1"},
			{"Special tax on split income of a child","Impôt spécial sur le revenu fractionné d’un enfant","TP_D","Line443_4","Y", "-1"},
			{"Special tax on amounts from an income-averaging annuity for artists","Impôt spécial pour rente d'étalement pour artiste","TP_D","Line443_5","Y", "-1"},
			{"Other special taxes","Autres impôts spéciaux","TP_D","Line443_6","Y", "-1"},
			{"Describe the type of the Special taxes","Décrivez le type d'impôt spécial","QC_NETFILE","L4431","T", "-1"},
			{"Total","Total","TP_D","Line443","N", "-1"}
		};

		/// <summary>
		/// Two "N" rows from different sections, TP_B L36_2 and TP_K Line98, then three "Y" TP_B
		/// rows, including a subtraction. The TP_K label includes TAX_YEARST.
		/// </summary>
		private static string[,] QCMED = {
			{"Québec additional provincial expenses","Dépenses provinciales additionnelles du Québec", "","","$", ""},
			{"Payments made to an insurer or a group insurance plan (RL-1[box J] or RL-22[box B])",
			"Versements faits à un assureur ou à un régime d’assurance collective (RL-1[case J] ou RL-22[case B])","TP_B","L36_2","N", "-1"},
			{"Premium payable under the Québec prescription drug insurance plan for "+TaxEngineManager.TAX_YEARST,
			"Cotisation à payer en vertu du régime d’assurance médicaments du Québec pour "+TaxEngineManager.TAX_YEARST,"TP_K","Line98","N", "-1"},
			{"Enter the amount already included and related to the housing cost paid for a home and long-term care centre dues to an infirmity",
			"Inscrivez le montant déjà inclus et lié aux frais d’hébergement dans un C.H.S.L.D. en raison d’une invalidité","TP_B","L36_5","Y", "-1"},
			{"Other eligible medical expenses (see line 381 in the guide)",
			"Autres frais médicaux admissibles (voir la ligne 381 du guide)","TP_B","L36_3","Y", "-1"},
			{"Less non eligible medical expenses","Moins les frais médicaux non admissibles","TP_B","L36_4","Y", "-1"},
			{"","","","","N", "-1"}
		};
		
		/// <summary>
		/// The closing row names field Line241 but leaves the form column empty. Its two "Y" rows
		/// are on different sections: QC_NETFILE Line241_3 and TP_D Line241_2.
		/// </summary>
		private static string[,] TP1Line241 = {
			{"Deduction for exploration and development expenses","Déduction pour frais d’exploration et d'aménagement", "","","$", ""}, 
			{"Deduction for exploration and development expenses (see the guide)","Déduction pour frais d’exploration et d'aménagement (voir le guide)","TP_D","Line241_1","N", "-1"},
			{"Less non eligible deductions for Quebec return","Moins les déductions non admissibles pour la declaration du Québec","QC_NETFILE","Line241_3","Y", "-1"},
			{"Enter any additional provincial deductions related to exploration in Québec",
			"Inscrivez les déductions provinciales supplémentaires liées aux frais d’exploration au Québec","TP_D","Line241_2","Y", "-1"},
			{"","","","Line241","N", "-1"}
		};
		/// <summary>
		/// Uses "0" in the last column and is shown with a row number through Show_TP128L246.
		/// L246_1 is "N", L246 is "Y" and the Total is L246_T.
		/// </summary>
		private static string[,] TP128_L246 = {
				{"Line 246: Other expenses","Ligne 246 : Autres dépenses", "","","$", ""}, 
				{"From T776 (lines 9281, 8810, 9200)","À partir du T776 (lignes 9281, 8810, 9200)","TP128","L246_1","N", "0"},
				{"Other expenses","Autres dépenses","TP128","L246","Y", "0"},
				{"Total","Total","TP128","L246_T","N", "0"}
			};
		/// <summary>
		/// Same shape as TP128_L246 for the personal portion, on L346_1, L346 and L346_T.
		/// </summary>
		private static string[,] TP128_L346 = { 
				{"Line 346: Other expenses-Personal portion","Ligne 346 : Autres dépenses-Partie personnelle", "","","$", ""}, 
				{"From T776 (lines 9281, 8810, 9200)","À partir du T776 (lignes 9281, 8810, 9200)","TP128","L346_1","N", "0"},
				{"Other personal portion","Autre partie personnelle","TP128","L346","Y", "0"},
				{"Total","Total","TP128","L346_T","N", "0"}
			};
		/// <summary>
		/// TP_Q Line10_1 ("N"), Line10_2 ("Y") and Total Line10.
		/// </summary>
		private static string[,] TPQLine10 = { 
			{"Line 10 amount","Montant de la ligne 10", "","","$", ""}, 
			{"Amount from line 122 of your return","Montant de la ligne 122 de votre déclaration","TP_Q","Line10_1","N", "-1"},
			{"Amount received under a retirement compensation arrangement","Montant reçu en vertu d’une convention de retraite","TP_Q","Line10_2","Y", "-1"},
			{"Total","Total","TP_Q","Line10","N", "-1"}
		};
		/// <summary>
		/// TP_Q Line50_1 ("N"), Line50_2 ("Y") and Total Line50.
		/// </summary>
		private static string[,] TPQLine50 = { 
			{"Line 50 amount","Montant de la ligne 50", "","","$", ""}, 
			{"Québec income tax withheld (RL-2 box J)","Impôt du Québec retenu à la source (relevé 2 case J)","TP_Q","Line50_1","N", "-1"},
			{"Québec income tax (RL-1 box E) withheld for the amount received under a retirement compensation arrangement",
			"Impôt du Québec (relevé 1 case E) retenu à la source pour le montant reçu en vertu d’une convention de retraite","TP_Q","Line50_2","Y", "-1"},
			{"Total","Total","TP_Q","Line50","N", "-1"}
		};
		/// <summary>
		/// Carries "0" in the last column like the row-based tables, but it is shown through the
		/// key "L462_28" with ProcessShowInfo and no row number.
		/// </summary>
		private static string[,] L462_28 = { 
			{"Tax credit for seniors’ activities","Crédit d’impôt pour activités des aînés", "","","$", ""}, 
			{"Fees paid for a program of physical activities","Frais payés pour un programme d’activités physiques","TP_D462","L28_1","Y", "0"},
			{"Fees paid for a program of artistic, cultural or recreational activities",
			"Frais payés pour un programme culturelles, artistiques ou récréatives","TP_D462","L28_2","Y", "0"},
			{"","","","","N", "0"}
		};						

	
		/// <summary>
		/// Like most Show methods here, this one raises ProcessShowInfo directly with a fixed
		/// table. If no subscriber is attached, the call throws NullReferenceException.
		/// </summary>
		public static void Show_T778EarnedIncome()
		{
			ProcessShowInfo(T778EarnedIncome);
		}
		public static void Show_Line232()
		{
			ProcessShowInfo(Line232);
		}
		public static void Show_Line129()
		{
			ProcessShowInfo(Line129);
		}
		public static void Show_Line251()
		{
			ProcessShowInfo(Line251);
		}
		public static void Show_Line252()
		{
			ProcessShowInfo(Line252);
		}
		/// <summary>
		/// Chooses between the two donation tables based on whether the current return is linked to
		/// a spouse's return.
		/// </summary>
		public static void Show_S9Line1()
		{
			// Linked returns get the S9Line1SP variant with the spouse transfer rows. All other
			// returns get the plain S9Line1.
			if(TaxApplication.CurrentEngineManager.IsLinkedReturns)
			{
				ProcessShowInfo(S9Line1SP);
			}
			else
			{
				ProcessShowInfo(S9Line1);
			}
		}

		public static void Show_ForeignInc()
		{
			ProcessShowInfo(ForeignInc);
		}
		public static void Show_ForeignBInc()
		{
			ProcessShowInfo(ForeignBInc);
		}
		public static void Show_LoggingInc()
		{
			ProcessShowInfo(LoggingInc);
		}
		public static void Show_SpouceInc()
		{
			ProcessShowInfo(SpouseInc);
		}
		/// <summary>
		/// Shows the union-dues table, which differs for Quebec.
		/// </summary>
		public static void Show_Line212()
		{
			// string.Equals is ordinal and case-sensitive. Only an exact "QC" selects Line373QC;
			// any other value, "qc" included, falls through to Line212.
			if(TaxApplication.CurrentEngineManager.ProvSymbol.Equals("QC"))
			{
				ProcessShowInfo(Line373QC);
			}
			else
			{
				ProcessShowInfo(Line212);
			}
		}
		public static void Show_Line207()
		{
			ProcessShowInfo(Line207);
		}
		public static void Show_Line256()
		{
			ProcessShowInfo(Line256);
		}
		public static void Show_T936Line11()
		{
			ProcessShowInfo(T936Line11);
		}
		public static void Show_T936Line12()
		{
			ProcessShowInfo(T936Line12);
		}
		/// <summary>
		/// Passes the row through to ProcessShowInfo2 unchanged; this method does no range check.
		/// </summary>
		public static void Show_L8230(int row)
		{
			ProcessShowInfo2 (L8230, row);
		}
		/// <summary>
		/// The row decides which table is shown, but the row itself is not forwarded, because both
		/// branches use the single-argument event.
		/// </summary>
		public static void Show_BusInc(int row)
		{
			// Only row 1 shows CommInc. Every other value, including 0 and negative numbers, shows
			// the single-row BusInc. For example, row 2 shows BusInc.
			if(row == 1) ProcessShowInfo(CommInc);
			else ProcessShowInfo(BusInc);
		}
		/// <summary>
		/// Unlike Show_BusInc, this forwards the row with CommInc through ProcessShowInfo2.
		/// </summary>
		public static void Show_CommInc(int row)
		{
			ProcessShowInfo2 (CommInc, row);
		}
		public static void Show_BusinessInc(int row)
		{
			ProcessShowInfo2 (BusinessInc, row);
		}
		/// <summary>
		/// Shows the professional-income table with the caller's row, through ProcessShowInfo2.
		/// </summary>
		public static void Show_ProfesionalInc(int row)
		{
			ProcessShowInfo2 (ProfesionalInc, row);
		}
		/// <summary>
		/// Shows CapitalGains, whose labels were built from TAX_YEARST when the class initialized.
		/// </summary>
		public static void Show_PiorCapitalGains ()
		{
			ProcessShowInfo(CapitalGains);
		}
		public static void Show_FS10Line1()
		{
			ProcessShowInfo(FS10Line1);
		}
		public static void Show_T1163_L9896()
		{
			ProcessShowInfo(T1163_L9896);
		}
		public static void Show_FS10Line3 ()
		{
			ProcessShowInfo(FS10Line3);
		}
		public static void Show_FS10Line9()
		{
			ProcessShowInfo(FS10Line9);
		}
		public static void Show_Line249()
		{
			ProcessShowInfo(Line249);
		}
		public static void Show_FS10Line379()
		{
			ProcessShowInfo(FS10Line379);
		}
		public static void Show_T777_Line25()
		{
			ProcessShowInfo(T777_Line25);
		}
		public static void Show_Netfile5347()
		{
			ProcessShowInfo(Netfile5347);
		}
		/// <summary>
		/// Picks the transit table by the engine's marital flag.
		/// </summary>
		public static void Show_Line364()
		{
			// When IsMaried is true, the spouse transfer variant without a Total row is shown;
			// otherwise Line364 with its Line364_1 Total.
			if (TaxApplication.CurrentEngineManager.IsMaried) 
				ProcessShowInfo(Line364_SP);
			else
				ProcessShowInfo(Line364);
		}	
		public static void Show_SK_SPP()
		{
			ProcessShowInfo(SK_SPP);
		}
		public static void Show_L6835()
		{
			ProcessShowInfo(L6835);
		}
		/// <summary>
		/// Shows T1032LineM only when the LSplit checkbox is set, after first setting the code of
		/// its first body row.
		/// </summary>
		public static void Show_T1032LineM()
		{
			// When T1032 LSplit is not checked, the method returns: nothing is raised and the
			// table keeps its previous row-1 code.
			if(!TaxApplication.CurrentEngineManager.IsChecked("T1032","LSplit")) return;
			// b is true when T1032 LSp is not checked. It is computed on its own line, so both
			// checkbox reads happen on every call that passes the LSplit test.
			bool b =!TaxApplication.CurrentEngineManager.IsChecked("T1032","LSp");
			// The non-short-circuit | on two bools gives a plain OR. Linked returns or an
			// unchecked LSp set the code to "N"; only an unlinked return with LSp checked gets
			// "Y". For example, LSplit and LSp both checked on an unlinked return gives "Y". The
			// shared static array keeps that value until the next call.
			if (TaxApplication.CurrentEngineManager.IsLinkedReturns | b)T1032LineM[1, 4] = "N";
			else T1032LineM[1, 4] = "Y";
			// The handler receives the same array that was just changed, so it sees the new row-1
			// code.
			ProcessShowInfo(T1032LineM);
		}
		/// <summary>
		/// Always returns true, so ShowAdditionalInfo reports "L5532" as handled whether or not
		/// anything was displayed.
		/// </summary>
		public static bool Show_L5532()
		{
			// The table is shown only when the NETFILE L9905 checkbox is set; otherwise the method
			// does nothing.
			if (TaxApplication.CurrentEngineManager.IsChecked("NETFILE", "L9905"))
				ProcessShowInfo(L5532);
			// Returning true even when nothing was raised lets the "L5532" key count as known.
			return true;

		}
		/// <summary>
		/// Forwards the caller's row with TP128_L246 through ProcessShowInfo2.
		/// </summary>
		public static void Show_TP128L246(int row)
		{
			ProcessShowInfo2(TP128_L246, row);
		}
		/// <summary>
		/// Same as Show_TP128L246, but for the personal-portion table TP128_L346.
		/// </summary>
		public static void Show_TP128L346 (int row)
		{
			ProcessShowInfo2(TP128_L346, row);
		}

		/// <summary>
		/// Looks up a table by a string key and shows it. Returns true when the key names a table,
		/// even if no subscriber is attached. Returns false for an unknown key. Several keys differ
		/// from the field names, for example "TP80P" selects TPLLine15 and "L253" selects Line253.
		/// </summary>
		public static bool ShowAdditionalInfo(string key)
		{
			// null doubles as the "no such key" marker that the check after the switch relies on.
			string[,] aList = null;
			// A null key matches no case in a C# string switch, so it leaves aList null and the
			// method returns false instead of throwing.
			switch(key)
			{
				case "TP1Line101": aList = TP1Line101; break;
				case "TP1Line107": aList = TP1Line107; break;
				case "TP1Line130": aList = TP1Line130; break;
				case "TP1Line148": aList = TP1Line148; break;
				case "TP1Line154": aList = TP1Line154; break;
				case "TP1Line205": aList = TP1Line205; break;
				case "TP1Line207": aList = TP1Line207; break;
				case "TP1Line231": aList = TP1Line231; break;
				case "TPBLine61": aList = TPBLine61; break;
				case "TPBLine62": aList = TPBLine62; break;
				case "TPBLine295": aList = TPBLine295; break;
				case "TPDLine287": aList = TPDLine287; break;
				case "TPDLine276": aList = TPDLine276; break;
				case "TPLLine29": aList = TPLLine29; break;
				case "TPLLine443": aList = TPLLine443; break;
				case "TPBLine20": aList = TPBLine20; break;
				case "TPBLine21": aList = TPBLine21; break;
				case "QCMED": aList = QCMED; break;
				// Two keys here do not follow the field names: "TP80P" maps to TPLLine15 and
				// "TPL22" maps to TPLLine22.
				case "TP80P": aList = TPLLine15; break;
				case "TPL22": aList = TPLLine22; break;

				case "Line373QC": aList = Line373QC; break;
				case "TP1Line393": aList = TP1Line393; break;
				case "TPDLine290": aList = TPDLine290; break;
				case "FS13L1": aList =S13Line1; break;
				case "FS13L6": aList = S13Line6; break;
				case "L5363": aList = L5363; break;
				case "Line437": aList = Line437; break;
				case "L5378": aList = L5378; break;
				case "TP1Line241": aList = TP1Line241; break;

				// The key "TPD102" maps to the table named TP1Line102.
				case "TPD102": aList = TP1Line102; break;
				case "TPLine390": aList = TPLine390; break;
				// The only key whose table depends on engine state; the other keys each map to one
				// fixed table.
				case "S11Def":

					// An exact, case-sensitive ProvSymbol of "ON" gives S11ONDef and "SK" gives
					// S11SKDef. Any other province gets S11Def.
					if (TaxApplication.CurrentEngineManager.ProvSymbol.Equals("ON")) 
						aList = S11ONDef;
					else if(TaxApplication.CurrentEngineManager.ProvSymbol.Equals("SK"))
						aList = S11SKDef;
					else 
						aList = S11Def;
				break;

				// These keys always give the second variants, whatever the current province.
				case "ONS11Def": aList = S11ONDef2; break;
				case "SKS11Def":aList = S11SKDef2; break;

				case "TPDLine289": aList = TPDLine289; break;
				case "L253": aList = Line253; break;
				// The key "L5345" maps to Netfile5345; the key and field name differ.
				case "L5345": aList = Netfile5345; break;
				case "L462_28": aList = L462_28; break;
				case "TPQLine10": aList = TPQLine10; break;
				case "TPQLine50": aList = TPQLine50; break;
				// This key returns at once with Show_L5532's result, which is always true. It
				// skips the null check on ProcessShowInfo below and relies on Show_L5532's own
				// conditions.
				case "L5532": return Show_L5532();

			}
			// Reached for every key except "L5532". A non-null aList means the key matched a case.
			if(aList != null)
			{
				// Guards against no subscriber, so a known key with no handler attached is a
				// silent no-op rather than an exception.
				if (ProcessShowInfo != null) ProcessShowInfo(aList);
				// Reports the key as handled even when no subscriber was attached to receive the
				// table.
				return true;
			}
			else
			{
				// An unknown or null key returns false without raising either event.
				return false;
			}

		}
	}
}
