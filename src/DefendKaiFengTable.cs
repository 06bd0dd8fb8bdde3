/*
 * Holds the defend-Kaifeng battlefield config rows keyed by a day-of-week byte, loading them
 * either from a tab-separated text table or from binary octets files that CreateOctetsFile writes
 * from that text. Load records the manager, reader, path and format; RealLoad or the first getter
 * does the actual read, first at the given path and then at a path with the manager's suffix
 * inserted. In binary mode with FileCount above 1, rows are split across numbered chunk files plus
 * a summary file. The summary supplies each key's line and chunk index, and GetDefendKaiFengConfig
 * reads chunks on demand. Three sorted maps (key to line, line to key, key to config) are shared
 * state filled by the load paths and read by the getters.
 */
using System;
using System.Collections.Generic;
//////////////////////
/// <summary>
/// 防守开封战场配置表
/// </summary>
public class DefendKaiFengTable {
#region 成员变量
    /// <summary>
    /// Used only for its file-name suffix, which is tried when the given path fails to load.
    /// </summary>
    private CTableMgr m_oTableMgr; // Table表管理器

    private string m_strFileName; // 表文件路径

    /// <summary>
    /// Stays null until a load succeeds; it then holds whichever path worked, the given one or the
    /// suffixed one, and CreateOctetsFile and the chunk loader build their file names from it.
    /// </summary>
    private string m_strRealFileName; // 实际读取的表文件路径

    

    /// <summary>
    /// Set only after a full load; lazy per-chunk loads in split mode leave it false, so getters
    /// that need every row still call RealLoad.
    /// </summary>
    private bool m_bRealLoad; // 是否已真正加载

    /// <summary>
    /// Selects the text-table branch in _RealLoad; when true, the split-file logic is bypassed in
    /// every getter, and CreateOctetsFile works only in this mode.
    /// </summary>
    private bool m_bIsTabFile; // 是否是tab格式的表。

    private OBBENOR.IFileReader m_pFileReader; // 文件读取器，平台相关，需要自行实现

    /// <summary>
    /// Assigned only in binary split mode and only after the whole summary file parses, so a failed
    /// parse leaves it null and the next call retries.
    /// </summary>
    private DefendKaiFengTableAbstract m_oTableAbstract; // 表摘要


    /// <summary>
    /// Tab loading stores the zero-based data row plus 3, so its lines are 3 and up and never clash
    /// with the 0 the getters return for "not found". In split mode this map is filled from the
    /// summary before any chunk is read.
    /// </summary>
    private SortedDictionary<Byte, UInt32> m_oMapKey2Line = new SortedDictionary<Byte, UInt32>();

    /// <summary>
    /// Inverse of the key-to-line map, kept in step with it on each load path; iterating it gives
    /// keys in source-line order.
    /// </summary>
    private SortedDictionary<UInt32, Byte> m_oMapLine2Key = new SortedDictionary<UInt32, Byte>();

    /// <summary>
    /// In split mode this holds only the chunks read so far; _RealLoad clears it before a full
    /// load.
    /// </summary>
    private SortedDictionary<Byte, DefendKaiFengConfig> m_oMapCfg = new SortedDictionary<Byte, DefendKaiFengConfig>();

    /// <summary>
    /// Shared by every instance. 1 means a single binary file holding all three maps; a larger
    /// value makes CreateOctetsFile split rows into that many chunk files plus a summary, and makes
    /// the binary loader expect that layout.
    /// </summary>
    public static UInt32 FileCount = 1;
#endregion
#region Table摘要类

    /// <summary>
    /// Summary of a split binary table: which chunk holds each key and at what line, how many
    /// entries each chunk has, and which chunks have been read.
    /// </summary>
    public class DefendKaiFengTableAbstract {
        /// <summary>
        /// Starts false for each chunk index read from the summary; _ReadLoadByFileIndex sets it
        /// true so each chunk is read once.
        /// </summary>
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded;

        /// <summary>
        /// Entry count per one-based chunk index; it is also the loop bound when a chunk is parsed,
        /// since chunk files carry no count of their own.
        /// </summary>
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count;

        /// <summary>
        /// Per key, the source line and the index of the chunk holding its row.
        /// </summary>
        public SortedDictionary<Byte, TableAbstractData> m_oMapKey2TableAbstractData;


        public DefendKaiFengTableAbstract() {
            m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
            m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
            m_oMapKey2TableAbstractData = new SortedDictionary<Byte, TableAbstractData>();
        }
    }
#endregion
#region 私有方法

    /// <summary>
    /// Loads the split summary once, trying the given path and then the suffixed path, and records
    /// whichever worked as the real file name. It returns early only when both the summary and the
    /// real name are set.
    /// </summary>
    private bool _LoadTableAbstract() {
        if (m_oTableAbstract != null && m_strRealFileName != null) {
            return true;
        }
        if (_RealLoadTableAbstract(m_strFileName)) {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = string.Empty;
        // Example: "Cfg/Table.txt.bytes" with suffix "tw" has "bytes" after its last dot, so the
        // index moves back to the dot before "txt", giving "Cfg/Table_tw.txt.bytes". A name with
        // no dot just gets "_tw" appended.
        Int32 dwIndex = m_strFileName.LastIndexOf('.');
        if (dwIndex >= 0) {
            if (m_strFileName.Substring(dwIndex+1) == "bytes") {
                int dwIndex2 = m_strFileName.Substring(0, dwIndex).LastIndexOf('.');
                if (dwIndex2 >= 0) {
                    dwIndex = dwIndex2;
                }
            }
            strFilePath =
                m_strFileName.Substring(0, dwIndex) + "_" +
                m_oTableMgr.m_strTableFileNameSuffix +
                m_strFileName.Substring(dwIndex);
        } else {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFilePath)) {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }
#endregion
#region 继承接口
    /// <summary>
    /// Tries the given path first, then the suffixed path built the same way as in
    /// _LoadTableAbstract; on success the path that worked becomes the real file name.
    /// </summary>
    public bool RealLoad() {
        if (_RealLoad(m_strFileName)) {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = string.Empty;
        Int32 dwIndex = m_strFileName.LastIndexOf('.');
        if (dwIndex >= 0) {
            if (m_strFileName.Substring(dwIndex+1) == "bytes") {
                int dwIndex2 = m_strFileName.Substring(0, dwIndex).LastIndexOf('.');
                if (dwIndex2 >= 0) {
                    dwIndex = dwIndex2;
                }
            }
            strFilePath =
                m_strFileName.Substring(0, dwIndex) + "_" +
                m_oTableMgr.m_strTableFileNameSuffix +
                m_strFileName.Substring(dwIndex);
        } else {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFilePath)) {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Performs one full load from the given path in binary or tab format; it returns true at once
    /// after an earlier full load and sets the loaded flag only on success.
    /// </summary>
    public bool _RealLoad(string strFileName) {
        if (m_bRealLoad) {
            return true;
        }

        if (strFileName == string.Empty) {
            return false;
        }

        // Clearing the config map and the chunk-loaded flags together keeps them consistent, so
        // the chunk loader's Add calls cannot meet keys left over from earlier lazy loads.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null) {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("DefendKaiFengTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile) { // octets格式读取
            if (FileCount == 1) {
                COctetsStream c = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, c)) {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("DefendKaiFengTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try {

                    // Read order must match the single-file writer in CreateOctetsFile:
                    // key-to-line, line-to-key, then configs; any exception during parsing fails
                    // the load.
                    c.UnMarshal(m_oMapKey2Line);

                
                    c.UnMarshal(m_oMapLine2Key);

                
                    c.UnMarshal(m_oMapCfg);

                
                } catch (Exception) {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            } else { // 加载汇总表
                // In split layout the given path is the summary file, and every chunk it lists is
                // then read in ascending index order.
                if (!_RealLoadTableAbstract(strFileName)) {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (KeyValuePair<UInt16, uint> var in m_oTableAbstract.m_oMapFileIndex2Count) {

                    if (!_ReadLoadByFileIndex(strFileName, var.Key)) {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, var.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }


        // Text branch: the file must be non-empty and parse as a tab table; DayOfWeek is the key
        // column.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty)) {
            OBBENOR.CLogProcessor.Instance().LOG_INF("DefendKaiFengTable::Load, Load file '{0}' fail", strFileName);
            return false;
         }

        OBBENOR.TxtTabFile t = new OBBENOR.TxtTabFile(false);
        if (!t.LoadContent(strContent)) {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }


        Byte curKey = 0;
        for (int dwLine = 0; dwLine < t.GetRowCount(); ++dwLine) {
            String tmpstr;
            Byte btKey;
            {
                // The key cell is read both as text and as a byte; the text is what tells an empty
                // cell apart.
                t.GetUtf16StringWithoutEmpty(dwLine, "DayOfWeek", String.Empty, out tmpstr);
                t.Getbyte(dwLine, "DayOfWeek", (Byte)0, out btKey);
            }
            // 处理合表时中间的空行
            if (tmpstr == string.Empty && dwLine == 0) {
                 // An empty key in the first data row ends the load successfully with no rows.
                 OBBENOR.CLogProcessor.Instance().LOG_INF("DefendKaiFengTable::Load, Column name 'DayOfWeek' is empty in Row {0}!", dwLine + 3);
                 m_bRealLoad = true;
                 return true;
            }
            DefendKaiFengConfig tmpdata = null;
            // && binds tighter than ||: a row starts a new record when its key text is non-empty
            // and differs from the previous record's key, or when it is the first row. The
            // first-row case is needed because curKey starts at 0, so a first key of 0 would
            // otherwise look like a repeat. Example: keys 1,1,2 create records 1 and 2; the second
            // row folds into record 1 and its other columns are not read.
            if (tmpstr != String.Empty && curKey != btKey || dwLine == 0) {
                // A key that reappears after a different one, e.g. 1,2,1, fails the whole load and
                // logs its line.
                if (_GetDefendKaiFengConfig(btKey) != null) {
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::Load, Error in line {0}, Key '{1}' already exists!", dwLine + 3, btKey);
                     return false;
                }
                }
                tmpdata = new DefendKaiFengConfig();


                {
                    Byte tmpkey;
                    t.Getbyte(dwLine, "DayOfWeek", (Byte)0, out tmpkey);
                    tmpdata.m_btDayOfWeek = tmpkey;

                }
                {
                    UInt32 tmpkey;
                    t.GetUInt32(dwLine, "BossID", (UInt32)0, out tmpkey);
                    tmpdata.m_dwBossID = tmpkey;

                }
                {
                    UInt32 tmpkey;
                    t.GetUInt32(dwLine, "GuildContribution", (UInt32)0, out tmpkey);
                    tmpdata.m_dwGuildContribution = tmpkey;

                }
                {
                    UInt32 tmpkey;
                    t.GetUInt32(dwLine, "ExtraContribution", (UInt32)0, out tmpkey);
                    tmpdata.m_dwExtraContribution = tmpkey;

                }
                {
                    UInt32 tmpkey;
                    t.GetUInt32(dwLine, "GuildExp", (UInt32)0, out tmpkey);
                    tmpdata.m_dwGuildExp = tmpkey;

                }
                {
                    UInt32 tmpkey;
                    t.GetUInt32(dwLine, "SpecialRewardDropID", (UInt32)0, out tmpkey);
                    tmpdata.m_dwSpecialRewardDropID = tmpkey;

                }
                {
                    UInt32 tmpkey;
                    t.GetUInt32(dwLine, "SpecialGuildExp", (UInt32)0, out tmpkey);
                    tmpdata.m_dwSpecialGuildExp = tmpkey;

                }
                {
                    UInt32 tmpkey;
                    t.GetUInt32(dwLine, "QueueCfgID", (UInt32)0, out tmpkey);
                    tmpdata.m_dwQueueCfgID = tmpkey;

                }

                m_oMapCfg[tmpdata.m_btDayOfWeek] = tmpdata;
                m_oMapKey2Line[tmpdata.m_btDayOfWeek] = (UInt32)(dwLine + 3);
                m_oMapLine2Key[(UInt32)(dwLine + 3)] = tmpdata.m_btDayOfWeek;
            } else {
                // Continuation rows, with an empty key cell or the same key as the row before,
                // keep the current record's key.
                btKey = curKey;
            }

            // Looks up the record just stored or continued so curKey tracks the last record's key.
            tmpdata = _GetDefendKaiFengConfig(btKey);
            curKey = tmpdata.m_btDayOfWeek;
        }

        m_bRealLoad = true;
        return true;
    }


    /// <summary>
    /// Stores the manager, reader, path and format; reading happens now only when bRealLoad is
    /// true, otherwise on first use through RealLoad or a getter.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true) {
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
    /// Writes binary files next to the real file name from a loaded tab table; it returns false
    /// when the table is already in binary mode.
    /// </summary>
    public bool CreateOctetsFile() {
        if (!m_bIsTabFile) {
            return false;
        }

        if (!m_bRealLoad && !RealLoad()) {
            return false;
        }

        // Single file: the real name plus ".bytes", e.g. "Table.txt" becomes "Table.txt.bytes",
        // holding the three maps in the order _RealLoad reads them.
        if (FileCount == 1) {
            COctetsStream tmpStream = new COctetsStream();

            tmpStream.Marshal(m_oMapKey2Line);
        
            tmpStream.Marshal(m_oMapLine2Key);
        
            tmpStream.Marshal(m_oMapCfg);
        

            System.IO.FileStream tmpWriter = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            tmpWriter.Write(tmpStream.Data(), 0, (int)tmpStream.Size());
            tmpWriter.Flush();
            tmpWriter.Close();
        } else {
            DefendKaiFengTableAbstract oAbstract = new DefendKaiFengTableAbstract();
            UInt32 dwKeyCountOneFile = 0;
            // Entries per chunk is the count divided by FileCount, rounded up. Example: 7 entries
            // and FileCount 3 give 3 per chunk, so chunks 1 and 2 hold 3 each and chunk 3 holds 1.
            if (m_oMapCfg.Count%FileCount == 0) {
                dwKeyCountOneFile = (UInt32)(m_oMapCfg.Count/FileCount);
            } else {
                dwKeyCountOneFile = (UInt32)(m_oMapCfg.Count/FileCount + 1);
            }

            COctetsStream tmpStream = new COctetsStream();
            // Chunk indices start at 1 because the chunk loader rejects index 0.
            UInt16 wFileIndex = 1;
            UInt32 dwCount = 0;
            System.IO.FileStream tmpWriter = null;
            foreach (KeyValuePair<Byte, DefendKaiFengConfig> var in m_oMapCfg) {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[var.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;
                

                // Chunks hold bare key/config pairs with no count; each chunk's count goes into
                // the summary instead.
                tmpStream.Marshal(var.Key);
        
                tmpStream.Marshal(var.Value);
        

                oAbstract.m_oMapKey2TableAbstractData[var.Key] = oTableAbstractData;

                dwCount++;
                // Overwritten on every iteration, so it ends as the number of entries in this
                // chunk.
                oAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;

                if (dwCount == dwKeyCountOneFile) {
                    // Chunk names are the real name plus index plus ".bytes", e.g.
                    // "Table.txt1.bytes", which is what the loader gets by replacing ".txt." in
                    // the summary path "Table.txt.bytes".
                    tmpWriter = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    tmpWriter.Write(tmpStream.Data(), 0, (int)tmpStream.Size());
                    tmpWriter.Flush();
                    tmpWriter.Close();

                    tmpStream.Clear();
                    dwCount = 0;
                    wFileIndex++;
                }
            }

            // Writes the last partial chunk; when the final chunk was exactly full the stream is
            // empty here, so no extra file or count entry appears.
            if (tmpStream.Size() > 0) {
                tmpWriter = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                tmpWriter.Write(tmpStream.Data(), 0, (int)tmpStream.Size());
                tmpWriter.Flush();
                tmpWriter.Close();

                tmpStream.Clear();
            }

            // Summary layout, read back by _RealLoadTableAbstract in this order: a compact count
            // and key/line-and-index pairs, then a compact count and chunk-index/entry-count
            // pairs.
            tmpStream.PushBackCompactUint32((UInt32)oAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<Byte, TableAbstractData> var in oAbstract.m_oMapKey2TableAbstractData) {
                tmpStream.Marshal(var.Key);
                tmpStream.Marshal(var.Value);
            }

            tmpStream.PushBackCompactUint32((UInt32)oAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<UInt16, uint> var in oAbstract.m_oMapFileIndex2Count) {
                tmpStream.Marshal(var.Key);
                tmpStream.Marshal(var.Value);
            }

            tmpWriter = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            tmpWriter.Write(tmpStream.Data(), 0, (int)tmpStream.Size());
            tmpWriter.Flush();
            tmpWriter.Close();
        }
        
        return true;
    }

    /// <summary>
    /// Returns a cached config, else loads what is needed: a full load in single-file or tab mode,
    /// or in split mode the summary and then only the chunk holding the key. Returns null when the
    /// key is unknown or any step fails.
    /// </summary>
    public DefendKaiFengConfig GetDefendKaiFengConfig(Byte key) {
        DefendKaiFengConfig pTmp = null;
        if (m_oMapCfg.TryGetValue(key, out pTmp)) {
            if (pTmp != null) {
                return pTmp;
            }
        }
        if (FileCount == 1 || m_bIsTabFile) { // 单文件
            if (!m_bRealLoad && !RealLoad()) {
                return null;
            }
        } else { // 文件分开
            if (!_LoadTableAbstract()) {
                return null;
            }

            TableAbstractData pAbsTmp = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pAbsTmp)) {
                return null;
            }
            // The chunk load's result is not checked; a failed read shows up as null from the
            // lookup below.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)pAbsTmp.m_dwIndex);
        }
        pTmp = null;

        m_oMapCfg.TryGetValue(key, out pTmp);
        return pTmp;
    }

    private DefendKaiFengConfig _GetDefendKaiFengConfig(Byte key) {
        DefendKaiFengConfig pTmp = null;
        if (!m_oMapCfg.TryGetValue(key, out pTmp)) {
            return null;
        }
        return pTmp;
    }
    /// <summary>
    /// Forces a full load and returns the internal map itself, not a copy.
    /// </summary>
    public SortedDictionary<Byte, DefendKaiFengConfig> GetAllDefendKaiFengConfig() {
        if (!m_bRealLoad && !RealLoad()) {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In split mode only the summary is needed, since it fills the key-to-line map. Returns 0 for
    /// an unknown key or a failed load.
    /// </summary>
    public UInt32 GetLineByKey(Byte key) {
        if (FileCount == 1 || m_bIsTabFile) { // 单文件
            if (!m_bRealLoad && !RealLoad()) {
                return 0;
            }
        } else { // 文件分开
            if (!_LoadTableAbstract()) {
                return 0;
            }
        }

        UInt32 dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine)) {
            return 0;
        }
        return dwLine;
    }

    /// <summary>
    /// Counts keys in the line map, so in split mode it reports every key in the summary without
    /// reading any chunk.
    /// </summary>
    public UInt32 GetCount() {
        if (FileCount == 1 || m_bIsTabFile) { // 单文件
            if (!m_bRealLoad && !RealLoad()) {
                return 0;
            }
        } else { // 文件分开
            if (!_LoadTableAbstract()) {
                return 0;
            }
        }
        return (UInt32)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// The key is 0 whenever this returns false.
    /// </summary>
    public bool GetKeyByLine(UInt32 dwLine, out Byte key) {
        key = 0;
        if (FileCount == 1 || m_bIsTabFile) { // 单文件
            if (!m_bRealLoad && !RealLoad()) {
                return false;
            }
        } else { // 文件分开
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
    /// Builds a new map ordered by source line; in split mode RealLoad reads every chunk, and keys
    /// whose config cannot be fetched are left out.
    /// </summary>
    public SortedDictionary<UInt32, DefendKaiFengConfig> GetAllTableCfgSortByLine() {
        if (!m_bRealLoad && !RealLoad()) {
            return null;
        }
        
        SortedDictionary<UInt32, DefendKaiFengConfig> tmpMap = new SortedDictionary<UInt32, DefendKaiFengConfig>();
        foreach (KeyValuePair<UInt32, Byte> var in m_oMapLine2Key) {
            DefendKaiFengConfig pCfg = GetDefendKaiFengConfig(var.Value);
            if (pCfg != null) {
                tmpMap.Add(var.Key, pCfg);
            }
        }
        
        return tmpMap;
    }

    /// <summary>
    /// Reports only full loads; lazily read chunks do not count.
    /// </summary>
    public bool HasRealLoad {
        get {
            return m_bRealLoad;
        }
    }

    public string GetFileName() {
        return m_strFileName;
    }

    /// <summary>
    /// Null until a load succeeds.
    /// </summary>
    public string GetRealFileName() {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one chunk into the config map once. Index 0, a missing summary or a failed read return
    /// false, and a chunk listed with zero entries is marked loaded without reading a file.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex) {
        if (wFileIndex == 0) {
            return false;
        }

        if (m_oTableAbstract == null) {
            return false;
        }

        bool bIsLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bIsLoaded)) {
            if (bIsLoaded) {
                return true;
            }
        }

        UInt32 dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0) {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("DefendKaiFengTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream tmpStream = new COctetsStream();

        // Inserts the index after ".txt", e.g. "Table.txt.bytes" with index 2 gives
        // "Table.txt2.bytes"; a path without ".txt." is left unchanged.
        string strFile = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFile, tmpStream)) {
            OBBENOR.CLogProcessor.Instance().LOG_INF("DefendKaiFengTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try {
            for (UInt32 i = 0; i < dwCount; i++) {
                Byte btKey = 0;
                DefendKaiFengConfig oData = new DefendKaiFengConfig();

            
                tmpStream.UnMarshal(ref btKey);
            
                tmpStream.UnMarshal(oData);
            

                // Add throws on a duplicate key, which the catch below turns into a failed load.
                m_oMapCfg.Add(btKey, oData);
            }
        } catch (Exception ) {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Parses the summary file once per instance and only in binary split mode; for a single file
    /// or a tab table it returns false, so _LoadTableAbstract fails too.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath) {
        if (m_oTableAbstract != null) {
            return true;
        }

        if (FileCount == 1) {
            return false;
        }

        if (m_bIsTabFile) {
            return false;
        }

        if (strFilePath == string.Empty) {
            return false;
        }

        // Built in a local and published only after the whole file parses, so a failed parse
        // leaves the table without a summary.
        DefendKaiFengTableAbstract oAbstract = new DefendKaiFengTableAbstract();

        OBBENOR.CLogProcessor.Instance().LOG_INF("DefendKaiFengTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream tmpStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, tmpStream)) {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try {
            UInt32 dwCount = 0;

            tmpStream.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; i++) {
                Byte btKey = 0;
                TableAbstractData oData = new TableAbstractData();

                tmpStream.UnMarshal(ref btKey);
                tmpStream.UnMarshal(oData);

                oAbstract.m_oMapKey2TableAbstractData.Add(btKey, oData);
            }

            tmpStream.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; i++) {
                ushort wFileIndex = 0;
                UInt32 dwCountTmp = 0;

                tmpStream.UnMarshal(ref wFileIndex);
                tmpStream.UnMarshal(ref dwCountTmp);

                oAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwCountTmp);
                oAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        } catch (Exception ) {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DefendKaiFengTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = oAbstract;

        // Fills the line maps from the summary so line and count queries work before any chunk is
        // read.
        foreach (KeyValuePair<Byte, TableAbstractData> var in m_oTableAbstract.m_oMapKey2TableAbstractData) {
            m_oMapKey2Line[var.Key] = var.Value.m_dwLine;
            m_oMapLine2Key[var.Value.m_dwLine] = var.Key;
        }

        return true;
    }

    /// <summary>
    /// Null outside binary split mode or before the summary loads.
    /// </summary>
    public DefendKaiFengTableAbstract TableAbstract {
        get {
            return m_oTableAbstract;
        }
    }
#endregion
#region Table Operate
/// <summary>
/// Performs no checks and always reports success.
/// </summary>
public bool Check() {
    
    return true;
}

/// <summary>
/// Empty hook; does nothing.
/// </summary>
public void InitUserData() {

}
#endregion
}
