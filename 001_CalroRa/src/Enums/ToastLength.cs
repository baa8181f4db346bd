namespace CalroRa.Enums
{
    /// <summary>
    /// How long a toast stays on screen: Short 1 s, Medium 2 s, Long 4 s.
    /// </summary>
    public enum ToastLength
    {
        Short,
        Medium,
        Long
    }
}
