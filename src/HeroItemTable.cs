/*
 * Holds hero item configuration rows keyed by a uint ID, loaded either by parsing a tab-separated
 * text file or from binary octets files that CreateOctetsFile writes from that text. Load stores
 * the reader and file name and may defer all reading until a getter first needs data. Binary data
 * is either one file holding all three maps (FileCount 1) or an abstract index file plus numbered
 * page files; in paged mode a key lookup reads the abstract and then only the page holding that
 * key. The getters share m_oMapCfg, the two line maps and m_oTableAbstract, each filling them
 * lazily on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using OBBENOR;

public class HeroItemTable
{
	/// <summary>
	/// Index read from the abstract file: for each key its page index and source line, for each
	/// page its row count, and which pages have already been read into m_oMapCfg.
	/// </summary>
	public class HeroItemTableAbstract
	{
		/// <summary>
		/// Set true by _ReadLoadByFileIndex once a page is read; cleared by _RealLoad so every page
		/// is read again into the emptied config map.
		/// </summary>
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
	}

	private CTableMgr		m_oTableMgr;

	private string m_strFileName;
	private string m_strRealFileName;
	private bool	m_bRealLoad;
	private bool	m_bIsTabFile;
	private IFileReader		m_pFileReader;

	private HeroItemTableAbstract m_oTableAbstract;
	/// <summary>
	/// Static, so shared by every instance: 1 means a single binary file with all maps, larger
	/// values split binary data into that many page files.
	/// </summary>
	public static uint FileCount = 1;

	private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
	private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
	private SortedDictionary<uint, HeroItemTableCfg> m_oMapCfg = new SortedDictionary<uint, HeroItemTableCfg>();

	#region 
	/// <summary>
	/// Returns at once when the abstract and real file name are both set; otherwise tries the plain
	/// name, then the suffixed name, and records whichever succeeded as the base path for later
	/// page reads.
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
		string strFileName = string.Empty;
		int nPos = m_strFileName.LastIndexOf('.');
		if (nPos >= 0)
		{
			// With "HeroItem.txt.bytes" and suffix "en", the text after the last dot is "bytes",
			// so the cut moves back to the dot before "txt", giving "HeroItem_en.txt.bytes".
			if (m_strFileName.Substring(nPos+1) == "bytes")
			{
				int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
				if (nPos2 >= 0)
				{
					nPos = nPos2;
				}
			}
			strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
		}
		else
		{
			// A name without any dot just gets the underscore and suffix appended at the end.
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}
	#endregion

	#region 

	/// <summary>
	/// Full load with the same plain-then-suffixed name fallback as _LoadTableAbstract; on success
	/// m_strRealFileName names the file actually read.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = string.Empty;
		int nPos = m_strFileName.LastIndexOf('.');
		if (nPos >= 0)
		{
			if (m_strFileName.Substring(nPos + 1) == "bytes")
			{
				int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
				if (nPos2 >= 0)
				{
					nPos = nPos2;
				}
			}
			strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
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

	/// <summary>
	/// Once m_bRealLoad is set this returns true without reading, whatever name is passed; an empty
	/// name fails before any state is touched.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad)
			return true;
		if (strFileName == string.Empty)
			return false;

		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}

		CLogProcessor.Instance().LOG_INF("HeroItemTable::Load, Begin Load file '{0}'", strFileName);

		if (!m_bIsTabFile)
		{
			// The three maps are read in the same order CreateOctetsFile writes them; any
			// unmarshal exception returns false and leaves m_bRealLoad unset.
			if (FileCount == 1)
			{
				COctetsStream oFile = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oFile))
				{
					CLogProcessor.Instance().LOG_INF("HeroItemTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
                
				try
				{
					oFile.UnMarshal( m_oMapKey2Line );
					oFile.UnMarshal( m_oMapLine2Key );
					oFile.UnMarshal( m_oMapCfg );
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("HeroItemTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// Paged mode reads the abstract from this name, which is skipped if an abstract
				// already exists, then every page listed in the per-page counts.
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				foreach (KeyValuePair<ushort, uint> pairTemp in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if (!_ReadLoadByFileIndex(strFileName, pairTemp.Key))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, pairTemp.Key);
						return false;
					}
				}
			}

			m_bRealLoad = true;
			return true;
		}


		// A null or empty text fails the load.
		string strContent = m_pFileReader.ReadFile(strFileName) ;
		if (strContent == null || strContent.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("HeroItemTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		TxtTabFile oTxtTab = new TxtTabFile(false);
		if (!oTxtTab.LoadContent(strContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// qwOldID holds the previous row's key; a later row with an empty HeroItemID, or repeating
		// the same ID directly below, is treated as a continuation and creates no entry.
		uint qwOldID = 0;
		int i = 0;
		for (i=0; i<oTxtTab.GetRowCount(); i++)
		{
			string strTemp;
			oTxtTab.GetUtf16StringWithoutEmpty(i, "HeroItemID", string.Empty, out strTemp);
			uint qwKey;
			oTxtTab.GetUInt32(i, "HeroItemID", 0, out qwKey);

			// An empty ID on the first row means an empty table, which still counts as a
			// successful load.
			if (strTemp == string.Empty && i == 0)
			{
				CLogProcessor.Instance().LOG_INF("HeroItemTable::Load, Column name 'HeroItemID' is empty in Row {0}!", i+3);
				m_bRealLoad = true;
				return true;
			}

			HeroItemTableCfg pTempCfg = null;

			if ((strTemp != string.Empty && qwOldID != qwKey) || i == 0)
			{
				if (_GetHeroItemTableCfg(qwKey) != null)
				{
					CLogProcessor.Instance().LOG_CRI("HeroItemTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, qwKey);
					return false;
				}

				pTempCfg = new HeroItemTableCfg();
				pTempCfg.m_dwHeroItemID = qwKey;
				oTxtTab.GetUInt32(i, "HeroID", 0, out pTempCfg.m_dwHeroID);
				oTxtTab.GetUInt32(i, "FragmentItemID", 0, out pTempCfg.m_dwFragmentItemID);
				oTxtTab.GetUInt16(i, "FragmentItemNum", 0, out pTempCfg.m_wFragmentItemNum);
				oTxtTab.GetUtf16String(i, "Description", string.Empty, out pTempCfg.m_strDescription);
				m_oMapCfg[pTempCfg.m_dwHeroItemID] = pTempCfg;
				m_oMapKey2Line[pTempCfg.m_dwHeroItemID] = (uint)(i + 3);
				m_oMapLine2Key[(uint)(i + 3)] = pTempCfg.m_dwHeroItemID;
			}
			else
			{
				qwKey = qwOldID;
			}

			pTempCfg = _GetHeroItemTableCfg(qwKey);

			qwOldID = pTempCfg.m_dwHeroItemID;
		}

		m_bRealLoad = true;

		return true;
	}

	#endregion

	/// <summary>
	/// bIsTabFile defaults to true; with bRealLoad false nothing is read here and the first getter
	/// call triggers loading.
	/// </summary>
	public bool Load( CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
	/// Only builds binary files from a text source, loading it first if needed; all output paths
	/// are derived from m_strRealFileName.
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

		// Single-file layout written in the same order _RealLoad reads it.
		if (FileCount == 1)
		{
			COctetsStream oFile = new COctetsStream();
			oFile.Marshal(m_oMapKey2Line);
			oFile.Marshal(m_oMapLine2Key);
			oFile.Marshal(m_oMapCfg);

			FileStream pFile = null;
			pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			pFile.Write(oFile.Data(), 0, (int)oFile.Size());
			pFile.Flush();
			pFile.Close();
		}
		else
		{
			HeroItemTableAbstract pAbstract = new HeroItemTableAbstract();
			uint nPage = 0;
			// Page size is the ceiling of row count over FileCount: 10 rows with FileCount 3 gives
			// 10/3+1 = 4, so pages 1 and 2 hold 4 rows and page 3 holds 2.
			if (m_oMapCfg.Count % FileCount == 0)
			{
				nPage = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				nPage = (uint)m_oMapCfg.Count / FileCount+1;
			}
			COctetsStream oFile = new COctetsStream();
			ushort wIndex = 1;
			uint dwCount = 0;
			FileStream pFile = null;
			// Rows go out in key order; the per-page count is rewritten on each row, so its final
			// value is that page's row count. For a real name "HeroItem.txt", page 1 is written to
			// "HeroItem.txt1.bytes".
			foreach (KeyValuePair<uint, HeroItemTableCfg> pairTemp in m_oMapCfg)
			{
				TableAbstractData pData = new TableAbstractData();
				pData.m_dwLine = m_oMapKey2Line[pairTemp.Key];
				pData.m_dwIndex = wIndex;
				((IOctetsStream)oFile).Marshal(pairTemp.Key);
				oFile.Marshal((CData)pairTemp.Value);
				pAbstract.m_oMapKey2TableAbstractData[pairTemp.Key] = pData;
				dwCount++;
				pAbstract.m_oMapFileIndex2Count[wIndex] = dwCount;
				if (dwCount == nPage)
				{
					pFile = new FileStream(m_strRealFileName + wIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
					pFile.Write(oFile.Data(), 0, (int)oFile.Size());
					pFile.Flush();
					pFile.Close();
					oFile.Clear();
					dwCount = 0;
					wIndex = (ushort)(wIndex+1);
				}
			}

			// Writes the last, partially filled page that the loop did not flush.
			if (oFile.Size() > 0)
			{
				pFile = new FileStream(m_strRealFileName + wIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				pFile.Write(oFile.Data(), 0, (int)oFile.Size());
				pFile.Flush();
				pFile.Close();
				oFile.Clear();
			}

			// Abstract layout: a compact count, key/data pairs, a second compact count, then page
			// index/row count pairs, the order _RealLoadTableAbstract reads back. It overwrites
			// the base ".bytes" file.
			oFile.PushBackCompactUint32((uint)pAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<uint, TableAbstractData> pairTemp in pAbstract.m_oMapKey2TableAbstractData)
			{
				((IOctetsStream)oFile).Marshal(pairTemp.Key);
				oFile.Marshal((CData)pairTemp.Value);
			}
			oFile.PushBackCompactUint32((uint)pAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, uint> pairTemp in pAbstract.m_oMapFileIndex2Count)
			{
				((IOctetsStream)oFile).Marshal(pairTemp.Key);
				((IOctetsStream)oFile).Marshal(pairTemp.Value);
			}
			

			pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			pFile.Write(oFile.Data(), 0, (int)oFile.Size());
			pFile.Flush();
			pFile.Close();
			
		}
		
		return true;
	}

	/// <summary>
	/// A cached entry is returned first. Text or single-file mode falls back to a full load; paged
	/// mode reads the abstract, returns null for a key it does not list, and reads just that key's
	/// page, whose result is ignored because the final lookup decides.
	/// </summary>
	public HeroItemTableCfg GetHeroItemTableCfg(uint key) 
	{
		{
			HeroItemTableCfg pCfg = null;
			if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
			{
				return pCfg;
			}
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
			TableAbstractData pTableAbstractData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pTableAbstractData))
			{
				return null;
			}
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)pTableAbstractData.m_dwIndex);
		}

		HeroItemTableCfg ptr = null;
		m_oMapCfg.TryGetValue(key, out ptr);
		return ptr;
	}

	/// <summary>
	/// Plain lookup with no loading, used while parsing to detect duplicate keys.
	/// </summary>
	private HeroItemTableCfg _GetHeroItemTableCfg(uint key) 
	{
		HeroItemTableCfg ptr = null;
		if (!m_oMapCfg.TryGetValue(key, out ptr))
			return null;
		return ptr;
	}

	/// <summary>
	/// Returns the live map itself; in paged mode RealLoad reads every page first.
	/// </summary>
	public SortedDictionary<uint, HeroItemTableCfg> GetAllHeroItemTableCfg()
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
	/// Returns 0 when loading fails or the key is unknown; paged mode needs only the abstract,
	/// which fills the line maps.
	/// </summary>
	public uint GetLineByKey(uint key)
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

		uint dwLine = 0;
		if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
		{
			return 0;
		}
		return dwLine;
	}

	/// <summary>
	/// Counts line map entries, which in paged mode come from the abstract without reading any
	/// page.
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

	/// <summary>
	/// key is set to 0 before any work, so it stays 0 on every false return.
	/// </summary>
	public bool GetKeyByLine(uint dwLine, out uint key)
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
	/// Keyed by line number, so iteration follows source row order; lines whose key yields no
	/// config are left out.
	/// </summary>
	public SortedDictionary<uint, HeroItemTableCfg> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}
		SortedDictionary<uint, HeroItemTableCfg> oResult = new SortedDictionary<uint, HeroItemTableCfg>();
		foreach (KeyValuePair<uint, uint> pairTemp in m_oMapLine2Key)
		{
			HeroItemTableCfg pCfg = GetHeroItemTableCfg(pairTemp.Value);
			if (pCfg != null)
			{
				oResult.Add(pairTemp.Key, pCfg);
			}
		}
		return oResult;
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

	#region 

	/// <summary>
	/// Pages are numbered from 1, so index 0 is rejected, and the abstract must already be loaded.
	/// A page with no recorded rows is marked loaded without reading.
	/// </summary>
	private bool _ReadLoadByFileIndex( string strFilePath, ushort wFileIndex )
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

		CLogProcessor.Instance().LOG_INF("HeroItemTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

		COctetsStream oFile = new COctetsStream();
		// With "HeroItem.txt.bytes" and index 1 this gives "HeroItem.txt1.bytes", the name
		// CreateOctetsFile uses; a path without ".txt." is used unchanged.
		string strRealFilePath = strFilePath.Replace( ".txt.", ".txt" + wFileIndex.ToString() + ".");
		if (!m_pFileReader.ReadOctetsFile(strRealFilePath, oFile))
		{
			CLogProcessor.Instance().LOG_INF("HeroItemTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}

		try
		{
			for (uint i = 0; i < dwCount; i++)
			{
				uint qwKey = 0;
				HeroItemTableCfg pCfg = new HeroItemTableCfg();
				((IOctetsStream)oFile).UnMarshal(ref qwKey);
				oFile.UnMarshal((CData)pCfg); 
				// Add throws on a key already in the map; the catch turns that into false and the
				// page stays unmarked.
				m_oMapCfg.Add(qwKey, pCfg);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("HeroItemTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

		return true;
	}

	/// <summary>
	/// Applies only to paged binary mode and never replaces an existing abstract. The abstract is
	/// stored only after the whole file parses.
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
		if (m_bIsTabFile)
		{
			return false;
		}
		if (strFilePath == string.Empty)
			return false;
		
		HeroItemTableAbstract pAbstract = new HeroItemTableAbstract();

		CLogProcessor.Instance().LOG_INF("HeroItemTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

		COctetsStream oFile = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oFile))
		{
			CLogProcessor.Instance().LOG_CRI("HeroItemTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}

		try
		{
			uint dwCount = 0;
			oFile.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; i++)
			{
				uint qwKey = 0;
				TableAbstractData pData = new TableAbstractData();
				((IOctetsStream)oFile).UnMarshal(ref qwKey);
				oFile.UnMarshal((CData)pData);
				pAbstract.m_oMapKey2TableAbstractData.Add(qwKey, pData);
			}
			oFile.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; i++)
			{
				ushort wIndex=0;
				uint dwValue = 0;
				((IOctetsStream)oFile).UnMarshal(ref wIndex);
				((IOctetsStream)oFile).UnMarshal(ref dwValue);
				pAbstract.m_oMapFileIndex2Count.Add(wIndex, dwValue);
				// Every listed page starts unread.
				pAbstract.m_oMapFileIndex2Loaded.Add(wIndex, false);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("HeroItemTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		m_oTableAbstract = pAbstract;
		// Copies each key's line into both line maps so line queries and counts work before any
		// page is read.
		foreach (KeyValuePair<uint, TableAbstractData> pairTemp in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[pairTemp.Key] = pairTemp.Value.m_dwLine;
			m_oMapLine2Key[pairTemp.Value.m_dwLine] = pairTemp.Key;
		}
		return true;
	}

	public HeroItemTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}
	#endregion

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
