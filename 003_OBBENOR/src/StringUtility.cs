/*
 * Static helpers that collect Lua file paths from a directory tree, split function-call text such
 * as name(arg1, "arg 2", {a,b}) into a name and argument strings, and turn separator-delimited
 * text into typed sets or lists. Call text is handled in layers: ParseFunc finds the name and the
 * text between the parentheses, ParseParam walks that text token by token, and FindNextData finds
 * where each token ends by tracking quotes and bracket depth. Each ToXxxSetArray or ToXxxListArray
 * method first fills a local collection through the matching ToArray overload, then writes it to
 * an IOctetsStream through the matching Marshal overload. The stream receives nothing when parsing
 * fails. All state is passed through arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace OBBENOR {
	public class StringUtility {
		/// <summary>
		/// Appends the full path of every *.lua file under strDir to oVecFilePath, recursing into
		/// each subdirectory. The list is only appended to, so existing entries stay and a second
		/// call adds the same paths again.
		/// </summary>
		public static void GetAllFile(string strDir , List<string> oVecFilePath) {
			DirectoryInfo dir = new DirectoryInfo(strDir);
			FileInfo[] fis = dir.GetFiles("*.lua");
			foreach (FileInfo fi in fis)
			{
				oVecFilePath.Add(fi.FullName);
			}
			// Get all dir file
			DirectoryInfo[] dirs = dir.GetDirectories();
			// Depth-first order: all files of a directory come before any file from its
			// subdirectories, each subdirectory being fully walked before the next one.
			foreach (DirectoryInfo subDir in dirs)
			{
				GetAllFile(subDir.FullName,oVecFilePath);
			}
			
		}
		
		/// <summary>
		/// Returns the index just past the token that starts at nStart (after leading whitespace):
		/// either the first ';', ',', space or tab outside quotes and brackets, or one past the
		/// last non-whitespace character. Returns -1 if nStart is out of range, the rest is blank,
		/// a closer has no opener, a quote or bracket is still open at the end, or a closing quote
		/// is followed by an unexpected character. Example: "f(1,2) x" from 0 gives 6, because the
		/// comma sits at depth 1 and the space after ')' is at depth 0.
		/// </summary>
		public static int FindNextData(string rstrDataValue , int nStart) {
			if ((nStart < 0) || (nStart >= rstrDataValue.Length)) {
				return -1;
			}
			// Skips leading whitespace so the token scan starts on real content.
			while ((nStart < rstrDataValue.Length) && ((rstrDataValue[nStart] == '\n') || (rstrDataValue[nStart] == '\r') || (rstrDataValue[nStart] == ' ') || (rstrDataValue[nStart] == '\t'))) {
				++nStart;
			}
			// The remainder is only whitespace, so there is no token to find.
			if (nStart == rstrDataValue.Length) {
				return -1;
			}
			// nEnd marks the last non-whitespace character of the whole string, not of this token,
			// so the scan below and the fallback result both stop there.
			int nEnd = (rstrDataValue.Length-1);
			while ((nEnd >= 0) && ((rstrDataValue[nEnd] == '\n') || (rstrDataValue[nEnd] == '\r') || (rstrDataValue[nEnd] == ' ') || (rstrDataValue[nEnd] == '\t'))) {
				--nEnd;
			}
			if (nEnd < nStart) {
				return -1;
			}
			// nQuota is 1 while inside a double-quoted run and 0 outside it. nBracket is the
			// current depth of {, [, ( and <.
			int nQuota = 0;
			int nBracket = 0;
			while (nStart <= nEnd) {
				// An opening quote is any '"' seen outside a quote. A later '"' closes it unless
				// the character before it is a backslash, so \" stays inside the quoted text.
				if (nQuota == 0) {
					if ('"' == rstrDataValue[nStart]) {
						++nQuota;
					}
				} else if (('"' == rstrDataValue[nStart]) && (nStart > 0) && ('\\' != rstrDataValue[(nStart-1)])) {
					--nQuota;
					// A closing quote must be the last character or be followed by ';', ',',
					// space, tab or a closer. For example, "ab"c fails with -1.
					if ((nStart < nEnd) && (';' != rstrDataValue[(nStart+1)]) && (',' != rstrDataValue[(nStart+1)]) && (' ' != rstrDataValue[(nStart+1)]) && ('\t' != rstrDataValue[(nStart+1)]) && (')' != rstrDataValue[(nStart+1)]) && (']' != rstrDataValue[(nStart+1)]) && ('>' != rstrDataValue[(nStart+1)]) && ('}' != rstrDataValue[(nStart+1)])) {
						return -1;
					}
				}
				// Brackets are counted whether or not the scan is inside quotes, and '<' and '>'
				// count as brackets too, so a lone '<' leaves the depth open and gives -1 at the
				// end.
				if (('{' == rstrDataValue[nStart]) || ('[' == rstrDataValue[nStart]) || ('(' == rstrDataValue[nStart]) || ('<' == rstrDataValue[nStart])) {
					++nBracket;
				}
				if (('}' == rstrDataValue[nStart]) || (']' == rstrDataValue[nStart]) || (')' == rstrDataValue[nStart]) || ('>' == rstrDataValue[nStart])) {
					--nBracket;
					// A closer with no matching opener, for example "a>b", fails at once.
					if (nBracket < 0) {
						return -1;
					}
				}
				// A separator only ends the token at depth 0 and outside quotes. The returned
				// index points at the separator itself, so the caller's substring excludes it.
				if ((nQuota == 0) && (nBracket == 0)) {
					if ((';' == rstrDataValue[nStart]) || (',' == rstrDataValue[nStart]) || (' ' == rstrDataValue[nStart]) || ('\t' == rstrDataValue[nStart])) {
						return nStart;
					}
				}
				++nStart;
			}
			// The scan reached nEnd with everything balanced, so nStart is now nEnd + 1. For
			// example, "abc  " from 0 returns 3.
			if ((nQuota == 0) && (nBracket== 0)) {
				return nStart;
			}
			return -1;
		}
		
		/// <summary>
		/// Splits the text between a call's parentheses into argument strings. Runs of whitespace,
		/// ',' and ';' between tokens are skipped, so "a,,b" yields two arguments, not three.
		/// Example: `1, "x y", {2,3}` becomes ["1", "x y", "{2,3}"]. Blank input returns true with
		/// an empty array. On a FindNextData failure it returns false, and ArgList holds the
		/// arguments parsed so far.
		/// </summary>
		public static bool ParseParam(string strFuncParam , out string[] ArgList) {
			List<string> vecArg = new List<string>();
			string strData = strFuncParam.Trim();
			int nCurPos = 0;
			// Leading separators are skipped so that FindNextData starts on the first argument
			// character.
			while ((nCurPos < strData.Length) && ((strData[nCurPos] == '\n') || (strData[nCurPos] == '\r') || (strData[nCurPos] == ' ') || (strData[nCurPos] == '\t') || (strData[nCurPos] == ',') || (strData[nCurPos] == ';'))) {
				++nCurPos;
			}
			if (nCurPos == strData.Length) {
				ArgList = vecArg.ToArray();
				return true;
			}
			while (nCurPos < strData.Length) {
				int nFindPos = OBBENOR.StringUtility.FindNextData(strData , nCurPos);
				// A result of 0 is also treated as failure, alongside -1.
				if ((-1 == nFindPos) || (nFindPos == 0)) {
					//	fuck, read error
					ArgList = vecArg.ToArray();
					return false;
				}
				// Takes the text from the token start up to, but not including, the separator
				// index FindNextData returned.
				string szArg = strData.Substring(nCurPos , (nFindPos-nCurPos));
				szArg = szArg.Trim();
				// Removes exactly one pair of surrounding double quotes. Backslash escapes inside
				// are kept as written, and unquoted tokens such as {2,3} keep their brackets.
				if ((szArg.Length >= 2) && (szArg[0] == '"') && (szArg[(szArg.Length-1)] == '"')) {
					//	remove quota
					szArg = szArg.Substring(1 , (szArg.Length-2));
				}
				vecArg.Add(szArg);
				nCurPos = nFindPos;
				// Moves past the separator and any further separators. Reaching the end of the
				// string ends the loop.
				while ((nCurPos < strData.Length) && ((strData[nCurPos] == '\n') || (strData[nCurPos] == '\r') || (strData[nCurPos] == ' ') || (strData[nCurPos] == '\t') || (strData[nCurPos] == ',') || (strData[nCurPos] == ';'))) {
					++nCurPos;
				}
			}
			ArgList = vecArg.ToArray();
			return true;
		}
		
		/// <summary>
		/// Splits "name(params)" into a name and parsed arguments. Text without '(' is taken whole
		/// as the name and returns true with ArgList left null, so callers must allow a null array.
		/// Example: print("a", 2) gives "print" and ["a", "2"].
		/// </summary>
		public static bool ParseFunc(string strCmd , out string strFuncName , out string[] ArgList) {
			strFuncName = "";
			ArgList = null;
			string strData = strCmd.Trim();
			int nLeftParenthesis = strData.IndexOf('(');
			// With no '(' the name spans the whole trimmed string, which makes the branch below
			// skip.
			if (nLeftParenthesis < 0) {
				nLeftParenthesis = strData.Length;
			}
			// The name is not trimmed on its right side, so "foo (1)" yields "foo " with a
			// trailing space.
			strFuncName = strData.Substring(0 , nLeftParenthesis);
			if (nLeftParenthesis < strData.Length) {
				// Uses the last ')' so that nested parentheses inside the arguments stay in the
				// parameter text. Anything after that last ')' is dropped.
				int nRightParenthesis = strData.LastIndexOf(')');
				if (nRightParenthesis < 0) {
					//	fuck, no right
					return false;
				}
				// Rejects a ')' that appears only before the '('. strFuncName is already set when
				// this returns false, while ArgList stays null.
				if (nLeftParenthesis >= nRightParenthesis) {
					//	fuck, no right
					return false;
				}
				// Passes only the characters strictly between the first '(' and the last ')' to
				// ParseParam, which also fills ArgList.
				string strParam = strData.Substring((nLeftParenthesis+1) , (nRightParenthesis-nLeftParenthesis-1));
				return OBBENOR.StringUtility.ParseParam(strParam , out ArgList);
			}
			return true;
		}
		
		/// <summary>
		/// Parses separator-delimited enum names or numeric values into oResult. A non-enum T
		/// returns false without reading the line. Blank input returns true and adds nothing.
		/// Values collapse into the sorted set, so duplicates disappear.
		/// </summary>
		public static bool ToArray<T> (string strLine , char cSeperator , SortedSet<T> oResult) where T : struct , IComparable {
			if (typeof(T).IsEnum == false) {
				return false;
			}
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			// Every piece is trimmed and parsed with Enum.Parse, which is case-sensitive here. An
			// empty piece, as in "A,,B", or an unknown name throws and gives false, but values
			// added before the failure stay in oResult.
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add((T)Enum.Parse(typeof(T) , strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Same as the set version, but keeps input order and duplicates: "A,B,A" adds three
		/// entries.
		/// </summary>
		public static bool ToArray<T> (string strLine , char cSeperator , List<T> oResult) where T : struct {
			if (typeof(T).IsEnum == false) {
				return false;
			}
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add((T)Enum.Parse(typeof(T) , strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Writes the element count as a compact uint32, then each value in ascending set order. It
		/// returns the same stream so calls can be chained.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , SortedSet<sbyte> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a sorted set of sbyte and writes it to os. Only the first character
		/// of cSeperator is used, and an empty cSeperator throws IndexOutOfRangeException. On a
		/// parse failure nothing is written.
		/// </summary>
		public static bool ToINT8setArray(string strLine , string cSeperator , IOctetsStream os) {
			SortedSet<sbyte> oData = new SortedSet<sbyte> ();
			// Binds to the non-generic sbyte overload below, which C# prefers over the generic
			// enum ToArray when both fit.
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		/// <summary>
		/// Convert.ToSByte accepts -128 to 127. "200" overflows, and an empty piece from "1,,2" is
		/// a format error, so both return false. "3,1,3" leaves {1,3}.
		/// </summary>
		public static bool ToArray(string strLine , char cSeperator , SortedSet<sbyte> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToSByte(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Same layout as the sbyte overload: compact count, then the values in ascending order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , SortedSet<byte> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a sorted set of byte and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToUINT8setArray(string strLine , string cSeperator , IOctetsStream os) {
			SortedSet<byte> oData = new SortedSet<byte> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		/// <summary>
		/// Convert.ToByte accepts 0 to 255, so "-1" and "256" both return false.
		/// </summary>
		public static bool ToArray(string strLine , char cSeperator , SortedSet<byte> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToByte(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// A SortedSet&lt;bool&gt; holds at most two values, false then true, so the count written
		/// is 0, 1 or 2.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , SortedSet<bool> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a sorted set of bool and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToboolSetArray(string strLine , string cSeperator , IOctetsStream os) {
			SortedSet<bool> oData = new SortedSet<bool> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , SortedSet<bool> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					// Each piece must be an integer, and any nonzero value is true. The text
					// "true" fails, and "1,2,0" gives {false, true}.
					Int64 nValue = Int64.Parse(strDatas[i]);
					oResult.Add((0 != nValue));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then ushort values in ascending order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , SortedSet<ushort> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a sorted set of ushort and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToUINT16SetArray(string strLine , string cSeperator , IOctetsStream os) {
			SortedSet<ushort> oData = new SortedSet<ushort> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , SortedSet<ushort> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					// Accepts 0 to 65535, so negative or larger values fail the whole call.
					oResult.Add(Convert.ToUInt16(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then short values in ascending order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , SortedSet<short> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a sorted set of short and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToINT16SetArray(string strLine , string cSeperator , IOctetsStream os) {
			SortedSet<short> oData = new SortedSet<short> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , SortedSet<short> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					// Accepts -32768 to 32767.
					oResult.Add(Convert.ToInt16(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then uint values in ascending order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , SortedSet<uint> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a sorted set of uint and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToUINT32SetArray(string strLine , string cSeperator , IOctetsStream os) {
			SortedSet<uint> oData = new SortedSet<uint> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , SortedSet<uint> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					// A negative value such as "-1" overflows and returns false.
					oResult.Add(Convert.ToUInt32(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then int values in ascending order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , SortedSet<int> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a sorted set of int and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToINT32SetArray(string strLine , string cSeperator , IOctetsStream os) {
			SortedSet<int> oData = new SortedSet<int> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , SortedSet<int> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToInt32(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then ulong values in ascending order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , SortedSet<ulong> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a sorted set of ulong and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToUINT64SetArray(string strLine , string cSeperator , IOctetsStream os) {
			SortedSet<ulong> oData = new SortedSet<ulong> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , SortedSet<ulong> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToUInt64(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then long values in ascending order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , SortedSet<long> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a sorted set of long and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToINT64SetArray(string strLine , string cSeperator , IOctetsStream os) {
			SortedSet<long> oData = new SortedSet<long> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , SortedSet<long> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToInt64(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// The cast to float does not change the value. Each element goes to the float overload of
		/// os.Marshal in ascending order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , SortedSet<float> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				float vk = (float)(i);
				os.Marshal(vk);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a sorted set of float and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool TofloatSetArray(string strLine , string cSeperator , IOctetsStream os) {
			SortedSet<float> oData = new SortedSet<float> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , SortedSet<float> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					// float.Parse follows the current culture, so whether "1.5" parses depends on
					// that culture's decimal separator. The line is split on cSeperator before
					// parsing.
					oResult.Add(float.Parse(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then double values in ascending order through the double overload of
		/// os.Marshal.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , SortedSet<double> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				double vk = (double)(i);
				os.Marshal(vk);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a sorted set of double and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool TodoubleSetArray(string strLine , string cSeperator , IOctetsStream os) {
			SortedSet<double> oData = new SortedSet<double> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , SortedSet<double> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add((double)(Convert.ToDouble(strDatas[i])));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then the strings in the set's sort order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , SortedSet<string> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a sorted set of string and writes it to os. ToArray for strings
		/// cannot fail, so this always returns true unless cSeperator is empty.
		/// </summary>
		public static bool TostringSetArray(string strLine , string cSeperator , IOctetsStream os) {
			SortedSet<string> oData = new SortedSet<string> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , SortedSet<string> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				// No conversion is done, so empty pieces are kept. "a,,b" stores "", "a" and "b",
				// and a repeated string is stored once.
				oResult.Add(strDatas[i]);
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then the sbyte values in list order, duplicates included.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , List<sbyte> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a list of sbyte and writes it to os. The list keeps input order, so
		/// "3,1,3" writes three values.
		/// </summary>
		public static bool ToINT8ListArray(string strLine , string cSeperator , IOctetsStream os) {
			List<sbyte> oData = new List<sbyte> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		/// <summary>
		/// Same range rules as the set version, -128 to 127, but order and duplicates are kept.
		/// </summary>
		public static bool ToArray(string strLine , char cSeperator , List<sbyte> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToSByte(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then the byte values in list order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , List<byte> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a list of byte and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToUINT8ListArray(string strLine , string cSeperator , IOctetsStream os) {
			List<byte> oData = new List<byte> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , List<byte> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToByte(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then one entry per parsed piece, so the count equals the number of
		/// pieces.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , List<bool> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a list of bool and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToboolListArray(string strLine , string cSeperator , IOctetsStream os) {
			List<bool> oData = new List<bool> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , List<bool> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					// An integer piece maps to true when nonzero, so "0,5,0" gives false, true,
					// false.
					Int64 nValue = Int64.Parse(strDatas[i]);
					oResult.Add((0 != nValue));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then the ushort values in list order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , List<ushort> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a list of ushort and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToUINT16ListArray(string strLine , string cSeperator , IOctetsStream os) {
			List<ushort> oData = new List<ushort> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , List<ushort> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToUInt16(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then the short values in list order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , List<short> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a list of short and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToINT16ListArray(string strLine , string cSeperator , IOctetsStream os) {
			List<short> oData = new List<short> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , List<short> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToInt16(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then the uint values in list order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , List<uint> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a list of uint and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToUINT32ListArray(string strLine , string cSeperator , IOctetsStream os) {
			List<uint> oData = new List<uint> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , List<uint> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToUInt32(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then the int values in list order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , List<int> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a list of int and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToINT32ListArray(string strLine , string cSeperator , IOctetsStream os) {
			List<int> oData = new List<int> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , List<int> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToInt32(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then the ulong values in list order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , List<ulong> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a list of ulong and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToUINT64ListArray(string strLine , string cSeperator , IOctetsStream os) {
			List<ulong> oData = new List<ulong> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , List<ulong> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToUInt64(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then the long values in list order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , List<long> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a list of long and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool ToINT64ListArray(string strLine , string cSeperator , IOctetsStream os) {
			List<long> oData = new List<long> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , List<long> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add(Convert.ToInt64(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then each float in list order. The cast does not change the value.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , List<float> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				float vk = (float)(i);
				os.Marshal(vk);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a list of float and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool TofloatListArray(string strLine , string cSeperator , IOctetsStream os) {
			List<float> oData = new List<float> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , List<float> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					// Culture-dependent parsing, as in the set version. Values added before a
					// failing piece stay in oResult.
					oResult.Add(float.Parse(strDatas[i]));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then each double in list order.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , List<double> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				double vk = (double)(i);
				os.Marshal(vk);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a list of double and writes it to os. Failure writes nothing.
		/// </summary>
		public static bool TodoubleListArray(string strLine , string cSeperator , IOctetsStream os) {
			List<double> oData = new List<double> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , List<double> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				try {
					oResult.Add((double)(Convert.ToDouble(strDatas[i])));
				} catch (Exception) {
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Compact count, then the strings in input order, empty ones included.
		/// </summary>
		public static IOctetsStream Marshal(IOctetsStream os , List<string> ot) {
			os.PushBackCompactUint32(((uint)(ot.Count)));
			foreach (var i in ot) {
				os.Marshal(i);
			}
			return os;
		}
		
		/// <summary>
		/// Parses strLine into a list of string and writes it to os. This returns true for any
		/// non-empty cSeperator.
		/// </summary>
		public static bool TostringListArray(string strLine , string cSeperator , IOctetsStream os) {
			List<string> oData = new List<string> ();
			if (false == ToArray(strLine , cSeperator[0] , oData)) {
				return false;
			}
			OBBENOR.StringUtility.Marshal(os ,oData);
			return true;
		}
		
		public static bool ToArray(string strLine , char cSeperator , List<string> oResult) {
			strLine = strLine.Trim();
			if (strLine.Length == 0) {
				return true;
			}
			string[] strDatas = strLine.Split(new char[] {cSeperator});
			int i = 0;
			for (i=0;(i < strDatas.Length);++i) {
				strDatas[i] = strDatas[i].Trim();
				// Every trimmed piece is kept in order, so "a,,a" adds "a", "" and "a".
				oResult.Add(strDatas[i]);
			}
			return true;
		}
	}
}
