using Monetization.Model;

namespace Monetization.ResultHandlers
{
    public interface ICloseHandler
    {
        void HandleClose();
    }

    /// <summary>
    /// What the offer and discount offer windows report.
    /// </summary>
    public interface IOfferResultHandler : ICloseHandler
    {
        void HandleAlreadyHaveKey();

        void HandlePayWithPayPal(IOffer offer);

        void HandlePayWithFastSpring(IOffer offer);
    }

    /// <summary>
    /// What the key entry window reports.
    /// </summary>
    public interface IEnterKeyResultHandler : ICloseHandler
    {
        void HandleKeyChanged(string key);

        void HandleEnteredKeyAccept(string key);

        void HandleGetKeyLink();

        void HandleReactivateKeyLink(string key);

        void HandleGetFreeKeyLink(string key);
    }
}
