/*
 * The outcome of checking a license key, held as a status.
 */
namespace Common.Tools.License
{
    public enum KeyValidationStatus
    {
        Valid,
        Invalid,
    }

    public class KeyValidationResult
    {
        public KeyValidationStatus Status { get; private set; }

        /// <summary>
        /// Any status other than Valid reads as not valid.
        /// </summary>
        public bool IsValid => Status == KeyValidationStatus.Valid;

        public KeyValidationResult(KeyValidationStatus status)
        {
            Status = status;
        }
    }
}
