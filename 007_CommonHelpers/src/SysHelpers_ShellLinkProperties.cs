/*
 * Holds raw COM interface pointers for a Windows shell link (IShellLinkW, IPersistFile,
 * IShellLinkDataList) and releases them through the dispose pattern. Static helpers turn shortcut
 * paths into absolute paths and build HOperationFailedException instances for failed property
 * reads and writes. Each failure message carries the property name and either the text of an
 * HRESULT or a formatted error.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Permissions;

using CommonHelpers;

namespace CommonHelpers
{
	internal partial class SysHelpers_ShellLinkProperties : ISysHelpers_ShellLinkProperties
	{
		#region Data members

		private bool _FinalizerAccessed_;
		/// <summary>
		/// Unmanaged pointers: the garbage collector neither tracks nor releases them, so disposal
		/// must.
		/// </summary>
		private unsafe IShellLinkW* _PSLInterface_;
		private unsafe IPersistFile* _PPersistFileInterface_;
		private unsafe IShellLinkDataList* _PSLDataListInterface_;

		#endregion

		#region Ctor

		/// <summary>
		/// Runs once before first use of the type, so SystemLib.Access is called ahead of any
		/// instance work.
		/// </summary>
		static SysHelpers_ShellLinkProperties()
		{
			SystemLib.Access();
		}

		#endregion

		#region Properties

		private unsafe IShellLinkW* PSLInterface
		{
			get
			{
				return _PSLInterface_;
			}
		}

		private unsafe IPersistFile* PPersistFileInterface
		{
			get
			{
				return _PPersistFileInterface_;
			}
		}

		private unsafe IShellLinkDataList* PSLDataListInterface
		{
			get
			{
				return _PSLDataListInterface_;
			}
		}

		#endregion

		#region Dispose stuff

		private void DisposeManaged()
		{
			ReleaseNativeInterfaces();
		}

		/// <summary>
		/// Both branches reach ReleaseNativeInterfaces; the managed path goes through
		/// DisposeManaged so managed-only cleanup can be added there without touching the finalizer
		/// path.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				DisposeManaged();
			}
			else
			{
				ReleaseNativeInterfaces();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Tells the runtime not to finalize this object, since the interfaces have already
			// been released here.
			GC.SuppressFinalize(this);
		}

		#endregion

		#region Private functions

		/// <summary>
		/// Converts a file name into an absolute file name. If the file name passed is already absolut, no conversion takes place.  
		/// </summary>
		/// <param name="filePath">A file name that might or might not be absolute</param>
		/// <returns>An absolute file name</returns>
		/// <exception cref="HOperationFailedException">Thrown when the file name cannot be resolved to an absolute one</exception>
		private static string FileNameToAbsolute(string filePath)
		{

			#region Check args

			HArgChecking.VerifyNotNull(filePath);

			#endregion

			try
			{
				// Relative paths resolve against the process's current directory, e.g. "a.lnk"
				// with current directory C:\work gives C:\work\a.lnk; an already absolute path
				// comes back unchanged.
				return System.IO.Path.GetFullPath(filePath);
			}
			catch (Exception exc)
			{
				// Any failure from GetFullPath, such as invalid characters, is rethrown as an
				// operation-failed exception carrying the path and the original message.
				object[] parameters = new object[2]{
					filePath,
					exc.Message
				};
				throw HOpFailedExceptionCreator.Create(HShellLinkProperties.Verbose.CAN_NOT_OBTAIN_FULL_PATH_TO_SHORTCUT_FILE_0__1, parameters);
			}
		}

		private static HOperationFailedException CreateOpFailedException_CantExtractSLProperty(string propertyName, int hResult)
		{
			HArgChecking.VerifyNotNull(propertyName);
			// The HRESULT is turned into readable text, then handed to the string overload, which
			// builds the exception.
			return CreateOpFailedException_CantExtractSLProperty(propertyName, HCOMError.HRToMessage(hResult));
		}

		private static HOperationFailedException CreateOpFailedException_CantExtractSLProperty(string propertyName, string errorMessageFmt, params object[] parameters)
		{
			HArgChecking.VerifyNotNulls(propertyName, errorMessageFmt, parameters);
			// Formats the caller's message before delegating, so all overloads end in the same
			// exception builder.
			return CreateOpFailedException_CantExtractSLProperty(propertyName, string.Format(errorMessageFmt, parameters));
		}

		private static HOperationFailedException CreateOpFailedException_CantExtractSLProperty(string propertyName, string errorMessage)
		{
			HArgChecking.VerifyNotNulls(propertyName, errorMessage);

			object[] parameters = new object[2]{
				propertyName,
				errorMessage
			};
			return HOpFailedExceptionCreator.Create(HShellLinkProperties.Verbose.CAN_NOT_EXTRACT_PROPERTY_0_INTERFACE_ISHELLLINK__1, parameters);
		}

		private static HOperationFailedException CreateOpFailedException_CantSetSLProperty(string propertyName, int hResult)
		{
			HArgChecking.VerifyNotNull(propertyName);
			// Setter counterpart of the extract chain: HRESULT, then message, then exception,
			// using the set-property message template.
			return CreateOpFailedException_CantSetSLProperty(propertyName, HCOMError.HRToMessage(hResult));
		}

		private static HOperationFailedException CreateOpFailedException_CantSetSLProperty(string propertyName, string errorMessageFmt, params object[] parameters)
		{
			HArgChecking.VerifyNotNulls(propertyName, errorMessageFmt, parameters);
			return CreateOpFailedException_CantSetSLProperty(propertyName, string.Format(errorMessageFmt, parameters));
		}

		private static HOperationFailedException CreateOpFailedException_CantSetSLProperty(string propertyName, string errorMessage)
		{
			HArgChecking.VerifyNotNulls(propertyName, errorMessage);

			object[] parameters = new object[2]{
				propertyName,
				errorMessage
			};
			return HOpFailedExceptionCreator.Create(HShellLinkProperties.Verbose.CAN_NOT_SET_PROPERTY_0_INTERFACE_ISHELLLINK__1, parameters);
		}

		#endregion
	}
}
