using System;
using System.Windows.Forms;

namespace OPS
{
    /// <summary>
    /// The hidden strings of these controls, read the same way as the program's (A.OJ): each id
    /// reads as a token that names it.
    /// </summary>
    public static class StringTable
    {
        public static string Get(int id)
        {
            return A.OJ.V(id);
        }
    }

    public static class PubStructVars
    {
        /// <summary>Set when the form data may be customized; the tooltips then say so.</summary>
        public static bool addCustomizations;

        /// <summary>
        /// Amount types (StringTable.Get(66911)) show as a number with two decimals, and nothing
        /// for zero; any other type shows the value's text.
        /// </summary>
        public static string FormatValue(string dataType, object value)
        {
            if (dataType == StringTable.Get(66911))
            {
                double amount = Convert.ToDouble(value);
                return amount == 0 ? "" : amount.ToString("N2");
            }
            return Convert.ToString(value);
        }
    }

    public static class CustomLib
    {
        /// <summary>An empty text is 0; any other text must parse as a number.</summary>
        public static double ToDouble(string text)
        {
            return text.Trim().Length == 0 ? 0 : double.Parse(text.Trim());
        }
    }

    /// <summary>A button whose flat style is set through ButtonStyle.</summary>
    public class CustomButton : Button
    {
        public FlatStyle ButtonStyle { get { return FlatStyle; } set { FlatStyle = value; } }
    }
}
