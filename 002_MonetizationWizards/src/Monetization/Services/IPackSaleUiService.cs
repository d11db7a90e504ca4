using System;
using Common.Tools.License;
using Monetization.ResultHandlers;
using Monetization.Wizards;

namespace Monetization.Services
{
    /// <summary>
    /// The windows of a pack's selling wizard, as the wizard drives them.
    /// </summary>
    public interface IPackSaleUiService
    {
        void InitializeViewModels(IOfferResultHandler offerResultHandler, IEnterKeyResultHandler enterKeyResultHandler);

        void ShowOffer();

        void ShowDiscountOffer();

        void ShowEnterKey();

        void ExecuteInDisabledKeyEnterContext(Action action);

        void ApplyKeyValidationResult(KeyValidationResult keyValidationResult);

        void CloseEnterKey();

        void ShowSuccessDialog();

        void ShowEnterKeyInstalled(string key);
    }

    /// <summary>
    /// The view models the UI service shows.
    /// </summary>
    public interface IPackSaleUiServiceSpy
    {
        OfferViewModel OfferViewModel { get; }

        DiscountOfferViewModel DiscountOfferViewModel { get; }

        EnterKeyViewModel EnterKeyViewModel { get; }
    }
}
