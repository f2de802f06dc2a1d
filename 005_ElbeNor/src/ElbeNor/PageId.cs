/*
 * Names each page of a multi-step flow with a string constant. The pages run from instructions,
 * transmission options and errors through file path, payment and failure, to five survey pages.
 */
using AppKit;
using Foundation;

namespace ElbeNor
{
	/// <summary>
	/// The members are const strings, so each value is compiled into the code that uses it, and
	/// changing one means rebuilding those callers.
	/// </summary>
	class PageId
	{
		public const string InstructionPage = "Instructions";
		public const string TransOptionPage = "Transmission Options";
		public const string InfoChgPage = "Information changes";
		public const string GstIncHighPage = "GST claim";   
		public const string NetfileExclusionPage = "Exlusion list";
		public const string ErrorsPage = "Errors";
		public const string PrmtPage = "Prompts";
		public const string FilePage = "File path and name";
		public const string TermCndPage = "CRA Terms and Conditions";
		public const string CraWebServPage = "CRA Web service";
		public const string CraNetfileReadPage = "Netfile Ready";   
		public const string PaymentPage = "Payment";
		public const string LastErrorPage = "Netfile fail";
		public const string SurveyQ1Page = "RRSP contributions survey";
		public const string SurveyQ2Page = "RRSP deductions survey";
		public const string SurveyQ3Page = "RRSP income survey";
		public const string SurveyQ4Page = "Disability Tax Credit survey";
		public const string SurveyQ5Page = "Medical expenses survey";
	}
}
