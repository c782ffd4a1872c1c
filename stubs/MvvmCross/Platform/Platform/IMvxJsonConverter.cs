// Stand-in for MvvmCross 4.x (MvvmCross.Platform.Platform): the JSON flavour of IMvxTextSerializer
// (the app resolves it only inside a trace message that its trace never formats; nothing here registers one).
namespace MvvmCross.Platform.Platform
{
    public interface IMvxJsonConverter : IMvxTextSerializer
    {
    }
}
