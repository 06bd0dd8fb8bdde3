/*
 * Loads shop type configurations keyed by a ushort shop type ID, either by parsing a tab-separated
 * text file or by reading binary octets files that CreateOctetsFile wrote earlier. With FileCount
 * 1 the binary form is a single file holding the key-to-line map, the line-to-key map and the
 * config map. With a larger FileCount, configs are spread over numbered part files, plus an
 * abstract file that maps each key to its line and part index. Load only records the reader, name
 * and mode; the getters load lazily, and in split binary mode GetSShopTypeConf reads only the
 * abstract and the one part holding the requested key.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class ShopTable
{
	public ShopTable()
	{
	}

	/// <summary>
	/// Index used in split binary mode: for each part index, whether it has been read and how many
	/// entries it holds; for each key, its line and part index.
	/// </summary>
	public class ShopTableAbstract
	{
		// file_index, loaded
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		// file_index, count
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		// key, TableAbstractData
		public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
	}

	/// <summary>
	/// Returns at once once the abstract and the resolved name exist. Otherwise it tries the plain
	/// name, then the suffixed name, and keeps whichever worked in m_strRealFileName, which later
	/// part reads use as their base path.
	/// </summary>
	bool _LoadTableAbstract()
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
		
		string strName = string.Empty;
		// Builds the fallback name by putting "_" and the manager suffix before the extension.
		// With suffix "sfx", "Shop.txt" becomes "Shop_sfx.txt". For "Shop.txt.bytes" the last
		// extension is "bytes", so the insertion point moves back to ".txt", giving
		// "Shop_sfx.txt.bytes".
		int pos = m_strFileName.LastIndexOf('.');
		if (pos >= 0)
		{
			if (m_strFileName.Substring(pos + 1) == "bytes")
			{
				int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
				if (pos2 >= 0)
				{
					pos = pos2;
				}
			}
			
			strName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
		}
		else
		{
			strName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strName))
		{
			m_strRealFileName = strName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Full load using the same two-name fallback as _LoadTableAbstract, recording the name that
	/// succeeded.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strName = string.Empty;
		int pos = m_strFileName.LastIndexOf('.');
		if (pos >= 0)
		{
			if (m_strFileName.Substring(pos + 1) == "bytes")
			{
				int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
				if (pos2 >= 0)
				{
					pos = pos2;
				}
			}
			
			strName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
		}
		else
		{
			strName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strName))
		{
			m_strRealFileName = strName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Loads everything from one resolved name. m_bRealLoad is set only after success, so a failed
	/// call can be retried.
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

		// The config map and the part load states are cleared here. The key/line maps are overwritten entry by entry.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}

		CLogProcessor.Instance().LOG_INF("ShopTable::Load, Begin Load file '{0}'", strFileName);
		
		if (!m_bIsTabFile)
		{
			// The three maps must be read in the same order CreateOctetsFile marshals them:
			// key-to-line, line-to-key, then configs.
			if (FileCount == 1)
			{
				COctetsStream oStream = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
				{
					CLogProcessor.Instance().LOG_INF("ShopTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				
				try
				{
					oStream.UnMarshal(m_oMapKey2Line);
					oStream.UnMarshal(m_oMapLine2Key);
					oStream.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ShopTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// Split binary mode: reads the abstract, then every part it lists. The first part
				// that fails aborts the load.
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}

				foreach (KeyValuePair<ushort, uint> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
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
		
		string strContent = m_pFileReader.ReadFile(strFileName);
		if (strContent == null || strContent.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("ShopTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		
		TxtTabFile oTabFile = new TxtTabFile(false);
		if (!oTabFile.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		
		// Tracks the key of the last row that started a config, so continuation rows can be
		// attached to it.
		ushort wLastKey = 0;
		for (int i = 0; i < oTabFile.GetRowCount(); ++i)
		{
			string strKey;
			oTabFile.GetUtf16StringWithoutEmpty(i, "ShopTypeID", string.Empty, out strKey);

			ushort wKey = 0;
			oTabFile.GetUInt16(i, "ShopTypeID", 0, out wKey);
			
			// An empty key in the very first row counts as an empty table and is treated as a
			// successful load.
			if (strKey == string.Empty && i == 0)
			{
				CLogProcessor.Instance().LOG_INF("ShopTable::Load, Column name 'ShopTypeID' is empty in Row {0}!", i+3);
				m_bRealLoad = true;
				return true;
			}
			
			SShopTypeConf tc = null;
			
			// A row starts a new config when it is the first row, or when its key is non-empty and
			// differs from the previous one. Otherwise it is a continuation row and none of its
			// columns are read. For keys 5, 5, 7, rows 0 and 2 create configs and row 1 is
			// skipped.
			if (strKey != string.Empty && wLastKey != wKey || i == 0)
			{
				// A key that comes back after a different key fails the whole load, because only
				// directly repeated keys count as continuation rows.
				if (_GetSShopTypeConf(wKey) != null)
				{
					CLogProcessor.Instance().LOG_CRI("ShopTable::Load, Error in line {0}, Key '{1}' already exists!", i+3, wKey);
					return false;
				}
				
				tc = new SShopTypeConf();
				tc.m_wShopTypeID = wKey;
				oTabFile.GetBoolean(i, "IsThemeShop", false, out tc.m_bIsThemeShop);
				oTabFile.GetUtf16String(i, "ShopName", string.Empty, out tc.m_strShopName);
				oTabFile.GetUtf16String(i, "ThemeShopDesc", string.Empty, out tc.m_strThemeShopDesc);

				string strTempMainSellItemID;
				oTabFile.GetUtf16StringWithoutEmpty(i, "MainSellItemID", string.Empty, out strTempMainSellItemID);
				// Splits the '|'-separated cell into the config's list. A parse failure aborts the
				// whole load.
				if (!StringUtility.ToArray(strTempMainSellItemID, '|', tc.m_oMainSellItemID))
				{
					CLogProcessor.Instance().LOG_CRI("ShopTable::Load, Column name 'MainSellItemID' is error in Row {0}!", i+3);
					return false;
				}

				oTabFile.GetUInt32(i, "ShopIcon", 0, out tc.m_dwShopIcon);
				oTabFile.GetUInt16(i, "GoodsCount", 0, out tc.m_wGoodsCount);
				oTabFile.GetUInt16(i, "FragmentMinCount", 0, out tc.m_wFragmentMinCount);
				oTabFile.GetUInt16(i, "WuXueMinCount", 0, out tc.m_wWuXueMinCount);
				oTabFile.GetUInt16(i, "EquipMinCount", 0, out tc.m_wEquipMinCount);
				oTabFile.GetUInt16(i, "GoldItemMinCount", 0, out tc.m_wGoldItemMinCount);
				oTabFile.GetUInt16(i, "MedicineMinCount", 0, out tc.m_wMedicineMinCount);
				oTabFile.GetUInt16(i, "OtherMinCount", 0, out tc.m_wOtherMinCount);

				string strTempRefreshHour;
				oTabFile.GetUtf16StringWithoutEmpty(i, "RefreshHour", string.Empty, out strTempRefreshHour);
				if (!StringUtility.ToArray(strTempRefreshHour, '|', tc.m_oRefreshHour))
				{
					CLogProcessor.Instance().LOG_CRI("ShopTable::Load, Column name 'RefreshHour' is error in Row {0}!", i+3);
					return false;
				}
				
				oTabFile.GetUInt16(i, "RefreshCount", 0, out tc.m_wRefreshCount);
				oTabFile.Getbyte(i, "VipLevelReq", 0, out tc.m_btVipLevelReq);
				oTabFile.GetBoolean(i, "CanManualRefersh", false, out tc.m_bCanManualRefersh);
				oTabFile.GetUInt16(i, "LivingTime", 0, out tc.m_wLivingTime);
				oTabFile.GetUInt16(i, "ApprearNeedTili", 0, out tc.m_wApprearNeedTili);
				oTabFile.GetUInt16(i, "CampaignID", 0, out tc.m_wCampaignID);
				oTabFile.GetUInt32(i, "ChangeCost", 0, out tc.m_dwChangeCost);
				oTabFile.GetUInt32(i, "RefreshItemID", 0, out tc.m_dwRefreshItemID);
				oTabFile.GetUInt32(i, "CurrencyItemID", 0, out tc.m_dwCurrencyItemID);

				m_oMapCfg[tc.m_wShopTypeID] = tc;
				m_oMapKey2Line[tc.m_wShopTypeID] = (uint)(i+3);
				m_oMapLine2Key[(uint)(i+3)] = tc.m_wShopTypeID;
			}
			else
			{
				wKey = wLastKey;
			}

			// For a continuation row this fetches the previous config again, so wLastKey stays on
			// the key that started the group.
			tc = _GetSShopTypeConf(wKey);
			wLastKey = tc.m_wShopTypeID;
		}

		m_bRealLoad = true;
		
		return true;
	}

	/// <summary>
	/// Stores the reader, name and mode. Loading happens now only when bRealLoad is true; otherwise
	/// it is deferred to the first getter.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
	/// Converts a loaded tab-file table to binary form, writing next to m_strRealFileName with
	/// ".bytes" appended. It refuses when the source is already binary.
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

		System.IO.FileStream fs;
		if (FileCount == 1)
		{
			COctetsStream oOs = new COctetsStream();
			oOs.Marshal(m_oMapKey2Line);
			oOs.Marshal(m_oMapLine2Key);
			oOs.Marshal(m_oMapCfg);

			fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(oOs.Data(), 0, (int)oOs.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			ShopTableAbstract oTableAbstract = new ShopTableAbstract();

			uint dwCountOfEachFile;
			// Rounds the per-part count up. For 10 configs and FileCount 3, 10 % 3 is 1, so each
			// part gets 10 / 3 + 1 = 4 and the parts hold 4, 4 and 2.
			if (m_oMapCfg.Count % FileCount == 0)
			{
				dwCountOfEachFile = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwCountOfEachFile = (uint)m_oMapCfg.Count / FileCount + 1;
			}
			
			COctetsStream oOs = new COctetsStream();
			
			// Part indices start at 1, which is why _ReadLoadByFileIndex rejects index 0.
			ushort wFileIndex = 1;
			uint dwCount = 0;
			
			foreach (KeyValuePair<ushort, SShopTypeConf> kvp in m_oMapCfg)
			{
				TableAbstractData d = new TableAbstractData();
				d.m_dwLine = m_oMapKey2Line[kvp.Key];
				d.m_dwIndex = wFileIndex;

				oOs.Marshal(kvp.Key);
				oOs.Marshal(kvp.Value);

				oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = d;

				++dwCount;
				// Rewritten after every entry, so the value left for each index is that part's
				// entry count.
				oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;

				if (dwCount == dwCountOfEachFile)
				{
					// Part files are named base + index + ".bytes". From base "Shop.txt" this
					// gives "Shop.txt1.bytes", which _ReadLoadByFileIndex rebuilds from
					// "Shop.txt.bytes" by replacing ".txt.".
					fs = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					fs.Write(oOs.Data(), 0, (int)oOs.Size());
					fs.Flush();
					fs.Close();
					
					oOs.Clear();
					dwCount = 0;
					++wFileIndex;
				}
			}

			// Writes the last, shorter part when the config count is not a multiple of the part
			// size.
			if (oOs.Size() > 0)
			{
				fs = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				fs.Write(oOs.Data(), 0, (int)oOs.Size());
				fs.Flush();
				fs.Close();
				
				oOs.Clear();
			}
			
			// Abstract layout: a compact count followed by key/data pairs, then a compact count
			// followed by index/count pairs. _RealLoadTableAbstract reads it in this same order.
			oOs.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<ushort, TableAbstractData> kvp in oTableAbstract.m_oMapKey2TableAbstractData)
			{
				oOs.Marshal(kvp.Key);
				oOs.Marshal(kvp.Value);
			}

			oOs.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, uint> kvp in oTableAbstract.m_oMapFileIndex2Count)
			{
				oOs.Marshal(kvp.Key);
				oOs.Marshal(kvp.Value);
			}
			
			fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(oOs.Data(), 0, (int)oOs.Size());
			fs.Flush();
			fs.Close();
		}
		
		return true;
	}
	
	/// <summary>
	/// Returns a cached config first. In tab or single-file mode it falls back to a full load. In
	/// split binary mode it reads the abstract, looks up the key's part and loads only that part.
	/// An unknown key, or a part that failed to load, yields null from the final lookup.
	/// </summary>
	public SShopTypeConf GetSShopTypeConf(ushort key)
	{
		SShopTypeConf tc = null;
		
		if (m_oMapCfg.TryGetValue(key, out tc) && tc != null)
		{
			return tc;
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
		else
		{
			if (!_LoadTableAbstract()) 
			{
				return null;
			}
			
			TableAbstractData td = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out td))
			{
				return null;
			}

			_ReadLoadByFileIndex(m_strRealFileName, (ushort)td.m_dwIndex);
		}

		m_oMapCfg.TryGetValue(key, out tc);
		return tc;
	}
	
	/// <summary>
	/// Plain lookup with no loading, used during parsing to detect duplicate keys.
	/// </summary>
	private SShopTypeConf _GetSShopTypeConf(ushort key)
	{
		SShopTypeConf tc = null;
		
		if (!m_oMapCfg.TryGetValue(key, out tc))
		{
			return null;
		}

		return tc;
	}
	
	/// <summary>
	/// Returns the live map, not a copy. In split binary mode RealLoad reads every part.
	/// </summary>
	public SortedDictionary<ushort, SShopTypeConf> GetAllSShopTypeConf()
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
	/// Returns 0 for an unknown key or a failed load. In split binary mode the line maps come from
	/// the abstract alone, with no part read.
	/// </summary>
	public uint GetLineByKey(ushort key)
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
		
		uint line;
		if (!m_oMapKey2Line.TryGetValue(key, out line))
		{
			return 0;
		}
		return line;
	}
	
	/// <summary>
	/// Counts key-to-line entries, so in split binary mode the count comes from the abstract
	/// without loading any part.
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
		else
		{
			if (!_LoadTableAbstract()) 
			{
				return 0;
			}
		}
		
		return (uint)m_oMapKey2Line.Count;
	}

	public bool GetKeyByLine(uint dwLine, out ushort key)
	{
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
		
		if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Orders configs by their source line. Keys whose config cannot be found are left out rather
	/// than added as null.
	/// </summary>
	public SortedDictionary<uint, SShopTypeConf> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad()) 
			{
				return null;
			}
		}

		SortedDictionary<uint, SShopTypeConf> temp
			= new SortedDictionary<uint, SShopTypeConf>();

		foreach (KeyValuePair<uint, ushort> line2key in m_oMapLine2Key)
		{
			SShopTypeConf tc = GetSShopTypeConf(line2key.Value);
			if (tc != null)
			{
				temp.Add(line2key.Key, tc);
			}
		}

		return temp;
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
	/// Reads one part file into m_oMapCfg, doing nothing if it is already marked loaded. A part
	/// whose count is 0 or missing is marked loaded without touching the disk.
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
		
		bool bLoaded = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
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

		CLogProcessor.Instance().LOG_INF("ShopTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

		COctetsStream oStream = new COctetsStream();
		// Replaces every ".txt." with ".txt" plus the index. A path without ".txt." is used
		// unchanged.
		string strName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if (!m_pFileReader.ReadOctetsFile(strName, oStream))
		{
			CLogProcessor.Instance().LOG_INF("ShopTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		
		try
		{
			// Each entry is a key followed by a config, exactly the count the abstract recorded.
			// Add throws for a key already present; that is caught and reported as failure.
			// Entries added before the throw stay in the map, and the part stays unmarked.
			for (uint i=0; i<dwCount; ++i)
			{
				ushort wKey = 0;
				SShopTypeConf tc = new SShopTypeConf();
				oStream.UnMarshal(ref wKey);
				oStream.UnMarshal(tc);
				m_oMapCfg.Add(wKey, tc);
			}
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ShopTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		
		return true;
	}
	
	/// <summary>
	/// Used only in split binary mode and built once: if the abstract already exists, the path is
	/// ignored. It is parsed into a local object and assigned only after a full parse, so a failed
	/// read leaves m_oTableAbstract null.
	/// </summary>
	bool _RealLoadTableAbstract(string strFilePath)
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
		
		ShopTableAbstract oTableAbstract = new ShopTableAbstract();
		
		CLogProcessor.Instance().LOG_INF("ShopTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

		COctetsStream oStream = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
		{
			CLogProcessor.Instance().LOG_CRI("ShopTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		
		try
		{
			uint dwSize = 0;
			oStream.PopFrontCompactUint32(ref dwSize);
			for (uint i=0; i<dwSize; ++i)
			{
				ushort wKey = 0;
				TableAbstractData td = new TableAbstractData();
				oStream.UnMarshal(ref wKey);
				oStream.UnMarshal(td);
				
				oTableAbstract.m_oMapKey2TableAbstractData.Add(wKey, td);
			}
			
			oStream.PopFrontCompactUint32(ref dwSize);
			for (uint i=0; i<dwSize; ++i)
			{
				ushort wFileIndex = 0;
				uint dwCount = 0;
				oStream.UnMarshal(ref wFileIndex);
				oStream.UnMarshal(ref dwCount);

				oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwCount);
				oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
			}
		}
		catch (System.Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ShopTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		m_oTableAbstract = oTableAbstract;

		// Fills the key/line maps from the abstract so line queries work before any part is read.
		foreach (KeyValuePair<ushort, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
			m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
		}

		return true;
	}

	public ShopTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
	

	public bool Check()
	{
		return true;
	}

	public void InitUserData()
	{
		return;
	}

	CTableMgr m_oTableMgr;
	
	string m_strFileName;
	
	/// <summary>
	/// Name that actually loaded, either plain or suffixed. It is the base for every output file
	/// name and part path.
	/// </summary>
	string m_strRealFileName;

	/// <summary>
	/// Set only after a complete successful load. Every lazy getter skips loading once it is true.
	/// </summary>
	bool m_bRealLoad = false;

	bool m_bIsTabFile;
	
	IFileReader m_pFileReader;
	
	// key, line
	SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();

	// line, key
	SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
	
	/// <summary>
	/// Shop type ID to config. Partly filled in split binary mode until every part has been read.
	/// </summary>
	SortedDictionary<ushort, SShopTypeConf> m_oMapCfg = new SortedDictionary<ushort, SShopTypeConf>();
	
	ShopTableAbstract m_oTableAbstract = null;

/// <summary>
/// Shared by all instances. 1 selects the single-file binary form; larger values select the split
/// form.
/// </summary>
public static uint FileCount = 1;
};

/// <summary>
/// Per-key record in the abstract: source line and part index. Marshal and UnMarshal must keep the
/// same field order, and Clone copies by round-tripping through a stream.
/// </summary>
public class TableAbstractData : OBBENOR.CData
{
	public uint m_dwLine;
	public uint m_dwIndex;
	
	public TableAbstractData()
	{
		m_dwLine = 0;
		m_dwIndex = 0;
	}
	
	public override void Clear()
	{
		m_dwLine = 0;
		m_dwIndex = 0;
	}
	
	public override OBBENOR.CData CreateData()
	{
		return new TableAbstractData();
	}
	
	public override OBBENOR.CData Clone()
	{
		COctetsStream oOs = new COctetsStream();
		OBBENOR.CData oData = CreateData();
		
		oOs.Marshal(this);
		oOs.UnMarshal(oData);
		
		return oData;
	}
	
	public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
		oOs.Marshal(m_dwLine);
		oOs.Marshal(m_dwIndex);

		return os;
	}
	
	public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
		oOs.UnMarshal(ref m_dwLine);
		oOs.UnMarshal(ref m_dwIndex);

		return os;
	}
};
