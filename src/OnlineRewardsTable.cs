/*
 * Loads a table of online rewards grouped by day, either by parsing a tab-separated text file or
 * from binary octets written earlier by CreateOctetsFile. Results go into m_oMapCfg (day key to an
 * OnlineRewardsMap holding reward rows), plus two maps between day keys and source line numbers.
 * When FileCount is above one, the binary form is split into numbered part files and an abstract
 * file that records which part holds each key, so lookups load the abstract first and read parts
 * on demand. Load only stores its arguments unless bRealLoad is set; the getters except Check
 * start the real load lazily.
 */
using System;
using System.IO;
using System.Collections.Generic;
using OBBENOR;
public class OnlineRewardsTable
{
	/// <summary>
	/// Index data for split binary files: a loaded flag and an entry count per part index, and a
	/// line number and part index per day key.
	/// </summary>
	public class OnlineRewardsTableAbstract
	{
		/// <summary>
		/// Set to true by _ReadLoadByFileIndex once a part has been read, so later calls skip that
		/// part.
		/// </summary>
		public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded	= new SortedDictionary<UInt16, bool>();
		/// <summary>
		/// Number of day entries stored in each part; _RealLoad reads every part listed here, and
		/// _ReadLoadByFileIndex reads exactly this many entries.
		/// </summary>
		public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count	= new SortedDictionary<UInt16, UInt32>();
		public SortedDictionary<UInt16, TableAbstractData> m_oMapKey2TableAbstractData	= new SortedDictionary<UInt16, TableAbstractData>();
	}
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	/// <summary>
	/// Set only after a full load succeeds; from then on _RealLoad returns true at once.
	/// </summary>
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	/// <summary>
	/// Stays null until _RealLoadTableAbstract succeeds, and once set it is never replaced.
	/// </summary>
	private OnlineRewardsTableAbstract m_oTableAbstract;
	private SortedDictionary<UInt16, UInt32>	m_oMapKey2Line	= new SortedDictionary<UInt16, UInt32>();
	private SortedDictionary<UInt32, UInt16>	m_oMapLine2Key	= new SortedDictionary<UInt32, UInt16>();
	private SortedDictionary<UInt16, OnlineRewardsMap>	m_oMapCfg	= new SortedDictionary<UInt16, OnlineRewardsMap>();
	/// <summary>
	/// Static, so it is shared by every instance; 1 selects the single binary file layout.
	/// </summary>
	public static UInt32 FileCount = 1;

	/// <summary>
	/// Tries the file name as given, then the name with the table manager suffix inserted, and
	/// keeps whichever worked in m_strRealFileName.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if (m_oTableAbstract != null && m_strRealFileName != null) {
			return true;
		}
		if (_RealLoadTableAbstract(m_strFileName)) {
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = string.Empty;
		// Inserts the suffix before the extension, and before both extensions for a .bytes file.
		// With suffix S, "A.txt.bytes" becomes "A_S.txt.bytes", "A.txt" becomes "A_S.txt", and "A"
		// becomes "A_S".
		int nDotPos = m_strFileName.LastIndexOf('.');
		if (nDotPos >= 0) {
			string strSuffix = m_strFileName.Substring(nDotPos+1);
			if (strSuffix == "bytes") {
				int nSecondDotPos = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
				if (nSecondDotPos >= 0) {
					nDotPos = nSecondDotPos;
				}
			}
			strFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
		}
		else {
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strFileName)) {
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same name fallback as _LoadTableAbstract, but does a full load. The chosen name is later
	/// used by CreateOctetsFile and by part file reads.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName)) {
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = string.Empty;
		int nDotPos = m_strFileName.LastIndexOf('.');
		if (nDotPos >= 0) {
			string strSuffix = m_strFileName.Substring(nDotPos+1);
			if (strSuffix == "bytes") {
				int nSecondDotPos = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
				if (nSecondDotPos >= 0) {
					nDotPos = nSecondDotPos;
				}
			}
			strFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
		}
		else {
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strFileName)) {
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Has three branches: a single binary file, split binary parts, or tab text. Each branch sets
	/// m_bRealLoad only after it succeeds.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		if (m_bRealLoad) {
			return true;
		}
		if (strFileName == string.Empty) {
			return false;
		}
		// Only the day map and the part loaded flags are cleared. The line maps are overwritten
		// entry by entry and keep entries from any earlier partial load.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null) {
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}
		CLogProcessor.Instance().LOG_INF("OnlineRewardsTable::Load, Begin Load file '{0}'", strFileName);
		if (!m_bIsTabFile) {
			// The three maps are read in the same order CreateOctetsFile writes them, and the
			// reader depends on that order.
			if (FileCount == 1) {
				COctetsStream oStream = new COctetsStream();
				if(!m_pFileReader.ReadOctetsFile(strFileName, oStream)) {
					CLogProcessor.Instance().LOG_INF("OnlineRewardsTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try {
					oStream.UnMarshal(m_oMapKey2Line);
					oStream.UnMarshal(m_oMapLine2Key);
					oStream.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception) {
					CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else {
				// If an abstract is already loaded, this returns true whatever the name is. After
				// that, each part listed in the abstract is read in turn.
				if (!_RealLoadTableAbstract(strFileName)) {
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				foreach (KeyValuePair<UInt16, UInt32> oKeyValuePair in m_oTableAbstract.m_oMapFileIndex2Count) {
					if (!_ReadLoadByFileIndex(strFileName, oKeyValuePair.Key)) {
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, oKeyValuePair.Key);
						return false;
					}
				}
			}
			m_bRealLoad = true;
			return true;
		}
		// Text path. An unreadable or empty file counts as a failure.
		string strFileContent = m_pFileReader.ReadFile(strFileName);
		if (strFileContent == null || strFileContent.Equals(string.Empty)) {
			CLogProcessor.Instance().LOG_INF("OnlineRewardsTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		TxtTabFile file = new TxtTabFile(false);
		if(!file.LoadContent(strFileContent)) {
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		UInt16 fLastDay = 0;
		for (int i = 0; i < file.GetRowCount(); ++i) {
			string fDay;
			file.GetUtf16StringWithoutEmpty(i, "Day", string.Empty, out fDay);
			UInt16 fNewDay = 0;
			file.GetUInt16(i, "Day", 0, out fNewDay);
			// If the Day cell in the first row is empty, the table is taken as empty and still
			// counts as loaded.
			if (fDay == string.Empty && i == 0) {
				CLogProcessor.Instance().LOG_INF("OnlineRewardsTable::Load, Column name 'Day' is empty in Row {0}!", i + 3);
				m_bRealLoad = true;
				return true;
			}
			OnlineRewardsMap pMapCfg = null;
			// A new day group starts on the first row, or when Day is filled in and differs from
			// the previous row's day. A row with an empty Day, or the same Day, stays in the
			// previous group. For example, Day values 1, empty, 1, 2 put the first three rows
			// under day 1. A day that comes back later, separated by another day, is rejected as a
			// duplicate.
			if ((fDay != string.Empty && fLastDay != fNewDay) || i == 0) {
				if (_GetOnlineRewardsMap(fNewDay) != null) {
					CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, fNewDay);
					return false;
				}
				pMapCfg = new OnlineRewardsMap();
				pMapCfg.m_wDay = fNewDay;
				m_oMapCfg[pMapCfg.m_wDay] = pMapCfg;
				m_oMapKey2Line[pMapCfg.m_wDay] = (UInt32)(i + 3);
				m_oMapLine2Key[(UInt32)(i + 3)] = pMapCfg.m_wDay;
			}
			else {
				fNewDay = fLastDay;
			}
			// Looked up again because pMapCfg is still null when the row continues the previous
			// group.
			pMapCfg = _GetOnlineRewardsMap(fNewDay);
			bool bMapCfg = false;
			OnlineRewardsCfg pMapRecord = new OnlineRewardsCfg();
			string fMinute;
			file.GetUtf16StringWithoutEmpty(i, "Minute", string.Empty, out fMinute);
			// A row without Minute adds no reward, but it still keeps the current day group going.
			bMapCfg = fMinute != string.Empty;
			if (bMapCfg) {
				file.GetUInt16(i, "Minute", 0, out pMapRecord.m_wMinute);
				file.GetUInt32(i, "Gold", 0, out pMapRecord.m_dwGold);
				file.GetUInt32(i, "YuanBao", 0, out pMapRecord.m_dwYuanBao);
				file.GetUInt32(i, "ItemID", 0, out pMapRecord.m_dwItemID);
				file.GetUInt16(i, "ItemCount", 0, out pMapRecord.m_wItemCount);
				pMapCfg.m_oOnlineRewardsCfg.Add(pMapRecord);
			}
			fLastDay = pMapCfg.m_wDay;
		}
		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Stores the reader, the name and the mode. Set bRealLoad to load right away; otherwise the
	/// first getter loads the data.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if (bRealLoad) {
			return RealLoad();
		}
		return true;
	}

	/// <summary>
	/// Works only from a text source. It loads first if needed, then writes binary output named
	/// after m_strRealFileName.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile) {
			return false;
		}
		if (!m_bRealLoad && !RealLoad()) {
			return false;
		}
		if (FileCount == 1) {
			COctetsStream octsData = new COctetsStream();
			octsData.Marshal(m_oMapKey2Line);
			octsData.Marshal(m_oMapLine2Key);
			octsData.Marshal(m_oMapCfg);
			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(octsData.Data(), 0, (int)octsData.Size());
			fs.Flush();
			fs.Close();
		}
		else {
			OnlineRewardsTableAbstract tableAbstract = new OnlineRewardsTableAbstract();
			UInt32 nMaxFileIndexCount;
			// Rounds up to get the number of entries per part. With 10 days and FileCount 3 this
			// gives 4, so parts 1, 2 and 3 hold 4, 4 and 2 entries.
			if ((UInt32)m_oMapCfg.Count % FileCount == 0) {
				nMaxFileIndexCount = (UInt32)m_oMapCfg.Count / FileCount;
			}
			else {
				nMaxFileIndexCount = (UInt32)m_oMapCfg.Count / FileCount + 1;
			}
			COctetsStream octsData = new COctetsStream();
			UInt16 nFileIndex = 1;
			UInt32 nCheckMaxFileIndex = 0;
			FileStream fs = null;
			foreach (KeyValuePair<UInt16, OnlineRewardsMap> oKeyValuePair in m_oMapCfg) {
				TableAbstractData oData = new TableAbstractData();
				oData.m_dwLine = m_oMapKey2Line[oKeyValuePair.Key];
				oData.m_dwIndex = nFileIndex;
				octsData.Marshal(oKeyValuePair.Key);
				octsData.Marshal(oKeyValuePair.Value);
				tableAbstract.m_oMapKey2TableAbstractData[oKeyValuePair.Key] = oData;
				++nCheckMaxFileIndex;
				// Overwritten on every key, so it ends up holding the number of keys in the
				// current part.
				tableAbstract.m_oMapFileIndex2Count[nFileIndex] = nCheckMaxFileIndex;
				if (nCheckMaxFileIndex == nMaxFileIndexCount) {
					// A part file is named as the real name plus its index plus ".bytes", so
					// "A.txt" gives "A.txt1.bytes". _ReadLoadByFileIndex gets the same name by
					// replacing ".txt." in "A.txt.bytes".
					fs = new FileStream(m_strRealFileName + nFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
					fs.Write(octsData.Data(), 0, (int)octsData.Size());
					fs.Flush();
					fs.Close();
					octsData.Clear();
					nCheckMaxFileIndex = 0;
					++nFileIndex;
				}
			}
			// Writes the last part when it is not full, for example the 2 remaining entries in the
			// example above.
			if (octsData.Size() > 0) {
				fs = new FileStream(m_strRealFileName + nFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
				fs.Write(octsData.Data(), 0, (int)octsData.Size());
				fs.Flush();
				fs.Close();
				octsData.Clear();
			}
			// Abstract layout: a compact count followed by key and data pairs, then a compact
			// count followed by part index and count pairs. _RealLoadTableAbstract reads it back
			// in that same order.
			octsData.PushBackCompactUint32((UInt32)tableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<UInt16, TableAbstractData> oKeyValuePair in tableAbstract.m_oMapKey2TableAbstractData) {
				octsData.Marshal(oKeyValuePair.Key);
				octsData.Marshal(oKeyValuePair.Value);
			}
			octsData.PushBackCompactUint32((UInt32)tableAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<UInt16, UInt32> oKeyValuePair in tableAbstract.m_oMapFileIndex2Count) {
				octsData.Marshal(oKeyValuePair.Key);
				octsData.Marshal(oKeyValuePair.Value);
			}
			fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(octsData.Data(), 0, (int)octsData.Size());
			fs.Flush();
			fs.Close();
		}
		return true;
	}

	/// <summary>
	/// Returns a cached day entry if there is one. Otherwise it does a full load in single file or
	/// text mode; in split mode it finds the part that holds the key and reads only that part.
	/// </summary>
	public OnlineRewardsMap GetOnlineRewardsMap(UInt16 key)
	{
		OnlineRewardsMap pMapCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pMapCfg) && pMapCfg != null) {
			return pMapCfg;
		}
		if (FileCount == 1 || m_bIsTabFile) {
			if (!m_bRealLoad && !RealLoad()) {
				return null;
			}
		}
		else {
			if (!_LoadTableAbstract()) {
				return null;
			}
			TableAbstractData oData;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oData)) {
				return null;
			}
			// The result is ignored here. If the read fails, the lookup below simply finds nothing
			// and null is returned.
			_ReadLoadByFileIndex(m_strRealFileName, (UInt16)oData.m_dwIndex);
		}
		pMapCfg = null;
		m_oMapCfg.TryGetValue(key, out pMapCfg);
		return pMapCfg;
	}

	/// <summary>
	/// Looks only at what is already loaded and never starts a load. Parsing uses it to detect
	/// duplicate days.
	/// </summary>
	private OnlineRewardsMap _GetOnlineRewardsMap(UInt16 key)
	{
		OnlineRewardsMap pMapCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out pMapCfg)) {
			return null;
		}
		return pMapCfg;
	}
	
	/// <summary>
	/// Returns the live dictionary, so changes made by a caller affect this table. In split mode
	/// RealLoad reads every part first.
	/// </summary>
	public SortedDictionary<UInt16, OnlineRewardsMap> GetAllOnlineRewardsMap()
	{
		if (!m_bRealLoad && !RealLoad()) {
			return null;
		}
		return m_oMapCfg;
	}

	/// <summary>
	/// Returns 0 when the key is unknown or loading fails. That is safe to test for, since real
	/// lines start at 3.
	/// </summary>
	public UInt32	GetLineByKey(UInt16 key)
	{
		if(FileCount == 1 || m_bIsTabFile) {
			if(!m_bRealLoad && !RealLoad()) {
				return 0;
			}
		}
		else {
			// In split mode the abstract alone fills the key and line maps, so no part file has to
			// be read.
			if(!_LoadTableAbstract()) {
				return 0;
			}
		}
		UInt32 dwLine = 0;
		if(!m_oMapKey2Line.TryGetValue(key, out dwLine)) {
			return 0;
		}
		return dwLine;
	}

	public UInt32	GetCount()
	{
		if(FileCount == 1 || m_bIsTabFile) {
			if(!m_bRealLoad && !RealLoad()) {
				return 0;
			}
		}
		else {
			if(!_LoadTableAbstract()) {
				return 0;
			}
		}
		// In split mode the count comes from the abstract's keys, without reading any part.
		return (UInt32)m_oMapKey2Line.Count;
	}
	
	public bool GetKeyByLine(UInt32 dwLine, out UInt16 key)
	{
		key = 0;	// 用key=0为无效
		if(FileCount == 1 || m_bIsTabFile) {
			if(!m_bRealLoad && !RealLoad()) {
				return false;
			}
		}
		else {
			if(!_LoadTableAbstract()) {
				return false;
			}
		}
		if(!m_oMapLine2Key.TryGetValue(dwLine, out key)) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Keyed by line number, so the entries come out in source file order. Any key whose entry
	/// cannot be fetched is left out.
	/// </summary>
	public SortedDictionary<UInt32, OnlineRewardsMap> GetAllTableCfgSortByLine()
	{
		if(!m_bRealLoad && !RealLoad()) {
			return null;
		}
		
		SortedDictionary<UInt32, OnlineRewardsMap> oMapCfgSortByLine = new SortedDictionary<UInt32, OnlineRewardsMap>();
		foreach (KeyValuePair<UInt32, UInt16> oKeyValuePair in m_oMapLine2Key) {
			OnlineRewardsMap pMapCfg = GetOnlineRewardsMap(oKeyValuePair.Value);
			if(pMapCfg != null) {
				oMapCfgSortByLine.Add(oKeyValuePair.Key, pMapCfg);
			}
		}
		return oMapCfgSortByLine;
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
	/// Index 0 and a missing abstract are both rejected. A part with no entries is marked loaded
	/// without reading a file.
	/// </summary>
	private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
	{
		if (wFileIndex == 0) {
			return false;
		}
		if (m_oTableAbstract == null) {
			return false;
		}
		bool bLoaded = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded) {
			return true;
		}
		UInt32 dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		if (dwCount == 0) {
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}
		CLogProcessor.Instance().LOG_INF("OnlineRewardsTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		COctetsStream oStream = new COctetsStream();
		string strRealFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if(!m_pFileReader.ReadOctetsFile(strRealFilePath, oStream)) {
			CLogProcessor.Instance().LOG_INF("OnlineRewardsTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		try {
			for (UInt32 i = 0; i < dwCount; ++i) {
				UInt16 key = 0;
				OnlineRewardsMap oCfg = new OnlineRewardsMap();
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(oCfg);
				// Add throws on a duplicate key, which lands in the catch below. Entries added
				// before the failure stay in m_oMapCfg, and the part stays marked as not loaded.
				m_oMapCfg.Add(key, oCfg);
			}
		}
		catch (System.Exception) {
			CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}

	/// <summary>
	/// Fails straight away in single file or text mode. The abstract is built in a local object and
	/// assigned only on success, so a failed read leaves m_oTableAbstract null.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (m_oTableAbstract != null) {
			return true;
		}
		if (FileCount == 1 || m_bIsTabFile) {
			return false;
		}
		if (strFilePath == string.Empty) {
			return false;
		}
		OnlineRewardsTableAbstract tableAbstract = new OnlineRewardsTableAbstract();
		CLogProcessor.Instance().LOG_INF("OnlineRewardsTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream oStream = new COctetsStream();
		if(!m_pFileReader.ReadOctetsFile(strFilePath, oStream)) {
			CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		try {
			UInt32 dwCount = 0;
			oStream.PopFrontCompactUint32(ref dwCount);
			for (UInt32 i = 0; i < dwCount; ++i) {
				UInt16 key = 0;
				TableAbstractData oData = new TableAbstractData();
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(oData);
				tableAbstract.m_oMapKey2TableAbstractData.Add(key, oData);
			}
			oStream.PopFrontCompactUint32(ref dwCount);
			for (UInt32 i = 0; i < dwCount; ++i) {
				UInt16 key = 0;
				UInt32 value = 0;
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(ref value);
				tableAbstract.m_oMapFileIndex2Count.Add(key, value);
				tableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
			}
		}
		catch (System.Exception) {
			CLogProcessor.Instance().LOG_CRI("OnlineRewardsTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		m_oTableAbstract = tableAbstract;
		// Fills the key and line maps from the abstract so that line queries work before any part
		// is loaded.
		foreach (KeyValuePair<UInt16, TableAbstractData> oKeyValuePair in m_oTableAbstract.m_oMapKey2TableAbstractData) {
			m_oMapKey2Line[oKeyValuePair.Key] = oKeyValuePair.Value.m_dwLine;
			m_oMapLine2Key[oKeyValuePair.Value.m_dwLine] = oKeyValuePair.Key;
		}
		return true;
	}

	public OnlineRewardsTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}

	/// <summary>
	/// Checks only the days already in m_oMapCfg and never starts a load. It logs every bad item ID
	/// or zero item count instead of stopping at the first one.
	/// </summary>
	public bool Check()
	{
		int nErrNum = 0;
		foreach (var oMapCfg in m_oMapCfg) {
			foreach (var rCfg in oMapCfg.Value.m_oOnlineRewardsCfg) {
				if (rCfg.m_dwItemID != 0 && m_oTableMgr.BaseItemTable.GetItemConf(rCfg.m_dwItemID) == null) {
					CLogProcessor.Instance().LOG_CRI("Invalid ItemID {0} in file {1}", rCfg.m_dwItemID, GetFileName());
					++nErrNum;
				}
				if (rCfg.m_dwItemID != 0 && rCfg.m_wItemCount == 0) {
					CLogProcessor.Instance().LOG_CRI("Invalid ItemCount for ItemID {0} in file {1}", rCfg.m_dwItemID, GetFileName());
					++nErrNum;
				}
			}
		}
		return nErrNum == 0;
	}
}
