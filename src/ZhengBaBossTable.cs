/*
 * Loads a table of ZhengBaBossCfg records keyed by BossID, either by parsing a tab-separated text
 * file or by reading binary files that CreateOctetsFile writes from that parse. Load only records
 * the reader, file name and format; the data is read by RealLoad, either at once or lazily on the
 * first query. Every query ensures loading first, then reads three shared maps: key to record, key
 * to line and line to key. When FileCount is above 1 and the source is binary, a small abstract
 * file maps each key to a data-file index and line, and only the data file holding a requested key
 * is read.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

/// <summary>
/// ZhengBaBossTable操作实用类
/// 配置文件变化时，此文件由工具自动生成.
/// </summary>
public class ZhengBaBossTable
{
	///指定多文件，默认单文件
	public static uint		 FileCount = 1;
    
	/// <summary>
	/// 装载表(文本表中第二列没填的属性继承上一行第二列值属性的值)
	/// </summary>
	private CTableMgr		 m_oTableMgr		 = null;
	private string			 m_strFileName		 = null;
	/// <summary>
	/// Name that actually loaded: either m_strFileName or its suffixed variant; CreateOctetsFile
	/// builds its output paths from it.
	/// </summary>
	private string			 m_strRealFileName	 = null;
	/// <summary>
	/// Set once a full load succeeds; _RealLoad returns true immediately while it is set.
	/// </summary>
	private bool			 m_bRealLoad		 = false;
	/// <summary>
	/// True for tab text input, false for binary input; CreateOctetsFile only runs when true, and
	/// the abstract file is only read when false.
	/// </summary>
	private bool			 m_bIsTabFile        = false;
	private IFileReader		 m_pFileReader		 = null;
	/// <summary>
	/// Stays null until _RealLoadTableAbstract succeeds, and is never replaced afterwards.
	/// </summary>
	private ZhengBaBossTableAbstract m_oTableAbstract = null;

	/// <summary>
	/// 读取读取映射表KEY->Line
	/// </summary>
	private SortedDictionary<UInt16, UInt32> m_oMapKey2Line = new SortedDictionary<UInt16, UInt32>();

	/// <summary>
	/// 读取读取映射表LIne->Key
	/// </summary>
	private SortedDictionary<UInt32, UInt16> m_oMapLine2Key = new SortedDictionary<UInt32, UInt16>();

	/// <summary>
	/// Cfg 列表
	/// </summary>
	private SortedDictionary<UInt16, ZhengBaBossCfg> m_oMapCfg	= new SortedDictionary<UInt16, ZhengBaBossCfg>();


	#region 构造函数
	public ZhengBaBossTable()
	{}

    /// <summary>
    /// Loads the abstract from the plain file name, falling back to the suffixed name, and records
    /// whichever name worked in m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
	{
		// Both must be set: the abstract can also be loaded through RealLoad, which may have set
		// m_strRealFileName separately.
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}

		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strTableFileName = string.Empty;
		int iIndex = m_strFileName.LastIndexOf('.');
		if (-1 < iIndex)
		{
			if (m_strFileName.Substring(iIndex+1) == "bytes")
			{
				int iIndex2 = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
				if (-1 < iIndex2)
				{
					iIndex = iIndex2;
				}
			}

			// Inserts the manager suffix before the extension, skipping a trailing "bytes" so both
			// extensions stay together: "boss.txt.bytes" with suffix "x" becomes
			// "boss_x.txt.bytes", and "boss" becomes "boss_x".
			strTableFileName = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
		}
		else
		{
			strTableFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strTableFileName))
		{
			m_strRealFileName = strTableFileName;
			return true;
		}

		return false;
	}
    #endregion

	#region 便利的方法
	/// <summary>
	/// 真正载入文件，返回是否载入成功
	/// </summary>
	public bool RealLoad()
	{
		// Same two-step lookup as _LoadTableAbstract, but performs a full load: the plain name is
		// tried first, then the suffixed name.
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strTableFileName = string.Empty;
		int iIndex = m_strFileName.LastIndexOf('.');
		if (-1 < iIndex)
		{
			if (m_strFileName.Substring(iIndex+1) == "bytes")
			{
				int iIndex2 = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
				if (-1 < iIndex2)
				{
					iIndex = iIndex2;
				}
			}

			strTableFileName = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
		}
		else
		{
			strTableFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(strTableFileName))
		{
			m_strRealFileName = strTableFileName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Because of the m_bRealLoad guard, any call after a successful load returns true without
	/// reading strFileName at all.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		//已经加载过
		if (m_bRealLoad)
		{
			return true;
		}

		if (strFileName == string.Empty)
		{
			return false;
		}

		// 清空数据
		m_oMapCfg.Clear();
		if (null != m_oTableAbstract)
		{
			// Resets the per-file loaded flags so that the data files are read again after
			// m_oMapCfg is cleared.
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}

		CLogProcessor.Instance().LOG_INF("ZhengBaBossTable::Load, Begin Load file '{0}'", strFileName);

		if(!m_bIsTabFile)
		{
			if (ZhengBaBossTable.FileCount == 1)
			{
				COctetsStream data = new COctetsStream();
				if(!m_pFileReader.ReadOctetsFile(strFileName, data))
				{
					CLogProcessor.Instance().LOG_INF("ZhengBaBossTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}

				try
				{
					// Order must match the Marshal order in CreateOctetsFile: key-to-line,
					// line-to-key, then records.
					data.UnMarshal(m_oMapKey2Line);
				    data.UnMarshal(m_oMapLine2Key);
				    data.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
			    {
					CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
			        return false;
				}
			}
			else
			{
				//强制读取TableAbstract数据
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}

				//强制读取所有数据
				foreach (KeyValuePair<UInt16, UInt32> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if (!_ReadLoadByFileIndex(strFileName, kvp.Key))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvp.Key);
						return false;
					}
				}
			}

			m_bRealLoad = true;

			return true;
		}

		string szTabFileText = m_pFileReader.ReadFile(strFileName);
		if (null == szTabFileText || szTabFileText.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("ZhengBaBossTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		TxtTabFile oTxtTabFile = new TxtTabFile(false);
		if(!oTxtTabFile.LoadContent(szTabFileText))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		UInt16 wTempKey = 0;

		// 读取表数据
		for (int iRow=0; iRow<oTxtTabFile.GetRowCount(); ++iRow)
		{
			// 读取第 2 列，给 key 整数
			string strKey = null;
			// The key is read twice: as a string to detect an empty cell, and as a number
			// (defaulting to 0) to use as the key.
			oTxtTabFile.GetUtf16StringWithoutEmpty(iRow, "BossID", string.Empty, out strKey);

			UInt16 tempKey = 0;
			// 读取第 2 列，给 key 整数
			oTxtTabFile.GetUInt16(iRow, "BossID", 0, out tempKey);

			// An empty BossID in the first data row is treated as an empty table, and counts as a
			// successful load.
			if (strKey == string.Empty && iRow == 0)
			{
				CLogProcessor.Instance().LOG_INF("ZhengBaBossTable::Load, Column name 'BossID' is empty in Row {0}!", (iRow+3));
				m_bRealLoad = true;
				return true;
			}

            // A row starts a new record when it is the first row, or when its BossID is non-empty
            // and differs from the previous row's key. An empty BossID, or a repeat of the
            // previous key, is a continuation row: rows 5, 5, 7 give records 5 and 7.
            ZhengBaBossCfg pZhengBaBossCfg = null;
			// 如果第一列非空且 Key 不同记录，或第一行记录
			if ((strKey != string.Empty && wTempKey != tempKey) || (iRow == 0))
			{
				// 重复检测
                if (_GetZhengBaBossCfg(tempKey) != null)
				{
					// A key that reappears later, not adjacent to its first use (5, 7, 5), fails
					// the whole load.
					CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::Load, Error in line {0}, Key '{1}' already exists!", (iRow+3), tempKey);
					return false;
				}

				// 新建记录
                pZhengBaBossCfg = new ZhengBaBossCfg();

				// 读取第 2 列，给 key 整数
				pZhengBaBossCfg.m_wBossID = tempKey;

				oTxtTabFile.GetUInt16(iRow, "LifeCoef", 0, out pZhengBaBossCfg.m_wLifeCoef);
                
				// 缓存
                m_oMapCfg[pZhengBaBossCfg.m_wBossID] = pZhengBaBossCfg;
				m_oMapKey2Line[pZhengBaBossCfg.m_wBossID] = (UInt32)(iRow+3);
                m_oMapLine2Key[(UInt32)(iRow+3)] = (pZhengBaBossCfg.m_wBossID);
			}
			else
			{
				// 继承上次的值
				tempKey = wTempKey;
			}

			{
                // Continuation rows add no columns of their own; the current record is looked up
                // again so that wTempKey carries forward to the next row.
                pZhengBaBossCfg = _GetZhengBaBossCfg(tempKey);
			}

			// 保留上次值
			wTempKey = pZhengBaBossCfg.m_wBossID;
		}

		m_bRealLoad = true;
		return true;
	}

	/// 从表文件载入数据
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		// Only stores the arguments; with bRealLoad false, the data is read on the first query
		// instead.
		m_oTableMgr	 = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if(bRealLoad)
		{
			return RealLoad();
		}

		return true;
	}
	#endregion

	#region 二进制文件生成与读取相关代码
	//建立二进制文件.bytes文件
	public bool CreateOctetsFile()
	{
		//不是tab文件格式，不处理
		if (!m_bIsTabFile)
		{
			// Binary output can only be generated from a tab source, because it serializes the
			// maps built by the text parser.
			return false;
		}


		//确保读取过tab数据
		if(!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return false;
			}
		}

		//只生成一个文件
		if (ZhengBaBossTable.FileCount == 1)
		{
			COctetsStream data = new COctetsStream();

			data.Marshal(m_oMapKey2Line);
			data.Marshal(m_oMapLine2Key);
			data.Marshal(m_oMapCfg);

			// Single-file output is m_strRealFileName plus ".bytes", for example "boss.txt" giving
			// "boss.txt.bytes".
			System.IO.FileStream writter = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			writter.Write(data.Data(), 0, (int)data.Size());
			writter.Flush();
			writter.Close();
		}
		else //生成多个文件
		{
			ZhengBaBossTableAbstract pTableAbstract = new ZhengBaBossTableAbstract();

			UInt32 dwOneFileCount = 0;
			// Records per file is the count divided by FileCount, rounded up: 10 records with
			// FileCount 3 gives 4, so files 1, 2 and 3 hold 4, 4 and 2 records.
			if ((m_oMapCfg.Count % ZhengBaBossTable.FileCount) == 0)
			{
				dwOneFileCount = (UInt32)m_oMapCfg.Count / ZhengBaBossTable.FileCount;
			}
			else
			{
				dwOneFileCount = (UInt32)m_oMapCfg.Count / ZhengBaBossTable.FileCount + 1;
			}

			COctetsStream data = new COctetsStream();

			// File indices start at 1; _ReadLoadByFileIndex rejects index 0.
			UInt16 wFileIndex = 1;
			UInt32 dwCount = 0;
			System.IO.FileStream writter = null;
			foreach (KeyValuePair<UInt16, ZhengBaBossCfg> kvp in m_oMapCfg)
			{
				TableAbstractData pAbstractData = new TableAbstractData();
				pAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
				pAbstractData.m_dwIndex = wFileIndex;

				data.Marshal(kvp.Key);
				data.Marshal(kvp.Value);
				pTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = pAbstractData;
				
				dwCount++;

				//记录该文件的数量
				pTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;

				// A full chunk is flushed to "<real name><index>.bytes", for example
				// "boss.txt1.bytes", and the buffer is reused for the next file.
				if (dwCount == dwOneFileCount)
				{
					// 新开文件
					writter = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					writter.Write(data.Data(), 0, (int)data.Size());
					writter.Flush();
					writter.Close();
					
					data.Clear();
					dwCount = 0;
					++wFileIndex;
				}
			}

			//最后一个文件
			if (0 < data.Size())
			{
					// 新开文件
					writter = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					writter.Write(data.Data(), 0, (int)data.Size());
					writter.Flush();
					writter.Close();
					
					data.Clear();
			}

			//把TableAbstract信息写入文件
			data.PushBackCompactUint32((UInt32)pTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<UInt16, TableAbstractData> kvp in pTableAbstract.m_oMapKey2TableAbstractData)
			{
				data.Marshal(kvp.Key);
				data.Marshal(kvp.Value);
			}

			data.PushBackCompactUint32((UInt32)pTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<UInt16, UInt32> kvp in pTableAbstract.m_oMapFileIndex2Count)
			{
				data.Marshal(kvp.Key);
				data.Marshal(kvp.Value);
			}

			writter = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			writter.Write(data.Data(), 0, (int)data.Size());
			writter.Flush();
			writter.Close();

		}
		return true;
	}
	#endregion

	#region  查询相关方法
	/// <summary>
	/// 根据 key 返回数据，如果未找到返回 null
	/// </summary>
	/// 
	public ZhengBaBossCfg GetZhengBaBossCfg(UInt16 key)
	{
        ZhengBaBossCfg temp = null;
		// A record that is already cached is returned without touching any files.
		if (m_oMapCfg.TryGetValue(key, out temp) && null != temp)
		{
			return temp;
		}

		//指定多文件解析，按需解析要求的文件
		if (1 != ZhengBaBossTable.FileCount && !m_bIsTabFile)
		{
			//读取Abstract对象
			if(!_LoadTableAbstract())
			{
				return null;
			}

			TableAbstractData pAbstractData = null;
			if(!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pAbstractData))
			{
				return null;
			}

			// Loads only the file that holds this key. Its result is ignored: if the load fails,
			// the lookup below simply returns null.
			_ReadLoadByFileIndex(m_strRealFileName, (UInt16)pAbstractData.m_dwIndex);
		}
		else
		{
			//确保读取过数据
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return null;
				}
			}
		}

		//找到对应的cfg对象
		temp = null;
		m_oMapCfg.TryGetValue(key, out temp);
		return temp;
	}

	/// <summary>
	/// 根据 key 返回数据，如果未找到返回 null
	/// </summary>
	/// 
	private ZhengBaBossCfg _GetZhengBaBossCfg(UInt16 key)
	{
		//获取对应的cfg对象，如果不存在返回空
        ZhengBaBossCfg temp = null;
		if (!m_oMapCfg.TryGetValue(key, out temp))
		{
			return null;
		}

		return temp;
	}
	
	/// <summary>
	/// 获取所有表数据
	/// </summary>
	public SortedDictionary<UInt16, ZhengBaBossCfg> GetAllZhengBaBossCfg()
	{
		//确保读取过数据
		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}

		// Returns the internal map itself, not a copy, so changes made by callers affect the
		// table. In multi-file binary mode, RealLoad reads every data file first.
		return m_oMapCfg;
	}

	/// <summary>
	/// 根据Key获取当前行号
	/// </summary>
	/// <returns>没找到返回0</returns>
	public UInt32 GetLineByKey(UInt16 key )
	{
		//指定多文件解析，按需解析要求的文件
		if (1 != ZhengBaBossTable.FileCount && !m_bIsTabFile)
		{
			//读取Abstract对象
			if(!_LoadTableAbstract())
			{
				return 0;
			}
		}
		else
		{
			//确保读取过数据
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return 0;
				}
			}
		}

		UInt32 dwLine = 0;
		if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
		{
			return 0;
		}

		return dwLine;
	}
		
	/// <summary>
	/// 获取表的大小
	/// </summary>
	public UInt32 GetCount()
	{
		//指定多文件解析，按需解析要求的文件
		if (1 != ZhengBaBossTable.FileCount && !m_bIsTabFile)
		{
			//读取Abstract对象
			if(!_LoadTableAbstract())
			{
				return 0;
			}
		}
		else
		{
			//确保读取过数据
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return 0;
				}
			}
		}

		// Counts the key-to-line map, which the abstract fills in multi-file mode without loading
		// any records.
		return (UInt32)m_oMapKey2Line.Count;
	}

	/// <summary>
	/// 根据 行号 返回 Key，如果未找到返回 false
	/// </summary>
	public bool GetKeyByLine(UInt32 dwLine, out UInt16 key)
	{
		key = 0;

		//指定多文件解析，按需解析要求的文件
		if (1 != ZhengBaBossTable.FileCount && !m_bIsTabFile)
		{
			//读取Abstract对象
			if(!_LoadTableAbstract())
			{
				return false;
			}
		}
		else
		{
			//确保读取过数据
			if (!m_bRealLoad)
			{
				if (!RealLoad())
				{
					return false;
				}
			}
		}

		if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 获取所有表数据根据Line排序
	/// </summary>
	public SortedDictionary<UInt32, ZhengBaBossCfg> GetAllTableCfgSortByLine()
	{
		//确保读取过数据
		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}

		// Builds a new map ordered by line number, loading each record through GetZhengBaBossCfg;
		// lines whose record cannot be found are skipped.
		SortedDictionary<UInt32, ZhengBaBossCfg> pMapData = new SortedDictionary<UInt32, ZhengBaBossCfg>();
		foreach (KeyValuePair<UInt32, UInt16> kvp in m_oMapLine2Key)
		{
			ZhengBaBossCfg temp = GetZhengBaBossCfg(kvp.Value);

			if (null == temp)
			{
				continue;
			}

			pMapData.Add(kvp.Key, (temp));
		}

		return pMapData;
	}

	/// <summary>
	/// 获取已加载的数据
	/// </summary>
	public bool HasRealLoad
	{
		get
		{
			return m_bRealLoad;
		}
	}

	/// <summary>
	/// 获取文件名
	/// </summary>
	public string GetFileName()
	{
		return m_strFileName;
	}

	/// <summary>
	/// 获取实际文件名
	/// </summary>
	public string GetRealFileName()
	{
		return m_strRealFileName;
	}
	#endregion

	#region 查询相关方法
	//读取某个文件的数据
	private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
	{
		// Index 0 is never written by CreateOctetsFile, whose file indices start at 1.
		if (0 == wFileIndex)
		{
			return false;
		}

		if (null == m_oTableAbstract)
		{
			return false;
		}

		bool bIsLoaded = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bIsLoaded))
		{
			if (bIsLoaded)
			{
				return true;
			}
		}

		//获取该文件的数据数量
		UInt32 dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		// An index that has no count, or a count of zero, is marked loaded without reading
		// anything.
		if (0 == dwCount)
		{
			//这个文件读取过了
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("ZhengBaBossTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

		//生成该Table文件
		COctetsStream data = new COctetsStream();
		// Derives the data-file path from the abstract path: "boss.txt.bytes" with index 2 becomes
		// "boss.txt2.bytes", matching the names CreateOctetsFile writes.
		string strTableFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if(!m_pFileReader.ReadOctetsFile(strTableFilePath, data))
		{
			CLogProcessor.Instance().LOG_INF("ZhengBaBossTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}

		try
		{
			for (uint j=0; j<dwCount; ++j)
			{
				UInt16 tempKey = 0;
				ZhengBaBossCfg pZhengBaBossCfg = new ZhengBaBossCfg();
				data.UnMarshal(ref tempKey);
				data.UnMarshal(pZhengBaBossCfg);
				// Add throws on a key that is already present; the catch below turns that into a
				// failed load.
				m_oMapCfg.Add(tempKey, pZhengBaBossCfg);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		//这个文件读取过了
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

		return true;
	}

	//读取TableAbstract对象
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// Once loaded, the abstract is reused for any path passed in later.
		if (null != m_oTableAbstract)
		{
			//读取过一次，不再读
			return true;
		}

		if (1 == ZhengBaBossTable.FileCount)
		{
			//生成一个文件，不处理
			return false;
		}

		//Tab数据，不处理
		if (true == m_bIsTabFile)
		{
			return false;
		}

		if (strFilePath == string.Empty)
		{
			return false;
		}

		// 重新构造一个新的对象
		ZhengBaBossTableAbstract pZhengBaBossTableAbstract = new ZhengBaBossTableAbstract();

		CLogProcessor.Instance().LOG_INF("ZhengBaBossTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

		//生成该Table文件
		COctetsStream data = new COctetsStream();
		if(!m_pFileReader.ReadOctetsFile(strFilePath, data))
		{
			CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}

		try
		{
			UInt32 dwCount = 0;
			// The layout mirrors the abstract section written by CreateOctetsFile; every file
			// index starts out flagged as not loaded.
			data.PopFrontCompactUint32(ref dwCount);
			for (uint j=0; j<dwCount; ++j)
			{
				UInt16 tempKey = 0;
				TableAbstractData pAbstractData = new TableAbstractData();
				data.UnMarshal(ref tempKey);
				data.UnMarshal(pAbstractData);
				pZhengBaBossTableAbstract.m_oMapKey2TableAbstractData.Add(tempKey, pAbstractData);
			}

			data.PopFrontCompactUint32(ref dwCount);
			for (uint j=0; j<dwCount; ++j)
			{
				UInt16 dwIndex = 0;
				UInt32 dwIndexCount = 0;
				data.UnMarshal(ref dwIndex);
				data.UnMarshal(ref dwIndexCount);
				pZhengBaBossTableAbstract.m_oMapFileIndex2Count.Add(dwIndex, dwIndexCount);
				pZhengBaBossTableAbstract.m_oMapFileIndex2Loaded.Add(dwIndex, false);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ZhengBaBossTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		//读取完成
		m_oTableAbstract = pZhengBaBossTableAbstract;

		//根据key->Index关系，建立索引关系
		foreach (KeyValuePair<UInt16, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			// Copies each key's line into the shared line maps, which lets line and count queries
			// work before any record is loaded.
			m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
			m_oMapLine2Key[kvp.Value.m_dwLine] = (kvp.Key);
		}

		return true;
	}

	public ZhengBaBossTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
	#endregion

	#region 表数据合法性验证
	public bool Check()
	{
		return true;
	}
	#endregion

	#region 表数据运行时间加工、策划期的合法性校验，都在这个操作里完成。高效率查询的 Table 读取时做的加工
	public void InitUserData()
	{}
	#endregion


	#region 表Abstract管理数据
	/// <summary>
	/// Index data for multi-file binary mode: which file holds each key and at which line, how many
	/// records each file holds, and which files have been read.
	/// </summary>
	public class ZhengBaBossTableAbstract
	{
		/// <summary>
		/// 记录FileIndex是否Load过
		/// </summary>
		public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();

		/// <summary>
		/// 记录FileIndex数据数据
		/// </summary>
		public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();

		/// <summary>
		/// 读取读取映射表KEY->TableAbstractData
		/// </summary>
		public SortedDictionary<UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt16, TableAbstractData>();
	}
	#endregion

}
