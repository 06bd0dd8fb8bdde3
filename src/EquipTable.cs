/*
 * Loads an equipment configuration table keyed by equipment ID, either by parsing a tab-separated
 * text file or by unmarshalling binary data, and can write that binary data back out from a text
 * load. Load only records the reader, file name and format, and optionally loads at once;
 * otherwise each accessor triggers loading on first use. RealLoad and _LoadTableAbstract first try
 * the given name, then a variant with the table manager's suffix inserted before the extension,
 * and store whichever name succeeded. When the static FileCount exceeds one, binary data is split
 * into numbered content files plus an index file mapping each key to its source line and file
 * index, so GetEquipCfg can read just the file holding one key. Three maps, key to line, line to
 * key, and key to config, are shared by every load path.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class EquipTable
{
	/// <summary>
	/// Supplies m_strTableFileNameSuffix, used to build the alternate file name when the plain name
	/// fails to load.
	/// </summary>
	private CTableMgr m_oTableMgr;
	private string m_strFileName;

	/// <summary>
	/// Name that actually loaded, set by RealLoad or _LoadTableAbstract; CreateOctetsFile derives
	/// its output names from it, and split-mode lookups pass it to _ReadLoadByFileIndex.
	/// </summary>
	private string m_strRealFileName;
	/// <summary>
	/// Set once a full load finishes; _RealLoad then returns true at once without rereading
	/// anything.
	/// </summary>
	private bool m_bRealLoad;

	/// <summary>
	/// True means the source is a text table; CreateOctetsFile refuses to run when this is false.
	/// </summary>
	private bool m_bIsTabFile;

	private IFileReader m_pFileReader;

	/// <summary>
	/// Static, so every EquipTable uses the same split count; 1 means one binary file, larger
	/// values mean numbered content files plus an index file.
	/// </summary>
	public static uint FileCount = 1;

	/// <summary>
	/// Index read from a split binary file: per-key line and file index, per-file record count, and
	/// a per-file flag telling whether that file's records are already in m_oMapCfg.
	/// </summary>
	public class EquipTableAbstract
	{
		public SortedDictionary <ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary <ushort, bool>();
		public SortedDictionary <ushort, uint> m_oMapFileIndex2Count = new SortedDictionary <ushort, uint>();
		public SortedDictionary <uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary <uint, TableAbstractData>();	
	}
	/// <summary>
	/// Stays null until _RealLoadTableAbstract parses an index completely; once set, later index
	/// loads return at once.
	/// </summary>
	private EquipTableAbstract m_oTableAbstract = null;

	/// <summary>
	/// Line numbers stored here are the text row index plus 3; in split mode both line maps are
	/// rebuilt from the index rather than from content files.
	/// </summary>
	private SortedDictionary <uint, uint> m_oMapKey2Line = new SortedDictionary <uint, uint>();
	private SortedDictionary <uint, uint> m_oMapLine2Key = new SortedDictionary <uint, uint>();
	/// <summary>
	/// Filled all at once by a full load, or one content file at a time by split-mode lookups.
	/// </summary>
	private SortedDictionary <uint, EquipCfg> m_oMapCfg = new SortedDictionary <uint, EquipCfg>();	
	
	private bool _LoadTableAbstract()
	{
		// Both the index and the resolved name must be present before the cached index is reused.
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}

		if (_RealLoadTableAbstract(m_strFileName) == true)
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string file_name = string.Empty;
		// Example with suffix X: "Equip.txt.bytes" cuts at the dot before "txt" and becomes
		// "Equip_X.txt.bytes"; "Equip.txt" becomes "Equip_X.txt"; a name without any dot becomes
		// "Equip_X".
		int last_path = m_strFileName.LastIndexOf('.');
		if (last_path >= 0)
		{
			if (m_strFileName.Substring(last_path + 1).Equals("bytes") == true)
			{
				int last_path_2 = m_strFileName.Substring(0, last_path).LastIndexOf('.');
				if (last_path_2 >= 0)
				{
					last_path = last_path_2;
				}
			}

			file_name = m_strFileName.Substring(0, last_path) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(last_path);
		}
		else
		{
			file_name = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(file_name) == true)
		{
			m_strRealFileName = file_name;
			return true;
		}
					
		return false;
	}

	/// <summary>
	/// Same two-name attempt as _LoadTableAbstract, but for a full load of every record.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName) == true)
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string file_name = string.Empty;
		int last_path = m_strFileName.LastIndexOf('.');
		if (last_path >= 0)
		{
			if (m_strFileName.Substring(last_path + 1).Equals("bytes") == true)
			{
				int last_path_2 = m_strFileName.Substring(0, last_path).LastIndexOf('.');
				if (last_path_2 >= 0)
				{
					last_path = last_path_2;
				}
			}

			file_name = m_strFileName.Substring(0, last_path) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(last_path);
		}
		else
		{
			file_name = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(file_name) == true)
		{
			m_strRealFileName = file_name;
			return true;
		}
					
		return false;
	}

	/// <summary>
	/// Guarded by m_bRealLoad, so any call after a successful load returns true whatever name is
	/// passed.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad == true)
		{
			return true;
		}

		if (strFileName == string.Empty)
		{
			return false;
		}
		
		// Only the config map is cleared here; the two line maps keep whatever entries they
		// already hold.
		m_oMapCfg.Clear();

		CLogProcessor.Instance().LOG_INF("EquipTable::Load, Begin Load file '{0}'", strFileName);

		if (m_bIsTabFile == false)
		{
			if (FileCount == 1)
			{
				COctetsStream oOctetsStream = new COctetsStream();
				if (m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream) == false)
				{
					CLogProcessor.Instance().LOG_INF("EquipTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}

				try
				{
					// The three maps are read in the same order CreateOctetsFile marshals them;
					// changing one order without the other breaks loading.
					oOctetsStream.UnMarshal(m_oMapKey2Line);
					oOctetsStream.UnMarshal(m_oMapLine2Key);
					oOctetsStream.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("EquipTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// Split binary: read the index, then every content file it lists.
				if (_RealLoadTableAbstract(strFileName) == false)
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}

				foreach (KeyValuePair <ushort, uint> pair in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					// The config map was just cleared, so the loaded flags are reset to force
					// files already read by earlier lookups to be read again.
					m_oTableAbstract.m_oMapFileIndex2Loaded[pair.Key] = false;
					if (_ReadLoadByFileIndex(strFileName, pair.Key) == false)
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, pair.Key);
						return false;
					}
				}
			}

			m_bRealLoad = true;
			return true;
		}
		else
		{
			// A null or empty text counts as a failed load, which lets RealLoad fall back to the
			// suffixed name.
			string strContent = m_pFileReader.ReadFile(strFileName);
			if (strContent == null || strContent.Equals(string.Empty) == true)
			{
				CLogProcessor.Instance().LOG_INF("EquipTable::Load, Load file '{0}' fail", strFileName);
				return false;
			}

			TxtTabFile oTxtTabFile = new TxtTabFile(false);
			if (oTxtTabFile.LoadContent(strContent) == false)
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}
			
			// Key of the record being built; rows whose EquipID is empty continue that record
			// instead of starting a new one.
			uint dwCurrKey = 0;

			for (int row = 0; row < oTxtTabFile.GetRowCount(); ++row)
			{
				string strKey;
				oTxtTabFile.GetUtf16StringWithoutEmpty(row, "EquipID", string.Empty, out strKey);
				uint key = 0;
				oTxtTabFile.GetUInt32(row, "EquipID", 0, out key);
	
				// An empty EquipID in the first row is taken as a table with no records and counts
				// as a successful, empty load.
				if (strKey == string.Empty && row == 0)
				{
					CLogProcessor.Instance().LOG_INF("EquipTable::Load, Column name 'EquipID' is empty in Row {0}!", row+3);
					m_bRealLoad = true;
					return true;
				}

				EquipCfg equipCfg = null;
				
				// A new record starts on the first row or when EquipID is present and differs from
				// the previous row's key. Example: keys 5,5 make the second row a continuation,
				// while keys 5,6,5 hit the duplicate check below and fail the load.
				if ((strKey != string.Empty && dwCurrKey != key) || row == 0)
				{
					if (_GetEquipCfg(key) != null)
					{
						CLogProcessor.Instance().LOG_CRI("EquipTable::Load, Error in line {0}, Key '{1}' already exists!", row+3, key);
						return false;
					}
					
					equipCfg = new EquipCfg();
					equipCfg.m_dwEquipID = key; 

					string strEquipPart;
					// A missing EquipPart defaults to EQUIP_PART_NONE; text that Enum.Parse cannot
					// map to EEquipPart aborts the whole load.
					oTxtTabFile.GetUtf16StringWithoutEmpty(row, "EquipPart", "EQUIP_PART_NONE", out strEquipPart);
					try
					{
						equipCfg.m_eEquipPart = (EEquipPart)Enum.Parse(typeof (EEquipPart), strEquipPart);
					}
					catch (Exception)
					{
						CLogProcessor.Instance().LOG_CRI("EquipTable::Load, Column name 'EquipPart' is error in Row {0}!", row+3);
						return false;
					}

					string strEquipQuality;
					oTxtTabFile.GetUtf16StringWithoutEmpty(row, "EquipQuality", "QUALITY_NONE", out strEquipQuality);
					try
					{
						equipCfg.m_eEquipQuality = (EQuality)Enum.Parse(typeof (EQuality), strEquipQuality);
					}
					catch (Exception)
					{
						CLogProcessor.Instance().LOG_CRI("EquipTable::Load, Column name 'EquipQuality' is error in Row {0}!", row+3);
						return false;
					}

					// Numeric columns that are absent default to 0.
					oTxtTabFile.GetUInt32(row, "InitAttrMaxHP", 0, out equipCfg.m_dwInitAttrMaxHP);
					oTxtTabFile.GetUInt32(row, "InitAttrPhysicsAttack", 0, out equipCfg.m_dwInitAttrPhysicsAttack);
					oTxtTabFile.GetUInt32(row, "InitAttrMagicalAttack", 0, out equipCfg.m_dwInitAttrMagicalAttack);
					oTxtTabFile.GetUInt32(row, "InitAttrPhysicsDefence", 0, out equipCfg.m_dwInitAttrPhysicsDefence);
					oTxtTabFile.GetUInt32(row, "InitAttrMagicalDefence", 0, out equipCfg.m_dwInitAttrMagicalDefence);
					oTxtTabFile.GetUInt32(row, "AttrMaxHP", 0, out equipCfg.m_dwAttrMaxHP);
					oTxtTabFile.GetUInt32(row, "AttrPhysicsAttack", 0, out equipCfg.m_dwAttrPhysicsAttack);
					oTxtTabFile.GetUInt32(row, "AttrMagicalAttack", 0, out equipCfg.m_dwAttrMagicalAttack);
					oTxtTabFile.GetUInt32(row, "AttrPhysicsDefence", 0, out equipCfg.m_dwAttrPhysicsDefence);
					oTxtTabFile.GetUInt32(row, "AttrMagicalDefence", 0, out equipCfg.m_dwAttrMagicalDefence);
					oTxtTabFile.GetUInt32(row, "EquipExp", 0, out equipCfg.m_dwEquipExp);
					oTxtTabFile.GetInt32(row, "EquipCost", 0, out equipCfg.m_nEquipCost);

					m_oMapCfg[equipCfg.m_dwEquipID] = equipCfg;
					
					// The row+3 line number is the same value the error messages report, so both
					// map directions agree with the log output.
					m_oMapKey2Line[equipCfg.m_dwEquipID] = (uint)(row + 3);
					m_oMapLine2Key[(uint)(row + 3)] = equipCfg.m_dwEquipID;
				}
				else
				{
					// Continuation rows read no columns; they only carry the previous key forward.
					key = dwCurrKey;
				}
				
				equipCfg = _GetEquipCfg(key);

				dwCurrKey = equipCfg.m_dwEquipID;
			}

			m_bRealLoad = true;
			return true;
		}
	}

	/// <summary>
	/// With bRealLoad false this returns true without touching the file, so a bad name only shows
	/// up on first access.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;

		m_bIsTabFile = bIsTabFile;

		if (bRealLoad == true)
		{
			return RealLoad();
		}
		
		return true;
	}

	/// <summary>
	/// Converts a loaded text table into binary output named after the resolved file name.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (m_bIsTabFile == false)
		{
			return false;
		}

		if (m_bRealLoad == false)
		{
			if (RealLoad() == false)
			{
				return false;
			}
		}

		if (FileCount == 1)
		{
			COctetsStream oOctetsStream = new COctetsStream();
			oOctetsStream.Marshal(m_oMapKey2Line);
			oOctetsStream.Marshal(m_oMapLine2Key);
			oOctetsStream.Marshal(m_oMapCfg);

			// Single-file mode writes the three maps to the resolved name plus ".bytes", for
			// example "Equip.txt" gives "Equip.txt.bytes".
			System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(oOctetsStream.Data(), 0, (int)(oOctetsStream.Size()));
			fs.Flush();
			fs.Close();
		}
		else
		{
			EquipTableAbstract oEquipTableAbstract = new EquipTableAbstract();

			uint dwMaxCountPerFile = 0;
			// Ceiling division. Example: 10 records with FileCount 3 gives 4 per file, so files 1
			// and 2 get 4 records and the loop below writes file 3 with the remaining 2.
			if (m_oMapCfg.Count % FileCount == 0)
			{
				dwMaxCountPerFile = (uint)(m_oMapCfg.Count / FileCount);
			}
			else
			{
				dwMaxCountPerFile = (uint)(m_oMapCfg.Count / FileCount) + 1;
			}
			
			COctetsStream backupOctetsStream = new COctetsStream();

			// Content file indices start at 1; _ReadLoadByFileIndex rejects index 0.
			ushort wCurrFileIndex = 1;
			uint dwCurrCount = 0;

			System.IO.FileStream fs = null;
			
			foreach (KeyValuePair <uint, EquipCfg> pair in m_oMapCfg)
			{
				TableAbstractData baseCfgAbstractData = new TableAbstractData();
				baseCfgAbstractData.m_dwLine = m_oMapKey2Line[pair.Key];

				baseCfgAbstractData.m_dwIndex = wCurrFileIndex;

				backupOctetsStream.Marshal(pair.Key);
				backupOctetsStream.Marshal(pair.Value);
				oEquipTableAbstract.m_oMapKey2TableAbstractData[pair.Key] = baseCfgAbstractData;
				dwCurrCount++;
				
				// Rewritten after every record, so each file index ends up holding its final
				// record count.
				oEquipTableAbstract.m_oMapFileIndex2Count[wCurrFileIndex] = dwCurrCount;
				
				if (dwCurrCount == dwMaxCountPerFile)
				{
					// 写入一个内容文件
					fs = new System.IO.FileStream(m_strRealFileName + wCurrFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					fs.Write(backupOctetsStream.Data(), 0, (int)(backupOctetsStream.Size()));
					fs.Flush();
					fs.Close();

					backupOctetsStream.Clear();
					dwCurrCount = 0;
					wCurrFileIndex++;
				}
			}

			// Writes the last, partly filled file; when the count divides evenly the buffer is
			// empty and no extra file is created.
			if (backupOctetsStream.Size() > 0)
			{
				// 写入一个内容文件
				fs = new System.IO.FileStream(m_strRealFileName + wCurrFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				fs.Write(backupOctetsStream.Data(), 0, (int)(backupOctetsStream.Size()));
				fs.Flush();
				fs.Close();

				backupOctetsStream.Clear();
			}

			// Index layout: compact count, key and TableAbstractData pairs, compact count, file
			// index and record count pairs; _RealLoadTableAbstract reads it in this order. Content
			// files carry no count prefix, because the reader takes counts from the index.
			backupOctetsStream.PushBackCompactUint32((uint)(oEquipTableAbstract.m_oMapKey2TableAbstractData.Count));
			foreach (KeyValuePair <uint, TableAbstractData> pair in oEquipTableAbstract.m_oMapKey2TableAbstractData)
			{
				backupOctetsStream.Marshal(pair.Key);
				backupOctetsStream.Marshal(pair.Value);				
			}
			
			backupOctetsStream.PushBackCompactUint32((uint)(oEquipTableAbstract.m_oMapFileIndex2Count.Count));
			foreach (KeyValuePair <ushort, uint> pair in oEquipTableAbstract.m_oMapFileIndex2Count)
			{
				backupOctetsStream.Marshal(pair.Key);
				backupOctetsStream.Marshal(pair.Value);				
			}
						
			// 写入Abstract索引的抽象文件
			fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(backupOctetsStream.Data(), 0, (int)(backupOctetsStream.Size()));
			fs.Flush();
			fs.Close();
		}
		
		return true;
	}

	/// <summary>
	/// Returns a cached config first. Otherwise text or single-file mode does a full load, while
	/// split mode loads the index and then only the content file holding this key.
	/// </summary>
	public EquipCfg GetEquipCfg(uint key)
	{
		EquipCfg cfg = null;

		if (m_oMapCfg.TryGetValue(key, out cfg) == true && cfg != null)
		{
			return cfg;
		}

		if (FileCount == 1 || m_bIsTabFile == true)
		{
			if (m_bRealLoad == false)
			{
				if (RealLoad() == false)
				{
					return null;
				}
			}
		}
		else
		{
			if (_LoadTableAbstract() == false)
			{
				return null;
			}

			TableAbstractData tableAbstractData = null;
			if (m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tableAbstractData) == false)
			{
				return null;
			}

			// The result is not checked; if reading fails, the lookup below just returns null.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)tableAbstractData.m_dwIndex);
		}

		cfg = null;
		m_oMapCfg.TryGetValue(key, out cfg);
		return cfg;
	}

	/// <summary>
	/// Looks only at records already in memory and never loads; the text parser uses it to detect
	/// duplicate keys.
	/// </summary>
	private EquipCfg _GetEquipCfg(uint key)
	{
		EquipCfg cfg = null;
		if (m_oMapCfg.TryGetValue(key, out cfg) == false)
		{
			return null;
		}
		return cfg;
	}
	
	/// <summary>
	/// Returns the internal map itself, so changes made by the caller change the table.
	/// </summary>
	public SortedDictionary <uint, EquipCfg> GetAllEquipCfg()
	{
		if (m_bRealLoad == false)
		{
			if (RealLoad() == false)
			{
				return null;
			}
		}
		
		return m_oMapCfg;
	}

	/// <summary>
	/// Returns 0 both for a failed load and for an unknown key. Split mode needs only the index,
	/// because the index rebuilds the line maps.
	/// </summary>
	public uint GetLineByKey(uint key)
	{
		if (FileCount == 1 || m_bIsTabFile == true)
		{
			if (m_bRealLoad == false)
			{
				if (RealLoad() == false)
				{
					return 0;
				}
			}
		}
		else
		{
			if (_LoadTableAbstract() == false)
			{
				return 0;
			}
		}

		uint line = 0;
		if (m_oMapKey2Line.TryGetValue(key, out line) == false)
		{
			return 0;
		}
		return line;
	}
	/// <summary>
	/// Counts key-to-line entries, so in split mode the count is known after reading just the
	/// index.
	/// </summary>
	public uint GetCount()
	{
		if (FileCount == 1 || m_bIsTabFile == true)
		{
			if (m_bRealLoad == false)
			{
				if (RealLoad() == false)
				{
					return 0;
				}
			}
		}
		else
		{
			if (_LoadTableAbstract() == false)
			{
				return 0;
			}
		}

		return (uint)m_oMapKey2Line.Count;
	}
	
	/// <summary>
	/// The key is set to 0 whenever this returns false.
	/// </summary>
	public bool GetKeyByLine(uint dwLine, out uint key)
	{
		key = 0;

		if (FileCount == 1 || m_bIsTabFile == true)
		{
			if (m_bRealLoad == false)
			{
				if (RealLoad() == false)
				{
					return false;
				}
			}
		}
		else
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
	/// Builds a new map keyed by line number, so iteration follows table row order; keys whose
	/// config cannot be found are left out.
	/// </summary>
	public SortedDictionary <uint, EquipCfg> GetAllTableCfgSortByLine()
	{
		if (m_bRealLoad == false)
		{
			if (RealLoad() == false)
			{
				return null;
			}
		}

		SortedDictionary <uint, EquipCfg> tableCfg = new SortedDictionary <uint, EquipCfg>();
		foreach (KeyValuePair <uint, uint> pair in m_oMapLine2Key)
		{
			EquipCfg cfg = GetEquipCfg(pair.Value);
			if (cfg != null)
			{
				tableCfg.Add(pair.Key, cfg);
			}
		}
		return tableCfg;
	}

	/// <summary>
	/// Reports only full loads; split-mode lookups that read individual content files leave this
	/// false.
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

	/// <summary>
	/// Reads one content file's records into the config map, provided the index is loaded; each
	/// file is read at most once while its loaded flag stays set.
	/// </summary>
	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		if (wFileIndex == 0)
		{
			return false;
		}
		
		if (m_oTableAbstract == null)
		{
			return false;
		}
		
		bool bIsLoaded = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bIsLoaded) == true && bIsLoaded == true)
		{
			// 已经Load过了
			return true;
		}

		uint dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		// A file the index lists with no records, or does not list at all, is marked loaded
		// without opening anything.
		if (dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("EquipTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

		COctetsStream oOctetsStream = new COctetsStream();
		// Example: "Equip.txt.bytes" with index 2 becomes "Equip.txt2.bytes", matching the names
		// CreateOctetsFile writes.
		string file_name = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");

		if (m_pFileReader.ReadOctetsFile(file_name, oOctetsStream) == false)
		{
			CLogProcessor.Instance().LOG_INF("EquipTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}

		try
		{
			// The record count comes from the index, since content files hold only back-to-back
			// key and config pairs.
			for (uint i = 0 ; i < dwCount ; ++i)
			{
				uint key = 0;
				EquipCfg cfg = new EquipCfg();
				oOctetsStream.UnMarshal(ref key);
				oOctetsStream.UnMarshal(cfg);
				// Add throws on a key already present; the catch below turns that into a false
				// return.
				m_oMapCfg.Add(key, cfg);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("EquipTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		// The flag is set only after every record was read, so a failed read leaves the file
		// unmarked.
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		
		return true;
	}

	/// <summary>
	/// Only split binary tables have an index: with FileCount 1 or a text source this returns
	/// false, which in turn makes _LoadTableAbstract fail.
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

		if (m_bIsTabFile == true)
		{
			return false;
		}

		if (strFilePath == string.Empty)
		{
			return false;
		}
		
		// Parsing goes into a local object that is published only after both sections read without
		// error, so a failed parse leaves m_oTableAbstract null.
		EquipTableAbstract oEquipTableAbstract = new EquipTableAbstract();
		
		CLogProcessor.Instance().LOG_INF("EquipTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

		COctetsStream oOctetsStream = new COctetsStream();
		if (m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream) == false)
		{
			CLogProcessor.Instance().LOG_CRI("EquipTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}

		try
		{
			uint dwMapKey2TableAbstractDataCount = 0;
			oOctetsStream.PopFrontCompactUint32(ref dwMapKey2TableAbstractDataCount);
			for (uint i = 0 ; i < dwMapKey2TableAbstractDataCount ; ++i)
			{
				uint key = 0;
				TableAbstractData baseCfgAbstractData = new TableAbstractData();
				oOctetsStream.UnMarshal(ref key);
				oOctetsStream.UnMarshal(baseCfgAbstractData);
				oEquipTableAbstract.m_oMapKey2TableAbstractData.Add(key, baseCfgAbstractData);
			}

			// The same counter variable is reused for the second section, the file-index table.
			oOctetsStream.PopFrontCompactUint32(ref dwMapKey2TableAbstractDataCount);
			for (uint i = 0 ; i < dwMapKey2TableAbstractDataCount ; ++i)
			{
				ushort wFileIndex = 0;
				uint dwCount = 0;
				oOctetsStream.UnMarshal(ref wFileIndex);
				oOctetsStream.UnMarshal(ref dwCount);
				oEquipTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwCount);
				// Every content file starts out unloaded; GetEquipCfg and _RealLoad read them on
				// demand.
				oEquipTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("EquipTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		m_oTableAbstract = oEquipTableAbstract;

		// The key-to-line and line-to-key maps are filled from the index, so line lookups and
		// counts work before any content file is read.
		foreach (KeyValuePair <uint/*key*/, TableAbstractData> pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[pair.Key] = pair.Value.m_dwLine;
			m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
		}

		return true;
	}

	/// <summary>
	/// Null until an index has been loaded successfully.
	/// </summary>
	public EquipTableAbstract TableAbstract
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
