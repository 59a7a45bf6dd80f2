using System;
using System.Threading;
using static System.Threading.Interlocked;

namespace bratalio {
	public static class interlock {

		/// <summary>
		/// Atomically resets a reference into a null
		/// </summary>
		/// <returns>Previous value.</returns>
		[returns_previous] public static T Reset<T>([interlocked_access] ref T operand)
			where T: class { return Exchange(ref operand,null); }

		/// <returns>last known location `reside in &lt;reference type T&gt;` value</returns>
		public static T Read<T>([interlocked_access] ref T location) where T: class {
			// CompareExchange with null as both the new value and the comparand never changes the
			// location, but it gives an atomic read with a full fence.
			return CompareExchange(ref location,null,null);
		}
		/// <returns>last known location `reside in &lt;integer&gt;` value</returns>
		public static int Read([interlocked_access] ref int location) {
			// With 0 as both the new value and the comparand, the location is never changed.
			return CompareExchange(ref location,0,0);
		}

		public static bool ReplaceIfNull<T>([interlocked_access] ref T location,T subst)
			where T: class {
			return CompareReplace(ref location,subst,null);
		}

		public static bool CompareReplace<T>([interlocked_access] ref T location,
			T subst,T comparand) where T: class
		{
			// The exchange happened only when the value returned is the comparand; reference
			// equality is used, not Equals.
			return ReferenceEquals(comparand,CompareExchange(ref location,subst,comparand));
		}

		[returns_target] public static int Write([interlocked_access] ref int location,int value) {
			// The value passed in is returned, not the previous one.
			Exchange(ref location,value);
			return value;
		}

		[returns_target] public static long Write([interlocked_access] ref long location,long value) {
			Exchange(ref location,value);
			return value;
		}

		[returns_target] public static double Write([interlocked_access] ref double location,double value) {
			Exchange(ref location,value);
			return value;
		}

		[returns_target] public static float Write([interlocked_access] ref float location,float value) {
			Exchange(ref location,value);
			return value;
		}

		[returns_target] public static IntPtr Write([interlocked_access] ref IntPtr location,IntPtr value) {
			Exchange(ref location,value);
			return value;
		}

		/// <summary>
		/// Atomically writes a reference
		/// </summary>
		/// <returns>the written value</returns>
		[returns_target] public static T Write<T>([interlocked_access] ref T location,T value) where T: class {
			// The value passed in is returned, not the previous one.
			Exchange(ref location,value);
			return value; 
		}

		/// <summary>
		/// implements strict notnull assertion prior to the atomic write
		/// </summary>
		/// <returns>the written value</returns>
		[returns_target] public static T WriteN<T>([interlocked_access] ref T location,T value)
			where T: class { if (value!=null) {
			// A null value is rejected before the write, so the location is left unchanged.
			return Write(ref location,value);
		} else throw new ArgumentNullException(nameof(value)); }
	}
}
