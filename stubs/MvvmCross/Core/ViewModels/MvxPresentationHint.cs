// Stand-in for MvvmCross 4.x (MvvmCross.Core.ViewModels): a request to the presenter to change the presentation
// (close, go back, ...), which the app's presenter interprets.
namespace MvvmCross.Core.ViewModels
{
    public abstract class MvxPresentationHint
    {
        protected MvxPresentationHint() : this(new MvxBundle())
        {
        }

        protected MvxPresentationHint(MvxBundle body)
        {
            Body = body;
        }

        public MvxBundle Body { get; private set; }
    }
}
