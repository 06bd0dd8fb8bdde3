/*
 * Loads WuShuangCfg entries keyed by byte ID, either by parsing a tab-separated text table or by
 * unmarshalling binary COctetsStream data, and can write that binary form back out. Load records
 * the inputs, and RealLoad or the getters load on first use, retrying with a suffixed file name
 * when the plain one fails. When FileCount is above 1 and the source is binary, data sits in
 * numbered chunk files plus an index file; the index fills the key/line maps, and GetWuShuangCfg
 * reads only the chunk holding the key. m_bRealLoad, m_oTableAbstract and the per-chunk loaded
 * flags keep files from being read twice.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using System.IO;

public partial class WuShuangTable
{
    /// <summary>
    /// Static, so it is shared by every WuShuangTable: the number of chunk files the binary form is
    /// split into. With 1, all data sits in one file; with more, the chunked index path is used for
    /// binary sources only.
    /// </summary>
    public static uint FileCount = 1;

    /// <summary>
    /// Loads the chunk index once, trying m_strFileName first and then the suffixed name; the early
    /// return needs both the index and a resolved name. Example with suffix suf: 'Foo.txt.bytes'
    /// becomes 'Foo_suf.txt.bytes', because a trailing 'bytes' extension moves the split point to
    /// the earlier dot; 'Foo.txt' becomes 'Foo_suf.txt' and 'Foo' becomes 'Foo_suf'.
    /// </summary>
    bool _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && m_strRealFileName != null)
            return true;
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = string.Empty;
        int LastIndexOfDot = m_strFileName.LastIndexOf('.');
        if (LastIndexOfDot >= 0)
        {
            if (m_strFileName.Substring(LastIndexOfDot + 1) == "bytes")
            {
                int nIndex = m_strFileName.Substring(0, LastIndexOfDot).LastIndexOf('.');
                if (nIndex >= 0)
                {
                    LastIndexOfDot = nIndex;
                }
            }
            strFileName = m_strFileName.Substring(0, LastIndexOfDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(LastIndexOfDot);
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
    /// Uses the same plain-then-suffixed name fallback as _LoadTableAbstract, but for a full load.
    /// The name that worked is kept in m_strRealFileName, which CreateOctetsFile and the chunk
    /// lookups in GetWuShuangCfg use as their base path.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = string.Empty;
        int LastIndexOfDot = m_strFileName.LastIndexOf('.');
        if (LastIndexOfDot >= 0)
        {
            if (m_strFileName.Substring(LastIndexOfDot + 1) == "bytes")
            {
                int nIndex = m_strFileName.Substring(0, LastIndexOfDot).LastIndexOf('.');
                if (nIndex >= 0)
                {
                    LastIndexOfDot = nIndex;
                }
            }
            strFileName = m_strFileName.Substring(0, LastIndexOfDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(LastIndexOfDot);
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
    /// Does the full load from one concrete file name and sets m_bRealLoad on success, so later
    /// calls return at once. Binary sources take the single-file or chunked path depending on
    /// FileCount; everything else is parsed as a tab table. A false return leaves m_bRealLoad
    /// false, so the next accessor retries from scratch.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;
        if (strFileName == string.Empty)
            return false;

        // Clearing the entries together with the per-chunk loaded flags means that chunks already
        // loaded lazily by GetWuShuangCfg are read again, and their keys are absent when
        // _ReadLoadByFileIndex adds them.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        CLogProcessor.Instance().LOG_INF("WuShuangTable::Load, Begin Load file '{0}'", strFileName);
        if (m_bIsTabFile == false)
        {
            // 整体读取
            if (FileCount == 1)
            {
                COctetsStream oOs = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOs))
                {
                    CLogProcessor.Instance().LOG_INF("WuShuangTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // The read order must match the write order in CreateOctetsFile: the
                    // key-to-line map, then the line-to-key map, then the entries.
                    oOs.UnMarshal(m_oMapKey2Line);
                    oOs.UnMarshal(m_oMapLine2Key);
                    oOs.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // 读取索引文件
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                // 读取每个分块
                foreach (KeyValuePair<ushort, uint> kv in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    // Every chunk listed in the index is read, in ascending chunk order. One
                    // failing chunk fails the whole load, though entries from earlier chunks stay
                    // in m_oMapCfg.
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

        // Tab-table path. A missing or empty file counts as failure.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("WuShuangTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile oFile = new TxtTabFile(false);
        if (false == oFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

		// btIDPre carries the ID of the previous row's entry, so a row whose ID cell is empty or
		// repeats the previous ID continues that entry instead of starting a new one.
		byte btIDPre = 0;
        for (int i = 0; i < oFile.GetRowCount(); i++)
        {
            string strID;
            // The ID is read twice: as text to tell whether the cell is empty, and as a byte for
            // the key.
            oFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strID);
            byte btID = 0;
            oFile.Getbyte(i, "ID", 0, out btID);
            if (strID == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("WuShuangTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            WuShuangCfg pWuShuangCfg = null;
            // A new entry starts on the first row, or when a non-empty ID differs from the
            // previous one. Example: IDs 1, 1, empty, 2 give entries 1 and 2, with the second and
            // third rows folding into entry 1. IDs 1, 2, 1 fail with 'already exists' at the third
            // row, because only adjacent repeats are folded.
            if ((strID != string.Empty && btIDPre != btID) || i == 0)
            {
                if (_GetWuShuangCfg(btID) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, btID);
                    return false;
                }

                pWuShuangCfg = new WuShuangCfg();
                pWuShuangCfg.m_btID = btID;
                oFile.GetInt32(i, "WuShuangTimes", 0, out pWuShuangCfg.m_nWuShuangTimes);

                string strYCHGHeroType;
                oFile.GetUtf16StringWithoutEmpty(i, "YCHGHeroType", "EHERO_TYPE_INVALIDE", out strYCHGHeroType);
                try
                {
                    // An empty cell falls back to the name EHERO_TYPE_INVALIDE, which must exist
                    // in EHeroType. Any text Enum.Parse rejects aborts the whole load.
                    pWuShuangCfg.m_eYCHGHeroType = (EHeroType)Enum.Parse(typeof(EHeroType), strYCHGHeroType);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'YCHGHeroType' is error in Row {0}!", i + 3);
                    return false;
                }

                string strDNWFHeroType;
                oFile.GetUtf16StringWithoutEmpty(i, "DNWFHeroType", "EHERO_TYPE_INVALIDE", out strDNWFHeroType);
                try
                {
                    pWuShuangCfg.m_eDNWFHeroType = (EHeroType)Enum.Parse(typeof(EHeroType), strDNWFHeroType);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'DNWFHeroType' is error in Row {0}!", i + 3);
                    return false;
                }

                string strZZDMHeroType;
                oFile.GetUtf16StringWithoutEmpty(i, "ZZDMHeroType", "EHERO_TYPE_INVALIDE", out strZZDMHeroType);
                try
                {
                    pWuShuangCfg.m_eZZDMHeroType = (EHeroType)Enum.Parse(typeof(EHeroType), strZZDMHeroType);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'ZZDMHeroType' is error in Row {0}!", i + 3);
                    return false;
                }

                string strYCHGOpenDay;
                oFile.GetUtf16StringWithoutEmpty(i, "YCHGOpenDay", string.Empty, out strYCHGOpenDay);
                // List columns are '|'-separated and parsed by StringUtility.ToArray into the
                // entry's collections; a false result aborts the load.
                if (!StringUtility.ToArray(strYCHGOpenDay, '|', pWuShuangCfg.m_oYCHGOpenDay))
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'YCHGOpenDay' is error in Row {0}!", i + 3);
                    return false;
                }

                string strDNWFOpenDay;
                oFile.GetUtf16StringWithoutEmpty(i, "DNWFOpenDay", string.Empty, out strDNWFOpenDay);
                if (!StringUtility.ToArray(strDNWFOpenDay, '|', pWuShuangCfg.m_oDNWFOpenDay))
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'DNWFOpenDay' is error in Row {0}!", i + 3);
                    return false;
                }

                string strZZDMOpenDay;
                oFile.GetUtf16StringWithoutEmpty(i, "ZZDMOpenDay", string.Empty, out strZZDMOpenDay);
                if (!StringUtility.ToArray(strZZDMOpenDay, '|', pWuShuangCfg.m_oZZDMOpenDay))
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'ZZDMOpenDay' is error in Row {0}!", i + 3);
                    return false;
                }

                oFile.GetInt32(i, "LevelCount", 0, out pWuShuangCfg.m_nLevelCount);

                string strLevelLimit;
                oFile.GetUtf16StringWithoutEmpty(i, "LevelLimit", string.Empty, out strLevelLimit);
                if (!StringUtility.ToArray(strLevelLimit, '|', pWuShuangCfg.m_oLevelLimit))
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'LevelLimit' is error in Row {0}!", i + 3);
                    return false;
                }

                string strYCHGMapID;
                oFile.GetUtf16StringWithoutEmpty(i, "YCHGMapID", string.Empty, out strYCHGMapID);
                if (!StringUtility.ToArray(strYCHGMapID, '|', pWuShuangCfg.m_oYCHGMapID))
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'YCHGMapID' is error in Row {0}!", i + 3);
                    return false;
                }

                string strDNWFMapID;
                oFile.GetUtf16StringWithoutEmpty(i, "DNWFMapID", string.Empty, out strDNWFMapID);
                if (!StringUtility.ToArray(strDNWFMapID, '|', pWuShuangCfg.m_oDNWFMapID))
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'DNWFMapID' is error in Row {0}!", i + 3);
                    return false;
                }

                string strZZDMMapID;
                oFile.GetUtf16StringWithoutEmpty(i, "ZZDMMapID", string.Empty, out strZZDMMapID);
                if (!StringUtility.ToArray(strZZDMMapID, '|', pWuShuangCfg.m_oZZDMMapID))
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'ZZDMMapID' is error in Row {0}!", i + 3);
                    return false;
                }

                string strSaoDangLevelLimit;
                oFile.GetUtf16StringWithoutEmpty(i, "SaoDangLevelLimit", string.Empty, out strSaoDangLevelLimit);
                if (!StringUtility.ToArray(strSaoDangLevelLimit, '|', pWuShuangCfg.m_oSaoDangLevelLimit))
                {
                    CLogProcessor.Instance().LOG_CRI("WuShuangTable::Load, Column name 'SaoDangLevelLimit' is error in Row {0}!", i + 3);
                    return false;
                }

                oFile.GetUInt16(i, "SaoDangVip", 0, out pWuShuangCfg.m_wSaoDangVip);


                m_oMapCfg[pWuShuangCfg.m_btID] = pWuShuangCfg;
                m_oMapKey2Line[pWuShuangCfg.m_btID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = pWuShuangCfg.m_btID;
            }
            else
            {
                // Continuation row: keep the previous entry's ID so that btIDPre stays unchanged
                // below.
                btID = btIDPre;
            }

            // Re-fetching by ID serves both branches: it finds either the entry just stored or the
            // entry a continuation row belongs to.
            pWuShuangCfg = _GetWuShuangCfg(btID);

			btIDPre = pWuShuangCfg.m_btID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the reader and file name for later use. With bRealLoad false, nothing is read here,
    /// and the first getter or RealLoad does the load. bIsTabFile chooses text parsing over binary
    /// reading for every later load.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
            return RealLoad();

        return true;
    }

    // 创建二进制文件
    public bool CreateOctetsFile()
    {
        // Writes the binary form of a tab-table source, loading it first if needed; a binary
        // source returns false. Output names build on m_strRealFileName: 'Foo.txt' gives
        // 'Foo.txt.bytes' for the single file or index, and 'Foo.txt1.bytes', 'Foo.txt2.bytes' and
        // so on for chunks, the pattern _ReadLoadByFileIndex rebuilds from the binary name.
        if (m_bIsTabFile == false)//bytes
            return false;
        if (m_bRealLoad == false && RealLoad() == false)
            return false;

        if (FileCount == 1)
        {
            // 整体写入
            COctetsStream oOs = new COctetsStream();
            // The write order must match the UnMarshal order in _RealLoad.
            oOs.Marshal(m_oMapKey2Line);
            oOs.Marshal(m_oMapLine2Key);
            oOs.Marshal(m_oMapCfg);

            // Create truncates any existing file, so no old bytes remain past the new data.
            FileStream oFS = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFS.Write(oOs.Data(), 0, (int)oOs.Size());
            oFS.Flush();
            oFS.Close();
        }
        else
        {

            // 切分写入
            WuShuangTableAbstract oTableAbstract = new WuShuangTableAbstract();

            // Entries per chunk is the ceiling of Count / FileCount. Example: 10 entries with
            // FileCount 3 gives 4 per chunk, written as chunks 1, 2 and 3 holding 4, 4 and 2
            // entries.
            uint dwSliceCount = 0;
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwSliceCount = ((uint)m_oMapCfg.Count) / FileCount;
            }
            else
            {
                dwSliceCount = ((uint)m_oMapCfg.Count) / FileCount + 1;
            }
            COctetsStream oOs = new COctetsStream();
            // Chunk numbers start at 1, since _ReadLoadByFileIndex rejects index 0.
            ushort wFileIndex = 1;
            uint dwFileIndex2Count = 0;

            FileStream oFS = null;

            foreach (KeyValuePair<byte, WuShuangCfg> kv in m_oMapCfg)
            {
                // Each key records its tab line and chunk number in the index, so a lookup can go
                // straight to one chunk.
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[kv.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;
                oOs.Marshal(kv.Key);
                oOs.Marshal(kv.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[kv.Key] = oTableAbstractData;

                dwFileIndex2Count++;
                // The count is rewritten on every entry, so after the loop each chunk's value is
                // its final entry count.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwFileIndex2Count;

                // A full chunk is written and the stream reset; the chunk number advances only
                // here.
                if (dwFileIndex2Count == dwSliceCount)
                {
                    oFS = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    oFS.Write(oOs.Data(), 0, (int)oOs.Size());
                    oFS.Flush();
                    oFS.Close();

                    oOs.Clear();
                    dwFileIndex2Count = 0;
                    wFileIndex++;
                }
            }

            // Writes leftover entries from a last, partly filled chunk. When Count divides evenly,
            // the stream is already empty here.
            if (oOs.Size() > 0)
            {
                oFS = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                oFS.Write(oOs.Data(), 0, (int)oOs.Size());
                oFS.Flush();
                oFS.Close();

                oOs.Clear();
            }

            // 切分数据文件已完成, 写入索引文件
            oOs.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            // Index layout, read back by _RealLoadTableAbstract: a compact count, then key and
            // TableAbstractData pairs, then a compact count, then chunk number and entry count
            // pairs.
            foreach (KeyValuePair<byte, TableAbstractData> kv in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOs.Marshal(kv.Key);
                oOs.Marshal(kv.Value);
            }
            oOs.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> kv in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOs.Marshal(kv.Key);
                oOs.Marshal(kv.Value);
            }

            // The index takes the plain '.bytes' name, the same name the single-file form uses.
            oFS = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFS.Write(oOs.Data(), 0, (int)oOs.Size());
            oFS.Flush();
            oFS.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns the entry for key, loading on demand. A cached entry returns at once. Single-file or
    /// tab sources load everything, while a chunked binary source loads the index and then only the
    /// chunk the index assigns to key. Null means the key is absent or loading failed.
    /// </summary>
    public WuShuangCfg GetWuShuangCfg(byte key)
    {
        WuShuangCfg pWuShuangCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pWuShuangCfg) && pWuShuangCfg != null)
            return pWuShuangCfg;

        if (FileCount == 1 || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return null;
        }
        else
        {
            // 多文件存储
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractData pTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pTableAbstractData))
            {
                return null;
            }

            // The result is not checked; if the chunk did not load, the lookup below finds nothing
            // and returns null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)pTableAbstractData.m_dwIndex);
        }

        pWuShuangCfg = null;
        m_oMapCfg.TryGetValue(key, out pWuShuangCfg);
        return pWuShuangCfg;
    }
	
    /// <summary>
    /// A cache-only lookup with no loading, used during tab parsing to detect duplicate IDs and to
    /// find the current entry.
    /// </summary>
    WuShuangCfg _GetWuShuangCfg(byte key)
    {
        WuShuangCfg pWuShuangCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pWuShuangCfg))
            return null;

        return pWuShuangCfg;
    }


    /// <summary>
    /// Forces a full load, which for a chunked source reads every chunk. Returns the live internal
    /// dictionary, not a copy.
    /// </summary>
    public SortedDictionary<byte, WuShuangCfg> GetAllWuShuangCfg()
    {
        if (m_bRealLoad == false && RealLoad() == false)
            return null;

        return m_oMapCfg;
    }

    /// <summary>
    /// In chunked mode only the index is needed, because _RealLoadTableAbstract fills the key/line
    /// maps from it. A return of 0 means not found or load failure.
    /// </summary>
    public uint GetLineByKey(byte key)
    {
        if (FileCount == 1 || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return 0;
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

    /// <summary>
    /// Counts keys in the key-to-line map, which in chunked mode comes from the index, so no chunk
    /// is read.
    /// </summary>
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return 0;
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }

        return (uint)(m_oMapKey2Line.Count);
    }

    /// <summary>
    /// The reverse of GetLineByKey; key is 0 whenever false is returned.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out byte key)
    {
        key = 0;
        if (FileCount == 1 || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return false;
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
    /// Does a full load, then pairs each line with its entry, keyed and sorted by line number.
    /// Lines whose entry lookup returns null are left out.
    /// </summary>
    public SortedDictionary<uint, WuShuangCfg> GetAllTableCfgSortByLine()
    {
        if (m_bRealLoad == false && RealLoad() == false)
            return null;

        SortedDictionary<uint, WuShuangCfg> TableCfgSortByID = new SortedDictionary<uint, WuShuangCfg>();
        foreach (KeyValuePair<uint, byte> kv in m_oMapLine2Key)
        {
            WuShuangCfg pWuShuangCfg = GetWuShuangCfg(kv.Value);
            if (pWuShuangCfg != null)
            {
                TableCfgSortByID.Add(kv.Key, pWuShuangCfg);
            }
        }
        return TableCfgSortByID;
    }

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
    /// Loads one chunk's entries into m_oMapCfg and marks the chunk loaded, so repeat calls return
    /// at once. The index must be loaded first; chunk 0 or a missing index gives false. A chunk
    /// with no recorded count, including an unknown number, is marked loaded without reading any
    /// file.
    /// </summary>
    bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (wFileIndex == 0)
        {
            return false;
        }

        if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bHasLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bHasLoaded) && bHasLoaded == true)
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

        CLogProcessor.Instance().LOG_INF("WuShuangTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oOs = new COctetsStream();

        // Derives the chunk file name by inserting the chunk number after '.txt': 'Foo.txt.bytes'
        // with chunk 2 becomes 'Foo.txt2.bytes'. A path without '.txt.' is left unchanged.
        string strFilePathTemp = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFilePathTemp, oOs))
        {
            CLogProcessor.Instance().LOG_INF("WuShuangTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // The count from the index says how many key/entry pairs to read. Add throws on a key
            // already present, which lands in the catch and fails the chunk without marking it
            // loaded.
            for (uint i = 0; i < dwCount; i++)
            {
                byte btKey = 0;
                WuShuangCfg pWuShuangCfg = new WuShuangCfg();
                oOs.UnMarshal(ref btKey);
                oOs.UnMarshal(pWuShuangCfg);
                m_oMapCfg.Add(btKey, pWuShuangCfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("WuShuangTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    /// <summary>
    /// Reads the chunk index once; an existing index returns true whatever path is passed.
    /// Single-file and tab sources have no index and always get false here.
    /// </summary>
    bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (FileCount == 1 || m_bIsTabFile == true)
        {
            return false;
        }

        if (strFilePath == string.Empty)
            return false;

        WuShuangTableAbstract oTableAbstract = new WuShuangTableAbstract();

        CLogProcessor.Instance().LOG_INF("WuShuangTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oOs = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOs))
        {
            CLogProcessor.Instance().LOG_CRI("WuShuangTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwMapKey2TableAbstractDataSize = 0;
            // The count variable is reused for the second section; both sections follow the layout
            // CreateOctetsFile writes.
            oOs.PopFrontCompactUint32(ref dwMapKey2TableAbstractDataSize);
            for (uint i = 0; i < dwMapKey2TableAbstractDataSize; i++)
            {
                byte key = 0;
                TableAbstractData pTableAbstractData = new TableAbstractData();
                oOs.UnMarshal(ref key);
                oOs.UnMarshal(pTableAbstractData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, pTableAbstractData);
            }

            oOs.PopFrontCompactUint32(ref dwMapKey2TableAbstractDataSize);
            for (uint i = 0; i < dwMapKey2TableAbstractDataSize; i++)
            {
                ushort key = 0;
                uint value = 0;
                oOs.UnMarshal(ref key);
                oOs.UnMarshal(ref value);
                oTableAbstract.m_oMapFileIndex2Count.Add(key, value);
                // Every listed chunk starts as not loaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("WuShuangTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after the whole file parses, so a failed parse leaves m_oTableAbstract
        // null and the next call reads the file again.
        m_oTableAbstract = oTableAbstract;

        // Fills the key/line maps from the index, so GetLineByKey, GetKeyByLine and GetCount work
        // without loading any chunk.
        foreach (KeyValuePair<byte, TableAbstractData> kv in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kv.Key] = kv.Value.m_dwLine;
            m_oMapLine2Key[kv.Value.m_dwLine] = kv.Key;
        }

        return true;
    }

    /// <summary>
    /// Null until an index file has been read.
    /// </summary>
    public WuShuangTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
}
