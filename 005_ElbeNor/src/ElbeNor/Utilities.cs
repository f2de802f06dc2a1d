using System;
using CoreGraphics;
using AppKit;
using Foundation;

using ZenleRex.TaxEngine;
namespace ElbeNor
{
    /// <summary>
    /// Mirrors the result values of a Windows message box so shared code can compare against them.
    /// </summary>
    public enum DialogResult
    {
        OK, Cancel, Yes, No
    }
    public enum MessageBoxIcon
    {
        Error, Information, Question, Warning
    }
    /// <summary>
    /// Button sets a message box can show; YesNo pairs with DialogResult.Yes or No.
    /// </summary>
    public enum MessageBoxButtons
    {
        OK, OKCancel, YesNo, YesNoCancel, Close
    }

    /// <summary>
    /// Helpers shared by the windows: message boxes, dates, colours and links.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Shows a modal alert with the buttons of a Windows message box and returns the one pressed;
        /// an alert closed without a button gives the last button's result (No, Cancel or OK).
        /// </summary>
        public static DialogResult ShowMessage(NSWindow parent, string msg, string title, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            bool en = TaxApplication.taxFormLanguage != TaxFormLanguage.French;
            DialogResult[] results;
            switch (buttons)
            {
            case MessageBoxButtons.OKCancel: results = new[] { DialogResult.OK, DialogResult.Cancel }; break;
            case MessageBoxButtons.YesNo: results = new[] { DialogResult.Yes, DialogResult.No }; break;
            case MessageBoxButtons.YesNoCancel: results = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel }; break;
            default: results = new[] { DialogResult.OK }; break;
            }
            NSAlert alert = new NSAlert();
            alert.MessageText = title;
            alert.InformativeText = msg;
            alert.AlertStyle = icon == MessageBoxIcon.Error ? NSAlertStyle.Critical : icon == MessageBoxIcon.Warning ? NSAlertStyle.Warning : NSAlertStyle.Informational;
            foreach (DialogResult r in results)
            {
                switch (r)
                {
                case DialogResult.Yes: alert.AddButton(en ? "Yes" : "Oui"); break;
                case DialogResult.No: alert.AddButton(en ? "No" : "Non"); break;
                case DialogResult.Cancel: alert.AddButton(en ? "Cancel" : "Annuler"); break;
                default: alert.AddButton(buttons == MessageBoxButtons.Close ? (en ? "Close" : "Fermer") : "OK"); break;
                }
            }
            // The first button answers 1000, the next 1001, and so on.
            int pressed = (int)(parent == null ? alert.RunModal() : alert.RunSheetModal(parent)) - 1000;
            return pressed >= 0 && pressed < results.Length ? results[pressed] : results[results.Length - 1];
        }

        public static NSDate DateTimeToNSDate(int year, int month, int day)
        {
            return (NSDate)new DateTime(year, month, day, 0, 0, 0, DateTimeKind.Local);
        }

        public static DateTime NsDateToDateTime(NSDate date)
        {
            return ((DateTime)date).ToLocalTime();
        }

        /// <summary>
        /// A colour as "red,green,blue", each from 0 to 255; GetNSColor reads it back.
        /// </summary>
        public static string GetRGBString(NSColor color)
        {
            nfloat[] c;
            color.GetComponents(out c);
            return string.Format("{0},{1},{2}", (int)Math.Round(c[0] * 255), (int)Math.Round(c[1] * 255), (int)Math.Round(c[2] * 255));
        }

        public static NSColor GetNSColor(string rgb)
        {
            string[] c = rgb.Split(',');
            return NSColor.FromCalibratedRgba(Convert.ToInt32(c[0]) / 255f, Convert.ToInt32(c[1]) / 255f, Convert.ToInt32(c[2]) / 255f, 1);
        }

        /// <summary>
        /// The current return's own colour, chosen when returns are linked; light sky blue otherwise.
        /// </summary>
        public static NSColor ThemeColor
        {
            get
            {
                string rgb = TaxApplication.CurrentEngineManager.GetProperty(TaxEngineManager.PROPERTIES.TAXENGINE_COLOR_SYSTEM1);
                return rgb.Length != 0 ? GetNSColor(rgb) : NSColor.FromCalibratedRgba(135 / 255f, 206 / 255f, 250 / 255f, 1);
            }
        }

        /// <summary>
        /// Turns a label into a link that opens url.
        /// </summary>
        public static void MakeLink(NSTextField field, string url)
        {
            field.AllowsEditingTextAttributes = true;
            field.Selectable = true;
            NSMutableAttributedString text = new NSMutableAttributedString(field.StringValue);
            NSRange range = new NSRange(0, field.StringValue.Length);
            text.AddAttribute(NSStringAttributeKey.Link, new NSUrl(url), range);
            text.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.Blue, range);
            field.AttributedStringValue = text;
        }

        /// <summary>
        /// The CRA web services need TLS 1.2, which macOS has from 10.9 on; an older system is told so.
        /// </summary>
        public static void CheckOsVersion(NSWindow parent)
        {
            // For example "Version 10.8.5 (Build 12F45)".
            string os = NSProcessInfo.ProcessInfo.OperatingSystemVersionString;
            Version v;
            if (os.StartsWith("Version ") && Version.TryParse(os.Substring(8).Split(' ')[0], out v) && v < new Version(10, 9))
                ShowMessage(parent, TaxApplication.taxFormLanguage == TaxFormLanguage.French
                    ? "Les services Web de l'ARC exigent macOS 10.9 ou une version plus récente."
                    : "The CRA web services require macOS 10.9 or later.", "ZenleRex " + TaxEngineManager.TAX_YEARST, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
