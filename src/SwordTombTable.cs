using System;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Holds SwordTombConf records keyed by a ushort ID, together with two-way maps between each key
/// and its source line. The data comes from a tab-separated text file or from marshalled binary
/// files. When FileCount is above 1, the binary form is split into numbered part files plus an
/// index file, so single records can be read one part at a time.
/// </summary>
public class SwordTombTable
{
	public SwordTombTable()
	{
	}

	/// <summary>
	/// Shared by every instance. A value of 1 means one binary file holds all three maps. Any
	/// larger value makes CreateOctetsFile spread the records over up to that many part files plus
	/// an index file, and binary lookups then load parts lazily.
	/// </summary>
	public static uint FileCount = 1;

	/// <summary>
	/// Loads the split-file index at most once. It tries the configured name first, then the
	/// suffixed name, and stores whichever worked in m_strRealFileName so that part file names are
	/// built from it.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (this.m_oTableAbstract != null && this.m_strRealFileName != null)
		{
			return true;
		}

		if( _RealLoadTableAbstract( this.m_strFileName ) )
		{
			this.m_strRealFileName = this.m_strFileName;
			return true;
		}
		// Builds the fallback name by inserting "_" plus the manager's suffix before the
		// extension, treating ".txt.bytes" as one extension. For example, "a.txt.bytes" with
		// suffix "en" becomes "a_en.txt.bytes", "a.txt" becomes "a_en.txt", and a name with no
		// dot, "a", becomes "a_en".
		string strFileName = string.Empty;
		int nIndex = this.m_strFileName.LastIndexOf('.');
		if( nIndex >= 0 )
		{
			if( this.m_strFileName.Substring(nIndex + 1) == "bytes" )
			{
				int j = this.m_strFileName.Substring(0,nIndex).LastIndexOf('.');
				if( j >= 0 )
				{
					nIndex = j;
				}
			}
			strFileName = this.m_strFileName.Substring(0, nIndex) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix +this.m_strFileName.Substring(nIndex);
		}
		else
		{
			strFileName = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
		}
		if( _RealLoadTableAbstract( strFileName ) )
		{
			this.m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Loads every record using the same two-name fallback as _LoadTableAbstract, recording the
	/// name that succeeded.
	/// </summary>
	public bool RealLoad()
	{
		if( _RealLoad( this.m_strFileName) )
		{
			this.m_strRealFileName = this.m_strFileName;
			return true;
		}
		string strFileName = string.Empty;
		int nIndex = this.m_strFileName.LastIndexOf('.');
		if( nIndex >= 0 )
		{
			if( this.m_strFileName.Substring(nIndex + 1) == "bytes" )
			{
				int j = this.m_strFileName.Substring(0,nIndex).LastIndexOf('.');
				if( j >= 0 )
				{
					nIndex = j;
				}
			}
			strFileName = this.m_strFileName.Substring(0, nIndex) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix +this.m_strFileName.Substring(nIndex);
		}
		else
		{
			strFileName = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
		}
		if( _RealLoad( strFileName ) )
		{
			this.m_strRealFileName = strFileName;
			return true;
		}

		return false;
	}
	
	/// <summary>
	/// Chooses one of three paths: a single binary file, split binary files, or tab text. Once any
	/// load has succeeded it returns true at once, so a later call with another name reads nothing.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad)
		{
			return true;
		}
		if( strFileName == string.Empty )
		{
			return false;
		}
		// Empties the records and resets every part's loaded flag, so parts read earlier by lazy
		// lookups are read again into the empty map rather than colliding with it. The line maps
		// are not cleared.
		m_oMapCfg.Clear();
		if( m_oTableAbstract != null )
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}
		CLogProcessor.Instance().LOG_INF("SwordTombTable::Load, Begin Load file '{0}'", strFileName);

		if( !m_bIsTabFile )
		{
			if( FileCount == 1 )
			{
				COctetsStream sTemp = new COctetsStream();
				if( !m_pFileReader.ReadOctetsFile(strFileName, sTemp) )
				{
					CLogProcessor.Instance().LOG_INF("SwordTombTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try
				{
					// The read order must match the marshal order in CreateOctetsFile:
					// key-to-line, then line-to-key, then records.
					sTemp.UnMarshal(m_oMapKey2Line);
					sTemp.UnMarshal(m_oMapLine2Key);
					sTemp.UnMarshal(m_oMapCfg);
				}
				catch (Exception ex)
				{
					CLogProcessor.Instance().LOG_CRI("SwordTombTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// Split mode reads the index first and then every part it lists, so a full load is
				// the same as running a lazy load for all parts.
				if( !_RealLoadTableAbstract( strFileName ) )
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				foreach( KeyValuePair<ushort, uint> kvp in m_oTableAbstract.m_oMapFileIndex2Count )
				{
					if( !_ReadLoadByFileIndex(strFileName, kvp.Key) )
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
			CLogProcessor.Instance().LOG_INF("SwordTombTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		TxtTabFile oTabFileTmp = new TxtTabFile(false);
		if (oTabFileTmp.LoadContent(strContent) == false)
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		// Rows whose ID cell is empty, or whose ID equals the previous record's ID, are
		// continuation rows: they create nothing and only keep last_ID. An empty ID on the first
		// row means an empty table and counts as a successful load.
		ushort last_ID = 0;
		for (int row = 0; row < oTabFileTmp.GetRowCount(); row++)
		{
			string strID;
			oTabFileTmp.GetUtf16StringWithoutEmpty(row, "ID", string.Empty, out strID);
			ushort ID = 0;
			oTabFileTmp.GetUInt16(row, "ID", 0, out ID);
			if(strID == string.Empty && row == 0)
			{
				CLogProcessor.Instance().LOG_INF("SwordTombTable::Load, Column name 'ID' is empty in Row {0}!", row + 3);
				m_bRealLoad = true;
				return true;
			}
			SwordTombConf cfg = null;
			// Example: IDs 5, "", 5, 7 in rows 0 to 3 create records only on rows 0 and 3. Rows 1
			// and 2 fall to the else branch. Row 0 always creates a record, even when its ID is 0,
			// which equals the starting last_ID.
			if ( (strID != string.Empty && last_ID != ID) || row == 0)
			{
				// The same ID appearing again after another ID fails the whole load. Records added
				// before the failure stay in m_oMapCfg, and m_bRealLoad stays false.
				if (_GetSwordTombConf( ID ) != null)
				{
					CLogProcessor.Instance().LOG_CRI("SwordTombTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, ID);
					return false;
				}
				cfg = new SwordTombConf();
				cfg.m_wID = ID;
				oTabFileTmp.GetUInt16(row, "CycleCount", 0, out cfg.m_wCycleCount);
				oTabFileTmp.GetUInt32(row, "NormalLibID", 0, out cfg.m_dwNormalLibID);
				oTabFileTmp.GetUInt32(row, "CycleLibID", 0, out cfg.m_dwCycleLibID);
				oTabFileTmp.GetUInt32(row, "CycleLibID2", 0, out cfg.m_dwCycleLibID2);
				oTabFileTmp.GetUInt32(row, "OnceCost", 0, out cfg.m_dwOnceCost);
				oTabFileTmp.GetUInt32(row, "TenCost", 0, out cfg.m_dwTenCost);
				oTabFileTmp.GetUInt32(row, "FreeRefresh", 0, out cfg.m_dwFreeRefresh);
				oTabFileTmp.GetUInt32(row, "SwordTombOnceItemID", 0, out cfg.m_dwSwordTombOnceItemID);
				oTabFileTmp.GetUInt32(row, "DropItemID", 0, out cfg.m_dwDropItemID);
				oTabFileTmp.GetUInt16(row, "DropItemCount", 0, out cfg.m_wDropItemCount);
				oTabFileTmp.GetUInt16(row, "NeedVipLevel", 0, out cfg.m_wNeedVipLevel);

				m_oMapCfg[cfg.m_wID] = cfg;
				m_oMapKey2Line[cfg.m_wID] = (uint)(row + 3);
				m_oMapLine2Key[(uint)(row + 3)] = cfg.m_wID;
			}
			else
			{
				// A continuation row reuses the current record's ID, so the lookup below finds it
				// and last_ID does not change.
				ID = last_ID;
			}
			cfg = _GetSwordTombConf(ID);
			last_ID = cfg.m_wID;
		}
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Only stores the settings when bRealLoad is false. The getters then load data on first use.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		this.m_oTableMgr = oTableMgr;
		this.m_strFileName = strFileName;
		this.m_pFileReader = pFileReader;
		this.m_bIsTabFile = bIsTabFile;

		if (bRealLoad)
		{
			return this.RealLoad();
		}
		return true;
	}

	/// <summary>
	/// Converts a loaded tab-file table into binary files named after m_strRealFileName with
	/// ".bytes" appended. It returns false when the source is already binary.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if( !m_bIsTabFile )
		{
			return false;
		}
		if( !m_bRealLoad && !RealLoad() )
		{
			return false;
		}
		if( FileCount == 1 )
		{
			COctetsStream oOctetsStream = new COctetsStream();
			oOctetsStream.Marshal(m_oMapKey2Line);
			oOctetsStream.Marshal(m_oMapLine2Key);
			oOctetsStream.Marshal(m_oMapCfg);
			FileStream oFileStream = new FileStream( this.m_strRealFileName+".bytes", FileMode.Create, FileAccess.Write);
			oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}
		else
		{
			SwordTombTableAbstract oAbstract = new SwordTombTableAbstract();
			uint dwCountPerFile = 0;
			// This is ceiling division: 10 records with FileCount 3 gives 4 per file, so parts 1,
			// 2 and 3 hold 4, 4 and 2 records.
			if( m_oMapCfg.Count%FileCount == 0 )
			{
				dwCountPerFile = (uint)m_oMapCfg.Count/FileCount;
			}
			else
			{
				dwCountPerFile = (uint)m_oMapCfg.Count/FileCount + 1;
			}
			COctetsStream oOctetsStream = new COctetsStream();
			ushort dwFileIndex = 1;
			uint dwFileCount = 0;
			FileStream oFileStream = null;
			// Records are visited in ascending key order, so each part holds a contiguous key
			// range. The part's count entry is overwritten on every record and ends at that part's
			// total.
			foreach (KeyValuePair<ushort, SwordTombConf> oCfg in m_oMapCfg)
			{
				TableAbstractData oTableAbstractData = new TableAbstractData();
				oTableAbstractData.m_dwLine = m_oMapKey2Line[oCfg.Key];
				oTableAbstractData.m_dwIndex = dwFileIndex;

				oOctetsStream.Marshal(oCfg.Key);
				oOctetsStream.Marshal(oCfg.Value);
				oAbstract.m_oMapKey2TableAbstractData[oCfg.Key] = oTableAbstractData;
				++dwFileCount;
				oAbstract.m_oMapFileIndex2Count[dwFileIndex] = dwFileCount;

				if( dwFileCount == dwCountPerFile )
				{
					// Part names append the index before ".bytes": "a.txt" produces
					// "a.txt1.bytes". This is what _ReadLoadByFileIndex derives from "a.txt.bytes"
					// by replacing ".txt." with ".txt1.".
					oFileStream = new FileStream( m_strRealFileName + dwFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
					oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
					oFileStream.Flush();
					oFileStream.Close();
					oOctetsStream.Clear();
					dwFileCount = 0;
					++dwFileIndex;
				}
			}
			// Writes the last, shorter part when the record count is not a multiple of
			// dwCountPerFile.
			if( oOctetsStream.Size() > 0 )
			{
				oFileStream = new FileStream( m_strRealFileName + dwFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
				oFileStream.Flush();
				oFileStream.Close();
				oOctetsStream.Clear();
			}

			// Index layout is a compact count followed by key/abstract pairs, then a compact count
			// followed by part-index/count pairs. _RealLoadTableAbstract reads it back in exactly
			// this order.
			oOctetsStream.PushBackCompactUint32((uint)oAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<ushort, TableAbstractData > oKvpTableAbstractData in oAbstract.m_oMapKey2TableAbstractData)
			{
				oOctetsStream.Marshal(oKvpTableAbstractData.Key);
				oOctetsStream.Marshal(oKvpTableAbstractData.Value);
			}
			oOctetsStream.PushBackCompactUint32((uint)oAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, uint > oKvpFileCount in oAbstract.m_oMapFileIndex2Count)
			{
				oOctetsStream.Marshal(oKvpFileCount.Key);
				oOctetsStream.Marshal(oKvpFileCount.Value);
			}
			// The index file takes the name that single-file mode uses for its one binary file.
			oFileStream = new FileStream( m_strRealFileName+".bytes", FileMode.Create, FileAccess.Write);
			oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}
		return true;
	}

	/// <summary>
	/// Checks the loaded records first. In single-file or text mode it triggers a full load; in
	/// split mode it loads the index and then only the part holding the key. The part-load result
	/// is not checked, so a failure shows up as the null returned by the final lookup.
	/// </summary>
	public SwordTombConf GetSwordTombConf(ushort key)
	{
		SwordTombConf cfg = null;
		if( m_oMapCfg.TryGetValue(key, out cfg) == true && cfg != null )
		{
			return cfg;
		}

		if( FileCount == 1 || m_bIsTabFile )
		{
			if (m_bRealLoad == false)
			{
				if (!this.RealLoad())
				{
					return null;
				}
			}
		}
		else
		{	if( !_LoadTableAbstract() )
			{
				return null;
			}
			TableAbstractData oTableAbstractData = null;
			if ( !m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData) )
			{
				return null;
			}
			_ReadLoadByFileIndex( m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
		}
		cfg = null;
		m_oMapCfg.TryGetValue(key, out cfg);
		return cfg;
	}

	/// <summary>
	/// A plain lookup that never loads anything. Parsing uses it to detect duplicate keys.
	/// </summary>
	private SwordTombConf _GetSwordTombConf(ushort key)
	{
		SwordTombConf cfg = null;
		if (m_oMapCfg.TryGetValue(key, out cfg) == false)
		{
			return null;
		}
		return cfg;
	}

	/// <summary>
	/// Forces a full load, which in split mode reads every part. Callers receive the internal map
	/// itself, so any change they make alters the table.
	/// </summary>
	public SortedDictionary<ushort, SwordTombConf> GetAllSwordTombConf()
	{
		if (m_bRealLoad == false)
		{
			if (this.RealLoad() == false)
			{
				return null;
			}
		}
		return m_oMapCfg;
	}


	/// <summary>
	/// In split mode the index alone is enough, because _RealLoadTableAbstract fills both line
	/// maps. A return of 0 means unknown key or failed load; keys parsed from text always have
	/// lines of 3 or more.
	/// </summary>
	public uint GetLineByKey( ushort key )
	{
		if( FileCount == 1 || m_bIsTabFile )
		{
			if (m_bRealLoad == false)
			{
				if (this.RealLoad() == false)
				{
					return 0;
				}
			}
		}
		else if( !_LoadTableAbstract() )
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
	/// Counts the key-to-line map, so in split mode it reports every key in the index without
	/// reading any part.
	/// </summary>
	public uint GetCount()
	{
		if( FileCount == 1 || m_bIsTabFile )
		{
			if (m_bRealLoad == false)
			{
				if (this.RealLoad() == false)
				{
					return 0;
				}
			}
		}
		else if( !_LoadTableAbstract() )
		{
			return 0;
		}
		return(uint)m_oMapKey2Line.Count;
	}

	/// <summary>
	/// Sets key to 0 and returns false when the line is unknown or loading fails.
	/// </summary>
	public bool GetKeyByLine(uint dwLine, out ushort key)
	{
		key = 0;

		if( FileCount == 1 || m_bIsTabFile )
		{
			if (m_bRealLoad == false)
			{
				if (this.RealLoad() == false)
				{
					return false;
				}
			}
		}
		else if( !_LoadTableAbstract() )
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
	/// Forces a full load, then builds a new map ordered by line. Keys whose record lookup returns
	/// null are left out.
	/// </summary>
	public SortedDictionary<uint, SwordTombConf> GetAllTableCfgSortByLine()
	{
		if (m_bRealLoad == false)
		{
			if (this.RealLoad() == false)
			{
				return null;
			}
		}
		SortedDictionary<uint, SwordTombConf> mapTemp = new SortedDictionary<uint, SwordTombConf>();
		foreach (KeyValuePair<uint, ushort> kvp in m_oMapLine2Key)
		{
			SwordTombConf cfg = GetSwordTombConf(kvp.Value);
			if (cfg != null)
			{
				mapTemp.Add(kvp.Key, cfg);
			}
		}
		return mapTemp;
	}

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

	/// <summary>
	/// Parts are numbered from 1, so index 0 is rejected. A part already flagged as loaded returns
	/// true without reading.
	/// </summary>
	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		if( wFileIndex == 0 )
		{
			return false;
		}
		if( m_oTableAbstract == null )
		{
			return false;
		}
		bool bLoaded = false;
		if( m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue( wFileIndex, out bLoaded ) && bLoaded )
		{
			return true;
		}

		uint dwCountInFile = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue( wFileIndex, out dwCountInFile );
		// An index missing from the count map also gives 0, and is then marked loaded without
		// reading any file.
		if( dwCountInFile == 0 )
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("SwordTombTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex );
		
		COctetsStream sTemp = new COctetsStream();
		string strRealFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if( !m_pFileReader.ReadOctetsFile( strRealFileName, sTemp ) )
		{
			CLogProcessor.Instance().LOG_INF("SwordTombTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		try
		{
			// Reads exactly the count the index lists for this part. Add throws on a key already
			// present; that is caught below and reported as failure, leaving the part unflagged.
			// Records added before the throw remain.
			for( uint i = 0; i < dwCountInFile; ++i)
			{
				ushort key = 0;
				SwordTombConf cfg = new SwordTombConf();
				sTemp.UnMarshal(ref key);
				sTemp.UnMarshal(cfg);
				m_oMapCfg.Add(key, cfg);
			}
		}
		catch (Exception ex)
		{
			CLogProcessor.Instance().LOG_CRI("SwordTombTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}

	/// <summary>
	/// Works only in split binary mode. It returns true whenever an index is already held, whatever
	/// path is passed. The index is built in a local object and assigned to the field only after a
	/// complete parse, so a failed parse leaves m_oTableAbstract null and a later call can retry.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if( m_oTableAbstract != null )
		{
			return true;
		}
		if( FileCount == 1 )
		{
			return false;
		}

		if( m_bIsTabFile )
		{
			return false;
		}
		if( strFilePath == string.Empty )
		{
			return false;
		}

		SwordTombTableAbstract oTableAbstract = new SwordTombTableAbstract();

		CLogProcessor.Instance().LOG_INF("SwordTombTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		
		COctetsStream sTemp = new COctetsStream();
		if( !m_pFileReader.ReadOctetsFile( strFilePath, sTemp ) )
		{
			CLogProcessor.Instance().LOG_CRI("SwordTombTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		try
		{
			uint dwSize = 0;
			sTemp.PopFrontCompactUint32(ref dwSize);
			for( uint i = 0; i < dwSize; ++i)
			{
				ushort key = 0;
				TableAbstractData oTableAbstractData = new TableAbstractData();
				sTemp.UnMarshal(ref key);
				sTemp.UnMarshal(oTableAbstractData);
				oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oTableAbstractData);
			}
			sTemp.PopFrontCompactUint32(ref dwSize);
			for( uint i = 0; i < dwSize; ++i)
			{
				ushort k = 0;
				uint v = 0;
				sTemp.UnMarshal(ref k);
				sTemp.UnMarshal(ref v);
				oTableAbstract.m_oMapFileIndex2Count.Add(k, v);
				oTableAbstract.m_oMapFileIndex2Loaded.Add(k, false);
			}
		}
		catch (Exception ex)
		{
			CLogProcessor.Instance().LOG_CRI("SwordTombTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		m_oTableAbstract = oTableAbstract;
		// Copies each key's line into both line maps, so line and count queries work before any
		// part is read.
		foreach (KeyValuePair<ushort, TableAbstractData> kvpTableAbstractData in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[kvpTableAbstractData.Key] = kvpTableAbstractData.Value.m_dwLine;
			m_oMapLine2Key[kvpTableAbstractData.Value.m_dwLine] = kvpTableAbstractData.Key;
		}
		return true;
	}
	public SwordTombTableAbstract TableAbstract
	{
		get {return m_oTableAbstract; }
	}
	private CTableMgr m_oTableMgr  = null;
	private string m_strFileName = null;
	/// <summary>
	/// The name that actually loaded, either plain or suffixed. Output and part file names are
	/// built from it.
	/// </summary>
	private string m_strRealFileName = null;
	/// <summary>
	/// Set only after a full load; a lazy load of single parts leaves it false.
	/// </summary>
	bool m_bRealLoad = false;
	bool m_bIsTabFile = false;
	private IFileReader m_pFileReader = null;

	private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
	private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
	private SortedDictionary<ushort, SwordTombConf> m_oMapCfg = new SortedDictionary<ushort, SwordTombConf>();
	private SwordTombTableAbstract m_oTableAbstract = null;
	public bool Check()
	{
		return true;
	}

	public void InitUserData()
	{
	}

	/// <summary>
	/// Split-mode index: which part holds each key, how many records each part has, and which parts
	/// are loaded.
	/// </summary>
	public class SwordTombTableAbstract
	{
		/// <summary>
		/// Tracks whether each part's records are in m_oMapCfg. _RealLoad resets these flags.
		/// </summary>
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		/// <summary>
		/// Maps each key to its source line and its part index, which starts from 1.
		/// </summary>
		public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
	}
}
