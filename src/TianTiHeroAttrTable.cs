/*
 * Loads hero attribute config rows keyed by a 16-bit ID, either from a tab-separated text file or
 * from binary files, and can export the text form to binary. Load only records the manager, reader
 * and file name, unless told to load at once; otherwise each accessor calls RealLoad on first use,
 * which tries the plain name and then a name carrying the manager's suffix. When the static
 * FileCount is above one, records are split across numbered binary files plus an abstract file
 * mapping each key to its line and file index, so GetTianTiHeroAttrCfg can read only the file that
 * holds a key. m_oMapCfg, m_oMapKey2Line and m_oMapLine2Key are shared by every path, and
 * m_bRealLoad marks a completed full load.
 */
using System.Collections.Generic;
using System.IO;
using OBBENOR;

#pragma warning disable 0162
#pragma warning disable 0219
#pragma warning disable 0414
// Generate Id:b456c218-f1e3-45b5-a622-a14a0e69e77b
public class TianTiHeroAttrTable
{
    /// <summary>
    /// Index of a split export: which numbered files exist, how many records each holds, whether
    /// each has been read yet, and the line and file index of every key.
    /// </summary>
    public class TianTiHeroAttrTableAbstract
    {
		public SortedDictionary<ushort, bool>			m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint>			m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort,TableAbstractData>();
    }
    
    private CTableMgr                   m_oTableMgr                 = null;
    private string                      m_strFileName               = string.Empty;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed variant; CreateOctetsFile
    /// uses it as the base of every output file name.
    /// </summary>
    private string                      m_strRealFileName			= string.Empty;
    /// <summary>
    /// Set once a full load succeeds, including a text file with no rows; _RealLoad returns true at
    /// once while it is set.
    /// </summary>
    private bool                        m_bRealLoad			        = false;
    private bool                        m_bIsTabFile                = false;
    private IFileReader                 m_pFileReader               = null;

    // 文件的个数
    public static uint                  FileCount = 1;
    
    /// <summary>
    /// Stays null until _RealLoadTableAbstract reads an abstract file, which happens only for
    /// binary sources with FileCount above one.
    /// </summary>
    private TianTiHeroAttrTableAbstract m_oTableAbstract			= null;
    
    /// <summary>
    /// The key-to-line and line-to-key maps are inverses; in split mode both are filled from the
    /// abstract alone, before any record file is read.
    /// </summary>
    private SortedDictionary<ushort, uint> m_oMapKey2Line          = new SortedDictionary<ushort, uint>();
	private SortedDictionary<uint, ushort> m_oMapLine2Key          = new SortedDictionary<uint, ushort>();
	private SortedDictionary<ushort, TianTiHeroAttrCfg> m_oMapCfg   = new SortedDictionary<ushort, TianTiHeroAttrCfg>();
    //******************************************************
    bool _LoadTableAbstract()
    {
        // Once an abstract is held there is nothing to redo.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        // 主路径加载表抽象
		if (_RealLoadTableAbstract(m_strFileName))
        {
			m_strRealFileName = m_strFileName;
            return true;
        }
        
		// Builds the fallback name by putting '_' and the manager suffix before the extension; a
		// trailing 'bytes' extension is stepped over, so 'hero.txt.bytes' with suffix 'en' becomes
		// 'hero_en.txt.bytes', while 'hero' becomes 'hero_en'.
		string strSuffixFileName = string.Empty;
		int nDotIndex = m_strFileName.LastIndexOf('.');
		if (nDotIndex >= 0)
		{
			if (m_strFileName.Substring(nDotIndex+1) == "bytes")
			{
				int nLastDotIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
				if (nLastDotIndex >= 0)
				{
					nDotIndex = nLastDotIndex;
				}
			}
			strSuffixFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
		}
		else
		{
			strSuffixFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
        
		if (_RealLoadTableAbstract(strSuffixFileName))
        {
			m_strRealFileName = strSuffixFileName;
            return true;
        }
        
        return false;
    }
	/// <summary>
	/// Tries a full load under the plain name and then under a suffixed name built the same way as
	/// in _LoadTableAbstract, keeping whichever worked as the real file name; false if both fail.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strSuffixFileName = string.Empty;
		int nDotIndex = m_strFileName.LastIndexOf('.');
		if (nDotIndex >= 0)
		{
			if (m_strFileName.Substring(nDotIndex+1) == "bytes")
			{
				int nLastDotIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
				if (nLastDotIndex >= 0)
				{
					nDotIndex = nLastDotIndex;
				}
			}
			strSuffixFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
		}
		else
		{
			strSuffixFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		if (_RealLoad(strSuffixFileName))
		{
			m_strRealFileName = strSuffixFileName;
			return true;
		}
		
		return false;
	}
	/// <summary>
	/// Full load from one file name: single binary input unmarshals all three maps at once, split
	/// binary input reads the abstract and then every numbered file it lists, and text input is
	/// parsed row by row.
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
		
		//------------------
		m_oMapCfg.Clear();
		// The config map and the per-file loaded flags are reset first, so a split load rereads
		// every numbered file into an empty map.
		if (m_oTableAbstract != null)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}
		
		// 日志
		CLogProcessor.Instance().LOG_INF("TianTiHeroAttrTable::Load, Begin Load file '{0}'", strFileName);
		
		// 文本文件
		if (!m_bIsTabFile)
		{
			// Single binary file: the maps are read in the order CreateOctetsFile marshals them,
			// key-to-line, line-to-key, then configs; any unmarshal exception fails the load.
			if (FileCount == 1)
			{
				// 流数据
				COctetsStream oStream = new COctetsStream();
				
				// 读取内容
				if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
				{
					// 日志
					CLogProcessor.Instance().LOG_INF("TianTiHeroAttrTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				
				//------------------
				try
				{
					// 解析
					oStream.UnMarshal(m_oMapKey2Line);
					oStream.UnMarshal(m_oMapLine2Key);
					oStream.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception)
				{
					// 日志
					CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				if (!_RealLoadTableAbstract(strFileName))
				{
					// 日志
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				
				// Reads each numbered file listed in the abstract; one failure aborts the whole
				// load and leaves m_bRealLoad false.
				foreach(var item in m_oTableAbstract.m_oMapFileIndex2Count)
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
		
		// 读取内容
		string strContent = m_pFileReader.ReadFile(strFileName);
		if (strContent == null || strContent.Equals(string.Empty))
		{
			// 日志
			CLogProcessor.Instance().LOG_INF("TianTiHeroAttrTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		//------------------
		// 解析
		TxtTabFile oTabFile = new TxtTabFile(false);
		if (!oTabFile.LoadContent(strContent))
		{
			// 日志
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Holds the previous row's key, so rows with an empty ID extend the record above instead
		// of starting a new one.
		ushort wPreKey = 0;
		for (int i = 0; i < oTabFile.GetRowCount(); i++)
		{
			// 检查主键格式
			string strColID = string.Empty;
			oTabFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strColID);
			
			// 默认值
			ushort key = 0;
			oTabFile.GetUInt16(i, "ID", (ushort)0, out key);
			
			// 检查行末尾
			if (strColID == string.Empty && i == 0)
			{
				// 日志
				CLogProcessor.Instance().LOG_INF("TianTiHeroAttrTable::Load, Column name 'ID' is empty in Row {0}!", i+3);
				m_bRealLoad = true; // 修改原因：当无记录数据加载时不会再去读
				return true;
			}
			
			// key相同的不同行，合并行
			TianTiHeroAttrCfg oTianTiHeroAttrCfg = null;
			// A new record starts on row 0 or on a row whose ID is present and differs from the
			// previous key; IDs 5, empty, 5, 7 give records 5 and 7, with both middle rows folded
			// into 5.
			if ((strColID != string.Empty && wPreKey != key) || i == 0)
			{
				// 检查key是否已经存在
				if (_GetTianTiHeroAttrCfg(key) != null)
				{
					CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::Load, Error in line {0}, Key '{1}' already exists!"
						, i + 3, key);
					return false;
				}
				
				// 创建数据
				oTianTiHeroAttrCfg = new TianTiHeroAttrCfg();
				oTianTiHeroAttrCfg.m_wID = key;
				
				//------------------
				oTabFile.GetUInt16(i, "HeroLevel", (ushort)0, out oTianTiHeroAttrCfg.m_wHeroLevel);
				oTabFile.GetUInt16(i, "KungfuLevel", (ushort)0, out oTianTiHeroAttrCfg.m_wKungfuLevel);
				oTabFile.GetUInt16(i, "SkillLevel", (ushort)0, out oTianTiHeroAttrCfg.m_wSkillLevel);
				oTabFile.GetUInt16(i, "EquipLevel", (ushort)0, out oTianTiHeroAttrCfg.m_wEquipLevel);
				oTabFile.GetInt32(i, "MeridianAir", 0, out oTianTiHeroAttrCfg.m_nMeridianAir);
				oTabFile.GetUInt32(i, "EnchantValue", 0u, out oTianTiHeroAttrCfg.m_dwEnchantValue);
				oTabFile.GetUInt16(i, "HeroStarLevel", (ushort)0, out oTianTiHeroAttrCfg.m_wHeroStarLevel);
				//EQuality
				string strEquipQuality = "";
				// A missing EquipQuality defaults to QUALITY_NONE; text that System.Enum.Parse
				// cannot map onto EQuality aborts the load.
				oTabFile.GetUtf16StringWithoutEmpty(i, "EquipQuality", "QUALITY_NONE", out strEquipQuality);
				try
				{
					oTianTiHeroAttrCfg.m_eEquipQuality = (EQuality)System.Enum.Parse(typeof(EQuality), strEquipQuality);
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::Load, Column name 'EquipQuality' is error in Row {0}!", i+3);
					return false;
				}
				oTabFile.GetUInt16(i, "SublimateLevel", (ushort)0, out oTianTiHeroAttrCfg.m_wSublimateLevel);
				oTabFile.GetUInt16(i, "SuitID", (ushort)0, out oTianTiHeroAttrCfg.m_wSuitID);
				
				//------------------
				m_oMapCfg[oTianTiHeroAttrCfg.m_wID] = oTianTiHeroAttrCfg;
				m_oMapKey2Line[oTianTiHeroAttrCfg.m_wID] = (uint)(i+3);
				m_oMapLine2Key[(uint)(i+3)] = oTianTiHeroAttrCfg.m_wID;
			}
			else
			{
				// 主键复用
				key = wPreKey;
			}
			
			// 读取量表数据
			oTianTiHeroAttrCfg = _GetTianTiHeroAttrCfg(key);


			//------------------
			// 记录前一个key
			wPreKey = oTianTiHeroAttrCfg.m_wID;
		}
		
		m_bRealLoad = true;
		return true;
	}
    //******************************************************
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores the manager, reader, name and format; with bRealLoad false nothing is read
        // and true is returned, leaving the load to the first accessor.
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
    /// Exports to binary only when the source is a tab file, loading it first if needed.
    /// </summary>
    public bool CreateOctetsFile()
    {
        // 只有文本文件才导出二进制文件
        if (!m_bIsTabFile)
        {
            return false;
        }
        
        if (!m_bRealLoad && !RealLoad()) // 加载文本文件
        {
            return false;
        }
        
        // With one file the three maps go to the real name plus '.bytes', so 'hero.txt' gives
        // 'hero.txt.bytes', written in the order _RealLoad reads them back.
        if (FileCount == 1)
        {
			// 流数据
			COctetsStream oStream = new COctetsStream();

			oStream.Marshal(m_oMapKey2Line);
			oStream.Marshal(m_oMapLine2Key);
			oStream.Marshal(m_oMapCfg);

			// 写到文件
			FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fileStream.Write(oStream.Data(), 0, (int)oStream.Size());
			fileStream.Flush();
			fileStream.Close();
        }
        else
        {
            TianTiHeroAttrTableAbstract oTableAbstract = new TianTiHeroAttrTableAbstract();
            
            uint dwCountPerFile = 0;
			// Records per file is the ceiling of count over FileCount: 10 records and FileCount 3
			// give 10/3+1 = 4, so files 1 and 2 hold 4 each and file 3 holds the remaining 2. An
			// empty table gives 0 and writes no numbered file.
			if (m_oMapCfg.Count % FileCount == 0)
            {
				dwCountPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
				dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }
            
            COctetsStream oStream = new COctetsStream();
            
            // Numbered files start at 1, which is why _ReadLoadByFileIndex rejects index 0.
            ushort wFileIndex = 1;
            uint dwCount = 0;
            FileStream oFileStream = null;
            foreach(KeyValuePair<ushort, TianTiHeroAttrCfg> item in m_oMapCfg)
            {
                // 写表抽象数据
                TableAbstractData oTableAbstractData = new TableAbstractData();
                // Each key's line and file index go into the abstract, while only the key and
                // record go into the numbered file's stream.
                oTableAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;
                
                // 插入主键
                oStream.Marshal(item.Key);
                
                // 插入数据
                oStream.Marshal(item.Value);
                
                // 插入映射
                oTableAbstract.m_oMapKey2TableAbstractData[item.Key] = oTableAbstractData;
                
                dwCount += 1;
                // Rewritten on every record, so after the loop it holds each file's final count.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;
                // A full stream is written as real name plus index plus '.bytes', e.g.
                // 'hero.txt1.bytes', then cleared so the next file starts empty.
                if (dwCount == dwCountPerFile)
                {
                    // 当前文件写满数据
                    oFileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes"
                        , FileMode.Create, FileAccess.Write);
                    oFileStream.Write(oStream.Data(), 0, (int)oStream.Size());
                    oFileStream.Flush();
                    oFileStream.Close();
                    
                    oStream.Clear();
                    dwCount = 0;
                    
                    // 开始下个文件写数据
                    wFileIndex += 1;
                    continue;
                }
            }
            
            // 存在剩余数据
            if (oStream.Size() > 0)
            {
				// Records left over when the last file did not fill up go out under the current
				// index.
				oFileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				oFileStream.Write(oStream.Data(), 0, (int)oStream.Size());
				oFileStream.Flush();
				oFileStream.Close();
				
				// Clearing here leaves the stream empty for the abstract written next.
				oStream.Clear();
			}


            
            //-----------------------
            // 导出 表抽象
			oStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            // Abstract layout: a compact count then key and TableAbstractData pairs, followed by a
            // compact count then file index and record count pairs; _RealLoadTableAbstract reads
            // them in this order.
            foreach(KeyValuePair<ushort, TableAbstractData> item in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oStream.Marshal(item.Key);
                oStream.Marshal(item.Value);
            }
			oStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach(KeyValuePair<ushort, uint> item in oTableAbstract.m_oMapFileIndex2Count)
            {
                oStream.Marshal(item.Key);
                oStream.Marshal(item.Value);
            }
            
			// The abstract takes the unnumbered name, real name plus '.bytes'.
			oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			oFileStream.Write(oStream.Data(), 0, (int)oStream.Size());
			oFileStream.Flush();
			oFileStream.Close();
        }
        return true;
    }
    
	#region 获取数据
    /// <summary>
    /// Returns the cached record when present; otherwise a single-file or text table is loaded
    /// whole, while a split table loads its abstract, finds the key's file index and reads only
    /// that file. The key is then looked up again, so one found in no source yields null.
    /// </summary>
    public TianTiHeroAttrCfg GetTianTiHeroAttrCfg(ushort key)
    {
        TianTiHeroAttrCfg oTianTiHeroAttrCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oTianTiHeroAttrCfg) && oTianTiHeroAttrCfg != null)
        {
            return oTianTiHeroAttrCfg;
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
            
            TableAbstractData oTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                return null;
            }
            
			// Success is judged by the lookup below, not by this call's return value.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }

        oTianTiHeroAttrCfg = null;
        m_oMapCfg.TryGetValue(key, out oTianTiHeroAttrCfg);

        return oTianTiHeroAttrCfg;
    }

    // 获取数据
    private TianTiHeroAttrCfg _GetTianTiHeroAttrCfg(ushort key)
    {
        // Plain lookup with no loading, used by the text parser to spot repeated keys and fetch
        // the current record.
        TianTiHeroAttrCfg oTianTiHeroAttrCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oTianTiHeroAttrCfg))
        {
            return null;
        }
        return oTianTiHeroAttrCfg;
    }
    
    // 获取数据
    public SortedDictionary<ushort, TianTiHeroAttrCfg> GetAllTianTiHeroAttrCfg()
    {
        // Forces a full load, which in split mode reads every numbered file, then returns the live
        // map itself.
        if(!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }
    #endregion 获取数据

    #region 额外的接口
    // 获取Table数据行数
    public uint GetLineByKey(ushort key)
    {
        // Split binary tables answer from the abstract alone, since _RealLoadTableAbstract copies
        // every key's line into m_oMapKey2Line.
        if (FileCount == 1 || m_bIsTabFile) // 文件数目为1或者文本文件
        {
            // 需要获取完整表的数据
            if(!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
        }
        else // 文件数目大于1
        {
            // 不需要获取完整表的数据，只需获取表抽象
            if(!_LoadTableAbstract())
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
    
    // 获取Table数据数目
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile) // 文件数目为1或者文本文件
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
        }
        else // 文件数目大于1
        {
            if(!_LoadTableAbstract())
            {
                return 0;
            }
        }
        
		// Counts the line map, which in split mode comes from the abstract, so no record file
		// needs loading.
		return (uint)m_oMapKey2Line.Count;
    }
	
	public bool GetKeyByLine(uint dwLine, out ushort key)
	{
		// key stays 0 whenever false is returned.
		key = 0;
		
        if (FileCount == 1 || m_bIsTabFile) // 文件数目为1或者文本文件
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return false;
            }
        }
        else // 文件数目大于1
        {
            if(!_LoadTableAbstract())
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
	
	#region 额外的数据接口
    // 获取TianTiHeroAttrCfg 按表格顺序全部数据
    public SortedDictionary<uint, TianTiHeroAttrCfg> GetAllTableCfgSortByLine()
    {
        // The full load comes first, so each GetTianTiHeroAttrCfg call below hits the cache; the
        // result is a new map ordered by line rather than by key.
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        
        SortedDictionary<uint, TianTiHeroAttrCfg> oTempMap = new SortedDictionary<uint, TianTiHeroAttrCfg>();
        foreach (KeyValuePair<uint, ushort> item in m_oMapLine2Key)
        {
			TianTiHeroAttrCfg oTianTiHeroAttrCfg = GetTianTiHeroAttrCfg(item.Value);
			if (oTianTiHeroAttrCfg != null)
			{
				oTempMap.Add(item.Key, oTianTiHeroAttrCfg);
			}
        }
        
        return oTempMap;
    }
	#endregion 额外的数据接口
	#endregion 额外的接口
    /// <summary>
    /// A split table serving keys file by file through GetTianTiHeroAttrCfg still reports false
    /// here.
    /// </summary>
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
    
    // 从文件中读取Map数据
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // CreateOctetsFile never writes index 0.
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
            && bLoaded) // 文件已读取
        {
            return true;
        }
        
        // An index missing from the abstract reads as count 0 and is marked loaded without
        // touching disk.
        uint dwFileRecordCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwFileRecordCount);

        // 文件不存在数据
        if (dwFileRecordCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        
        //-----------------------------
        // 日志
		CLogProcessor.Instance().LOG_INF("TianTiHeroAttrTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        
        COctetsStream oStream = new COctetsStream();
        // The numbered name puts the index after '.txt', so 'hero.txt.bytes' with index 2 gives
        // 'hero.txt2.bytes'; a path without '.txt.' is used unchanged.
        string strSuffixFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        // 读取内容
		if (!m_pFileReader.ReadOctetsFile(strSuffixFilePath, oStream))
		{
			// 日志
			CLogProcessor.Instance().LOG_INF("TianTiHeroAttrTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
        
		//------------------
		try
		{
			// 解析
			for (uint i = 0; i < dwFileRecordCount; i++)
			{
				// Each record is a key followed by its config, in the order CreateOctetsFile
				// marshals them.
				ushort key = 0;
				TianTiHeroAttrCfg oTianTiHeroAttrCfg = new TianTiHeroAttrCfg();

				oStream.UnMarshal(ref key);
				oStream.UnMarshal(oTianTiHeroAttrCfg);
				
				// Add throws on a key already present, which the catch turns into a failed load
				// with the file left unmarked.
				m_oMapCfg.Add(key, oTianTiHeroAttrCfg);
			}
		}
		catch (System.Exception)
		{
			// 日志
			CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
        
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }
    
    /// <summary>
    /// Reads the abstract once; it refuses single-file and text tables, so those modes rely on
    /// RealLoad instead.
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
        
        //------------------
        TianTiHeroAttrTableAbstract oTableAbstract = new TianTiHeroAttrTableAbstract();
        
		// 日志
		CLogProcessor.Instance().LOG_INF("TianTiHeroAttrTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		
		// 流数据
		COctetsStream oStream = new COctetsStream();
		
		// 读取内容
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
		{
			// 日志
			CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		
		//------------------
		try
		{
            // Key entries come first, then file entries, and every listed file starts with its
            // loaded flag false.
            uint dwCount = 0;
            oStream.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; i++)
			{
				ushort key = 0;
				TableAbstractData oTableAbstractData = new TableAbstractData();

                oStream.UnMarshal(ref key);
				oStream.UnMarshal(oTableAbstractData);
				
				oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oTableAbstractData);
			}
            
            oStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
			{
                ushort fileIndex = 0;
                uint fileCount = 0;
				
                oStream.UnMarshal(ref fileIndex);
				oStream.UnMarshal(ref fileCount);
				
				oTableAbstract.m_oMapFileIndex2Count.Add(fileIndex, fileCount);
				oTableAbstract.m_oMapFileIndex2Loaded.Add(fileIndex, false);
			}
		}
		catch (System.Exception)
		{
			// 日志
			CLogProcessor.Instance().LOG_CRI("TianTiHeroAttrTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
        
        // Stored only after both sections parse, so a failed read leaves m_oTableAbstract null and
        // a later call tries again.
        m_oTableAbstract = oTableAbstract;
        
        // Copies each key's line into both maps, so line, key and count queries work without any
        // record file.
        foreach(var item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }
        
        return true;
    }
    
    /// <summary>
    /// Null until an abstract has been read.
    /// </summary>
    public TianTiHeroAttrTableAbstract TableAbstract
    {
        get{ return m_oTableAbstract; }
    }


    /// <summary>
    /// Accepts every table without inspecting its data.
    /// </summary>
    public bool Check()
    {
        return true;
    }
    
    public void InitUserData()
    {
        
    }
}
#pragma warning restore 0219
#pragma warning restore 0414
#pragma warning restore 0162
