namespace Intel.DSA.CommonCore.Rules.Enums
{
    /// <summary>
    /// Kinds of message a rule set can report; None is the default value of the enum.
    /// </summary>
    public enum MessageTypes
    {
        None,
        Error,
        Warning,
        Success,
        // The names an earlier caller gives Error and Warning.
        ERROR = Error,
        WARNING = Warning
    }
}
