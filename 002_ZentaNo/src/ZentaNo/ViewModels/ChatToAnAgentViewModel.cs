/*
 * Backs a screen with one command that opens ChatToAnAgent2ViewModel. The command can always
 * execute, and a new MvxCommand is built each time ChatToAgent is read rather than cached.
 */
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using ZentaNo.Enumerations;
using ZentaNo.Exceptions;
using ZentaNo.Managers;

namespace ZentaNo.ViewModels
{
    public class ChatToAnAgentViewModel : BaseViewModel
    {
        public override void Start()
        {
            base.Start();
        }

        public ICommand ChatToAgent
        {
            get
            {
                return new MvxCommand(() =>
                {
                    ShowViewModel<ChatToAnAgent2ViewModel>();
                }, () =>
                {
                    return true;
                });
            }
        }

        public override string GoogleAnalyticsTitle
        {
            get { return "Chat To An Agent"; }
        }
    }
}
