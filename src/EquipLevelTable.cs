/*
 * Loads a table of equipment levels, each keyed by a 16-bit level and holding a level-up cost,
 * from either a tab-separated text file or a binary octets file, and can write the binary form
 * back out. Load stores the reader, file name and format, and then either loads at once or leaves
 * loading to the first getter, which calls RealLoad. RealLoad tries the given name first, then a
 * name with the manager's suffix inserted, and records the name that worked in m_strRealFileName.
 * When the static FileCount is above 1 and the source is binary, a summary file maps each key to
 * its line and part file. Parts are then read on demand by _ReadLoadByFileIndex into the shared
 * m_oMapCfg, while the key/line maps are filled from the summary.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class EquipLevelTable
{
    /// <summary>
    /// Supplies the suffix used to build the alternative file name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set only after a full load succeeds; later _RealLoad calls then return true without reading
    /// anything.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// True for text tab files, false for binary octets files; when true, the split summary path is
    /// never taken.
    /// </summary>
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;
    /// <summary>
    /// Summary of a split binary table; null until _RealLoadTableAbstract parses one, and never
    /// replaced after that.
    /// </summary>
    private EquipLevelTableAbstract m_oTableAbstract;

/// <summary>
/// Number of parts the binary form is split into; 1 means one file holding all three maps. Being
/// static, it applies to every instance.
/// </summary>
public static uint FileCount = 1;
    /// <summary>
    /// Key to the stored line number (row + 3 of the text file); the next map is its inverse. In
    /// split mode both are filled from the summary even while entries are not yet loaded.
    /// </summary>
    private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
    private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
    /// <summary>
    /// Loaded entries by key; in split mode it holds only the parts read so far.
    /// </summary>
    private SortedDictionary<ushort, EquipLevelCfg> m_oMapCfg = new SortedDictionary<ushort, EquipLevelCfg>();

    public EquipLevelTable()
    {
    }
    
    /// <summary>
    /// Loads only the split-mode summary, trying the plain name and then the suffixed one, and
    /// returns true at once when a summary and a real name are already known.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //尝试另一种文件名：在扩展名前加超字表后缀“_“
        string strFileName = string.Empty;
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            // A trailing "bytes" extension is skipped so the suffix goes before the previous dot:
            // with suffix "s", "equip.txt.bytes" becomes "equip_s.txt.bytes", "equip.txt" becomes
            // "equip_s.txt", and "equip" (no dot) becomes "equip_s".
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Same name fallback as _LoadTableAbstract, but it performs a full load and sets
    /// m_strRealFileName only on success.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }


        //尝试另一种文件名：在扩展名前加超字表后缀“_“
        string strFileName = string.Empty;
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load from one name, in three modes: a single binary file, all parts of a split binary
    /// file, or a text tab file. After any success, further calls return true without looking at
    /// strFileName.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad == true)
        {
            return true;
        }

        if (strFileName == string.Empty)
        {
            return false;
        }

        // Only the entries and the part-loaded flags are cleared here. The key/line maps may
        // already hold data from the summary file.
        m_oMapCfg.Clear();
        // Resetting the loaded flags makes every part be read again into the emptied m_oMapCfg,
        // even when the summary is already in memory.
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("EquipLevelTable::Load, Begin Load file '{0}'", strFileName);
        if ( m_bIsTabFile == false )
        {
            if (FileCount == 1)
            {
                COctetsStream oStream = new COctetsStream();
                if (m_pFileReader.ReadOctetsFile(strFileName, oStream) == false)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("EquipLevelTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // The read order must match the Marshal order in CreateOctetsFile. Any
                    // exception, for example from truncated data, fails the load and leaves
                    // m_bRealLoad false.
                    oStream.UnMarshal(m_oMapKey2Line);
                    oStream.UnMarshal(m_oMapLine2Key);
                    oStream.UnMarshal(m_oMapCfg);
                }
                catch(System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // strFileName names the summary here; each part's name is derived from it in
                // _ReadLoadByFileIndex.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                // Reads every part listed in the summary; the first part that fails stops the load
                // with m_bRealLoad still false.
                foreach (var i in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, i.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, i.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(String.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("EquipLevelTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile oTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTabFile.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the previous row, so that following rows with a blank or repeated EquipLevel fold
        // into that entry instead of creating new ones.
        ushort lastEquipLevel = 0;
	for (int row = 0; row < oTabFile.GetRowCount(); ++row)
	{
            string equipLevel;
            // The string form tells a blank cell apart from a real 0, which GetUInt16 also returns
            // as its default.
            oTabFile.GetUtf16StringWithoutEmpty(row, "EquipLevel", string.Empty, out equipLevel);
            ushort wEquipLevel = 0;
            oTabFile.GetUInt16(row, "EquipLevel", 0, out wEquipLevel);
            // A blank key in the first row is taken as an empty table and counts as a successful
            // load.
            if (equipLevel == string.Empty && row == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("EquipLevelTable::Load, Column name 'EquipLevel' is empty in Row {0}!", row + 3);
                m_bRealLoad = true;
                return true;
            }
            EquipLevelCfg oEquipLevelCfg = null;

            // Example: EquipLevel values 1, blank, 2, 2 give row 0 a new entry 1, row 1 folds into
            // 1, row 2 a new entry 2, and row 3 equals the last key so it folds into 2. A key that
            // comes back after a different one, as in 1, 2, 1, hits the duplicate check and fails
            // the whole load.
            if ((equipLevel != string.Empty && lastEquipLevel != wEquipLevel) || row == 0)
            {
                if (_GetEquipLevelCfg(wEquipLevel) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipLevelTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, wEquipLevel);
                    return false;
                }
                oEquipLevelCfg = new EquipLevelCfg();

                oEquipLevelCfg.m_wEquipLevel = wEquipLevel;
                oTabFile.GetInt32(row, "LevelUpCost", 0, out oEquipLevelCfg.m_nLevelUpCost);
                m_oMapCfg[oEquipLevelCfg.m_wEquipLevel] = oEquipLevelCfg;
                m_oMapKey2Line[oEquipLevelCfg.m_wEquipLevel] = (uint)(row + 3);
                m_oMapLine2Key[(uint)(row + 3)] = oEquipLevelCfg.m_wEquipLevel;
            }
            else
            {
               // Folded rows read no columns, so LevelUpCost comes only from the first row of each
               // key.
               wEquipLevel = lastEquipLevel;
            }
            // Looked up after either branch so lastEquipLevel always holds the key of the entry
            // the row belongs to.
            oEquipLevelCfg = _GetEquipLevelCfg(wEquipLevel);

            lastEquipLevel = oEquipLevelCfg.m_wEquipLevel;
	}
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only stores its arguments unless bRealLoad is true. Every other method depends on the reader
    /// and file name set here.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad == true)
        {
            return RealLoad();
        }

        return true;
    }

    /// <summary>
    /// Converts a loaded text table to binary and returns false for a binary source. Output names
    /// are built from m_strRealFileName, which the load has already resolved.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
        {
            return false;
        }
        if (m_bRealLoad == false)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        // Single-file mode writes the three maps to "<real name>.bytes".
        if (FileCount == 1)
        {
            COctetsStream oStream = new COctetsStream();
            oStream.Marshal(m_oMapKey2Line);
            oStream.Marshal(m_oMapLine2Key);
            oStream.Marshal(m_oMapCfg);

            FileStream FStr = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            FStr.Write(oStream.Data(), 0, (int)oStream.Size());
            FStr.Flush();
            FStr.Close();
        }
        else
        {
            EquipLevelTableAbstract oTableAbstract = new EquipLevelTableAbstract();
            uint dwCountPerFile = 0;
            // Rounds up: 10 entries with FileCount 3 give 4 per part, so parts hold 4, 4 and 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oStream1 = new COctetsStream();
            ushort wCurrentFileIndex = 1;
            uint dwCurrentCount = 0;
            FileStream FStr1 = null;

            // The sorted map is walked in ascending key order, so each part holds a contiguous
            // range of keys. The summary records each key's line and its part index, which starts
            // at 1.
            foreach (var i in m_oMapCfg)
            {
                TableAbstractData oData = new TableAbstractData();
                oData.m_dwLine = m_oMapKey2Line[i.Key];
                oData.m_dwIndex = wCurrentFileIndex;
                oStream1.Marshal(i.Key);
                oStream1.Marshal(i.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[i.Key] = oData;

                ++dwCurrentCount;
                // Overwritten on each entry, so it ends up holding the part's final count.
                oTableAbstract.m_oMapFileIndex2Count[wCurrentFileIndex] = dwCurrentCount;
                
                if (dwCurrentCount == dwCountPerFile)
                {
                    // Part name is the real name plus the index plus ".bytes", so "equip.txt" part
                    // 2 becomes "equip.txt2.bytes", which is what the replacement in
                    // _ReadLoadByFileIndex produces from "equip.txt.bytes".
                    FStr1 = new FileStream(m_strRealFileName + wCurrentFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    FStr1.Write(oStream1.Data(), 0, (int)oStream1.Size());
                    FStr1.Flush();
                    FStr1.Close();

                    oStream1.Clear();
                    dwCurrentCount = 0;
                    ++wCurrentFileIndex;
                }
            }

            // Writes the last, shorter part; when the parts filled exactly, the stream was already
            // cleared and nothing is written.
            if (oStream1.Size() > 0)
            {
                FStr1 = new FileStream(m_strRealFileName + wCurrentFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                FStr1.Write(oStream1.Data(), 0, (int)oStream1.Size());
                FStr1.Flush();
                FStr1.Close();

                oStream1.Clear();
            }

            // The stream is reused for the summary: a compact count and then key/data pairs,
            // followed by a compact count and then index/count pairs, the layout
            // _RealLoadTableAbstract reads.
            oStream1.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var i in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oStream1.Marshal(i.Key);
                oStream1.Marshal(i.Value);
            }
            oStream1.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var i in oTableAbstract.m_oMapFileIndex2Count)
            {
                oStream1.Marshal(i.Key);
                oStream1.Marshal(i.Value);
            }

            // The summary gets the same "<real name>.bytes" name that single-file mode uses.
            FStr1 = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            FStr1.Write(oStream1.Data(), 0, (int)oStream1.Size());
            FStr1.Flush();
            FStr1.Close();
        }

        return true;
    }
    /// <summary>
    /// Returns a cached entry at once. Otherwise, single-file or text mode does a full load, while
    /// split binary mode loads the summary, finds the key's part and reads only that part. The
    /// final lookup decides the result whether or not the part read succeeded; a missing key or a
    /// failed load gives null.
    /// </summary>
    public EquipLevelCfg GetEquipLevelCfg(ushort key)
    {
        EquipLevelCfg outValue = null;
        if (m_oMapCfg.TryGetValue(key, out outValue) && outValue != null)
        {
            return outValue;
        }

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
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

            TableAbstractData oData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oData))
            {
                return null;
            }
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oData.m_dwIndex);
        }
        outValue = null;
        m_oMapCfg.TryGetValue(key, out outValue);
        return outValue;
    }

    /// <summary>
    /// Plain lookup that never starts a load; parsing uses it while m_bRealLoad is still false.
    /// </summary>
    private EquipLevelCfg _GetEquipLevelCfg(ushort key)
    {
        EquipLevelCfg outValue = null;
        if (!m_oMapCfg.TryGetValue(key, out outValue))
        {
            return null;
        }
        return outValue;
    }

    /// <summary>
    /// Always forces a full load, so in split mode every part is read. It returns the live map
    /// itself, so changes made by callers affect the table.
    /// </summary>
    public SortedDictionary<ushort, EquipLevelCfg> GetAllEquipLevelCfg()
    {
        if (m_bRealLoad == false)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// Returns 0 both for an unknown key and for a failed load. In split binary mode the summary is
    /// enough, because it filled the key/line maps.
    /// </summary>
    public uint GetLineByKey(ushort key)
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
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

        uint outValue = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out outValue))
        {
            return 0;
        }
        return outValue;
    }

    /// <summary>
    /// Counts the key/line map, so in split mode every entry is counted even if only a few parts
    /// are loaded.
    /// </summary>
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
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
    /// On failure key stays 0 and false is returned.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        key = 0;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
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
    /// After a full load, each lookup below finds its entry in the cache. The result is a new map
    /// ordered by line number, and keys with no entry are skipped.
    /// </summary>
    public SortedDictionary<uint, EquipLevelCfg> GetAllTableCfgSortByLine()
    {
        if (m_bRealLoad == false)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        SortedDictionary<uint, EquipLevelCfg> oMapTableCfg = new SortedDictionary<uint, EquipLevelCfg>();
        foreach (var i in m_oMapLine2Key)
        {
            EquipLevelCfg oEquipLevelCfg = GetEquipLevelCfg(i.Value);
            if (oEquipLevelCfg != null)
            {
                oMapTableCfg.Add(i.Key, oEquipLevelCfg);
            }
        }

        return oMapTableCfg;
    }

    public bool HasRealLoad { get { return m_bRealLoad; } }
    public string GetFileName() { return m_strFileName; }
    public string GetRealFileName() { return m_strRealFileName; }

    /// <summary>
    /// Reads one part into m_oMapCfg and marks it loaded, so each part is read at most once. Index
    /// 0 or a missing summary fails, and an index with a count of zero or no count is marked loaded
    /// without reading.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (wFileIndex == 0)
        {
            return false;
        }
        if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("EquipLevelTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oStream = new COctetsStream();
        // "equip.txt.bytes" with index 2 becomes "equip.txt2.bytes"; a path with no ".txt." is
        // used unchanged.
        string actPath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (m_pFileReader.ReadOctetsFile(actPath, oStream) == false)
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("EquipLevelTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Reads exactly the count recorded in the summary, each as a key followed by an entry.
            // Add throws on a key already present, and the catch turns that into a failure without
            // marking the part loaded.
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                oStream.UnMarshal(ref key);
                EquipLevelCfg oEquipLevelCfg = new EquipLevelCfg();
                oStream.UnMarshal(oEquipLevelCfg);
                m_oMapCfg.Add(key, oEquipLevelCfg);
            }
        }
        catch(System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipLevelTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Split-mode summary: a loaded flag and an entry count per part index, plus each key's line
    /// and part.
    /// </summary>
    public class EquipLevelTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }
    /// <summary>
    /// Reads the summary in the layout written by CreateOctetsFile. m_oTableAbstract is assigned
    /// only after the whole file parses, so a failed read leaves it null and a later call tries
    /// again.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if(m_oTableAbstract != null)
        {
            return true;	//已经导入过了
        }

        if (FileCount == 1)
        {
            return false; //不使用分表模式
        }

        if (m_bIsTabFile)
        {
            return false;
        }

        if (strFilePath == string.Empty)
        {
            return false;
        }

        EquipLevelTableAbstract oTableAbstract = new EquipLevelTableAbstract();
        OBBENOR.CLogProcessor.Instance().LOG_INF("EquipLevelTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oStream = new COctetsStream();
        if (m_pFileReader.ReadOctetsFile(strFilePath, oStream) == false)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipLevelTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        
        try
        {
            uint dwCount = 0;
            oStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                TableAbstractData oData = new TableAbstractData();
                oStream.UnMarshal(ref key);
                oStream.UnMarshal(oData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oData);
            }
            oStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                uint dwValue = 0;
                oStream.UnMarshal(ref key);
                oStream.UnMarshal(ref dwValue);
                oTableAbstract.m_oMapFileIndex2Count.Add(key, dwValue);
                // Every listed part starts as not loaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch(System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipLevelTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = oTableAbstract;

        // Copies each key's line into both line maps, so line queries and counts work before any
        // part is read.
        foreach (var i in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[i.Key] = i.Value.m_dwLine;
            m_oMapLine2Key[i.Value.m_dwLine] = i.Key;
        }
        return true;
    }
    /// <summary>
    /// Null until a summary has been loaded.
    /// </summary>
    public EquipLevelTableAbstract TableAbstract { get { return m_oTableAbstract; } }
    /// <summary>
    /// Always succeeds and does no validation.
    /// </summary>
    public bool Check()
    {
        return true;
    }
    public void InitUserData()
    {
    }
}
