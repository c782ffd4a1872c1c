/*
 * Shows the SIM cards in a multi-SIM group and lets the user choose which number is primary. Start
 * runs two loads in order: the primary options fill the SelectPrimarySim drop-down and
 * PrimarySimCard, then the group info fills SecondarySimCards. Each load raises MultiSIMLoaded and
 * recomputes HasSecondarySims. Each load catches its own errors, so a failed primary load still
 * lets the secondary load run. SetPrimarySimCard validates the choice, sends it to the manager and
 * updates PrimarySimCard in place.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using MvvmCross.Core.ViewModels;
using ZentaNo.Exceptions;
using ZentaNo.Managers;
using ZentaNo.Models;

namespace ZentaNo.ViewModels
{
    public class ManageMultiSIMViewModel : MyProductsBaseViewModel
    {
        public override string GoogleAnalyticsTitle { get { return "Manage Multi-SIM | Manage"; } }
        protected ICommandCentreManager CommandCentreManager { get; private set; }

        /// <summary>
        /// Starts as an empty collection so the primary loader can Add to it directly; items are
        /// appended, not replaced.
        /// </summary>
        private ObservableCollection<DropDownItem> _selectPrimarySim = new ObservableCollection<DropDownItem>();

        public ManageMultiSIMViewModel(ICommandCentreManager commandCentreManager)
        {
            CommandCentreManager = commandCentreManager;
            this.Title = "Manage Multi-SIM";
        }

        /// <summary>
        /// Both loaders catch every exception themselves, so the busy flag is cleared after both
        /// have run, whether or not they succeeded.
        /// </summary>
        public override async void Start()
        {
            IsBusy = true;
            await LoadMultiSimPrimaryOptionsAsync();
            await LoadMultiSimSecondaryOptionsAsync();
            IsBusy = false;
        }

        #region EVENTS
        /// <summary>
        /// Raised once by each loader, so a full Start raises it twice.
        /// </summary>
        public event EventHandler MultiSIMLoaded;
        #endregion

        #region PROPERTIES

        private ObservableCollection<MultiSimCardModel> _secondarySimCards;
        public ObservableCollection<MultiSimCardModel> SecondarySimCards
        {
            get { return _secondarySimCards; }
            set { SetProperty(ref _secondarySimCards, value); }
        }

        private MultiSimCardModel _primarySimCard;
        public MultiSimCardModel PrimarySimCard
        {
            get { return _primarySimCard; }
            set { SetProperty(ref _primarySimCard, value); }
        }

        public ObservableCollection<DropDownItem> SelectPrimarySim
        {
            get { return _selectPrimarySim; }
            set { SetProperty(ref _selectPrimarySim, value); }
        }

        private DropDownItem _selectedPrimarySim;
        public DropDownItem SelectedPrimarySim
        {
            get { return _selectedPrimarySim; }
            set { SetProperty(ref _selectedPrimarySim, value); }
        }

        private bool _hasSecondarySims;
        public bool HasSecondarySims
        {
            get { return _hasSecondarySims; }
            set { SetProperty(ref _hasSecondarySims, value); }
        }

        #endregion
        #region METHODS

        private async Task LoadMultiSimPrimaryOptionsAsync()
        {
            try
            {
                // Awaiting WhenAll on this single task is the same as awaiting the task, so
                // reading Result afterwards does not block.
                var simPrimaryOptionsAwaitable = CommandCentreManager.GetMultiSimPrimaryOptionsAsync(this.PlanNumber, this.GetType().Name);
                await Task.WhenAll(simPrimaryOptionsAwaitable);
                foreach (var item in simPrimaryOptionsAwaitable.Result)
                {
                    // Count is read before Add, so ids run 0, 1, 2 for three numbers. Title and
                    // Tag both hold the MSISDN.
                    this.SelectPrimarySim.Add(new DropDownItem
                    {
                        Id = SelectPrimarySim.Count,
                        Title = item.Msisdn,
                        Tag = item.Msisdn
                    });
                }

                // The first option flagged IsPrimary becomes the primary card, or null if none is
                // flagged.
                PrimarySimCard = simPrimaryOptionsAwaitable.Result.FirstOrDefault(p => p.IsPrimary);

                MultiSIMLoaded?.Invoke(this, EventArgs.Empty);

                // During Start this runs before the secondary loader fills SecondarySimCards; that
                // loader recomputes the flag afterwards.
                HasSecondarySims = !SecondarySimCards.IsNullOrEmpty();
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                ShowWebServiceErrorModalPopup(ex);
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
            }
        }

        private async Task LoadMultiSimSecondaryOptionsAsync()
        {
            try
            {
                var simGroupInforAwaitable = CommandCentreManager.GetMultiSimGroupInfoAsync(this.PlanNumber, this.GetType().Name);
                await Task.WhenAll(simGroupInforAwaitable);
                // Secondary cards are all group members not flagged as primary; this replaces the
                // collection rather than adding to it.
                SecondarySimCards = new ObservableCollection<MultiSimCardModel>(simGroupInforAwaitable.Result.Where(p => !p.IsPrimary));

                MultiSIMLoaded?.Invoke(this, EventArgs.Empty);

                HasSecondarySims = !SecondarySimCards.IsNullOrEmpty();
            }
            catch (NotConnectedException)
            {
                ShowNotConnectedModalPopup();
            }
            catch (NotLoggedInException)
            {
                LoginSessionExpiredCommand.Execute();
            }
            catch (WebServiceException ex)
            {
                ShowWebServiceErrorModalPopup(ex);
            }
            catch (Exception ex)
            {
                ShowGenericErrorModalPopup(ex);
            }
        }
        #endregion

        #region COMMANDS
        private IMvxAsyncCommand _setPrimarySimCard;
        public IMvxAsyncCommand SetPrimarySimCard
        {
            get
            {
                return _setPrimarySimCard ?? (_setPrimarySimCard = new MvxAsyncCommand(async () =>
                {
                    try
                    {
                        // Validation runs before the busy flag is set, so an invalid choice leaves
                        // the screen idle.
                        var validToContinue = Validate();
                        if (validToContinue)
                        {
                            IsBusy = true;
                            // ConfigureAwait(false) lets the rest of this method resume off the UI
                            // thread, which is why the popup below goes through
                            // InvokeOnMainThread. The chosen MSISDN is sent from the item's Title.
                            await CommandCentreManager.SetMultiSimPrimaryAsync(PlanNumber, SelectedPrimarySim.Title, this.CustomerId, this.GetType().Name).ConfigureAwait(false);
                            // The primary card is rebuilt locally from the selection instead of
                            // being reloaded, with the MSISDN used as both PlanName and Msisdn.
                            PrimarySimCard = new MultiSimCardModel { IsPrimary = true, PlanName = SelectedPrimarySim.Title, Msisdn = SelectedPrimarySim.Title };
                            InvokeOnMainThread(() => ShowModalPopup("Success", "Primary SIM card updated to " + this.PlanNumber));
                        }
                    }
                    catch (NotConnectedException)
                    {
                        ShowNotConnectedModalPopup();
                    }
                    catch (NotLoggedInException)
                    {
                        LoginSessionExpiredCommand.Execute();
                    }
                    catch (WebServiceException ex)
                    {
                        ShowWebServiceErrorModalPopup(ex);
                    }
                    catch (Exception ex)
                    {
                        ShowGenericErrorModalPopup(ex);
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                }));
            }
        }

        private IMvxCommand _closeCommand;
        public IMvxCommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new MvxCommand(() => Close(this))); }
        }
        #endregion

        /// <summary>
        /// The selection must exist and its Id must differ from DropDownItem.DEFAULT_VALUE_ID. The
        /// loader assigns ids counting up from 0.
        /// </summary>
        protected override void ConfigureValidation()
        {
            Validator.AddRule(() => SelectedPrimarySim,
                () => MvvmValidation.RuleResult.Assert(SelectedPrimarySim != null && SelectedPrimarySim.Id != DropDownItem.DEFAULT_VALUE_ID, "Please select a primary SIM number."));
        }
    }
}
