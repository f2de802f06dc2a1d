namespace A
{
    public partial class a
    {
        [System.STAThread]
        private static void Main(string[] O)
        {
            UE(O);
        }
    }
}
