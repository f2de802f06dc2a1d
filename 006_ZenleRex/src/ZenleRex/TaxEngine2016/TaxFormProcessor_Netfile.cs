/*
 * Builds a T1 return object graph from the user's tax data, serializes it, and, when a file name
 * is given, validates the XML and writes it to that file. GenXMLNetFile first prepares the federal
 * and provincial support-field tables and works out identifiers such as the SIN and software ID.
 * It then fills the filer envelope, but only for non-Netfile versions. Next come taxpayer,
 * residence, spouse, program, bankruptcy or death data, then return lines and selected financial
 * data records. Return lines gather in one ArrayList that is passed to WriteXMLNetfileTable. A
 * single index is threaded by ref through every producer of selected financial data.
 */
using System;
using System.IO;
using System.Data;
using System.Xml.Schema;
using System.Xml.Serialization;




using System.Collections;
using System.Xml.Serialization;


using System.Collections;
using ZenleRex.TaxEngine.CRAXML;
using System.Text;

namespace ZenleRex.TaxEngine
{
	/// <summary>
	/// Summary description for TaxFormProcessor_Netfile.
	/// </summary>
	public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
	{





        #region NetFile Gen sub routine
        /// <summary>
        /// Builds the whole return on every call. Only a non-null fileName triggers schema
        /// validation and the file write. When isRefile is true it picks the refile software ID,
        /// sets the amended indicator and, for non-NORMAL versions, adds survey answers. progress
        /// may be null, because every NewStep call is guarded. Errors in serializing, validating or
        /// writing are rethrown with an "XMLERROR:" prefix. Errors while building the object graph
        /// pass through without that prefix.
        /// </summary>
        private void GenXMLNetFile(String fileName,bool isRefile,NetfileProgress progress)
        {
            // Stays null for the NORMAL product version and is read from the first EfileInfo row
            // for every other version. The non-Netfile block below reads its DCN, T183E1, PCM and
            // POM columns.
            TaxDataRep.EfileInfoRow efileInfoRow = null;

            InitSnapShot();

            bool onFrench = TaxApplication.taxFormLanguage == TaxFormLanguage.FR;
            if (TaxApplication.ProductVersion != ProductVersionType.NORMAL)
                efileInfoRow = (TaxDataRep.EfileInfoRow)engMgr.DataCache.EfileInfo.Rows[0];
            // The reset runs before both tables register their fields, and the GenIfSupportField
            // checks further down run only after both calls.
            ResetSupportFieldSet();
            DataTable fedNetFileTable = GetFedNetFileTable();
            DataTable provNetFileTable = GetProvNetFileTable();
            SetSupportFieldForTable(fedNetFileTable);
            SetSupportFieldForTable(provNetFileTable);

                  #region get data element
            #region General Information
            // An eight-character SIN that starts with 1 or 3 gets a leading zero, so "12345678"
            // becomes "012345678". Other eight-character values and all other lengths pass through
            // unchanged.
            string SIN = Convert.ToString(userInfo.SIN).TrimEnd();
            if (SIN.Length == 8)
            {
                if (SIN.StartsWith("1") || SIN.StartsWith("3"))
                    SIN = "0" + SIN;
            }

            String sSysDate = DateTime.Now.ToString("yyyyMMdd");
            String sSysTim = DateTime.Now.ToString("HHmm");

            #region EFILER NUMBER
            // Default filer number, replaced by the configured TaxApplication.eFilerNumber for
            // every product version except NORMAL.
            String EFILER_NUMBER = "B6671";
            if (TaxApplication.ProductVersion != ProductVersionType.NORMAL)
            {
                EFILER_NUMBER = TaxApplication.eFilerNumber;
            }
            #endregion




            #region softerware id
            // Software ID is chosen in order: the default, then the Mac value, then the
            // EFILE/EFILE_PLUS pair. The EFILE test comes last, so on those versions it overrides
            // the Mac value, using the refile variant when isRefile is true.
            String XMLSoftwareID = "106G";
            if (_isMac)
                XMLSoftwareID = "111G";

            if (TaxApplication.ProductVersion == ZenleRex.TaxEngine.ProductVersionType.EFILE || TaxApplication.ProductVersion == ZenleRex.TaxEngine.ProductVersionType.EFILE_PLUS)
            {
                if (isRefile)
                    XMLSoftwareID = "106R";
                else
                    XMLSoftwareID = "106F";
            }
            #endregion

            #endregion
            #region About DCN AND operator PASSWORD

            // netFile is only created for EFILE and EFILE_PLUS, and it is the object serialized
            // for those versions. t1Return is always created and is shared by both envelopes.
            ZenleRex.TaxEngine.CRAXML.EfileType netFile = null;

            ZenleRex.TaxEngine.CRAXML.T1ReturnType t1Return=new ZenleRex.TaxEngine.CRAXML.T1ReturnType();
            // The filer envelope block runs only for versions that are not Netfile. efileData is
            // attached to netFile only when netFile was created above.
            if ((!TaxApplication.IsProductVersionNetfile))
            {
                if (TaxApplication.ProductVersion == ZenleRex.TaxEngine.ProductVersionType.EFILE || TaxApplication.ProductVersion == ZenleRex.TaxEngine.ProductVersionType.EFILE_PLUS)
                {
                    netFile = new ZenleRex.TaxEngine.CRAXML.EfileType();
                    netFile.T1Return = t1Return;
                }
                ZenleRex.TaxEngine.CRAXML.EfileDataType efileData = new ZenleRex.TaxEngine.CRAXML.EfileDataType();
                if (netFile != null)
                    netFile.EfileData = efileData;

                efileData.DocumentControlNumber = new ZenleRex.TaxEngine.CRAXML.DocumentControlNumberType();
                efileData.DocumentControlNumber.TaxPreparerEfilerNumber = EFILER_NUMBER;
                // The stored DCN is used only when it is present and exactly eight characters
                // long. Otherwise the application-level DCN_Number2 fills the control number.
                if (!efileInfoRow.IsDCNNull() && efileInfoRow.DCN.Length == 8)
                {
                    efileData.DocumentControlNumber.TaxPreparerReturnControlNumber = efileInfoRow.DCN;
                }
                else
                {
                    efileData.DocumentControlNumber.TaxPreparerReturnControlNumber = TaxApplication.DCN_Number2;
                }

                // A non-zero T183E1 turns the authorization indicator on. The expiry date is added
                // only for values 1 or 2, and only when the stored date string is eight
                // characters, the length ToXmlDate receives everywhere in this method.
                if (!efileInfoRow.IsT183E1Null() && efileInfoRow.T183E1 != 0)
                {
                    efileData.TaxPreparerAuthorizationIndicator = "1";
                    efileData.TaxPreparerAuthorizationIndicatorSpecified = true;
                    //Yes I am requesting authorization , T183E_DT 
                    if (efileInfoRow.T183E1 == 1 || efileInfoRow.T183E1 == 2)
                    {
                        // Y or C , require to ask T183E_DT
                        String T183E_DT = GetString("EfileInfo","T183E_DT");
  
                        if (T183E_DT.Length == 8)
                        {
                            efileData.TaxPreparerAuthorizationExpiryDate = ToXmlDate(T183E_DT);
                            efileData.TaxPreparerAuthorizationExpiryDateSpecified = true;
                        }
                    }
                }
                else
                {
                    // Setting the Specified flags to false makes XmlSerializer leave those
                    // optional elements out of the output entirely.
                    efileData.TaxPreparerAuthorizationIndicatorSpecified = false;
                    efileData.TaxPreparerAuthorizationExpiryDateSpecified = false;
                }
                // NOA retrieval authorization is emitted only when the T183 NOA answer begins with
                // "Y". When it does not, the indicator is left unset and unspecified.
                if (GetString("T183", "NOA").StartsWith("Y"))
                {
                    efileData.EfilerNOARetrievalAuthorizationIndicator = "1";
                    efileData.EfilerNOARetrievalAuthorizationIndicatorSpecified = true;
                }

                // The contact code defaults to "3". PCM replaces it only when PCM is a single
                // character other than "0". Example: PCM "2" maps to Item2, a null PCM or "0"
                // gives Item3, and "5" matches no case, leaving the property at its default value.
                String TXPRPC = "3";
                if (!efileInfoRow.IsPCMNull() && efileInfoRow.PCM.Length == 1 && (!efileInfoRow.PCM.Equals("0")))
                    TXPRPC = efileInfoRow.PCM;

                switch (TXPRPC)
                {
                    case "1": efileData.TaxPreparerPreAssessmentReviewContactCode = ZenleRex.TaxEngine.CRAXML.TaxPreparerPreAssessmentReviewContactCode.Item1; break;
                    case "2": efileData.TaxPreparerPreAssessmentReviewContactCode = ZenleRex.TaxEngine.CRAXML.TaxPreparerPreAssessmentReviewContactCode.Item2; break;
                    case "3": efileData.TaxPreparerPreAssessmentReviewContactCode = ZenleRex.TaxEngine.CRAXML.TaxPreparerPreAssessmentReviewContactCode.Item3; break;
                }

                // Same rule as the pre-assessment code, applied to POM for the post-assessment
                // contact code.
                String TXPREV = "3";
                if (!efileInfoRow.IsPOMNull() && efileInfoRow.POM.Length == 1 && (!efileInfoRow.POM.Equals("0")))
                    TXPREV = efileInfoRow.POM;

                switch (TXPREV)
                {
                    case "1": efileData.TaxPreparerPostAssessmentReviewContactCode = ZenleRex.TaxEngine.CRAXML.TaxPreparerPostAssessmentReviewContactCode.Item1; break;
                    case "2": efileData.TaxPreparerPostAssessmentReviewContactCode = ZenleRex.TaxEngine.CRAXML.TaxPreparerPostAssessmentReviewContactCode.Item2; break;
                    case "3": efileData.TaxPreparerPostAssessmentReviewContactCode = ZenleRex.TaxEngine.CRAXML.TaxPreparerPostAssessmentReviewContactCode.Item3; break;
                }

                //discounter
                //8 digit
                if (!TaxApplication.IsProductVersionNetfile && Nzero(GetValue("RC71", "L6507")) && TaxApplication.EfileSettings.DiscounterNumber.Length == 8)
                {
                    efileData.DiscounterRegistrationNumber = TaxApplication.EfileSettings.DiscounterNumber;
                }
                if (!TaxApplication.IsProductVersionNetfile)
                    efileData.PasswordID = TaxApplication.eFilerPassword;
            }

            #endregion

            #region Fill SoftVersion
                // These two fields are set for every version. They land inside the envelope chosen
                // at serialization time.
                t1Return.SoftwareID = XMLSoftwareID;
                t1Return.SoftwareRevisionDate = ToXmlDate(ReleaseDate);
                
            #endregion

            #region Amend filing indicator
                if (isRefile)
                {
                    t1Return.AmendedTaxReturnIndicator = "1";
                    t1Return.AmendedTaxReturnIndicatorSpecified = true;
                }

                // The multiple-tax-year indicator depends on the Netfile MYtax answer starting
                // with "Y". A null MYtax is checked first, so it never throws here.
                if (!Netfile.IsMYtaxNull() && Netfile.MYtax.StartsWith("Y"))
                {
                    t1Return.MultipleTaxYearReturnIndicator = "1";
                    t1Return.MultipleTaxYearReturnIndicatorSpecified = true;
                }
            #endregion
            #endregion
            #region Taxpayer data
                ZenleRex.TaxEngine.CRAXML.TaxpayerDataType TaxpayerData1 = new ZenleRex.TaxEngine.CRAXML.TaxpayerDataType();
                t1Return.TaxpayerData = TaxpayerData1;
            #region main info
            // Birth date and marital status come from the user record and the XmlMaritalStatus
            // property. The SIN is the padded value worked out at the start of the method.
            TaxpayerData1.TaxpayerBasicData = new ZenleRex.TaxEngine.CRAXML.IndividualBasicDataType();
            TaxpayerData1.TaxpayerBasicData.TaxpayerBirthDate = ToXmlDate(userInfo.DateOfBirth);
            TaxpayerData1.TaxpayerBasicData.TaxpayerMaritalStatusCode = XmlMaritalStatus;
            
            TaxpayerData1.TaxpayerBasicData.TaxpayerSocialInsuranceNumber = SIN; ;
            // The deadline indicator is 1 only when the spouse answer is exactly "SpouseSelfEmpl"
            // and IsNetfileMaried is true. Every other case, including a null answer, writes 0.
            if (IsNetfileMaried && !userInfo.IsSpouseSelfEmployedNull() && userInfo.SpouseSelfEmployed.Equals("SpouseSelfEmpl"))
            {
                TaxpayerData1.TaxpayerBasicData.SelfEmployedSpouseDeadlineIndicator = 1;
            }
            else
            {
                TaxpayerData1.TaxpayerBasicData.SelfEmployedSpouseDeadlineIndicator = 0;
            }



            TaxpayerData1.TaxpayerBasicData.TaxYear = TaxEngineManager.TAX_YEARST;
            TaxpayerData1.TaxpayerContactData = new ZenleRex.TaxEngine.CRAXML.IndividualContactDataType();
            // "English" casts to enum ordinal 0 and any other language string casts to ordinal 1,
            // so this relies on the declared order of CorrespondenceLanguageCode.
            TaxpayerData1.TaxpayerContactData.CorrespondenceLanguageCode = (ZenleRex.TaxEngine.CRAXML.CorrespondenceLanguageCode)(userInfo.Language.Equals("English") ? 0 : 1);

            TaxpayerData1.TaxpayerContactData.AlternateAddressAuthorizationCode = ZenleRex.TaxEngine.CRAXML.AlternateAddressAuthorizationCode.Item00;

            if (TaxApplication.ProductVersion != ProductVersionType.NORMAL)
            {
                // The answer "NA" is treated the same as a "Y..." answer and gives Item2. Anything
                // else, including an empty string, gives Item1. The indicator is emitted only for
                // non-NORMAL versions.
                String NameChange = GetString("UserInfo", "NameChanged");
                if (NameChange.StartsWith("Y") || NameChange.Equals("NA"))
                    TaxpayerData1.TaxpayerContactData.NameChangeIndicator = ZenleRex.TaxEngine.CRAXML.NameChangeIndicator.Item2;
                else
                    TaxpayerData1.TaxpayerContactData.NameChangeIndicator = ZenleRex.TaxEngine.CRAXML.NameChangeIndicator.Item1;

                TaxpayerData1.TaxpayerContactData.NameChangeIndicatorSpecified = true;
            }

            if ((TaxApplication.ProductVersion != ProductVersionType.NORMAL) && isRefile)
            {
                String SurvQ1 = engMgr.GetString("T183", "SurvQ1");
                String SurvQ2 = engMgr.GetString("T183", "SurvQ2");
                String SurvQ3 = engMgr.GetString("T183", "SurvQ3");
                String SurvQ4 = engMgr.GetString("T183", "SurvQ4");
                String SurvQ5 = engMgr.GetString("T183", "SurvQ5");

                // The survey array is sized by the total character count of the five answers. For
                // example, answers "1" and "23" with the rest empty give an array of 3.
                int len = SurvQ1.Length + SurvQ2.Length + SurvQ3.Length + SurvQ4.Length + SurvQ5.Length;
                if (len != 0)
                {

                    // index is passed by ref, so each AddSurveyData call continues where the
                    // previous one stopped. The last argument labels the question number.
                    t1Return.SurveyData = new SurveyType[len];
                    int index = 0;
                    if (SurvQ1.Length != 0)
                        this.AddSurveyData(SurvQ1, t1Return.SurveyData, ref index, "1");
                    if (SurvQ2.Length != 0)
                        this.AddSurveyData(SurvQ2, t1Return.SurveyData, ref index, "2");
                    if (SurvQ3.Length != 0)
                        this.AddSurveyData(SurvQ3, t1Return.SurveyData, ref index, "3");
                    if (SurvQ4.Length != 0)
                        this.AddSurveyData(SurvQ4, t1Return.SurveyData, ref index, "4");
                    if (SurvQ5.Length != 0)
                        this.AddSurveyData(SurvQ5, t1Return.SurveyData, ref index, "5");

                }
            }
            //new specification , A10 is optional
            TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress = new ZenleRex.TaxEngine.CRAXML.MailingAddressType();



            string co = "";
            // The care-of text is first limited to 26 characters. Then the four case variants of
            // "C/O" are removed without trimming, so "C/O Unit Office" becomes " Unit Office".
            if ((!userInfo.IsCareOfNull()) && userInfo.CareOf.Length > 0)
            {
                co = MakeValidAddress(userInfo.CareOf, 26);
                co = co.Replace("C/O", "");
                co = co.Replace("c/o", "");
                co = co.Replace("C/o", "");
                co = co.Replace("c/O", "");
            }

            // The mailing address object is assigned again here. Everything below fills this
            // instance, and the care-of line is added only when the cleaned text is non-empty.
            TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress = new ZenleRex.TaxEngine.CRAXML.MailingAddressType();
            if (co.Length != 0)
            {
                TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress.AddressCareOfLineText = new ZenleRex.TaxEngine.CRAXML.AddressCareOfLineText();
                TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress.AddressCareOfLineText.Value = MakeValidAddress(co);
            }
            TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress = new ZenleRex.TaxEngine.CRAXML.CanadianMailingAddressType();
            TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressMunicipalityName=new ZenleRex.TaxEngine.CRAXML.AddressMunicipalityName();
            // The city is limited to 50 characters through MakeValidAddress. The postal code is
            // copied as stored, with no reformatting.
            TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressMunicipalityName.Value = MakeValidAddress(userInfo.City,50);
            TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressPostalCode = userInfo.PostalCode;
            TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressStreetText = new ZenleRex.TaxEngine.CRAXML.AddressStreetText();
            TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressProvinceCode = XmlProvCode(userInfo.ProvTerr);
            // The street line comes from the TaxpayerAddress property, not directly from a user
            // field.
            TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressStreetText.Value = TaxpayerAddress;
            
            #region  Name
            TaxpayerData1.TaxpayerContactData.TaxpayerName = new ZenleRex.TaxEngine.CRAXML.CompleteIndividualNameType();

            TaxpayerData1.TaxpayerContactData.TaxpayerName.FamilyName = new ZenleRex.TaxEngine.CRAXML.FamilyName1();
            TaxpayerData1.TaxpayerContactData.TaxpayerName.GivenName = new ZenleRex.TaxEngine.CRAXML.GivenName1();

            // Names are filled only for non-NORMAL versions. For NORMAL the FamilyName and
            // GivenName objects exist but their Value stays unset.
            if (TaxApplication.ProductVersion != ProductVersionType.NORMAL)
            {

                TaxpayerData1.TaxpayerContactData.TaxpayerName.FamilyName.Value = userInfo.LastName;
                TaxpayerData1.TaxpayerContactData.TaxpayerName.GivenName.Value = userInfo.FirstName;
            }
            #endregion

            // A "Y..." answer gives "1", exactly "No" gives "2", and any other value leaves the
            // indicator untouched.
            if (!userInfo.IsAdrChNull())
            {
                if (userInfo.AdrCh.StartsWith("Y"))
                {
                    TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress.HomeAddressSameAsMailingAddressIndicator = "1";
                }
                else if (userInfo.AdrCh.Equals("No"))
                {
                    TaxpayerData1.TaxpayerContactData.TaxpayerMailingAddress.HomeAddressSameAsMailingAddressIndicator = "2";
                }
            }
           
            

            TaxpayerData1.TaxpayerResidenceData = new ZenleRex.TaxEngine.CRAXML.IndividualResidenceDataType();
            // llicho holds a three-state answer: "0" means not answered, "1" means yes (text
            // starting with "Y"), and "2" means exactly "No". The question is read only for NT,
            // NL, YT and BC.
            String llicho = "0";
            string llichoText;

            if (ProvSymbol.Equals("NT") || ProvSymbol.Equals("NL") || ProvSymbol.Equals("YT")
                || ProvSymbol.Equals("BC"))
            {
                llichoText = GetString("UserInfo", "Tlicho");
                if (llichoText.StartsWith("Y"))
                {
                    llicho = "1";
                }
                else if (llichoText.Equals("No"))
                {
                    llicho = "2";
                }
            }

            if (!llicho.Equals("0"))
            {
                if (ProvSymbol.Equals("NL"))
                {
                    //Yes =1         constant
                    // No  =2
                    TaxpayerData1.TaxpayerResidenceData.AboriginalLandResidenceIndicator = (ZenleRex.TaxEngine.CRAXML.AboriginalLandResidenceIndicator)(llicho.Equals("1") ? 0 : 1);
                    // For these enums a "1" answer casts to ordinal 0 and a "2" answer casts to
                    // ordinal 1, so the yes/no mapping depends on the enum member order.
                    TaxpayerData1.TaxpayerResidenceData.AboriginalLandResidenceIndicatorSpecified = true;
                }
                else if (ProvSymbol.Equals("YT") || ProvSymbol.Equals("BC"))
                {
                    // For YT and BC the first answer feeds the aboriginal-land indicator. llicho
                    // is then reset and reused for the Tlicho2 answer, which drives the First
                    // Nation identification indicator.
                    TaxpayerData1.TaxpayerResidenceData.AboriginalLandResidenceIndicator = (ZenleRex.TaxEngine.CRAXML.AboriginalLandResidenceIndicator)(llicho.Equals("1") ? 0 : 1);
                    TaxpayerData1.TaxpayerResidenceData.AboriginalLandResidenceIndicatorSpecified = true;
                    string s = GetString("UserInfo", "Tlicho2");
                    llicho = "0";
                    if (s.StartsWith("Y"))
                    {
                        //Yes
                        llicho = "1";
                    }
                    else if (s.Equals("No"))
                    {
                        //No
                        llicho = "2";
                    }
                    if (!llicho.Equals("0"))
                    {
                        TaxpayerData1.TaxpayerResidenceData.FirstNationIdentificationIndicator = (ZenleRex.TaxEngine.CRAXML.FirstNationIdentificationIndicator)(llicho.Equals("1") ? 0 : 1);
                        TaxpayerData1.TaxpayerResidenceData.FirstNationIdentificationIndicatorSpecified = true;
                    }
                }
                else if (ProvSymbol.Equals("NT"))
                {
                    // NT uses three separate answers. Tlicho drives the Tlicho-land indicator,
                    // Tlicho2 the Deline-land indicator, and FirstNationId the identification
                    // indicator. llicho is reset to "0" before each read, so an unanswered
                    // question never inherits the previous answer.
                    TaxpayerData1.TaxpayerResidenceData.TlichoLandResidenceIndicator = (ZenleRex.TaxEngine.CRAXML.TlichoLandResidenceIndicator)(llicho.Equals("1") ? 0 : 1);
                    TaxpayerData1.TaxpayerResidenceData.TlichoLandResidenceIndicatorSpecified = true;
                    string s = GetString("UserInfo", "Tlicho2");
                    llicho = "0";
                    if (s.StartsWith("Y"))
                    {
                        //Yes
                        llicho = "1";
                    }
                    else if (s.Equals("No"))
                    {
                        //No
                        llicho = "2";
                    }
                    if (!llicho.Equals("0"))
                    {
                        TaxpayerData1.TaxpayerResidenceData.DelineLandResidenceIndicator = (ZenleRex.TaxEngine.CRAXML.DelineLandResidenceIndicator)(llicho.Equals("1") ? 0 : 1);
                        TaxpayerData1.TaxpayerResidenceData.DelineLandResidenceIndicatorSpecified = true;
                    }

                    llicho = "0";
                    llichoText = GetString("UserInfo", "FirstNationId");
                    if (llichoText.StartsWith("Y"))
                    {
                        //Yes
                        llicho = "1";
                    }
                    else if (llichoText.Equals("No"))
                    {
                        //No
                        llicho = "2";
                    }
                    if (!llicho.Equals("0"))
                    {
                        TaxpayerData1.TaxpayerResidenceData.FirstNationIdentificationIndicator = (ZenleRex.TaxEngine.CRAXML.FirstNationIdentificationIndicator)(llicho.Equals("1") ? 0 : 1);
                        TaxpayerData1.TaxpayerResidenceData.FirstNationIdentificationIndicatorSpecified = true;
                    }
                }
            }

            // The current residence province is emitted only when the resolved symbol is exactly
            // two characters after trimming.
            string p = ProvicialSymbol(GetString(userInfo, "ResCur")).Trim();
            if (p.Length == 2)
            {
                TaxpayerData1.TaxpayerResidenceData.TaxpayerCurrentResidenceProvinceCode = XmlProvCode(p);
                TaxpayerData1.TaxpayerResidenceData.TaxpayerCurrentResidenceProvinceCodeSpecified = true;
            }
            p = ProvicialSymbol(GetString(userInfo, "ResDec31")).Trim();

            // The year-end residence province is assigned without any length check, so XmlProvCode
            // receives whatever the ResDec31 lookup produced, empty strings included.
            TaxpayerData1.TaxpayerResidenceData.TaxpayerYearEndResidenceProvinceCode = XmlProvCode(p);
            #region  phone and email
            // The home phone is used when it has ten characters, otherwise the work phone. A
            // ten-character value splits into area code and local number, so "6135551234" gives
            // "613" and "5551234". When neither number has ten characters, no phone element is
            // created.
            string s1 = GetString(userInfo, "PhoneHome");
            if (s1.Length != 10)
                s1 = GetString(userInfo, "PhoneWork");
            if (s1.Length == 10)
            {
                TaxpayerData1.TaxpayerContactData.TaxpayerHomeTelephoneNumber = new ZenleRex.TaxEngine.CRAXML.NorthAmericanTelephoneNumberType();
                TaxpayerData1.TaxpayerContactData.TaxpayerHomeTelephoneNumber.TelephoneAreaCode = s1.Substring(0, 3);
                TaxpayerData1.TaxpayerContactData.TaxpayerHomeTelephoneNumber.TelephoneLocalNumber = s1.Substring(3);
            }

            // Email is sent only when it is longer than four characters. Shorter values are
            // dropped without a warning.
            s1 = GetString(userInfo, "Email");
            if (s1.Length > 4)
            {
                TaxpayerData1.TaxpayerContactData.TaxpayerEmailAddress = s1;
            }
            #endregion
            //for YT only
            if (ProvSymbol.Equals("YT"))
            {
                // Only a five-character FirstNationId is considered. Specified is set first, and
                // the default case clears it, so a five-character code outside the listed set is
                // omitted instead of being sent with a default enum value.
                string YukonFirstNationsSettlementNumber = GetString(userInfo, "FirstNationId");
                if (YukonFirstNationsSettlementNumber.Length == 5)
                {
                    TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumberSpecified = true;
                    switch (YukonFirstNationsSettlementNumber)
                    {
                        case "11001": TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine.CRAXML.YukonFirstNationsSettlementNumber.Item11001; break;
                        case "11002": TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine.CRAXML.YukonFirstNationsSettlementNumber.Item11002; break;
                        case "11003": TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine.CRAXML.YukonFirstNationsSettlementNumber.Item11003; break;
                        case "11004": TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine.CRAXML.YukonFirstNationsSettlementNumber.Item11004; break;
                        case "11006": TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine.CRAXML.YukonFirstNationsSettlementNumber.Item11006; break;
                        case "11007": TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine.CRAXML.YukonFirstNationsSettlementNumber.Item11007; break;
                        case "11009": TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine.CRAXML.YukonFirstNationsSettlementNumber.Item11009; break;
                        case "11010": TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine.CRAXML.YukonFirstNationsSettlementNumber.Item11010; break;
                        case "11011": TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine.CRAXML.YukonFirstNationsSettlementNumber.Item11011; break;
                        case "11012": TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine.CRAXML.YukonFirstNationsSettlementNumber.Item11012; break;
                        case "11013": TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine.CRAXML.YukonFirstNationsSettlementNumber.Item11013; break;
                        default: TaxpayerData1.TaxpayerResidenceData.YukonFirstNationsSettlementNumberSpecified = false; break;
                    }
                }

            }
            


            //for allberta movedate to date
            if (!userInfo.IsMovDtNull() && userInfo.MovDt.Length == 8)
            {
                // The province-of-residence effective date requires an eight-character MovDt. Any
                // other length leaves the date unspecified.
                TaxpayerData1.TaxpayerResidenceData.ProvinceOfResidenceEffectiveDate = ToXmlDate(userInfo.MovDt);
                TaxpayerData1.TaxpayerResidenceData.ProvinceOfResidenceEffectiveDateSpecified = true;
            }
            if (!userInfo.IsEntryDateNull() && userInfo.EntryDate.Length == 4)
            {
                // The four-character EntryDate is appended to TAX_YEARST to form the
                // eight-character string that ToXmlDate expects.
                TaxpayerData1.TaxpayerResidenceData.ImmigrantEntryDate = ToXmlDate(TaxEngineManager.TAX_YEARST + userInfo.EntryDate);
                TaxpayerData1.TaxpayerResidenceData.ImmigrantEntryDateSpecified = true;
            }
            
            // Each flag becomes true only when its Netfile line is 1 and GenIfSupportField accepts
            // that line number. This relies on the support-field set prepared at the start of the
            // method.
            bool L5522_2 = false;
            bool L5773_2 = false;
            if (Netfile.L5522 == 1)
            {
                L5522_2 = GenIfSupportField(5522);
            }
            if (Netfile.L5773 == 1)
            {
                L5773_2 = GenIfSupportField(5773);
            }


            // Spouse data is built for marital status "1" or "2", for status "3" when the L5522_2
            // answer starts with "Y", or when either support flag above is true.
            if ((userInfo.MaritalStatus.Equals("1") || userInfo.MaritalStatus.Equals("2") || 
                (userInfo.MaritalStatus.Equals("3") && GetString(Netfile, "L5522_2").StartsWith("Y"))) 
                || L5773_2 || L5522_2)
            {
                //only need to fill in this spouse data only if marital status is married/CL or spouse is dependent
                TaxpayerData1.TaxpayerSpouseData = new ZenleRex.TaxEngine.CRAXML.IndividualSpouseDataType();
               
                // The spouse SIN gets the same leading-zero rule as the taxpayer's. After that,
                // any length other than nine becomes nine zeros, so an empty SIN is sent as
                // "000000000" and "34567890" as "034567890".
                String s = Convert.ToString(userInfo.SpouseSIN);
                if (s.Length == 8)
                {
                    if (s.StartsWith("1") || s.StartsWith("3"))
                        s = "0" + s;
                }

                if (s.Length != 9)
                {
                    s = "000000000";
                }
                TaxpayerData1.TaxpayerSpouseData.SpouseSocialInsuranceNumber = s;

                // A non-empty spouse given name is cut or space-padded to exactly four characters:
                // "Robert" becomes "Robe" and "Al" becomes "Al  ". An empty name leaves
                // SpouseGivenName unset.
                String sp1 = MakeValidName(GetString(userInfo, "SpouseFirstName"));

                //overlength need to crop
                if (sp1.Length > 0)
                {
                    if (sp1.Length > 4)
                        sp1 = sp1.Substring(0, 4);
                    else if (sp1.Length == 0)
                        sp1 = " ";
                    else
                        sp1 = sp1.PadRight(4);

                    TaxpayerData1.TaxpayerSpouseData.SpouseGivenName = new ZenleRex.TaxEngine.CRAXML.SpouseGivenName();
                    TaxpayerData1.TaxpayerSpouseData.SpouseGivenName.Value = sp1;
                }

                if ((int)userInfo.SpouceNetIncome != 0)
                {
                    if ((Netfile.L5773 != 1 || L5522_2))
                        TaxpayerData1.TaxpayerSpouseData.SpouseNetIncomeAmount = Convert.ToString((int)userInfo.SpouceNetIncome);
                }

                if ((int)userInfo.SpouceUCCB != 0)
                {
                    if (Netfile.L5773 != 1 || L5522_2)
                        TaxpayerData1.TaxpayerSpouseData.SpouseUniversalChildCareBenefitAmount = Convert.ToString((int)userInfo.SpouceUCCB);
                }

                if ((int)userInfo.SpouceUCCR != 0)
                {
                    if ((Netfile.L5773 != 1 || L5522_2))
                        TaxpayerData1.TaxpayerSpouseData.SpouseUniversalChildCareRepaymentAmount = Convert.ToString((int)userInfo.SpouceUCCR);
                }
            }

            #region For a.  PTC and RC.
            // Citizenship is set only for the exact answers "CitYes" and "CitNo". The Elections
            // Canada flag is marked specified up front and cleared when the answer is neither
            // "ElectYes" nor "ElectNo".
            t1Return.RelatedProgramData = new ZenleRex.TaxEngine.CRAXML.RelatedProgramDataType();
            if (GetString(userInfo, "Citizen").Equals("CitYes"))
                t1Return.RelatedProgramData.CanadianCitizenshipIndicator = ZenleRex.TaxEngine.CRAXML.CanadianCitizenshipIndicator.Item1;
            else if (GetString(userInfo, "Citizen").Equals("CitNo"))
                t1Return.RelatedProgramData.CanadianCitizenshipIndicator = ZenleRex.TaxEngine.CRAXML.CanadianCitizenshipIndicator.Item2;
            t1Return.RelatedProgramData.ElectionsCanadaAuthorizationIndicatorSpecified = true;
            if (GetString(userInfo, "ElectionsCanada").Equals("ElectNo"))
                t1Return.RelatedProgramData.ElectionsCanadaAuthorizationIndicator = ZenleRex.TaxEngine.CRAXML.ElectionsCanadaAuthorizationIndicator.Item02;
            else if (GetString(userInfo, "ElectionsCanada").Equals("ElectYes"))
                t1Return.RelatedProgramData.ElectionsCanadaAuthorizationIndicator = ZenleRex.TaxEngine.CRAXML.ElectionsCanadaAuthorizationIndicator.Item01;
            else
                t1Return.RelatedProgramData.ElectionsCanadaAuthorizationIndicatorSpecified = false;
            #endregion

            //Bankruptcy and deceased
            if (TaxApplication.ProductVersion != ProductVersionType.NORMAL)
            {
                // Bankruptcy is checked first, so a return flagged both bankrupt and deceased
                // carries only bankruptcy data. Neither block runs for the NORMAL version.
                if (engMgr.IsBankrupt)
                {

                    t1Return.BankruptcyData = new ZenleRex.TaxEngine.CRAXML.BankruptcyDataType();
                    t1Return.BankruptcyData.BankruptcyIndicator = 1;
                    // Post-bankruptcy income is truncated to an int before conversion. The
                    // adjusted amount is always sent as "0".
                    t1Return.BankruptcyData.PostBankruptcyNetIncomeAmount = Convert.ToString((int)userInfo.PostBankruptInc);

                    t1Return.BankruptcyData.PostBankruptcyAdjustedNetIncomeAmount = "0";
                    
                }
                else if (engMgr.IsDead)
                {
                    t1Return.DeceasedData = new ZenleRex.TaxEngine.CRAXML.DeceasedDataType();
                    t1Return.DeceasedData.DeceasedIndicator = 1;
                    t1Return.DeceasedData.DeathDateSpecified = true;
                    // The death date falls back to "00000000" when it is missing or not eight
                    // characters. DeathDateSpecified stays true in both cases.
                    String DOD1 = "00000000";
                    if (!userInfo.IsDateOfDeathNull() && userInfo.DateOfDeath.Length == 8)
                        DOD1 = userInfo.DateOfDeath;
                    t1Return.DeceasedData.DeathDate = ToXmlDate(DOD1);
                }
                
            }
            #endregion
            #endregion
                #region Return line
                ArrayList returnLineList = new ArrayList();

                // For MB, asterisks are stripped from the stored L6084N value, so "12*34" is saved
                // as "1234". Notifications are turned off during the write, and the previous
                // setting is restored in the finally block even if SetData throws.
                if (ProvSymbol.Equals("MB"))
                {
                    bool disableNotification = engMgr.DisableNotification;
                    try
                    {
                        engMgr.DisableNotification = true;
                        String l6084N = GetString("MBT1005", "L6084N");
                        if (l6084N.Length != 0 && l6084N.Contains("*"))
                            engMgr.SetData("MBT1005", "L6084N", l6084N.Replace("*", ""));
                    }
                    finally
                    {
                        engMgr.DisableNotification = disableNotification;
                    }
                }

                //266 foreign property
                if (userIncome.ForeignProperty.Equals("ForeignPropYes"))
                    returnLineList.Add(RTLineN("266", 1));
                else
                    returnLineList.Add(RTLineN("266", 2));


                //true for third party billing
                if (TaxApplication.IsProductVersionNetfile)
                    returnLineList.Add(RTLineN("490", 2));
                else if (Nzero(GetValue("RC71", "L6507")))
                    returnLineList.Add(RTLineN("490", 3));
                else if (this.IsChecked(Netfile, "L490"))
                    returnLineList.Add(RTLineN("490", 2));
                else
                    returnLineList.Add(RTLineN("490", 1));

                if (GetString(Netfile, "L487").StartsWith("Y"))
                    returnLineList.Add(RTLineN("487", 1));

                String sw = GetString(Netfile, "L9906");
                if (sw.StartsWith("Y"))
                    returnLineList.Add(RTLineN("9906", 7));

                sw = GetString(Netfile, "L9905");
                if (sw.StartsWith("Y"))
                    returnLineList.Add(RTLineN("9905", 7));

                if (this.NoIncome)
                    returnLineList.Add(RTLineN("9915", 7));

                if (progress != null)
                    progress.NewStep();
                if (this.IsMaried)
                {
                    sw = GetString(userInfo, "SpouseNoInc");
                    if (sw.StartsWith("Y") && Zero((int)userInfo.SpouceNetIncome))
                    {
                        if (NzeroDol(this.userFederalTax.Line303) || _isMariedNo5522)
                        {
                            returnLineList.Add(RTLineN("9918", 7));
                        }
                    }
                }
                
                WriteXMLNetfileTable(returnLineList, fedNetFileTable);
                #region LINE 81

                int line81 = (int)GetMultiValue("T4", "Line81");
                int line84 = (int)(this.userIncome.Line162 + this.userIncome.Line164 + this.userIncome.Line166 + this.userIncome.Line168 + this.userIncome.Line170);

                if (line81 != 0 && line81 == line84 && Zero(Netfile.L371))
                {
                    returnLineList.Add(RTLineN("371", 1));
                }
                else if (ProvSymbol.Equals("QC"))
                {
                    if (Nzero(GetValue("FS10", "L379")) && Zero(Netfile.L371) && !this.ZeroDol(userFederalTax.Line310))
                    {
                        returnLineList.Add(RTLineN("371", 1));
                    }
                }
                #endregion

                TaxDataRep.T1170Row schT1170 = (TaxDataRep.T1170Row)engMgr.DataCache.T1170.Rows[rowId];
                #region capital Gain
                if (Nzero(schT1170.L6822) && Zero(GetValue("UserCapitalGain", "Line132")))
                {
                    returnLineList.Add(RTLineN("132", 1));
                    returnLineList.Add(RTLineN("131", 1));
                }
                #endregion

                #region capital Gain
                if (Nzero(schT1170.L6824) && Zero(GetValue("UserSchedule3", "Line153")))
                {
                    returnLineList.Add(RTLineN("153", 1));
                    returnLineList.Add(RTLineN("151", 1));
                }
                #endregion

                if (progress != null)
                    progress.NewStep();
                WriteXMLNetfileTable(returnLineList, provNetFileTable);

                if (progress != null)
                    progress.NewStep();
                #region Auto file business
                // Each total sums the matching line across the two multi-instance forms and the
                // single T1163P3 form. The total is truncated by the int cast, so 1234.56 is
                // reported as 1234.
                double costProduct = GetMultiValue("T2124P4", "LineG") + GetMultiValue("T2042P4", "LineG") + GetValue("T1163P3", "LineG");
                double inProduct = GetMultiValue("T2124P4", "LineI") + GetMultiValue("T2042P4", "LineI") + GetValue("T1163P3", "LineI");
                if (NzeroDol(costProduct))
                    returnLineList.Add(RTLineN("9900", (int)costProduct));
                if (NzeroDol(inProduct))
                    returnLineList.Add(RTLineN("9901", (int)inProduct));

                #endregion
                if (TaxApplication.ProductVersion != ProductVersionType.NORMAL)
                {
                    if (Nzero(GetValue("RC71", "L6507")))
                    {
                        // RTLine100 receives the amounts multiplied by 100, so 25.50 is passed as
                        // 2550.
                        returnLineList.Add(RTLine100("6505", userTaxResult.Line484 * 100, "RC71"));
                        returnLineList.Add(RTLine100("6507", GetValue("RC71", "L6507") * 100, "RC71"));

                        // The date is built by joining year, month and day. It is added when any
                        // one part has its expected length, so a partly filled date can still
                        // produce a shorter string.
                        if (GetString("RC71", "L6509Y").Length == 4 || GetString("RC71", "L6509M").Length == 2 || GetString("RC71", "L6509D").Length == 2)
                            returnLineList.Add(RTLine("6509", GetString("RC71", "L6509Y") + GetString("RC71", "L6509M") + GetString("RC71", "L6509D")));
                    }

                #region Directed Deposit
                // Branch, institution and account lines are each added only when their stored
                // string is non-empty. The whole block sits inside the non-NORMAL branch.
                if (HasDirectDeposit())
                {
                    string country;
                    country = GetString("T1DD", "DD_BrNu");
                    if (country.Length != 0)
                        returnLineList.Add(RTLine("460", country));

                    country = GetString("T1DD", "DD_InNu");
                    if (country.Length != 0)
                        returnLineList.Add(RTLine("461", country));

                    country = GetString("T1DD", "DD_AcNu");
                    if (country.Length != 0)
                        returnLineList.Add(RTLine("462", country));
                }
                #endregion
                }

                #endregion
                #region FSD
                int fsdCount = SFDCount;
                // Selected financial data is skipped entirely for bankrupt returns, even when
                // SFDCount is non-zero.
                if (fsdCount != 0 && (!engMgr.IsBankrupt))
                {
                    // The count is written with a leading "0", so 3 becomes "03" and 12 becomes
                    // "012".
                    t1Return.SelectedFinancialDataRecordCount = "0" + Convert.ToString(fsdCount);
                    t1Return.SelectedFinancialData = new ZenleRex.TaxEngine.CRAXML.SelectedFinancialDataType[fsdCount];
                    int i = 0;
                    // i starts at 0 and advances through GenXMLProfNetfile, then the T777
                    // processors, then the TL2 rows. Every producer writes into the same
                    // fsdCount-sized array in that order.
                    GenXMLProfNetfile(t1Return.SelectedFinancialData, progress, false, ref i );
                    for (int schNo = 0; schNo < 3; schNo++)
                    {
                        // Checks up to three T777 instances. Each one that exists and reports SFD
                        // records takes one slot and one progress step.
                        TaxFormProcessor processor = engMgr.GetProcessor("T777", schNo);
                        if (processor != null && processor.HasSFDRecords)
                        {
                            t1Return.SelectedFinancialData[i] = new ZenleRex.TaxEngine.CRAXML.SelectedFinancialDataType();
                            processor.GenerateXMLNetfileSFD(t1Return.SelectedFinancialData[i], schNo);
                            i++;
                            if (progress != null)
                                progress.NewStep();
                        }
                    }
                    for (int ind = 0; ind < 3 && ind < engMgr.DataCache.TL2.Rows.Count; ind++)
                    {
                        // Any exception raised while handling a TL2 row is caught and discarded,
                        // and the loop continues with the next row.
                        try
                        {
                            TaxDataRep.TL2Row tl2Row = (TaxDataRep.TL2Row)engMgr.DataCache.TL2.Rows[ind];

                            // Counts the non-zero lines first to size the row's ReturnLine array.
                            // For example, non-zero 8523 and 9200 give an array of 2.
                            int tl2SFDCount = 0;
                            if (Nzero(tl2Row.L8523))
                                tl2SFDCount++;
                            if (Nzero(tl2Row.L9200))
                                tl2SFDCount++;

                            if (Nzero(tl2Row.L8528))
                                tl2SFDCount++;

                            if (tl2SFDCount != 0)
                            {
                                MealLodgingExpenseDataType mealLodgingExpenseDataType = new MealLodgingExpenseDataType();
                                mealLodgingExpenseDataType.ReturnLine = new GenericReturnLineType[tl2SFDCount];
                                t1Return.SelectedFinancialData[i] = new SelectedFinancialDataType();
                                t1Return.SelectedFinancialData[i].Item = mealLodgingExpenseDataType;
                                t1Return.SelectedFinancialData[i].ItemElementName = ZenleRex.TaxEngine.CRAXML.ItemChoiceType.MealLodgingExpenseData;

                                // The counter is reset and reused as the write position. Lines are
                                // stored in the order 8523, 8528, 9200, each rounded to two
                                // decimals.
                                tl2SFDCount = 0;
                                i++;

                                if (Nzero(tl2Row.L8523))
                                {
                                    mealLodgingExpenseDataType.ReturnLine[tl2SFDCount] = RTLineTR("8523", Math.Round(tl2Row.L8523, 2), "TL2", ind);
                                    tl2SFDCount++;
                                }
                                if (Nzero(tl2Row.L8528))
                                {
                                    mealLodgingExpenseDataType.ReturnLine[tl2SFDCount] = RTLineTR("8528", Math.Round(tl2Row.L8528, 2), "TL2", ind);
                                    tl2SFDCount++;
                                }
                                if (Nzero(tl2Row.L9200))
                                {
                                    mealLodgingExpenseDataType.ReturnLine[tl2SFDCount] = RTLineTR("9200", Math.Round(tl2Row.L9200, 2), "TL2", ind);

                                }

                            }
                        }
                        catch (Exception)
                        { 
                           
                        }

                    }
                    
                }
                #endregion

                // Copies the list into the array that is serialized. The as cast yields null for
                // any entry that is not a GenericReturnLineType.
                t1Return.ReturnLine = new GenericReturnLineType[returnLineList.Count];
                int j = 0;
                foreach (object obj in returnLineList)
                {
                    ZenleRex.TaxEngine.CRAXML.GenericReturnLineType rtLine = obj as ZenleRex.TaxEngine.CRAXML.GenericReturnLineType;
                    t1Return.ReturnLine[j++] = rtLine;

                }
            try
            {
                // EFILE and EFILE_PLUS serialize the EfileType envelope that wraps the return.
                // Every other version serializes it in the Netfile envelope.
                Object element = TaxApplication.ProductVersion != ZenleRex.TaxEngine.ProductVersionType.EFILE && TaxApplication.ProductVersion != ZenleRex.TaxEngine.ProductVersionType.EFILE_PLUS ? (Object)new NetfileType { T1Return = t1Return } : (Object)netFile;
                // The same ENCODING name is used to serialize the text and to write it to disk, so
                // the declared encoding and the file bytes agree.
                String text = SerializeObjectCRA(element, System.Text.Encoding.GetEncoding(ENCODING));
                
                if (fileName != null)
                {
                    // Validation runs before the FileStream is opened. If it throws, the catch
                    // below wraps the error and the target file is neither created nor truncated.
                    Validate(XmlDoc(text));

                    // FileMode.Create replaces any existing file. FileShare.ReadWrite lets other
                    // readers and writers open it while this write is in progress.
                    StreamWriter writer = new StreamWriter(new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite), System.Text.Encoding.GetEncoding(ENCODING));
                    
                    writer.Write(text);
                    writer.Flush();
                    writer.Close();
                }

            }
            catch(Exception ex)
            {


                // Only the message is carried over. The original exception is not attached as an
                // inner exception, so its type and stack trace are lost.
                throw new Exception("XMLERROR:" + ex.Message);
            }

        }
        #endregion

    }


	










}
