/*
 * Measures a view from its own layout parameters, converting each dimension into a measure spec
 * before calling Measure.
 */
using Android.Views;

namespace ZentaNo.Droid.Helpers
{
    public static class CustomControlHelpers
    {
        /// <summary>
        /// Expects the view to already have layout parameters; each dimension is converted on its
        /// own, so the width can be exact while the height follows the parent.
        /// </summary>
        public static void ApplyBoundsToView(this View view, int widthMeasureSpec, int heightMeasureSpec)
            {
                var layoutParams = view.LayoutParameters;

                int width = 0;
                int height = 0;
                height = AssignMeasureSpec(layoutParams.Height, heightMeasureSpec);
                width = AssignMeasureSpec(layoutParams.Width, widthMeasureSpec);

                view.Measure(width, height);
            }

            public static int AssignMeasureSpec(int layoutParamsMeasurement, int measureSpec)
            {
                int newSpec;
                if (layoutParamsMeasurement == ViewGroup.LayoutParams.WrapContent)
                {
                    // Wrap content measures with no limit from the parent.
                    newSpec = View.MeasureSpec.MakeMeasureSpec(int.MaxValue, MeasureSpecMode.Unspecified);
                }
                else if (layoutParamsMeasurement == ViewGroup.LayoutParams.MatchParent)
                {
                    newSpec = measureSpec;
                }
                else
                {
                    // Any other value is a fixed pixel size, e.g. a layout width of 120 gives an
                    // Exactly spec of 120.
                    newSpec = View.MeasureSpec.MakeMeasureSpec(layoutParamsMeasurement, MeasureSpecMode.Exactly);
                }

                return newSpec;
            }
    }
}
