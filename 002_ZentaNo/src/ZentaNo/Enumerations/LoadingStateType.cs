namespace ZentaNo.Enumerations
{
    public enum LoadingStateType
    {
        Resting,
        Fetching,
        CompletedSuccess,
        CompletedFailed
    }
}
