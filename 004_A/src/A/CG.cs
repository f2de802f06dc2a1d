using System.Globalization;
using System.Windows.Forms;

namespace A
{
    /// <summary>
    /// Amounts as the user types and reads them (in the program's number format), the theme of
    /// dialog buttons, and the main window's menu images (C).
    /// </summary>
    public class CG
    {
        public ImageList C = new ImageList();

        public CG()
        {
            C.ColorDepth = ColorDepth.Depth32Bit;
            C.Images.AddStrip(System.Drawing.Image.FromStream(typeof(CG).Assembly.GetManifestResourceStream(typeof(CG), "CG.png")));
        }

        /// <summary>An amount as shown in a box; ParseAmount reads it back.</summary>
        public static string FormatAmount(double amount)
        {
            return amount.ToString("N");
        }

        /// <summary>The amount typed in a box; an empty or unreadable text throws.</summary>
        public static double ParseAmount(string text)
        {
            return double.Parse(text, NumberStyles.Number);
        }

        /// <summary>Whether an amount box takes the key: digits, editing keys and one decimal separator.</summary>
        public static bool AcceptsAmountKey(string text, char key)
        {
            string separator = NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
            return char.IsDigit(key) || char.IsControl(key) || key.ToString() == separator && !text.Contains(separator);
        }

        /// <summary>Gives a dialog button the theme colour of the tabs.</summary>
        public static void SetThemeColor(ButtonBase button)
        {
            button.BackColor = Crownwood.Magic.Controls.TabControl.ThemeColor;
        }
    }
}
