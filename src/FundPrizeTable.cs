/// <summary>
/// Loads FundPrizeCfg records keyed by a ushort Level, either by parsing a tab-separated text file
/// or by reading binary files, and keeps three sorted maps: key to source line, line to key, and
/// key to record. Load stores the reader, file name and mode, and RealLoad runs either then or on
/// first access, trying the given name and then a suffixed name. In binary mode the static
/// FileCount picks the layout: one file holding every map, or an abstract file plus numbered part
/// files read on demand. CreateOctetsFile writes both binary layouts from a loaded tab file, in the
/// order the readers expect.
/// </summary>
public class FundPrizeTable
{
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed variant; CreateOctetsFile
    /// uses it as the base for every output file name.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only after a complete load; loading single parts on demand in split mode never sets it.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;
    private System.Collections.Generic.SortedDictionary<ushort, uint> m_oMapKey2Line = new System.Collections.Generic.SortedDictionary<ushort,uint>();
    private System.Collections.Generic.SortedDictionary<uint, ushort> m_oMapLine2Key = new System.Collections.Generic.SortedDictionary<uint,ushort>();
    private System.Collections.Generic.SortedDictionary<ushort, FundPrizeCfg> m_oMapCfg = new System.Collections.Generic.SortedDictionary<ushort, FundPrizeCfg>();
    /// <summary>
    /// Static, so every instance shares it: 1 means one binary file, larger values split records
    /// across that many part files. CreateOctetsFile divides by it, so it must not be zero.
    /// </summary>
    public static uint FileCount = 1;
    /// <summary>
    /// Stays null unless split binary mode loads an abstract file successfully.
    /// </summary>
    private FundPrizeTableAbstract m_oTableAbstract;
    /// <summary>
    /// Index for split binary files: for each key, which part holds it and its source line; for
    /// each part, its record count and whether it has been read.
    /// </summary>
    public class FundPrizeTableAbstract
    {
        public System.Collections.Generic.SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new System.Collections.Generic.SortedDictionary<ushort, bool>();
        public System.Collections.Generic.SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new System.Collections.Generic.SortedDictionary<ushort, uint>();
        public System.Collections.Generic.SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new System.Collections.Generic.SortedDictionary<ushort, TableAbstractData>();
    };

    /// <summary>
    /// Same two-step name lookup as RealLoad, but reads only the abstract file. The early return
    /// keeps a second call from reading it again once a real file name is known.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && !string.IsNullOrEmpty(m_strRealFileName))
        {
            return true;
        }
        if(_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = string.Empty;
        int nPoint = m_strFileName.LastIndexOf('.');
        if (nPoint >= 0)
        {
            if(m_strFileName.Substring(nPoint + 1) == "bytes")
            {
                // For "fund.txt.bytes" the insertion point moves back to ".txt", so with suffix S
                // the fallback is "fund_S.txt.bytes"; "fund.txt" gives "fund_S.txt" and "fund"
                // gives "fund_S".
                int nPreviousPoint = m_strFileName.Substring(0, nPoint).LastIndexOf('.');
                if (nPreviousPoint >= 0)
                    nPoint = nPreviousPoint;
            }
            strFileName = m_strFileName.Substring(0, nPoint) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPoint);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Tries the configured name first, then the suffixed name built as in _LoadTableAbstract.
    /// m_strRealFileName is set only from the attempt that succeeded.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = string.Empty;
        int nPoint = m_strFileName.LastIndexOf('.');
        if (nPoint >= 0)
        {
            if (m_strFileName.Substring(nPoint + 1) == "bytes")
            {
                int nPreviousPoint = m_strFileName.Substring(0, nPoint).LastIndexOf('.');
                if (nPreviousPoint >= 0)
                    nPoint = nPreviousPoint;
            }
            strFileName = m_strFileName.Substring(0, nPoint) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPoint);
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
    /// 读取表格数据
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // A finished load is never repeated, whichever name is passed.
        if (m_bRealLoad)
        {
            return true;
        }
        if (strFileName == string.Empty)
        {
            return false;
        }
        // Only the record map and the parts' loaded flags are cleared; the key/line maps keep
        // entries from an earlier partial load.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            // The keys are copied into a list first because changing dictionary values while
            // enumerating its key collection would throw.
            foreach (ushort wIndex in new System.Collections.Generic.List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("FundPrizeTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream oOS = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOS))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("FundPrizeTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    // Map order must match what CreateOctetsFile marshals: key-to-line,
                    // line-to-key, then records.
                    oOS.UnMarshal(m_oMapKey2Line);
                    oOS.UnMarshal(m_oMapLine2Key);
                    oOS.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("FundPrizeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Reads the abstract and then every part it lists, so after this every record sits
                // in m_oMapCfg, as in single-file mode.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (System.Collections.Generic.KeyValuePair<ushort, uint> rCurPair in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, rCurPair.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, rCurPair.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        //tab_structure
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("FundPrizeTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        OBBENOR.TxtTabFile oTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTabFile.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        ushort wLastKey = 0;
        for (int i = 0; i < oTabFile.GetRowCount(); i++)
        {
            string strTemp;
            // Level is read twice: once as text to tell an empty cell from a zero, and once as a
            // number for the key.
            oTabFile.GetUtf16StringWithoutEmpty(i, "Level", string.Empty, out strTemp);
            ushort wKey = 0;
            oTabFile.GetUInt16(i, "Level", 0, out wKey);
            // An empty Level in the first row means the table has no data; this still counts as a
            // successful load.
            if (strTemp == string.Empty && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("FundPrizeTable::Load, Column name 'Level' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            FundPrizeCfg cfg = null;
            // A row starts a new record when its Level is non-empty and differs from the previous
            // row's, and the first row always does. For Levels 1, 1, 2 the second row is a
            // continuation and adds nothing; for 1, 2, 1 the third row fails as a duplicate.
            if ((strTemp != string.Empty && wLastKey != wKey) || i == 0)
            {
                if (this._GetFundPrizeCfg(wKey) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("FundPrizeTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wKey);
                    return false;
                }
                cfg = new FundPrizeCfg();
                cfg.m_wLevel = wKey;
                oTabFile.GetUInt32(i, "Yuanbao", 0, out cfg.m_dwYuanbao);
                m_oMapCfg[cfg.m_wLevel] = cfg;
                m_oMapKey2Line[cfg.m_wLevel] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = cfg.m_wLevel;
            }
            else
            {
                // Continuation rows and rows with an empty Level keep the previous key, so the
                // lookup below finds an existing record.
                wKey = wLastKey;
            }
            cfg = this._GetFundPrizeCfg(wKey);

            wLastKey = cfg.m_wLevel;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read here; the first accessor call loads the file.
    /// bIsTabFile selects text parsing over binary reading.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// Converts a loaded tab table into binary form, so it refuses to run in binary mode and loads
    /// the text first if needed.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
        if (FileCount == 1)
        {
            COctetsStream oOS = new COctetsStream();
            oOS.Marshal(m_oMapKey2Line);
            oOS.Marshal(m_oMapLine2Key);
            oOS.Marshal(m_oMapCfg);

            // With a real file name of "fund.txt", the single binary file is written as
            // "fund.txt.bytes".
            System.IO.FileStream localFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            localFile.Write(oOS.Data(), 0, (int)oOS.Size());
            localFile.Flush();
            localFile.Close();
        }
        else
        {
            FundPrizeTableAbstract oTableAbstract = new FundPrizeTableAbstract();
            uint dwRecord = 0;
            // Records per part is the count divided by FileCount, rounded up. With 10 records and
            // FileCount 3 this gives 4, so parts 1 and 2 hold 4 and part 3 holds the remaining 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwRecord = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwRecord = (uint)m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream oOS = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwIndex = 0;

            System.IO.FileStream localFile = null;
            foreach(System.Collections.Generic.KeyValuePair<ushort, FundPrizeCfg> oPair in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[oPair.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;
                oOS.Marshal(oPair.Key);
                oOS.Marshal(oPair.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[oPair.Key] = oTableAbstractData;
                ++dwIndex;
                // Rewritten on each record, so it ends holding the part's final count.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwIndex;
                // A full part is written as m_strRealFileName plus its index, e.g.
                // "fund.txt2.bytes", and the stream is reset for the next part.
                if (dwIndex == dwRecord)
                {
                    localFile = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    localFile.Write(oOS.Data(), 0, (int)oOS.Size());
                    localFile.Flush();
                    localFile.Close();
                    oOS.Clear();
                    dwIndex = 0;
                    ++wFileIndex;
                }
            }
            // Writes the last, shorter part. When the count divides evenly the stream is empty
            // here and no extra part or count entry appears.
            if (oOS.Size() > 0)
            {
                localFile = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                localFile.Write(oOS.Data(), 0, (int)oOS.Size());
                localFile.Flush();
                localFile.Close();
                oOS.Clear();
            }
            // Abstract layout: a compact count, then key and TableAbstractData pairs, then a
            // compact count, then part index and record count pairs. _RealLoadTableAbstract reads
            // it in this order.
            oOS.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (System.Collections.Generic.KeyValuePair<ushort, TableAbstractData> oPair in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOS.Marshal(oPair.Key);
                oOS.Marshal(oPair.Value);
            }
            oOS.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (System.Collections.Generic.KeyValuePair<ushort, uint> oPair in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOS.Marshal(oPair.Key);
                oOS.Marshal(oPair.Value);
            }
            localFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            localFile.Write(oOS.Data(), 0, (int)oOS.Size());
            localFile.Flush();
            localFile.Close();
        }
        return true;
    }

    /// <summary>
    /// Cached records come back at once. Otherwise single-file and tab modes load the whole table,
    /// while split mode loads the abstract and then only the part that holds the key. A key missing
    /// from the abstract returns null without reading any part.
    /// </summary>
    public FundPrizeCfg GetFundPrizeCfg(ushort key)
    {
        FundPrizeCfg cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg))
        {
            if (cfg != null)
            {
                return cfg;
            }
        }
        if(FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            if(!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractData data = null;
            if(!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out data))
            {
                return null;
            }
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)data.m_dwIndex);
        }
        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;
    }

    private FundPrizeCfg _GetFundPrizeCfg(ushort key)
    {
        FundPrizeCfg cfg = null;
        if (!m_oMapCfg.TryGetValue(key, out cfg))
        {
            return null;
        }
        return cfg;
    }

    /// <summary>
    /// Returns the internal map itself rather than a copy, so changes made by callers alter the
    /// table.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<ushort, FundPrizeCfg> GetAllFundPrizeCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In split mode line numbers come from the abstract, so no part file is read. Returns 0 when
    /// loading fails or the key is unknown.
    /// </summary>
    public uint GetLineByKey(ushort key)
    {
        if(FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
        }
        else
        {
            if(!_LoadTableAbstract())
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
    /// Counts the key-to-line map rather than the record map, so split mode reports the total
    /// without reading any part.
    /// </summary>
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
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

    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        key = 0;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return false;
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
    /// Always forces a full load, which in split mode reads every part. Each lookup below then
    /// finds its record already cached.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<uint, FundPrizeCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        System.Collections.Generic.SortedDictionary<uint, FundPrizeCfg> dict = new System.Collections.Generic.SortedDictionary<uint,FundPrizeCfg>();
        foreach(System.Collections.Generic.KeyValuePair<uint, ushort> pair in m_oMapLine2Key)
        {
            FundPrizeCfg cfg = GetFundPrizeCfg(pair.Value);
            if(cfg != null)
            {
                dict.Add(pair.Key, cfg);
            }
        }
        return dict;
    }
    /// <summary>
    /// Stays false in split mode while records are loaded only part by part.
    /// </summary>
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
    /// Part indexes start at 1, so 0 is rejected. A part already marked loaded returns at once, and
    /// one with no recorded count is marked loaded without reading a file.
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
        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
            {
                return true;
            }
        }
        
        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("FundPrizeTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oOS = new COctetsStream();
        // The part file name is built by inserting the index after ".txt": "fund.txt.bytes" with
        // index 2 becomes "fund.txt2.bytes", matching the names CreateOctetsFile writes.
        string strFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFileName, oOS))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("FundPrizeTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                FundPrizeCfg cfg = new FundPrizeCfg();
                oOS.UnMarshal(ref key);
                oOS.UnMarshal(cfg);
                // Add throws if the key is already present, and the catch below turns that into a
                // false return.
                m_oMapCfg.Add(key, cfg);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FundPrizeTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Returns false in single-file and tab modes, so an abstract exists only in split binary mode.
    /// Once one is loaded, any later call returns true without reading, whatever path is given.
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
        {
            return false;
        }
        FundPrizeTableAbstract oTableAbstract = new FundPrizeTableAbstract();
        OBBENOR.CLogProcessor.Instance().LOG_INF("FundPrizeTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oOS = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOS))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FundPrizeTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwCount = 0;
            oOS.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                TableAbstractData data = new TableAbstractData();
                oOS.UnMarshal(ref key);
                oOS.UnMarshal(data);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, data);
            }
            oOS.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                uint value = 0;
                oOS.UnMarshal(ref key);
                oOS.UnMarshal(ref value);
                oTableAbstract.m_oMapFileIndex2Count.Add(key, value);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("FundPrizeTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        // Assigned only after the whole file has parsed, so a failed read leaves the field null
        // and a later call can retry.
        m_oTableAbstract = oTableAbstract;
        foreach (System.Collections.Generic.KeyValuePair<ushort, TableAbstractData> oPair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            // Fills the key and line maps from the abstract, so line lookups and counts work
            // before any part is read.
            m_oMapKey2Line[oPair.Key] = oPair.Value.m_dwLine;
            m_oMapLine2Key[oPair.Value.m_dwLine] = oPair.Key;
        }
        return true;
    }

    public FundPrizeTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Always reports success; no validation is done here.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }
}
