/*
 * Wraps file and folder existence checks so callers get either a plain answer or one kind of
 * operation-failed error. The Check methods return false only when the helper reports
 * FileNotFoundException and throw for any other failure, with the helper's message appended. The
 * Verify methods return quietly when the item exists and otherwise always throw.
 */
using System;
using System.IO;

using CommonHelpers;

namespace SqlCatPP
{
	static class FileNameHlp
	{
		public static bool CheckFileExists(string filePath)
		{
			Exception exc;
			if (HFile.CheckExists(filePath, out exc))
				return true;
			if (exc is FileNotFoundException)
				return false;
			throw OpFailedExceptionCreator.Create(/*Message*/
				"Can not check existence of file \"{0}\".\n{1}", filePath, exc.Message);
		}
		public static bool CheckFolderExists(string folderPath)
		{
			Exception exc;
			if (HDirectory.CheckExists(folderPath, out exc))
				return true;
			if (exc is FileNotFoundException)
				return false;
			throw OpFailedExceptionCreator.Create(/*Message*/
				"Can not check existence of folder \"{0}\".\n{1}", folderPath, exc.Message);
		}

		public static void VerifyFileExists(string filePath)
		{
			Exception exc;
			// Both branches throw, but with different messages, so the user can tell a missing
			// file from a check that could not be made.
			if (!HFile.CheckExists(filePath, out exc))
			{
				if (exc is FileNotFoundException)
					throw OpFailedExceptionCreator.Create(/*Message*/
						"File not found: \"{0}\".", filePath);
				else
					throw OpFailedExceptionCreator.Create(/*Message*/
						"Can not check existence of file \"{0}\".\n{1}", filePath, exc.Message);
			}
		}
		public static void VerifyFolderExists(string folderPath)
		{
			Exception exc;
			if (!HDirectory.CheckExists(folderPath, out exc))
			{
				if (exc is FileNotFoundException)
					throw OpFailedExceptionCreator.Create(/*Message*/
						"Folder not found: \"{0}\".", folderPath);
				else
					throw OpFailedExceptionCreator.Create(/*Message*/
						"Can not check existence of folder \"{0}\".\n{1}", folderPath, exc.Message);
			}
		}
	}
}
