/*
 * Forces a garbage collection and blocks until pending finalizers have run.
 */
using System;

namespace CommonHelpers
{
	//##################################################################################################

	public static
	class HGC
	{
		public static
		void CollectAndWait()
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
	}

	//##################################################################################################

} // namespace CommonHelpers
