// Stand-in for MvvmCross 4.x (MvvmCross.Binding.Droid): the binding registrations of Android. Target bindings:
// Text (TextView/EditText), Click (View, to a command), Visible and Visibility (View), Checked (CompoundButton),
// Bitmap (ImageView), TextColor (TextView); other names bind the view's property (Enabled, ItemsSource, ItemClick,
// Progress, ...) or event by reflection. Default binding names when none is given: Text for a TextView, Click for a
// Button, Checked for a CompoundButton. The setup's own Fill actions run after these, so the app's registrations win.
using System;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.Binders;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Droid.Target;
using MvvmCross.Platform.Converters;

namespace MvvmCross.Binding.Droid
{
    public class MvxAndroidBindingBuilder : MvxBindingBuilder
    {
        public MvxAndroidBindingBuilder(Action<IMvxTargetBindingFactoryRegistry> fillTargetFactories = null,
            Action<IMvxValueConverterRegistry> fillValueConverters = null, Action<IMvxBindingNameRegistry> fillBindingNames = null)
            : base(fillTargetFactories, fillValueConverters, fillBindingNames)
        {
        }

        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            registry.RegisterCustomBindingFactory<TextView>("Text", view => new MvxTextViewTextTargetBinding(view));
            registry.RegisterCustomBindingFactory<TextView>("TextColor", view => new MvxTextViewTextColorTargetBinding(view));
            registry.RegisterCustomBindingFactory<View>("Click", view => new MvxViewClickBinding(view));
            registry.RegisterCustomBindingFactory<View>("Visible", view => new MvxViewVisibleBinding(view));
            registry.RegisterCustomBindingFactory<View>("Visibility", view => new MvxViewVisibilityTargetBinding(view));
            registry.RegisterCustomBindingFactory<CompoundButton>("Checked", view => new MvxCompoundButtonCheckedTargetBinding(view));
            registry.RegisterCustomBindingFactory<ImageView>("Bitmap", view => new MvxImageViewBitmapTargetBinding(view));
            base.FillTargetFactories(registry);
        }

        protected override void FillDefaultBindingNames(IMvxBindingNameRegistry registry)
        {
            registry.AddOrOverwrite(typeof(TextView), "Text");
            registry.AddOrOverwrite(typeof(Button), "Click");
            registry.AddOrOverwrite(typeof(CompoundButton), "Checked");
            base.FillDefaultBindingNames(registry);
        }
    }
}
