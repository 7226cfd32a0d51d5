namespace NGHelp
{
    /// <summary>
    /// The help screens a tab can be on.
    /// </summary>
    public enum HelpScreenState
    {
        NewConfigSelectModelType
    }
}
