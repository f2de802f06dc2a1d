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
}
