/*
 * Loads first-charge reward records, keyed by their ChargeFen value, from either a tab-separated
 * text table or binary octets files, and answers lookups by key and by source line. Load stores
 * the file settings and may defer reading, and each getter triggers the load it needs on first
 * use. With the static FileCount at 1, a single binary file holds the key/line maps and all
 * records. With a larger value, an abstract file maps each key to a source line and shard index,
 * and shards are read on demand. CreateOctetsFile turns a loaded text table into those binary
 * files, so its write order must match the read order in _RealLoad, _ReadLoadByFileIndex and
 * _RealLoadTableAbstract.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class FirstChargeRewardTable
{
	/// <summary>
	/// Index read from the abstract file in sharded mode: which shard each key lives in and at
	/// which source line, how many records each shard holds, and which shards have already been
	/// read into m_oMapCfg.
	/// </summary>
	public class FirstChargeRewardTableAbstract
	{
		/// <summary>
		/// Set to true per shard once its records are in m_oMapCfg; _RealLoad clears all flags when
		/// it clears the records.
		/// </summary>
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
	}
	
	/// <summary>
	/// Supplies m_strTableFileNameSuffix, which builds the fallback file name when the plain name
	/// fails to load.
	/// </summary>
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	/// <summary>
	/// Name that actually loaded, either m_strFileName or its suffixed form; CreateOctetsFile uses
	/// it as the base of the files it writes, and _LoadTableAbstract treats a non-null value
	/// together with a held abstract as already loaded.
	/// </summary>
	private string m_strRealFileName;
	/// <summary>
	/// True once a full load has finished; _RealLoad returns at once while it is set, and nothing
	/// in this class clears it. Reading single shards through GetFirstChargeReward leaves it false.
	/// </summary>
	private bool m_bRealLoad;
	/// <summary>
	/// Chooses the source format: true for the text table, false for binary octets files.
	/// </summary>
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;

	/// <summary>
	/// Key to source line and the reverse, filled by the text parse, by the single binary file or,
	/// in sharded mode, by the abstract file, so line queries work without reading any shard.
	/// </summary>
	private SortedDictionary<uint ,uint> m_oMapKey2Line = new SortedDictionary<uint ,uint> ();
	private SortedDictionary<uint ,uint> m_oMapLine2Key = new SortedDictionary<uint ,uint> ();
	
	/// <summary>
	/// Records keyed by ChargeFen; in sharded mode it holds only the shards read so far.
	/// </summary>
	private SortedDictionary<uint, FirstChargeReward> m_oMapCfg = new SortedDictionary<uint, FirstChargeReward>();
	
	/// <summary>
	/// Static, so shared by every instance: 1 selects a single binary file, while a larger value is
	/// the number of shards CreateOctetsFile splits the records into and makes binary readers go
	/// through the abstract file.
	/// </summary>
	public static uint FileCount = 1;
	private FirstChargeRewardTableAbstract m_oTableAbstract;
	
	// --------------------------------------------------------------------
	// 构造函数
	// --------------------------------------------------------------------
	public FirstChargeRewardTable ()
	{
	}
	
	/// <summary>
	/// Makes the sharded index available, trying m_strFileName first and then its suffixed form,
	/// and remembers the name that worked. It fails whenever FileCount is 1 or the source is a text
	/// table, because _RealLoadTableAbstract refuses those modes.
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
		
		string strFileNameWithSuffix = string.Empty;
		int iFindIndex;
		// The suffix goes before the extension: with suffix S, 'reward.txt' becomes
		// 'reward_S.txt', 'reward.txt.bytes' becomes 'reward_S.txt.bytes' because a trailing
		// .bytes moves the cut to the dot before it, and 'reward' becomes 'reward_S'.
		iFindIndex = m_strFileName.LastIndexOf('.');
		if (iFindIndex >= 0)
		{
			// 带有.bytes后缀的文件: 后缀插在.bytes前的扩展名之前
			if (m_strFileName.Substring(iFindIndex+1) == "bytes")
			{
				int iFindIndex2;
				iFindIndex2 = m_strFileName.Substring(0, iFindIndex).LastIndexOf('.');
				if (iFindIndex2 >= 0)
				{
					iFindIndex = iFindIndex2;
				}
			}
		
			strFileNameWithSuffix = m_strFileName.Substring(0, iFindIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iFindIndex);
		}
		else
		{
			strFileNameWithSuffix = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		if (_RealLoadTableAbstract(strFileNameWithSuffix))
		{
			m_strRealFileName = strFileNameWithSuffix;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Loads all records, trying the plain file name and then the suffixed one; the name that
	/// succeeds becomes m_strRealFileName.
	/// </summary>
	public bool RealLoad ()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strFileNameWithSuffix = string.Empty;
		int iFindIndex;
		// Builds the suffixed name the same way _LoadTableAbstract does.
		iFindIndex = m_strFileName.LastIndexOf('.');
		if (iFindIndex >= 0)
		{
			// 带有.bytes后缀的文件: 后缀插在.bytes前的扩展名之前
			if (m_strFileName.Substring(iFindIndex+1) == "bytes")
			{
				int iFindIndex2;
				iFindIndex2 = m_strFileName.Substring(0, iFindIndex).LastIndexOf('.');
				if (iFindIndex2 >= 0)
				{
					iFindIndex = iFindIndex2;
				}
			}
		
			strFileNameWithSuffix = m_strFileName.Substring(0, iFindIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iFindIndex);
		}
		else
		{
			strFileNameWithSuffix = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		if (_RealLoad(strFileNameWithSuffix))
		{
			m_strRealFileName = strFileNameWithSuffix;
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Reads everything from one named file, and does nothing after a successful load. Records and
	/// shard flags are cleared first, so a retry after a failed attempt starts empty and no shard
	/// is skipped as already read.
	/// </summary>
	public bool _RealLoad (string strFileName)
	{
		if (m_bRealLoad)
			return true;

		if (strFileName == string.Empty)
			return false;

		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
			
		CLogProcessor.Instance().LOG_INF("FirstChargeRewardTable::Load, Begin Load file '{0}'", strFileName);

		// Binary source: either one file with both line maps and all records, unmarshalled in the
		// order CreateOctetsFile marshals them, or the abstract plus every shard it lists.
		if (!m_bIsTabFile)
		{
			if (FileCount == 1)
			{
				COctetsStream oOctetsStream = new COctetsStream();
			
				if (!m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream))
				{
					CLogProcessor.Instance().LOG_INF("FirstChargeRewardTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
			
				try
				{
					oOctetsStream.UnMarshal(m_oMapKey2Line);
					oOctetsStream.UnMarshal(m_oMapLine2Key);
					oOctetsStream.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				
				// Every listed shard must load; the first failure aborts the whole load and leaves
				// m_bRealLoad false.
				foreach (KeyValuePair<ushort, uint> pairFilesCount in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if (!_ReadLoadByFileIndex(strFileName, pairFilesCount.Key))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, pairFilesCount.Key);
						return false;
					}
				}
			}
			
			m_bRealLoad = true;
			return true;
		}

		// 读取表文件
		string strFileContent = m_pFileReader.ReadFile(strFileName);
		if (strFileContent == null || strFileContent.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("FirstChargeRewardTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		
		TxtTabFile oFirstChargeRewardTableFile = new TxtTabFile(false);
		if (!oFirstChargeRewardTableFile.LoadContent(strFileContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		
		// Key of the record the previous row belonged to; a row that repeats it or leaves
		// ChargeFen empty continues that record.
		uint dwFirstChargeRewardKey = 0;
		
		for (int j = 0; j < oFirstChargeRewardTableFile.GetRowCount(); j++)
		{
			string strChargeFen;
			oFirstChargeRewardTableFile.GetUtf16StringWithoutEmpty(j, "ChargeFen", string.Empty, out strChargeFen);
			uint dwChargeFen = 0;
			oFirstChargeRewardTableFile.GetUInt32(j, "ChargeFen", 0, out dwChargeFen);
			// An empty ChargeFen on the first row means an empty table, which still counts as a
			// successful load.
			if (strChargeFen == string.Empty && j == 0)
			{
				CLogProcessor.Instance().LOG_INF("FirstChargeRewardTable::Load, Column name 'ChargeFen' is empty in Row {0}!", j+3);
				m_bRealLoad = true;
				return true;
			}

			FirstChargeReward oFirstChargeReward = null;

			if ((strChargeFen != string.Empty && dwFirstChargeRewardKey != dwChargeFen) || j == 0)
			{
				if (_GetFirstChargeReward(dwChargeFen) != null)
				{
					CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::Load, Error in line {0}, Key '{1}' already exists!", j+3, dwChargeFen);
					return false;
				}

				oFirstChargeReward = new FirstChargeReward();
				oFirstChargeReward.m_dwChargeFen = dwChargeFen;
				oFirstChargeRewardTableFile.GetUInt32(j, "RewardYuanBao", 0, out oFirstChargeReward.m_dwRewardYuanBao);
				oFirstChargeRewardTableFile.GetUInt32(j, "NormalRewardYuanBao", 0, out oFirstChargeReward.m_dwNormalRewardYuanBao);
				m_oMapCfg[oFirstChargeReward.m_dwChargeFen] = oFirstChargeReward;
				m_oMapKey2Line[oFirstChargeReward.m_dwChargeFen] = (uint)j+3;
				m_oMapLine2Key[(uint)j+3] = oFirstChargeReward.m_dwChargeFen;
			}
			else
			{
				// Continuation rows add no data; they only carry the current key forward.
				dwChargeFen = dwFirstChargeRewardKey;
			}

			oFirstChargeReward = _GetFirstChargeReward(dwChargeFen);


			dwFirstChargeRewardKey = oFirstChargeReward.m_dwChargeFen;
		}

		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Stores the manager, reader, name and format. With bRealLoad false nothing is read now, and
	/// the first getter loads on demand.
	/// </summary>
	public bool Load (CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if (bRealLoad)
			return RealLoad();
		return true;
	}

	/// <summary>
	/// Converts a loaded text table into binary files named after m_strRealFileName; it refuses
	/// binary sources and loads the text first if needed.
	/// </summary>
	public bool CreateOctetsFile ()
	{
		if (!m_bIsTabFile)
			return false;
		
		if (!m_bRealLoad && !RealLoad())
			return false;
		
		if (FileCount == 1)
		{
			COctetsStream oOctetsStream = new COctetsStream();

			oOctetsStream.Marshal(m_oMapKey2Line);
			oOctetsStream.Marshal(m_oMapLine2Key);
			oOctetsStream.Marshal(m_oMapCfg);
			
			FileStream oFileStream;
			// FileMode.Create overwrites any existing file of this name.
			oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}
		else
		{
			FirstChargeRewardTableAbstract pTableAbstract = new FirstChargeRewardTableAbstract();
			
			// Records per shard, rounded up: 10 records with FileCount 3 give 4 per shard, so
			// shards 1, 2 and 3 hold 4, 4 and 2.
			uint dwFileCount = 0;
			if (m_oMapCfg.Count % FileCount == 0)
				dwFileCount = (uint)m_oMapCfg.Count/FileCount;
			else
				dwFileCount = (uint)m_oMapCfg.Count/FileCount+1;
			COctetsStream oOctetsStream = new COctetsStream();
			// Shard numbers start at 1 because _ReadLoadByFileIndex rejects index 0.
			ushort wFileIndex = 1;
			uint dwCount = 0;
			FileStream oFileStream = null;
			foreach (KeyValuePair<uint, FirstChargeReward> pairFirstChargeReward in m_oMapCfg)
			{
				TableAbstractData oTableAbstractData = new TableAbstractData();
				oTableAbstractData.m_dwLine = m_oMapKey2Line[pairFirstChargeReward.Key];
				oTableAbstractData.m_dwIndex = wFileIndex;
				oOctetsStream.Marshal(pairFirstChargeReward.Key);
				oOctetsStream.Marshal(pairFirstChargeReward.Value);
				pTableAbstract.m_oMapKey2TableAbstractData[pairFirstChargeReward.Key] = oTableAbstractData;
				dwCount++;
				
				// Rewritten on each record, so it ends as the shard's final count.
				pTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;
				if (dwCount == dwFileCount)
				{
					oFileStream = new FileStream(m_strRealFileName + wFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
					oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
					oFileStream.Flush();
					oFileStream.Close();
					oOctetsStream.Clear();
					dwCount = 0;
					wFileIndex++;
				}
			}
			// Writes the last, partly filled shard.
			if (oOctetsStream.Size() > 0)
			{
				oFileStream = new FileStream(m_strRealFileName + wFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
				oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
				oFileStream.Flush();
				oFileStream.Close();
				oOctetsStream.Clear();
			}
			
			// Abstract layout that _RealLoadTableAbstract reads back: a compact count and
			// key/abstract pairs, then a compact count and shard-index/record-count pairs.
			oOctetsStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<uint, TableAbstractData> pairTableAbstractData in pTableAbstract.m_oMapKey2TableAbstractData)
			{
				oOctetsStream.Marshal(pairTableAbstractData.Key);
				oOctetsStream.Marshal(pairTableAbstractData.Value);
			}
			
			oOctetsStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, uint> pairFileIndex2Count in pTableAbstract.m_oMapFileIndex2Count)
			{
				oOctetsStream.Marshal(pairFileIndex2Count.Key);
				oOctetsStream.Marshal(pairFileIndex2Count.Value);
			}
			
			// The abstract takes the plain name, while each shard file appends its index before
			// '.bytes'.
			oFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}
		
		return true;
	}

	/// <summary>
	/// Returns the record for key, or null. A cached record comes back at once. Otherwise
	/// single-file and text modes load the whole table, while sharded mode loads the abstract,
	/// finds the key's shard and reads only that shard. A failed shard read is not reported here;
	/// the final lookup simply finds nothing.
	/// </summary>
	public FirstChargeReward GetFirstChargeReward (uint key)
	{
		FirstChargeReward oFirstChargeReward = null;
		if (m_oMapCfg.TryGetValue(key, out oFirstChargeReward) && oFirstChargeReward != null)
		{
			return oFirstChargeReward;
		}
		
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
				return null;
		}
		else
		{
			if (!_LoadTableAbstract())
				return null;
			
			TableAbstractData oTableAbstractData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
				return null;
				
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
		}
		
		oFirstChargeReward = null;
		m_oMapCfg.TryGetValue(key, out oFirstChargeReward);
		
		return oFirstChargeReward;
	}

	/// <summary>
	/// Plain cache lookup with no loading, used by the text parse for its duplicate check.
	/// </summary>
	private FirstChargeReward _GetFirstChargeReward (uint key)
	{
		FirstChargeReward oFirstChargeReward = null;
		if (!m_oMapCfg.TryGetValue(key, out oFirstChargeReward))
		{
			return null;
		}
		
		return oFirstChargeReward;
	}

	/// <summary>
	/// Forces a full load, so in sharded mode every shard is read; returns the internal map itself,
	/// or null when loading fails.
	/// </summary>
	public SortedDictionary<uint, FirstChargeReward> GetAllFirstChargeReward ()
	{
		if (!m_bRealLoad && !RealLoad())
			return null;

		return m_oMapCfg;
	}

	/// <summary>
	/// In sharded mode only the abstract is needed, since it fills the line maps. Returns 0 when
	/// loading fails or the key is absent.
	/// </summary>
	public uint GetLineByKey (uint key)
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
				return 0;
		}
		else
		{
			if (!_LoadTableAbstract())
				return 0;
		}
		
		uint dwLine = 0;
		if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
		{
			return 0;
		}
		
		return dwLine;
	}
	
	/// <summary>
	/// Counts the key-to-line map, which in sharded mode covers every key in the abstract even
	/// before any shard is read.
	/// </summary>
	public uint GetCount ()
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
				return 0;
		}
		else
		{
			if (!_LoadTableAbstract())
				return 0;
		}

		return (uint)m_oMapKey2Line.Count;
	}

	public bool GetKeyByLine (uint dwLine, out uint key)
	{
		// key stays 0 whenever the result is false.
		key = 0;
		
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
				return false;
		}
		else
		{
			if (!_LoadTableAbstract())
				return false;
		}
		
		if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
		{
			return false;
		}
			
		return true;
	}

	/// <summary>
	/// Builds a new map keyed by source line, in line order; keys whose record cannot be found are
	/// left out.
	/// </summary>
	public SortedDictionary<uint, FirstChargeReward> GetAllTableCfgSortByLine ()
	{
		if (!m_bRealLoad && !RealLoad())
			return null;

		SortedDictionary<uint, FirstChargeReward> mapSortLine = new SortedDictionary<uint, FirstChargeReward>();
		foreach (KeyValuePair<uint, uint> pairLine2Key in m_oMapLine2Key)
		{
			FirstChargeReward pCfg = GetFirstChargeReward(pairLine2Key.Value);
			if (pCfg != null)
			{
				mapSortLine.Add(pairLine2Key.Key, pCfg);
			}
		}

		return mapSortLine;
	}

	public bool HasRealLoad {
		get {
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
	/// Reads one shard's records into m_oMapCfg. It needs the abstract and a nonzero index, returns
	/// at once for a shard already read, and marks a shard with no recorded count as read without
	/// opening any file.
	/// </summary>
	private bool _ReadLoadByFileIndex (string strFilePath, ushort wFileIndex)
	{
		if (wFileIndex == 0)
			return false;
		
		if (m_oTableAbstract == null)
			return false;
		
		bool bHasLoad = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bHasLoad) && bHasLoad)
			return true;
		
		uint dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		
		if (dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}
		
		CLogProcessor.Instance().LOG_INF("FirstChargeRewardTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		
		COctetsStream oOctetsStream = new COctetsStream();
		
		// The shard name comes from putting the index after '.txt', so 'reward.txt.bytes' with
		// index 2 becomes 'reward.txt2.bytes'; a path without '.txt.' is used unchanged.
		string strFilePathWithIndex = strFilePath.Replace(".txt.", ".txt"+wFileIndex+".");
		if (!m_pFileReader.ReadOctetsFile(strFilePathWithIndex, oOctetsStream))
		{
			CLogProcessor.Instance().LOG_INF("FirstChargeRewardTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		
		try
		{
			for (uint i =0; i < dwCount; i++)
			{
				uint dwKey = 0;
				FirstChargeReward pContainer = new FirstChargeReward();
				oOctetsStream.UnMarshal(ref dwKey);
				oOctetsStream.UnMarshal(pContainer);

				// Add throws on a key that is already present, which the catch below reports as an
				// unmarshal error.
				m_oMapCfg.Add(dwKey, pContainer);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		// Marked only after every record of the shard was read.
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		
		return true;
	}
	
	/// <summary>
	/// Parses the abstract file; once an abstract is held it returns true for any path. Text
	/// sources and FileCount 1 have no abstract, so they return false.
	/// </summary>
	private bool _RealLoadTableAbstract (string strFilePath)
	{
		if (m_oTableAbstract != null)
			return true;
		
		if (FileCount == 1)
			return false;
		
		if (m_bIsTabFile)
			return false;
		
		if (strFilePath == string.Empty)
			return false;
		
		FirstChargeRewardTableAbstract pTableAbstract = new FirstChargeRewardTableAbstract();
		
		CLogProcessor.Instance().LOG_INF("FirstChargeRewardTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

		COctetsStream oOctetsStream = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream))
		{
			CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		
		try
		{
			uint dwCount = 0;
			oOctetsStream.PopFrontCompactUint32(ref dwCount);
			for (uint i =0; i < dwCount; i++)
			{
				uint dwKey = 0;
				TableAbstractData pContainer = new TableAbstractData();
				oOctetsStream.UnMarshal(ref dwKey);
				oOctetsStream.UnMarshal(pContainer);
				pTableAbstract.m_oMapKey2TableAbstractData.Add(dwKey, pContainer);
			}
			
			oOctetsStream.PopFrontCompactUint32(ref dwCount);
			for (uint i =0; i < dwCount; i++)
			{
				ushort wFileCount = 0;
				uint dwCount2 = 0;
				oOctetsStream.UnMarshal(ref wFileCount);
				oOctetsStream.UnMarshal(ref dwCount2);
				pTableAbstract.m_oMapFileIndex2Count.Add(wFileCount, dwCount2);
				pTableAbstract.m_oMapFileIndex2Loaded.Add(wFileCount, false);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("FirstChargeRewardTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		
		// Assigned only after a complete parse, so a failure leaves m_oTableAbstract null and a
		// later call tries again.
		m_oTableAbstract = pTableAbstract;
		
		// Copies each key's line into both line maps so line queries work before any shard is
		// read.
		foreach (KeyValuePair<uint, TableAbstractData> pairTableAbstractData in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[pairTableAbstractData.Key] = pairTableAbstractData.Value.m_dwLine;
			m_oMapLine2Key[pairTableAbstractData.Value.m_dwLine] = pairTableAbstractData.Key;
		}

		return true;
	}
	
	public FirstChargeRewardTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

	/// <summary>
	/// Performs no checks and always reports success.
	/// </summary>
	public bool Check ()
	{
		return true;
	}

	public void InitUserData ()
	{
	}
}
