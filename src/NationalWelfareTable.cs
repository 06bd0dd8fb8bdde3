/*
 * Loads a table of welfare records keyed by the PeopleCount column, either by parsing a
 * tab-separated text file or by reading binary octet files, and can write parsed text data back
 * out as octet files. Load records the manager, reader, file name and mode, and either loads at
 * once through RealLoad or leaves the getters to load on first use. RealLoad tries the given name
 * first, then a locale variant built from the manager's suffix, and keeps whichever worked in
 * m_strRealFileName. When FileCount is above 1 and the source is not a tab file, an index file is
 * read first and each numbered data file is read only when one of its keys is requested. The
 * config map and the key/line maps are shared state that every load path fills.
 */
using System;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

public class NationalWelfareTable
{
    /// <summary>
    /// Supplies m_strTableFileNameSuffix, which is used to build the locale file name when the
    /// plain name fails to load.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;               // Data filename.
    private string m_strRealFileName;           // Actual filename loaded.
    /// <summary>
    /// Set only once a full load has completed; _RealLoad returns at once while it is set. Reading
    /// single split files on demand does not set it.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// True selects text parsing in _RealLoad; false selects octet reading and is required for
    /// split-file mode.
    /// </summary>
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;   // Data filereader.
    /// <summary>
    /// Stays null until _RealLoadTableAbstract parses an index file completely;
    /// _ReadLoadByFileIndex refuses to run without it.
    /// </summary>
    private NationalWelfareTableAbstract m_oTableAbstract;
    /// 文件总数
    public static uint FileCount = 1;

    /// <summary>
    /// Contents of the index file: the number of records in each numbered data file, whether each
    /// has been read yet, and the file index and source line for each key.
    /// </summary>
    public class NationalWelfareTableAbstract
    {
        /// <summary>
        /// Keys are data file indexes, which start at 1.
        /// </summary>
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
        public SortedDictionary<UInt16, uint> m_oMapFileIndex2Count = new SortedDictionary<UInt16, uint>();
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }

    // Key and line lookup maps.
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Inverse of m_oMapKey2Line; line numbers are the text row index plus 3.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();

    // Table cfg owner.
    private SortedDictionary<uint, NationalWelfareCfg> m_oMapCfg = new SortedDictionary<uint, NationalWelfareCfg>();

    /// <summary>
    /// 分文件加载时加载索引文件
    /// </summary>
    /// <returns></returns>
    private bool _LoadTableAbstract() {
        // Both the index and the resolved name must already exist for the cached result to be
        // reused.
        if (m_oTableAbstract != null && m_strRealFileName != null)
            return true;
        if (_RealLoadTableAbstract(m_strFileName)) {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // Same locale-name construction as RealLoad, but it only reads the index file.
        string strFileNameForLocale = string.Empty;
        // The suffix goes before the extension; a trailing "bytes" extension makes it go one dot
        // earlier. With suffix "en": "Welfare.txt.bytes" becomes "Welfare_en.txt.bytes",
        // "Welfare.bytes" becomes "Welfare_en.bytes", and "Welfare" becomes "Welfare_en".
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0) {
            if (m_strFileName.Substring(pos + 1) == "bytes") {
                int newPos = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (newPos >= 0) {
                    pos = newPos;
                }
            }
            strFileNameForLocale = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else {
            strFileNameForLocale = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFileNameForLocale)) {
            m_strRealFileName = strFileNameForLocale;
            return true;
        }
        return false;
    }

    public bool RealLoad()
    {
        // On success the plain name becomes the real name. That real name is the base for file
        // names written by CreateOctetsFile and read by the lazy getters.
        if (_RealLoad(m_strFileName)) {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileNameForLocale = string.Empty;
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0) {
            if (m_strFileName.Substring(pos+1) == "bytes") {
                int newPos = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (newPos >= 0) {
                    pos = newPos;
                }
            }
            strFileNameForLocale = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        } else {
            strFileNameForLocale = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFileNameForLocale)) {
            m_strRealFileName = strFileNameForLocale;
            return true;
        }
        return false;
    }
    
    public Boolean _RealLoad(string strFileName)
    {
        // Repeated calls after a full load do nothing, so the getters can call RealLoad freely.
        if (m_bRealLoad)
            return true;
        if (strFileName == string.Empty)
            return false;

        // Clear.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        CLogProcessor.Instance().LOG_INF("NationalWelfareTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // Single octet file: the three maps must be read in the same order CreateOctetsFile
            // writes them.
            if (FileCount == 1)
            {
                COctetsStream oOctets = new COctetsStream();
                // Parse file.
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctets))
                {
                    CLogProcessor.Instance().LOG_INF("NationalWelfareTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try {
                    oOctets.UnMarshal(m_oMapKey2Line);
                    oOctets.UnMarshal(m_oMapLine2Key);
                    oOctets.UnMarshal(m_oMapCfg);
                } catch (Exception) {
                    CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else  //文件数量大于1时
            {
                // Split mode reads the index, then every data file it lists. Files already marked
                // loaded are skipped.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (KeyValuePair<UInt16, uint> pair in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, pair.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, pair.Key);
                        return false;
                    }
                }
            }

            // 设置加载完成
            m_bRealLoad = true;
            return true;
        }

        // Read file content.
        string content = m_pFileReader.ReadFile(strFileName);
        // Empty content counts as failure, so RealLoad goes on to try the locale name.
        if (content == null || content.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("NationalWelfareTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        // Try load as tab file.
        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(content))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Parse Content.
        uint lastKey = 0;

        // Reported line numbers are the row index plus 3.
        for (int i = 0; i < oTabFile.GetRowCount(); ++i)
        {
            string notEmpty;
            // The return value is ignored; notEmpty only tells whether the key cell was blank.
            if (!oTabFile.GetUtf16StringWithoutEmpty(i, "PeopleCount", string.Empty, out notEmpty))
            {
                // Not Checked.
            }

            uint key = 0;
            oTabFile.GetUInt32(i, "PeopleCount", 0, out key);

            // Check primary key.
            if (notEmpty == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("NationalWelfareTable::Load, Column name 'PeopleCount' is empty in Row {0}!", i + 3);
                // 设置加载完成
                m_bRealLoad = true;
                return true;
            }

            NationalWelfareCfg oCfg = null;

            // && binds tighter than ||, so a new record starts only on the first row or when the
            // key cell is filled and differs from the previous key. For keys 5, blank, 5, 8, rows
            // 0–2 all feed record 5 and row 3 starts record 8.
            if (notEmpty != string.Empty && lastKey != key || i == 0)
            {
                // A key that reappears after a different key is a duplicate and aborts the whole
                // load.
                if (_GetNationalWelfareCfg(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                oCfg = new NationalWelfareCfg();
                oCfg.m_dwPeopleCount = key;

                // Parse field 'Money'.
                oTabFile.GetUInt32(i, "Money", 0, out oCfg.m_dwMoney);
                // Parse field 'Yuanbao'.
                oTabFile.GetUInt32(i, "Yuanbao", 0, out oCfg.m_dwYuanbao);
                // Parse field 'Desc'.
                oTabFile.GetUtf16String(i, "Desc", string.Empty, out oCfg.m_strDesc);


                // Add to owner's map.
                m_oMapCfg[oCfg.m_dwPeopleCount] = oCfg;

                // The key/line maps record only the row where a record starts, not its
                // continuation rows.
                m_oMapKey2Line[oCfg.m_dwPeopleCount] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = oCfg.m_dwPeopleCount;
            }
            else
            {
                // Continuation rows reuse the previous record, so their item columns are appended
                // to it.
                key = lastKey;
                
            }
            oCfg = _GetNationalWelfareCfg(key);
            
            #region List字段解析

            Boolean hasItemsItemID = false;

            // Each row adds at most one item, and only when its Items.ItemID cell is not blank.
            // This is how a record spread over several rows gets a list.
            ItemChangeInfo Itemsvalue_1 = new ItemChangeInfo();
            string itemsItemIDNotEmpty;
            oTabFile.GetUtf16StringWithoutEmpty(i, "Items.ItemID", string.Empty, out itemsItemIDNotEmpty);
            hasItemsItemID = itemsItemIDNotEmpty != string.Empty;
            if (hasItemsItemID)
            {
                oTabFile.GetUInt32(i, "Items.ItemID", 0, out Itemsvalue_1.m_dwItemID);
                oTabFile.GetUInt16(i, "Items.ItemDelta", 0, out Itemsvalue_1.m_wItemDelta);
                oCfg.m_oItems.Add(Itemsvalue_1);
            }
            #endregion

            // Remembered so the next row can tell whether it continues this record.
            lastKey = oCfg.m_dwPeopleCount;

        }

        // 设置加载完成
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Loading can be deferred with bRealLoad false; in that case the getters load lazily using the
    /// stored reader and name.
    /// </summary>
    public Boolean Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, Boolean bRealLoad, bool bIsTabFile = true)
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

    public bool CreateOctetsFile()
    {
        // Only data parsed from text can be written out. The output names come from
        // m_strRealFileName with ".bytes" appended.
        if (!m_bIsTabFile)
            return false;
        if (!m_bRealLoad && !RealLoad())
            return false;

        // Write order must match the UnMarshal order in _RealLoad.
        if (FileCount == 1) {
            COctetsStream oOctets = new COctetsStream();
            // Marshal all data to Octets.
            oOctets.Marshal(m_oMapKey2Line);
            oOctets.Marshal(m_oMapLine2Key);
            oOctets.Marshal(m_oMapCfg);
            FileStream stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            stream.Write(oOctets.Data(), 0, (int)oOctets.Size());
            stream.Flush();
            stream.Close();
        } else {

            // Records are split into FileCount files in ascending key order.
            NationalWelfareTableAbstract oTableAbstract = new NationalWelfareTableAbstract();
            uint averageNumber = 0;
            // Ceiling division. For 10 records and FileCount 3, 10 % 3 = 1, so each file holds 4
            // records: files 1 and 2 get 4 and file 3 gets 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                averageNumber = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                averageNumber = (uint)m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream oOctets = new COctetsStream();
            // Numbering starts at 1 because _ReadLoadByFileIndex rejects index 0.
            UInt16 fileIndex = 1;
            uint number = 0;
            FileStream stream = null;
            foreach (KeyValuePair<uint, NationalWelfareCfg> pair in m_oMapCfg)
            {
                TableAbstractData data = new TableAbstractData();
                data.m_dwLine = m_oMapKey2Line[pair.Key];
                data.m_dwIndex = fileIndex;
                oOctets.Marshal(pair.Key);
                oOctets.Marshal(pair.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[pair.Key] = data;
                number++;
                // Updated after every record, so the index holds the final count of each file.
                oTableAbstract.m_oMapFileIndex2Count[fileIndex] = number;
                // A full file is written and the buffer reset. When the count divides evenly, the
                // index advances past the last file but gets no count entry.
                if (number == averageNumber)
                {
                    stream = new FileStream(m_strRealFileName + fileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    stream.Write(oOctets.Data(), 0, (int)oOctets.Size());
                    stream.Flush();
                    stream.Close();
                    oOctets.Clear();
                    number = 0;
                    fileIndex++;
                }
            }
            // Writes the shorter last file, if any records remain.
            if (oOctets.Size() > 0)
            {
                stream = new FileStream(m_strRealFileName + fileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                stream.Write(oOctets.Data(), 0, (int)oOctets.Size());
                stream.Flush();
                stream.Close();
                oOctets.Clear();
            }

            // 插入索引数据个数
            oOctets.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<uint, TableAbstractData> pair in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOctets.Marshal(pair.Key);
                oOctets.Marshal(pair.Value);
            }
            // 插入文件个数
            oOctets.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<UInt16, uint> pair in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOctets.Marshal(pair.Key);
                oOctets.Marshal(pair.Value);
            }
            // Save octets to file.
            stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            stream.Write(oOctets.Data(), 0, (int)oOctets.Size());
            stream.Flush();
            stream.Close();
        }
        return true;
    }
	
	public NationalWelfareCfg GetNationalWelfareCfg(uint key)
	{
        NationalWelfareCfg pCfg = null;
        // Cached records are returned without touching any file.
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (pCfg != null)
                return pCfg;
        }

        // Single-file and text modes load everything; split mode loads only the index and then the
        // one data file holding the key.
        if (FileCount == 1 || m_bIsTabFile) {
            if (!m_bRealLoad && !RealLoad()) {
                return null;
            }
        } else {
            if (!_LoadTableAbstract()) {
                return null;
            }

            TableAbstractData data;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out data)) {
                return null;
            }
            // Its result is ignored; the lookup below decides, and it returns null if the file
            // failed to load.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)data.m_dwIndex);
        }
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    /// <summary>
    /// Plain lookup with no loading, used during text parsing to detect duplicate keys.
    /// </summary>
    private NationalWelfareCfg _GetNationalWelfareCfg(uint key)
    {
        NationalWelfareCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }

	// 遍历接口
    public SortedDictionary<uint, NationalWelfareCfg> GetAllNationalWelfareCfg()
    {
        // Forces a full load even in split mode and returns the live internal map, so changes by
        // callers affect this table.
        if (!m_bRealLoad && !RealLoad())
            return null;
        return m_oMapCfg;
    }
    public uint GetLineByKey(uint key)
    {
        // In split mode the index alone is enough, because _RealLoadTableAbstract copies line
        // numbers into the key/line maps.
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                // 0 means a load failure or an unknown key; real lines start at 3.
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

        uint line = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out line))
        {
            return 0;
        }

        return line;
    }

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

        // Counts key/line entries, so split mode answers from the index without reading any data
        // file.
        return (uint)m_oMapKey2Line.Count;
    }

    public bool GetKeyByLine(uint dwLine, out uint key)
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
        // key stays 0 when the line has no record.
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
            return false;
        return true;
    }

    public SortedDictionary<uint, NationalWelfareCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        // Keyed by line number, so iteration follows source row order rather than key order.
        SortedDictionary<uint, NationalWelfareCfg> oTableCfgMap = new SortedDictionary<uint, NationalWelfareCfg>();
        foreach (KeyValuePair<uint, uint> pair in m_oMapLine2Key)
        {
            NationalWelfareCfg pCfg = GetNationalWelfareCfg(pair.Value);
            if (pCfg != null)
            {
                // Records that cannot be loaded are left out instead of stored as null.
                oTableCfgMap.Add(pair.Key, pCfg);
            }
        }
        return oTableCfgMap;
    }

    /// <summary>
    /// In split mode this stays false after on-demand file reads; only a full load sets it.
    /// </summary>
    public Boolean HasRealLoad { get { return m_bRealLoad; } }
    public string GetFileName() { return m_strFileName; }
    // 真实文件名（加载成功后的文件名）
    public string GetRealFileName() { return m_strRealFileName; }

    // 读取指定索引文件
    private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex) {
        // Index 0 is never produced by CreateOctetsFile, whose numbering starts at 1.
        if (wFileIndex == 0)
        {
            return false;
        }

        if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bLoaded = false;
        // Each data file is read at most once while its flag is set.
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An unknown index or a zero count is marked loaded without reading anything.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("NationalWelfareTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oOctets = new COctetsStream();
        // The file number goes right after ".txt". For index 2, "Welfare.txt.bytes" becomes
        // "Welfare.txt2.bytes", which matches the names CreateOctetsFile writes for a real name
        // ending in ".txt".
        string tempStrPath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        // Parse file.
        if (!m_pFileReader.ReadOctetsFile(tempStrPath, oOctets))
        {
            CLogProcessor.Instance().LOG_INF("NationalWelfareTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            // Exactly the indexed count of key/record pairs is read. Add throws on a key already
            // present; that is caught below and leaves the file unmarked.
            for (uint i = 0; i < dwCount; ++i)
            {
                uint dwkey = 0;
                NationalWelfareCfg pCfg = new NationalWelfareCfg();
                oOctets.UnMarshal(ref dwkey);
                oOctets.UnMarshal(pCfg);
                m_oMapCfg.Add(dwkey, pCfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }
    // 读文件索引 
    private bool _RealLoadTableAbstract(string strFilePath) {
        // A parsed index is reused; it is never reparsed.
        if (m_oTableAbstract != null)
        {
            return true;
        }
        // Index files exist only in split octet mode, so the other modes fail here and RealLoad
        // falls through to the locale name.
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

        // Built locally and published only after a complete parse, so a failed read leaves
        // m_oTableAbstract null and a later call can retry.
        NationalWelfareTableAbstract oTableAbstract = new NationalWelfareTableAbstract();
        CLogProcessor.Instance().LOG_INF("NationalWelfareTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oOctets = new COctetsStream();
        // Parse file.
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctets))
        {
            CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint size = 0;
            oOctets.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; ++i)
            {
                uint key = 0;
                TableAbstractData pCfg = new TableAbstractData();
                oOctets.UnMarshal(ref key);
                oOctets.UnMarshal(pCfg);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, pCfg);
            }
            oOctets.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; ++i)
            {
                UInt16 keyIndex = (UInt16)0;
                uint dwCount = 0;
                oOctets.UnMarshal(ref keyIndex);
                oOctets.UnMarshal(ref dwCount);
                oTableAbstract.m_oMapFileIndex2Count.Add(keyIndex, dwCount);
                // Every listed file starts unread and is read by _ReadLoadByFileIndex on demand.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(keyIndex, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("NationalWelfareTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        m_oTableAbstract = oTableAbstract;

        // Fills the line lookups from the index so that line-based getters work without reading
        // any data file.
        foreach (KeyValuePair<uint, TableAbstractData> pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[pair.Key] = pair.Value.m_dwLine;
            m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
        }
        return true;
    }

    /// <summary>
    /// Null until an index file has been parsed.
    /// </summary>
    public NationalWelfareTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Performs no validation and always reports success.
    /// </summary>
    public Boolean Check()
    {
        return true;
    }

    public void InitUserData()
	{
	}
}
