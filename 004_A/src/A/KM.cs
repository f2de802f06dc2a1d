namespace A
{
    /// <summary>Progress of a search, in steps from 0 to 100.</summary>
    public delegate void TM(object sender, int step);

    /// <summary>A control that reports the progress of its search (O).</summary>
    public interface KM
    {
        event TM O;
    }
}
