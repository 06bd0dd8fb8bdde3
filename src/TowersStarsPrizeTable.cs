/*
 * Loads the box-level prize table, keyed by BoxLevel, from a tab-separated text file or from
 * binary files, and can write the binary form from the text form. Load records the source and can
 * load at once, and each getter otherwise triggers loading on first use. Three maps are shared
 * state: key to line, line to key, and key to record. In split-binary mode (FileCount above 1), an
 * abstract file is read first to fill the line maps. Record parts are then read one file index at
 * a time, only when a key in that part is requested.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class TowersStarsPrizeTable
{
    /// <summary>
    /// Source of the file-name suffix used for the fallback name. Set by Load, which must run
    /// before any loading call.
    /// </summary>
    private CTableMgr m_oTableMgr = null;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded: either m_strFileName or its suffixed variant.
    /// CreateOctetsFile builds its output names from it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds, so that later _RealLoad calls return early without rereading.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
    /// <summary>
    /// Reader used for all input; output in CreateOctetsFile goes straight to FileStream instead.
    /// </summary>
    private IFileReader m_pFileReader = null;
    private TowersStarsPrizeTableAbstract m_oTableAbstract = null;
    private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
    private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
    /// <summary>
    /// Record cache. In split mode it fills part by part, so a missing key may just mean its part
    /// is not read yet.
    /// </summary>
    private SortedDictionary<ushort, TowersStarsPrizeCfg> m_oMapCfg = new SortedDictionary<ushort, TowersStarsPrizeCfg>();

    /// <summary>
    /// Index read from the split-binary abstract file, recording which part file holds each key and
    /// how many records each part has.
    /// </summary>
    public class TowersStarsPrizeTableAbstract
    {
        /// <summary>
        /// Per part index, whether its records are already in m_oMapCfg. _RealLoad clears this when
        /// it starts a full reload.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        /// <summary>
        /// Per key, its source line (m_dwLine) and the part file index that holds it (m_dwIndex,
        /// starting at 1).
        /// </summary>
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }

    /// <summary>
    /// Static, so it is shared by every instance. Both the writer and the readers choose
    /// single-file or split layout from it, so it must match between writing and reading.
    /// </summary>
    public static UInt32 FileCount = 1;

    /// <summary>
    /// Returns at once if the abstract is loaded and a real name is known. Otherwise it tries
    /// m_strFileName, then the suffixed name built the same way as in RealLoad, and keeps whichever
    /// worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // Both conditions are needed: the abstract can be present while the real name is still
        // unset, and that case falls through to be named.
        if (m_oTableAbstract != null && !string.IsNullOrEmpty(m_strRealFileName))
            return true;

        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string strRealFileName = string.Empty;
            int iIndex = m_strFileName.LastIndexOf('.');
            if (iIndex >= 0)
            {
                if (m_strFileName.Substring(iIndex + 1) == "bytes")
                {
                    int iIndex2 = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
                    if (iIndex2 >= 0)
                        iIndex = iIndex2;
                }
                strRealFileName = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
            }
            else
            {
                strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (_RealLoadTableAbstract(strRealFileName))
            {
                m_strRealFileName = strRealFileName;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Tries the configured name first. If that fails, it inserts "_" plus the manager suffix
    /// before the extension. Example: "a.txt.bytes" becomes "a_S.txt.bytes", "a.txt" becomes
    /// "a_S.txt", and a name with no dot just gets "_S" appended.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string strRealFileName = string.Empty;
            int iIndex = m_strFileName.LastIndexOf('.');
            if (iIndex >= 0)
            {
                // A trailing "bytes" extension makes the cut move back to the dot before it, so
                // the suffix lands ahead of the inner extension as well.
                if (m_strFileName.Substring(iIndex + 1) == "bytes")
                {
                    int iIndex2 = m_strFileName.Substring(0, iIndex).LastIndexOf('.');
                    if (iIndex2 >= 0)
                        iIndex = iIndex2;
                }
                strRealFileName = m_strFileName.Substring(0, iIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iIndex);
            }
            else
            {
                strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (_RealLoad(strRealFileName))
            {
                m_strRealFileName = strRealFileName;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Performs the whole load from one name. After success it is a no-op until the object is
    /// recreated.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == string.Empty)
            return false;

        // The record cache and the per-part loaded flags are reset so that a partly read earlier
        // state is not mixed in.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        CLogProcessor.Instance().LOG_INF("TowersStarsPrizeTable::Load, Begin Load file '{0}'", strFileName);

        if (m_bIsTabFile)
        {
            string strFileData = m_pFileReader.ReadFile(strFileName);
            if (strFileData == null || strFileData.Equals(string.Empty))
            {
                CLogProcessor.Instance().LOG_INF("TowersStarsPrizeTable::Load, Load file '{0}' fail", strFileName);
                return false;
            }

            TxtTabFile oTxtTabFile = new TxtTabFile(false);
            if (false == oTxtTabFile.LoadContent(strFileData))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // Holds the BoxLevel of the previous record. A later row with an empty or repeated
            // BoxLevel is treated as belonging to that record and adds no new entry.
            ushort key = 0; //Key of last row
            //Start Load
            for (int iRow = 0; iRow < oTxtTabFile.GetRowCount(); iRow++)
            {
                //Judge whether it's a group
                string strBoxLevelNoEmpty;
                oTxtTabFile.GetUtf16StringWithoutEmpty(iRow, "BoxLevel", string.Empty, out strBoxLevelNoEmpty);
                ushort wBoxLevel = 0;
                oTxtTabFile.GetUInt16(iRow, "BoxLevel", 0, out wBoxLevel);
                // An empty BoxLevel on the first row counts as an empty table. It is marked loaded
                // and reported as success.
                if (strBoxLevelNoEmpty == string.Empty && iRow == 0)
                {
                    CLogProcessor.Instance().LOG_INF("TowersStarsPrizeTable::Load, Column name 'BoxLevel' is empty in Row {0}!", iRow + 3);
                    m_bRealLoad = true;
                    return true;
                }
                TowersStarsPrizeCfg oCfg = null;
                // A new record starts on row 0 even when BoxLevel reads 0 and equals the initial
                // key, or on any row whose BoxLevel is non-empty and differs from the previous
                // record.
                if ((strBoxLevelNoEmpty != string.Empty && key != wBoxLevel) || iRow == 0)
                {
                    // A key that was already used by an earlier, non-adjacent row fails the whole
                    // load. Adjacent repeats never reach here.
                    TowersStarsPrizeCfg oCfgTemp = _GetTowersStarsPrizeCfg(wBoxLevel);
                    if (oCfgTemp != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::Load, Error in line {0}, Key '{1}' already exists!", iRow + 3, wBoxLevel);
                        return false;
                    }
                    oCfg = new TowersStarsPrizeCfg();
                    {
                        oCfg.m_wBoxLevel = wBoxLevel;
                        oTxtTabFile.GetUInt32(iRow, "StarsCount", 0, out oCfg.m_dwStarsCount);
                        oTxtTabFile.GetUInt16(iRow, "DropID", 0, out oCfg.m_wDropID);
                    }
                    m_oMapCfg[oCfg.m_wBoxLevel] = oCfg;
                    //MapKey->Line
                    m_oMapKey2Line[oCfg.m_wBoxLevel] = (uint)(iRow + 3);
                    //Line->MapKey
                    m_oMapLine2Key[(uint)(iRow + 3)] = oCfg.m_wBoxLevel;
                }
                else
                {
                    // Continuation row: it reuses the previous key so that key stays unchanged for
                    // the next row.
                    wBoxLevel = key;
                }

                oCfg = _GetTowersStarsPrizeCfg(wBoxLevel);

                key = oCfg.m_wBoxLevel;
            }
        }
        else
        {
            // The single-file binary holds the three maps in the same order CreateOctetsFile
            // writes them, so both sides must change together.
            if (FileCount == 1)
            {
                COctetsStream oOctetsStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream))
                {
                    CLogProcessor.Instance().LOG_INF("TowersStarsPrizeTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    oOctetsStream.UnMarshal(m_oMapKey2Line);
                    oOctetsStream.UnMarshal(m_oMapLine2Key);
                    oOctetsStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split mode: the abstract gives the part indices, and every part is then read, so
                // the record cache ends up complete.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (KeyValuePair<ushort, uint> it in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, it.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, it.Key);
                        return false;
                    }
                }
            }
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only records the sources. Without bRealLoad nothing is read until a getter needs data.
    /// bIsTabFile selects text parsing over binary reading.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
            return RealLoad();

        return true;
    }

    /// <summary>
    /// Writes binary files from a text-loaded table, loading it first if needed. With a binary
    /// source it returns false and writes nothing.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
            return false;

        if (!m_bRealLoad)
            if (!RealLoad())
                return false;

        if (FileCount == 1) {
            COctetsStream oOctetsStream = new COctetsStream();
            oOctetsStream.Marshal(m_oMapKey2Line);
            oOctetsStream.Marshal(m_oMapLine2Key);
            oOctetsStream.Marshal(m_oMapCfg);
            // Single-file output is the real name plus ".bytes". Example: "a.txt" becomes
            // "a.txt.bytes".
            FileStream stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            stream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            stream.Flush();
            stream.Close();
        } else {
            TowersStarsPrizeTableAbstract oTableAbstract = new TowersStarsPrizeTableAbstract();

            // Records per part is the ceiling of count divided by FileCount. Example: 10 records
            // and FileCount 3 give 4, so parts 1 and 2 hold 4 and part 3 holds 2.
            uint dwEveryFileCount = 0;
            if ((m_oMapCfg.Count % FileCount) == 0)
                dwEveryFileCount = (uint)m_oMapCfg.Count / FileCount;
            else
                dwEveryFileCount = (uint)m_oMapCfg.Count / FileCount + 1;

            COctetsStream oOctetsStream = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwCurrFileObjCount = 0;
            FileStream stream = null;

            foreach (KeyValuePair<ushort, TowersStarsPrizeCfg> it in m_oMapCfg) {
                TableAbstractData taData = new TableAbstractData();
                // Each key's abstract entry records its source line and the part index it is
                // written into. Indices start at 1, because _ReadLoadByFileIndex rejects 0.
                taData.m_dwLine = m_oMapKey2Line[it.Key];
                taData.m_dwIndex = wFileIndex;
                oOctetsStream.Marshal(it.Key);
                oOctetsStream.Marshal(it.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[it.Key] = taData;

                //Is file full
                dwCurrFileObjCount++;
                // Overwritten on every record, so after the loop each part index holds its final
                // record count.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCurrFileObjCount;
                if (dwCurrFileObjCount == dwEveryFileCount) {
                    // Part files are the real name plus the index plus ".bytes", for example
                    // "a.txt2.bytes". The buffer is then cleared for the next part.
                    stream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    stream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                    stream.Flush();
                    stream.Close();
                    oOctetsStream.Clear();
                    dwCurrFileObjCount = 0; //Reset
                    wFileIndex++;
                }
            }
            //最后文件
            if (oOctetsStream.Size() > 0) {
                stream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                stream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                stream.Flush();
                stream.Close();
                oOctetsStream.Clear();
            }

            //Marshal Table Abstract File
            oOctetsStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<ushort, TableAbstractData> it in oTableAbstract.m_oMapKey2TableAbstractData) {
                oOctetsStream.Marshal(it.Key);
                oOctetsStream.Marshal(it.Value);
            }

            oOctetsStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> it in oTableAbstract.m_oMapFileIndex2Count) {
                oOctetsStream.Marshal(it.Key);
                oOctetsStream.Marshal(it.Value);
            }

            // The abstract file takes the single-file name, real name plus ".bytes", so readers
            // open it under the same name as in single-file mode.
            stream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            stream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            stream.Flush();
            stream.Close();
        }

        return true;
    }

    /// <summary>
    /// Tries the cache first. On a miss, single-file or text mode loads everything, while split
    /// mode reads only the part that holds the key.
    /// </summary>
    public TowersStarsPrizeCfg GetTowersStarsPrizeCfg(ushort key)
    {
        //Get From Cache
        TowersStarsPrizeCfg oCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCfg))
        {
            if (oCfg != null)
                return oCfg;
        }

        if (FileCount == 1 || m_bIsTabFile) 
        {
            //Read all At first
            if (!m_bRealLoad)
                if (!RealLoad())
                    return null;
        } 
        else 
        {
            if (!_LoadTableAbstract())
                return null;

            TableAbstractData taData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out taData))
                return null;

            // The result of the part read is not checked; if the read failed, the final lookup
            // below simply returns null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)taData.m_dwIndex);
        }

        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    /// <summary>
    /// Plain cache lookup with no loading. Used while parsing to detect duplicate keys and to fetch
    /// the record just added.
    /// </summary>
    private TowersStarsPrizeCfg _GetTowersStarsPrizeCfg(ushort key)
    {
        TowersStarsPrizeCfg oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
        {
            return null;
        }
        return oCfg;
    }

    /// <summary>
    /// Forces a full load and returns the live map itself, so callers that change it change the
    /// table.
    /// </summary>
    public SortedDictionary<ushort, TowersStarsPrizeCfg> GetAllTowersStarsPrizeCfg()
    {
        if (!m_bRealLoad)
            if (!RealLoad())
                return null;

        return m_oMapCfg;
    }

    /// <summary>
    /// In split mode only the abstract is needed, since it fills the line maps. A key not found, or
    /// a failed load, both give 0.
    /// </summary>
    public uint GetLineByKey(ushort key)
    {
        if (FileCount == 1 || m_bIsTabFile) 
        {
            //Read all At first
            if (!m_bRealLoad)
                if (!RealLoad())
                    return 0;
        }
        else 
        {
            if (!_LoadTableAbstract())
                return 0;
        }

        uint dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }
        return dwLine;
    }

    /// <summary>
    /// Counts keys from the line map. In split mode this is correct before any part is read.
    /// </summary>
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile) 
        {
            //Read all At first
            if (!m_bRealLoad)
                if (!RealLoad())
                    return 0;
        }
        else 
        {
            if (!_LoadTableAbstract())
                return 0;
        }

        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// key is set to 0 first, so it is defined on every false return.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        key = 0;

        if (FileCount == 1 || m_bIsTabFile) 
        {
            //Read all At first
            if (!m_bRealLoad)
                if (!RealLoad())
                    return false;
        }
        else 
        {
            if (!_LoadTableAbstract())
                return false;
        }

        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns records in line order, which is source row order. Keys whose record is not found are
    /// skipped.
    /// </summary>
    public SortedDictionary<uint, TowersStarsPrizeCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
            if (!RealLoad())
                return null;

        SortedDictionary<uint, TowersStarsPrizeCfg> oCfgMap = new SortedDictionary<uint, TowersStarsPrizeCfg>();
        foreach (var kvp in m_oMapLine2Key)
        {
            TowersStarsPrizeCfg oCfg = GetTowersStarsPrizeCfg(kvp.Value);
            if (oCfg != null)
                oCfgMap.Add(kvp.Key, oCfg);
        }
        return oCfgMap;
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
    /// Reads one part into the record cache. Index 0 is invalid, and it needs the abstract to be
    /// loaded already.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (wFileIndex == 0)
            return false;
        if (m_oTableAbstract == null)
            return false;

        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
                return true;
        }


        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A part with no recorded count is marked loaded without touching disk.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("TowersStarsPrizeTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        //Load File
        COctetsStream oOctetsStream = new COctetsStream();
        // Builds the part path by inserting the index after ".txt". Example: index 2 turns
        // "a.txt.bytes" into "a.txt2.bytes", matching the names CreateOctetsFile writes. A path
        // without ".txt." is left unchanged.
        string strRealFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strRealFilePath, oOctetsStream))
        {
            CLogProcessor.Instance().LOG_INF("TowersStarsPrizeTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort wKey = 0;
                TowersStarsPrizeCfg oObj = new TowersStarsPrizeCfg();
                oOctetsStream.UnMarshal(ref wKey);
                oOctetsStream.UnMarshal(oObj);
                // Add throws on a key already in the cache. That exception is caught below and the
                // part is reported as failed.
                m_oMapCfg.Add(wKey, oObj);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // The part is marked loaded only after all of its records were read.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Returns true if the abstract is already present. It returns false in single-file or text
    /// mode, where no abstract exists.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
            return true;

        if (FileCount == 1 || m_bIsTabFile) {
            return false;
        }

        if (strFilePath == string.Empty)
            return false;

        // The abstract is built in a temporary object and assigned only after it is fully read, so
        // a failed read leaves m_oTableAbstract null.
        TowersStarsPrizeTableAbstract oTemp = new TowersStarsPrizeTableAbstract();
        CLogProcessor.Instance().LOG_INF("TowersStarsPrizeTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oOctetsStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream))
        {
            CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwKeyMap2Size = 0;
            uint dwTempSize = 0;
            oOctetsStream.PopFrontCompactUint32(ref dwKeyMap2Size);
            for (uint i = 0; i < dwKeyMap2Size; ++i)
            {
                ushort wKey = 0;
                TableAbstractData taValue = new TableAbstractData();
                oOctetsStream.UnMarshal(ref wKey);
                oOctetsStream.UnMarshal(taValue);
                oTemp.m_oMapKey2TableAbstractData.Add(wKey, taValue);
            }

            oOctetsStream.PopFrontCompactUint32(ref dwTempSize);
            for (uint i = 0; i < dwTempSize; ++i)
            {
                ushort wKey = 0;
                uint dwValue = 0;
                oOctetsStream.UnMarshal(ref wKey);
                oOctetsStream.UnMarshal(ref dwValue);
                oTemp.m_oMapFileIndex2Count.Add(wKey, dwValue);
                // Every part listed starts as not loaded. Parts are then read on demand by
                // _ReadLoadByFileIndex.
                oTemp.m_oMapFileIndex2Loaded.Add(wKey, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TowersStarsPrizeTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        m_oTableAbstract = oTemp;

        //Init Line<->Key Map
        foreach (KeyValuePair<ushort, TableAbstractData> it in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[it.Key] = it.Value.m_dwLine;
            m_oMapLine2Key[it.Value.m_dwLine] = it.Key;
        }

        return true;
    }

    public TowersStarsPrizeTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Performs no validation and always returns true.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    /// <summary>
    /// Has no body; no per-user data is set up here.
    /// </summary>
    public void InitUserData()
    {
    }
}
