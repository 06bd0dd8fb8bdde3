/*
 * Loads the player-level table into maps keyed by a 16-bit level, either by parsing a
 * tab-separated text file or by reading binary files, and can write the binary form from parsed
 * text. Load stores the reader, file name and format, then either loads at once through RealLoad
 * or leaves loading to the first getter that needs data. RealLoad tries the given name, then a
 * name carrying the table manager's suffix, and keeps whichever succeeded as the real file name.
 * When the static FileCount is above 1, the binary form is split into numbered part files plus an
 * index file, and a single-key lookup reads the index and then just the part holding that key.
 * Parsed data lands in three maps: key to config, key to line, and line to key.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OBBENOR;

//==================================================
/// <summary>
/// PlayerLevelTable
/// </summary>
//==================================================
public class PlayerLevelTable
{
    /// <summary>
    /// Index of the split binary form, read from the index file: for each key, its line and the
    /// number of the part file holding it; for each part, its entry count and whether it has been
    /// read yet.
    /// </summary>
    public class PlayerLevelTableAbstract
    {
        public SortedDictionary<System.UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<System.UInt16, bool>();
        public SortedDictionary<System.UInt16, uint> m_oMapFileIndex2Count = new SortedDictionary<System.UInt16, uint>();

        public SortedDictionary<System.UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<System.UInt16, TableAbstractData>();
    }

    /// <summary>
    /// Shared by every instance; 1 selects a single binary file, and any larger value selects that
    /// many part files plus an index file.
    /// </summary>
    public static uint FileCount = 1;
    /// <summary>
    /// Key-to-line and line-to-key maps are filled together, so each key's line and each line's key
    /// mirror each other.
    /// </summary>
    private SortedDictionary<System.UInt16, uint> m_oMapKey2Line = new SortedDictionary<System.UInt16, uint>();
    private SortedDictionary<uint, System.UInt16> m_oMapLine2Key = new SortedDictionary<uint, System.UInt16>();
    private SortedDictionary<System.UInt16, PlayerLevelTableCfg> m_oMapCfg = new SortedDictionary<System.UInt16, PlayerLevelTableCfg>();
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    private bool m_bRealLoad;
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;
    private PlayerLevelTableAbstract m_oTableAbstract;

    /// <summary>
    /// Locates the index for the split form, trying the plain name first and then the suffixed
    /// name, and records the name that worked so later part reads use it.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // 索引已加载时沿用已确定的真实文件名
        if (m_oTableAbstract != null && !string.IsNullOrEmpty(m_strRealFileName))
            return true;

        // 先加载为单个文件，连带索引区一起读取
        bool bResult = _RealLoadTableAbstract(m_strFileName);
        if (bResult)
        {
            // The real file name is kept so that GetPlayerLevelTableCfg passes the same base name
            // to _ReadLoadByFileIndex later.
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 单个文件读取失败，再尝试加载带后缀的文件名
        string strRealFileAbstractName = string.Empty;
        int dwIndexOfExtensionName = m_strFileName.LastIndexOf('.');
        if (dwIndexOfExtensionName >= 0)
        {
            // 二进制文件的特殊处理
            if (m_strFileName.Substring(dwIndexOfExtensionName + 1) == "bytes")
            {
                // For a ".bytes" file, the suffix goes before the inner extension, so with a
                // suffix of "xx", "Level.txt.bytes" becomes "Level_xx.txt.bytes" rather than
                // "Level.txt_xx.bytes".
                int dw2ndIndexOfExtensionName = m_strFileName.Substring(0, dwIndexOfExtensionName).LastIndexOf('.');
                if (dw2ndIndexOfExtensionName >= 0)
                    dwIndexOfExtensionName = dw2ndIndexOfExtensionName;
            }
            // Without ".bytes", "Level.txt" becomes "Level_xx.txt"; a name with no dot at all,
            // handled in the else branch, becomes "Level_xx".
            strRealFileAbstractName = m_strFileName.Substring(0, dwIndexOfExtensionName) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dwIndexOfExtensionName);
        }
        else
        {
            strRealFileAbstractName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        bResult = _RealLoadTableAbstract(strRealFileAbstractName);
        if (bResult)
        {
            m_strRealFileName = strRealFileAbstractName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Public entry point for a full load: it tries the plain file name, then the suffixed name
    /// built the same way as in _LoadTableAbstract, and stores whichever succeeded in
    /// m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        // 先加载为单个文件
        bool bResult = _RealLoad(m_strFileName);
        if (bResult)
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 单个文件读取失败，再尝试加载带后缀的文件名

        string strRealFileName = string.Empty;
        int dwIndexOfExtensionName = m_strFileName.LastIndexOf('.');
        if (dwIndexOfExtensionName >= 0)
        {
            // 二进制文件的特殊处理
            if (m_strFileName.Substring(dwIndexOfExtensionName + 1) == "bytes")
            {
                int dw2ndIndexOfExtensionName = m_strFileName.Substring(0, dwIndexOfExtensionName).LastIndexOf('.');
                if (dw2ndIndexOfExtensionName >= 0)
                    dwIndexOfExtensionName = dw2ndIndexOfExtensionName;
            }
            strRealFileName = m_strFileName.Substring(0, dwIndexOfExtensionName) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dwIndexOfExtensionName);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        bResult = _RealLoad(strRealFileName);
        if (bResult)
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }

    public bool _RealLoad(string strFileName)
    {
        // Once a load has succeeded, later calls return at once, so the three maps are filled only
        // once.
        if (m_bRealLoad)
            return true;
        if (strFileName == string.Empty)
            return false;

        // Clears entries so a retry with the suffixed name after a failed first attempt does not
        // start with partial data; in the split form, entries of parts already read are kept.
        if (m_oTableAbstract == null)
            m_oMapCfg.Clear();

        CLogProcessor.Instance().LOG_INF("PlayerLevelTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            // 不拆文件
            if (FileCount == 1)
            {
                COctetsStream pOctetsStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, pOctetsStream))
                {
                    CLogProcessor.Instance().LOG_INF("PlayerLevelTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    pOctetsStream.UnMarshal(m_oMapKey2Line);
                    pOctetsStream.UnMarshal(m_oMapLine2Key);
                    pOctetsStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // In the split form a full load reads the index first, then every part listed in
                // it; _ReadLoadByFileIndex skips parts already marked as loaded.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (KeyValuePair<System.UInt16, uint> kv in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, kv.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kv.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        // 文件来自Txt
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("PlayerLevelTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile tabFile = new TxtTabFile(false);
        if (!tabFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the key of the entry that the previous row belonged to, so rows with a blank or
        // repeated key can be attached to it.
        System.UInt16 wPlayerLevel = 0;
        for (int i = 0; i < tabFile.GetRowCount(); ++i)
        {
            string strPlayerLevel;
            tabFile.GetUtf16StringWithoutEmpty(i, "PlayerLevel", string.Empty, out strPlayerLevel);
            System.UInt16 playerLevel = 0;
            tabFile.GetUInt16(i, "PlayerLevel", 0, out playerLevel);

            // A blank key in the first row makes the table count as loaded and empty, and the
            // method returns success without reading further rows.
            if (strPlayerLevel == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("PlayerLevelTable::Load, Column name 'PlayerLevel' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            PlayerLevelTableCfg pCfg = null;
            // A row starts a new entry when its key is non-blank and differs from the previous
            // row's key. For keys 1, blank, 2, rows 0 and 2 create entries while row 1 continues
            // entry 1. Two consecutive rows that both hold 1 are also treated as a continuation,
            // not a duplicate.
            if ((strPlayerLevel != string.Empty && wPlayerLevel != playerLevel) || i == 0)
            {
                // 新的一条
                if (_GetPlayerLevelTableCfg(playerLevel) != null)
                {
                    // A key reappearing after a different key is rejected, and the load fails at
                    // that row.
                    CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, playerLevel);
                    return false;
                }
                
                pCfg = new PlayerLevelTableCfg();
                pCfg.m_wPlayerLevel = playerLevel;
                tabFile.GetUInt32(i, "LevelUpExp", 0, out pCfg.m_dwLevelUpExp);
                tabFile.GetUInt16(i, "TiLi", 0, out pCfg.m_wTiLi);
                tabFile.GetUInt16(i, "FriendCountLimit", 0, out pCfg.m_wFriendCountLimit);
                m_oMapCfg[pCfg.m_wPlayerLevel] = pCfg;
                // Rows are recorded as i + 3, the same numbering the log messages use, so
                // GetLineByKey and GetKeyByLine report that value.
                m_oMapKey2Line[pCfg.m_wPlayerLevel] = (uint)i + 3;
                m_oMapLine2Key[((uint)i + 3)] = pCfg.m_wPlayerLevel;
            }
            else
            {
                // 没有值，延续用上一条
                playerLevel= wPlayerLevel;
            }

            // The lookup always finds an entry here, because either a new entry was just stored or
            // the previous key is reused.
            pCfg = _GetPlayerLevelTableCfg(playerLevel);
            wPlayerLevel = pCfg.m_wPlayerLevel;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the table manager, reader, file name and format for all later calls; with bRealLoad
    /// false nothing is read, and loading happens lazily in the getters.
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

    public bool CreateOctetsFile()
    {
        // Only tab-file tables can be written out, since the binary data is produced from the
        // parsed text.
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        // The single-file output writes the three maps in the order _RealLoad reads them, into the
        // real file name plus ".bytes".
        if (PlayerLevelTable.FileCount == 1)
        {
            // 将读取的内容写入二进制的文件中            
            COctetsStream outBuffer = new COctetsStream();
            outBuffer.Marshal(m_oMapKey2Line);
            outBuffer.Marshal(m_oMapLine2Key);
            outBuffer.Marshal(m_oMapCfg);

            FileStream outFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            outFile.Write(outBuffer.Data(), 0, (System.Int32)outBuffer.Size());
            outFile.Flush();
            outFile.Close();
        }
        else
        {
            PlayerLevelTableAbstract pTableAbstract = new PlayerLevelTableAbstract();

            // 需要每多少条拆一个文件
            uint dwCountPerFile = 0;
            // Entries per part are rounded up: 10 entries with FileCount 3 give 10 / 3 + 1 = 4, so
            // the parts hold 4, 4 and 2 entries.
            if (m_oMapCfg.Count % PlayerLevelTable.FileCount == 0)
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / PlayerLevelTable.FileCount;
            }
            else
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / PlayerLevelTable.FileCount + 1;
            }

            COctetsStream outBuffer = new COctetsStream();
            // Part numbers start at 1, because _ReadLoadByFileIndex treats index 0 as invalid.
            System.UInt16 wFileIndex = 1;
            uint dwFileCount = 0;
            FileStream outFile = null;
            foreach (var kv in m_oMapCfg)
            {
                TableAbstractData pTableAbstractData = new TableAbstractData();
                pTableAbstractData.m_dwLine = m_oMapKey2Line[kv.Key];
                pTableAbstractData.m_dwIndex = wFileIndex;

                outBuffer.Marshal(kv.Key);
                outBuffer.Marshal(kv.Value);
                pTableAbstract.m_oMapKey2TableAbstractData[kv.Key] = pTableAbstractData;

                dwFileCount++;
                // Overwrites the running count for the current part, so after the loop each part's
                // entry in the map holds its final size.
                pTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwFileCount;

                // A full part is written as real name plus part number plus ".bytes", e.g.
                // "Level.txt" gives "Level.txt1.bytes"; the buffer and counter are then reset for
                // the next part.
                if (dwFileCount == dwCountPerFile)
                {
                    outFile = new FileStream(m_strRealFileName + wFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
                    outFile.Write(outBuffer.Data(), 0, (System.Int32)outBuffer.Size());
                    outFile.Flush();
                    outFile.Close();

                    outBuffer.Clear();
                    dwFileCount = 0;
                    ++wFileIndex;
                }
            }
            // Writes the last, partly filled part; when the entry count divides evenly, the buffer
            // is already empty and no extra part is made.
            if (outBuffer.Size() > 0)
            {
                outFile = new FileStream(m_strRealFileName + wFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
                outFile.Write(outBuffer.Data(), 0, (System.Int32)outBuffer.Size());
                outFile.Flush();
                outFile.Close();

                outBuffer.Clear();
            }

            // The index file holds a compact count with key-to-line-and-part pairs, then a compact
            // count with part-to-count pairs, in the layout _RealLoadTableAbstract reads back.
            outBuffer.PushBackCompactUint32((uint)pTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var kv in pTableAbstract.m_oMapKey2TableAbstractData)
            {
                outBuffer.Marshal(kv.Key);
                outBuffer.Marshal(kv.Value);
            }

            outBuffer.PushBackCompactUint32((uint)pTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var kv in pTableAbstract.m_oMapFileIndex2Count)
            {
                outBuffer.Marshal(kv.Key);
                outBuffer.Marshal(kv.Value);
            }

            outFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            outFile.Write(outBuffer.Data(), 0, (System.Int32)outBuffer.Size());
            outFile.Flush();
            outFile.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns the cached entry if present; otherwise, in the split binary form, it loads the index
    /// and only the part that holds the key. The result of that part read is not checked here, and
    /// the final map lookup alone decides whether null is returned.
    /// </summary>
    public PlayerLevelTableCfg GetPlayerLevelTableCfg(System.UInt16 key)
    {
        PlayerLevelTableCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
            return pCfg;

        // Tab files and single binary files have no index, so their only way to get data is a full
        // load.
        if (PlayerLevelTable.FileCount == 1 || m_bIsTabFile)
        {
            // 不拆文件
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
            // 拆文件的情况
            if (!_LoadTableAbstract())
                return null;

            TableAbstractData pData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pData))
                return null;

            _ReadLoadByFileIndex(m_strRealFileName, (System.UInt16)pData.m_dwIndex);
        }

        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    private PlayerLevelTableCfg _GetPlayerLevelTableCfg(System.UInt16 key)
    {
        PlayerLevelTableCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
            return null;

        return pCfg;
    }

    /// <summary>
    /// Forces a full load, which in the split form reads every part, and returns the live map
    /// rather than a copy.
    /// </summary>
    public SortedDictionary<System.UInt16, PlayerLevelTableCfg> GetAllPlayerLevelTableCfg()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;

        return m_oMapCfg;
    }

    /// <summary>
    /// In the split form the line maps are filled from the index, so this works without reading any
    /// part file; 0 means the key is unknown or loading failed.
    /// </summary>
    public uint GetLineByKey(System.UInt16 key)
    {
        if (PlayerLevelTable.FileCount == 1 || m_bIsTabFile)
        {
            // 不拆文件
            if (!m_bRealLoad && !RealLoad())
                return 0;
        }
        else
        {
            if (!_LoadTableAbstract())
                return 0;
        }

        uint dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
            return 0;

        return dwLine;
    }

    /// <summary>
    /// Counts keys in the key-to-line map, which in the split form comes from the index alone.
    /// </summary>
    public uint GetCount()
    {
        if (PlayerLevelTable.FileCount == 1 || m_bIsTabFile)
        {
            // 不拆文件
            if (!m_bRealLoad && !RealLoad())
                return 0;
        }
        else
        {
            if (!_LoadTableAbstract())
                return 0;
        }

        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// key is set to 0 first, so it is 0 whenever false is returned.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out System.UInt16 key)
    {
        key = 0;
        if (PlayerLevelTable.FileCount == 1 || m_bIsTabFile)
        {
            // 不拆文件
            if (!m_bRealLoad && !RealLoad())
                return false;
        }
        else
        {
            if (!_LoadTableAbstract())
                return false;
        }

        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
            return false;

        return true;
    }

    /// <summary>
    /// Builds a new map ordered by line number; each entry is fetched through
    /// GetPlayerLevelTableCfg, and lines whose entry is missing are left out.
    /// </summary>
    public SortedDictionary<uint, PlayerLevelTableCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;

        SortedDictionary<uint, PlayerLevelTableCfg> ret = new SortedDictionary<uint, PlayerLevelTableCfg>();
        foreach (var kv in m_oMapLine2Key)
        {
            PlayerLevelTableCfg pCfg = GetPlayerLevelTableCfg(kv.Value);
            if (pCfg != null)
                ret.Add(kv.Key, pCfg);
        }
        return ret;
    }

    /// <summary>
    /// True only after a full load has succeeded; loading only the index or a single part does not
    /// set it.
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
    /// Reads one part of the split binary form into m_oMapCfg and marks it as loaded so it is not
    /// read twice. It fails on part 0 or when no index is loaded, and counts a part listed with
    /// zero entries as loaded without opening any file.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, System.UInt16 wFileIndex)
    {
        if (wFileIndex == 0)
            return false;

        if (m_oTableAbstract == null)
            return false;

        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
                return true;
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("PlayerLevelTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        // 读取二进制文件

        COctetsStream pOctetsStream = new COctetsStream();
        // Turns the index file path into the part path by putting the number after ".txt", e.g.
        // part 2 of "Level.txt.bytes" is "Level.txt2.bytes", matching the names CreateOctetsFile
        // writes.
        string strFile = strFilePath.Replace(".txt.", ".txt" + wFileIndex + ".");
        if (!m_pFileReader.ReadOctetsFile(strFile, pOctetsStream))
        {
            CLogProcessor.Instance().LOG_INF("PlayerLevelTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // 打包进去是什么顺序，解出来也一样是什么顺序
            for (uint i = 0; i < dwCount; ++i)
            {
                System.UInt16 keyLine = 0;
                PlayerLevelTableCfg pCfg = new PlayerLevelTableCfg();
                pOctetsStream.UnMarshal(ref keyLine);
                pOctetsStream.UnMarshal(pCfg);

                // Add throws on a key already in the map; the catch below turns that into a failed
                // load.
                m_oMapCfg.Add(keyLine, pCfg);
            }
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the split form's index file; it returns false for single-file or tab formats so that
    /// callers fall back to a full load or report failure.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Once the index is loaded, any later call succeeds without reading, whatever path it is
        // given.
        if (m_oTableAbstract != null)
            return true;
        if (PlayerLevelTable.FileCount == 1)
            return false;
        if (m_bIsTabFile)
            return false;
        if (strFilePath == string.Empty)
            return false;

        PlayerLevelTableAbstract pTableAbstract = new PlayerLevelTableAbstract();

        CLogProcessor.Instance().LOG_INF("PlayerLevelTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream pOctetsStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, pOctetsStream))
        {
            CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwCount = 0;
            pOctetsStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                System.UInt16 key = 0;
                TableAbstractData pData = new TableAbstractData();
                pOctetsStream.UnMarshal(ref key);
                pOctetsStream.UnMarshal(pData);

                pTableAbstract.m_oMapKey2TableAbstractData.Add(key, pData);
            }

            pOctetsStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                System.UInt16 key = 0;
                uint value = 0;
                pOctetsStream.UnMarshal(ref key);
                pOctetsStream.UnMarshal(ref value);

                pTableAbstract.m_oMapFileIndex2Count.Add(key, value);
                // Each part listed in the index starts as not loaded, so _ReadLoadByFileIndex
                // reads it on first use.
                pTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("PlayerLevelTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // The index is stored only after the whole file has parsed, so a failed parse leaves
        // m_oTableAbstract null and a later call can try again.
        m_oTableAbstract = pTableAbstract;

        foreach (var kv in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            // Copies each key's line into both line maps, which lets line and count queries work
            // before any part is read.
            m_oMapKey2Line[kv.Key] = kv.Value.m_dwLine;
            m_oMapLine2Key[kv.Value.m_dwLine] = kv.Key;
        }

        return true;
    }

    /// <summary>
    /// Null until the split-form index has been read.
    /// </summary>
    public PlayerLevelTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Always reports success.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }
}
