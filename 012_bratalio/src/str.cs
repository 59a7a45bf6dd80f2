using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;

namespace bratalio {
		/// <summary>
		/// Implements standard library helper methods over 'string' type and the like.
		/// </summary>
		public static class str {

		public static string AsSingleLine(string multilineStr) {
			if (multilineStr==null) { return null; }
			// "\r\n" is listed first so it splits as one break and not two; each break becomes a
			// single space, so "a\r\nb" gives "a b".
			return System.String.Join(" ",multilineStr.Split(new string[]{"\r\n","\r","\n"},StringSplitOptions.None));
		}

		public static string AsSingleLine(string messageFmt,params object[] args) {
			return AsSingleLine(FMT(messageFmt,args));
		}

		public static string AsSingleLineOrNull(string multilineStr) {
			return EmptyAsNull(AsSingleLine(multilineStr));
		}

		public static string AsSingleLineOrEmpty(string multilineStr) {
			return AsSingleLine(multilineStr) ?? System.String.Empty;
		}
	
			/// <summary>
			/// Verifies that an index was found.
			/// </summary>
			/// <returns>the index when it is not negative</returns>
			/// <exception cref="ArgumentOutOfRangeException">thrown when the index is negative</exception>
   		public static int VerifyListIndexOf(int idx) {
		   if (idx<0) {
		   		throw new ArgumentOutOfRangeException(nameof(idx),idx,"The string was not found in the list.");
		   }
		   return idx;
   		}
		
		[failure_as_minus_1]
		public static int ListIndexOf(string str,List<string> strings) {
			// Both branches return the same value: -1 when not found, otherwise the first index.
			// Null entries and a null str are matched by default equality.
			int idx=strings.IndexOf(str); if (idx<0) { return idx; } else { return idx;
		}}

		[failure_as_minus_1]
		public static int InvariantListIndexOf(string str,List<string> strings) {
			// Only the first match is returned; duplicates further down are ignored.
			return strings.FindIndex((val)=>System.String.Compare(str,val,StringComparison.InvariantCultureIgnoreCase)==0);
		}

		[failure_as_minus_1]
		public static int CCListIndexOf(string str,List<string> strings) {
			return strings.FindIndex((val)=>System.String.Compare(str,val,StringComparison.CurrentCultureIgnoreCase)==0);
		}
		
		[strict_result]
		public static int StrictListIndexOf(string str,List<string> strings) {
			// The Strict variants turn the -1 "not found" result into an
			// ArgumentOutOfRangeException.
			return VerifyListIndexOf(ListIndexOf(str,strings));
		}
		
		[strict_result]
		public static int StrictInvariantListIndexOf(string str,List<string> strings) {
			return VerifyListIndexOf(InvariantListIndexOf(str,strings));
		}
		
		[strict_result]
		public static int StrictCCListIndexOf(string str,List<string> strings) {
			return VerifyListIndexOf(CCListIndexOf(str,strings));
		}
		
		public static bool IsOneOf(string str,List<string> strings) {
		  return ListIndexOf(str,strings)>=0;
		}
		
		public static bool InvariantIsOneOf(string str,List<string> strings) {
		  return InvariantListIndexOf(str,strings)>=0;
		}
		
		public static bool CCIsOneOf(string str,List<string> strings) {
		  return CCListIndexOf(str,strings)>=0;
		}

		[failure_as_minus_1]
		public static int ListIndexOf(string str,List<string> strings,bool ignoreCase) {
			// With ignoreCase set, this overload compares using the invariant culture; without it
			// the match is exact and ordinal.
			return ignoreCase ? InvariantListIndexOf(str,strings) : ListIndexOf(str,strings);
		}
		
		[failure_as_minus_1]
		public static int InvariantListIndexOf(string str,List<string> strings,bool ignoreCase) {
			// This overload behaves the same as ListIndexOf with ignoreCase.
			return ignoreCase ? InvariantListIndexOf(str,strings) : ListIndexOf(str,strings);
		}

		[failure_as_minus_1]
		public static int CCListIndexOf(string str,List<string> strings,bool ignoreCase) {
			// Only the case-insensitive path uses the current culture; the case-sensitive path is
			// an exact ordinal match.
			return ignoreCase ? CCListIndexOf(str,strings) : ListIndexOf(str,strings);
		}

		[strict_result]
		public static int StrictListIndexOf(string str,List<string> strings,bool ignoreCase) {
			return ignoreCase ? StrictInvariantListIndexOf(str,strings) : StrictListIndexOf(str,strings);
		}
		
		[strict_result]
		public static int StrictInvariantListIndexOf(string str,List<string> strings,bool ignoreCase) {
			return ignoreCase ? StrictInvariantListIndexOf(str,strings) : StrictListIndexOf(str,strings);
		}
		
		[strict_result]
		public static int StrictCCListIndexOf(string str,List<string> strings,bool ignoreCase) {
			return ignoreCase ? StrictCCListIndexOf(str,strings) : StrictListIndexOf(str,strings);
		}

		public static bool IsOneOf(string str,List<string> strings,bool ignoreCase) {
			return ListIndexOf(str,strings,ignoreCase)>=0;
		}
		
		public static bool InvariantIsOneOf(string str,List<string> strings,bool ignoreCase) {
			return InvariantListIndexOf(str,strings,ignoreCase)>=0;
		}
		
		public static bool CCIsOneOf(string str,List<string> strings,bool ignoreCase) {
			return CCListIndexOf(str,strings,ignoreCase)>=0;
		}


		public static int VerifyArgListIndexOf(int idx) {
		  return VerifyListIndexOf(idx);
		}

		[failure_as_minus_1]
		public static int ListIndexOf(string str,params string[] strings) {
			// The params array is copied into a new list on each call, so frequent calls allocate.
			return ListIndexOf(str,new List<string>(strings));
		}
		
		[failure_as_minus_1]
		public static int InvariantListIndexOf(string str,params string[] strings) {
			return InvariantListIndexOf(str,new List<string>(strings));
		}
		  
		[failure_as_minus_1]
		public static int CCListIndexOf(string str,params string[] strings) {
			return CCListIndexOf(str,new List<string>(strings));
		}
		
		[strict_result]
		public static int StrictListIndexOf(string str,params string[] strings) {
		  return StrictListIndexOf(str,new List<string>(strings));
		}
		
		[strict_result]
		public static int StrictInvariantListIndexOf(string str,params string[] strings) {
		  return StrictInvariantListIndexOf(str,new List<string>(strings));
		}
		
		[strict_result]
		public static int StrictCCListIndexOf(string str,params string[] strings) {
		  return StrictCCListIndexOf(str,new List<string>(strings));
		}
		
		public static bool IsOneOf(string str,params string[] strings) {
			return IsOneOf(str,new List<string>(strings));
		}
		
		public static bool InvariantIsOneOf(string str,params string[] strings) {
			return InvariantIsOneOf(str,new List<string>(strings));
		}
		
		public static bool CCIsOneOf(string str,params string[] strings) {
			return CCIsOneOf(str,new List<string>(strings));
		}

		[failure_as_minus_1]
		public static int ListIndexOf(bool ignoreCase,string str,params string[] strings) {
			return ignoreCase ? InvariantListIndexOf(str,strings) : ListIndexOf(str,strings);
		}
		
		[failure_as_minus_1]
		public static int InvariantListIndexOf(bool ignoreCase,string str,params string[] strings) {
			return ignoreCase ? InvariantListIndexOf(str,strings) : ListIndexOf(str,strings);
		}

		[failure_as_minus_1]
		public static int CCListIndexOf(bool ignoreCase,string str,params string[] strings) {
			return ignoreCase ? CCListIndexOf(str,strings) : ListIndexOf(str,strings);
		}

		[strict_result]
		public static int StrictListIndexOf(bool ignoreCase,string str,params string[] strings) {
			return ignoreCase ? StrictInvariantListIndexOf(str,strings) : StrictListIndexOf(str,strings);
		}
		
		[strict_result]
		public static int StrictInvariantListIndexOf(bool ignoreCase,string str,params string[] strings) {
			return ignoreCase ? StrictInvariantListIndexOf(str,strings) : StrictListIndexOf(str,strings);
		}
		
		[strict_result]
		public static int StrictCCListIndexOf(bool ignoreCase,string str,params string[] strings) {
			return ignoreCase ? StrictCCListIndexOf(str,strings) : StrictListIndexOf(str,strings);
		}

		public static bool IsOneOf(bool ignoreCase,string str,params string[] strings) {
			return ListIndexOf(ignoreCase,str,strings)>=0;
		}
		
		public static bool InvariantIsOneOf(bool ignoreCase,string str,params string[] strings) {
			return InvariantListIndexOf(ignoreCase,str,strings)>=0;
		}
		
		public static bool CCIsOneOf(bool ignoreCase,string str,params string[] strings) {
			return CCListIndexOf(ignoreCase,str,strings)>=0;
		}


		// string converters

		public static string AsAnsi(string str) {
	    if (str==null) { return null; }
	    // Characters outside Latin-1 are replaced during encoding and come back as '?', so the
	    // result has the same length but may lose characters.
	    var encoding=Encoding.Latin1;
	    return encoding.GetString(encoding.GetBytes(str));
		}

		// string utils

		public static bool StartsWithWhiteSpace(string str) {
			return !System.String.IsNullOrEmpty(str) ? System.Char.IsWhiteSpace(str[0]) : false;
		}

		public static bool EndsWithWhiteSpace(string str) {
			return !System.String.IsNullOrEmpty(str) ? System.Char.IsWhiteSpace(str[str.Length-1]) : false;
		}

		public static bool HasBoundaryWhiteSpace(string str) {
			return StartsWithWhiteSpace(str) || EndsWithWhiteSpace(str);
		}

		public static bool ContainsWhiteSpace(string str) {
			var result=false; if (!System.String.IsNullOrEmpty(str)) {
				for(var i=0;i<str.Length;i++) {
					if (System.Char.IsWhiteSpace(str[i])) { result=true; break; }
				}
			}
			return result;
		}
		
		public static bool ContainsDoubleWhiteSpace(string str) {
			var result=false; if (!System.String.IsNullOrEmpty(str)) {
				// Starts at 1 so each character is compared with the one before it; strings
				// shorter than 2 always yield false.
				for(var i=1;i<str.Length;i++) {
					if (System.Char.IsWhiteSpace(str[i-1]) && System.Char.IsWhiteSpace(str[i])) { result=true; break; }
				}
			}
			return result;
		}

		/// <summary>
		/// Denotes whether the argument 'str' is null|empty|whitespace only
		/// or surely contains some true content
		/// </summary>
		public static bool IsNLWS(string str) {
		  // Returns true when there is no real content, which is the opposite of what the
		  // summary's second clause suggests.
		  return System.String.IsNullOrWhiteSpace(str);
		}
		
		public static bool IsWS(string str) {
		  // Despite the name, whitespace-only strings count as content here; only null and empty
		  // are matched.
		  return System.String.IsNullOrEmpty(str);
		}
		
		public static bool IsWSNN(string str) {
	    // Only null is rejected; empty and whitespace strings pass.
	    return str!=null;
		}


		/// <summary>
		/// Implements ordinal comparison, note it is null safe, so a null argument can be passed
		/// </summary>
		/// <returns>
		/// true for full equality
		/// </returns>
    public static bool Equals(string str_1,string str_2) {
      return CompareOrdinal(str_1,str_2)==0;
    }


    public static bool Equals(string str_1,string str_2,bool ignoreCase) {
      return CompareOrdinal(str_1,str_2,ignoreCase)==0;
    }


     public static int CompareOrdinal(string str_1,string str_2) {
      // String.CompareOrdinal orders null before any string and treats two nulls as equal.
      return System.String.CompareOrdinal(str_1,str_2);
    }


     public static int CompareOrdinal(string str_1,string str_2,bool ignoreCase) {
      return ignoreCase ? System.String.Compare(str_1,str_2,StringComparison.OrdinalIgnoreCase) : CompareOrdinal(str_1,str_2);
    }


    public static int CompareInvariant(string str_1,string str_2) {
      return System.String.Compare(str_1,str_2,StringComparison.InvariantCulture);
    }


     public static int CompareInvariant(string str_1,string str_2,bool ignoreCase) {
      return ignoreCase ? System.String.Compare(str_1,str_2,StringComparison.InvariantCultureIgnoreCase) : CompareInvariant(str_1,str_2);
    }


    public static int CompareCC(string str_1,string str_2) {
      return System.String.Compare(str_1,str_2,StringComparison.CurrentCulture);
    }


     public static int CompareCC(string str_1,string str_2,bool ignoreCase) {
      return ignoreCase ? System.String.Compare(str_1,str_2,StringComparison.CurrentCultureIgnoreCase) : CompareCC(str_1,str_2);
    }


		public static string Join(char separator, params string[] values) {
			// The char is wrapped in a one-character string so that all entries, including nulls,
			// are joined as String.Join treats them.
			return System.String.Join(new string(new char[1]{separator}), values);
		}
		
		public static string JoinN(char separator, params string[] values) {
			return JoinN(new string(new char[1]{separator}), values);
		}

		public static string Join(string separator, params string[] values) {
			return System.String.Join(separator, values);
		}
		
		public static string JoinN(string separator, params string[] values) {
			// Null and empty values are dropped before joining, so no doubled separators appear;
			// whitespace-only values are kept.
			return System.String.Join(separator, values.Where((value)=>!System.String.IsNullOrEmpty(value)));
		}

		public static string Repeat(string str,int count) {
			var sb=new StringBuilder();
			// A count of zero or less gives an empty string; a null str appends nothing.
			for(int i=0;i<count;i++) { sb.Append(str); }
			return sb.ToString();
		}

		/// <summary>
		/// Retrieves the first char of a string. String shall not be empty to ensure proper function completion!
		/// </summary>
		/// <param name="str"></param>
		/// <returns>unicode char</returns>
		[strict_result]
		public static char StrictHeadChar([not_empty] string str) {
			// Throws IndexOutOfRangeException on empty and NullReferenceException on null.
			return str[0];
		}
			
			/// <summary>
			/// Retrieves the first char of a string, or null when the string is empty
			/// </summary>
			/// <param name="str"></param>
			/// <returns>unicode char or null</returns>
			public static char? HeadCharOrNull(string str) {
			  return !System.String.IsNullOrEmpty(str) ? str[0] : (char?)null;
			}
			
			/// <summary>
			/// Retrieves the last char of a string. String shall not be empty to ensure proper function completion!
			/// </summary>
			/// <param name="str"></param>
			/// <returns>unicode char</returns>
			[strict_result]
			public static char StrictLastChar([not_empty] string str) {
				return str[str.Length-1];
			}
			
			/// <summary>
			/// Retrieves the last char of a string, or null when the string is empty
			/// </summary>
			/// <param name="str"></param>
			/// <returns>unicode char or null</returns>
			public static char? LastCharOrNull(string str) {
			  return !System.String.IsNullOrEmpty(str) ? str[str.Length-1] : (char?)null;
			}
			
			/// <summary>
			/// accepts the first string argument as 'str', and only when it is empty, accepts the first non-empty one of the subsequent and optional 'substs' to return it from the method. Unless nothing valid can be found, method returns an empty string. Whitespace only is taken as a true string here.
			/// </summary>
			/// <param name="str"></param>
			/// <param name="substs"></param>
			/// <returns></returns>
			public static string Or(string str,params string[] substs) {
				// Only null or empty falls through; a whitespace-only str is returned as is.
				if (!System.String.IsNullOrEmpty(str)) { return str; }
				for(int i=0;i<substs.Length;i++) {
				  if (!System.String.IsNullOrEmpty(substs[i])) { return substs[i]; }
				}
				return System.String.Empty;
			}

			/// <summary>
			/// accepts the first string argument as 'str', and only when it is whitespace only (WS), accepts the first non-whitespace one of the subsequent and optional 'substs' to return it from the method. Unless nothing valid can be found, method returns an empty string.
			/// </summary>
			/// <param name="str"></param>
			/// <param name="substs"></param>
			/// <returns>any of available non-WS values or an empty string as the default</returns>
			public static string WSOr(string str,params string[] substs) {
				if (!System.String.IsNullOrWhiteSpace(str)) { return str; }
				for(int i=0;i<substs.Length;i++) {
				  if (!System.String.IsNullOrWhiteSpace(substs[i])) { return substs[i]; }
				}
				return System.String.Empty;
			}

			/// <summary>
			/// Returns null for a null or empty string, otherwise the string itself.
			/// Blank strings still remain a value.
			/// </summary>
			/// <param name="str"></param>
			/// <returns>nullable string</returns>
			public static string EmptyAsNull(string str) {
				return !System.String.IsNullOrEmpty(str) ? str : null;
			}

			public static string WSAsNull(string str) {
				return !System.String.IsNullOrWhiteSpace(str) ? str : null;
			}

			public static string Trim(ref string str) {
				// The ref argument is overwritten, so a null variable becomes an empty string even
				// though only trimming was asked for.
				return str=(str ?? System.String.Empty).Trim();
			}

			public static string TrimStart(ref string str) {
				return str=(str ?? System.String.Empty).TrimStart();
			}

			public static string TrimEnd(ref string str) {
				return str=(str ?? System.String.Empty).TrimEnd();
			}

			public static string NullAsEmpty(ref string str) {
				return str=str ?? System.String.Empty;
			}

		/// <summary>
		/// Returns a multi-line string as it is
		/// </summary>
		/// <param name="multilineStr"></param> 
		public static string TXT(string multilineStr) {
			return multilineStr;
		}

		/// <summary>
		/// Normalizes the line breaks of a multi-line string to '\n'
		/// </summary>
		public static string TXT_N(string multilineStr) {
			// "\r\n" is replaced first, so that a CRLF becomes one "\n" instead of two.
			return multilineStr?.Replace("\r\n","\n").Replace('\r','\n');
		}

		public static string TXT_E(string multilineStr) {
			return multilineStr ?? System.String.Empty;
		}


		/// <summary>
		/// Appends a string into a StringBuilder and returns the StringBuilder right after it has been updated
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="multilineStr"></param>
		/// <returns></returns>
		[returns_source]
		public static StringBuilder AppendText(StringBuilder sb,string multilineStr) {
			sb.Append(multilineStr); return sb;
		}
		
		[returns_source]
		public static StringBuilder AppendText(StringBuilder sb,[def_true] bool insertLineIfNotEmpty,string multilineStr) {
			text.AppendLine(sb,insertLineIfNotEmpty,multilineStr); return sb;
		}

		/// <summary>
		/// Formats a message and normalizes its line breaks
		/// </summary>
		/// <param name="messageFmt"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public static string FMT(string messageFmt,params object[] args) {
		  // With no args the format is not parsed, so braces in a plain message stay literal; with
		  // args, unescaped braces throw FormatException.
		  return TXT_N(args.Length>0 ? System.String.Format(messageFmt,args) : messageFmt);
		}


		/// <summary>
		/// Alias of TXT
		/// </summary>
		/// <param name="multilineStr"></param>
		/// <returns></returns>
		public static string TXT_I(string multilineStr) {
			return multilineStr;
		}

		/// <summary>
		/// Alias of EmptyAsNull
		/// </summary>
		/// <param name="multilineStr"></param>
		/// <returns></returns>
		public static string AsTextOrNull_I(string multilineStr) {
			return EmptyAsNull(multilineStr);
		}

		/// <summary>
		/// Alias of NullAsEmpty
		/// </summary>
		/// <param name="multilineStr"></param>
		/// <returns></returns>
		public static string AsTextOrEmpty_I(string multilineStr) {
			// The argument is a local copy, so only the returned value changes, not the caller's
			// variable.
			return NullAsEmpty(ref multilineStr);
		}

		/// <summary>
		/// Alias of AppendText
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="multilineStr"></param>
		/// <returns></returns>
		[returns_source]
		public static StringBuilder AppendText_I(StringBuilder sb,string multilineStr) {
			return AppendText(sb,multilineStr);
		}
		
		/// <summary>
		/// Alias of AppendText
		/// </summary>
		/// <param name="sb"></param>
		/// <param name="insertLineIfNotEmpty"></param>
		/// <param name="multilineStr"></param>
		/// <returns></returns>
		[returns_source]
		public static StringBuilder AppendText_I(StringBuilder sb,[def_true] bool insertLineIfNotEmpty,string multilineStr) {
			return AppendText(sb,insertLineIfNotEmpty,multilineStr);
		}

		/// <summary>
		/// Alias of FMT
		/// </summary>
		/// <param name="messageFmt"></param>
		/// <param name="args"></param>
		/// <returns></returns>
		public static string FMT_I(string messageFmt,params object[] args) {
		  return FMT(messageFmt,args);
		}

	}
}
