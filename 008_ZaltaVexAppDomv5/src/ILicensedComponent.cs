/*
 * Contract for a component that returns its license information as a string.
 */
namespace ZaltaVex.AppDom.v5
{
    public interface ILicensedComponent
    {
        string GetLicenseInfo();
    }
}
