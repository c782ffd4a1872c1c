#pragma warning disable 1591

namespace ZentaNo.Droid {
	
	
	/// <summary>AAPT generated file with resources ids.</summary>
	public partial class Resource {

        public partial class Styleable {
            static Styleable() {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();	
            }

            private Styleable() {
            }

            /// <summary>Styleable value</summary>
            public static int[] ActionBar = { 2130772015, 2130772017, 2130772018, 2130772019, 2130772020, 2130772021, 2130772022, 2130772023, 2130772024, 2130772025, 2130772026, 2130772027, 2130772028, 2130772029, 2130772030, 2130772031, 2130772032, 2130772033, 2130772034, 2130772035, 2130772036, 2130772037, 2130772038, 2130772039, 2130772040, 2130772041, 2130772042, 2130772043, 2130772107 };

            /// <summary>Styleable value</summary>
            public static int[] ActionBarLayout = { 16842931 };

            /// <summary>Styleable value</summary>
            public static int[] ActionMenuItemView = { 16843071 };

            /// <summary>Styleable value</summary>
            public static int[] ActionMode = { 2130772015, 2130772021, 2130772022, 2130772026, 2130772028, 2130772044 };

            /// <summary>Styleable value</summary>
            public static int[] ActivityChooserView = { 2130772045, 2130772046 };

            /// <summary>Styleable value</summary>
            public static int[] AlertDialog = { 16842994, 2130772047, 2130772048, 2130772049, 2130772050, 2130772051, 2130772052 };

            /// <summary>Styleable value</summary>
            public static int[] AppBarLayout = { 16842964, 2130772042, 2130772255 };

            /// <summary>Styleable value</summary>
            public static int[] AppBarLayoutStates = { 2130772256, 2130772257 };

            /// <summary>Styleable value</summary>
            public static int[] AppBarLayout_Layout = { 2130772258, 2130772259 };

            /// <summary>Styleable value</summary>
            public static int[] AppCompatImageView = { 16843033, 2130772053, 2130772054, 2130772055 };

            /// <summary>Styleable value</summary>
            public static int[] AppCompatSeekBar = { 16843074, 2130772056, 2130772057, 2130772058 };

            /// <summary>Styleable value</summary>
            public static int[] AppCompatTextHelper = { 16842804, 16843117, 16843118, 16843119, 16843120, 16843666, 16843667 };

            /// <summary>Styleable value</summary>
            public static int[] AppCompatTextView = { 16842804, 2130772059 };

            /// <summary>Styleable value</summary>
            public static int[] AppCompatTheme = { 16842839, 16842926, 2130772060, 2130772061, 2130772062, 2130772063, 2130772064, 2130772065, 2130772066, 2130772067, 2130772068, 2130772069, 2130772070, 2130772071, 2130772072, 2130772073, 2130772074, 2130772075, 2130772076, 2130772077, 2130772078, 2130772079, 2130772080, 2130772081, 2130772082, 2130772083, 2130772084, 2130772085, 2130772086, 2130772087, 2130772088, 2130772089, 2130772090, 2130772091, 2130772092, 2130772093, 2130772094, 2130772095, 2130772096, 2130772097, 2130772098, 2130772099, 2130772100, 2130772101, 2130772102, 2130772103, 2130772104, 2130772105, 2130772106, 2130772107, 2130772108, 2130772109, 2130772110, 2130772111, 2130772112, 2130772113, 2130772114, 2130772115, 2130772116, 2130772117, 2130772118, 2130772119, 2130772120, 2130772121, 2130772122, 2130772123, 2130772124, 2130772125, 2130772126, 2130772127, 2130772128, 2130772129, 2130772130, 2130772131, 2130772132, 2130772133, 2130772134, 2130772135, 2130772136, 2130772137, 2130772138, 2130772139, 2130772140, 2130772141, 2130772142, 2130772143, 2130772144, 2130772145, 2130772146, 2130772147, 2130772148, 2130772149, 2130772150, 2130772151, 2130772152, 2130772153, 2130772154, 2130772155, 2130772156, 2130772157, 2130772158, 2130772159, 2130772160, 2130772161, 2130772162, 2130772163, 2130772164, 2130772165, 2130772166, 2130772167, 2130772168, 2130772169, 2130772170, 2130772171, 2130772172, 2130772173 };

            /// <summary>Styleable value</summary>
            public static int[] BottomNavigationView = { 2130772042, 2130772298, 2130772299, 2130772300, 2130772301 };

            /// <summary>Styleable value</summary>
            public static int[] BottomSheetBehavior_Layout = { 2130772260, 2130772261, 2130772262 };

            /// <summary>Styleable value</summary>
            public static int[] ButtonBarLayout = { 2130772174 };

            /// <summary>Styleable value</summary>
            public static int[] CalendarMonthImage = { 2130772384 };

            /// <summary>Styleable value</summary>
            public static int[] ChartDonut = { 2130772017, 2130772384, 2130772397, 2130772408, 2130772409, 2130772410, 2130772411, 2130772412, 2130772413, 2130772414, 2130772415, 2130772416, 2130772417, 2130772418 };

            /// <summary>Styleable value</summary>
            public static int[] CirclePageIndicator = { 2130772401, 2130772428, 2130772429, 2130772430, 2130772431, 2130772432, 2130772433, 2130772434, 2130772435, 2130772436 };

            /// <summary>Styleable value</summary>
            public static int[] CollapsingToolbarLayout = { 2130772017, 2130772263, 2130772264, 2130772265, 2130772266, 2130772267, 2130772268, 2130772269, 2130772270, 2130772271, 2130772272, 2130772273, 2130772274, 2130772275, 2130772276, 2130772277 };

            /// <summary>Styleable value</summary>
            public static int[] CollapsingToolbarLayout_Layout = { 2130772278, 2130772279 };

            /// <summary>Styleable value</summary>
            public static int[] ColorStateListItem = { 16843173, 16843551, 2130772175 };

            /// <summary>Styleable value</summary>
            public static int[] CompoundButton = { 16843015, 2130772176, 2130772177 };

            /// <summary>Styleable value</summary>
            public static int[] ConstraintLayout_Layout = { 16842948, 16843039, 16843040, 16843071, 16843072, 2130772337, 2130772338, 2130772339, 2130772340, 2130772341, 2130772342, 2130772343, 2130772344, 2130772345, 2130772346, 2130772347, 2130772348, 2130772349, 2130772350, 2130772351, 2130772352, 2130772353, 2130772354, 2130772355, 2130772356, 2130772357, 2130772358, 2130772359, 2130772360, 2130772361, 2130772362, 2130772363, 2130772364, 2130772365, 2130772366, 2130772367, 2130772368, 2130772369, 2130772370, 2130772371, 2130772372, 2130772373, 2130772374, 2130772375, 2130772376, 2130772377, 2130772378, 2130772379, 2130772380 };

            /// <summary>Styleable value</summary>
            public static int[] ConstraintSet = { 16842948, 16842960, 16842972, 16842996, 16842997, 16842999, 16843000, 16843001, 16843002, 16843551, 16843552, 16843553, 16843554, 16843555, 16843556, 16843557, 16843559, 16843560, 16843701, 16843702, 16843770, 16843840, 2130772338, 2130772339, 2130772340, 2130772341, 2130772342, 2130772343, 2130772344, 2130772345, 2130772346, 2130772347, 2130772348, 2130772349, 2130772350, 2130772351, 2130772352, 2130772353, 2130772354, 2130772355, 2130772356, 2130772357, 2130772358, 2130772359, 2130772360, 2130772361, 2130772362, 2130772363, 2130772364, 2130772365, 2130772366, 2130772367, 2130772368, 2130772369, 2130772370, 2130772371, 2130772372, 2130772373, 2130772374, 2130772375, 2130772376, 2130772377, 2130772378, 2130772379 };

            /// <summary>Styleable value</summary>
            public static int[] CoordinatorLayout = { 2130772280, 2130772281 };

            /// <summary>Styleable value</summary>
            public static int[] CoordinatorLayout_Layout = { 16842931, 2130772282, 2130772283, 2130772284, 2130772285, 2130772286, 2130772287 };

            /// <summary>Styleable value</summary>
            public static int[] CurrencyTextView = { 2130772384, 2130772397, 2130772404, 2130772405, 2130772406, 2130772407 };

            /// <summary>Styleable value</summary>
            public static int[] CustomBarGraph = { 2130772402 };

            /// <summary>Styleable value</summary>
            public static int[] CustomFonts = { 2130772397 };

            /// <summary>Styleable value</summary>
            public static int[] DesignTheme = { 2130772288, 2130772289, 2130772290 };

            /// <summary>Styleable value</summary>
            public static int[] DrawerArrowToggle = { 2130772178, 2130772179, 2130772180, 2130772181, 2130772182, 2130772183, 2130772184, 2130772185 };

            /// <summary>Styleable value</summary>
            public static int[] EditTextValidate = { 16842766, 16842901, 16842904, 16842906, 16843088, 16843296, 16843364, 16843618, 2130772398, 2130772399, 2130772400, 2130772419, 2130772420, 2130772421 };

            /// <summary>Styleable value</summary>
            public static int[] FloatingActionButton = { 2130772042, 2130772243, 2130772244, 2130772291, 2130772292, 2130772293, 2130772294, 2130772295 };

            /// <summary>Styleable value</summary>
            public static int[] FloatingActionButton_Behavior_Layout = { 2130772296 };

            /// <summary>Styleable value</summary>
            public static int[] ForegroundLinearLayout = { 16843017, 16843264, 2130772297 };

            /// <summary>Styleable value</summary>
            public static int[] LinearConstraintLayout = { 16842948 };

            /// <summary>Styleable value</summary>
            public static int[] LinearLayoutCompat = { 16842927, 16842948, 16843046, 16843047, 16843048, 2130772025, 2130772186, 2130772187, 2130772188 };

            /// <summary>Styleable value</summary>
            public static int[] LinearLayoutCompat_Layout = { 16842931, 16842996, 16842997, 16843137 };

            /// <summary>Styleable value</summary>
            public static int[] ListPopupWindow = { 16843436, 16843437 };

            /// <summary>Styleable value</summary>
            public static int[] LoadingImageView = { 2130771991, 2130771992, 2130771993 };

            /// <summary>Styleable value</summary>
            public static int[] MapAttrs = { 2130771968, 2130771969, 2130771970, 2130771971, 2130771972, 2130771973, 2130771974, 2130771975, 2130771976, 2130771977, 2130771978, 2130771979, 2130771980, 2130771981, 2130771982, 2130771983, 2130771984, 2130771985, 2130771986, 2130771987, 2130771988, 2130771989, 2130771990 };

            /// <summary>Styleable value</summary>
            public static int[] MediaRouteButton = { 16843071, 16843072, 2130772013, 2130772176 };

            /// <summary>Styleable value</summary>
            public static int[] MenuGroup = { 16842766, 16842960, 16843156, 16843230, 16843231, 16843232 };

            /// <summary>Styleable value</summary>
            public static int[] MenuItem = { 16842754, 16842766, 16842960, 16843014, 16843156, 16843230, 16843231, 16843233, 16843234, 16843235, 16843236, 16843237, 16843375, 2130772189, 2130772190, 2130772191, 2130772192 };

            /// <summary>Styleable value</summary>
            public static int[] MenuView = { 16842926, 16843052, 16843053, 16843054, 16843055, 16843056, 16843057, 2130772193, 2130772194 };

            /// <summary>Styleable value</summary>
            public static int[] MvxBinding = { 2130772390, 2130772391 };

            /// <summary>Styleable value</summary>
            public static int[] MvxControl = { 2130772392 };

            /// <summary>Styleable value</summary>
            public static int[] MvxExpandableListView = { 2130772395 };

            /// <summary>Styleable value</summary>
            public static int[] MvxImageView = { 2130772396 };

            /// <summary>Styleable value</summary>
            public static int[] MvxListView = { 2130772393, 2130772394 };

            /// <summary>Styleable value</summary>
            public static int[] MvxRecyclerView = { 2130772389 };

            /// <summary>Styleable value</summary>
            public static int[] NavigationView = { 16842964, 16842973, 16843039, 2130772042, 2130772298, 2130772299, 2130772300, 2130772301, 2130772302, 2130772303 };

            /// <summary>Styleable value</summary>
            public static int[] PercentLayout_Layout = { 2130772245, 2130772246, 2130772247, 2130772248, 2130772249, 2130772250, 2130772251, 2130772252, 2130772253, 2130772254 };

            /// <summary>Styleable value</summary>
            public static int[] PopupWindow = { 16843126, 16843465, 2130772195 };

            /// <summary>Styleable value</summary>
            public static int[] PopupWindowBackgroundState = { 2130772196 };

            /// <summary>Styleable value</summary>
            public static int[] RecycleListView = { 2130772197, 2130772198 };

            /// <summary>Styleable value</summary>
            public static int[] RecyclerView = { 16842948, 16842993, 2130771997, 2130771998, 2130771999, 2130772000 };

            /// <summary>Styleable value</summary>
            public static int[] RingProgressBar = { 2130772381, 2130772382, 2130772383, 2130772384, 2130772385, 2130772386, 2130772387, 2130772388 };

            /// <summary>Styleable value</summary>
            public static int[] ScrimInsetsFrameLayout = { 2130772304 };

            /// <summary>Styleable value</summary>
            public static int[] ScrollingViewBehavior_Layout = { 2130772305 };

            /// <summary>Styleable value</summary>
            public static int[] SearchView = { 16842970, 16843039, 16843296, 16843364, 2130772199, 2130772200, 2130772201, 2130772202, 2130772203, 2130772204, 2130772205, 2130772206, 2130772207, 2130772208, 2130772209, 2130772210, 2130772211 };

            /// <summary>Styleable value</summary>
            public static int[] SignInButton = { 2130771994, 2130771995, 2130771996 };

            /// <summary>Styleable value</summary>
            public static int[] SmoothBars = { 2130772401, 2130772403 };

            /// <summary>Styleable value</summary>
            public static int[] SnackbarLayout = { 16843039, 2130772042, 2130772306 };

            /// <summary>Styleable value</summary>
            public static int[] Spinner = { 16842930, 16843126, 16843131, 16843362, 2130772043 };

            /// <summary>Styleable value</summary>
            public static int[] SpinnerValidate = { 16842901, 16842906, 16843088, 2130772398, 2130772399, 2130772400, 2130772422, 2130772423 };

            /// <summary>Styleable value</summary>
            public static int[] SwitchCompat = { 16843044, 16843045, 16843074, 2130772212, 2130772213, 2130772214, 2130772215, 2130772216, 2130772217, 2130772218, 2130772219, 2130772220, 2130772221, 2130772222 };

            /// <summary>Styleable value</summary>
            public static int[] TabItem = { 16842754, 16842994, 16843087 };

            /// <summary>Styleable value</summary>
            public static int[] TabLayout = { 2130772307, 2130772308, 2130772309, 2130772310, 2130772311, 2130772312, 2130772313, 2130772314, 2130772315, 2130772316, 2130772317, 2130772318, 2130772319, 2130772320, 2130772321, 2130772322 };

            /// <summary>Styleable value</summary>
            public static int[] TextAppearance = { 16842901, 16842902, 16842903, 16842904, 16842906, 16843105, 16843106, 16843107, 16843108, 2130772059 };

            /// <summary>Styleable value</summary>
            public static int[] TextInputLayout = { 16842906, 16843088, 2130772323, 2130772324, 2130772325, 2130772326, 2130772327, 2130772328, 2130772329, 2130772330, 2130772331, 2130772332, 2130772333, 2130772334, 2130772335, 2130772336 };

            /// <summary>Styleable value</summary>
            public static int[] TitlePageIndicator = { 2130772384, 2130772385, 2130772437, 2130772438, 2130772439, 2130772440, 2130772441, 2130772442, 2130772443, 2130772444, 2130772445, 2130772446, 2130772447 };

            /// <summary>Styleable value</summary>
            public static int[] Toolbar = { 16842927, 16843072, 2130772017, 2130772020, 2130772024, 2130772036, 2130772037, 2130772038, 2130772039, 2130772040, 2130772041, 2130772043, 2130772223, 2130772224, 2130772225, 2130772226, 2130772227, 2130772228, 2130772229, 2130772230, 2130772231, 2130772232, 2130772233, 2130772234, 2130772235, 2130772236, 2130772237, 2130772238, 2130772239 };

            /// <summary>Styleable value</summary>
            public static int[] View = { 16842752, 16842970, 2130772240, 2130772241, 2130772242 };

            /// <summary>Styleable value</summary>
            public static int[] ViewBackgroundHelper = { 16842964, 2130772243, 2130772244 };

            /// <summary>Styleable value</summary>
            public static int[] ViewPagerIndicator = { 2130772424, 2130772425, 2130772426, 2130772427 };

            /// <summary>Styleable value</summary>
            public static int[] ViewStubCompat = { 16842960, 16842994, 16842995 };
        }
    }
}
