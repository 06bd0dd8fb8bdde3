/*
 * Loads VIP level configuration rows, each keyed by a byte VIP level, and serves lookups by level
 * and by source line number. The rows come from a tab-separated text file or from binary octets
 * files. Load stores the reader, the name and the format. RealLoad then tries the given name and,
 * failing that, the name with the manager's suffix inserted. Binary data is either one file
 * holding all three maps or, when the static FileCount is not 1, an index file plus numbered chunk
 * files that GetVipTableCfg reads one at a time on demand. CreateOctetsFile writes a loaded tab
 * table out in either binary form.
 */
using System;
using System.Collections.Generic;
using OBBENOR;


public class VipTable
{

    /// <summary>
    /// Index read from the split-mode index file: the chunk and source line of each key, the record
    /// count of each chunk file, and which chunks are already merged into the config map.
    /// </summary>
    public class VipTableAbstract
    {
        /// <summary>
        /// Chunk index to whether that chunk's records are already in m_oMapCfg; every entry starts
        /// false when the index is read, and _RealLoad clears this map before a full reload.
        /// </summary>
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
        /// <summary>
        /// Chunk index, starting at 1, to the number of records stored in that chunk file; a chunk
        /// with count 0 is marked loaded without reading any file.
        /// </summary>
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
        /// <summary>
        /// VIP level to its chunk index and source line; GetVipTableCfg uses it to pick the single
        /// chunk to read for a key that is not cached.
        /// </summary>
        public SortedDictionary<byte, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<byte, TableAbstractData>();
    }

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually opened, either m_strFileName or its suffixed variant; null until a load
    /// or index read succeeds, and the base for every generated or chunk file name.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once all records are in m_oMapCfg; while it is true, _RealLoad returns at once without
    /// rereading.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// True for tab-separated text input, false for binary octets input; only a tab table can be
    /// written out by CreateOctetsFile.
    /// </summary>
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;
    private VipTableAbstract m_oTableAbstract;
    /// <summary>
    /// Filled by tab parsing, by the single binary file, or by the split-mode index, so line
    /// queries in split mode work without loading any chunk.
    /// </summary>
    private SortedDictionary<byte, uint> m_oMapKey2Line = new SortedDictionary<byte, uint>();
    private SortedDictionary<uint, byte> m_oMapLine2Key = new SortedDictionary<uint, byte>();
    private SortedDictionary<byte, VipTableCfg> m_oMapCfg = new SortedDictionary<byte, VipTableCfg>();

    /// <summary>
    /// Ensures the split-mode index is read, trying the original name first and then the suffixed
    /// name, and records whichever succeeded in m_strRealFileName; returns true at once once both
    /// the index and the real name are known.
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

        // 用原始文件名没有找到文件，尝试加上指定的后缀名再读取
        string strFileName = string.Empty;
        // Builds the suffixed name by inserting '_' plus the manager suffix before the extension,
        // treating a trailing '.bytes' as part of a double extension: with suffix 'en',
        // 'Vip.txt.bytes' becomes 'Vip_en.txt.bytes', 'Vip.txt' becomes 'Vip_en.txt' and 'Vip'
        // becomes 'Vip_en'.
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

        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads every record under the original name, then under the suffixed name built by the same
    /// rule as in _LoadTableAbstract, and stores the name that worked; returns false only when both
    /// attempts fail.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 用原始文件名没有找到文件，尝试加上指定的后缀名再读取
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
    /// Number of binary files the records are split across, shared by every VipTable instance; 1
    /// selects the single-file format and any other value selects index plus chunks, so it must be
    /// set before loading or writing.
    /// </summary>
    public static UInt32 FileCount = 1;
    /// <summary>
    /// Does the actual full load from one file name; returns true if everything is already loaded,
    /// and false on an empty name, a read or parse failure, or a duplicate level.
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

        // Clears the config map and any per-file loaded flags. The line maps are overwritten per
        // key and are not cleared here.
        m_oMapCfg.Clear();
        // The flags must be reset together with the config map, or chunks still marked loaded
        // would be skipped below and their records would be missing from the freshly cleared map.
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        CLogProcessor.Instance().LOG_INF("VipTable::Load, Begin Load file '{0}'", strFileName);

        if (m_bIsTabFile == false)
        {
            // Single-file format: the three maps are unmarshalled in the order CreateOctetsFile
            // marshals them, and any unmarshal exception is reported as a load failure.
            if (FileCount == 1)
            {
                COctetsStream oStream = new COctetsStream();
                if (m_pFileReader.ReadOctetsFile(strFileName, oStream) == false)
                {
                    CLogProcessor.Instance().LOG_INF("VipTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    oStream.UnMarshal(m_oMapKey2Line);
                    oStream.UnMarshal(m_oMapLine2Key);
                    oStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception ex)
                {
                    ex.ToString();
                    CLogProcessor.Instance().LOG_CRI("VipTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split format: reads the index from this name, then merges every chunk listed in
                // it; the first failing chunk aborts the load with m_bRealLoad still false.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (KeyValuePair<UInt16, UInt32> item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, item.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
                        return false;

                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        // Tab path: an empty or unreadable file counts as a failure.
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("VipTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        TxtTabFile oTabFile = new TxtTabFile(false);
        if (oTabFile.LoadContent(strFileContent) == false)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        byte key = 0;
        for (int i = 0; i < oTabFile.GetRowCount(); i++)
        {
            string VipLevel = null;
            oTabFile.GetUtf16StringWithoutEmpty(i, "VipLevel", string.Empty, out VipLevel);

            byte value = 0;
            oTabFile.Getbyte(i, "VipLevel", (byte)0, out value);

            // An empty VipLevel in the first data row means the table has no records, and it is
            // still treated as loaded.
            if (VipLevel == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("VipTable::Load, Column name 'VipLevel' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            VipTableCfg oData = null;
            if ((VipLevel != string.Empty && key != value) || i == 0)
            {
                if (_GetVipTableCfg(value) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("VipTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), value);
                    return false;
                }
                oData = new VipTableCfg();
                oData.m_btVipLevel = value;

                oTabFile.GetUInt16(i, "BuyTiLiLimit", 0, out oData.m_wBuyTiLiLimit);
                oTabFile.GetUInt16(i, "BuyArenaFightTimesLimit", 0, out oData.m_wBuyArenaFightTimesLimit);
                oTabFile.GetUInt16(i, "BuyZhengbaTimesLimit", 0, out oData.m_wBuyZhengbaTimesLimit);
                oTabFile.GetUInt16(i, "BuySkillPointLimit", 0, out oData.m_wBuySkillPointLimit);
                oTabFile.GetUInt16(i, "ResetArenaFightCD", 0, out oData.m_wResetArenaFightCD);
                oTabFile.GetUInt32(i, "DianJinCount", 0, out oData.m_dwDianJinCount);
                oTabFile.GetUInt32(i, "NeedChargeFen", 0, out oData.m_dwNeedChargeFen);
                oTabFile.GetUInt32(i, "ResetSaoDangCount", 0, out oData.m_dwResetSaoDangCount);
                oTabFile.GetUInt32(i, "VipPackageDropID", 0, out oData.m_dwVipPackageDropID);
                oTabFile.GetUInt32(i, "OriginalVipPackagePrice", 0, out oData.m_dwOriginalVipPackagePrice);
                oTabFile.GetUInt32(i, "VipPackagePrice", 0, out oData.m_dwVipPackagePrice);
                oTabFile.GetUInt32(i, "FreeSwordTombTimes", 0, out oData.m_dwFreeSwordTombTimes);
                oTabFile.GetUInt16(i, "NeedSkillPoint", 0, out oData.m_wNeedSkillPoint);
                oTabFile.GetUInt16(i, "GiveSaoDangTicketCount", 0, out oData.m_wGiveSaoDangTicketCount);
                oTabFile.GetUInt16(i, "RefreshThemeShopCount", 0, out oData.m_wRefreshThemeShopCount);
                oTabFile.GetUtf16String(i, "IconName", string.Empty, out oData.m_strIconName);

                m_oMapCfg[oData.m_btVipLevel] = oData;
                m_oMapKey2Line[oData.m_btVipLevel] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = oData.m_btVipLevel;
            }
            else
            {
                // Continuation row: keeps the previous level so the lookup below finds the
                // existing record.
                value = key;
            }

            // Refetches the record just created or continued so that key tracks its level for the
            // next row.
            oData = _GetVipTableCfg(value);
            key = oData.m_btVipLevel;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read until a query or CreateOctetsFile needs the data;
    /// bIsTabFile defaults to true.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// Converts a tab table into binary files named from the real file name, creating or
    /// overwriting them; returns false for binary input or if the table cannot be loaded.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
        {
            return false;
        }
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return false;
            }
        }

        if (FileCount == 1)
        {
            COctetsStream oStream = new COctetsStream();
            oStream.Marshal(m_oMapKey2Line);
            oStream.Marshal(m_oMapLine2Key);
            oStream.Marshal(m_oMapCfg);
            // Single-file output is the real name plus '.bytes', so 'Vip.txt' becomes
            // 'Vip.txt.bytes'.
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(oStream.Data(), 0, (int)oStream.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Split output: records go in key order into numbered chunk files, and an index file
            // holding each key's chunk and line plus each chunk's record count is written last.
            VipTableAbstract pTableAbstract = new VipTableAbstract();

            UInt32 dwEveryFileCount = 0;
            // Records per chunk is the record count divided by FileCount, rounded up: 10 records
            // with FileCount 3 give 4 per chunk, so chunks 1, 2 and 3 hold 4, 4 and 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwEveryFileCount = ((uint)m_oMapCfg.Count) / FileCount;
            }
            else
            {
                dwEveryFileCount = ((uint)m_oMapCfg.Count) / FileCount + 1;
            }

            COctetsStream oStream = new COctetsStream();
            UInt16 u16FileIndex = 1;
            UInt32 dwEveryFileSubCount = 0;
            System.IO.FileStream fs = null;
            foreach (KeyValuePair<byte, VipTableCfg> item in m_oMapCfg)
            {
                TableAbstractData oAbstractData = new TableAbstractData();
                oAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
                oAbstractData.m_dwIndex = u16FileIndex;
                oStream.Marshal(item.Key);
                oStream.Marshal(item.Value);
                pTableAbstract.m_oMapKey2TableAbstractData[item.Key] = oAbstractData;

                dwEveryFileSubCount++;
                // Rewritten after every record, so it ends as the number of records in the current
                // chunk.
                pTableAbstract.m_oMapFileIndex2Count[u16FileIndex] = dwEveryFileSubCount;
                // A full chunk is written as real name plus index plus '.bytes', such as
                // 'Vip.txt1.bytes', and then the stream and the counter reset for the next chunk.
                if ((dwEveryFileSubCount) == dwEveryFileCount)
                {
                    fs = new System.IO.FileStream(m_strRealFileName + u16FileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fs.Write(oStream.Data(), 0, (int)oStream.Size());
                    fs.Flush();
                    fs.Close();
                    oStream.Clear();
                    dwEveryFileSubCount = 0;
                    u16FileIndex++;
                }

            }

            // Writes the last, partly filled chunk; when the count divides evenly the stream is
            // empty here and no extra file is made.
            if (oStream.Size() > 0)
            {
                fs = new System.IO.FileStream(m_strRealFileName + u16FileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                fs.Write(oStream.Data(), 0, (int)oStream.Size());
                fs.Flush();
                fs.Close();
                oStream.Clear();
            }
            // Index layout: a compact count then key/abstract pairs, then a compact count then
            // chunk-index/record-count pairs, in the order _RealLoadTableAbstract reads them.
            oStream.PushBackCompactUint32((UInt32)pTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<byte, TableAbstractData> item in pTableAbstract.m_oMapKey2TableAbstractData)
            {
                oStream.Marshal(item.Key);
                oStream.Marshal(item.Value);
            }
            oStream.PushBackCompactUint32((UInt32)pTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<UInt16, UInt32> item in pTableAbstract.m_oMapFileIndex2Count)
            {
                oStream.Marshal(item.Key);
                oStream.Marshal(item.Value);
            }
            // The index takes the plain '.bytes' name, the same one the single-file format uses.
            fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(oStream.Data(), 0, (int)oStream.Size());
            fs.Flush();
            fs.Close();
        }

        return true;

    }

    /// <summary>
    /// Returns the config for one VIP level, or null if it cannot be loaded or does not exist; a
    /// cached entry wins, otherwise tab and single-file tables load fully while split tables read
    /// only the chunk the index names for this key.
    /// </summary>
    public VipTableCfg GetVipTableCfg(byte key)
    {
        VipTableCfg oData = null;

        if (m_oMapCfg.TryGetValue(key, out oData) && oData != null)
        {
            return oData;
        }

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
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

            TableAbstractData pData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pData))
            {
                return null;
            }

            // Its result is not checked; the final lookup below decides whether the key was found.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)pData.m_dwIndex);
        }

        oData = null;
        m_oMapCfg.TryGetValue(key, out oData);
        return oData;
    }

    VipTableCfg _GetVipTableCfg(byte key)
    {
        VipTableCfg oData = null;
        if (!m_oMapCfg.TryGetValue(key, out oData))
        {
            return null;
        }

        return oData;
    }

    /// <summary>
    /// Loads everything if needed and returns the table's own dictionary, not a copy, so changes by
    /// the caller affect later lookups; returns null if loading fails.
    /// </summary>
    public SortedDictionary<byte, VipTableCfg> GetAllVipTableCfg()
    {
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return null;
            }
        }

        return m_oMapCfg;
    }

    // 得到key所在表中的行号
    public uint GetLineByKey(byte key)
    {
        // Returns 0 if loading fails or the key is unknown; tab lines start at 3, so 0 never names
        // a real line. In split mode only the index is needed.
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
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

        uint dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }

    // 得到记录总数
    public uint GetCount()
    {
         // Counts the key-to-line map, which in split mode comes from the index, so the total is
         // known without loading any chunk; returns 0 on load failure.
         if (FileCount == 1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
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

    // 得到行号对应的key
    public bool GetKeyByLine(uint dwLine, out byte key)
    {
        // key is 0 on every failure path, so callers must check the return value rather than the
        // key.
        key = 0;

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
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

    // GetAllTableCfg
    public SortedDictionary<uint, VipTableCfg> GetAllTableCfgSortByLine()
    {
        // Builds a new map from source line to config, in line order, loading missing chunks
        // through GetVipTableCfg; lines whose config cannot be loaded are left out.
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return null;
            }
        }

        SortedDictionary<uint, VipTableCfg> oAllTableCfgSortByLine = new SortedDictionary<uint, VipTableCfg>();
        foreach (KeyValuePair<uint, byte> item in m_oMapLine2Key)
        {
            VipTableCfg pTableCfg = GetVipTableCfg(item.Value);
            if (pTableCfg != null)
            {
                oAllTableCfgSortByLine.Add(item.Key, pTableCfg);
            }
        }

        return oAllTableCfgSortByLine;
    }

    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    public string GetFileName()
    {
        return m_strFileName;
    }

    /// <summary>
    /// Null until a load has succeeded, then the name, original or suffixed, that actually opened.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }
    /// <summary>
    /// Merges one chunk's records into m_oMapCfg and marks the chunk loaded; index 0 or an unread
    /// index fails, while an already loaded chunk or one with zero records succeeds without
    /// reading.
    /// </summary>
    bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
    {
        if (wFileIndex == 0)
        {
            return false;
        }
        if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bIsFileLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bIsFileLoaded) && bIsFileLoaded)
        {
            //文件已读取
            return true;
        }

        UInt32 dwCountInFile = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCountInFile);
        if (dwCountInFile == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        CLogProcessor.Instance().LOG_INF("VipTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oStream = new COctetsStream();
        // Derives the chunk name from the index file name by inserting the index after '.txt':
        // 'Vip.txt.bytes' with index 2 becomes 'Vip.txt2.bytes', the name CreateOctetsFile gives
        // that chunk.
        string strFileName1 = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (m_pFileReader.ReadOctetsFile(strFileName1, oStream) == false)
        {
            CLogProcessor.Instance().LOG_INF("VipTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (UInt32 i = 0; i < dwCountInFile; i++)
            {
                byte key = 0;
                VipTableCfg pData = new VipTableCfg();

                oStream.UnMarshal(ref key);
                oStream.UnMarshal(pData);
                // Add throws on a level already present, and the catch below turns that into a
                // failed load with the chunk left unmarked.
                m_oMapCfg.Add(key, pData);
            }
        }
        catch (System.Exception ex)
        {
            ex.ToString();
            CLogProcessor.Instance().LOG_CRI("VipTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the split-mode index from the given name; returns true at once if an index is already
    /// cached, and false in single-file or tab mode, on an empty name, or on a read or unmarshal
    /// error.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (FileCount == 1)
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

        VipTableAbstract pTableAbstract = new VipTableAbstract();
        CLogProcessor.Instance().LOG_INF("VipTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oStream = new COctetsStream();
        if (m_pFileReader.ReadOctetsFile(strFilePath, oStream) == false)
        {
            CLogProcessor.Instance().LOG_CRI("VipTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            // dwCount is reused for both sections: first the number of key entries, then the
            // number of chunks.
            UInt32 dwCount = 0;
            oStream.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; i++)
            {
                byte key = 0;
                TableAbstractData pData = new TableAbstractData();
                oStream.UnMarshal(ref key);
                oStream.UnMarshal(pData);
                pTableAbstract.m_oMapKey2TableAbstractData.Add(key, pData);
            }
            oStream.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; i++)
            {
                UInt16 u16FileIndex = 0;
                UInt32 dwEveryFileSubCount = 0;
                oStream.UnMarshal(ref u16FileIndex);
                oStream.UnMarshal(ref dwEveryFileSubCount);
                pTableAbstract.m_oMapFileIndex2Count.Add(u16FileIndex, dwEveryFileSubCount);
                // Every chunk starts as not loaded; its records are pulled in later by
                // _ReadLoadByFileIndex.
                pTableAbstract.m_oMapFileIndex2Loaded.Add(u16FileIndex, false);
                
            }
        }
        catch (System.Exception ex)
        {
            ex.ToString();
            CLogProcessor.Instance().LOG_CRI("VipTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        // The index is stored only after both sections parse, so a failed read leaves
        // m_oTableAbstract null and a later call tries again.
        m_oTableAbstract = pTableAbstract;

        // Copies each key's line into both line maps so that line queries and GetCount work before
        // any chunk is read.
        foreach (KeyValuePair<byte, TableAbstractData> item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }

        return true;
    }

    public VipTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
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
