using System;
using Monetization.Services;

namespace Monetization.Wizards
{
    public enum RemoveBrandingPackPurchaseFormSource
    {
        FromMenu,
        FromOutputProperties,
        FromPopupNotification,
        FromAfterConversionPopup,
    }

    public interface IRemoveBrandingPackSellingWizard
    {
        event Action<RemoveBrandingPackPurchaseFormSource> Completed;

        void Start();
    }

    public interface IRemoveBrandingPackSellingWizardFactory
    {
        IRemoveBrandingPackSellingWizard CreateInstance(RemoveBrandingPackPurchaseFormSource purchaseFormSource);
    }

    /// <summary>
    /// Lets the host and tests reach the view models a wizard shows.
    /// </summary>
    public interface IPackSellingWizardSpy
    {
        IPackSaleUiServiceSpy PackSaleUiService { get; }
    }

    /// <summary>
    /// The wizard in which a customer who has paid enters the key.
    /// </summary>
    public interface IAlreadyHaveKeyWizard
    {
        event Action Completed;

        void Start();
    }

    public interface IAlreadyHaveKeyWizardFactory
    {
        IAlreadyHaveKeyWizard CreateInstance();
    }
}
