namespace A
{
    /// <summary>
    /// The captions DG sets in French. Each is the hidden text that DG's designer code gives the same
    /// control (O, S the code columns, P the field columns, V the descriptions, Z, N the detail
    /// columns, U the file label, B the save button, L, C the two lists, M the title).
    /// </summary>
    public static class RG
    {
        public static string O { get { return OJ.V(627594); } }
        public static string P { get { return OJ.V(500859); } }
        public static string V { get { return OJ.V(500880); } }
        public static string Z { get { return OJ.V(628284); } }
        public static string U { get { return OJ.V(628383); } }
        public static string S { get { return OJ.V(627594); } }
        public static string B { get { return OJ.V(628510); } }
        public static string N { get { return OJ.V(628576); } }
        public static string L { get { return OJ.V(628599); } }
        public static string C { get { return OJ.V(628646); } }
        public static string M { get { return OJ.V(628712); } }
    }
}
