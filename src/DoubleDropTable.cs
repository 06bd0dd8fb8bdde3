/*
 * Loads a keyed table of DoubleDropConf rows and answers lookups by key, by source line and by
 * count. Data comes either from a tab-separated text file parsed row by row, or from binary octet
 * files written by CreateOctetsFile. Those binary files are either one file holding every map, or
 * an abstract file plus numbered data files that are read on demand. Load stores the file reader
 * and options, and every accessor then calls RealLoad or _LoadTableAbstract before reading the
 * shared maps. Loading happens at most once, because m_bRealLoad and the cached abstract
 * short-circuit later calls.
 */
using System;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

public class DoubleDropTable
{
	/// <summary>
	/// Static and shared by every instance: 1 selects the single binary file layout, and any larger
	/// value is the number of data files that CreateOctetsFile splits rows into.
	/// </summary>
	public static uint FileCount = 1;
	private CTableMgr						m_oTableMgr;
	private string							m_strFileName;
	private string							m_strRealFileName;
	/// <summary>
	/// Set once a full load succeeds; _RealLoad returns early while it is true.
	/// </summary>
	private bool							m_bRealLoad;
    /// <summary>
    /// True means the source is the text table; false means the source is binary octet files.
    /// </summary>
    private bool                            m_bIsTabFile;
	private IFileReader 					m_pFileReader;					// 文件读取util

	/// <summary>
	/// Key to source line; the tab loader stores row index + 3, and split mode fills it from the
	/// abstract file.
	/// </summary>
	private SortedDictionary<ushort, uint> m_oMapKey2Line  = new SortedDictionary<ushort, uint>();	// Key与行的关系
	private SortedDictionary<uint, ushort> m_oMapLine2Key  = new SortedDictionary<uint, ushort>();	// 行与Key的关系
	/// <summary>
	/// In split mode this map fills one data file at a time as keys are requested.
	/// </summary>
	private SortedDictionary<ushort,  DoubleDropConf> m_oMapCfg  = new SortedDictionary<ushort, DoubleDropConf>();	// 表数据内容

    /// <summary>
    /// Null until an abstract file has been read; once set, it is reused for every later lookup.
    /// </summary>
    private DoubleDropTableAbstract m_oTableAbstract;

	public DoubleDropTable()
	{
	}

    /// <summary>
    /// Reads the split-mode index, first from the configured name and then from a name with the
    /// table manager suffix; on success it records which name worked in m_strRealFileName.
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

        string strFileReal = string.Empty;
        // Inserts "_" plus the suffix before the extension, skipping a trailing ".bytes": with
        // suffix S, "drop.txt.bytes" becomes "drop_S.txt.bytes", "drop.txt" becomes "drop_S.txt"
        // and "drop" becomes "drop_S".
        int p = m_strFileName.LastIndexOf('.');
        if (p >= 0)
        {
            if (m_strFileName.Substring(p + 1) == "bytes")
            {
                int p2 = m_strFileName.Substring(0, p).LastIndexOf('.');
                if (p2 >= 0)
                    p = p2;
            }

            strFileReal = m_strFileName.Substring(0, p) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(p);
        }
        else
        {
            strFileReal = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileReal))
        {
            m_strRealFileName = strFileReal;
            return true;
        }

        return false;
    }

	public bool RealLoad()
	{
		// Same fallback as _LoadTableAbstract: try the plain name, then the suffixed name built
		// the same way, and keep the one that loaded as the real file name.
		if (_RealLoad(m_strFileName))
		{
		    m_strRealFileName = m_strFileName;
		    return true;
		}

        string strFileReal = string.Empty;
        int p = m_strFileName.LastIndexOf('.');
        if (p >= 0)
        {
            if (m_strFileName.Substring(p + 1) == "bytes")
            {
                int p2 = m_strFileName.Substring(0, p).LastIndexOf('.');
                if (p2 >= 0)
                    p = p2;
            }

            strFileReal = m_strFileName.Substring(0, p) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(p);
        }
        else
        {
            strFileReal = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileReal))
        {
            m_strRealFileName = strFileReal;
            return true;
        }

		return false;
	}

	/// <summary>
	/// Fills the maps from one file; the branch depends on m_bIsTabFile and FileCount, and on
	/// success it sets m_bRealLoad so later calls do nothing.
	/// </summary>
	public bool _RealLoad(string strFileName)
	{
		// 只加载过一次
		if (m_bRealLoad) return true;

		// 还没有初始化文件
		if (strFileName == string.Empty)
		{
			return false;
		}

		// 确保成功加载表格
		{
			// 清空加载数据
			m_oMapCfg.Clear();
			// Clearing the loaded flags makes each data file in split mode be read again into the
			// emptied config map.
			if (m_oTableAbstract != null) m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

			// 打开指定tab文件
			CLogProcessor.Instance().LOG_INF("DoubleDropTable::Load, Begin Load file '{0}'", strFileName);
            // Binary source: either one file holding all three maps, or an abstract file followed
            // by every numbered data file it lists.
            if (!m_bIsTabFile)
            {
                if (FileCount == 1)
                {
                    COctetsStream stream = new COctetsStream();
                    if (!m_pFileReader.ReadOctetsFile(strFileName, stream))
                    {
                        CLogProcessor.Instance().LOG_INF("DoubleDropTable::Load, Load file '{0}' fail", strFileName);
                        return false;
                    }

                    try
                    {
                        // The maps are read in the same order CreateOctetsFile writes them
                        // (key→line, line→key, configs), so the two methods must change together.
                        stream.UnMarshal(m_oMapKey2Line);
                        stream.UnMarshal(m_oMapLine2Key);
                        stream.UnMarshal(m_oMapCfg);
                    }
                    catch (Exception ex)
                    {
                        CLogProcessor.Instance().LOG_CRI("DoubleDropTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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

                    // Reads each data file listed in the abstract, so after this loop m_oMapCfg
                    // holds the full table just as in single-file mode.
                    foreach (var kv in m_oTableAbstract.m_oMapFileIndex2Count)
                    {
                        if (!_ReadLoadByFileIndex(strFileName, kv.Key))
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kv.Key);
                            return false;
                        }
                    }
                }

                m_bRealLoad = true;
                return true;
            }
            
            string fileContent = m_pFileReader.ReadFile(strFileName);
            if(fileContent == null || fileContent.Equals(string.Empty))
            {
                CLogProcessor.Instance().LOG_INF("DoubleDropTable::Load, Load file '{0}' fail", strFileName);
                return false;
            }

            TxtTabFile file = new TxtTabFile(false);
            if (!file.LoadContent(fileContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }
            
 			// Remembers the key of the last row that started an entry, so rows without their own
 			// ID can be folded into it.
 			ushort lastKey = 0;
			for(int i = 0; i < file.GetRowCount(); i++)
			{
				// 跳过空白行
				string empty;
				file.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out empty);
				ushort key;
				file.GetUInt16(i, "ID", 0, out key);
				// An empty ID in the first row means an empty table, which counts as a successful
				// load.
				if (empty == string.Empty && i == 0)
				{
					CLogProcessor.Instance().LOG_INF("DoubleDropTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
                    m_bRealLoad = true;
                    return true;
				}

				// A new entry starts at row 0, or at any row whose ID is non-empty and differs
				// from the previous one; because && binds tighter than ||, row 0 always starts
				// one.
				DoubleDropConf cfg = null;

				// 有配置、或者第一行
				if (empty != string.Empty && lastKey != key || i == 0)
				{
					// 重复的ID
					if (_GetDoubleDropConf(key) != null)
					{
						// A key that appears again after a different key is rejected, and the
						// whole load fails.
						CLogProcessor.Instance().LOG_CRI("DoubleDropTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
						return false;
					}

					// 创建新配置
					cfg = new DoubleDropConf();

					// 读取每一列
					cfg.m_wID = key;

					string strItemType;
					// A missing ItemType defaults to "ITEMTYPE_NONE"; Enum.Parse throws on an
					// unknown name, which fails the load.
					file.GetUtf16StringWithoutEmpty (i, "ItemType", "ITEMTYPE_NONE", out strItemType);
					try
					{
						cfg.m_eItemType = (EItemType)Enum.Parse (typeof(EItemType), strItemType);
					}
					catch (Exception e)
					{
						CLogProcessor.Instance ().LOG_CRI ("DoubleDropTable::Load, Column name 'ItemType' is error in Row {0}!", i + 3);
						return false;
					}

                    // Missing date columns read as 0.
                    file.GetUInt16(i, "BeginYear", 0, out cfg.m_oBeginDate.m_wYear);
                    file.GetUInt16(i, "BeginMonth", 0, out cfg.m_oBeginDate.m_wMonth);
                    file.GetUInt16(i, "BeginDay", 0, out cfg.m_oBeginDate.m_wDay);

                    file.GetUInt16(i, "EndYear", 0, out cfg.m_oEndDate.m_wYear);
                    file.GetUInt16(i, "EndMonth", 0, out cfg.m_oEndDate.m_wMonth);
                    file.GetUInt16(i, "EndDay", 0, out cfg.m_oEndDate.m_wDay);

                    file.GetUInt16(i, "ShowYear", 0, out cfg.m_oShowDate.m_wYear);
                    file.GetUInt16(i, "ShowMonth", 0, out cfg.m_oShowDate.m_wMonth);
                    file.GetUInt16(i, "ShowDay", 0, out cfg.m_oShowDate.m_wDay);
					// 添加进入加载队列
					m_oMapCfg[cfg.m_wID] = cfg;
					m_oMapKey2Line[cfg.m_wID] = (uint)(i + 3);
					m_oMapLine2Key[(uint)(i + 3)] = cfg.m_wID;
				}
				else
				{
					// Continuation row: no columns are read, and it is attributed to the previous
					// entry's key.
					key = lastKey;
				}
				
				cfg = _GetDoubleDropConf(key);

				lastKey = cfg.m_wID;
			}
		}

		m_bRealLoad = true;
		return true;
	}

    /// <summary>
    /// Stores the reader and options; when bRealLoad is false, nothing is read until the first
    /// accessor calls RealLoad.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile=true)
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
    /// Converts a loaded text table into binary files next to the real file name, in the layout
    /// FileCount selects.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile) return false;//只生成tab转换的bytes

        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        // Single layout: one "<name>.bytes" file containing the three maps in the order _RealLoad
        // expects.
        if (FileCount == 1)
        {
            COctetsStream oct = new COctetsStream();
            oct.Marshal(m_oMapKey2Line);
            oct.Marshal(m_oMapLine2Key);
            oct.Marshal(m_oMapCfg);

            // Create truncates any existing file, so no old bytes remain past the new data.
            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(oct.Data(), 0, (int)oct.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            DoubleDropTableAbstract obj = new DoubleDropTableAbstract();
            uint CountPreFile = 0;
            // Ceiling division: with 10 rows and FileCount 3, 10 % 3 is 1, so each file holds 10 /
            // 3 + 1 = 4 rows, giving files 1, 2 and 3 with 4, 4 and 2 rows.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                CountPreFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                CountPreFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream oct = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwCount = 0;
            FileStream fileStream = null;
            foreach (var kv in m_oMapCfg)
            {
                TableAbstractData oTableAbstract = new TableAbstractData();
                // Each key's abstract record keeps its source line and the data file that holds
                // it, so lines can be answered without reading any data file.
                oTableAbstract.m_dwLine = m_oMapKey2Line[kv.Key];
                oTableAbstract.m_dwIndex = wFileIndex;

                oct.Marshal(kv.Key);
                oct.Marshal(kv.Value);

                obj.m_oMapKey2TableAbstractData[kv.Key] = oTableAbstract;

                dwCount++;
                // Rewritten on every row, so the last value written is the row count of that file.
                obj.m_oMapFileIndex2Count[wFileIndex] = dwCount;
                // A full file is flushed to "<name><index>.bytes", and the buffer and counter are
                // reset for the next index.
                if (dwCount == CountPreFile)
                {
                    fileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fileStream.Write(oct.Data(), 0, (int)oct.Size());
                    fileStream.Flush();
                    fileStream.Close();
                    oct.Clear();
                    dwCount = 0;
                    wFileIndex++;
                }
            }

            // Writes the final, partly filled file; nothing is written here when the rows divide
            // evenly.
            if (oct.Size() > 0)
            {
                fileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fileStream.Write(oct.Data(), 0, (int)oct.Size());
                fileStream.Flush();
                fileStream.Close();
                oct.Clear();
            }

            // Abstract layout: a compact count plus key/record pairs, then a compact count plus
            // index/row-count pairs, which is the order _RealLoadTableAbstract reads them in.
            oct.PushBackCompactUint32((uint)obj.m_oMapKey2TableAbstractData.Count);
            foreach (var kv in obj.m_oMapKey2TableAbstractData)
            {
                oct.Marshal(kv.Key);
                oct.Marshal(kv.Value);
            }
            oct.PushBackCompactUint32((uint)obj.m_oMapFileIndex2Count.Count);
            foreach (var kv in obj.m_oMapFileIndex2Count)
            {
                oct.Marshal(kv.Key);
                oct.Marshal(kv.Value);
            }

            fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(oct.Data(), 0, (int)oct.Size());
            fileStream.Flush();
            fileStream.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns a config already in memory; if the key is missing, it loads the whole table, or in
    /// split mode only the data file the abstract assigns to that key.
    /// </summary>
    public DoubleDropConf GetDoubleDropConf(ushort key)
    {
        DoubleDropConf oDoubleDropObj = null;
        if (m_oMapCfg.TryGetValue(key, out oDoubleDropObj))
        {
            if (oDoubleDropObj != null)
            {
                return oDoubleDropObj;
            }
        }

        // The tab source and the single binary file have no partial loading, so a full load is the
        // only way to fill the map.
        if (FileCount == 1 || m_bIsTabFile)//只生成tab转换的bytes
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
            TableAbstractData oTableAbstract = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstract))
            {
                return null;
            }

            // Its result is not checked; the lookup below returns null if the key is still absent.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstract.m_dwIndex);
        }
        oDoubleDropObj = null;
        m_oMapCfg.TryGetValue(key, out oDoubleDropObj);
        return oDoubleDropObj;
    }

    
    /// <summary>
    /// Looks only at what is already in memory and never triggers loading; the tab loader uses it
    /// to detect duplicate keys.
    /// </summary>
    private DoubleDropConf _GetDoubleDropConf(ushort key)
    {
        DoubleDropConf oDoubleDropObj = null;
        if (!m_oMapCfg.TryGetValue(key, out oDoubleDropObj))
        {
            return null;
        }
        
        return oDoubleDropObj;
    }

    /// <summary>
    /// Returns the live internal map, so changes made by callers affect this table.
    /// </summary>
    public SortedDictionary<ushort, DoubleDropConf> GetAllDoubleDropConf()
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
	/// 读取指定Key的行号, 不存在则为0
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public uint GetLineByKey(ushort key)
	{
        // In split mode the line maps come from the abstract alone, so no data file is read to
        // answer this.
        if (FileCount == 1 || m_bIsTabFile)//只生成tab转换的bytes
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
        uint line = 0;
		if (! m_oMapKey2Line.TryGetValue(key, out line))
		{
			return 0;
		}

		return line;
	}

	/// <summary>
	/// 读取配置数量, 加载失败则为0
	/// </summary>
	/// <returns></returns>
	public uint GetCount()
	{
        // Counts key→line entries; in split mode that equals the number of keys in the abstract,
        // even if no data file has been read.
        if (FileCount == 1 || m_bIsTabFile)//只生成tab转换的bytes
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
	/// 读取指定行号对应的Key, 不存在则为0
	/// </summary>
	/// <param name="dwLine"></param>
	/// <returns></returns>
    public bool GetKeyByLine(uint dwLine, out ushort key)
	{
        // key stays 0 whenever false is returned.
        key = 0;
        if (FileCount == 1 || m_bIsTabFile)//只生成tab转换的bytes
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
    /// Builds a new map ordered by line; keys whose config cannot be found are left out.
    /// </summary>
    public SortedDictionary<uint, DoubleDropConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        SortedDictionary<uint, DoubleDropConf> oSort = new SortedDictionary<uint,DoubleDropConf>();
        foreach (var kv in m_oMapLine2Key)
        {
            DoubleDropConf oDoubleDropObj = GetDoubleDropConf(kv.Value);
            if (oDoubleDropObj != null)
            {
                oSort.Add(kv.Key, oDoubleDropObj);
            }
        }
        return oSort;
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
    /// Reads one numbered data file into m_oMapCfg, using the abstract's row count and loaded flag
    /// so that each file is read once.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // Indexes start at 1 in CreateOctetsFile, so 0 can never name a data file.
        if (wFileIndex == 0)
        {
            return false;
        }
        if (m_oTableAbstract == null)
        {
            return false;
        }
        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
            {
                return true;
            }
        }
        // An index that is unknown or has zero rows is marked loaded without opening any file.
        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        CLogProcessor.Instance().LOG_INF("DoubleDropTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream stream = new COctetsStream();
        // Builds the numbered file name: "drop.txt.bytes" with index 2 becomes "drop.txt2.bytes",
        // which matches the "<name><index>.bytes" names written for a real name of "drop.txt".
        string strLocalPath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strLocalPath, stream))
        {
            CLogProcessor.Instance().LOG_INF("DoubleDropTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint i = 0; i < dwCount; i++)
            {
                ushort keyTemp = 0;
                DoubleDropConf oDatemp = new DoubleDropConf();
                // Each record is a key followed by its config, read exactly dwCount times;
                // Dictionary.Add throws on a key that is already present, and that is caught below
                // as a load failure.
                stream.UnMarshal(ref keyTemp);
                stream.UnMarshal(oDatemp);
                m_oMapCfg.Add(keyTemp, oDatemp);
            }
        }
        catch (Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("DoubleDropTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        // Set only after every record is read, so a failed file is attempted again on the next
        // request.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Parses the split-mode abstract file into a new object, stores it only if parsing succeeds,
    /// and then fills the key↔line maps from it.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null) return true;

        // Single-file mode and text tables have no abstract, so false here sends callers to the
        // other loading paths.
        if (FileCount == 1) return false;//数据还未分文件
        if (m_bIsTabFile) return false;//只生成tab转换的bytes
        // 还没有初始化文件
        if (strFilePath == string.Empty)
        {
            return false;
        }
        DoubleDropTableAbstract obj = new DoubleDropTableAbstract();
        CLogProcessor.Instance().LOG_INF("DoubleDropTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream stream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, stream))
        {
            CLogProcessor.Instance().LOG_CRI("DoubleDropTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwCount = 0;
            stream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                ushort keyTemp = 0;
                TableAbstractData oDatemp = new TableAbstractData();
                stream.UnMarshal(ref keyTemp);
                stream.UnMarshal(oDatemp);
                obj.m_oMapKey2TableAbstractData.Add(keyTemp, oDatemp);
            }

            stream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                ushort wFileIndextemp = 0;
                uint countTemp = 0;
                stream.UnMarshal(ref wFileIndextemp);
                stream.UnMarshal(ref countTemp);
                obj.m_oMapFileIndex2Count.Add(wFileIndextemp, countTemp);
                // Every data file listed starts out unread.
                obj.m_oMapFileIndex2Loaded.Add(wFileIndextemp, false);
            }
        }
        catch (Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("DoubleDropTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        m_oTableAbstract = obj;

        // Builds both line maps from the abstract records, so line queries work before any data
        // file is read.
        foreach (var kv in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kv.Key] = kv.Value.m_dwLine;
            m_oMapLine2Key[kv.Value.m_dwLine] = kv.Key;
        }
        return true;
    }
    
    /// <summary>
    /// Split-mode index: the row count and loaded flag for each data file, and each key's line and
    /// data file.
    /// </summary>
    public class DoubleDropTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>(); 
	};

    public DoubleDropTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

	/// <summary>
	/// Performs no checks and reports success.
	/// </summary>
	public bool Check()
	{
		return true;
	}

	public void InitUserData()
	{
	}
};
