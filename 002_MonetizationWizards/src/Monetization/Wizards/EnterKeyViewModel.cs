/*
 * Holds the state of the key entry window and passes its actions on to the enter key result
 * handler. Setting Key reports the change. A validation result applied afterwards sets the text
 * shown and decides whether Accept passes the key on. ShowInstalled sets the key directly without
 * reporting it.
 */
using Common.Tools.License;
using Monetization.ResultHandlers;
using Monetization.Services.TextProviders;

namespace Monetization.Wizards
{
    /// <summary>
    /// The key entry window. Every key typed is reported to be checked, and a key can be accepted
    /// only once its check has found it valid. In its installed form it shows the pack's key.
    /// </summary>
    public class EnterKeyViewModel
    {
        private readonly IEnterKeyResultHandler _enterKeyResultHandler;
        private readonly IKeyValidationTextProvider _keyValidationTextProvider;
        /// <summary>
        /// Null until the first result is applied, which keeps CanAccept false.
        /// </summary>
        private KeyValidationResult _keyValidationResult;
        private string _key;

        public bool IsEnabled { get; set; }

        public bool IsInstalled { get; private set; }

        public string ValidationText { get; private set; }

        /// <summary>
        /// Depends only on the last applied result. Setting Key does not clear that result, so this
        /// keeps its value until the next result arrives.
        /// </summary>
        public bool CanAccept => _keyValidationResult != null && _keyValidationResult.IsValid;

        public EnterKeyViewModel(
            IEnterKeyResultHandler enterKeyResultHandler,
            IKeyValidationTextProvider keyValidationTextProvider)
        {
            _enterKeyResultHandler = enterKeyResultHandler;
            _keyValidationTextProvider = keyValidationTextProvider;
            IsEnabled = true;
        }

        public string Key
        {
            get { return _key; }
            set
            {
                // The field is stored before the handler is told, so a handler that reads Key sees
                // the new value.
                _key = value;
                _enterKeyResultHandler.HandleKeyChanged(value);
            }
        }

        public void ApplyKeyValidationResult(KeyValidationResult keyValidationResult)
        {
            _keyValidationResult = keyValidationResult;
            ValidationText = _keyValidationTextProvider.GetText(keyValidationResult);
        }

        public void ShowInstalled(string key)
        {
            // Writes the field rather than the Key property, so HandleKeyChanged is not called.
            _key = key;
            IsInstalled = true;
        }

        public void Accept()
        {
            // When CanAccept is false, the call does nothing and shows no message.
            if (CanAccept)
            {
                _enterKeyResultHandler.HandleEnteredKeyAccept(_key);
            }
        }

        public void GetKey()
        {
            _enterKeyResultHandler.HandleGetKeyLink();
        }

        public void GetFreeKey()
        {
            _enterKeyResultHandler.HandleGetFreeKeyLink(_key);
        }

        public void ReactivateKey()
        {
            _enterKeyResultHandler.HandleReactivateKeyLink(_key);
        }

        public void Close()
        {
            _enterKeyResultHandler.HandleClose();
        }
    }
}
