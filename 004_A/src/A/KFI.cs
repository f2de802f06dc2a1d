namespace A
{
    /// <summary>Progress of a netfile being built: YL is called at each step (see NetfileJoins).</summary>
    public interface KFI
    {
        void YL();
    }
}
