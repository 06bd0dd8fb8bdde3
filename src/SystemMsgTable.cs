/*
 * Loads a keyed message configuration table, either by parsing a tab-separated text file or by
 * reading binary octets files that this class can also write. Load stores the file reader, table
 * manager and format flag, and either loads at once or defers loading until the first accessor
 * asks. With FileCount at 1, or for text input, the whole table is read into the key, line and
 * config maps together. With a larger FileCount, a small index file is read first to get keys,
 * lines and chunk sizes, and each chunk file is read only when a key in it is requested.
 * CreateOctetsFile turns a parsed text table into those binary files.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

// --------------------------配置表-----------------------
public class SystemMsgTable
{
    /// <summary>
    /// Index read from the binary index file: which chunk files exist, how many entries each holds,
    /// whether each has been read yet, and each key's source line and chunk number.
    /// </summary>
    public class SystemMsgTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<string, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<string, TableAbstractData>();
    }

    /// <summary>
    /// Supplies the suffix used by the fallback file name built in RealLoad and _LoadTableAbstract.
    /// </summary>
    private CTableMgr m_oTableMgr = null;
    private string m_strFileName = null;
    /// <summary>
    /// Set to whichever path actually loaded, the given name or the suffixed fallback;
    /// CreateOctetsFile names its output files after it.
    /// </summary>
    private string m_strRealFileName = null;
    /// <summary>
    /// Once true, _RealLoad returns at once without reading anything.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    private IFileReader m_pFileReader = null;
    private SystemMsgTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Key to line number and the reverse; for text input the line is the row index plus 3, and in
    /// chunked mode both maps are filled from the index alone.
    /// </summary>
    private SortedDictionary<string, uint> m_oMapKey2Line = new SortedDictionary<string, uint>();
    private SortedDictionary<uint, string> m_oMapLine2Key = new SortedDictionary<uint, string>();
    private SortedDictionary<string, SystemMsgConf> m_oMapCfg = new SortedDictionary<string, SystemMsgConf>();

    /// <summary>
    /// Shared by every instance; 1 selects one combined binary file, and any larger value selects
    /// an index file plus that many chunk files.
    /// </summary>
    public static uint FileCount = 1;

    /// <summary>
    /// Loads only the chunk index, first from the given name and then from the suffixed fallback
    /// name, and records whichever path worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // Both checks are needed: the index may have been loaded by _RealLoad, which does not set
        // m_strRealFileName.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFilePath = string.Empty;
        // Builds the fallback name by inserting "_" and the suffix before the extension;
        // "msg.txt.bytes" becomes "msg_" + suffix + ".txt.bytes" because a trailing "bytes"
        // extension moves the split to the dot before it, "msg.txt" becomes "msg_" + suffix +
        // ".txt", and a name with no dot just gets the suffix appended.
        int dotPos = m_strFileName.LastIndexOf('.');
        if (dotPos >= 0)
        {
            if (m_strFileName.Substring(dotPos + 1) == "bytes")
            {
                int dotPos_2 = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                if (dotPos_2 >= 0) { dotPos = dotPos_2; }
            }
            strFilePath = m_strFileName.Substring(0, dotPos) + "_" +
                m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Performs a full load from the given name, then from the suffixed fallback built by the same
    /// rule as in _LoadTableAbstract, and records which path succeeded.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFilePath = string.Empty;
        int dotPos = m_strFileName.LastIndexOf('.');
        if (dotPos >= 0)
        {
            if (m_strFileName.Substring(dotPos + 1) == "bytes")
            {
                int dotPos_2 = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                if (dotPos_2 >= 0) { dotPos = dotPos_2; }
            }
            strFilePath = m_strFileName.Substring(0, dotPos) + "_" +
                m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotPos);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the whole table from one path, as binary or as tab text depending on m_bIsTabFile, and
    /// sets m_bRealLoad on success.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }
        if (strFileName == string.Empty)
        {
            return false;
        }
        // Clears configs loaded on demand and marks every chunk unread, so each chunk is read
        // again and nothing is added twice.
        m_oMapCfg.Clear();
        if (null != m_oTableAbstract)
        {
            foreach (ushort wIndex in m_oTableAbstract.m_oMapFileIndex2Count.Keys)
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }
        CLogProcessor.Instance().LOG_INF("SystemMsgTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            // A single binary file holds the three maps back to back, in the same order
            // CreateOctetsFile marshals them.
            if (1 == FileCount)
            {
                COctetsStream oOs = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOs))
                {
                    CLogProcessor.Instance().LOG_INF("SystemMsgTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    oOs.UnMarshal(m_oMapKey2Line);
	                oOs.UnMarshal(m_oMapLine2Key);
	                oOs.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("SystemMsgTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
	                return false;
                }
            }
            else
            {
                // Chunked mode: read the index, then every chunk it lists; any failed chunk fails
                // the whole load.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (KeyValuePair<ushort, uint> it in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, it.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, it.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }
        string strjslnConent = m_pFileReader.ReadFile(strFileName);
        if (null == strjslnConent || strjslnConent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("SystemMsgTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strjslnConent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        string strOldKey = string.Empty;
        for (int nRow = 0; nRow < oTxtTabFile.GetRowCount(); ++nRow)
        {
            string strNodeText = string.Empty;
            oTxtTabFile.GetUtf16String(nRow, "Name", string.Empty, out strNodeText);
            // An empty name in the first row is treated as an empty table, and loading counts as
            // successful.
            if ("" == strNodeText && 0 == nRow)
            {
                CLogProcessor.Instance().LOG_INF("SystemMsgTable::Load, Column name 'Name' is empty in Row {0}!", nRow + 3);
                m_bRealLoad = true;
                return true;
            }
            SystemMsgConf oTempNode = null;
            // A row starts a new entry when its name is non-empty and differs from the previous
            // row's, or when it is the first row; rows with an empty or repeated name only carry
            // the previous key forward and add nothing.
            if ((strNodeText != string.Empty) && (strOldKey != strNodeText) || (nRow == 0))
            {
                // A name that already appeared earlier, apart from the row just before, fails the
                // whole load.
                if (null != _GetSystemMsgConf(strNodeText))
                {
                    CLogProcessor.Instance().LOG_CRI("SystemMsgTable::Load, Error in line {0}, Key '{1}' already exists!", nRow + 3, strNodeText);
                    return false;
                }
                oTempNode = new SystemMsgConf();
                oTempNode.m_strName = strNodeText;
                oTxtTabFile.GetUtf16String(nRow, "MsgText", string.Empty, out oTempNode.m_strMsgText);
                m_oMapCfg[oTempNode.m_strName] = oTempNode;
                m_oMapKey2Line[oTempNode.m_strName] = (uint)(nRow + 3);
                m_oMapLine2Key[(uint)(nRow + 3)] = oTempNode.m_strName;
            }
            else
            {
                strNodeText = strOldKey;
            }
            // Remembers the key of the current entry so that following continuation rows can be
            // recognised.
            oTempNode = _GetSystemMsgConf(strNodeText);
            strOldKey = oTempNode.m_strName;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the loading dependencies; when bRealLoad is false nothing is read here and the first
    /// accessor that needs data triggers the load.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            return RealLoad();
        }
        return true;
    }

    /// <summary>
    /// Converts a tab text table into binary files next to the loaded file; binary input is
    /// rejected, and the text is loaded first if needed.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
        // Single-file output writes the three maps to the real file name plus ".bytes".
        if (1 == FileCount)
        {
            COctetsStream oOs = new COctetsStream();
            oOs.Marshal(m_oMapKey2Line);
            oOs.Marshal(m_oMapLine2Key);
            oOs.Marshal(m_oMapCfg);
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(oOs.Data(), 0, (int)oOs.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Chunk size is the entry count divided by FileCount, rounded up; for 10 entries and
            // FileCount 3 that is 4, so chunks 1, 2 and 3 hold 4, 4 and 2 entries.
            SystemMsgTableAbstract oMapCfgTableAbstract = new SystemMsgTableAbstract();
            uint dwFristFileMaxCount = 0;
            if (0 == (m_oMapCfg.Count % FileCount))
            {
                dwFristFileMaxCount = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwFristFileMaxCount = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            uint dwCurCount = 0;
            COctetsStream oStreamTemp = new COctetsStream();
            // Chunk numbers start at 1, and _ReadLoadByFileIndex rejects 0.
            ushort wFileIndex = 1;
            System.IO.FileStream fs = null;
            foreach (KeyValuePair<string, SystemMsgConf> it in m_oMapCfg)
            {
                TableAbstractData data = new TableAbstractData();
                data.m_dwLine = m_oMapKey2Line[it.Key];
                data.m_dwIndex = (uint)wFileIndex;
                oStreamTemp.Marshal(it.Key);
                oStreamTemp.Marshal(it.Value);
                oMapCfgTableAbstract.m_oMapKey2TableAbstractData[it.Key] = data;

                dwCurCount++;
                // Updated after every entry, so each chunk's final value equals the number of
                // entries written into it.
                oMapCfgTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCurCount;
                // A full chunk is written as the real file name plus its number plus ".bytes", and
                // the stream is reset for the next chunk.
                if (dwCurCount == dwFristFileMaxCount)
                {
                    fs = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fs.Write(oStreamTemp.Data(), 0, (int)oStreamTemp.Size());
                    fs.Flush();
                    fs.Close();
                    oStreamTemp.Clear();

                    dwCurCount = 0;
                    wFileIndex++;
                }
            }
            // Writes the final partly filled chunk, if any, under the current chunk number.
            if (0 < oStreamTemp.Size())
            {
                fs = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                fs.Write(oStreamTemp.Data(), 0, (int)oStreamTemp.Size());
                fs.Flush();
                fs.Close();
                oStreamTemp.Clear();
            }
            // The index file holds a compact count with key and index-data pairs, then a compact
            // count with chunk number and entry count pairs, in the order _RealLoadTableAbstract
            // reads them back.
            oStreamTemp.PushBackCompactUint32((uint)oMapCfgTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<string, TableAbstractData> it in oMapCfgTableAbstract.m_oMapKey2TableAbstractData)
            {
                oStreamTemp.Marshal(it.Key);
                oStreamTemp.Marshal(it.Value);
            }
            oStreamTemp.PushBackCompactUint32((uint)oMapCfgTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> it in oMapCfgTableAbstract.m_oMapFileIndex2Count)
            {
                oStreamTemp.Marshal(it.Key);
                oStreamTemp.Marshal(it.Value);
            }
            fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(oStreamTemp.Data(), 0, (int)oStreamTemp.Size());
            fs.Flush();
            fs.Close();
        }
        return true;
    }

    /// <summary>
    /// Returns the config for a key, loading only as much as the mode requires: everything for text
    /// or single-file input, or just the one chunk holding the key in chunked mode.
    /// </summary>
    public SystemMsgConf GetSystemMsgConf(string key)
    {
        SystemMsgConf pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (null != pCfg)
            {
                return pCfg;
            }
        }
        // The load is skipped when m_bRealLoad is already set, so a key missing after a full load
        // costs only the map lookups.
        if ((1 == FileCount) || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractData data = null;
            // A key absent from the index returns null without reading any chunk.
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out data))
            {
                return null;
            }
            // The result is not checked here; the lookup below decides, and it returns null if the
            // chunk failed to load.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)data.m_dwIndex);
        }
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    /// <summary>
    /// Lookup in the loaded configs only, with no loading; _RealLoad uses it while parsing.
    /// </summary>
    private SystemMsgConf _GetSystemMsgConf(string key)
    {
        SystemMsgConf pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }

    /// <summary>
    /// Forces a full load in every mode and returns the live internal map itself, so changes made
    /// by callers change the table.
    /// </summary>
    public SortedDictionary<string, SystemMsgConf> GetAllSystemMsgConf()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// Returns 0 for both a load failure and an unknown key, since real line numbers start at 3.
    /// </summary>
    public uint GetLineByKey(string key)
    {
        if ((1 == FileCount) || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
            // In chunked mode the index alone fills m_oMapKey2Line, so no chunk is read.
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }
        uint dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }
        return dwLine;
    }

    /// <summary>
    /// The count comes from the key-to-line map, so in chunked mode it reflects the index even
    /// while no configs are loaded.
    /// </summary>
    public uint GetCount()
    {
        if ((1 == FileCount) || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }
        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// On failure key is left as string.Empty, except that a lookup miss sets it to null through
    /// TryGetValue.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out string key)
    {
        key = string.Empty;
        if ((1 == FileCount) || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return false;
                }
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return false;
            }
        }
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds a new map ordered by line number; each config goes through GetSystemMsgConf, so keys
    /// without a config are left out.
    /// </summary>
    public SortedDictionary<uint, SystemMsgConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        SortedDictionary<uint, SystemMsgConf> mapLine2Cfg = new SortedDictionary<uint, SystemMsgConf>();
        foreach (KeyValuePair<uint, string> it in m_oMapLine2Key)
        {
            SystemMsgConf pCfg = GetSystemMsgConf(it.Value);
            if (null != pCfg)
            {
                mapLine2Cfg.Add(it.Key, pCfg);
            }
        }
        return mapLine2Cfg;
    }

    /// <summary>
    /// True once a full load via _RealLoad has finished; on-demand chunk reads do not set it.
    /// </summary>
    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }

    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one chunk's entries into m_oMapCfg and marks it read; it needs the index loaded first
    /// and returns true at once for a chunk already read.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (0 == wFileIndex)
        {
            return false;
        }
        if (null == m_oTableAbstract)
        {
            return false;
        }
        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
            {
                return true;
            }
        }
        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A chunk with no entries, or one missing from the index, is marked read without opening
        // any file.
        if (0 == dwCount)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        CLogProcessor.Instance().LOG_INF("SystemMsgTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oOs = new COctetsStream();
        // The chunk path is made by inserting the chunk number after ".txt", so "msg.txt.bytes"
        // becomes "msg.txt2.bytes" for chunk 2, matching the names CreateOctetsFile writes for a
        // real file name ending in ".txt"; a path without ".txt." is used unchanged.
        string temp = strFilePath.Replace(".txt.", ".txt" + (wFileIndex).ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(temp, oOs))
        {
            CLogProcessor.Instance().LOG_INF("SystemMsgTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            // Exactly the index's entry count is read as key and config pairs; a duplicate key
            // throws inside the try and fails the chunk.
            for (uint i = 0; i < dwCount; i++)
            {
                string Key = string.Empty;
                SystemMsgConf Value = new SystemMsgConf();
                oOs.UnMarshal(ref Key);
                oOs.UnMarshal(Value);
                m_oMapCfg.Add(Key, Value);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SystemMsgTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Parses the binary index file into a new object and keeps it only after the whole file has
    /// parsed, so a failed parse leaves no partial index.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Once an index is held, any path returns true without reading.
        if (null != m_oTableAbstract)
        {
            return true;
        }
        // An index exists only for binary chunked mode, so a single-file setting or text input
        // always returns false.
        if (1 == FileCount)
        {
            return false;
        }
        if (m_bIsTabFile)
        {
            return false;
        }
        if (strFilePath == string.Empty)
        {
            return false;
        }
        SystemMsgTableAbstract pTableAbstract = new SystemMsgTableAbstract();
        CLogProcessor.Instance().LOG_INF("SystemMsgTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oOs = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOs))
        {
            CLogProcessor.Instance().LOG_CRI("SystemMsgTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwCount = 0;
            oOs.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                string key = string.Empty;
                TableAbstractData data = new TableAbstractData();
                oOs.UnMarshal(ref key);
                oOs.UnMarshal(data);
                pTableAbstract.m_oMapKey2TableAbstractData.Add(key, data);
            }
            // The second section reuses dwCount for the number of chunk entries, and each chunk
            // starts out unread.
            oOs.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                ushort key = 0;
                uint data = 0;
                oOs.UnMarshal(ref key);
                oOs.UnMarshal(ref data);
                pTableAbstract.m_oMapFileIndex2Count.Add(key, data);
                pTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SystemMsgTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        m_oTableAbstract = pTableAbstract;

        // Copies the line numbers from the index into both line maps, so line queries work before
        // any chunk is read.
        foreach (KeyValuePair<string, TableAbstractData> it in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[it.Key] = it.Value.m_dwLine;
            m_oMapLine2Key[it.Value.m_dwLine] = it.Key;
        }
        return true;
    }

    /// <summary>
    /// Exposes the loaded index, which stays null until chunked mode has read it.
    /// </summary>
    public SystemMsgTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Performs no validation and always reports success.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {

    }
}
