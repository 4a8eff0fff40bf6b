/*
 * Reads a tab-separated UTF-16 table from a file (Load) or a string (LoadContent) and returns its
 * cells as typed values. _Parse keeps the whole text in m_strFileBuffer and records each cell only
 * as an offset and length into it. Quoted cells may hold tabs and line breaks, and with bColTitle
 * the grid is transposed first. The first parsed row is dropped, the second becomes the
 * title-to-column map, and the rest become data rows numbered from 0. Getters find a row and
 * title, cut and trim the text, convert it, and fall back to the caller's default; Save writes the
 * table back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace OBBENOR
{
    public class TxtTabFile : ITabFile
    {
        /// <summary>
        /// Index of the parsed row whose cells become the titles. _Parse discards every row before
        /// it and stores every row after it as data, so data row 0 is the third row of the text.
        /// </summary>
        public const int FIELD_NAME_ROW = 1;

        /// <summary>
        /// Locates one cell as a span of m_strFileBuffer rather than as a copied string, and
        /// getters call Substring on demand. A default instance (offset 0, length 0) reads as an
        /// empty cell, which is how transposition pads short columns.
        /// </summary>
        private class SCellValue
        {
            public int m_dwOffset;                     // 这个单元格的偏移量
            public int m_dwLen;                        // 这个单元格的长度
            public SCellValue()
            {
                m_dwOffset = 0;
                m_dwLen = 0;
            }

            /// <summary>
            /// Copy constructor, needed because _Parse reuses one cursor object while scanning, so
            /// each stored cell must be a separate copy taken at that moment.
            /// </summary>
            public SCellValue(SCellValue oCellValue)
            {
                m_dwOffset = oCellValue.m_dwOffset;
                m_dwLen = oCellValue.m_dwLen;
            }
        }

        /// <summary>
        /// Holds data rows only, without the title row. A row can hold fewer cells than there are
        /// titles, and the getters treat such a missing cell as present with the default value.
        /// </summary>
        private List<List<SCellValue>> m_oSCellValues = new List<List<SCellValue>>();       // 这个文件单元格内容

        /// <summary>
        /// Maps title text to a zero-based cell index within a row. Titles must be unique, and
        /// GetColCount returns the size of this map.
        /// </summary>
        private Dictionary<string, int> m_oFieldNameToIndex = new Dictionary<string, int>(); // 属性字段对应列索引

        private string m_strFilePath;                                                       // 这个文件的路径

        /// <summary>
        /// Set only by the constructor. When true, _Parse transposes the grid, so titles come from
        /// the second column instead of the second row.
        /// </summary>
        private bool m_bColTitle;                                                           // 是否从列表中取标题
        public string FilePath
        {
            get { return m_strFilePath; }
            set { m_strFilePath = value; }
        }

        /// <summary>
        /// Holds the whole parsed text. Every SCellValue offset refers to it, so it must stay the
        /// same string the cells were built from.
        /// </summary>
        private string m_strFileBuffer;                                                     // 这个文件的内容
        /// <summary>
        /// Returns the live map itself, so changes made through it alter title lookups and Save
        /// output.
        /// </summary>
        public Dictionary<string, int> Header
        {
            get { return m_oFieldNameToIndex; }
        }

        public TxtTabFile(bool bColTitle = false)
        {
            m_bColTitle = bColTitle;
        }

        // 加载文件
        public bool Load(string strFilePath)
        {
            try
            {
                FileStream fileStream = new FileStream(strFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                // Encoding.Unicode is UTF-16 little-endian, the same encoding Save writes.
                StreamReader streamReader = new StreamReader(fileStream, Encoding.Unicode);

                if (streamReader == null)
                {
                    return false;
                }

                String strContent = streamReader.ReadToEnd();
                if (strContent == null)
                {
                    return false;
                }

                if (!_Parse(strContent))
                {
                    return false;
                }

                streamReader.Close();
                // The path is recorded only after a successful parse, so a failed Load leaves the
                // earlier path for Save().
                m_strFilePath = strFilePath;
            }
            catch (Exception exce)
            {
                // Any I/O or parse exception, such as a missing file, is reported only as false.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parses text already in memory and leaves FilePath unchanged, so Save() fails unless a
        /// path was set some other way.
        /// </summary>
        public bool LoadContent(string strFileContent)
        {
            try
            {
                if (strFileContent == null)
                {
                    return false;
                }

                if (!_Parse(strFileContent))
                {
                    return false;
                }
            }
            catch (Exception exce)
            {
                return false;
            }

            return true;
        }

        public void Release()
        {

        }

        // 分析文本内容
        private bool _Parse(string strBuffer)
        {
            // The buffer is stored before scanning because cells are kept as spans of it. The
            // title map and row list are not reset here, so loading again without Clear fails at
            // the first title already present.
            m_strFileBuffer = strBuffer;

            // True at the start of a line whose row has not been created yet. A row is added only
            // when its first cell is stored, which lets blank LF-only lines vanish.
            bool bNewLine = true;

            uint dwLineCount = 0;

            char cSplitChar = '\t';         // 当前分隔符

            bool bQuote = false;            // 引号内容不起分割作用

            char cChar = '\0';

            int i = 0;

            // One reusable cursor: m_dwOffset is where the current cell starts, and m_dwLen stays
            // -1 until the cell's end is found; the length is always computed before the cell is
            // copied into a row.
            SCellValue oCellValue = new SCellValue();
            oCellValue.m_dwOffset = i;
            oCellValue.m_dwLen = -1;

            List<List<SCellValue>> oRows = new List<List<SCellValue>>();

            for (; i < strBuffer.Length; ++i)
            {
                cChar = strBuffer[i];

                // Tab, '\0', CR and LF all end a cell, and LF also ends the row.
                if (cChar == cSplitChar || cChar == '\0' || cChar == '\r' || cChar == '\n')
                {
                    // Inside quotes a tab is data, like a line break.
                    if (bQuote)
                    {
                        continue;
                    }

                    if (cChar == '\r')
                    {
                        // A lone CR, including one as the last character, makes the whole parse
                        // fail.
                        if (i + 1 >= strBuffer.Length || strBuffer[i + 1] != '\n')
                        {
                            CLogProcessor.Instance().LOG_CRI("Parse {0} Fail! format error, '\\r' not match '\\n'!", new object[] { m_strFilePath });
                            return false;
                        }
                    }

                    if (cChar == '\n')
                    {
                        // An LF at the very start of a line, with nothing before it, is a blank
                        // line: it is skipped and creates no row. With CRLF the CR has already
                        // stored an empty cell, so a blank CRLF line yields a one-cell row.
                        if (bNewLine && i == oCellValue.m_dwOffset)
                        {
                            oCellValue.m_dwOffset = i + 1;
                            continue;
                        }

                        // For CRLF the cell was already stored at the CR, so the LF only starts
                        // the next line.
                        if (i - 1 >= 0 && strBuffer[i - 1] == '\r')
                        {
                            oCellValue.m_dwOffset = i + 1;
                            bNewLine = true;
                            dwLineCount++;
                            continue;
                        }
                    }

                    // A quote just before the separator is the closing quote of a quoted cell and
                    // is left out of the length. Example: for quote, a, quote and then a tab at
                    // index 3, the opening quote set the offset to 1, so the length is 3 - 1 - 1 =
                    // 1, giving a.
                    if (i - 1 >= 0 && strBuffer[i - 1] == '"')
                    {
                        oCellValue.m_dwLen = i - oCellValue.m_dwOffset - 1;
                    }
                    else
                    {
                        oCellValue.m_dwLen = i - oCellValue.m_dwOffset;
                    }

                    // A row is created only when its first cell is stored.
                    if (bNewLine)
                    {
                        oRows.Add(new List<SCellValue>());
                        bNewLine = false;
                    }

                    // Drops a surrounding pair of quotes still left on the span after the steps
                    // above, which shortens the span by two.
                    if (oCellValue.m_dwLen >= 2
                        && oCellValue.m_dwOffset + oCellValue.m_dwLen - 1 < m_strFileBuffer.Length
                        && m_strFileBuffer[oCellValue.m_dwOffset] == '"'
                        && m_strFileBuffer[oCellValue.m_dwOffset + oCellValue.m_dwLen - 1] == '"')
                    {
                        oCellValue.m_dwOffset++;
                        oCellValue.m_dwLen = oCellValue.m_dwLen - 2;
                    }

                    // A copy is stored because the cursor is reused for the next cell.
                    oRows[oRows.Count - 1].Add(new SCellValue(oCellValue));

                    if (cChar == '\n')
                    {
                        // LF-only line ending: the cell was just stored, so the next line begins
                        // here; without this the following cell would join the current row.
                        if (i - 1 < 0 || strBuffer[i - 1] != '\r')
                        {
                            oCellValue.m_dwOffset = i + 1;
                            bNewLine = true;
                            dwLineCount++;
                            continue;
                        }
                    }

                    // The next cell starts after the separator.
                    oCellValue.m_dwOffset = i + 1;
                }
                else if (cChar == '"')
                {
                    if (bQuote)
                    {
                        // A quote inside a quoted cell must be followed by a separator or a second
                        // quote. Anything else, or the end of the text, fails the parse; for
                        // example, quote, a, quote, b fails at the second quote.
                        if (i + 1 >= strBuffer.Length
                            || (strBuffer[i + 1] != cSplitChar && strBuffer[i + 1] != '\0' && strBuffer[i + 1] != '\r' && strBuffer[i + 1] != '\n' && strBuffer[i + 1] != '"'))
                        {
                            CLogProcessor.Instance().LOG_CRI("Parse {0} Fail! format error, after Quote must '\\t' '\\n' '\\r' '\"'!", new object[] { m_strFilePath });
                            return false;
                        }

                        // A doubled quote is an escaped quote: the second one is skipped and the
                        // cell stays open. Both quotes stay in the buffer, and GetUtf16String
                        // collapses them later.
                        if (strBuffer[i + 1] == '"')
                        {
                            ++i;
                        }
                        else
                        {
                            bQuote = false;
                        }
                    }
                    else
                    {
                        // Opening quote: the cell's content starts after it.
                        bQuote = true;
                        oCellValue.m_dwOffset = i + 1;
                    }
                }
            }

            // 末尾没有换行时保存最后一个单元格
            if (!bNewLine || oCellValue.m_dwOffset < strBuffer.Length)
            {
                // Handles text with no final line break: the last cell runs to the end, a final
                // quote character is left out, and a row is added if this line had no cell yet.
                oCellValue.m_dwLen = strBuffer.Length - oCellValue.m_dwOffset;
                if (oCellValue.m_dwLen > 0 && strBuffer[strBuffer.Length - 1] == '"')
                {
                    oCellValue.m_dwLen--;
                }
                if (bNewLine)
                {
                    oRows.Add(new List<SCellValue>());
                }
                oRows[oRows.Count - 1].Add(new SCellValue(oCellValue));
            }

            // 按列取标题时转置
            if (m_bColTitle)
            {
                // Output row i collects cell i of every input row. For example, 3 rows of up to 4
                // cells become 4 rows of 3, padded with empty cells where an input row was
                // shorter.
                int dwMaxCol = 0;
                List<List<SCellValue>> oColRows = new List<List<SCellValue>>();

                for (i = 0; i < oRows.Count; ++i)
                {
                    if (dwMaxCol < oRows[i].Count)
                    {
                        dwMaxCol = oRows[i].Count;
                    }
                }

                for (i = 0; i < dwMaxCol; ++i)
                {
                    oColRows.Add(new List<SCellValue>());
                    for (int j = 0; j < oRows.Count; ++j)
                    {
                        if (i < oRows[j].Count)
                        {
                            oColRows[i].Add(oRows[j][i]);
                        }
                        else
                        {
                            oColRows[i].Add(new SCellValue());
                        }
                    }
                }

                oRows = oColRows;
            }

            // Starts at 1 because row 0 is always discarded, which is why Save writes a
            // placeholder first line.
            for (i = 1; i < oRows.Count; ++i)
            {
                if (i == FIELD_NAME_ROW)
                {
                    for (int j = 0; j < oRows[i].Count; ++j)
                    {
                        SCellValue oTitle = oRows[i][j];
                        // Titles are not trimmed, so a title with spaces must be looked up with
                        // the same spaces.
                        string strTitle = strBuffer.Substring(oTitle.m_dwOffset, oTitle.m_dwLen);
                        // Two identical titles, including two empty title cells, fail the whole
                        // load; titles added before the duplicate stay in the map.
                        if (m_oFieldNameToIndex.ContainsKey(strTitle))
                        {
                            CLogProcessor.Instance().LOG_CRI("Parse {0} Fail! format error, title:{1} is same!", new object[] { m_strFilePath, strTitle });
                            return false;
                        }

                        m_oFieldNameToIndex[strTitle] = j;
                    }
                }
                else if (i > FIELD_NAME_ROW)
                {
                    m_oSCellValues.Add(oRows[i]);
                }
            }

            return true;
        }

        private int _GetNextCharIndex(int i)
        {
            return i = i + 1;
        }

        // 得到某个属性的索引
        public int GetFieldNameToIndex(string strFieldName)
        {
            // Returns -1 for an unknown title, which every checked getter tests before indexing a
            // row.
            int dwIndex = 0;
            if (m_oFieldNameToIndex.TryGetValue(strFieldName, out dwIndex) == false)
            {
                return -1;
            }

            return dwIndex;
        }

        // 得到行数
        public int GetRowCount()
        {
            // Counts data rows only; the title row is not included.
            return m_oSCellValues.Count;
        }

        // 得到列数
        public int GetColCount()
        {
            // Number of distinct titles; individual rows may have more or fewer cells.
            return m_oFieldNameToIndex.Count;
        }

        /// <summary>
        /// Returns the value and discards the success flag, and each one-value overload below works
        /// the same way; on failure the result is the given default.
        /// </summary>
        public sbyte Getsbyte(int dwRow, string strTitle, sbyte btDefaultValue)
        {
            sbyte btValue = 0;
            Getsbyte(dwRow, strTitle, btDefaultValue, out btValue);
            return btValue;
        }

        /// <summary>
        /// Reads through GetInt64 and narrows the result. A number outside -128..127, such as 300,
        /// returns false with btDefaultValue. A cell missing from a short row comes back as 0 with
        /// true, because 0 is the default passed down, not btDefaultValue.
        /// </summary>
        public bool Getsbyte(int dwRow, string strTitle, sbyte btDefaultValue, out sbyte btValue)
        {
            btValue = btDefaultValue;
            long qwValue = 0;
            if (!(GetInt64(dwRow, strTitle, 0, out qwValue)))
            {
                btValue = btDefaultValue;
                return false;
            }

            if (qwValue > sbyte.MaxValue || qwValue < sbyte.MinValue)
            {
                return false;
            }

            btValue = (sbyte)(qwValue);
            return true;
        }

        public byte Getbyte(int dwRow, string strTitle, byte btDefaultValue)
        {
            byte btValue = 0;
            Getbyte(dwRow, strTitle, btDefaultValue, out btValue);
            return btValue;
        }

        /// <summary>
        /// Reads through GetUInt64, so the text must parse as a long. Values such as 256 or -1 fall
        /// outside 0..255 and return false with btDefaultValue.
        /// </summary>
        public bool Getbyte(int dwRow, string strTitle, byte btDefaultValue, out byte btValue)
        {
            btValue = btDefaultValue;
            ulong qwValue = 0;
            if (!(GetUInt64(dwRow, strTitle, 0, out qwValue)))
            {
                btValue = btDefaultValue;
                return false;
            }

            if (qwValue > byte.MaxValue || qwValue < byte.MinValue)
            {
                return false;
            }

            btValue = (byte)(qwValue);
            return true;
        }

        public short GetInt16(int dwRow, string strTitle, short wDefaultValue)
        {
            short wValue = 0;
            GetInt16(dwRow, strTitle, wDefaultValue, out wValue);
            return wValue;
        }

        /// <summary>
        /// Same narrowing as Getsbyte, with bounds -32768..32767.
        /// </summary>
        public bool GetInt16(int dwRow, string strTitle, short wDefaultValue, out short wValue)
        {
            wValue = wDefaultValue;
            long qwValue = 0;
            if (!(GetInt64(dwRow, strTitle, 0, out qwValue)))
            {
                wValue = wDefaultValue;
                return false;
            }

            if (qwValue > short.MaxValue || qwValue < short.MinValue)
            {
                return false;
            }

            wValue = (short)(qwValue);
            return true;
        }

        public ushort GetUInt16(int dwRow, string strTitle, ushort wDefaultValue)
        {
            ushort wValue = 0;
            GetUInt16(dwRow, strTitle, wDefaultValue, out wValue);
            return wValue;
        }

        /// <summary>
        /// Same narrowing as Getbyte, with an upper bound of 65535.
        /// </summary>
        public bool GetUInt16(int dwRow, string strTitle, ushort wDefaultValue, out ushort wValue)
        {
            wValue = wDefaultValue;
            ulong qwValue = 0;
            if (!(GetUInt64(dwRow, strTitle, 0, out qwValue)))
            {
                wValue = wDefaultValue;
                return false;
            }

            if (qwValue > ushort.MaxValue || qwValue < ushort.MinValue)
            {
                return false;
            }

            wValue = (ushort)(qwValue);
            return true;
        }

        public int GetInt32(int dwRow, string strTitle, int dwDefaultValue)
        {
            int dwValue = 0;
            GetInt32(dwRow, strTitle, dwDefaultValue, out dwValue);
            return dwValue;
        }

        /// <summary>
        /// Same narrowing through GetInt64; for example, 3000000000 is outside the int range and
        /// returns false.
        /// </summary>
        public bool GetInt32(int dwRow, string strTitle, int dwDefaultValue, out int dwValue)
        {
            dwValue = dwDefaultValue;
            long qwValue = 0;
            if (!(GetInt64(dwRow, strTitle, 0, out qwValue)))
            {
                dwValue = dwDefaultValue;
                return false;
            }

            if (qwValue > int.MaxValue || qwValue < int.MinValue)
            {
                return false;
            }

            dwValue = (int)(qwValue);
            return true;
        }

        public uint GetUInt32(int dwRow, string strTitle, uint dwDefaultValue)
        {
            uint dwValue = 0;
            GetUInt32(dwRow, strTitle, dwDefaultValue, out dwValue);
            return dwValue;
        }

        /// <summary>
        /// Same narrowing through GetUInt64, with an upper bound of 4294967295.
        /// </summary>
        public bool GetUInt32(int dwRow, string strTitle, uint dwDefaultValue, out uint dwValue)
        {
            dwValue = dwDefaultValue;
            ulong qwValue = 0;
            if (!(GetUInt64(dwRow, strTitle, 0, out qwValue)))
            {
                dwValue = dwDefaultValue;
                return false;
            }

            if (qwValue > uint.MaxValue || qwValue < uint.MinValue)
            {
                return false;
            }

            dwValue = (uint)(qwValue);
            return true;
        }

        public long GetInt64(int dwRow, string strTitle, long qwDefaultValue)
        {
            long qwValue = 0;

            GetInt64(dwRow, strTitle, qwDefaultValue, out qwValue);

            return qwValue;
        }

        /// <summary>
        /// The core lookup that the other integer getters build on. It returns false with the
        /// default for a row outside 0..GetRowCount()-1, an unknown title, blank text, or text that
        /// Convert.ToInt64 rejects. The text is trimmed first, so surrounding spaces do not matter.
        /// </summary>
        public bool GetInt64(int dwRow, string strTitle, long qwDefaultValue, out long qwValue)
        {
            qwValue = qwDefaultValue;

            if (dwRow < 0 || dwRow >= GetRowCount())
            {
                return false;
            }

            int dwIndex = GetFieldNameToIndex(strTitle);
            if (dwIndex < 0 || dwIndex >= GetColCount())
            {
                return false;
            }

            // A row shorter than the title list has no such cell, and this counts as success with
            // the default value.
            if (dwIndex >= m_oSCellValues[dwRow].Count)
            {
                return true;
            }

            SCellValue oTemp = m_oSCellValues[dwRow][dwIndex];

            string strValue = m_strFileBuffer.Substring(oTemp.m_dwOffset, oTemp.m_dwLen);
            if (strValue == null)
            {
                return false;
            }
            strValue = strValue.Trim();
            if (strValue == "")
            {
                return false;
            }

            try
            {
                // Convert.ToInt64 uses the current culture's number format and throws on overflow
                // or on non-integer text such as 1.5, which becomes false here.
                qwValue = Convert.ToInt64(strValue);
            }
            catch (Exception exce)
            {
                return false;
            }

            return true;
        }

        public ulong GetUInt64(int dwRow, string strTitle, ulong qwDefaultValue)
        {
            ulong qwValue = 0;

            GetUInt64(dwRow, strTitle, qwDefaultValue, out qwValue);

            return qwValue;
        }

        /// <summary>
        /// Uses the same lookup steps as GetInt64.
        /// </summary>
        public bool GetUInt64(int dwRow, string strTitle, ulong qwDefaultValue, out ulong qwValue)
        {
            qwValue = qwDefaultValue;

            if (dwRow < 0 || dwRow >= GetRowCount())
            {
                return false;
            }

            int dwIndex = GetFieldNameToIndex(strTitle);
            if (dwIndex < 0 || dwIndex >= GetColCount())
            {
                return false;
            }

            if (dwIndex >= m_oSCellValues[dwRow].Count)
            {
                return true;
            }

            SCellValue oTemp = m_oSCellValues[dwRow][dwIndex];

            string strValue = m_strFileBuffer.Substring(oTemp.m_dwOffset, oTemp.m_dwLen);

            if (strValue == null)
            {
                return false;
            }
            strValue = strValue.Trim();
            if (strValue == "")
            {
                return false;
            }

            try
            {
                // The text is parsed as a signed long before the cast, so text above
                // 9223372036854775807 overflows and fails even though it would fit a ulong.
                qwValue = (ulong)Int64.Parse(strValue);
            }
            catch (Exception exce)
            {
                return false;
            }

            return true;
        }

        public float GetFloat(int dwRow, string strTitle, float fDefaultValue)
        {
            float fValue = 0;
            GetFloat(dwRow, strTitle, fDefaultValue, out fValue);
            return fValue;
        }

        /// <summary>
        /// Reads through GetDouble with 0.0 as the default, so a short-row cell yields 0 rather
        /// than fDefaultValue. The double is narrowed to float without a range check.
        /// </summary>
        public bool GetFloat(int dwRow, string strTitle, float fDefaultValue, out float fValue)
        {
            fValue = fDefaultValue;
            double dValue = 0;
            if (!(GetDouble(dwRow, strTitle, 0.0f, out dValue)))
            {
                fValue = fDefaultValue;
                return false;
            }

            fValue = (float)dValue;
            return true;
        }

        public double GetDouble(int dwRow, string strTitle, double dDefaultValue)
        {
            double dValue = 0;
            GetDouble(dwRow, strTitle, dDefaultValue, out dValue);
            return dValue;
        }

        /// <summary>
        /// Uses the same lookup steps as GetInt64.
        /// </summary>
        public bool GetDouble(int dwRow, string strTitle, double dDefaultValue, out double dValue)
        {
            dValue = dDefaultValue;

            if (dwRow < 0 || dwRow >= GetRowCount())
            {
                return false;
            }

            int dwIndex = GetFieldNameToIndex(strTitle);
            if (dwIndex < 0 || dwIndex >= GetColCount())
            {
                return false;
            }

            if (dwIndex >= m_oSCellValues[dwRow].Count)
            {
                return true;
            }

            SCellValue oTemp = m_oSCellValues[dwRow][dwIndex];

            string strValue = m_strFileBuffer.Substring(oTemp.m_dwOffset, oTemp.m_dwLen);

            if (strValue == null)
            {
                return false;
            }
            strValue = strValue.Trim();
            if (strValue == "")
            {
                return false;
            }

            try
            {
                dValue = Convert.ToDouble(strValue);
            }
            catch (Exception exce)
            {
                return false;
            }

            return true;

        }

        public string GetUtf16String(int dwRow, string strTitle, string strDefaultValue)
        {
            string strValue = "";
            GetUtf16String(dwRow, strTitle, strDefaultValue, out strValue);
            return strValue;
        }

        /// <summary>
        /// Unlike the numeric getters, an empty or blank cell succeeds with an empty string. The
        /// text is trimmed, and each doubled quote becomes one.
        /// </summary>
        public bool GetUtf16String(int dwRow, string strTitle, string strDefaultValue, out string strValue)
        {
            strValue = strDefaultValue;

            if (dwRow < 0 || dwRow >= GetRowCount())
            {
                return false;
            }

            int dwIndex = GetFieldNameToIndex(strTitle);
            if (dwIndex < 0 || dwIndex >= GetColCount())
            {
                return false;
            }

            if (dwIndex >= m_oSCellValues[dwRow].Count)
            {
                return true;
            }

            SCellValue oTemp = m_oSCellValues[dwRow][dwIndex];
            string strTmp = m_strFileBuffer.Substring(oTemp.m_dwOffset, oTemp.m_dwLen);
            if (strTmp == null)
            {
                return false;
            }
            strValue = strTmp;
            strValue = strValue.Trim();
            strValue = strValue.Replace("\"\"", "\"");
            return true;
        }

        public string GetUtf16StringWithoutEmpty(int dwRow, string strTitle, string strDefaultValue)
        {
            string strValue = "";
            GetUtf16StringWithoutEmpty(dwRow, strTitle, strDefaultValue, out strValue);
            return strValue;
        }

        /// <summary>
        /// Works like GetUtf16String, but an empty result counts as failure and is replaced by
        /// strDefaultValue.
        /// </summary>
        public bool GetUtf16StringWithoutEmpty(int dwRow, string strTitle, string strDefaultValue, out string strValue)
        {
            bool ret = GetUtf16String(dwRow, strTitle, strDefaultValue, out strValue);
            if (ret == false)
                return ret;
            if (strValue == "")
            {
                strValue = strDefaultValue;
                return false;
            }
            strValue = strValue.Replace("\"\"", "\"");

            return true;
        }

        public bool GetBoolean(int dwRow, string strTitle, bool bDefaultValue)
        {
            bool bValue = false;
            GetBoolean(dwRow, strTitle, bDefaultValue, out bValue);
            return bValue;
        }

        /// <summary>
        /// Any integer other than 0 is true, for example 2 or -1. Text such as true is not an
        /// integer and gives false with bDefaultValue.
        /// </summary>
        public bool GetBoolean(int dwRow, string strTitle, bool bDefaultValue, out bool bValue)
        {
            bValue = bDefaultValue;
            int dwValue = 0;
            if (!(GetInt32(dwRow, strTitle, 0, out dwValue)))
            {
                bValue = bDefaultValue;
                return false;
            }

            bValue = (dwValue != 0);
            return true;
        }
        /// <summary>
        /// Generic reader: enum types go to GetEnumValue, and all other types go through
        /// Convert.ChangeType on the trimmed text. ChangeType uses the current culture and fails
        /// for types that do not implement IConvertible. Empty text or a failed conversion returns
        /// false with defaultValue.
        /// </summary>
        public bool GetValue<T>(int dwRow, string strTitle, T defaultValue, out T value)
        {
            if (typeof(T).IsEnum)
            {
                return GetEnumValue(dwRow, strTitle, defaultValue, out value);
            }

            value = defaultValue;

            if (dwRow < 0 || dwRow >= GetRowCount())
            {
                return false;
            }

            int dwIndex = GetFieldNameToIndex(strTitle);
            if (dwIndex < 0 || dwIndex >= GetColCount())
            {
                return false;
            }

            if (dwIndex >= m_oSCellValues[dwRow].Count)
            {
                return true;
            }

            SCellValue oTemp = m_oSCellValues[dwRow][dwIndex];
            string strValue = m_strFileBuffer.Substring(oTemp.m_dwOffset, oTemp.m_dwLen);
            if (strValue == null)
            {
                return false;
            }
            strValue = strValue.Trim();
            if (strValue == "")
            {
                value = defaultValue;
                return false;
            }            

            try
            {
                value = (T)Convert.ChangeType(strValue, typeof(T));
            }
            catch
            {
                value = defaultValue;
                return false;
            }
            return true;
        }

        /// <summary>
        /// C# picks this non-generic overload for bool arguments. It reads the cell as a string,
        /// and any text except 0 counts as true, so false or no give true. A cell missing from a
        /// short row reads as empty and so also gives true.
        /// </summary>
        public bool GetValue(int dwRow, string strTitle, bool defaultValue, out bool value)
        {
            value = defaultValue;
            string oInternalValue = "";
            if (GetValue(dwRow, strTitle, oInternalValue, out oInternalValue))
            {
                value = oInternalValue.Trim() != "0";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the trimmed cell as a string through GetValue&lt;string&gt;, then parses it as a
        /// member of T. A short-row cell reads as empty, which Enum.Parse rejects, so the call
        /// returns false.
        /// </summary>
        public bool GetEnumValue<T>(int dwRow, string strTitle, T defaultValue, out T value)
        {
            value = defaultValue;
            string oInternalValue = "";
            
            if (GetValue(dwRow, strTitle, oInternalValue, out oInternalValue))
            {
                // Enum.Parse is case-sensitive and accepts member names or numbers. Unknown text
                // returns false with the default.
                try
                {
                    value = (T)Enum.Parse(typeof(T), oInternalValue);
                }
                catch
                {
                    value = defaultValue;
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Skips the row and title checks and takes a cell index, not a title. An index outside
        /// this row's cells throws ArgumentOutOfRangeException instead of returning the default,
        /// even for a valid column on a short row. Otherwise it converts like GetValue&lt;T&gt;.
        /// </summary>
        public bool FastGetValue<T>(int dwRow, int dwCol, T defaultValue, out T value)
        {
            value = defaultValue;
            SCellValue oTemp = m_oSCellValues[dwRow][dwCol];
            string strValue = m_strFileBuffer.Substring(oTemp.m_dwOffset, oTemp.m_dwLen);
            if (strValue == null)
            {
                return false;
            }
            strValue = strValue.Trim();
            if (strValue == "")
            {
                value = defaultValue;
                return false;
            }

            try
            {
                value = (T)Convert.ChangeType(strValue, typeof(T));
            }
            catch
            {
                value = defaultValue;
                return false;
            }

            return true;
        }

        /// <summary>
        /// The bool form, chosen for bool arguments: blank text returns false, and any other text
        /// except 0 is true.
        /// </summary>
        public bool FastGetValue(int dwRow, int dwCol, bool defaultValue, out bool value)
        {
            value = defaultValue;
            SCellValue oTemp = m_oSCellValues[dwRow][dwCol];
            string strValue = m_strFileBuffer.Substring(oTemp.m_dwOffset, oTemp.m_dwLen);
            if (strValue == null || strValue.Trim() == "")
            {
                return false;
            }

            strValue = strValue.Trim();
            value = strValue != "0";

            return true;
        }

        /// <summary>
        /// Drops the titles and rows so Load or LoadContent can run again; the text buffer and
        /// FilePath are kept.
        /// </summary>
        public void Clear()
        {
            m_oFieldNameToIndex.Clear();
            m_oSCellValues.Clear();
        }

        // 设置某字段的值，返回设置是否成功
        public bool SetValue(int dwRow, string strTitle, sbyte btValue)
        {
            // Each typed overload formats its value with ToString and forwards it to the string
            // overload; float and double text follows the current culture.
            return SetValue(dwRow, strTitle, btValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, byte btValue)
        {
            return SetValue(dwRow, strTitle, btValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, short wValue)
        {
            return SetValue(dwRow, strTitle, wValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, ushort wValue)
        {
            return SetValue(dwRow, strTitle, wValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, int dwValue)
        {
            return SetValue(dwRow, strTitle, dwValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, uint dwValue)
        {
            return SetValue(dwRow, strTitle, dwValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, float fValue)
        {
            return SetValue(dwRow, strTitle, fValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, double dValue)
        {
            return SetValue(dwRow, strTitle, dValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, bool bValue)
        {
            if (bValue)
            {
                return SetValue(dwRow, strTitle, "1");
            }
            else
            {
                return SetValue(dwRow, strTitle, "0");
            }
        }

        public bool SetValue(int dwRow, string strTitle, string strValue)
        {
            if (dwRow < 0 || dwRow >= GetRowCount())
            {
                return false;
            }

            int dwIndex = GetFieldNameToIndex(strTitle);
            if (dwIndex < 0 || dwIndex >= GetColCount())
            {
                return false;
            }

            SCellValue oMyCellValue = m_oSCellValues[dwRow][dwIndex];

            return true;
        }

        // 保存文件
        public bool Save()
        {
            // Needs a path from an earlier successful Load or Save, or from the FilePath property;
            // LoadContent alone leaves it unset.
            if (m_strFilePath == null || m_strFilePath == "")
            {
                return false;
            }

            return Save(m_strFilePath);
        }

        public bool Save(string strFilePath)
        {
            try
            {
                // FileMode.Create replaces any existing file, and Encoding.Unicode matches what
                // Load reads.
                FileStream fileStream = new FileStream(strFilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                StreamWriter streamWriter = new StreamWriter(fileStream, Encoding.Unicode);

                if (streamWriter == null)
                {
                    return false;
                }

                // Titles are placed by their column index, so the header order matches the data
                // cells even though dictionary order is not guaranteed. Titles are always written
                // as a row, so a file loaded with bColTitle comes back in row layout.
                string[] strCollumnName = new string[m_oFieldNameToIndex.Count];
                foreach (KeyValuePair<string, int> key in m_oFieldNameToIndex)
                {
                    strCollumnName[key.Value] = key.Key;
                }

                bool bFirst = true;
                // _Parse discards row 0, so this one-cell line keeps the titles on row 1 when the
                // file is read back.
                streamWriter.WriteLine(':');    // 自己强行加个字符，貌似不然sscanf类库读不好后面第一个数值,英雄手册表要读第一个数
                foreach (string strValue in strCollumnName)
                {
                    if (bFirst == false)
                    {
                        streamWriter.Write("\t");
                    }
                    else
                    {
                        bFirst = false;
                    }
                    streamWriter.Write(strValue);
                }

                streamWriter.WriteLine();

                // Each row writes only the cells it holds, so a short row stays short.
                foreach (List<SCellValue> oSCellValueList in m_oSCellValues)
                {
                    bFirst = true;
                    foreach (SCellValue oSCellValue in oSCellValueList)
                    {
                        if (bFirst == false)
                        {
                            streamWriter.Write("\t");
                        }
                        else
                        {
                            bFirst = false;
                        }
                        string strTemp = m_strFileBuffer.Substring(oSCellValue.m_dwOffset, oSCellValue.m_dwLen);
                        // Quotes are doubled, and the cell is wrapped in quotes if it contains a
                        // quote, tab or line break, which are the forms _Parse reads as quoted
                        // content.
                        strTemp = strTemp.Replace("\"", "\"\"");
                        if (strTemp.Contains('"') || strTemp.Contains('\t') || strTemp.Contains('\r') || strTemp.Contains('\n'))
                        {
                            strTemp = "\"" + strTemp + "\"";
                        }
                        streamWriter.Write(strTemp);
                    }
                    streamWriter.WriteLine();
                }

                streamWriter.Flush();

                streamWriter.Close();
                // The path is recorded only after the write completes, so later Save() calls
                // target it.
                m_strFilePath = strFilePath;
            }
            catch (Exception exce)
            {
                // Any I/O failure, such as a read-only file, is reported only as false.
                return false;
            }
            return true;
        }
    }
}
