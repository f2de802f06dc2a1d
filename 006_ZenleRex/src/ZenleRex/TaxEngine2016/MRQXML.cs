using System.Xml;
using System.Xml.Serialization;

// The Quebec TP-1D declaration built by QuebecTaxProcessor, TP80Processor, TP128Processor and the
// T2124/T2042 processors. Only the root is in the ted namespace; the elements below it are
// unqualified, and a class serialized on its own keeps its class name as root element, which
// AddNode and the XPath lookups rely on. The Informations_financieres blocks (and TP1D_Conjoint)
// get elements named by the QCNetfileDS tables at run time, which Any keeps. Members that the code
// sets only in some cases and that have no ...Specified flag are nullable and written only when set;
// C1Specified and F9917Specified are set by the XmlSerializer when AddNode or DeserializeObject read
// the element back.
namespace ZenleRex.TaxEngine.MRQXML
{
    [XmlType(Namespace = "")]
    [XmlRoot("TP-1D", Namespace = "http://www.revenuquebec.ca/T3")]
    public class TP1D
    {
        public TP1DTransmission Transmission;
        public TP1DDeclaration Declaration;
    }

    public class TP1DTransmission
    {
        public string NoTransm;
        public string DateTransm;
        public string HeureTransm;
    }

    public class TP1DDeclaration
    {
        [XmlAttribute] public string noSeqDecl;
        public TP1DDeclarationInfoDeclaration InfoDeclaration;
        public TP1DDeclarationFormulaire_TP1D Formulaire_TP1D;
    }

    public class TP1DDeclarationInfoDeclaration
    {
        public TP1DDeclarationInfoDeclarationNoControleDecl NoControleDecl;
        public string NoSerieLogcl;
        public string IdPartenaire;
        public string CodeCertification;
        public string IdProduit;
        public string NoVersionLogcl;
    }

    public class TP1DDeclarationInfoDeclarationNoControleDecl
    {
        public string NoPrep;
    }

    public class TP1DDeclarationFormulaire_TP1D
    {
        public TP1DDeclarationFormulaire_TP1DTP1D_Particulier TP1D_Particulier;
        public TP1DDeclarationFormulaire_TP1DTP1D_Conjoint TP1D_Conjoint;
        public TP1DDeclarationFormulaire_TP1DTP1D_Enfant_designe TP1D_Enfant_designe;
        [XmlElement("TP1D_Enfant_admissible")] public TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible[] TP1D_Enfant_admissible;
        [XmlElement("TP1D_Enfant_frais_garde")] public TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde[] TP1D_Enfant_frais_garde;
        [XmlElement("TP1D_Enfant_mineur")] public TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur[] TP1D_Enfant_mineur;
        [XmlElement("TP1D_Enfant_majeur")] public TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur[] TP1D_Enfant_majeur;
        [XmlElement("TP1D_Autres_personnes_charge")] public TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge[] TP1D_Autres_personnes_charge;
        [XmlElement("TP1D_Frais_scolarite_transferes")] public TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes[] TP1D_Frais_scolarite_transferes;
        public TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_examen TP1D_Frais_scolarite_examen;
        [XmlElement("TP1D_Transfert_enfant_majeur_post")] public TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post[] TP1D_Transfert_enfant_majeur_post;
        [XmlElement("TP1D_Aidant_naturel")] public TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel[] TP1D_Aidant_naturel;
        [XmlElement("TP1D_Enfants_subventionnes_annexe_i")] public TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i[] TP1D_Enfants_subventionnes_annexe_i;
        [XmlElement("TP1D_Personne_incapacite_significative")] public TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative[] TP1D_Personne_incapacite_significative;
        [XmlElement("TP1D_ExConjoint")] public TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint[] TP1D_ExConjoint;
        [XmlElement("TP1D_Coproprietaires_RenoVert_Formulaire_1")] public TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_1[] TP1D_Coproprietaires_RenoVert_Formulaire_1;
        [XmlElement("TP1D_Entrepreneurs_RenoVert_Formulaire_1")] public TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_1[] TP1D_Entrepreneurs_RenoVert_Formulaire_1;
        [XmlElement("TP1D_Commercants_RenoVert_Formulaire_1")] public TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_1[] TP1D_Commercants_RenoVert_Formulaire_1;
        [XmlElement("TP1D_Coproprietaires_RenoVert_Formulaire_2")] public TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_2[] TP1D_Coproprietaires_RenoVert_Formulaire_2;
        [XmlElement("TP1D_Entrepreneurs_RenoVert_Formulaire_2")] public TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_2[] TP1D_Entrepreneurs_RenoVert_Formulaire_2;
        [XmlElement("TP1D_Commercants_RenoVert_Formulaire_2")] public TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_2[] TP1D_Commercants_RenoVert_Formulaire_2;
        [XmlArrayItem("Federales", typeof(TP1DDeclarationFormulaire_TP1DFederales))]
        [XmlArrayItem("TP_80", typeof(TP1DDeclarationFormulaire_TP1DTP_80))]
        [XmlArrayItem("TP_128", typeof(TP1DDeclarationFormulaire_TP1DTP_128))]
        public object[] Donnees_Financieres_Choisies;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Particulier
    {
        public string TP1;
        public string TP2;
        public indicateur TP3;
        [XmlIgnore] public bool TP3Specified;
        public string TP4;
        public string TP5;
        public string TP6;
        public string TP701;
        public string TP702;
        public string TP703;
        public string TP801;
        public codeProvince TP802;
        public string TP9;
        public string TP10;
        public string TP11;
        public string TP12;
        public string TP13;
        public string TP1801;
        public string TP1802;
        public string TP20;
        public string TP498;
        public string TP499;
        public uint TP4992;
        [XmlIgnore] public bool TP4992Specified;
        public indicateur TP550;
        [XmlIgnore] public bool TP550Specified;
        public indicateur TP551;
        [XmlIgnore] public bool TP551Specified;
        public string TP552;
        public indicateur TP1815;
        [XmlIgnore] public bool TP1815Specified;
        public TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres Informations_financieres;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres
    {
        public indicateur TP4811;
        [XmlIgnore] public bool TP4811Specified;
        public indicateur TP4812;
        [XmlIgnore] public bool TP4812Specified;
        public string TP4813;
        public byte? TP18;
        public bool ShouldSerializeTP18() { return TP18.HasValue; }
        public indicateur F9917;
        [XmlIgnore] public bool F9917Specified;
        [XmlAnyElement] public XmlElement[] Any;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Conjoint
    {
        public string TP31;
        public string TP32;
        public string TP36;
        public string TP37;
        public string TP41;
        public indicateur? TP50;
        public bool ShouldSerializeTP50() { return TP50.HasValue; }
        public string TP52;
        [XmlAnyElement] public XmlElement[] Any;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Enfant_designe
    {
        public string P50;
        public string P501;
        public string P51;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible
    {
        public string C300;
        public string C3001;
        public lienParente C1A;
        public decimal C1;
        [XmlIgnore] public bool C1Specified;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde
    {
        public string C291;
        public string C30;
        public decimal C301;
        public ulong C302;
        [XmlIgnore] public bool C302Specified;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur
    {
        public string A02;
        public string A03;
        public string A04;
        public string A05;
        public lienParente A06;
        public decimal A07;
        public decimal A10;
        [XmlIgnore] public bool A10Specified;
        public decimal A12;
        [XmlIgnore] public bool A12Specified;
        public decimal A16;
        [XmlIgnore] public bool A16Specified;
        public decimal A20;
        [XmlIgnore] public bool A20Specified;
        public decimal A21;
        [XmlIgnore] public bool A21Specified;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur
    {
        public string A23;
        public string A24;
        public string A25;
        public string A26;
        public lienParente A27;
        public decimal A28;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge
    {
        public string A31;
        public string A32;
        public string A33;
        public string A34;
        public lienParente A35;
        [XmlArrayItem("A40", typeof(TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA40))]
        [XmlArrayItem("A42", typeof(TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA42))]
        [XmlArrayItem("A44", typeof(TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA44))]
        [XmlArrayItem("A48", typeof(TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA48))]
        [XmlArrayItem("A52", typeof(TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA52))]
        [XmlArrayItem("A54", typeof(TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA54))]
        public object[] Montant_autre_personne_charge;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA40
    {
        [XmlAttribute] public string ligne;
        [XmlText] public string Value;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA42
    {
        [XmlAttribute] public string ligne;
        [XmlText] public string Value;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA44
    {
        [XmlAttribute] public string ligne;
        [XmlText] public string Value;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA48
    {
        [XmlAttribute] public string ligne;
        [XmlText] public string Value;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA52
    {
        [XmlAttribute] public string ligne;
        [XmlText] public string Value;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA54
    {
        [XmlAttribute] public string ligne;
        [XmlText] public string Value;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes
    {
        public string A60;
        public string A61;
        public string A62;
        public string A63;
        public lienParente? A64;
        public bool ShouldSerializeA64() { return A64.HasValue; }
        public decimal A65;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_examen
    {
        public string T681;
        public string T682;
        public lienParente T684;
        public decimal T68;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post
    {
        public string S201;
        public string S202;
        public lienParente? S204;
        public bool ShouldSerializeS204() { return S204.HasValue; }
        public decimal S20;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel
    {
        public lienParente? H8;
        public bool ShouldSerializeH8() { return H8.HasValue; }
        public string H10;
        public string H12;
        public string H14;
        public string H18;
        public TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge Proche_heberge;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge
    {
        public ushort H24;
        [XmlIgnore] public bool H24Specified;
        public ushort H26;
        [XmlIgnore] public bool H26Specified;
        public ushort H28;
        [XmlIgnore] public bool H28Specified;
        public indicateur? H40;
        public bool ShouldSerializeH40() { return H40.HasValue; }
        public decimal H42;
        [XmlIgnore] public bool H42Specified;
        public decimal H44;
        [XmlIgnore] public bool H44Specified;
        public decimal H46;
        [XmlIgnore] public bool H46Specified;
        public decimal H47;
        [XmlIgnore] public bool H47Specified;
        public decimal H49;
        [XmlIgnore] public bool H49Specified;
        public decimal H50;
        [XmlIgnore] public bool H50Specified;
        public decimal H52;
        [XmlIgnore] public bool H52Specified;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i
    {
        public string I31;
        public string I32;
        public string I34;
        public string I35;
        public string I36;
        public string I37;
        public ushort I40;
        [XmlIgnore] public bool I40Specified;
        public ushort I41;
        [XmlIgnore] public bool I41Specified;
        public ushort I44;
        [XmlIgnore] public bool I44Specified;
        public indicateur I47;
        [XmlIgnore] public bool I47Specified;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative
    {
        public lienParente? O10;
        public bool ShouldSerializeO10() { return O10.HasValue; }
        public string O12;
        public string O14;
        public string O16;
        public string O18;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint
    {
        public string TP241T;
        public string TP2411T;
        public string TP224;
        public decimal TP225;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_1
    {
        public string RV220;
        public string RV230;
        public string RV240;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_2
    {
        public string RV221;
        public string RV231;
        public string RV241;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_1
    {
        public string RV300;
        public string RV310;
        [XmlIgnore] public bool RV310Specified;
        public string RV320;
        public string RV330;
        public string RV340;
        public string RV350;
        [XmlIgnore] public bool RV350Specified;
        public string RV360;
        [XmlIgnore] public bool RV360Specified;
        public string RV3700;
        public string RV3701;
        public string RV3702;
        public string RV3703;
        public string RV3704;
        public string RV3705;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_2
    {
        public string RV301;
        public string RV311;
        [XmlIgnore] public bool RV311Specified;
        public string RV321;
        public string RV331;
        public string RV341;
        public string RV351;
        [XmlIgnore] public bool RV351Specified;
        public string RV361;
        [XmlIgnore] public bool RV361Specified;
        public string RV3710;
        public string RV3711;
        public string RV3712;
        public string RV3713;
        public string RV3714;
        public string RV3715;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_1
    {
        public string RV410;
        public string RV420;
        public string RV430;
        [XmlIgnore] public bool RV430Specified;
        public string RV440;
        [XmlIgnore] public bool RV440Specified;
        public string RV4500;
        public string RV4501;
        public string RV4502;
        public string RV4503;
        public string RV4504;
        public string RV4505;
    }

    public class TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_2
    {
        public string RV411;
        public string RV421;
        public string RV431;
        [XmlIgnore] public bool RV431Specified;
        public string RV441;
        [XmlIgnore] public bool RV441Specified;
        public string RV4510;
        public string RV4511;
        public string RV4512;
        public string RV4513;
        public string RV4514;
        public string RV4515;
    }

    public class TP1DDeclarationFormulaire_TP1DFederales
    {
        public byte DF9002;
        [XmlIgnore] public bool DF9002Specified;
        public string DF9006;
        public uint? DF9007;
        public bool ShouldSerializeDF9007() { return DF9007.HasValue; }
        public string DF9008;
        public string DF9009;
        public string DF900A;
        public codeProvince DF900B;
        public string DF9010;
        public string DF9011;
        public string DF9012;
        public string DF9015;
        public string DF9016;
        public string DF9017;
        [XmlIgnore] public bool DF9017Specified;
        public string DF9018;
        public indicateur? DF9019;
        public bool ShouldSerializeDF9019() { return DF9019.HasValue; }
        public string DF9020;
        public TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres Informations_financieres;
    }

    public class TP1DDeclarationFormulaire_TP1DFederalesInformations_financieres
    {
        [XmlAnyElement] public XmlElement[] Any;
    }

    public class TP1DDeclarationFormulaire_TP1DTP_80
    {
        public byte UG;
        [XmlIgnore] public bool UGSpecified;
        public string U4;
        public string U5;
        public string U121;
        public string U14;
        public string U16;
        public string U18;
        public string U181;
        public codeProvince U19;
        public string U20;
        public string U22;
        public string U24;
        public string U28;
        public string U30;
        public indicateur? U32;
        public bool ShouldSerializeU32() { return U32.HasValue; }
        public uint? U34;
        public bool ShouldSerializeU34() { return U34.HasValue; }
        public decimal U38;
        [XmlIgnore] public bool U38Specified;
        public string U46A;
        public decimal U470;
        [XmlIgnore] public bool U470Specified;
        public decimal U471;
        [XmlIgnore] public bool U471Specified;
        public string U46B;
        public decimal U472;
        [XmlIgnore] public bool U472Specified;
        public decimal U473;
        [XmlIgnore] public bool U473Specified;
        public string U46C;
        public decimal U474;
        [XmlIgnore] public bool U474Specified;
        public decimal U475;
        [XmlIgnore] public bool U475Specified;
        public string U46D;
        public decimal U476;
        [XmlIgnore] public bool U476Specified;
        public decimal U477;
        [XmlIgnore] public bool U477Specified;
        public string U50;
        public TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres Informations_financieres;
    }

    public class TP1DDeclarationFormulaire_TP1DTP_80Informations_financieres
    {
        [XmlAnyElement] public XmlElement[] Any;
    }

    public class TP1DDeclarationFormulaire_TP1DTP_128
    {
        public byte ZG;
        [XmlIgnore] public bool ZGSpecified;
        public string Z6;
        public string Z8;
        public string Z9;
        public string Z16;
        public string Z18;
        public string Z181;
        public codeProvince? Z19;
        public bool ShouldSerializeZ19() { return Z19.HasValue; }
        public string Z20;
        public indicateur? Z32;
        public bool ShouldSerializeZ32() { return Z32.HasValue; }
        public indicateur? Z33;
        public bool ShouldSerializeZ33() { return Z33.HasValue; }
        public ushort Z34;
        [XmlIgnore] public bool Z34Specified;
        public decimal Z36;
        [XmlIgnore] public bool Z36Specified;
        public decimal Z38;
        [XmlIgnore] public bool Z38Specified;
        public string Z40;
        public string Z50;
        public decimal Z51;
        [XmlIgnore] public bool Z51Specified;
        public string Z55;
        public decimal Z56;
        [XmlIgnore] public bool Z56Specified;
        public string Z60;
        public decimal Z61;
        [XmlIgnore] public bool Z61Specified;
        public string Z65;
        public decimal Z66;
        [XmlIgnore] public bool Z66Specified;
        public TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres Informations_financieres;
    }

    public class TP1DDeclarationFormulaire_TP1DTP_128Informations_financieres
    {
        [XmlAnyElement] public XmlElement[] Any;
    }

    public enum indicateur { [XmlEnum("1")] Item1 }

    public enum lienParente
    {
        [XmlEnum("0")] Item0,
        [XmlEnum("1")] Item1,
        [XmlEnum("2")] Item2,
        [XmlEnum("3")] Item3,
        [XmlEnum("4")] Item4,
        [XmlEnum("5")] Item5,
        [XmlEnum("7")] Item7,
        [XmlEnum("8")] Item8,
    }

    public enum codeProvince { AB, BC, MB, NB, NL, NS, NT, NU, ON, PE, QC, SK, YT }
}
