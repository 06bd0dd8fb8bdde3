/*
 * Loads a tab-separated UTF-16 text table and reads typed cell values by data row and column
 * title. _Parse splits the text once into per-row lists of cell spans (offset and length into the
 * kept text), can transpose them, then skips the first row, takes the second as unique titles and
 * keeps the rest as data. Getters cut a span out, trim and convert it, and fall back to the
 * caller's default. Save writes titles and data rows back with a placeholder first line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

#pragma warning  disable 659
#pragma warning disable 661

namespace OBBENOR
{
    public class TxtTabFile : ITabFile
    {
        /// <summary>
        /// Index of the title row among parsed rows; row 0 is skipped and later rows are data, so
        /// data row 0 is parsed row 2.
        /// </summary>
        public const int FIELD_NAME_ROW = 1;

        private string m_strFilePath = null;

        /// <summary>
        /// When true, the scanned table is transposed before titles are read, so titles come from
        /// the second column and each later column becomes a data row.
        /// </summary>
        private bool m_bColTitle = false;

        /// <summary>
        /// The whole parsed text; each SCellValue is an offset and length into it, and cell text is
        /// cut out only when read.
        /// </summary>
        private string m_strFileBuffer = null;
        /// <summary>
        /// Data rows only, in order; a row may hold fewer cells than there are titles.
        /// </summary>
        private List<List<SCellValue>> m_oSCellValues = new List<List<SCellValue>>();

        /// <summary>
        /// Title text to its cell position within a row; its size is GetColCount.
        /// </summary>
        private Dictionary<string, int> m_oFieldNameToIndex = new Dictionary<string, int>();

        public TxtTabFile(bool bColTitle = false)
        {
            m_bColTitle = bColTitle;
        }

        public string FilePath
        {
            get
            {
                return m_strFilePath;
            }

            set
            {
                m_strFilePath = value;
            }
        }

        /// <summary>
        /// Reads the file as UTF-16, letting a byte order mark take precedence, and parses it. Any
        /// exception, including a missing file, gives false. The path is stored only after a
        /// successful parse.
        /// </summary>
        public bool Load(string strFilePath)
        {
            try
            {
                // FileShare.ReadWrite lets the file be read while another process holds it open
                // for writing.
                FileStream fs = new FileStream(strFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                StreamReader sr = new StreamReader(fs, Encoding.Unicode);
                if (sr == null)
                {
                    return false;
                }

                string data = sr.ReadToEnd();
                if (data == null)
                {
                    return false;
                }

                if (!_Parse(data))
                {
                    return false;
                }

                sr.Close();

                m_strFilePath = strFilePath;
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Parses text already in memory; FilePath stays as it is, so Save() still targets the last
        /// loaded or saved path.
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
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        public void Release()
        {

        }

        /// <summary>
        /// Scans the text one character at a time, building a cell as an offset and length in
        /// oCellValue and copying it into the current row when a tab, NUL, CR or LF closes it. Rows
        /// end at LF or CRLF, and a lone CR fails the parse with a log entry. The title map and the
        /// data rows are added to, not replaced; Clear empties them.
        /// </summary>
        private bool _Parse(string strBuffer)
        {
            m_strFileBuffer = strBuffer;

            // True until the first cell of a line is seen. An empty line, LF or CRLF, adds no
            // row.
            bool bRow = true;

            UInt32 dwRow = 0;

            char chFirstSep = '\t';
            // True between an opening and closing quote; a CR or LF met meanwhile stays in the
            // cell instead of ending the row.
            bool bMark = false;
            char ch = (char)0;

            int i = 0;
            SCellValue oCellValue = new SCellValue();
            oCellValue.m_dwOffset = i;
            oCellValue.m_dwLen = -1;

            List<List<SCellValue>> oAllSCellValues = new List<List<SCellValue>>();
            for (; i < strBuffer.Length;)
            {
                ch = strBuffer[i];

                // Apart from the skips below (a quoted CR or LF, an empty line's CR or LF, and the
                // LF of a CRLF), these characters close the current cell; quotes hold back only CR
                // and LF, so a tab still closes it.
                if (ch == chFirstSep || ch == '\0' || ch == '\r' || ch == '\n')
                {
                    if (ch == '\r')
                    {
                        if (bMark)
                        {
                            i++;
                            continue;
                        }
                        else
                        {
                            // Outside quotes a CR must be followed by LF; a lone CR, or a CR as
                            // the last character, fails the parse.
                            if (i + 1 >= strBuffer.Length || strBuffer[i + 1] != '\n')
                            {
                                CLogProcessor.Instance().LOG_CRI("Parse {0} Fail! format error, '\\r' not match '\\n'!", m_strFilePath);
                                return false;
                            }

                            // A CR at the start of an empty line is skipped; the LF after it then
                            // ends that line without adding a row.
                            if (bRow && oCellValue.m_dwOffset == i)
                            {
                                i++;
                                continue;
                            }
                        }
                    }

                    if (ch == '\n')
                    {
                        if (bMark)
                        {
                            i++;
                            continue;
                        }
                        else
                        {
                            // A line break on an empty line only moves the next cell start past
                            // it; on a line of one cell it closes that cell below.
                            if (bRow && i == oCellValue.m_dwOffset)
                            {
                                oCellValue.m_dwOffset = (i + 1);

                                i++;
                                continue;
                            }
                            else
                            {
                                // For CRLF the CR already closed the last cell (or was skipped on
                                // an empty line), so this LF only ends the row and moves the next
                                // cell start past it.
                                if (i - 1 >= 0 && strBuffer[i - 1] == '\r')
                                {
                                    oCellValue.m_dwOffset = (i + 1);

                                    bRow = true;
                                    dwRow++;

                                    i++;
                                    continue;
                                }
                            }
                        }
                    }

                    // A cell ending in a closing quote leaves that quote out of its length; the
                    // opening quote was skipped by moving the offset. For a quote, a, LF, b,
                    // quote, tab: the start moves to 1, the quoted LF is skipped, and the tab at 5
                    // gives length 5 - 1 - 1 = 3, the span a, LF, b.
                    if (i - 1 >= 0 && strBuffer[i - 1] == '"')
                    {
                        oCellValue.m_dwLen = (i - oCellValue.m_dwOffset - 1);
                    }
                    else
                    {
                        oCellValue.m_dwLen = (i - oCellValue.m_dwOffset);
                    }

                    // A row list is created only when its first cell closes, so empty lines add no
                    // row.
                    if (bRow)
                    {
                        oAllSCellValues.Add(new List<SCellValue>());
                        bRow = false;
                    }


                    // A span that still starts and ends with a quote has both removed; offset 4
                    // length 5 becomes offset 5 length 3.
                    if (oCellValue.m_dwLen >= 2 && oCellValue.m_dwOffset + oCellValue.m_dwLen - 1 < m_strFileBuffer.Length && m_strFileBuffer[oCellValue.m_dwOffset] == '"' && m_strFileBuffer[oCellValue.m_dwOffset + oCellValue.m_dwLen - 1] == '"')
                    {
                        oCellValue.m_dwOffset++;
                        oCellValue.m_dwLen -= 2;
                    }

                    // A copy is stored because oCellValue is reused for the next cell.
                    oAllSCellValues[oAllSCellValues.Count - 1].Add(new TxtTabFile.SCellValue(oCellValue));

                    if (ch == '\n')
                    {
                        // A bare LF, with no CR before it, ends the row here after closing its
                        // last cell.
                        if (i - 1 < 0 || strBuffer[i - 1] != '\r')
                        {
                            oCellValue.m_dwOffset = i + 1;

                            bRow = true;
                            dwRow++;

                            i++;
                            continue;
                        }

                    }

                    oCellValue.m_dwOffset = i + 1;
                }
                else if (ch == '"')
                {
                    // Inside quotes a quote must be followed by a delimiter or another quote, so a
                    // closing quote as the very last character fails the parse.
                    if (bMark)
                    {
                        if (i + 1 >= strBuffer.Length || strBuffer[i + 1] != chFirstSep && strBuffer[i + 1] != '\0' && strBuffer[i + 1] != '\r' && strBuffer[i + 1] != '\n' && strBuffer[i + 1] != '"')
                        {
                            CLogProcessor.Instance().LOG_CRI("Parse {0} Fail! format error, after Quote must '\\t' '\\n' '\\r' '\"'!", m_strFilePath);
                            return false;
                        }

                        if (strBuffer[i + 1] == '"') //"" --> ", 连续的"
                        {
                            // The second quote of a pair is stepped over and stays in the span;
                            // GetUtf16String later turns each pair into one quote.
                            i++;
                        }
                        else
                        {
                            bMark = false;
                        }
                    }
                    else
                    {
                        bMark = true;
                        // Any quote met outside quotes opens a quoted cell and moves the cell
                        // start past it.
                        oCellValue.m_dwOffset = (i + 1);
                        i++;
                        continue;
                    }
                }

                i++;
            }

            // Text after the last line break, or a row with no final line break, becomes one last
            // cell running to the end of the buffer; text ending in a line break adds nothing
            // here.
            if (!bRow || oCellValue.m_dwOffset < strBuffer.Length)
            {
                oCellValue.m_dwLen = (strBuffer.Length - oCellValue.m_dwOffset);
                if (bRow)
                {
                    oAllSCellValues.Add(new List<SCellValue>());
                }

                oAllSCellValues[oAllSCellValues.Count - 1].Add(new TxtTabFile.SCellValue(oCellValue));
            }

            // Transpose: column j of the scanned table becomes row j, and rows shorter than the
            // widest are padded with empty spans. Rows [a,b] and [c] become [a,c] and [b,empty].
            if (m_bColTitle)
            {
                int dwMaxColCount = 0;
                int j = 0;
                for (j = 0; j < oAllSCellValues.Count; j++)
                {
                    if (dwMaxColCount < oAllSCellValues[j].Count)
                    {
                        dwMaxColCount = oAllSCellValues[j].Count;
                    }
                }

                List<List<SCellValue>> oTempAllSCellValues = new List<List<SCellValue>>();
                for (j = 0; j < dwMaxColCount; j++)
                {
                    oTempAllSCellValues.Add(new List<SCellValue>());

                    int k = 0;
                    for (k = 0; k < oAllSCellValues.Count; k++)
                    {
                        if (j < oAllSCellValues[k].Count)
                        {
                            oTempAllSCellValues[j].Add(oAllSCellValues[k][j]);
                        }
                        else
                        {
                            oTempAllSCellValues[j].Add(new SCellValue());
                        }
                    }
                }

                oAllSCellValues = oTempAllSCellValues;
            }

            // Row 0 is skipped, row 1 supplies titles and the rest are data; with fewer than two
            // rows there are no titles and no data.
            for (i = TxtTabFile.FIELD_NAME_ROW; i < oAllSCellValues.Count; i++)
            {
                if (i == TxtTabFile.FIELD_NAME_ROW)
                {
                    int j = 0;
                    for (j = 0; j < oAllSCellValues[i].Count; j++)
                    {
                        SCellValue oCell = oAllSCellValues[i][j];

                        string strFieldName = strBuffer.Substring(oCell.m_dwOffset, oCell.m_dwLen);
                        // A repeated title fails the parse; titles left in the map from an earlier
                        // parse count as repeats.
                        if (m_oFieldNameToIndex.ContainsKey(strFieldName))
                        {
                            CLogProcessor.Instance().LOG_CRI("Parse {0} Fail! format error, title:{1} is same!", m_strFilePath, strFieldName);
                            return false;
                        }

                        // The title's position j is the cell index the getters use within each
                        // data row.
                        m_oFieldNameToIndex[strFieldName] = j;
                    }
                }

                else if (i >= TxtTabFile.FIELD_NAME_ROW + 1)
                {
                    m_oSCellValues.Add(oAllSCellValues[i]);
                }
            }

            return true;
        }

        private int _GetNextCharIndex(int i)
        {
            return ++i;
        }

        /// <summary>
        /// Returns -1 for an unknown title; titles match exactly, including case and any
        /// surrounding spaces.
        /// </summary>
        public int GetFieldNameToIndex(string strFieldName)
        {
            int i = 0;
            if (!m_oFieldNameToIndex.TryGetValue(strFieldName, out i))
            {
                return -1;
            }

            return i;
        }

        /// <summary>
        /// Counts data rows only; the skipped row and the title row are not included.
        /// </summary>
        public int GetRowCount()
        {
            return m_oSCellValues.Count;
        }

        /// <summary>
        /// Counts distinct titles; cells beyond the last title position in a longer row can't be
        /// reached by title.
        /// </summary>
        public int GetColCount()
        {
            return m_oFieldNameToIndex.Count;
        }

        /// <summary>
        /// The single-value overloads drop the success flag and return either the parsed value or
        /// the default.
        /// </summary>
        public sbyte Getsbyte(int dwRow, string strTitle, sbyte btDefaultValue)
        {
            sbyte btValue = 0;
            Getsbyte(dwRow, strTitle, btDefaultValue, out btValue);
            return btValue;
        }

        /// <summary>
        /// Narrow getters read through the 64-bit getter, then range-check. "200" passes GetInt64
        /// but exceeds 0x7F, so this returns false and keeps btDefaultValue.
        /// </summary>
        public bool Getsbyte(int dwRow, string strTitle, sbyte btDefaultValue, out sbyte btValue)
        {
            btValue = btDefaultValue;

            long dwTemp = 0;
            if (!GetInt64(dwRow, strTitle, btDefaultValue, out dwTemp))
            {
                btValue = btDefaultValue;
                return false;
            }

            if (dwTemp > 0x7F || dwTemp < -0x80)
            {
                return false;
            }

            btValue = (sbyte)dwTemp;
            return true;
        }

        public byte Getbyte(int dwRow, string strTitle, byte btDefaultValue)
        {
            byte btValue = 0;
            Getbyte(dwRow, strTitle, btDefaultValue, out btValue);
            return btValue;
        }

        /// <summary>
        /// Unsigned narrow getters go through GetUInt64 and share its parsing rules.
        /// </summary>
        public bool Getbyte(int dwRow, string strTitle, byte btDefaultValue, out byte btValue)
        {
            btValue = btDefaultValue;

            UInt64 dwTemp = 0;
            if (!GetUInt64(dwRow, strTitle, btDefaultValue, out dwTemp))
            {
                btValue = btDefaultValue;
                return false;
            }

            if (dwTemp > 0xFF || dwTemp < 0x00)
            {
                return false;
            }

            btValue = (byte)dwTemp;
            return true;
        }

        public Int16 GetInt16(int dwRow, string strTitle, Int16 wDefaultValue)
        {
            Int16 wValue = 0;
            GetInt16(dwRow, strTitle, wDefaultValue, out wValue);
            return wValue;
        }

        public bool GetInt16(int dwRow, string strTitle, Int16 wDefaultValue, out Int16 wValue)
        {
            wValue = wDefaultValue;

            long dwTemp = 0;
            if (!GetInt64(dwRow, strTitle, wDefaultValue, out dwTemp))
            {
                wValue = wDefaultValue;
                return false;
            }

            if (dwTemp > 0x7FFF || dwTemp < -0x8000)
            {
                return false;
            }

            wValue = (Int16)dwTemp;
            return true;
        }

        public UInt16 GetUInt16(int dwRow, string strTitle, UInt16 wDefaultValue)
        {
            UInt16 wValue = 0;
            GetUInt16(dwRow, strTitle, wDefaultValue, out wValue);
            return wValue;
        }

        public bool GetUInt16(int dwRow, string strTitle, UInt16 wDefaultValue, out UInt16 wValue)
        {
            wValue = wDefaultValue;

            UInt64 dwTemp = 0;
            if (!GetUInt64(dwRow, strTitle, wDefaultValue, out dwTemp))
            {
                wValue = wDefaultValue;
                return false;
            }

            if (dwTemp > 0xFFFF || dwTemp < 0x0000)
            {
                return false;
            }

            wValue = (UInt16)dwTemp;
            return true;
        }

        public int GetInt32(int dwRow, string strTitle, int dwDefaultValue)
        {
            int dwValue = 0;
            GetInt32(dwRow, strTitle, dwDefaultValue, out dwValue);
            return dwValue;
        }

        /// <summary>
        /// "3000000000" parses as a long but is above 0x7FFFFFFF, so the default is kept and false
        /// returned.
        /// </summary>
        public bool GetInt32(int dwRow, string strTitle, int dwDefaultValue, out int dwValue)
        {
            dwValue = dwDefaultValue;

            long dwTemp = 0;
            if (!GetInt64(dwRow, strTitle, dwDefaultValue, out dwTemp))
            {
                dwValue = dwDefaultValue;
                return false;
            }

            if (dwTemp > 0x7FFFFFFF || dwTemp < -0x80000000)
            {
                return false;
            }

            dwValue = (int)dwTemp;
            return true;
        }

        public UInt32 GetUInt32(int dwRow, string strTitle, UInt32 dwDefaultValue)
        {
            UInt32 dwValue = 0;
            GetUInt32(dwRow, strTitle, dwDefaultValue, out dwValue);
            return dwValue;
        }

        public bool GetUInt32(int dwRow, string strTitle, UInt32 dwDefaultValue, out UInt32 dwValue)
        {
            dwValue = dwDefaultValue;

            UInt64 dwTemp = 0;
            if (!GetUInt64(dwRow, strTitle, dwDefaultValue, out dwTemp))
            {
                dwValue = dwDefaultValue;
                return false;
            }

            if (dwTemp > 0xFFFFFFFF || dwTemp < 0x0)
            {
                return false;
            }

            dwValue = (uint)dwTemp;
            return true;
        }

        public long GetInt64(int dwRow, string strTitle, long qwDefaultValue)
        {
            long qwValue = 0;
            GetInt64(dwRow, strTitle, qwDefaultValue, out qwValue);
            return qwValue;
        }

        /// <summary>
        /// Lookup rules the typed getters share: a data row out of range or an unknown title gives
        /// false. A title position past the row's own cell count gives true with the default, since
        /// short rows are allowed. An empty or blank cell gives false.
        /// </summary>
        public bool GetInt64(int dwRow, string strTitle, long qwDefaultValue, out long qwValue)
        {
            qwValue = qwDefaultValue;

            if (dwRow < 0 || dwRow >= GetRowCount())
            {
                return false;
            }

            int i = GetFieldNameToIndex(strTitle);
            if (i < 0 || i >= GetColCount())
            {
                return false;
            }

            if (i >= m_oSCellValues[dwRow].Count)
            {
                return true;
            }

            SCellValue oCellValue = m_oSCellValues[dwRow][i];

            string str = m_strFileBuffer.Substring(oCellValue.m_dwOffset, oCellValue.m_dwLen);
            if (str == null)
            {
                return false;
            }

            str = str.Trim();

            if (str == string.Empty)
            {
                return false;
            }

            try
            {
                // Convert.ToInt64 parses with the current culture's number format; text with a
                // fraction, such as "1.5", throws and gives false.
                qwValue = System.Convert.ToInt64(str);
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        public UInt64 GetUInt64(int dwRow, string strTitle, UInt64 qwDefaultValue)
        {
            UInt64 qwValue = 0;
            GetUInt64(dwRow, strTitle, qwDefaultValue, out qwValue);
            return qwValue;
        }

        public bool GetUInt64(int dwRow, string strTitle, UInt64 qwDefaultValue, out UInt64 qwValue)
        {
            qwValue = qwDefaultValue;

            if (dwRow < 0 || dwRow >= GetRowCount())
            {
                return false;
            }

            int i = GetFieldNameToIndex(strTitle);
            if (i < 0 || i >= GetColCount())
            {
                return false;
            }

            if (i >= m_oSCellValues[dwRow].Count)
            {
                return true;
            }

            SCellValue oCellValue = m_oSCellValues[dwRow][i];

            string str = m_strFileBuffer.Substring(oCellValue.m_dwOffset, oCellValue.m_dwLen);
            if (str == null)
            {
                return false;
            }

            str = str.Trim();

            if (str == string.Empty)
            {
                return false;
            }

            try
            {
                // The text is parsed as a signed long and then cast, so the accepted syntax
                // matches GetInt64's.
                qwValue = (UInt64)(long.Parse(str));
            }
            catch (System.Exception)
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
        /// Parses as double and narrows; a value beyond float's range becomes infinity rather than
        /// failing.
        /// </summary>
        public bool GetFloat(int dwRow, string strTitle, float fDefaultValue, out float fValue)
        {
            fValue = fDefaultValue;

            double dTemp = 0;
            if (!GetDouble(dwRow, strTitle, fDefaultValue, out dTemp))
            {
                fValue = fDefaultValue;
                return false;
            }

            fValue = (float)dTemp;
            return true;
        }

        public double GetDouble(int dwRow, string strTitle, double dDefaultValue)
        {
            double dValue = 0;
            GetDouble(dwRow, strTitle, dDefaultValue, out dValue);
            return dValue;
        }

        public bool GetDouble(int dwRow, string strTitle, double dDefaultValue, out double dValue)
        {
            dValue = dDefaultValue;

            if (dwRow < 0 || dwRow >= GetRowCount())
            {
                return false;
            }

            int i = GetFieldNameToIndex(strTitle);
            if (i < 0 || i >= GetColCount())
            {
                return false;
            }

            if (i >= m_oSCellValues[dwRow].Count)
            {
                return true;
            }

            SCellValue oCellValue = m_oSCellValues[dwRow][i];

            string str = m_strFileBuffer.Substring(oCellValue.m_dwOffset, oCellValue.m_dwLen);
            if (str == null)
            {
                return false;
            }

            str = str.Trim();

            if (str == string.Empty)
            {
                return false;
            }

            try
            {
                // The invariant culture makes "." the decimal point whatever the machine's locale,
                // so "2.5" reads as 2.5.
                dValue = System.Convert.ToDouble(str, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        public string GetUtf16String(int dwRow, string strTitle, string strDefaultValue)
        {
            string strValue = string.Empty;
            GetUtf16String(dwRow, strTitle, strDefaultValue, out strValue);
            return strValue;
        }

        /// <summary>
        /// Unlike the numeric getters, an empty cell is a success giving an empty string, not the
        /// default. The text is trimmed and each doubled quote becomes one.
        /// </summary>
        public bool GetUtf16String(int dwRow, string strTitle, string strDefaultValue, out string strValue)
        {
            strValue = strDefaultValue;

            if (dwRow < 0 || dwRow >= GetRowCount())
            {
                return false;
            }

            int i = GetFieldNameToIndex(strTitle);
            if (i < 0 || i >= GetColCount())
            {
                return false;
            }

            if (i >= m_oSCellValues[dwRow].Count)
            {
                return true;
            }

            SCellValue oCellValue = m_oSCellValues[dwRow][i];

            string str = m_strFileBuffer.Substring(oCellValue.m_dwOffset, oCellValue.m_dwLen);
            if (str == null)
            {
                return false;
            }

            strValue = str;

            strValue = strValue.Trim();
            strValue = strValue.Replace("\"\"", "\"");

            return true;
        }

        public string GetUtf16StringWithoutEmpty(int dwRow, string strTitle, string strDefaultValue)
        {
            string strValue = string.Empty;
            GetUtf16StringWithoutEmpty(dwRow, strTitle, strDefaultValue, out strValue);
            return strValue;
        }

        /// <summary>
        /// Turns GetUtf16String's empty-string success into false with the default.
        /// </summary>
        public bool GetUtf16StringWithoutEmpty(int dwRow, string strTitle, string strDefaultValue, out string strValue)
        {
            bool flag = GetUtf16String(dwRow, strTitle, strDefaultValue, out strValue);
            if (!flag)
            {
                return flag;
            }

            if (strValue == string.Empty)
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
        /// Reads the cell as an int; any non-zero number is true, so "2" gives true, while "yes"
        /// fails and keeps the default.
        /// </summary>
        public bool GetBoolean(int dwRow, string strTitle, bool bDefaultValue, out bool bValue)
        {
            bValue = bDefaultValue;

            int dwTemp = 0;
            if (!GetInt32(dwRow, strTitle, bDefaultValue ? 1 : 0, out dwTemp))
            {
                bValue = bDefaultValue;
                return false;
            }

            bValue = (dwTemp != 0);
            return true;
        }

        /// <summary>
        /// Converts the trimmed text with Convert.ChangeType under the current culture, and an
        /// empty cell is not rejected first. For T string it yields "" and true; for a numeric T
        /// the conversion throws and the default comes back with false.
        /// </summary>
        public bool GetValue<T>(int dwRow, string strTitle, T defaultValue, out T value)
        {
            value = defaultValue;

            if (dwRow < 0 || dwRow >= GetRowCount())
            {
                return false;
            }

            int i = GetFieldNameToIndex(strTitle);
            if (i < 0 || i >= GetColCount())
            {
                return false;
            }

            if (i >= m_oSCellValues[dwRow].Count)
            {
                return true;
            }

            SCellValue oCellValue = m_oSCellValues[dwRow][i];

            string str = m_strFileBuffer.Substring(oCellValue.m_dwOffset, oCellValue.m_dwLen);
            if (str == null)
            {
                return false;
            }

            str = str.Trim();

            try
            {
                value = (T)System.Convert.ChangeType(str, typeof(T));
            }
            catch
            {
                value = defaultValue;
                return false;
            }
           
            return true;
        }

        /// <summary>
        /// Only the text "0" reads as false, so an empty cell or "false" reads as true.
        /// </summary>
        public bool GetValue(int dwRow, string strTitle, bool defaultValue, out bool value)
        {
            value = defaultValue;
            string str = string.Empty;

            if (GetValue(dwRow, strTitle, str, out str))
            {
                value = (str.Trim() != "0");
                return true;
            }

            return false;
        }

        /// <summary>
        /// Indexes the data row and column position directly with no range or title checks, so bad
        /// indices throw from the list; column positions come from GetFieldNameToIndex.
        /// </summary>
        public bool FastGetValue<T>(int dwRow, int dwCol, T defaultValue, out T value)
        {
            value = defaultValue;

            
            SCellValue oCellValue = m_oSCellValues[dwRow][dwCol];

            string str = m_strFileBuffer.Substring(oCellValue.m_dwOffset, oCellValue.m_dwLen);
            if (str == null)
            {
                return false;
            }

            str = str.Trim();

            try
            {
                value = (T)System.Convert.ChangeType(str, typeof(T));
            }
            catch
            {
                value = defaultValue;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Unlike GetValue's boolean overload, an empty or blank cell here gives false with the
        /// default.
        /// </summary>
        public bool FastGetValue(int dwRow, int dwCol, bool defaultValue, out bool value)
        {
            value = defaultValue;
            SCellValue oCellValue = m_oSCellValues[dwRow][dwCol];

            string str = m_strFileBuffer.Substring(oCellValue.m_dwOffset, oCellValue.m_dwLen);
            if (str == null || str.Trim() == string.Empty)
            {
                return false;
            }

            str = str.Trim();
            value = (str != "0");
            return true;
        }

        /// <summary>
        /// Empties titles and data rows so the next parse starts fresh; the kept text and FilePath
        /// stay.
        /// </summary>
        public void Clear()
        {
            m_oFieldNameToIndex.Clear();
            m_oSCellValues.Clear();
        }

        /// <summary>
        /// Each typed setter formats its value with ToString, booleans as "1" or "0", and returns
        /// whatever the string overload returns.
        /// </summary>
        public bool SetValue(int dwRow, string strTitle, sbyte btValue)
        {
            return this.SetValue(dwRow, strTitle, btValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, byte btValue)
        {
            return this.SetValue(dwRow, strTitle, btValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, Int16 wValue)
        {
            return this.SetValue(dwRow, strTitle, wValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, UInt16 wValue)
        {
            return this.SetValue(dwRow, strTitle, wValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, int dwValue)
        {
            return this.SetValue(dwRow, strTitle, dwValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, UInt32 dwValue)
        {
            return this.SetValue(dwRow, strTitle, dwValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, float fValue)
        {
            return this.SetValue(dwRow, strTitle, fValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, double dValue)
        {
            return this.SetValue(dwRow, strTitle, dValue.ToString());
        }

        public bool SetValue(int dwRow, string strTitle, bool bValue)
        {
            if (bValue)
            {
                return this.SetValue(dwRow, strTitle, "1");
            }
            else
            {
                return this.SetValue(dwRow, strTitle, "0");
            }
        }

        public bool SetValue(int dwRow, string strTitle, string strValue)
        {
            if (dwRow < 0 || dwRow >= GetRowCount())
            {
                return false;
            }

            int i = GetFieldNameToIndex(strTitle);
            if (i < 0 || i >= GetColCount())
            {
                return false;
            }

            SCellValue oCellValue = m_oSCellValues[dwRow][i];
            return true;
        }

        /// <summary>
        /// Saves to the path from the last successful Load or Save; with none stored it returns
        /// false.
        /// </summary>
        public bool Save()
        {
            if (m_strFilePath == null || m_strFilePath == String.Empty)
            {
                return false;
            }

            return Save(m_strFilePath);
        }

        /// <summary>
        /// Writes UTF-16 text; any exception gives false, and on success this path becomes the
        /// stored one.
        /// </summary>
        public bool Save(string strFilePath)
        {
            try
            {
                FileStream fs = new FileStream(strFilePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                StreamWriter sw = new StreamWriter(fs, Encoding.Unicode);
                if (sw == null)
                {
                    return false;
                }

                // Inverts the title map into column order, so the title at position j is written
                // j-th.
                string[] oStrFromInedex = new string[m_oFieldNameToIndex.Count];
                foreach (var pair in m_oFieldNameToIndex)
                {
                    oStrFromInedex[pair.Value] = pair.Key;
                }

                bool bFirst = true;
                // A ':' line stands in for parsed row 0, which loading skips, so the titles land
                // on row 1 again.
                sw.WriteLine(':');
                foreach (var row in oStrFromInedex)
                {
                    if (!bFirst)
                    {
                        sw.Write("\t");
                    }
                    else
                        bFirst = false;

                    sw.Write(row);
                }
                sw.WriteLine();
                foreach (var col in m_oSCellValues)
                {
                    bFirst = true;
                    foreach (var row in col)
                    {
                        if (!bFirst)
                        {
                            sw.Write("\t");
                        }
                        else
                            bFirst = false;

                        string str = m_strFileBuffer.Substring(row.m_dwOffset, row.m_dwLen);
                        str.Replace("\"", "\"\"");
                        //"\t" "\r" "\n"
                        if (str.Contains('"') || str.Contains('\t') || str.Contains('\r') || str.Contains('\n'))
                        {
                            str = "\"" + str + "\"";
                        }

                        sw.Write(str);
                    }
                    sw.WriteLine();
                }

                sw.Flush();
                sw.Close();

                m_strFilePath = strFilePath;
            }
            catch (System.Exception)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// A cell as a span of m_strFileBuffer; the default offset 0 and length 0 reads as an empty
        /// string and pads transposed rows.
        /// </summary>
        private class SCellValue
        {
            public int m_dwOffset = 0;
            public int m_dwLen = 0;

            public SCellValue()
            {
                this.m_dwOffset = 0;
                this.m_dwLen = 0;
            }

            public SCellValue(SCellValue oCellValue)
            {
                this.m_dwOffset = oCellValue.m_dwOffset;
                this.m_dwLen = oCellValue.m_dwLen;
            }
        }
    }

}
