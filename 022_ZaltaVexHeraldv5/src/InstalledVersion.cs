/*
 * Holds a product ID, its installed version and an optional install date.
 */
using System;

namespace ZaltaVex.Herald.v5
{
	public class InstalledVersion
	{
		public string ProductID { get; set; }
		public Version Version { get; set; }
		public DateTime? InstallDate { get; set; }
	}
}
