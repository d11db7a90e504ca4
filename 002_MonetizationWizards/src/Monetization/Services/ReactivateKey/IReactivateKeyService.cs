/*
 * Contract for handling a key validation result and for trying to reactivate a key.
 */
using Common.Tools.License;

namespace Monetization.Services.ReactivateKey
{
    public interface IReactivateKeyService
    {
        void HandleKeyValidationResult(KeyValidationResult keyValidationResult);

        bool TryReactivateKey(string key);
    }
}
