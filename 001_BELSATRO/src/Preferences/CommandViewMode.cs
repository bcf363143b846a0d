namespace BELSATRO.Preferences
{
    /// <summary>
    /// How many of a command's parameters the advanced panel shows.
    /// </summary>
    internal enum CommandViewMode
    {
        basic,
        advanced,
        expert
    }
}
