// Stand-in for the licence server: the licence checker and the key reactivation service. Both
// always refuse; no key passes them.
using System;
using System.Collections.Generic;
using Common.Tools.License;
using Monetization.Services.ReactivateKey;

namespace Stubs
{
    public class RefusingLicenseChecker : ILicenseChecker
    {
        public IList<string> CheckedKeys { get; } = new List<string>();

        public KeyValidationResult CheckKey(string key, bool checkOnline)
        {
            CheckedKeys.Add(key);
            return new KeyValidationResult(KeyValidationStatus.Invalid);
        }
    }

    public class RefusingReactivateKeyService : IReactivateKeyService
    {
        public IList<KeyValidationResult> Results { get; } = new List<KeyValidationResult>();

        public void HandleKeyValidationResult(KeyValidationResult keyValidationResult)
        {
            Results.Add(keyValidationResult);
        }

        public bool TryReactivateKey(string key)
        {
            Console.WriteLine("reactivation of " + key + " refused");
            return false;
        }
    }
}
