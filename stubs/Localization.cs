// Stand-in for the maker's ClrLib localization interface, which can't be had; the caller hands in an
// implementation.
namespace ClrLib.Localization
{
    public interface ILocalizationWrapper
    {
        string Localize(string sKey);
    }
}
