/*
 * Helpers over System.Threading.Monitor for two threads that hand turns back and forth. Wait
 * releases the lock until another thread pulses, then reacquires it before returning. A pulse sent
 * while no thread is waiting is lost. The Lock-prefixed methods Enter without a matching Exit, so
 * the caller still holds the lock afterwards.
 */
using System.Threading;
using System.Runtime.CompilerServices;

namespace bratalio {
	public static class monitor {
		public static void PulseAndWait(object obj) {
		  lock(obj) {
		  	System.Threading.Monitor.Pulse(obj);
		  	System.Threading.Monitor.Wait(obj);
		  }
		}
		public static void WaitAndPulse(object obj) {
		  lock(obj) {
		  	System.Threading.Monitor.Wait(obj);
		  	System.Threading.Monitor.Pulse(obj);
		  }
		}
		public static void PulseWaitAndPulse(object obj) {
		  lock(obj) {
		  	System.Threading.Monitor.Pulse(obj);
		  	System.Threading.Monitor.Wait(obj);
		  	System.Threading.Monitor.Pulse(obj);
		  }
		}
		public static void LockWait(object obj) {
		  System.Threading.Monitor.Enter(obj);
		  System.Threading.Monitor.Wait(obj);		  
		}
		public static void LockPulse(object obj) {
		  System.Threading.Monitor.Enter(obj);
		  System.Threading.Monitor.Pulse(obj);		    
		}
		public static void LockPulseAndWait(object obj) {
		  LockPulse(obj);
		  LockWait(obj);
		}
	}

}
