namespace A
{
    /// <summary>
    /// Where a link of a form leads (005's FormLinkHandler.GotoForm): the T1 pages by their keys,
    /// any other key to that form.
    /// </summary>
    public static class CS
    {
        public static void B(a main, object sender, string toForm)
        {
            switch (toForm)
            {
                case "T1P1": main.CI(0); break;
                case "T1P2": main.CI(1); break;
                case "T1P3": main.CI(2); break;
                case "T1P4": main.CI(3); break;
                default: main.OZ(toForm); break;
            }
        }
    }
}
