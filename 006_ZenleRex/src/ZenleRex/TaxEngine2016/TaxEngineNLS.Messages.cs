/*
 * Builds the engine's table of bilingual message texts. The one method, InitMsg, makes one NewMsq
 * call per MSGID value, passing an English text and then a French text, and in a few calls two
 * more strings after them. Several texts splice in TaxEngineManager.TAX_YEARST, or a sum on
 * TaxEngineManager.TAX_YEAR, with +. Those texts are built at the moment InitMsg runs and carry
 * whatever those members hold then. Texts with {0}, {1} or {2} are templates whose slots are
 * filled later by the code that shows them, so the two texts of a pair need matching slots. Some
 * MSGIDs repeat word for word the text of another MSGID, so a change of wording has to be made on
 * each copy.
 */
namespace ZenleRex.TaxEngine {
    public partial class TaxEngineNLS {

        /// <summary>
        /// The method has no branches and no loops: it is a straight run of NewMsq calls. Each
        /// call's arguments are literals or literals joined with TaxEngineManager members, so
        /// running it again repeats the same calls. Only the year pieces could differ between runs,
        /// and only if those members change in between. The method takes no input and returns
        /// nothing, so any result lives wherever NewMsq puts the texts.
        /// </summary>
        public static void InitMsg() {
            // The argument order set here holds through the method: the MSGID, then the English
            // text, then the French text. Swapping the two strings in any call would attach the
            // French wording to the English slot of that message. This first text has no slot and
            // is fixed.
            NewMsq(MSGID.FILE_NOT_FOUND, "File not found", "Fichier introuvable");
            // The tax year is joined into both texts by string concatenation when this call
            // executes, so each text reads whatever TaxEngineManager.TAX_YEARST holds at that
            // moment. In English the year closes a clause in the middle of the sentence. In French
            // it ends the sentence. Both take it from the same member, so the two languages name
            // the same year.
            NewMsq(MSGID.EMIGRATED, "Returns for persons who emigrated to Canada during " + TaxEngineManager.TAX_YEARST +
                " are not eligible for Netfile Quebec", "Vous ne pouvez pas produire une déclaration IMPÔTNET Québec pour une personne qui a immigré au Canada en " + TaxEngineManager.TAX_YEARST);
            // This uses the same year-splicing pattern as the emigration message above. The
            // English literal is cut after "during " so that the year lands between two fragments.
            // The trailing space in the first fragment and the leading space in " are not
            // eligible" keep the words apart, because + inserts nothing between the pieces.
            NewMsq(MSGID.LEFT_CANADA, "Returns for persons who left Canada during " + TaxEngineManager.TAX_YEARST +
                " are not eligible for electronic filing", "Vous ne pouvez pas produire une déclaration électronique pour une personne qui a quitté le Canada en " + TaxEngineManager.TAX_YEARST);
            // The English text is two literals joined with +. The first ends with "the spouse " so
            // that the join reads "spouse income". The French text is a single literal. Neither
            // language has a slot, so the caller only names the MSGID and passes no values.
            NewMsq(MSGID.WorldSPIncError, "The sum of the spouse income while you resided in Canada and the spouse " +
                "income while you have resided outside Canada must be equal the spouse Net income. Use the Wizard to correct the amounts related to the spouse income.", "La somme du revenu du conjoint pendant que vous résidiez au Canada et le revenu du conjoint pendant que vous avez résidé à l'extérieur du Canada doit être égale au revenu net du conjoint. Utilisez l'assistant pour corriger les montants relatifs au revenu du conjoint.");
            // The form and box (T5013, box 20-1) are written directly into both texts rather than
            // passed as slots. If the box reference ever changes, it has to be edited in both
            // literals. Callers cannot supply it.
            NewMsq(MSGID.CAIS_ERROR, "Returns that declare an Agricultural income stabilization (CAIS): T5013 " +
                "(box 20-1) are not eligible for electronic filing", "Vous ne pouvez pas produire une déclaration électronique si vous participez au programme de stabilisation du revenu agricole (CAIS) : T5013 (case 20-1) ");
            // The condition described is a count over three forms: two or more of RC269, RC267 and
            // RC268. The message has no slot to say which forms were found, so the text is
            // identical whatever combination triggered it. The caller cannot add the detail
            // without a different MSGID.
            NewMsq(MSGID.RC267_RC268_RC269, "Returns are not eligible for electronic filing if they contain " +
                "deductions from a combination of at least two of the following different forms: RC269, RC267, and RC268", "Vous ne pouvez pas produire une déclaration électronique si vous demandez des déductions contenues dans au moins deux des formulaires suivants : RC269, RC267 et RC268");
            // This message and the next two split three cases: a deceased person alone, a
            // pre-bankrupt return alone, and a pre-bankrupt return for a deceased person. Each
            // case has its own MSGID, so a caller picks the one matching its situation instead of
            // combining two texts.
            NewMsq(MSGID.NETFILE_DEAD, "Returns for deceased persons are not eligible for NETFILE.", "Vous ne pouvez pas produire une déclaration IMPÔTNET pour une personne décédée.");
            NewMsq(MSGID.NETFILE_BANKRUP, "Pre-bankrupt returns are not eligible for NETFILE.", "Les déclarations de revenus et de prestations pré-faillite ne peuvent pas etre transmises par IMPÔTNET.");
            NewMsq(MSGID.EFILE_DEAD_BANKRUP, "Pre-bankrupt returns for deceased persons are not eligible for electronic filing.", "Vous ne pouvez pas produire une déclaration électronique pré-faillite pour une personne décédée.");
            // The January 1st date is written into both texts and no slot is offered. The message
            // therefore states the rule in general and does not quote the bankruptcy date entered.
            // The English text is two literals joined at "for a ".
            NewMsq(MSGID.EFILE_BANKRUP_JAN1, "Bankrupt date is January 1st; this return does not qualify for a " +
                "pre-bankrupt return for the current year.", "La date de faillite est le 1er janvier; cette déclaration ne peut pas être considérée comme une déclaration pré-faillite pour l'année courante.");
            // The home-phone and work-phone messages differ only in the word home or work. Each
            // has its own MSGID, so the caller chooses the one for whichever number failed.
            // Neither takes a slot for the number itself.
            NewMsq(MSGID.HOME_PHONE_ERROR, "Home phone number is not valid. Use the wizard button to correct the phone number", "Le numéro de téléphone résidentiel n'est pas valide. Cliquez sur l'assistant pour le corriger");
            NewMsq(MSGID.WORK_PHONE_ERROR, "Work phone number is not valid. Use the wizard button to correct the phone number", "Le numéro de téléphone au travail n'est pas valide. Cliquez sur l'assistant pour le corriger");
            // This run of address messages covers one defect each: missing or invalid, no city, no
            // postal code, a bad first character, and no street number. The street-number one is
            // worded as something to verify rather than a demand. ADDR_MISS and its siblings
            // further down repeat these defects with their own wording under separate MSGIDs.
            NewMsq(MSGID.ADDRESS_INVALID, "The address is missing or invalid. Please restart the wizard and set or correct the address", "L'adresse est manquante ou invalide. Redémarrez l'assistant et inscrivez ou corrigez l'adresse");
            NewMsq(MSGID.ADDRESS_CITY_ERROR, "The address is missing the city name. Please restart the wizard and set the city name", "Le nom de la ville est manquant. Redémarrez l'assistant et inscrivez le nom de la ville");
            NewMsq(MSGID.ADDRESS_CP_ERROR, "The address is missing the postal code. Please restart the wizard and set the postal code", "Le code postal est manquant. Redémarrez l'assistant et inscrivez le code postal");
            NewMsq(MSGID.ADDRESS_INV_CHAR, "The address starts with an invalid character. Use the wizard button to correct the address", "L'adresse commence par un caractère non valide. Redémarrez l'assistant et corrigez l'adresse");
            NewMsq(MSGID.ADDRESS_STNUMB_WARNING, "Make sure that the address is correct; the street number is missing.", "Assurez-vous que l'adresse est exacte; le numéro de porte manque.");
            // The line number 293 is fixed inside both texts. The message links employment income
            // on a reserve with the deduction at that line, and it has no slot for the amounts
            // involved.
            NewMsq(MSGID.L293_RL1_WARNING, "You declared employment income on a reserve and you did not claim the deduction for an Indian on line 293", "Vous avez déclaré un revenu d'emploi sur une réserve et vous n'avez pas demandé la déduction pour Indien à la ligne 293");
            // The \n escape puts a line break inside the text, so the statement and the request to
            // retry sit on separate lines. The French text breaks at the matching point.
            NewMsq(MSGID.SIN_NOT_VALID, "The Social Insurance Number is not valid.\nPlease double check the value and try again", "Le numéro d'assurance sociale n'est pas valide.\nVeuillez vérifier le numéro et réessayer");
            NewMsq(MSGID.DOB_NOT_VALID, "The date of birth is not valid. Double check the date of birth and try again", "La date de naissance n'est pas valide. Vérifiez la date de naissance et réessayez");
            // This is worded as a yes/no question. The double \n leaves a blank line between the
            // notice and the question in both languages.
            NewMsq(MSGID.RETURN_NOT_SAVED, "The current session is not saved.\n\nWould you like to save it before continuing?", "La session en cours n'a pas été sauvegardée. \n\nSouhaitez-vous la sauvegarder avant de continuer?");
            // The error-on-close question uses the same blank-line layout (\n\n) as the
            // unsaved-session question above it. Both texts end with a question so that a
            // two-answer prompt fits them.
            NewMsq(MSGID.ERROR_RETURN_NOT_SAVED, "ZenleRex encountered a critical error and is closing.\n\nWould you like to save your return before closing?", "ZenleRex a rencontré une erreur critique et fermera la session. \n\nSouhaitez-vous sauvegarder votre déclaration avant de quitter?");
            // This is close in meaning to DOB_NOT_VALID a few calls earlier, but it is worded
            // differently and has a line break. The two MSGIDs carry separate texts, so editing
            // one leaves the other unchanged.
            NewMsq(MSGID.INVALID_DOB, "Invalid date of birth.\nPlease double check the value and try again", "La date de naissance n'est pas valide.\nVeuillez vérifier la valeur et réessayer");
            // The English text is three literals joined with +. Since the join adds no characters,
            // each piece except the last ends with a space ("situation: ", "or, ") to keep the
            // words apart when joined. The French text is one literal.
            NewMsq(MSGID.UCCB_NOT_PROVIDED, "This is simply a reminder in case it is applicable to your situation: " +
                "Please ensure that any Universal Child Care Benefit and/or Repayment is either entered through RC62 or, " +
                "if applicable, on your partner's UCCB/UCCR on T1 Page 1.", "Veuillez noter ce qui suit au cas où il s'applique à votre situation : assurez-vous d'inscrire le montant de la Prestation universelle pour la garde d’enfants et/ou le remboursement sur le formulaire RC62, ou, s'il y a lieu, sur la PUGE/le remboursement de la PUGE de votre conjoint à la page 1 du T1.");
            // This is the spouse-only counterpart of the UCCB reminder above. It has no slot and
            // points the user to T1 Page 1 for the partner's income and repayment.
            NewMsq(MSGID.SPOUSE_UCCB_NOT_PROVIDED, "If applicable, please provide your partner's UCCB income and/or UCCB repayment on T1 Page 1.", "S'il y a lieu, inscrivez à la page 1 du T1 le revenu de la PUGE et/ou le remboursement de la PUGE de votre conjoint.");
            NewMsq(MSGID.UCCB_NOT_ON_LOWER_INC, "The UCCB income is not reported on the return of the lower income spouse. Note that the child care credit " +
                "(line 214) and social assistance should not be included in the net income used to determine the return that declares the UCCB amount.", "Le revenu de la PUGE n'est pas indiqué sur la déclaration du conjoint ayant le revenu le moins élevé. Notez que le crédit de garde d'enfants (ligne 214) et l'assistance sociale ne doivent pas être inclus dans le revenu net servant à déterminer la déclaration sur laquelle doit être inscrit le montant de la PUGE.");
            NewMsq(MSGID.F145_NOT_ON_Higher_INC, "The Social Assistance Payments at line 145 is not reported on the return of the higher net income spouse. " +
                "Note that the child care credit (line 214) and line 235 should not be included in the net income used to determine the return that declares the Social Assistance Payments.", "Les prestations d'assistance sociale à la ligne 145 ne sont pas indiquées sur la déclaration du conjoint ayant le revenu net le plus élevé. Notez que le crédit de garde d'enfants (ligne 214) et le montant de la ligne 235 ne doivent pas être inclus dans le revenu net servant à déterminer la déclaration sur laquelle doit être inscrit le montant des prestations d'assistance sociale.");
            NewMsq(MSGID.NT_68_69_70_SUM_ERR, "The sum of Lines 68, 69 and 70 of NT428 cannot exceed {0}", "La somme des lignes 68, 69 et 70 du NT428 ne doit pas être supérieure à {0}");
            // Both line numbers, 9913 and 221, are fixed in the texts. This message states only
            // the direction of the limit and has no slot for the amounts on either line.
            NewMsq(MSGID.L9913, "The value of line 9913 cannot exceed the value of line 221", "La valeur de la ligne 9913 ne peut être supérieure à la valeur de la ligne 221");
            NewMsq(MSGID.L5496_L141, "Line 252: It's not allowed to have a restricted farm loss amount greater than the net farming gain amount at line 141 or no farming gain", "Ligne 252 : Vous ne pouvez pas déclarer une perte agricole restreinte d'un montant supérieur au montant du gain agricole net à la ligne 141 ou aucun gain agricole");
            NewMsq(MSGID.T1206_F6835, "T1206: The amount at 6835 cannot exceed the taxable dividends amount at line 120", "T1206 : La valeur de la ligne 6835 ne peut pas être supérieure au montant des dividendes imposables à la ligne 120");
            NewMsq(MSGID.T1206_F6834, "T1206: The amount at 6834 cannot exceed the taxable dividends other than eligible dividends at line 180", "T1206 : La valeur de la ligne 6834 ne peut pas être supérieure aux dividendes imposables autres que les dividendes déterminés à la ligne 180");
            NewMsq(MSGID.T1206_F6835_F6834, "T1206: The amount at 6834 cannot exceed the amount at line 6835", "T1206 : La valeur de la ligne 6834 ne peut pas être supérieure à la valeur de la ligne 6835");
            NewMsq(MSGID.T1172, "T1172: the sum of lines 6827 and 6828 cannot exceed the value of box 40 of T4A", "T1172 : La somme des lignes 6827 et 6828 ne peut pas être supérieure à la valeur de la case 40 du T4A");
            // There are two slots, lower bound first and upper bound second, in both languages. A
            // caller passing 0 and 12 gets "Enter a value between 0 and 12". Reversing the
            // arguments would print the bounds backwards.
            NewMsq(MSGID.Min_To_Max, "Enter a value between {0} and {1}", "Inscrivez une valeur entre {0} et {1}");
            // {0} is the limit on the months of columns B and C added together. Filling it with 12
            // gives "cannot exceed 12": for example, 8 months in B and 5 in C (13) breaks that
            // limit.
            NewMsq(MSGID.S11_C_B, "The sum of number of months from column B and column C cannot exceed {0}", "La somme du nombre de mois aux colonnes B et C ne doit pas être supérieure à {0}");
            // No slot: the age of 65 is fixed in both texts, so the message names the threshold
            // but not the spouse's actual age.
            NewMsq(MSGID.SpouseMore65, "Your spouse or common-law partner age is not 65 or older", "Votre conjoint ou conjoint de fait n'a pas 65 ans ou plus");
            // {0} is the form that the marital status rules out. It appears once, before the
            // sentence that tells the user how to record a change of status during the year. The
            // English text is two literals joined after "you need to indicate ".
            NewMsq(MSGID.NotMarried, "Your Marital status does not allow you to use form: {0}. Or, in case it applies, you need to indicate " +
                "that your marital status changed during the year. Use the form Netfile or the Wizard to make the change", "Votre état civil ne vous permet pas d'utiliser le formulaire : {0}. Le cas échéant, vous devez indiquer que votre état civil a changé en utilisant le formulaire IMPÔTNET ou l'assistant");
            // {0} is the line or lines and {1} is the form.
            NewMsq(MSGID.NotMarriedField, "Your Marital status does not allow you to use this line(s) {0} of form {1}. Or you may need to indicate that "
                + "your marital status changed during the year. Use the form Netfile or the Wizard to make the change.", "Votre état civil ne vous permet pas d'utiliser la (les) ligne(s) {0} du formulaire : {1}. Le cas échéant, vous devez indiquer que votre état civil a changé en utilisant le formulaire IMPÔTNET ou l'assistant avant d'utiliser cette ligne.");
            NewMsq(MSGID.AgeLess18, "You have to be 18 or older to use line {0} of form {1}", "L’âge requis pour utiliser la ligne {0} du formulaire {1} est de 18 ans ou plus");
            // No slot: the message states that the two numbers are equal without showing either of
            // them.
            NewMsq(MSGID.SP_SIN_EQ_TP, "Your spouse or partner Social Insurance Number is the same as your Social Insurance Number", "Le numéro d'assurance sociale de votre conjoint ou conjoint de fait est le même que votre numéro d'assurance sociale");
            // {0} opens the text as its subject, a form label, and {1} names the guide to look in
            // for the code list. The French text keeps {0} first and {1} last, so one argument
            // list fits both. The English text is two literals joined after "not valid. ".
            NewMsq(MSGID.NAICS_Not_Valid, "{0}: NAICS code (North American Industry Classification Standard Code) is not provided or is not valid. " +
                "Use the button beside the industry code filed to select a code from the list or check the {1} for the list of NAICS codes", "{0} : Le code SCIAN (Système de classification des industries de l’Amérique du Nord) est vide ou invalide. Utilisez le bouton à côté de la ligne du code SCIAN pour sélectionner un code de la liste ou consultez la liste des codes SCIAN dans le guide {1}");
            // The English text is cut right after "to ". The trailing space of the first literal
            // is the only space at the join, since + adds none. The French text is one literal.
            NewMsq(MSGID.NoL465Allowed, "You are not allowed to " +
                "make a donation to the Ontario Opportunities Fund if you have a balance owing", "Votre don au Fonds ontarien d'initiative n'est pas permis si vous avez un solde à payer");
            // The age of 55 is fixed in both texts. The message has no slot for the age found on
            // the return.
            NewMsq(MSGID.No55YearOld, "You have to be 55 years or older to claim the school tax credit for homeowners", "Vous devez être âgé de 55 ans ou plus pour demander le crédit de l'impôt scolaire pour les propriétaires");
            // The two logging-tax messages separate the case of tax with no logging income at all
            // from the case of tax larger than the income. A caller reports whichever one applies
            // rather than a single combined text.
            NewMsq(MSGID.LoggingTaxNotLogInc, "Schedule 1: Logging tax provided without logging income", "Annexe 1 : Vous avez déclaré l'impôt sur le revenu d'opérations forestières sans déclarer un revenu pour opérations forestières");
            NewMsq(MSGID.LoggingTaxGTLogInc, "Schedule 1: Logging tax provided is greater than logging income", "Annexe 1 : Vous avez spécifié un impôt payé sur le revenu d'opérations forestières supérieur au revenu des opérations forestières");
            // This message has no slot: it rejects the Yukon identification number without
            // repeating it.
            NewMsq(MSGID.InvalidFirstNatID, "Not a valid Yukon First Nations identification number", "Le numéro d’identification des Premières Nations du Yukon n'est pas valide");
            // The age of 19 is fixed in the text. Unlike AgeLess18, this message has no slot for
            // the line or form, so it reads the same wherever it is used.
            NewMsq(MSGID.AgeLess19, "You have to be 19 or older to use this line", "Vous devez être âgé de 19 ans ou plus pour utiliser cette ligne");
            // {0} is the rejected name itself and comes first in both languages: a caller passing
            // X1 gets "X1 is not a valid name".
            NewMsq(MSGID.NAME_NOT_VALID, "{0} is not a valid name", "{0} n'est pas un nom valide");
            // There are three negative-amount messages with rising detail: no slot here, then line
            // and form ({0} line, {1} form), then line only ({0}). The caller picks the one that
            // matches the details it has at hand. F5013L24 and MsgNeg further down cover boxes and
            // single entries.
            NewMsq(MSGID.NegativeAmount, "A negative amount is not allowed at this line", "Un montant négatif n’est pas permis à cette ligne");
            NewMsq(MSGID.NegativeAmountLine, "A negative amount is not allowed at line {0} of {1}. Verify your entries", "Un montant négatif n’est pas permis à la ligne {0} du {1}. Vérifiez vos données");
            NewMsq(MSGID.NegativeAmountLine2, "A negative amount is not allowed at line {0}. Verify your entries", "Un montant négatif n’est pas permis à la ligne {0}. Vérifiez vos données");
            NewMsq(MSGID.S7Line240, "Schedule 7: The amount at line 14 cannot exceed the amount at line 16", "Annexe 7 : La valeur de la ligne 14 ne peut pas être supérieure à la valeur de la ligne 16");
            NewMsq(MSGID.Line1GTLine2, "The amount at line {0} cannot exceed the amount at line {1}", "La valeur de la ligne {0} ne peut pas être supérieure à la valeur de la ligne {1}");
            // The text states that provincial data will be lost, so it reads as a warning before
            // the change takes effect. PROVINCE_CHANGED near the end states the loss as already
            // done, in other words.
            NewMsq(MSGID.ProvChanged, "The province of residence changed; all the previously provided provincial information will be lost", "Vous avez changé la province de résidence; toute l’information provinciale que vous avez entrée sera perdue");
            // No slot: the message asks for both the federal and the provincial amounts without
            // naming the line.
            NewMsq(MSGID.FedProvAmount, "Enter both federal and provincial amounts", "Inscrivez les montants fédéraux et provinciaux");
            // {0} carries the error detail after a fixed prefix and a colon. A detail "disk full"
            // would read "Unexpected error : disk full".
            NewMsq(MSGID.UnexpectedError, "Unexpected error : {0}", "Erreur inattendue : {0}");
            // This is the same wording as VALIDATE_NO_ERRORS further down, apart from the final
            // period. The two MSGIDs hold separate copies, so a wording change has to be made on
            // both.
            NewMsq(MSGID.NoError, "Your return does not contain any errors or any warnings", "Votre déclaration ne contient pas d'erreurs ou d'avertissements");
            NewMsq(MSGID.DateNotValid, "Not a valid date", "La date n'est pas valide");
            // {0} is the zone and {1} the day limit. The text also tells the user that the value
            // was set to the maximum, so it fits a place where that limit has already been
            // applied. A zone A value of 400 against a limit of 366 would read "zone A is greater
            // than 366".
            NewMsq(MSGID.T2222DaysError, "Number of days in zone {0} is greater than {1}; setting it to the maximum value", "Le nombre de jours dans la zone {0} est supérieur à {1}; la valeur maximale est utilisée");
            // The 6-month threshold is fixed in both texts. T2222_AandBOverlap after it covers
            // overlapping date ranges for zones A and B, with no slots.
            NewMsq(MSGID.T2222_SPAN_LESS6Months, "T2222: You lived in a prescribed northern zone or in a prescribed intermediate zone for less than 6 months.", "T2222 : Vous avez habité une zone nordique visée par règlement ou une zone intermédiaire visée par règlement durant moins de 6 mois");
            NewMsq(MSGID.T2222_AandBOverlap, "T2222: The periods of residence of zone A and zone B are overlapping. Please correct the start and end dates.", "T2222 : Les périodes de résidence en zone A et en zone B se recoupent. Veuillez corriger les dates de début et de fin.");
            // This message and FiscalYearEndError bracket the allowed years: the start year no
            // earlier than the tax year minus one, and the end year no later than the tax year
            // plus one. If the tax year is N, a start in N - 2 or an end in N + 2 falls outside.
            // {0} in each is the form label.
            NewMsq(MSGID.FromDateYearError, "{0}: Valid years for start date cannot be less than the current tax year minus one.", "{0} : Les années valides comme date de début ne peuvent pas être antérieures à l’année d’imposition courante moins un");
            // {0} is the fiscal year as shown to the user. The next message, about a span longer
            // than 12 months, has no slot.
            NewMsq(MSGID.FiscalYearError, "The fiscal year {0} is not valid", "L'année fiscale {0} n'est pas valide");
            NewMsq(MSGID.FiscalYearMoreThanOneYear, "The fiscal year span more than one year(12 months)", "L'année fiscale s'étale sur plus d’un an(12 mois)");
            NewMsq(MSGID.FiscalYearEndError, "{0}: Valid years for end date cannot exceed the current tax year plus one", "{0} : Les années valides comme date de fin ne peuvent pas être postérieures à l’année d’imposition courante plus un");
            // {0} is the ceiling for the summed amounts in other income. Entries of 600 and 500
            // against a ceiling of 1000 fit the message.
            NewMsq(MSGID.Line130OtherError, "The sum of the amounts included in other income cannot exceed {0}", "La somme des montants inclus dans les autres revenus ne doit pas être supérieure à {0}");
            // The user either enters a net income or ticks NIL. The same either-or comes back in
            // ERROR_1, INC_SP_NIL, BID_UserSC, NYI, K and LINE_236_REQUIRED, each under its own
            // MSGID and wording.
            NewMsq(MSGID.SpouseIncNilErr, "Please provide the spouse or common-law partner’s net income or check the NIL indicator", "Inscrivez le revenu net du conjoint ou du conjoint de fait ou cochez la case NÉANT");
            NewMsq(MSGID.DEPEND_INC_NIL, "Schedule 5 - Line 305: Please provide the eligible dependant net income or check the NIL indicator", "Annexe 5 - Ligne 305 : Veuillez fournir le revenu net de la personne à charge admissible ou cocher l'indicateur NÉANT");
            // The marital status rule and the age rule for an eligible dependant are separate
            // MSGIDs, so a claim breaking both would need both messages. Neither takes a slot.
            NewMsq(MSGID.ELG_DEPEND_MARIED, "You cannot claim an eligible dependant if your marital status is married or common law", "Vous ne pouvez pas demander une personne à charge admissible si votre état civil est marié ou conjoint de fait");
            NewMsq(MSGID.ELG_DEPEND_OLD18, "You cannot claim an eligible dependant for a dependant whose age is 18 years or more.", "Vous ne pouvez pas demander le credit pour une personne à charge dont l'âge est 18 ans ou plus.");
            NewMsq(MSGID.DEPEND331LS18, "Schedule 1 line 331: A claim for medical expenses for other dependant whose age is less than 18 years. Use line 330 instead.", "Annexe 1, ligne 331 : Une demande de frais médicaux pour une autre personne à charge dont l'âge est inférieur à 18 ans. Utilisez la ligne 330 à la place.");
            // This is a reminder about a limit described on T778, not a computed check. The text
            // quotes no amount and has no slot.
            NewMsq(MSGID.DEPENDBORDING_INC, "T778: This is a reminder to ensure that the expenses that relate to a stay in a boarding school or an overnight camp does not exceed the maximum allowed amount as described on form T778.", "T778 : Assurez-vous que les dépenses relatives à des frais payés à un pensionnat ou à une colonie de vacances ne dépassent pas le montant maximal permis tel que décrit sur \u200B\u200Ble formulaire T778.");
            // The text says that the second claim is being cleared, so it fits a place where the
            // duplicate is removed as the message is shown. The first claim is the one kept.
            NewMsq(MSGID.DuplicateDepend, "A dependant can only be claimed once; clearing the second claim", "Le montant ne peut être demandé qu'une seule fois pour la même personne à charge; la deuxième demande est en cours de suppression");
            // Five fiscal-date messages take {0} as the form label. They separate a missing start,
            // a missing end, the order of the two dates, and an invalid day of the month for each
            // end. A form labelled T2125(1) would read "T2125(1): missing a mandatory fiscal year
            // start date".
            NewMsq(MSGID.FiscalYearStartError, "{0}: missing a mandatory fiscal year start date", "{0} : La date de début de l'année fiscale est obligatoire");
            NewMsq(MSGID.MissFiscalYearEnd, "{0}: missing a mandatory fiscal year end date", "{0} : La date de fin de l'année fiscale est obligatoire");
            NewMsq(MSGID.FiscalYearEndStartError, "{0}: the fiscal year start date cannot precede the fiscal year end date", "{0} : La date de début de l'année fiscale ne peut pas précéder la date de fin de l'année fiscale");
            NewMsq(MSGID.FiscalYearStartDayError, "{0}: the fiscal year start date is not a valid date; please make sure to enter a valid day of the month", "{0} : La date de début de l'année fiscale n'est pas valide; veuillez inscrire un jour du mois valide");
            NewMsq(MSGID.FiscalYearEndDayError, "{0}: the fiscal year end date is not a valid date; please make sure to enter a valid day of the month", "{0} : La date de fin de l'année fiscale n'est pas valide; veuillez inscrire un jour du mois valide");
            // {0} is the form label; the message only notes that the accounting method field is
            // empty.
            NewMsq(MSGID.AccountMethodMissing, "{0}: Accounting method is missing", "{0} : La méthode de comptabilité n'est pas indiquée");
            // The limit of 30 is written into both literals and the tax year is appended at the
            // end of each. Changing the limit means editing both texts.
            // DependentExpListExceedLimite further down states the same limit and adds that
            // entries past the 30th are not kept.
            NewMsq(MSGID.ChildExpNumbGt5, "The number of child care expenses exceeds the maximum (30) supported by ZenleRex " + TaxEngineManager.TAX_YEARST, "Le nombre de frais de garde d'enfants est supérieur au nombre maximal (30) alloué dans ZenleRex " + TaxEngineManager.TAX_YEARST);
            // {0} is the form label. In the business-name message that follows, the text tells the
            // user to type their own name when there is no business name.
            NewMsq(MSGID.SFDAddressMissing, "{0}: Business address and/or postal code is invalid or is missing", "{0} : L'adresse et/ou le code postal de l'entreprise est invalide ou manquant");
            NewMsq(MSGID.SFDBusinessNameMissing, "{0}: Business name is missing. Enter your name if you do not have a business name", "{0} : Le nom de l'entreprise manque. Inscrivez votre nom si vous n'avez pas un nom d'entreprise");
            NewMsq(MSGID.Amount1OR2, "Please enter either {0} or {1}", "Veuillez indiquer {0} ou {1}");
            // {0} is the printing failure detail, placed after a fixed prefix.
            NewMsq(MSGID.PrintError, "Printing device error: {0}", "Erreur d'imprimante : {0}");
            // There are two duplicate-SIN messages. This one, for a return already loaded, has no
            // slot. SIN_EXISTS2 names the clashing SIN as {0} for a return already in the
            // database. Both use \n to put the instruction on its own line.
            NewMsq(MSGID.SIN_EXISTS, "The social Insurance Number is already used by a loaded return.\nClose the existing return and try again", "Le numéro d'assurance sociale est déjà utilisé dans une déclaration ouverte. \nFermez la déclaration existante et réessayez.");
            NewMsq(MSGID.SIN_EXISTS2, "The sociale Insurance Number ({0}) is already used by an existing return in the database.\nModify the SIN and try again", "Le numéro d'assurance sociale ({0}) est déjà utilisé par une déclaration existante dans la base de données. \nModifiez le NAS et réessayez.");
            // Four T1 questions that need an answer (GST/HST credit, citizenship, language,
            // foreign property) each have their own MSGID. None takes a slot. The language message
            // uses \" escapes to quote the section name.
            NewMsq(MSGID.GSTC_missing, "You must specify if you are applying for the GST/HST credit. Please check Yes or No on T1 page 1 of your return", "Vous devez indiquer si vous demandez le crédit pour la TPS/TVH. Veuillez cocher Oui ou Non sur la page 1 du T1 de votre déclaration.");
            NewMsq(MSGID.ECR_missing, "You must specify if you are a Canadian citizen. Please check Yes or No on T1 page 1 of your return", "Vous devez indiquer si vous êtes citoyen canadien. Veuillez cocher Oui ou Non sur la page 1 du T1 de votre déclaration.");
            NewMsq(MSGID.Language_missing, "You must specify your language of correspondence. Please check the appropriate box in the \"Information about you\" section of T1 page 1 of your return", "Vous devez indiquer votre langue de correspondance. Veuillez cocher la case appropriée de la section \"Vos renseignements\" sur la page 1 du T1 de votre déclaration.");
            NewMsq(MSGID.ForeignProprerty_missing, "You need to answer the foreign property question on top of page 2 of your return.", "Vous devez répondre à la question de possession de biens étrangers à la page 2 de votre déclaration.");
            // The \" escapes put quotation marks around Yes, the answer the user has to give. The
            // English text is two literals joined after "(T4(Box52) and/or T4A(Box34)). ".
            // WARNING_1 to WARNING_23 are numbered names with gaps (there is no WARNING_19), so
            // the numbers do not count the warnings.
            NewMsq(MSGID.WARNING_1, "You deducted an amount at line 207 and you did not provide any pension adjustment " +
                "(T4(Box52) and/or T4A(Box34)). Please click \"Yes\" to confirm that you do not have any pension adjustement.", "Vous avez déduit un montant à la ligne 207 et vous n'avez pas entré le facteur d’équivalence (T4(case 52) et/ou T4A(case 34)). Veuillez cocher \"Oui\" pour confirmer que vous n'avez pas de facteur d’équivalence.");
            NewMsq(MSGID.WARNING_2, "You did not report any income (more than $1) at lines 101 to line 147. Please click \"Yes\" to confirm that you did not receive any income.", "Vous n'avez pas déclaré de revenu (de plus de 1 $) aux lignes 101 à 147. Veuillez cocher \"Oui\" pour confirmer que vous n’avez reçu aucun revenu.");
            // This is a reminder about box 20 of T4A and the commission form. ERROR_7 further down
            // is the error for the same box when the commission form is missing entirely.
            NewMsq(MSGID.WARNING_3, "You reported T4A Self-employed commissions (box 20). Make sure the amount reported at Box 20 is included in the Commission form Gross income", "Vous avez déclaré des commissions de travail indépendant (case 20). Assurez-vous que le montant déclaré à la case 20 est inclus dans le revenu brut de commission");
            // The age of 65 and box 18 are fixed in the text. The message asks for a Yes to
            // confirm that no OAS pension was received, so it reads as a question and not a plain
            // notice.
            NewMsq(MSGID.WARNING_4, "Your age is 65 or over and no old age security pension is reported on line 113 (box 18 of T4A(OAS). PLease click \"Yes\" to confirm that you did not receive any old age security pension.", "Vous avez 65 ans ou plus et vous n’avez pas déclaré une pension de la Sécurité de la vieillesse à la ligne 113 (case 18 du T4A (SV)). Veuillez cocher \"Oui\" pour confirmer que vous n’avez pas reçu la pension de la Sécurité de la vieillesse.");
            NewMsq(MSGID.WARNING_5, "You reported interest and other investment income (line 121), Verify that the proper supporting amounts are entered at lines 9909, 9910, and 9912 of form Netfile. Check Yes if you have already verified the previous statement. Otherwise check No to go to form Netfile.", "Vous avez déclaré des intérêts et autres revenus d’investissement (ligne 121). Vérifiez que les montants appropriés sont inscrits aux lignes 9909, 9910 et 9912 du formulaire IMPÔTNET. Cochez Oui si vous avez déjà vérifié les montants précédents. Autrement, cochez Non pour aller au formulaire IMPÔTNET.");
            NewMsq(MSGID.WARNING_6, "You reported self-employment income, Please verify if lines 5507 and 5345 of Form Netfile apply to " +
                "you and if so, enter the proper amount or verify that the entered amounts, if any, are correct.", "Vous avez déclaré un revenu d'un travail indépendant. Vérifiez que les lignes 5507 et 5345 du formulaire IMPÔTNET s’appliquent à vous et si c’est le cas, inscrivez les montants appropriés ou vérifiez que les montants inscrits sont exacts.");
            // No slot: the message notes that T4A(OAS) amounts do not fit the age on the return,
            // without saying which age limit was used.
            NewMsq(MSGID.WARNING_7, "You provided T4A (OAS) amounts that do not apply to your situation due to age restrictions.", "Les montants déclarés sur le T4A (SV) ne s’appliquent pas à votre situation en raison de votre âge.");
            // Here the English split puts the joining space at the start of the second literal ("
            // you") rather than at the end of the first. Either way the joined text has one space.
            NewMsq(MSGID.WARNING_8, "You reported farming income, Please verify if lines 6 and 11 of form T936 apply to" +
                " you and if so, enter the proper amounts or verify that the entered amounts, if any, are correct.", "Vous avez déclaré des revenus d'agriculture. Veuillez vérifier que les lignes 6 et 11 du formulaire T936 s’appliquent à vous et si c'est le cas, inscrivez les montants appropriés ou vérifiez que les montants inscrits sont exacts.");
            // Two literals make up the English text, joined after "correct amount ". The message
            // pairs T4F box 14 with box 16 and has no slot.
            NewMsq(MSGID.WARNING_9, "You reported  fishing income T4F (box 14). Please ensure that you entered the correct amount " +
                "for the employment insurance (EI) insurable earnings T4F (box 16).", "Vous avez déclaré des revenus de pêche sur le T4F (case 14). Assurez-vous d’inscrire le montant exact des gains assurables d'assurance-emploi (AE) sur le T4F (case 16).");
            // Three literals make up the English text. Each continuation starts with a space (" to
            // enter", " dividend") so that the joined sentence reads with single spaces.
            NewMsq(MSGID.WARNING_10, "You are deducting carrying charges and interest expenses (line 221). Make sure" +
                " to enter at Line 9913 of Netfile form any interest expenses relating to money borrowed to earn interest," +
                " dividend, and royalty income", "Vous avez des déductions de frais financiers et de frais d'intérêts (ligne 221). Assurez-vous d’inscrire à la ligne 9913 du formulaire IMPÔTNET les frais d'intérêts relatifs à l'argent emprunté servant à générer des revenus d'intérêts, des dividendes et des redevances.");
            // WARNING_11 to WARNING_15 each tie one T1 line to the T691 lines it may affect. They
            // have no slots, so the pairings are fixed text and changing one means editing both
            // languages of that message.
            NewMsq(MSGID.WARNING_11, "Entry at line 122 may have minimum tax implication: T691 line 6784", "Le montant inscrit à la ligne 122 peut avoir des implications d’impôt minimum : T691 (ligne 6784)");
            NewMsq(MSGID.WARNING_12, "Entry at line 126 may have minimum tax implication: T691 line 6783", "Le montant inscrit à la ligne 126 peut avoir des implications d’impôt minimum : T691 (ligne 6783)");
            NewMsq(MSGID.WARNING_13, "Entry at line 221 may have minimum tax implication: T691 line 6782, 6784, and 6786", "Le montant inscrit à la ligne 221 peut avoir des implications d’impôt minimum : T691 (lignes 6782, 6784 et 6786)");
            NewMsq(MSGID.WARNING_14, "Entry at line 224 may have minimum tax implication: T691 line 6786", "Le montant inscrit à la ligne 224 peut avoir des implications d’impôt minimum : T691 (ligne 6786)");
            NewMsq(MSGID.WARNING_15, "Entry at line 232 (other deductions) may have minimum tax implication: T691 lines 6782, 6784, 6786", "Le montant inscrit à la ligne 232 (autres déductions) peut avoir des implications d’impôt minimum : T691 (lignes 6782, 6784 et 6786)");
            // This and TUITION_CARRYFORWARD both flag a Schedule 11 amount found on only one of
            // the federal and provincial schedules: designated transfers here, unused tuition
            // there.
            NewMsq(MSGID.WARNING_16, "Only one of the Provincial or Federal schedule 11 has designated transfer amounts (line 20). Please verify your entries.", "Seulement une des deux annexes 11, soit fédérale ou provinciale, contient un montant transféré (ligne 20). Veuillez vérifier vos données.");
            // (TaxEngineManager.TAX_YEAR - 1) is in parentheses so the subtraction is done on the
            // number before the result is joined to the text. Without them, C# would join TAX_YEAR
            // to the string first and then try to subtract 1 from a string, which does not
            // compile. A TAX_YEAR of N makes the text name N - 1, the prior return.
            NewMsq(MSGID.TUITION_CARRYFORWARD, "Only one of the Provincial or Federal schedule 11 has unused tuition amount " +
                "(S11 line 1) from your " + (TaxEngineManager.TAX_YEAR - 1) + " return.", "Seulement une des deux annexes 11, soit fédérale ou provinciale, contient un montant inutilisé de frais de scolarité (ligne 1 du S11) de votre déclaration de " + (TaxEngineManager.TAX_YEAR - 1) + ".");
            NewMsq(MSGID.WARNING_17, "MB479: You are claiming the Net property tax (line 6112) but you did not claim the education property tax credit (line 6114). " +
                "Please click \"Yes\" to confirm that you did not receive the education property tax credit.", "MB479 : Vous demandez l’impôt foncier net (ligne 6112) mais vous n’avez pas demandé le crédit d'impôt foncier en matière d'éducation (ligne 6114). Veuillez cocher \"Oui\" pour confirmer que vous n’avez pas reçu le crédit d'impôt foncier en matière d'éducation.");
            // WARNING_18_1 and WARNING_18 describe the same MB479 situation for two places: one
            // sends the user to the form, the other to a \"Set...\" button. The French text
            // carries its own button label in quotes.
            NewMsq(MSGID.WARNING_18_1, "MB479: You reported social assistance benefits (Line 11 of T5007) and you provided no entry at field 6130 of MB479. Please use MB479 to provide the missing information", "MB479 : Vous avez déclaré des prestations d’assurance sociale (ligne 11 du T5007) mais n'avez fourni aucune entrée sur le champ 6130 du MB479. Utilisez MB479 pour inscrire les informations manquantes");
            NewMsq(MSGID.WARNING_18, "MB479: You reported social assistance benefits(Line 11 of T5007) and you provided no entry at field 6130 of MB479. Please click on the button \"Set...\" and provide the missing information", "MB479 : Vous avez déclaré des prestations d’assurance sociale (ligne 11 du T5007) mais n'avez fourni aucune entrée sur le champ 6130 du MB479. Cliquez sur le bouton \"Régler...\" et fournissez les informations manquantes");
            NewMsq(MSGID.WARNING_20, "NT479: You are claiming the cost of living supplement and did not provide the spouse's basic cost of living tax credit(line 6248)", "NT479 : Vous demandez le crédit d'impôt pour le coût de la vie mais vous n’avez pas indiqué le crédit d'impôt pour le coût de la vie de votre conjoint (ligne 6248)");
            // The English text is two literals and the French text one. They sit on separate
            // source lines of the call, but as arguments they are still only the second and third.
            NewMsq(MSGID.WARNING_21, "You reported an amount at Line 130. If applicable, please identify whether any income reported " +
                "on line 130 is a recovery of exploration and development expenses (line 6811 of form T936) or other property income (line 6810 of form T936).",
                "Vous avez inscrit un montant à la ligne 130. Si requis, indiquez s’il y a un revenu déclaré à la ligne 130 qui est la récupération des frais d'exploration et d'aménagement (ligne 6811 du formulaire T936) ou un revenu de biens déclarés (ligne 6810 du formulaire T936).");
            NewMsq(MSGID.WARNING_22, "Your T4 slip indicates that you are self-employed worker engaged by a Placement Agency." +
                " Please use Netfile form (line 5347) to enter the self-employed placement agency income. " +
                "Also, you should fill a statement of business activities to calculate your business income.", "Votre feuillet T4 indique que vous êtes un travailleur indépendant avec une agence de placement. Veuillez inscrire votre revenu de l’agence de placement à la ligne 5347 du formulaire IMPÔTNET. Vous devez également remplir un état des résultats des activités d'une entreprise pour calculer votre revenu de travail indépendant.");
            // {0} opens the text as the form label. It is the only slot, so the same warning
            // wording fits any provincial form passed in.
            NewMsq(MSGID.WARNING_23, "{0}: Provincial credits calculation may be affected if your spouse or partner was confined to a prison or similar institution." +
                " If this situation applies to you, then use the Netfile form to check the corresponding box.", "{0} : Le calcul des crédits provinciaux peut être touché si votre conjoint ou conjoint de fait a été détenu dans une prison ou dans un établissement semblable. Si cette situation s’applique à vous, cochez la case appropriée du formulaire IMPÔTNET.");
            NewMsq(MSGID.YoungChildrenAmount, "{0}: You have young children and you did not complete the required lines to claim the associated credit." +
                " If applicable, use form {0} line {1} to claim the credit.", "{0} : Vous avez de jeunes enfants et vous n'avez pas rempli les lignes requises pour demander le crédit. Si requis, remplissez la ligne {1} du formulaire {0} pour demander le crédit.");
            // ERROR_1 starts a numbered run with gaps and split entries (ERROR_10_14, ERROR_10_16,
            // ERROR_13_B16, ERROR_13_B14, ERROR_31_1, ERROR_50_1). The numbers therefore do not
            // count the errors or order them.
            NewMsq(MSGID.ERROR_1, "Spouse income is zero and income NIL indicator is not set. Please use the Wizard to set the spouse income or check off the NIL indicator", "Le revenu de votre conjoint est zéro et l’indicateur NÉANT de revenu n’est pas réglé. Utilisez l’assistant pour saisir le revenu de votre conjoint ou cochez l’indicateur NEANT");
            NewMsq(MSGID.ERROR_2, "Spouse name is not provided", "Vous n’avez pas inscrit le nom de votre conjoint");
            NewMsq(MSGID.ERROR_3, "Request to transfer the refund to the instalment account (Netfile line 488) and you have no refund",
                "Demande de transférer votre remboursement à votre compte provisionnel (IMPÔTNET ligne 488) et vous n’avez pas de remboursement");
            NewMsq(MSGID.ERROR_4, "Commissions income on line 102 exceeds the amount on line 101", "Le revenu de commissions à la ligne 102 est supérieur au montant à la ligne 101");
            NewMsq(MSGID.ERROR_5, "You have indicated that your marital status changed during the year, " +
                "please set line 5522 or line 5529 of Netfile form or use the wizard to unset the marital status change indicator.", "Vous avez indiqué que votre état civil a changé pendant l’année. Cochez la ligne 5522 ou 5529 du formulaire IMPÔTNET ou utilisez l’assistant pour corriger l’information sur votre état civil.");
            NewMsq(MSGID.ERROR_6, "Schedule 5 indicates that your marital status changed during the year, please set line 5522 or line 5529 of " +
                "Netfile form or go to Schedule 5 and clear the date of marital status change.", "L'annexe 5 indique que votre état civil a changé pendant l’année. Cochez la ligne 5522 ou 5529 du formulaire IMPÔTNET ou allez à l’annexe 5 et effacez la date du changement.");
            // No slot: the two Schedule 5 lines are fixed, and the rule is that at most one of
            // them holds a value.
            NewMsq(MSGID.L5109_5110, "Both Lines 5109 and 5110 of Schedule 5 cannot be both non zero", "Les lignes 5109 et 5110 de l'annexe 5 ne peuvent pas toutes les deux contenir un montant");
            // This is the error for T4A box 20 when no commission form exists. WARNING_3 above is
            // the milder reminder about the same box when the form exists.
            NewMsq(MSGID.ERROR_7, "You reported T4A Self-employed commissions (box 20) but did not fill the self-employed Commission form; Please add the Commission form and provide the required information", "Vous avez déclaré un revenu de commissions d'un travail indépendant T4A (case 20) mais n’avez pas rempli le formulaire du revenu de commissions. Veuillez ajouter le formulaire de revenu de commissions et fournir les renseignements requis");
            NewMsq(MSGID.ERROR_8, "Income with tax withheld (Netfile line 5345) with no supporting income", "Retenue d'impôt à la source (IMPÔTNET ligne 5345) sans revenu correspondant");
            // The English text is two literals joined with a leading space on the second. The
            // message compares two provinces without showing either.
            NewMsq(MSGID.ERROR_9, "The province of self-employment differs from the province of residence." +
                " Use the wizard to change the province of self-employment and/or the province of residence.", "Votre province de travail indépendant est différente de votre province de résidence. Utilisez l’assistant pour changer la province de travail indépendant et/ou la province de résidence.");
            // ERROR_10_14 and ERROR_10_16 are the reverse of ERROR_13_B16 and ERROR_13_B14: months
            // entered without the benefit, versus the benefit entered without the months.
            // Disability pairs box 16 with box 21, and retirement pairs box 14 with box 23.
            NewMsq(MSGID.ERROR_10_14, "Verify the T4A(P) entries: No Disability benefits (Box 16 T4A(P)) is provided and " +
                "the number of months a disability benefit is received is provided (Box 21 T4A(P))", "Vérifiez les données du T4A(P). Vous n’avez pas indiqué de montant de prestation d'invalidité (case 16 du T4A(P)) alors que le nombre de mois où ces prestations ont été reçues est inscrit (case 21 du T4A(P))");
            NewMsq(MSGID.ERROR_10_16, "Verify the T4A(P) entries: No retirement benefits (Box 14 T4A(P)) is provided and " +
                "the number of months a retirement benefit is received is provided (Box 23 T4A(P))", "Vérifiez les données du T4A(P). Vous n’avez pas indiqué de montant de prestation de retraite (case 14 du T4A(P)) alors que le nombre de mois où ces prestations ont été reçues est inscrit (case 23 du T4A(P))");
            // The 12-month cap on boxes 21 and 23 is fixed. With 7 months of disability and 6 of
            // retirement, the total of 13 breaks it. The text tells the user to split the months
            // when both benefits apply.
            NewMsq(MSGID.T4AP_B21GT12, "The total of Boxes 21 and 23 of T4A(P) cannot exceed 12 months. If you have both disability and pension " +
                "benefits, then split the number of months between box 21 and box 23.", "Le total des cases 21 et 23 du T4A(P) ne peut pas dépasser 12 mois. Si vous avez des prestations d'invalidité et de retraite, divisez le nombre de mois entre la case 21 et la case 23.");
            NewMsq(MSGID.L372_NoPension, "Line 372 of schedule 8/RC381 is used without a pension income on T4A(P)", "La ligne 372 de l'annexe 8/RC381 est utilisée sans qu'un revenu de pension ne soit indiqué sur le feuillet T4A(P)");
            NewMsq(MSGID.L372NoSelfEmplNoEmpl, "Line 372 of schedule 8/RC381 is used without a self-employment income. Clear line 372 of Schedule 8/RC381.", "La ligne 372 de l'annexe 8/RC381 est utilisée sans qu'un revenu de travail indépendant ne soit indiqué. Effacez la ligne 372 de l'annexe 8/RC381.");
            NewMsq(MSGID.L374NoSelfEmplNoEmpl, "Line 374 of schedule 8/RC381 is used without a self-employment income. Clear line 374 of Schedule 8/RC381.",
                "La ligne 374 de l'annexe 8/RC381 est utilisée sans qu'un revenu de travail indépendant ne soit indiqué. Effacez la ligne 374 de l'annexe 8/RC381.");
            // The English text is two literals joined after "prior CPT30 election but ". The
            // message pairs an earlier election with a missing revocation.
            NewMsq(MSGID.L374WithElecNoRevoc, "Line 374 of schedule 8/RC381 is used with a prior CPT30 election but " +
                "without a CPT30 revocation.", "La ligne 374 de l'annexe 8/RC381 est utilisée avec une élection antérieure de CPT30 mais sans une révocation de CPT30.");
            NewMsq(MSGID.L372And374, "Schedule 8/RC381: Only one of line 372 or line 374 can be set.", "Annexe 8/RC381 : Seulement une des lignes 372 ou 374 peut être remplie.");
            // {0} is the box whose entry is over 12. The limit of 12 is fixed in both texts, so an
            // entry of 13 in the box passed would fit it.
            NewMsq(MSGID.L372L374GT12, "Schedule 8/RC381: The entry in box {0} cannot be greater than 12.", "Annexe 8/RC381 : L'entrée à la case {0} ne peut pas être supérieure à 12");
            // There are three either-or rules at different levels: this year's election and
            // revocation dates here, previous-year dates in CPT30PriorElecRevoke, and
            // previous-year check boxes in PrevElecAndPrevRevoc.
            NewMsq(MSGID.CPT30ElecRevoke, "Schedule 8/RC381: You can only set the election date or the revocation date but not both.", "Annexe 8/RC381 : Vous pouvez inscrire la date de l'élection ou la date de révocation, mais pas les deux dates.");
            // The English text is two literals. The rule forbids the CPT20 election on T4 income
            // once a CPT30 election or revocation exists, and it takes no slot.
            NewMsq(MSGID.CPT30ElecRevokeL5030, "Schedule 8/RC381: Election to pay additional CPP contributions on T4 income (CPT20) is not allowed " +
                "when an election or revocation was made using CPT30.", "Annexe 8/RC381 : Le choix de verser des cotisations supplémentaires au RPC sur les revenus T4 (CPT20) n'est pas autorisé lorsqu'une élection ou une révocation a été faite en utilisant le CPT30.");
            NewMsq(MSGID.CPT30PriorElecRevoke, "Schedule 8/RC381: You can only set a previous tax year election date or " +
                "a previous tax year revocation date but not both.", "Annexe 8/RC381 : Vous pouvez inscrire la date de l'élection pour une année d'imposition précédente ou la date de révocation pour une année d'imposition précédente, mais pas les deux dates.");
            NewMsq(MSGID.PrevElecAndPrevRevoc, "Schedule 8/RC381: You can only check the previous election or the previous revocation but not both.", "Annexe 8/RC381 : Vous pouvez cochez l'élection pour une année précédente ou cochez la révocation pour une année précédente, mais pas les deux.");
            NewMsq(MSGID.L374_WithPrevRevoc, "Schedule 8/RC381: Line 374 is set and a previous revocation is already in effect.", "Annexe 8/RC381 : Ligne 374 a une valeur et une révocation précédente est déjà en vigueur.");
            NewMsq(MSGID.CPT30InvalidRevocation, "Schedule 8/RC381: Invalid revocation date. Clear or correct the CPT30 revocation date.", "Annexe 8/RC381 : Date de révocation invalide. Effacez ou corrigez la date de révocation du CPT30.");
            NewMsq(MSGID.L372NoElection, "Schedule 8/RC381: It is not allowed to have NO CPT30 election but have an election to stop CPP on self-employment income at line 372.", "Annexe 8/RC381 : Il n'est pas autorisé de n'avoir aucune élection du CPT30 mais d'avoir une élection d'arrêter les cotisations au RPC sur le revenu d'un travail indépendant à la ligne 372.");
            // ERROR_11 and ERROR_12 require box 20 whenever box 16 or box 14 holds a benefit.
            // ERROR_14 below states the wider rule over boxes 14 to 19.
            NewMsq(MSGID.ERROR_11, "The disability benefit amount from Box 16 of T4A(P) requires" +
                " an amount at Box 20 of T4A(P)", "Le montant de la prestation d'invalidité (case 16 du T4A(P)) nécessite un montant à la case 20 de T4A (P)");
            NewMsq(MSGID.ERROR_12, "The retirement benefit amount from Box 14 T4A(P) requires an amount at Box 20 of T4A(P)", "Le montant de la prestation de retraite (case 14 du T4A(P)) nécessite un montant à la case 20 de T4A (P)");
            // The two ERROR_13 messages ask for the month count that goes with each benefit: box
            // 21 for box 16 and box 23 for box 14. Neither shows the amount found.
            NewMsq(MSGID.ERROR_13_B16, "Disability benefits (Box 16 T4A(P)) is provided and the number of months these benefits were received is not indicated at Box 21.", "Vous avez inscrit un montant de prestation d'invalidité (case 16 du T4A(P)) et vous n’avez pas indiqué le nombre de mois que ces prestations ont été reçues (case 21 du T4A(P))");
            NewMsq(MSGID.ERROR_13_B14, "Retirement benefits (Box 14 T4A(P)) is provided and the number of months these benefits were received is not indicated (Box 23 T4A(P))", "Vous avez inscrit un montant de prestation de retraite (case 14 du T4A(P)) et vous n’avez pas indiqué le nombre de mois que ces prestations ont été reçues (case 23 du T4A(P))");
            // Boxes 14 to 19 must sum to more than zero and no more than box 20. A sum of 500
            // passes when box 20 is 500 or more and fails when box 20 is 400. A sum of zero fails
            // whatever box 20 holds.
            NewMsq(MSGID.ERROR_14, "T4A(P) amounts contain an error. Please ensure that the sum of the amounts of boxes " +
                "14 to 19 is not equal to zero and must be less or equal to the amount of box 20", "Les montants du T4A(P) contiennent une erreur. Assurez-vous que la somme des montants des cases 14 à 19 n'est pas égal à zéro et doit être inférieur ou égal au montant de la case 20");
            // Box 14 must include boxes 15, 17 and 33. With 100, 50 and 25 in those boxes, a box
            // 14 below 175 breaks the rule.
            NewMsq(MSGID.T4EB14_INVALID, "T4E amounts contain an error. Please ensure that Box 14 includes the amounts in boxes 15, 17, and 33", "Les montants du feuillet T4E contiennent une erreur. Assurez-vous que la case 14 comprend les montants qui figurent aux cases 15, 17 et 33");
            NewMsq(MSGID.ERROR_15, "The interest and other investment income at line 121 is less than the sum of bank interest (Netfile line 9909), " +
                "bond interest (Netfile line 9910), interest from mortgages (Netfile line 9912), and interest from T3 (Box 25). " +
                "Please make sure NOT to report T3 box 25 sums on lines 9909, 9910 and/or 9912 ", "Le revenu déclaré des intérêts et des investissements à la ligne 121 est inférieur à la somme des intérêts bancaires (IMPÔTNET ligne 9909), des intérêts des obligations (IMPÔTNET ligne 9910), des intérêts hypothécaires (IMPÔTNET ligne 9912) et des intérêts du feuillet T3 (case 25). Assurez-vous de NE PAS déclarer la somme de la case 25 du T3 aux lignes 9909, 9910 et/ou 9912");
            // ERROR_16 to ERROR_19 each pair one line with the lines that must also hold an entry
            // for it. The pairings are fixed text, so none of them takes a slot.
            NewMsq(MSGID.ERROR_16, "T936: Entry at line 6808 with no entry on line 232, line 141 or line 143 is not allowed", "T936 : Vous ne pouvez pas inscrire un montant à la ligne 6808 si la ligne 232, 141 ou 143 est laissée vide");
            NewMsq(MSGID.ERROR_17, "T936: Entry at line 6810 with no entry on any line of 114, 115, 130, 141, 143 or 251 is not allowed", "T936 : Vous ne pouvez pas inscrire un montant à la ligne 6810 si la ligne 114, 115, 130, 141, 143 ou 251 est laissée vide");
            NewMsq(MSGID.ERROR_18, "T936: Entry at line 6811 with no entry on line 130 is not allowed", "T936 : Vous ne pouvez pas inscrire un montant à la ligne 6811 si la ligne 130 est laissée vide");
            NewMsq(MSGID.ERROR_19, "T936: Entry at line 5365 with no entry on line 176 of Schedule 3 is not allowed", "T936 : Vous ne pouvez pas inscrire un montant à la ligne 5365 si la ligne 176 de l'annexe 3 est laissée vide");
            // The two-thirds limit is fixed in the text. With earned income of 30000, child care
            // expenses may not exceed 20000.
            NewMsq(MSGID.ERROR_20, "T778: child care expenses cannot exceed two-thirds of earned income", "T778 : Les frais de garde d'enfants ne peuvent pas être supérieurs aux deux tiers du revenu gagné");
            NewMsq(MSGID.ERROR_21, "T691: Entry at line 6782 with no corresponding entry at line 221 or 232", "T691 : Montant à la ligne 6782 sans montant correspondant à la ligne 221 ou 232");
            NewMsq(MSGID.ERROR_22, "The value of line 244 is greater than the value of line 101.", "La valeur de la ligne 244 est supérieure à la valeur de la ligne 101.");
            NewMsq(MSGID.ERROR_23, "T2222: Entry at line 6757 with no entry at line 6749", "T2222 : Vous ne pouvez pas inscrire un montant à la ligne 6757 si la ligne 6749 est laissée vide");
            NewMsq(MSGID.ERROR_24, "T2222: Entry at line 6759 with no entry at line 6752", "T2222 : Vous ne pouvez pas inscrire un montant à la ligne 6759 si la ligne 6752 est laissée vide");
            // ERROR_25 covers QPP/CPP contributions with no pensionable earnings. EI_AND_NO_INC
            // below is the matching check for EI, tied to T4 box 24.
            NewMsq(MSGID.ERROR_25, "QPP/CPP contributions without QPP/CPP Pensionable earnings", "Cotisations au RPC/RRQ sans gains admissibles au RPC/RRQ");
            NewMsq(MSGID.EI_AND_NO_INC, "EI contributions without EI insurable earnings (T4 box 24)", "Cotisations à l'AE sans gains assurables d'AE (case 24 du T4)");
            NewMsq(MSGID.ERROR_27, "T1212: Line 6521 requires an entry at line 132 of Schedule 3", "T1212 : La ligne 6521 nécessite un montant à la ligne 132 de l'annexe 3");
            NewMsq(MSGID.ERROR_28, "Schedule 7: Line 240 cannot exceed the total of line 130 minus line 6810 of T936, plus 115 and 129.", "Annexe 7 : Le montant de la ligne 240 ne peut pas être supérieur au total de la ligne 130 moins la ligne 6810 du T936, plus 115 et 129.");
            // {0} is the Schedule 9 line where the claim was made. The text asks for the matching
            // disposition on Schedule 3.
            NewMsq(MSGID.ERROR_29, "Schedule 9: Claim at line {0} without reporting the disposition of the property on Schedule 3", "Annexe 9 : Vous faites une demande à la ligne {0} sans déclarer la disposition de la propriété à l'annexe 3");
            // ERROR_30 and ERROR_33 flag amounts given on only one of the federal and provincial
            // Schedule 2: pension income here, disability amounts in ERROR_33.
            NewMsq(MSGID.ERROR_30, "Schedule 2: Only one of Provincial or Federal pension income amounts is provided, please verify your entries", "Annexe 2 : Vous avez fourni un seul montant de revenu de pension provincial ou fédéral. Veuillez vérifier vos données");
            // ERROR_31 and ERROR_31_1 state the same Relevé 1 box A/E condition. The first adds
            // that neither box may be filled alone, and the second stops after the condition.
            // ERROR_32 adds the size rule, box E no greater than box A.
            NewMsq(MSGID.ERROR_31, "T4/Québec Relevé 1: Only one of Québec Relevé 1 Box A or Box E is provided; one amount cannot be present without the second.", "T4/Québec relevé 1 : Une seule case A ou E du relevé 1 du Québec est remplie; une case ne peut pas demeurer vide si l'autre est remplie.");
            NewMsq(MSGID.ERROR_31_1, "T4/Québec Relevé 1: Only one of Québec Relevé 1 Box A or Box E is provided", "T4/Québec relevé 1 : Une seule case A ou E du relevé 1 du Québec est remplie");
            NewMsq(MSGID.ERROR_32, "T4/Québec Relevé 1: the amount in Box E cannot be greater than the amount in Box A", "T4/Québec relevé 1 : Le montant à la case E ne peut pas être supérieur au montant à la case A");
            NewMsq(MSGID.ERROR_33, "Schedule 2: Only one of Provincial or Federal disability amounts is provided, please verify your entries", "Annexe 2 : Un seul des montants d'invalidité provinciaux ou fédéraux est fourni. Veuillez vérifier vos données");
            NewMsq(MSGID.ERROR_34, "Provincial Schedule 2: You cannot claim amount for dependent children under age 18 on both SK S2 (Line 1) and SK428 (Line 5821)", "Annexe 2 provinciale : Vous ne pouvez pas demander le montant pour enfants à charge de moins de 18 ans à la ligne 1 du SK S2 et à la ligne 5821 du SK428");
            // No slot: the two reductions named are exclusive, and the text covers the case of
            // both being claimed.
            NewMsq(MSGID.ERROR_35, "Form 428: You cannot claim both the basic reduction and the unused low-income tax reduction from your spouse.", "Formulaire 428 : Vous ne pouvez pas demander la réduction de base et la réduction d'impôt pour faible revenu inutilisée par votre conjoint.");
            // The ON479 messages tie each credit line to a count line: 6320 to 6325 placements and
            // 6322 to 6324 apprentices. Each direction, a count without a credit or a credit
            // without a count, has its own MSGID.
            NewMsq(MSGID.ERROR_37, "ON479: Cooperative education tax credit (line 6320) without reporting self-employed income is not allowed", "ON479 : Vous ne pouvez pas demander le crédit d'impôt pour l'éducation coopérative (ligne 6320) sans déclarer un revenu de travail indépendant");
            NewMsq(MSGID.ERROR_43, "ON479: apprenticeship training tax credit (line 6322) without reporting self-employed income is not allowed", "ON479 : Vous ne pouvez pas demander le crédit d'impôt pour la formation et l'apprentissage (ligne 6322) sans déclarer un revenu de travail indépendant");
            NewMsq(MSGID.ERROR_44, "ON479: Member of a partnership (line 6326) and no business number at line 6327 is not allowed", "ON479 : Vous devez inscrire un numéro d'entreprise à la ligne 6327 si vous êtes membre d'une société de personnes (ligne 6326)");
            NewMsq(MSGID.ERROR_46, "ON479: Number of apprentices (line 6324) without apprenticeship training tax credit (line 6322)", "ON479 : Vous avez indiqué un nombre d'apprentis (ligne 6324) sans avoir demandé le crédit d'impôt pour la formation et l'apprentissage (ligne 6322)");
            NewMsq(MSGID.ERROR_47, "ON479: Apprenticeship training tax credit (line 6322) without number of apprentices (line 6324)", "ON479 : Vous avez demandé le crédit d'impôt pour la formation et l'apprentissage (ligne 6322) sans avoir indiqué un nombre d'apprentis (ligne 6324)");
            NewMsq(MSGID.ERROR_48, "ON479: Number of work placements (line 6325) without cooperative education tax credit (line 6320)", "ON479 : Vous avez indiqué un nombre de stages (ligne 6325) sans avoir demandé le crédit d'impôt pour l'éducation coopérative (ligne 6320)");
            NewMsq(MSGID.ERROR_49, "ON479: Cooperative education tax credit (line 6320) without number of work placements (line 6325)", "ON479 : Vous avez demandé le crédit d'impôt pour l'éducation coopérative (ligne 6320) sans avoir indiqué le nombre de stages (ligne 6325)");
            NewMsq(MSGID.ERROR_50, "ON479: The business number is provided (lines 6326 and/or 6327) without any claim at lines (6322 and/or 6320)", "ON479 : Le numéro d'entreprise est inscrit (lignes 6326 et/ou 6327) sans aucune demande de crédit aux lignes 6322 et/ou 6320");
            NewMsq(MSGID.ERROR_50_1, "MB479: You need to provide the School tax credit for homeowner (MB479 line 6122)", "MB479 : Vous devez fournir le crédit d'impôt scolaire pour propriétaire-occupant (ligne 6122 du MB479)");
            NewMsq(MSGID.ERROR_54, "Line 5527 of form Netfile does not apply (cannot be checked ) when line 6089(6108 for Ontario) of form 479 is set?.", "La ligne 5527 du formulaire IMPÔTNET ne s'applique pas (ne peut pas être cochée) lorsque la ligne 6089(6108 pour l'Ontario) du formulaire 479 est définie.");
            NewMsq(MSGID.ERROR_55, "MB479: If you are not married and not living common law and did not report any social assistance benefits (Line 11 of T5007), then you are not allowed to provide a value at line 40 of MB479", "MB479 : Si vous n'êtes pas marié et n'avez pas de conjoint de fait et n'avez pas déclaré des prestations d'assurance sociale (ligne 11 du T5007), vous ne pouvez pas indiquer une valeur à la ligne 40 du MB479");
            NewMsq(MSGID.ERROR_56, "BC479: Line 6053, Mining exploration tax credit, cannot be greater than Line 6051", "BC479 : La ligne 6053, le crédit d'impôt pour exploration minière, ne peut être supérieure au montant à la ligne 6051");
            // {0} is the number of SFD forms found. The limit of 6 is fixed in both literals, so 7
            // forms read "Number of SFDs 7 exceeds the maximum allowed for NETFILE (6)".
            NewMsq(MSGID.ERROR_57, "Number of SFDs {0} exceeds the maximum allowed for NETFILE (6). You need to file a paper return", "Le nombre de DFC {0} est supérieur au nombre maximal permis dans IMPÔTNET (6). Vous devez déposer une déclaration sur papier");
            // {0} is the form label. This end-year rule is stricter than FiscalYearEndError: the
            // end year must be the tax year itself.
            NewMsq(MSGID.ERROR_58, "{0}: Valid year for end date cannot be other than the current tax year", "{0} : La date de fin d'année valide doit correspondre à l'année fiscale en cours");
            // The T1163 messages each check a single field. The accounting method must be 1 or 2
            // and the business type one of two choices, both stated in the text.
            NewMsq(MSGID.ERROR_59, "T1163: The AgriStability and AgriInvest programs method of accounting can only be 1 or 2", "T1163 : La méthode de comptabilité des programmes Agri-stabilité et Agri-investissement doit être 1 ou 2");
            NewMsq(MSGID.ERROR_60, "T1163: You need to specify the AgriStability and AgriInvest business type to either Sole proprietorship or Partnership", "T1163 : Le code de type d’entreprise des programmes Agri-stabilité et Agri-investissement doit être propriétaire unique ou société de personnes");
            NewMsq(MSGID.ERROR_61, "T1163: missing a mandatory fiscal start and end period", "T1163 : La période de début et de fin d'année fiscale n'est pas fournie");
            NewMsq(MSGID.ERROR_62, "T1163: You need to specify the province of main farmstead", "T1163 : Vous devez spécifier la province de la ferme principale");
            NewMsq(MSGID.ERROR_63, "T1163: Invalid AgriStability and AgriInvest participant identification number (PIN)", "T1163 : Le numéro d'identification du participant au programme Agri-stabilité et Agri-investissement (NIP) n'est pas valide");
            NewMsq(MSGID.ERROR_64, "T1163: The province of main farmstead is different than the province of self-employment", "T1163 : La province de la ferme principale est différente de la province de travail indépendant");
            // The number of years farmed and the partner's last name are each a separate
            // missing-field message, with no slots.
            NewMsq(MSGID.N_YEARS_FARM_MISSING, "T1163: The number of years farmed is missing", "T1163 : Le nombre d’années en agriculture est manquant");
            NewMsq(MSGID.PARTNER_NAME_ERROR, "T1163: The partner's last name is missing", "T1163 : Le nom de famille de l'associé est manquant");
            // The quoted questions use the characters “ ” in English and « » in French. They are
            // plain characters inside the literals, not escapes, so no backslash is needed around
            // them.
            NewMsq(MSGID.T1163QUESTION1, "T1163: A response is required to the question " +
                "“Have you completed a production cycle on at least one of the commodities you produced?”", "T1163 : Vous devez répondre à la question « Avez-vous terminé un cycle de production pour au moins un de vos produits? »");
            // Each language is two literals joined with + at the start of a continuation line. The
            // join falls at a space inside the quoted question.
            NewMsq(MSGID.T1163QuestionAafc, "T1163: A response is required to the question “Are you, or anyone who participated in the preparation"
                + " of this form on your behalf, a current or former federal public office holder or employee of Agriculture and Agri-Food Canada?”",
                "T1163 : Vous devez répondre à la question « Est-ce que vous, ou quelqu'un d'autre qui a participé en votre nom à la préparation de ce formulaire, "
                + "êtes un employé ou un fonctionnaire fédéral actuel ou passé d'Agriculture et Agroalimentaire Canada? »");
            // This is the follow-up to T1163QUESTION1: a second question about the production
            // cycle, each language quoted with its own marks.
            NewMsq(MSGID.T1163QUESTION2, "T1163: A response is required to the question " +
                "“were you unable to complete a production cycle due to disaster circumstances?”", "T1163 : Vous devez répondre à la question « Sinon, était-ce à cause d'une catastrophe naturelle? »");
            // {0} is the form label. SFDInvalidPCForProv narrows this to a postal code that does
            // not belong to the province or territory of residence.
            NewMsq(MSGID.SFDInvalidPostalCode, "{0}: The postal code is not valid.", "{0} : Le code postal n'est pas valide.");
            NewMsq(MSGID.SFDInvalidPCForProv, "{0}: The postal code is not valid for the province or territory of residence.", "{0} : Le code postal n'est pas valide pour la province ou le territoire de résidence.");
            // The English continuation literal is indented in the source, but those spaces are
            // outside the quotes and do not reach the text.
            NewMsq(MSGID.haveDirectDeposit, "You provided direct deposit info on T1 Page 4. The direct deposit request cannot be transmitted " +
                  "using NETFILE. Please go T1 Page 4 and clear the bank account fields. Alternatively, you can print and mail your return.", "Vous avez rempli le dépôt direct information sur le T1 Page 4. Cette demande ne sera pas transmise par IMPÔTNET. Vous devez effacé les champs de compte bancaire sur T1 Page 4. Vous pouvez également imprimer et envoyer votre déclaration par la poste. ");
            // Two \n escapes split the text into three lines in each language: the change, the
            // condition, and the action to take.
            NewMsq(MSGID.WARNING_SPOUSE_NET_CHANGED, "Your net income changed which may affect your spouse return. \nIf you already printed and/or generated a Netfile file for your spouse return, \nthen you need discard them and re-print and/or generate a new Netfile file.", "Votre revenu net a changé, ce qui peut modifier la déclaration de votre conjoint. \nSi vous avez déjà imprimé et/ou généré un fichier IMPÔTNET pour votre conjoint, \nvous devez l'éliminer et réimprimer et/ou générer un nouveau fichier IMPÔTNET.");
            // {0} is the file that was not found. In FILE_FORMAT_ERROR {0} is the failure reason,
            // and in DESIGN_FILE_ERROR it is the form file named after a line break.
            NewMsq(MSGID.FILE_NOT_FOUND1, "Tax file not found: {0}", "Fichier d'impôt introuvable : {0}");
            NewMsq(MSGID.FILE_FORMAT_ERROR, "Unrecognized tax file format; please make sure to load a valid ZenleRex file, reason: {0}",
                "Ce format de fichier de déclaration de revenus n'est pas reconnu. Veuillez charger un fichier de format ZenleRex valide, cause : {0}");
            NewMsq(MSGID.DESIGN_FILE_ERROR, "One or more ZenleRex form files is missing or corrupt. Please re-install ZenleRex and try again.\n" +
                  "The file is: {0}", "Un ou plusieurs fichiers ZenleRex sont absents ou corrompus. Veuillez réinstaller ZenleRex et réessayez.\n Fichier : {0}");
            // The text states the reset of RC62 box 10 to zero as already done, so it reads as a
            // notice after the value has been cleared.
            NewMsq(MSGID.UCCBError, "The Universal Child Care Benefit can only be declared by one parent (with the lower net income); overriding RC62(Box 10)to zero.", "La Prestation universelle pour la garde d’enfants (PUGE) peut être déclarée seulement par un des parents (dont le revenu net est le moins élevé); la case 10 du RC62 est remise à zéro.");
            // {0} is the form label and {1} the page that should hold the partner information.
            NewMsq(MSGID.PARTNER_NOT_FOUND, "{0}: The business type is Partnership and no partnership information is provided on page {1}", "{0} : Le type d’entreprise est « société de personnes » et aucune information sur la société de personnes n'est fournie à la page {1}");
            // In the partner messages {0} is the form label and {1} identifies the partner.
            // PARTNER_PER_GT_100 and PERC_NO_PARTNER use {0} only.
            NewMsq(MSGID.PARTNER_SIN_NOT_FOUND, "{0}: The PIN for partner '{1}' is not provided", "{0} : Le NIP de l’associé '{1}' n'est pas fourni");
            NewMsq(MSGID.PARTNER_PIN_NOT_VALID, "{0}: The PIN for partner '{1}' is not valid", "{0} : Le NIP de l’associé '{1}' n'est pas valide");
            NewMsq(MSGID.PARTNER_SIN_DUPLICATE, "{0}: Duplicate partner PIN '{1}'", "{0} : Le NIP de l’associé '{1}' existe déjà");
            NewMsq(MSGID.PARTNER_NO_PERC, "{0}: The percentage for partner '{1}' is not provided", "{0} : Le pourcentage de l’associé '{1}' n'est pas fourni");
            // The text covers any total other than 100: shares of 60 and 30 (total 90) fit it as
            // much as 60 and 50 (total 110).
            NewMsq(MSGID.PARTNER_PER_GT_100, "{0}: The sum of the percentage shares is not equal to 100%", "{0} : La somme des pourcentages de quote-part n'égale pas à 100 %");
            NewMsq(MSGID.PERC_NO_PARTNER, "{0}: A percentage share is provided without providing the partner's name", "{0} : Un pourcentage de quote-part est fourni sans indiquer le nom de l’associé");
            // {0} is the amount entered without a commodity code, shown as the caller formats it.
            NewMsq(MSGID.T1163_AMNT_NO_COMD, "T1163: The amount {0} is entered without a commodity code", "T1163 : Le montant {0} est inscrit sans code de produit");
            NewMsq(MSGID.QC_PPIP_375_380, "An entry on line 375 on schedule 1 requires an entry on line 380 on Schedule 10. Please verify that all the amounts from your T4s are entered correctly.", "Une entrée à la ligne 375 de l’annexe 1 nécessite une entrée à la ligne 380 de l’annexe 10. Veuillez vérifier que tous les montants de vos T4 sont inscrits correctement.");
            // The two T1170 messages each pair one line with the line it requires: 6822 with 6823
            // and 6824 with 6825.
            NewMsq(MSGID.T1170_F6822_F6823, "T1170: The amount at line 6822 requires an amount at line 6823. Please make sure to complete form T1170.", "T1170 : Le montant à la ligne 6822 nécessite un montant à la ligne 6823. Assurez-vous de remplir le formulaire T1170.");
            NewMsq(MSGID.T1170_F6824_F6825, "T1170: The amount at line 6824 requires an amount at line 6825. Please make sure to complete form T1170.", "T1170 : Le montant à la ligne 6824 nécessite un montant à la ligne 6825. Assurez-vous de remplir le formulaire T1170.");

            // {0} is the number of returns left. The maximum of 20 is fixed in both texts, while
            // ReturnsCounterENT below takes the maximum as {0} and the remainder as {1}.
            NewMsq(MSGID.ReturnsCounter, "This return will count toward your maximum number of returns (20 returns). You still have {0} return(s)",
                "Cette déclaration comptera vers votre nombre maximal de (20 déclarations). Il vous reste {0} déclaration(s)");
            // There are two slots, the maximum first and the remainder second: 50 and 12 give "(50
            // returns). You still have 12 return(s)". A blank line made by \n\n separates the
            // count from the rest.
            NewMsq(MSGID.ReturnsCounterENT, "This return will count toward your maximum number of returns ({0} returns). You still have {1} return(s). \n\nPlease visit http://www.taxsoftware.example/purchase.aspx to purchase your license. ",
                "Cette déclaration comptera vers votre nombre maximal de déclarations ({0} déclarations). Il vous reste {1} déclaration(s). \n\nVeuillez visiter le site Web http://www.taxsoftware.example/purchase.aspx pour acheter une license.");
            // MaxReturnsCounter and MaxReturnsCounterENT both take the maximum as {0}. The ENT
            // variant adds a purchase sentence after a blank line.
            NewMsq(MSGID.MaxReturnsCounter, "The maximum number of returns ({0}) is reached. You can no longer save or file new returns.", "Le nombre maximal de déclarations ({0}) est atteint. Vous ne pouvez plus sauvegarder ou créer de nouvelles déclarations.");
            NewMsq(MSGID.MaxReturnsCounterENT, "The maximum number of returns ({0}) is reached. \n\nPlease visit http://www.taxsoftware.example/purchase.aspx to purchase your license.",
                "Le nombre maximal de déclarations ({0}) est atteint. \n\nVeuillez visiter le site Web http://www.taxsoftware.example/purchase.aspx pour acheter une license.");

            NewMsq(MSGID.S10_LINE377, "Schedule 10: The amount at line 377 cannot exceed the sum of the amounts at line 101, line 104 and box 71 of T4 slip.", "Annexe 10 : Le montant de la ligne 377 ne peut être supérieur à la somme des montants des lignes 101, 104 et de la case 71 du feuillet T4.");
            NewMsq(MSGID.S10_LINE380_101, "Schedule 10: The amount at line 380 requires an amount at line 101 and/or box 71 of T4 slip.", "Annexe 10 : Le montant à la ligne 380 nécessite un montant à la ligne 101 et/ou à la case 71 du feuillet T4.");
            NewMsq(MSGID.S10_LINE380_375, "Schedule 10: The amount at line 380 requires an amount at box 55 of T4 slip.", "Annexe 10 : Le montant à la ligne 380 nécessite un montant à la case 55 du feuillet T4.");
            NewMsq(MSGID.S10_LINE379, "Schedule 10: You reported self employment income and you did not set the amount of the net business income at line 379.", "Annexe 10 : Vous avez déclaré un revenu d'un travail indépendant et vous n’avez pas inscrit le montant du revenu net d'entreprise à la ligne 379.");
            NewMsq(MSGID.S10_LINE379_2, "Schedule 10: You reported Quebec net business income at line 379 and you did not report any self employment income on lines 135 to 143.", "Annexe 10 : Vous avez déclaré un revenu net d'entreprise à la ligne 379 mais vous n'avez pas déclaré un revenu d'un travail indépendant aux lignes 135 à 143.");
            // No slot: the two lines for the young-children amount are fixed, and the rule is that
            // only one may be used.
            NewMsq(MSGID.ERROR_NU_5823_5900, "The amount for young children cannot be claimed at line 5823 of NU428 and line 5900 of schedule NU(S2)", "Le montant pour jeunes enfants ne peut pas être demandé à la ligne 5823 du NU428 et à la ligne 5900 de l'annexe NU(S2)");

            NewMsq(MSGID.T4164_LINE141, "T4164: You cannot claim the Manitoba odour-control tax credit (lines 6132 and/or 6133) without declaring a farming income", "T4164 : Vous ne pouvez pas demander le crédit d’impôt du Manitoba pour la lutte contre l’émission d’odeurs (lignes 6132 et/ou 6133) sans déclarer un revenu d'agriculture");
            // T1284_ERR1 has no form prefix in its text, while T1284_ERR2 starts with "T1284:".
            // Each states one rule of the same form.
            NewMsq(MSGID.T1284_ERR1, "You can only claim one of the 'One-Time Trade Entry Credit' or the 'Annual Maintenance Credit'", "Vous ne pouvez demander qu'un seul des deux crédits : 'Crédit unique pour l'accession à un métier' ou 'Crédit annuel pour l'entretien'");
            NewMsq(MSGID.T1284_ERR2, "T1284: You cannot claim the Saskatchewan employee's tools tax credit without an employment income at line 101 or line 104.", "T1284 : Vous ne pouvez pas demander le Crédit d’impôt de la Saskatchewan relatif aux outils d'un employé sans indiquer un revenu d'emploi à la ligne 101 ou 104.");
            NewMsq(MSGID.MB6131_NOSELFEMP, "MB479: You cannot claim the Manitoba  paid work experience tax credit (line 6131) without self-employment income.", "MB479 : Vous ne pouvez pas demander le crédit d’impôt du Manitoba pour l’apprentissage du Manitoba (ligne 6131) sans indiquer un revenu de travail indépendant.");

            // There are two Yukon messages: one for an ID entered while the residency answer is No
            // or blank, and one for the section left incomplete. The \" escapes quote No in both
            // texts.
            NewMsq(MSGID.YukonFirstNationError, "Yukon First Nation Identification number is set and the answer to the residency information question on T1 Page 1 is \"No\" or not set",
                "Le numéro d'identification des Premières Nations du Yukon est inscrit et la réponse à la question sur la résidence à la page 1 du T1 est \"Non\" ou vide");
            NewMsq(MSGID.YukonFirstNationQuestion, "Yukon Residency information for tax administration agreements is not completed: Make sure to complete part A and answer question B on page 1 of your return",
                "Les renseignements sur la résidence au Yukon aux fins d'application des accords fiscaux ne sont pas remplis. Assurez-vous de compléter la partie A et de répondre à la question B à la page 1 de votre déclaration");
            // AGE_ERROR reports a date of birth that is not valid. AGE_WARNING uses a fixed
            // cut-off of 5 years: a date of birth giving age 3 fits it, age 6 does not.
            NewMsq(MSGID.AGE_ERROR, "Your date of birth is not valid. Please use the wizard to correct your date of birth", "Votre date de naissance n’est pas valide. Utilisez l’assistant pour corriger votre date de naissance");
            NewMsq(MSGID.AGE_WARNING, "The date of birth indicates that your age is less than 5 years old. If the age is wrong, then use the wizard to correct the date of birth", "Votre date de naissance indique que vous êtes âgé de moins de 5 ans. Si nécessaire, utilisez l’assistant pour corriger votre date de naissance");

            // {0} is the form label. The 9-digit length of the business number is written into the
            // text.
            NewMsq(MSGID.T5013_PARTNER_ID_TSID, "{0}: The required partnership’s business number (9 digits) and/or a tax shelter identification number is missing or is invalid.", "{0} : Le numéro d’entreprise de la société de personnes (9 chiffres) et/ou le numéro d’inscription de l’abri fiscal est manquant ou invalide.");
            // {0} is the line where income for the part of the year spent in Canada goes.
            NewMsq(MSGID.NewComerPartialInc, "Since you have indicated that you are a newcomer to Canada, please ensure that ONLY the income earned while living in Canada, after your date of entry, is claimed at line {0}", "Puisque vous avez indiqué que vous étiez un nouvel arrivant au Canada, assurez-vous de déclarer SEULEMENT le revenu gagné pour la période après la date d’entrée où vous étiez résident du Canada à la ligne {0}");
            // The required code 531111 is written into both texts, so callers pass nothing.
            NewMsq(MSGID.RENTAL_NAICS, "T5013: NAICS code (North American Industry Classification Standard Code) for rental income must be set to 531111", "T5013 : Le code SCIAN (Système de classification des industries de l’Amérique du Nord) pour revenus de location doit être réglé à 531111");
            NewMsq(MSGID.F366_F352, "The number at line 352 exceeds the maximum allowed", "Le nombre de la ligne 352 dépasse le maximum permis");
            NewMsq(MSGID.ERROR_5904_5825, "You cannot make a claim at both {0}428 (line 5825) and Schedule 2 (line 5904).", "Vous ne pouvez pas demander un crédit à la fois à la {0}428 (ligne 5825) et à l'annexe 2 (ligne 5904).");
            // The Schedule 6 messages each state one line rule (385 needs 388, question 382
            // answered, exempt income at 385 or 388, 388 above 385) with fixed line numbers.
            NewMsq(MSGID.L385_388, "Schedule 6: The amount at line 385 requires an amount at line 388.", "Annexe 6 : Le montant à la ligne 385 nécessite un montant à la ligne 388.");
            NewMsq(MSGID.LQ382, "Schedule 6: Please answer question 382 of Step 1.", "Annexe 6 : Veuillez répondre à la question 382 de l'étape 1.");
            NewMsq(MSGID.L5363_385, "Schedule 6: Canadian Indians exempt income not entered at line 385 and/or line 388.", "Annexe 6 : Le revenu exonéré d’impôt d'Indiens du Canada n'est pas inscrit à la ligne 385 et/ou 388.");
            NewMsq(MSGID.L5378_385, "Schedule 6: Line 388 should be greater than line 385.", "Annexe 6 : Le montant à la ligne 388 doit être supérieur au montant à la ligne 385.");
            NewMsq(MSGID.L6803_6802, "T1032: You indicated that your marital status changed during the year and the number of months you were married or living common-law is missing at line 6803", "T1032 : Vous avez indiqué que votre état civil a changé durant l'année, et le nombre de mois où vous étiez marié ou conjoint de fait manque à la ligne 6803");
            // {0} is the form label, and {1} and {2} are the two lines compared, in that order in
            // both languages.
            NewMsq(MSGID.LINES_MISSMATCH, "{0}: Line missmatch between line {1} and line {2}", "{0} : Disparité entre la ligne {1} et la ligne {2} ");
            // FED_L365 checks this return alone, and LNK_L365 checks both linked returns together.
            // Both state a fixed cap of $500 per child under 16. With three such children the
            // total cap is 1500.
            NewMsq(MSGID.FED_L365, "The children's fitness amount exceeds the maximum allowed ($500 for each child under 16 years of age). Did you forget to enter your dependants info? Use the dependants button to provide the missing info.", "Le montant pour la condition physique des enfants est supérieur au montant maximal (500 $ pour chaque enfant âgé de moins de 16 ans). Avez-vous oublié de préciser les détails sur vos personnes à charge? Cliquez sur le bouton « Personnes à charge » pour fournir les informations manquantes.");
            NewMsq(MSGID.LNK_L365, "The total of the children's fitness amount from both returns exceeds the maximum allowed ($500 for each child under 16 years of age). Did you forget to enter your dependants info? use the dependants button to provide the missing info. Or you may need to clear the amount from your spouse return first.", "Le total du montant pour la condition physique des enfants à partir des deux déclarations est supérieur au montant maximal (500 $ pour chaque enfant âgé de moins de 16 ans). Avez-vous oublié de préciser les détails sur vos personnes à charge? Cliquez sur le bouton « Personnes à charge » pour fournir les informations manquantes. Vous devrez d'abord effacer le montant de la déclaration de votre conjoint.");
            // LNK_L370 applies the same fixed $500-per-child cap to the arts amount across both
            // returns, with no slot for the children counted.
            NewMsq(MSGID.LNK_L370, "The total of the children's arts amount from both returns exceeds the maximum allowed ($500 for each child under 16 years of age). You may need to clear the amount from your spouse return first.", "Le total du montant pour activités artistiques des enfants à partir des deux déclarations est supérieur au montant maximal (500 $ pour chaque enfant âgé de moins de 16 ans). Vous devrez d'abord effacer le montant de la déclaration de votre conjoint.");
            NewMsq(MSGID.Linked_L6803, "T1032: Line 6803, Number of months you were married or living common-law, is different from the number on your spouse return. Make sure the spouse’s T1032 agrees with yours", "T1032 : Ligne 6803 : Le nombre de mois où vous étiez marié ou conjoint de fait est différent du nombre sur la déclaration de votre conjoint. Assurez-vous que le T1032 de votre conjoint correspond au vôtre");
            NewMsq(MSGID.F5529_F5522, "Only one of lines 5529 or 5522 of form Netfile can be checked", "Vous pouvez seulement cocher l'une des deux lignes (5529 ou 5522) du formulaire IMPÔTNET");
            // The placement-agency messages here key on T4 code 11 in box 29: box 81 missing, no
            // business statement, or boxes 81 and 14 both filled. AGENCY_INC_NO_CODE further down
            // is the reverse, box 81 without the code.
            NewMsq(MSGID.T4L81Missing, "You indicated that you are a self-employed worker engaged by a Placement Agency (T4:Code 11 in box 29) and you did not specify the amount at T4 (box 81).", "Vous avez indiqué que vous êtes un travailleur indépendant avec une agence de placement (code 11 à la case 29 du T4) et vous n'avez pas inscrit le montant à la case 81 du T4.");
            NewMsq(MSGID.T4box81SfdError, "You indicated that you are a self-employed worker engaged by a Placement Agency (T4:Code 11 in box 29) and you did not fill a statement of business activities.", "Vous avez indiqué que vous êtes un travailleur indépendant avec une agence de placement (code 11 à la case 29 du T4) et vous n'avez pas rempli un état des activités d'entreprise.");
            // No slot: the province of self-employment is reported as missing, and the wizard is
            // named as the place to set it.
            NewMsq(MSGID.SelfProvMissing, "The province of self-employment is missing from T1 (Page 1). Please use the wizard to set the province of self-employment.", "La province de travail indépendant manque sur le T1 (page 1). Utilisez l'assistant pour indiquer la province de travail indépendant.");
            NewMsq(MSGID.T4C11L14Extra, "You indicated that you are a self-employed worker engaged by a Placement Agency (T4:Code 11 in box 29) and you provided amounts at both box 81 and box 14 of T4 slip.", "Vous avez indiqué que vous êtes un travailleur indépendant avec une agence de placement (code 11 à la case 29 du T4) et vous avez inscrit des montants aux cases 81 et 14 du feuillet T4.");

            // The "Possible tax saving" messages are advice, not errors. This one states a default
            // split of 50% in its text, so that figure is fixed in both languages.
            NewMsq(MSGID.SavingT1032, "Possible tax saving: Please verify if T1032, Joint election to split pension income, applies to you. Double click on line 116 or use the Forms button to add T1032. Tick one or both boxes above Step 1 to make the election. By default, the software uses 50% but you can use the optimizer after filling T1032 to see if you can get a better split.", "Occasion de réduire votre impôt : Vérifiez si le T1032, choix conjoint visant le fractionnement du revenu de pension, s'applique à vous. Double-cliquez sur la ligne 116 ou utilisez le bouton Formulaires pour ajouter le T1032. Cochez une ou les deux cases ci-dessus l'étape 1. Par défaut, le logiciel utilise 50% mais vous pouvez utiliser l'optimiseur pour voir si vous pouvez obtenir un meilleure fractionnement.");
            // This medical-expense saving message and the optimizer mention depend on linked
            // returns. The text has no slot for the amounts involved.
            NewMsq(MSGID.SavingMedical, "Possible tax saving: You can transfer the medical expenses to your spouse return to possibly optimize your returns. You can use the optimizer to see if you can get a better result.", "Occasion de réduire votre impôt : Vous pouvez transférer les frais médicaux à la déclaration de votre conjoint pour possiblement optimiser vos déclarations. Vous pouvez utiliser l'optimiseur pour voir si vous pouvez obtenir un meilleur résultat.");
            NewMsq(MSGID.T1032L6804, "T1032: Please verify if you need to enter an amount at line 6804 of Step 5.", "T1032 : Vérifiez si vous devez inscrire un montant à la ligne 6804 de l'étape 5.");
            NewMsq(MSGID.T1032L6804LNK, "T1032: The amount at line M (6804) of Step 5 is different from the amount of the same line of your spouse's return.", "T1032 : Le montant de la ligne M (6804) de l'étape 5 est différent du montant de la même ligne de la déclaration de votre conjoint.");
            NewMsq(MSGID.Line127_253, "{0}: You cannot claim net capital losses of other years amount at line {1} larger than the amount at line {2}; taxable capital gains",
                "{0} : Vous ne pouvez pas déclarer des pertes en capital nettes d'autres années à la ligne {1} pour un montant supérieur au montant de la ligne {2}; gains en capital imposables");
            // This is advice only: it names Schedule 6 and has no slot.
            NewMsq(MSGID.SavingS6, "Possible tax saving: Please verify if Schedule 6, Working Income Tax Benefit, applies to you.", "Occasion de réduire votre impôt : Vérifiez si l'annexe 6, Prestation fiscale pour le revenu de travail, s'applique à vous.");
            NewMsq(MSGID.MB479DisabledCredit, "MB479: You claimed the disability amount at line 5844 of MB428 and did not enter the number of disability claims at line 6095 of form MB479 and/or line 6072 of MB428A. ",
                "MB479 : Vous demandez le crédit pour personnes handicapées à la ligne 5844 du MB428 et vous n'avez pas inscrit le nombre de réclamations d'invalidité à la ligne 6095 du MB479 et/ou à la ligne 6072 du MB428A.");
            NewMsq(MSGID.MB48FitnessCredit, "MB428: You claimed the Children's fitness amount at line 459. If applicable, ensure to claim the fitness amount on line 5839 of MB428 form.",
                "MB428 : Vous avez demandé le montant pour la condition physique des enfants à la ligne 459. Le cas échéant, assurez-vous de demander le montant pour la condition physique à la ligne 5839 du formulaire MB428.");
            NewMsq(MSGID.MB48FitnessCredit2, "MB428: You can claim at line 5839 up to $500 for fees paid for physical activity registration for yourself " +
                " and, If applicable, an additional $500 for your spouse. See the guide for the eligibility and for more details.", "MB428 : Vous pouvez demander à la ligne 5839 jusqu'à 500 $ pour les frais payés pour l'inscription à une activité physique pour vous-même et, le cas échéant, 500 $ de plus pour votre conjoint. Voir le guide pour l'éligibilité et pour plus de détails.");
            // The message asks the user to acknowledge that T3 box 24 was handled, so it reads as
            // a confirmation and not a plain notice.
            NewMsq(MSGID.T3Box24, "Please ensure that the amount at Box 24 of T3 is declared on the T2125 form as business income. Also, you may be able to claim foreign tax credit related to this income using T2209. Please acknowledge that you already verified and handled this amount.", "Assurez-vous que vous avez déclaré le montant de la case 24 du T3 sur le formulaire T2125 comme revenu d'entreprise. Vous pouvez également demander le crédit pour impôt étranger à l'aide du T2209. Veuillez confirmer que vous avez déjà vérifié ce montant.");
            // The deceased-person and pre-bankrupt restrictions (GST/HST credit, Schedule 6,
            // direct deposit) are separate MSGIDs, one per restriction.
            NewMsq(MSGID.DeceasedNoGst, "Returns for deceased persons cannot complete the GST/HST credit area on T1 page 1.", "Vous ne pouvez pas demander le crédit pour la TPS/TVH à la page 1 du T1 pour une personne décédée.");
            NewMsq(MSGID.DeceasedNo453, "Returns for deceased persons and date of death before June 30th cannot claim the working income tax benefit (Schedule 6)", "Vous ne pouvez pas demander la prestation fiscale pour le revenu de travail (annexe 6) pour des personnes décédées avant le 30 juin");
            NewMsq(MSGID.DeceasedNoDD, "Returns for deceased persons cannot start a direct deposit.", "Vous ne pouvez pas demander de commencer le dépôt direct pour une personne décédée.");
            NewMsq(MSGID.BankrupNoDD, "Pre-bankrup returns cannot start a direct deposit.", "Vous ne pouvez pas demander de commencer le dépôt direct pour une déclaration de pré-faillite.");
            // {0} is the credit name and {1} its line, in that order in both languages.
            // BankruptNoCredits below takes the same two arguments for pre-bankrupt returns.
            NewMsq(MSGID.DeceasedNoCredits, "Returns for deceased persons cannot claim certain credits: {0} - line{1}", "Vous ne pouvez pas demander certains crédits pour une déclaration d'une personne décédée : {0} - ligne{1}");
            NewMsq(MSGID.BankruptNoCredits, "pre-bankrupt returns for cannot claim certain credits: {0} - line{1}", "Vous ne pouvez pas demander certains crédits pour une déclaration de pré-faillite : {0} - ligne{1}");

            NewMsq(MSGID.T1032SpouceSinMissing, "The claim of T1032 requires the spouse's SIN. Start the wizard and enter the spouse's SIN.", "La demande de T1032 exige le NAS du conjoint. Utilisez l’assistant pour inscrire le NAS de votre conjoint.");
            NewMsq(MSGID.T1032L6802L6804, "T1032: Line 6804 cannot equal to the total of lines 6802 and 6806; please verify your entries.", "T1032 : La ligne 6804 ne peut pas être égale au total des lignes 6802 et 6806; veuillez vérifier vos données.");
            NewMsq(MSGID.T1032NoPensionToSplit, "T1032: Line C indicates that you have no pension to split. Please un-check the boxes above Step 1.", "T1032 : La ligne C indique que vous n'avez pas de revenu de pension à fractionner. Décochez les cases au-dessus de l'étape 1.");
            NewMsq(MSGID.T1032L6806L130, "T1032: The entry at line 6806 cannot be greater than line 130. Please verify your T4A-RCA entries", "T1032 : Le montant de la ligne 6806 ne peut pas être supérieur au montant de la ligne 130. Veuillez vérifier vos données sur le T4A-RCA");

            // {0} is the form label. The four lines that force cash accounting (9937, 9938, 9941,
            // 9942) are listed in both texts, so any one of them being non-zero is enough.
            NewMsq(MSGID.SeAccountMethodCash, "{0}: Accounting method must be set to cash when one or more of the following fields are not zero: 9937, 9938, 9941 or 9942.",
                "{0} : La méthode de comptabilité doit être réglée à caisse si une ou plusieurs des lignes 9937, 9938, 9941 ou 9942 n'est pas égale à zéro.");
            // T1163PartProf takes the form label as {0}. T1163NotValid takes the province as {0}
            // instead, so the same slot number means different things in neighbouring messages.
            NewMsq(MSGID.T1163PartProf, "{0}: Please fill the \"Participant profile\" section on page 1.", "{0} : Veuillez remplir la section « Profil du participant » à la page 1.");
            NewMsq(MSGID.T1163NotValid, "Form T1163 is not valid for the province of {0}.", "Le formulaire T1163 n'est pas valide pour la province {0}.");

            NewMsq(MSGID.OSHPTGError, "Applying for the Ontario Senior Homeowners Property Tax Grant with no property tax paid. Please uncheck line 6113 or fill line 6112 of form ON-BEN",
                "Vous avez demandé la subvention pour l'impôt foncier de l'Ontario pour propriétaires âgés et vous n'avez pas inscrit le montant de l'impôt foncier payé. Décochez la ligne 6113 ou remplissez la ligne 6112 du formulaire ON-BEN");
            NewMsq(MSGID.ONBENError, "ON-BEN: You have entered amounts in Part A (lines 6110, 6112, 6114, 6121 and/or 6123) and " +
                " you did not complete Page 1 of ON-BEN. You have to check one or more of lines 6113, 6118 and/or 6119.", "ON-BEN : Vous avez inscrit des montants à la partie A (lignes 6110, 6112, 6114, 6121 et/ou 6123) mais vous n'avez pas rempli la page 1 du formulaire ON-BEN. Vous devez cocher une ou plusieurs des lignes 6113, 6118 et/ou 6119.");
            // This links the two spouses' returns: the Trillium claim has to be made by the same
            // spouse for both, except for the sales tax credit named in the text.
            NewMsq(MSGID.ONBENLinkedError, "ON-BEN: The same spouse or common-law partner has to apply for Ontario Trillium Benefit for both of you (with the exception " +
                "of the Ontario sales tax credit).", "ON-BEN : Le même conjoint ou conjoint de fait doit demander la prestation Trillium de l'Ontario pour vous deux (à l'exception du crédit de taxe de vente de l'Ontario).");
            NewMsq(MSGID.ONBENError2, "ON-BEN: You checked line 6118 and you have no entries at Part A " +
                "(lines 6110, 6112, 6114, 6121 and/or 6123).", "ON-BEN : Vous avez coché la ligne 6118 sans inscrire de montant à la partie A (lignes 6110, 6112, 6114, 6121 et/ou 6123).");
            NewMsq(MSGID.ONBENError3, "ON-BEN: You checked line 6108 and you did not enter your spouse " +
                "or common-law partner address in Part C on the second page of ON-BEN form.", "ON-BEN : Vous avez coché la ligne 6108 sans inscrire l'adresse de votre conjoint ou conjoint de fait à la partie C sur la deuxième page du formulaire ON-BEN.");
            NewMsq(MSGID.ONBENError4, "ON-BEN:  You entered your spouse or common-law partner address in Part C on the second page of ON-BEN form but" +
                " you did not check line 6108.", "ON-BEN : Vous avez inscrit l'adresse de votre conjoint ou conjoint de fait à la partie C mais vous n'avez pas coché la ligne 6108 sur la deuxième page du formulaire ON-BEN.");
            // Like ONBENError2 above, this ties a ticked line (6119 here) to Part A entries, with
            // a shorter list of lines.
            NewMsq(MSGID.ONBENError5, "ON-BEN: You checked line 6119 and you have no entries at Part A " +
                "(lines 6110, 6112, 6121 and/or 6123).", "ON-BEN : Vous avez coché la ligne 6119 sans inscrire de montant à la partie B (lignes 6110, 6112, 6121 et/ou 6123).");
            NewMsq(MSGID.ONBENF6109, "ON-BEN: You ticked box 6109 and you did not tick box 6118 and/or 6119.", "ON-BEN : Vous avez coché la case 6109 sans cocher case 6118 et/ou 6119.");
            NewMsq(MSGID.T1005L6084, "T1005: The year of graduation (line 6084) cannot be prior to 2007 and greater than " + TaxEngineManager.TAX_YEARST, "T1005 : L’année d’obtention du diplôme (ligne 6084) ne peut pas être antérieure à 2007 ou après " + TaxEngineManager.TAX_YEARST);
            NewMsq(MSGID.T1005L6087, "T1005: The year of graduation (line 6084) is required", "T1005 : L’année d’obtention du diplôme (ligne 6084) est requise");
            NewMsq(MSGID.MBBookCreditsNoSelfEmpl, "MB479: A claim for the Manitoba Book Publishing Tax Credit at line 6143 and no business/professional income at line 122, 135 and/or 137.", "MB479 : Une demande pour le crédit d’impôt du Manitoba pour l’édition à la ligne 6143 sans inscrire de revenu d'entreprise ou de profession aux lignes 122, 135 et/ou 137.");
            // {0} is the form label and {1} the line. The valid types 1 to 4 are written into the
            // text, so a type of 5 on the line passed fits it.
            NewMsq(MSGID.SKEduTypeError, "{0}: Invalid program type at line {1}. Valid types are: 1, 2, 3 or 4.", "{0} : Le type de programme d'invalidité à la ligne {1} est invalide. Les types valides sont 1, 2, 3 ou 4.");
            // The year comes from TAX_YEARST joined in the middle of the text when InitMsg runs,
            // while {0} (the line) and {1} (the allowed amount) stay as slots to fill later.
            NewMsq(MSGID.SKEduRebateError, "RC360: The amount at line {0} is not allowed. The allowed amount for graduation year " + TaxEngineManager.TAX_YEARST + " is: {1}",
                "RC360 : Le montant à la ligne {0} n'est pas valide. Le montant valide pour l'année d’obtention du diplôme " + TaxEngineManager.TAX_YEARST + " est : {1}");
            // {0} is the list of lines, which the English text wraps in parentheses. The rule is
            // all-or-nothing: every listed line filled, or all cleared.
            NewMsq(MSGID.SKEduRebateIncomple, "RC360: The entries at lines ({0}) need to be completed or all the lines should be cleared.",
                "RC360 : Les lignes {0} doivent être remplies ou toutes les lignes devraient être effacées.");
            // The three lines must be filled in order: 5970 before 5973, and 5973 before 5976.
            // With 5973 filled and 5970 empty, the order is broken.
            NewMsq(MSGID.SKEduRebateProgConflict, "RC360: Line 5970 should be completed before line 5973 which should be completed before line 5976.",
                "RC360 : La ligne 5970 devrait être remplie avant la ligne 5973, qui devrait être remplie avant la ligne 5976.");
            NewMsq(MSGID.BankRupt_HBP, "Pre-bankrupt returns are not allowed to declare a home buyer's participant (HBP) repayment.", "Vous ne pouvez pas déclarer un montant de remboursement de participation au Régime d'accession à la propriété (RAP) si vous produisez une déclaration de pré-faillite.");
            NewMsq(MSGID.BankRupt_LPP, "Pre-bankrupt returns are not allowed to declare a Lifelong Learning Plan (LLP) participant repayment amount.", "Vous ne pouvez pas déclarer un montant de remboursement de participant au Régime d'encouragement à l'éducation permanente (REEP) si vous produisez une déclaration de pré-faillite.");
            NewMsq(MSGID.BankRupt_L488, "Request to transfer the refund to the instalment account (Netfile line 488) is not allowed for a pre-bankrupt return.", "Vous ne pouvez pas demander de transférer votre remboursement à votre compte provisionnel (IMPÔTNET ligne 488) si vous produisez une déclaration de pré-faillite.");
            // The three alternative-address messages differ only by the kind of return
            // (discounted, pre-bankrupt, deceased), each under its own MSGID.
            NewMsq(MSGID.AltDiscount, "The alternative address option cannot be used for a discounted return.", "Vous ne pouvez pas utiliser l’option de l’adresse alternative pour une déclaration escomptée.");
            NewMsq(MSGID.AltBankrupt, "The alternative address option cannot be used for a pre-bankrupt return.", "Vous ne pouvez pas utiliser l’option de l’adresse alternative pour une déclaration de pré-faillite.");
            NewMsq(MSGID.AltDead, "The alternative address option cannot be used for a for a deceased client return.", "Vous ne pouvez pas utiliser l’option de l’adresse alternative pour une déclaration d’un client décédé.");
            NewMsq(MSGID.DiscountNumbEmpty, "The discounter registration number is missing or invalid; please use the Preparer Options under the Control Panel to set your discounter registration number.", "Le numéro d’enregistrement de l’escompteur est manquant ou invalide. Utilisez les options de préparateur sous le panneau de contrôle pour régler votre numéro d'enregistrement d'escompteur.");
            NewMsq(MSGID.DiscountSignDt, "RC71: The date at line 6509 is missing or invalid.", "RC71 : La date à la ligne 6509 est manquante ou invalide.");
            NewMsq(MSGID.T1MNotCompleted, "T1M: You have moving expenses but did not specify the eligible income related to the moving expenses at line 22.",
                "T1M : Vous avez déclaré des dépenses de déménagement mais n'avez pas précisé le revenu admissible relatif aux dépenses de déménagement à la ligne 22.");
            // The .TAX and .xxt extensions are part of the text. The \n separates the diagnosis
            // from the rule on which files can be imported.
            NewMsq(MSGID.ImportError, "It appears that you are trying to import a Netfile .TAX file.\nYou can only import a ZenleRex .xxt return file where xx is the tax year such as 15 for tax year 2015.",
                "Il semble que vous essayez d'importer un fichier .TAX d’IMPÔTNET.\nVous pouvez seulement importer un fichier .xxt où xx est l'année d'imposition telle que 15 pour l'année d'imposition 2015.");
            NewMsq(MSGID.F5354_F122_F126, "Limited partnership loss available for carryforward (T5013 Box 108) and no amounts at line 122 and/or line 126.",
                "Vous avez une perte pour société de personnes que vous pouvez reporter (case 108 du T5013) sans montant à la ligne 122 et/ou à la ligne 126.");
            // In the partnership messages here {0} is the form label. TotPercError counts the
            // user's own share together with the partners' shares: 40 plus partners at 70 gives
            // 110, over 100.
            NewMsq(MSGID.PartNumberError, "{0}: Partnership Identification Number is not valid.", "{0} : Le numéro d'identification de la société de personnes n'est pas valide.");
            NewMsq(MSGID.TaxShelterNumberError, "{0}: Tax Shelter Number is not valid.", "{0} : Le numéro d'abri fiscal n'est pas valide.");
            NewMsq(MSGID.PartPercError, "{0}: Invalid or missing partner percentage.", "{0} : Pourcentage d'associé invalide ou manquant.");
            NewMsq(MSGID.TotPercError, "{0}: The sum of the  partners' percentages and your percentage exceeds 100%.", "{0} : La somme des pourcentages des partenairee et de votre pourcentage dépasse 100%.");
            NewMsq(MSGID.PartNameError, "{0}: Incomplete partner name. Please enter both first and last name to the appropriate fields.", "{0} : Nom de l'associé incomplet. Veuillez inscrire le nom et prénom dans les champs appropriés.");
            NewMsq(MSGID.ClosInvNoOpenInv, "{0}: Closing inventory amount at line 8500 is greater than the total inventories.", "{0} : Le montant du stock de fermeture à la ligne 8500 est plus grande que le total des stocks.");
            // {0} is the form label in both languages. The rule compares business kilometres with
            // total kilometres: 12000 business against 10000 total fits it.
            NewMsq(MSGID.T2125ChartA, "{0}: Chart A; Kilometers driven in the tax year to earn business income is more than the total kilometers in the tax year.",
                "{0}: Tableau A; Kilomètres parcourus dans l'année d'imposition pour gagner un revenu d'entreprise est plus que le total des kilomètres parcourus dans l'année d'imposition.");
            NewMsq(MSGID.AddressMissing, "{0}: Property address is missing or incomplete.", "{0} : L'adresse de la propriété est manquante ou incomplète.");
            NewMsq(MSGID.T1014_1NeedSelEmpl, "An entry on Form {0} requires an entry for self-employed income at any of fields 135, 137, 139, 141 and/or 143.",
                "Une entrée au formulaire {0} nécessite un revenu de travail indépendant déclaré dans un des champs suivants : 135, 137, 139, 141 ou 143.");
            // No slot: the two credits named are exclusive, and both form numbers are fixed in the
            // text.
            NewMsq(MSGID.L6055_L6063, "You cannot claim both the training tax credit (Form T1014) and British Columbia Shipbuilding and Ship Repair Tax Credit (Form T1014-2).",
                "Vous ne pouvez pas demander à la fois le crédit d'impôt pour la formation (T1014) and le crédit de la Colombie-Britannique pour la construction et la réparation navales (formulaire T1014-2).");
            // {0} is the form and {1} the kind of foreign income. ForeignIncNoTax below uses {0}
            // twice and {1} twice, and one argument list fills all four places.
            NewMsq(MSGID.ForeignTaxNoInc, "{0}: Foreign {1} tax paid without foreign income.", "{0} : Impôt payé pour revenu étranger {1} sans revenu étranger.");
            NewMsq(MSGID.ForeignIncNoTax, "{0}: Foreign {1} income without tax paid. Only foreign {1} income with associated tax paid can be added to {0}", "{0} : Revenu étranger {1} sans impôt payé pour revenu étranger. Seul le revenu étranger {1} avec l'impôt payé peut être ajouté à {0}");
            // ForeignTslipTaxNoCountry takes the income kind as {0}. Its "2" variant adds {1} for
            // the slips listed. Each text is built from three literals joined at spaces.
            NewMsq(MSGID.ForeignTslipTaxNoCountry, "TSlip foreign {0} income and the source country not specified on the TSlip. Please use the " +
                "TSlip form (T5, T3, T5013, and/or T4PS) to select the source country id and T2209 to specify the country name associated to the id selected on " +
                "the Tslip. See the Help->How to... menu to see more details about this error.", "Le revenu étranger {0} déclaré sur le feuillet T et le pays d'origine ne sont pas spécifiés sur le feuillet T. Utilisez les feuillets (T5, T3, T5013 et/ou T4PS) pour sélectionner le numéro du pays d'origine et le T2209 pour saisir le nom du pays associé à l'identifiant sélectionné sur le feuillet T. Voir le menu Aide->Comment faire... pour obtenir plus de détails sur cette erreur.");
            NewMsq(MSGID.ForeignTslipTaxNoCountry2, "TSlip foreign {0} income and the source country not specified on the TSlips({1}). Please use the TSlip form to select the source country id and T2209 to specify " +
                "the country name associated to the id selected on the Tslip. See the Help->How to... menu to see more details about this error.", "Le revenu étranger {0} déclaré sur le feuillet T et le pays d'origine ne sont pas spécifiés sur les feuillets({1}). Utilisez les feuillets pour sélectionner le numéro du pays d'origine et le T2209 pour saisir le nom du pays associé à l'identifiant sélectionné sur le feuillet T. Voir le menu Aide->Comment faire... pour obtenir plus de détails sur cette erreur.");
            // The message states the range 0 to 100% as fixed text, with {0} as the form label.
            NewMsq(MSGID.InvaliPerValue, "{0}: The percentage value is not valid. Enter a value between 0 and 100%.", "{0} : Le pourcentage n'est pas valide. Inscrivez une valeur entre 0 et 100 %.");
            // The English text is two literals joined with + at the start of a continuation line.
            // The text names three uses of the optimizer and their forms.
            NewMsq(MSGID.OptimizerNotNeeded, "ZenleRex Optimizer can only be used with linked returns to maximize pension income splitting, charitable donations (schedule 9),"
                + " and/or medical expenses (line 330 of schedule 1). Please fill T1032, enter your charitable donations, and/or enter your medical expenses before you can invoke the Optimizer.",
                "L'optimiseur de ZenleRex peut seulement être employé avec des déclarations de conjoints pour maximiser le fractionnement du revenu de pension, les dons de bienfaisance (annexe 9) et/ou les frais médicaux (ligne 330 de l'annexe 1). Veuillez remplir le T1032 et saisir vos dons de bienfaisance et/ou vos frais médicaux avant d'utiliser l'optimiseur.");
            NewMsq(MSGID.L5507NoSelfEmployment, "You entered RRSP earned income information on line 5507 (Netfile form) but you do not have self-employment net income." +
                " Please make sure to report on line 5507 an amount included in your self-employment net income.", "Vous avez indiqué à la ligne 5507 du formulaire (IMPÔTNET) de l'information concernant votre revenu gagné au titre des REER mais vous n'avez pas de revenu net d’un travail indépendant. Assurez-vous d'inscrire à la ligne 5507 le revenu net de travail indépendant.");
            NewMsq(MSGID.TaxDeductedAndNoIncome, "A claim was made for income tax deducted (line 437) but no income was reported on any of lines " +
                "(101, 113, 114, 115, 116, 119, 129) an no entry was made at lines 5345 or 5347 of the Netfile form. Double check your entries and verify to see if you need to enter amounts on line 5345 and/or 5347.",
                "Vous avez demandé un impôt retenu à la source (ligne 437) sans revenu déclaré aux lignes (101, 113, 114, 115, 116, 119, 129) et sans montant aux lignes 5345 et/ou 5347 du formulaire IMPÔTNET. Vérifiez vos données et si vous devez inscrire des montants aux lignes 5345 et/ou 5347.");
            // {0} is the folder path that was rejected, shown after a colon.
            NewMsq(MSGID.FolderNotValid, "The selected folder is not valid or does not exist: {0}", "Le dossier sélectionné n'existe pas ou n'est pas valide : {0}");
            NewMsq(MSGID.ForeignPensionDeduc, "You declared other foreign pensions income at line 115 but did not claim a foreign pension credit at line 256." +
                " Please confirm, by checking Yes, that no credits can be claimed or cancel and add your credits at line 256.",
                "Vous avez déclaré d'autres revenus de pension de source étrangère à la ligne 115 mais vous n'avez pas demandé d'autres crédits de revenu de pension de source étrangère à la ligne 256. Cochez Oui pour confirmer que vous n'avez pas de crédits à demander ou annulez et inscrivez les crédits à la ligne 256.");
            // UseT2125Professional and UseT2125Business each point to the line to double-click
            // (137 or 135). The count of six forms is fixed in the texts, and \n puts the
            // alternative on its own line.
            NewMsq(MSGID.UseT2125Professional, "Please use the professional version of T2125. Double click on line 137 and add one of the 6 T2125 used for professional income.\n" +
                "Or you can use the Forms button and scroll down to the professional income.",
                "Veuillez utiliser la version professionnelle du T2125. Cliquez deux fois sur la ligne 137 et ajoutez l'un des six T2125 utilisés pour revenu de profession. \nOu vous pouvez utiliser le bouton Formulaires et défiler vers le revenu de profession.");
            NewMsq(MSGID.UseT2125Business, "Please use the business version of T2125. Double click on line 135 and add one of the 6 T2125 used for business income.\n" +
                "Or you can use the Forms button and scroll down to the business income.",
                "Veuillez utiliser la version commerciale du T2125. Cliquez deux fois sur la ligne 135 et ajoutez l'un des six T2125 utilisés pour revenu d'entreprise. \nOu vous pouvez utiliser le bouton Formulaires et défiler vers le revenu d'entreprise.");
            NewMsq(MSGID.EligDependSaving, "Possible tax saving: You may be eligible to claim the dependant amount on line 305 of schedule 5",
                "Occasion de réduire votre impôt : Vous pouvez être admissible pour demander le montant de personne à charge à la ligne 305 de l'annexe 5");
            // {0} is the form name and appears twice in each language. One argument fills both
            // places.
            NewMsq(MSGID.ConfirmCopy, "Please confirm that you intend to override the data of your spouse's {0} using the data from your {0}",
                "Veuillez confirmer que vous avez l'intention de remplacer les données de {0} de votre conjoint en utilisant les données provenant de votre {0}");
            NewMsq(MSGID.ConfirmClear, "Please confirm that you intend to clear the data of the {0} form", "Veuillez confirmer que vous avez l'intention d'effacer les données du formulaire {0}");
            // The \n puts the pointer to the help on its own line. This message has no slot.
            NewMsq(MSGID.DBNotOpen, "You need to open a database before you can open or create returns.\nReview the quick start help to learn more about working with a database.",
                "Vous devez ouvrir une base de données avant de pouvoir ouvrir ou créer des déclarations. \nConsultez le menu d'aide pour apprendre à utiliser une base de données.");
            // No slot: the count of days or apprentices is compared with the days in a year
            // without showing either.
            NewMsq(MSGID.ONCreditDaysError, "Number of days/number of apprentice exceeds the number of days per year", "Le nombre de jours/nombre d'apprentis est supérieur au nombre de jours par année");
            // This call passes two more strings after the English and French texts, so NewMsq has
            // to accept that longer argument list as well as the usual three arguments.
            NewMsq(MSGID.DisabilityClaimWarning125, "You reported a Registered Disability Savings Plan income at line 125. This is a reminder to ensure that CRA has on record " +
                "a valid T2201 (Disability Tax Credit Certificate) for you. Go to http://www.cra-arc.gc.ca/E/pbg/tf/t2201/README.html for more details",
                "Vous avez déclaré un revenu d’un régime enregistré d’épargne-invalidité à la ligne 125. Assurez-vous que l'ARC a déjà un formulaire T2201 (Certificat pour le crédit d'impôt pour personnes handicapées) valide pour vous. Allez à la page http://www.cra-arc.gc.ca/F/pbg/tf/t2201/ pour obtenir plus de détails",
                "http://www.cra-arc.gc.ca/E/pbg/tf/t2201/README.html",
                "http://www.cra-arc.gc.ca/F/pbg/tf/t2201/");
            // This has the same extended argument list as the disability message above: two texts
            // followed by two more strings.
            NewMsq(MSGID.DisabilityClaimWarning316, "You claimed a disability amount for yourself on line 316 of Schedule 1. This is a reminder to ensure that CRA has on record a valid T2201 " +
                "(Disability Tax Credit Certificate) for you. Go to http://www.cra-arc.gc.ca/E/pbg/tf/t2201/README.html for more details",
                "Vous avez demandé le montant d'invalidité pour vous-même à la ligne 316 de l’annexe 1. Assurez-vous que l'ARC a déjà un formulaire T2201 (Certificat pour le crédit d'impôt pour personnes handicapées) valide pour vous. Allez à la page http://www.cra-arc.gc.ca/F/pbg/tf/t2201/ pour obtenir plus de détails",
                "http://www.cra-arc.gc.ca/E/pbg/tf/t2201/README.html",
                "http://www.cra-arc.gc.ca/F/pbg/tf/t2201/");
            NewMsq(MSGID.DisabilityLine152_316, "You declared the disability benefit at line 114 but did not claim the disability credit at line 316 of Schedule 1. If you qualify for the disability credit, then tick the box to the left of line 316 of Schedule 1.",
                "Vous avez déclaré la prestation d'invalidité à la ligne 114 mais n'avez pas demandé le crédit d'impôt pour personnes handicapées à la ligne 316 de l'annexe 1. Si vous êtes admissible au crédit pour personnes handicapées, cochez la case située à la gauche de la ligne 316 de l'annexe 1.");
            NewMsq(MSGID.DisabilityClaimWarning357, "You claimed the disability amount transferred from your spouse or common-law partner on line 357 of Schedule 2 (and, when applicable, line 5907 of the provincial schedule 2). Please confirm that CRA has on record a valid T2201 (Disability Tax Credit Certificate) for him or her. Go to http://www.cra-arc.gc.ca/E/pbg/tf/t2201/README.html for more details",
                "Vous avez demandé un montant pour personnes handicapées transféré de votre conjoint ou conjoint de fait à la ligne 357 de l’annexe 2 (et, le cas échéant, la ligne 5907 de l’annexe 2 provinciale). Assurez-vous que l'ARC a déjà un formulaire T2201 (Certificat pour le crédit d'impôt pour personnes handicapées) valide pour votre conjoint. Allez à la page http://www.cra-arc.gc.ca/F/pbg/tf/t2201/ pour obtenir plus de détails",
                "http://www.cra-arc.gc.ca/E/pbg/tf/t2201/README.html",
                "http://www.cra-arc.gc.ca/F/pbg/tf/t2201/");

            // Line351IsNilPrompt and Line5912IsNilPrompt ask the same confirmation for the federal
            // and provincial Schedule 2 respectively.
            NewMsq(MSGID.Line351IsNilPrompt, "You claimed an federal amount transferred from your spouse or common-law partner using Schedule 2. Please confirm that the amount of line 351 of schedule 2 is zero.",
                "Vous avez demandé un montant fédéral transféré de votre conjoint ou conjoint de fait en utilisant l'annexe 2. Veuillez confirmer que le montant de la ligne 351 de l'annexe 2 est égal à zéro.");
            NewMsq(MSGID.Line5912IsNilPrompt, "You claimed a provincial amount transferred from your spouse or common-law partner using Schedule 2. Please confirm that the amount of line 5912 of the provincial schedule 2 is zero.",
                "Vous avez demandé un montant provincial transféré de votre conjoint ou conjoint de fait en utilisant l'annexe 2. Veuillez confirmer que le montant de la ligne 5912 de l'annexe 2 provinciale est égal à zéro.");
            // TAX_YEARST is joined into both texts mid-sentence when InitMsg runs, and this call
            // also passes two more strings after the texts.
            NewMsq(MSGID.Line372CPT30, "You elected to stop contribution to CPP (Line 372 of Schedule 8/RC381). Please confirm that you completed form CPT30 for " + TaxEngineManager.TAX_YEARST + " to elect to stop contributing to the CPP and the date of the election . Visit http://www.cra-arc.gc.ca/E/pbg/tf/cpt30/README.html for more details",
                "Vous avez décidé de cesser de verser des cotisations au RPC (ligne 372 de l'annexe 8/RC381). Veuillez confirmer qu'un formulaire CPT30 a été rempli pour l’année " + TaxEngineManager.TAX_YEARST + " pour cesser de verser des cotisations au RPC et la date de ce choix. Allez à la page http://www.cra-arc.gc.ca/F/pbg/tf/cpt30/ pour obtenir plus de détails",
                "http://www.cra-arc.gc.ca/E/pbg/tf/cpt30/README.html",
                "http://www.cra-arc.gc.ca/F/pbg/tf/cpt30/");
            // Each text is three literals joined with +, with the year placed between the first
            // and the second. The two extra strings follow the French text.
            NewMsq(MSGID.IncomeNoCPT30, "Please confirm, by checking Yes, that you did NOT complete form CPT30 for " + TaxEngineManager.TAX_YEARST
                + " to elect to stop contributing to the CPP. Otherwise check No and use the button on RC381 form to " +
                "indicate the date of your election. Visit http://www.cra-arc.gc.ca/E/pbg/tf/cpt30/README.html for more details",
                "Cochez Oui pour confirmer que vous n'avez PAS rempli le formulaire CPT30 pour l’année " + TaxEngineManager.TAX_YEARST
                + " pour cesser de verser des cotisations au RPC. Sinon, cochez Non et utilisez le bouton sur le formulaire RC381 pour "
                +"indiquer la date de votre choix. Allez à la page http://www.cra-arc.gc.ca/F/pbg/tf/cpt30/ pour obtenir plus de détails",
                "http://www.cra-arc.gc.ca/E/pbg/tf/cpt30/README.html",
                "http://www.cra-arc.gc.ca/F/pbg/tf/cpt30/");
            // The English text is four literals around the year. The two extra strings come after
            // the French text, as in the other CPT30 messages.
            NewMsq(MSGID.EarlySelfEmplCPT30, "You elected to stop contribution to CPP for " + TaxEngineManager.TAX_YEARST +
                ". Please confirm, by checking Yes, that you do NOT wish to elect to stop contributing to the CPP on your self-employment earnings " +
                "on an earlier date. Otherwise check No and update line 372 on Schedule 8/RC381 to indicate the date of your new election. " +
                "Go to http://www.cra-arc.gc.ca/E/pbg/tf/cpt30/README.html for more details",
                "Vous avez choisi de cesser de verser des cotisations au RPC pour l'année " + TaxEngineManager.TAX_YEARST + ". Cochez Oui pour confirmer que vous NE souhaitez PAS cesser de verser des cotisations au RPC sur vos revenus de travail indépendant à une date antérieure. Sinon, cochez Non et modifiez la ligne 372 de l'annexe 8/RC381 pour indiquer la nouvelle date de votre choix. Allez à la page http://www.cra-arc.gc.ca/F/pbg/tf/cpt30/ pour obtenir plus de détails",
                "http://www.cra-arc.gc.ca/E/pbg/tf/cpt30/README.html",
                "http://www.cra-arc.gc.ca/F/pbg/tf/cpt30/");
            // SelfEmplNoCPT30 has the same extended argument list but no year in its text, so it
            // stays fixed whatever TAX_YEARST holds.
            NewMsq(MSGID.SelfEmplNoCPT30, "Please confirm, by checking Yes, that you do NOT wish to elect to stop contributing to the CPP on your self-employment earnings. Otherwise check No and update line 372 on Schedule 8/RC381 to indicate the date of your election or tick the box to the left of line 372 to indicate that you already have an election in effect.",
                "Cochez Oui pour confirmer que vous NE souhaitez PAS cesser de verser des cotisations au RPC sur vos revenus de travail indépendant. Sinon, cochez Non et modifiez la ligne 372 de l'annexe 8/RC381 pour indiquer la date de votre choix ou cochez la case à gauche de la ligne 372 pour indiquer que vous avez déjà un choix en vigueur.",
                "http://www.cra-arc.gc.ca/E/pbg/tf/cpt30/README.html",
                "http://www.cra-arc.gc.ca/F/pbg/tf/cpt30/");
            // This is the dependant version of the T2201 reminder, with the same extended argument
            // list.
            NewMsq(MSGID.DisabilityClaimWarning318, "You claimed a disability amount transferred from a dependant on line 318 of Schedule 1. Please ensure that CRA has on record a valid T2201 (Disability Tax Credit Certificate) for him or her. Go to http://www.cra-arc.gc.ca/E/pbg/tf/t2201/README.html for more details",
                "Vous avez demandé un montant pour personnes handicapées transféré d’une personne à charge à la ligne 318 de l’annexe 1. Assurez-vous que l'ARC a déjà un formulaire T2201 (Certificat pour le crédit d'impôt pour personnes handicapées) valide pour cette personne à charge. Allez à la page http://www.cra-arc.gc.ca/F/pbg/tf/t2201/ pour obtenir plus de détails",
                "http://www.cra-arc.gc.ca/E/pbg/tf/t2201/README.html",
                "http://www.cra-arc.gc.ca/F/pbg/tf/t2201/");
            // The rule works both ways (5118 needs 5119 and 5119 needs 5118), and 5119 may not
            // exceed 5118. With 5118 at 400, a 5119 of 500 breaks it.
            NewMsq(MSGID.RC269_L5118_L5119, "RC269: An entry at line 5118 requires an entry at line 5119, and vice versa. Also, the entry at line 5119 cannot be greater than the entry at line 5118.",
                "RC269 : Une entrée à la ligne 5118 nécessite une entrée à la ligne 5119, et vice versa. Aussi, l’entrée à la ligne 5119 ne peut pas être supérieure à l’entrée à la ligne 5118.");
            NewMsq(MSGID.RC269_L5122_Zero, "RC269: Based on the amounts of lines (5119,5120, 5121), an entry at line 5122 is required.",
                "RC269 : Selon les montants des lignes (5119,5120, 5121), une entrée à la ligne 5122 est nécessaire.");
            // {0} is the line that needs an entry at 5119 or 5121. Either of them holding an
            // amount satisfies it.
            NewMsq(MSGID.RC269_L5122_L5123_NotZero, "RC269: An entry at ligne {0} requires an entry in at least one of lines 5119 or 5121",
                "RC269 : Une entrée à la ligne {0} nécessite une entrée à au moins une des lignes 5119 ou 5121");
            // The RC267 and RC268 messages each pair two lines. RC267_L5124_5122 works both ways,
            // and the other two work one way.
            NewMsq(MSGID.RC267_L5124_5122, "RC267: An entry at line 5124 requires an entry at line 5122, and vice versa", "RC267 : Une entrée à la ligne 5124 nécessite une entrée à la ligne 5122, et vice versa");
            NewMsq(MSGID.RC267_L5123_5124, "RC267: An entry at line 5123 requires an entry at line 5124.", "RC267 : Une entrée à la ligne 5123 nécessite une entrée à la ligne 5124.");
            NewMsq(MSGID.RC268_L5123_5125, "RC268: An entry at line 5123 requires an entry at line 5125.", "RC268 : Une entrée à la ligne 5123 nécessite une entrée à la ligne 5125.");

            NewMsq(MSGID.ERROR_NU_6399, "NU479: An entry at line 6399 requires an entry at one of lines 122, 135, 137, 139, 141 or 143.",
                "NU479 : Une entrée à la ligne 6399 nécessite une entrée à une des lignes : 122, 135, 137, 139, 141 ou 143.");
            // The $100,000 threshold is fixed in the text, and the year joins after "at any time
            // in". The text stresses that T1135 is filed separately from the return.
            NewMsq(MSGID.ForeignPropYes, "You indicated that you own or hold foreign property at any time in " + TaxEngineManager.TAX_YEARST +
                " with a total cost of more than $100,000. Please make sure to fill T1135 form and use the CRA->File T1135 menu to file it. " +
                "Note that the T1135 is NOT filed with the return and need to be filed separately.", "Vous avez indiqué que vous possédiez ou déteniez des biens étrangers dont la valeur totale dépassait 100 000 $CAN à un moment quelconque en " + TaxEngineManager.TAX_YEARST + ". Veuillez remplir et deposer le formulaire T1135. Utiliser le menu ARC->Déposer T1135 pour  produire le formulaire T1135. Notez que le T1135 N'EST PAS déposée avec la déclaration et doit être déposé séparément");
            // The 13-week threshold is fixed, and the year joins just before the period in both
            // languages.
            NewMsq(MSGID.Line453Student, "Please confirm, by checking Yes, that you were NOT a full time student for more than 13 weeks during " + TaxEngineManager.TAX_YEARST
                + ". If you were a full time student, then fill schedule 11.", "Cochez Oui pour confirmer que vous n'étiez PAS aux études à temps plein pendant une période de plus de 13 semaines au cours de l’année " + TaxEngineManager.TAX_YEARST
                + ". Si vous étiez aux études à temps plein, remplissez l'annexe 11.");
            NewMsq(MSGID.ON479PropError, "ON-BEN: Only one of the spouses can claim the Ontario property tax credit (line 6110 and/or 6112)",
                "ON-BEN : Seulement un des conjoints peut demander le crédit d'impôt foncier de l'Ontario (ligne 6110 et/ou 6112)");

            NewMsq(MSGID.Line369Error, "Schedule 1: The total claim of the home buyers amount (line 369) of both returns cannot exceed 5000.0$",
                "Annexe 1 : La somme des montants demandés pour l'achat d'une habitation (ligne 369) des deux déclarations ne peut pas être supérieure à 5000 $");
            NewMsq(MSGID.Line318Error, "Schedule 1: The total claim on line 318 of both returns should be equal or less to the calculated credit of {0}",
                "Annexe 1 : La somme des montants demandés à la ligne 318 des deux déclarations devrait être égal ou inférieur au crédit calculé de {0}");

            // F5548_5549_Prov and T4PROV both ask for T4 box 10, in different words under separate
            // MSGIDs.
            NewMsq(MSGID.F5548_5549_Prov, "T4: Please set the province of employment at box 10", "T4 : Veuillez inscrire la province d’emploi à la case 10");
            // {0} is the CCA class that appears on more than one row. The text tells the user to
            // add those rows into one.
            NewMsq(MSGID.CCA_CLASS_DUP, "Class {0} duplicate: You need to add up all the amounts of the same class and enter the result to a single row", "Classe {0} en double : Vous devez ajouter tous les montants de la même classe et inscrire le résultat sur une seule ligne");
            // The text names T691 in English and a different number in French; the message has no
            // slot.
            NewMsq(MSGID.MINIMUM_TAX, "Your return is subject to the rare alternative minimum tax condition. Please review form T691 to make sure this is not due to a missing or misplaced information.",
                "La situation rare d'impôt minimum de remplacement s'applique à votre déclaration. Veuillez examiner le formulaire T961 pour vous assurer que ce n'est pas dû à des données erronées ou à une information inscrite à la mauvaise ligne.");
            // The message contains a web page reference inside both literals and has no slot.
            NewMsq(MSGID.T3Box42, "T3: Please note that the amount of Box 42 is not used for your tax return. Please click on the message to visit our FAQ page where you can find more information regarding Box 42: http://www.taxsoftware.example/en/faq.htm#Q16 ",
                "T3 : Veuillez noter que le montant à la case 42 n'est pas utilisé pour votre déclaration. Cliquez sur le message pour visiter notre FAQ et obtenir de plus amples renseignements concernant la case 42 : http://www.taxsoftware.example/en/faq.htm#Q16");
            // No slot: the RRSP limit is reported as missing, and the text says the claim cannot
            // be computed without it.
            NewMsq(MSGID.RRSP_LIMIT_MISSING, "You did not provide your RRSP limit. Zenlerex cannot compute your RRSP claim.", "Vous n'avez pas inscrit votre plafond de REER. Le logiciel ZenleRex ne peut pas calculer votre déduction de REER.");
            // (TaxEngineManager.TAX_YEAR + 1) is in parentheses so the next year is computed as a
            // number before it is joined. Without them, + would join TAX_YEAR and then the digit 1
            // as text, so a TAX_YEAR of 15 would read 151 instead of 16.
            NewMsq(MSGID.L488_CHECKED, "This is just a reminder that you requested (by checking box 488 on the Netfile form) " +
                "that your refund be used for your " + (TaxEngineManager.TAX_YEAR + 1) + " tax installments. ", "Veuillez noter que vous avez demandé (en cochant la case 488 du formulaire IMPÔTNET) que votre remboursement soit transféré à vos comptes provisionnels de l'année " + (TaxEngineManager.TAX_YEAR + 1));
            // The three Quebec farm messages take {0} as the form label and each report one
            // missing field: main product, province code, and farm name.
            NewMsq(MSGID.QC_FARM_MAIN_PRUDUCT, "{0}: The main product or service is missing from the identification section",
                "{0} : Le service ou produit principal n'est pas indiqué à la section d'identification");
            NewMsq(MSGID.QC_FARM_MAIN_PROV, "{0}: The province code is missing from the farm address section", "{0} : Le code de province n'est pas indiqué à la section d'adresse de la ferme");
            NewMsq(MSGID.QC_FARM_NAME_PROV, "{0}: The farm name is missing from the identification section", "{0} : Le nom de la ferme n'est pas indiqué à la section d'identification");

            // {0} is the T5 box and {1} the RL3 box being compared, in that order in both
            // languages.
            NewMsq(MSGID.QC_T5_RL3_MISSMATCH, "Possible mismatch between T5[box {0}] and RL3[box {1}]. Please ensure to enter all the amounts from your Federal T5 and provincial RL3 slips", "Disparité possible entre les feuillets T5[case {0}] et RL3[case {1}]. Assurez-vous d'inscrire tous les montants de vos feuillets T5 fédéral et RL3 provincial");
            // No slot: the message reports that the T2222 trips do not fit the rows of TP350.1.
            NewMsq(MSGID.TP350_1_COPY_ERROR, "TP350.1-V: The number of trips on T2222 is more than the available rows on TP350.1 form. Please fill TP350.1 manually.", "TP350.1-V : Le nombre de voyages sur le T2222 est supérieur au nombre de rangées disponibles sur le formulaire TP350.1. Veuillez remplir le TP350.1 manuellement.");
            // FitnessClaimed and ArtsClaimed are the same reminder for two credits, each under its
            // own MSGID.
            NewMsq(MSGID.FitnessClaimed, "The children's fitness amount is claimed on your return. Make sure that your spouse does not claim the same credit.", "Le montant pour la condition physique des enfants est demandé sur votre déclaration. Assurez-vous que le même crédit n'est pas demandé sur la déclaration de votre conjoint.");
            NewMsq(MSGID.ArtsClaimed, "The children's arts amount is claimed on your return. Make sure that your spouse does not claim the same credit.", "Le montant pour activités artistiques des enfants est demandé sur votre déclaration. Assurez-vous que le même crédit n'est pas demandé sur la déclaration de votre conjoint.");
            // {0} is the per-child maximum and {1} the age limit. The age of 18 for a disabled
            // child and the extra $500 stay fixed in the text.
            NewMsq(MSGID.FitnessArtMaxClaimed, "This is just a reminder not to exceed the maximum allowed amount; ${0} per child under {1} years of age or under 18 for " +
                "a child eligible for the disability amount. An additional $500 can be claimed for a child with disability. See the guide for more details.",
                "Veuillez vous rappeler de ne pas dépasser le montant maximal autorisé; {0} $ par enfant de moins de {1} ans ou de moins de 18 ans pour un enfant admissible au montant pour personnes handicapées. Un montant supplémentaire de 500 $ peut être demandé pour un enfant handicapé. Consultez le guide pour obtenir plus de détails.");

            // The Schedule 13 messages each compare one of its lines with another line or income,
            // with fixed line numbers.
            NewMsq(MSGID.FS13_Line101, "Schedule 13: The amount of line 2 cannot be greater than the amount of line 101.", "Annexe 13 : Le montant à la ligne 2 ne peut pas être supérieur au montant à la ligne 101.");
            NewMsq(MSGID.FS13_Line5363, "Schedule 13: The amount of line 3 cannot be greater than your exempt Canadian Indians income.", "Annexe 13 : Le montant à la ligne 3 ne peut pas être supérieur à votre revenu exonéré d’Indiens du Canada.");
            NewMsq(MSGID.FS13_Line5355, "Schedule 13: The T4 amount entered at line 1 requires an amount at line 6 and an amount calculated from line 122 and lines 135 to 143.", "Annexe 13 : Le montant T4 inscrit à la ligne 1 nécessite un montant à la ligne 6 et un montant calculé à partir de la ligne 122 et des lignes 135 à 143.");
            // The English text is three literals and the French text one. The message lists the
            // lines that must not include OAS or CPP/QPP amounts.
            NewMsq(MSGID.Line210Prompt, "You have a split-pension deduction amount at T1 Page 3 (line 210). Please confirm, by checking Yes, that any Old Age Security pension from a " +
                "T4A (OAS) slip and/or CPP/QPP benefits from a T4A(P) slip are not included at any of the following lines: " +
                "T1 Page 2 (lines 115 and 129) and T1032 (line 6802).",
                "Vous avez une déduction de pension fractionnée à la ligne 210 de la page 3 du T1. Cochez Oui pour confirmer que les montants de pension de Sécurité de la vieillesse (SV) du feuillet T4A et/ou les prestations du RPC/RRQ du feuillet T4A(P) ne sont pas inclus à aucune des lignes suivantes : page 2 du T1 (lignes 115 et 129) et T1032 (ligne 6802).");

            // The NL428 and T1206 sanity messages compare dividend lines pairwise. Several of them
            // splice TAX_YEARST into the middle of both texts when InitMsg runs.
            NewMsq(MSGID.NL6173_SANITY, "NL428: The amount at line 6173 cannot be greater than the amount of line 120 minus line 180 of T1 Page 2.", "NL428 : Le montant à la ligne 6173 ne peut pas être supérieur au montant à la ligne 120 moins la ligne 180 de la page 2 du T1.");
            NewMsq(MSGID.NL6173_SANITY120, "NL428: The amount at line 6173 cannot be greater than the amount of line 120 of T1 Page 2.", "NL428 : Le montant à la ligne 6173 ne peut pas être supérieur au montant à la ligne 120 de la page 2 du T1.");
            NewMsq(MSGID.NL6168_SANITY180, "NL428: The amount at line 6168 cannot be greater than the amount of line 180 of T1 Page 2.", "NL428 : Le montant à la ligne 6168 ne peut pas être supérieur au montant à la ligne 180 de la page 2 du T1.");
            NewMsq(MSGID.NL5572_SANITY, "T1206: The amount of eligible dividends paid before July 1, " + TaxEngineManager.TAX_YEARST + " entered at line 1 cannot be greater than the amount of line 6835 minus line 6834.", "T1206 : Le montant des dividendes déterminés payés avant le 1er juillet " + TaxEngineManager.TAX_YEARST + " inscrit à la ligne 1 ne peut pas être supérieur au montant à la ligne 6835 moins la ligne 6834.");
            NewMsq(MSGID.NL5589_SANITY, "T1206: The amount of other than eligible dividends paid before July 1, " + TaxEngineManager.TAX_YEARST + " entered at line 1 cannot be greater than the amount of line 6834.", "T1206 : Le montant des dividendes autres que déterminés payés avant le 1er juillet " + TaxEngineManager.TAX_YEARST + " inscrit à la ligne 1 ne peut pas être supérieur au montant à la ligne 6834.");
            NewMsq(MSGID.NL6173_5572_SANITY, "T1206: The amount of eligible dividends paid before July 1, " + TaxEngineManager.TAX_YEARST + " entered at line 1 cannot be greater than the amount of line 6173 of NL428.", "T1206 : Le montant des dividendes déterminés payés avant le 1er juillet " + TaxEngineManager.TAX_YEARST + " inscrit à la ligne 1 ne peut pas être supérieur au montant à la ligne 6173 du NL428.");
            NewMsq(MSGID.NL6168_5589_SANITY, "T1206: The amount of other than eligible dividends paid before July 1, " + TaxEngineManager.TAX_YEARST + " entered at line 1 cannot be greater than the amount of line 6168 of NL428.", "T1206 : Le montant des dividendes autres que déterminés payés avant le 1er juillet " + TaxEngineManager.TAX_YEARST + " inscrit à la ligne 1 ne peut pas être supérieur au montant à la ligne 6168 du NL428.");
            NewMsq(MSGID.NL5572_5589_SANITY, "NL428: The sum of lines 5572 and 5589 cannot be greater than the amount of line 1 of T1206.", "NL428: La somme des lignes 5572 et 5589 ne peut pas être supérieur au montant de la ligne 1 du T1206");
            NewMsq(MSGID.MBL6145_SANITY, "MB479: The amount at line 6145 cannot be greater than the amount of line 320 of Schedule 11.", "MB479 : Le montant à la ligne 6145 ne peut pas être supérieur au montant à la ligne 320 de l'annexe 11.");
            NewMsq(MSGID.MBL6148_SANITY, "MB479: The amount at line 6148 requires an entry at any of lines 122, 135 and/or 137.", "MB479 : Le montant à la ligne 6148 nécessite une entrée à au moins une des lignes suivantes : 122, 135 et/ou 137.");
            NewMsq(MSGID.MBL6136, "MB479: The amount at line 6136 requires an entry at any of lines 122 and/or 141.", "MB479 : Le montant à la ligne 6136 nécessite une entrée à au moins une des lignes suivantes : 122 et/ou 141.");
            NewMsq(MSGID.MBL6132, "T4164: The amount at line 6132 requires an entry at line 141.", "T4164 : Le montant à la ligne 6132 nécessite une entrée à la ligne 141.");
            NewMsq(MSGID.MBL6145_6086_SANITY, "You cannot make claims at both line 6145 (MB479) and line 6086 (MB428).", "Vous ne pouvez pas demander des montants à la fois à la ligne 6145 (MB479) et à la ligne 6086 (MB428).");
            // The ANNEXEC messages each cover one Schedule C rule: boxes 10 to 17 ticked, the
            // payee's identification, and a limit on entries.
            NewMsq(MSGID.ANNEXEC_ERROR1, "Schedule C: Please ensure to check one or more boxes (10 to 17) or remove the child care expenses.", "Annexe C : Assurez-vous de cocher une ou plusieurs cases (10 à 17) ou d'effacer les frais de garde d'enfants.");
            // The English text is two literals joined at a space after "or ".
            NewMsq(MSGID.ANNEXEC_ERROR2, "Schedule C: Please ensure to provide the identification number (RL-24 slip, box H) or " +
                "social insurance number of the person who received the payments. Enter the missing information with the child care expenses", "Annexe C : Assurez-vous d'inscrire le numéro d’identification (case H du relevé RL-24) ou le numéro d’assurance sociale de la personne ayant reçu les paiements. Inscrivez les informations manquantes avec les frais de garde d'enfants");
            // The limit of 7 entries is fixed in both texts, so eight entries fit the message.
            NewMsq(MSGID.ANNEXEC_ERROR3, "Schedule C: The number of entries of the child care expenses  is too high. You need to reduce it to 7 or less.", "Annexe C : Le nombre d'entrées des frais de garde est trop élevé. Il faut le réduire à 7 ou moins.");
            NewMsq(MSGID.ONFitness, "ON479: You claimed the Children's fitness amount at line 459. If applicable, ensure to claim the Ontario Children's Activity Tax Credit on line 6309 of ON479 form.",
                "ON479 : Vous avez demandé le montant pour la condition physique des enfants à la ligne 459. Le cas échéant, assurez-vous de demander le crédit d'impôt de l'Ontario pour les activités des enfants à la ligne 6309 du formulaire ON479.");
            NewMsq(MSGID.ONDependants, "ON428: If applicable, ensure to claim the Reduction for dependent children at line 6269 of ON428 form.",
                "ON428 : Le cas échéant, assurez-vous de demander le montant de réduction pour enfants à charge à la ligne 6269 du formulaire ON428.");
            // No slot: the SIN is reported as not eligible without being shown.
            NewMsq(MSGID.SIN_ZERO, "The SIN is not eligible for electronic filing", "Ce NAS n'est pas admissible à la transmission électronique de déclaration");
            NewMsq(MSGID.T4PROV, "Please ensure to set the province of employment of your T4 slips (Box 10).", "Assurez-vous d'indiquer la province d'emploi à la case 10 de votre feuillet T4.");
            // The T4 without RL-1 message asks for the Quebec slip amounts as a whole rather than
            // naming a box.
            NewMsq(MSGID.T4RL1PROV, "You have completed the T4 slip but you did not complete the Quebec RL-1 slip. Please ensure to enter all your RL-1 amounts.",
                "Vous avez rempli le feuillet T4, mais vous n'avez pas rempli le relevé RL-1 du Québec. Veuillez saisir tous les montants de votre RL-1.");
            // T4L55NoQC ties box 55 to Quebec employment. Box17SetNonQC further down does the same
            // for box 17.
            NewMsq(MSGID.T4L55NoQC, "The province of employment on your T4 slip (Box 10) is not Quebec and an amount is entered at box 55.", "La province d'emploi sur votre feuillet T4 (case 10) n'est pas Québec et un montant est inscrit à la case 55.");
            NewMsq(MSGID.T4PROVOK, "Please ensure that the province of employment on your T4 slips (Box 10) is correct.", "Assurez-vous que la province d'emploi inscrite sur votre feuillet T4 (case 10) is exacte.");
            // The box 28 exemption checks pair each exemption with its box: CPP with box 26 and EI
            // with box 24.
            NewMsq(MSGID.T4CPPExempt, "Yes is set at T4 Box 28 (CPP-QPP Exempt) and an amount is entered at box 26. Please double check the T4s entries.", "Oui est inscrit dans la case 28 du T4 (Exemption RPC-RRQ) et un montant est inscrit à la case 26. Veuillez vérifier les données des T4.");
            NewMsq(MSGID.T4EIExempt, "Yes is set at T4 Box 28 (EI Exempt) and an amount is entered at box 24. Please double check the T4s entries.", "Oui est inscrit dans la case 28 du T4 (Exemption AE) et un montant est inscrit à la case 24. Veuillez vérifier les données des T4.");

            // The ADDR_ messages cover the same address defects as the ADDRESS_ messages near the
            // start, in different wording. A change to one set does not reach the other.
            NewMsq(MSGID.ADDR_MISS, "The address is missing or invalid. Please restart the wizard to set or correct the address", "L'adresse n'est pas indiquée ou est invalide. Redémarrez l'assistant pour ajouter ou corrigez l'adresse");
            // ADDR_CP_ONLY covers a PO box typed in the street field or a missing street name, in
            // a single message.
            NewMsq(MSGID.ADDR_CP_ONLY, "The address is invalid; the PO box is entered at the wrong field or the street name is missing.  Please restart the wizard to correct the address", "L'adresse est invalide; la case postale est inscrie au mauvais champ ou le nom de la rue est manquant. Redémarrez l'assistant pour corriger l'adresse");
            NewMsq(MSGID.ADDR_CITY, "The address is missing the city name. Please restart the wizard and set the city name", "Le nom de la ville n'est pas indiqué. Redémarrez l'assistant et ajoutez le nom de la ville");
            NewMsq(MSGID.ADDR_STRNUM, "The address is missing the street number. Please restart the wizard and set the street number", "Le numéro de porte n'est pas indiqué. Redémarrez l'assistant et ajoutez le numéro de porte");
            NewMsq(MSGID.ADDR_CP, "The address is missing the postal code. Please restart the wizard and set the postal code", "Le code postal n'est pas indiqué. Redémarrez l'assistant et ajoutez le code postal");
            // The Quebec filing messages here each state one requirement: residence, a phone
            // number, and the spouse's date of birth and names.
            NewMsq(MSGID.NOT_QC_RES, "The return is not eligible for Netfile Quebec if you are not currently a resident of Quebec", "Vous ne pouvez pas déposer une déclaration IMPÔTNET Québec si vous n'êtes pas actuellement un résident du Québec");
            NewMsq(MSGID.PHONE_REQ, "Netfile Quebec requires a valid home or work phone number. Use the wizard to add a phone number.", "IMPÔTNET Québec exige un numéro de téléphone résidentiel ou au travail valide. Utilisez l’assistant pour ajouter un numéro de téléphone.");
            NewMsq(MSGID.DOB_SP_REQ, "The date of birth of the spouse is required by Netfile Quebec.", "La date de naissance du conjoint est requise par IMPÔTNET Québec.");
            NewMsq(MSGID.NAME_SP_REQ, "The last and first name of the spouse are required by Netfile Quebec.", "Le nom de famille et le prénom du conjoint sont requis par IMPÔTNET Québec.");
            NewMsq(MSGID.INC_SP_NIL, "TP-1.D-V: Line 51, Spouse income is zero and spouse income NIL indicator is not set", "TP-1.D-V : Ligne 51, Le revenu du conjoint est zéro et l’indicateur de revenu NÉANT n’est pas réglé pour le conjoint");
            NewMsq(MSGID.SP_SIN_SUP_SIN, "Spouse's SIN is the same as the SIN of the support payments recipient's SIN (line 224).", "Le NAS du conjoint est le même que celui du bénéficiaire des paiements alimentaires (ligne 224).");
            NewMsq(MSGID.QC_SEX, "Netfile Quebec error: The Sex field on the first page of TP-1.D-V is not set.", "Erreur dans IMPÔTNET Québec : Le sexe M/F à la première page du TP-1.D-V n'est pas spécifié.");
            // No slot: the message asks the user to recheck RL3 box placement in general.
            NewMsq(MSGID.RL3_ERR1, "RL3 data entry issue: please ensure that all your RL3 amounts are entered at the correct boxes", "Erreur d'entrée de données sur le RL-3 : Assurez-vous que tous les montants du RL-3 sont inscrits dans les bonnes cases");
            NewMsq(MSGID.L94_L31, "TP-1.D-V Line 94 set and Schedule R line 31 is not set.", "La ligne 94 du TP-1.D-V est réglée et la ligne 31 de l'annexe R ne l'est pas.");
            // The "Double click on line ... and enter the nature" messages each name a fixed
            // TP-1.D-V line and take no slot.
            NewMsq(MSGID.Line1071, "Double click on line 107 of TP-1.D-V and enter the nature of the other employment income.", "Double-cliquez sur la ligne 107 de TP-1.D et inscrivez la nature des autres revenus d'emploi.");
            NewMsq(MSGID.Line1481, "Double click on line 148 of TP-1.D-V and enter the nature of the indemnities", "Cliquez deux fois sur la ligne 148 du TP-1.D-V et indiquez la nature des indemnités");
            NewMsq(MSGID.L1541, "Double click on line 154 of TP-1.D-V and enter the description of the type of the other income", "Cliquez deux fois sur la ligne 154 du TP-1.D-V et entrez la description de l'autre revenu");
            NewMsq(MSGID.Line2071, "Double click on line 207 of TP-1.D-V and enter the description of the employment expenses.", "Cliquez deux fois sur la ligne 207 du TP-1.D-V et entrez la description des dépenses d'emploi.");
            NewMsq(MSGID.L2501, "Double click on line 250 of TP-1.D-V and enter the nature of the other deductions.", "Cliquez deux fois sur la ligne 250 du TP-1.D-V et indiquez la nature des autres déductions.");
            NewMsq(MSGID.L2761, "Double click on line 277 of TP-1.D-V and enter the nature of adjustment of other investment expenses", "Cliquez deux fois sur la ligne 277 du TP-1.D-V et indiquez la nature des ajustements des autres dépenses d'investissement");
            NewMsq(MSGID.L2871, "Double click on line 287 of TP-1.D-V and enter the nature of the strategic investments", "Cliquez deux fois sur la ligne 287 du TP-1.D-V et indiquez la nature des investissements stratégiques");
            NewMsq(MSGID.L2971, "Double click on line 297 of TP-1.D-V and enter the nature of the miscellaneous deductions", "Cliquez deux fois sur la ligne 297 du TP-1.D-V et indiquez la nature des diverses déductions");
            NewMsq(MSGID.QCLine436, "TP-1.D-V: One of lines 436 or 438 is set but line 437 is empty", "La ligne 436 et/ou 438 du TP-1.D est remplie mais la ligne 437 est vide");
            NewMsq(MSGID.QCLine437, "TP-1.D-V: Line 437 contains an invalid number.", "TP-1.D: La ligne 437 contient un nombre non valide.");
            NewMsq(MSGID.QLine449, "Schedule K: line 449 (TP-1.D-V) is no compatible with your marital status", "Annexe K : La ligne 449 (TP-1.D-V) n'est pas compatible avec votre état civil");
            NewMsq(MSGID.L4611, "Double click on line 462 of TP-1.D-V and enter the description of the type of credits", "Cliquez deux fois sur la ligne 462 du TP-1.D-V et entrez la description des autres crédits");
            NewMsq(MSGID.L4621, "TP-1.D-V, Line 462: Taxi driver credit without the owner's permit or driver's permit", "TP-1.D-V, ligne 462 : Crédit pour chauffeur de taxi sans indiquer le numéro de permis de chauffeur ou de propriétaire");
            NewMsq(MSGID.QCAlimony, "Support payment (TP-1.D-V line 224) without name and SIN of the recipient. Double click on line 220 of T1 Page 3 and complete the missing information.", "Le nom et le NAS du bénéficiaire de la pension alimentaire manquent (ligne 224 du TP-1.D-V). Cliquez deux fois sur la ligne 220 à la page 3 du T1 et ajoutez les informations manquantes.");
            NewMsq(MSGID.QCT778List, "Netfile Quebec requires that you specify the child relationship for the child care tax credits (Schedule C)", "IMPÔTNET Québec exige que vous précisiez votre lien avec l'enfant pour demander les crédits pour frais de garde d'enfants (annexe C)");
            // The maximum of 6 dependants is fixed in both texts, so a seventh dependant fits this
            // message.
            NewMsq(MSGID.QCDepsCNT, "The return is not eligible for Netfile Quebec: Maximum number of dependents (6) is exceeded. Please file a paper return", "La déclaration n'est pas admissible à IMPÔTNET Québec : Le nombre maximal de personnes à charge (6) est dépassée. Vous devez déposer une déclaration sur papier");
            // QCLM_3_M and QCLM_L515 are the two directions of one rule: a deposit requested
            // without bank information, and bank information without the request.
            NewMsq(MSGID.QCLM_3_M, "Direct deposit claim is made but the direct deposit info is missing or incomplete; Please use form LM-3.M to complete the bank info or un-set the direct deposit request box", "Vous demandez le dépôt direct mais les informations nécessaires sont manquantes ou incomplètes; utilisez le formulaire LM-3.M pour fournir les renseignements bancaires ou décochez la case du dépôt direct");
            NewMsq(MSGID.QCLM_L515, "Direct deposit claim is NOT made but the direct deposit info is provided; Please use form LM-3.M to check the direct deposit request box or clear the bank info", "Vous NE demandez PAS le dépôt direct mais les informations nécessaires sont fournies; utilisez le formulaire LM-3.M pour cocher la case du dépôt direct ou effacez les renseignements bancaires");
            // ANN_D_NOT and ANN_D_WRN are opposite outcomes of the Schedule D eligibility check.
            // ANN_D_WRN2 adds the direct-deposit reminder for the same credit.
            NewMsq(MSGID.ANN_D_NOT, "Your age or family income indicates that you do not qualify for Solidarity tax credit. Please clear Schedule D before filing your return", "Votre âge ou votre revenu familial indique que vous n'êtes pas admissible au crédit d'impôt de solidarité. Veuillez supprimer vos données de l'annexe D avant de déposer votre déclaration");
            // No slot: T5007 box 10 and RL-5 box C are compared without showing the amounts.
            NewMsq(MSGID.T5007_RL5, "You entered different amounts on T5007 (box 10) and RL-5 (box C). Please make sure you entered the correct amounts.", "Vous avez indiqué différents montants au feuillet T5007 (case 10) et au relevé RL-5 (case C). Assurez-vous d'indiquer les bon montants.");
            // QC_AN_C_L96_1 and QC_AN_C_L96_2 state the same cross-return match from each spouse's
            // side.
            NewMsq(MSGID.QC_AN_C_L96_1, "Ensure that the amout of line 96 of Schedule C is the same amount as the amount of line 455 of your spouse return", "Assurez-vous que le montant à la ligne 96 de l'annexe C est le même que celui à la ligne 455 de la déclaration de votre conjoint");
            NewMsq(MSGID.QC_AN_C_L96_2, "Ensure that line 96 of Schedule C of your spouse return is the same amount as the amount of line 455", "Assurez-vous que le montant de la ligne 96 de l'annexe C de la déclaration de votre conjoint est le même que celui de la ligne 455");
            NewMsq(MSGID.QC_AN_P_L86_89, "Ensure that line 86 of Schedule P is the same amount as the amount of line 89 of your spouse Schedule P", "Assurez-vous que le montant de la ligne 86 de l'annexe P est le même que celui de la ligne 89 de l'annexe P de votre conjoint");
            // TAX_YEARST is joined at the end of both texts when InitMsg runs.
            NewMsq(MSGID.QC_SpouseDD, "Enter the spouse date of death if your spouse died in " + TaxEngineManager.TAX_YEARST, "Inscrivez la date du décès de votre conjoint s'il est décédé en " + TaxEngineManager.TAX_YEARST);
            NewMsq(MSGID.QC_AN_B_L33_1, "Ensure that line 33 of Schedule B is the same amount as the amount of line 361 of your spouse return and vice versa", "Assurez-vous que le montant de la ligne 33 de l'annexe B est le même que celui de la ligne 361 de la déclaration de votre conjoint et vice versa");
            NewMsq(MSGID.QC_RRSP_WRN, "RRSP contribution mismatch between the provincial and federal returns. Make sure to enter your RRSP contribution using the RRSP button", "Les cotisations au REER ne correspondent pas entre les déclarations fédérale et provinciale. Assurez-vous d'entrer vos cotisations au REER en cliquant sur le bouton REER");
            NewMsq(MSGID.RL10_WRN, "RL-10 entry error. Please make sure to provide the amounts of Box A and Box B", "Erreur de données sur le RL-10. Assurez-vous de fournir les montants des cases A et B");
            NewMsq(MSGID.RL10_L413, "RL-10. Make sure to enter the equivalent federal credit at line 413 of Schedule 1. For RRSP contributions, see the instructions for line 214 in the provincial guide to the income tax return.", "RL-10. Assurez-vous d'inscrire le crédit fédéral équivalent à la ligne 413 de l'annexe 1. Pour des cotisations versées à un REER, consultez le guide de la déclaration provinciale à la ligne 214");
            NewMsq(MSGID.ANN_D_WRN, "According to your family income you are eligible for the Solidarity tax credit. If applicable, fill Schedule D", "Selon votre revenu familial, vous êtes admissible au crédit d'impôt de solidarité. Remplissez l'annexe D au cas où il s'applique à votre situation");
            // The English text is two literals joined after "as this credit is ".
            NewMsq(MSGID.ANN_D_WRN2, "You are applying for the Solidarity tax credit. Please ensure that you already registered with Revenu Quebec for direct deposit as this credit is " +
                "only paid through direct deposit. Otherwise, fill form LM-3 to register for direct deposit", "Vous demandez le crédit d'impôt de solidarité. Assurez-vous que vous êtes déjà inscrit auprès de Revenu Québec pour le dépôt direct car ce crédit est seulement versé par dépôt direct. Sinon, remplissez le formulaire LM-3 pour vous inscrire au dépôt direct");
            NewMsq(MSGID.LINE185_2, "If there is an amount at line 185, then it should be equal to the amount of box 10 of RC62 (line 117 should be zero)", "Si un montant est inscrit à la ligne 185, il doit être égal au montant de la case 10 du RC62 (la ligne 117 devrait être zéro)");
            NewMsq(MSGID.LINE185_3, "The amount of line 185 is greater than the amount of box 10 of RC62.", "Le montant de la ligne 185 est supérieur au montant de la case 10 du RC62.");
            NewMsq(MSGID.LINE185_4, "The amount of line 185 is not allowed if your marital status is married or common law.", "Le montant inscrit à la ligne 185 n'est pas admissible si vous êtes marié ou vivez en union de fait.");
            // The English text is followed by the French text on the next source line, starting
            // with a comma.
            NewMsq(MSGID.LINE103_101, "The amount of line 103 cannot exceed the amount of line 101."
                , "Le montant de la ligne 103 ne peut pas être supérieur au montant de la ligne 101.");
            NewMsq(MSGID.LINE103_102_101, "The sum of lines 102 and 103 cannot exceed the amount of line 101.", "La somme des lignes 102 et 103 ne peut pas être supérieure au montant de la ligne 101.");
            // The PROF_ADDR messages take {0} as the form label and each name one missing part:
            // street, city, province, postal code.
            NewMsq(MSGID.PROF_ADDR1, "{0}: The address is not complete: street address is missing", "{0} : L'adresse n'est pas complète : il manque le numéro et la rue");
            NewMsq(MSGID.PROF_ADDR2, "{0}: The address is not complete: the city is missing", "{0} : L'adresse n'est pas complète : il manque la ville");
            NewMsq(MSGID.PROF_ADDR3, "{0}: The address is not complete: the Province is not set", "{0} : L'adresse n'est pas complète : il manque la province");
            NewMsq(MSGID.PROF_ADDR4, "{0}: The address is not complete: the postal code is not set", "{0} : L'adresse n'est pas complète : il manque le code postal");
            // PROF_FISCAL has no slot and states that the fiscal dates are not handled for Quebec
            // returns.
            NewMsq(MSGID.PROF_FISCAL, "TP-80: Fiscal start and/or end dates not supported by ZenleRex for Quebec provincial returns", "TP-80 : La date de début et/ou de fin de l’année fiscale n'est pas prise en charge par ZenleRex pour les déclarations provinciales du Québec");
            NewMsq(MSGID.PROF_PROD, "T2125: The main product or service is missing", "T2125 : Le produit ou service principal n'est pas indiqué");
            // PROF_HM1 and PROF_HM2 differ only in the TP-80 line named, 501 or 516.
            NewMsq(MSGID.PROF_HM1, "TP-80: The personal portion of the home expenses are set on T2125 but not on TP80 (Line 501)", "TP-80 : La partie personnelle des dépenses liées à l’utilisation du domicile est inscrite sur le T2125 mais pas sur le TP-80 (ligne 501)");
            NewMsq(MSGID.PROF_HM2, "TP-80: The personal portion of the home expenses are set on T2125 but not on TP80 (Line 516)", "TP-80 : La partie personnelle des dépenses liées à l’utilisation du domicile est inscrite sur le T2125 mais pas sur le TP-80 (ligne 516)");
            // No slot: only one spouse may claim Schedule 6, and the message does not say which
            // one did.
            NewMsq(MSGID.Line453LNK, "Schedule 6: Only one spouse can claim the Working Income Tax Benefit", "Annexe 6 : Un seul conjoint peut demander la Prestation fiscale pour le revenu de travail");
            // The example inside the text (T4A(1) and T4A(P)(2) giving RL2(1) and RL2(2)) is fixed
            // wording, not a slot.
            NewMsq(MSGID.ANN_Q_RL2, "Ensure, in the case of multiple paper Releve 2, that not all the amounts are copied from the T slips to a single Releve 2. Use different T slips to make sure the amounts are copied to the correct Releve 2. For example use T4A(1) and T4A(P)(2) to get RL2(1) and RL2(2)", "Si vous avez plusieurs relevé 2 sur papier, assurez-vous que tous les montants ne sont pas copiés des feuillets T sur un seul relevé 2. Utilisez différents feuillets T pour vous assurer que les montants seront copiés au bon relevé 2. Par exemple, utilisez les T4A(1) et T4A(P)(2) pour avoir RL2(1) et RL2(2)");
            NewMsq(MSGID.MART_ST_CHG_ERR, "TP-1.D-V: The date of marital status change (line 13) is not allowed.", "TP-1.D-V : La date du changement de votre état civil (ligne 13) n'est pas valide.");
            NewMsq(MSGID.ANND_46_52, "Schedule D: The answer to line 46 is not compatible with then answer of line 52.", "Annexe D : La réponse à la ligne 46 n'est pas compatible avec la réponse à la ligne 52.");
            // {0} is the dependant's name, placed in single quotes in both languages.
            NewMsq(MSGID.DEP_DOB_NOT, "The date of birth of dependant '{0}' is not specified.", "La date de naissance de la personne à charge '{0}' n'est pas spécifiée.");
            NewMsq(MSGID.C0296T, "TP-1.D-V: The deduction type on line 297 prevent the return from using Quebec Netfile. Please print and file a paper return.", "TP-1.D-V : Vous ne pouvez pas utiliser IMPÔTNET Québec en raison du type de déduction à la ligne 297. Veuillez imprimer et déposer une déclaration sur papier.");
            NewMsq(MSGID.TP_D_Line454, "You can use line 438 of T1 Page 4 to transfer the portion of the income tax withheld for another province to line 454 of TP-1.D-V.", "Vous pouvez remplir la ligne 438 de la page 4 du T1 pour transférer la portion de l’impôt retenu pour une autre province à la ligne 454 du TP-1.D-V.");
            // {0} is the box and {1} the slip or form. Box 24 and T5013 read "Box 24 of T5013".
            NewMsq(MSGID.F5013L24, "A negative amount is not allowed at Box {0} of {1}", "Vous ne pouvez pas inscrire un montant négatif à la case {0} de {1}");
            // This is the reverse of T4L81Missing: an amount in box 81 without code 11 in box 29.
            NewMsq(MSGID.AGENCY_INC_NO_CODE, "You have a T4 self-employed income from working for a placement agency (box 81) and you did not enter the employment code 11 at box 29"
                , "Vous avez déclaré un revenu de travail indépendant avec une agence de placement sur le T4 (case 81) et vous n’avez pas inscrit le code d'emploi 11 à la case 29");
            // TRANSIT_NOT_NEEDED and SpouseLine236 further down both suggest moving the transit
            // credit. They are separate MSGIDs and take no slots.
            NewMsq(MSGID.TRANSIT_NOT_NEEDED, "Possible tax saving: The public transit tax credit at line 364 of schedule 1 may not be needed to reduce your tax. This credit can be claimed by a spouse or a parent for children under age 19.",
                "Occasion de réduire votre impôt : Le montant du crédit d'impôt pour le transport en commun à la ligne 364 de l'annexe 1 n'est peut-être pas requis pour réduire votre impôt. Ce crédit peut être demandé par un conjoint ou un parent pour les enfants de moins de 19 ans.");
            NewMsq(MSGID.TP_D_L241_WARNING, "You claimed an amount at line 241. You may not have claimed the additional provincial deductions related to exploration in Québec. " +
                "You can double click on line 241 to enter any additional credits", "Vous avez demandé un montant à la ligne 241. Vous n'avez peut-être pas demandé des déductions provinciales supplémentaires pour les frais d’exploration engagés au Québec. Vous pouvez cliquer deux fois sur la ligne 241 pour inscrire des crédits supplémentaires");
            // Line319NotNeeded and Line324NotNeeded suggest carrying an amount forward instead of
            // using it this year. They are advice, with no slot.
            NewMsq(MSGID.Line319NotNeeded, "The Interest paid on your student loans at line 319 of Schedule 1 may not be needed to reduce your tax and maybe be best to carry forward part or all the amount to next year.", "L’intérêt payé sur vos prêts étudiants à la ligne 319 de l'annexe 1 peut ne pas être nécessaire pour réduire votre impôt et il peut être préférable de reporter le montant à l'année prochaine.");
            NewMsq(MSGID.Line324NotNeeded, "Tuition transferred from a child at line 324 of Schedule 1 may not be needed to reduce your tax. It maybe best to carry forward part or all the amount to next year on the child return.", "Frais de scolarité transférés d'un enfant à la ligne 324 de l'annexe 1 peut ne pas être nécessaire pour réduire votre impôt. Il peut être préférable de reporter le montant à l'année prochaine sur la déclaration de l'enfant.");
            NewMsq(MSGID.NBLowIncomeCredit, "NB428: Only one spouse can claim the New Brunswick low-income tax reduction", "NB428 : Un seul conjoint peut demander la réduction d'impôt pour faible revenu du Nouveau-Brunswick");

            // ValidateInstr1 and ValidateInstr2 end with \n\n, so whatever is shown after them
            // starts after a blank line.
            NewMsq(MSGID.ValidateInstr1, "The return is not eligible for NETFILE. If the messages listed below are due to errors, then fix the errors and try again. Otherwise you have to file a paper return.\n\n"
                , "La déclaration n'est pas admissible à IMPÔTNET. Si les messages ci-dessous sont dus à des erreurs, corrigez les erreurs et réessayez. Sinon, vous devez déposer une déclaration sur papier.\n\n");
            NewMsq(MSGID.ValidateInstr2, "Please verify that the following statements are correct and not due to an overlooked or missing information. Warnings do not prevent you from filing your return. Please note that some warnings are provided as reminders and may persist after you make the changes.\n\n"
                , "Veuillez vérifier que les énoncés suivants sont corrects et qu'ils ne sont pas dus à de l'information manquante. Les avertissements ne vous empêchent pas de déposer votre déclaration. Veuillez noter que certains avertissements sont fournis à titre de rappel et peuvent persister après avoir apporté des changements.\n\n");
            // No slot: the two password fields must hold the same text.
            NewMsq(MSGID.EnterPass, "Please type the same password in both the password fields.", "Veuillez taper le même mot de passe dans les deux champs de mot de passe.");
            NewMsq(MSGID.FileDoesNotExit, "Folder does not exist", "Le dossier n'existe pas");

            // NWTFirstNationResidencyCode asks for a community box. Its "2" variant covers a
            // community named while the first answer is No.
            NewMsq(MSGID.NWTFirstNationResidencyCode, "You need to tick the applicable box on T1 Page 1 to identify the community where you resided ",
                "Vous devez cocher la case appropriée à la page 1 du T1 pour identifier la communauté où vous résidiez");
            NewMsq(MSGID.NWTFirstNationResidencyCode2, "Inconsistent entries at the Residency information for tax administration agreements area on page 1 of the tax return. " +
                "The community where you resided is identified but the answer of the first question is set to No.",
                "Données incompatibles dans la section Renseignements sur la résidence aux fins d'accords d'application fiscale à la page 1 de la déclaration de revenus. La communauté où vous résidiez est identifiée, mais la réponse à la première question est Non.");
            NewMsq(MSGID.FS9L343, "Schedule 9: The total combined donations of both returns claimed at line 343 cannot be more than $1,000.",
                "Annexe 9 : Le total des dons des deux déclarations demandés à la ligne 343 ne peut pas être supérieur à 1000 $");
            NewMsq(MSGID.RC383L5363, "RC383: The total of lines 5875 and 5881 cannot be more than the amount of line 5363 of the Netfile form. Verify your entries at Box 71 of T4 and line 5494 of Schedule 13.",
                "RC383 : Le total des lignes 5875 et 5881 ne peut pas être supérieur au montant de la ligne 5363 du formulaire IMPÔTNET. Vérifiez vos données à la case 71 du T4 et à la ligne 5494 de l'annexe 13.");

            // The three residency-question messages for BC and NT cover unanswered questions and
            // an answer that contradicts another.
            NewMsq(MSGID.BC_NT_Tlicho_Empty, "Please answer the questions of the Residency information for tax administration agreements area, on page 1 of the tax return.",
                "Veuillez répondre aux questions de la section Renseignements sur la résidence aux fins d'accords d'application fiscale à la page 1 de la déclaration de revenus.");
            NewMsq(MSGID.BC_Tlicho2_Error1, "Please answer the question; Are you a citizen of the Nisga’a Nation? on page 1 of the tax return.",
                "Veuillez répondre à la question \"Êtes-vous un citoyen de la Nation Nisga'a?\" à la page 1 de la déclaration de revenus.");
            // The Nisga'a question is quoted in French with \" escapes, while the English text
            // uses a semicolon.
            NewMsq(MSGID.BC_Tlicho2_Error2, "Inconsistent answer to the question; Are you a citizen of the Nisga’a Nation? on page 1 of the tax return. Answer No or change your answer to the Residency information question.",
                "Réponse incompatible à la question \"Êtes-vous un citoyen de la Nation Nisga'a?\" à la page 1 de la déclaration de revenus. Répondez Non ou modifiez votre réponse à la question relative aux Renseignements sur la résidence.");

            // {0} is the copy number, used in both form names so that TP-59-V(2) is paired with
            // TP-64.3-V(2).
            NewMsq(MSGID.TP59_TP64_3, "TP-59-V: You completed TP-59-V({0}) but you did not fill TP-64.3-V({0}).", "TP-59-V : Vous avez rempli le TP-59({0}), mais vous n'avez pas rempli le TP-64.3({0}).");
            // No slot: the missing QST numbers are named in the text.
            NewMsq(MSGID.VD358Error, "VD-358-V: Missing the Employer’s or partnership’s identification and file numbers for the QST.", "VD-358-V : Les numéros d’identification et de dossier de l’employeur ou de la société de personnes pour la TVQ manquent.");
            NewMsq(MSGID.SpouseLine236, "Possible tax saving: Consider claiming the public transit credit (line 364 of Schedule 1) on the spouse return.", "Occasion de réduire votre impôt : Songez à demander le crédit d'impôt pour le transport en commun (ligne 364 de l'annexe 1) sur la déclaration de votre conjoint.");
            // No slot: the message points from T4 box 66 to Schedule 7.
            NewMsq(MSGID.S7Transfers, "You have an Eligible retiring allowances at box 66 of T4. Double check if this amount can be claimed as Transfers using Schedule 7.", "Vous avez des allocations de retraite admissibles à la case 66 du T4. Vérifiez si ce montant peut être déclaré à l’annexe 7 comme Transferts.");
            // LinkSpouceNetIncome asks for a Yes to confirm a zero spouse net income.
            // LinkSpouceNetIncomeW is the reminder-only form.
            NewMsq(MSGID.LinkSpouceNetIncome, "Please click \"Yes\" to confirm that the spouse net income is zero. If the spouse net income is not zero, then ensure to " +
                "complete the spouse return before filing this return.", "Veuillez cocher \"Oui\" pour confirmer que le revenu net du conjoint est égal à zéro. Si le revenu net du conjoint n'est pas zéro, assurez-vous de remplir la déclaration du conjoint avant de déposer cette déclaration.");
            NewMsq(MSGID.LinkSpouceNetIncomeW, "This is just a reminder to make sure that the spouse's return is completed before filing this return.", "Ceci est juste un rappel pour faire en sorte que la déclaration du conjoint est complétée avant de déposer cette déclaration.");
            // The English text is two literals joined with + at the start of the second.
            NewMsq(MSGID.NETFILE_EXCLUSION, "Your answer to the previous page indicates that one or more Netfile exclusions apply to you. "
                + "In that case you cannot file your return using Netfile. You still can file using a paper return.",
                "Votre réponse à la page précédente indique qu'une ou plusieurs exclusions IMPÔTNET s'appliquent à vous. Dans ce cas, vous ne pouvez pas déposer votre déclaration par IMPÔTNET. Vous pouvez toujours déposer une déclaration sur papier.");
            // The three messages here guide the file-generation wizard: success, choosing the
            // path, and the need to press Transmit.
            NewMsq(MSGID.NETFILE_SUCEESS, "The Netfile is generated successfully. Please click Next", "Le fichier IMPÔTNET est généré avec succès. Cliquez sur Suivant");
            NewMsq(MSGID.NETFILE_FILEPATH, "Select the file name and the file path", "Choisissez le nom de fichier et le dossier");
            // \r\n is a carriage return followed by a line feed, where most texts in this method
            // use \n alone.
            NewMsq(MSGID.NETFILE_TRANSMIT, "You need to press the Transmit button to send your return.\r\nPress Retry if you want to transmit your " +
                "return or Cancel to quit the wizard.",
                "Vous devez cliquer sur le bouton Transmettre pour envoyer la déclaration.\r\nCliquez sur Réessayer si vous voulez transmettre votre déclaration ou sur Annuler pour quitter l'assistant.");
            // No slot: the message points to the Validate button.
            NewMsq(MSGID.MESSAGE_PANE, "You can use the Validate button to display the errors and warning of your return",
                "Vous pouvez utiliser le bouton Valider pour afficher les erreurs et les avertissements de votre déclaration");

            // LINKED_ERROR1 to LINKED_INFO carry the same four situations as N, O, P and Q near
            // the end, in slightly different wording.
            NewMsq(MSGID.LINKED_ERROR1, "The spouse return is not open. Please open the spouse's return and try again.\n" +
                "If you did not create a return for the spouse, then create a new UNLINKED return for the spouse and use the Link returns again.",
                "La déclaration du conjoint n'est pas ouverte. Veuillez ouvrir la déclaration du conjoint et réessayer. \nSi vous n'avez pas créé de déclaration pour votre conjoint, créez une nouvelle déclaration NON LIÉE pour le conjoint et réessayez de lier les déclarations.");
            NewMsq(MSGID.LINKED_ERROR2, "The taxing province of the spouse is different from your taxing province", "Votre province d'imposition et celle du conjoint ne sont pas les mêmes");
            NewMsq(MSGID.LINKED_ERROR3, "Please ensure that the second return has all the spouse information set including marital status and SIN", "Veuillez vous assurer que la deuxième déclaration a toutes les informations du conjoint, y compris l'état civil et le NAS");
            NewMsq(MSGID.LINKED_INFO, "Please ensure that the dependants info is initialized on both returns.\nClear the dependants list from one return, select the second return, click on the Dependants button and click OK to re-initialize the first return's dependants list.", "Veuillez vous assurer que l'information sur les personnes à charge est inscrite sur les deux déclarations.\nEffacez la liste des personnes à charge d'une déclaration, sélectionnez la deuxième déclaration, cliquez sur le bouton Personnes à charge puis sur OK pour actualiser la liste des personnes à charge de la première déclaration.");

            // PP at the end asks the same thing, but the two texts name different lines of T1032
            // (O here, M there).
            NewMsq(MSGID.T1032_ERROR, "Please ensure that you entered the Tax deducted on form T1032 (Page 2 line O) for both returns", "Assurez-vous d'inscrire l'impôt retenu sur le formulaire T1032 (page 2, ligne O) pour les deux déclarations");
            // No slot: tax on the relevés is compared with their income without quoting amounts.
            NewMsq(MSGID.F5349_F5350, "The amount of the tax deducted from the relevés may not be compatible with the related income from the relevés. Double check your relevés entries.",
                "Le montant de l'impôt prélevé sur les relevés peut ne pas être compatible avec les revenus correspondants des relevés. Vérifiez vos entrées sur les relevés.");
            // No slot: the postal code of the mailing address is checked against its province or
            // territory.
            NewMsq(MSGID.InvalidPCForProv, "The postal code is not valid for the province or territory of the mailing address. Use the Wizard to correct the address.", "Le code postal n'est pas valide pour la province ou le territoire de l'adresse postale. Utilisez l'Assistant pour corriger l'adresse.");
            // The text is advice about Part C of T778 on the spouse's return, with no slot.
            NewMsq(MSGID.T778_S11, "Possible tax saving: Child care expenses can be claimed on the return of the spouse with the higher income when the other spouse attended school. " +
                "See Part C of T778 on the spouse return.",
                "Occasion de réduire votre impôt: frais de garde d'enfants peuvent être réclamés sur la déclaration du conjoint ayant le revenu le plus élevé lorsque l'autre conjoint suivait un programme d'enseignement. Voir la Partie C du T778 de la déclaration du conjoint.");
            // The 6-digit length is fixed in the text.
            NewMsq(MSGID.NAICS_SelectError, "Expand the appropriate node and select a 6 digit code", "Développez le nœud approprié et sélectionner un code à 6 chiffres");

            // FormCopyPartError and FormCopyLinkError are the two conditions for copying a form to
            // the spouse.
            NewMsq(MSGID.FormCopyPartError, "Make sure to fill the partner's section before copying to the spouse's return", "Assurez-vous de remplir la section des partenaires avant de copier ce formulaire à la déclaration du conjoint");
            NewMsq(MSGID.FormCopyLinkError, "The copy function is available for linked returns only", "La fonction de copie est disponible pour les déclarations liés seulement");

            NewMsq(MSGID.ScheduleTL66, "Schedule T: The total amount transferred on line 68 is more than the available amount of line 66",
                "Annexe T: Le montant total transféré sur la ligne 68 est plus que le montant disponible de la ligne 66");
            NewMsq(MSGID.ScheduleTL68, "Schedule T: An amount is entered at line 68 and the required information of the person receiving the transfer is not provided",
                "Annexe T: Un montant est inscrit à la ligne 68 et les informations requises de la personne qui reçoit le transfert ne sont pas fournies");

            // T2017Error1 to T2017Error9 form a set. The "cannot be greater" rules apply when the
            // Schedule 3 line is zero, and the "is required" rules when it is not.
            NewMsq(MSGID.T2017Error1, "T2017: Line 6684 cannot be greater than line 6708 when line 110 of schedule 3 is zero",
                "T2017: Ligne 6684 ne peut pas être supérieure à la ligne 6708 lorsque la ligne 110 de l'annexe 3 est zéro");
            NewMsq(MSGID.T2017Error2, "T2017: Line 6685 cannot be greater than line 6709 when line 107 of schedule 3 is zero",
                "T2017: Ligne 6685 ne peut pas être supérieure à la ligne 6709 lorsque la ligne 107 de l'annexe 3 est zéro");
            // T2017Error3 and T2017Error4 cap 6694 by 6684 and 6695 by 6685, regardless of
            // Schedule 3.
            NewMsq(MSGID.T2017Error3, "T2017: Line 6694 cannot be greater than line 6684", "T2017: Ligne 6694 ne peut pas être supérieure à la ligne 6684");
            NewMsq(MSGID.T2017Error4, "T2017: Line 6695 cannot be greater than line 6685", "T2017: Ligne 6695 ne peut pas être supérieure à la ligne 6685");
            NewMsq(MSGID.T2017Error5, "T2017: Line 6694 is required when line 6684 is greater than line 6708 and line 110 of schedule 3 is not equal to zero",
                "T2017: Ligne 6694 est requise lorsque la ligne 6684 est supérieure à la ligne 6708 et la ligne 110 de l'annexe 3 n'est pas égal à zéro");
            NewMsq(MSGID.T2017Error6, "T2017: Line 6695 is required when line 6685 is greater than line 6709 and line 107 of schedule 3 is not equal to zero",
                "T2017: Ligne 6695 est requise lorsque la ligne 6685 est supérieure à la ligne 6709 et la ligne 107 de l'annexe 3 n'est pas égal à zéro");
            // T2017Error7 and T2017Error8 combine the cap and the requirement in one message each.
            NewMsq(MSGID.T2017Error7, "T2017: Line 6684 cannot be greater than line 6708 and an amount at line 6694 is required.",
                "T2017: Ligne 6684 ne peut pas être supérieure à la ligne 6708 et un montant à la ligne 6694 est nécessaire.");
            NewMsq(MSGID.T2017Error8, "T2017: Line 6685 cannot be greater than line 6709 and an amount at line 6695 is required.",
                "T2017: Ligne 6685 ne peut pas être supérieure à la ligne 6709 et un montant à la ligne 6695 est nécessaire.");
            NewMsq(MSGID.T2017Error9, "T2017: Line 6702 requires an entry at line B in column 5 of Schedule 3.",
                "T2017: Ligne 6702 nécessite un montant à la ligne B dans la colonne 5 de l'annexe 3.");

            NewMsq(MSGID.L6098Error1, "ON428: Error in the claim for the Ontario community food program donation tax credit at line 71:" +
                " The claimed amount is less than the amount of line 340 of schedule 9.",
                "ON428: Erreur dans la demande du crédit d'impôt aux agriculteurs pour dons à un programme alimentaire communautaire de la ligne 71: Le montant demandé est inférieur au montant de la ligne 340 de l'annexe 9");
            // Each language is two literals, with the second source line less indented than its
            // neighbours. The indentation is outside the quotes and does not reach the text.
            NewMsq(MSGID.L6098Error2, "ON428: Error in the claim for the Ontario community food program donation tax credit at line 71: " +
            "No self-employed income reported at field 141 and the spouse is not self-employed.",
                "ON428: Erreur dans la demande du crédit d'impôt aux agriculteurs pour dons à un programme alimentaire communautaire de la ligne 71:" +
            " Aucun revenu de travailleur indépendant rapporté à la ligne 141 et le conjoint n'est pas un travailleur indépendant.");

            // The \" escapes mark the Yes and No answers in both languages.
            NewMsq(MSGID.FS1APromt, "You are claiming the Family Tax Cut credit at line 423 of Schedule 1 and one or more of the Schedule 1-A lines 497, 498 and/or 499 has no entry. " +
                "Please click \"Yes\" to confirm that the amounts at those lines are correct. Otherwise press \"No\", go to Schedule 1-A and enter the correct amounts.",
                "Vous demandez le crédit Baisse d'impôt pour les familles à la ligne 423 de l'annexe 1 et une ou plusieurs des lignes de l’annexe 1-A 497, 498 et / ou 499 n'a pas d'entrée. S.V.P appuyez sur \"Oui\" pour confirmer que les montants à ces lignes sont correctes. Sinon, appuyez sur \"Non\", allez à l'annexe 1-A et inscrivez les montants correctes.");

            NewMsq(MSGID.ScheduleS_err1, "Schedule S: The total amount transferred on line 20 is more than the allowed amount of line 16.",
                "Annexe S: Le montant total transféré à la ligne 20 est supérieur au montant permis de la ligne 16.");
            NewMsq(MSGID.F5363F114, "A claim at line 232 for a pension exempt income under Section 87 of the Indian Act without a corresponding pension income at line 114.",
                "Une demande à la ligne 232 pour un revenu exonéré de pension en vertu de l'article 87 de la Loi sur les Indiens sans revenu de pension à la ligne 114.");
            // {0} is the slip, {1} the box of actual dividends, and {2} the box of taxable
            // dividends. T5, 24 and 25 give "T5 slip: ... at box(24) ... at box(25)".
            NewMsq(MSGID.DividEntryError, "data entry error on {0} slip: Actual amount of dividends at box({1}) and no taxable amount of dividends at box({2})", "Erreur de saisie de données sur le feuillet {0}: Montant réel des dividendes à la case ({1}) et aucun montant imposable des dividendes à la case ({2})");
            // T1032_NotSet and AnnexeQ_NotSet ask for the ticks that the optimizer needs, on T1032
            // and Schedule Q.
            NewMsq(MSGID.T1032_NotSet, "Please ensure to tick one or both boxes found above Step 1 before starting the optimizer. If you are the pensioner, then you need to tick only the first box.",
                "S’il vous plaît cocher une ou les deux cases qui se trouvent au-dessus de l’Etape 1. Si vous êtes le pensionné, alors vous devez cocher seulement la première case.");
            NewMsq(MSGID.AnnexeQ_NotSet, "Please tick the box found above line 3 then make sure that you have retirement income at line 10.",
                "S’il vous plaît cocher la case qui se trouvent au-dessus de la ligne 3 puis s'assurez qu'il y a un montant à la ligne 10.");

            // Not_linked and BID_Not_Linked_Copies state the same linked-returns requirement for
            // the split optimizer, in different words.
            NewMsq(MSGID.Not_linked, "Pension split optimization is only available for linked returns.", "L'optimisation de fractionnement de pension est uniquement disponible pour les déclarations liés.");
            NewMsq(MSGID.NL_DIVIDENT, "NL428: NL dividend tax credit at line 45. If applicable fill lines 6173 and/or 6168 to specify the divident amount paid before July 1, 2014.",
                "NL428: Crédit d'impôt de Terre-Neuve-et-Labrador pour dividendes à la ligne 45. S'il y a lieu, remplir les lignes 6173 et/ou 6168 pour spécifier le montant dividendes versés le 1er juillet 2014.");
            // This is advice only, pointing to section E of Schedule B.
            NewMsq(MSGID.TP_B_LINE60, "You may be able to claim the provincial Independent living tax credit for seniors. See section E of Schedule B.", "Vous pourriez être en mesure de réclamer le crédit provincial d’impôt pour frais engagés par un aîné pour maintenir son autonomie. Voir la section E de l'annexe B.");
            // The FS1A_ messages each give one reason the Family Tax Cut cannot be claimed. They
            // take no slots, so a caller can list whichever apply.
            NewMsq(MSGID.FS1A_SP_ClaimIt, "The form is filled on the spouse return. Only one spouse can claim this credit.", "Le formulaire est rempli sur la déclaration du conjoint. Un seul conjoint peut demander ce crédit.");
            NewMsq(MSGID.FS1A_T1032Claim, "Either you or your spouse or common-law partner has elected to split eligible pension income.",
                "Vous ou votre époux ou conjoint de fait avez choisi de fractionner votre revenu de pension admissible.");
            NewMsq(MSGID.FS1A_NoClaimCheck, "The check box above Step1 is ticked.", "La case ci-dessus Etape 1 est cochée.");
            NewMsq(MSGID.FS1A_NotMarried, "Your marital status is not married or common-law.", "Votre état civil n'est pas marié ou conjoint de fait.");
            NewMsq(MSGID.FS1A_IsBankrupt, "Either you or your spouse or common-law partner became bankrupt in the year.", "Vous ou votre époux ou conjoint de fait avez déclaré faillite pendant l'année.");
            // The 90-day threshold is fixed in both texts.
            NewMsq(MSGID.FS1A_TPIncar, "You are confined to a prison or similar institution for a period of 90 days or more during the year.", "Vous étiez détenu dans une prison ou dans un établissement semblable pendant une période de 90 jours ou plus dans l'année.");
            NewMsq(MSGID.FS1A_NoDep, "You or your spouse or common-law partner does not live throughout the year with a child who is under 18 years of age.",
                "Vous ou votre époux ou conjoint de fait ne réside pas tout au long de l'année avec un enfant âgé de moins de 18 ans.");
            NewMsq(MSGID.FS1A_MinimumTax, "Your return is subject to alternative minimum tax (T691).", "Votre déclaration est assujetti à l'impôt minimum de remplacement (T691).");
            NewMsq(MSGID.FS1AF496, "You are claiming the Family Tax Cut credit at line 423 of Schedule 1 and line 496 of Schedule 1-A has no entry. " +
                "Make sure to enter the amount of line 496 and, if applicable, the amounts of lines 497, 498 and/or 499.", "Vous demandez le crédit Baisse d'impôt pour les familles à la ligne 423 de l'annexe 1 et la ligne 496 est vide. S'assurer de saisir le montant de la ligne 496 et, le cas échéant, les montants des lignes 497, 498 et/ou 499.");

            // Box17SetNonQC ties T4 box 17 to Quebec employment, like T4L55NoQC does for box 55.
            NewMsq(MSGID.Box17SetNonQC, "T4 has an amount at box 17(Employee's QPP contributions) and the province of employment at box 10 is not Quebec.",
                "T4 a un montant à la case 17(Cotisations de l'employé au RRQ) et la province de l'emploi à la case 10 n'est pas le Québec.");
            // No slot: the T4 payment to a private health plan is tied to box 14 of Schedule K.
            NewMsq(MSGID.TP_K_Line14Required, "T4 indicates that a payment was made to a for private health services plans and box 14 of Schedule K is not ticked.", "T4 indique qu'un paiement a été effectué à un régime privé d'assurance-maladie et la case 14 de l'annexe K n'est pas cochée.");
            // The English text is two literals joined after "dues amount. ".
            NewMsq(MSGID.Line397_1UnionName, "T4 and RL1 contain a unions dues amount. " +
                "Double click on line 397.1 of TP-1.D-V and enter the name of professional corporation or union that generated the dues.",
                "T4 et RL1 comprennent un montant de cotisation syndicales. Double-cliquez sur la ligne 397.1 du TP-1.D et saisissez le nom de l’ordre professionnel ou de syndicat ayant généré les cotisations.");

            // No slot: RL16 needs both the actual amount (C1 or C2) and the taxable amount (I).
            NewMsq(MSGID.RL16DataMismatch, "RL16: You have to enter both the actual amount of dividends(box C1 and/or C2) and the taxable amount of dividends(box I)",
                "RL16: Vous devez saisir à la fois le montant réel des dividendes( case C1 et/ou C2) et le montant imposable des dividendes (case I)");
            // {0} is the tax year in both texts.
            NewMsq(MSGID.DOD_LINKED_ERR, "You cannot link the returns if the date of death is before the {0} tax year. Unlink the returns using the Tools->Unlink returns before you can set the date of death.",
                "Vous ne pouvez pas lier les déclarations si la date de décès est antérieure à l'année d'imposition {0}");
            // No slot: Schedule Q may be filled on only one of the two returns.
            NewMsq(MSGID.QC_AQ_DUPLICATE, "Schedule Q: Retirement income transferred on both returns. Fill schedule Q of only one return.", "Annexe Q: Revenus de retraite transférés sur deux déclarations. Remplissez l'annexe Q d'une seule déclaration.");
            // L232ForTaxExcessError and L232ForTaxExcessWarning cover the same 20(11) excess, as
            // an error and as a warning.
            NewMsq(MSGID.L232ForTaxExcessError, "T1 Page 3 Line 232: The total excess foreign tax paid (subsections 20(11)) exceeds the allowable amount calculated from the foreign non-business tax paid of the T5s.",
                "T1 Page 3 Ligne 232: Le total de l'impôt étranger payé en excès (paragraphe 20(11)) est supérieur au montant admissible calculé à partir des revenus étrangère du T5.");
            NewMsq(MSGID.L232ForTaxExcessWarning, "T1 Page 3 Line 232: The software calculated an excess foreign tax paid (subsections 20(11)) from the foreign non-business tax paid of the T5s. You may need to double check with CRA that you are entitled to claim a 20(11) deduction.",
                "T1 Page 3 Ligne 232: Le total de l'impôt étranger payé en excès (paragraphe 20(11)) est supérieur au montant admissible calculé à partir des revenus étrangère du T5. Vous devrez peut-être vérifier auprès de l'ARC que vous avez droit a ce credit.");
            // The message is a yes/no question about swapping SINs between the two returns.
            // MSGID_583 and CoupleClientQuestion ask something similar in other words.
            NewMsq(MSGID.SwappingSINs, "The new SIN is the same as the SIN assigned to the spouse's return. Would you like to swap the SINs by assigning the old SIN to the spouse's return?",
                "Le nouveau NAS est le même que le NAS attribué à la déclaration du conjoint. Voulez-vous échanger les NAS en assignant l'ancien NAS à la déclaration du conjoint?.");

            // {0} is the slip copy number, used for both RL1 and T4 so that the same pair of
            // copies is named.
            NewMsq(MSGID.T4RL1_LineG_1, "Data entry mismatch between the second box G(for QPP Exemption) of RL1[{0}] and Box 28(Exempt CPP-QPP) of T4[{0} ]",
                "Disparité entre la deuxième case G(Exemption RRQ) du RL1[{0}] et la case 28 (Exemption RPC-RRQ) du T4[{0}] ");
            NewMsq(MSGID.T4RL1_LineI_1, "Data entry mismatch between the second box I of RL1[{0}] and the second Box 56(Exempt PPIP) of T4[{0} ]",
                "Disparité entre la la deuxième case I du RL1[{0}] et la la deuxième case 56 (Exemption RPAP) du T4[{0}] ");
            // T2222MedTravel is the error for a deduction with no assistance amount.
            // T2222MedTravel2 is the hint when the amount exists.
            NewMsq(MSGID.T2222MedTravel, "T2222: Deduction for medical travel benefits without medical travel assistance amount at box 33 of the T4 or box 116 of T4A.", "T2222: Déduction pour les avantages relatifs aux voyages sans montant d'aide accordée pour les voyages pour soins médicaux a la case 33 du T4 ou case 116 du T4A.");
            NewMsq(MSGID.T2222MedTravel2, "T2222: You may be eligible to claim the deduction for medical travel benefits for the medical travel assistance amount at box 33 of the T4 or box 116 of T4A.", "T2222: Vous pourriez être admissible à la déduction pour les avantages relatifs aux voyages pour le montant d'aide accordée pour les voyages pour soins médicaux a la case 33 du T4 ou case 116 du T4A.");
            // Both texts are built from three literals. The thresholds of $100,000 and $250,000
            // are fixed in them.
            NewMsq(MSGID.T1135_AorB_notSet, "There is no selection made for the type of reporting. Tick one of the two boxes that are found below " +
                " the identification section; Total Cost of foreign property exceeds $100,000 but less than $250,000 OR" +
                " Total Cost of foreign property is $250,000 or more", "Il n'y a aucun choix effectué pour la méthode de déclaration. Cochez l'une des deux cases " +
                "qui se trouvent ci-dessous la section d'identification; le coût total de tous les biens étrangers déterminés détenus à un moment donné durant l’année s’est élevé à plus de 100 000 $, mais à moins de 250 000$ OU le Coût total des biens étrangers est plus de 250 000 $");
            // The English text is two literals. The seven categories are written into the text.
            NewMsq(MSGID.T1135_B_Not_Filled, "The selection is made to fill section B but section B is not filled. " +
                "Specified foreign property has been divided into 7 categories. At least one row must be fully completed in one of the 7 tables provided.",
                "La sélection est faite pour remplir la section B, mais la section B n'est pas rempli. Biens étrangers déterminés ont été divisés en 7 catégories. Au moins une rangée doit être entièrement complétée dans chacun des 7 tableaux soumis.");
            // The T1135 A/B messages each cover one way parts A and B conflict or stay incomplete.
            NewMsq(MSGID.T1135_A_B_Filled, "Both parts A and B are filled. Only one part need to be filled", "Les deux parties A et B sont remplies. Seul une partie doit pas être remplis");
            NewMsq(MSGID.T1135_B_A_Filled, "The selection is made to fill section B but section A is filled.", "La sélection est faite pour remplir la section B, mais la section A est rempli.");
            // T1135_A_TypeProperty and T1135_A_CountryCode each ask for one field of part A, with
            // no slots.
            NewMsq(MSGID.T1135_A_TypeProperty, "One or more property type need to be selected in part A.", "Un ou plusieurs types de biens doivent être sélectionnés dans la partie A.");
            NewMsq(MSGID.T1135_A_CountryCode, "The country code is not entered in part A. Please enter at least one country code", "Le code du pays n'est pas saisi dans la partie A. Veuillez inscrire au moins un code de pays");
            // The \" escapes quote the nil box label. The English text is two literals.
            NewMsq(MSGID.T1135_A_Income, "The income is not entered in part A. please enter an amount in the Income from all specified foreign property field. " +
                "If nil, then tick the \"Income is nil\" box.", "Le revenu n'est pas saisi dans la partie A. Veuillez inscrire un montant dans le champ « Revenu provenant de tous les biens étrangers déterminés » est requis. " +
                "Si zéro, cochez la case « Revenu est zéro»");
            // Like T1135_A_Income, but for the gain or loss field and its own nil box.
            NewMsq(MSGID.T1135_A_GorP, "The Gain(loss) is not entered in part A. please enter an amount in the Gain(loss) from all specified foreign " +
                "property field. If nil, then tick the \"Gain(loss) is nil\" box.", "Le Gain/perte n'est pas saisi dans la partie A. Veuillez inscrire un montant dans le champ « Gain/perte » est requis. " +
                "Si zéro, cochez la case « Gain/perte est zéro»");
            // {0} is the category number among the seven tables.
            NewMsq(MSGID.T1135_B_IncompleteLine, "Missing or invalid information in one or more lines of category {0}.", "Information manquante ou non valide dans une ou plusieurs lignes de la catégorie {0}.");
            NewMsq(MSGID.T1135_CertNameRequire, "Certification section - Name is required", "Le nom dans la section Attestation est requis");
            // The $250,000 threshold is fixed in the text: part A income of 260000 fits it.
            NewMsq(MSGID.T1135_A_IncomeGT250K, "Part A income is greater than $250,000. You need to complete Part B.",
                "Le revenu de Partie A est supérieur à 250 000 $. Vous devez remplir Partie B.");
            NewMsq(MSGID.L372_AndPrevElec, "Schedule 8/RC381: A previous election is in effect and a number is entered at line 372. Do not fill line 372 if you already have an election from last year.",
                "Annexe 8/RC381: Un choix est toujours en vigueur et un nombre est saisi à la ligne 372. Ne pas remplir la ligne 372 si un choix de l'an dernier est toujours en vigueur.");
            NewMsq(MSGID.L374_NoPrevElec, "Schedule 8/RC381: No previous election is in effect and a number is entered at line 374. Provide the CPT30 prior year election or tick the box above line 372 to confirm that a previous election is still in effect.",
                "Annexe 8/RC381: Aucun choix  est en vigueur et un nombre est saisi à la ligne 374. Fournir l'élection CPT30 de l'année précédente ou cochez la case ci-dessus la ligne 372 pour confirmer qu'un choix est toujours en vigueur.");
            // TAX_YEARST is joined once into each text when InitMsg runs.
            NewMsq(MSGID.ScheduleVL80NoClaim, "Schedule V: An amount carried forward to " + TaxEngineManager.TAX_YEARST + " is entered at line 80 at the top of page 1 and no associated amount is claimed on schedule V. The amount of line 80 should also be claimed at the appropriate lines of schedule V.",
                "Annexe V: Un montant reporté à l'année " + TaxEngineManager.TAX_YEARST + " est inscris à la ligne 80 en haut de la page 1 et aucun montant est demandé sur l'annexe V. Le montant de la ligne 80 devrait également être demandé aux lignes appropriées de l'annexe V.");
            NewMsq(MSGID.ScheduleJLine2Error, "Schedule J: Line 2 contains an amount and part of part A  and/or part B is completed. Either remove the amount of line 2 or undo the entries of parts A and B.",
                "Annexe J: La ligne 2 contient un montant alors que la partie A et/ou B est rempli. Vous devez soit supprimer le montant de la ligne 2 ou supprimer les modifications des parties A et B.");
            // Box 6 is checked against the third question at the top, and the message names
            // neither value.
            NewMsq(MSGID.Box6Error, "Schedule J: Box 6 contradicts the answer of the third question at the top of the first page.", "Annexe J: La case 6 contredit la réponse de la troisième question en haut de la première page.");
            NewMsq(MSGID.ScheduleJLine2TPZ1029, "Schedule J: Line 2 contains an amount and form TPZ-1029.MD.5-V is completed. Either remove the amount of line 2 or clear form TPZ-1029.MD.5-V.",
                "Annexe J: La ligne 2 contient un montant et le formulaire TPZ-1029.MD.5 est rempli. Vous devez soit supprimer le montant de la ligne 2 ou supprimer les entrées du formulaire TPZ-1029.MD.5.");
            // {0} is the child, identified in the same way in both languages.
            NewMsq(MSGID.AnnexeI_L47NOInfo, "Schedule I: Since you checked box 47 for child {0}, you also need to enter information at lines  31, 32, 34, 35, 40 or 41.",
                "Annexe I: Puisque vous avez coché la case de la ligne 47 pour l'enfant {0}, vous devez aussi inscrire un renseignement aux lignes 31, 32, 34, 35, 40 ou 41.");
            // The English text is three literals and the French text five, joined with + at the
            // start of continuation lines.
            NewMsq(MSGID.AnnexeI_T778Prompt, "You completed Revenu Québec’s Schedule I, Additional Contribution for Subsidized Educational Childcare. "
                + "Please click \"Yes\" to confirm that you added the amount from line 112 of Schedule I to the child care expenses of your federal return or "
                + "your spouse's federal return. Enter this amount as child care expense and also as ineligible amount for Quebec.",
                "Vous avez rempli l’annexe I, Contribution additionnelle pour services de garde éducatifs à l’enfance subventionnés, de Revenu Québec."
                + " Veuillez cocher \"Oui\" pour confirmer que vous avez ajouter le montant de la ligne 112 de l’annexe I aux frais de garde d'enfants de votre "
                + "déclaration fédérale our de la déclaration fédérale de votre conjoint."
                + " Inscrivez ce montant comme frais de garde d'enfants et aussi comme montant inéligible pour le Québec");
            NewMsq(MSGID.AnnexeD_L32, "Schedule D: Line 32 must contain 0 or 15 characters. The 3 fields of line 32 need to be filled or left empty.", "Annexe D: Ligne 32 doit contenir 0 ou 15 caractères. Les 3 champs de la ligne 32 doivent être remplis ou laissés vide.");
            NewMsq(MSGID.AnnexeD_L32_2, "Schedule D: Line 32 contains an invalid dwelling number. See box A of your RL-31", "Annexe D: Ligne 32 contient un numéro de logement invalide. Voir la case A du RL-31");
            NewMsq(MSGID.AnnexeD_L44, "Schedule D: Line 44 must contain 0 or 15 characters. The 3 fields of line 44 need to be filled or left empty.", "Annexe D: Ligne 44 doit contenir 0 ou 15 caractères. Les 3 champs de la ligne 44 doivent être remplis ou laissés vide.");
            NewMsq(MSGID.AnnexeD_L44_2, "Schedule D: Line 44 contains an invalid dwelling number. See box A of the spouse's RL-31", "Annexe D: Ligne 44 contient un numéro de logement invalide. Voir la case A du RL-31 de votre conjoint");
            // No slot: the street number of the section 2 address is missing.
            NewMsq(MSGID.AnnexeD_Line14_2Missing, "Schedule D: The street number is missing from the address at section 2.", "Annexe D: Le numéro de rue est absent de l'adresse à la section 2.");
            // The firefighter credit message covers a claim found on only one of NS428 and
            // Schedule 1.
            NewMsq(MSGID.NS428FireFighter, "The volunteer firefighters and ground search and rescue tax credit is not claimed on both the NS428 and schedule 1 forms.", "Le crédit d'impôt pour les pompiers volontaires et les bénévoles en recherche et sauvetage au sol est demandé uniquement sur l'un des formulaires NS428 et l'annexe 1.");
            // The 15-year threshold is fixed in the text.
            NewMsq(MSGID.TP_1029_TM, "If you owned your residence for at least 15 consecutives years, then you should fill form TP-1029.TM-V", "Si vous étiez propriétaire de votre résidence depuis au moins 15 années consécutives, vous devez compléter le formulaire TP-1029.TM");
            // T1032NoSQ and SQNoT1032 are the two directions of the federal/Quebec pension-split
            // pairing.
            NewMsq(MSGID.T1032NoSQ, "Election to Split Pension Income on the federal return(T1032) and no provincial pension transfer(Schedule Q).", "Choix de fractionnement du revenu de pension sur la déclaration fédérale (T1032) sans transfert de pension provincial (annexe Q).");
            NewMsq(MSGID.SQNoT1032, "Provincial pension transfer(Schedule Q) and no Election to Split Pension Income on the federal return(T1032).", "Transfert de pension provincial (annexe Q) sans Choix de fractionnement du revenu de pension sur la déclaration fédérale (T1032).");
            NewMsq(MSGID.TP_B_PartD, "Schedule B: You may be eligible for the refundable tax credit for medical expenses. Review Part D and tick the box above line 41 if this credit applies.",
                "Annexe B: Vous pourriez être admissible au crédit d’impôt remboursable pour frais médicaux. Revoir la partie D et cochez la case au dessus la ligne 41 si ce crédit s'applique.");
            NewMsq(MSGID.Line303_326S11Tr, "Schedule 11: If line 303 and/or line 326 of schedule 1 of your spouse's return contains an amount, then you cannot transfer the unused tuition(line 24 of schedule 11) to other than your spouse. Either clear the claim of  line 303 and/or 369 of the spouse return, transfer the unused tuition to your spouse, or clear line 24 of schedule 11.",
                "Annexe 11: Si la ligne 303 et/ou la ligne 326 de l'annexe 1 de la déclaration de votre conjoint contient un montant, alors vous ne pouvez pas transférer le montant inutilisé (ligne 24 de l'annexe 11) à un parent ou un grand-parent.");
            NewMsq(MSGID.Line104_TPD_Line107, "Possible data entry mismatch between  line 104 federal and line 107 provincial.", "Possibilité de non-concordance de saisie de données  entre la ligne 104 fédérale  et la ligne 107 provinciale.");
            NewMsq(MSGID.T1029BFError, "TP-1029.BF-V: You need to tick one of the boxes found at the top of form TP-1029.BF-V.", "TP-1029.BF: Vous devez cocher une des cases que vous pouvez trouver en haut du formulaire TP-1029.BF.");
            // No slot: the box above section 391 confirms that the section is complete.
            NewMsq(MSGID.TP391Error, "WORK CHART(line 391): You need to tick the box above section 391 to confirm that this section is completed.",
                "GRILLE DE CALCUL(ligne 391): Vous devez cocher la case au-dessus de la ligne 391 pour confirmer que cette section est remplie.");
            NewMsq(MSGID.T1029BFL98, "TP-1029.BF-V: The sum of lines 98 of both returns cannot exceed the amount of line 96.",
                "TP-1029.BF: La somme des lignes 98 des deux déclarations ne peut pas dépasser le montant de la ligne 96.");
            NewMsq(MSGID.T1029BFL96, "TP-1029.BF-V: If you are sharing this credit, then form TP-1029.BF-V have to be filled on both returns and lines 96 of both forms should be equal.",
                "TP-1029.BF: Si vous partagez ce crédit, le formulaire TP-1029.BF doit être rempli sur les deux déclarations et les lignes 96 des deux formulaires devraient être égales");
            NewMsq(MSGID.T1029BFL38_48, "TP-1029.BF-V: Section 4 must be left empty if you do not have a spouse.", "TP-1029.BF: Section 4 doit être laissé vide si vous n'avez pas de conjoint.");

            // The H0/A0 Schedule D messages each state one line rule. Several come as pairs that
            // work in both directions.
            NewMsq(MSGID.H00D12, "Schedule D: Please answer the question of line 12.", "Annexe D: S'il vous plaît répondre à la question de la ligne 12.");
            NewMsq(MSGID.H0D32A, "Schedule D: If one of lines 32 or 33 is filled, then the second line must be filled.", "Annexe D: Si l'une des lignes 32 ou 33 est remplie, alors la seconde ligne doit être remplie.");
            NewMsq(MSGID.A00D16, "Schedule D: Line 16 is not a valid postal code for Quebec.", "Annexe D: La ligne 16 n'est pas un code postal valide pour le Québec.");
            NewMsq(MSGID.H0D35A, "Schedule D: If one of lines 35 or 36 is filled, then the second line must be filled.", "Annexe D: Si l'une des lignes 35 ou 36 est remplie, alors la seconde ligne doit être remplie.");
            NewMsq(MSGID.H00D44, "Schedule D: If one of lines 44 or 46 is filled, then the second line must be filled.", "Annexe D: Si l'une des lignes 44 ou 46 est remplie, alors la seconde ligne doit être remplie.");
            NewMsq(MSGID.H00D50, "Schedule D: If one of lines 50 or 52 is filled, then the second line must be filled.", "Annexe D: Si l'une des lignes 50 ou 52 est remplie, alors la seconde ligne doit être remplie.");
            // H0D40A to H0D40H pair four line couples (32/44, 33/46, 35/50, 36/52) with question
            // 40 both ways: filled with a Yes means identical, and identical means Yes.
            NewMsq(MSGID.H0D40A, "Schedule D: If lines 32 and 44 are filled and the answer to question 40 is Yes, then line 32 and 44 must be identical.", "Annexe D: Si les lignes 32 et 44 sont remplies et que la réponse à la question 40 est Oui, les lignes 32 et 44 doivent être identiques.");
            NewMsq(MSGID.H0D40B, "Schedule D: If lines 32 and 44 are filled and identical, then the answer to question 40 must be Yes.", "Annexe D: Si les lignes 32 et 44 sont remplies et identiques, alors la réponse à la question 40 doit être Oui.");
            NewMsq(MSGID.H0D40C, "Schedule D: If lines 33 and 46 are filled and the answer to question 40 is Yes, then line 33 and 46 must be identical.", "Annexe D: Si les lignes 33 et 46 sont remplies et que la réponse à la question 40 est Oui, les lignes 33 et 46 doivent être identiques.");
            NewMsq(MSGID.H0D40D, "Schedule D: If lines 33 and 46 are filled and identical, then the answer to question 40 must be Yes.", "Annexe D: Si les lignes 33 et 46 sont remplies et identiques, alors la réponse à la question 40 doit être Oui.");
            NewMsq(MSGID.H0D40E, "Schedule D: If lines 35 and 50 are filled and the answer to question 40 is Yes, then line 35 and 50 must be identical.", "Annexe D: Si les lignes 35 et 50 sont remplies et que la réponse à la question 40 est Oui, les lignes 35 et 50 doivent être identiques.");
            NewMsq(MSGID.H0D40F, "Schedule D: If lines 35 and 50 are filled and identical, then the answer to question 40 must be Yes.", "Annexe D: Si les lignes 35 et 50 sont remplies et identiques, alors la réponse à la question 40 doit être Oui.");
            NewMsq(MSGID.H0D40G, "Schedule D: If lines 36 and 52 are filled and the answer to question 40 is Yes, then line 36 and 52 must be identical.", "Annexe D: Si les lignes 36 et 52 sont remplies et que la réponse à la question 40 est Oui, les lignes 36 et 52 doivent être identiques.");
            NewMsq(MSGID.H0D40H, "Schedule D: If lines 36 and 52 are filled and identical, then the answer to question 40 must be Yes.", "Annexe D: Si les lignes 36 et 52 sont remplies et identiques, alors la réponse à la question 40 doit être Oui.");
            NewMsq(MSGID.H0D32B, "Schedule D: If lines 32 is filled, then line 35 should not be filled.", "Annexe D: Si la ligne 32 est remplie, la ligne 35 ne doit pas être remplie.");
            NewMsq(MSGID.H0D44A, "Schedule D: If lines 44 is filled, then line 50 should not be filled.", "Annexe D: Si la ligne 44 est remplie, la ligne 50 ne doit pas être remplie.");
            NewMsq(MSGID.H00D13, "Schedule D: Please answer the question of line 13 and, if applicable, enter the address.", "Annexe D: S'il vous plaît répondre à la question de la ligne 13 et, le cas échéant, saisissez l'adresse.");
            NewMsq(MSGID.H00D13A, "Schedule D: The answer of line 13 requires entering the address.", "Annexe D: La réponse de la ligne 13 exige la saisie de l'adresse.");

            NewMsq(MSGID.FS9L354, "Schedule 9: Line 354 cannot be greater than the total of lines 340 and 342.", "Annexe 9: La ligne 354 ne peut pas être supérieure au total des lignes 340 et 342.");
            NewMsq(MSGID.F5898F340, "{0}: Farmers' food donation amount cannot be greater than the amount of line 340 of Schedule 9.",
                "{0}: Le montant pour dons alimentaires d'agriculteurs ne peut pas être supérieure au montant de la ligne.");
            NewMsq(MSGID.F5898F141, "{0}: A claim of the farmers' food donation credit without a farming income at  line 141.",
                "{0}: Crédit d’impôt aux agriculteurs pour dons alimentaires sans revenu agricole à la ligne 141.");
            NewMsq(MSGID.F5355Missing, "Schedule 13: Do not include on line 1 the net self-employment income for which you received a T4 with EI premiums; double click on line 1 to exclude this amount.",
                "Annexe 13: N’inclus pas à la ligne 1 le revenu net d’un travail indépendant  pour lequel vous avez reçu un T4 avec de cotisations d'assurance-emploi; Double cliquez sur la ligne 1 pour exclure ce montant.");
            // This is a reminder only, pointing to the box at the top of BC479.
            NewMsq(MSGID.BCNoSaleTaxCheck, "This is a reminder to claim the BC sales tax credit by checking the box at the top of form BC479.",
                "Il s'agit d'un rappel pour demander le crédit de taxe de vente en cochant la case en haut du formulaire BC479.");
            NewMsq(MSGID.TP_P_L57_58, "Schedule P:  If line 57 is not empty, then line 8 must have a number and vise-versa.",
                "Annexe P: Si la ligne 57 n'est pas vide, la ligne 8 doit contenir un nombre et vice-versa.");
            NewMsq(MSGID.L97_L101, "TP-1.D-V:  If line 97 is not empty, then line 101 must not be empty.", "TP-1.D: Si la ligne 97 n'est pas vide, la ligne 101 ne doit pas être vide.");
            NewMsq(MSGID.F232Error, "A negative amount is not allowed for any of the amounts entered for line 232 ", "Un montant négatif n'est pas permis pour aucun des montants inscrits pour la ligne 232");
            NewMsq(MSGID.AnnexeH_Line2, "Schedule H:  You need to tick one or more boxes of line 2.", "Annexe H: Vous devez cocher une ou plusieurs cases de la ligne 2.");
            NewMsq(MSGID.H00H84, "Schedule H:  The tax credit for caregiver of a spouse is only valid for spouse 70 or older.",
                "Annexe H: Le crédit d'impôt pour aidant naturel d'un conjoint est  uniquement disposible pour conjoint de 70 ans ou plus.");
            // Each language is three literals with the year joined in once when InitMsg runs. The
            // \" escapes quote Yes.
            NewMsq(MSGID.PrincialRestPrompt, "If you did not own your principal residence or you did not sell your principal residence, then " +
                "select Yes and continue. Otherwise, you need to complete page 3 of schedule 3 if you disposed of a property in " + TaxEngineManager.TAX_YEARST
                + " for which you are claiming a principal residence. Please click \"Yes\" to confirm that you did not dispose of your principal residence. Otherwise press Cancel and complete the Principal residence section of schedule 3.",
                "Si vous n’êtes pas le propriétaire de votre résidence principale ou si vous n'avez pas vendu votre résidence principale, "
                + "sélectionnez Oui et continuez. Sinon, vous devez remplir page 3 de l'annexe 3 si vous avez disposé d'un bien ou de biens en "
                + TaxEngineManager.TAX_YEARST + " pour le(s)quel(s) vous demandez une exemption pour résidence principale. "
                + "Veuillez cocher \"Oui\" pour confirmer que vous n'avez pas disposé de votre résidence principale. Sinon, appuyez sur Annuler et completez la section Résidence principale de l'annexe 3. ");
            NewMsq(MSGID.TP1029TML27, "TP-1029.TM-V:  You need to tick box 27.", "TP-1029.TM:  Vous devez cocher la case 27.");
            NewMsq(MSGID.TP1029TML40, "TP-1029.TM-V: You need to enter the 3 years at line 40. ", "TP-1029.TM:  Vous devez inscrire les 3 années à la ligne 40.");
            // All three lines (179, 181, 182) are required together. The text names them and takes
            // no slot.
            NewMsq(MSGID.FS3L179, "Schedule 3: If you are claiming a principal residence exemption on schedule 3, then entries in all 3 lines (179, 181 and 182) are required. ",
                "Annexe 3:  Si vous demandez une exemption de résidence principale à l'annexe 3, les entrées dans les 3 lignes (179, 181 et 182) sont requises.");
            NewMsq(MSGID.L5838_Line458, "The amount of line 5838 of BC428 is different from the amount of line 458 of T1 Page 4. The same amount must be entered on those two lines.",
                "Le montant de la ligne 5838 de BC428 est différent du montant de la ligne 458 de T1 page 4. Le même montant doit être inscrit sur ces deux lignes.");
            NewMsq(MSGID.L5841_Line370, "There is an entry on line 370 for the federal claim for the children’s arts amount and no entry on line 5841 for the provincial or territorial amount or vise-versa",
                " Il y a une entrée à la ligne 370 pour le montant fédéral pour les activités artistiques des enfants et il n’y a pas d’entrée à la ligne 5841 pour le montant provincial ou territorial. Veuillez inscrire un montant à la ligne 5841 ou supprimer votre entrée à la ligne 370 ou vice-versa.");
            // {0} and {1} are the two Schedule L lines, in that order in both languages.
            NewMsq(MSGID.TPL_PIN, "Income entered directly to line {0} and/or line {1} of schedule L requires entering the partnership identification number.",
                "Les revenus inscrits directement à la ligne {0} et/ou à la ligne {1} de l'annexe L exigent l'inscription du numéro d’identification de la société de personnes.");
            // {0} is the month and {1} the column. March and 2 give "for the month of March and
            // the amount entered at column 2".
            NewMsq(MSGID.TPJ_ERR1, "Schedule J: Part A; Monthly rent for the month of {0} and the amount entered at column {1} is not within the allowable range. " +
                "See line 458 in the guide for the valid amount. ",
                "Annexe J:  Partie A; Loyer mensuel pour le moi de {0} et le montant  inscrit à la colonne {1} n’est pas dans la fourchette autorisée. Voir la ligne 458 du guide pour le montant éligible.");
            // {0} is the line whose amount exceeds the maximum.
            NewMsq(MSGID.TPJ_ERR2, "Schedule J: The amount of line {0} exceeds the maximum allowed amount. See line 458 in the guide for the allowed amounts.",
                "Annexe J:  Le montant de la ligne {0} dépasse le montant maximal éligible. Voir la ligne 458 du guide pour les montants éligibles.");
           // Box 156 may not exceed box 151: with 151 at 800, a box 156 of 900 fits the message.
           NewMsq(MSGID.T5013L156, "T5013:  The amount of box 156 is greater than the amount of box 151.", "T5013:  Le montant de la case 156 est supérieur au montant de la case 151.");

            // BID_Not_Linked_Copies and BID_T1032LSplit_M cover the two conditions for the
            // optimizer: linked returns and the T1032 ticks.
            NewMsq(MSGID.BID_Not_Linked_Copies, "The pension income splitting optimizer is available for linked returns only.", "L'optimiseur du fractionnement du revenu de pension est offert seulement pour les déclarations liées.");
            NewMsq(MSGID.BID_T1032LSplit_M, "T1032: Please tick one or both boxes above Step 1 to make the election before starting the optimizer.",
                "T1032 : Veuillez cocher une des cases ou les deux cases au-dessus de l'étape 1 pour faire le choix avant de lancer l'optimiseur.");
            // BID_T2125_B and BID_T2125_P point to the lines that receive the details: 137 for
            // professional income, and 135 or 139 for business or commission income.
            NewMsq(MSGID.BID_T2125_B, "This T2125 form reports professional income: its details are entered through the professional income link (line 137).",
                "Ce formulaire T2125 déclare un revenu de profession libérale : ses détails s'inscrivent par le lien du revenu de profession libérale (ligne 137).");
            NewMsq(MSGID.BID_T2125_P, "This T2125 form reports business or commission income: its details are entered through the business income link (line 135) or the commission income link (line 139).",
                "Ce formulaire T2125 déclare un revenu d'entreprise ou de commissions : ses détails s'inscrivent par le lien du revenu d'entreprise (ligne 135) ou du revenu de commissions (ligne 139).");
            // {0} is the number of the T776 form.
            NewMsq(MSGID.BID_TP128_110, "TP-128: The amount of line 110 comes from line 8299 (gross income) of form T776({0}). Enter the rental income on that form.",
                "TP-128 : Le montant de la ligne 110 provient de la ligne 8299 (revenu brut) du formulaire T776({0}). Inscrivez les revenus de location sur ce formulaire.");
            // {0} is the number of the T2125 form and {1} the line of its income (135, 137 or 139).
            NewMsq(MSGID.BID_TP80_110, "TP-80: The amount of line 110 comes from the gross income of form T2125({0}) (line {1}). Enter the income on that form.",
                "TP-80 : Le montant de la ligne 110 provient du revenu brut du formulaire T2125({0}) (ligne {1}). Inscrivez le revenu sur ce formulaire.");
            // This is the Schedule Q counterpart of BID_T1032LSplit_M for the optimizer.
            NewMsq(MSGID.BID_TP_QSplit_M_L5, "Schedule Q: Please tick the box above line 3 and make sure that you have retirement income at line 10 before starting the optimizer.",
                "Annexe Q : Veuillez cocher la case au-dessus de la ligne 3 et vous assurer qu'il y a un revenu de retraite à la ligne 10 avant de lancer l'optimiseur.");
            NewMsq(MSGID.BID_UserSC, "Please enter your spouse or common-law partner's net income (line 236) or check the NIL indicator.", "Veuillez inscrire le revenu net de votre conjoint ou conjoint de fait (ligne 236) ou cocher la case NÉANT.");
            // {0} is the form, in both questions.
            NewMsq(MSGID.CLEAR_SPOUS_FORM, "Do you want to clear all the data of form {0}?", "Voulez-vous effacer toutes les données du formulaire {0}?");
            // COPY_SPOUS_FORM takes the form as {0} like CLEAR_SPOUS_FORM. CopyDataQuestion
            // further down asks nearly the same thing.
            NewMsq(MSGID.COPY_SPOUS_FORM, "Do you want to copy form {0} to your spouse's return?", "Voulez-vous copier le formulaire {0} dans la déclaration de votre conjoint?");
            // {0} is the tax year.
            NewMsq(MSGID.C_MSG041, "With linked returns, the date of death must be in {0} or later.", "Pour des déclarations liées, la date de décès doit être en {0} ou plus tard.");
            // {0} is the layout file of the page.
            NewMsq(MSGID.CannotFindPage, "Cannot find the form page {0}.", "La page de formulaire {0} est introuvable.");
            // The limit of 30 is fixed in both texts, and the text states that entries past the
            // 30th are not kept.
            NewMsq(MSGID.DependentExpListExceedLimite, "The child care expenses of your dependants exceed the maximum (30) supported by ZenleRex; the expenses past the 30th are not kept.",
                "Les frais de garde d'enfants de vos personnes à charge dépassent le nombre maximal (30) alloué dans ZenleRex; les frais au-delà du 30e ne sont pas conservés.");
            // {0} is the lower bound and {1} the upper bound.
            NewMsq(MSGID.EXC_FieldValue, "The value is out of range. Enter a value between {0} and {1}.", "La valeur est hors limites. Inscrivez une valeur entre {0} et {1}.");
            // This is the same English wording as NYI and K further down: three MSGIDs, three
            // copies of the text.
            NewMsq(MSGID.LINE_236_REQUIRED, "Your spouse or common-law partner's net income (line 236) is required. Enter it or check the NIL indicator.",
                "Le revenu net de votre conjoint ou conjoint de fait (ligne 236) est requis. Inscrivez-le ou cochez la case NÉANT.");
            // This is the same text as DuplicatePin further down, under a separate MSGID.
            NewMsq(MSGID.MSGID_144, "The Social Insurance Number is already used by another open return. Please enter a different number.",
                "Le numéro d'assurance sociale est déjà utilisé par une autre déclaration ouverte. Veuillez inscrire un autre numéro.");
            // The nine-digit length is fixed in the text. MSGID_313 and WRONG_SIN cover the same
            // invalid SIN in different words.
            NewMsq(MSGID.MSGID_313, "The Social Insurance Number is not valid. Please enter the nine digits of a valid number.",
                "Le numéro d'assurance sociale n'est pas valide. Veuillez inscrire les neuf chiffres d'un numéro valide.");
            // This is close in wording to CoupleClientQuestion further down; both are yes/no
            // questions about exchanging the two SINs.
            NewMsq(MSGID.MSGID_583, "This Social Insurance Number belongs to your spouse's linked return. Do you want to exchange the Social Insurance Numbers of the two returns?",
                "Ce numéro d'assurance sociale est celui de la déclaration liée de votre conjoint. Voulez-vous échanger les numéros d'assurance sociale des deux déclarations?");
            // {0} is the amount of line 130.
            NewMsq(MSGID.MSGID_RECOVERY_EXCEEDS_INCOME, "The recovery of exploration and development expenses (line 6811 of form T936) and the other property income (line 6810 of form T936) cannot exceed the other income of line 130 ({0}).",
                "La récupération des frais d'exploration et d'aménagement (ligne 6811 du formulaire T936) et le revenu de biens (ligne 6810 du formulaire T936) ne peuvent pas être supérieurs aux autres revenus de la ligne 130 ({0}).");
            // {0} is the file path.
            NewMsq(MSGID.MSG_BadFile, "The file {0} cannot be found.", "Le fichier {0} est introuvable.");
            // {0} is the reason given by the import.
            NewMsq(MSGID.MSG_CantReadSAve, "Last year's return cannot be read: {0}", "Impossible de lire la déclaration de l'année dernière : {0}");
            // No slot: MsgNeg rejects a negative amount without naming the field.
            NewMsq(MSGID.MsgNeg, "A negative amount is not allowed for this entry. Please enter a positive amount.", "Un montant négatif n'est pas permis pour cette entrée. Veuillez inscrire un montant positif.");
            // {0} is the name as typed.
            NewMsq(MSGID.NOT_VALIDATE_NAME, "The spouse's name {0} is not valid. A name starts with a letter, ends with a letter or a period, and has no digits, slashes or ampersands (&).",
                "Le nom du conjoint {0} n'est pas valide. Un nom commence par une lettre, se termine par une lettre ou un point et ne contient ni chiffres, ni barres obliques, ni esperluette (&).");
            // This is the spouse version of the nine-digit SIN message, with no slot.
            NewMsq(MSGID.NOT_VALIDATE_SIN, "Your spouse or common-law partner's Social Insurance Number is not valid. Please enter the nine digits of a valid number.",
                "Le numéro d'assurance sociale de votre conjoint ou conjoint de fait n'est pas valide. Veuillez inscrire les neuf chiffres d'un numéro valide.");
            // This is the same text as LINE_236_REQUIRED and K.
            NewMsq(MSGID.NYI, "Your spouse or common-law partner's net income (line 236) is required. Enter it or check the NIL indicator.",
                "Le revenu net de votre conjoint ou conjoint de fait (ligne 236) est requis. Inscrivez-le ou cochez la case NÉANT.");
            // This is the same text as FHI further down.
            NewMsq(MSGID.OPTIMIZER, "The optimizer can only be used with linked returns that have pension income to split (T1032), charitable donations (schedule 9) and/or medical expenses (line 330 of schedule 1).",
                "L'optimiseur peut seulement être employé avec des déclarations liées qui ont un revenu de pension à fractionner (T1032), des dons de bienfaisance (annexe 9) et/ou des frais médicaux (ligne 330 de l'annexe 1).");
            // This states the loss of provincial data as done. ProvChanged near the start warns of
            // it in advance.
            NewMsq(MSGID.PROVINCE_CHANGED, "The province of residence has changed. The return now uses the forms of the new province; the information entered on the forms of the previous province is lost.",
                "La province de résidence a changé. La déclaration utilise maintenant les formulaires de la nouvelle province; l'information inscrite sur les formulaires de l'ancienne province est perdue.");
            // {0} is the number of returns allowed.
            NewMsq(MSGID.RETURN_LIMIT, "The maximum number of allowed returns ({0}) is reached. No new return can be saved.", "Le nombre maximal de déclarations permises ({0}) est atteint. Aucune nouvelle déclaration ne peut être sauvegardée.");
            // {0} is the number of new returns left.
            NewMsq(MSGID.RETURN_USEAGE, "The return is saved. Number of new returns you can still save: {0}", "La déclaration est sauvegardée. Nombre de nouvelles déclarations que vous pouvez encore sauvegarder : {0}");
            // Each language is three literals. The text offers OK to continue or Cancel to
            // correct, so it reads as a two-answer prompt.
            NewMsq(MSGID.RRSP_CLAIM_MIGHT_BE_INCORRECT, "Your RRSP claim might be incorrect: you entered RRSP contributions, other than HBP or LLP repayments, but no RRSP deduction limit and no transfers. " +
                "Check your RRSP deduction limit on your latest notice of assessment. Click OK to continue or Cancel to correct your entries.",
                "Votre demande de déduction REER pourrait être inexacte : vous avez inscrit des cotisations REER, autres que des remboursements au RAP ou au REEP, sans maximum déductible au titre des REER ni transferts. " +
                "Vérifiez votre maximum déductible au titre des REER sur votre dernier avis de cotisation. Cliquez sur OK pour continuer ou sur Annuler pour corriger vos données.");
            // SIN_EXISTS, MSGID_144, Return_SINAlreadyUsed and DuplicatePin all cover a SIN
            // already open, each with its own wording.
            NewMsq(MSGID.Return_SINAlreadyUsed, "A return with the same Social Insurance Number is already open. Close that return and try again.",
                "Une déclaration ayant le même numéro d'assurance sociale est déjà ouverte. Fermez cette déclaration et réessayez.");
            // This is the same text as DataSaveQuestion. DataSaveAndAnalyzerQuestion adds "before
            // continuing".
            NewMsq(MSGID.SAVE_DATA, "The return has changed since it was last saved.\n\nDo you want to save it?", "La déclaration a été modifiée depuis la dernière sauvegarde.\n\nVoulez-vous la sauvegarder?");
            // SIN_BOTH_PARTNER repeats the rule of SP_SIN_EQ_TP near the start, in other words.
            NewMsq(MSGID.SIN_BOTH_PARTNER, "Your spouse or common-law partner's Social Insurance Number cannot be the same as yours.",
                "Le numéro d'assurance sociale de votre conjoint ou conjoint de fait ne peut pas être le même que le vôtre.");
            // No slot: the SIN is reported as taken by another open return.
            NewMsq(MSGID.SPOUSE_TO_ANOTHER_RETURN, "This Social Insurance Number is already used by another open return and cannot be your spouse's.",
                "Ce numéro d'assurance sociale est déjà utilisé par une autre déclaration ouverte et ne peut pas être celui de votre conjoint.");
            NewMsq(MSGID.UncheckF305MultipleClaim, "The amount for an eligible dependant (line 305) can be claimed for one dependant only; it is already claimed for another dependant.",
                "Le montant pour une personne à charge admissible (ligne 305) ne peut être demandé que pour une seule personne à charge; il est déjà demandé pour une autre personne.");
            NewMsq(MSGID.UncheckF305NetIncomeLimit, "Enter the dependant's net income, or check that it is nil, before claiming the amount for an eligible dependant (line 305).",
                "Inscrivez le revenu net de la personne à charge, ou cochez la case indiquant qu'il est nul, avant de demander le montant pour une personne à charge admissible (ligne 305).");
            // The rule has one exception written into the text: a child of 18 or older can be
            // claimed with an impairment in physical or mental functions.
            NewMsq(MSGID.UncheckForParentAdultF305, "You cannot claim the amount for an eligible dependant (line 305) for a child who is 18 years of age or older, unless the child has an impairment in physical or mental functions.",
                "Vous ne pouvez pas demander le montant pour une personne à charge admissible (ligne 305) pour un enfant âgé de 18 ans ou plus, sauf s'il a une déficience des fonctions physiques ou mentales.");
            NewMsq(MSGID.UncheckInvalidRelationshipInF305, "The selected relationship does not allow a claim of the amount for an eligible dependant (line 305).",
                "Le lien de parenté choisi ne permet pas de demander le montant pour une personne à charge admissible (ligne 305).");
            NewMsq(MSGID.UncheckL38ChildCareExepnse, "You cannot claim the amount for an eligible dependant (line 305) while your marital status is married or living common-law, unless line 5529 of form Netfile is checked.",
                "Vous ne pouvez pas demander le montant pour une personne à charge admissible (ligne 305) si votre état civil est marié ou conjoint de fait, à moins que la ligne 5529 du formulaire IMPÔTNET soit cochée.");
            // The two headings end with a line break: the messages are listed under them.
            NewMsq(MSGID.VALIDATE_ERRORS, "Your return contains the following errors. Correct them before filing your return:\n", "Votre déclaration contient les erreurs suivantes. Corrigez-les avant de produire votre déclaration :\n");
            // VALIDATE_MSG ends with a single \n like VALIDATE_ERRORS, so messages listed after
            // these headings start on the next line.
            NewMsq(MSGID.VALIDATE_MSG, "Please review the following warnings:\n", "Veuillez examiner les avertissements suivants :\n");
            // This is the same wording as NoError near the start, with a final period.
            NewMsq(MSGID.VALIDATE_NO_ERRORS, "Your return does not contain any errors or any warnings.", "Votre déclaration ne contient pas d'erreurs ou d'avertissements.");
            // The text states both conditions of the SIN test: nine digits and a passing check
            // digit.
            NewMsq(MSGID.WRONG_SIN, "The Social Insurance Number is not valid. It must have nine digits and pass the check-digit test.",
                "Le numéro d'assurance sociale n'est pas valide. Il doit compter neuf chiffres et réussir la vérification du chiffre de contrôle.");
            // eEleven, eFourteen and eThirteen match UncheckF305NetIncomeLimit,
            // UncheckForParentAdultF305 and UncheckL38ChildCareExepnse in condition.
            NewMsq(MSGID.eEleven, "Schedule 5: Use the Dependants button to enter the dependant's net income or to check that it is nil before claiming this dependant.",
                "Annexe 5 : Utilisez le bouton Personnes à charge pour inscrire le revenu net de la personne à charge ou cocher la case indiquant qu'il est nul avant de demander cette personne.");
            NewMsq(MSGID.eFourteen, "Schedule 5: This dependant is 18 years of age or older and has no impairment in physical or mental functions. Verify that you can claim this dependant.",
                "Annexe 5 : Cette personne à charge est âgée de 18 ans ou plus et n'a pas de déficience des fonctions physiques ou mentales. Vérifiez que vous pouvez demander cette personne à charge.");
            NewMsq(MSGID.eThirteen, "Schedule 5: Your marital status is married or living common-law and line 5529 of form Netfile is not checked. Verify that you can claim this dependant.",
                "Annexe 5 : Votre état civil est marié ou conjoint de fait et la ligne 5529 du formulaire IMPÔTNET n'est pas cochée. Vérifiez que vous pouvez demander cette personne à charge.");

            // {0} is the tax year.
            NewMsq(MSGID.AuthorizationDateOutOfRange, "The date is out of range: with linked returns, the date must be in {0} or later.", "La date est hors limites : pour des déclarations liées, la date doit être en {0} ou plus tard.");
            // {0} is the form, in both questions.
            NewMsq(MSGID.CopyDataQuestion, "Do you want to copy the data of form {0} to your spouse's return?", "Voulez-vous copier les données du formulaire {0} dans la déclaration de votre conjoint?");
            // DeleteFormQuestion takes the form as {0}. ConfirmClear and CLEAR_SPOUS_FORM ask a
            // similar question with their own wording.
            NewMsq(MSGID.DeleteFormQuestion, "Do you want to delete the data of form {0}?", "Voulez-vous supprimer les données du formulaire {0}?");
            // This is a yes/no question like MSGID_583, with "of the couple" added at the end.
            NewMsq(MSGID.CoupleClientQuestion, "This Social Insurance Number belongs to your spouse's linked return. Do you want to exchange the Social Insurance Numbers of the two returns of the couple?",
                "Ce numéro d'assurance sociale est celui de la déclaration liée de votre conjoint. Voulez-vous échanger les numéros d'assurance sociale des deux déclarations du couple?");
            // This adds "before continuing" to the save question. DataSaveQuestion below is word
            // for word SAVE_DATA.
            NewMsq(MSGID.DataSaveAndAnalyzerQuestion, "The return has changed since it was last saved.\n\nDo you want to save it before continuing?", "La déclaration a été modifiée depuis la dernière sauvegarde.\n\nVoulez-vous la sauvegarder avant de continuer?");
            NewMsq(MSGID.DataSaveQuestion, "The return has changed since it was last saved.\n\nDo you want to save it?", "La déclaration a été modifiée depuis la dernière sauvegarde.\n\nVoulez-vous la sauvegarder?");
            // This is the same text as MSGID_144, under a separate MSGID.
            NewMsq(MSGID.DuplicatePin, "The Social Insurance Number is already used by another open return. Please enter a different number.",
                "Le numéro d'assurance sociale est déjà utilisé par une autre déclaration ouverte. Veuillez inscrire un autre numéro.");
            // {0} is the reason of the failure.
            NewMsq(MSGID.FileCreationError, "The file cannot be created: {0}", "Impossible de créer le fichier : {0}");
            // No slot: the number is rejected without being shown.
            NewMsq(MSGID.InvalidPin, "The number is not valid. Please double check the value and try again.", "Le numéro n'est pas valide. Veuillez vérifier la valeur et réessayer.");
            // The lower bound 1900 is fixed, and the upper bound comes from TAX_YEARST, joined in
            // both texts when InitMsg runs. A year of 1899 falls outside.
            NewMsq(MSGID.InvalidYear, "The year of birth is not valid. Enter a year between 1900 and " + TaxEngineManager.TAX_YEARST + ".",
                "L'année de naissance n'est pas valide. Inscrivez une année entre 1900 et " + TaxEngineManager.TAX_YEARST + ".");
            // This is the same text as NYI and LINE_236_REQUIRED.
            NewMsq(MSGID.K, "Your spouse or common-law partner's net income (line 236) is required. Enter it or check the NIL indicator.",
                "Le revenu net de votre conjoint ou conjoint de fait (ligne 236) est requis. Inscrivez-le ou cochez la case NÉANT.");
            // N, O, P and Q are what linking two open returns reports, in that order.
            NewMsq(MSGID.N, "Your spouse's return is not open. Please open your spouse's return and try again.\nIf you did not create a return for your spouse, then create a new UNLINKED return for your spouse and link the returns again.",
                "La déclaration de votre conjoint n'est pas ouverte. Veuillez ouvrir la déclaration de votre conjoint et réessayer.\nSi vous n'avez pas créé de déclaration pour votre conjoint, créez une nouvelle déclaration NON LIÉE pour votre conjoint et liez de nouveau les déclarations.");
            // O states the province condition of linking. LINKED_ERROR2 states it in other words.
            NewMsq(MSGID.O, "The taxing province of your spouse is different from your taxing province.", "Votre province de résidence et celle de votre conjoint ne sont pas les mêmes.");
            // P asks for the spouse information on the second return, as LINKED_ERROR3 does.
            NewMsq(MSGID.P, "Please ensure that the second return has all the spouse information set, including the marital status and the SIN.",
                "Veuillez vous assurer que la deuxième déclaration contient toute l'information sur le conjoint, y compris l'état civil et le NAS.");
            // The \n splits the request from the steps to re-initialize the dependants list.
            NewMsq(MSGID.Q, "Please ensure that the dependants information is initialized on both returns.\nClear the dependants list of one return, select the second return, click the Dependants button and click OK to initialize the first return's dependants list again.",
                "Assurez-vous que l'information sur les personnes à charge est initialisée dans les deux déclarations.\nEffacez la liste des personnes à charge d'une déclaration, sélectionnez la deuxième déclaration, cliquez sur le bouton Personnes à charge, puis sur OK pour initialiser de nouveau la liste de la première déclaration.");
            // This is the same text as OPTIMIZER.
            NewMsq(MSGID.FHI, "The optimizer can only be used with linked returns that have pension income to split (T1032), charitable donations (schedule 9) and/or medical expenses (line 330 of schedule 1).",
                "L'optimiseur peut seulement être employé avec des déclarations liées qui ont un revenu de pension à fractionner (T1032), des dons de bienfaisance (annexe 9) et/ou des frais médicaux (ligne 330 de l'annexe 1).");
            // This ends the method. PP repeats the request of T1032_ERROR but names line M where
            // T1032_ERROR names line O.
            NewMsq(MSGID.PP, "Please ensure that you entered the Tax deducted on form T1032 (Page 2 line M) for both returns.",
                "Assurez-vous d'inscrire l'impôt retenu sur le formulaire T1032 (page 2, ligne M) pour les deux déclarations.");
        }
    }
}
