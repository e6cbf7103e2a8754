/*
 * A static, non-instantiable front for the ZaltaVex.AppDom string resources. Each method forwards
 * to one shared StaticResources instance and passes true as the second argument.
 */
using System.Text;
using System.Resources;
using Elrora.Shared;
using System.Windows.Forms;

internal class SR
{
	private SR()
	{}
	
	public static string GetString( string name, params object[] args )
	{ return _sr.GetString( name, true, args ); }

	public static void LocalizeObject(object root, bool includeChildren, params object[] args)
	{ _sr.LocalizeObject(root, true, includeChildren, args); }
	
	public static void LocalizeControl(Control root, bool includeChildren, params object[] args)
	{ _sr.LocalizeControl(root, true, includeChildren, args); }

	private static StaticResources _sr = new StaticResources("ZaltaVex.AppDom");
}
