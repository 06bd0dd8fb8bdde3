/*
 * Loads a table of TaoHua records keyed by integer ID, either by parsing a tab-separated text file
 * or by unmarshalling byte files, and can write the parsed text back out in byte form. Load only
 * stores the manager, reader and file name, and parses at once only when asked; otherwise the
 * getters load on first use. With FileCount equal to 1 the byte form is a single file holding both
 * line maps and the record map. With a larger FileCount it is an abstract file listing each key's
 * line and chunk index plus per-chunk counts, and chunk files are read on demand. Each load tries
 * the given name first, then a variant with the manager's suffix inserted before the extension,
 * and remembers the name that worked in m_strRealFileName.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class TaoHuaTable
{
    /// <summary>
    /// Index for the split byte layout: which chunks have been read, how many records each chunk
    /// holds, and each key's source line and chunk index.
    /// </summary>
    public class TaoHuaTableAbstract
    {
        /// <summary>
        /// Chunk indices written by CreateOctetsFile start at 1, and _ReadLoadByFileIndex rejects
        /// index 0.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>(); // <FileIndex, bHasLoadedFromFile>
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>(); // <FileIndex, Count>
        public SortedDictionary<int, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<int, TableAbstractData>(); // <MapKey, TableAbstractData>
    }

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private TaoHuaTableAbstract m_oTableAbstract;
    /// <summary>
    /// Shared by every instance; 1 selects the single-file byte layout, and any other value selects
    /// the split layout with that many chunks at most.
    /// </summary>
    public static uint FileCount = 1;
    private OBBENOR.IFileReader m_pFileReader = null;

    /// <summary>
    /// Key2Line and Line2Key are kept as inverse maps. In split byte mode they are filled from the
    /// abstract, so they can be complete while m_oMapCfg holds only the chunks read so far.
    /// </summary>
    private SortedDictionary<int, uint> m_oMapKey2Line = new SortedDictionary<int, uint>();
    private SortedDictionary<uint, int> m_oMapLine2Key = new SortedDictionary<uint, int>();
    private SortedDictionary<int, TaoHua> m_oMapCfg = new SortedDictionary<int, TaoHua>();

    /// <summary>
    /// Returns at once once the abstract and the real name are known, so it is cheap to call before
    /// every split-mode lookup; only split byte mode can succeed, since _RealLoadTableAbstract
    /// refuses the other modes.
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

        string strTmpFileName = string.Empty;
        // Builds the fallback name by inserting "_" and the suffix before the extension, treating
        // ".bytes" after a second extension as one unit: with suffix X, "TaoHua.txt.bytes" gives
        // "TaoHua_X.txt.bytes", "TaoHua.txt" gives "TaoHua_X.txt", and a name with no dot gives
        // "TaoHua_X".
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nTmpPos = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nTmpPos >= 0)
                {
                    nPos = nTmpPos;
                }
            }
            strTmpFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strTmpFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strTmpFileName))
        {
            m_strRealFileName = strTmpFileName;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same name fallback as _LoadTableAbstract, but loads the whole table; the name that succeeds
    /// becomes m_strRealFileName, which CreateOctetsFile and split-mode lookups use afterwards.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strTmpFileName = string.Empty;
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nTmpPos = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if(nTmpPos >= 0)
                {
                    nPos = nTmpPos;
                }
            }
            strTmpFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strTmpFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strTmpFileName))
        {
            m_strRealFileName = strTmpFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Does nothing once a load has succeeded. On any failure m_bRealLoad stays false and a partly
    /// filled map may remain until the next attempt clears it.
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
        // The map and the chunk marks are cleared so a retry after an earlier failed attempt starts from nothing.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaTable::Load, Begin Load file '{0}'", strFileName);

        // bytes文件
        if (!m_bIsTabFile)
        {
            // The three maps are unmarshalled in the same order CreateOctetsFile marshals them;
            // any exception counts as a failed load.
            if (FileCount == 1)
            {
                COctetsStream oTableStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oTableStream))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    oTableStream.UnMarshal(m_oMapKey2Line);
                    oTableStream.UnMarshal(m_oMapLine2Key);
                    oTableStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // If the abstract is already in memory it is not reread, but the loaded marks were
                // cleared above, so every chunk listed in the counts is read again into the
                // emptied map.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (var oValue in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, oValue.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, oValue.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        /// 从TXT文件中读取
        string content = m_pFileReader.ReadFile(strFileName);
        if (content == null || content.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile reader = new OBBENOR.TxtTabFile(false);
        if(!reader.LoadContent(content))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        int curKey = 0;

        // Each row is logged and stored under line number i + 3.
        for (int i = 0; i < reader.GetRowCount(); ++i)
        {
            string keyStr; reader.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out keyStr );
            int key = 0; reader.GetInt32(i, "ID", 0, out key);

            // An empty ID in the very first row makes the whole table count as loaded and empty.
            if (keyStr == string.Empty && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;// 第一行为空，则认为是空表
            }

            TaoHua temp_taohua = null;
            if ((keyStr != string.Empty && curKey != key) || i == 0)
            {
                // A repeat of an ID that is not adjacent to its earlier rows fails the whole load.
                if (_GetTaoHua(key) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                temp_taohua = new TaoHua();

                temp_taohua.m_nID = key; /// 【必填字段】
                string tempstr;
                reader.GetUtf16StringWithoutEmpty(i, "MapID", string.Empty, out tempstr );
                // The pipe-separated cell is converted into the record's collection; a cell that
                // fails conversion aborts the load.
                if (!OBBENOR.StringUtility.ToArray(tempstr, '|', temp_taohua.m_oMapID))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaTable::Load, Column name 'MapID' is error in Row {0}!", i + 3);
                    return false;
                }

                string tempstr2;
                reader.GetUtf16StringWithoutEmpty(i, "DropAfterLevel", string.Empty, out tempstr2 );
                if (!OBBENOR.StringUtility.ToArray(tempstr2, '|', temp_taohua.m_oDropAfterLevel))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaTable::Load, Column name 'DropAfterLevel' is error in Row {0}!", i + 3);
                    return false;
                }

                string tempstr3;
                reader.GetUtf16StringWithoutEmpty(i, "BigDropAfterLevel", string.Empty, out tempstr3);
                if(!OBBENOR.StringUtility.ToArray(tempstr3, '|', temp_taohua.m_oBigDropAfterLevel))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaTable::Load, Column name 'BigDropAfterLevel' is error in Row {0}!", i + 3);
                    return false;
                }

                // Numeric cells that are absent fall back to 0.
                reader.GetInt32(i, "OpenHighLevelCost", 0, out temp_taohua.m_nOpenHighLevelCost);
                reader.GetUInt32(i, "EnemyBuffID", 0, out temp_taohua.m_dwEnemyBuffID);
                reader.GetUInt32(i, "EnemyBuffLevel", 0, out temp_taohua.m_dwEnemyBuffLevel);

                // The record and both line maps are written together so they stay in step.
                m_oMapCfg[ temp_taohua.m_nID ] = temp_taohua;
                m_oMapKey2Line[temp_taohua.m_nID] = (uint)i + 3;
                m_oMapLine2Key[(uint)i + 3] = temp_taohua.m_nID;
            }
            else
            {
                key = curKey;
            }

            // Carries the current record's key forward so that continuation rows compare against
            // it.
            temp_taohua = _GetTaoHua(key);
            curKey = temp_taohua.m_nID;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read here; the first getter triggers the load. bIsTabFile
    /// chooses text parsing over byte files.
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
    /// Works only for text-backed tables, and loads them first if needed. Output files are named by
    /// appending to m_strRealFileName, so the load must have set it.
    /// </summary>
    public bool CreateOctetsFile()
    {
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

        // Marshal order must match the UnMarshal order in _RealLoad.
        if (FileCount == 1)
        {
            COctetsStream oStream = new COctetsStream();
            oStream.Marshal(m_oMapKey2Line);
            oStream.Marshal(m_oMapLine2Key);
            oStream.Marshal(m_oMapCfg);
            FileStream oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFileStream.Write(oStream.Data(), 0, (int)oStream.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            TaoHuaTableAbstract oTableAbstract = new TaoHuaTableAbstract();
            UInt32 dwCountPerFile = 0;
            // Records per chunk is a ceiling division: 10 records with FileCount 3 gives 10 / 3 +
            // 1 = 4, so chunks 1 and 2 hold 4 and chunk 3 holds the remaining 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwCountPerFile = (UInt32)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCountPerFile = (UInt32)m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream oStream = new COctetsStream();
            ushort wCurFileIndex = 1;
            UInt32 dwCurFileCount = 0;
            FileStream oFileStream = null;
            foreach (var oValue in m_oMapCfg)
            {
                TableAbstractData oTableData = new TableAbstractData();
                oTableData.m_dwLine = m_oMapKey2Line[oValue.Key];
                oTableData.m_dwIndex = wCurFileIndex;
                // Each record is written as a key followed by its value, the pair
                // _ReadLoadByFileIndex reads back.
                oStream.Marshal(oValue.Key);
                oStream.Marshal(oValue.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[oValue.Key] = oTableData;
                dwCurFileCount++;
                // The count is updated on every record so the final partial chunk also gets its
                // count recorded.
                oTableAbstract.m_oMapFileIndex2Count[wCurFileIndex] = dwCurFileCount;
                if (dwCurFileCount == dwCountPerFile)
                {
                    // A chunk for "TaoHua.txt" is written as "TaoHua.txt1.bytes", the name
                    // _ReadLoadByFileIndex derives from "TaoHua.txt.bytes" with a ".txt."
                    // replacement.
                    oFileStream = new FileStream(m_strRealFileName + wCurFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    oFileStream.Write(oStream.Data(), 0, (int)oStream.Size());
                    oFileStream.Flush();
                    oFileStream.Close();

                    oStream.Clear();
                    dwCurFileCount = 0;
                    wCurFileIndex++;
                }
            }
            // Flushes the last chunk when the record count is not a multiple of the chunk size.
            if (oStream.Size() > 0)
            {
                oFileStream = new FileStream(m_strRealFileName + wCurFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                oFileStream.Write(oStream.Data(), 0, (int)oStream.Size());
                oFileStream.Flush();
                oFileStream.Close();
                oStream.Clear();
            }

            // Abstract layout: a compact count, then key and data pairs, then a compact count,
            // then chunk index and record count pairs, which is the order _RealLoadTableAbstract
            // reads.
            oStream.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var oValue in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oStream.Marshal(oValue.Key);
                oStream.Marshal(oValue.Value);
            }
            oStream.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var oValue in oTableAbstract.m_oMapFileIndex2Count)
            {
                oStream.Marshal(oValue.Key);
                oStream.Marshal(oValue.Value);
            }

            // The abstract takes the same ".bytes" name that the single-file layout uses.
            oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFileStream.Write(oStream.Data(), 0, (int)oStream.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }

        return true;
    }

    /// <summary>
    /// Answers from memory when the key is cached. Otherwise text mode and single-file mode load
    /// the whole table, while split mode loads the abstract, finds the key's chunk and reads only
    /// that chunk. A key absent from the abstract returns null without reading any file.
    /// </summary>
    public TaoHua GetTaoHua(int key)
    {
		TaoHua temp;

        if ( m_oMapCfg.TryGetValue( key, out temp )
	        && temp != null)
        {
	        return temp;
        }

        // The negated condition is true for every mode except split byte mode, which is FileCount
        // other than 1 with byte files.
        if (!(FileCount != 1 && !m_bIsTabFile))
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
            TableAbstractData outValue = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out outValue))
            {
                return null;
            }
            // The chunk read's result is ignored; the lookup below decides whether the key was
            // found.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)outValue.m_dwIndex);
        }

		temp = null;
		m_oMapCfg.TryGetValue( key, out temp );
	    return temp;
    }
	/// <summary>
	/// Plain lookup with no loading, so the parser can use it without recursing into RealLoad.
	/// </summary>
	private TaoHua _GetTaoHua(int key)
	{
		TaoHua temp;

        if ( !m_oMapCfg.TryGetValue( key, out temp ) )
	    {
		    return null;
	    }
	    return temp;
	}
    /// <summary>
    /// Always forces a full load whatever the mode, and returns the internal map itself, so a
    /// caller's changes alter the table.
    /// </summary>
    public SortedDictionary<int, TaoHua> GetAllTaoHua()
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
    /// 0 means unknown key or failed load; lines parsed from text start at 3, so 0 never clashes
    /// with them.
    /// </summary>
    public uint GetLineByKey(int key)
    {
        if (!(FileCount != 1 && !m_bIsTabFile))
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

        uint outValue = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out outValue))
        {
            return 0;
        }
        return outValue;
    }
    /// <summary>
    /// Counts the line map, so in split mode the total is known from the abstract without reading
    /// any chunk.
    /// </summary>
    public uint GetCount()
    {
        if (!(FileCount != 1 && !m_bIsTabFile))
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
    /// key is left at 0 whenever false is returned.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out int key)
    {
        key = 0;
        if (!(FileCount != 1 && !m_bIsTabFile))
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
    /// Lines come from Line2Key in ascending order; a line whose record cannot be fetched is
    /// skipped instead of failing the call.
    /// </summary>
    public SortedDictionary<uint, TaoHua> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        SortedDictionary<uint, TaoHua> oResultTable = new SortedDictionary<uint, TaoHua>();
        foreach (var oItem in m_oMapLine2Key)
        {
            TaoHua oTempCfg = GetTaoHua(oItem.Value);
            if (oTempCfg == null)
            {
                continue;
            }
            oResultTable.Add(oItem.Key, oTempCfg);
        }
        return oResultTable;
    }
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }
    public String GetFileName()
    {
        return m_strFileName;
    }
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }
    /// <summary>
    /// Reads one chunk into m_oMapCfg. It needs the abstract loaded, skips chunks already marked as
    /// read, and marks a chunk with a count of 0 as read without opening any file.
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
        bool bTempHasLoadedFromFile = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bTempHasLoadedFromFile)
            && bTempHasLoadedFromFile)
        {
            return true;// 已读取过
        }
        UInt32 dwTempCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwTempCount);
        if (dwTempCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;//Count为0表示此文件内容为空，直接返回读取成功
            return true;
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oTableStream = new COctetsStream();
        // The chunk name is the path with ".txt." replaced by ".txt" plus the index, for example
        // "TaoHua.txt.bytes" with index 2 gives "TaoHua.txt2.bytes".
        string strTempFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strTempFileName, oTableStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (UInt32 i = 0; i < dwTempCount; ++i)
            {
                int key = 0;
                TaoHua temp_taohua = new TaoHua();
                oTableStream.UnMarshal(ref key);
                oTableStream.UnMarshal(temp_taohua);
                // Add throws on a key that is already present; that exception is caught below as
                // an unmarshal failure, and the chunk stays marked unread.
                m_oMapCfg.Add(key, temp_taohua);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }


    /// <summary>
    /// Reads the abstract once per instance and refuses in single-file mode, text mode or for an
    /// empty path. Parsing fills a local object that is stored only after it succeeds completely,
    /// so a failed read leaves m_oTableAbstract null and a later call can retry.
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

        TaoHuaTableAbstract oTableAbstract = new TaoHuaTableAbstract();
        OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oTableStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oTableStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            UInt32 dwCount = 0;
            oTableStream.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                int nKey = 0;
                TableAbstractData refData = new TableAbstractData();
                oTableStream.UnMarshal(ref nKey);
                oTableStream.UnMarshal(refData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(nKey, refData);
            }
            oTableStream.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                ushort wFileIndex = 0;
                UInt32 dwFileCount = 0;
                oTableStream.UnMarshal(ref wFileIndex);
                oTableStream.UnMarshal(ref dwFileCount);
                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileCount);
                // Every chunk listed in the abstract starts out marked unread.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        m_oTableAbstract = oTableAbstract;
        // The line maps are copied from the abstract so that line and count queries work before
        // any chunk is read.
        foreach (var oValue in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[oValue.Key] = oValue.Value.m_dwLine;
            m_oMapLine2Key[oValue.Value.m_dwLine] = oValue.Key;
        }
        return true;
    }
    /// <summary>
    /// Null until a split-mode abstract has been read.
    /// </summary>
    public TaoHuaTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    /// <summary>
    /// Performs no validation and always returns true.
    /// </summary>
    public bool Check()
    {
        return true;
    }

	public void InitUserData()
	{
        
	}
};
