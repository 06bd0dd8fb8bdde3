/*
 * Loads an item-use configuration table either from a tab-separated text file or from binary
 * files, caches it in sorted maps keyed by item ID and by source row, and can write the loaded
 * text back out as binary. Load records the reader, path and format, and RealLoad either runs at
 * once or waits until the first query. With the static FileCount at 1 the binary form is one file
 * holding three marshalled maps. With a larger FileCount it is an abstract file plus numbered part
 * files, and queries load only the abstract and the part that holds the requested key. Every
 * public query loads whatever it needs on first use, so no explicit load order is required.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using System.IO;

// <summary>
// 配置表的导出工具
// </summary>
// itemuse
public class ItemUseTable
{
	public ItemUseTable()
	{
	}

	/// <summary>
	/// Set by Load; its m_strTableFileNameSuffix supplies the suffix for the alternate file name
	/// that is tried when the given name fails to load.
	/// </summary>
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	/// <summary>
	/// 真正的文件名，文件名拆分后的情况下，它包含了文件索引后缀
	/// </summary>
	private string m_strRealFileName;
	/// <summary>
	/// Set once a full load succeeds; after that, _RealLoad and the public getters skip loading.
	/// </summary>
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	/// <summary>
	/// Supplies file contents for every read in this class; it is set only in Load, so Load must be
	/// called before any query.
	/// </summary>
	private IFileReader m_pFileReader;

	// 分割文件时才用到
	public class ItemUseTableAbstract
	{
		/// <summary>
		/// Per part-file index, whether that part's records are already in m_oMapCfg.
		/// </summary>
		public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
		/// <summary>
		/// Per part-file index, the number of records stored in that part; _RealLoad and
		/// _ReadLoadByFileIndex iterate or size their reads from it.
		/// </summary>
		public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
		/// <summary>
		/// Per item key, the source line and the part-file index that holds it.
		/// </summary>
		public SortedDictionary<UInt32, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt32, TableAbstractData>();
	}
	/// <summary>
	/// Stays null until an abstract file has been fully parsed; _ReadLoadByFileIndex refuses to run
	/// while it is null.
	/// </summary>
	ItemUseTableAbstract m_oTableAbstract = null;
	
	
	/// <summary>
	/// Key-to-row and row-to-key maps are kept as inverses, and both are written together in every
	/// load path.
	/// </summary>
	private SortedDictionary<UInt32, UInt32> m_oMapKey2Line = new SortedDictionary<UInt32, UInt32>();
	private SortedDictionary<UInt32, UInt32> m_oMapLine2Key = new SortedDictionary<UInt32, UInt32>();
	private SortedDictionary<UInt32, ItemUseCfg> m_oMapCfg = new SortedDictionary<UInt32, ItemUseCfg>();
	
	// 把配置文件分割成几份分别存放
	public static UInt32 FileCount = 1;

	#region 装载表摘要
	// 装载表摘要
	private bool _LoadTableAbstract()
	{
		// Returns early only when both the abstract and the resolved name already exist, so
		// repeated split-mode queries do no file I/O.
		if (m_oTableAbstract != null && m_strRealFileName != null)
			return true;
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		// 试图装载分割过的文件
		string strNewFilepath = string.Empty;
		int pointIndex = m_strFileName.LastIndexOf('.');	// 找到"."的位置
		
		if (pointIndex >= 0)
		{
			// 检查是否有.bytes后缀,如果有要再后退一位
			if (m_strFileName.Substring(pointIndex + 1) == "bytes")
			{
				int pointIndex2 = m_strFileName.Substring(0, pointIndex).LastIndexOf('.');
				if (pointIndex2 >= 0)
					pointIndex = pointIndex2;
			}
			// The suffix is inserted before the format extension, stepping back past a trailing
			// ".bytes" so it lands before the inner extension: for "item.txt.bytes" with suffix X
			// the result is "item_X.txt.bytes", and for "item.txt" it is "item_X.txt".
			strNewFilepath = m_strFileName.Substring(0, pointIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pointIndex);
		}
		else
		{
			// With no dot at all the suffix is simply appended, so "item" becomes "item_X".
			strNewFilepath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		if (_RealLoadTableAbstract(strNewFilepath))
		{
			m_strRealFileName = strNewFilepath;
			return true;
		}
		return false;
	}
	#endregion
	#region 装载配置表(真正的装载)
	public bool RealLoad()
	{
		// The plain name is tried first; the suffixed name is tried only when that load fails, and
		// m_strRealFileName records whichever succeeded, because later part-file and output names
		// are built from it.
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// 试图装载分割过的文件
		string strNewFilepath = string.Empty;
		int pointIndex = m_strFileName.LastIndexOf('.');	// 找到"."的位置

		if (pointIndex >= 0)
		{
			// 检查是否有.bytes后缀,如果有要再后退一位
			if (m_strFileName.Substring(pointIndex + 1) == "bytes")
			{
				int pointIndex2 = m_strFileName.Substring(0, pointIndex).LastIndexOf('.');
				if (pointIndex2 >= 0)
					pointIndex = pointIndex2;
			}
			strNewFilepath = m_strFileName.Substring(0, pointIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pointIndex);
		}
		else
		{
			strNewFilepath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(strNewFilepath))
		{
			m_strRealFileName = strNewFilepath;
			return true;
		}
		return false;
	}

	// 装载配置表(真正的装载)
	public bool _RealLoad(string strFileName)
	{
		// This guard also makes the fallback call in RealLoad return true at once if the first
		// attempt had already set the flag.
		if (m_bRealLoad)
			return true;
		if (strFileName == string.Empty)
			return false;
		// Only the config map is cleared, and not once split parts are tracked as loaded into it;
		// the key/line maps keep earlier entries.
		if (m_oTableAbstract == null)
			m_oMapCfg.Clear();
		
		// 装载二进制文件
		CLogProcessor.Instance().LOG_INF("ItemUseTable::Load, Begin Load file '{0}'", strFileName);
		if (!m_bIsTabFile)
		{
			
			// 如果是单文件
			if(FileCount == 1)
			{
				COctetsStream oOctets = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oOctets))
				{
					CLogProcessor.Instance().LOG_INF("ItemUseTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try
				{
					// The read order must match the Marshal order in CreateOctetsFile:
					// key-to-line, then line-to-key, then the configs.
					oOctets.UnMarshal(m_oMapKey2Line);
					oOctets.UnMarshal(m_oMapLine2Key);
					oOctets.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ItemUseTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			// 如果是分割文件 
			else
			{
				// 读取表摘要
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				// 读取表实体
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
		
		string content = m_pFileReader.ReadFile(strFileName);
		if (content == null || content.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("ItemUseTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		TxtTabFile oTxtTabFile = new TxtTabFile(false);
		if (!oTxtTabFile.LoadContent(content))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		
		UInt32 lastKey = 0;
		for (int i = 0; i < oTxtTabFile.GetRowCount(); ++i)
		{
			string strKeyName;
			// The key is read twice: as text, to detect an empty cell, and as a number, which
			// falls back to 0.
			oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ItemID", string.Empty, out strKeyName);
			UInt32 currentKey = 0;
			oTxtTabFile.GetUInt32(i, "ItemID", 0, out currentKey);
			// An empty ItemID in the first data row counts as an empty table: the load succeeds
			// and leaves the maps empty. Row numbers in messages and in the line maps are i + 3.
			if(strKeyName == string.Empty && i == 0)
			{
				CLogProcessor.Instance().LOG_INF("ItemUseTable::Load, Column name 'ItemID' is empty in Row {0}!", i + 3);
				m_bRealLoad = true;
				return true;
			}
			
			ItemUseCfg pLastCfg = null;
			// A row starts a new record when its ItemID is non-empty and differs from the previous
			// record's key, or when it is the first row; other rows are continuation rows and add
			// nothing. For keys 5, 5, 7 the second row continues record 5, while 5, 7, 5 fails on
			// the third row as a duplicate.
			if((strKeyName != string.Empty && lastKey != currentKey) || i == 0)
			{
				if (_GetItemUseCfg(currentKey) != null)
				{
					CLogProcessor.Instance().LOG_CRI("ItemUseTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, currentKey);
					return false;
				}
				// 初始化 pCfg
				ItemUseCfg pCfg = new ItemUseCfg();
				pCfg.m_dwItemID = currentKey;
				
				string strUseType;
				// An empty UseType cell becomes EIUT_NONE; any name that is not an EItemUseType
				// member makes Enum.Parse throw, which aborts the whole load.
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "UseType", "EIUT_NONE", out strUseType);
				try
				{
					pCfg.m_eUseType = (EItemUseType)Enum.Parse(typeof(EItemUseType), strUseType);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ItemUseTable::Load, Column name 'UseType' is error in Row {0}!", i + 3);
					return false;
				}
				
				oTxtTabFile.GetUInt32(i, "Numerical", 0, out pCfg.m_dwNumerical);
				m_oMapCfg[pCfg.m_dwItemID] = pCfg;
				m_oMapKey2Line[pCfg.m_dwItemID] = (UInt32)(i + 3);
				m_oMapLine2Key[(UInt32)(i + 3)] = pCfg.m_dwItemID;
				
			}
			else
			{
				currentKey = lastKey;
			}
			
			// Continuation rows look up the previous record again, so lastKey always equals the
			// key of the most recent record.
			pLastCfg = _GetItemUseCfg(currentKey);

			lastKey = pLastCfg.m_dwItemID;
			
		}
		m_bRealLoad = true;
		return true;
	}
	#endregion
	#region 装载配置
	// 装载配置
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		// With bRealLoad false nothing is read here; the first query triggers RealLoad instead.
		if (bRealLoad)
		{
			return RealLoad();
		}
		return true;
	}
	#endregion
	#region 创建二进制表(前提是装载的是txt文件)
	// 创建二进制表(前提是装载的是txt文件)
	public bool CreateOctetsFile()
	{
		// Binary output is built only from a text source, since the text load is what fills all
		// three maps.
		if (!m_bIsTabFile)
			return false;
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return false;
		}
		if (FileCount == 1)
		{
			// 只产生一份二进制文件
			COctetsStream oOctets = new COctetsStream();
			oOctets.Marshal(m_oMapKey2Line);
			oOctets.Marshal(m_oMapLine2Key);
			oOctets.Marshal(m_oMapCfg);
			// Create truncates an existing file, so no old trailing bytes remain.
			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(oOctets.Data(), 0, (Int32)oOctets.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			ItemUseTableAbstract oTableAbstract = new ItemUseTableAbstract();

			UInt32 maxCountPerFile = 0;
			// Records per part is the ceiling of Count / FileCount: 10 records with FileCount 3
			// give 10 / 3 + 1 = 4, so the parts hold 4, 4 and 2.
			if (m_oMapCfg.Count % FileCount == 0)
			{
				maxCountPerFile = (UInt32)m_oMapCfg.Count / FileCount;
			}
			else
			{
				maxCountPerFile = (UInt32)m_oMapCfg.Count / FileCount + 1;
			}
			
			// 拆分出多个文件
			COctetsStream oOctets = new COctetsStream();
			// Part indexes start at 1 because _ReadLoadByFileIndex rejects index 0.
			UInt16 fileIndex = 1;
			UInt32 countInFile = 0;
			FileStream fs = null;
			foreach (KeyValuePair<UInt32, ItemUseCfg> kvpCfg in m_oMapCfg)
			{
				// 部分数据保留在摘要文件中
				TableAbstractData tableAbstractData = new TableAbstractData();
				tableAbstractData.m_dwLine = m_oMapKey2Line[kvpCfg.Key];
				tableAbstractData.m_dwIndex = fileIndex;
				
				oOctets.Marshal(kvpCfg.Key);
				oOctets.Marshal(kvpCfg.Value);
				
				oTableAbstract.m_oMapKey2TableAbstractData[kvpCfg.Key] = tableAbstractData;

				countInFile++;
				// The count for the current part is rewritten after each record, so it ends at the
				// part's final size.
				oTableAbstract.m_oMapFileIndex2Count[fileIndex] = countInFile;
				
				// 达到每份文件最大记录后，写文本并清空oOctets
				if (countInFile == maxCountPerFile)
				{
					// Part files are named realName + index + ".bytes", for example
					// "item.txt1.bytes"; _ReadLoadByFileIndex rebuilds the same name from
					// "item.txt.bytes" by replacing ".txt." with ".txt1.".
					fs = new FileStream(m_strRealFileName + fileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
					fs.Write(oOctets.Data(), 0, (Int32)oOctets.Size());
					fs.Flush();
					fs.Close();
					oOctets.Clear();
					countInFile = 0;
					fileIndex++;
				}
			}
			// 如果ooctets中数据量不为空则写文件
			if (oOctets.Size() > 0)
			{
				fs = new FileStream(m_strRealFileName + fileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				fs.Write(oOctets.Data(), 0, (Int32)oOctets.Size());
				fs.Flush();
				fs.Close();
				oOctets.Clear();
			}
			
			// 把表摘要写到文件中
			oOctets.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<UInt32, TableAbstractData> kvp in oTableAbstract.m_oMapKey2TableAbstractData)
			{
				oOctets.Marshal(kvp.Key);
				oOctets.Marshal(kvp.Value);
			}
			oOctets.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<UInt16, UInt32> kvp in oTableAbstract.m_oMapFileIndex2Count)
			{
				oOctets.Marshal(kvp.Key);
				oOctets.Marshal(kvp.Value);
			}
			// In split mode the abstract takes the base ".bytes" name, the same name a single-file
			// build writes.
			fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(oOctets.Data(), 0, (Int32)oOctets.Size());
			fs.Flush();
			fs.Close();
		}
		return true;
	}
	#endregion
	#region 查询配置
	public ItemUseCfg GetItemUseCfg(UInt32 key)
	{
		// 先查找
		ItemUseCfg pCfg = null;
		// 懒惰模式
		if ( m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
			return pCfg;
	
		// Text sources and single binary files can only be loaded whole; split binaries load the
		// abstract and then just the one part holding the key.
		if (FileCount == 1 || m_bIsTabFile)
		{
			// 如果表没有装载，先装载整个表，
			// 以后的访问将不再检查表是否装载过
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return null;
			}
		}
		// 分割文件
		else
		{
			// 先装载摘要
			if (!_LoadTableAbstract())
				return null;
			
			TableAbstractData pAbstractItem = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pAbstractItem))
				return null;
			// The result of this call is not checked; the lookup below decides, returning null if
			// the part did not supply the key.
			_ReadLoadByFileIndex(m_strRealFileName, (UInt16)pAbstractItem.m_dwIndex);
		}

		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;

	}
	
	private ItemUseCfg _GetItemUseCfg(UInt32 key)
	{
		ItemUseCfg pCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pCfg))
			return null;
		return pCfg;
	}
	
	// 得到所有配置，如果表没有装载，先装载整个表
	public SortedDictionary<UInt32, ItemUseCfg> GetAllItemUseCfg()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return null;
		}
		return m_oMapCfg;
	}
	/// <summary>
	/// Returns 0 for a missing key or a failed load; in split mode the lines come from the abstract
	/// alone, so no part file is read.
	/// </summary>
	public UInt32 GetLineByKey(UInt32 key)
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return 0;
			}
		}
		// 分割文件
		else
		{
			if (!_LoadTableAbstract())
				return 0;
		}

		UInt32 dwLine = 0;
		if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
			return 0;
		return dwLine;
	}
	/// <summary>
	/// The count is the size of the key-to-line map, which in split mode the abstract fills without
	/// loading any part.
	/// </summary>
	public UInt32 GetCount()
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return 0;
			}
		}
		// 分割文件
		else
		{
			if (!_LoadTableAbstract())
				return 0;
		}
		return (UInt32)m_oMapKey2Line.Count;
	}
	public bool GetKeyByLine(UInt32 dwLine, out UInt32 key)
	{
		key = 0;
		if (FileCount == 1 || m_bIsTabFile)
		{
			// 如果表没有装载，先装载整个表
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return false;
			}
		}
		// 分割文件
		else
		{
			// 先装载摘要
			if (!_LoadTableAbstract())
				return false;
		}
		
		return m_oMapLine2Key.TryGetValue(dwLine, out key);
	}
	/// <summary>
	/// The result is keyed by source row, so iteration follows the text file's row order; keys
	/// without a config are skipped.
	/// </summary>
	public SortedDictionary<UInt32, ItemUseCfg> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return null;
		}
		SortedDictionary<UInt32, ItemUseCfg> oMap = new SortedDictionary<UInt32, ItemUseCfg>();
		foreach (KeyValuePair<UInt32, UInt32> kvp in m_oMapLine2Key)
		{
			ItemUseCfg pCfg = GetItemUseCfg(kvp.Value);
			if (pCfg == null)
				continue;
			oMap.Add(kvp.Key, pCfg);
		}
		return oMap;
	}
	#endregion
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

	// 装载分割文件中的某个文件
	private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
	{
		// Index 0 is never produced by CreateOctetsFile, so it is treated as invalid.
		if (wFileIndex == 0)
			return false;
		if (m_oTableAbstract == null)
			return false;
		// 已装载就返回
		bool bRet = false;
		if(m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bRet) && bRet)
			return true;
		// 需要装载的数量
		UInt32 dwCurCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCurCount);
		// A part recorded with zero records is marked loaded without opening any file.
		if (dwCurCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		// 装载二进制文件
		CLogProcessor.Instance().LOG_INF("ItemUseTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		COctetsStream oOctets = new COctetsStream();

		// 操作对于分割文件，要注意在分割过的文件都有后缀
		string strNewFilepath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		
		if (!m_pFileReader.ReadOctetsFile(strNewFilepath, oOctets))
		{
			CLogProcessor.Instance().LOG_INF("ItemUseTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		try
		{
			for (UInt32 n = 0; n < dwCurCount; ++n)
			{
				UInt32 dwKey = 0;
				ItemUseCfg pCfg = new ItemUseCfg();
				
				oOctets.UnMarshal(ref dwKey);
				oOctets.UnMarshal(pCfg);
				
				// Add throws on a key already in m_oMapCfg; the catch below turns that into a
				// false return, and records added before the throw stay in the map while the part
				// remains marked unloaded.
				m_oMapCfg.Add(dwKey, pCfg);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ItemUseTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}

	// 装载表摘要
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// 如果表摘要装载过，就返回
		if (m_oTableAbstract != null)
			return true;
		// Text sources and single-file binaries have no abstract, so this returns false in those
		// modes and _LoadTableAbstract fails with it.
		if (FileCount == 1)
			return false;
		if (m_bIsTabFile)
			return false;
		if (strFilePath == string.Empty)
			return false;
		
		ItemUseTableAbstract oTableAbstract = new ItemUseTableAbstract();
		
		// 装载二进制文件
		CLogProcessor.Instance().LOG_INF("ItemUseTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream oOctets = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctets))
		{
			CLogProcessor.Instance().LOG_CRI("ItemUseTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		try
		{
			UInt32 dwCount = 0;
			oOctets.PopFrontCompactUint32(ref dwCount);
			for (UInt32 n = 0; n < dwCount; ++n)
			{
				UInt32 dwKey = 0;
				TableAbstractData tableAbstractData = new TableAbstractData();
				
				oOctets.UnMarshal(ref dwKey);
				oOctets.UnMarshal(tableAbstractData);
				
				oTableAbstract.m_oMapKey2TableAbstractData.Add(dwKey, tableAbstractData);
			}
			
			oOctets.PopFrontCompactUint32(ref dwCount);
			for (UInt32 n = 0; n < dwCount; ++n)
			{
				UInt16 wFileIndex = 0;
				UInt32 dwNodeCount = 0;
				
				oOctets.UnMarshal(ref wFileIndex);
				oOctets.UnMarshal(ref dwNodeCount);
				
				oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwNodeCount);
				oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ItemUseTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		// The abstract is stored only after a full parse, so a failed read leaves it null and a
		// later call can retry.
		m_oTableAbstract = oTableAbstract;
		
		// 初始化 m_oMapKey2Line 和 m_oMapLine2Key
		foreach (KeyValuePair<UInt32, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			// The line maps are filled from the abstract, letting line and count queries work
			// before any part file is loaded.
			m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
			m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
		}

		return true;
	}
	public ItemUseTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}
	
	public bool Check()
	{
		
		return true;
	}
	public void InitUserData()
	{
	}
}
