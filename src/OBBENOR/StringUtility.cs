/*
 * Collects the paths of .lua files under a directory tree, splits call-shaped text such as
 * name(arg, arg) into a name and argument strings, and turns separator-delimited text into typed
 * sets or lists that are written to an IOctetsStream. For each element type, three methods form a
 * chain. ToXxxSetArray or ToXxxListArray creates a temporary collection, the matching ToArray
 * overload parses the text into it, and Marshal writes the element count followed by each element.
 * ParseFunc cuts out the parenthesised text and passes it to ParseParam, which calls FindNextData
 * repeatedly to find where each argument ends. Every method is static and shares no state, working
 * only on its arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace OBBENOR
{
    public static class StringUtility
    {
        /// <summary>
        /// Walks the tree depth-first: the matching files of a directory are appended before any of
        /// its subdirectories are visited. Full paths are appended to the caller's list, which is
        /// never cleared, so repeated calls accumulate results.
        /// </summary>
        static public void GetAllFile(string strDir, List<string> oVecFilePath)
        {
			DirectoryInfo _dirInfo		=	new DirectoryInfo(strDir);

			FileInfo[] files			=	_dirInfo.GetFiles("*.lua");
			foreach (FileInfo _file in files)
			{
				oVecFilePath.Add(_file.FullName);
			}
			DirectoryInfo[] dirs		=	_dirInfo.GetDirectories();

			foreach (DirectoryInfo _dir in dirs)
				GetAllFile(_dir.FullName, oVecFilePath);

		}

		/// <summary>
		/// Returns the exclusive end index of the data item that starts at nStart. That is the
		/// first ';', ',', space or tab found outside quotes and at bracket depth zero, or one past
		/// the last non-whitespace character when the item runs to the end. Returns -1 when the
		/// start is out of range, only whitespace remains, a closing bracket has no opener, a quote
		/// or bracket is left open, or a closing quote is followed by an unexpected character.
		/// </summary>
		static public int FindNextData(string rstrDataValue, int nStart)
		{
			// An empty string fails here too, because any nStart >= 0 is then >= Length.
			if (nStart < 0 || nStart >= rstrDataValue.Length)
				return -1;

			if (rstrDataValue.Length == 0)
				return -1;

			// Skips leading newline, carriage return, space and tab characters, so the item begins
			// at its first visible character.
			while (nStart < rstrDataValue.Length)
			{
				if (rstrDataValue[nStart] == '\n' || rstrDataValue[nStart] == '\r' || rstrDataValue[nStart] == ' '
					|| rstrDataValue[nStart] == '\t')
				{
					nStart++;
					continue;
				}
				else
				{
					break;
				}
			}

			if (nStart == rstrDataValue.Length)
				return -1;

			// nEnd is the last non-whitespace character of the whole string, not of the current
			// item, so it only bounds the scan below.
			int nEnd	=	rstrDataValue.Length - 1;
			while (nEnd >= 0
				&& (rstrDataValue[nEnd] == '\n' || rstrDataValue[nEnd] == '\r' || rstrDataValue[nEnd] == ' '
				|| rstrDataValue[nEnd] == '\t'))
			{
				nEnd--;
				
			}

			if (nEnd < nStart)
				return -1;

			int nBraceNum	=	0;		/// {}[]()<> 个数
			// TextMode is 1 while the scan is inside a double-quoted string and 0 outside it.
			// Separators inside quotes are therefore not treated as item ends.
			int TextMode	=	0;
			while (nStart <= nEnd)
			{			
				if (TextMode == 0)
				{
					if (rstrDataValue[nStart] == '\"')
						TextMode++;
				}
				else
				{
					if (rstrDataValue[nStart] == '\"')
					{
						// A quote preceded by a backslash is escaped and keeps the scan inside the
						// string. For example, in "a\"b" only the last quote closes it.
						if (nStart > 0 && rstrDataValue[nStart - 1] != '\\')
						{
							TextMode--;
							// Right after a closing quote, the next character must be a separator
							// or a closing bracket. For example, "ab"c yields -1. The check is
							// skipped when the quote is the last visible character.
							if (nStart < nEnd
								&& rstrDataValue[nStart + 1] != ';'
								&& rstrDataValue[nStart + 1] != ','
								&& rstrDataValue[nStart + 1] != ' '
								&& rstrDataValue[nStart + 1] != '\t'
								&& rstrDataValue[nStart + 1] != ')'
								&& rstrDataValue[nStart + 1] != ']'
								&& rstrDataValue[nStart + 1] != '>'
								&& rstrDataValue[nStart + 1] != '}')
							{
								return -1;
							}
						}
					}
				}

				// Bracket counting runs whether or not TextMode is set. Bracket characters inside
				// a quoted string still change the depth, and all four kinds share one counter, so
				// "(" and "]" cancel each other.
				if (rstrDataValue[nStart] == '{' || rstrDataValue[nStart] == '[' || rstrDataValue[nStart] == '('
					|| rstrDataValue[nStart] == '<')
				{
					nBraceNum++;
				}

				if (rstrDataValue[nStart] == '}' || rstrDataValue[nStart] == ']' || rstrDataValue[nStart] == ')'
					|| rstrDataValue[nStart] == '>')
				{
					nBraceNum--;
				}

				// A closing bracket with no opener before it makes the item invalid at once.
				if (nBraceNum < 0)
					return -1;

				// A separator ends the item only at depth zero and outside quotes. Trace for
				// "f(1,2), 3" from 0: the comma at index 3 is inside the parentheses, so the
				// result is 6, the comma after ')'.
				if (TextMode == 0 && nBraceNum == 0)
				{
					if (rstrDataValue[nStart] == ';' || rstrDataValue[nStart] == ',' || rstrDataValue[nStart] == ' '
					|| rstrDataValue[nStart] == '\t')
					return nStart;
				}

				nStart++;
			}

			// Reaching nEnd without a separator returns nEnd + 1. Trace for "  7 " from 0: leading
			// spaces are skipped to index 2, nEnd is 2, and the result is 3.
			if (TextMode == 0 && nBraceNum == 0)
				return nStart;

			// A quote or bracket that is still open at the end of the text makes the whole item
			// undelimitable.
			return -1;
		}

		/// <summary>
		/// Splits argument text into strings, one per item found by FindNextData. Each result is
		/// trimmed and loses one pair of surrounding quotes. On failure, ArgList still holds the
		/// arguments collected before the bad item, and false is returned.
		/// </summary>
		static public bool ParseParam(string strFuncParam, out string[] ArgList)
		{
			List<string> ParamLink	=	new List<string>();

			// Trim removes all Unicode whitespace, which is wider than the four whitespace
			// characters the loops below test for.
			strFuncParam	=	strFuncParam.Trim();
			int nParamNumber	=	0;
			int nStart			=	0;

			// Empty or whitespace-only input is a valid call with no arguments: the result is true
			// with an empty array.
			if (nStart == strFuncParam.Length)
			{
				ArgList	=	ParamLink.ToArray();
				return true;
			}
			// Leading separators are skipped, so ",,a" starts at index 2 and yields just "a".
			while (nStart < strFuncParam.Length
					&& (strFuncParam[nStart] == '\n' || strFuncParam[nStart] == '\r' || strFuncParam[nStart] == ' '
					|| strFuncParam[nStart] == '\t' || strFuncParam[nStart] == ',' || strFuncParam[nStart] == ';'))
			{
				nStart++;
			}
			while (nStart < strFuncParam.Length)
			{
				int nEnd	=	FindNextData(strFuncParam, nStart);
				// When the end of an item cannot be found, parsing stops without consuming the
				// rest of the text.
				if (nEnd == -1 || nEnd == 0)
				{
					ArgList	=	ParamLink.ToArray();
					return false;
				}

				// The item runs from nStart up to, but not including, the separator that
				// FindNextData returned.
				string str	=	strFuncParam.Substring(nStart, nEnd - nStart);
				str	=	str.Trim();

				// Only one pair of surrounding quotes is removed, and escapes inside are left as
				// written. The argument "a,b" (with its quotes) yields a,b, because the comma
				// inside quotes did not split it. A lone quote character of length 1 is kept as
				// is.
				if (str.Length >= 2 && str[0] == '\"' && str[str.Length - 1] == '\"')
					str	=	str.Substring(1, str.Length - 2);

				ParamLink.Add(str);
				nParamNumber++;
				// Parsing resumes at the separator. The loop below then skips whole runs of
				// separators and whitespace, so "1,,2" gives two arguments, not an empty one
				// between them.
				nStart	=	nEnd;

				while (nStart < strFuncParam.Length)
				{
					if (strFuncParam[nStart] == '\n' || strFuncParam[nStart] == '\r' || strFuncParam[nStart] == ' '
						|| strFuncParam[nStart] == '\t' || strFuncParam[nStart] == ',' || strFuncParam[nStart] == ';')
					{
						nStart++;
						continue;
					}
					else
					{
						break;
					}
				}
			}

			ArgList	=	ParamLink.ToArray();
			return true;
		}
		/// <summary>
		/// The name is everything before the first '(' after the outer Trim, so "foo (x)" gives the
		/// name "foo " with its trailing space. Arguments come from between that '(' and the last
		/// ')', and any text after the last ')' is ignored. Without '(' the whole string becomes
		/// the name, ArgList stays null and the result is true.
		/// </summary>
		static public bool ParseFunc(string strCmd, out string strFuncName, out string[] ArgList)
		{
			strFuncName = string.Empty;
			// ArgList stays null on the no-parenthesis path and on the two early false returns, so
			// callers must check it before use.
			ArgList = null;

			strCmd = strCmd.Trim();
			int nStart = strCmd.IndexOf('(');
			if (nStart < 0)
			{
				nStart = strCmd.Length;
			}

			strFuncName = strCmd.Substring(0, nStart);
			if (nStart < strCmd.Length)
			{
				// Using the last ')' keeps nested calls intact: "f(g(1),2)" passes "g(1),2" to
				// ParseParam.
				int nEnd = strCmd.LastIndexOf(')');
				if (nEnd < 0)
					return false;

				// Rejects text like "f)(" where the only ')' comes before the '('.
				if (nStart >= nEnd)
					return false;

				string strParam = strCmd.Substring(nStart + 1, nEnd - nStart - 1);
				return ParseParam(strParam, out ArgList);
			}
			return true;
		}

		/// <summary>
		/// Accepts only enum types and returns false without touching the set otherwise. For the
		/// numeric, bool and string sets, the non-generic overloads below are picked instead, since
		/// overload resolution prefers them over this generic one. Duplicates collapse in the set.
		/// </summary>
		static public bool ToArray<T>(string strLine, char cSeperator, SortedSet<T> oResult) where T : struct, IComparable
		{
			if (!typeof(T).IsEnum)
				return false;
			
			strLine	=	strLine.Trim();
			// Empty or whitespace-only text adds nothing and counts as success.
			if (strLine.Length == 0)
				return true;

			// An empty piece, such as the middle of "A,,B", fails to parse and makes the whole
			// call return false.
			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					T tOut	=	(T)System.Enum.Parse(typeof(T), sp[i]);
					oResult.Add(tOut);
				}
				catch (Exception _e)
				{
					// Returns on the first bad piece, so items parsed before it stay in oResult.
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Works like the set overload, but keeps input order and duplicates, and also takes
		/// numbers (e.g. "1|2|3" into a List&lt;uint&gt;).
		/// </summary>
		static public bool ToArray<T>(this string strLine, char cSeperator, List<T> oResult) where T : struct
		{
			// Numbers go through Convert.ChangeType, which uses the current culture, unlike the
			// float and double overloads further down that use the invariant culture.
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					T tOut	=	typeof(T).IsEnum ? (T)System.Enum.Parse(typeof(T), sp[i]) : (T)System.Convert.ChangeType(sp[i], typeof(T));
					oResult.Add(tOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Writes the count as a compact uint32, then each element in the set's ascending order.
		/// The same stream is returned for chaining.
		/// </summary>
		static public IOctetsStream Marshal(IOctetsStream os, SortedSet<sbyte> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (sbyte p in ot)
				os.Marshal(p);

			return os;
		}	

		/// <summary>
		/// Only the first character of cSeperator is used, and an empty separator string throws.
		/// Nothing is written to the stream unless every piece parses.
		/// </summary>
		static public bool ToINT8setArray(string strLine, string cSeperator, IOctetsStream os)
		{
			SortedSet<sbyte>	TempArray	=	new SortedSet<sbyte>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, SortedSet<sbyte> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					// A value outside -128..127, such as "200", throws inside the try and makes
					// the call return false.
					sbyte nOut	=	sbyte.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		static public IOctetsStream Marshal(IOctetsStream os, SortedSet<byte> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (byte p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToUINT8setArray(string strLine, string cSeperator, IOctetsStream os)
		{
			SortedSet<byte>	TempArray	=	new SortedSet<byte>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		/// <summary>
		/// Parsed bytes must be in 0..255; "-1" or "256" fails the whole line.
		/// </summary>
		static public bool ToArray(string strLine, char cSeperator, SortedSet<byte> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					byte nOut	=	byte.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}


		static public IOctetsStream Marshal(IOctetsStream os, SortedSet<bool> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (bool p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToboolSetArray(string strLine, string cSeperator, IOctetsStream os)
		{
			SortedSet<bool>	TempArray	=	new SortedSet<bool>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		/// <summary>
		/// Each piece is read as a long, and any nonzero value becomes true. Words like "true" fail
		/// to parse. Because it is a set, at most two values survive: "1,0,5" becomes {false, true}
		/// with count 2.
		/// </summary>
		static public bool ToArray(string strLine, char cSeperator, SortedSet<bool> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					long nOut	=	long.Parse(sp[i]);
					oResult.Add(nOut != 0);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}


		static public IOctetsStream Marshal(IOctetsStream os, SortedSet<ushort> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (ushort p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToUINT16SetArray(string strLine, string cSeperator, IOctetsStream os)
		{
			SortedSet<ushort>	TempArray	=	new SortedSet<ushort>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, SortedSet<ushort> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					// Range 0..65535, so "70000" fails with an overflow and the call returns
					// false.
					ushort nOut	=	ushort.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}


		static public IOctetsStream Marshal(IOctetsStream os, SortedSet<short> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (short p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToINT16SetArray(string strLine, string cSeperator, IOctetsStream os)
		{
			SortedSet<short>	TempArray	=	new SortedSet<short>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, SortedSet<short> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					short nOut	=	short.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		static public IOctetsStream Marshal(IOctetsStream os, SortedSet<uint> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (uint p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToUINT32SetArray(string strLine, string cSeperator, IOctetsStream os)
		{
			SortedSet<uint>	TempArray	=	new SortedSet<uint>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		/// <summary>
		/// Negative pieces such as "-3" cannot be parsed as uint and fail the call.
		/// </summary>
		static public bool ToArray(string strLine, char cSeperator, SortedSet<uint> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					uint nOut	=	uint.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}


		static public IOctetsStream Marshal(IOctetsStream os, SortedSet<int> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (int p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToINT32SetArray(string strLine, string cSeperator, IOctetsStream os)
		{
			SortedSet<int>	TempArray	=	new SortedSet<int>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, SortedSet<int> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					int nOut	=	int.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		static public IOctetsStream Marshal(IOctetsStream os, SortedSet<ulong> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (ulong p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToUINT64SetArray(string strLine, string cSeperator, IOctetsStream os)
		{
			SortedSet<ulong>	TempArray	=	new SortedSet<ulong>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		/// <summary>
		/// Pieces must be non-negative and fit in 64 bits. The set also drops repeats, so "5,5,1"
		/// marshals as count 2 followed by 1 and 5.
		/// </summary>
		static public bool ToArray(string strLine, char cSeperator, SortedSet<ulong> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					ulong nOut	=	ulong.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}


		static public IOctetsStream Marshal(IOctetsStream os, SortedSet<long> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (long p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToINT64SetArray(string strLine, string cSeperator, IOctetsStream os)
		{
			SortedSet<long>	TempArray	=	new SortedSet<long>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, SortedSet<long> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					long nOut	=	long.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		static public IOctetsStream Marshal(IOctetsStream os, SortedSet<float> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (float p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool TofloatSetArray(string strLine, string cSeperator, IOctetsStream os)
		{
			SortedSet<float>	TempArray	=	new SortedSet<float>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		/// <summary>
		/// The culture-independent parse means "1.5" is read the same on every machine.
		/// </summary>
		static public bool ToArray(string strLine, char cSeperator, SortedSet<float> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					// float.Parse uses the invariant culture, so the decimal separator it expects
					// is the same on every machine.
					float nOut	=	float.Parse(sp[i], CultureInfo.InvariantCulture);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Elements are written in ascending numeric order, not in the order they appeared in the
		/// text.
		/// </summary>
		static public IOctetsStream Marshal(IOctetsStream os, SortedSet<double> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (double p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool TodoubleSetArray(string strLine, string cSeperator, IOctetsStream os)
		{
			SortedSet<double>	TempArray	=	new SortedSet<double>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, SortedSet<double> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					double nOut	=	double.Parse(sp[i], CultureInfo.InvariantCulture);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		
		static public IOctetsStream Marshal(IOctetsStream os, SortedSet<string> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (string p in ot)
				os.Marshal(p);

			return os;
		}	


		static public bool TostringSetArray(string strLine, string cSeperator, IOctetsStream os)
		{
			SortedSet<string>	TempArray	=	new SortedSet<string>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		/// <summary>
		/// Strings need no parsing, so this overload never returns false. Pieces are trimmed and
		/// repeats collapse: "b, a,b" becomes {"a","b"}. An empty piece is kept as an empty string.
		/// </summary>
		static public bool ToArray(string strLine, char cSeperator, SortedSet<string> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				oResult.Add(sp[i].Trim());
			}

			return true;
		}
		/// <summary>
		/// Unlike the set versions, elements are written in insertion order and duplicates are
		/// kept, so the count equals the number of pieces in the text.
		/// </summary>
		static public IOctetsStream Marshal(IOctetsStream os, List<sbyte> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (sbyte p in ot)
				os.Marshal(p);

			return os;
		}	
		/// <summary>
		/// Delegates to the List&lt;sbyte&gt; overload, not the generic extension, so element
		/// parsing uses sbyte.Parse directly.
		/// </summary>
		static public bool ToINT8ListArray(string strLine, string cSeperator, IOctetsStream os)
		{
			List<sbyte>	TempArray	=	new List<sbyte>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, List<sbyte> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					sbyte nOut	=	sbyte.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		static public IOctetsStream Marshal(IOctetsStream os, List<byte> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (byte p in ot)
				os.Marshal(p);

			return os;
		}	
		static public bool ToUINT8ListArray(string strLine, string cSeperator, IOctetsStream os)
		{
			List<byte>	TempArray	=	new List<byte>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, List<byte> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					byte nOut	=	byte.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}


		static public IOctetsStream Marshal(IOctetsStream os, List<bool> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (bool p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToboolListArray(string strLine, string cSeperator, IOctetsStream os)
		{
			List<bool>	TempArray	=	new List<bool>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		/// <summary>
		/// Same nonzero-means-true rule as the bool set, but every piece is kept: "1,0,5" becomes
		/// [true, false, true] with count 3.
		/// </summary>
		static public bool ToArray(string strLine, char cSeperator, List<bool> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					long nOut	=	long.Parse(sp[i]);
					oResult.Add(nOut != 0);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}


		static public IOctetsStream Marshal(IOctetsStream os, List<ushort> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (ushort p in ot)
				os.Marshal(p);

			return os;
		}	

		/// <summary>
		/// The stream receives nothing if any piece is outside 0..65535.
		/// </summary>
		static public bool ToUINT16ListArray(string strLine, string cSeperator, IOctetsStream os)
		{
			List<ushort>	TempArray	=	new List<ushort>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, List<ushort> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					ushort nOut	=	ushort.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}


		static public IOctetsStream Marshal(IOctetsStream os, List<short> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (short p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToINT16ListArray(string strLine, string cSeperator, IOctetsStream os)
		{
			List<short>	TempArray	=	new List<short>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, List<short> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					short nOut	=	short.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		static public IOctetsStream Marshal(IOctetsStream os, List<uint> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (uint p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToUINT32ListArray(string strLine, string cSeperator, IOctetsStream os)
		{
			List<uint>	TempArray	=	new List<uint>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, List<uint> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					uint nOut	=	uint.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}


		static public IOctetsStream Marshal(IOctetsStream os, List<int> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (int p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToINT32ListArray(string strLine, string cSeperator, IOctetsStream os)
		{
			List<int>	TempArray	=	new List<int>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, List<int> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					// A non-numeric piece such as "x" stops parsing and returns false, and the
					// temporary list is discarded by the caller.
					int nOut	=	int.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		static public IOctetsStream Marshal(IOctetsStream os, List<ulong> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (ulong p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToUINT64ListArray(string strLine, string cSeperator, IOctetsStream os)
		{
			List<ulong>	TempArray	=	new List<ulong>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, List<ulong> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					ulong nOut	=	ulong.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}


		static public IOctetsStream Marshal(IOctetsStream os, List<long> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (long p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool ToINT64ListArray(string strLine, string cSeperator, IOctetsStream os)
		{
			List<long>	TempArray	=	new List<long>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, List<long> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					long nOut	=	long.Parse(sp[i]);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Writes the count followed by each float in list order, as parsed with the invariant
		/// culture.
		/// </summary>
		static public IOctetsStream Marshal(IOctetsStream os, List<float> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (float p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool TofloatListArray(string strLine, string cSeperator, IOctetsStream os)
		{
			List<float>	TempArray	=	new List<float>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, List<float> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					float nOut	=	float.Parse(sp[i], CultureInfo.InvariantCulture);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		static public IOctetsStream Marshal(IOctetsStream os, List<double> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (double p in ot)
				os.Marshal(p);

			return os;
		}	

		static public bool TodoubleListArray(string strLine, string cSeperator, IOctetsStream os)
		{
			List<double>	TempArray	=	new List<double>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		static public bool ToArray(string strLine, char cSeperator, List<double> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				sp[i]	=	sp[i].Trim();

				try
				{
					double nOut	=	double.Parse(sp[i], CultureInfo.InvariantCulture);
					oResult.Add(nOut);
				}
				catch (Exception _e)
				{
					return false;
				}
			}

			return true;
		}

		
		static public IOctetsStream Marshal(IOctetsStream os, List<string> ot)
		{
			os.PushBackCompactUint32((uint)ot.Count);

			foreach (string p in ot)
				os.Marshal(p);

			return os;
		}	


		/// <summary>
		/// Never fails on content, because the string overload always succeeds, but an empty
		/// separator argument still throws.
		/// </summary>
		static public bool TostringListArray(string strLine, string cSeperator, IOctetsStream os)
		{
			List<string>	TempArray	=	new List<string>();
			if (!ToArray(strLine, cSeperator[0], TempArray))
				return false;

			Marshal(os, TempArray);

			return true;
		}

		/// <summary>
		/// Empty pieces are kept, so "a,,b" gives ["a", "", "b"], and "a" followed by a trailing
		/// separator gives ["a", ""].
		/// </summary>
		static public bool ToArray(string strLine, char cSeperator, List<string> oResult)
		{		
			strLine	=	strLine.Trim();
			if (strLine.Length == 0)
				return true;

			string[] sp	=	strLine.Split(cSeperator);

			int i	=	0;
			for (i = 0; i < sp.Length; i++)
			{
				oResult.Add(sp[i].Trim());
			}

			return true;
		}

	}
}
