using System;
using System.IO;
using System.Reflection;

namespace CommonHelpers {

public static class HFile
{
	/// <summary>
	///   No out-path variant.<para/>
	/// </summary>
	/// <exception cref="ArgumentException">
	///   Argument <paramref name="path"/> does not conform to path syntax, that is it contains wildcard chars.
	///   <para/>
	///   — ИЛИ —
	///   It is the same.<para/>
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.<para/>
	/// </exception>
	public static bool CheckExists (string path, out Exception error) => CheckExists (path, directory: false, out error);

	/// <summary>
	///   No out-path variant.<para/>
	/// </summary>
	/// <exception cref="ArgumentException">
	///   Argument <paramref name="path"/> does not conform to path syntax, that is it contains wildcard chars.
	///   <para/>
	///   — ИЛИ —
	///   It is the same.<para/>
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.<para/>
	/// </exception>
	public static bool CheckNotExists (string path, out Exception error) => CheckNotExists (path, directory: false, out error);

	public static bool CheckIfExistsOrThrow (string path) => CheckIfExistsOrThrow (path, directory: false);

	public static void VerifyExists (string path) => VerifyExists (path, directory: false);

	internal static void VerifyNotExists (string path) => VerifyNotExists (path, directory: false);

	/// <exception cref="UnsuccessException">
	///   Object that has current form of name does not exist.
	/// </exception>
	///
	/// <exception cref="ArgumentException">
	///   Argument <paramref name="path"/> does not conform to path syntax, that is it contains wildcard chars.
	///   <para/>
	///   — ИЛИ —
	///   It is the same.<para/>
	/// </exception>
	///
	/// <exception cref="HOperationFailedException">
	///   Reason of failure is other then those specified in next exceptions.
	/// </exception>
	///
	/// <exception cref="PlatformNotSupportedException">
	///   This operation is not supported on current platform.
	/// </exception>
	///
	/// <exception cref="NotSupportedException">
	///   Path refers to a non-file device.
	/// </exception>
	///
	/// <exception cref="NotSupportedException">
	///   Path refers to a file on a CD-ROM drive.
	/// </exception>
	///
	/// <exception cref="IOException">
	///   Specified path refers to an inadmissible target.
	/// </exception>
	///
	/// <exception cref="HInsufficientSecurityRightsException">
	///   Insufficient rights of current user to made successfully.
	/// </exception>
	///
	/// <exception cref="HDriveNotFoundException">
	///   Specified path is wrong.
	/// </exception>
	///
	/// <exception cref="HDirNotFoundException">
	///   Specified path is wrong.
	/// </exception>
	///
	/// <exception cref="PathTooLongException">
	///   Path is longer than the system-defined maximum length.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Invalid argument.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.
	/// </exception>
	public static bool CheckFileNameExists (string path, out Exception error) => CheckExists (path, null, out error);

	public static bool CheckFileNameNotExists (string path, out Exception error) => CheckNotExists (path, null, out error);

	/// <exception cref="UnsuccessException">
	///   Object that has current form of name does not exist.
	/// </exception>
	///
	/// <exception cref="ArgumentException">
	///   Argument <paramref name="path"/> does not conform to path syntax, that is it contains wildcard chars.
	///   <para/>
	///   — ИЛИ —
	///   It is the same.<para/>
	/// </exception>
	///
	/// <exception cref="HOperationFailedException">
	///   Reason of failure is other then those specified in next exceptions.
	/// </exception>
	///
	/// <exception cref="PlatformNotSupportedException">
	///   This operation is not supported on current platform.
	/// </exception>
	///
	/// <exception cref="NotSupportedException">
	///   Path refers to a non-file device.
	/// </exception>
	///
	/// <exception cref="NotSupportedException">
	///   Path refers to a file on a CD-ROM drive.
	/// </exception>
	///
	/// <exception cref="IOException">
	///   Specified path refers to an inadmissible target.
	/// </exception>
	///
	/// <exception cref="HInsufficientSecurityRightsException">
	///   Insufficient rights of current user to made successfully.
	/// </exception>
	///
	/// <exception cref="HDriveNotFoundException">
	///   Specified path is wrong.
	/// </exception>
	///
	/// <exception cref="HDirNotFoundException">
	///   Specified path is wrong.
	/// </exception>
	///
	/// <exception cref="PathTooLongException">
	///   Path is longer than the system-defined maximum length.
	/// </exception>
	/// 
	/// <exception cref="ArgumentNullException">
	///   Invalid argument.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.
	/// </exception>
	public static void VerifyFileNameExists (string path) => VerifyExists (path, null);

	internal static void VerifyFileNameNotExists (string path) => VerifyNotExists (path, null);

	public static bool ExamineIsReadonly (string path) => ExamineIsReadonly (path, directory: false);
	
	public static void SetReadonlyAttribute (string path) => SetReadonlyAttribute (path, directory: false);
	
	public static void ResetReadonlyAttribute (string path) => ResetReadonlyAttribute (path, directory: false);

	public static FileAttributes GetAttributes (string path) => GetAttributes (path, directory: false);
	
	public static void SetAttributes (string path, FileAttributes attributes) => SetAttributes (path, directory: false, attributes);

	public static FileAttributes AddAttributes (string path, FileAttributes attributes) => AddAttributes (path, directory: false, attributes);
	
	public static FileAttributes RemoveAttributes (string path, FileAttributes attributes) => RemoveAttributes (path, directory: false, attributes);
	
	public static FileAttributes ModifyAttributes (string path, FileAttributes attributesToAdd, FileAttributes attributesToRemove)
		=> ModifyAttributes (path, directory: false, attributesToAdd, attributesToRemove);

	public static void Delete (string path) => Delete (path, ignoreNotFoundError: false);

	/// <exception cref="ArgumentException">
	///   Argument <paramref name="path"/> does not conform to path syntax, that is it contains wildcard chars.
	/// </exception>
	///
	/// <exception cref="HInsufficientSecurityRightsException">
	///   Insufficient rights of current user to made successfully.
	/// </exception>
	///
	/// <exception cref="HOperationFailedException">
	///   Reason of failure is other then those specified in next exceptions.
	/// </exception>
	///
	/// <exception cref="FileNotFoundException">
	///   Specified file was not found and <paramref name="ignoreNotFoundError"/> is not <c>true</c>.
	/// </exception>
	///
	/// <exception cref="PathTooLongException">
	///   File path is longer than the system-defined maximum length.
	/// </exception>
	///
	/// <exception cref="DirectoryNotFoundException">
	///   Invalid directory part of specified path.
	/// </exception>
	///
	/// <exception cref="IOException">
	///   Specified file path points to an opened or locked file.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Invalid argument.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.
	/// </exception>
	public static void Delete (string path, bool ignoreNotFoundError)
		=> Delete (path, ignoreNotFoundError ? HFileDirDeletionOptions.IgnoreNotFoundError : HFileDirDeletionOptions.Undefined);

	public static void Delete (string path, HFileDirDeletionOptions options)
	{
		VerifyPath (path, directory: false);
		
		try
		{
			// The ReadOnly bit has to be cleared before File.Delete, since deleting a read-only
			// file fails. If the file is missing, the FileNotFoundException from this step is
			// handled by the same catch as the presence check below.
			if ((options & HFileDirDeletionOptions.RemoveReadonly) != 0)
				RemoveAttributes (path, FileAttributes.ReadOnly);

			// File.Delete is silent for a missing file, so the file's presence is checked first.
			GetAttributes (path, directory: false);
			File.Delete (path);
		}
		catch (FileNotFoundException)
		{
			// A missing file is ignored only when the IgnoreNotFoundError flag is set. Otherwise
			// it is rethrown with a localized message and the full path.
			if ((options & HFileDirDeletionOptions.IgnoreNotFoundError) == 0)
				throw CreateFileNotFoundException (path, directory: false);
		}
	}

	public static void DeleteReadonly (string path) => DeleteReadonly (path, ignoreNotFoundError: false);

	/// <summary>
	/// Combines RemoveReadonly with IgnoreNotFoundError only when asked. Undefined contributes no
	/// bits.
	/// </summary>
	public static void DeleteReadonly (string path, bool ignoreNotFoundError)
		=> Delete (path, HFileDirDeletionOptions.RemoveReadonly |
		                                (ignoreNotFoundError ? HFileDirDeletionOptions.IgnoreNotFoundError : HFileDirDeletionOptions.Undefined));

	public static void Move (string sourcePath, string tragetPath) => Move (sourcePath, tragetPath, directory: false);

	static HFile ()
	{
		// Runs the library's shared initialization before any member of this class is used.
		CommonHelpers_Core.Access ();
	}
	
	internal static void VerifyPath (string path, bool? directory)
	{
		// A null path is rejected here before any file-system call, so later calls always get a
		// non-null string.
		HArgChecking.VerifyNotNull (path);

		try
		{
			// The long-name prefix is stripped first so its characters are not taken for
			// wildcards. The check then covers the remaining path.
			HPath.VerifyNotContainsWildcardChars (HPath.WithoutLongNamePrefix (path));
		}
		catch (HIncorrectFilePathException e)
		{
			// Rethrows with the same type, adding a localized Path, Folder or File label and the
			// full path to the original message.
			throw new HIncorrectFilePathException (
				$"{e.Message}\n{(directory switch { null => Verbose.Path, true => Verbose.Folder, false => Verbose.File })}: \"{HPath.GetFullPathIfPossible (path)}\".");
		}
	}
	
	// 20151228, 20191123
	// 20191128: directory — возможное значение null.
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.<para/>
	/// </exception>
	internal static bool CheckExists (string path, bool? directory, out Exception error)
	{
		HArgChecking.VerifyNotNull (path);
		
		// The existence failure comes back through error and is not thrown. Only a null path
		// throws, because it is checked before the Try.
		return HOps.Try (() => VerifyExists (path, directory), out error);
	}

	// 20201012: Создано.
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.<para/>
	/// </exception>
	internal static bool CheckNotExists (string path, bool? directory, out Exception error)
	{
		HArgChecking.VerifyNotNull (path);

		try
		{
			VerifyNotExists (path, directory);
		}
		catch (Exception e)
		{
			// HUnsuccessException here means the name is taken, which is the ordinary "not free"
			// answer, so error stays null. Any other exception is passed out so callers can tell a
			// taken name from a failed check.
			error = e is HUnsuccessException ? null : e;
			return false;
		}

		error = null;
		return true;
	}

	// 20200127: Создано.
	/// Негативный вариант не попадает в число задокументированных исключений.
	/// В них попадает только if (PathVerifyingDepth != 0), которого по умолчанию нет.
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.<para/>
	/// </exception>
	/// 
	/// <exception cref="ArgumentException">
	///   Если указан недопустимый объект.<para/>
	/// </exception>
	/// 
	/// <exception cref="HOperationFailedException">
	///   Если по неведомой причине не удалось проверить доступ.<para/>
	/// </exception>
	internal static bool CheckIfExistsOrThrow (string path, bool? directory)
	{
		HArgChecking.VerifyNotNull (path);

		if (CheckExists (path, directory, out Exception e)) return true;

		// FileNotFoundException is the only failure treated as a plain "does not exist". This
		// includes a kind mismatch from VerifyExists. Every other failure is escalated.
		if (e is FileNotFoundException) return false;
	
		// ArgumentException, which includes wildcard or syntax problems, means existence could not
		// be judged at all. It is wrapped with the full path and the original message.
		if (e is ArgumentException ae) throw CreateOpFailedException_CantCheckIfExists (ae, path, directory);

		// Other IOExceptions, such as a missing directory part or a device error, keep their
		// message and get the path appended.
		if (e is IOException ie)
		{
			throw HOpFailedExceptionCreator.Create ("{0}\n" + Verbose.Path + ": \"{1}\".", ie.Message, HPath.GetFullPathIfPossible (path));
		}
		
		throw HOpFailedExceptionCreator.Create (e);
	}
	
	// 20151228, 20191123
	// 20191128: directory — возможное значение null.
	/// <exception cref="UnsuccessException">
	///   No object with current form of name exists.
	/// </exception>
	///
	/// <exception cref="HInsufficientSecurityRightsException">
	///   Insufficient rights of current user to made successfully.
	/// </exception>
	///
	/// <exception cref="HOperationFailedException">
	///   Reason of failure is other then those specified in next exceptions.
	/// </exception>
	///
	/// <exception cref="PlatformNotSupportedException">
	///   This operation is not supported on current platform.
	/// </exception>
	///
	/// <exception cref="NotSupportedException">
	///   Path refers to a non-file device.
	/// </exception>
	///
	/// <exception cref="NotSupportedException">
	///   Path refers to a file on a CD-ROM drive.
	/// </exception>
	///
	/// <exception cref="IOException">
	///   Specified path refers to an inadmissible target.
	/// </exception>
	///
	/// <exception cref="HDriveNotFoundException">
	///   Specified path is wrong.
	/// </exception>
	///
	/// <exception cref="HDirNotFoundException">
	///   Specified path is wrong.
	/// </exception>
	///
	/// <exception cref="PathTooLongException">
	///   Path is longer than the system-defined maximum length.
	/// </exception>
	/// 
	/// <exception cref="ArgumentNullException">
	///   Invalid argument.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.<para/>
	/// </exception>
	internal static void VerifyExists (string path, bool? directory)
	{
		// По всей видимости, здесь не следует использовать HPath.MaxPath.
		VerifyPath (path, directory);

		// File.GetAttributes works for folders as well as files, so one call serves both kinds. It
		// throws FileNotFoundException for a missing target.
		FileAttributes attributes = File.GetAttributes (path);
		
		// A null directory means any existing object satisfies the check. Only a definite true or
		// false compares the Directory bit.
		if (directory is bool d)
		{
			bool it_is_dir = (attributes & FileAttributes.Directory) != 0;

			if (d && it_is_dir || !d && !it_is_dir) return;

			// A kind mismatch is reported as FileNotFoundException for the requested kind, so
			// callers treat "wrong kind" and "absent" the same way.
			throw CreateFileNotFoundException (path, directory: d);
		}
	}
	
	internal static void VerifyNotExists (string path, bool? directory)
	{
		// По всей видимости, здесь не следует использовать HPath.MaxPath.
		VerifyPath (path, directory);

		FileAttributes attributes;
		
		try
		{
			attributes = File.GetAttributes (path);
		}
		catch (FileNotFoundException)
		{
			// A missing file is the success case for this method. Other exceptions from
			// File.GetAttributes, such as a missing directory part or denied access, propagate
			// unchanged.
			return;
		}

		bool it_is_dir = (attributes & FileAttributes.Directory) != 0;

		// With directory null, any existing object makes the name occupied, and the message names
		// what actually holds it.
		if (directory is null) throw CreateUnsuccessException_FileNameIsOccupied (path, it_is_dir);

		// With a definite kind, only an object of that kind counts as occupying the name. A folder
		// at a file path, or a file at a folder path, lets this method return without throwing.
		if (directory == true && it_is_dir || directory == false && !it_is_dir)
			throw CreateUnsuccessException_FileNameIsOccupied (path, byDirectory: directory == true);
	}
	
	internal static bool ExamineIsReadonly (string path, bool directory)
	{
		VerifyPath (path, directory);
		
		return (GetAttributes (path, directory) & FileAttributes.ReadOnly) != 0;
	}
	
	internal static void SetReadonlyAttribute (string path, bool directory)
	{
		VerifyPath (path, directory);
		
		// Passes 0 as the removal mask, so only ReadOnly is added and the other attributes are
		// kept.
		ModifyAttributes (path, directory, FileAttributes.ReadOnly, 0);
	}
	
	internal static void ResetReadonlyAttribute (string path, bool directory)
	{
		VerifyPath (path, directory);
		
		// Passes 0 as the addition mask, so only ReadOnly is cleared.
		ModifyAttributes (path, directory, 0, FileAttributes.ReadOnly);
	}

	/// <exception cref="UnsuccessException">
	///   No object with current form of name exists.
	/// </exception>
	///
	/// <exception cref="HInsufficientSecurityRightsException">
	///   Insufficient rights of current user to made successfully.
	/// </exception>
	///
	/// <exception cref="HOperationFailedException">
	///   Reason of failure is other then those specified in next exceptions.
	/// </exception>
	///
	/// <exception cref="PlatformNotSupportedException">
	///   This operation is not supported on current platform.
	/// </exception>
	///
	/// <exception cref="NotSupportedException">
	///   Path refers to a non-file device.
	/// </exception>
	///
	/// <exception cref="NotSupportedException">
	///   Path refers to a file on a CD-ROM drive.
	/// </exception>
	///
	/// <exception cref="IOException">
	///   Specified path refers to an inadmissible target.
	/// </exception>
	///
	/// <exception cref="HDriveNotFoundException">
	///   Specified path is wrong.
	/// </exception>
	///
	/// <exception cref="HDirNotFoundException">
	///   Specified path is wrong.
	/// </exception>
	///
	/// <exception cref="PathTooLongException">
	///   Path is longer than the system-defined maximum length.
	/// </exception>
	/// 
	/// <exception cref="ArgumentNullException">
	///   Invalid argument.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.<para/>
	/// </exception>
	internal static FileAttributes GetAttributes (string path, bool directory)
	{
		VerifyPath (path, directory);

		FileAttributes attributes = File.GetAttributes (path);
		
		bool it_is_dir = (attributes & FileAttributes.Directory) != 0;
		
		// Returns the attributes only when the object's kind matches the request. Otherwise it
		// reports the requested kind as not found.
		if (!directory && !it_is_dir || directory && it_is_dir) return attributes;
		
		throw CreateFileNotFoundException (path, directory);
	}
	
	/// <exception cref="UnsuccessException">
	///   No object with current form of name exists.
	/// </exception>
	///
	/// <exception cref="ArgumentException">
	///   Argument <paramref name="path"/> does not conform to path syntax, that is it contains wildcard chars.<para/>
	/// </exception>
	///
	/// <exception cref="NotSupportedException">
	///   Specified path refers to an inadmissible target.
	/// </exception>
	///
	/// <exception cref="HInsufficientSecurityRightsException">
	///   If called not from the one of specified above cases.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Invalid argument.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.
	/// </exception>
	internal static void SetAttributes (string path, bool directory, FileAttributes attributes)
	{
		VerifyPath (path, directory);
		
		try
		{
			File.SetAttributes (path, attributes);

			// The attributes are compared in full, so any bit the file system adds or drops on its
			// own makes this call fail, even if the requested bits were applied.
			if (File.GetAttributes (path) != attributes)
			{
				throw CreateOpFailedException_CantSetAttributes (path, directory);
			}
		}
		catch (FileNotFoundException)
		{
			throw CreateFileNotFoundException (path, directory);
		}
	}

	/// <exception cref="UnsuccessException">
	///   No object with current form of name exists.
	/// </exception>
	///
	/// <exception cref="ArgumentException">
	///   Argument <paramref name="path"/> does not conform to path syntax, that is it contains wildcard chars.<para/>
	/// </exception>
	///
	/// <exception cref="NotSupportedException">
	///   Specified path refers to an inadmissible target.
	/// </exception>
	///
	/// <exception cref="HInsufficientSecurityRightsException">
	///   If called not from the one of specified above cases.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Invalid argument.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.
	/// </exception>
	internal static FileAttributes AddAttributes (string path, bool directory, FileAttributes attributes) => ModifyAttributes (path, directory, attributes, 0);
	
	/// <exception cref="UnsuccessException">
	///   No object with current form of name exists.
	/// </exception>
	///
	/// <exception cref="ArgumentException">
	///   Argument <paramref name="path"/> does not conform to path syntax, that is it contains wildcard chars.<para/>
	/// </exception>
	///
	/// <exception cref="NotSupportedException">
	///   Specified path refers to an inadmissible target.
	/// </exception>
	///
	/// <exception cref="HInsufficientSecurityRightsException">
	///   If called not from the one of specified above cases.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Invalid argument.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.
	/// </exception>
	internal static FileAttributes RemoveAttributes (string path, bool directory, FileAttributes attributes) => ModifyAttributes (path, directory, 0, attributes);
	
	/// <exception cref="UnsuccessException">
	///   No object with current form of name exists.
	/// </exception>
	///
	/// <exception cref="ArgumentException">
	///   Argument <paramref name="path"/> does not conform to path syntax, that is it contains wildcard chars.
	///   <para/>
	///   — ИЛИ —
	///   It is the same.<para/>
	/// </exception>
	///
	/// <exception cref="ArgumentException">
	///   File attributes to set intersect with attributes to remove.
	/// </exception>
	///
	/// <exception cref="NotSupportedException">
	///   Path refers to a non-file device.<para/>
	///   — ИЛИ —
	///   Path refers to a file on a CD-ROM drive.<para/>
	///   — ИЛИ —
	///   Specified path refers to an inadmissible target.
	/// </exception>
	///
	/// <exception cref="HInsufficientSecurityRightsException">
	///   If any of specified exceptions was not happened.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Invalid argument.
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.
	/// </exception>
	internal static FileAttributes ModifyAttributes (string path, bool directory, FileAttributes attributesToAdd, FileAttributes attributesToRemove)
	{
		VerifyPath (path, directory);

		if ((attributesToRemove & attributesToAdd) != 0)
			throw new ArgumentException (Verbose.FILE_ATTRIBUTES_TO_SET_INTERSECT_WITH_ATTRIBUTES_TO_REMOVE);
		
		try
		{
			// GetAttributes also enforces the requested kind. A folder found where a file is
			// expected throws FileNotFoundException, which the catch below rethrows with a
			// localized message.
			FileAttributes attributesCurrent = GetAttributes (path, directory);

			// Removal is applied after addition, so a bit present in both would be removed. The
			// intersection check above rejects that case. Example: current ReadOnly|Archive, add
			// Hidden, remove Archive, result ReadOnly|Hidden.
			FileAttributes attributesNew = (attributesCurrent | attributesToAdd) & ~attributesToRemove;
			
			// Nothing is written when the result would be unchanged, so no write access is needed
			// and the result is returned as is.
			if (attributesCurrent == attributesNew) return attributesCurrent;

			File.SetAttributes (path, attributesNew);

			// Reads the attributes back because SetAttributes can silently ignore some bits. Any
			// difference from the requested value is reported as an operation failure instead of
			// being passed over. Normal (no attributes) reads back only alone, so it is left out.
			if ((File.GetAttributes (path) & ~FileAttributes.Normal) != (attributesNew & ~FileAttributes.Normal))
			{
				throw CreateOpFailedException_CantSetAttributes (path, directory);
			}

			return attributesNew;
		}
		catch (FileNotFoundException)
		{
			throw CreateFileNotFoundException (path, directory);
		}
	}
	
	/// <exception cref="HOperationFailedException">
	///   Reason of failure is other then those specified in next exceptions.
	/// </exception>
	///
	/// <exception cref="PathTooLongException">
	///   File path is longer than the system-defined maximum length.
	/// </exception>
	///
	/// <exception cref="DirectoryNotFoundException">
	///   Invalid directory part of specified path.
	/// </exception>
	///
	/// <exception cref="IOException">
	///   Specified file path points to an opened or locked file.
	/// </exception>
	///
	/// <exception cref="SystemException">
	///   A system error occurred. May be issue with file name.
	/// </exception>
	///
	/// <exception cref="ArgumentException">
	///   Argument <paramref name="path"/> does not conform to path syntax, that is it contains wildcard chars.<para/>
	/// </exception>
	///
	/// <exception cref="ArgumentNullException">
	///   Argument <paramref name="path"/> is <c>null</c>.
	/// </exception>
	internal static void Move (string sourcePath, string targetPath, bool directory)
	{
		// The checks run inside HOpFailedExceptionCreator.Do, so their failures come out through
		// that helper. The target must be free of any kind of object, because directory null is
		// passed.
		HOpFailedExceptionCreator.Do (() =>
		{
			VerifyExists (sourcePath, directory);
			VerifyNotExists (targetPath, null);
		});

		// A zero return from MoveFile means failure. The last Win32 error message is put into the
		// localized text with both full paths.
		if (0 == Win32_Core.MoveFile (sourcePath, targetPath))
		{
			throw HOpFailedExceptionCreator.Create (directory ? Verbose.CAN_NOT_RENAME_FOLDER__0__SOURCE_FOLDER_1__TARGET_FOLDER_2 : Verbose.CAN_NOT_RENAME_FILE__0__SOURCE_FILE_1__TARGET_FILE_2, HWin32Error.LastErrorMessage, HPath.GetFullPathIfPossible (sourcePath), HPath.GetFullPathIfPossible (targetPath));
		}
	}

	/// <summary>
	/// Used for both kinds so that callers only need to catch FileNotFoundException, whichever kind
	/// was missing.
	/// </summary>
	internal static FileNotFoundException CreateFileNotFoundException (string path, bool directory)
		=> new FileNotFoundException (string.Format (directory ? Verbose.FOLDER_NOT_FOUND_0 : Verbose.FILE_NOT_FOUND_0, HPath.GetFullPathIfPossible (path)));
	
	private static HOperationFailedException CreateOpFailedException_CantCheckIfExists (Exception error, string path, bool? directory)
	{
		HArgChecking.VerifyNotNulls (error, path);
		
		// Picks the wording by kind: null gives the generic "file object", true gives folder,
		// false gives file. The original message then takes placeholder {1} on a new line.
		string messageFmt = (directory == null ? Verbose.CAN_NOT_CHECK_IF_FILE_OBJECT_EXISTS_0 : directory.Value ? Verbose.CAN_NOT_CHECK_IF_FOLDER_EXISTS_0 : Verbose.CAN_NOT_CHECK_IF_FILE_EXISTS_0) + "\n{1}";

		return HOpFailedExceptionCreator.Create (messageFmt, HPath.GetFullPathIfPossible (path), error.Message);
	}
	
	/// <summary>
	/// The message names the kind of object that actually holds the name, not the kind that was
	/// requested.
	/// </summary>
	private static HUnsuccessException CreateUnsuccessException_FileNameIsOccupied (string path, bool byDirectory)
		=> HUnsuccessExceptionCreator.Create (byDirectory ? Verbose.FILE_NAME_IS_OCCUPIED_BY_EXISTING_FOLDER_0 : Verbose.FILE_NAME_IS_OCCUPIED_BY_EXISTING_FILE_0, HPath.GetFullPathIfPossible (path));

	private static HOperationFailedException CreateOpFailedException_CantSetAttributes (string path, bool directory)
		=> HOpFailedExceptionCreator.Create (directory ? Verbose.CAN_NOT_CORRECTLY_SET_SOME_OF_ATTRIBUTES_TO_FOLDER_0 : Verbose.CAN_NOT_CORRECTLY_SET_SOME_OF_ATTRIBUTES_TO_FILE_0, HPath.GetFullPathIfPossible (path));

	public static class Verbose
	{
		/// <summary>
		/// Every entry first asks the resource lookup and uses it when found. Otherwise it falls
		/// back to built-in English or Russian text for the UI language, and any other language
		/// value counts as unreachable.
		/// </summary>
		public static string File => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "File", HInCodeSupportedLanguage.Russian => "Файл", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string Folder => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "Folder", HInCodeSupportedLanguage.Russian => "Папка", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string Path => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "Path", HInCodeSupportedLanguage.Russian => "Путь", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string FILE_ATTRIBUTES_TO_SET_INTERSECT_WITH_ATTRIBUTES_TO_REMOVE => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "File attributes to set intersect with attributes to remove.", HInCodeSupportedLanguage.Russian => "Файловые атрибуты для установки пересекаются с атрибутами на удаление.", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string FILE_NOT_FOUND_0 => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "File not found: \"{0}\".", HInCodeSupportedLanguage.Russian => "Файл не найден: \"{0}\".", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string FOLDER_NOT_FOUND_0 => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "Folder not found: \"{0}\".", HInCodeSupportedLanguage.Russian => "Папка не найдена: \"{0}\".", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string CAN_NOT_CHECK_IF_FILE_EXISTS_0 => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "Can not check if file exists: \"{0}\".", HInCodeSupportedLanguage.Russian => "Не удаётся проверить, существует ли файл: \"{0}\".", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string CAN_NOT_CHECK_IF_FOLDER_EXISTS_0 => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "Can not check if folder exists: \"{0}\".", HInCodeSupportedLanguage.Russian => "Не удаётся проверить, существует ли папка: \"{0}\".", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string CAN_NOT_CHECK_IF_FILE_OBJECT_EXISTS_0 => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "Can not check if file object exists: \"{0}\".", HInCodeSupportedLanguage.Russian => "Не удаётся проверить, существует ли файловый объект: \"{0}\".", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string FILE_NAME_IS_OCCUPIED_BY_EXISTING_FILE_0 => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "File name is occupied by existing file: \"{0}\".", HInCodeSupportedLanguage.Russian => "Файловое имя занято имеющимся файлом: \"{0}\".", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string FILE_NAME_IS_OCCUPIED_BY_EXISTING_FOLDER_0 => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "File name is occupied by existing folder: \"{0}\".", HInCodeSupportedLanguage.Russian => "Файловое имя занято имеющейся папкой: \"{0}\".", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string CAN_NOT_CORRECTLY_SET_SOME_OF_ATTRIBUTES_TO_FILE_0 => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "Can not correctly some of attributes to file: \"{0}\".", HInCodeSupportedLanguage.Russian => "Не удаётся корректно установить некоторые из атрибутов на файл: \"{0}\".", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string CAN_NOT_CORRECTLY_SET_SOME_OF_ATTRIBUTES_TO_FOLDER_0 => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "Can not correctly some of attributes to folder: \"{0}\".", HInCodeSupportedLanguage.Russian => "Не удаётся корректно установить некоторые из атрибутов на папку: \"{0}\".", _ => throw HAssertionFailure.DEAD_BRANCH () };
		/// <summary>
		/// Placeholder {0} takes the system error message, and {1} and {2} take the source and
		/// target paths.
		/// </summary>
		public static string CAN_NOT_RENAME_FILE__0__SOURCE_FILE_1__TARGET_FILE_2 => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "Can not rename file.\n{0}\nSource file: \"{1}\".\nTarget file: \"{2}\".", HInCodeSupportedLanguage.Russian => "Не удаётся переименовать файл.\n{0}\nИсходный файл: \"{1}\".\nКонечный файл: \"{2}\".", _ => throw HAssertionFailure.DEAD_BRANCH () };
		public static string CAN_NOT_RENAME_FOLDER__0__SOURCE_FOLDER_1__TARGET_FOLDER_2 => HCommonHlpResources.TryGetString (MethodBase.GetCurrentMethod ()) ?? HInCodeSupportedLanguageSelector.UILanguage switch { HInCodeSupportedLanguage.English => "Can not rename folder.\n{0}\nSource folder: \"{1}\".\nTarget folder: \"{2}\".", HInCodeSupportedLanguage.Russian => "Не удаётся переименовать папку.\n{0}\nИсходная папка: \"{1}\".\nКонечная папка: \"{2}\".", _ => throw HAssertionFailure.DEAD_BRANCH () };
	}
}

}
