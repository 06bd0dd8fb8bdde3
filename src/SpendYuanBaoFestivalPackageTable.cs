/*
 * Loads a table that maps each uint SpendYuanBao key to a config holding a DropID, from either a
 * tab-separated text file or prebuilt binary files, and keeps three sorted maps: key to source
 * line, line to key, and key to config. Load stores the manager, reader, file name and format, and
 * may call RealLoad right away. RealLoad tries the plain file name first, then the same name with
 * the manager's suffix inserted. CreateOctetsFile turns a loaded text table into one binary file,
 * or into numbered chunk files plus an index file when the static FileCount is above 1. In that
 * multi-file binary mode, the index maps each key to its chunk, and
 * GetSpendYuanBaoFestivalPackageCfg reads only the chunk that holds the requested key.
 */
using OBBENOR;
using System;
using System.Collections.Generic;

/// <summary>
/// Parsing runs once per instance: m_bRealLoad blocks a second parse, and m_oTableAbstract stays
/// null until an index file has been decoded.
/// </summary>
public class SpendYuanBaoFestivalPackageTable
{
    /// <summary>
    /// 表管理对象
    /// </summary>
    private CTableMgr m_oTableMgr;

    /// <summary>
    /// 表配置文件名
    /// </summary>
    private string m_strFileName;

    /// <summary>
    /// 实际表配置文件名
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// 是否已经读取过了
    /// </summary>
    private bool m_bRealLoad;

    /// <summary>
    /// 是否TXT格式
    /// </summary>
    private bool m_bIsTabFile;

    /// <summary>
    /// 文件读取器
    /// </summary>
    private IFileReader m_pFileReader;

    /// <summary>
    /// 表索引
    /// </summary>
	private SpendYuanBaoFestivalPackageTableAbstract m_oTableAbstract;

    /// <summary>
    /// 索引kv对
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapKey2Line;

    /// <summary>
    /// 索引kv对
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapLine2Key;

    /// <summary>
    /// Key的索引
    /// </summary>
    private SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg> m_oMapCfg;

    /// <summary>
    /// 多文件读取
    /// </summary>
    public static uint FileCount = 1;

    /// <summary>
    /// 构造函数
    /// </summary>
    public SpendYuanBaoFestivalPackageTable()
    {
        // The maps are created once and then filled by loading; _RealLoad clears only m_oMapCfg,
        // so the two line maps keep whatever earlier reads put in them.
        m_oMapKey2Line = new SortedDictionary<uint, uint>();
        m_oMapLine2Key = new SortedDictionary<uint, uint>();
        m_oMapCfg = new SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg>();
    }

    /// <summary>
    /// 先尝试读取表索引，如果是通过表索引读取的表格，则返回true，否则返回false。
    /// </summary>
    /// <returns></returns>
    private bool _LoadTableAbstract()
    {
        // Skips only when both an index and a resolved file name are present. Otherwise it tries
        // the plain name, then the suffixed name. _RealLoadTableAbstract returns false at once
        // when FileCount is 1 or the input is text, unless an index already exists.
        if (m_oTableAbstract != null && m_strRealFileName != null)
            return true;
        
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Builds the suffixed name. With suffix S, "Table.txt.bytes" has "bytes" after its last
        // dot, so pos moves back to the dot before "txt", giving "Table_S.txt.bytes". "Table.txt"
        // gives "Table_S.txt", and "Table" gives "Table_S".
        string strTableFileNameSuffix = string.Empty;
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                    pos = pos2;
            }

            strTableFileNameSuffix = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strTableFileNameSuffix = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strTableFileNameSuffix))
        {
            m_strRealFileName = strTableFileNameSuffix;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 加载表格cfg
    /// </summary>
    /// <returns></returns>
    public bool RealLoad()
    {
        
        // 先尝试直接加载
        if (_RealLoad(m_strFileName))
        {
            // Records the name that worked, because CreateOctetsFile writes its output next to it
            // and the chunk reader derives chunk paths from it.
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Uses the same naming rule as _LoadTableAbstract: the suffix goes before ".txt.bytes" or
        // before the last extension.
        string strTableFileNameSuffix = string.Empty;
        
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                    pos = pos2;
            }

            strTableFileNameSuffix = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strTableFileNameSuffix = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strTableFileNameSuffix))
        {
            m_strRealFileName = strTableFileNameSuffix;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 加载表格cfg
    /// </summary>
    /// <returns></returns>
    public bool _RealLoad(string strFileName)
    {
        //已经读取过则直接返回
        if (m_bRealLoad)
            return true;

        // An empty name fails before any map is touched.
        if (strFileName == string.Empty)
            return false;

        //加载cfg
        m_oMapCfg.Clear();
        // m_oMapCfg has just been cleared, so every chunk is marked unloaded again. The keys are
        // copied into a list first, because assigning values while enumerating the dictionary's
        // Keys would invalidate the enumerator.
        if (m_oTableAbstract != null)
        {
            foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
        }

        CLogProcessor.Instance().LOG_INF("SpendYuanBaoFestivalPackageTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            // The single binary file holds Key2Line, Line2Key and Cfg in that order. This order
            // must match the order in which CreateOctetsFile marshals them.
            if (FileCount == 1)
            {
                COctetsStream rStream = new COctetsStream();
                if (false == m_pFileReader.ReadOctetsFile(strFileName, rStream))
                {
                    CLogProcessor.Instance().LOG_INF("SpendYuanBaoFestivalPackageTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    rStream.UnMarshal(m_oMapKey2Line);
                    rStream.UnMarshal(m_oMapLine2Key);
                    rStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Multi-file mode reads the index from strFileName, then every chunk that the
                // index lists. The chunk numbers are the keys of m_oMapFileIndex2Count.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (ushort dwFileIndex in m_oTableAbstract.m_oMapFileIndex2Count.Keys)
                {
                    if (!_ReadLoadByFileIndex(strFileName, dwFileIndex))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, dwFileIndex);
                        return false;
                    }
                }
            }

            // The loaded flag is set only after every chunk has been read.
            m_bRealLoad = true;
            return true;
        }

        // Null or empty text counts as a failed load.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("SpendYuanBaoFestivalPackageTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile oReader = new TxtTabFile(false);
        if (false == oReader.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

		// Holds the key of the previous row, so a row that adds no new key is folded into the
		// entry before it.
		uint dwLastKey = 0;
        for (int dwLine = 0; dwLine < oReader.GetRowCount(); ++dwLine)
        {
			string KeyValue;
            // KeyValue is the raw column text and is used to detect a blank key; Key below is the
            // parsed number, which defaults to 0.
            oReader.GetUtf16StringWithoutEmpty(dwLine, "SpendYuanBao", string.Empty, out KeyValue);	//必填字段检查
			
			//获取基本key及部分基本属性
			uint Key = 0;
			oReader.GetUInt32(dwLine, "SpendYuanBao", 0, out Key);
        

            //判断空行是否结束
            if (KeyValue == string.Empty && dwLine == 0)
            {
                CLogProcessor.Instance().LOG_INF("SpendYuanBaoFestivalPackageTable::Load, Column name 'SpendYuanBao' is empty in Row {0}!", dwLine + 3);
                m_bRealLoad = true;
                return true;
            }

			SpendYuanBaoFestivalPackageCfg oCfg = null;
	
	        //判断KeyID是否重复
			if(KeyValue != string.Empty && dwLastKey != Key || dwLine == 0)
            {
				// A duplicate key fails the whole load and leaves m_bRealLoad false.
				if (_GetSpendYuanBaoFestivalPackageCfg(Key) != null)
				{
                    //dwLine+3 = vim's line
					CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::Load, Error in line {0}, Key '{1}' already exists!", dwLine + 3, Key);
					return false;
				}

				oCfg = new SpendYuanBaoFestivalPackageCfg();
                oCfg.m_dwSpendYuanBao = Key;
				oReader.GetUInt32(dwLine, "DropID", 0, out oCfg.m_dwDropID);
				// Line numbers are stored with the +3 offset in both maps, so GetLineByKey returns
				// 3 or more for any parsed row and never 0.
				m_oMapCfg[oCfg.m_dwSpendYuanBao] = oCfg;

				//添加索引
				m_oMapKey2Line[oCfg.m_dwSpendYuanBao] = (uint)(dwLine + 3);
				m_oMapLine2Key[(uint)(dwLine + 3)] = oCfg.m_dwSpendYuanBao;
			}
			else
			{
				// A continuation row reuses the previous key.
				Key = dwLastKey;
			}
			
            //加载cfg
			oCfg = _GetSpendYuanBaoFestivalPackageCfg(Key);
            dwLastKey = oCfg.m_dwSpendYuanBao;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
	/// 执行加载
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // FileCount is static, so it is shared by every instance. When bRealLoad is false, parsing
        // is deferred until a getter or CreateOctetsFile calls RealLoad.
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
            return RealLoad();

        return true;
    }

    /// <summary>
	/// 创建二进制数据文件
	/// </summary>
	public bool CreateOctetsFile()
    {
        // Only a table loaded from text is converted to binary.
        if (!m_bIsTabFile)
            return false; // 只有文本才需要构建二进制文件

        if (!m_bRealLoad && !RealLoad())
            return false;

        // The single-file output is m_strRealFileName plus ".bytes", so "Table.txt" becomes
        // "Table.txt.bytes".
        if (FileCount == 1)
        {
            COctetsStream wStream = new COctetsStream();
            wStream.Marshal(m_oMapKey2Line);
            wStream.Marshal(m_oMapLine2Key);
            wStream.Marshal(m_oMapCfg);

            System.IO.FileStream FileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            FileStream.Write(wStream.Data(), 0, (int)wStream.Size());
            FileStream.Flush();
            FileStream.Close();
        }
        else
        {
			SpendYuanBaoFestivalPackageTableAbstract oTableAbstract = new SpendYuanBaoFestivalPackageTableAbstract();

        	uint dwCountPerFile = 0;
			// Ceiling division. With 10 entries and a FileCount of 3, 10 % 3 is 1, so 3 + 1 = 4
			// entries per file, giving chunks of 4, 4 and 2. With 2 entries, the result is 1 per
			// file, so only 2 chunks are written.
			if (m_oMapCfg.Count % FileCount == 0)
			{
				dwCountPerFile = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
			}
            
            COctetsStream dwContent = new COctetsStream();
			
			// Chunk numbers start at 1, because _ReadLoadByFileIndex rejects 0.
			ushort wFileIndex = 1;
			uint dwTempCount = 0;
            System.IO.FileStream FileStream = null;

			// Entries come out in ascending key order. Each chunk is a run of key/config pairs
			// with no count header; the count is stored in the index instead.
			foreach (var pair in m_oMapCfg)
            {
                dwContent.Marshal(pair.Key);
				dwContent.Marshal(pair.Value);

				TableAbstractData oData = new TableAbstractData();
				oData.m_dwLine = m_oMapKey2Line[pair.Key];
				oData.m_dwIndex = wFileIndex;//文件索引
				oTableAbstract.m_oMapKey2TableAbstractData[pair.Key] = oData;
				
				dwTempCount ++;
				// The running count overwrites the previous value, so the index ends up with the
				// final size of each chunk.
				oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwTempCount;
				
				if(dwTempCount == dwCountPerFile)
				{
					// "Table.txt" plus "1" plus ".bytes" gives "Table.txt1.bytes".
					// _ReadLoadByFileIndex rebuilds this name by replacing ".txt." with ".txt1."
					// in "Table.txt.bytes".
					FileStream = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			        FileStream.Write(dwContent.Data(), 0, (int)dwContent.Size());
			        FileStream.Flush();
			        FileStream.Close();
					
					dwContent.Clear();
					dwTempCount = 0;
                    wFileIndex ++;
				}
            }

            // Writes the last, partly filled chunk under the current chunk number.
            if (dwContent.Size() > 0)
			{
				FileStream = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
		        FileStream.Write(dwContent.Data(), 0, (int)dwContent.Size());
		        FileStream.Flush();
                FileStream.Close();
			
				dwContent.Clear();
			}

			// dwContent is empty again at this point, cleared after the last chunk. The index
			// layout is a compact count followed by key/TableAbstractData pairs, then a compact
			// count followed by chunk-number/count pairs, exactly as _RealLoadTableAbstract reads
			// it.
			dwContent.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var pair in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                dwContent.Marshal(pair.Key);
                dwContent.Marshal(pair.Value);
            }
			
			dwContent.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var pair in oTableAbstract.m_oMapFileIndex2Count)
            {
                dwContent.Marshal(pair.Key);
                dwContent.Marshal(pair.Value);
            }

            // The index file takes the name a single-file build would have used.
            FileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
		    FileStream.Write(dwContent.Data(), 0, (int)dwContent.Size());
		    FileStream.Flush();
		    FileStream.Close();
        }

        return true;
    }

    /// <summary>
	/// 得到配置
	/// </summary>
	/// <param name="key"></param>
    /// <returns></returns>
    public SpendYuanBaoFestivalPackageCfg GetSpendYuanBaoFestivalPackageCfg(uint key)
    {
        SpendYuanBaoFestivalPackageCfg oCfg = null;
        // A key already in memory is returned without any file access.
        if (m_oMapCfg.TryGetValue(key, out oCfg) && oCfg != null)
            return oCfg;

        // In single-file or text mode, the whole table is loaded once. If the key is still missing
        // after that, the final lookup returns null.
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return null;
        }
        else
        {
 			// In multi-file binary mode, the index is loaded, then only the chunk that holds the
 			// key. A key that is absent from the index gives null without reading any chunk.
 			if (!_LoadTableAbstract())
                return null;

            TableAbstractData oTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
                return null;
            // The chunk read's result is not checked; the lookup below decides the return value.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
		}

		oCfg = null;
		m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }
    
    /// <summary>
	/// 得到配置,不触发读物文件操作
	/// </summary>
	/// <param name="key"></param>
    /// <returns></returns>
    private SpendYuanBaoFestivalPackageCfg _GetSpendYuanBaoFestivalPackageCfg(uint key)
    {
        // Never triggers loading, so text parsing can use it to detect duplicate keys.
        SpendYuanBaoFestivalPackageCfg oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
            return null;

        return oCfg;
    }

    /// <summary>
    /// 获得所有的配置
    /// </summary>
    public SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg> GetAllSpendYuanBaoFestivalPackageCfg()
    {
        // In multi-file binary mode, RealLoad clears any chunks loaded one by one and then reads
        // all of them.
        if (!m_bRealLoad && !RealLoad())
            return null;

        return m_oMapCfg;
    }

    /// <summary>
    /// 通过Key得到Line
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public uint GetLineByKey(uint key)
    {
		// In multi-file binary mode, the line maps are filled from the index, so no chunk has to
		// be read. The method returns 0 for an unknown key or a failed load.
		if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
        }
        else if (!_LoadTableAbstract())
            return 0;

        uint dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
            return 0;

        return dwLine;
    }

    /// <summary>
    /// 得到数量
    /// </summary>
    /// <returns></returns>
    public uint GetCount()
    {
		if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return 0;
        }
        else if (!_LoadTableAbstract())
            return 0;
		
        // Counts Key2Line rather than the loaded configs, so in multi-file mode it reports every
        // key in the index even when few chunks are in memory.
        return (uint)m_oMapKey2Line.Count;
    }
    
    /// <summary>
    /// 根据行返回key
    /// </summary>
    /// <param name="dwLine"></param>
    /// <returns></returns>
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        // key is 0 whenever the method returns false.
        key = 0;
		if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
                return false;
        }
        else if (!_LoadTableAbstract())
            return false;
			
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
            return false;

        return true;
    }

    /// <summary>
    /// 获得按行排序的所有行信息
    /// </summary>
    public SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg> GetAllTableCfgSortByLine()
    {
        // The result is keyed by line, so entries follow file order. It goes through the public
        // getter, so a missing config is skipped rather than stored as null.
        if (!m_bRealLoad && !RealLoad())
            return null;
        SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg> dictCfg = new SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg>();
        foreach (var pair in m_oMapLine2Key)
        {
            SpendYuanBaoFestivalPackageCfg oCfg = GetSpendYuanBaoFestivalPackageCfg(pair.Value);
            if (oCfg != null)
                dictCfg.Add(pair.Key, oCfg);
        }
        return dictCfg;
    }

    /// <summary>
    /// 是否解析过配置文件了
    /// </summary>
    public bool HasRealLoad
    {
        // Becomes true only after a full load; reading single chunks does not set it.
        get { return m_bRealLoad; }
    }
    
    /// <summary>
    /// 返回配置文件路径
    /// </summary>
    /// <returns></returns>
    public string GetFileName()
    {
        return m_strFileName;
    }

    /// <summary>
    /// 返回配置文件路径
    /// </summary>
    /// <returns></returns>
    public string GetRealFileName()
    {
        // Null until RealLoad or _LoadTableAbstract succeeds.
        return m_strRealFileName;
    }

    #region 按索引读取

    /// <summary>
    /// 按文件索引加载表格Cfg
    /// </summary>
    /// <param name="strFilePath"></param>
    /// <param name="wFileIndex"></param>
    /// <returns></returns>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // Chunk numbers start at 1.
        if (wFileIndex == 0)
            return false;

        if (m_oTableAbstract == null)
            return false;

        bool bLoaded = false;
        // The loaded flag keeps a chunk from being read twice, which would make the Add below
        // throw on keys already present.
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
            return true; // 如果已经加载了，就不重复加载了

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A chunk with a count of 0, or one unknown to the index, is marked loaded without reading
        // any file.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;	//这个文件是个空文件，里面没有数据
        }

        CLogProcessor.Instance().LOG_INF("SpendYuanBaoFestivalPackageTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream rStream = new COctetsStream();
        // For "Table.txt.bytes" and chunk 2, this becomes "Table.txt2.bytes".
        string strFileNewPath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + "."); 
        if (!m_pFileReader.ReadOctetsFile(strFileNewPath, rStream))
        {
            CLogProcessor.Instance().LOG_INF("SpendYuanBaoFestivalPackageTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath,wFileIndex);
            return false;
        }

        try
        {
			// Reads exactly the count recorded in the index, since a chunk file has no count of
			// its own.
			for (uint dwIndex = 0; dwIndex < dwCount; dwIndex++)
			{
				uint Key = 0;
				SpendYuanBaoFestivalPackageCfg PackageCfg = new SpendYuanBaoFestivalPackageCfg();
				rStream.UnMarshal(ref Key);
				rStream.UnMarshal(PackageCfg);
                // Add throws on a key that is already present; the catch below reports this as a
                // decode failure.
                m_oMapCfg.Add(Key, PackageCfg);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // The chunk is marked loaded only after all of its entries have been read.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// 读取表索引
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // 已经读取过了
        if (m_oTableAbstract != null)
            return true;

        // 这是个不区分行的表格
        if (FileCount == 1)
            return false;

        // 如果是TXT格式的 也不需要索引
        if (m_bIsTabFile)
            return false;

        // An empty path fails before any read.
        if (strFilePath == string.Empty)
            return false;

        // The index is built in a local variable and assigned only after it has been fully
        // decoded, so a failed read leaves m_oTableAbstract null and can be retried.
        SpendYuanBaoFestivalPackageTableAbstract oTableAbstract = new SpendYuanBaoFestivalPackageTableAbstract();

        //加载表索引
        CLogProcessor.Instance().LOG_INF("SpendYuanBaoFestivalPackageTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream rStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, rStream))
        {
            CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwAbstractDataCount = 0;
            // The first count gives the number of key/TableAbstractData pairs that follow.
            rStream.PopFrontCompactUint32(ref dwAbstractDataCount);
            for (uint dwIndex = 0; dwIndex < dwAbstractDataCount; dwIndex++)
            {
                uint dwKey = 0;
                TableAbstractData oAbstractData = new TableAbstractData();
                rStream.UnMarshal(ref dwKey);
                rStream.UnMarshal(oAbstractData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(dwKey, oAbstractData);
            }

            // The same variable is reused for the second count, the number of chunk entries.
            rStream.PopFrontCompactUint32(ref dwAbstractDataCount);
            for (uint dwIndex = 0; dwIndex < dwAbstractDataCount; dwIndex++)
            {
                ushort dwFileIndex = 0;
                uint dwCount = 0;
                rStream.UnMarshal(ref dwFileIndex);
                rStream.UnMarshal(ref dwCount);
                oTableAbstract.m_oMapFileIndex2Count.Add(dwFileIndex, dwCount);
                // Every chunk listed in the index starts out unloaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(dwFileIndex, false); // 还没有加载过
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SpendYuanBaoFestivalPackageTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // The line maps are rebuilt from the index, so line and count queries work without reading
        // any chunk.
        m_oTableAbstract = oTableAbstract;
        foreach (var pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[pair.Key] = pair.Value.m_dwLine;
            m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
        }

        return true;
    }

	/// <summary>
	/// Null until an index file has been decoded.
	/// </summary>
	public SpendYuanBaoFestivalPackageTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}
    #endregion

    #region Check

    /// <summary>
    /// 将配置档相互有交叉的地方先行检查
    /// </summary>
    public bool Check()
    {
        // Always reports success.
        return true;
    }
    #endregion

    #region KeyOffsetLine

	/// <summary>
	/// SpendYuanBaoFestivalPackage表格的索引文件
	/// </summary>
	public class SpendYuanBaoFestivalPackageTableAbstract
	{
		/// <summary>
		/// FileIndex2Loaded
		/// </summary>
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();

		/// <summary>
		/// FileIndex2Count
		/// </summary>
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();

		/// <summary>
		/// Key2TableAbstractData
		/// </summary>
		public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
	}
    #endregion
}
