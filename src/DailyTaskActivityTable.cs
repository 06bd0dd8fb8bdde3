/*
 * Loads a keyed table of daily-task activity boxes, either by parsing a tab-separated text sheet
 * or by unmarshalling binary .bytes data, and can write a parsed sheet back out as binary. Load
 * records the reader and file name and may defer the read, so the getters load on first use
 * through RealLoad, which tries the given name and then a name with the manager's suffix inserted.
 * Three maps hold the shared state: key to line, line to key, and key to config, where lines count
 * from 3 as in the sheet. When the static FileCount is above 1 and input is binary, a summary file
 * gives each key's line and part index, and parts are read on demand.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class DailyTaskActivityTable
{
	/// <summary>
	/// Supplies the file-name suffix for the fallback name tried after the plain name fails.
	/// </summary>
	private CTableMgr m_oTableMgr;
	private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
	/// <summary>
	/// Inverse of the key-to-line map; it is filled at the same points, so the two stay in step.
	/// </summary>
	private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
	private SortedDictionary<ushort, DailyTaskActivityConf> m_oMapCfg = new SortedDictionary<ushort, DailyTaskActivityConf>();
	/// <summary>
	/// Name passed to Load; m_strRealFileName holds whichever variant actually loaded, and
	/// CreateOctetsFile builds its output names from the latter.
	/// </summary>
	private string m_strFileName;
	private string m_strRealFileName;
	/// <summary>
	/// Set once a full load succeeds; _RealLoad then returns true at once, so the maps are never
	/// read twice.
	/// </summary>
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;

	/// <summary>
	/// Holds the split-mode summary: which part files are loaded, how many entries each holds, and
	/// each key's line and part index.
	/// </summary>
	public class DailyTaskActivityTableAbstract //--一致性检查用
	{
		//--Map键值是物理文件序号
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>(); //--是否已经加载
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>(); //--该物理文件中的个数
    		//--配置文件摘要内容
		public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>(); //--key->Line, Key->Index
	};
	/// <summary>
	/// Stays null until a whole summary file parses, so a partial read never leaves a half-filled
	/// summary here.
	/// </summary>
	private DailyTaskActivityTableAbstract m_oTableAbstract; //--一致性检查用
	/// <summary>
	/// Static, so one value governs every instance; 1 means a single binary file, larger values
	/// mean the split format.
	/// </summary>
	public static uint FileCount = 1;

	/// <summary>
	/// Loads only the summary in split mode, trying the plain name and then the suffixed name the
	/// same way RealLoad does.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		// Both must be set, since a summary loaded through _RealLoad does not record the real file
		// name.
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}

		if ( _RealLoadTableAbstract(m_strFileName) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFile = string.Empty;
		int iExtPos = m_strFileName.LastIndexOf('.');
		if (iExtPos >= 0)
		{
			// For a name like "a.txt.bytes" the suffix goes before ".txt", so the insert point
			// moves back one extension.
			if (m_strFileName.Substring(iExtPos+1) == "bytes" )                                                                                                     
			{
				int nPos = m_strFileName.Substring(0, iExtPos).LastIndexOf('.');
				if (nPos >= 0)
				{
					iExtPos = nPos;
				}
			}
			// Example with suffix S: "a.txt.bytes" becomes "a_S.txt.bytes" and "a.txt" becomes
			// "a_S.txt"; a name with no dot becomes "a_S".
			strFile = m_strFileName.Substring(0, iExtPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iExtPos);
		}
		else
		{
			strFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if ( _RealLoadTableAbstract(strFile) )
		{
			m_strRealFileName = strFile;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Tries the plain name first and the suffixed name second; the name that worked becomes the
	/// real file name.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFile = string.Empty;
		int iExtPos = m_strFileName.LastIndexOf('.');
		if (iExtPos >= 0)
		{
			if (m_strFileName.Substring(iExtPos+1) == "bytes" )                                                                                                     
			{
				int nPos = m_strFileName.Substring(0, iExtPos).LastIndexOf('.');
				if (nPos >= 0)
				{
					iExtPos = nPos;
				}
			}
			strFile = m_strFileName.Substring(0, iExtPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iExtPos);
		}
		else
		{
			strFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(strFile))
		{
			m_strRealFileName = strFile;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Reads one concrete file into the maps; the format depends on m_bIsTabFile and, for binary
	/// input, on FileCount.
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

		// Only the row map is cleared, and only when no split summary is loaded, so rows already
		// read from parts are kept. The key and line maps keep whatever entries they already
		// hold.
		if (m_oTableAbstract == null)
		{
			m_oMapCfg.Clear();
		}

		CLogProcessor.Instance().LOG_INF("DailyTaskActivityTable::Load, Begin Load file '{0}'", strFileName);

		if (!m_bIsTabFile)
		{
			// Single-file binary holds the three maps back to back, in the order CreateOctetsFile
			// writes them.
			if (FileCount == 1)
			{
				COctetsStream oDataStream = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oDataStream))
				{
					CLogProcessor.Instance().LOG_INF("DailyTaskActivityTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}

				try
				{
					//--必须按存储时的顺序读取
					oDataStream.UnMarshal(m_oMapKey2Line);
					oDataStream.UnMarshal(m_oMapLine2Key);
					oDataStream.UnMarshal(m_oMapCfg);
				}
				catch(Exception)
				{
					CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else //--一致性检查用
			{
				// Split mode first reads the summary, which also fills the key and line maps, then
				// every part it lists; any failing part fails the whole load.
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}

				foreach (KeyValuePair<ushort, uint> _pair in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if ( !_ReadLoadByFileIndex(strFileName, _pair.Key) )
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, _pair.Key);
						return false;
					}
				}
			}
			
			m_bRealLoad = true;
			return true;
		}

		//--Read file into array
		string szContents = m_pFileReader.ReadFile(strFileName);
		if (szContents == null || szContents.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("DailyTaskActivityTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		TxtTabFile oTableFile = new TxtTabFile(false);
		if (!oTableFile.LoadContent(szContents))
		{	
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		ushort wLastBoxID = 0;
		// Each sheet row either starts a new box or adds one item to the box above it.
		for (int i = 0; i < oTableFile.GetRowCount(); i++)
		{
			string s;
			oTableFile.GetUtf16StringWithoutEmpty(i, "BoxID", string.Empty, out s);
			ushort wBoxID = 0;
			oTableFile.GetUInt16(i, "BoxID", 0, out wBoxID);
			// An empty BoxID on the first row ends the load with success and no entries.
			if (s == string.Empty && i == 0)
			{
				CLogProcessor.Instance().LOG_INF("DailyTaskActivityTable::Load, Column name 'BoxID' is empty in Row {0}!", i+3); //--Begin Row is No.3
				//--先前的版本是由于这样而return false, 导致配置表csv的第一行为空(模板行)时, Load直接false, 但其实第一行是空的话, 后面的几行是不会继续添加的.
				//--这样做配置表csv的第一行是可以不为空的, 在Set属性的时候坐标会产生问题, 可能csv表的左上角第一个被配置表的定义覆盖, set属性会失败
				m_bRealLoad = true;
				return true;
			}

			DailyTaskActivityConf pCfg = null;
			// A row starts a new box when its BoxID is present and differs from the previous
			// row's; otherwise it continues the previous box. Example: BoxIDs 5, blank, 5, 7 give
			// two boxes, 5 with three rows and 7 with one.
			if ((s != string.Empty && wLastBoxID != wBoxID) || i == 0)
			{
				// A key that reappears after a different key has come between is rejected, since
				// that box already exists.
				if (_GetDailyTaskActivityConf(wBoxID) != null)
				{
					CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::Load, Error in line {0}, Key '{1}' already exists!", i+3, wBoxID); //--Begin Row is No.3
					return false;
				}
				pCfg = new DailyTaskActivityConf();
				pCfg.m_wBoxID = wBoxID;
				oTableFile.GetUInt16(i, "NeedActivity", 0, out pCfg.m_wNeedActivity);
				oTableFile.GetUInt32(i, "Exp", 0, out pCfg.m_dwExp);
				oTableFile.GetInt32(i, "Gold", 0, out pCfg.m_nGold);
				oTableFile.GetUInt32(i, "YuanBao", 0, out pCfg.m_dwYuanBao);
				m_oMapCfg[pCfg.m_wBoxID] = pCfg;
				m_oMapKey2Line[pCfg.m_wBoxID] = (uint)(i+3); //--Begin Row is No.3
				m_oMapLine2Key[(uint)(i+3)] = pCfg.m_wBoxID;
			}
			else
			{
				// A continuation row borrows the previous key so its item joins that box.
				wBoxID = wLastBoxID;
			}
			// Uses the lookup that never triggers a load, since this runs in the middle of a load.
			pCfg = _GetDailyTaskActivityConf(wBoxID);


			bool bNotEmpty = false;
			{
				ItemChangeInfo pItem = new ItemChangeInfo();
				string ss;
				oTableFile.GetUtf16StringWithoutEmpty(i, "ItemID", string.Empty, out ss);
				bNotEmpty = ss != string.Empty;
				// Rows with an empty ItemID add no item, so a box row may carry only the box
				// fields.
				if ( bNotEmpty )
				{
					oTableFile.GetUInt32(i, "ItemID", 0, out pItem.m_dwItemID);
					oTableFile.GetUInt16(i, "ItemCount", 0, out pItem.m_wItemDelta);
					pCfg.m_oItems.Add(pItem);
				}
			}
			wLastBoxID = pCfg.m_wBoxID;
		}

		m_bRealLoad = true;

		return true;
	}


	/// <summary>
	/// 加载表
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if ( bRealLoad )
		{
			return RealLoad();
		}
		return true;
	}

	/// <summary>
	/// Converts a parsed sheet into binary; it refuses binary input and loads the sheet first if
	/// needed.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if ( !m_bIsTabFile )
		{
			return false;
		}

		if ( !m_bRealLoad && !RealLoad() )
		{
			return false;
		}

		if (FileCount == 1)
		{
			COctetsStream oDataStream = new COctetsStream();
			//--必须按存储时的顺序写入
			oDataStream.Marshal(m_oMapKey2Line); 
			oDataStream.Marshal(m_oMapLine2Key);
			oDataStream.Marshal(m_oMapCfg);

			// Output is the real file name plus ".bytes", for example "a.txt" gives "a.txt.bytes".
			FileStream oBinaryOutput = new FileStream(m_strRealFileName+".bytes", FileMode.Create, FileAccess.Write);	
			oBinaryOutput.Write(oDataStream.Data(), 0, (int)oDataStream.Size());	
			oBinaryOutput.Flush();
			oBinaryOutput.Close();
		}
		else
		//--给一致性检查获取文件摘要信息用, 以下有用到这些摘要信息从文件读取指定行对应的内容
		{
			DailyTaskActivityTableAbstract ta = new DailyTaskActivityTableAbstract();
			uint dwLimitCount = 0;
			// Entries per part are the count divided by FileCount, rounded up: 10 entries over 3
			// parts give 4, so parts hold 4, 4 and 2.
			if (m_oMapCfg.Count%(long)FileCount == 0)
			{
				dwLimitCount = (uint)m_oMapCfg.Count/FileCount;
			}
			else
			{
				dwLimitCount = (uint)m_oMapCfg.Count/FileCount+1;
			}

			COctetsStream _stream = new COctetsStream();
			ushort FileIndex = 1;
			uint dwInFileCount = 0;
			FileStream oBinaryOutput = null;
			// Walks keys in ascending order, so each part holds a contiguous key range.
			foreach (KeyValuePair<ushort, DailyTaskActivityConf> _pair in m_oMapCfg)
			{
				TableAbstractData _taad = new TableAbstractData();
				_taad.m_dwLine = m_oMapKey2Line[_pair.Key];
				_taad.m_dwIndex = FileIndex;

				_stream.Marshal(_pair.Key);
				_stream.Marshal(_pair.Value);
				ta.m_oMapKey2TableAbstractData[_pair.Key] = _taad;

				++dwInFileCount;
				ta.m_oMapFileIndex2Count[FileIndex] = dwInFileCount;

				// A full part is written and the buffer reset; the index only advances here, so
				// indices run from 1 upward.
				if (dwInFileCount == dwLimitCount)
				{
					// Part names append the index to the real name, for example "a.txt" gives
					// "a.txt1.bytes".
					oBinaryOutput = new FileStream(m_strRealFileName + FileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
					oBinaryOutput.Write(_stream.Data(), 0, (int)_stream.Size());
					oBinaryOutput.Flush();
					oBinaryOutput.Close();

					_stream.Clear();
					dwInFileCount = 0;
					++FileIndex;
				}
			}

			if (_stream.Size() > 0)
			{
				//--最好一个物理文件数据可能不足LimitCount
				oBinaryOutput = new FileStream(m_strRealFileName + FileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				oBinaryOutput.Write(_stream.Data(), 0, (int)_stream.Size());
				oBinaryOutput.Flush();
				oBinaryOutput.Close();

				_stream.Clear();
			}

			// The summary is a count then key and line/index pairs, then a count then index and
			// entry-count pairs, matching what _RealLoadTableAbstract reads.
			_stream.PushBackCompactUint32((uint)ta.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<ushort, TableAbstractData> _pair in ta.m_oMapKey2TableAbstractData)
			{
				_stream.Marshal(_pair.Key);
				_stream.Marshal(_pair.Value);
			}
			_stream.PushBackCompactUint32((uint)ta.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, uint> _pair in ta.m_oMapFileIndex2Count)
			{
				_stream.Marshal(_pair.Key);
				_stream.Marshal(_pair.Value);
			}

			// The summary takes the name the single-file format would use.
			oBinaryOutput = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			oBinaryOutput.Write(_stream.Data(), 0, (int)_stream.Size());
			oBinaryOutput.Flush();
			oBinaryOutput.Close();
		}

		return true;
	}

	/// <summary>
	/// 获得制定Key的信息
	/// </summary>
	public DailyTaskActivityConf GetDailyTaskActivityConf(ushort key)
	{
		DailyTaskActivityConf pValue = null;
		if (m_oMapCfg.TryGetValue(key, out pValue) && pValue != null)
		{
			return pValue;
		}

		if (FileCount == 1 || m_bIsTabFile)
		{
			if ( !m_bRealLoad )
			{
				if ( !RealLoad() )
				{
					return null;
				}
			}
		}
		else //--一致性检查用
		{
			if ( !_LoadTableAbstract() )
			{
				return null;
			}

			TableAbstractData _taad = null;
			if ( !m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out _taad) )
			{
				return null;
			}

			// The part's result is not checked; the final lookup returns null if the key still is
			// not present.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)_taad.m_dwIndex);
		}

		pValue = null;
		m_oMapCfg.TryGetValue(key, out pValue);
		return pValue; //--如果在Load过程中找不到, 在Table.Get里面会默认取对应表结构实现的单例
	}

	/// <summary>
	/// Plain map lookup that never loads; used while the table is being filled.
	/// </summary>
	private DailyTaskActivityConf _GetDailyTaskActivityConf(ushort key)
	{
		DailyTaskActivityConf pValue = null;
		if (!m_oMapCfg.TryGetValue(key, out pValue))
		{
			return null;
		}
		return pValue;
	}

    /// <summary>
    /// Returns the live map, not a copy, so changes by a caller affect the table.
    /// </summary>
    public SortedDictionary<ushort, DailyTaskActivityConf> GetAllDailyTaskActivityConf()
	{
		if (!m_bRealLoad)
		{
			if ( !RealLoad() )
			{
				return null;
			}
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// Returns 0 for an unknown key or a failed load; real lines start at 3, so 0 never names a
	/// row.
	/// </summary>
	public uint GetLineByKey(ushort key)
	{
		if (FileCount == 1 || m_bIsTabFile )
		{
			if ( !m_bRealLoad )
			{
				if ( !RealLoad() )
				{
					return 0;
				}
			}
		}
		else if ( !_LoadTableAbstract() ) //--一致性检查用
		{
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
	/// Counts the key-to-line map, which split mode fills from the summary even before any part is
	/// loaded.
	/// </summary>
	public uint GetCount()
	{
		if ( FileCount == 1 || m_bIsTabFile )
		{
			if ( !m_bRealLoad )
			{
				if ( !RealLoad() )
				{
					return 0;
				}
			}
		}
		else if ( !_LoadTableAbstract() ) //--一致性检查用
		{
			return 0;
		}

		return (uint)m_oMapKey2Line.Count;
	}

	/// <summary>
	/// Returns false with key 0 when the line is unknown or loading fails.
	/// </summary>
	public bool GetKeyByLine(uint dwLine, out ushort key)
	{
		key = 0;

		if ( FileCount == 1 || m_bIsTabFile )
		{
			if ( !m_bRealLoad )
			{
				if ( !RealLoad() )
				{
					return false;
				}
			}
		}
		else if ( !_LoadTableAbstract() ) //--一致性检查用
		{
			return false;
		}

		if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Builds a new map ordered by sheet line; keys whose config cannot be found are left out.
	/// </summary>
	public SortedDictionary<uint, DailyTaskActivityConf> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad)
		{
			if ( !RealLoad() )
			{
				return null;
			}
		}

		SortedDictionary<uint, DailyTaskActivityConf> oTable = new SortedDictionary<uint, DailyTaskActivityConf>();
		foreach (KeyValuePair<uint, ushort> oValue in m_oMapLine2Key)
		{
			// Goes through the loading getter, so in split mode this may read part files.
			DailyTaskActivityConf oConf = GetDailyTaskActivityConf(oValue.Value);
			if (oConf != null)
			{
				oTable.Add(oValue.Key, oConf);
			}
		}

		return oTable;
	}

	public bool HasRealLoad
	{
		get{ return m_bRealLoad; }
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
	/// Loads one part file into the config map; index 0 is rejected because parts are numbered from
	/// 1.
	/// </summary>
	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex) //--一致性检查用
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
		if ( m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded )
		{
			return true;
		}

		uint dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		// A part listed with no entries is marked loaded without reading a file.
		if (dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("DailyTaskActivityTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

		COctetsStream oStream = new COctetsStream();
		//--文件名分为多个文件, 例如DemandStd.txt.bytes会变成DemandStd.txt1.bytes到DemandStd.txtN.bytes
		string filePath = strFilePath.Replace(".txt.", ".txt"+wFileIndex.ToString()+".");
		if (!m_pFileReader.ReadOctetsFile(filePath, oStream))
		{
			CLogProcessor.Instance().LOG_INF("DailyTaskActivityTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}

		try
		{
			//--必须按存储时的顺序读取
			for (uint i = 0; i < dwCount; ++i)
			{
				//--读取大数据
				ushort key = 0;
				DailyTaskActivityConf conf = new DailyTaskActivityConf();
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(conf);
				// Add throws on a key already in the map; the catch turns that into failure,
				// leaving entries read before it in place and the part not marked loaded.
				m_oMapCfg.Add(key, conf);
			}
		}
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

		return true;
	}

	/// <summary>
	/// Reads the summary file only for binary input with FileCount above 1; any other setup returns
	/// false.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath) //--一致性检查用
	{
		if (m_oTableAbstract != null)
		{
			return true;
		}

		if ( FileCount == 1 )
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

		DailyTaskActivityTableAbstract ta = new DailyTaskActivityTableAbstract();

		CLogProcessor.Instance().LOG_INF("DailyTaskActivityTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

		COctetsStream oStream = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
		{
			CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}

		try
		{
			uint dwCount = 0;
			oStream.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; ++i)
			{
				ushort key = 0;
				TableAbstractData _taad = new TableAbstractData();
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(_taad);
				ta.m_oMapKey2TableAbstractData.Add(key, _taad);
			}
			oStream.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; ++i)
			{
				ushort key = 0;
				uint value = 0;
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(ref value);
				ta.m_oMapFileIndex2Count.Add(key, value);
				ta.m_oMapFileIndex2Loaded.Add(key, false);
			}
		}
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("DailyTaskActivityTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		m_oTableAbstract = ta;

		// Copies each key's line into both line maps, which lets line queries work before any part
		// is loaded.
		foreach (KeyValuePair<ushort, TableAbstractData> _pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[_pair.Key] = _pair.Value.m_dwLine;
			m_oMapLine2Key[_pair.Value.m_dwLine] = _pair.Key;
		}
		
		return true;
	}

	public DailyTaskActivityTableAbstract TableAbstract
	{
		get{ return m_oTableAbstract; }
	}

	/// <summary>
	/// Always succeeds; no checks are run on the loaded rows.
	/// </summary>
	public bool Check()
	{
		return true;
	}

	public void InitUserData()
	{
	}

}
