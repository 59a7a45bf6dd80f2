/*
 * STAND-IN part of the Windows shell's link object (see ShellLinkInterfaces.cs): the data of one
 * shortcut and its reading and writing as a real .lnk file in the shell-link binary layout:
 * header (flags, file attributes, times, size, icon index, show command, hot key), target ID list
 * (kept as raw bytes), link info (local base path, or network share name, plus common path suffix),
 * string data (description, relative path, working directory, arguments, icon location) and extra
 * data (environment-variable blocks for the target and the icon; other blocks are kept as they are).
 * Own code, written from the file layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace CommonHelpers
{
	internal sealed class ShellLinkFile
	{
		#region Layout constants

		private const int HeaderSize = 0x4C;

		private const uint HasLinkTargetIDList = 0x00000001;
		private const uint HasLinkInfo         = 0x00000002;
		private const uint HasName             = 0x00000004;
		private const uint HasRelativePath     = 0x00000008;
		private const uint HasWorkingDir       = 0x00000010;
		private const uint HasArguments        = 0x00000020;
		private const uint HasIconLocation     = 0x00000040;
		private const uint IsUnicode           = 0x00000080;
		private const uint ForceNoLinkInfo     = 0x00000100;
		private const uint HasExpString        = 0x00000200;
		private const uint HasExpIcon          = 0x00004000;

		/// <summary>Flags that follow from the data present; they are worked out again on each save.</summary>
		private const uint StructureFlags = HasLinkTargetIDList | HasLinkInfo | HasName | HasRelativePath | HasWorkingDir | HasArguments |
		                                    HasIconLocation | IsUnicode | HasExpString | HasExpIcon;

		private const uint VolumeIDAndLocalBasePath = 0x1;
		private const uint CommonNetworkRelativeLinkAndPathSuffix = 0x2;

		private const uint EnvironmentVariableDataBlock = 0xA0000001;
		private const uint IconEnvironmentDataBlock     = 0xA0000007;
		private const int EnvironmentBlockSize = 0x314;
		private const int EnvironmentAnsiLength = 260;

		private static readonly Encoding Ansi = Encoding.Latin1;

		#endregion

		#region Data

		/// <summary>All link flags; the structure flags among them are set by Save from the data.</summary>
		public uint LinkFlags;
		public uint FileAttributes;
		public long CreationTime;
		public long AccessTime;
		public long WriteTime;
		public uint FileSize;
		public int IconIndex;
		public int ShowCommand = 1;
		public ushort HotKey;

		/// <summary>The target's ID list in memory form (items and the two-byte terminator), or null.</summary>
		public byte[] IDList;
		/// <summary>The target path as link info holds it (expanded), or null.</summary>
		public string TargetPath;
		/// <summary>The target path with environment variable references, or null.</summary>
		public string TargetWithVariables;
		public string Description;
		public string RelativePath;
		public string WorkingDirectory;
		public string Arguments;
		public string IconLocation;
		/// <summary>The icon location with environment variable references, or null.</summary>
		public string IconLocationWithVariables;

		/// <summary>Extra data blocks this object does not interpret, each with its signature.</summary>
		private readonly List<KeyValuePair<uint, byte[]>> _OtherExtraData_ = new List<KeyValuePair<uint, byte[]>>();

		#endregion

		#region Target

		/// <summary>Sets the target path; a path that names environment variables keeps them, link info gets them expanded.</summary>
		public void SetTargetPath(string path)
		{
			IDList = null;
			RelativePath = null;
			if (path.IndexOf('%') >= 0)
			{
				TargetWithVariables = path;
				TargetPath = Environment.ExpandEnvironmentVariables(path);
			}
			else
			{
				TargetWithVariables = null;
				TargetPath = path;
			}
			if (TargetPath.Length == 0) TargetPath = null;
			TakeTargetFileData(TargetPath);
		}

		/// <summary>Sets the target as an ID list; the path data no longer apply.</summary>
		public void SetTargetIDList(byte[] idList)
		{
			IDList = idList;
			TargetPath = null;
			TargetWithVariables = null;
			RelativePath = null;
			TakeTargetFileData(null);
		}

		public string GetTargetPath(bool raw)
		{
			if (TargetWithVariables != null) return raw ? TargetWithVariables : Environment.ExpandEnvironmentVariables(TargetWithVariables);
			return TargetPath ?? "";
		}

		/// <summary>The header describes the target file: attributes, times and size, when it exists here.</summary>
		private void TakeTargetFileData(string path)
		{
			FileAttributes = 0;
			CreationTime = AccessTime = WriteTime = 0;
			FileSize = 0;
			if (path == null) return;
			try
			{
				FileSystemInfo info = Directory.Exists(path) ? new DirectoryInfo(path) : File.Exists(path) ? new FileInfo(path) : null;
				if (info == null) return;
				FileAttributes = (uint)info.Attributes;
				CreationTime = info.CreationTimeUtc.ToFileTimeUtc();
				AccessTime = info.LastAccessTimeUtc.ToFileTimeUtc();
				WriteTime = info.LastWriteTimeUtc.ToFileTimeUtc();
				if (info is FileInfo file) FileSize = unchecked((uint)file.Length);
			}
			catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
			{
				// A target that can't be examined is described as unknown.
			}
		}

		public void SetIconLocation(string path, int index)
		{
			IconLocation = path.Length == 0 ? null : path;
			IconLocationWithVariables = path.IndexOf('%') >= 0 ? path : null;
			IconIndex = index;
		}

		#endregion

		#region Reading

		/// <summary>Reads a .lnk file; throws InvalidDataException when the bytes are not of the layout.</summary>
		public static ShellLinkFile Read(byte[] bytes)
		{
			var reader = new Reader(bytes);
			var link = new ShellLinkFile();

			if (reader.U32() != HeaderSize || reader.Guid() != ShellLinkApi.CLSID_ShellLink) throw new InvalidDataException("Not a shell link file.");
			link.LinkFlags      = reader.U32();
			link.FileAttributes = reader.U32();
			link.CreationTime   = reader.I64();
			link.AccessTime     = reader.I64();
			link.WriteTime      = reader.I64();
			link.FileSize       = reader.U32();
			link.IconIndex      = reader.I32();
			link.ShowCommand    = reader.I32();
			link.HotKey         = reader.U16();
			reader.Skip(10);

			uint flags = link.LinkFlags;
			if ((flags & HasLinkTargetIDList) != 0) link.IDList = reader.Bytes(reader.U16());
			if ((flags & HasLinkInfo) != 0)
			{
				int size = reader.I32();
				link.TargetPath = ReadLinkInfo(new Reader(reader.Bytes(size - 4), 4));
			}
			bool unicode = (flags & IsUnicode) != 0;
			if ((flags & HasName) != 0)         link.Description      = reader.CountedString(unicode);
			if ((flags & HasRelativePath) != 0) link.RelativePath     = reader.CountedString(unicode);
			if ((flags & HasWorkingDir) != 0)   link.WorkingDirectory = reader.CountedString(unicode);
			if ((flags & HasArguments) != 0)    link.Arguments        = reader.CountedString(unicode);
			if ((flags & HasIconLocation) != 0) link.IconLocation     = reader.CountedString(unicode);

			// Extra data: blocks until one of size less than 4 (the terminal block); a file may end without it.
			while (reader.Remaining >= 4)
			{
				int blockSize = reader.I32();
				if (blockSize < 4) break;
				if (blockSize < 8) throw new InvalidDataException("Extra data block too small.");
				uint signature = reader.U32();
				byte[] data = reader.Bytes(blockSize - 8);
				switch (signature)
				{
					case EnvironmentVariableDataBlock when (flags & HasExpString) != 0:
						link.TargetWithVariables = ReadEnvironmentBlock(data);
						break;
					case IconEnvironmentDataBlock when (flags & HasExpIcon) != 0:
						link.IconLocationWithVariables = ReadEnvironmentBlock(data);
						break;
					default:
						link._OtherExtraData_.Add(new KeyValuePair<uint, byte[]>(signature, data));
						break;
				}
			}
			return link;
		}

		/// <summary>Link info (its size field already read): the local base path or network share name, with the common path suffix.</summary>
		private static string ReadLinkInfo(Reader info)
		{
			int headerSize = info.I32();
			uint flags = info.U32();
			info.I32(); // volume ID offset
			int localBasePathOffset = info.I32();
			int networkLinkOffset = info.I32();
			int suffixOffset = info.I32();
			int localBasePathOffsetUnicode = 0, suffixOffsetUnicode = 0;
			if (headerSize >= 0x24)
			{
				localBasePathOffsetUnicode = info.I32();
				suffixOffsetUnicode = info.I32();
			}

			string basePath = null;
			if ((flags & VolumeIDAndLocalBasePath) != 0)
				basePath = localBasePathOffsetUnicode != 0 ? info.ZStringAt(localBasePathOffsetUnicode, true) : info.ZStringAt(localBasePathOffset, false);
			else if ((flags & CommonNetworkRelativeLinkAndPathSuffix) != 0)
			{
				Reader network = info.At(networkLinkOffset);
				network.I32(); // size
				network.U32(); // flags
				int netNameOffset = network.I32();
				network.I32(); // device name offset
				network.U32(); // provider type
				int netNameOffsetUnicode = netNameOffset > 0x14 ? network.I32() : 0;
				basePath = netNameOffsetUnicode != 0 ? info.ZStringAt(networkLinkOffset + netNameOffsetUnicode, true)
				                                     : info.ZStringAt(networkLinkOffset + netNameOffset, false);
			}
			if (basePath == null) return null;

			string suffix = suffixOffsetUnicode != 0 ? info.ZStringAt(suffixOffsetUnicode, true) : suffixOffset != 0 ? info.ZStringAt(suffixOffset, false) : "";
			if (suffix.Length == 0) return basePath;
			return basePath.EndsWith("\\", StringComparison.Ordinal) ? basePath + suffix : basePath + "\\" + suffix;
		}

		private static string ReadEnvironmentBlock(byte[] data)
		{
			if (data.Length < EnvironmentBlockSize - 8) throw new InvalidDataException("Environment data block too small.");
			string unicode = ZString(Encoding.Unicode.GetString(data, EnvironmentAnsiLength, EnvironmentAnsiLength * 2));
			return unicode.Length != 0 ? unicode : ZString(Ansi.GetString(data, 0, EnvironmentAnsiLength));
		}

		private static string ZString(string s)
		{
			int end = s.IndexOf('\0');
			return end < 0 ? s : s.Substring(0, end);
		}

		#endregion

		#region Writing

		public byte[] Write()
		{
			var output = new MemoryStream();
			var writer = new BinaryWriter(output, Encoding.Unicode);

			byte[] linkInfo = TargetPath != null && (LinkFlags & ForceNoLinkInfo) == 0 ? BuildLinkInfo(TargetPath) : null;
			uint flags = LinkFlags & ~StructureFlags | IsUnicode;
			if (IDList != null) flags |= HasLinkTargetIDList;
			if (linkInfo != null) flags |= HasLinkInfo;
			if (!string.IsNullOrEmpty(Description)) flags |= HasName;
			if (!string.IsNullOrEmpty(RelativePath)) flags |= HasRelativePath;
			if (!string.IsNullOrEmpty(WorkingDirectory)) flags |= HasWorkingDir;
			if (!string.IsNullOrEmpty(Arguments)) flags |= HasArguments;
			if (!string.IsNullOrEmpty(IconLocation)) flags |= HasIconLocation;
			if (TargetWithVariables != null) flags |= HasExpString;
			if (IconLocationWithVariables != null) flags |= HasExpIcon;
			LinkFlags = flags;

			writer.Write(HeaderSize);
			writer.Write(ShellLinkApi.CLSID_ShellLink.ToByteArray());
			writer.Write(flags);
			writer.Write(FileAttributes);
			writer.Write(CreationTime);
			writer.Write(AccessTime);
			writer.Write(WriteTime);
			writer.Write(FileSize);
			writer.Write(IconIndex);
			writer.Write(ShowCommand);
			writer.Write(HotKey);
			writer.Write(new byte[10]);

			if (IDList != null)
			{
				writer.Write(checked((ushort)IDList.Length));
				writer.Write(IDList);
			}
			if (linkInfo != null) writer.Write(linkInfo);

			foreach (string s in new[] { Description, RelativePath, WorkingDirectory, Arguments, IconLocation })
			{
				if (string.IsNullOrEmpty(s)) continue;
				writer.Write(checked((ushort)s.Length));
				writer.Write(Encoding.Unicode.GetBytes(s));
			}

			if (TargetWithVariables != null) WriteEnvironmentBlock(writer, EnvironmentVariableDataBlock, TargetWithVariables);
			if (IconLocationWithVariables != null) WriteEnvironmentBlock(writer, IconEnvironmentDataBlock, IconLocationWithVariables);
			foreach (KeyValuePair<uint, byte[]> block in _OtherExtraData_)
			{
				writer.Write(block.Value.Length + 8);
				writer.Write(block.Key);
				writer.Write(block.Value);
			}
			writer.Write(0); // terminal block

			writer.Flush();
			return output.ToArray();
		}

		/// <summary>
		/// Link info for a path: a network share ("\\server\share\rest") as network link and suffix,
		/// anything else as volume ID (of unknown drive) and local base path; ANSI and Unicode forms.
		/// </summary>
		private static byte[] BuildLinkInfo(string path)
		{
			const int headerSize = 0x24;
			var body = new MemoryStream();
			var bodyWriter = new BinaryWriter(body);
			uint flags;
			int volumeIdOffset = 0, localBasePathOffset = 0, networkLinkOffset = 0, localBasePathOffsetUnicode = 0;
			string suffix = "";

			int shareEnd = -1;
			if (path.StartsWith("\\\\", StringComparison.Ordinal))
			{
				int serverEnd = path.IndexOf('\\', 2);
				if (serverEnd > 2)
				{
					shareEnd = path.IndexOf('\\', serverEnd + 1);
					if (shareEnd < 0) shareEnd = path.Length;
					if (shareEnd == serverEnd + 1) shareEnd = -1;
				}
			}

			if (shareEnd > 0)
			{
				flags = CommonNetworkRelativeLinkAndPathSuffix;
				string netName = path.Substring(0, shareEnd);
				suffix = shareEnd < path.Length ? path.Substring(shareEnd + 1) : "";
				networkLinkOffset = headerSize;
				byte[] netNameAnsi = AnsiZ(netName), netNameUnicode = UnicodeZ(netName);
				const int networkHeaderSize = 0x1C;
				bodyWriter.Write(networkHeaderSize + netNameAnsi.Length + netNameUnicode.Length);
				bodyWriter.Write(0u);                    // no device name, no provider type
				bodyWriter.Write(networkHeaderSize);     // net name offset
				bodyWriter.Write(0);                     // device name offset
				bodyWriter.Write(0u);                    // provider type
				bodyWriter.Write(networkHeaderSize + netNameAnsi.Length); // net name offset (Unicode)
				bodyWriter.Write(0);                     // device name offset (Unicode)
				bodyWriter.Write(netNameAnsi);
				bodyWriter.Write(netNameUnicode);
			}
			else
			{
				flags = VolumeIDAndLocalBasePath;
				volumeIdOffset = headerSize;
				bodyWriter.Write(0x11);  // volume ID size
				bodyWriter.Write(0u);    // drive type: unknown
				bodyWriter.Write(0u);    // serial number
				bodyWriter.Write(0x10);  // volume label offset
				bodyWriter.Write((byte)0);
				localBasePathOffset = headerSize + (int)body.Length;
				bodyWriter.Write(AnsiZ(path));
			}
			int suffixOffset = headerSize + (int)body.Length;
			bodyWriter.Write(AnsiZ(suffix));
			if (flags == VolumeIDAndLocalBasePath)
			{
				localBasePathOffsetUnicode = headerSize + (int)body.Length;
				bodyWriter.Write(UnicodeZ(path));
			}
			int suffixOffsetUnicode = headerSize + (int)body.Length;
			bodyWriter.Write(UnicodeZ(suffix));
			bodyWriter.Flush();

			var result = new MemoryStream();
			var resultWriter = new BinaryWriter(result);
			resultWriter.Write(headerSize + (int)body.Length);
			resultWriter.Write(headerSize);
			resultWriter.Write(flags);
			resultWriter.Write(volumeIdOffset);
			resultWriter.Write(localBasePathOffset);
			resultWriter.Write(networkLinkOffset);
			resultWriter.Write(suffixOffset);
			resultWriter.Write(localBasePathOffsetUnicode);
			resultWriter.Write(suffixOffsetUnicode);
			resultWriter.Write(body.ToArray());
			resultWriter.Flush();
			return result.ToArray();
		}

		private static void WriteEnvironmentBlock(BinaryWriter writer, uint signature, string value)
		{
			var ansi = new byte[EnvironmentAnsiLength];
			var unicode = new byte[EnvironmentAnsiLength * 2];
			byte[] a = Ansi.GetBytes(value), u = Encoding.Unicode.GetBytes(value);
			Array.Copy(a, ansi, Math.Min(a.Length, ansi.Length - 1));
			Array.Copy(u, unicode, Math.Min(u.Length, unicode.Length - 2));
			writer.Write(EnvironmentBlockSize);
			writer.Write(signature);
			writer.Write(ansi);
			writer.Write(unicode);
		}

		private static byte[] AnsiZ(string s) => Ansi.GetBytes(s + "\0");
		private static byte[] UnicodeZ(string s) => Encoding.Unicode.GetBytes(s + "\0");

		#endregion

		#region Reader

		/// <summary>Bounds-checked little-endian reading; a read past the end is InvalidDataException.</summary>
		private sealed class Reader
		{
			private readonly byte[] _Bytes_;
			private readonly int _Base_;
			private int _Position_;

			/// <param name="positionBase">Offset of the first byte within the structure, for offsets counted from an earlier field.</param>
			public Reader(byte[] bytes, int positionBase = 0)
			{
				_Bytes_ = bytes;
				_Base_ = positionBase;
				_Position_ = 0;
			}

			public int Position => _Position_;
			public int Remaining => _Bytes_.Length - _Position_;

			private int Take(int count)
			{
				if (count < 0 || count > Remaining) throw new InvalidDataException("Unexpected end of shell link data.");
				int at = _Position_;
				_Position_ += count;
				return at;
			}

			public void Skip(int count) => Take(count);
			public ushort U16() => BitConverter.ToUInt16(_Bytes_, Take(2));
			public uint U32() => BitConverter.ToUInt32(_Bytes_, Take(4));
			public int I32() => BitConverter.ToInt32(_Bytes_, Take(4));
			public long I64() => BitConverter.ToInt64(_Bytes_, Take(8));
			public Guid Guid() => new Guid(new ReadOnlySpan<byte>(_Bytes_, Take(16), 16));
			public byte[] Bytes(int count)
			{
				int at = Take(count);
				var result = new byte[count];
				Array.Copy(_Bytes_, at, result, 0, count);
				return result;
			}

			public string CountedString(bool unicode)
			{
				int count = U16();
				return unicode ? Encoding.Unicode.GetString(_Bytes_, Take(count * 2), count * 2) : Ansi.GetString(_Bytes_, Take(count), count);
			}

			/// <summary>A reader placed at an offset counted from the start of the structure.</summary>
			public Reader At(int offset)
			{
				var reader = new Reader(_Bytes_, _Base_);
				reader.Take(offset - _Base_);
				return reader;
			}

			/// <summary>A NUL-terminated string at an offset counted from the start of the structure.</summary>
			public string ZStringAt(int offset, bool unicode)
			{
				int start = offset - _Base_;
				if (start < 0 || start > _Bytes_.Length) throw new InvalidDataException("Shell link string offset out of range.");
				int end = start;
				if (unicode)
				{
					while (end + 1 < _Bytes_.Length && (_Bytes_[end] != 0 || _Bytes_[end + 1] != 0)) end += 2;
					if (end + 1 >= _Bytes_.Length) throw new InvalidDataException("Unterminated shell link string.");
					return Encoding.Unicode.GetString(_Bytes_, start, end - start);
				}
				while (end < _Bytes_.Length && _Bytes_[end] != 0) end++;
				if (end >= _Bytes_.Length) throw new InvalidDataException("Unterminated shell link string.");
				return Ansi.GetString(_Bytes_, start, end - start);
			}
		}

		#endregion
	}
}
