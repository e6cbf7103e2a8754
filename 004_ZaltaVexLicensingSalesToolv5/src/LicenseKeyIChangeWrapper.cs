/*
 * Adapts a LicenseKey to IDataChange so the collection mapper can show it in a grid; the wrapper
 * always reports itself as read-only, and MakeReadOnly does nothing.
 */
using Elrora.Shared;
using ZaltaVex.Licensing.Management.v5;

namespace ZaltaVex.Licensing.SalesTool.v5
{
	public class LicenseKeyIChangeWrapper : IDataChange
	{
	    readonly LicenseKey _licenseKey;

	    public LicenseKeyIChangeWrapper(LicenseKey licenseKey)
	    {
	        _licenseKey = licenseKey;
	    }

	    #region IDataChange Members

	    public object RealObject
	    {
            get { return _licenseKey; }
	    }

	    public bool IsReadOnly
	    {
            get { return true; }
	    }

        public LicenseKey LicenseKey
        {
            get { return _licenseKey; }
        }

	    public event DataChangeEventHandler Changed;

	    public void MakeReadOnly() { }

	    #endregion
	}
}
