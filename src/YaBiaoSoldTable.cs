/*
 * Loads the YaBiaoSold configuration, keyed by a byte ID, and serves lookups by key or by source
 * line. It reads either a tab-separated text table or binary .bytes files that CreateOctetsFile
 * writes. Load only stores the manager, reader and file name; RealLoad or the first accessor does
 * the reading, trying the given name and then a name carrying the manager's suffix. When the
 * static FileCount is above 1 in binary mode, entries are split across numbered chunk files plus
 * an abstract file that holds key locations and per-chunk counts, and GetYaBiaoSold reads only the
 * chunk holding the requested key. m_oMapCfg, m_oMapKey2Line and m_oMapLine2Key are shared by
 * every path, so the writer and the readers must marshal them in the same order.
 */
using System;
using System.Collections.Generic;

public class YaBiaoSoldTable
{
    /// <summary>
    /// Index for the split binary form: which chunk files are already read, how many entries each
    /// chunk holds, and for each key its source line and chunk index. CreateOctetsFile fills one
    /// and _RealLoadTableAbstract reads it back.
    /// </summary>
    public class YaBiaoSoldTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<byte, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<byte, TableAbstractData>();
    }

    /// <summary>
    /// Supplies m_strTableFileNameSuffix for the fallback file name; Load must set it before any
    /// loading happens.
    /// </summary>
    private CTableMgr m_oTableMgr = null;
    private string m_strFileName = null;
    /// <summary>
    /// The name that actually loaded, plain or suffixed. CreateOctetsFile builds its output names
    /// from it and split lookups read chunks through it, so it stays null until a load succeeds.
    /// </summary>
    private string m_strRealFileName = null;
    /// <summary>
    /// Set once a full load succeeds; _RealLoad then returns true at once, so a later call with
    /// another name does not reload.
    /// </summary>
    private bool m_bRealLoad = false;

    private bool m_bIsTabFile = true;
    private OBBENOR.IFileReader m_pFileReader = null;
    /// <summary>
    /// Stays null except in split binary mode, where it is assigned only after the whole abstract
    /// file parses.
    /// </summary>
    private YaBiaoSoldTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// Maps each key to its source line and back; line numbers count from 3 for the first data row.
    /// </summary>
    private SortedDictionary<byte, uint> m_oMapKey2Line = new SortedDictionary<byte, uint>();
    private SortedDictionary<uint, byte> m_oMapLine2Key = new SortedDictionary<uint, byte>();

    /// <summary>
    /// Loaded entries; in split mode this fills chunk by chunk as keys are requested.
    /// </summary>
    private SortedDictionary<byte, YaBiaoSold> m_oMapCfg = new SortedDictionary<byte, YaBiaoSold>();


    /// <summary>
    /// Number of binary files the entries are split into. A value of 1 means one .bytes file
    /// holding all three maps, and a value above 1 selects the chunk-plus-abstract layout. It is
    /// static, so it applies to every instance.
    /// </summary>
    public static uint FileCount = 1;
    public YaBiaoSoldTable()
    {

    }

    /// <summary>
    /// Loads the split index once, trying the plain name and then the suffixed name as RealLoad
    /// does. It returns true straight away when both the index and the name that loaded are already
    /// known.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }
        if (_RealLoadTableAbstract(m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }

        // Same fallback naming as RealLoad: '_' and the manager's suffix go before the extension.
        string strExtFile = string.Empty;
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int j = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (j >= 0)
                    index = j;
            }
            strExtFile = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            strExtFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strExtFile))
        {
            this.m_strRealFileName = strExtFile;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries a full load from the configured name, then from the suffixed name, and records
    /// whichever worked as m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Builds the fallback name by putting '_' and the suffix S before the extension, and
        // treats a trailing .bytes as part of a double extension. For example, 'a.txt.bytes'
        // becomes 'a_S.txt.bytes', 'a.txt' becomes 'a_S.txt' and 'a' becomes 'a_S'.
        string strExtFile = string.Empty;
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int j = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (j >= 0)
                    index = j;
            }
            strExtFile = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
        }
        else
        {
            strExtFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strExtFile))
        {
            m_strRealFileName = strExtFile;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does the full load from one file name, choosing the single binary, split binary or text
    /// path. On any failure it returns false without setting m_bRealLoad, so the caller can try the
    /// next name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (this.m_bRealLoad)
        {
            return true;
        }

        if (strFileName == string.Empty)
        {
            return false;
        }
        // The loaded flags are cleared along with m_oMapCfg because chunks still marked loaded
        // would otherwise be skipped below, leaving their entries missing from the now-empty map.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoSoldTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            // Single binary file: the three maps must be read in the order CreateOctetsFile wrote
            // them.
            if (FileCount == 1)
            {
                COctetsStream oStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoSoldTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    oStream.UnMarshal(m_oMapKey2Line);
                    oStream.UnMarshal(m_oMapLine2Key);
                    oStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split binary: reads the index from this name, then every chunk it lists;
                // _ReadLoadByFileIndex derives each chunk name from strFileName.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (var item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, item.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        // Text path: the reader returns the file content, and a null or empty result counts as a
        // failure.
        string fileContent = m_pFileReader.ReadFile(strFileName);
        if (fileContent == null || fileContent.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoSoldTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile oTxtTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(fileContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // A row with an empty ID, or with the same ID as the row above, continues the previous
        // entry and creates nothing; lastKey carries that ID forward. For IDs 5, 5, 7 only the
        // first and third rows make entries. For 5, 7, 5 the third row finds 5 already present and
        // the load fails.
        Byte lastKey = 0;
        for (int nLine = 0; nLine < oTxtTabFile.GetRowCount(); nLine++)
        {
            string strValue;
            oTxtTabFile.GetUtf16StringWithoutEmpty(nLine, "ID", string.Empty, out strValue);


            
            byte yabiaoID = 0;
            oTxtTabFile.Getbyte(nLine, "ID", 0, out yabiaoID);

            // An empty ID on the first row means the table has no data; it is still marked loaded
            // and succeeds with empty maps.
            if (strValue == string.Empty && nLine == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoSoldTable::Load, Column name 'ID' is empty in Row {0}!", nLine + 3);
                m_bRealLoad = true;
                return true;
            }
            YaBiaoSold yaBiaoSold = null;
            // nLine == 0 forces a new entry even when the first ID equals lastKey's starting value
            // of 0.
            if ((strValue != string.Empty && lastKey != yabiaoID) || nLine == 0)
            {
                //读取本行的Key
                if (_GetYaBiaoSold(yabiaoID) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::Load, Error in line {0}, Key '{1}' already exists!", nLine + 3, yabiaoID);
                    return false;
                }
                yaBiaoSold = new YaBiaoSold();
                yaBiaoSold.m_btID = yabiaoID;
              
                oTxtTabFile.GetUInt32(nLine, "ItemID", 0, out yaBiaoSold.m_dwItemID);
                oTxtTabFile.GetInt32(nLine, "ItemCount", 0, out yaBiaoSold.m_nItemCount);
                oTxtTabFile.GetUInt32(nLine, "GoldBefore", 0, out yaBiaoSold.m_dwGoldBefore);
                oTxtTabFile.GetUInt32(nLine, "GoldAfter", 0, out yaBiaoSold.m_dwGoldAfter);
                oTxtTabFile.GetUInt32(nLine, "YuanBaoBefore", 0, out yaBiaoSold.m_dwYuanBaoBefore);
                oTxtTabFile.GetUInt32(nLine, "YuanBaoAfter", 0, out yaBiaoSold.m_dwYuanBaoAfter);
              
                m_oMapCfg[yaBiaoSold.m_btID] = yaBiaoSold;
                m_oMapKey2Line[yaBiaoSold.m_btID] = (uint)(nLine + 3);
                m_oMapLine2Key[(uint)(nLine + 3)] = yaBiaoSold.m_btID;
            }
            else
            {
                yabiaoID = lastKey;
            }
            // Re-read from the map so that lastKey holds the ID of the entry this row belongs to,
            // whether just created or continued.
            yaBiaoSold = _GetYaBiaoSold(yabiaoID);
            lastKey = yaBiaoSold.m_btID;
        }
        m_bRealLoad = true;
        return true;

    }

    /// <summary>
    /// Stores the manager, reader, name and format. With bRealLoad false nothing is read yet, and
    /// the first accessor loads on demand. bIsTabFile false selects the binary formats.
    /// </summary>
    public bool Load(
        CTableMgr oTableMgr,
        OBBENOR.IFileReader pFileReader,
        string strFileName,
        bool bRealLoad,
        bool bIsTabFile = true
        )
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
    /// Converts a loaded text table into the binary form that the non-tab path reads, writing files
    /// next to m_strRealFileName. It refuses when the source is already binary and loads first if
    /// needed.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad)
        {
            if (!this.RealLoad())
            {
                return false;
            }
        }
        // Writes one file named realname + '.bytes' holding the three maps in the order _RealLoad
        // reads them.
        if (FileCount == 1)
        {
            COctetsStream oStream = new COctetsStream();
            oStream.Marshal(m_oMapKey2Line);
            oStream.Marshal(m_oMapLine2Key);
            oStream.Marshal(m_oMapCfg);
            //Save File
            System.IO.FileStream oFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFile.Write(oStream.Data(), 0, (int)oStream.Size());
            oFile.Flush();
            oFile.Close();
        }
        else
        {
            YaBiaoSoldTableAbstract oTableAbstract = new YaBiaoSoldTableAbstract();
            // Entries per chunk is the count divided by FileCount, rounded up. For 10 entries over
            // 3 files it is 4, so chunks 1 and 2 hold 4 entries and chunk 3 holds 2.
            uint dwCountEveryFile = 0;
            if ((m_oMapCfg.Count % FileCount) == 0)
            {
                dwCountEveryFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCountEveryFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream oFileStream = new COctetsStream();
            // Chunk numbering starts at 1 because _ReadLoadByFileIndex rejects index 0.
            ushort wCurFileIndex = 1;
            uint dwCount = 0;
            System.IO.FileStream oFile = null;
            foreach (var kvp in m_oMapCfg)
            {
		        TableAbstractData oTableAbstractData = new TableAbstractData();
		        oTableAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
                oTableAbstractData.m_dwIndex = wCurFileIndex;
                oFileStream.Marshal(kvp.Key);
		        oFileStream.Marshal(kvp.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = oTableAbstractData;
                dwCount++;
                // Rewritten on every entry so that the map ends up with each chunk's final count.
                oTableAbstract.m_oMapFileIndex2Count[wCurFileIndex] = dwCount;
		        if (dwCount == dwCountEveryFile)
		        {
					// Each chunk file name puts the index before .bytes, so 'a.txt' gives
					// 'a.txt1.bytes'. This is the name _ReadLoadByFileIndex rebuilds from
					// 'a.txt.bytes' through its '.txt.' replacement.
					oFile = new System.IO.FileStream(m_strRealFileName + wCurFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					oFile.Write(oFileStream.Data(), 0, (int)oFileStream.Size()); 
					oFile.Flush();
					oFile.Close();

					oFileStream.Clear();
					dwCount = 0;
		            ++wCurFileIndex;
		        }
            }
            // Writes the last, partly filled chunk; oFileStream is then reused, empty, for the
            // index.
            if (oFileStream.Size() > 0)
            {
				oFile = new System.IO.FileStream(m_strRealFileName + wCurFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				oFile.Write(oFileStream.Data(), 0, (int)oFileStream.Size());
				oFile.Flush();
				oFile.Close();
				oFileStream.Clear();
			}
            // Index layout: a compact count followed by key and location pairs, then a compact
            // count followed by chunk index and entry count pairs, matching what
            // _RealLoadTableAbstract reads.
            oFileStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var kvp in oTableAbstract.m_oMapKey2TableAbstractData)
            {
		        oFileStream.Marshal(kvp.Key);
				oFileStream.Marshal(kvp.Value);
            }
            oFileStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var kvp in oTableAbstract.m_oMapFileIndex2Count)
            {
		        oFileStream.Marshal(kvp.Key);
				oFileStream.Marshal(kvp.Value);
            }
			oFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			oFile.Write(oFileStream.Data(), 0, (int)oFileStream.Size());
			oFile.Flush();
			oFile.Close();
        }
        return true;
        
    }
    /// <summary>
    /// Returns a cached entry at once. Otherwise it loads everything in single-file or text mode,
    /// or in split mode loads the index and then only the chunk holding the key. It returns null
    /// when the key is absent or loading fails.
    /// </summary>
    public YaBiaoSold GetYaBiaoSold(
       byte key
       )
    {
        YaBiaoSold oCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCfg))
        {
            if (oCfg != null)
            {
                return oCfg;
            }
        }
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
        else // FileCount > 1
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            //需要加载
            TableAbstractData oTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                return null;
            }
            // The result is not checked; the final lookup returns null if the chunk did not
            // provide the key.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }
        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    private YaBiaoSold _GetYaBiaoSold(
        byte key
        )
    {
        YaBiaoSold oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
        {
            return null;
        }
        return oCfg;
    }
    /// <summary>
    /// Forces a full load and hands back the internal dictionary itself, so changes the caller
    /// makes alter the table.
    /// </summary>
    public SortedDictionary<byte, YaBiaoSold> GetAllYaBiaoSold()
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
    /// In split mode only the index is needed, since _RealLoadTableAbstract fills the line maps
    /// from it. It returns 0 for a failed load or an unknown key; lines recorded from a text table
    /// start at 3.
    /// </summary>
    public uint GetLineByKey(byte key)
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
        else //FileCount > 1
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
    /// Counts keys through the line map, so in split mode it answers from the index without reading
    /// any chunk.
    /// </summary>
    public uint GetCount()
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
        else //FileCount > 1
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }
        return (uint)m_oMapKey2Line.Count;
    }
    /// <summary>
    /// key is set before any early return because an out parameter must be assigned on every path.
    /// A false result means the load failed or no key sits on that line.
    /// </summary>
    public bool GetKeyByLine(
        uint dwLine,
        out byte key
        )
    {
		key = default(byte);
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
        else //FileCount > 1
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
    /// After a full load, builds a new map ordered by source line and skips lines whose entry
    /// lookup returns null.
    /// </summary>
    public SortedDictionary<uint, YaBiaoSold> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        SortedDictionary<uint, YaBiaoSold> oResultMap = new SortedDictionary<uint, YaBiaoSold>();
        foreach (var kvp in m_oMapLine2Key)
        {
            YaBiaoSold oCfg = GetYaBiaoSold(kvp.Value);
            if (oCfg != null)
            {
                oResultMap.Add(kvp.Key, oCfg);
            }
        }
        return oResultMap;
    }

	public bool HasRealLoad
	{
		get { return m_bRealLoad; }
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
    /// Reads one chunk into m_oMapCfg. The index must be loaded first. Chunks already flagged as
    /// loaded are skipped, and a chunk with no recorded count is flagged loaded without touching
    /// the disk.
    /// </summary>
    private bool _ReadLoadByFileIndex(
        string strFilePath,
        ushort wFileIndex
        )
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
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
            {
                return true;
            }
        }
        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoSoldTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oStream = new COctetsStream();
        // The chunk name comes from the abstract file name, so 'a.txt.bytes' becomes
        // 'a.txt2.bytes' for chunk 2; a name without '.txt.' is left unchanged.
        string strFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoSoldTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
		    // Reads exactly the recorded count of key and entry pairs. A key already in m_oMapCfg
		    // makes Add throw, which the catch turns into a false return with the loaded flag left
		    // unset.
		    for (uint i = 0; i < dwCount; i++)
		    {
				Byte key = 0;
				YaBiaoSold oCfg = new YaBiaoSold();
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(oCfg);
				m_oMapCfg.Add(key, oCfg);
		    }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }
    /// <summary>
    /// Parses the split index, and only in binary mode with FileCount above 1. Once loaded, the
    /// index is kept and later names are ignored.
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
        // The index is built in a local and assigned to m_oTableAbstract only after the whole
        // stream parses, so a failed read leaves the field null and a later call can retry.
        YaBiaoSoldTableAbstract oTableAbstract = new YaBiaoSoldTableAbstract();
        OBBENOR.CLogProcessor.Instance().LOG_INF("YaBiaoSoldTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwCount = 0;
            oStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
				Byte key = 0;
				TableAbstractData oTableAbstractData = new TableAbstractData();
                oStream.UnMarshal(ref key);
				oStream.UnMarshal(oTableAbstractData);
				oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oTableAbstractData);
            }
            oStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
				ushort fileIndex = 0;
				uint count = 0;
                oStream.UnMarshal(ref fileIndex);
                oStream.UnMarshal(ref count);
                oTableAbstract.m_oMapFileIndex2Count.Add(fileIndex, count);
                // Each listed chunk starts flagged as not yet loaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(fileIndex, false);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YaBiaoSoldTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        m_oTableAbstract = oTableAbstract;
        // Copying the lines out of the index lets the line and count queries work before any chunk
        // is read.
        foreach (var kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }

        return true;
    }

    public YaBiaoSoldTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    
    /// <summary>
    /// Returns true without examining the loaded entries.
    /// </summary>
    public bool Check()
    {
        return true;
    }
    
    public void InitUserData()
    {
    }
}
