/*
 * Loads a table of drop entries keyed by integer ID, either from a tab-separated text file or from
 * binary files, and can write the binary form back out. Every accessor loads on demand: when the
 * static FileCount is 1, or the source is text, the whole table is read by RealLoad. Otherwise an
 * index file is read first, and each part file is read only when a key stored in it is requested.
 * The key/line maps and m_oMapCfg are shared by all load paths, and m_bRealLoad and
 * m_oTableAbstract record what has already been read.
 */
using System.Collections.Generic;
using System.IO;

public class TaoHuaDropTable
{
	private CTableMgr m_oTableMgr = null;
	
	private string m_strFileName = null;
	
	private string m_strRealFileName = null;

	private bool m_bRealLoad = false;

	private bool m_bIsTabFile = false;

	private OBBENOR.IFileReader m_pFileReader = null;
	
	private TaoHuaDropTableAbstract m_oTableAbstract = null;

	/// <summary>
	/// Number of binary files the entries are split across; it is static, so it applies to every
	/// instance of this table.
	/// </summary>
	public static uint FileCount = 1;

	/// <summary>
	/// Key to source line and its inverse; filled from text rows, the single binary file, or the
	/// index file of a split table.
	/// </summary>
	private SortedDictionary<int, uint> m_oMapKey2Line = new SortedDictionary<int, uint>();
	
	private SortedDictionary<uint, int> m_oMapLine2Key = new SortedDictionary<uint, int>();

	private SortedDictionary<int, TaoHuaDrop> m_oMapCfg = new SortedDictionary<int, TaoHuaDrop>();
	
	/// <summary>
	/// Returns at once if the index is already loaded; otherwise tries the plain name, then the
	/// suffixed name built the same way as in RealLoad.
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
		string strNewFileName = string.Empty;
		int i = m_strFileName.LastIndexOf('.');
		if (i >= 0) {
			if (m_strFileName.Substring(i + 1) == "bytes") {
				int j = m_strFileName.Substring(0, i).LastIndexOf('.');
				if (j >= 0) {
					i = j;
				}
			}
			// Inserts the suffix before the extension, treating ".txt.bytes" as one extension.
			// With suffix "en", "drop.txt.bytes" gives "drop_en.txt.bytes", "drop.txt" gives
			// "drop_en.txt" and "drop" gives "drop_en".
			strNewFileName = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
		}
		else {
			strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strNewFileName)) {
			m_strRealFileName = strNewFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Tries the given file name first and falls back to a name carrying the table manager's
	/// suffix; m_strRealFileName keeps whichever one loaded.
	/// </summary>
	public bool RealLoad()
	{
		if (_RealLoad(m_strFileName)) {
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strNewFileName = string.Empty;
		int i = m_strFileName.LastIndexOf('.');
		if (i >= 0) {
			if (m_strFileName.Substring(i + 1) == "bytes") {
				int j = m_strFileName.Substring(0, i).LastIndexOf('.');
				if (j >= 0) {
					i = j;
				}
			}
			strNewFileName = m_strFileName.Substring(0, i) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
		}
		else {
			strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strNewFileName)) {
			m_strRealFileName = strNewFileName;
			return true;
		}
		return false;
	}
	public bool _RealLoad(string strFileName)
	{
		// Once loaded, every later call returns true whatever name it is given.
		if (m_bRealLoad) {
			return true;
		}
		if (strFileName == string.Empty) {
			return false;
		}
		// Only the config map and the parts' loaded flags are cleared here. The key/line maps keep
		// any entries already filled from the index file.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null) {
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}

		OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaDropTable::Load, Begin Load file '{0}'", strFileName);
		if (!m_bIsTabFile) {
			// A single binary file holds the three maps in a fixed order: key to line, line to
			// key, then the entries.
			if (FileCount == 1) {
				COctetsStream os = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, os)) {
					OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaDropTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try {
					os.UnMarshal(m_oMapKey2Line);
					os.UnMarshal(m_oMapLine2Key);
					os.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception) {
					OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else {
				// A split table is loaded whole here by reading the index and then every part it
				// lists; any part that fails ends the load without setting m_bRealLoad.
				if (!_RealLoadTableAbstract(strFileName)) {
					OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				foreach (KeyValuePair<ushort, uint> ii in m_oTableAbstract.m_oMapFileIndex2Count) {
					if (!_ReadLoadByFileIndex(strFileName, ii.Key)) {
						OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, ii.Key);
						return false;
					}
				}
			}
			m_bRealLoad = true;
			return true;
		}
		string strText = m_pFileReader.ReadFile(strFileName);
		if (strText == null || strText.Equals(string.Empty)) {
			OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaDropTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		OBBENOR.TxtTabFile pTxtTabFile = new OBBENOR.TxtTabFile(false);
		if (!pTxtTabFile.LoadContent(strText)) {
			OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		int nOldID = 0;
		for (int i = 0; i < pTxtTabFile.GetRowCount(); ++i) {
			string strValue;
			pTxtTabFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strValue);
			int nID = 0;
			pTxtTabFile.GetInt32(i, "ID", 0, out nID);
			// An empty ID in the first row is taken as an empty table and counts as a successful
			// load.
			if (strValue == string.Empty && i == 0) {
				OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaDropTable::Load, Column name 'ID' is empty in Row {0}!", (i + 3));
				m_bRealLoad = true;
				return true;
			}

			TaoHuaDrop pTableCfg = null;
			// Because && binds tighter than ||, a new entry starts on row 0 or on any row with a
			// non-empty ID that differs from the previous one. Rows with an empty or repeated ID
			// fall to the else branch and add nothing.
			if (strValue != string.Empty && nOldID != nID || 0 == i) {
				pTableCfg = _GetTaoHuaDrop(nID);
				if (pTableCfg != null) {
					OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), nID);
					return false;
				}

				pTableCfg = new TaoHuaDrop();
				pTableCfg.m_nID = nID;

				pTxtTabFile.GetInt32(i, "DropLevel", 0, out pTableCfg.m_nDropLevel);
				pTxtTabFile.GetUInt16(i, "MinLevel", 0, out pTableCfg.m_wMinLevel);
				pTxtTabFile.GetUInt16(i, "MaxLevel", 0, out pTableCfg.m_wMaxLevel);
				string strTemp;
				pTxtTabFile.GetUtf16StringWithoutEmpty(i, "DropBagID", string.Empty, out strTemp);
				if (!OBBENOR.StringUtility.ToArray(strTemp, '|', pTableCfg.m_oDropBagID)) {
					OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::Load, Column name 'DropBagID' is error in Row {0}!", (i + 3));
					return false;
				}

				m_oMapCfg[(pTableCfg.m_nID)] = pTableCfg;
				m_oMapKey2Line[(pTableCfg.m_nID)] = (uint)(i + 3);
				m_oMapLine2Key[(uint)(i + 3)] = (pTableCfg.m_nID);
			}
			else {
				nID = nOldID;
			}
			// Keeps nOldID equal to the ID of the entry most recently created or continued, so the
			// next row can be compared with it.
			pTableCfg = _GetTaoHuaDrop(nID);
			nOldID = pTableCfg.m_nID;
		}

		m_bRealLoad = true;
		return true;
	}

	/// <summary>
	/// Only stores the settings; with bRealLoad false, reading waits until the first accessor needs
	/// the data.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
	/// Writes binary files from a loaded text table and returns false for a table that was itself
	/// loaded from binary. Output names are built from m_strRealFileName.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if (!m_bIsTabFile) {
			return false;
		}

		if (!m_bRealLoad) {
			if (!RealLoad()) {
				return false;
			}
		}

		if (FileCount == 1) {
			COctetsStream os = new COctetsStream();
			os.Marshal(m_oMapKey2Line);
			os.Marshal(m_oMapLine2Key);
			os.Marshal(m_oMapCfg);
			// Writes a single file, such as "drop.txt.bytes" from "drop.txt", laid out in the
			// order the single-file branch of _RealLoad reads it.
			FileStream hWriter = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			hWriter.Write(os.Data(), 0, (int)(os.Size()));
			hWriter.Flush();
			hWriter.Close();
		}
		else {
			TaoHuaDropTableAbstract pTableAbstract = new TaoHuaDropTableAbstract();
			uint nCountPerFile = 0;
			// Rounds up so that FileCount parts hold every entry: 10 entries with FileCount 3 give
			// 4 per part, written as parts 1, 2 and 3 holding 4, 4 and 2.
			if ((m_oMapCfg.Count) % (int)FileCount == 0) {
				nCountPerFile = (uint)((m_oMapCfg.Count) / FileCount);
			}
			else {
				nCountPerFile = (uint)((m_oMapCfg.Count) / FileCount + 1);
			}

			COctetsStream os = new COctetsStream();
			ushort nFileIndex = 1;
			uint nCount = 0;
			FileStream hWriter = null;
			foreach (KeyValuePair<int, TaoHuaDrop> i in m_oMapCfg) {
				TableAbstractData pTableAbstractEntry = new TableAbstractData();
				pTableAbstractEntry.m_dwLine = (m_oMapKey2Line[i.Key]);
				pTableAbstractEntry.m_dwIndex = nFileIndex;
				os.Marshal((int)i.Key);
				os.Marshal(i.Value);
				
				pTableAbstract.m_oMapKey2TableAbstractData[i.Key] = pTableAbstractEntry;

				++nCount;
				// Overwritten on each entry, so the part's final count is what remains.
				pTableAbstract.m_oMapFileIndex2Count[nFileIndex] = nCount;
				if (nCount == nCountPerFile) {
					// Part files are named from the real name plus the part number: "drop.txt"
					// writes "drop.txt1.bytes", "drop.txt2.bytes" and so on.
					hWriter = new FileStream(m_strRealFileName + (nFileIndex + ".bytes"), FileMode.Create, FileAccess.Write);
					hWriter.Write(os.Data(), 0, (int)(os.Size()));
					hWriter.Flush();
					hWriter.Close();

					os.Clear();
					nCount = 0;
					++nFileIndex;
				}
			}
			// Writes the last, shorter part; when the count divides evenly, the loop has already
			// written everything and the stream is empty.
			if (os.Size() > 0) {
				hWriter = new FileStream(m_strRealFileName + (nFileIndex + ".bytes"), FileMode.Create, FileAccess.Write);
				hWriter.Write(os.Data(), 0, (int)(os.Size()));
				hWriter.Flush();
				hWriter.Close();
				os.Clear();
			}

			// The same stream, now cleared, is reused for the index file, which
			// _RealLoadTableAbstract reads back in this order: a count followed by key and
			// line/part pairs, then a count followed by part number and entry count pairs.
			os.PushBackCompactUint32((uint)(pTableAbstract.m_oMapKey2TableAbstractData.Count));
			foreach (KeyValuePair<int, TableAbstractData> ii in pTableAbstract.m_oMapKey2TableAbstractData) {
				os.Marshal((int)ii.Key);
				os.Marshal(ii.Value);
			}
			
			os.PushBackCompactUint32((uint)(pTableAbstract.m_oMapFileIndex2Count.Count));
			foreach (KeyValuePair<ushort, uint> kk in pTableAbstract.m_oMapFileIndex2Count) {
				os.Marshal((ushort)kk.Key);
				os.Marshal((uint)kk.Value);
			}
			hWriter = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			hWriter.Write(os.Data(), 0, (int)(os.Size()));
			hWriter.Flush();
			hWriter.Close();
		}
		return true;
	}
	
	/// <summary>
	/// In split binary mode only the part that holds the key is read. A key missing from the index,
	/// or a failed load, gives null.
	/// </summary>
	public TaoHuaDrop GetTaoHuaDrop(int key)
	{
		TaoHuaDrop pRet = null;
		if (m_oMapCfg.TryGetValue(key, out pRet) && pRet != null) {
			return pRet;
		}
		if (FileCount == 1 || m_bIsTabFile) {
			if (!m_bRealLoad) {
				if (!RealLoad()) {
					return null;
				}
			}
		}
		else {
			if (!_LoadTableAbstract()) {
				return null;
			}
			TableAbstractData pFileIndex = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pFileIndex)) {
				return null;
			}
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)(pFileIndex.m_dwIndex));
		}
		pRet = null;
		m_oMapCfg.TryGetValue(key, out pRet);
		return pRet;
	}
	
	/// <summary>
	/// Looks only at entries already in memory and never triggers a load; the text loader uses it
	/// to detect duplicate IDs.
	/// </summary>
	private TaoHuaDrop _GetTaoHuaDrop(int key)
	{
		TaoHuaDrop pRet = null;
		if (!m_oMapCfg.TryGetValue(key, out pRet)) {
			return null;
		}
		return pRet;
	}
	
	/// <summary>
	/// Returns the live internal map, so changes made by callers alter the table.
	/// </summary>
	public SortedDictionary<int, TaoHuaDrop> GetAllTaoHuaDrop()
	{
		if (!m_bRealLoad) {
			if (!RealLoad()) {
				return null;
			}
		}
		return m_oMapCfg;
	}
	
	/// <summary>
	/// Returns 0 when the key is unknown or loading fails; in split mode only the index is needed,
	/// not the parts.
	/// </summary>
	public uint GetLineByKey(int key)
	{
		if (FileCount == 1 || m_bIsTabFile) {
			if (!m_bRealLoad) {
				if (!RealLoad()) {
					return 0;
				}
			}
		}
		else {
			if (!_LoadTableAbstract()) {
				return 0;
			}
		}
		uint Ret = 0;
		if (!m_oMapKey2Line.TryGetValue(key, out Ret)) {
			return 0;
		}
		return Ret;
	}
	
	public uint GetCount()
	{
		if (FileCount == 1 || m_bIsTabFile) {
			if (!m_bRealLoad) {
				if (!RealLoad()) {
					return 0;
				}
			}
		}
		else {
			if (!_LoadTableAbstract()) {
				return 0;
			}
		}
		// Counts keys in the key/line map, which in split mode comes from the index, so no part
		// has to be read.
		return (uint)(m_oMapKey2Line.Count);
	}
	
	public bool GetKeyByLine(uint dwLine, out int key)
	{
		key = 0;
		if (FileCount == 1 || m_bIsTabFile) {
			if (!m_bRealLoad) {
				if (!RealLoad()) {
					return false;
				}
			}
		}
		else {
			if (!_LoadTableAbstract()) {
				return false;
			}
		}
		if (!m_oMapLine2Key.TryGetValue(dwLine, out key)) {
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Goes through GetTaoHuaDrop for each line, so entries still unread are loaded on demand and
	/// keys that cannot be loaded are left out.
	/// </summary>
	public SortedDictionary<uint, TaoHuaDrop> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad) {
			if (!RealLoad()) {
				return null;
			}
		}
		SortedDictionary<uint, TaoHuaDrop> pRet = new SortedDictionary<uint, TaoHuaDrop>();
		foreach (KeyValuePair<uint, int> ii in m_oMapLine2Key) {
			TaoHuaDrop pTableCfg = GetTaoHuaDrop(ii.Value);
			if (pTableCfg != null) {
				pRet.Add(ii.Key, pTableCfg);
			}
		}
		return pRet;
	}
	
	public bool HasRealLoad
	{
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
	/// Reads one part file into m_oMapCfg and records it as loaded, so each part is read at most
	/// once. Part 0, and any call made before the index is loaded, return false.
	/// </summary>
	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		if (wFileIndex == 0) {
			return false;
		}
		if (m_oTableAbstract == null) {
			return false;
		}
		bool bRet = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bRet)) {
			if (bRet) {
				return true;
			}
		}
		uint nCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out nCount);
		// A part listed with no entries, or not listed at all, is marked loaded without opening a
		// file.
		if (nCount == 0) {
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}
		OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaDropTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		COctetsStream os = new COctetsStream();
		// Derives the part name from the index name: "drop.txt.bytes" becomes "drop.txt2.bytes"
		// for part 2, matching the names CreateOctetsFile writes.
		string strFile = strFilePath.Replace(".txt.", ".txt" + wFileIndex + ".");
		if (!m_pFileReader.ReadOctetsFile(strFile, os)) {
			OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaDropTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		try {
			for (uint i = 0; i < nCount; ++i) {
				int key = 0;
				TaoHuaDrop pCfg = new TaoHuaDrop();
				os.UnMarshal(ref key);
				os.UnMarshal(pCfg);
				// Add throws if the key is already present; the catch then returns false and the
				// part stays marked unloaded.
				m_oMapCfg.Add(key, pCfg);
			}
		}
		catch (System.Exception) {
			OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}

	/// <summary>
	/// Reads the index file only in split binary mode; with FileCount 1 or a text source it returns
	/// false, so callers fall back to another path. A successful read is kept and reused.
	/// </summary>
	bool _RealLoadTableAbstract(string strFilePath)
	{
		if (m_oTableAbstract != null) {
			return true;
		}
		if (1 == FileCount) {
			return false;
		}
		if (m_bIsTabFile) {
			return false;
		}

		if (strFilePath == string.Empty) {
			return false;
		}
		TaoHuaDropTableAbstract pTableAbstract = new TaoHuaDropTableAbstract();
		OBBENOR.CLogProcessor.Instance().LOG_INF("TaoHuaDropTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream os = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, os)) {
			OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}
		try {
			uint nCount = 0;
			os.PopFrontCompactUint32(ref nCount);
			for (uint i = 0; i < nCount; ++i) {
				int key = 0;
				TableAbstractData pTableAbstractData = new TableAbstractData();
				os.UnMarshal(ref key);
				os.UnMarshal(pTableAbstractData);
				pTableAbstract.m_oMapKey2TableAbstractData.Add(key, pTableAbstractData);
			}
			os.PopFrontCompactUint32(ref nCount);
			for (uint i = 0; i < nCount; ++i) {
				ushort wFileIndex = 0;
				uint nCount1 = 0;
				os.UnMarshal(ref wFileIndex);
				os.UnMarshal(ref nCount1);
				pTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, nCount1);
				// Every listed part starts as not loaded.
				pTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
			}
		} catch (System.Exception) {
			OBBENOR.CLogProcessor.Instance().LOG_CRI("TaoHuaDropTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		m_oTableAbstract = pTableAbstract;
		// Copies the line numbers from the index into the shared key/line maps, so line lookups
		// work before any part is read.
		foreach (KeyValuePair<int, TableAbstractData> ii in m_oTableAbstract.m_oMapKey2TableAbstractData) {
			m_oMapKey2Line[ii.Key] = ii.Value.m_dwLine;
			m_oMapLine2Key[(ii.Value.m_dwLine)] = ii.Key;
		}
		return true;
	}

	public TaoHuaDropTableAbstract TableAbstract
	{
		get {
			return m_oTableAbstract;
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
	/// Parsed index of a split table: the number of entries in each part, whether each part has
	/// been read, and each key's source line and part number.
	/// </summary>
	public class TaoHuaDropTableAbstract
	{
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		public SortedDictionary<int, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<int, TableAbstractData>();
	}

}
