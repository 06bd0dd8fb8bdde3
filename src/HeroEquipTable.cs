/*
 * Loads per-role equipment configuration, keyed by RoleID, from a tab-separated text file or from
 * binary octets files, and can write the binary form back out. Load stores the manager, reader and
 * file name, then either loads at once or waits for the first query. In text mode, or binary mode
 * with FileCount 1, a query that misses the cache loads the whole table. With FileCount above 1
 * and binary input, a query first reads an index file and then loads only the part file holding
 * the requested key. The three sorted maps, the loaded flags and m_strRealFileName are shared
 * state that every loading path fills and every query reads.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
public class HeroEquipTable
{
	// 表管理器
	private CTableMgr m_oTableMgr;
	// 表格文件名
	private string m_strFileName;
	// 真实文件名
	private string m_strRealFileName;
	// 是否真实的加载了表
	private bool m_bRealLoad;
	// 是否为文本文件（否则为二进制文件）
	private bool m_bIsTabFile;
	// 读取文件器
	private OBBENOR.IFileReader m_pFileReader;
	/// <summary>
	/// Shared by all instances. A value of 1 means one binary file holding all three maps. Larger
	/// values split the binary data into that many part files plus an index file.
	/// </summary>
	public static uint FileCount = 1;


	// 表格行号－主键MAP
	private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
	// 表格主键－行号MAP
	private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
	// 表格
	private SortedDictionary<uint, HeroEquipCfg> m_oMapCfg = new SortedDictionary<uint, HeroEquipCfg>();
	/// <summary>
	/// Stays null until _RealLoadTableAbstract succeeds, which happens only for binary input with
	/// FileCount above 1.
	/// </summary>
	private HeroEquipTableAbstract m_oTableAbstract;

	/// <summary>
	/// Index data for split binary files. It maps each part index to its entry count and a loaded
	/// flag, and each key to a TableAbstractData holding its line and part index.
	/// </summary>
	public class HeroEquipTableAbstract
	{
		// 数据文件索引->加载表示（只有index1及之后的文件才做这个标记判读）
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>{};
		// 数据文件索引信息
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>{};
		// 表格主键－缩略信息MAP
		public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>{};
	}

	private bool _LoadTableAbstract()
	{
		// Once the index and the chosen file name are both set, no further file access is needed.
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}
		// 加载文件
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		// If the plain name fails, a suffixed name is tried. For a suffix "en",
		// "HeroEquip.txt.bytes" becomes "HeroEquip_en.txt.bytes", because a trailing "bytes" moves
		// the insert point to the previous dot. A name with no dot becomes "HeroEquip_en".
		string strExtendFileName = string.Empty;
		int pos = m_strFileName.LastIndexOf('.');
		if (pos >= 0)
		{
			if (m_strFileName.Substring(pos + 1) == "bytes")
			{
				int pos1 = m_strFileName.Substring(0, pos).LastIndexOf('.');
				if (pos1 >= 0)
				{
					pos = pos1;
				}
			}
			strExtendFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
		}
		else
		{
			strExtendFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strExtendFileName))
		{
			m_strRealFileName = strExtendFileName;
			return true;
		}
		return false;
	}

	public bool RealLoad()
	{
		// 加载文件
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		// Uses the same plain-then-suffixed naming as _LoadTableAbstract. The first name that
		// loads becomes m_strRealFileName, which CreateOctetsFile and the part-file loads build
		// their names on.
		string strExtendFileName = string.Empty;
		int pos = m_strFileName.LastIndexOf('.');
		if (pos >= 0)
		{
			if (m_strFileName.Substring(pos + 1) == "bytes")
			{
				int pos1 = m_strFileName.Substring(0, pos).LastIndexOf('.');
				if (pos1 >= 0)
				{
					pos = pos1;
				}
			}
			strExtendFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
		}
		else
		{
			strExtendFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strExtendFileName))
		{
			m_strRealFileName = strExtendFileName;
			return true;
		}
		return false;
	}

	public bool _RealLoad(string strFileName)
	{
		// After one successful load, any later call returns true whatever name it is given.
		if (m_bRealLoad)
		{
			return true;
		}
		if (strFileName == string.Empty)
		{
			return false;
		}
		// Clears the configs and the per-part loaded flags, so that split parts are read again
		// into an empty map.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}

		// 加载文件
		CLogProcessor.Instance().LOG_INF("HeroEquipTable::Load, Begin Load file '{0}'", strFileName);
		if (!m_bIsTabFile)
		{
			if (HeroEquipTable.FileCount==1)
			{
				COctetsStream oStream = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
				{
					CLogProcessor.Instance().LOG_INF("HeroEquipTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try
				{
					// The read order key-to-line, line-to-key, then configs must match the write
					// order in CreateOctetsFile.
					oStream.UnMarshal(m_oMapKey2Line);
					oStream.UnMarshal(m_oMapLine2Key);
					oStream.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("HeroEquipTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}else{
				// Split mode. The index file is read first, then every part it lists is loaded, so
				// the result is the full table.
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				foreach (var item in m_oTableAbstract.m_oMapFileIndex2Count)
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
		string strFileContent = m_pFileReader.ReadFile(strFileName);
		if (strFileContent == null || strFileContent.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("HeroEquipTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		TxtTabFile oTable = new TxtTabFile(false);
		if (!oTable.LoadContent(strFileContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// 加载内容
		uint dwLastRoleId = 0;
		// The line number stored for a row is row + 3, and the log messages use the same number.
		for (int row = 0; row < oTable.GetRowCount(); ++row)
		{
			string strRoleID;
			oTable.GetUtf16StringWithoutEmpty(row, "RoleID", string.Empty, out strRoleID);
			uint RoleID = 0;
			oTable.GetUInt32(row, "RoleID", 0, out RoleID);
			// An empty RoleID on the first row is treated as an empty table and counted as loaded.
			if (strRoleID == string.Empty && row == 0)
			{
				CLogProcessor.Instance().LOG_INF("HeroEquipTable::Load, Column name 'RoleID' is empty in Row {0}!", row + 3);
					m_bRealLoad = true;
					return true;
			}
			
			// 判断是否需要append一行
			HeroEquipCfg oCfg = null;
			if (strRoleID != string.Empty && dwLastRoleId != RoleID || row == 0)
			{
				// 插入一行新主键
				if (_GetHeroEquipCfg(RoleID) != null)
				{
					CLogProcessor.Instance().LOG_CRI("HeroEquipTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, RoleID);
					return false;
				}
				oCfg = new HeroEquipCfg();
				oCfg.m_dwRoleID = RoleID;

				m_oMapCfg[oCfg.m_dwRoleID] = oCfg;
				m_oMapKey2Line[oCfg.m_dwRoleID] = (uint)(row + 3);
				m_oMapLine2Key[(uint)(row + 3)] = oCfg.m_dwRoleID;
			}
			else
			{
				// 改变的属性的是同一行,res_key耍赖皮
				RoleID = dwLastRoleId;
			}
			// A continuation row takes dwLastRoleId, so its columns are added to the previous
			// role's entry.
			oCfg = _GetHeroEquipCfg(RoleID);

			// 注意属性顺序（template生成代码）


			bool bHeroQuality = false;
			EQuality HeroQuality = EQuality.QUALITY_NONE;
			string strHeroQuality;
			oTable.GetUtf16StringWithoutEmpty(row, "HeroQuality", string.Empty, out strHeroQuality);
			bHeroQuality = (strHeroQuality != string.Empty);
			// Rows without a HeroQuality add nothing, but they still keep the current role for the
			// rows that follow.
			if (bHeroQuality)
			{
				if (strHeroQuality == string.Empty) strHeroQuality = "EQuality.QUALITY_NONE";
				try { HeroQuality = (EQuality)Enum.Parse(typeof(EQuality), strHeroQuality); }
				catch (Exception) { CLogProcessor.Instance().LOG_CRI("HeroEquipTable::Load, Column name 'HeroQuality' is error in Row {0}!", row + 3); return false; }

				AllEquip User =  new AllEquip();
				oTable.GetUInt32(row, "Weapon", 0, out User.m_dwWeapon);
				oTable.GetUInt32(row, "Armor", 0, out User.m_dwArmor);
				oTable.GetUInt32(row, "Hand", 0, out User.m_dwHand);
				oTable.GetUInt32(row, "Trousers", 0, out User.m_dwTrousers);
				oTable.GetUInt32(row, "Necklace", 0, out User.m_dwNecklace);
				oTable.GetUInt32(row, "Helmet", 0, out User.m_dwHelmet);

				// A later row with the same quality for the same role replaces the earlier slot
				// set.
				oCfg.m_oQualityEquip[HeroQuality] = User;
			}
			dwLastRoleId = oCfg.m_dwRoleID;
		}
		
		m_bRealLoad = true;
		return true;
	}

	public bool Load(
		CTableMgr oTableMgr,
		OBBENOR.IFileReader pFileReader,
		string strFileName,
		bool bRealLoad,
		bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		// With bRealLoad false, loading is left to the first query.
		if (bRealLoad)
		{
			return RealLoad();
		}
		return true;
	}

	public bool CreateOctetsFile()
	{
		// Binary files are written only from a text source. When the table is not yet loaded,
		// RealLoad runs first.
		if (!m_bIsTabFile)
			return false;
		if (!m_bRealLoad && !RealLoad())
			return false;
		if (HeroEquipTable.FileCount==1)
		{
			COctetsStream oStream = new COctetsStream();
			oStream.Marshal(m_oMapKey2Line);
			oStream.Marshal(m_oMapLine2Key);
			oStream.Marshal(m_oMapCfg);
			System.IO.FileStream fsTable = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fsTable.Write(oStream.Data(), 0, (int)oStream.Size());
			fsTable.Flush();
			fsTable.Close();
		}else{
			
			HeroEquipTableAbstract oTableAbstract = new HeroEquipTableAbstract();
			uint nSpliteCount = 0;
			// The entries per part are rounded up. With 10 entries and FileCount 3, each part
			// holds 4, so parts 1 and 2 hold 4 and part 3 holds 2.
			if (m_oMapCfg.Count % HeroEquipTable.FileCount == 0)
			{
				nSpliteCount = (uint)m_oMapCfg.Count / HeroEquipTable.FileCount;
			}else{
				nSpliteCount = (uint)m_oMapCfg.Count / HeroEquipTable.FileCount + 1;
			}
			COctetsStream oStream = new COctetsStream();
			ushort i = 1;
			uint j = 0;
			foreach (var item in m_oMapCfg)
			{
				TableAbstractData oTableAbstractData = new TableAbstractData();
				oTableAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
				// Part indexes start at 1. _ReadLoadByFileIndex treats index 0 as invalid.
				oTableAbstractData.m_dwIndex = i;
				oStream.Marshal(item.Key);
				oStream.Marshal(item.Value);
				oTableAbstract.m_oMapKey2TableAbstractData[item.Key] = oTableAbstractData;
				j++;
				// The running count is stored after each entry, so a full part records
				// nSpliteCount before j is reset.
				oTableAbstract.m_oMapFileIndex2Count[i] = j;
				if (j == nSpliteCount)
				{
					System.IO.FileStream fsTable = new System.IO.FileStream(m_strRealFileName + i.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					fsTable.Write(oStream.Data(), 0, (int)oStream.Size());
					fsTable.Flush();
					fsTable.Close();
					oStream.Clear();
					j = 0;
					i++;				
				}
			}
			// Writes the last partial part. When the entries divide evenly the stream is empty
			// here and no extra file is written.
			if (oStream.Size() > 0)
			{
				System.IO.FileStream fsTable = new System.IO.FileStream(m_strRealFileName + i.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				fsTable.Write(oStream.Data(), 0, (int)oStream.Size());
				fsTable.Flush();
				fsTable.Close();
				oStream.Clear();
			}

			// The index file holds a compact count and key/abstract pairs, then a compact count
			// and part-index/count pairs. _RealLoadTableAbstract reads it back in this order.
			oStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (var item in oTableAbstract.m_oMapKey2TableAbstractData)
			{
				oStream.Marshal(item.Key);
				oStream.Marshal(item.Value);
			}
			oStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (var item in oTableAbstract.m_oMapFileIndex2Count)
			{
				oStream.Marshal(item.Key);
				oStream.Marshal(item.Value);
			}
			System.IO.FileStream fsTableAb = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fsTableAb.Write(oStream.Data(), 0, (int)oStream.Size());
			fsTableAb.Flush();
			fsTableAb.Close();
		}
		return true;
	}

	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		// Index 0 and an unloaded index both fail. Callers must load the index first.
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
		// A part with no recorded entries is marked loaded without reading a file.
		if (dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}
		// 加载文件
		CLogProcessor.Instance().LOG_INF("HeroEquipTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		COctetsStream oStream = new COctetsStream();
		// Part names come from replacing ".txt." in the path. For example, "HeroEquip.txt.bytes"
		// with index 2 becomes "HeroEquip.txt2.bytes", matching the names CreateOctetsFile writes
		// when the real name ends in ".txt".
		string strFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
		{
			CLogProcessor.Instance().LOG_INF("HeroEquipTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		try
		{
			for(uint i=0;i<dwCount;i++){
				uint key = 0;
				HeroEquipCfg value = new HeroEquipCfg();
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(value);
				// Add throws when a key is already present. The catch below turns that into a
				// failed load.
				m_oMapCfg.Add(key,value);
			}
		}
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("HeroEquipTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}
	
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		// The index is read once and then cached. Text input and FileCount 1 never use it.
		if (m_oTableAbstract != null)
		{
			return true;
		}
		if (HeroEquipTable.FileCount==1){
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
		HeroEquipTableAbstract oTableAbstract = new HeroEquipTableAbstract();
		// 加载文件
		CLogProcessor.Instance().LOG_INF("HeroEquipTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream oStream = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
		{
			CLogProcessor.Instance().LOG_CRI("HeroEquipTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		try
		{
			uint uCount = 0;
			oStream.PopFrontCompactUint32(ref uCount);
			for(uint i=0;i<uCount;i++){
				uint key = 0;
				TableAbstractData value = new TableAbstractData();
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(value);
				oTableAbstract.m_oMapKey2TableAbstractData.Add(key,value);
			}

			oStream.PopFrontCompactUint32(ref uCount);
			for(uint i=0;i<uCount;i++){
				ushort key = 0;
				uint value = 0;
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(ref value);
				oTableAbstract.m_oMapFileIndex2Count.Add(key,value);
				// Every listed part starts as not loaded. _ReadLoadByFileIndex sets its flag after
				// a successful read.
				oTableAbstract.m_oMapFileIndex2Loaded.Add(key,false);
			}
		}
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("HeroEquipTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		m_oTableAbstract = oTableAbstract;
		// Copies the lines into both line maps, so GetLineByKey, GetKeyByLine and GetCount work
		// without loading any part file.
		foreach (var item in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
			m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
		}
		return true;
	}


	// 主键查询接口
	public HeroEquipCfg GetHeroEquipCfg(uint key)
	{
		// A cached entry is returned without touching files.
		HeroEquipCfg pCfg = null;
		// 下面这一段GetCount也有，多个id公用，所以判断一次，效率都高
		if (m_oMapCfg.TryGetValue(key, out pCfg) && (pCfg != null))
		{
			return pCfg;
		}
		// In text or single-file mode a miss loads the whole table, once.
		if (HeroEquipTable.FileCount==1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return null;
			}
		}else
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
			// Only the part holding the key is loaded. Its result is not checked, so the lookup
			// below returns null when that load failed.
			_ReadLoadByFileIndex(m_strRealFileName,(ushort)oTableAbstractData.m_dwIndex);
		}
		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}

	/// <summary>
	/// Looks only at configs already in memory and never triggers loading. The text parser uses it
	/// to detect duplicate keys.
	/// </summary>
	private HeroEquipCfg _GetHeroEquipCfg(uint key)
	{
		HeroEquipCfg pCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pCfg))
		{
			return null;
		}
		return pCfg;
	}

	public SortedDictionary<uint, HeroEquipCfg> GetAllHeroEquipCfg()
	{
		// Forces a full load, which in split mode reads every part file.
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}

	public uint GetLineByKey(uint key)
	{
		if (HeroEquipTable.FileCount==1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0;
			}
		}else{
			if (!_LoadTableAbstract())
			{
				return 0;
			}
		}
		uint dwLine = 0;
		// Returns 0 when the key is missing. The text loader never assigns 0, since it records row
		// + 3.
		if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
		{
			return 0;
		}
		return dwLine;
	}

	public uint GetCount()
	{
		if (HeroEquipTable.FileCount==1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return 0;
			}
		}else{
			if (!_LoadTableAbstract())
			{
				return 0;
			}
		}
		// Counts keys in the line map. In split mode this comes from the index alone.
		return (uint)m_oMapKey2Line.Count;
	}

	public bool GetKeyByLine(uint dwLine, out uint key)
	{
		key = 0;
		if (HeroEquipTable.FileCount==1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return false;
			}
		}else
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

	public SortedDictionary<uint, HeroEquipCfg> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		SortedDictionary<uint, HeroEquipCfg> oDict = new SortedDictionary<uint, HeroEquipCfg>();
		// The result is keyed by line number, so iteration follows file row order rather than
		// RoleID order.
		foreach (var item in m_oMapLine2Key)
		{
			HeroEquipCfg oCfg = GetHeroEquipCfg(item.Value);
			if (oCfg != null)
			{
				oDict.Add(item.Key, oCfg);
			}
		}
		return oDict;
	}

	public bool HasRealLoad { get { return m_bRealLoad; } }

	public string GetFileName() { return m_strFileName; }
	public string GetRealFileName() { return m_strRealFileName; }
	public HeroEquipTableAbstract TableAbstract { get { return m_oTableAbstract; } }


	// 本表的检查
	public bool Check()
	{
		return true;
	}
	
	public void InitUserData()
	{
		
	}
}
