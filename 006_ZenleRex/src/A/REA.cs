/*
 * Builds a CRA T1 return as an object graph of the ZenleRex.TaxEngine2016.CRAXML types, serializes
 * it to XML and, when a path is given, writes it to a file. EL reads taxpayer, spouse and
 * residence fields from KP, WP, AP and the R.DM tables through helpers such as TB, BB and MXP, and
 * fills TaxpayerData, RelatedProgramData and the optional bankruptcy, deceased and survey
 * sections. It collects generic return lines in an ArrayList, which is copied into
 * t1Return.ReturnLine at the end. When SSO.VP is ZSO.K or ZSO.A, efile is what gets serialized;
 * when SSO.WP is also false, efile wraps t1Return together with preparer EfileData. XB is called
 * with the tables from APP and MPP at two set points while lines are collected, and progress.P
 * marks each stage when a progress object is supplied.
 */
using System;
using System.Collections;
using System.Data;

namespace A {
    public abstract partial class REA : YSO {
        // CRA-XML
        private void EL (string path, bool amended, HFO progress)  {
            // efileInfo is only loaded when SSO.VP is non-zero. The preparer block below
            // checks it for null and falls back to defaults when it was not loaded.
            ZenleRex.TaxEngine2016.TaxDataRep.CMM efileInfo = null;
            EPP ();
            if (SSO.VP != 0) {
                // Only row 0 of EfileInfo is read. The as cast gives null when that row is not a
                // CMM, and every later check treats that the same as a row that was never loaded.
                efileInfo = R.DM.EfileInfo.Rows[0] as ZenleRex.TaxEngine2016.TaxDataRep.CMM;
            }
            YB ();

            // APP and MPP each return a table, and WB is applied to both before any lines exist.
            // Later, XB receives the line list with firstTable after the first group of lines, and
            // with secondTable after the T1170 lines.
            DataTable firstTable = APP ();
            DataTable secondTable = MPP ();
            WB (firstTable);
            WB (secondTable);

            string sin;
            string efilerNumber;
            string softwareId;

            // t1Return is always built. efile exists only in the two e-file modes, and it holds a
            // reference to t1Return, so everything added to t1Return later in this method is still
            // serialized through efile.
            ZenleRex.TaxEngine2016.CRAXML.EfileType efile = null;
            ZenleRex.TaxEngine2016.CRAXML.T1ReturnType t1Return = new ZenleRex.TaxEngine2016.CRAXML.T1ReturnType ();

            // TrimEnd with an empty char array trims trailing white space, exactly as it would
            // with no arguments.
            sin = KP.K.ToString ().TrimEnd (new char[]{});

            // An 8-character value that starts with VEO.K(472) or VEO.K(478) gets VEO.K(206)
            // prepended. Every other length passes through unchanged, so a 7-character value stays
            // 7 characters long.
            if (sin.Length == 8) {
                if (sin.StartsWith(VEO.K(472)) || sin.StartsWith(VEO.K(478))) {
                    sin = VEO.K(206) + sin;
                }
            }

            // The default efiler number is replaced by SSO.OP whenever SSO.VP is non-zero.
            efilerNumber = VEO.K(6570);
            if(SSO.VP != 0) {
                efilerNumber = SSO.OP;
            }

            // Software id precedence runs from the default, to VEO.K(6590) when M is set, to the
            // amended or original value for ZSO.K and ZSO.A. The last matching check wins, so M
            // has no effect in those two modes.
            softwareId = VEO.K(6581);
            if (M) {
                softwareId = VEO.K(6590);
            }
            if (SSO.VP == ZSO.K || SSO.VP == ZSO.A) {
                softwareId = amended ? VEO.K(6608) : VEO.K(6599);
            }

            // The whole preparer block is skipped when SSO.WP is set. EfileData is attached only
            // when efile was created just above.
            if (!SSO.WP) {
                if (SSO.VP == ZSO.K || SSO.VP == ZSO.A) {
                    efile = new ZenleRex.TaxEngine2016.CRAXML.EfileType ();
                    efile.T1Return = t1Return;
                }

                ZenleRex.TaxEngine2016.CRAXML.EfileDataType efileData = new ZenleRex.TaxEngine2016.CRAXML.EfileDataType ();
                if (efile != null) {
                    efile.EfileData = efileData;
                }

                efileData.DocumentControlNumber = new ZenleRex.TaxEngine2016.CRAXML.DocumentControlNumberType();
                efileData.DocumentControlNumber.TaxPreparerEfilerNumber = efilerNumber;
                // The return control number comes from efileInfo.A only when the row exists, NP()
                // is false and A is exactly 8 characters. Every other case, including a
                // 7-character A, falls back to SSO.FP.
                if (efileInfo != null && !efileInfo.NP()) {
                    if (efileInfo.A.Length == 8) {
                        efileData.DocumentControlNumber.TaxPreparerReturnControlNumber = efileInfo.A;
                    } else {
                        efileData.DocumentControlNumber.TaxPreparerReturnControlNumber = SSO.FP;
                    }
                } else {
                    efileData.DocumentControlNumber.TaxPreparerReturnControlNumber = SSO.FP;
                }

                // A non-zero Q sets the authorization indicator. Only Q of 1 or 2 also looks up an
                // expiry date, and that date is emitted only when TB returns exactly 8 characters
                // for OKP. A missing row, UK() true, or Q of 0 sets both Specified flags false, so
                // XmlSerializer omits both elements.
                if (efileInfo != null && !efileInfo.UK()) {
                    if (efileInfo.Q != 0) {
                        efileData.TaxPreparerAuthorizationIndicator = VEO.K(472);
                        efileData.TaxPreparerAuthorizationIndicatorSpecified = true;

                        if (efileInfo.Q == 1 || efileInfo.Q == 2) {
                            string expiryDate = TB(VEO.K(3995), VEO.K(6617));
                            if (expiryDate.Length == 8) {
                                efileData.TaxPreparerAuthorizationExpiryDate = OKP (expiryDate);
                                efileData.TaxPreparerAuthorizationExpiryDateSpecified = true;
                            }
                        }
                    } else {
                        efileData.TaxPreparerAuthorizationIndicatorSpecified = false;
                        efileData.TaxPreparerAuthorizationExpiryDateSpecified = false;
                    }
                }
                else {
                    efileData.TaxPreparerAuthorizationIndicatorSpecified = false;
                    efileData.TaxPreparerAuthorizationExpiryDateSpecified = false;
                }

                // NOA retrieval is flagged only when the TB answer starts with VEO.K(987).
                // Otherwise its Specified flag keeps its default value.
                if(TB(VEO.K(6634), VEO.K(6643)).StartsWith(VEO.K(987))) {
                    efileData.EfilerNOARetrievalAuthorizationIndicator = VEO.K(472);
                    efileData.EfilerNOARetrievalAuthorizationIndicatorSpecified = true;
                }

                // The pre-assessment code defaults to VEO.K(478). It takes efileInfo.XP only when
                // XP is exactly one character other than VEO.K(206). A single character that
                // matches none of the three codes leaves the enum property unassigned.
                string preContact = VEO.K(478);
                if (efileInfo != null && !efileInfo.FK () ) {
                    if (efileInfo.XP.Length == 1) {
                        if (!efileInfo.XP.Equals(VEO.K(206))) {
                            preContact = efileInfo.XP;
                        }
                    }
                }
                if (preContact == VEO.K(472)) {
                    efileData.TaxPreparerPreAssessmentReviewContactCode = ZenleRex.TaxEngine2016.CRAXML.TaxPreparerPreAssessmentReviewContactCode.Item1;
                } else if (preContact == VEO.K(475)) {
                    efileData.TaxPreparerPreAssessmentReviewContactCode = ZenleRex.TaxEngine2016.CRAXML.TaxPreparerPreAssessmentReviewContactCode.Item2;
                } else if (preContact == VEO.K(478)) {
                    efileData.TaxPreparerPreAssessmentReviewContactCode = ZenleRex.TaxEngine2016.CRAXML.TaxPreparerPreAssessmentReviewContactCode.Item3;
                }
                // The post-assessment code follows the same rule, using BK() and efileInfo.PP.
                string postContact = VEO.K(478);
                if (efileInfo != null && !efileInfo.BK () ) {
                    if (efileInfo.PP.Length == 1) {
                        if (!efileInfo.PP.Equals(VEO.K(206))) {
                            postContact = efileInfo.PP;
                        }
                    }
                }
                if (postContact == VEO.K(472)) {
                    efileData.TaxPreparerPostAssessmentReviewContactCode = ZenleRex.TaxEngine2016.CRAXML.TaxPreparerPostAssessmentReviewContactCode.Item1;
                } else if (postContact == VEO.K(475)) {
                    efileData.TaxPreparerPostAssessmentReviewContactCode = ZenleRex.TaxEngine2016.CRAXML.TaxPreparerPostAssessmentReviewContactCode.Item2;
                } else if (postContact == VEO.K(478)) {
                    efileData.TaxPreparerPostAssessmentReviewContactCode = ZenleRex.TaxEngine2016.CRAXML.TaxPreparerPostAssessmentReviewContactCode.Item3;
                }
                // The discounter number is written only when KT holds for this BB value and
                // SSO.O.R is exactly 8 characters. The same KT(BB(...)) test later picks value 3
                // for the VEO.K(6920) line and adds the PKP discounter lines.
                if (KT(BB(VEO.K(416), VEO.K(425)))) {
                    if (SSO.O.R.Length == 8) {
                        efileData.DiscounterRegistrationNumber = SSO.O.R;
                    }
                }
                efileData.PasswordID = SSO.NP;
            }

            t1Return.SoftwareID = softwareId;
            // O goes through OKP, the same converter this method uses on 8-character date strings.
            t1Return.SoftwareRevisionDate = OKP(O);

            if (amended) {
                t1Return.AmendedTaxReturnIndicator = VEO.K(472);
                t1Return.AmendedTaxReturnIndicatorSpecified = true;
            }
            // The multiple-year indicator is set only when WP.KW() is false and WP.DM starts with
            // VEO.K(987).
            if (!WP.KW()) {
                if (WP.DM.StartsWith(VEO.K(987))) {
                    t1Return.MultipleTaxYearReturnIndicator = VEO.K(472);
                    t1Return.MultipleTaxYearReturnIndicatorSpecified = true;
                }
            }

            ZenleRex.TaxEngine2016.CRAXML.TaxpayerDataType taxpayerData = new ZenleRex.TaxEngine2016.CRAXML.TaxpayerDataType ();
            t1Return.TaxpayerData = taxpayerData;

            taxpayerData.TaxpayerBasicData = new ZenleRex.TaxEngine2016.CRAXML.IndividualBasicDataType ();
            taxpayerData.TaxpayerBasicData.TaxpayerBirthDate = OKP(KP.OP);
            taxpayerData.TaxpayerBasicData.TaxpayerMaritalStatusCode = KB;
            taxpayerData.TaxpayerBasicData.TaxpayerSocialInsuranceNumber = sin;
            // SelfEmployedSpouseDeadlineIndicator is One only when OPP holds, KP.KH() is false and
            // KP.UK equals VEO.K(753). The other three paths all write Zero.
            if (OPP) {
                if (!KP.KH ()) {
                    if (KP.UK.Equals(VEO.K(753))) {
                        taxpayerData.TaxpayerBasicData.SelfEmployedSpouseDeadlineIndicator = decimal.One;
                    } else {
                        taxpayerData.TaxpayerBasicData.SelfEmployedSpouseDeadlineIndicator = decimal.Zero;
                    }
                } else {
                    taxpayerData.TaxpayerBasicData.SelfEmployedSpouseDeadlineIndicator = decimal.Zero;
                }
            } else {
                taxpayerData.TaxpayerBasicData.SelfEmployedSpouseDeadlineIndicator = decimal.Zero;
            }
            taxpayerData.TaxpayerBasicData.TaxYear = UFO.A;

            taxpayerData.TaxpayerContactData = new ZenleRex.TaxEngine2016.CRAXML.IndividualContactDataType ();
            // Any KP.VP other than VEO.K(637), including an empty one, selects language code F.
            taxpayerData.TaxpayerContactData.CorrespondenceLanguageCode = KP.VP.Equals(VEO.K(637)) ? ZenleRex.TaxEngine2016.CRAXML.CorrespondenceLanguageCode.E : ZenleRex.TaxEngine2016.CRAXML.CorrespondenceLanguageCode.F;
            taxpayerData.TaxpayerContactData.AlternateAddressAuthorizationCode = ZenleRex.TaxEngine2016.CRAXML.AlternateAddressAuthorizationCode.Item00;

            // NameChangeIndicator is emitted only when SSO.VP is non-zero. It is Item2 when the
            // answer starts with VEO.K(987) or equals VEO.K(6673), and Item1 otherwise, including
            // for an empty answer.
            if (SSO.VP != 0) {
                string nameChange = TB (VEO.K(905), VEO.K(6650));
                if (nameChange.StartsWith(VEO.K(987)) || nameChange.Equals(VEO.K(6673))) {
                    taxpayerData.TaxpayerContactData.NameChangeIndicator = ZenleRex.TaxEngine2016.CRAXML.NameChangeIndicator.Item2;
                } else {
                    taxpayerData.TaxpayerContactData.NameChangeIndicator = ZenleRex.TaxEngine2016.CRAXML.NameChangeIndicator.Item1;
                }
                taxpayerData.TaxpayerContactData.NameChangeIndicatorSpecified = true;
            }

            // Survey data is built only for amended returns, and only when SSO.VP is non-zero.
            if(SSO.VP != 0 && amended) {
                string survey1 = R.BU (VEO.K(6634), VEO.K(6678));
                string survey2 = R.BU (VEO.K(6634), VEO.K(6691));
                string survey3 = R.BU (VEO.K(6634), VEO.K(6704));
                string survey4 = R.BU (VEO.K(6634), VEO.K(6717));
                string survey5 = R.BU (VEO.K(6634), VEO.K(6730));

                // The array length is the sum of the five string lengths. For example, answers of
                // lengths 2, 0, 1, 0 and 0 give 3 slots. OB gets the shared array and surveyIndex
                // by ref, along with a distinct code for each survey. When all five answers are
                // empty, SurveyData stays null.
                int surveyCount = survey1.Length + survey2.Length + survey3.Length + survey4.Length + survey5.Length;
                if (surveyCount != 0) {
                    t1Return.SurveyData = new ZenleRex.TaxEngine2016.CRAXML.SurveyType[surveyCount];
                    int surveyIndex = 0;
                    if (survey1.Length > 0) {
                        OB (survey1, t1Return.SurveyData, ref surveyIndex, VEO.K(472));
                    }
                    if (survey2.Length > 0) {
                        OB (survey2, t1Return.SurveyData, ref surveyIndex, VEO.K(475));
                    }
                    if (survey3.Length > 0) {
                        OB (survey3, t1Return.SurveyData, ref surveyIndex, VEO.K(478));
                    }
                    if (survey4.Length > 0) {
                        OB (survey4, t1Return.SurveyData, ref surveyIndex, VEO.K(1919));
                    }
                    if (survey5.Length > 0) {
                        OB (survey5, t1Return.SurveyData, ref surveyIndex, VEO.K(1927));
                    }
                }
            }

            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress = new ZenleRex.TaxEngine2016.CRAXML.MailingAddressType ();
            // careOf stays empty unless KP.NM() is false and KP.S is non-empty. In that case KP.S
            // goes through VPP with 26, and all occurrences of four VEO.K strings are removed from
            // the result.
            string careOf = "";
            if (!KP.NM ()) {
                if (KP.S.Length > 0) {
                    careOf = VPP (KP.S, 26);
                    careOf = careOf.Replace (VEO.K(6743), "");
                    careOf = careOf.Replace (VEO.K(6750), "");
                    careOf = careOf.Replace (VEO.K(6757), "");
                    careOf = careOf.Replace (VEO.K(6764), "");
                }
            }

            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress = new ZenleRex.TaxEngine2016.CRAXML.MailingAddressType ();
            // The care-of element is created only when text remains after the removals. That text
            // goes through VPP again, this time with no length argument.
            if (careOf.Length > 0) {
                taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.AddressCareOfLineText = new ZenleRex.TaxEngine2016.CRAXML.AddressCareOfLineText ();
                taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.AddressCareOfLineText.Value = VPP (careOf);
            }

            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress = new ZenleRex.TaxEngine2016.CRAXML.CanadianMailingAddressType ();
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressMunicipalityName = new ZenleRex.TaxEngine2016.CRAXML.AddressMunicipalityName ();
            // The municipality goes through VPP with 50. The postal code is copied as is, and the
            // province goes through AKP, the same mapper used for the residence province codes
            // further down.
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressMunicipalityName.Value = VPP (KP.XP, 50);
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressPostalCode = KP.KP;
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressStreetText = new ZenleRex.TaxEngine2016.CRAXML.AddressStreetText ();
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressProvinceCode = AKP (KP.PP);
            taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.CanadianMailingAddress.AddressStreetText.Value = UB;

            taxpayerData.TaxpayerContactData.TaxpayerName = new ZenleRex.TaxEngine2016.CRAXML.CompleteIndividualNameType ();
            taxpayerData.TaxpayerContactData.TaxpayerName.FamilyName = new ZenleRex.TaxEngine2016.CRAXML.FamilyName1 ();
            taxpayerData.TaxpayerContactData.TaxpayerName.GivenName = new ZenleRex.TaxEngine2016.CRAXML.GivenName1 ();

            // Names are filled only when SSO.VP is non-zero. Otherwise the FamilyName and
            // GivenName elements exist but carry no value.
            if (SSO.VP != 0) {
                taxpayerData.TaxpayerContactData.TaxpayerName.FamilyName.Value = KP.M;
                taxpayerData.TaxpayerContactData.TaxpayerName.GivenName.Value = KP.A;
            }

            // The home-address indicator is VEO.K(472) when KP.PA starts with VEO.K(987) and
            // VEO.K(475) when it equals VEO.K(573). Any other answer leaves it unset; the same
            // answer-to-code mapping repeats through the residence questions below.
            if (!KP.IZ()) {
                if (KP.PA.StartsWith(VEO.K(987))) {
                    taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.HomeAddressSameAsMailingAddressIndicator = VEO.K(472);
                } else if (KP.PA.Equals(VEO.K(573))) {
                    taxpayerData.TaxpayerContactData.TaxpayerMailingAddress.HomeAddressSameAsMailingAddressIndicator = VEO.K(475);
                }   
            }

            taxpayerData.TaxpayerResidenceData = new ZenleRex.TaxEngine2016.CRAXML.IndividualResidenceDataType ();
            // indicator uses VEO.K(206) as its unset sentinel. It only changes for the four listed
            // YR values, based on the answer stored under VEO.K(922).
            string indicator = VEO.K(206);
            if (YR.Equals(VEO.K(967)) || YR.Equals(VEO.K(962)) || YR.Equals(VEO.K(895)) || YR.Equals(VEO.K(900))) {
                string landAnswer = TB (VEO.K(905), VEO.K(922));
                if (landAnswer.StartsWith(VEO.K(987))) {
                    indicator = VEO.K(472);
                } else if (landAnswer.Equals(VEO.K(573))) {
                    indicator = VEO.K(475);
                }
            }
            // YR decides which residence fields are written. VEO.K(962) gets only the land
            // indicator. VEO.K(895) and VEO.K(900) add a first-nation indicator from a second
            // answer. VEO.K(967) writes the Tlicho indicator, then Deline and first-nation
            // indicators from two further answers. In every case VEO.K(472) maps to Item2 and
            // anything else reaching here maps to Item5.
            if (!indicator.Equals(VEO.K(206))) {
                if (YR.Equals(VEO.K(962))) {
                    taxpayerData.TaxpayerResidenceData.AboriginalLandResidenceIndicator = indicator.Equals(VEO.K(472)) ? ZenleRex.TaxEngine2016.CRAXML.AboriginalLandResidenceIndicator.Item2 : ZenleRex.TaxEngine2016.CRAXML.AboriginalLandResidenceIndicator.Item5;
                    taxpayerData.TaxpayerResidenceData.AboriginalLandResidenceIndicatorSpecified = true;
                } else if (YR.Equals(VEO.K(895)) || YR.Equals(VEO.K(900))) {
                    taxpayerData.TaxpayerResidenceData.AboriginalLandResidenceIndicator = indicator.Equals(VEO.K(472)) ? ZenleRex.TaxEngine2016.CRAXML.AboriginalLandResidenceIndicator.Item2 : ZenleRex.TaxEngine2016.CRAXML.AboriginalLandResidenceIndicator.Item5;
                    taxpayerData.TaxpayerResidenceData.AboriginalLandResidenceIndicatorSpecified = true;

                    // indicator is reset to the sentinel before each follow-up answer, so an
                    // earlier answer cannot carry over into the next field.
                    string firstNationAnswer = TB (VEO.K(905), VEO.K(972));
                    indicator = VEO.K(206);
                    if (firstNationAnswer.StartsWith(VEO.K(987))) {
                        indicator = VEO.K(472);
                    } else if (firstNationAnswer.Equals(VEO.K(573))) {
                        indicator = VEO.K(475);
                    }
                    if (!indicator.Equals(VEO.K(206))) {
                        taxpayerData.TaxpayerResidenceData.FirstNationIdentificationIndicator = indicator.Equals(VEO.K(472)) ? ZenleRex.TaxEngine2016.CRAXML.FirstNationIdentificationIndicator.Item2 : ZenleRex.TaxEngine2016.CRAXML.FirstNationIdentificationIndicator.Item5;
                        taxpayerData.TaxpayerResidenceData.FirstNationIdentificationIndicatorSpecified = true;
                    }
                } else if (YR.Equals(VEO.K(967))) {
                    taxpayerData.TaxpayerResidenceData.TlichoLandResidenceIndicator = indicator.Equals(VEO.K(472)) ? ZenleRex.TaxEngine2016.CRAXML.TlichoLandResidenceIndicator.Item2 : ZenleRex.TaxEngine2016.CRAXML.TlichoLandResidenceIndicator.Item5;
                    taxpayerData.TaxpayerResidenceData.TlichoLandResidenceIndicatorSpecified = true;

                    // The Deline answer reads the VEO.K(972) field, the same field the branch
                    // above uses for its first-nation answer. The first-nation answer in this
                    // branch reads VEO.K(935) instead.
                    string delineAnswer = TB (VEO.K(905), VEO.K(972));
                    indicator = VEO.K(206);
                    if (delineAnswer.StartsWith(VEO.K(987))) {
                        indicator = VEO.K(472);
                    } else if (delineAnswer.Equals(VEO.K(573))) {
                        indicator = VEO.K(475);
                    }
                    if (!indicator.Equals(VEO.K(206))) {
                        taxpayerData.TaxpayerResidenceData.DelineLandResidenceIndicator = indicator.Equals(VEO.K(472)) ? ZenleRex.TaxEngine2016.CRAXML.DelineLandResidenceIndicator.Item2 : ZenleRex.TaxEngine2016.CRAXML.DelineLandResidenceIndicator.Item5;
                        taxpayerData.TaxpayerResidenceData.DelineLandResidenceIndicatorSpecified = true;
                    }

                    indicator = VEO.K(206);
                    string firstNationAnswer = TB (VEO.K(905), VEO.K(935));
                    if (firstNationAnswer.StartsWith(VEO.K(987))) {
                        indicator = VEO.K(472);
                    } else if (firstNationAnswer.Equals(VEO.K(573))) {
                        indicator = VEO.K(475);
                    }
                    if (!indicator.Equals(VEO.K(206))) {
                        taxpayerData.TaxpayerResidenceData.FirstNationIdentificationIndicator = indicator.Equals(VEO.K(472)) ? ZenleRex.TaxEngine2016.CRAXML.FirstNationIdentificationIndicator.Item2 : ZenleRex.TaxEngine2016.CRAXML.FirstNationIdentificationIndicator.Item5;
                        taxpayerData.TaxpayerResidenceData.FirstNationIdentificationIndicatorSpecified = true;
                    }
                }
            }

            // The current province is emitted only when the trimmed KXP result is exactly two
            // characters. The year-end province below goes to AKP without that length check.
            string province = KXP (TB (KP, VEO.K(107))).Trim();
            if (province.Length == 2) {
                taxpayerData.TaxpayerResidenceData.TaxpayerCurrentResidenceProvinceCode = AKP (province);
                taxpayerData.TaxpayerResidenceData.TaxpayerCurrentResidenceProvinceCodeSpecified = true;
            }

            province = KXP (TB (KP, VEO.K(6771))).Trim();
            taxpayerData.TaxpayerResidenceData.TaxpayerYearEndResidenceProvinceCode = AKP (province);

            // The phone number comes from the VEO.K(578) field, or from VEO.K(597) when the first
            // value is not 10 characters. A 10-character value such as 4165550123 splits into area
            // code 416 and local number 5550123; any other length is dropped.
            string contact = TB (KP, VEO.K(578));
            if (contact.Length != 10) {
                contact = TB (KP, VEO.K(597));
            }
            if (contact.Length == 10) {
                taxpayerData.TaxpayerContactData.TaxpayerHomeTelephoneNumber = new ZenleRex.TaxEngine2016.CRAXML.NorthAmericanTelephoneNumberType ();
                taxpayerData.TaxpayerContactData.TaxpayerHomeTelephoneNumber.TelephoneAreaCode = contact.Substring (0, 3);
                taxpayerData.TaxpayerContactData.TaxpayerHomeTelephoneNumber.TelephoneLocalNumber = contact.Substring (3);
            }

            // The email address is written only when it is longer than 4 characters.
            contact = TB (KP, VEO.K(6788));
            if(contact.Length > 4) {
                taxpayerData.TaxpayerContactData.TaxpayerEmailAddress = contact;
            }

            // Settlement numbers are handled only for YR VEO.K(895). A 5-character value first
            // sets Specified to true. A value matching none of the eleven listed strings sets
            // Specified back to false, so the enum's default value is never emitted.
            if(YR.Equals(VEO.K(895))) {
                string settlement = TB (KP, VEO.K(935));
                if(settlement.Length == 5) {
                    taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumberSpecified = true;
                    if (settlement == VEO.K(6799)) {
                        taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine2016.CRAXML.YukonFirstNationsSettlementNumber.Item11001;
                    } else if (settlement == VEO.K(6810)) {
                        taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine2016.CRAXML.YukonFirstNationsSettlementNumber.Item11002;
                    } else if (settlement == VEO.K(6821)) {
                        taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine2016.CRAXML.YukonFirstNationsSettlementNumber.Item11003;
                    } else if (settlement == VEO.K(6832)) {
                        taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine2016.CRAXML.YukonFirstNationsSettlementNumber.Item11004;
                    } else if (settlement == VEO.K(6843)) {
                        taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine2016.CRAXML.YukonFirstNationsSettlementNumber.Item11006;
                    } else if (settlement == VEO.K(6854)) {
                        taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine2016.CRAXML.YukonFirstNationsSettlementNumber.Item11007;
                    } else if (settlement == VEO.K(6865)) {
                        taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine2016.CRAXML.YukonFirstNationsSettlementNumber.Item11009;
                    } else if (settlement == VEO.K(6876)) {
                        taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine2016.CRAXML.YukonFirstNationsSettlementNumber.Item11010;
                    } else if (settlement == VEO.K(6887)) {
                        taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine2016.CRAXML.YukonFirstNationsSettlementNumber.Item11011;
                    } else if (settlement == VEO.K(6898)) {
                        taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine2016.CRAXML.YukonFirstNationsSettlementNumber.Item11012;
                    } else if (settlement == VEO.K(6909)) {
                        taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumber = ZenleRex.TaxEngine2016.CRAXML.YukonFirstNationsSettlementNumber.Item11013;
                    } else {
                        taxpayerData.TaxpayerResidenceData.YukonFirstNationsSettlementNumberSpecified = false;
                    }
                }
            }

            // The province effective date needs KP.CZ() to be false and KP.KA to be exactly 8
            // characters.
            if(!KP.CZ ()) {
                if(KP.KA.Length == 8) {
                    taxpayerData.TaxpayerResidenceData.ProvinceOfResidenceEffectiveDate = OKP (KP.KA);
                    taxpayerData.TaxpayerResidenceData.ProvinceOfResidenceEffectiveDateSpecified = true;
                }
            }
            if(!KP.WH ()) {
                if(KP.NK.Length == 4) {
                    // KP.NK must be 4 characters and is appended to UFO.A before OKP. For example,
                    // UFO.A of 2016 and NK of 0315 give 20160315.
                    taxpayerData.TaxpayerResidenceData.ImmigrantEntryDate = OKP (UFO.A + KP.NK);
                    taxpayerData.TaxpayerResidenceData.ImmigrantEntryDateSpecified = true;
                }
            }

            // The two spouse flags come from GB with fixed arguments. Each is evaluated only when
            // WP.AP or WP.ZM, respectively, equals 1.
            bool firstSpouseFlag = false;
            bool secondSpouseFlag = false;
            if(WP.AP == 1) {
                firstSpouseFlag = GB (5522);
            }
            if(WP.ZM == 1) {
                secondSpouseFlag = GB (5773);
            }

            // Spouse data is emitted in three cases: KP.GP equals VEO.K(472) or VEO.K(475); KP.GP
            // equals VEO.K(478) and the WP answer under VEO.K(481) starts with VEO.K(987); or
            // either spouse flag is set.
            if(KP.GP.Equals(VEO.K(472)) || KP.GP.Equals(VEO.K(475)) || (KP.GP.Equals(VEO.K(478)) && TB (WP, VEO.K(481)).StartsWith(VEO.K(987))) || secondSpouseFlag || firstSpouseFlag) {
                taxpayerData.TaxpayerSpouseData = new ZenleRex.TaxEngine2016.CRAXML.IndividualSpouseDataType ();
                // The spouse SIN gets the same prefix rule as the taxpayer's. Any result that is
                // still not 9 characters is replaced by VEO.K(255).
                string spouseSin = System.Convert.ToString (KP.RP);
                if (spouseSin.Length == 8) {
                    if (spouseSin.StartsWith(VEO.K(472)) || spouseSin.StartsWith(VEO.K(478))) {
                        spouseSin = VEO.K(206) + spouseSin;
                    }
                }
                if (spouseSin.Length != 9) {
                    spouseSin = VEO.K(255);
                }
                taxpayerData.TaxpayerSpouseData.SpouseSocialInsuranceNumber = spouseSin;

                // After WPP, the spouse given name is forced to exactly 4 characters: Alexander
                // becomes Alex, and Al becomes Al followed by two spaces. An empty name omits the
                // element entirely.
                string spouseName = WPP (TB (KP, VEO.K(503)));
                if (spouseName.Length > 0) {
                    if (spouseName.Length > 4) {
                        spouseName = spouseName.Substring (0, 4);
                    } else {
                        spouseName = spouseName.PadRight (4, ' ');
                    }
                    taxpayerData.TaxpayerSpouseData.SpouseGivenName = new ZenleRex.TaxEngine2016.CRAXML.SpouseGivenName ();
                    taxpayerData.TaxpayerSpouseData.SpouseGivenName.Value = spouseName;
                }

                // Spouse amounts are cast to int, so 1234.99 is written as 1234, and a zero amount
                // is skipped. They are also skipped when WP.ZM is 1, unless firstSpouseFlag is
                // set.
                if((int)KP.TP != 0) {
                    if(WP.ZM != 1 || firstSpouseFlag) {
                        taxpayerData.TaxpayerSpouseData.SpouseNetIncomeAmount = System.Convert.ToString ((int)KP.TP);
                    }
                }
                if((int)KP.XK != 0) {
                    if(WP.ZM != 1 || firstSpouseFlag) {
                        taxpayerData.TaxpayerSpouseData.SpouseUniversalChildCareBenefitAmount = System.Convert.ToString ((int)KP.XK);
                    }
                }
                if((int)KP.PK != 0) {
                    if(WP.ZM != 1 || firstSpouseFlag) {
                        taxpayerData.TaxpayerSpouseData.SpouseUniversalChildCareRepaymentAmount = System.Convert.ToString ((int)KP.PK);
                    }
                }
            }

            t1Return.RelatedProgramData = new ZenleRex.TaxEngine2016.CRAXML.RelatedProgramDataType ();
            // The citizenship indicator is Item1 or Item2 for the two recognized answers and is
            // left unassigned otherwise. The Elections Canada flag starts as specified and is
            // switched off when the answer matches neither VEO.K(852) nor VEO.K(867).
            if (TB (KP, VEO.K(782)).Equals(VEO.K(808))) {
                t1Return.RelatedProgramData.CanadianCitizenshipIndicator = ZenleRex.TaxEngine2016.CRAXML.CanadianCitizenshipIndicator.Item1;
            } else if (TB (KP, VEO.K(782)).Equals(VEO.K(797))) {
                t1Return.RelatedProgramData.CanadianCitizenshipIndicator = ZenleRex.TaxEngine2016.CRAXML.CanadianCitizenshipIndicator.Item2;
            }
            t1Return.RelatedProgramData.ElectionsCanadaAuthorizationIndicatorSpecified = true;
            if (TB (KP, VEO.K(821)).Equals(VEO.K(852))) {
                t1Return.RelatedProgramData.ElectionsCanadaAuthorizationIndicator = ZenleRex.TaxEngine2016.CRAXML.ElectionsCanadaAuthorizationIndicator.Item02;
            } else if (TB (KP, VEO.K(821)).Equals(VEO.K(867))) {
                t1Return.RelatedProgramData.ElectionsCanadaAuthorizationIndicator = ZenleRex.TaxEngine2016.CRAXML.ElectionsCanadaAuthorizationIndicator.Item01;
            } else {
                t1Return.RelatedProgramData.ElectionsCanadaAuthorizationIndicatorSpecified = false;
            }

            // The bankruptcy and deceased sections are exclusive. R.RK is tested first, so a
            // return with both flags set only gets BankruptcyData.
            if (SSO.VP != 0) {
                if(R.RK) {
                    t1Return.BankruptcyData = new ZenleRex.TaxEngine2016.CRAXML.BankruptcyDataType ();
                    t1Return.BankruptcyData.BankruptcyIndicator = decimal.One;
                    t1Return.BankruptcyData.PostBankruptcyNetIncomeAmount = System.Convert.ToString ((int)KP.WP);
                    t1Return.BankruptcyData.PostBankruptcyAdjustedNetIncomeAmount = VEO.K(206);
                } else if(R.QK) {
                    t1Return.DeceasedData = new ZenleRex.TaxEngine2016.CRAXML.DeceasedDataType ();
                    t1Return.DeceasedData.DeceasedIndicator = decimal.One;
                    t1Return.DeceasedData.DeathDateSpecified = true;
                    // The death date defaults to VEO.K(238). It takes KP.YP only when KP.GU() is
                    // false and YP is 8 characters. DeathDateSpecified is true either way.
                    string deathDate = VEO.K(238);
                    if (!KP.GU ()) {
                        if (KP.YP.Length == 8) {
                            deathDate = KP.YP;
                        }
                    }
                    t1Return.DeceasedData.DeathDate = OKP (deathDate);
                }
            }

            // lines gathers GenericReturnLineType entries from BPP, PKP and XKP. The order of the
            // Add calls is the order of ReturnLine in the output.
            ArrayList lines = new ArrayList ();
            // For YR VEO.K(436), every VEO.K(469) is removed from the stored entry, which is
            // written back through R.KU. R.RM is forced to true for this edit and restored in
            // finally, so its earlier value comes back even if TB or KU throws.
            if(YR.Equals(VEO.K(436))) {
                bool savedFlag = R.RM;
                try {
                    R.RM = true;
                    string entry = TB (VEO.K(441), VEO.K(456));
                    if(entry.Length > 0) {
                        if(entry.Contains (VEO.K(469))) {
                            R.KU (VEO.K(441), VEO.K(456), entry.Replace (VEO.K(469), ""));
                        }
                    }
                } finally {
                    R.RM = savedFlag;
                }
            }
            // The VEO.K(990) line carries 1 when AP.A equals VEO.K(997), and 2 otherwise.
            if(AP.A.Equals(VEO.K(997))) {
                lines.Add (BPP (VEO.K(990), 1));
            } else {
                lines.Add (BPP (VEO.K(990), 2));
            }
            // The VEO.K(6920) line carries 2 when SSO.WP is set. Otherwise it carries 3 in the
            // discounter case, 2 when CXP holds for the VEO.K(6927) field, and 1 in all other
            // cases.
            if(SSO.WP) {
                lines.Add (BPP (VEO.K(6920), 2));
            } else {
                if(KT (BB (VEO.K(416), VEO.K(425)))) {
                    lines.Add (BPP (VEO.K(6920), 3));
                } else if(CXP (WP, VEO.K(6927))) {
                    lines.Add (BPP (VEO.K(6920), 2));
                } else {
                    lines.Add (BPP (VEO.K(6920), 1));
                }
            }
            // Each WP question whose answer starts with VEO.K(987) adds its own line. The 7 passed
            // to BPP here is a fixed argument, not an amount read from the data.
            if(TB (WP, VEO.K(1068)).StartsWith(VEO.K(987))) {
                lines.Add (BPP (VEO.K(6936), 1));
            }
            string answer = TB (WP, VEO.K(1088));
            if(answer.StartsWith(VEO.K(987))) {
                lines.Add (BPP (VEO.K(6943), 7));
            }
            answer = TB (WP, VEO.K(1112));
            if(answer.StartsWith(VEO.K(987))) {
                lines.Add (BPP (VEO.K(6952), 7));
            }
            if(XPP) {
                lines.Add (BPP (VEO.K(6961), 7));
            }
            // progress is optional. P is called between stages here and once per extra financial
            // record further down.
            if(progress != null) {
                progress.P ();
            }

            // The VEO.K(6970) line needs VXP, an answer starting with VEO.K(987) and HT on the
            // truncated KP.TP. It then needs either MT(B.FP) or LP, and both branches add the same
            // line.
            if(VXP) {
                answer = TB (KP, VEO.K(652));
                if(answer.StartsWith(VEO.K(987))) {
                    if(HT ((int)KP.TP)) {
                        if(MT (B.FP)) {
                            lines.Add (BPP (VEO.K(6970), 7));
                        } else if(LP) {
                            lines.Add (BPP (VEO.K(6970), 7));
                        }
                    }
                }
            }
            // Lines added up to this point go to XB with firstTable. The next group, ending with
            // the T1170 lines, goes to XB with secondTable.
            XB (lines, firstTable);

            // Line VEO.K(6979) with value 1 is added when the reported amount is non-zero, equals
            // the int-truncated sum of the five AP amounts, and HT(WP.KK) holds. For example,
            // amounts of 100.6, 200, 0, 0 and 0 sum to 300.6, which truncates to 300 and matches a
            // reported 300. For YR VEO.K(1206) the same line can instead come from the BB test
            // when ZT(B.HK) fails.
            int reportedAmount = (int)MXP (VEO.K(1177), VEO.K(1182));
            int amountSum = (int)(AP.NK + AP.VK + AP.JK + AP.QK + AP.RK);
            if(reportedAmount != 0 && reportedAmount == amountSum && HT (WP.KK)) {
                lines.Add (BPP (VEO.K(6979), 1));
            } else if (YR.Equals(VEO.K(1206))) {
                if(KT (BB (VEO.K(6986), VEO.K(6995)))) {
                    if(HT (WP.KK)) {
                        if(!ZT (B.HK)) {
                            lines.Add (BPP (VEO.K(6979), 1));
                        }
                    }
                }
            }

            // Row S of T1170 is read. Its U and Z fields each add a pair of value-1 lines when KT
            // holds for the field and HT holds for the matching BB amount.
            ZenleRex.TaxEngine2016.TaxDataRep.HZM t1170 = R.DM.T1170.Rows[S] as ZenleRex.TaxEngine2016.TaxDataRep.HZM;
            if (KT(t1170.U)) {
                if (HT(BB(VEO.K(1294), VEO.K(1325)))) {
                    lines.Add(BPP(VEO.K(5601), 1));
                    lines.Add(BPP(VEO.K(7004), 1));
                }
            }
            if (KT(t1170.Z)) {
                if (HT(BB(VEO.K(1361), VEO.K(1388)))) {
                    lines.Add(BPP(VEO.K(7011), 1));
                    lines.Add(BPP(VEO.K(7018), 1));
                }
            }

            if (progress != null) {
                progress.P();
            }

            XB (lines, secondTable);

            if (progress != null) {
                progress.P();
            }

            // Both totals add the same three sources and differ only in the column name. Each
            // total is added, truncated to int, only when MT holds for it.
            double firstTotal = MXP (VEO.K(1220), VEO.K(1235)) + MXP (VEO.K(1246), VEO.K(1235)) + BB (VEO.K(7025), VEO.K(1235));
            double secondTotal = MXP (VEO.K(1220), VEO.K(1261)) + MXP (VEO.K(1246), VEO.K(1261)) + BB (VEO.K(7025), VEO.K(1261));
            if(MT (firstTotal)) {
                lines.Add (BPP (VEO.K(7040), (int)firstTotal));
            }
            if(MT (secondTotal)) {
                lines.Add (BPP (VEO.K(7049), (int)secondTotal));
            }

            // Extra lines are added only when SSO.VP is non-zero. The discounter amounts go to PKP
            // multiplied by 100, so 12.34 becomes 1234. The VEO.K(7076) line joins three TB fields
            // and is added when the first field is 4 characters or either of the other two is 2
            // characters.
            if(SSO.VP != 0) {
                if(KT (BB (VEO.K(416), VEO.K(425)))) {
                    lines.Add (PKP (VEO.K(7058), XP.EP * 100, VEO.K(416), -1));
                    lines.Add (PKP (VEO.K(7067), BB (VEO.K(416), VEO.K(425)) * 100, VEO.K(416), -1));
                    if (TB(VEO.K(416), VEO.K(1538)).Length == 4 || (TB(VEO.K(416), VEO.K(1551)).Length == 2 || TB(VEO.K(416), VEO.K(1564)).Length == 2)) {
                        lines.Add(XKP(VEO.K(7076), TB(VEO.K(416), VEO.K(1538)) + TB(VEO.K(416), VEO.K(1551)) + TB(VEO.K(416), VEO.K(1564))));
                    }
                }
                // When KPP() holds, each of three non-empty TB fields under VEO.K(1424) becomes
                // its own XKP line.
                if(KPP ()) {
                    string item = TB (VEO.K(1424), VEO.K(1433));
                    if(item.Length > 0) {
                        lines.Add (XKP (VEO.K(7085), item));
                    }
                    item = TB (VEO.K(1424), VEO.K(1457));
                    if(item.Length > 0) {
                        lines.Add (XKP (VEO.K(7092), item));
                    }
                    item = TB (VEO.K(1424), VEO.K(1481));
                    if(item.Length > 0) {
                        lines.Add (XKP (VEO.K(7099), item));
                    }
                }
            }

            // LXP gives the record count, and returns with R.RK set skip the section entirely. The
            // array is sized once from LXP. PB, the related-form loop and the TL2 loop then all
            // write into it through the shared recordIndex, each starting where the previous one
            // stopped.
            int recordCount = LXP;
            if(recordCount != 0) {
                if(!R.RK) {
                    // The count is written with VEO.K(206) prepended to its decimal text, so a
                    // count of 3 becomes VEO.K(206) followed by 3.
                    t1Return.SelectedFinancialDataRecordCount = VEO.K(206) + System.Convert.ToString (recordCount);

                    t1Return.SelectedFinancialData = new ZenleRex.TaxEngine2016.CRAXML.SelectedFinancialDataType[recordCount];
                    int recordIndex = 0;
                    PB (t1Return.SelectedFinancialData, progress, false, ref recordIndex);

                    // Up to three related REA instances are fetched with R.JO. Each non-null one
                    // with TC set fills one record through JR, which receives its index i.
                    for (int i = 0; i < 3; i++) {
                        REA other = R.JO (VEO.K(189), i);
                        if(other != null) {
                            if(other.TC) {
                                t1Return.SelectedFinancialData[recordIndex] = new ZenleRex.TaxEngine2016.CRAXML.SelectedFinancialDataType ();
                                other.JR (t1Return.SelectedFinancialData[recordIndex], i);
                                recordIndex++;
                                if (progress != null) {
                                    progress.P ();
                                }
                            }
                        }
                    }

                    // At most three TL2 rows are read. count first sizes ReturnLine by how many of
                    // NM, WM and CM pass KT. It is then reset and reused as the write index, and
                    // lines are written in NM, CM, WM order. Each amount is rounded to 2 decimals
                    // and tagged with the row index. An exception in a row is caught and the loop
                    // moves on to the next row.
                    for(int row = 0; row < 3 && row < R.DM.TL2.Rows.Count; row++) {
                        try {
                            ZenleRex.TaxEngine2016.TaxDataRep.AYM tl2Row = R.DM.TL2.Rows[row] as ZenleRex.TaxEngine2016.TaxDataRep.AYM;
                            int count = 0;
                            if (KT(tl2Row.NM)) {
                                count++;
                            }
                            if (KT(tl2Row.WM)) {
                                count++;
                            }
                            if (KT(tl2Row.CM)) {
                                count++;
                            }
                            if (count != 0) {
                                ZenleRex.TaxEngine2016.CRAXML.MealLodgingExpenseDataType meals = new ZenleRex.TaxEngine2016.CRAXML.MealLodgingExpenseDataType ();
                                meals.ReturnLine = new ZenleRex.TaxEngine2016.CRAXML.GenericReturnLineType[count];
                                t1Return.SelectedFinancialData[recordIndex] = new ZenleRex.TaxEngine2016.CRAXML.SelectedFinancialDataType ();
                                t1Return.SelectedFinancialData[recordIndex].Item = meals;
                                t1Return.SelectedFinancialData[recordIndex].ItemElementName = ZenleRex.TaxEngine2016.CRAXML.ItemChoiceType.MealLodgingExpenseData;
                                count = 0;
                                recordIndex++;
                                if (KT(tl2Row.NM)) {
                                    meals.ReturnLine[count] = TPP (VEO.K(316), Math.Round(tl2Row.NM, 2), VEO.K(7106), row);
                                    count++;
                                }
                                if (KT(tl2Row.CM)) {
                                    meals.ReturnLine[count] = TPP (VEO.K(328), Math.Round(tl2Row.CM, 2), VEO.K(7106), row);
                                    count++;
                                }
                                if (KT(tl2Row.WM)) {
                                    meals.ReturnLine[count] = TPP (VEO.K(337), Math.Round(tl2Row.WM, 2), VEO.K(7106), row);
                                }
                            }
                        } catch (Exception) {
                            // Do nothing!!!
                        }
                    }
                }
            }

            // The ArrayList is copied into a typed array in insertion order.
            t1Return.ReturnLine = new ZenleRex.TaxEngine2016.CRAXML.GenericReturnLineType[lines.Count];
            int lineIndex = 0;
            foreach (ZenleRex.TaxEngine2016.CRAXML.GenericReturnLineType line in lines) {
                t1Return.ReturnLine[lineIndex++] = line;
            }

            try {
                // VKP serializes efile for ZSO.K and ZSO.A and t1Return in every other mode, using
                // the encoding named by REA.K. The XML is always produced; a null path skips TL
                // and the file write. FileMode.Create creates or truncates the file, and
                // FileShare.ReadWrite lets other readers and writers open it during the write.
                string xml = VKP ((SSO.VP == ZSO.K || SSO.VP == ZSO.A) ? (object)efile : t1Return, System.Text.Encoding.GetEncoding(REA.K));
                if(path != null) {
                    TL (YKP (xml));
                    System.IO.StreamWriter writer = new System.IO.StreamWriter (new System.IO.FileStream (path, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.ReadWrite), System.Text.Encoding.GetEncoding(REA.K));

                    writer.Write (xml);
                    writer.Flush ();
                    writer.Close ();
                }
            } catch (Exception ex) {
                // Any failure in serialization, TL or the write is rethrown as a plain Exception
                // whose message is VEO.K(2155) followed by the original message.
                throw new Exception (VEO.K(2155) + ex.Message);
            }
        }
    }
}
