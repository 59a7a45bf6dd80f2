/*
 * Wraps a Windows shell link (shortcut) object behind ISysHelpers_ShellLinkProperties. The
 * constructor creates the object and keeps three COM interface pointers, which every later call
 * goes through. Properties and icon accessors read and write the link in memory, while Load and
 * Save move it to and from a file through IPersistFile, with the "run as administrator" flag going
 * through the data list interface. String getters share one pattern: a fixed 32768-character
 * buffer is filled by the native call and cut at its first NUL. Every negative HRESULT becomes an
 * HOperationFailedException, and SystemLib's static constructor initializes the CommonHelpers.Sys
 * utilities once, on first access.
 */
using System;

using CommonHelpers;

namespace CommonHelpers
{
	internal partial class SysHelpers_ShellLinkProperties : ISysHelpers_ShellLinkProperties
	{
		#region Constants

		/// <summary>
		/// Length in characters of the buffers that receive string properties; a property longer than
		/// that comes back cut.
		/// </summary>
		private const int StringBufferLength = 32768;

		#endregion

		#region Ctor

		/// <summary>
		/// Creates the shell link object and obtains its three interfaces; each step that fails
		/// releases what was obtained before and throws.
		/// </summary>
		public unsafe SysHelpers_ShellLinkProperties()
		{
			// Both pointers start null so that a failed call leaves nothing to release for the
			// object being built.
			IShellLinkW* pSLInterface = null;
			void* pInterface = null;

			Guid clsid = ShellLinkApi.CLSID_ShellLink;
			Guid iid = ShellLinkApi.IID_IShellLinkW;
			// A negative HRESULT is a COM failure. The object is created in-process and asked
			// directly for IShellLinkW; the other two interfaces are queried from that pointer.
			int hResult = Ole32.CoCreateInstance(&clsid, null, ShellLinkApi.CLSCTX_INPROC_SERVER, &iid, (void**)&pSLInterface);
			if (hResult < 0)
				throw CreateOpFailedException_CantCreateInterface("IShellLinkW", hResult);
			// Stored before the next query so that ReleaseNativeInterfaces can release it if a
			// later step fails.
			_PSLInterface_ = pSLInterface;

			iid = ShellLinkApi.IID_IPersistFile;
			// pInterface is reused for both queries. Each result is stored in its field right
			// after it succeeds, before the next call overwrites the local.
			hResult = pSLInterface->QueryInterface(&iid, &pInterface);
			if (hResult < 0)
			{
				// Releases whatever fields are set so far; fields not yet assigned are skipped by
				// the release helper.
				ReleaseNativeInterfaces();
				throw CreateOpFailedException_CantCreateInterface("IPersistFile", hResult);
			}
			_PPersistFileInterface_ = (IPersistFile*)pInterface;

			iid = ShellLinkApi.IID_IShellLinkDataList;
			hResult = pSLInterface->QueryInterface(&iid, &pInterface);
			if (hResult < 0)
			{
				ReleaseNativeInterfaces();
				throw CreateOpFailedException_CantCreateInterface("IShellLinkDataList", hResult);
			}
			_PSLDataListInterface_ = (IShellLinkDataList*)pInterface;
		}

		~SysHelpers_ShellLinkProperties()
		{
			// Set before Dispose(false) so that a release failing during finalization is caught by
			// the filter in ReleaseNativeInterfaces rather than escaping the finalizer thread.
			_FinalizerAccessed_ = true;
			Dispose(false);
		}

		#endregion

		#region ISysHelpers_ShellLinkProperties properties

		public unsafe string Arguments
		{
			get
			{
				char[] buffer = new char[StringBufferLength];
				int hResult;
				fixed (char* pBuffer = buffer)
					hResult = PSLInterface->GetArguments(pBuffer, buffer.Length);
				if (hResult < 0)
					throw CreateOpFailedException_CantExtractSLProperty("Arguments", hResult);
				return BufferToString(buffer);
			}
			set
			{
				int hResult;
				fixed (char* pValue = value)
					hResult = PSLInterface->SetArguments(pValue);
				if (hResult < 0)
					throw CreateOpFailedException_CantSetSLProperty("Arguments", hResult);
			}
		}

		public unsafe string Description
		{
			get
			{
				char[] buffer = new char[StringBufferLength];
				int hResult;
				fixed (char* pBuffer = buffer)
					hResult = PSLInterface->GetDescription(pBuffer, buffer.Length);
				if (hResult < 0)
					throw CreateOpFailedException_CantExtractSLProperty("Description", hResult);
				return BufferToString(buffer);
			}
			set
			{
				int hResult;
				fixed (char* pValue = value)
					hResult = PSLInterface->SetDescription(pValue);
				if (hResult < 0)
					throw CreateOpFailedException_CantSetSLProperty("Description", hResult);
			}
		}

		public unsafe ushort Hotkey
		{
			get
			{
				ushort hotkey;
				// The value comes back packed in one ushort, and it is returned as is.
				int hResult = PSLInterface->GetHotkey(&hotkey);
				if (hResult < 0)
					throw CreateOpFailedException_CantExtractSLProperty("Hotkey", hResult);
				return hotkey;
			}
			set
			{
				int hResult = PSLInterface->SetHotkey(value);
				if (hResult < 0)
					throw CreateOpFailedException_CantSetSLProperty("Hotkey", hResult);
			}
		}

		/// <summary>
		/// The path is read raw, that is with its environment variable references as they were set.
		/// Setting it reads it back the same way and compares, ignoring letter case.
		/// </summary>
		public unsafe string Path
		{
			get
			{
				string path;
				// A failed raw read leaves path null, so the exception below is thrown before a
				// null can be returned.
				int hResult = GetRawPath(out path);
				if (hResult < 0)
					throw CreateOpFailedException_CantExtractSLProperty("Path", hResult);
				return path;
			}
			set
			{
				int hResult;
				fixed (char* pValue = value)
					hResult = PSLInterface->SetPath(pValue);
				if (hResult < 0)
					throw CreateOpFailedException_CantSetSLProperty("Path", hResult);

				string extractedPath;
				// The read-back uses GetRawPath, the same raw form the getter returns, so
				// environment variable references are compared unexpanded.
				hResult = GetRawPath(out extractedPath);
				if (hResult < 0)
					throw CreateOpFailedException_CantSetSLProperty("Path", HShellLinkProperties.Verbose.VERIFICATIONAL_EXTRACTION_OF_SETTED_PATH_HAS_FAILED, HCOMError.HRToMessage(hResult));
				// Letter case is ignored, so "C:\App.exe" set and "c:\app.exe" read back counts as
				// a match. When the value contains '%', the message adds a note that environment
				// variables are not expanded for this check.
				if (!string.Equals(extractedPath, value, StringComparison.OrdinalIgnoreCase))
					throw CreateOpFailedException_CantSetSLProperty("Path", value.IndexOf('%') >= 0
						? HShellLinkProperties.Verbose.VERIFICATIONALLY_EXTRACTED_VALUE_OF_SETTED_PATH_VARIES_FROM_THE_SETTED_VALUE + "\n" + HShellLinkProperties.Verbose.ENVIRONMENT_VARIABLES_ARE_NOT_EXPANDED_DURING_CONTROL_COMPARISON
						: HShellLinkProperties.Verbose.VERIFICATIONALLY_EXTRACTED_VALUE_OF_SETTED_PATH_VARIES_FROM_THE_SETTED_VALUE);
			}
		}

		/// <summary>
		/// The parsing name of the link's target item list, for a shortcut to a shell object; empty when
		/// the link has no item list. Setting an empty value sets nothing.
		/// </summary>
		public unsafe string DisplayName
		{
			get
			{
				void* pIDList = null;
				// A successful call can still give a null list, which means the link has no item
				// list.
				int hResult = PSLInterface->GetIDList(&pIDList);
				if (hResult < 0)
					throw CreateOpFailedException_CantExtractSLProperty("DisplayName", hResult);
				if (pIDList == null)
					return "";

				char* pName = null;
				try
				{
					// The name is allocated by the shell and must be freed with CoTaskMemFree.
					hResult = Shell32.SHGetNameFromIDList(pIDList, ShellLinkApi.SIGDN_DESKTOPABSOLUTEPARSING, &pName);
					if (hResult < 0)
						throw CreateOpFailedException_CantExtractSLProperty("DisplayName", HShellLinkProperties.Verbose.CAN_NOT_OBTAIN_DISPLAYNAME_VALUE__0, HCOMError.HRToMessage(hResult));
					// The text is copied into a managed string here, before the finally block
					// frees the native buffer.
					return new string(pName);
				}
				finally
				{
					// pName stays null if SHGetNameFromIDList failed; CoTaskMemFree accepts null,
					// so both frees are always safe to run.
					Ole32.CoTaskMemFree(pName);
					Ole32.CoTaskMemFree(pIDList);
				}
			}
			set
			{
				// Null and empty values both return early, so an existing item list is left
				// unchanged.
				if (string.IsNullOrEmpty(value))
					return;

				void* pIDList = null;
				int hResult;
				fixed (char* pValue = value)
					hResult = Shell32.SHParseDisplayName(pValue, null, &pIDList, 0, null);
				if (hResult < 0)
					throw CreateOpFailedException_CantSetSLProperty("DisplayName", HShellLinkProperties.Verbose.CAN_NOT_PARSE_DISPLAYNAME_VALUE_0__1, value, HCOMError.HRToMessage(hResult));
				try
				{
					hResult = PSLInterface->SetIDList(pIDList);
					if (hResult < 0)
						throw CreateOpFailedException_CantSetSLProperty("DisplayName", hResult);
				}
				finally
				{
					// The parsed item list is freed whether SetIDList succeeds or throws.
					Ole32.CoTaskMemFree(pIDList);
				}
			}
		}

		public unsafe int ShowCmd
		{
			get
			{
				int showCmd;
				int hResult = PSLInterface->GetShowCmd(&showCmd);
				if (hResult < 0)
					throw CreateOpFailedException_CantExtractSLProperty("ShowCmd", hResult);
				return showCmd;
			}
			set
			{
				int hResult = PSLInterface->SetShowCmd(value);
				if (hResult < 0)
					throw CreateOpFailedException_CantSetSLProperty("ShowCmd", hResult);
			}
		}

		public unsafe string WorkingDirectory
		{
			get
			{
				char[] buffer = new char[StringBufferLength];
				int hResult;
				fixed (char* pBuffer = buffer)
					hResult = PSLInterface->GetWorkingDirectory(pBuffer, buffer.Length);
				if (hResult < 0)
					throw CreateOpFailedException_CantExtractSLProperty("WorkingDirectory", hResult);
				return BufferToString(buffer);
			}
			set
			{
				int hResult;
				fixed (char* pValue = value)
					hResult = PSLInterface->SetWorkingDirectory(pValue);
				if (hResult < 0)
					throw CreateOpFailedException_CantSetSLProperty("WorkingDirectory", hResult);
			}
		}

		#endregion

		#region ISysHelpers_ShellLinkProperties methods

		public unsafe string GetIconLocation(out int index)
		{
			char[] buffer = new char[StringBufferLength];
			int iconIndex;
			int hResult;
			fixed (char* pBuffer = buffer)
				hResult = PSLInterface->GetIconLocation(pBuffer, buffer.Length, &iconIndex);
			if (hResult < 0)
				throw CreateOpFailedException_CantExtractSLProperty("IconLocation", hResult);
			// The out parameter is assigned only after success; on failure the exception leaves it
			// unset for the caller.
			index = iconIndex;
			return BufferToString(buffer);
		}

		public unsafe void SetIconLocation(string path, int index)
		{
			int hResult;
			fixed (char* pPath = path)
				hResult = PSLInterface->SetIconLocation(pPath, index);
			if (hResult < 0)
				throw CreateOpFailedException_CantSetSLProperty("IconLocation", hResult);
		}

		/// <summary>
		/// Loads the shortcut file; the "run as administrator" flag of its data list comes back in
		/// specialProps.
		/// </summary>
		public unsafe void Load(string filePath, out HShellLinkSpecialProps specialProps)
		{
			// IPersistFile::Load takes an absolute path, so a relative filePath is converted
			// first.
			string fullPath = FileNameToAbsolute(filePath);

			int hResult;
			fixed (char* pFullPath = fullPath)
				hResult = PPersistFileInterface->Load(pFullPath, ShellLinkApi.STGM_READ);
			if (hResult < 0)
				throw new HOperationFailedException(HCOMError.HRToMessage(hResult));

			uint flags;
			// Read from the data list after the file has loaded, so the flags are those of the
			// shortcut file.
			hResult = PSLDataListInterface->GetFlags(&flags);
			if (hResult < 0)
				throw CreateOpFailedException_CantExtractSLProperty("RunAsAdministrator", hResult);

			// Only the SLDF_RUNAS_USER bit is reported; every other data list flag is ignored
			// here.
			specialProps = new HShellLinkSpecialProps
			{
				RunAsAdministrator = (flags & ShellLinkApi.SLDF_RUNAS_USER) != 0
			};
		}

		/// <summary>
		/// Saves the shortcut file; without specialProps the data list flags stay as they are.
		/// </summary>
		public unsafe void Save(string filePath, [HOptional] HShellLinkSpecialProps specialProps)
		{
			string fullPath = FileNameToAbsolute(filePath);

			int hResult;
			if (specialProps != null)
			{
				uint flags;
				// The current flags are read first so that only one bit changes. For example, with
				// SLDF_RUNAS_USER set and RunAsAdministrator false, that bit is cleared and the
				// other bits are written back unchanged.
				hResult = PSLDataListInterface->GetFlags(&flags);
				if (hResult < 0)
					throw CreateOpFailedException_CantExtractSLProperty("RunAsAdministrator", hResult);
				flags = specialProps.RunAsAdministrator ? flags | ShellLinkApi.SLDF_RUNAS_USER : flags & ~ShellLinkApi.SLDF_RUNAS_USER;
				// The flags are set before Save so that they are written into the file.
				hResult = PSLDataListInterface->SetFlags(flags);
				if (hResult < 0)
					throw CreateOpFailedException_CantSetSLProperty("RunAsAdministrator", hResult);
			}

			fixed (char* pFullPath = fullPath)
				hResult = PPersistFileInterface->Save(pFullPath, 1);
			if (hResult < 0)
				throw new HOperationFailedException(HCOMError.HRToMessage(hResult));
		}

		#endregion

		#region Private functions

		/// <summary>
		/// Releases the three interfaces, each slot emptied first so that none is released twice. On
		/// the finalizer thread a failure is swallowed, since nothing may escape from there.
		/// </summary>
		private unsafe void ReleaseNativeInterfaces()
		{
			try
			{
				// Each field is pinned so the helper gets its address; the interfaces are released
				// in the reverse order of acquisition.
				fixed (IShellLinkDataList** ppSLDataListInterface = &_PSLDataListInterface_)
					HUnsafeCOMInterface.ResetAndRelease((void**)ppSLDataListInterface);
				fixed (IPersistFile** ppPersistFileInterface = &_PPersistFileInterface_)
					HUnsafeCOMInterface.ResetAndRelease((void**)ppPersistFileInterface);
				fixed (IShellLinkW** ppSLInterface = &_PSLInterface_)
					HUnsafeCOMInterface.ResetAndRelease((void**)ppSLInterface);
			}
			catch when (_FinalizerAccessed_)
			{
			}
		}

		private unsafe int GetRawPath(out string path)
		{
			char[] buffer = new char[StringBufferLength];
			int hResult;
			fixed (char* pBuffer = buffer)
				hResult = PSLInterface->GetPath(pBuffer, buffer.Length, null, ShellLinkApi.SLGP_RAWPATH);
			path = hResult < 0 ? null : BufferToString(buffer);
			return hResult;
		}

		/// <summary>
		/// The text of a NUL-terminated buffer.
		/// </summary>
		private static string BufferToString(char[] buffer)
		{
			// For "abc\0..." IndexOf gives 3 and the result is "abc"; if there is no NUL, the
			// whole buffer is used.
			int length = Array.IndexOf(buffer, '\0');
			return new string(buffer, 0, length < 0 ? buffer.Length : length);
		}

		private static HOperationFailedException CreateOpFailedException_CantCreateInterface(string interfaceName, int hResult)
		{
			HArgChecking.VerifyNotNull(interfaceName);
			// The message takes the form "IPersistFile: <HRESULT text>".
			return new HOperationFailedException(string.Format("{0}: {1}", interfaceName, HCOMError.HRToMessage(hResult)));
		}

		#endregion
	}

	//===========================================================================
	/// <summary>
	/// Initialization of the library's system part: the first access initializes the
	/// CommonHelpers.Sys utilities that this assembly's classes serve.
	/// </summary>
	internal static class SystemLib
	{
		/// <summary>
		/// The method is empty on purpose: calling it only triggers the static constructor, which
		/// runs once per application domain.
		/// </summary>
		public static void Access() { }

		static SystemLib()
		{
			// Runs on the first access from any SysHelpers class, so every helper sees the Sys
			// utilities initialized.
			CommonHelpers_SysUtils.Access();
		}
	}
}
