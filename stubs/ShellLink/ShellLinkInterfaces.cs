/*
 * STAND-IN for the Windows shell's link object (CLSID_ShellLink behind IShellLinkW, IPersistFile and
 * IShellLinkDataList) and for the few ole32/shell32 entry points that CommonHelpers.CPP's
 * SysHelpers_ShellLinkProperties calls. The Windows shell can't be had on Linux; this replacement is
 * compiled into CommonHelpers.CPP and reads and writes real .lnk files in the shell-link binary layout
 * (ShellLinkFile.cs). This file holds the interface declarations: COM layout (a pointer to a table of
 * function pointers, slots in the order of the Windows SDK), with only the members the code calls.
 * Own code, written from the published interface and file layouts.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CommonHelpers
{
	/// <summary>IShellLinkW (slots 0..20 of the SDK order; only the called ones are declared).</summary>
	internal unsafe struct IShellLinkW
	{
		public void** lpVtbl;

		private IShellLinkW* This => (IShellLinkW*)Unsafe.AsPointer(ref this);

		public int QueryInterface(Guid* riid, void** ppvObject) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, Guid*, void**, int>)lpVtbl[0])(This, riid, ppvObject);
		public uint Release() => ((delegate* unmanaged[Stdcall]<IShellLinkW*, uint>)lpVtbl[2])(This);
		public int GetPath(char* pszFile, int cch, void* pfd, uint fFlags) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, char*, int, void*, uint, int>)lpVtbl[3])(This, pszFile, cch, pfd, fFlags);
		public int GetIDList(void** ppidl) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, void**, int>)lpVtbl[4])(This, ppidl);
		public int SetIDList(void* pidl) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, void*, int>)lpVtbl[5])(This, pidl);
		public int GetDescription(char* pszName, int cch) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, char*, int, int>)lpVtbl[6])(This, pszName, cch);
		public int SetDescription(char* pszName) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, char*, int>)lpVtbl[7])(This, pszName);
		public int GetWorkingDirectory(char* pszDir, int cch) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, char*, int, int>)lpVtbl[8])(This, pszDir, cch);
		public int SetWorkingDirectory(char* pszDir) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, char*, int>)lpVtbl[9])(This, pszDir);
		public int GetArguments(char* pszArgs, int cch) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, char*, int, int>)lpVtbl[10])(This, pszArgs, cch);
		public int SetArguments(char* pszArgs) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, char*, int>)lpVtbl[11])(This, pszArgs);
		public int GetHotkey(ushort* pwHotkey) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, ushort*, int>)lpVtbl[12])(This, pwHotkey);
		public int SetHotkey(ushort wHotkey) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, ushort, int>)lpVtbl[13])(This, wHotkey);
		public int GetShowCmd(int* piShowCmd) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, int*, int>)lpVtbl[14])(This, piShowCmd);
		public int SetShowCmd(int iShowCmd) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, int, int>)lpVtbl[15])(This, iShowCmd);
		public int GetIconLocation(char* pszIconPath, int cch, int* piIcon) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, char*, int, int*, int>)lpVtbl[16])(This, pszIconPath, cch, piIcon);
		public int SetIconLocation(char* pszIconPath, int iIcon) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, char*, int, int>)lpVtbl[17])(This, pszIconPath, iIcon);
		public int SetPath(char* pszFile) => ((delegate* unmanaged[Stdcall]<IShellLinkW*, char*, int>)lpVtbl[20])(This, pszFile);
	}

	/// <summary>IPersistFile (slots 0..8 of the SDK order; only the called ones are declared).</summary>
	internal unsafe struct IPersistFile
	{
		public void** lpVtbl;

		private IPersistFile* This => (IPersistFile*)Unsafe.AsPointer(ref this);

		public uint Release() => ((delegate* unmanaged[Stdcall]<IPersistFile*, uint>)lpVtbl[2])(This);
		public int Load(char* pszFileName, uint dwMode) => ((delegate* unmanaged[Stdcall]<IPersistFile*, char*, uint, int>)lpVtbl[5])(This, pszFileName, dwMode);
		public int Save(char* pszFileName, int fRemember) => ((delegate* unmanaged[Stdcall]<IPersistFile*, char*, int, int>)lpVtbl[6])(This, pszFileName, fRemember);
	}

	/// <summary>IShellLinkDataList (slots 0..7 of the SDK order; only the called ones are declared).</summary>
	internal unsafe struct IShellLinkDataList
	{
		public void** lpVtbl;

		private IShellLinkDataList* This => (IShellLinkDataList*)Unsafe.AsPointer(ref this);

		public uint Release() => ((delegate* unmanaged[Stdcall]<IShellLinkDataList*, uint>)lpVtbl[2])(This);
		public int GetFlags(uint* pdwFlags) => ((delegate* unmanaged[Stdcall]<IShellLinkDataList*, uint*, int>)lpVtbl[6])(This, pdwFlags);
		public int SetFlags(uint dwFlags) => ((delegate* unmanaged[Stdcall]<IShellLinkDataList*, uint, int>)lpVtbl[7])(This, dwFlags);
	}

	/// <summary>Class and interface identifiers, flags and result codes of the Windows SDK that the calls use.</summary>
	internal static class ShellLinkApi
	{
		public static readonly Guid CLSID_ShellLink        = new Guid("00021401-0000-0000-C000-000000000046");
		public static readonly Guid IID_IUnknown           = new Guid("00000000-0000-0000-C000-000000000046");
		public static readonly Guid IID_IShellLinkW        = new Guid("000214F9-0000-0000-C000-000000000046");
		public static readonly Guid IID_IPersistFile       = new Guid("0000010B-0000-0000-C000-000000000046");
		public static readonly Guid IID_IShellLinkDataList = new Guid("45E2B4AE-B1C3-11D0-B92F-00A0C90312E1");

		public const uint CLSCTX_INPROC_SERVER = 0x1;
		public const uint STGM_READ = 0x0;
		public const uint SLGP_RAWPATH = 0x4;
		public const uint SLDF_RUNAS_USER = 0x2000;
		public const int SIGDN_DESKTOPABSOLUTEPARSING = unchecked((int)0x80028000);

		public const int S_OK = 0;
		public const int S_FALSE = 1;
		public const int E_NOTIMPL = unchecked((int)0x80004001);
		public const int E_NOINTERFACE = unchecked((int)0x80004002);
		public const int E_POINTER = unchecked((int)0x80004003);
		public const int E_FAIL = unchecked((int)0x80004005);
		public const int E_INVALIDARG = unchecked((int)0x80070057);
		public const int E_OUTOFMEMORY = unchecked((int)0x8007000E);
		public const int CLASS_E_NOAGGREGATION = unchecked((int)0x80040110);
		public const int REGDB_E_CLASSNOTREG = unchecked((int)0x80040154);
		public const int HR_FILE_NOT_FOUND = unchecked((int)0x80070002);
		public const int HR_PATH_NOT_FOUND = unchecked((int)0x80070003);
		public const int HR_ACCESS_DENIED = unchecked((int)0x80070005);
		public const int HR_BAD_FORMAT = unchecked((int)0x8007000B);
	}

	/// <summary>ole32 entry points the code calls: object creation and task memory release.</summary>
	internal static unsafe class Ole32
	{
		/// <summary>Creates the one class this stand-in serves, the shell link object.</summary>
		public static int CoCreateInstance(Guid* rclsid, void* pUnkOuter, uint dwClsContext, Guid* riid, void** ppv)
		{
			if (ppv == null) return ShellLinkApi.E_POINTER;
			*ppv = null;
			if (rclsid == null || riid == null) return ShellLinkApi.E_INVALIDARG;
			if (*rclsid != ShellLinkApi.CLSID_ShellLink || (dwClsContext & ShellLinkApi.CLSCTX_INPROC_SERVER) == 0) return ShellLinkApi.REGDB_E_CLASSNOTREG;
			if (pUnkOuter != null) return ShellLinkApi.CLASS_E_NOAGGREGATION;
			return ShellLinkObject.Create(riid, ppv);
		}

		public static void CoTaskMemFree(void* pv)
		{
			Marshal.FreeCoTaskMem((IntPtr)pv);
		}
	}

	/// <summary>
	/// shell32 entry points the code calls for the "DisplayName" of a link to a shell object. This
	/// stand-in knows one kind of shell item: a root item naming a shell folder by class identifier,
	/// parsed from and shown as "::{CLSID}". Other names and items are not supported (E_NOTIMPL).
	/// </summary>
	internal static unsafe class Shell32
	{
		/// <summary>Size of a root folder item: size (2), type (1), sort index (1), class identifier (16).</summary>
		private const int RootItemSize = 20;
		private const byte RootItemType = 0x1F;

		public static int SHParseDisplayName(char* pszName, void* pbc, void** ppidl, uint sfgaoIn, uint* psfgaoOut)
		{
			if (ppidl == null) return ShellLinkApi.E_POINTER;
			*ppidl = null;
			if (psfgaoOut != null) *psfgaoOut = 0;
			if (pszName == null) return ShellLinkApi.E_INVALIDARG;

			string name = new string(pszName);
			if (!name.StartsWith("::", StringComparison.Ordinal)) return ShellLinkApi.E_NOTIMPL;
			Guid clsid;
			if (!Guid.TryParseExact(name.Substring(2), "B", out clsid)) return ShellLinkApi.E_INVALIDARG;

			byte* pidl = (byte*)Marshal.AllocCoTaskMem(RootItemSize + 2);
			*(ushort*)pidl = RootItemSize;
			pidl[2] = RootItemType;
			pidl[3] = 0;
			new ReadOnlySpan<byte>(clsid.ToByteArray()).CopyTo(new Span<byte>(pidl + 4, 16));
			*(ushort*)(pidl + RootItemSize) = 0;
			*ppidl = pidl;
			return ShellLinkApi.S_OK;
		}

		public static int SHGetNameFromIDList(void* pidl, int sigdnName, char** ppszName)
		{
			if (ppszName == null) return ShellLinkApi.E_POINTER;
			*ppszName = null;
			if (pidl == null) return ShellLinkApi.E_INVALIDARG;
			if (sigdnName != ShellLinkApi.SIGDN_DESKTOPABSOLUTEPARSING) return ShellLinkApi.E_NOTIMPL;

			byte* item = (byte*)pidl;
			if (*(ushort*)item != RootItemSize || item[2] != RootItemType || *(ushort*)(item + RootItemSize) != 0) return ShellLinkApi.E_NOTIMPL;

			string name = "::" + new Guid(new ReadOnlySpan<byte>(item + 4, 16)).ToString("B").ToUpperInvariant();
			*ppszName = (char*)Marshal.StringToCoTaskMemUni(name);
			return ShellLinkApi.S_OK;
		}
	}
}
