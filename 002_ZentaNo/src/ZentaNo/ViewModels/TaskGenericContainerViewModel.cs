/*
 * Container view model that reports whether the stored ONNET setting is on. The settings manager
 * is resolved from the MvvmCross container on first use and reused afterwards.
 */
using MvvmCross.Platform;
using ZentaNo.Managers;
using MvvmCross.Core.ViewModels;

namespace ZentaNo.ViewModels
{
    public class TaskGenericContainerViewModel : MvxViewModel
    {
        #region Fields & Constructor

        public TaskGenericContainerViewModel() {
        }
        
        ISettingsManager _settingsManager;
		protected ISettingsManager SettingsManager => _settingsManager ?? (_settingsManager = Mvx.Resolve<ISettingsManager>());

        /// <summary>
        /// The setting is read fresh on every get, and no change notification is raised when it
        /// changes.
        /// </summary>
        public bool IsOnnet
        {
            get
            {
                return SettingsManager.GetONNET();
            }
        }

        #endregion
    }
}
