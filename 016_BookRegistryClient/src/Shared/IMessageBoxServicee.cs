/*
 * Message box icon kinds and three outcome values: NotAccepted, Accepted and XAccepted.
 */
namespace BookRegistry.Client.Shared
{
    public enum MessageBoxImage
    {
        Information,
        Exclamation,
        Error,
        Success,
        Completion,
        Confirmation,
        Question
    }

    public enum MessageBoxResult
    {
        NotAccepted,
        Accepted,
        XAccepted
    }
}
