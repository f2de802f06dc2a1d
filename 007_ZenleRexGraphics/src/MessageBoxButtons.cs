namespace ZenleRex.Graphics
{
    /// <summary>
    /// Button sets a message box can show.
    /// </summary>
    public enum MessageBoxButtons
    {
        OK, OKCancel, YesNo, YesNoCancel, Close
    }
}
