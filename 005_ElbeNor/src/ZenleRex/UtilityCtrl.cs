using System;

namespace ZenleRex {
	/// <summary>
	/// User Interface controller.
	/// </summary>
	public class UtilityCtrl
	{
		public static string AFR_TokenURL = "";

		/// <summary>
		/// Constructor.
		/// </summary>
		public UtilityCtrl(){
		}
		/// <summary>
		/// Check whether the char is an amount or allude to be one.
		/// </summary>
		/// <param name="val">Current content of the text box.</param>
		/// <param name="cc">Current character input.</param>
		public static bool IsAmount(string val, char cc)
		{
			// Accepts digits and control keys such as backspace, plus one decimal point only when
			// text already exists and holds no point yet, so ".5" and "1.2.3" are refused.
			return (char.IsDigit(cc) || char.IsControl(cc)) ||
				((val.Length > 0) && (cc.Equals('.')) && (val.IndexOf('.') == -1));
		}

        /// <summary>
        /// Convert Amount value to string with two decimal.
        /// </summary>
        public static string AmountToString(double amount)
        {
            // Zero becomes an empty string, so a diff cell shows blank rather than "0.00"; 12.5
            // becomes "12.50".
            return amount == 0 ? "" : string.Format("{0:0.00}", amount);
        }

        /// <summary>
        /// Convert an object to double.
        /// If str is null or cannot be converted to a double, then it returns 0.
        /// </summary>
        /// <param name="str">The input string to be converted.</param>
        /// <calls>Method: double.TryParse</calls>
        public static double ConvertToDouble(object str)
        {
            double dd = 0;
            // Commas and spaces are stripped before parsing, so "1,234.50" and "1 234.50" both
            // yield 1234.5.
            string val = str == null ? "" : str.ToString().Replace(",", "").Replace(" ","").Trim();
            return (str == null || !double.TryParse(val, out dd)) ? 0 : dd;
            
        }

        
	}
}
