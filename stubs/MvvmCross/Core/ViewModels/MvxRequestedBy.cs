// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): who asked for a view model.
namespace MvvmCross.Core.ViewModels
{
    /// <summary>
    /// This stub has only Unknown and UserAction; MvvmCross's enum also has values such as Bookmark
    /// and Other.
    /// </summary>
    public enum MvxRequestedByType
    {
        Unknown,
        UserAction,
    }

    public class MvxRequestedBy
    {
        public static readonly MvxRequestedBy Unknown = new MvxRequestedBy(MvxRequestedByType.Unknown);
        public static readonly MvxRequestedBy UserAction = new MvxRequestedBy(MvxRequestedByType.UserAction);

        public MvxRequestedBy(MvxRequestedByType requestedByType, string additionalInfo = null)
        {
            Type = requestedByType;
            AdditionalInfo = additionalInfo;
        }

        public MvxRequestedByType Type { get; set; }

        public string AdditionalInfo { get; set; }
    }
}
