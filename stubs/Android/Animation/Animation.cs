// Stand-in for android.animation and android.view.animation: nothing moves on a screen that is not drawn, so an
// animation jumps to its end. ObjectAnimator sets the target's property to the last value when started; a view
// animation raises its start and end events on the UI thread.
using System;
using System.Reflection;
using Android.Content;
using Android.Runtime;

namespace Android.Animation
{
    public interface ITimeInterpolator : IJavaObject
    {
    }

    public abstract class Animator : Java.Lang.Object
    {
        public long Duration { get; private set; }

        public ITimeInterpolator Interpolator { get; private set; }

        public event EventHandler AnimationStart;

        public event EventHandler AnimationEnd;

        public virtual Animator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        public void SetInterpolator(ITimeInterpolator value) => Interpolator = value;

        /// <summary>
        /// Android runs an animator over Duration, shaped by the interpolator, and calls back
        /// later; this stub raises start, applies the end value and raises end before returning,
        /// and Duration and Interpolator are only stored.
        /// </summary>
        public virtual void Start()
        {
            AnimationStart?.Invoke(this, EventArgs.Empty);
            Finish();
            AnimationEnd?.Invoke(this, EventArgs.Empty);
        }

        protected abstract void Finish();
    }

    public class ValueAnimator : Animator
    {
        private object _last;

        public ValueAnimator()
        {
        }

        public object AnimatedValue => _last;

        public event EventHandler<AnimatorUpdateEventArgs> Update;

        internal Array Values { get; set; }

        public new ValueAnimator SetDuration(long duration)
        {
            base.SetDuration(duration);
            return this;
        }

        protected override void Finish()
        {
            _last = Values != null && Values.Length > 0 ? Values.GetValue(Values.Length - 1) : null;
            // Update fires once, with the last value, not once per frame as in Android.
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation)
            {
                Animation = animation;
            }

            public ValueAnimator Animation { get; }
        }
    }

    public class ObjectAnimator : ValueAnimator
    {
        private Java.Lang.Object _target;
        private string _propertyName;

        public static ObjectAnimator OfInt(Java.Lang.Object target, string propertyName, params int[] values)
        {
            return new ObjectAnimator { _target = target, _propertyName = propertyName, Values = values };
        }

        public new ObjectAnimator SetDuration(long duration)
        {
            base.SetDuration(duration);
            return this;
        }

        // Sets the target's property (by its Java name: "progress" is Progress) to the last value.
        protected override void Finish()
        {
            base.Finish();
            if (_target == null || string.IsNullOrEmpty(_propertyName) || AnimatedValue == null)
                return;
            var name = char.ToUpperInvariant(_propertyName[0]) + _propertyName.Substring(1);
            var property = _target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (property != null && property.CanWrite)
                property.SetValue(_target, Convert.ChangeType(AnimatedValue, property.PropertyType));
        }
    }

    public class LayoutTransition : Java.Lang.Object
    {
        public LayoutTransition()
        {
        }
    }
}

namespace Android.Views.Animations
{
    public interface IInterpolator : Android.Animation.ITimeInterpolator
    {
    }

    public class LinearInterpolator : Java.Lang.Object, IInterpolator
    {
    }

    public class Animation : Java.Lang.Object
    {
        // The resource it was loaded from (0 when made in code).
        public int ResourceId { get; internal set; }

        public event EventHandler<AnimationStartEventArgs> AnimationStart;

        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void Run()
        {
            Android.OS.Looper.MainLooper.Post(() =>
            {
                AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
                AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
            });
        }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation animation)
            {
                Animation = animation;
            }

            public Animation Animation { get; }
        }
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// This stub reads no resource: any id gives an empty animation that only records the id,
        /// where Android would throw for an id it cannot find.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation { ResourceId = id };
    }
}
