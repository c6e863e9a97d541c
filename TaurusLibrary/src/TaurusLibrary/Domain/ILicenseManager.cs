namespace TaurusLibrary.Domain
{
    /// <summary>The licences the unit grants Taurus, as LicenseManager works them out.</summary>
    public interface ILicenseManager
    {
        bool IsGea { get; }
        bool HasGeaCode { get; }
        bool HasTaurus { get; }
        bool HasDeLaval { get; }
        bool HasExternalList { get; }
        bool HasFeeding { get; }
        bool HasMilking { get; }
        bool HasFeedInParlour { get; }
        void TrySetGea(string geaCode);
    }
}
