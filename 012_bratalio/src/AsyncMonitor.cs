using System;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace bratalio {
	public class AsyncMonitor {

		readonly SemaphoreSlim m_semaphore=new SemaphoreSlim(1,1);
		readonly AsyncLocal<DataAL> m_dataAL=new AsyncLocal<DataAL>();
		
		/// <summary>
		/// Indicates that the monitor is captured by any context
		/// </summary>
		[volatile_access]
		public bool IsCaptured {
			get {
				// Shows whether any context holds the semaphore at this moment; it can change
				// right after the read.
				return 0==m_semaphore.CurrentCount;
			}
		}

		/// <summary>
		/// Indicates task-owned exclusive capture by caller
		/// </summary>
		/// <remarks>
		/// async local value
		/// </remarks>
		[async_local]
		public bool IsOwned {
			// Ownership follows the async flow, so child tasks started after entering also see it
			// as owned.
			get { var data=m_dataAL.Value; return data!=null && data.OwnedCount>0; }
		}

		/// <summary>
		/// Number of nested captures owned by the calling context
		/// </summary>
		[async_local]
		public int OwnedCount {
			get { var data=m_dataAL.Value; return data!=null ? data.OwnedCount : 0; }
		}

		/// <summary>
		/// initializes the monitor async local value of the calling context;
		/// it should be called before entering so that the ownership is visible to the caller after an await.
		/// return value is false when initialization was already done otherwise it is true
		/// </summary>
		[async_local] public bool InitializeAL() {
			if (m_dataAL.Value!=null) { return false; }
			// A value set inside an async method does not flow back to its caller, which is why
			// callers should invoke this first.
			m_dataAL.Value=new DataAL();
			return true;
		}
		
		/// <summary>
		/// Enters the monitor; returns false when the calling context already owned it
		/// </summary>
		public async ValueTask<bool> Enter_A() {
		  InitializeAL();
		  var data=m_dataAL.Value;
		  // A reentrant entry returns false and does not wait on the semaphore; Exit still has to
		  // be called once for each entry.
		  if (data.OwnedCount>0) { data.OwnedCount++; return false; }	// already bound in a task
		  await m_semaphore.WaitAsync();
		  // If the data was created inside this async call instead of by the caller, the count is
		  // visible only below this call.
		  data.OwnedCount=1;
		  return true;
		}
		
		/// <summary>
		/// Tries to enter the monitor within the timeout
		/// </summary>
		/// <returns>true when entered, false when the calling context already owned it, null when the timeout expired</returns>
		public async ValueTask<bool?> TryEnter_A(int millisecondTimeout) {
			InitializeAL();
			var data=m_dataAL.Value;
			if (data.OwnedCount>0) { data.OwnedCount++; return false; }	// already bound in a task
			// With a timeout of -1 this waits forever, and with 0 it is a single try.
			if (!await m_semaphore.WaitAsync(millisecondTimeout)) { return null; }
			data.OwnedCount=1;
			return true; 
		}
		
		/// <summary>
		/// Exits the monitor owned by the calling context
		/// </summary>
		public bool Exit() {
			var data=m_dataAL.Value;
			if (data==null || 0==data.OwnedCount) {
			  throw new SynchronizationLockException("The monitor is not owned by the calling context.");
			}
			// The semaphore is released only when the outermost entry exits.
			if (--data.OwnedCount==0) { m_semaphore.Release(); }
			return true;
		}

		/// <summary>
		/// Exits if the calling context is owned otherwise returns false
		/// </summary>
		public bool ExitIfOwned() {
			return IsOwned ? Exit() : false;
		}
		
		private class DataAL {
			public int OwnedCount;
		}
	}	
}
