/*
 * Four states. NotLoaded, Busy and Loaded alias Resting, Fetching and CompletedSuccess, and each
 * pair compares equal.
 */
namespace ZentaNo.Enumerations
{
    public enum LoadingStateType
    {
        Resting,
        Fetching,
        CompletedSuccess,
        CompletedFailed,
        NotLoaded = Resting,
        Busy = Fetching,
        Loaded = CompletedSuccess
    }
}
