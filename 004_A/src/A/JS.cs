namespace A
{
    /// <summary>
    /// Asks the main window to list the lines of a schedule (LY): OZ the return's main schedule
    /// (O), QI the provincial one from its first line (P).
    /// </summary>
    public static class JS
    {
        public delegate void Rows(string[,] rows);
        public delegate void RowsAt(string[,] rows, int index);

        public static event Rows O;
        public static event RowsAt P;

        public static void OZ() { O?.Invoke(LY.O); }
        public static void QI() { P?.Invoke(LY.UP, 0); }
    }
}
