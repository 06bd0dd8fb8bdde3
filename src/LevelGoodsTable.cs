/*
 * Loads a table of per-level goods records, keyed by a 16-bit level, from either a tab-separated
 * text file or binary octets files, and can write the binary form from a text source. Three sorted
 * maps hold the data: key to line, line to key, and key to record. With FileCount equal to 1 the
 * binary is one file holding all three maps; otherwise a header file lists each key's line and
 * chunk index plus each chunk's record count, and numbered chunk files are read only when a key in
 * them is requested. Load only records the reader, manager and file name unless asked to load at
 * once, and the query methods call RealLoad or the header loader on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

/// <summary>
/// LevelGoods
/// </summary>
public class LevelGoodsTable
{
    /// <summary>
    /// Shared by every instance: 1 selects the single-file binary layout, and a larger value splits
    /// the records across that many numbered chunk files behind a header file.
    /// </summary>
    public static UInt32 FileCount = 1;
	#region 文件IO
    /// <summary>
    /// 加载p/LevelGoods.bytes
    /// </summary>
    /// <returns></returns>
    private bool _LoadTableAbstract()
    {
        // Already loaded with a known real name: nothing to read. _RealLoadTableAbstract also
        // returns true when only the header object is set.
        if (m_oTableAbstract != null && !string.IsNullOrEmpty(m_strRealFileName))
        {
            return true;
        }
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = string.Empty;
        // The manager's suffix goes before the extension, treating a trailing ".txt.bytes" as one
        // extension. For example, with suffix "xx", "Level.txt.bytes" becomes "Level_xx.txt.bytes"
        // and "Level.txt" becomes "Level_xx.txt".
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                // 去掉.bytes后缀再检查
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            // With no dot at all, the suffix is appended to the end, so "Level" becomes
            // "Level_xx".
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }
	/// <summary>
	/// 真正的加载文件函数
	/// </summary>
	/// <returns></returns>
	public bool RealLoad()
	{
        // The plain name is tried first and the suffixed name only if that fails. Whichever
        // succeeds becomes m_strRealFileName, the base name for later chunk reads and for
        // CreateOctetsFile output.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = string.Empty;
        // Same name derivation as in _LoadTableAbstract: the suffix is inserted before ".bytes",
        // or before ".txt.bytes" when both are present.
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                // 去掉.bytes后缀再检查
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strRealFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strRealFileName))
        {
            m_strRealFileName = strRealFileName;
            return true;
        }

        return false;
    }
    public bool _RealLoad(string strFileName)
    {
        // A finished load is never repeated, so a second call returns true without touching the
        // file or the maps.
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == string.Empty)
        {
            return false;
        }

        // Only m_oMapCfg is cleared here, and any chunk flags are reset to unloaded. The key and
        // line maps are filled by assignment or by
        // UnMarshal, so any earlier entries in them are not removed by this step.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            // The keys are copied first because assigning through the SortedDictionary indexer
            // while enumerating its live Keys collection would invalidate the enumerator.
            // Resetting the flags lets chunk reads refill the cleared record map.
            foreach (UInt16 wIndex in new List<UInt16>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }
        CLogProcessor.Instance().LOG_INF("LevelGoodsTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            // Single-file binary: the three maps are read in the same order CreateOctetsFile
            // writes them.
            if (FileCount == 1)
            {
                COctetsStream oCsBuff = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oCsBuff))
                {
                    CLogProcessor.Instance().LOG_INF("LevelGoodsTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // A short or malformed stream throws, and the catch turns that into a false
                    // return. m_bRealLoad stays false, so a later query tries again.
                    oCsBuff.UnMarshal(m_oMapKey2Line); // 记录每个Key所对应的记录所在的行数行数
                    oCsBuff.UnMarshal(m_oMapLine2Key); 	// 按行记录存储(用于查表)
                    oCsBuff.UnMarshal(m_oMapCfg); // 存储所有的记录(使用Key来快速查询记录)
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("LevelGoodsTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // 读取表头
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                // 逐个文件读取
                foreach (KeyValuePair<UInt16, UInt32> kv in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    // Every chunk listed in the header is read in ascending index order. The first
                    // failure aborts with m_bRealLoad still false, leaving the records read so far
                    // in m_oMapCfg.
                    if (!_ReadLoadByFileIndex(strFileName, kv.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kv.Key);
                        return false;
                    }
                }
            }
            // Set only after the binary data has been fully read. The text path below sets it
            // separately.
            m_bRealLoad = true;
            return true;
        }
        // 用来保存临时变量
        string txt = m_pFileReader.ReadFile(strFileName);
        // A null or empty text file fails the load in the same way as a missing one.
        if ( txt == null || txt.Equals(string.Empty) )
        {
            CLogProcessor.Instance().LOG_INF("LevelGoodsTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        // 加载文件
        TxtTabFile rticksFile = new TxtTabFile(false);
        if ( !rticksFile.LoadContent(txt) )
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the level of the record most recently started. A row whose Level is empty or equal
        // to it continues that record instead of starting a new one.
        UInt16 preLevel = 0;
        for (int i = 0; i < rticksFile.GetRowCount(); i++)
        {
            // 读取字符串
            string tmpStr;
            // Level is read twice: as a string, to tell an empty cell from a real 0, and as a
            // number for the key, which is 0 when the cell cannot be read.
            rticksFile.GetUtf16StringWithoutEmpty(i, "Level", string.Empty, out tmpStr);
            
            UInt16 curLevel = 0;
            rticksFile.GetUInt16(i, "Level", 0, out curLevel);
            // 读取到结尾
            if (tmpStr == string.Empty && i == 0)
            {
                // An empty Level in the very first row is taken as an empty table: the load
                // succeeds with no records.
                CLogProcessor.Instance().LOG_INF("LevelGoodsTable::Load, Column name 'Level' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            LevelGoodsCfg tmpCfg = null;
            // Example: Level cells 5, empty, 5, 7 start records only at rows 0 and 3. Rows 1 and 2
            // continue level 5, so a repeated 5 directly after itself is not an error. The
            // sequence 5, 7, 5 fails on the third row because 5 already exists.
            if ( (tmpStr != string.Empty && preLevel != curLevel) || i == 0 )
            {
                if (_GetLevelGoodsCfg(curLevel) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("LevelGoodsTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, curLevel);
                    return false;
                }
                tmpCfg = new LevelGoodsCfg();
                tmpCfg.m_wLevel = curLevel;
                rticksFile.GetUInt32( i, "DropID", 0, out tmpCfg.m_dwDropID );
                rticksFile.GetUInt32( i, "Price", 0, out tmpCfg.m_dwPrice );
                rticksFile.GetUInt32( i, "LimitedMinutes", 0, out tmpCfg.m_dwLimitedMinutes );
                m_oMapCfg[tmpCfg.m_wLevel] = tmpCfg;
                // Both line maps are filled only when a record starts. Continuation rows get no
                // line entry and none of their columns are read.
                m_oMapKey2Line[tmpCfg.m_wLevel] = ((UInt32)i + 3);
                m_oMapLine2Key[(UInt32)i + 3] = tmpCfg.m_wLevel;
            }
            else
            {
                // Continuation rows keep the previous key so that preLevel does not change.
                curLevel = preLevel;
            }

            // In both branches the key now has an entry in m_oMapCfg, so this lookup finds a
            // record.
            tmpCfg = _GetLevelGoodsCfg( curLevel );

            //记录之前读取的 table key
            preLevel = tmpCfg.m_wLevel;
        }

        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// 外部加载初始化代码
    /// </summary>
    /// <returns></returns>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // These fields must be set before any other method is used, because the lazy loaders read
        // the file name, reader and suffix from them. With bRealLoad false nothing is read until
        // the first query.
        m_oTableMgr   = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile  = bIsTabFile;

        if (bRealLoad)
        {
            return RealLoad();
        }
        return true;
    }
	/// <summary>
	/// 生成服务器使用的cfg二进制文件
	/// </summary>
	/// <returns></returns>
	public bool CreateOctetsFile()
	{
        // Binary output is produced only from a tab-separated source. A table that was itself
        // loaded from binary returns false.
        if (!m_bIsTabFile)
        {
            return false;
        }

		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return false;
			}
        }

        // Output names add ".bytes" to the name that actually loaded. For example,
        // "LevelGoods.txt" produces "LevelGoods.txt.bytes".
        if (FileCount == 1)
        {
            COctetsStream oCsBuff = new COctetsStream();
            oCsBuff.Marshal(m_oMapKey2Line);	// 记录每个Key所对应的记录所在的行数行数
            oCsBuff.Marshal(m_oMapLine2Key);	// 按行记录存储(用于查表)
            oCsBuff.Marshal(m_oMapCfg);		// 存储所有的记录(使用Key来快速查询记录)
            // Create truncates an existing file, so no old tail bytes remain after the written data.
            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(oCsBuff.Data(), 0, (int)oCsBuff.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            // The header is built fresh from the loaded maps and is not stored in
            // m_oTableAbstract.
            LevelGoodsTableAbstract oTableAbstract = new LevelGoodsTableAbstract();
            UInt32 uCountPerFile = 0;
            // Ceiling division. For example, 10 records with FileCount 3 give 10 % 3 = 1, so 10 /
            // 3 + 1 = 4 per chunk, and the chunks hold 4, 4 and 2 records.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                uCountPerFile = (UInt32)(m_oMapCfg.Count) / FileCount;
            }
            else
            {
                uCountPerFile = (UInt32)(m_oMapCfg.Count) / FileCount + 1;
            }
            COctetsStream oCsBuff = new COctetsStream();
            // Chunk numbering starts at 1 because _ReadLoadByFileIndex rejects index 0.
            UInt16        wFileIndex = 1;
            UInt32        dwPreCount = 0;
            FileStream    fileStream = null;
            // SortedDictionary enumerates in ascending key order, so each chunk holds a contiguous
            // range of levels.
            foreach (KeyValuePair<UInt16, LevelGoodsCfg> kv in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                // The indexer throws if a key has no line. The text parser adds a line for every
                // record it creates, so each record here has one.
                oTableAbstractData.m_dwLine = m_oMapKey2Line[kv.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;
                ((IOctetsStream)oCsBuff).Marshal(kv.Key);
                oCsBuff.Marshal(kv.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[kv.Key] = oTableAbstractData;

                ++dwPreCount;
                // The count is rewritten after each record, so the header ends with the final
                // count for every chunk, including a partial last one.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwPreCount;
                if (dwPreCount == uCountPerFile)
                {
                    // Chunk files add the index before ".bytes". For example, "LevelGoods.txt"
                    // produces "LevelGoods.txt1.bytes", "LevelGoods.txt2.bytes" and so on.
                    fileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fileStream.Write(oCsBuff.Data(), 0, (int)oCsBuff.Size());
                    fileStream.Flush();
                    fileStream.Close();
                    oCsBuff.Clear();
                    dwPreCount = 0;
                    ++wFileIndex;
                }
            }
            // This writes the last partial chunk. When the record count divides evenly the buffer
            // is already empty here, so no extra file is made.
            if (oCsBuff.Size() > 0)
            {
                fileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fileStream.Write(oCsBuff.Data(), 0, (int)oCsBuff.Size());
                fileStream.Flush();
                fileStream.Close();
                oCsBuff.Clear();
            }
            // Header layout: a record count followed by key and header-data pairs, then a chunk
            // count followed by index and record-count pairs. _RealLoadTableAbstract reads it back
            // in exactly this order.
            oCsBuff.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<UInt16, TableAbstractData> kv in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                ((IOctetsStream)oCsBuff).Marshal(kv.Key);
                oCsBuff.Marshal(kv.Value);
            }
            oCsBuff.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<UInt16, UInt32> kv in oTableAbstract.m_oMapFileIndex2Count)
            {
                ((IOctetsStream)oCsBuff).Marshal(kv.Key);
                ((IOctetsStream)oCsBuff).Marshal(kv.Value);
            }
            // The header takes the unnumbered name, the same file _RealLoad and _LoadTableAbstract
            // open for a multi-file table.
            fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(oCsBuff.Data(), 0, (int)oCsBuff.Size());
            fileStream.Flush();
            fileStream.Close();
        }
		return true;
	}
	#endregion
	#region 获取表中的记录数据
    /// <summary>
    /// 使用Key来查询表中的记录
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public LevelGoodsCfg GetLevelGoodsCfg(UInt16 key)
    {
        LevelGoodsCfg tmp = null;
        // A record already in memory is returned without any loading, whichever layout is in use.
        if (m_oMapCfg.TryGetValue(key, out tmp) && tmp != null)
        {
            return tmp;
        }
        // Text sources and the single-file binary can only be loaded whole.
        if (FileCount == 1 || m_bIsTabFile)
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
            TableAbstractData oTableAbstractData = null;
            // Keys missing from the header are not in the table, so no chunk is read.
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                return null;
            }
            // Only the chunk holding this key is read. Its result is not checked: if the read
            // fails, the lookup below simply finds nothing and null is returned.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)oTableAbstractData.m_dwIndex);
        }
        tmp = null;
        m_oMapCfg.TryGetValue(key, out tmp);
        return tmp;
    }
    private LevelGoodsCfg _GetLevelGoodsCfg(UInt16 key)
    {
        LevelGoodsCfg tmp = null;
        // Reads only the in-memory map and never triggers loading. The text parser uses it to
        // detect duplicate levels.
        if (!m_oMapCfg.TryGetValue(key, out tmp))
        {
            return null;
        }
        return tmp;
    }
    /// <summary>
    /// 获取全部的记录
    /// </summary>
    /// <returns></returns>
    public SortedDictionary<UInt16, LevelGoodsCfg> GetAllLevelGoodsCfg()
    {
        // Forces a full load even in the multi-file layout. The returned map is the table's own,
        // so a change made by the caller changes the table.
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
    /// 使用Key查询该Key所在记录行数
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public UInt32 GetLineByKey(UInt16 key)
    {
        // In the multi-file layout the header alone is enough, because _RealLoadTableAbstract
        // fills both line maps from it.
        if (FileCount == 1 || m_bIsTabFile)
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
        UInt32 dwLine = 0;
        if ( !m_oMapKey2Line.TryGetValue(key, out dwLine) )
        {
            // 0 means not found. Lines stored by the text parser start at 3, so they never collide
            // with it.
            return 0;
        }
        return dwLine;
    }
    /// <summary>
    /// 获取表中记录的总数
    /// </summary>
    /// <returns></returns>
    public UInt32 GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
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
        // Counts line entries, which in the multi-file layout are known from the header without
        // reading any chunk.
        return (UInt32)m_oMapKey2Line.Count;
    }
    /// <summary>
    /// 使用行数查询key
    /// </summary>
    /// <param name="dwLine"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    public bool GetKeyByLine(UInt32 dwLine, out UInt16 key)
    {
        // The out value is set before any early return, so callers receive 0 on every failure
        // path.
        key = 0;
        if (FileCount == 1 || m_bIsTabFile)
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
        if ( !m_oMapLine2Key.TryGetValue(dwLine, out key) )
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// 获取全部的记录，同时按行来排序
    /// </summary>
    /// <returns></returns>
    public SortedDictionary<UInt32, LevelGoodsCfg> GetAllTableCfgSortByLine()
    {
        // Even in the multi-file layout this needs the full load first.
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        SortedDictionary<UInt32, LevelGoodsCfg> oMapCfgSortByLine = new SortedDictionary<UInt32, LevelGoodsCfg>();
        foreach (KeyValuePair<UInt32, UInt16> kvp in m_oMapLine2Key)
        {
            // Goes through the public lookup, so a record whose chunk is not yet in memory is read
            // on demand, and a key whose record cannot be found is skipped.
            LevelGoodsCfg oCfg = GetLevelGoodsCfg(kvp.Value);
            if (oCfg != null)
            {
                oMapCfgSortByLine.Add(kvp.Key, oCfg);
            }
        }
        return oMapCfgSortByLine;
    }
	#endregion
	#region 辅助函数
    /// <summary>
    /// 是否已经加载完成
    /// </summary>
	public bool HasRealLoad
	{
		get{return m_bRealLoad;}
	}
    /// <summary>
    /// 获取原始文件名
    /// </summary>
	/// <returns></returns>
    public string GetFileName()
    {
        // The name passed to Load, before any suffix is tried.
        return m_strFileName;
    }
    /// <summary>
    /// 获取真实文件名
    /// </summary>
    /// <returns></returns>
    public string GetRealFileName()
    {
        // Null until a load succeeds. After that it is the plain or suffixed name that actually
        // opened.
        return m_strRealFileName;
    }
    private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
    {
        // Index 0 never names a chunk, because CreateOctetsFile numbers chunks from 1.
        if (wFileIndex == 0)
        {
            return false;
        }
        if (m_oTableAbstract == null)
        {
            return false;
        }
        bool bRed = false;
        // Each chunk is read at most once between resets by _RealLoad.
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bRed) && bRed)
        {
            return true;
        }
        UInt32 dwAmount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwAmount);
        // An index missing from the header, or one with a zero count, is marked loaded without
        // opening any file.
        if (dwAmount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("LevelGoodsTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oCsBuff = new COctetsStream();
        // Derives the chunk path from the header path. For example, "LevelGoods.txt.bytes" with
        // index 2 becomes "LevelGoods.txt2.bytes", matching the names CreateOctetsFile writes. A
        // path without ".txt." is left unchanged.
        string strRealFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strRealFilePath, oCsBuff))
        {
            CLogProcessor.Instance().LOG_INF("LevelGoodsTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Exactly the header's count of key and record pairs is read, in the order
            // CreateOctetsFile marshals them.
            for (UInt32 dwLoadCount = 0; dwLoadCount < dwAmount; ++dwLoadCount)
            {
                UInt16 Key = 0;
                LevelGoodsCfg oCfg = new LevelGoodsCfg();
                ((IOctetsStream)oCsBuff).UnMarshal(ref Key);
                ((IOctetsStream)oCsBuff).UnMarshal(oCfg);

                // Add throws on a key already in the map. The catch then returns false and the
                // chunk stays marked unloaded.
                m_oMapCfg.Add(Key, oCfg);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("LevelGoodsTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // The loaded flag is set only after every record in the chunk has been added.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Once parsed, the header is kept for the object's lifetime. _RealLoad only resets its
        // per-chunk flags.
        if (m_oTableAbstract != null)
        {
            return true;
        }
        // Only the multi-file binary layout has a header, so the single-file and text sources
        // report failure here and fall back to a full load.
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

        LevelGoodsTableAbstract oTableAbstract = new LevelGoodsTableAbstract();
        CLogProcessor.Instance().LOG_INF("LevelGoodsTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oCsBuff = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oCsBuff))
        {
            CLogProcessor.Instance().LOG_CRI("LevelGoodsTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            UInt32 dwAmount = 0;
            // Reads two counted sections: key and header-data pairs, then chunk index and
            // record-count pairs, with every chunk starting as unloaded.
            oCsBuff.PopFrontCompactUint32(ref dwAmount);
            for (UInt32 dwLoadCount = 0; dwLoadCount < dwAmount; ++dwLoadCount)
            {
                UInt16 Key = 0;
                TableAbstractData oTableAbstractData = new TableAbstractData();
                ((IOctetsStream)oCsBuff).UnMarshal(ref Key);
                oCsBuff.UnMarshal(oTableAbstractData);

                oTableAbstract.m_oMapKey2TableAbstractData.Add(Key, oTableAbstractData);
            }
            oCsBuff.PopFrontCompactUint32(ref dwAmount);
            for (UInt32 dwLoadCount = 0; dwLoadCount < dwAmount; ++dwLoadCount)
            {
                UInt16 wFileIndex = 0;
                UInt32 dwFileCount = 0;
                ((IOctetsStream)oCsBuff).UnMarshal(ref wFileIndex);
                ((IOctetsStream)oCsBuff).UnMarshal(ref dwFileCount);

                // Add throws on a repeated chunk index, which the catch reports as a failed load.
                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileCount);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("LevelGoodsTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        // The header is stored only after it has been parsed completely, so a failed parse leaves
        // it null and a later call tries again.
        m_oTableAbstract = oTableAbstract;
        // Copying the lines into both maps lets line and count queries work without reading any
        // chunk.
        foreach (KeyValuePair<UInt16, TableAbstractData> kv in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kv.Key] = kv.Value.m_dwLine;
            m_oMapLine2Key[kv.Value.m_dwLine] = kv.Key;
        }
        return true;
    }
    public LevelGoodsTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
	#endregion
	#region 检验数据
	public bool Check()
	{
		// No validation is done: it returns true regardless of the loaded data.
		return true;
	}
	#endregion

    /// <summary>
    /// In-memory form of the multi-file header, built by _RealLoadTableAbstract when reading and by
    /// CreateOctetsFile when writing.
    /// </summary>
    public class LevelGoodsTableAbstract
    {
        public SortedDictionary<UInt16, Boolean>                                    m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, Boolean>();//key: 文件索引， value：是否已经读取
        public SortedDictionary<UInt16, UInt32>                                     m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();//key: 文件索引， value：文件中包含的记录数量
        public SortedDictionary<UInt16, TableAbstractData>                          m_oMapKey2TableAbstractData = new SortedDictionary<UInt16, TableAbstractData>();// Key  ---  对应的表中记录及行数
    }
    /// <summary>
    /// Only its file-name suffix is used, to build the alternative name.
    /// </summary>
    private CTableMgr                                                               m_oTableMgr;
    private string                                                                  m_strFileName;
    private string                                                                  m_strRealFileName;
    /// <summary>
    /// Set only by a complete load. Records read chunk by chunk through GetLevelGoodsCfg leave it
    /// false.
    /// </summary>
    private bool                                                                    m_bRealLoad;
    private bool                                                                    m_bIsTabFile;
    private IFileReader                                                             m_pFileReader;
    /// <summary>
    /// Null until a multi-file header has been read. While it is null, chunk reads fail.
    /// </summary>
    private LevelGoodsTableAbstract                                                 m_oTableAbstract;
    private SortedDictionary<UInt16, UInt32>                                        m_oMapKey2Line = new SortedDictionary<UInt16, UInt32>();// Key  --- > 行
    private SortedDictionary<UInt32, UInt16>                                        m_oMapLine2Key = new SortedDictionary<UInt32, UInt16>();// 行  --- > key
    /// <summary>
    /// Filled by a complete load or chunk by chunk through GetLevelGoodsCfg, and emptied by
    /// _RealLoad before a new load.
    /// </summary>
    private SortedDictionary<UInt16, LevelGoodsCfg>                                 m_oMapCfg = new SortedDictionary<UInt16, LevelGoodsCfg>();// Key  --- > 表中记录
}
