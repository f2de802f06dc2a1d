namespace A
{
    /// <summary>
    /// The program's hidden strings. This build keeps none of their text: each id reads as a
    /// token that names it, the same token every time.
    /// </summary>
    public static class OJ
    {
        public static string V(int id)
        {
            return "#" + id;
        }
    }
}
