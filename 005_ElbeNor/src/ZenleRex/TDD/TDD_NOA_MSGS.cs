/*
 * Builds the localized HTML notices shown before the user is sent to an online CRA service,
 * covering auto-fill of a return, electronic delivery of a Notice of Assessment, and the
 * restrictions on amending a return through ReFILE. Each public property reads the global
 * TaxApplication.taxFormLanguage at the moment it is called, picks the French or the English body
 * string, and substitutes it into the shared XHTML page template held in format. No result is
 * cached, so a change of language takes effect on the very next read with no reset step. All
 * members are static, and the only inputs are the language setting and the string fields below.
 */
using System;
using ZenleRex.TaxEngine;

namespace ZenleRex.TDD
{
	/// <summary>
	/// Every member is static and nothing reads instance data, so callers use the properties
	/// through the class name and an instance adds no behaviour.
	/// </summary>
	public class TDD_NOA_MSGS
	{
		/// <summary>
		/// Returns the ReFILE restrictions page: the profile fields that an amended return cannot
		/// change, and the exclusions ReFILE adds on top of the NETFILE ones. Unlike the other four
		/// properties, its body is a restrictions notice rather than a redirect notice, but it goes
		/// through the same format template and the same language test.
		/// </summary>
		public static string Netfile_REEFILE_MSG
		{
			// The page is rebuilt on every read, since string.Format returns a new string each
			// call; a caller that shows the notice repeatedly gets a fresh copy of the whole
			// template each time.
			get
			{
				// Only an exact match with TaxFormLanguage.French selects French, and any other
				// enum value falls through to English. Example: with the language set to French,
				// the result is format with {0} replaced by NETFILE_ReFile_EX_FR, so the page body
				// opens with the French h2 heading.
				if (TaxApplication.taxFormLanguage == TaxFormLanguage.French)
					return string.Format(format, NETFILE_ReFile_EX_FR);
				else
					return string.Format(format, NETFILE_ReFile_EX_EN);
			}
		}

		/// <summary>
		/// Returns the auto-fill notice for individuals. It tells the user to sign in with their
		/// own account credentials and lists the steps to become authorized to act for a family
		/// member or friend, as opposed to the representative wording used by Efile_TDD_MSG.
		/// </summary>
		public static string Netfile_TDD_MSG
		{
			// Same shape as the other getters: read the language, choose one of a pair of static
			// strings, and substitute it into format.
			get
			{
				// The French body NETFILE_AFR_FR is not wrapped in paragraph tags and separates
				// its sections with line breaks, while the English one uses p blocks, so the two
				// languages render with different spacing even though both are placed in the same
				// body element.
				if (TaxApplication.taxFormLanguage == TaxFormLanguage.French)
					return string.Format(format, NETFILE_AFR_FR);
				else
					return string.Format(format, NETFILE_AFR_EN);
			}
		}
		  

		/// <summary>
		/// Returns the auto-fill notice aimed at authorized representatives, which states that a
		/// credential and a valid T1013 on file for the client are needed before the client's tax
		/// information can be delivered to the software.
		/// </summary>
		public static string Efile_TDD_MSG
		{
			// The language comes from a static global, so the result reflects whatever
			// TaxApplication.taxFormLanguage holds when this getter runs, not when the class was
			// first used.
			get
			{
				// French yields format with EFILE_AFR_FR substituted; any other language yields
				// the EFILE_AFR_EN page. Both bodies are plain p blocks with no element of class
				// style2, so the template's font rule does not reach them and they render in the
				// default font.
				if (TaxApplication.taxFormLanguage == TaxFormLanguage.French)
					return string.Format(format, EFILE_AFR_FR);
				else
					return string.Format(format, EFILE_AFR_EN);
			}
		}
		/// <summary>
		/// Returns the notice for an individual requesting electronic delivery of the Notice of
		/// Assessment straight into the software, including the Online Mail and My Account
		/// prerequisites and the steps for acting on behalf of a family member.
		/// </summary>
		public static string Netfile_NOA_MSG 
		{
			// Like the others, this getter has no side effects and can be read any number of
			// times; each read yields an equal string for the same language setting.
			get
			{
				// The French body NETFILE_NOA_FR puts its list under class style2, so it picks up
				// the Geneva/Arial font stack declared in the template's CSS; the English list
				// uses type="disc" with no class and keeps the default font.
				if (TaxApplication.taxFormLanguage == TaxFormLanguage.French)
					return string.Format(format, NETFILE_NOA_FR);
				else
					return string.Format(format, NETFILE_NOA_EN);
			}
		}
		
		/// <summary>
		/// Returns the representative version of the Notice of Assessment notice: instead of
		/// self-service sign-up steps, it states the credential, T1013 and T183 requirements a
		/// representative needs for a client.
		/// </summary>
		public static string Efile_NOA_MSG 
		{
			// The getter follows the same language rule as the other four: French only on an exact
			// match, English for everything else.
			get
			{
				// The two languages differ in layout here: EFILE_NOA_EN sets out three
				// requirements as a style2 list, while EFILE_NOA_FR states them in a single
				// paragraph that names part C of form T183.
				if (TaxApplication.taxFormLanguage == TaxFormLanguage.French)
					return string.Format(format, EFILE_NOA_FR);
				else
					return string.Format(format, EFILE_NOA_EN);
			}
		}

		/// <summary>
		/// Shared XHTML page wrapper used by all five getters. string.Format treats single braces
		/// as placeholders, so the braces of the CSS rule are doubled ({{ and }}) and come out as
		/// literal { and }; {0} is the only placeholder and receives the message body. Undoubling
		/// them would make string.Format throw a FormatException on the first read of any property.
		/// The message strings are passed as arguments rather than as the format, so braces inside
		/// them need no escaping. The style2 class declared here is what the lists marked
		/// class="style2" in the bodies refer to.
		/// </summary>
		static string format = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\"><html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\" /><title>Untitled Document</title><style type=\"text/css\"><!--.style2 {{font-family: Geneva, Arial, Helvetica, sans-serif}}--></style></head><body>{0}</body></html>";	
		#region EFile Auth / Disclosure
		
		/// <summary>
		/// English body for Efile_TDD_MSG. It is an HTML fragment, not a full page, because format
		/// supplies the html, head and body elements; adding those here would nest a second
		/// document inside the first.
		/// </summary>
		static string EFILE_AFR_EN = "<p>You are about to be redirected to a secure Canada Revenue Agency (CRA) service that allows authorized representatives to request the electronic delivery of available tax information to the software to complete portions of an individual’s current and prior year tax return.&nbsp; </p><p>To use this service you must have a CRA or Sign-In partner credential and a valid T1013 for online access on file with the CRA for your client. </p><p>As per the CRA Terms and Conditions of Use, you are required to ensure that all applicable fields contained on the tax return that you will file with the CRA are completed, and that the information provided is true and accurate.</p>";
		/// <summary>
		/// French counterpart of EFILE_AFR_EN, chosen only when the language is French. It keeps
		/// the same three-paragraph p structure, so an edit to one body has to be made in the other
		/// as well for both languages to carry the same content.
		/// </summary>
		static string EFILE_AFR_FR = "<p>Vous êtes sur le point d’être redirigé vers un service sécurisé de l’Agence du revenu du Canada (ARC) qui permet à des représentants autorisés de demander la livraison électronique de renseignements fiscaux disponibles dans le logiciel afin de remplir des parties des déclarations de revenus des particuliers pour l’année en cours et l’année précédente.&nbsp; </p><p>Pour utiliser ce service, vous devez posséder un justificatif d’identité de l’ARC ou du partenaire de connexion et un formulaire T1013 valide pour l’accès en ligne à nos dossiers auprès de l’ARC pour votre client.  </p><p>Conformément aux modalités et conditions d’utilisation de l’ARC, vous devez vous assurer que toutes les zones applicables contenues dans la déclaration de revenus que vous produirez auprès de l’ARC sont remplies, et que les renseignements fournis sont vrais et exacts.</p>";
		static string NETFILE_AFR_EN = "<p>You  are about to be redirected to a secure Canada Revenue Agency (CRA) electronic service.\u00A0 You can automatically fill in parts of your current  or prior year tax return with the information the CRA has available at the time  of your request.&nbsp;</p><p>To  use this secure service you must be signed up and registered with CRA’s My  Account.</p><p>Each individual  should enter their own userid and password to use Auto-fill my return which  will automatically fill in parts of their current and prior year income tax  return. Individuals can also use Auto-fill my return on behalf of a family  member. If you prepare a tax return for a family member or a friend, you need  to: </p><ul><li><span dir=\"ltr\"> </span>Become authorized  to use Auto-fill my return on their behalf. You can get this authorization by  obtaining a RepID through the <a href=\"https://www.canada.ca/en/revenue-agency/services/e-services/represent-a-client.html\" target=\"_blank\">Represent a Client</a> portal. The RepID identifies you  with the CRA. </li><li><span dir=\"ltr\"> </span>Give your rep ID  to your family member or friend so they can authorize you as their  representative through their <a href=\"https://www.canada.ca/en/revenue-agency/services/e-services/e-services-individuals/account-individuals.html\" target=\"_blank\">My Account</a> or by filling out and submitting <a href=\"https://www.canada.ca/en/revenue-agency/services/forms-publications/forms/t1013.html\" target=\"_blank\">Form T1013, Authorizing or Cancelling a Representative</a>, to have  online access.</li><li><span dir=\"ltr\"> </span>Once you are  authorized, you can access their tax information and file a return for them  using NETFILE-certified software.</li></ul><p>For more  information on authorizing a representative, go to <a href=\"https://www.canada.ca/en/revenue-agency/services/tax/individuals/topics/authorizing-a-representative-overview.html\">Authorize or cancel a representative.</a></p><p>As  per the CRA Terms and Conditions of Use, you are required to ensure that all  applicable fields contained on the tax return that you will file with the CRA  are completed, and that the information provided is true and accurate.</p>";
		/// <summary>
		/// French body for Netfile_TDD_MSG. It starts with bare text rather than a p element, so
		/// its first sentence sits directly inside body, and its bullet list carries class style2
		/// so it takes the template's font.
		/// </summary>
		static string NETFILE_AFR_FR = "Vous êtes sur le point d’être redirigé vers un service électronique sécurisé de l’Agence du revenu du Canada (ARC). Vous pouvez automatiquement remplir des parties de votre déclaration de revenus de l’année en cours ou de l’année précédente au moyen des renseignements dont l’ARC disposait au moment de votre demande.<br /><br />Pour utiliser ce service sécurisé, vous devez être inscrit au service Mon dossier de l’ARC.<br /><br />Chaque particulier doit entrer son propre ID utilisateur et mot de passe afin d’utiliser le service Préremplir ma déclaration, qui remplira automatiquement des parties de ses déclarations de revenus de l’année en cours et de l’année précédente. Les particuliers peuvent également utiliser le service Préremplir ma déclaration pour le compte d’un membre de la famille. Si vous préparez une déclaration de revenus pour un membre de la famille ou un ami, vous devez :<br /><ul class=\"style2\">  <li>  Devenir autorisé à utiliser Préremplir ma déclaration en son nom. Vous pouvez acquérir cette autorisation en obtenant un ID Rep du portail <a href=\"https://www.canada.ca/fr/agence-revenu/services/services-electroniques/representer-client.html\" target=\"_blank\">Représenter un client</a>. L’ID Rep vous identifie auprès de l’ARC.</li>    <li>Une fois que vous avez obtenu votre ID Rep, fournissez-le au membre de votre famille ou à votre ami pour qu’il puisse vous autoriser à avoir un accès en ligne en tant que son représentant. Il peut le faire au moyen de <a href=\"https://www.canada.ca/fr/agence-revenu/services/services-electroniques/services-electroniques-particuliers/dossier-particuliers.html\" target=\"_blank\">Mon dossier</a> ou du <a href=\"https://www.canada.ca/fr/agence-revenu/services/formulaires-publications/formulaires/t1013-demander-annuler-autorisation-representant.html\" target=\"_blank\">Formulaire T1013, Demander ou annuler l’autorisation d’un représentant</a>, qu’il doit remplir et envoyer à l’ARC.</li>   <li> Lorsque vous êtes autorisé, vous pouvez accéder à ses renseignements fiscaux et produire une déclaration en son nom au moyen d’un logiciel homologué pour IMPÔTNET.</li></ul>    Pour en savoir plus sur l’autorisation d’un représentant, allez à <a href=\"https://www.canada.ca/fr/agence-revenu/services/impot/particuliers/sujets/demander-autorisation-representant.html\" target=\"_blank\">Demander ou annuler l’autorisation d’un représentant</a>.<br />    <br />    Conformément aux modalités et conditions d’utilisation de l’ARC, vous devez vous assurer que toutes les zones applicables contenues dans la déclaration de revenus que vous produirez auprès de l’ARC sont remplies, et que les renseignements fournis sont vrais et exacts.";
		#endregion

		/// <summary>
		/// English body for Efile_NOA_MSG. The three requirements sit in a style2 list written
		/// inside a p element, and the closing sentence about the Terms and Conditions of Use
		/// follows outside any paragraph.
		/// </summary>
		static string EFILE_NOA_EN = "<p>You  are about to be redirected to a secure Canada Revenue Agency (CRA) service that  allows authorized representatives to request the electronic delivery of the  Notice of Assessment. </p><p>To  use this service you must have the following:<ul class=\"style2\"><li>A CRA or Sign-In partner credential</li><li>A valid  T1013 for online access on file with the CRA for your client</li><li>A completed T183 with the Delivery of your Notice of Assessment section filled out and/or your client has registered for Online Mail</li></ul> </p>See the Terms and Conditions of Use for more  details. ";

		/// <summary>
		/// French body for Efile_NOA_MSG. It has no list, so nothing in it uses the style2 class,
		/// and it ends with bare text after the last paragraph, matching the English layout at that
		/// point.
		/// </summary>
		static string EFILE_NOA_FR = "<p>Vous êtes sur le point d’être redirigé vers un service sécurisé de l’Agence du revenu du Canada (ARC) qui permet à des représentants autorisés de demander la livraison électronique des avis de cotisation. </p><p>Pour utiliser ce service, vous devez posséder un justificatif d’identité de l’ARC ou du partenaire de connexion et un formulaire T1013 valide pour l’accès en ligne à nos dossiers auprès de l’ARC pour votre client. De plus, la partie C du formulaire T183 doit être remplie.</p>Pour obtenir de plus amples renseignements, consultez les modalités et conditions d’utilisation. ";

		/// <summary>
		/// English body for Netfile_NOA_MSG. Its three-step list on acting for a family member
		/// follows the same pattern as the auto-fill notice, with links opening in a new window and
		/// a closing pointer to the Terms and Conditions of Use outside any paragraph.
		/// </summary>
		static string NETFILE_NOA_EN = "<p>You are about to be redirected to a secure Canada Revenue Agency (CRA) electronic  service that allows you to request the electronic delivery of the Notice of  Assessment directly into your software. \u00A0</p><p>To  use this secure service you must be signed up for Online Mail and registered  with CRA’s My Account. </p><p>Each individual  should enter their own userid and password to use the Express NOA service to  request the electronic delivery of the Notice of Assessment. Individuals can  also use Express NOA on behalf of a family member. If you making a request on  behalf of a family member or a friend, you need to: </p><ul type=\"disc\"><li>Become authorized to use Express NOA on their behalf. You can get this authorization by obtaining a RepID through the <a href=\"https://www.canada.ca/en/revenue-agency/services/e-services/represent-a-client.html\" target=\"_blank\">Represent a Client</a> portal. The RepID identifies you with the CRA. </li><li><span dir=\"ltr\"> </span>Give your rep ID  to your family member or friend so they can authorize you as their  representative through their <a href=\"https://www.canada.ca/en/revenue-agency/services/e-services/e-services-individuals/account-individuals.html\" target=\"_blank\">My Account</a> or by filling out and submitting <a href=\"https://www.canada.ca/en/revenue-agency/services/forms-publications/forms/t1013.html\" target=\"_blank\">Form T1013, Authorizing or Cancelling a Representative</a>,to have online access. </li><li><span dir=\"ltr\"> </span>Once you are authorized, you can access their Notice of Assessment in the software.</li></ul><p>For more  information on authorizing a representative, go to <a href=\"https://www.canada.ca/en/revenue-agency/services/tax/individuals/topics/authorizing-a-representative-overview.html\" target=\"_blank\">Authorize or cancel a representative</a>.</p>See the Terms and Conditions of Use for more  details.";

		/// <summary>
		/// French body for Netfile_NOA_MSG. Sections are separated by br elements instead of
		/// paragraphs, and the list takes class style2; edits to its steps need matching edits in
		/// NETFILE_NOA_EN for the two languages to stay in step.
		/// </summary>
		static string NETFILE_NOA_FR = "Vous êtes sur le point d’être redirigé vers un service électronique sécurisé de l’Agence du revenu du Canada (ARC) qui vous permet de demander la livraison électronique des avis de cotisation directement dans votre logiciel.<br/><br/>Pour utiliser ce service sécurisé, vous devez être inscrit au service de courrier en ligne et au service Mon dossier de l’ARC.<br/><br/>Chaque particulier doit entrer son propre ID utilisateur et mot de passe afin d’utiliser le service ADC Express pour demander la livraison électronique des avis de cotisation. Les particuliers peuvent également utiliser le service ADC Express pour le compte d’un membre de la famille. Si vous présentez une demande pour un membre de la famille ou un ami, vous devez :<ul class=\"style2\">  <li>  Devenir autorisé à utiliser ADC Express en son nom. Vous pouvez acquérir cette autorisation en obtenant un ID Rep du portail <a href=\"https://www.canada.ca/fr/agence-revenu/services/services-electroniques/representer-client.html\" target=\"_blank\">Représenter un client</a>. L’ID Rep vous identifie auprès de l’ARC.</li>    <li>Une fois que vous avez obtenu votre ID Rep, fournissez-le au membre de votre famille ou à votre ami pour qu’il puisse vous autoriser à avoir un accès en ligne en tant que son représentant. Il peut le faire au moyen de <a href=\"https://www.canada.ca/fr/agence-revenu/services/services-electroniques/services-electroniques-particuliers/dossier-particuliers.html\" target=\"_blank\">Mon dossier</a> ou du <a href=\"https://www.canada.ca/fr/agence-revenu/services/formulaires-publications/formulaires/t1013-demander-annuler-autorisation-representant.html\" target=\"_blank\">Formulaire T1013, Demander ou annuler l’autorisation d’un représentant</a>, qu’il doit remplir et envoyer à l’ARC.</li>   <li> Lorsque vous y êtes autorisé, vous pouvez accéder à ses avis de cotisation dans le logiciel.</li></ul>    Pour en savoir plus sur l’autorisation d’un représentant, allez à <a href=\"https://www.canada.ca/fr/agence-revenu/services/impot/particuliers/sujets/demander-autorisation-representant.html\" target=\"_blank\">Demander ou annuler l’autorisation d’un représentant</a>.<br/><br/>    <br />    Pour obtenir de plus amples renseignements, consultez les modalités et conditions d’utilisation.";

		static string NETFILE_CMA_EN = "<p>You are about to be redirected to a secure Canada Revenue Agency (CRA) electronic  service that allows you  to change your address directly from your software. \u00A0</p><p>To  use this secure service you must be signed up for Online Mail and registered  with CRA’s My Account. </p><p>Each individual  should enter their own login information to change the address online. Individuals can also use Change My Address on behalf of a family member. If you making a request on  behalf of a family member or a friend, you need to: </p><ul type=\"disc\"><li>Become authorized to use Change My Address on their behalf. You can get this authorization by obtaining a RepID through the <a href=\"https://www.canada.ca/en/revenue-agency/services/e-services/represent-a-client.html\" target=\"_blank\">Represent a Client</a> portal. The RepID identifies you with the CRA. </li><li><span dir=\"ltr\"> </span>Give your rep ID  to your family member or friend so they can authorize you as their  representative through their <a href=\"https://www.canada.ca/en/revenue-agency/services/e-services/e-services-individuals/account-individuals.html\" target=\"_blank\">My Account</a> or by filling out and submitting <a href=\"https://www.canada.ca/en/revenue-agency/services/forms-publications/forms/t1013.html\" target=\"_blank\">Form T1013, Authorizing or Cancelling a Representative</a>,to have online access. </li><li><span dir=\"ltr\"> </span>Once you are authorized, you can then change the address information in the software.</li></ul><p>For more  information on authorizing a representative, go to <a href=\"https://www.canada.ca/en/revenue-agency/services/tax/individuals/topics/authorizing-a-representative-overview.html\" target=\"_blank\">Authorize or cancel a representative</a>.</p>See the Terms and Conditions of Use for more  details.";

		static string NETFILE_CMA_FR = "Vous êtes sur le point d’être redirigé vers un service électronique sécurisé de l’Agence du revenu du Canada (ARC)  qui vous permettra de changer votre adresse directement dans votre logiciel.<br/><br/>Pour utiliser ce service sécurisé, vous devez être inscrit au service de courrier en ligne et au service Mon dossier de l’ARC.<br/><br/>Chaque particulier doit entrer  sa propre ouverture de session afin de pouvoir faire un changement d’adresse en ligne. Les particuliers peuvent également utiliser Changement d’adresse pour le compte d’un membre de la famille. vous êtes un représentant légal (autorisation de niveau 3 requise). Si vous faites une demande au nom d'un membre de la famille ou d'un ami, vous devez:<ul class=\"style2\">  <li>  Devenir autorisé à utiliser Changement d’adresse en son nom. Vous pouvez acquérir cette autorisation en obtenant un ID Rep du portail <a href=\"https://www.canada.ca/fr/agence-revenu/services/services-electroniques/representer-client.html\" target=\"_blank\">Représenter un client</a>. L’ID Rep vous identifie auprès de l’ARC.</li>    <li>Une fois que vous avez obtenu votre ID Rep, fournissez-le au membre de votre famille ou à votre ami pour qu’il puisse vous autoriser à avoir un accès en ligne en tant que son représentant. Il peut le faire au moyen de <a href=\"https://www.canada.ca/fr/agence-revenu/services/services-electroniques/services-electroniques-particuliers/dossier-particuliers.html\" target=\"_blank\">Mon dossier</a> ou du <a href=\"https://www.canada.ca/fr/agence-revenu/services/formulaires-publications/formulaires/t1013-demander-annuler-autorisation-representant.html\" target=\"_blank\">Formulaire T1013, Demander ou annuler l’autorisation d’un représentant</a>, qu’il doit remplir et envoyer à l’ARC.</li>   <li> Lorsque vous y êtes autorisé, vous pouvez ensuite modifier les informations d'adresse dans le logiciel.</li></ul>    Pour en savoir plus sur l’autorisation d’un représentant, allez à <a href=\"https://www.canada.ca/fr/agence-revenu/services/impot/particuliers/sujets/demander-autorisation-representant.html\" target=\"_blank\">Demander ou annuler l’autorisation d’un représentant</a>.<br/><br/>    <br />    Pour obtenir de plus amples renseignements, consultez les modalités et conditions d’utilisation.";
		
		static string NETFILE_DD_EN = "<p>You are about to be redirected to a secure Canada Revenue Agency (CRA) electronic service that allows you to update direct deposit information directly from your software. \u00A0</p><p>To  use this secure service you must be signed up for Online Mail and registered  with CRA’s My Account. </p><p>Each individual  should enter their own login information to update direct deposit information online. Individuals can also use Direct Deposit on behalf of a family member. If you making a request on  behalf of a family member or a friend, you need to: </p><ul type=\"disc\"><li>Become authorized to use Direct Deposit on their behalf. You can get this authorization by obtaining a RepID through the <a href=\"https://www.canada.ca/en/revenue-agency/services/e-services/represent-a-client.html\" target=\"_blank\">Represent a Client</a> portal. The RepID identifies you with the CRA. </li><li><span dir=\"ltr\"> </span>Give your rep ID  to your family member or friend so they can authorize you as their  representative through their <a href=\"https://www.canada.ca/en/revenue-agency/services/e-services/e-services-individuals/account-individuals.html\" target=\"_blank\">My Account</a> or by filling out and submitting <a href=\"https://www.canada.ca/en/revenue-agency/services/forms-publications/forms/t1013.html\" target=\"_blank\">Form T1013, Authorizing or Cancelling a Representative</a>,to have online access. </li><li><span dir=\"ltr\"> </span>Once you are authorized, you can update direct deposit information in the software.</li></ul><p>For more  information on authorizing a representative, go to <a href=\"https://www.canada.ca/en/revenue-agency/services/tax/individuals/topics/authorizing-a-representative-overview.html\" target=\"_blank\">Authorize or cancel a representative</a>.</p>See the Terms and Conditions of Use for more  details.";

		static string NETFILE_DD_FR = "Vous êtes sur le point d’être redirigé vers un service électronique sécurisé de l’Agence du revenu du Canada (ARC) qui vous permettra de vous inscrire au dépôt direct directement dans votre logiciel.<br/><br/>Pour utiliser ce service sécurisé, vous devez être inscrit au service de courrier en ligne et au service Mon dossier de l’ARC.<br/><br/>Chaque particulier doit entrer  sa propre ouverture de session afin de pouvoir faire un changer le compte de Dépôt direct. Les particuliers peuvent également utiliser le service de gestion du Dépôt direct pour le compte d’un membre de la famille. vous êtes un représentant légal (autorisation de niveau 3 requise). Si vous faites une demande au nom d'un membre de la famille ou d'un ami, vous devez:<ul class=\"style2\">  <li>  Devenir autorisé à utiliser de Dépôt direct en son nom. Vous pouvez acquérir cette autorisation en obtenant un ID Rep du portail <a href=\"https://www.canada.ca/fr/agence-revenu/services/services-electroniques/representer-client.html\" target=\"_blank\">Représenter un client</a>. L’ID Rep vous identifie auprès de l’ARC.</li>    <li>Une fois que vous avez obtenu votre ID Rep, fournissez-le au membre de votre famille ou à votre ami pour qu’il puisse vous autoriser à avoir un accès en ligne en tant que son représentant. Il peut le faire au moyen de <a href=\"https://www.canada.ca/fr/agence-revenu/services/services-electroniques/services-electroniques-particuliers/dossier-particuliers.html\" target=\"_blank\">Mon dossier</a> ou du <a href=\"https://www.canada.ca/fr/agence-revenu/services/formulaires-publications/formulaires/t1013-demander-annuler-autorisation-representant.html\" target=\"_blank\">Formulaire T1013, Demander ou annuler l’autorisation d’un représentant</a>, qu’il doit remplir et envoyer à l’ARC.</li>   <li> Lorsque vous y êtes autorisé, vous pouvez ensuite accéder au service  Dépôt direct dans le logiciel.</li></ul>    Pour en savoir plus sur l’autorisation d’un représentant, allez à <a href=\"https://www.canada.ca/fr/agence-revenu/services/impot/particuliers/sujets/demander-autorisation-representant.html\" target=\"_blank\">Demander ou annuler l’autorisation d’un représentant</a>.<br/><br/>    <br />    Pour obtenir de plus amples renseignements, consultez les modalités et conditions d’utilisation.";

		/// <summary>
		/// English body for Netfile_REEFILE_MSG: an h2 heading, then a list of the eleven profile
		/// fields a ReFILE submission will not update, then a list of twelve further exclusions
		/// beyond the NETFILE ones. Each item starts with an empty span marked dir="ltr", which
		/// renders nothing visible.
		/// </summary>
		static string NETFILE_ReFile_EX_EN = "<h2>Please take note of the following restrictions that prevent you from amending your return using ReFILE.</h2><p>ReFILE transmission  requests will not update CRA records with changes made to the following fields:<ul>  <li><span dir=\"ltr\"> </span>Address </li>  <li><span dir=\"ltr\"> </span>Name </li>  <li><span dir=\"ltr\"> </span>Social insurance number </li>  <li><span dir=\"ltr\"> </span>Date of birth </li>  <li><span dir=\"ltr\"> </span>Marital status </li>  <li><span dir=\"ltr\"> </span>Residency </li>  <li><span dir=\"ltr\"> </span>Elections Canada </li>  <li><span dir=\"ltr\"> </span>Alternate address </li>  <li><span dir=\"ltr\"> </span>Email address </li>  <li><span dir=\"ltr\"> </span>Information about spouse or common-law partner </li>  <li><span dir=\"ltr\"> </span>Direct deposit </li></ul>Changes to these  fields must be made by the taxpayer through the CRA “My Account” portal. </p><p>ReFILE has the same  exclusions as NETFILE, as well as the following:<ul>  <li><span dir=\"ltr\"> </span>Initial return has not been assessed </li>  <li><span dir=\"ltr\"> </span>Tax return already has nine reassessments </li>  <li><span dir=\"ltr\"> </span>Bankruptcy return </li>  <li><span dir=\"ltr\"> </span>Return before the year of bankruptcy </li>  <li><span dir=\"ltr\"> </span>Carry-back amounts such as capital or non-capital  losses </li>  <li><span dir=\"ltr\"> </span>A return of an international or non-resident taxpayer  (including deemed residents of Canada, newcomers to Canada, and individuals who  left Canada during the year) </li>  <li><span dir=\"ltr\"> </span>A return for a taxpayer who has or is changing their  elected split-pension amount </li>  <li><span dir=\"ltr\"> </span>A return for a taxpayer who has income from a business  with a permanent establishment outside their province or territory of residence  (Form T2203, Provincial and Territorial Taxes – Multiple Jurisdictions, must be  completed) </li>  <li><span dir=\"ltr\"> </span>A return to apply for the Canada child tax benefit </li>  <li><span dir=\"ltr\"> </span>A return to claim for the disability amount </li>  <li><span dir=\"ltr\"> </span>An initial return that was arbitrarily filed </li>  <li><span dir=\"ltr\"> </span>Multi-jurisdiction </li>  </p></ul>";

		/// <summary>
		/// French body for Netfile_REEFILE_MSG. It keeps the English structure item for item, with
		/// the same eleven fields and twelve exclusions in the same order, so a change to either
		/// list needs a matching change here.
		/// </summary>
		static string NETFILE_ReFile_EX_FR = "<h2>Veuillez prendre note des restrictions suivantes qui vous empêchent de modifier votre déclaration en utilisant ReTRANSMETTRE.</h2><p>ReTRANSMETTRE ne mettra pas à jour les  dossiers de l'ARC avec les modifications apportées aux champs suivants:<ul>  <li><span dir=\"ltr\"> </span>Adresse </li>  <li><span dir=\"ltr\"> </span>Nom </li>  <li><span dir=\"ltr\"> </span>Numéro d'assurance sociale </li>  <li><span dir=\"ltr\"> </span>Date de naissance </li>  <li><span dir=\"ltr\"> </span>État civil </li>  <li><span dir=\"ltr\"> </span>Résidence </li>  <li><span dir=\"ltr\"> </span>Élections Canada </li>  <li><span dir=\"ltr\"> </span>Adresse alternative </li>  <li><span dir=\"ltr\"> </span>Adresse e-mail </li>  <li><span dir=\"ltr\"> </span>Renseignements sur votre époux ou conjoint de fait</li>  <li><span dir=\"ltr\"> </span>Dépôt direct </li></ul>Les modifications à ces champs doivent être effectuées par le contribuable par le biais du portail «Mon compte» de l'ARC. </p><p>ReTRANSMETTRE a les mêmes exclusions qu'IMPÔTNET, ainsi que les suivantes:<ul>  <li><span dir=\"ltr\"> </span>La déclaration initial n'a pas été cotisée</li>  <li><span dir=\"ltr\"> </span>La déclaration de revenus comporte déjà neuf nouvelle cotisations</li>  <li><span dir=\"ltr\"> </span>Déclaration de faillite </li>  <li><span dir=\"ltr\"> </span>Déclaration avant l'année de la faillite </li>  <li><span dir=\"ltr\"> </span>Montants reportés tels que les pertes en capital ou autres qu'en capital </li>  <li><span dir=\"ltr\"> </span>La déclaration d'un contribuable international ou non-résident (y compris les résidents réputés du Canada, les nouveaux arrivants au Canada et les personnes ayant quitté le Canada au cours de l'année) </li>  <li><span dir=\"ltr\"> </span>Une déclaration pour un contribuable qui a ou qui modifie son montant de pension fractionné</li>  <li><span dir=\"ltr\"> </span>Une déclaration pour un contribuable qui a un revenu provenant d'une entreprise ayant un établissement stable à l'extérieur de sa province ou de son territoire de résidence (le formulaire T2203, Impôts provinciaux et territoriaux - Administrations multiples, doit être rempli) </li>  <li><span dir=\"ltr\"> </span>Une déclaration pour demander la prestation fiscale canadienne pour enfants</li>  <li><span dir=\"ltr\"> </span>Une déclaration pour demander le montant de l'invalidité </li>  <li><span dir=\"ltr\"> </span>La première déclaration a fait l’objet d’une cotisation arbitraire par l’ARC </li>  <li><span dir=\"ltr\"> </span>Administrations multiples </li>  </p></ul>";
	}
}
