/*
 * Bindable coverage result for a location, made of six availability flags for mobile and
 * fixed-line technologies plus two speed strings. Each setter uses SetProperty, so bound views
 * update per field only when the value actually changes. All flags start false until set, so an
 * unfilled instance reads as no coverage. Speeds are kept as display text and are not parsed or
 * compared here.
 */
using MvvmCross.Core.ViewModels;

namespace ZentaNo.Models
{
    public class CoverageDetail : MvxViewModel
    {
        private bool _prirodexMobile3GAvailable;
        public bool PrirodexMobile3GAvailable
        {
            get { return _prirodexMobile3GAvailable; }
            set { SetProperty(ref _prirodexMobile3GAvailable, value); }
        }

        private bool _prirodexLTEAvailable;

        public bool PrirodexLTEAvailable
        {
            get { return _prirodexLTEAvailable; }
            set { SetProperty(ref _prirodexLTEAvailable, value); }
        }

        private bool _prirodexLTEAAvailable;

        public bool PrirodexLTEAAvailable
        {
            get { return _prirodexLTEAAvailable; }
            set { SetProperty(ref _prirodexLTEAAvailable, value); }
        }

        private bool _ftthAvailable;

        public bool FTTHAvailable
        {
            get { return _ftthAvailable; }
            set { SetProperty(ref _ftthAvailable, value); }
        }

        private bool _vdslAvailable;

        public bool VDSLAvailable
        {
            get { return _vdslAvailable; }
            set { SetProperty(ref _vdslAvailable, value); }
        }

        private bool _dslAvailable;

        public bool DSLAvailable
        {
            get { return _dslAvailable; }
            set { SetProperty(ref _dslAvailable, value); }
        }

        private string _productSpeed;

        public string ProductSpeed
        {
            get { return _productSpeed; }
            set { SetProperty(ref _productSpeed, value); }
        }

        /// <summary>
        /// Held separately from ProductSpeed; neither value is derived from the other or from the
        /// flags.
        /// </summary>
        private string _fibreProductSpeed;

        public string FibreProductSpeed
        {
            get { return _fibreProductSpeed; }
            set { SetProperty(ref _fibreProductSpeed, value); }
        }
    }
}
