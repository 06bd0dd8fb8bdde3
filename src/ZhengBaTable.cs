/*
 * Holds a configuration table keyed by ZhengBaID and maps each key to and from its source line.
 * Data comes from one of two sources. One is a tab-separated text file parsed row by row. The
 * other is binary octets files that CreateOctetsFile writes from the text. When the static
 * FileCount is above 1, the binary form is split into numbered part files plus an index file, and
 * a part file is read only when one of its keys is requested. Load only records the reader and
 * names, so most getters load on first use. Each load tries the given name first, then a name
 * carrying the table manager's suffix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

///////////////////////////////////////////////////////////////////////////////////////////////////////
/// BOSS征霸数据表
///////////////////////////////////////////////////////////////////////////////////////////////////////
public class ZhengBaTable
{
	public ZhengBaTable()
	{
	}

	/// <summary>
	/// With bRealLoad false nothing is read and true is returned; the first getter that needs data
	/// loads it.
	/// </summary>
	public bool Load( CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true )
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if( bRealLoad == true )
		{
			return RealLoad();
		}

		return true;
	}

	/// <summary>
	/// Writes the binary form of a table whose source is a text file. Returns false for binary
	/// sources or when loading fails.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if( m_bIsTabFile == false )
		{
			return false;
		}

		if( m_bRealLoad == false )
		{
			if( RealLoad() == false )
			{
				return false;
			}
		}

		// Single file: the three maps are written in the same order that _RealLoad unmarshals
		// them.
		if( FileCount == 1 )
		{
			COctetsStream oOs = new COctetsStream();
			oOs.Marshal(m_oMapKey2Line);
			oOs.Marshal(m_oMapLine2Key);
			oOs.Marshal(m_oMapCfg);

			FileStream oFileSream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			oFileSream.Write(oOs.Data(), 0, (int)oOs.Size());
			oFileSream.Flush();
			oFileSream.Close();
		}
		else
		{
			ZhengBaTableAbstract oNewTableAbstract = new ZhengBaTableAbstract();
			uint dwCountPerFile = 0;
			// Entries per part file are rounded up. For example, 10 configs with FileCount 3 give
			// 10 / 3 + 1 = 4 per part, so parts 1 and 2 hold 4 and part 3 holds 2.
			if (m_oMapCfg.Count % FileCount == 0)
			{
				dwCountPerFile = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
			}

			COctetsStream oOs = new COctetsStream();
			UInt16 wFileIndex = 1;
			uint dwLoopCount = 0;
			FileStream oFileSream = null;
			foreach (KeyValuePair<UInt32, ZhengBaConf> kvp in m_oMapCfg)
			{
				TableAbstractData oLineIndex = new TableAbstractData();
				oLineIndex.m_dwLine = m_oMapKey2Line[kvp.Key];
				// Part numbering starts at 1; _ReadLoadByFileIndex rejects index 0.
				oLineIndex.m_dwIndex = wFileIndex;

				oOs.Marshal(kvp.Key);
				oOs.Marshal(kvp.Value);

				oNewTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = oLineIndex;
				dwLoopCount++;
				// Overwritten on every entry, so it ends at the number of entries actually written
				// to that part.
				oNewTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwLoopCount;
				if (dwLoopCount == dwCountPerFile)
				{
					// Part files are named real name + index + .bytes, so zb.txt gives
					// zb.txt1.bytes. This matches the name _ReadLoadByFileIndex derives from
					// zb.txt.bytes.
					oFileSream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
					oFileSream.Write(oOs.Data(), 0, (int)oOs.Size());
					oFileSream.Flush();
					oFileSream.Close();
					oOs.Clear();

					dwLoopCount = 0;
					wFileIndex++;
				}
			}

			// Writes out the last, shorter part. When the count divides evenly the stream is
			// already empty here and no extra file is made.
			if (oOs.Size() > 0)
			{
				oFileSream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				oFileSream.Write(oOs.Data(), 0, (int)oOs.Size());
				oFileSream.Flush();
				oFileSream.Close();
				oOs.Clear();
			}


			// Index file layout, read back in the same order by _RealLoadTableAbstract. First
			// comes a compact count followed by key and line/part pairs, then a compact count
			// followed by part index and entry count pairs.
			oOs.PushBackCompactUint32((UInt32)oNewTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<uint, TableAbstractData> kvp in oNewTableAbstract.m_oMapKey2TableAbstractData)
			{
				oOs.Marshal(kvp.Key);
				oOs.Marshal(kvp.Value);
			}

			oOs.PushBackCompactUint32((UInt32)oNewTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, uint> kvp in oNewTableAbstract.m_oMapFileIndex2Count)
			{
				oOs.Marshal(kvp.Key);
				oOs.Marshal(kvp.Value);
			}

			oFileSream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			oFileSream.Write(oOs.Data(), 0, (int)oOs.Size());
			oFileSream.Flush();
			oFileSream.Close();
		}
		return true;
	}

	/// <summary>
	/// Returns a cached config at once. Otherwise it loads the whole table for single-file or text
	/// sources. For split sources it looks up the key's part in the index and reads only that part.
	/// Returns null when loading fails or the key is absent.
	/// </summary>
	public ZhengBaConf GetZhengBaConf(uint key)
	{
		ZhengBaConf pCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pCfg) == true && pCfg != null)
		{
			return pCfg;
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
			TableAbstractData pLineIndex = null;
			if (m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pLineIndex) == false)
			{
				return null;
			}
			// The return value is ignored; if the part read fails, the lookup below yields null
			// unless the key was added before the failure.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)pLineIndex.m_dwIndex);
		}

		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}

	/// <summary>
	/// Looks only at configs already in memory and never loads. _RealLoad uses it to detect
	/// duplicate keys while parsing.
	/// </summary>
	private ZhengBaConf _GetZhengBaConf(uint key)
	{
		ZhengBaConf pCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pCfg) == false)
		{
			return null;
		}

		return pCfg;
	}

	/// <summary>
	/// Loads the full table, reading every part for split sources, and returns the field itself
	/// rather than a new map.
	/// </summary>
	public SortedDictionary<uint, ZhengBaConf> GetAllZhengBaConf()
	{
		if (m_bRealLoad == false)
		{
			if( RealLoad() == false )
			{
				return null;
			}
		}

		return m_oMapCfg;
	}

	/// <summary>
	/// For split sources only the index is loaded, because it fills the line maps. A result of 0
	/// means failure or an unknown key; lines assigned by text parsing start at 3.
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

		uint dwLine = 0;
		if (m_oMapKey2Line.TryGetValue(key, out dwLine) == false)
		{
			return 0;
		}

		return dwLine;
	}

	/// <summary>
	/// Counts keys in the line map, which for split sources comes from the index without reading
	/// any part file.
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

	public bool GetKeyByLine(uint dwLine, out uint key)
	{
		// key stays 0 whenever false is returned before the map lookup.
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
	/// The result is keyed and ordered by source line rather than by key. Keys whose config cannot
	/// be found are left out.
	/// </summary>
	public SortedDictionary<uint, ZhengBaConf> GetAllTableCfgSortByLine()
	{
		if (m_bRealLoad == false)
		{
			if (RealLoad() == false)
			{
				return null;
			}
		}

		SortedDictionary<uint, ZhengBaConf> oAllTableCfgSortByLine = new SortedDictionary<uint, ZhengBaConf>();
		foreach (KeyValuePair<uint, uint> kvp in m_oMapLine2Key)
		{
			ZhengBaConf pZhengBaConf = GetZhengBaConf(kvp.Value);
			if (pZhengBaConf != null)
			{
				oAllTableCfgSortByLine.Add(kvp.Key, pZhengBaConf);
			}
		}

		return oAllTableCfgSortByLine;
	}

	public Boolean HasRealLoad
	{
		get
		{
			return this.m_bRealLoad;
		}
	}

	public String GetFileName()
	{
		return m_strFileName;
	}

	public String GetRealFileName()
	{
		return m_strRealFileName;
	}

	/// <summary>
	/// Reads one part file into the config cache, guarded by the index's loaded flags so a loaded
	/// part is not read again. An index entry with count 0 is only marked loaded. Returns false for
	/// index 0 or when no index exists.
	/// </summary>
	private bool _ReadLoadByFileIndex(String strFilePath, UInt16 wFileIndex)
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
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) == true && bLoaded == true)
		{
			return true;
		}

		UInt32 dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		if (dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("ZhengBaTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		COctetsStream oOs = new COctetsStream();
		// The part name is built by inserting the index after .txt. For example, zb.txt.bytes with
		// index 2 gives zb.txt2.bytes.
		String newStrFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if (m_pFileReader.ReadOctetsFile(newStrFilePath, oOs) == false)
		{
			CLogProcessor.Instance().LOG_INF("ZhengBaTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}

		try
		{
			for (uint i = 0; i < dwCount; ++i )
			{
				UInt32 key = 0;
				ZhengBaConf pCfg = new ZhengBaConf();
				oOs.UnMarshal(ref key);
				oOs.UnMarshal(pCfg);
				// Add throws on a key already in the cache; the catch below reports that as an
				// unmarshal failure.
				m_oMapCfg.Add(key, pCfg);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ZhengBaTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		// Set only after every entry of the part was read; a failed read leaves the flag false.
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}

	/// <summary>
	/// Builds the index once per table and refuses single-file and text sources. The index is
	/// installed only after both sections parse; the line maps are then filled from it.
	/// </summary>
	private bool _RealLoadTableAbstract(String strFilePath)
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
		if (strFilePath == String.Empty)
		{
			return false;
		}

		ZhengBaTableAbstract pNewTableAbstract = new ZhengBaTableAbstract();
		CLogProcessor.Instance().LOG_INF("ZhengBaTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream oOs = new COctetsStream();
		if (m_pFileReader.ReadOctetsFile(strFilePath, oOs) == false)
		{
			CLogProcessor.Instance().LOG_CRI("ZhengBaTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}

		try
		{
			UInt32 dwKey2IndexCount = 0;
			oOs.PopFrontCompactUint32(ref dwKey2IndexCount);
			for (UInt32 i = 0; i < dwKey2IndexCount; ++i)
			{
				UInt32 key = 0;
				TableAbstractData oAbstractData = new TableAbstractData();
				oOs.UnMarshal(ref key);
				oOs.UnMarshal(oAbstractData);
				pNewTableAbstract.m_oMapKey2TableAbstractData.Add(key, oAbstractData);
			}

			oOs.PopFrontCompactUint32(ref dwKey2IndexCount);
			for( UInt32 i = 0; i < dwKey2IndexCount; ++i )
			{
				UInt16 wIndex= 0;
				UInt32 dwCount = 0;
				oOs.UnMarshal(ref wIndex);
				oOs.UnMarshal(ref dwCount);
				pNewTableAbstract.m_oMapFileIndex2Count.Add(wIndex, dwCount);
				pNewTableAbstract.m_oMapFileIndex2Loaded.Add(wIndex, false);
			}

		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("ZhengBaTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		m_oTableAbstract = pNewTableAbstract;
		foreach (KeyValuePair<uint, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			// Filling the line maps here lets line and count queries work before any part file is
			// read.
			m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
			m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
		}

		return true;
	}

	public ZhengBaTableAbstract TableAbstract
	{
		get
		{
			return this.m_oTableAbstract;
		}
	}

	public bool Check()
	{
		return true;
	}

	public void InitUserData()
	{
	}

	/// <summary>
	/// Static, so one setting governs every instance: 1 selects the single binary file, and larger
	/// values select the split form.
	/// </summary>
	public static UInt32 FileCount = 1;

	private CTableMgr m_oTableMgr;
	private String m_strFileName;
	/// <summary>
	/// Name that actually loaded, either the given name or its suffixed variant. Output and part
	/// file names are built from it.
	/// </summary>
	private String m_strRealFileName;
	/// <summary>
	/// Set once a full load succeeds; after that, _RealLoad returns at once without rereading.
	/// </summary>
	private bool	m_bRealLoad;
	private bool	m_bIsTabFile;
	private IFileReader m_pFileReader;
	private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
	private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
	/// <summary>
	/// Config cache. For split sources it fills part by part as keys are requested.
	/// </summary>
	private SortedDictionary<uint, ZhengBaConf> m_oMapCfg = new SortedDictionary<uint, ZhengBaConf>();


	/// <summary>
	/// Index of the split binary form. For each part it records the entry count and whether the
	/// part is loaded; for each key it records the source line and part index.
	/// </summary>
	public class ZhengBaTableAbstract
	{
		public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
		public SortedDictionary<UInt16, uint> m_oMapFileIndex2Count = new SortedDictionary<UInt16, uint>();
		public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
	}
	private ZhengBaTableAbstract m_oTableAbstract = null;


	/// <summary>
	/// Returns at once only when both the index and the real name are set. Otherwise it tries the
	/// given name, then the suffixed one, and records whichever works.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}

		if (_RealLoadTableAbstract(m_strFileName) == true)
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		String strCfgFilePath = String.Empty;

		// The suffix goes before the extension, or before .txt when the name ends in .bytes. With
		// suffix tw, zb.txt.bytes gives zb_tw.txt.bytes, zb.txt gives zb_tw.txt, and zb gives
		// zb_tw.
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nIndex1 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nIndex1 >= 0)
				{
					nIndex = nIndex1;
				}
			}

			strCfgFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
		}
		else
		{
			strCfgFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strCfgFilePath) == true)
		{
			m_strRealFileName = strCfgFilePath;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Full load with the same two-name fallback as _LoadTableAbstract; m_strRealFileName records
	/// the name that worked.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName) == true)
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		String strCfgFilePath = String.Empty;
		int nIndex = m_strFileName.LastIndexOf('.');
		if (nIndex >= 0)
		{
			if (m_strFileName.Substring(nIndex + 1) == "bytes")
			{
				int nIndex1 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
				if (nIndex1 >= 0)
				{
					nIndex = nIndex1;
				}
			}

			strCfgFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
		}
		else
		{
			strCfgFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(strCfgFilePath) == true)
		{
			m_strRealFileName = strCfgFilePath;
			return true;
		}

		return false;
	}

	public bool _RealLoad(String strFileName)
	{
		if (m_bRealLoad)
		{
			return true;
		}

		if (strFileName == String.Empty)
		{
			return false;
		}

		// Clears only the configs and the files' loaded flags; the line maps are not cleared here.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
		{
			foreach (UInt16 wIndex in new List<UInt16>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
			{
				m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
			}
		}

		CLogProcessor.Instance().LOG_INF("ZhengBaTable::Load, Begin Load file '{0}'", strFileName);

		// Binary sources: either one file holds all three maps, or the index and then every part
		// file are read.
		if (m_bIsTabFile == false)
		{
			if (FileCount == 1)
			{
				COctetsStream oOs = new COctetsStream();
				if (m_pFileReader.ReadOctetsFile(strFileName, oOs) == false)
				{
					CLogProcessor.Instance().LOG_INF("ZhengBaTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try
				{
					oOs.UnMarshal(m_oMapKey2Line);
					oOs.UnMarshal(m_oMapLine2Key);
					oOs.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("ZhengBaTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}

			}
			else
			{
				if (_RealLoadTableAbstract(strFileName) == false)
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				foreach (KeyValuePair<UInt16, uint> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					// All parts are read eagerly here, unlike GetZhengBaConf, which reads one part
					// per missing key.
					if (_ReadLoadByFileIndex(strFileName, kvp.Key) == false)
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvp.Key);
						return false;
					}
				}
			}

			m_bRealLoad = true;
			return true;
		}

		String strContent = m_pFileReader.ReadFile(strFileName);
		if (strContent == null || strContent.Equals(String.Empty))
		{
			CLogProcessor.Instance().LOG_INF("ZhengBaTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		TxtTabFile oTxtTabFile = new TxtTabFile(false);
		if (oTxtTabFile.LoadContent(strContent) == false)
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		uint dwLastKey = 0;
		for (int i = 0; i < oTxtTabFile.GetRowCount(); i++)
		{
			String strKeyName;
			oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ZhengBaID", String.Empty, out strKeyName);
			uint dwKey = 0;
			oTxtTabFile.GetUInt32(i, "ZhengBaID", 0, out dwKey);
			// An empty key in the first row gives an empty table that still counts as loaded.
			if (strKeyName == String.Empty && i == 0)
			{
				CLogProcessor.Instance().LOG_INF("ZhengBaTable::Load, Column name 'ZhengBaID' is empty in Row {0}!", i + 3);
				m_bRealLoad = true;
				return true;
			}

			ZhengBaConf pCfg = null;
			// A row starts a new config when its key is non-empty and differs from the previous
			// row's key, or when it is the first row. Any other row continues the previous config
			// and none of its fields are read.
			if (((strKeyName != String.Empty) && (dwLastKey != dwKey)) || i == 0)
			{
				// A key that reappears in a non-adjacent row fails the whole load.
				if (_GetZhengBaConf(dwKey) != null)
				{
					CLogProcessor.Instance().LOG_CRI("ZhengBaTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwKey);
					return false;
				}

				pCfg = new ZhengBaConf();

			//@ BEGIN
				pCfg.m_dwZhengBaID = dwKey;
				oTxtTabFile.GetUtf16String(i, "ZhengBaBegin", String.Empty, out pCfg.m_strZhengBaBegin);
				oTxtTabFile.GetUtf16String(i, "ZhengBaEnd", String.Empty, out pCfg.m_strZhengBaEnd);
				oTxtTabFile.GetUtf16String(i, "ZhengBaReset", String.Empty, out pCfg.m_strZhengBaReset);
				oTxtTabFile.GetUInt16(i, "ZhengBaDayTimes", 0, out pCfg.m_wZhengBaDayTimes);
				oTxtTabFile.GetUInt16(i, "BeginHour", 0, out pCfg.m_wBeginHour);
				oTxtTabFile.GetUInt16(i, "EndHour", 0, out pCfg.m_wEndHour);
				oTxtTabFile.GetUInt32(i, "ZhengBaUpdateTime", 0, out pCfg.m_dwZhengBaUpdateTime);
				oTxtTabFile.GetUInt32(i, "BossDiedBonusItemID", 0, out pCfg.m_dwBossDiedBonusItemID);
				oTxtTabFile.GetUInt16(i, "BossDiedBonusItemCount", 0, out pCfg.m_wBossDiedBonusItemCount);
				oTxtTabFile.GetUInt32(i, "KillBossExtraBonus", 0, out pCfg.m_dwKillBossExtraBonus);
				oTxtTabFile.GetUInt32(i, "BossBaseHP", 0, out pCfg.m_dwBossBaseHP);
				oTxtTabFile.GetUInt32(i, "AttackBossBonusItemID", 0, out pCfg.m_dwAttackBossBonusItemID);
				oTxtTabFile.GetUInt16(i, "AttackBossBonusItemCount", 0, out pCfg.m_wAttackBossBonusItemCount);
				oTxtTabFile.GetUInt16(i, "HeroBuffID", 0, out pCfg.m_wHeroBuffID);
				oTxtTabFile.GetUInt16(i, "HeroBuffLevel", 0, out pCfg.m_wHeroBuffLevel);
				oTxtTabFile.GetUInt16(i, "BossBuffID", 0, out pCfg.m_wBossBuffID);
				oTxtTabFile.GetUInt16(i, "BossBuffLevel", 0, out pCfg.m_wBossBuffLevel);
				oTxtTabFile.GetUInt16(i, "BonusAttackLimit", 0, out pCfg.m_wBonusAttackLimit);
				oTxtTabFile.GetUInt32(i, "BossBonusItemID", 0, out pCfg.m_dwBossBonusItemID);
				oTxtTabFile.GetUInt16(i, "BossBonusItemCount", 0, out pCfg.m_wBossBonusItemCount);

				//@ END

				m_oMapCfg[pCfg.m_dwZhengBaID] = pCfg;
				m_oMapKey2Line[pCfg.m_dwZhengBaID] = (uint)(i + 3);
				m_oMapLine2Key[(uint)(i + 3)] = pCfg.m_dwZhengBaID;
			}
			else
			{
				// Continuation rows take the previous key so that dwLastKey stays on that config.
				dwKey = dwLastKey;
			}

			pCfg = _GetZhengBaConf(dwKey);

			dwLastKey = pCfg.m_dwZhengBaID;
		}

		m_bRealLoad = true;

		return true;
	}

}

///////////////////////////////////////////////////////////////////////////////////////////////////////
/// 循环活动随机奖励表
///////////////////////////////////////////////////////////////////////////////////////////////////////
public class LoopRewardTable
{
	public LoopRewardTable()
	{
	}


	/// <summary>
	/// Reports success without inspecting anything; the two lottery tables below do the same.
	/// </summary>
	public bool Check()
	{
		return true;
	}

	public void InitUserData()
	{
	}
}

///////////////////////////////////////////////////////////////////////////////////////////////////////
/// 节日活动抽奖物品表
///////////////////////////////////////////////////////////////////////////////////////////////////////

public class FestivalLotteryRewardTable
{
	public FestivalLotteryRewardTable() { }

	public bool Check()
	{
		return true;
	}
}

///////////////////////////////////////////////////////////////////////////////////////////////////////
/// 节日活动抽奖机时长表
///////////////////////////////////////////////////////////////////////////////////////////////////////

public class FestivalLotteryTable
{
	public FestivalLotteryTable() { }

	public bool Check()
	{
		return true;
	}
}
