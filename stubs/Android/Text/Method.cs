// Stand-in for android.text.method: how a text view moves through, shows (password dots) and takes its text. Kept as
// settings; a password transformation is visible to code that checks which one is set.
using Android.Runtime;

namespace Android.Text.Method
{
    public interface IMovementMethod : IJavaObject
    {
    }

    public interface ITransformationMethod : IJavaObject
    {
    }

    public interface IKeyListener : IJavaObject
    {
    }

    public class LinkMovementMethod : Java.Lang.Object, IMovementMethod
    {
        public static readonly LinkMovementMethod Instance = new LinkMovementMethod();

        public static IMovementMethod GetInstance() => Instance;
    }

    public class ScrollingMovementMethod : Java.Lang.Object, IMovementMethod
    {
    }

    public class PasswordTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static readonly PasswordTransformationMethod Instance = new PasswordTransformationMethod();

        public static PasswordTransformationMethod GetInstance() => Instance;
    }

    public class HideReturnsTransformationMethod : Java.Lang.Object, ITransformationMethod
    {
        public static readonly HideReturnsTransformationMethod Instance = new HideReturnsTransformationMethod();

        public static HideReturnsTransformationMethod GetInstance() => Instance;
    }

    public class DigitsKeyListener : Java.Lang.Object, IKeyListener
    {
        private DigitsKeyListener(string accepted)
        {
            Accepted = accepted;
        }

        public string Accepted { get; }

        public static DigitsKeyListener GetInstance(string accepted) => new DigitsKeyListener(accepted);
    }
}
