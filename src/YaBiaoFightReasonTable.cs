/*
 * Loads configuration records keyed by a byte, either from a tab-separated text file or from
 * binary octets files, into three sorted maps: key to record, key to source line, and line to key.
 * Load stores the file reader, file name and mode, and RealLoad reads the data either then or
 * later, when a getter first needs it. In binary mode with FileCount above 1, a directory file
 * maps each key to its line and part number, and stores the record count of each part. Parts are
 * then read one at a time as GetYaBiaoFightReason asks for keys in them. CreateOctetsFile writes
 * the data loaded from text into the same binary layouts that the binary loaders read.
 */
using System;
using System.Collections.Generic;
using OBBENOR;
using UnityEngine;

public class YaBiaoFightReasonTable

{
	#region TableAbstractData related

	/// <summary>
	/// Directory for the multi-part binary layout; _RealLoadTableAbstract fills it, and
	/// _ReadLoadByFileIndex marks each part true in m_oMapFileIndex2Loaded after reading that part.
	/// </summary>
	public class YaBiaoFightReasonTableAbstract
	{
		//该文件的编号是否已加载
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		//该文件的编号对应的记录总数
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		//从索引键值到索引编号、行号和文件名的映射表，由目录文件构建
		public SortedDictionary<byte, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<byte, TableAbstractData>();
	};

	//分为几个文件存储数据的个数
	public static UInt32 FileCount = 1;
	/// <summary>
	/// Stays null until a directory parses completely; after that, _RealLoadTableAbstract returns
	/// true without reading the file again.
	/// </summary>
	private YaBiaoFightReasonTableAbstract m_oTableAbstract;

	//加载目录
	bool _LoadTableAbstract()
	{
		// Returns early only when both a directory and the successful file name are already known.
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}

		if(_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileName = string.Empty;
		// Inserts "_" plus the manager's suffix before the extension; with suffix S, "a.txt.bytes"
		// steps back past ".bytes" to give "a_S.txt.bytes", "a.txt" gives "a_S.txt", and "a" gives
		// "a_S".
		int dotIndex = m_strFileName.LastIndexOf('.');
		if(dotIndex >= 0)
		{
			//.bytes
			if(m_strFileName.Substring(dotIndex + 1) == "bytes")
			{
				int tempIndex = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
				if(tempIndex >= 0)
				{
					dotIndex = tempIndex;
				}
			}

			strFileName = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if(_RealLoadTableAbstract(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Tries the given name first and the suffixed name second, then records in m_strRealFileName
	/// whichever one loaded; CreateOctetsFile and part lookups build their paths from that recorded
	/// name.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFileName = string.Empty;
		int dotIndex = m_strFileName.LastIndexOf('.');
		if (dotIndex >= 0)
		{
			//.bytes
			if (m_strFileName.Substring(dotIndex + 1) == "bytes")
			{
				int tempIndex = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
				if (tempIndex >= 0)
				{
					dotIndex = tempIndex;
				}
			}

			strFileName = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}

		return false;
	}

	public bool _RealLoad(string strFileName)
	{
		// Once a load has succeeded, any later call is a no-op, whatever file name is passed.
		if (m_bRealLoad)
		{
			return true;
		}
		if (strFileName == string.Empty)
		{
			return false;
		}
		// Records and part-loaded flags are reset so that a reload starts from an empty record
		// map.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

		CLogProcessor.Instance().LOG_INF("YaBiaoFightReasonTable::Load, Begin Load file '{0}'", strFileName);
		if (!m_bIsTabFile)
		{
			// The single binary file holds the key-to-line, line-to-key and record maps in this
			// order, which must match the marshal order in CreateOctetsFile.
			if (FileCount == 1)
			{
				COctetsStream os = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, os))
				{
					CLogProcessor.Instance().LOG_INF("YaBiaoFightReasonTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				

				try
				{
					os.UnMarshal(m_oMapKey2Line);
					os.UnMarshal(m_oMapLine2Key);
					os.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// Multi-part mode reads the directory from this name, then every part listed in
				// the count map; it stops at the first part that fails.
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}

				foreach (KeyValuePair<ushort, UInt32> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if (!_ReadLoadByFileIndex(strFileName, kvp.Key))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvp.Key);
						return false;
					}
				}
			}

			// Set only after every read has succeeded, so a failed load is tried again on the next
			// access.
			m_bRealLoad = true;
			return true;
		}

		string content = m_pFileReader.ReadFile(strFileName);
		if (content == null || content.Equals(string.Empty))
		{
            CLogProcessor.Instance().LOG_INF("YaBiaoFightReasonTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

        TxtTabFile oTableFile = new TxtTabFile(false);
		if (!oTableFile.LoadContent(content))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Holds the key of the last record created, so that following rows with the same or an
		// empty ID are not treated as new records.
		byte key = 0;
		for (int i = 0; i < oTableFile.GetRowCount(); ++i)
		{
		    string strKeyName;
            oTableFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strKeyName);
		    byte btKey;
            oTableFile.Getbyte(i, "ID", 0, out btKey);
			// An empty ID in the first row means the table has no data; this counts as a
			// successful load that leaves the maps empty.
			if (strKeyName == string.Empty && i == 0)
			{
				CLogProcessor.Instance().LOG_INF("YaBiaoFightReasonTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);	//表配置是两行，在加上行号从0开始
                m_bRealLoad = true;
                return true; //表里面没有任何数据 跳过
			}
			YaBiaoFightReason oCfgData = null;
			// && binds tighter than ||, so a row starts a record when its ID is non-empty and
			// differs from the previous key, or when it is the first row; for IDs 5, 5, 7 this
			// creates 5, skips the second row, then creates 7.
			if (strKeyName != string.Empty && key != btKey || i == 0)
			{
				// A key that appears again, not next to its earlier row, fails the whole load.
				if (_GetYaBiaoFightReason(btKey) != null)
				{
                    CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, btKey);	//表配置是两行，在加上行号从0开始
					return false;
				}

				oCfgData = new YaBiaoFightReason();
				oCfgData.m_btID = btKey;
                oTableFile.GetUInt32(i, "Rate", 0, out oCfgData.m_dwRate); 
                oTableFile.GetInt32(i, "MinHeroCount", 0, out oCfgData.m_nMinHeroCount); 
                oTableFile.GetInt32(i, "MaxHeroCount", 0, out oCfgData.m_nMaxHeroCount); 
                oTableFile.GetInt32(i, "MinHP", 0, out oCfgData.m_nMinHP); 
                oTableFile.GetInt32(i, "MaxHP", 0, out oCfgData.m_nMaxHP); 
                m_oMapCfg[oCfgData.m_btID] = oCfgData;
                // The same line number goes into both maps, so GetLineByKey and GetKeyByLine stay
                // inverse to each other.
                m_oMapKey2Line[oCfgData.m_btID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = oCfgData.m_btID;
				key = oCfgData.m_btID;
			}
            else
            {
			    // A continuation row resolves to the record it follows.
			    btKey = key;
            }
			oCfgData = _GetYaBiaoFightReason(btKey);

		}
		
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// With bRealLoad false, nothing is read here; the first getter that needs data calls RealLoad.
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

	public bool CreateOctetsFile()
	{
		// Only data parsed from a text table can be converted to binary.
		if (!m_bIsTabFile)
			return false;
		
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return false;
		}

		if (FileCount == 1)
		{
			COctetsStream os = new COctetsStream();

			os.Marshal(m_oMapKey2Line);
			os.Marshal(m_oMapLine2Key);
			os.Marshal(m_oMapCfg);

			// Create truncates any existing file, so no old bytes remain past the new data.
			System.IO.FileStream file = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			file.Write(os.Data(), 0, (int)os.Size());
			file.Flush();
			file.Close();
		}
		else
		{
			YaBiaoFightReasonTableAbstract oTableAsb = new YaBiaoFightReasonTableAbstract();

			UInt32 nRecordCountForEachFile = 0;
			// Ceiling division of records by FileCount; 10 records with FileCount 3 gives 10/3+1 =
			// 4 per part, so parts 1 and 2 hold 4 records and the remaining 2 go to part 3.
			if (m_oMapCfg.Count % FileCount == 0)
			{
				nRecordCountForEachFile = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				nRecordCountForEachFile = (uint)m_oMapCfg.Count / FileCount + 1;
			}

			COctetsStream os = new COctetsStream();

			// Part numbers start at 1, because _ReadLoadByFileIndex rejects index 0.
			ushort wCurtFileIndex = 1;
			UInt32 dwCurtRecordCount = 0;

			System.IO.FileStream file = null;
			foreach (KeyValuePair<byte, YaBiaoFightReason> kvp in m_oMapCfg)
			{
				TableAbstractData oTableAsbData = new TableAbstractData();
				oTableAsbData.m_dwLine = m_oMapKey2Line[kvp.Key];
				oTableAsbData.m_dwIndex = wCurtFileIndex;	//表示记录存储在第几个文件的，文件的编号从1开始

				((IOctetsStream)os).Marshal(kvp.Key);
				os.Marshal((CData)kvp.Value);
				oTableAsb.m_oMapKey2TableAbstractData[kvp.Key] = oTableAsbData;
				dwCurtRecordCount++;
				// Updated after every record, so each part ends up with its final record count.
				oTableAsb.m_oMapFileIndex2Count[wCurtFileIndex] = dwCurtRecordCount;

				if (dwCurtRecordCount == nRecordCountForEachFile)
				{
					// The part path appends the index before ".bytes", for example "a.txt1.bytes"
					// for "a.txt"; _ReadLoadByFileIndex gets the same name by replacing ".txt." in
					// the directory path "a.txt.bytes".
					file = new System.IO.FileStream(m_strRealFileName + wCurtFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					file.Write(os.Data(), 0, (int)os.Size());
					file.Flush();
					file.Close();

					os.Clear();
					dwCurtRecordCount = 0;
					wCurtFileIndex++;
				}
			}

			//剩余的单开一个文件保存
			if (os.Size() > 0)
			{
				file = new System.IO.FileStream(m_strRealFileName + wCurtFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				file.Write(os.Data(), 0, (int)os.Size());
				file.Flush();
				file.Close();

				os.Clear();
			}

			// Directory layout: a compact count, key and TableAbstractData pairs, another compact
			// count, then part index and record count pairs, in the order _RealLoadTableAbstract
			// reads them.
			os.PushBackCompactUint32((uint)oTableAsb.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<byte, TableAbstractData> kvp in oTableAsb.m_oMapKey2TableAbstractData)
			{
				((IOctetsStream)os).Marshal(kvp.Key);
				os.Marshal((CData)kvp.Value);
			}

			os.PushBackCompactUint32((uint)oTableAsb.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, UInt32> kvp in oTableAsb.m_oMapFileIndex2Count)
			{
				((IOctetsStream)os).Marshal(kvp.Key);
				((IOctetsStream)os).Marshal(kvp.Value);
			}

			file = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			file.Write(os.Data(), 0, (int)os.Size());
			file.Flush();
			file.Close();
		}

		return true;
	}


	/// <summary>
	/// A cached record is returned at once; otherwise this loads the whole table, or in multi-part
	/// binary mode only the directory and the one part holding the key, and then looks the key up
	/// again.
	/// </summary>
	public YaBiaoFightReason GetYaBiaoFightReason(byte key)
	{
		YaBiaoFightReason oCfgData = null;
		if (m_oMapCfg.TryGetValue(key, out oCfgData) && oCfgData != null)
			return oCfgData;

		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return null;
			}
		}
		else
		{
			if (!_LoadTableAbstract())
				return null;

			TableAbstractData oTableAsbData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAsbData))
			{
				return null;
			}

			// The result is not checked; if the part read fails, the key stays absent and the
			// final lookup returns null.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAsbData.m_dwIndex);
		}

		oCfgData = null;
		m_oMapCfg.TryGetValue(key, out oCfgData);
		return oCfgData;
	}

	/// <summary>
	/// Looks up the key without triggering any load, so the text parser can call it to detect
	/// duplicate keys.
	/// </summary>
	private YaBiaoFightReason _GetYaBiaoFightReason(byte key)
	{
		YaBiaoFightReason oCfgData = null;
		if (!m_oMapCfg.TryGetValue(key, out oCfgData))
			return null;
		return oCfgData;
	}

	/// <summary>
	/// Returns the live internal map, so a caller's changes affect later lookups.
	/// </summary>
	public SortedDictionary<byte, YaBiaoFightReason> GetAllYaBiaoFightReason()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return null;
		}

		return m_oMapCfg;
	}

	/// <summary>
	/// Returns 0 both for an unknown key and for a failed load. In multi-part mode only the
	/// directory is needed, because it fills the line maps.
	/// </summary>
	public UInt32 GetLineByKey(byte key)
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return 0;
			}
		}
		else
		{
			if (!_LoadTableAbstract())
				return 0;
		}

		UInt32 line = 0;
		if (!m_oMapKey2Line.TryGetValue(key, out line))
		{
			return 0;
		}

		return line;
	}

	/// <summary>
	/// Counts entries in the key-to-line map, so in multi-part mode the total comes from the
	/// directory without reading any part.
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
		else
		{
			if (!_LoadTableAbstract())
				return 0;
		}

		return (uint)m_oMapKey2Line.Count;
	}

	/// <summary>
	/// key is set to 0 before any exit, so it is defined even when the result is false.
	/// </summary>
	public bool GetKeyByLine(UInt32 dwLine, out byte key)
	{
		key = 0;

		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{
				if (!RealLoad())
					return false;
			}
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
	/// Builds a new map ordered by source line; each record is fetched through
	/// GetYaBiaoFightReason.
	/// </summary>
	public SortedDictionary<uint, YaBiaoFightReason> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
				return null;
		}

		SortedDictionary<uint, YaBiaoFightReason> map = new SortedDictionary<uint, YaBiaoFightReason>();
		foreach (KeyValuePair<uint, byte> kvp in m_oMapLine2Key)
		{
			YaBiaoFightReason oTableCfg = GetYaBiaoFightReason(kvp.Value);
			if (oTableCfg != null)
			{
                map.Add(kvp.Key, oTableCfg);
			}
		}

		return map;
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
	/// Returns true without reading when the part is already loaded or holds zero records; returns
	/// false when no directory is loaded or the index is 0.
	/// </summary>
	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		if (wFileIndex == 0)
			return false;

		if (m_oTableAbstract == null)
			return false;

		bool bLoaded = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
			return true;

		UInt32 dwRecordCountInFile = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwRecordCountInFile);
		if (dwRecordCountInFile == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("YaBiaoFightReasonTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		COctetsStream os = new COctetsStream();

		//修改加载文件名，添加索引
		string strFilePathTemp = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if (!m_pFileReader.ReadOctetsFile(strFilePathTemp, os))
		{
			CLogProcessor.Instance().LOG_INF("YaBiaoFightReasonTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}

		try
		{
			// Reads exactly the count listed in the directory; if a key is already in m_oMapCfg,
			// Add throws and the catch turns that into false.
			for (UInt32 i = 0; i < dwRecordCountInFile; ++i)
			{
				byte key = 0;
				YaBiaoFightReason oCfgData = new YaBiaoFightReason();
				((IOctetsStream)os).UnMarshal(ref key);
				os.UnMarshal((CData)oCfgData);
				m_oMapCfg.Add(key, oCfgData);
			}
		}
		catch (Exception)
		{
            CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		// The part is marked loaded only after all its records are read, so a failed part is read
		// again on the next request.
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}
	/// <summary>
	/// Returns false in single-file or tab mode, so callers fall back to a different loading path.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (m_oTableAbstract != null)
			return true;

		if (FileCount == 1)
			return false;

		if (m_bIsTabFile)
			return false;

		if (strFilePath == string.Empty)
		{
			return false;
		}

		YaBiaoFightReasonTableAbstract oTableAbs = new YaBiaoFightReasonTableAbstract();

		CLogProcessor.Instance().LOG_INF("YaBiaoFightReasonTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream os = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, os))
		{
			CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		try
		{
			UInt32 dwRecordCount = 0;
			os.PopFrontCompactUint32(ref dwRecordCount);
			for (UInt32 i = 0; i < dwRecordCount; ++i)
			{
				byte key = 0;
				TableAbstractData oTableAsb = new TableAbstractData();
				((IOctetsStream)os).UnMarshal(ref key);
				os.UnMarshal((CData)oTableAsb);

				oTableAbs.m_oMapKey2TableAbstractData.Add(key, oTableAsb);
			}

			os.PopFrontCompactUint32(ref dwRecordCount);
			for (UInt32 i = 0; i < dwRecordCount; ++i)
			{
				ushort fileidx = 0;
				UInt32 count = 0;
				((IOctetsStream)os).UnMarshal(ref fileidx);
				((IOctetsStream)os).UnMarshal(ref count);
				oTableAbs.m_oMapFileIndex2Count.Add(fileidx, count);
				// Each listed part starts out marked as not loaded.
				oTableAbs.m_oMapFileIndex2Loaded.Add(fileidx, false);
			}
		}
		catch (Exception)
		{
            CLogProcessor.Instance().LOG_CRI("YaBiaoFightReasonTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		// Assigned only after a full parse, so a failed parse leaves the field null and a later
		// call tries again.
		m_oTableAbstract = oTableAbs;
		// Copies the line numbers from the directory into the line maps, so line and count queries
		// work before any part is read.
		foreach (KeyValuePair<byte, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
			m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
		}
		return true;
	}

	public YaBiaoFightReasonTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

#endregion TableAbstractData related

	/// <summary>
	/// Always reports success; no rows are validated.
	/// </summary>
	public bool Check()
	{
		return true;
	}

	public void InitUserData()
	{
	}

	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	IFileReader m_pFileReader;
    SortedDictionary<byte, uint> m_oMapKey2Line = new SortedDictionary<byte, uint>();
    SortedDictionary<uint, byte> m_oMapLine2Key = new SortedDictionary<uint, byte>();
    SortedDictionary<byte, YaBiaoFightReason> m_oMapCfg = new SortedDictionary<byte, YaBiaoFightReason>();
};
