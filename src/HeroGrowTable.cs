/*
 * Loads hero level growth rows, each pairing a level key with the experience it needs, from either
 * a tab-separated text file or pre-marshaled binary files, and falls back to a file name carrying
 * the table manager's suffix. Load stores the settings, and the getters run RealLoad on first use,
 * guarded by m_bRealLoad. Three sorted maps are shared: key to source line, line to key, and key
 * to config. For binary data with FileCount above one, an index maps each key to a sub-file, and
 * GetHeroGrowCfg reads only the sub-file holding the requested key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBBENOR;

public class HeroGrowTable
{
	//引用的表管理器
	CTableMgr   m_oTableMgr;//引用的表管理器
	
	//表文件名
	string      m_strFileName;
	/// <summary>
	/// Set only after a load succeeds, to whichever of the plain or suffixed name worked;
	/// CreateOctetsFile builds its output names from it.
	/// </summary>
	string      m_strRealFileName;

	//表文件加载标志
	bool        m_bRealLoad;
	
	//是否是Tab文件
	bool        m_bIsTabFile;
	
	//文件读取器
	IFileReader m_pFileReader;
	
	SortedDictionary<ushort, uint>   m_oMapKey2Line = new SortedDictionary<ushort, uint>();
	SortedDictionary<uint, ushort>   m_oMapLine2Key = new SortedDictionary<uint, ushort>();
	/// <summary>
	/// Acts as the config cache; in split mode it fills one sub-file at a time as keys are
	/// requested.
	/// </summary>
	SortedDictionary<ushort, HeroGrowCfg> m_oMapCfg  = new SortedDictionary<ushort, HeroGrowCfg>();
	
	/// <summary>
	/// Number of binary sub-files to split into; 1 means one binary file holding all three maps.
	/// Being static, it is shared by every instance.
	/// </summary>
	public static uint FileCount = 1;

	/// <summary>
	/// Index for split binary data: a load flag and an entry count per sub-file, and per key its
	/// source line and sub-file index.
	/// </summary>
	public class HeroGrowTableAbstract
	{
		public SortedDictionary<ushort, bool>             m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint>             m_oMapFileIndex2Count  = new SortedDictionary<ushort, uint>();
		public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData   = new SortedDictionary<ushort, TableAbstractData>();
	}
	
	HeroGrowTableAbstract m_oTableAbstract;


	/// <summary>
	/// Loads the split index once, trying the plain name and then the suffixed name; returns at
	/// once when both the index and the resolved name are already set.
	/// </summary>
	bool _LoadTableAbstract()
	{
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}
		// LoadFilePath
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// LoadLanguagePath
		string strLoadFileName = System.String.Empty;
		// The suffix goes before the last dot, or before the dot ahead of a trailing "bytes"
		// extension. With suffix "en": "Hero.txt.bytes" becomes "Hero_en.txt.bytes", "Hero.txt"
		// becomes "Hero_en.txt", and "Hero" becomes "Hero_en".
		int nDot = m_strFileName.LastIndexOf('.');
		if (nDot >= 0)
		{
			if (m_strFileName.Substring(nDot + 1) == "bytes")
			{
				int nLanguageDot = m_strFileName.Substring(0, nDot).LastIndexOf('.');
				if (nLanguageDot >= 0)
				{
					nDot = nLanguageDot;
				}
			}

			strLoadFileName = m_strFileName.Substring(0, nDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDot);
		}
		else
		{
			strLoadFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strLoadFileName))
		{
			m_strRealFileName = strLoadFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Uses the same two-name fallback as _LoadTableAbstract, but runs a full load.
	/// </summary>
	public bool RealLoad()
	{
		// LoadFilePath
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// LoadLanguagePath
		string strLoadFileName = System.String.Empty;
		int nDot = m_strFileName.LastIndexOf('.');
		if (nDot >= 0)
		{
			if (m_strFileName.Substring(nDot + 1) == "bytes")
			{
				int nLanguageDot = m_strFileName.Substring(0, nDot).LastIndexOf('.');
				if (nLanguageDot >= 0)
				{
					nDot = nLanguageDot;
				}
			}

			strLoadFileName = m_strFileName.Substring(0, nDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDot);
		}
		else
		{
			strLoadFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strLoadFileName))
		{
			m_strRealFileName = strLoadFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Full load of one candidate name. Before reading, it clears the config cache and marks each
	/// split sub-file unloaded, so a retry with the other name starts with an empty config map; the
	/// two line maps are not cleared here.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad == true)			// 已经加载
		{
			return true;
		}

		if (strFileName == string.Empty) // 文件名是空
		{
			return false;
		}
		
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
		{
			foreach (var wIndex in m_oTableAbstract.m_oMapFileIndex2Loaded.Keys.ToList())
			{
				m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
			}
		}

		CLogProcessor.Instance().LOG_INF("HeroGrowTable::Load, Begin Load file '{0}'", strFileName);
		
		// The single binary file is read in the order CreateOctetsFile marshals it: key to line,
		// line to key, then configs. Any exception while unmarshaling becomes a logged failure.
		if (m_bIsTabFile == false) // 字节流
		{
			if (FileCount == 1)
			{
				COctetsStream oStream = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
				{
                    CLogProcessor.Instance().LOG_INF("HeroGrowTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}

				try
				{
					oStream.UnMarshal(m_oMapKey2Line);
					oStream.UnMarshal(m_oMapLine2Key);
					oStream.UnMarshal(m_oMapCfg);
				}
				catch
				{
                    CLogProcessor.Instance().LOG_CRI("HeroGrowTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				//读取抽象文件
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				
				//读取索要的数据
				foreach (var pair in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					// Reads every sub-file listed in the index, so the whole table ends up cached;
					// one failure aborts with m_bRealLoad still false.
					if (!_ReadLoadByFileIndex(strFileName, pair.Key))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, pair.Key);
						return false;
					}
				}

			}
			
			m_bRealLoad = true;
			return true;
		}

        // Text branch: empty or null content counts as a failure.
        string strTab = m_pFileReader.ReadFile(strFileName);   // 加载表文件
		if (strTab == null || strTab.Equals(string.Empty))
		{
            CLogProcessor.Instance().LOG_INF("HeroGrowTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		
		TxtTabFile oTab = new TxtTabFile(false);
		if (!oTab.LoadContent(strTab))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		
		// Holds the key of the last main row, so that following rows sharing that key are handled
		// as continuation rows.
		ushort wKeyHeroLevelPre = 0; // 上一个key
		for (int i = 0; i < oTab.GetRowCount(); i++)
		{
			string strKeyHeroLevel;
			// HeroLevel is read twice: once as a string to detect an empty cell, and once as the
			// numeric key, whose default is 0.
			oTab.GetUtf16StringWithoutEmpty(i, "HeroLevel", String.Empty, out strKeyHeroLevel);
			ushort wKeyHeroLevel = 0;
			oTab.GetUInt16(i, "HeroLevel", 0, out wKeyHeroLevel);
			
			// An empty HeroLevel in the first data row ends the load successfully with an empty
			// table; the logged row is i+3.
			if (strKeyHeroLevel == string.Empty && i == 0) // 第一行结束
			{
				CLogProcessor.Instance().LOG_INF("HeroGrowTable::Load, Column name 'HeroLevel' is empty in Row {0}!", i+3);
				m_bRealLoad = true;
				return true;
			}

			HeroGrowCfg pCfg = null;
			// Since && binds tighter than ||, row 0 is always a main row. Any other row is a main
			// row only if its HeroLevel is non-empty and differs from the previous key. For levels
			// 1, empty, 1, 2, rows 0 and 3 are main rows, and rows 1 and 2 reuse key 1.
			if (strKeyHeroLevel != string.Empty && wKeyHeroLevelPre != wKeyHeroLevel || i == 0) // 主行
			{
				// 检查key的存在性
				if (_GetHeroGrowCfg(wKeyHeroLevel) != null)
				{
					// A repeated key that is not on an adjacent row, as in 1, 2, 1, fails the
					// whole load.
					CLogProcessor.Instance().LOG_CRI("HeroGrowTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wKeyHeroLevel);
					return false;
				}
				
				pCfg = new HeroGrowCfg();


				pCfg.m_wHeroLevel		= wKeyHeroLevel;

				oTab.GetUInt32			(i, "NeededExp", 0, out pCfg.m_dwNeededExp);
				

				// 设置map对应表
				m_oMapCfg[pCfg.m_wHeroLevel]		= pCfg;			// 设置配置表数据
				m_oMapKey2Line[pCfg.m_wHeroLevel]	= (uint)(i + 3); // 添加行号与键值的对应关系
				m_oMapLine2Key[(uint)(i + 3)]		= pCfg.m_wHeroLevel;

			}
			else // 副行
			{
				// Continuation rows add no data; they only carry the previous key forward.
				wKeyHeroLevel = wKeyHeroLevelPre; // 使用和上一行同样的键值
			}
			// The lookup always finds a config, because main rows insert one and continuation rows
			// reuse a key that is already stored.
			pCfg = _GetHeroGrowCfg(wKeyHeroLevel);
			wKeyHeroLevelPre = pCfg.m_wHeroLevel;
		}
		m_bRealLoad = true;
		return true;
	}


	/// <summary>
	/// With bRealLoad false nothing is read here, and the first getter call loads the table;
	/// otherwise the result of RealLoad is returned.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, 
	                 IFileReader pFileReader, 
	                 string strFileName,
	                 bool   bRealLoad, 
	                 bool   bIsTabFile=true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName	= strFileName;
		m_pFileReader	= pFileReader;
		m_bIsTabFile	= bIsTabFile;
		
		if (bRealLoad)
		{
			return RealLoad();
		}
		return true;
	}
	
	/// <summary>
	/// Only a text source can be converted; the table is loaded first if needed. In single-file
	/// mode the three maps go into the real name plus ".bytes".
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile)
		{
			return false;
		}
		
		if (m_bRealLoad == false && RealLoad() == false)
		{
			return false;
		}


		if (FileCount == 1)
		{
			COctetsStream oStream = new COctetsStream();
			oStream.Marshal(m_oMapKey2Line);
			oStream.Marshal(m_oMapLine2Key);
			oStream.Marshal(m_oMapCfg);

			System.IO.FileStream pFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
			pFile.Write(oStream.Data(), 0, (int)oStream.Size());
			pFile.Flush();
			pFile.Close();
		}
		else
		{
			HeroGrowTableAbstract oTableAbstract = new HeroGrowTableAbstract();
			
			uint dwEachCount = 0;
			// The count per file is the ceiling of the config count over FileCount. For 10 configs
			// and FileCount 3, 10 % 3 = 1, so each file gets 4, and the sub-files hold 4, 4 and 2
			// entries.
			if (((uint)m_oMapCfg.Count % FileCount) == 0)
			{
				dwEachCount = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwEachCount = (uint)m_oMapCfg.Count / FileCount + 1;
			}
			
			COctetsStream            oStream = new COctetsStream();
			ushort wFileIndex = 1;
			
			uint dwIndex = 0;
			System.IO.FileStream	pFile	  = null;
			
			// Walks the configs in key order, recording each key's line and target sub-file. The
			// count map is overwritten on each entry, so it ends at that file's total. A full
			// batch is written to the real name plus index plus ".bytes", then the buffer resets
			// and the index advances.
			foreach (var kvPair in m_oMapCfg)
			{
				TableAbstractData   oTableAbstractData = new TableAbstractData();
				oTableAbstractData.m_dwLine			   = m_oMapKey2Line[kvPair.Key];
				oTableAbstractData.m_dwIndex		   = wFileIndex;
				
				oStream.Marshal(kvPair.Key);
				oStream.Marshal(kvPair.Value);
				
				oTableAbstract.m_oMapKey2TableAbstractData[kvPair.Key] = oTableAbstractData;
				dwIndex++;
				oTableAbstract.m_oMapFileIndex2Count[wFileIndex]	  = dwIndex;
				
				if (dwIndex == dwEachCount)
				{
					pFile = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
					pFile.Write(oStream.Data(), 0, (int)oStream.Size());
					pFile.Flush();
					pFile.Close();
					
					oStream.Clear();
					dwIndex = 0;
					wFileIndex++;
				}
			}
			
			// A leftover partial batch is written under the current index, such as the 2-entry
			// third file in the example above.
			if (oStream.Size() > 0)
			{
				pFile = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
				pFile.Write(oStream.Data(), 0, (int)oStream.Size());
				pFile.Flush();
				pFile.Close();
				
				oStream.Clear();
			}
			
			// Index file layout: a compact count with key and abstract pairs, then a compact count
			// with file index and entry count pairs. _RealLoadTableAbstract reads it back in this
			// order.
			oStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (var pair in oTableAbstract.m_oMapKey2TableAbstractData)
			{
				oStream.Marshal(pair.Key);
				oStream.Marshal(pair.Value);
			}
				
			oStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (var pair in oTableAbstract.m_oMapFileIndex2Count)
			{
				oStream.Marshal(pair.Key);
				oStream.Marshal(pair.Value);
			}
			
			pFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
			pFile.Write(oStream.Data(), 0, (int)oStream.Size());
			pFile.Flush();
			pFile.Close();
		}
		
		return true;
	}

	/// <summary>
	/// The cache is checked first. Single-file or text sources trigger a full load. Split binary
	/// sources load the index, find the key's sub-file, read only that sub-file, and then look the
	/// key up again. A key that is absent gives null.
	/// </summary>
	public HeroGrowCfg GetHeroGrowCfg(ushort key)
	{
		// 查找缓存
		HeroGrowCfg pCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
		{
			return pCfg;
		}

		if (FileCount == 1 || m_bIsTabFile == true) // 一个文件或者表文件
		{
			if (m_bRealLoad == false && RealLoad() == false)
			{
				return null;
			}
		}
		else// 不是表文件
		{
			if (_LoadTableAbstract() == false)
			{
				return null;
			}
			
			//检查是否在
			TableAbstractData oAbstractData = null;
			if (m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oAbstractData) == false)
			{
				return null;
			}

			//读取
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)oAbstractData.m_dwIndex);
		}

		//再检查有没有加载
		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}
	/// <summary>
	/// Cache-only lookup with no loading; parsing uses it to detect duplicate keys.
	/// </summary>
	HeroGrowCfg _GetHeroGrowCfg(ushort key)
	{
		// 查找缓存
		HeroGrowCfg pCfg = null;

		if (m_oMapCfg.TryGetValue(key, out pCfg) == false)
		{
			return null;
		}
		return pCfg;
	}

	/// <summary>
	/// Returns the internal map itself, not a copy; in split mode RealLoad reads every sub-file
	/// first.
	/// </summary>
	public SortedDictionary<ushort, HeroGrowCfg> GetAllHeroGrowCfg()
	{
		if (m_bRealLoad == false && RealLoad() == false)
		{
			return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// Returns 0 when loading fails or the key is absent; real lines start at 3, so 0 never matches
	/// one. Split mode needs only the index, which fills the line maps.
	/// </summary>
	public uint GetLineByKey(ushort key)
	{
		if (FileCount == 1 || m_bIsTabFile == true) // 一个文件或者表文件
		{
			if (m_bRealLoad == false && RealLoad() == false)
			{
				return 0;
			}
		}
		else
		{
			if (_LoadTableAbstract() == false)
			{
				return 0;
			}
		}

		uint pos = 0;
		if (m_oMapKey2Line.TryGetValue(key, out pos) == false)
		{
			return 0;
		}
		return pos;
	}


	/// <summary>
	/// Counted from the key to line map, so split mode reports the full count without reading any
	/// sub-file.
	/// </summary>
	public uint GetCount()
	{
		if (FileCount == 1 || m_bIsTabFile == true) // 一个文件或者表文件
		{
			if (m_bRealLoad == false && RealLoad() == false)
			{
				return 0;
			}
		}
		else// 不是表文件
		{
			if (_LoadTableAbstract() == false)
			{
				return 0;
			}
		}

		return (uint)(m_oMapKey2Line.Count);
	}

	public bool GetKeyByLine(uint dwLine, out ushort key)
	{
		// The key stays 0 whenever false is returned.
		key = 0;
		
		if (FileCount == 1 || m_bIsTabFile == true) // 一个文件或者表文件
		{
			if (m_bRealLoad == false && RealLoad() == false)
			{
				return false;
			}
		}
		else// 不是表文件
		{
			if (_LoadTableAbstract() == false)
			{
				return false;
			}
		}

		
		if (m_oMapLine2Key.TryGetValue(dwLine, out key) == false)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Builds a new map ordered by source line. Each config is fetched through GetHeroGrowCfg, and
	/// keys with no config are skipped.
	/// </summary>
	public SortedDictionary<uint, HeroGrowCfg> GetAllTableCfgSortByLine()
	{
		if (m_bRealLoad == false && RealLoad() == false)
		{
			return null;
		}

		SortedDictionary<uint, HeroGrowCfg> oCfg2D = new SortedDictionary<uint, HeroGrowCfg>();
		foreach (var kv in m_oMapLine2Key)
		{
			HeroGrowCfg pCfg = GetHeroGrowCfg(kv.Value);
			if (pCfg != null)
			{
				oCfg2D.Add(kv.Key, pCfg);
			}
		}
		
		return oCfg2D;
	}
	
	public bool HasRealLoad { get { return m_bRealLoad; } }
	public string GetFileName() { return m_strFileName; }
	public string GetRealFileName() { return m_strRealFileName; }
	
	/// <summary>
	/// Reads one sub-file into the cache. Index 0 is rejected. A sub-file already loaded returns
	/// true, and one with a count of 0 is marked loaded without being read.
	/// </summary>
	bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		if (wFileIndex == 0) //不读取单一文件
		{
			return false;
		}
		
		//数据非法
		if (m_oTableAbstract == null)
		{
			return false;
		}
		
		//检查是否已经加载
		bool bLoad = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoad) && bLoad)
		{
			return true;
		}
		
		//检查数量
		uint dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		if (dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}
		
		CLogProcessor.Instance().LOG_INF("HeroGrowTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		
		COctetsStream oStream = new COctetsStream();

		// The index is inserted after ".txt", so "Hero.txt.bytes" with index 2 reads
		// "Hero.txt2.bytes".
		string strFileName = strFilePath.Replace(".txt.", ".txt"+wFileIndex.ToString()+".");
		if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
		{
			CLogProcessor.Instance().LOG_INF("HeroGrowTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		
		try	
		{
			//读取所有子文件
			for (uint i = 0; i < dwCount; ++i)
			{
				ushort key = 0;
				HeroGrowCfg pCfg = new HeroGrowCfg();
				
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(pCfg);
				
				// Add throws on a key already cached, and this is caught below as a failure.
				// Entries added before the failure stay cached, and the loaded flag remains false.
				m_oMapCfg.Add(key, pCfg);
			}
		}
		catch
		{
			CLogProcessor.Instance().LOG_CRI("HeroGrowTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		
		return true;
	}
	
	/// <summary>
	/// Reads the index once, and only for split binary data; single-file mode, text sources and an
	/// empty name return false.
	/// </summary>
	bool _RealLoadTableAbstract(string strFilePath)
	{
		//已经加载
		if (m_oTableAbstract != null)
		{
			return true;
		}
		
		//不进行拆分
		if (FileCount == 1)
		{
			return false;
		}

		//表文件不拆分,只有二进制文件拆分
		if (m_bIsTabFile)
		{
			return false;
		}
		
		//文件名错误
		if (strFilePath == string.Empty)
		{
			return false;
		}
		
		
		HeroGrowTableAbstract oTableAbstract = new HeroGrowTableAbstract();

		CLogProcessor.Instance().LOG_INF("HeroGrowTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		
		COctetsStream oStream = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
		{
			CLogProcessor.Instance().LOG_CRI("HeroGrowTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		
		try	
		{
			uint dwCount = 0;
			// Matches the PushBackCompactUint32 calls used when the index is written.
			oStream.PopFrontCompactUint32(ref dwCount);
			
			//读取所有子文件
			for (uint i = 0; i < dwCount; ++i)
			{
				ushort key = 0;
				TableAbstractData oData = new TableAbstractData();
				
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(oData);
				
				oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oData);
			}
			
			oStream.PopFrontCompactUint32(ref dwCount);
			
			for (uint i = 0; i < dwCount; ++i)
			{
				ushort key = 0;
				uint   value = 0;
				
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(ref value);
				
				oTableAbstract.m_oMapFileIndex2Count.Add(key, value);
				// Every sub-file listed starts out marked unloaded.
				oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
			}
			
		}
		catch
		{
			CLogProcessor.Instance().LOG_CRI("HeroGrowTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		
		// Assigned only after a complete parse, so a failed parse leaves the index null and a
		// later call tries again.
		m_oTableAbstract = oTableAbstract;
		
		// Fills both line maps from the index, so line and count queries work without reading any
		// sub-file.
		foreach (var pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[pair.Key]         = pair.Value.m_dwLine;
			m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
		}
		
		return true;
	}
	
	public HeroGrowTableAbstract TableAbstract { get { return m_oTableAbstract; } }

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
