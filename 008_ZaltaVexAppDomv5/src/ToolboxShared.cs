using System;

namespace ZaltaVex.AppDom.v5
{
	public static partial class Toolbox
	{
		/// <summary>Opens the address with the system's handler, as Elrora.Shared.Toolbox does.</summary>
		public static void OpenUrl(string url, bool throwOnError)
		{
			Elrora.Shared.Toolbox.OpenUrl(url, throwOnError);
		}

		/// <summary>Returns freed memory: collects garbage and runs the pending finalizers.</summary>
		public static void TrimMemory()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}
	}
}
