using ZenleRex.Graphics;

namespace A
{
    /// <summary>
    /// Settings every form page reads while it draws (the form components' statics): PU is set while
    /// a condensed schedule page prints, WU is the zoom in percent.
    /// </summary>
    public static class JQY
    {
        public static bool PU
        {
            get { return TaxFormComponent.IsT1KFS; }
            set { TaxFormComponent.IsT1KFS = value; }
        }

        public static int WU
        {
            get { return TaxFormComponent.ScaleFactor; }
            set { TaxFormComponent.ScaleFactor = value; }
        }
    }
}
