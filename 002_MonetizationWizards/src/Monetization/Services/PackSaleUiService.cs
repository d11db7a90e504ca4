/*
 * Drives the windows of a pack's selling wizard. It builds the offer, discount offer and key entry
 * view models in one step, then moves the single navigator between them and shows the success
 * dialog. InitializeViewModels has to run first: the view models and the success dialog's close
 * handler stay null until it does, and every method except CloseEnterKey uses one of them. The key
 * entry handler is also the handler told when the success dialog closes.
 */
using System;
using Common.DravotoDialogs;
using Common.Services;
using Common.Tools.License;
using Monetization.ResultHandlers;
using Monetization.Wizards;

namespace Monetization.Services
{
    public class PackSaleUiService : IPackSaleUiService, IPackSaleUiServiceSpy
    {
        private readonly PackViewModelsFactory _packViewModelsFactory;
        private readonly INavigator _navigator;
        private readonly INotifyDialogShower _notifyDialogShower;
        /// <summary>
        /// InitializeViewModels sets this to the key entry handler, and ShowSuccessDialog calls it
        /// once the dialog has returned.
        /// </summary>
        private ICloseHandler _successDialogCloseHandler;

        public OfferViewModel OfferViewModel { get; private set; }

        public DiscountOfferViewModel DiscountOfferViewModel { get; private set; }

        public EnterKeyViewModel EnterKeyViewModel { get; private set; }

        public PackSaleUiService(
            PackViewModelsFactory packViewModelsFactory,
            INavigator navigator,
            INotifyDialogShower notifyDialogShower)
        {
            _packViewModelsFactory = packViewModelsFactory;
            _navigator = navigator;
            _notifyDialogShower = notifyDialogShower;
        }

        /// <summary>
        /// Calling this again replaces all three view models with new ones, which drops any key or
        /// validation state held by the old key entry view model.
        /// </summary>
        public void InitializeViewModels(IOfferResultHandler offerResultHandler, IEnterKeyResultHandler enterKeyResultHandler)
        {
            OfferViewModel = _packViewModelsFactory.CreateOfferViewModel(offerResultHandler);
            DiscountOfferViewModel = _packViewModelsFactory.CreateDiscountOfferViewModel(offerResultHandler);
            EnterKeyViewModel = _packViewModelsFactory.CreateEnterKeyViewModel(enterKeyResultHandler);
            _successDialogCloseHandler = enterKeyResultHandler;
        }

        public void ShowOffer()
        {
            _navigator.NavigateTo(OfferViewModel);
        }

        public void ShowDiscountOffer()
        {
            _navigator.NavigateTo(DiscountOfferViewModel);
        }

        public void ShowEnterKey()
        {
            _navigator.NavigateTo(EnterKeyViewModel);
        }

        /// <summary>
        /// Disables key entry while the action runs. The finally block enables it again even if the
        /// action throws, so the window is not left disabled.
        /// </summary>
        public void ExecuteInDisabledKeyEnterContext(Action action)
        {
            EnterKeyViewModel.IsEnabled = false;
            try
            {
                action();
            }
            finally
            {
                EnterKeyViewModel.IsEnabled = true;
            }
        }

        public void ApplyKeyValidationResult(KeyValidationResult keyValidationResult)
        {
            EnterKeyViewModel.ApplyKeyValidationResult(keyValidationResult);
        }

        public void CloseEnterKey()
        {
            _navigator.Close();
        }

        /// <summary>
        /// The dialog is modal, so the close is reported once the user has dismissed it.
        /// </summary>
        public void ShowSuccessDialog()
        {
            _notifyDialogShower.Show(_packViewModelsFactory.PackFormsTextProvider.SuccessMessage);
            _successDialogCloseHandler.HandleClose();
        }

        public void ShowEnterKeyInstalled(string key)
        {
            // Marks the view model as installed with the key before navigating, so the window
            // opens in its installed form.
            EnterKeyViewModel.ShowInstalled(key);
            _navigator.NavigateTo(EnterKeyViewModel);
        }
    }
}
