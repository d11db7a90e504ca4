using Common.Tools.License;

namespace Monetization.Packs
{
    /// <summary>
    /// A pack whose license is read through GetLicense and set through Activate.
    /// </summary>
    public interface IPack
    {
        bool IsInstalled { get; }

        ILicense GetLicense();

        void Activate(string key);
    }
}
