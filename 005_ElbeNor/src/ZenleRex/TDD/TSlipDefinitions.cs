using System;
using ZenleRex.Forms;
using ZenleRex.TaxEngine;

namespace ZenleRex
{
    /// <summary>
    /// The boxes of each slip, shared by the downloaded tax data preview and by the slip pages of
    /// the return. Row 0 holds the English and French titles, the slip's key and the return's
    /// table; every later row holds English text, French text, box, column and display type
    /// ("$" amount, "d" quantity, "%" rate, "i" whole number, "T" text, "b" yes/no, "PV" province,
    /// "B$" amount with a code list). The downloaded tax data tables carry the same columns.
    /// </summary>
    public static class TSlipDefinitions
    {
        public static string[,] T4Def = {
            { "T4 Slip", "Feuillet T4", "T4", "T4", "" },
            { "Province of employment", "Province d'emploi", "10", "Line10", "PV" },
            { "Employment income", "Revenus d'emploi", "14", "Line14", "$" },
            { "Employee's CPP contributions", "Cotisations de l'employé au RPC", "16", "Line16", "$" },
            { "Employee's QPP contributions", "Cotisations de l'employé au RRQ", "17", "Line17", "$" },
            { "Employee's EI premiums", "Cotisations de l'employé à l'AE", "18", "Line18", "$" },
            { "RPP contributions", "Cotisations à un RPA", "20", "Line20", "$" },
            { "Income tax deducted", "Impôt sur le revenu retenu", "22", "Line22", "$" },
            { "EI insurable earnings", "Gains assurables d'AE", "24", "Line24", "$" },
            { "CPP/QPP pensionable earnings", "Gains ouvrant droit à pension – RPC/RRQ", "26", "Line26", "$" },
            { "Exempt – CPP/QPP", "Exempt – RPC/RRQ", "28", "Line28_1", "b" },
            { "Exempt – EI", "Exempt – AE", "28", "Line28_2", "b" },
            { "Exempt – PPIP", "Exempt – RPAP", "28", "Line28_3", "b" },
            { "Housing, board and lodging", "Logement, pension et logement", "30", "Line30", "$" },
            { "Travel in a prescribed zone", "Voyages dans une zone visée par règlement", "32", "Line32", "$" },
            { "Medical travel assistance", "Aide pour frais médicaux de voyage", "33", "Line33", "$" },
            { "Personal use of employer's automobile or motor vehicle", "Usage personnel de l'automobile ou du véhicule à moteur de l'employeur", "34", "Line34", "$" },
            { "Interest-free and low-interest loans", "Prêts sans intérêt ou à faible intérêt", "36", "Line36", "$" },
            { "Employee home-relocation loan deduction", "Déduction pour prêt à la réinstallation d'un employé", "37", "Line37", "$" },
            { "Security options benefits", "Avantages liés aux options d'achat de titres", "38", "Line38", "$" },
            { "Security options deduction 110(1)(d)", "Déduction pour options d'achat de titres 110(1)d)", "39", "Line39", "$" },
            { "Other taxable allowances and benefits", "Autres allocations et avantages imposables", "40", "Line40", "$" },
            { "Security options deduction 110(1)(d.1)", "Déduction pour options d'achat de titres 110(1)d.1)", "41", "Line41", "$" },
            { "Employment commissions", "Commissions d'emploi", "42", "Line42", "$" },
            { "Canadian Armed Forces personnel and police deduction", "Déduction pour le personnel des Forces canadiennes et des forces policières", "43", "Line43", "$" },
            { "Union dues", "Cotisations syndicales", "44", "Line44", "$" },
            { "Charitable donations", "Dons de bienfaisance", "46", "Line46", "$" },
            { "Pension adjustment", "Facteur d'équivalence", "52", "Line52", "$" },
            { "Employee's PPIP premiums", "Cotisations de l'employé au RPAP", "55", "Line55", "$" },
            { "PPIP insurable earnings", "Gains assurables du RPAP", "56", "Line56", "$" },
            { "Eligible retiring allowances", "Allocations de retraite admissibles", "66", "Line66", "$" },
            { "Non-eligible retiring allowances", "Allocations de retraite non admissibles", "67", "Line67", "$" },
            { "Municipal officer's expense allowance", "Allocation de dépenses d'un fonctionnaire municipal", "70", "Line70", "$" },
            { "Indian (exempt income) – Employment", "Indien (revenu exonéré) – Emploi", "71", "Line71", "$" },
            { "Workers' compensation benefits repaid to the employer", "Indemnités pour accidents du travail remboursées à l'employeur", "77", "Line77", "$" },
            { "Fishers – Gross income", "Pêcheurs – Revenus bruts", "78", "Line78", "$" },
            { "Fishers – Net partnership amount", "Pêcheurs – Montant net du partenaire", "79", "Line79", "$" },
            { "Fishers – Shareperson amount", "Pêcheurs – Montant du pêcheur à part", "80", "Line80", "$" },
            { "Placement or employment agency workers", "Travailleurs d'une agence de placement", "81", "Line81", "$" },
            { "Public transit pass", "Laissez-passer de transport en commun", "84", "Line84", "$" },
            { "Employee-paid premiums for private health services plans", "Primes payées par l'employé à un régime privé d'assurance-maladie", "85", "Line85", "$" },
            { "Security options cash-out", "Options d'achat de titres – paiement en espèces", "86", "Line86", "$" },
            { "Emergency services volunteer exempt amount", "Montant exonéré – volontaire des services d'urgence", "87", "Line87", "$" } };

        public static string[,] T4ADef = {
            { "T4A Slip", "Feuillet T4A", "T4A", "UserT4A", "" },
            { "Pension or superannuation", "Prestations de retraite ou autres pensions", "16", "Line16", "$" },
            { "Lump-sum payments", "Paiements forfaitaires", "18", "Line18", "$" },
            { "Self-employed commissions", "Commissions d'un travail indépendant", "20", "Line20", "$" },
            { "Income tax deducted", "Impôt sur le revenu retenu", "22", "Line22", "$" },
            { "Annuities", "Rentes", "24", "Line24", "$" },
            { "Eligible retiring allowances", "Allocations de retraite admissibles", "26", "Line26", "$" },
            { "Non-eligible retiring allowances", "Allocations de retraite non admissibles", "27", "Line27", "$" },
            { "Other income", "Autres revenus", "28", "Line28", "$" },
            { "Patronage allocations", "Répartitions selon l'apport commercial", "30", "Line30", "$" },
            { "Registered pension plan contributions (past service)", "Cotisations à un RPA (services passés)", "32", "Line32", "$" },
            { "Pension adjustment", "Facteur d'équivalence", "34", "Line34", "$" },
            { "RESP accumulated income payments", "Paiements de revenu accumulé d'un REEE", "40", "Line40", "$" },
            { "RESP educational assistance payments", "Paiements d'aide aux études d'un REEE", "42", "Line42", "$" },
            { "Charitable donations", "Dons de bienfaisance", "46", "Line46", "$" },
            { "Fees for services", "Honoraires ou autres sommes pour services rendus", "48", "Line48", "$" },
            { "Research grants", "Subventions de recherche", "104", "Line104", "$" },
            { "Scholarships, bursaries, fellowships and prizes", "Bourses d'études, de perfectionnement, d'entretien et récompenses", "105", "Line105", "$" },
            { "Death benefits", "Prestations consécutives au décès", "106", "Line106", "$" },
            { "Wage loss replacement plan", "Régime d'assurance-salaire", "107", "Line107", "$" },
            { "Periodic payments from an unregistered plan", "Paiements périodiques d'un régime de pension non agréé", "109", "Line109", "$" },
            { "Loan benefits", "Avantages relatifs aux prêts", "117", "Line117", "$" },
            { "Medical premium benefits", "Avantages relatifs aux primes d'assurance médicale", "118", "Line118", "$" },
            { "Premiums paid to a group term life insurance plan", "Primes d'assurance-vie collective temporaire", "119", "Line119", "$" },
            { "Payments from a revoked DPSP", "Paiements d'un RPDB dont l'agrément est retiré", "123", "Line123", "$" },
            { "Disability benefits paid out of a superannuation or pension plan", "Prestations d'invalidité versées par un régime de pension", "125", "Line125", "$" },
            { "Veterans' benefits", "Allocations aux anciens combattants", "127", "Line127", "$" },
            { "Tax-deferred cooperative share", "Part de coopérative à imposition différée", "129", "Line129", "$" },
            { "Apprenticeship incentive or completion grant", "Subvention incitative aux apprentis ou à l'achèvement de la formation d'apprenti", "130", "Line130", "$" },
            { "Registered disability savings plan", "Régime enregistré d'épargne-invalidité", "131", "Line131", "$" },
            { "Wage Earner Protection Program", "Programme de protection des salariés", "132", "Line132", "$" },
            { "Variable pension benefits", "Prestations de pension variables", "133", "Line133", "$" },
            { "Tax-Free Savings Account taxable amount", "Montant imposable d'un compte d'épargne libre d'impôt", "134", "Line134", "$" },
            { "Recipient-paid premiums for private health services plans", "Primes payées par le bénéficiaire à un régime privé d'assurance-maladie", "135", "Line135", "$" },
            { "Labour adjustment benefits", "Prestations d'adaptation pour les travailleurs", "150", "Line150", "$" },
            { "Supplementary unemployment benefit plan", "Régime de prestations supplémentaires de chômage", "152", "Line152", "$" },
            { "Cash award or prize from payer", "Prix en argent ou récompense du payeur", "154", "Line154", "$" },
            { "Bankruptcy settlement", "Règlement de faillite", "156", "Line156", "$" },
            { "PRPP payments", "Paiements d'un RPAC", "194", "Line194", "$" } };

        public static string[,] T4EDef = {
            { "T4E Slip", "Feuillet T4E", "T4E", "UserT4E", "" },
            { "Repayment rate", "Taux de remboursement", "7", "Line7", "%" },
            { "Total benefits paid", "Total des prestations payées", "14", "Line14", "$" },
            { "Regular and other benefits paid", "Prestations régulières et autres prestations payées", "15", "Line15", "$" },
            { "Employment benefits and support measures", "Prestations d'emploi et mesures de soutien", "17", "Line17", "$" },
            { "Tax-exempt benefits", "Prestations exonérées d'impôt", "18", "Line18", "$" },
            { "Taxable tuition assistance", "Aide imposable pour frais de scolarité", "20", "Line20", "$" },
            { "Non-taxable tuition assistance", "Aide non imposable pour frais de scolarité", "21", "Line21", "$" },
            { "Income tax deducted", "Impôt sur le revenu retenu", "22", "Line22", "$" },
            { "Quebec income tax deducted", "Impôt du Québec retenu", "23", "Line23", "$" },
            { "Non-resident tax deducted", "Impôt des non-résidents retenu", "24", "Line24", "$" },
            { "Repayment of overpayment", "Remboursement d'un versement excédentaire", "26", "Line26", "$" },
            { "Reversal of income tax deducted", "Annulation de l'impôt retenu", "27", "Line27", "$" },
            { "Benefit repayment", "Remboursement des prestations", "30", "Line30", "$" },
            { "Amount paid to the Consolidated Revenue Fund", "Montant versé au Trésor", "33", "Line33", "$" },
            { "Provincial parental insurance plan benefits", "Prestations d'un régime provincial d'assurance parentale", "36", "Line36", "$" } };

        public static string[,] T4AOASDef = {
            { "T4A(OAS) Slip", "Feuillet T4A(OAS)", "T4AOAS", "UserT4AOAS", "" },
            { "Taxable pension paid", "Pension imposable payée", "18", "Line18", "$" },
            { "Gross pension paid", "Pension brute payée", "19", "Line19", "$" },
            { "Overpayment recovered", "Paiement en trop recouvré", "20", "Line20", "$" },
            { "Net supplements paid", "Suppléments nets payés", "21", "Line21", "$" },
            { "Income tax deducted", "Impôt sur le revenu retenu", "22", "Line22", "$" },
            { "Quebec income tax deducted", "Impôt du Québec retenu", "23", "Line23", "$" } };

        public static string[,] T4APDef = {
            { "T4A(P) Slip", "Feuillet T4A(P)", "T4AP", "UserT4AP", "" },
            { "Retirement benefit", "Prestation de retraite", "14", "Line14", "$" },
            { "Survivor benefit", "Prestation de survivant", "15", "Line15", "$" },
            { "Disability benefit", "Prestation d'invalidité", "16", "Line16", "$" },
            { "Child benefit", "Prestation d'enfant", "17", "Line17", "$" },
            { "Death benefit", "Prestation de décès", "18", "Line18", "$" },
            { "Post-retirement benefit", "Prestation après-retraite", "19", "Line19", "$" },
            { "Taxable CPP/QPP benefits", "Prestations imposables du RPC/RRQ", "20", "Line20", "$" },
            { "Number of months for disability", "Nombre de mois – invalidité", "21", "Line21", "i" },
            { "Income tax deducted", "Impôt sur le revenu retenu", "22", "Line22", "$" },
            { "Number of months for retirement", "Nombre de mois – retraite", "23", "Line23", "i" } };

        public static string[,] T4RSPDef = {
            { "T4RSP Slip", "Feuillet T4RSP", "T4RSP", "UserT4RSP", "" },
            { "Annuity payments", "Paiements de rente", "16", "Line16", "$" },
            { "Refund of premiums to spouse or common-law partner", "Remboursement de primes à l'époux ou conjoint de fait", "18", "Line18", "$" },
            { "Refund of excess contributions", "Remboursement des cotisations excédentaires", "20", "Line20", "$" },
            { "Withdrawal and commutation payments", "Retraits et paiements de conversion", "22", "Line22", "$" },
            { "Spouse or common-law partner contributor", "Époux ou conjoint de fait cotisant", "24", "Line24", "b" },
            { "LLP withdrawal", "Retrait REEP", "25", "Line25", "$" },
            { "Amounts deemed received on deregistration", "Montants réputés reçus au retrait de l'enregistrement", "26", "Line26", "$" },
            { "HBP withdrawal", "Retrait RAP", "27", "Line27", "$" },
            { "Other income or deductions", "Autres revenus ou déductions", "28", "Line28", "$" },
            { "Income tax deducted", "Impôt sur le revenu retenu", "30", "Line30", "$" },
            { "Amounts deemed received on death", "Montants réputés reçus au décès", "34", "Line34", "$" },
            { "Transfers on breakdown of marriage or common-law partnership", "Transferts lors de la rupture du mariage ou de l'union de fait", "35", "Line35", "$" } };

        public static string[,] T4RIFDef = {
            { "T4RIF Slip", "Feuillet T4RIF", "T4RIF", "UserT4RIF", "" },
            { "Taxable amounts", "Montants imposables", "16", "Line16", "$" },
            { "Amounts deemed received on death", "Montants réputés reçus au décès", "18", "Line18", "$" },
            { "Amounts deemed received on deregistration", "Montants réputés reçus au retrait de l'enregistrement", "20", "Line20", "$" },
            { "Other income or deductions", "Autres revenus ou déductions", "22", "Line22", "$" },
            { "Excess amount", "Montant excédentaire", "24", "Line24", "$" },
            { "Income tax deducted", "Impôt sur le revenu retenu", "28", "Line28", "$" } };

        public static string[,] T5Def = {
            { "T5 Slip", "Feuillet T5", "T5", "T5", "" },
            { "Actual amount of dividends other than eligible dividends", "Montant réel des dividendes autres que déterminés", "10", "Line10", "$" },
            { "Taxable amount of dividends other than eligible dividends", "Montant imposable des dividendes autres que déterminés", "11", "Line11", "$" },
            { "Dividend tax credit for dividends other than eligible dividends", "Crédit d'impôt pour dividendes autres que déterminés", "12", "Line12", "$" },
            { "Interest from Canadian sources", "Intérêts de source canadienne", "13", "Line13", "$" },
            { "Other income from Canadian sources", "Autres revenus de source canadienne", "14", "Line14", "$" },
            { "Foreign income", "Revenus étrangers", "15", "Line15", "$" },
            { "Foreign tax paid", "Impôt étranger payé", "16", "Line16", "$" },
            { "Royalties from Canadian sources", "Redevances de source canadienne", "17", "Line17", "$" },
            { "Capital gains dividends", "Dividendes sur gains en capital", "18", "Line18", "$" },
            { "Accrued income: Annuities", "Revenu accumulé : rentes", "19", "Line19", "$" },
            { "Actual amount of eligible dividends", "Montant réel des dividendes déterminés", "24", "Line24", "$" },
            { "Taxable amount of eligible dividends", "Montant imposable des dividendes déterminés", "25", "Line25", "$" },
            { "Dividend tax credit for eligible dividends", "Crédit d'impôt pour dividendes déterminés", "26", "Line26", "$" } };

        public static string[,] T5007Def = {
            { "T5007 Slip", "Feuillet T5007", "T5007", "UserT5007", "" },
            { "Workers' compensation benefits", "Indemnités pour accidents du travail", "10", "Line10", "$" },
            { "Social assistance payments", "Prestations d'assistance sociale", "11", "Line11", "$" } };

        public static string[,] T5008Def = {
            { "T5008 Slip", "Feuillet T5008", "T5008", "T5008", "" },
            { "Quantity of securities", "Quantité de titres", "16", "Line16", "d" },
            { "Identification of securities", "Désignation des titres", "17", "Line17", "T" },
            { "Face value", "Valeur nominale", "19", "Line19", "$" },
            { "Cost or book value", "Coût ou valeur comptable", "20", "Line20", "$" },
            { "Proceeds of disposition or settlement amount", "Produit de disposition ou montant du règlement", "21", "Line21", "$" } };

        public static string[,] T3Def = {
            { "T3 Slip", "Feuillet T3", "T3", "UserT3", "" },
            { "Capital gains", "Gains en capital", "21", "Line21", "$" },
            { "Lump-sum pension benefits", "Prestations de pension forfaitaires", "22", "Line22", "$" },
            { "Actual amount of dividends other than eligible dividends", "Montant réel des dividendes autres que déterminés", "23", "Line23", "$" },
            { "Foreign business income", "Revenu étranger tiré d'une entreprise", "24", "Line24", "$" },
            { "Foreign non-business income", "Revenu étranger non tiré d'une entreprise", "25", "Line25", "$" },
            { "Other income", "Autres revenus", "26", "Line26", "$" },
            { "Capital gains eligible for deduction", "Gains en capital admissibles pour la déduction", "30", "Line30", "$" },
            { "Pension income that qualifies for the pension income amount", "Revenu de pension donnant droit au montant pour revenu de pension", "31", "Line31", "$" },
            { "Taxable amount of dividends other than eligible dividends", "Montant imposable des dividendes autres que déterminés", "32", "Line32", "$" },
            { "Foreign business income tax paid", "Impôt étranger payé sur le revenu tiré d'une entreprise", "33", "Line33", "$" },
            { "Foreign non-business income tax paid", "Impôt étranger payé sur le revenu non tiré d'une entreprise", "34", "Line34", "$" },
            { "Eligible death benefits", "Prestations de décès admissibles", "35", "Line35", "$" },
            { "Insurance segregated fund capital losses", "Pertes en capital d'un fonds réservé", "37", "Line37", "$" },
            { "Part XII.2 tax credit", "Crédit d'impôt de la partie XII.2", "38", "Line38", "$" },
            { "Dividend tax credit for dividends other than eligible dividends", "Crédit d'impôt pour dividendes autres que déterminés", "39", "Line39", "$" },
            { "Investment tax credit", "Crédit d'impôt à l'investissement", "41", "Line41", "$" },
            { "Amount resulting in cost base adjustment", "Montant donnant lieu à un rajustement du coût", "42", "Line42", "$" },
            { "Actual amount of eligible dividends", "Montant réel des dividendes déterminés", "49", "Line49", "$" },
            { "Taxable amount of eligible dividends", "Montant imposable des dividendes déterminés", "50", "Line50", "$" },
            { "Dividend tax credit for eligible dividends", "Crédit d'impôt pour dividendes déterminés", "51", "Line51", "$" } };

        public static string[,] T1204Def = {
            { "T1204 Slip", "Feuillet T1204", "T1204", "T1204", "" },
            { "Payer's name", "Nom du payeur", "", "PayName", "T" },
            { "Service fees", "Paiements de services", "82", "Line82", "$" },
            { "Mixed services and goods", "Paiements mixtes de services et de biens", "84", "Line84", "$" } };

        public static string[,] RentAssitDef = {
            { "Manitoba Rent Assist benefits", "Allocations selon le Programme de l'allocation pour le loyer du Manitoba", "RentAssist", "RentAssist", "" },
            { "Payer's name", "Nom du payeur", "", "PayName", "T" },
            { "Manitoba shelter benefit", "Allocation de logement du Manitoba", "", "MSB", "$" } };

        public static string[,] PRPPDef = {
            { "PRPP contribution receipt", "Reçu de cotisation RPAC", "PRPP", "PRPP", "" },
            { "Contract number", "Numéro de contrat", "", "CtNum", "T" },
            { "Employee contributions – current year", "Cotisations de l'employé – année courante", "", "EC_acy", "$" },
            { "Employee contributions from tax-exempt income – current year", "Cotisations de l'employé d'un revenu exonéré – année courante", "", "EC_excy", "$" },
            { "Employee contributions – prior year", "Cotisations de l'employé – année précédente", "", "EC_apy", "$" },
            { "Employee contributions from tax-exempt income – prior year", "Cotisations de l'employé d'un revenu exonéré – année précédente", "", "EC_expy", "$" },
            { "Employer contributions", "Cotisations de l'employeur", "", "EC_cm", "$" } };

        public static string[,] RC62Def = {
            { "RC62 Slip", "Feuillet RC62", "RC62", "RC62", "" },
            { "Universal child care benefit paid", "Prestation universelle pour la garde d'enfants payée", "10", "Line10", "$" },
            { "Universal child care benefit repaid", "Prestation universelle pour la garde d'enfants remboursée", "12", "Line12", "$" } };

        public static string[,] T2202Def = {
            { "T2202 Slip", "Feuillet T2202", "T2202", "T2202", "" },
            { "Eligible tuition fees", "Frais de scolarité admissibles", "A", "LineA", "$" },
            { "Number of months – part-time", "Nombre de mois – temps partiel", "B", "LineB", "i" },
            { "Number of months – full-time", "Nombre de mois – temps plein", "C", "LineC", "i" } };

        public static string[,] RL1Def = {
            { "RL-1 Slip", "Relevé 1", "RL1", "RL1", "" },
            { "Employment income", "Revenus d'emploi", "A", "LineA", "$" },
            { "QPP contributions", "Cotisation au RRQ", "B", "LineB", "$" },
            { "EI premiums", "Cotisation à l'assurance emploi", "C", "LineC", "$" },
            { "RPP contributions", "Cotisation à un RPA", "D", "LineD", "$" },
            { "Québec income tax withheld", "Impôt du Québec retenu", "E", "LineE", "$" },
            { "Union dues", "Cotisation syndicale", "F", "LineF", "$" },
            { "Pensionable salary under the QPP", "Salaire admissible au RRQ", "G", "LineG", "$" },
            { "QPIP premiums", "Cotisation au RQAP", "H", "LineH", "$" },
            { "Salary eligible for QPIP", "Salaire admissible au RQAP", "I", "LineI", "$" },
            { "Private health services plan", "Régime privé d'assurance maladie", "J", "LineJ", "$" },
            { "Trips made by a resident of a designated remote area", "Voyages (région éloignée)", "K", "LineK", "$" },
            { "Other benefits", "Autres avantages", "L", "LineL", "$" },
            { "Commissions", "Commissions", "M", "LineM", "$" },
            { "Charitable donations", "Dons de bienfaisance", "N", "LineN", "$" },
            { "Other income", "Autres revenus", "O", "LineO", "B$" },
            { "Multi-employer insurance plan", "Régime d'assurance interentreprises", "P", "LineP", "$" },
            { "Meals and lodging", "Nourriture et logement", "V", "LineV", "$" },
            { "Motor vehicle", "Véhicule à moteur", "W", "LineW", "$" } };

        // The slip pages of the return, in slip tree order, and the relevés.
        static string[][,] TslipDefs = { T4Def, RC62Def, T4ADef, T4EDef, T4RSPDef, T4RIFDef, T4AOASDef, T4APDef, T5Def, T5007Def, T5008Def, T3Def, T2202Def };
        static string[][,] RLDefs = { RL1Def };

        public static void AddTslipPrintInfo(ZenleRexDynamicFormMgr frm, TaxEngineManager engine)
        {
            AddPrintInfo(frm, engine, TslipDefs);
        }

        public static void AddTslipPrintInfo_QC(ZenleRexDynamicFormMgr frm, TaxEngineManager engine)
        {
            AddPrintInfo(frm, engine, RLDefs);
        }

        /// <summary>
        /// Lays out slip index of the kind tslip (for example "T4" or "RL1") with every box bound
        /// to the return. A kind with no definition adds no page.
        /// </summary>
        public static void AddTslipDisplayInfo(ZenleRexDynamicFormMgr frm, TaxEngineManager engine, string tslip, int index)
        {
            string[,] def = Array.Find(TslipDefs, d => d[0, 2] == tslip) ?? Array.Find(RLDefs, d => d[0, 2] == tslip);
            if (def == null) return;
            TslipInfoCollection col = new TslipInfoCollection();
            for (int i = 1; i < def.GetLength(0); i++)
                col.Add(new TslipInfo(def[i, 0], def[i, 1], def[i, 2], def[0, 3], def[i, 3], def[i, 4], index));
            frm.AddTslipInfoForDisplay(def[0, 0], def[0, 1], tslip + "[" + (index + 1).ToString() + "]", col);
        }

        /// <summary>
        /// Prints every slip of the return that has a box filled, with only its filled boxes. The
        /// title goes before the first slip of each kind; a box counts as filled by the same rules
        /// as the preview: a non-zero number, a non-empty text other than "0", or a yes.
        /// </summary>
        static void AddPrintInfo(ZenleRexDynamicFormMgr frm, TaxEngineManager engine, string[][,] defs)
        {
            foreach (string[,] def in defs)
            {
                bool first = true;
                int rows = engine.RowCount(def[0, 3]);
                for (int r = 0; r < rows; r++)
                {
                    TslipInfoCollection col = new TslipInfoCollection();
                    for (int i = 1; i < def.GetLength(0); i++)
                        if (IsFilled(engine.GetData(def[0, 3], def[i, 3], r), def[i, 4]))
                            col.Add(new TslipInfo(def[i, 0], def[i, 1], def[i, 2], def[0, 3], def[i, 3], def[i, 4], r));
                    if (col.Count == 0) continue;
                    frm.AddTslipInfo(first ? def[0, 0] : "", first ? def[0, 1] : "", def[0, 2] + "[" + (r + 1).ToString() + "]", col);
                    first = false;
                }
            }
        }

        static bool IsFilled(object val, string type)
        {
            if (val == null || val is DBNull) return false;
            if (val is string)
                return type == "b" ? ((string)val).StartsWith("Y") : ((string)val).Length > 0 && !val.Equals("0");
            return Convert.ToDouble(val) != 0d;
        }
    }
}
