/*
 * Contract for reporting that a given key was activated.
 */
namespace Monetization.Services
{
    public interface IKeyActivationStatisticsSender
    {
        void SendKeyActivation(string key);
    }
}
