/*
 * Nine close actions, ranging from plain pops to popping to the root, command centre or account
 * settings, or closing modals and the log-an-issue journey.
 */
namespace ZentaNo.Enumerations
{
    public enum CloseType
    {
        Pop,
        Pop2,
        Pop3,
        PopToCommandCentre,
        PopToRoot,
        CloseSyntheticModal,
        CloseLogAnIssueJourney,
        CloseModalViewController,
        PopAccountSettings
    }
}
