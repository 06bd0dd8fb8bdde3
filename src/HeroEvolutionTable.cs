/// <summary>
/// Holds the HeroEvolutionCfg entries of one configuration table, keyed by the ushort HeroStarLevel
/// value, together with two maps that translate between a key and its row number in the source
/// file. Load only records the manager, reader, file name and format. The data is read on first
/// need by RealLoad, from either a tab-separated text file or a binary octets file, and each
/// accessor triggers that lazy load itself. CreateOctetsFile turns a loaded tab table into the
/// binary form that the non-tab path reads back, marshalling the maps in the same order. When the
/// static FileCount is above one, the binary data is split across numbered part files plus an index
/// file; the index is loaded first and parts are read per key on demand.
/// </summary>
public class HeroEvolutionTable
{
    public HeroEvolutionTable()
    {

    }

    //默认情况下都只有一个文件;在后面版本中支持多文件
    public static uint FileCount = 1;

    /// <summary>
    /// Supplies m_strTableFileNameSuffix for the fallback file name; it must be set by Load before
    /// any load runs, since building the fallback name dereferences it.
    /// </summary>
    private CTableMgr m_oTableMgr = null;
    /// <summary>
    /// Name passed to Load; it is tried first, before the suffixed variant.
    /// </summary>
    private string m_strFileName = null;
    /// <summary>
    /// Whichever of the two names actually loaded; it stays null until a load succeeds, and
    /// CreateOctetsFile derives its output names from it.
    /// </summary>
    private string m_strRealFileName = null;

    //是否已经真正的装载了
    private bool m_bRealLoad = false;
    /// <summary>
    /// Selects the text parser in _RealLoad; when false, the binary octets format is read instead
    /// and CreateOctetsFile returns false.
    /// </summary>
    private bool m_bIsTabFile = false;
    
    /// <summary>
    /// Row number of each key, starting at 3 for the first data row; it is filled from the text
    /// rows, from the octets file, or in split mode from the index file without loading any config
    /// data.
    /// </summary>
    private System.Collections.Generic.SortedDictionary<ushort, uint> m_oMapKey2Line = new System.Collections.Generic.SortedDictionary<ushort, uint>();
    /// <summary>
    /// Inverse of m_oMapKey2Line, ordered by row so callers can walk the table in file order.
    /// </summary>
    private System.Collections.Generic.SortedDictionary<uint, ushort> m_oMapLine2Key = new System.Collections.Generic.SortedDictionary<uint, ushort>();

    /// <summary>
    /// The loaded configs; in split mode it fills up part file by part file as keys are requested,
    /// so a missing key may only mean its part has not been read yet.
    /// </summary>
    private System.Collections.Generic.SortedDictionary<ushort, HeroEvolutionCfg> m_oMapCfg = new System.Collections.Generic.SortedDictionary<ushort, HeroEvolutionCfg>();

    //文件索引表装载
    public class HeroEvolutionTableAbstract
    {
        /// <summary>
        /// For each part-file index (starting at 1), whether its entries are already in m_oMapCfg;
        /// it stops a part from being read twice, which would fail on duplicate keys.
        /// </summary>
        public System.Collections.Generic.SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new System.Collections.Generic.SortedDictionary<ushort, bool>();
        /// <summary>
        /// Number of entries stored in each part file; index 0 is never used.
        /// </summary>
        public System.Collections.Generic.SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new System.Collections.Generic.SortedDictionary<ushort, uint>();
        /// <summary>
        /// For each key, its source row and the part file that holds it; GetHeroEvolutionCfg uses
        /// it to pick the file to read.
        /// </summary>
        public System.Collections.Generic.SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new System.Collections.Generic.SortedDictionary<ushort, TableAbstractData>();
    }

    /// <summary>
    /// Reads both the text and the binary files; set by Load.
    /// </summary>
    private OBBENOR.IFileReader m_pFileReader = null;

    /// <summary>
    /// Index data for split mode; null until _RealLoadTableAbstract succeeds, and once set it is
    /// never reloaded.
    /// </summary>
    private HeroEvolutionTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Loads the split-mode index once, trying the plain name and then the suffixed name, and
    /// records the name that worked in m_strRealFileName.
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

        // The suffix is inserted with '_' before the extension: for 'hero.txt.bytes' with suffix
        // 'en', the last dot precedes 'bytes', so the dot before 'txt' is used instead and the
        // result is 'hero_en.txt.bytes'; 'hero.txt' gives 'hero_en.txt', and a name without a dot
        // gives 'hero_en'.
        string strRealFilePath = string.Empty;
        var nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                var nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                {
                    nIndex = nIndex2;
                }
            }
            strRealFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
        {
            strRealFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strRealFilePath))
        {
            m_strRealFileName = strRealFilePath;
            return true;
        }

        return false;
    }
    
    //真正装载内存
    public bool RealLoad()
    {
        // Tries the file name as given, then the suffixed variant built as in _LoadTableAbstract;
        // whichever succeeds becomes m_strRealFileName, and false means neither could be loaded.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFilePath = string.Empty;
        var nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                var nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                {
                    nIndex = nIndex2;
                }
            }
            strRealFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
        {
            strRealFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strRealFilePath))
        {
            m_strRealFileName = strRealFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Worker that loads one specific path; it does nothing once m_bRealLoad is set, even if a
    /// different path is passed, and an empty path fails at once.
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
        //清空
        m_oMapCfg.Clear();
        OBBENOR.CLogProcessor.Instance().LOG_INF("HeroEvolutionTable::Load, Begin Load file '{0}'", strFileName);
        // Binary octets path: either one file holding the three maps, or in split mode the index
        // file followed by every part file.
        if (!m_bIsTabFile)//单列的表
        {
            if (FileCount == 1)//默认都只有一个文件
            {
                COctetsStream pOctets = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, pOctets))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("HeroEvolutionTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // The order must match CreateOctetsFile: key-to-line map, line-to-key map,
                    // then the configs; any exception from these calls is logged and reported as
                    // failure.
                    pOctets.UnMarshal(m_oMapKey2Line);
                    pOctets.UnMarshal(m_oMapLine2Key);
                    pOctets.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception pException)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else//后续版本处理
            {
                // Split mode reads the index from this same path, then every part listed in it.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (var item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    // Each part's loaded flag is reset because m_oMapCfg was just cleared;
                    // otherwise parts read earlier for single lookups would be skipped and their
                    // entries lost.
                    m_oTableAbstract.m_oMapFileIndex2Loaded[item.Key] = false;
                    if (!_ReadLoadByFileIndex(strFileName, item.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        // Tab text path: a null or empty file counts as a failure, not as an empty table.
        string strFile = m_pFileReader.ReadFile(strFileName);
        if (strFile == null || strFile.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("HeroEvolutionTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        var TextReader = new OBBENOR.TxtTabFile(false);
        if (!TextReader.LoadContent(strFile))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // wLastKey holds the previous row's key, so rows that repeat it or leave the key cell
        // empty are treated as continuation rows of that entry and skipped.
        var wLastKey = (ushort)0;
        for (var i = 0; i < TextReader.GetRowCount(); i++)
        {
            string strKeyValue;
            // Both the raw text and the parsed number are read: the text tells an empty cell apart
            // from a real 0.
            TextReader.GetUtf16StringWithoutEmpty(i, "HeroStarLevel", string.Empty, out strKeyValue);
            var stKeyValue = (ushort)0;
            TextReader.GetUInt16(i, "HeroStarLevel", (ushort)0, out stKeyValue);
            // An empty key in the first data row is treated as an empty table and counts as
            // loaded, not as an error.
            if (strKeyValue == string.Empty && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("HeroEvolutionTable::Load, Column name 'HeroStarLevel' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            HeroEvolutionCfg pCfg = null;
            // && binds before ||, so row 0 always starts an entry, and a later row starts one only
            // when its key cell is non-empty and differs from the previous row's key; for example,
            // keys 1, 1, empty, 2 create entries for 1 and 2 only.
            if (strKeyValue != string.Empty && wLastKey != stKeyValue || i == 0)
            {
                // A key seen earlier, but not on the row just before, is a duplicate and aborts
                // the load, leaving m_bRealLoad false so a later call tries again.
                if (_GetHeroEvolutionCfg(stKeyValue) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, stKeyValue);
                    return false;
                }

                pCfg = new HeroEvolutionCfg();
                pCfg.m_wHeroStarLevel = stKeyValue;
                // Missing numeric cells default to 0.
                TextReader.GetUInt32(i, "NeededSoulNum", 0, out pCfg.m_dwNeededSoulNum);
                TextReader.GetUInt32(i, "GrowRate", 0, out pCfg.m_dwGrowRate);
                TextReader.GetInt32(i, "CostMoney", 0, out pCfg.m_nCostMoney);
                TextReader.GetInt32(i, "YokeCostMoney", 0, out pCfg.m_nYokeCostMoney);

                m_oMapCfg[pCfg.m_wHeroStarLevel] = pCfg;
                m_oMapKey2Line[pCfg.m_wHeroStarLevel] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = pCfg.m_wHeroStarLevel;
            }
            else
            {
                stKeyValue = wLastKey;
            }

            // For continuation rows this finds the previous entry, which exists because row 0
            // created one.
            pCfg = _GetHeroEvolutionCfg(stKeyValue);
            wLastKey = pCfg.m_wHeroStarLevel;
        }

        m_bRealLoad = true;

        return true;
    }

    //装载文件
    //参数：oTableMgr，管理类
    //参数：pFileReader，文件读取器
    //参数：strFileName，文件名称
    //参数：bRealLoad，是否真正装载内存
    //参数：bIsTabFile：是否为tab格式
    //返回值：true成功
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores the inputs; with bRealLoad false the file is not touched and the first
        // accessor call loads it, so a bad path only shows up then, as a null or 0 result.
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

    //生成octets文件
    public bool CreateOctetsFile()
    {
        // Only tab sources are converted; a table read from octets returns false.
        if (!m_bIsTabFile)//非tab文件，不用生成二进制文件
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

        // Single-file output is '<real name>.bytes', for example 'hero.txt' becomes
        // 'hero.txt.bytes', holding the three maps in the order _RealLoad reads them.
        if (FileCount == 1)
        {
            COctetsStream pOctets = new COctetsStream();

            pOctets.Marshal(m_oMapKey2Line);
            pOctets.Marshal(m_oMapLine2Key);
            pOctets.Marshal(m_oMapCfg);

            // FileMode.Create truncates an existing file, so no old trailing bytes remain.
            System.IO.FileStream pOctetsFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            pOctetsFileStream.Write(pOctets.Data(), 0, (int)pOctets.Size());

            pOctetsFileStream.Flush();
            pOctetsFileStream.Close();
        }
        else
        {
            HeroEvolutionTableAbstract pTableAbstract = new HeroEvolutionTableAbstract();

            uint dwCount = 0;
            // Entries per part is the count divided by FileCount, rounded up: 10 entries with
            // FileCount 3 give 4, so parts 1, 2 and 3 hold 4, 4 and 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwCount = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCount = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream pOctetsStream = new COctetsStream();
            // Part files are numbered from 1, since _ReadLoadByFileIndex rejects index 0.
            ushort wFileIndex = 1;
            uint dwFileCount = 0;
            System.IO.FileStream pOctetsFileStream = null;
            foreach (var item in m_oMapCfg)
            {
                TableAbstractData pTableAbstractData = new TableAbstractData();
                pTableAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
                pTableAbstractData.m_dwIndex = wFileIndex;

                // Each part holds only key/config pairs with no leading count; the reader takes
                // the count from the index.
                pOctetsStream.Marshal(item.Key);
                pOctetsStream.Marshal(item.Value);

                pTableAbstract.m_oMapKey2TableAbstractData[item.Key] = pTableAbstractData;
                ++dwFileCount;
                // Written for every entry, so the map ends up with each part's final count.
                pTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwFileCount;
                // A full part is written to '<real name><index>.bytes', and the stream is cleared
                // and reused for the next part.
                if (dwFileCount == dwCount)
                {
                    pOctetsFileStream = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    pOctetsFileStream.Write(pOctetsStream.Data(), 0, (int)pOctetsStream.Size());

                    pOctetsFileStream.Flush();
                    pOctetsFileStream.Close();

                    pOctetsStream.Clear();
                    dwFileCount = 0;
                    ++wFileIndex;
                }
            }

            // Writes the last, partly filled part; when the entries divide evenly the stream is
            // empty here, and no extra part or index entry exists.
            if (pOctetsStream.Size() > 0)
            {
                pOctetsFileStream = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                pOctetsFileStream.Write(pOctetsStream.Data(), 0, (int)pOctetsStream.Size());

                pOctetsFileStream.Flush();
                pOctetsFileStream.Close();

                pOctetsStream.Clear();
            }

            // The now-empty stream is reused for the index file: a compact count and
            // key/TableAbstractData pairs, then a compact count and part index/count pairs, the
            // layout _RealLoadTableAbstract reads.
            pOctetsStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var item in pTableAbstract.m_oMapKey2TableAbstractData)
            {
                pOctetsStream.Marshal(item.Key);
                pOctetsStream.Marshal(item.Value);
            }

            pOctetsStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var item in pTableAbstract.m_oMapFileIndex2Count)
            {
                pOctetsStream.Marshal(item.Key);
                pOctetsStream.Marshal(item.Value);
            }

            // The index file takes the plain '<real name>.bytes' name, the same path a split-mode
            // load reads first.
            pOctetsFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            pOctetsFileStream.Write(pOctetsStream.Data(), 0, (int)pOctetsStream.Size());

            pOctetsFileStream.Flush();
            pOctetsFileStream.Close();
        }

        return true;
    }

    //根据key获取对应的配置
    //参数：key，key
    //返回值：=null，不存在
    public HeroEvolutionCfg GetHeroEvolutionCfg(ushort key)
    {
        // A cached entry is returned at once; otherwise what is needed is loaded and the map is
        // checked again, giving null when the key is absent or loading fails.
        HeroEvolutionCfg pHeroEvolutionCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pHeroEvolutionCfg))
        {
            if (pHeroEvolutionCfg != null)
            {
                return pHeroEvolutionCfg;
            }
        }

        // Whole-table mode: one full load, after which a still-missing key is simply absent; a
        // table already loaded is not reloaded.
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
            // Split mode: load the index, find which part holds the key and read just that part;
            // the read's result is not checked because the final lookup returns null anyway.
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

        pHeroEvolutionCfg = null;
        m_oMapCfg.TryGetValue(key, out pHeroEvolutionCfg);

        return pHeroEvolutionCfg;
    }

    /// <summary>
    /// Cache-only lookup that never loads; the text parser uses it to detect duplicate keys.
    /// </summary>
    private HeroEvolutionCfg _GetHeroEvolutionCfg(ushort key)
    {
        HeroEvolutionCfg pHeroEvolutionCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pHeroEvolutionCfg))
        {
            return null;
        }

        return pHeroEvolutionCfg;
    }

    //获得所有配置
    //返回值：所有配置，正常情况下应该返回值，不为null
    public System.Collections.Generic.SortedDictionary<ushort, HeroEvolutionCfg> GetAllHeroEvolutionCfg()
    {
        // Loads the whole table if needed and returns the live map itself, so changes made by the
        // caller affect this table.
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        return m_oMapCfg;
    }
    
    //根据key获取配置在文件中的行数，行数是从3开始，3~n
    public uint GetLineByKey(ushort key)
    {
        // In split mode only the index is needed, since it fills the key/line maps; 0 means
        // failure or an unknown key and cannot clash with a real row, since rows start at 3.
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

    //获得配置的数量
    public uint GetCount()
    {
        // Counts the key/line map rather than m_oMapCfg, so in split mode it reports every key
        // even before any part has been read.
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

    //根据文件行数，返回配置key，行数从3开始，3~n
    //参数：dwLine,行数
    //返回值：false，行数非法
    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        // key is 0 whenever false is returned.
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
    /// 获得该配置表下的所有表格数据，并且根据行号排序。
    /// 这是一个很耗时的函数，不要频繁调用，最好是缓存下来使用
    /// </summary>
    /// <returns></returns>
    public System.Collections.Generic.SortedDictionary<uint, HeroEvolutionCfg> GetAllTableCfgSortByLine()
    {
        // The table is fully loaded first, then each row's key is resolved through
        // GetHeroEvolutionCfg; the result is ordered by row number and leaves out rows whose
        // config cannot be found.
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        System.Collections.Generic.SortedDictionary<uint, HeroEvolutionCfg> oResult = new System.Collections.Generic.SortedDictionary<uint, HeroEvolutionCfg>();
        foreach (var line in m_oMapLine2Key)
        {
            HeroEvolutionCfg pCfg = GetHeroEvolutionCfg(line.Value);
            if (pCfg != null)
            {
                oResult.Add(line.Key, pCfg);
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

    //获得实际装载的文件名称
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // Part indices start at 1, and the index must already be loaded.
        if (wFileIndex == 0)
        {
            return false;
        }

        if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bLoaded = false;
        // Parts already read return at once, so repeated lookups do not add their keys again.
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
            {
                return true;
            }
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A part with no entries, or an index that is not listed, is marked loaded without opening
        // any file.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true; //没数据，直接返回
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("HeroEvolutionTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);


        COctetsStream pOctetsReal = new COctetsStream();
        // The part's name inserts the index after '.txt': 'hero.txt.bytes' with index 2 becomes
        // 'hero.txt2.bytes', matching CreateOctetsFile's naming for a real name of 'hero.txt'; a
        // path without '.txt.' is used unchanged.
        string strFile = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if(!m_pFileReader.ReadOctetsFile(strFile, pOctetsReal))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("HeroEvolutionTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Reads exactly the count stored in the index; Add throws on a key already present,
            // which the catch turns into a failure, leaving the part marked unread.
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort wKey = 0;
                HeroEvolutionCfg pCfg = new HeroEvolutionCfg();

                pOctetsReal.UnMarshal(ref wKey);
                pOctetsReal.UnMarshal(pCfg);
                m_oMapCfg.Add(wKey, pCfg);
            }
        }
        catch (System.Exception pException)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The index is loaded once per instance; later calls succeed without reading, whatever
        // path is passed.
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // Only binary split mode has an index; single-file and tab tables return false here, which
        // is why _LoadTableAbstract fails in those modes.
        if (FileCount == 1) //默认只有1个文件
        {
            return false;
        }

        if (m_bIsTabFile) //tab格式文件
        {
            return false;
        }

        if (strFilePath == string.Empty)
        {
            return false;
        }

        // Built in a local object and assigned only after the whole file parses, so a failed read
        // leaves m_oTableAbstract null and a later call can retry.
        var pTableAbstract = new HeroEvolutionTableAbstract();

        OBBENOR.CLogProcessor.Instance().LOG_INF("HeroEvolutionTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        
        COctetsStream pOctetsReal = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, pOctetsReal))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwCount = 0;
            pOctetsReal.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort stKey = 0;
                TableAbstractData pTableAbstractValue = new TableAbstractData();

                pOctetsReal.UnMarshal(ref stKey);
                pOctetsReal.UnMarshal(pTableAbstractValue);

                pTableAbstract.m_oMapKey2TableAbstractData.Add(stKey, pTableAbstractValue);
            }

            pOctetsReal.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort stKey = 0;
                uint dwValue = 0;

                pOctetsReal.UnMarshal(ref stKey);
                pOctetsReal.UnMarshal(ref dwValue);

                pTableAbstract.m_oMapFileIndex2Count.Add(stKey, dwValue);
                // Every listed part starts out unread.
                pTableAbstract.m_oMapFileIndex2Loaded.Add(stKey, false);
            }
        }
        catch (System.Exception pException)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroEvolutionTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = pTableAbstract;

        // Copying the rows into the key/line maps lets GetLineByKey, GetCount and GetKeyByLine
        // answer without reading any part file.
        foreach (var item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }

        return true;
    }

    public HeroEvolutionTable.HeroEvolutionTableAbstract TableAbstract
    {
        get
        {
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
}
