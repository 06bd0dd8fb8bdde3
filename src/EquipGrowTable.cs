/*
 * Loads a table of EquipGrowCfg records keyed by a 16-bit quality value, either from a
 * tab-separated text file or from binary .bytes files, and can write that binary form back out.
 * Text and single-file binary loads fill three sorted maps: key to line, line to key, and key to
 * config. With FileCount above 1, the binary form is an abstract index file plus numbered chunk
 * files; the abstract fills the line maps, and chunks are read into the config map on demand. Load
 * only records the manager, reader, name and format, so most getters call RealLoad lazily on first
 * use. The file actually used is the given name, or else that name with the manager's suffix
 * inserted before its extension.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class EquipGrowTable
{
    private CTableMgr m_oTableMgr;							// 外部的Table控制器
	private System.String m_strFileName;					// 原始文件名
	private System.String m_strRealFileName;               // 真正的文件名
	private System.Boolean m_bRealLoad;						// 标记是否已真正调用Load了, 如没有则进行第一次访问操作前自动调用
	private System.Boolean m_bIsTabFile;					// 是否是txt类型的.txt文件，否则是流文件.bytes
    private OBBENOR.IFileReader m_pFileReader;               // 外部的文件读取器

	/// <summary>
	/// Row index plus 3 in text mode; taken from the abstract in multi-file binary mode.
	/// </summary>
	private SortedDictionary<System.UInt16, System.UInt32> m_oMapKey2Line 
        = new SortedDictionary<System.UInt16, System.UInt32>();
	/// <summary>
	/// Inverse of m_oMapKey2Line; its ascending order drives GetAllTableCfgSortByLine.
	/// </summary>
	private SortedDictionary<System.UInt32, System.UInt16> m_oMapLine2Key 
        = new SortedDictionary<System.UInt32, System.UInt16>();
	/// <summary>
	/// In multi-file binary mode this holds only the chunks read so far.
	/// </summary>
	private SortedDictionary<System.UInt16, EquipGrowCfg> m_oMapCfg 
        = new SortedDictionary<System.UInt16, EquipGrowCfg>();

	/// <summary>
	/// Stays null until _RealLoadTableAbstract parses a whole index file, and is never reset
	/// afterwards, so the abstract is read at most once per instance.
	/// </summary>
	private EquipGrowTableAbstract m_oTableAbstract			= null;							// 表抽象信息

	public EquipGrowTable()
	{
	}

    /// <summary>
    /// Static, so every instance shares it; 1 selects a single .bytes file and any larger value
    /// selects the abstract-plus-chunks layout.
    /// </summary>
    public static uint FileCount = 1;

	//索引文件的概念
	private System.Boolean _LoadTableAbstract()
    {
        // If the abstract is set but the real name is not, the direct-name call below returns true
        // at once and records m_strFileName.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        //根据名字直接查找
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //根据前缀查找
        System.String strFilePath = String.Empty;
        // With suffix S, "equip.txt.bytes" becomes "equip_S.txt.bytes", because a trailing "bytes"
        // moves the cut to the previous dot; "equip.txt" becomes "equip_S.txt", and "equip"
        // becomes "equip_S".
        int nSuffixPos = m_strFileName.LastIndexOf('.');
        if (nSuffixPos >= 0)
        {
            if (m_strFileName.Substring(nSuffixPos + 1) == "bytes")
            {
                int nNextSuffixPos = m_strFileName.Substring(0, nSuffixPos).LastIndexOf('.');
                if (nNextSuffixPos >= 0)
                {
                    nSuffixPos = nNextSuffixPos;
                }
            }
            strFilePath = m_strFileName.Substring(0, nSuffixPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nSuffixPos);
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
	/// Load must run first, because it sets the file name and the manager whose suffix is used in
	/// the fallback name.
	/// </summary>
	public Boolean RealLoad()
	{
        //根据名字直接查找
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //根据前缀查找
        System.String strFilePath = String.Empty;
        int nSuffixPos = m_strFileName.LastIndexOf('.');
        if (nSuffixPos >= 0)
        {
            if (m_strFileName.Substring(nSuffixPos + 1) == "bytes")
            {
                int nNextSuffixPos = m_strFileName.Substring(0, nSuffixPos).LastIndexOf('.');
                if (nNextSuffixPos >= 0)
                {
                    nSuffixPos = nNextSuffixPos;
                }
            }
            strFilePath = m_strFileName.Substring(0, nSuffixPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nSuffixPos);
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
    /// Returns true at once after any successful load, so the first name that succeeded stays as
    /// m_strRealFileName.
    /// </summary>
    public Boolean _RealLoad(System.String strFileName)
	{
		if( m_bRealLoad )
		{
			return true;
		}

		if( strFileName == System.String.Empty )
		{
			return false;
		}

		// Any chunks already read lazily are discarded and flagged unloaded, so a full load
		// rereads every chunk. The key and line maps are not cleared here; they are overwritten
		// entry by entry.
		m_oMapCfg.Clear();
		if( m_oTableAbstract != null )
		{
			foreach (ushort wIndex in m_oTableAbstract.m_oMapFileIndex2Count.Keys)
			{
				m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
			}
		}

		// 读取原始数据
		OBBENOR.CLogProcessor.Instance().LOG_INF("EquipGrowTable::Load, Begin Load file '{0}'", strFileName);

		if( !m_bIsTabFile )
		{
            // 如果为1个文件的情况
            if (FileCount == 1)
            {
                COctetsStream kBuf = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, kBuf))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("EquipGrowTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    // Must unmarshal in the same order CreateOctetsFile marshals: key-to-line,
                    // line-to-key, then configs.
                    kBuf.UnMarshal(m_oMapKey2Line);
                    kBuf.UnMarshal(m_oMapLine2Key);
                    kBuf.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipGrowTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            // 如果为多个文件的情况
            else
            {
                // 读取抽象信息
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                // 读取所有表
                foreach (KeyValuePair<ushort, uint> _item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, _item.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, _item.Key);
                        return false;
                    }
                }
            }

			m_bRealLoad = true;
			return true;
		}
			
		System.String strContent = m_pFileReader.ReadFile(strFileName);
		if( strContent == null || strContent.Equals(System.String.Empty))
		{
			OBBENOR.CLogProcessor.Instance().LOG_INF("EquipGrowTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		OBBENOR.TxtTabFile oTxtTableFile = new OBBENOR.TxtTabFile(false);
		if( !oTxtTableFile.LoadContent(strContent) )
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Tracks the previous row's key: a row whose key cell is empty, or repeats the previous
		// key, adds no new record.
		System.UInt16 wLastKey = 0;
		for( int i=0; i<oTxtTableFile.GetRowCount(); i++)
		{
			System.String strTemp;
			oTxtTableFile.GetUtf16StringWithoutEmpty(i, "EquipQuality", string.Empty, out strTemp);
			System.UInt16 wKey = 0;
			oTxtTableFile.GetUInt16(i, "EquipQuality", 0, out wKey);

            // 如果是空行，则结束
			if( strTemp == String.Empty && i == 0 )
			{
				// Row i is reported as line i+3, the same offset stored in the line maps.
				OBBENOR.CLogProcessor.Instance().LOG_INF("EquipGrowTable::Load, Column name 'EquipQuality' is empty in Row {0}!", i+3);
				m_bRealLoad = true;
				return true;
			}
			
            EquipGrowCfg pkData = null;

            // && binds tighter than ||, so this is (nonempty key and key changed) or first row;
            // keys 1,1,2 create records on rows 0 and 2 only.
            if (strTemp != String.Empty && wLastKey != wKey || i == 0)
			{
                // A key that reappears after a different one, as in 1,2,1, fails the whole load.
                if (_GetEquipGrowCfg(wKey) != null)
				{
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipGrowTable::Load, Error in line {0}, Key '{1}' already exists!", i+3, wKey);
					return false;
				}
				
				pkData = new EquipGrowCfg();
                pkData.m_wEquipQuality = wKey;
                // A missing QualityExp cell gives 0.
                oTxtTableFile.GetUInt32(i, "QualityExp", (uint)0, out pkData.m_dwQualityExp);
				m_oMapCfg[pkData.m_wEquipQuality] = pkData;
				m_oMapKey2Line[pkData.m_wEquipQuality] = (uint)(i+3);
				m_oMapLine2Key[(uint)(i+3)] = pkData.m_wEquipQuality;
			}
			else
			{
				wKey = wLastKey;
			}

			pkData = _GetEquipGrowCfg(wKey);

            wLastKey = pkData.m_wEquipQuality;
		}

		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// With bRealLoad false, nothing is read until the first getter needs data; bIsTabFile defaults
	/// to text input.
	/// </summary>
	public Boolean Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, Boolean bRealLoad, Boolean bIsTabFile = true)
	{
        m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
        m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if( bRealLoad )
			return RealLoad();
		return true;
	}

	/// <summary>
	/// Works only from a text source, and writes next to the real file name with ".bytes" appended,
	/// so "equip.txt" produces "equip.txt.bytes".
	/// </summary>
	public System.Boolean CreateOctetsFile()
	{
		if( !m_bIsTabFile )
			return false;
		if( !m_bRealLoad && !RealLoad() )
			return false;

        // 如果为1个文件的情况
        if (FileCount == 1)
        {
            COctetsStream oStream = new COctetsStream();

            // This order is the one _RealLoad's single-file branch reads back.
            oStream.Marshal(m_oMapKey2Line);
            oStream.Marshal(m_oMapLine2Key);
            oStream.Marshal(m_oMapCfg);

            // 写入文件
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oStream.Data(), 0, (int)oStream.Size());
            fs.Flush();
            fs.Close();
        }
        // 如果为多个文件的情况
        else
        {
            EquipGrowTableAbstract pkTableAbstract = new EquipGrowTableAbstract();

            uint dwCountPerFile = 0;

            // Rounds up; 10 records with FileCount 3 gives 4 per file, so chunks 1, 2 and 3 hold
            // 4, 4 and 2 records.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwCountPerFile= (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oStream = new COctetsStream();

            // Indices start at 1 because _ReadLoadByFileIndex rejects index 0.
            ushort wTableIndex = 1;
            uint dwTableCount = 0;
            FileStream fs = null;

            foreach (KeyValuePair<ushort, EquipGrowCfg> pair in m_oMapCfg)
            {
                TableAbstractData pkAbstractData = new TableAbstractData();
                pkAbstractData.m_dwLine = m_oMapKey2Line[pair.Key];
                pkAbstractData.m_dwIndex = wTableIndex;

                // Chunks hold bare key/config pairs with no count header; the reader takes each
                // chunk's count from the abstract.
                oStream.Marshal(pair.Key);
                oStream.Marshal(pair.Value);

                pkTableAbstract.m_oMapKey2TableAbstractData[pair.Key] = pkAbstractData;

                dwTableCount++;

                // Rewritten on every record, so it ends holding that chunk's final size.
                pkTableAbstract.m_oMapFileIndex2Count[wTableIndex] = dwTableCount;

                if (dwTableCount == dwCountPerFile)
                {
                    // 写入文件
                    fs = new FileStream(m_strRealFileName + wTableIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(oStream.Data(), 0, (int)oStream.Size());
                    fs.Flush();
                    fs.Close();
                    oStream.Clear();

                    dwTableCount = 0;
                    wTableIndex++;
                }
            }

            // Writes the last, partly filled chunk when the record count is not a multiple of the
            // chunk size.
            if (oStream.Size() > 0)
            {
                fs = new FileStream(m_strRealFileName + wTableIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(oStream.Data(), 0, (int)oStream.Size());
                fs.Flush();
                fs.Close();
                oStream.Clear();
            }

            // Abstract layout: compact count, key/TableAbstractData pairs, compact count,
            // index/count pairs; _RealLoadTableAbstract reads it in this order.
            oStream.PushBackCompactUint32((uint)pkTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<ushort, TableAbstractData> pair in pkTableAbstract.m_oMapKey2TableAbstractData)
            {
                oStream.Marshal(pair.Key);
                oStream.Marshal(pair.Value);
            }
            oStream.PushBackCompactUint32((uint)pkTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> pair in pkTableAbstract.m_oMapFileIndex2Count)
            {
                oStream.Marshal(pair.Key);
                oStream.Marshal(pair.Value);
            }

            fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oStream.Data(), 0, (int)oStream.Size());
            fs.Flush();
            fs.Close();
        }
		
		return true;
	}

	/// <summary>
	/// Checks the cache first. Text or single-file mode loads everything; multi-file mode reads the
	/// abstract, then only the chunk listed for this key.
	/// </summary>
	public EquipGrowCfg GetEquipGrowCfg(System.UInt16 key)
	{
		EquipGrowCfg pkData = null;
		if( m_oMapCfg.TryGetValue(key, out pkData) && pkData != null )
		{
			return pkData;
		}

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractData pkAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pkAbstractData))
            {
                return null;
            }
            // The result is not checked; if the chunk read fails, the key stays absent and null is
            // returned below.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)pkAbstractData.m_dwIndex);
        }
        
        pkData = null;
        m_oMapCfg.TryGetValue(key, out pkData);

        return pkData;
	}

    /// <summary>
    /// Looks only in the map and never starts a load, so the text parse can use it while loading is
    /// still in progress.
    /// </summary>
    private EquipGrowCfg _GetEquipGrowCfg(System.UInt16 key)
    {
        EquipGrowCfg pkData = null;
        if (!m_oMapCfg.TryGetValue(key, out pkData))
        {
            return null;
        }
        return pkData;
    }

	/// <summary>
	/// Returns the live map, not a copy; in multi-file mode RealLoad reads every chunk.
	/// </summary>
	public SortedDictionary<System.UInt16, EquipGrowCfg> GetAllEquipGrowCfg()
	{
		if( !m_bRealLoad && !RealLoad() )
			return null;
		return m_oMapCfg;
	}

	/// <summary>
	/// Returns 0 for an unknown key or a failed load; text lines start at 3, so 0 never names a
	/// real row.
	/// </summary>
	public System.UInt32 GetLineByKey(System.UInt16 key)
	{
        if (FileCount == 1 || m_bIsTabFile)
        {
		    if( !m_bRealLoad && !RealLoad() )
			    return 0;
        }
        else
        {
            // The abstract alone fills the line maps, so no chunk is read here.
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }
        UInt32 dwLine = 0;
		if( !m_oMapKey2Line.TryGetValue(key, out dwLine) )
		{
			return 0;
		}
		return dwLine;
	}

	/// <summary>
	/// In multi-file mode this counts keys listed in the abstract, even before their chunks are
	/// loaded.
	/// </summary>
	public UInt32 GetCount()
	{
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }
        return (UInt32)m_oMapKey2Line.Count;
	}

	/// <summary>
	/// key is 0 whenever false is returned.
	/// </summary>
	public System.Boolean GetKeyByLine(UInt32 dwLine,out System.UInt16 key)
	{
        key = 0;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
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
	/// Keyed by line number, so iteration follows source row order rather than key order.
	/// </summary>
	public SortedDictionary<UInt32, EquipGrowCfg> GetAllTableCfgSortByLine()
	{
		if( !m_bRealLoad && !RealLoad() )
			return null;

		SortedDictionary<UInt32, EquipGrowCfg> pkMapRet = new SortedDictionary<uint, EquipGrowCfg>();

		foreach(KeyValuePair<UInt32, System.UInt16> _item in m_oMapLine2Key)
		{
			EquipGrowCfg pkData = GetEquipGrowCfg(_item.Value);
			if( pkData != null )
			{
				pkMapRet.Add(_item.Key, pkData);
			}
		}
		return pkMapRet;
	}

	public System.Boolean HasRealLoad
	{
		get { return m_bRealLoad; }
	}

	public System.String GetFileName()
	{
		return m_strFileName;
	}

    /// <summary>
    /// Null until a load or abstract read succeeds.
    /// </summary>
    public System.String GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Needs the abstract already loaded; reads one chunk at most once, guarded by the loaded
    /// flags.
    /// </summary>
    private System.Boolean _ReadLoadByFileIndex(
        System.String strFilePath,
        System.UInt16 wFileIndex)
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
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded)
            && bLoaded)
        {
            return true;
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An index missing from the count map, or listed with count 0, is flagged loaded without
        // touching the file system.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("EquipGrowTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream kBuf = new COctetsStream();
        // "equip.txt.bytes" with index 2 reads "equip.txt2.bytes"; a path without ".txt." is used
        // unchanged.
        string strReadFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strReadFilePath, kBuf))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("EquipGrowTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (uint i = 0; i < dwCount; ++i)
            {
                System.UInt16 key = 0;
                EquipGrowCfg pkData = new EquipGrowCfg();

                kBuf.UnMarshal(ref key);
                kBuf.UnMarshal(pkData);

                // Add throws on a key already in the map; that is caught below as an unmarshal
                // error, leaves the chunk flagged unloaded, and keeps any entries added before it.
                m_oMapCfg.Add(key, pkData);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipGrowTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    //索引文件的概念
    private System.Boolean _RealLoadTableAbstract(System.String strFilePath)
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

        if (strFilePath == System.String.Empty)
        {
            return false;
        }

        EquipGrowTableAbstract pkTable = new EquipGrowTableAbstract();

        // 读取原始数据
        OBBENOR.CLogProcessor.Instance().LOG_INF("EquipGrowTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream kBuf = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, kBuf))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipGrowTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwCount = 0;
            kBuf.PopFrontCompactUint32(ref dwCount);

            for (uint i = 0; i < dwCount; ++i)
            {
                System.UInt16 key = 0;
                TableAbstractData pkData = new TableAbstractData();

                kBuf.UnMarshal(ref key);
                kBuf.UnMarshal(pkData);

                pkTable.m_oMapKey2TableAbstractData.Add(key, pkData);
            }

            kBuf.PopFrontCompactUint32(ref dwCount);

            for (uint i = 0; i < dwCount; ++i)
            {
                System.UInt16 key = 0;
                UInt32 val = 0;


                kBuf.UnMarshal(ref key);
                kBuf.UnMarshal(ref val);

                pkTable.m_oMapFileIndex2Count.Add(key, val);
                bool bLoaded = false;
                pkTable.m_oMapFileIndex2Loaded.Add(key, bLoaded);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("EquipGrowTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after the whole file parses, so a failed read leaves it null and a later
        // call can retry.
        m_oTableAbstract = pkTable;

        foreach (KeyValuePair<UInt16, TableAbstractData> pair in
            m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            // Fills the line maps from the abstract so line and count lookups work without loading
            // any chunk.
            m_oMapKey2Line[pair.Key] = pair.Value.m_dwLine;
            m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
        }

        return true;
    }

    public EquipGrowTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    public Boolean Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }

    /// <summary>
    /// Per-chunk loaded flags, per-chunk record counts, and each key's line and chunk index. The
    /// loaded flags are never written to disk; the reader starts them all as false.
    /// </summary>
    public class EquipGrowTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }
}
