/*
 * STAND-IN part of the Windows shell's link object (see ShellLinkInterfaces.cs): the object that
 * Ole32.CoCreateInstance(CLSID_ShellLink) hands out. One reference-counted object with three COM
 * interface pointers (IShellLinkW, IPersistFile, IShellLinkDataList) whose function tables hold only
 * the members the code calls; its data is a ShellLinkFile, loaded from and saved to .lnk files.
 * Own code.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

namespace CommonHelpers
{
	/// <summary>
	/// Serves the shell link object that Ole32.CoCreateInstance creates, backed by a ShellLinkFile.
	/// One native block holds three function-table pointers, one per interface, plus a GCHandle to
	/// the managed object. An interface pointer is the address of one of those fields, so From
	/// steps back by the slot index to reach the block and the object. Each unmanaged entry point
	/// resolves its object this way, forwards to the instance method and turns an exception into an
	/// HRESULT. Create hands out the first reference; the Release that brings the count to zero
	/// frees the handle and the block.
	/// </summary>
	internal sealed unsafe class ShellLinkObject
	{
		#region Native identity

		/// <summary>The object's native block: one function-table pointer per interface (the interface pointers point at these), and the handle of the object.</summary>
		private struct Native
		{
			public void** ShellLinkVtbl;
			public void** PersistFileVtbl;
			public void** DataListVtbl;
			public IntPtr Handle;
		}

		private const int ShellLinkSlot = 0, PersistFileSlot = 1, DataListSlot = 2;

		private static readonly void** ShellLinkVtbl = CreateShellLinkVtbl();
		private static readonly void** PersistFileVtbl = CreatePersistFileVtbl();
		private static readonly void** DataListVtbl = CreateDataListVtbl();

		private readonly Native* _Native_;
		private int _RefCount_;
		private ShellLinkFile _Link_ = new ShellLinkFile();
		private string _CurrentFile_;

		/// <summary>Creates an object and hands out the asked interface (with one reference), or frees it again.</summary>
		public static int Create(Guid* riid, void** ppv)
		{
			var link = new ShellLinkObject();
			int hResult = link.QueryInterface(riid, ppv);
			if (hResult < 0) link.Destroy();
			return hResult;
		}

		private ShellLinkObject()
		{
			_Native_ = (Native*)NativeMemory.AllocZeroed((nuint)sizeof(Native));
			_Native_->ShellLinkVtbl = ShellLinkVtbl;
			_Native_->PersistFileVtbl = PersistFileVtbl;
			_Native_->DataListVtbl = DataListVtbl;
			_Native_->Handle = GCHandle.ToIntPtr(GCHandle.Alloc(this));
		}

		private void Destroy()
		{
			GCHandle.FromIntPtr(_Native_->Handle).Free();
			NativeMemory.Free(_Native_);
		}

		private static ShellLinkObject From(void* pInterface, int slot)
		{
			Native* native = (Native*)((void**)pInterface - slot);
			return (ShellLinkObject)GCHandle.FromIntPtr(native->Handle).Target;
		}

		#endregion

		#region IUnknown

		private int QueryInterface(Guid* riid, void** ppv)
		{
			if (ppv == null) return ShellLinkApi.E_POINTER;
			*ppv = null;
			if (riid == null) return ShellLinkApi.E_INVALIDARG;

			Guid iid = *riid;
			// Only IUnknown, IShellLinkW, IPersistFile and IShellLinkDataList are answered; any
			// other identifier gets E_NOINTERFACE. The Windows shell link also hands out
			// IShellLinkA and IPersistStream, among others.
			if (iid == ShellLinkApi.IID_IUnknown || iid == ShellLinkApi.IID_IShellLinkW) *ppv = &_Native_->ShellLinkVtbl;
			else if (iid == ShellLinkApi.IID_IPersistFile) *ppv = &_Native_->PersistFileVtbl;
			else if (iid == ShellLinkApi.IID_IShellLinkDataList) *ppv = &_Native_->DataListVtbl;
			else return ShellLinkApi.E_NOINTERFACE;
			AddRef();
			return ShellLinkApi.S_OK;
		}

		private uint AddRef() => (uint)Interlocked.Increment(ref _RefCount_);

		private uint Release()
		{
			int count = Interlocked.Decrement(ref _RefCount_);
			if (count == 0) Destroy();
			return (uint)count;
		}

		#endregion

		#region IShellLinkW

		/// <summary>The find data (pfd) is not filled; the code passes none.</summary>
		private int GetPath(char* pszFile, int cch, uint fFlags)
		{
			string path = _Link_.GetTargetPath((fFlags & ShellLinkApi.SLGP_RAWPATH) != 0);
			int hResult = CopyOut(path, pszFile, cch);
			return hResult < 0 ? hResult : path.Length == 0 ? ShellLinkApi.S_FALSE : ShellLinkApi.S_OK;
		}

		private int SetPath(char* pszFile)
		{
			string path;
			int hResult = CopyIn(pszFile, out path);
			if (hResult >= 0) _Link_.SetTargetPath(path);
			return hResult;
		}

		private int GetIDList(void** ppidl)
		{
			if (ppidl == null) return ShellLinkApi.E_POINTER;
			*ppidl = null;
			byte[] idList = _Link_.IDList;
			if (idList == null) return ShellLinkApi.S_FALSE;
			void* pidl = (void*)Marshal.AllocCoTaskMem(idList.Length);
			new ReadOnlySpan<byte>(idList).CopyTo(new Span<byte>(pidl, idList.Length));
			*ppidl = pidl;
			return ShellLinkApi.S_OK;
		}

		private int SetIDList(void* pidl)
		{
			if (pidl == null) return ShellLinkApi.E_INVALIDARG;
			// The list runs item by item (each led by its size) to a zero size, which belongs to it.
			int length = 0;
			for (ushort itemSize; (itemSize = *(ushort*)((byte*)pidl + length)) != 0; length += itemSize) { }
			length += 2;
			_Link_.SetTargetIDList(new ReadOnlySpan<byte>(pidl, length).ToArray());
			return ShellLinkApi.S_OK;
		}

		private int GetDescription(char* psz, int cch) => CopyOut(_Link_.Description, psz, cch);
		private int SetDescription(char* psz) { int hr = CopyIn(psz, out string s); if (hr >= 0) _Link_.Description = s; return hr; }
		private int GetWorkingDirectory(char* psz, int cch) => CopyOut(_Link_.WorkingDirectory, psz, cch);
		private int SetWorkingDirectory(char* psz) { int hr = CopyIn(psz, out string s); if (hr >= 0) _Link_.WorkingDirectory = s; return hr; }
		private int GetArguments(char* psz, int cch) => CopyOut(_Link_.Arguments, psz, cch);
		private int SetArguments(char* psz) { int hr = CopyIn(psz, out string s); if (hr >= 0) _Link_.Arguments = s; return hr; }

		private int GetHotkey(ushort* pwHotkey)
		{
			if (pwHotkey == null) return ShellLinkApi.E_POINTER;
			*pwHotkey = _Link_.HotKey;
			return ShellLinkApi.S_OK;
		}

		private int SetHotkey(ushort wHotkey) { _Link_.HotKey = wHotkey; return ShellLinkApi.S_OK; }

		private int GetShowCmd(int* piShowCmd)
		{
			if (piShowCmd == null) return ShellLinkApi.E_POINTER;
			*piShowCmd = _Link_.ShowCommand;
			return ShellLinkApi.S_OK;
		}

		private int SetShowCmd(int iShowCmd) { _Link_.ShowCommand = iShowCmd; return ShellLinkApi.S_OK; }

		private int GetIconLocation(char* pszIconPath, int cch, int* piIcon)
		{
			if (piIcon == null) return ShellLinkApi.E_POINTER;
			*piIcon = _Link_.IconIndex;
			return CopyOut(_Link_.IconLocation, pszIconPath, cch);
		}

		private int SetIconLocation(char* pszIconPath, int iIcon)
		{
			int hResult = CopyIn(pszIconPath, out string path);
			if (hResult >= 0) _Link_.SetIconLocation(path, iIcon);
			return hResult;
		}

		/// <summary>Copies a value into a caller's buffer of cch characters, cut to fit, NUL-terminated.</summary>
		private static int CopyOut(string value, char* buffer, int cch)
		{
			if (buffer == null || cch <= 0) return ShellLinkApi.E_INVALIDARG;
			value ??= "";
			int length = Math.Min(value.Length, cch - 1);
			value.AsSpan(0, length).CopyTo(new Span<char>(buffer, length));
			buffer[length] = '\0';
			return ShellLinkApi.S_OK;
		}

		/// <summary>Takes a NUL-terminated value; the layout holds at most 65535 characters.</summary>
		private static int CopyIn(char* psz, out string value)
		{
			value = null;
			if (psz == null) return ShellLinkApi.E_INVALIDARG;
			value = new string(psz);
			return value.Length > ushort.MaxValue ? ShellLinkApi.E_INVALIDARG : ShellLinkApi.S_OK;
		}

		#endregion

		#region IPersistFile

		private int Load(char* pszFileName, uint dwMode)
		{
			if (pszFileName == null) return ShellLinkApi.E_INVALIDARG;
			string fileName = new string(pszFileName);
			_Link_ = ShellLinkFile.Read(File.ReadAllBytes(fileName));
			_CurrentFile_ = fileName;
			return ShellLinkApi.S_OK;
		}

		/// <summary>A null name saves to the current file (the one loaded or remembered).</summary>
		private int Save(char* pszFileName, int fRemember)
		{
			string fileName = pszFileName != null ? new string(pszFileName) : _CurrentFile_;
			if (fileName == null) return ShellLinkApi.E_INVALIDARG;
			File.WriteAllBytes(fileName, _Link_.Write());
			if (fRemember != 0) _CurrentFile_ = fileName;
			return ShellLinkApi.S_OK;
		}

		#endregion

		#region IShellLinkDataList

		private int GetFlags(uint* pdwFlags)
		{
			if (pdwFlags == null) return ShellLinkApi.E_POINTER;
			*pdwFlags = _Link_.LinkFlags;
			return ShellLinkApi.S_OK;
		}

		private int SetFlags(uint dwFlags) { _Link_.LinkFlags = dwFlags; return ShellLinkApi.S_OK; }

		#endregion

		#region Function tables and entry points

		private static int HResultOf(Exception e)
		{
			switch (e)
			{
				case FileNotFoundException _:        return ShellLinkApi.HR_FILE_NOT_FOUND;
				case DirectoryNotFoundException _:   return ShellLinkApi.HR_PATH_NOT_FOUND;
				case UnauthorizedAccessException _:  return ShellLinkApi.HR_ACCESS_DENIED;
				case InvalidDataException _:         return ShellLinkApi.HR_BAD_FORMAT;
				case OutOfMemoryException _:         return ShellLinkApi.E_OUTOFMEMORY;
				case ArgumentException _:            return ShellLinkApi.E_INVALIDARG;
				case IOException _ when e.HResult < 0: return e.HResult;
				default:                             return ShellLinkApi.E_FAIL;
			}
		}

		private static void** CreateShellLinkVtbl()
		{
			// Slots 18 and 19 (SetRelativePath and Resolve) stay null, so a call through them
			// jumps to a null pointer; the Windows shell link implements both.
			void** vtbl = (void**)NativeMemory.AllocZeroed(21, (nuint)sizeof(void*));
			vtbl[0]  = (delegate* unmanaged[Stdcall]<void*, Guid*, void**, int>)&SL_QueryInterface;
			vtbl[1]  = (delegate* unmanaged[Stdcall]<void*, uint>)&SL_AddRef;
			vtbl[2]  = (delegate* unmanaged[Stdcall]<void*, uint>)&SL_Release;
			vtbl[3]  = (delegate* unmanaged[Stdcall]<void*, char*, int, void*, uint, int>)&SL_GetPath;
			vtbl[4]  = (delegate* unmanaged[Stdcall]<void*, void**, int>)&SL_GetIDList;
			vtbl[5]  = (delegate* unmanaged[Stdcall]<void*, void*, int>)&SL_SetIDList;
			vtbl[6]  = (delegate* unmanaged[Stdcall]<void*, char*, int, int>)&SL_GetDescription;
			vtbl[7]  = (delegate* unmanaged[Stdcall]<void*, char*, int>)&SL_SetDescription;
			vtbl[8]  = (delegate* unmanaged[Stdcall]<void*, char*, int, int>)&SL_GetWorkingDirectory;
			vtbl[9]  = (delegate* unmanaged[Stdcall]<void*, char*, int>)&SL_SetWorkingDirectory;
			vtbl[10] = (delegate* unmanaged[Stdcall]<void*, char*, int, int>)&SL_GetArguments;
			vtbl[11] = (delegate* unmanaged[Stdcall]<void*, char*, int>)&SL_SetArguments;
			vtbl[12] = (delegate* unmanaged[Stdcall]<void*, ushort*, int>)&SL_GetHotkey;
			vtbl[13] = (delegate* unmanaged[Stdcall]<void*, ushort, int>)&SL_SetHotkey;
			vtbl[14] = (delegate* unmanaged[Stdcall]<void*, int*, int>)&SL_GetShowCmd;
			vtbl[15] = (delegate* unmanaged[Stdcall]<void*, int, int>)&SL_SetShowCmd;
			vtbl[16] = (delegate* unmanaged[Stdcall]<void*, char*, int, int*, int>)&SL_GetIconLocation;
			vtbl[17] = (delegate* unmanaged[Stdcall]<void*, char*, int, int>)&SL_SetIconLocation;
			vtbl[20] = (delegate* unmanaged[Stdcall]<void*, char*, int>)&SL_SetPath;
			return vtbl;
		}

		private static void** CreatePersistFileVtbl()
		{
			// Slots 3, 4, 7 and 8 (GetClassID, IsDirty, SaveCompleted and GetCurFile) stay null,
			// so calling them jumps to a null pointer, unlike the Windows shell link, which
			// implements them.
			void** vtbl = (void**)NativeMemory.AllocZeroed(9, (nuint)sizeof(void*));
			vtbl[0] = (delegate* unmanaged[Stdcall]<void*, Guid*, void**, int>)&PF_QueryInterface;
			vtbl[1] = (delegate* unmanaged[Stdcall]<void*, uint>)&PF_AddRef;
			vtbl[2] = (delegate* unmanaged[Stdcall]<void*, uint>)&PF_Release;
			vtbl[5] = (delegate* unmanaged[Stdcall]<void*, char*, uint, int>)&PF_Load;
			vtbl[6] = (delegate* unmanaged[Stdcall]<void*, char*, int, int>)&PF_Save;
			return vtbl;
		}

		private static void** CreateDataListVtbl()
		{
			// Slots 3 to 5 (AddDataBlock, CopyDataBlock and RemoveDataBlock) stay null, so calling
			// them jumps to a null pointer; on Windows these members work with the link's extra
			// data blocks.
			void** vtbl = (void**)NativeMemory.AllocZeroed(8, (nuint)sizeof(void*));
			vtbl[0] = (delegate* unmanaged[Stdcall]<void*, Guid*, void**, int>)&DL_QueryInterface;
			vtbl[1] = (delegate* unmanaged[Stdcall]<void*, uint>)&DL_AddRef;
			vtbl[2] = (delegate* unmanaged[Stdcall]<void*, uint>)&DL_Release;
			vtbl[6] = (delegate* unmanaged[Stdcall]<void*, uint*, int>)&DL_GetFlags;
			vtbl[7] = (delegate* unmanaged[Stdcall]<void*, uint, int>)&DL_SetFlags;
			return vtbl;
		}

		// Entry points: no exception may leave them, so each failure becomes its HRESULT.

		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_QueryInterface(void* p, Guid* riid, void** ppv) { try { return From(p, ShellLinkSlot).QueryInterface(riid, ppv); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static uint SL_AddRef(void* p) => From(p, ShellLinkSlot).AddRef();
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static uint SL_Release(void* p) => From(p, ShellLinkSlot).Release();
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_GetPath(void* p, char* psz, int cch, void* pfd, uint flags) { try { return From(p, ShellLinkSlot).GetPath(psz, cch, flags); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_GetIDList(void* p, void** ppidl) { try { return From(p, ShellLinkSlot).GetIDList(ppidl); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_SetIDList(void* p, void* pidl) { try { return From(p, ShellLinkSlot).SetIDList(pidl); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_GetDescription(void* p, char* psz, int cch) { try { return From(p, ShellLinkSlot).GetDescription(psz, cch); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_SetDescription(void* p, char* psz) { try { return From(p, ShellLinkSlot).SetDescription(psz); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_GetWorkingDirectory(void* p, char* psz, int cch) { try { return From(p, ShellLinkSlot).GetWorkingDirectory(psz, cch); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_SetWorkingDirectory(void* p, char* psz) { try { return From(p, ShellLinkSlot).SetWorkingDirectory(psz); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_GetArguments(void* p, char* psz, int cch) { try { return From(p, ShellLinkSlot).GetArguments(psz, cch); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_SetArguments(void* p, char* psz) { try { return From(p, ShellLinkSlot).SetArguments(psz); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_GetHotkey(void* p, ushort* pw) { try { return From(p, ShellLinkSlot).GetHotkey(pw); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_SetHotkey(void* p, ushort w) { try { return From(p, ShellLinkSlot).SetHotkey(w); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_GetShowCmd(void* p, int* pi) { try { return From(p, ShellLinkSlot).GetShowCmd(pi); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_SetShowCmd(void* p, int i) { try { return From(p, ShellLinkSlot).SetShowCmd(i); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_GetIconLocation(void* p, char* psz, int cch, int* pi) { try { return From(p, ShellLinkSlot).GetIconLocation(psz, cch, pi); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_SetIconLocation(void* p, char* psz, int i) { try { return From(p, ShellLinkSlot).SetIconLocation(psz, i); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int SL_SetPath(void* p, char* psz) { try { return From(p, ShellLinkSlot).SetPath(psz); } catch (Exception e) { return HResultOf(e); } }

		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int PF_QueryInterface(void* p, Guid* riid, void** ppv) { try { return From(p, PersistFileSlot).QueryInterface(riid, ppv); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static uint PF_AddRef(void* p) => From(p, PersistFileSlot).AddRef();
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static uint PF_Release(void* p) => From(p, PersistFileSlot).Release();
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int PF_Load(void* p, char* psz, uint mode) { try { return From(p, PersistFileSlot).Load(psz, mode); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int PF_Save(void* p, char* psz, int remember) { try { return From(p, PersistFileSlot).Save(psz, remember); } catch (Exception e) { return HResultOf(e); } }

		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int DL_QueryInterface(void* p, Guid* riid, void** ppv) { try { return From(p, DataListSlot).QueryInterface(riid, ppv); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static uint DL_AddRef(void* p) => From(p, DataListSlot).AddRef();
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static uint DL_Release(void* p) => From(p, DataListSlot).Release();
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int DL_GetFlags(void* p, uint* pdw) { try { return From(p, DataListSlot).GetFlags(pdw); } catch (Exception e) { return HResultOf(e); } }
		[UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvStdcall) })]
		private static int DL_SetFlags(void* p, uint dw) { try { return From(p, DataListSlot).SetFlags(dw); } catch (Exception e) { return HResultOf(e); } }

		#endregion
	}
}
