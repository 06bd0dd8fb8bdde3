/*
 * Holds a table of LotteryConf entries keyed by LotteryKey, read from a tab-separated text file or
 * from binary octets files, and can write the binary form back out. Load only records the reader,
 * manager and file name. The data is read on the first query, or at once when bRealLoad is set.
 * When FileCount is 1, the binary form is a single file holding three maps. Otherwise, an abstract
 * file maps each key to its line and part-file index, and GetLotteryConf reads only the part that
 * holds the key. All paths fill the same three maps.
 */
using System.Collections.Generic;
using OBBENOR;

public class LotteryTable {
	/// <summary>
	/// Supplies m_strTableFileNameSuffix, which builds the fallback file name when the given name
	/// fails to load.
	/// </summary>
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	/// <summary>
	/// The name that actually loaded: either m_strFileName or its suffixed fallback. Output file
	/// names and part-file paths are built from it.
	/// </summary>
	private string m_strRealFileName;
	/// <summary>
	/// Set after a successful full load; _RealLoad then returns true at once, so the file is not
	/// read again.
	/// </summary>
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
	/// <summary>
	/// Stays null until _RealLoadTableAbstract succeeds, which only happens for binary input with
	/// FileCount above 1.
	/// </summary>
	private LotteryTableAbstract m_oTableAbstract;
	//数据
	private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
	private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
	/// <summary>
	/// In split binary mode this fills gradually, one part file at a time, as keys are requested.
	/// </summary>
	private SortedDictionary<uint, LotteryConf> m_oMapCfg = new SortedDictionary<uint, LotteryConf>();

	public LotteryTable() {

	}

	//数据
	public static uint FileCount = 1;

	/// <summary>
	/// 加载TableAbstract文件
	/// </summary>
	/// <returns></returns>
	private bool _LoadTableAbstract() {
		// Both the abstract and the resolved name must be present to skip loading; the abstract
		// alone is not enough.
		if (null != m_oTableAbstract && null != m_strRealFileName) {
			return true;
		}
		if (_RealLoadTableAbstract(m_strFileName)) {
			m_strRealFileName = m_strFileName;
			return true;
		} else {
			string strFileName = string.Empty;
			// Fallback name with suffix "en": "Lottery.txt.bytes" becomes "Lottery_en.txt.bytes",
			// because a trailing "bytes" moves the cut to the previous dot. "Lottery.txt" becomes
			// "Lottery_en.txt", and "Lottery" becomes "Lottery_en".
			int nPos = m_strFileName.LastIndexOf('.');
			if (nPos >= 0) {
				if (m_strFileName.Substring(nPos + 1) == "bytes") {
					int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
					if (nPos2 >= 0) {
						nPos = nPos2;
					}
				}
				strFileName = m_strFileName.Substring(0, nPos)
					+ "_" + m_oTableMgr.m_strTableFileNameSuffix
					+ m_strFileName.Substring(nPos);
			} else {
				strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}
			if (_RealLoadTableAbstract(strFileName)) {
				m_strRealFileName = strFileName;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 真正的加载函数
	/// </summary>
	/// <returns></returns>
	public bool RealLoad() {
		// Tries the given name first, then the suffixed name built exactly as in
		// _LoadTableAbstract. m_strRealFileName records whichever one succeeded.
		if (_RealLoad(m_strFileName)) {
			m_strRealFileName = m_strFileName;
			return true;
		} else {
			string strFileName = string.Empty;
			int nPos = m_strFileName.LastIndexOf('.');
			if (nPos >= 0) {
				if (m_strFileName.Substring(nPos + 1) == "bytes") {
					int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
					if (nPos2 >= 0) {
						nPos = nPos2;
					}
				}
				strFileName = m_strFileName.Substring(0, nPos)
					+ "_" + m_oTableMgr.m_strTableFileNameSuffix
					+ m_strFileName.Substring(nPos);
			} else {
				strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}
			if (_RealLoad(strFileName)) {
				m_strRealFileName = strFileName;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 真正的加载函数
	/// </summary>
	/// <param name="strFileName"></param>
	/// <returns></returns>
	public bool _RealLoad(string strFileName) {
		if (m_bRealLoad) {
			return true;
		}
		if (strFileName == string.Empty) {
			return false;
		}

		// Clears the entries and the per-part loaded flags so a retry with the fallback name
		// starts empty; the two line maps are left as they are.
		m_oMapCfg.Clear();
		if (null != m_oTableAbstract) {
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}

		CLogProcessor.Instance().LOG_INF("LotteryTable::Load, Begin Load file '{0}'", strFileName);

		if (!m_bIsTabFile) {
			// The single binary file holds Key2Line, Line2Key and Cfg in that order, which is the
			// order CreateOctetsFile marshals them.
			if (1 == FileCount) {
				COctetsStream oOctets = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oOctets)) {
					CLogProcessor.Instance().LOG_INF("LotteryTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}

				try {
					oOctets.UnMarshal(m_oMapKey2Line);
					oOctets.UnMarshal(m_oMapLine2Key);
					oOctets.UnMarshal(m_oMapCfg);
				} catch (System.Exception) {
					CLogProcessor.Instance().LOG_CRI("LotteryTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			} else {
				// Split mode loads the abstract, then every part file listed in it, so a full load
				// reads all parts eagerly.
				if (!_RealLoadTableAbstract(strFileName)) {
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				foreach (KeyValuePair<ushort, uint> oPair in m_oTableAbstract.m_oMapFileIndex2Count) {
					if (!_ReadLoadByFileIndex(strFileName, oPair.Key)) {
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, oPair.Key);
						return false;
					}
				}
			}

			m_bRealLoad = true;

			return true;
		}

		string strBuffer = m_pFileReader.ReadFile(strFileName);
		if (strBuffer == null || strBuffer.Equals(string.Empty)) {
			CLogProcessor.Instance().LOG_INF("LotteryTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		TxtTabFile oTabFile = new TxtTabFile(false);
		if (!oTabFile.LoadContent(strBuffer)) {
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Holds the key of the entry the previous row belonged to, so rows without their own key
		// can attach to it.
		uint dwLastKey = 0;
		for (int row = 0; row < oTabFile.GetRowCount(); row++) {
			string strFirstColumn;
			// The key is read twice: once as a string to tell an empty cell from a literal 0, and
			// once as a number.
			oTabFile.GetUtf16StringWithoutEmpty(row, "LotteryKey", string.Empty, out strFirstColumn);

			uint key = 0;
			oTabFile.GetUInt32(row, "LotteryKey", 0, out key);

			// An empty key in the first row is treated as an empty table: it is marked loaded and
			// returns true with no entries.
			if ("" == strFirstColumn && 0 == row) {
				CLogProcessor.Instance().LOG_INF("LotteryTable::Load, Column name 'LotteryKey' is empty in Row {0}!", row + 3);
				m_bRealLoad = true;
				return true;
			}

			LotteryConf oElem = null;
			// A new entry starts at row 0 or when the key cell is non-empty and differs from the
			// previous key. For example, keys 5, "", 5, 7 give entries 5 and 7, and rows 1 and 2
			// fold into 5 with their other columns ignored. Keys 5, 7, 5 instead fail at the third
			// row as a duplicate.
			if ((!("" == strFirstColumn) && !(dwLastKey == key))
				|| 0 == row) {
				if (null != _GetLotteryConf(key)) {
					CLogProcessor.Instance().LOG_CRI("LotteryTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, key);
					return false;
				}

				oElem = new LotteryConf();

				oElem.m_dwLotteryKey = key;
				// Each column is read with 0 as its default value.
				oTabFile.GetUInt32(row, "MinLevel", 0, out oElem.m_dwMinLevel);
				oTabFile.GetUInt32(row, "MaxLevel", 0, out oElem.m_dwMaxLevel);
				oTabFile.GetUInt32(row, "CycleUseGold", 0, out oElem.m_dwCycleUseGold);
				oTabFile.GetUInt32(row, "CycleUseYuanbao", 0, out oElem.m_dwCycleUseYuanbao);
				oTabFile.GetUInt32(row, "LossUseGold", 0, out oElem.m_dwLossUseGold);
				oTabFile.GetUInt32(row, "LossUseYuanbao", 0, out oElem.m_dwLossUseYuanbao);
				oTabFile.GetUInt32(row, "FirstUseGoldLibID", 0, out oElem.m_dwFirstUseGoldLibID);
				oTabFile.GetUInt32(row, "FirstUseYuanbaoLibID", 0, out oElem.m_dwFirstUseYuanbaoLibID);
				oTabFile.GetUInt32(row, "SecondUseYuanbaoLibID", 0, out oElem.m_dwSecondUseYuanbaoLibID);
				oTabFile.GetUInt32(row, "BeforeCycleUseYuanbaoLibID", 0, out oElem.m_dwBeforeCycleUseYuanbaoLibID);
				oTabFile.GetUInt32(row, "CycleUseGoldLibID", 0, out oElem.m_dwCycleUseGoldLibID);
				oTabFile.GetUInt32(row, "FirstCycleUseYuanbaoLibID", 0, out oElem.m_dwFirstCycleUseYuanbaoLibID);
				oTabFile.GetUInt32(row, "CycleUseYuanbaoLibID", 0, out oElem.m_dwCycleUseYuanbaoLibID);
				oTabFile.GetUInt32(row, "FirstCycleUseYuanbaoLibID2", 0, out oElem.m_dwFirstCycleUseYuanbaoLibID2);
				oTabFile.GetUInt32(row, "CycleUseYuanbaoLibID2", 0, out oElem.m_dwCycleUseYuanbaoLibID2);
				oTabFile.GetUInt32(row, "LossUseGoldLibID", 0, out oElem.m_dwLossUseGoldLibID);
				oTabFile.GetUInt32(row, "LossUseYuanbaoLibID", 0, out oElem.m_dwLossUseYuanbaoLibID);
				oTabFile.GetUInt32(row, "GoldNormalLibID", 0, out oElem.m_dwGoldNormalLibID);
				oTabFile.GetUInt32(row, "YuanbaoNormalLibID", 0, out oElem.m_dwYuanbaoNormalLibID);
				oTabFile.GetUInt32(row, "GoldOnceItemID", 0, out oElem.m_dwGoldOnceItemID);
				oTabFile.GetUInt32(row, "YuanbaoOnceItemID", 0, out oElem.m_dwYuanbaoOnceItemID);
				oTabFile.GetUInt32(row, "OnceYuanbaoCount", 0, out oElem.m_dwOnceYuanbaoCount);
				oTabFile.GetUInt32(row, "TenTimesYunabaoCount", 0, out oElem.m_dwTenTimesYunabaoCount);
				oTabFile.GetUInt32(row, "FreeGoldRefresh", 0, out oElem.m_dwFreeGoldRefresh);
				oTabFile.GetUInt32(row, "FreeYuanbaoRefresh", 0, out oElem.m_dwFreeYuanbaoRefresh);
				oTabFile.GetUInt32(row, "BonusItemID", 0, out oElem.m_dwBonusItemID);
				oTabFile.GetUInt32(row, "BonusItemCount", 0, out oElem.m_dwBonusItemCount);

				m_oMapCfg[oElem.m_dwLotteryKey] = oElem;
				// The stored line uses the same row + 3 numbering as the log messages, so every
				// stored line is at least 3.
				m_oMapKey2Line[oElem.m_dwLotteryKey] = (uint)(row + 3);
				m_oMapLine2Key[(uint)(row + 3)] = oElem.m_dwLotteryKey;
			} else {
				key = dwLastKey;
			}

			// For folded rows, key was reset to dwLastKey, so this finds the existing entry and
			// dwLastKey stays unchanged.
			oElem = _GetLotteryConf(key);
			dwLastKey = oElem.m_dwLotteryKey;

		}

		m_bRealLoad = true;

		return true;
	}

	/// <summary>
	/// bIsTabFile defaults to true. With bRealLoad false, nothing is read and the method returns
	/// true; later getters load on demand.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true) {
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if (bRealLoad)
			return RealLoad();

		return true;
	}


	/// <summary>
	/// 创建二进制文件
	/// </summary>
	/// <returns></returns>
	public bool CreateOctetsFile() {
		// Only a table loaded from text can be converted; binary input returns false.
		if (!m_bIsTabFile) {
			return false;
		}

		if (!m_bRealLoad) {
			if (!RealLoad()) {
				return false;
			}
		}

		// Writes "<real name>.bytes" with the three maps in the order _RealLoad reads them.
		if (1 == FileCount) {
			COctetsStream oOctets = new COctetsStream();
			oOctets.Marshal(m_oMapKey2Line);
			oOctets.Marshal(m_oMapLine2Key);
			oOctets.Marshal(m_oMapCfg);

			System.IO.FileStream oStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			oStream.Write(oOctets.Data(), 0, (int)oOctets.Size());
			oStream.Flush();
			oStream.Close();
		} else {
			LotteryTableAbstract oTableAbstract = new LotteryTableAbstract();

			uint dwPerCount = 0;
			// Ceiling division for entries per part: 10 entries with FileCount 3 gives 10 / 3 + 1
			// = 4, so the parts hold 4, 4 and 2 entries.
			if (0 == m_oMapCfg.Count % FileCount) {
				dwPerCount = (uint)m_oMapCfg.Count / FileCount;
			} else {
				dwPerCount = (uint)m_oMapCfg.Count / FileCount + 1;
			}

			COctetsStream oOctets = new COctetsStream();

			// Part indexes start at 1 because _ReadLoadByFileIndex rejects index 0.
			ushort wFileIndex = 0 + 1;
			uint dwCountInFile = 0;
			System.IO.FileStream oStream = null;
			foreach (KeyValuePair<uint, LotteryConf> oPair in m_oMapCfg) {
				TableAbstractData oTableAbstractData = new TableAbstractData();
				oTableAbstractData.m_dwLine = m_oMapKey2Line[oPair.Key];
				oTableAbstractData.m_dwIndex = wFileIndex;

				// Each record is the key followed by its LotteryConf, matching the read loop in
				// _ReadLoadByFileIndex.
				oOctets.Marshal(oPair.Key);
				oOctets.Marshal(oPair.Value);

				oTableAbstract.m_oMapKey2TableAbstractData[oPair.Key] = oTableAbstractData;

				++dwCountInFile;
				// Rewritten on every record, so the map ends with the final count of each part.
				oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCountInFile;

				if (dwCountInFile == dwPerCount) {
					// The part name appends the index to the real name, so "Lottery.txt" part 2
					// becomes "Lottery.txt2.bytes". The reader reaches that file by replacing
					// ".txt." in "Lottery.txt.bytes".
					oStream = new System.IO.FileStream(m_strRealFileName + wFileIndex + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					oStream.Write(oOctets.Data(), 0, (int)oOctets.Size());
					oStream.Flush();
					oStream.Close();

					oOctets.Clear();

					dwCountInFile = 0;
					++wFileIndex;
				}
			}

			// Writes the last, partly filled part. When the last part was exactly full, the index
			// was already advanced, nothing is buffered and no empty file is written.
			if (0 < oOctets.Size()) {
				oStream = new System.IO.FileStream(m_strRealFileName + wFileIndex + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				oStream.Write(oOctets.Data(), 0, (int)oOctets.Size());
				oStream.Flush();
				oStream.Close();

				oOctets.Clear();
			}

			// Abstract layout: a compact count, then key and data pairs, then a compact count,
			// then index and count pairs. _RealLoadTableAbstract reads it in this order.
			oOctets.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (KeyValuePair<uint, TableAbstractData> oPair in oTableAbstract.m_oMapKey2TableAbstractData) {
				oOctets.Marshal(oPair.Key);
				oOctets.Marshal(oPair.Value);
			}

			oOctets.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (KeyValuePair<ushort, uint> oPair in oTableAbstract.m_oMapFileIndex2Count) {
				oOctets.Marshal(oPair.Key);
				oOctets.Marshal(oPair.Value);
			}

			oStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			oStream.Write(oOctets.Data(), 0, (int)oOctets.Size());
			oStream.Flush();
			oStream.Close();
		}

		return true;
	}

	public LotteryConf GetLotteryConf(uint key) {
		LotteryConf value;
		// A cached entry is returned without touching the loading state.
		if (m_oMapCfg.TryGetValue(key, out value) && value != null) {
			return value;
		}
		if (1 == FileCount || m_bIsTabFile) {
			if (!m_bRealLoad) {
				if (!RealLoad()) {
					return null;
				}
			}
		} else {
			// Split binary mode loads only the abstract and the one part file holding the key. The
			// part read's result is ignored; if it fails, the key stays absent and null is
			// returned.
			if (!_LoadTableAbstract()) {
				return null;
			}
			TableAbstractData oTableAbstractData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData)) {
				return null;
			}
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
		}

		value = null;
		m_oMapCfg.TryGetValue(key, out value);
		return value;
	}

	/// <summary>
	/// Looks only at loaded entries, without triggering any load, so parsing can test for
	/// duplicates.
	/// </summary>
	private LotteryConf _GetLotteryConf(uint key) {
		LotteryConf value;
		if (!m_oMapCfg.TryGetValue(key, out value)) {
			return null;
		}
		return value;
	}

	public SortedDictionary<uint, LotteryConf> GetAllLotteryConf() {
		if (!m_bRealLoad) {
			if (!RealLoad()) {
				return null;
			}
		}

		// Returns the internal map itself, so changes made by the caller alter the table.
		return m_oMapCfg;
	}

	public uint GetLineByKey(uint key) {
		// In split binary mode the line maps come from the abstract, so no part file is read. 0
		// means failure or an unknown key, since stored lines start at 3.
		if (1 == FileCount || m_bIsTabFile) {
			if (!m_bRealLoad) {
				if (!RealLoad()) {
					return 0;
				}
			}
		} else {
			if (!_LoadTableAbstract()) {
				return 0;
			}
		}

		uint value;
		if (!m_oMapKey2Line.TryGetValue(key, out value)) {
			return 0;
		}
		return value;
	}

	public uint GetCount() {
		if (1 == FileCount || m_bIsTabFile) {
			if (!m_bRealLoad) {
				if (!RealLoad()) {
					return 0;
				}
			}
		} else {
			if (!_LoadTableAbstract()) {
				return 0;
			}
		}

		// Counts line entries rather than configs, so split mode reports the full count after
		// loading only the abstract.
		return (uint)m_oMapKey2Line.Count;
	}

	public bool GetKeyByLine(uint dwLine, out uint key) {
		key = 0;

		if (1 == FileCount || m_bIsTabFile) {
			if (!m_bRealLoad) {
				if (!RealLoad()) {
					return false;
				}
			}
		} else {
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
	/// Keys of the result are line numbers, so iteration follows file order rather than key order.
	/// </summary>
	public SortedDictionary<uint, LotteryConf> GetAllTableCfgSortByLine() {
		if (!m_bRealLoad) {
			if (!RealLoad()) {
				return null;
			}
		}

		SortedDictionary<uint, LotteryConf> mapTable = new SortedDictionary<uint, LotteryConf>();
		foreach (KeyValuePair<uint, uint> oPair in m_oMapLine2Key) {
			LotteryConf value = GetLotteryConf(oPair.Value);
			if (value != null) {
				mapTable.Add(oPair.Key, value);
			}
		}

		return mapTable;
	}

	public bool HasRealLoad {
		get { return m_bRealLoad; }
	}

	public string GetFileName() {
		return m_strFileName;
	}

	public string GetRealFileName() {
		return m_strRealFileName;
	}

	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex) {
		// Index 0 is never written by CreateOctetsFile, so it is rejected.
		if (0 == wFileIndex) {
			return false;
		}

		if (null == m_oTableAbstract) {
			return false;
		}

		bool bRet = false;

		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bRet)) {
			if (bRet) {
				return true;
			}
		}

		uint dwCountInFile = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCountInFile);
		// An index with no count entry, or a count of 0, is marked loaded without reading a file.
		if (0 == dwCountInFile) {
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("LotteryTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

		COctetsStream oOctets = new COctetsStream();
		// Turns "X.txt.bytes" into "X.txt<index>.bytes"; a path without ".txt." is left unchanged.
		string strLoaction = strFilePath.Replace(".txt.", ".txt" + wFileIndex + ".");
		if (!m_pFileReader.ReadOctetsFile(strLoaction, oOctets)) {
			CLogProcessor.Instance().LOG_INF("LotteryTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}

		try {
			for (uint i = 0; i < dwCountInFile; ++i) {
				uint dwkey = 0;
				LotteryConf oValue = new LotteryConf();
				oOctets.UnMarshal(ref dwkey);
				oOctets.UnMarshal(oValue);
				// Add throws on a duplicate key, which the catch turns into false, with earlier
				// records of the part already added.
				m_oMapCfg.Add(dwkey, oValue);
			}
		} catch (System.Exception) {
			CLogProcessor.Instance().LOG_CRI("LotteryTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		// Set only after every record parsed, so a failed part can be tried again.
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

		return true;
	}

	private bool _RealLoadTableAbstract(string strFilePath) {
		if (null != m_oTableAbstract) {
			return true;
		}

		// The abstract exists only for split binary data, so single-file or text input returns
		// false.
		if (1 == FileCount) {
			return false;
		}

		if (m_bIsTabFile) {
			return false;
		}

		if (strFilePath == string.Empty) {
			return false;
		}

		LotteryTableAbstract oTableAbstract = new LotteryTableAbstract();

		CLogProcessor.Instance().LOG_INF("LotteryTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

		COctetsStream oOctets = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctets)) {
			CLogProcessor.Instance().LOG_CRI("LotteryTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}

		try {
			uint dwCount = 0;
			oOctets.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; ++i) {
				uint dwKey = 0;
				TableAbstractData oValue = new TableAbstractData();
				oOctets.UnMarshal(ref dwKey);
				oOctets.UnMarshal(oValue);
				oTableAbstract.m_oMapKey2TableAbstractData.Add(dwKey, oValue);
			}

			oOctets.PopFrontCompactUint32(ref dwCount);
			for (uint i = 0; i < dwCount; ++i) {
				ushort wKey = 0;
				uint dwValue = 0;
				oOctets.UnMarshal(ref wKey);
				oOctets.UnMarshal(ref dwValue);
				oTableAbstract.m_oMapFileIndex2Count.Add(wKey, dwValue);
				// Every listed part starts out not loaded.
				oTableAbstract.m_oMapFileIndex2Loaded.Add(wKey, false);
			}
		} catch (System.Exception) {
			CLogProcessor.Instance().LOG_CRI("LotteryTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		// Assigned only after a full parse, so a failed read leaves it null and a later call
		// retries.
		m_oTableAbstract = oTableAbstract;

		// Fills the line maps from the abstract so line and count queries work before any part
		// file is read.
		foreach (KeyValuePair<uint, TableAbstractData> oPair in m_oTableAbstract.m_oMapKey2TableAbstractData) {
			m_oMapKey2Line[oPair.Key] = oPair.Value.m_dwLine;
			m_oMapLine2Key[oPair.Value.m_dwLine] = oPair.Key;
		}

		return true;
	}

	public LotteryTableAbstract TableAbstract {
		get { return m_oTableAbstract; }
	}

	public bool Check() {
		return true;
	}

	/// <summary>
	/// 初始化玩家数据
	/// </summary>
	public void InitUserData() {

	}

	/// <summary>
	/// Per part it stores a loaded flag and a record count; per key it stores the line and part
	/// index.
	/// </summary>
	public class LotteryTableAbstract {
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
	};
};
