/*
 * Keeps a table of DianJinLevel entries keyed by the DianJinLevel column, loaded on demand from a
 * tab text file or from binary octets written by CreateOctetsFile. Load stores the reader, file
 * name and format and must run before any getter; each getter then loads what it needs, trying the
 * given name first and then a suffixed variant. With FileCount above one, binary data is split
 * into numbered part files plus an index file read into m_oTableAbstract, so a single key can be
 * fetched by loading only its part. m_oMapCfg, the key/line maps and m_bRealLoad are shared by
 * every path.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using OBBENOR;

public class DianJinLevelTable
{
    private CTableMgr m_oTableMgr;

    private string m_strFileName;
    private string m_strRealFileName;
    private bool m_bRealLoad;
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;

    /// <summary>
    /// Shared by every instance; 1 means one binary file holds all three maps, while larger values
    /// switch binary reading and writing to the split part layout.
    /// </summary>
    public static uint FileCount = 1;
    /// <summary>
    /// Stays null except in split binary mode, after the index file has been read.
    /// </summary>
    private DianJinLevelTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Reads the split index file with the same two-name fallback as RealLoad, and records
    /// whichever name worked in m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // Skips the read only when both the index and the resolved name are already known.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = string.Empty;
        // Builds the suffixed name before the extension and treats a trailing "bytes" as part of a
        // double extension: with suffix "en", "Foo.txt.bytes" becomes "Foo_en.txt.bytes",
        // "Foo.txt" becomes "Foo_en.txt", and "Foo" becomes "Foo_en".
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                    nIndex = nIndex2;
            }
            strFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads the full table, trying the configured name and then the suffixed one;
    /// m_strRealFileName is set only on success, so it stays null if both names fail.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = string.Empty;
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                    nIndex = nIndex2;
            }
            strFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    public bool _RealLoad(string strFileName)
    {
        // Once a load has succeeded, later calls return true whatever name is passed.
        if (m_bRealLoad == true)
            return true;
        if (strFileName == string.Empty)
            return false;

        // Only the config map and the part loaded flags are cleared; the key/line maps keep any
        // entries from an earlier attempt and are overwritten per key.
        m_oMapCfg.Clear();
        // Clearing the part flags makes every part be read again into the cleared config map.
        if (m_oTableAbstract != null)
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        CLogProcessor.Instance().LOG_INF("DianJinLevelTable::Load, Begin Load file '{0}'", strFileName);

        if (m_bIsTabFile == false)
        {
            // In single binary file mode the three maps are unmarshalled in the same order
            // CreateOctetsFile marshals them, and any exception becomes false.
            if (FileCount == 1)
            {
                COctetsStream oStream = new COctetsStream();
                if (m_pFileReader.ReadOctetsFile(strFileName, oStream) == false)
                {
                    CLogProcessor.Instance().LOG_INF("DianJinLevelTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    oStream.UnMarshal(m_oMapKey2Line);
                    oStream.UnMarshal(m_oMapLine2Key);
                    oStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // In split mode strFileName names the index file, and every part it lists is then
                // read. The first part that fails aborts with false and leaves the parts read so
                // far in m_oMapCfg.
                if (_RealLoadTableAbstract(strFileName) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (KeyValuePair<ushort, uint> oPair in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (_ReadLoadByFileIndex(strFileName, oPair.Key) == false)
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, oPair.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        // Text mode reads the whole file at once; null or empty content counts as failure.
        string content = m_pFileReader.ReadFile(strFileName);
        if (content == null || content.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("DianJinLevelTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        if (oTxtTabFile.LoadContent(content) == false)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        // Holds the previous row's key so that rows without a new key can be attached to it.
        uint dwLastKey = 0;
        for (int i = 0; i < oTxtTabFile.GetRowCount(); i++)
        {
            string strDianJinLevel;
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "DianJinLevel", string.Empty, out strDianJinLevel);
            uint uDianJinLevelKey = 0;
            oTxtTabFile.GetUInt32(i, "DianJinLevel", 0, out uDianJinLevelKey);
            // An empty key in the first row means the table has no data, so it is marked loaded
            // and succeeds with no entries.
            if (strDianJinLevel == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("DianJinLevelTable::Load, Column name 'DianJinLevel' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }
            DianJinLevel oCfg = null;
            // && binds tighter than ||, so a new entry starts on row 0 or on a row whose key is
            // non-empty and differs from the previous row's. An empty key, or one equal to the
            // previous row's, falls to the else branch and reuses dwLastKey. A key that appears
            // again on a non-adjacent row is logged and fails the load.
            if (strDianJinLevel != string.Empty && dwLastKey != uDianJinLevelKey || i == 0)
            {
                if (_GetDianJinLevel(uDianJinLevelKey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, uDianJinLevelKey);
                    return false;
                }
                oCfg = new DianJinLevel();
                oCfg.m_dwDianJinLevel = uDianJinLevelKey;
                oTxtTabFile.GetUInt32(i, "DianJinExp", 0, out oCfg.m_dwDianJinExp);
                oTxtTabFile.GetUInt32(i, "RewardGold", 0, out oCfg.m_dwRewardGold);
                oTxtTabFile.GetUInt32(i, "RewardTiLi", 0, out oCfg.m_dwRewardTiLi);

                m_oMapCfg[oCfg.m_dwDianJinLevel] = oCfg;
                m_oMapKey2Line[oCfg.m_dwDianJinLevel] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = oCfg.m_dwDianJinLevel;
            }
            else
                uDianJinLevelKey = dwLastKey;

            // Fetches the entry for the current or carried key, which exists because row 0 either
            // creates one or has already returned.
            oCfg = _GetDianJinLevel(uDianJinLevelKey);
            dwLastKey = oCfg.m_dwDianJinLevel;

        }

        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// Stores the table settings; with bRealLoad false nothing is read, and the first getter loads
    /// lazily. bIsTabFile chooses text parsing over binary octets.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad == true)
            return RealLoad();
        return true;
    }

    /// <summary>
    /// Index of the split binary layout, keyed by part number from 1: a loaded flag and an entry
    /// count per part, and for each key its source line and part number.
    /// </summary>
    public class DianJinLevelTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }

    /// <summary>
    /// Converts a table loaded from tab text into binary files named after m_strRealFileName. It
    /// returns false for tables read from binary or when the text load fails.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (m_bIsTabFile == false)
            return false;

        if (m_bRealLoad == false && RealLoad() == false)
            return false;

        // With the single-file layout, "Foo.txt" is written out as "Foo.txt.bytes".
        if (FileCount == 1)
        {
            COctetsStream oStream = new COctetsStream();
            oStream.Marshal(m_oMapKey2Line);
            oStream.Marshal(m_oMapLine2Key);
            oStream.Marshal(m_oMapCfg);

            // Create truncates any existing file, so no old bytes remain past the new data.
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oStream.Data(), 0, (int)oStream.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            DianJinLevelTableAbstract oTableAbstract = new DianJinLevelTableAbstract();

            uint dwFilePartSize;
            // Part size is the ceiling of entries over FileCount: 10 entries with FileCount 3 give
            // a size of 4, so parts 1 to 3 hold 4, 4 and 2 entries.
            if (m_oMapCfg.Count % FileCount == 0)
                dwFilePartSize = (uint)m_oMapCfg.Count / FileCount;
            else
                dwFilePartSize = (uint)m_oMapCfg.Count / FileCount + 1;

            COctetsStream oStream = new COctetsStream();
            ushort wFileCount = 1;
            uint dwProcessCount = 0;

            FileStream fs = null;
            foreach (KeyValuePair<uint, DianJinLevel> oPair in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                // After a text load every key in m_oMapCfg also has a line, since both maps are
                // filled together.
                oTableAbstractData.m_dwLine = m_oMapKey2Line[oPair.Key];
                oTableAbstractData.m_dwIndex = wFileCount;
                oStream.Marshal(oPair.Key);
                oStream.Marshal(oPair.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[oPair.Key] = oTableAbstractData;

                ++dwProcessCount;
                // Rewritten after each entry, so it ends as the number of entries in that part.
                oTableAbstract.m_oMapFileIndex2Count[wFileCount] = dwProcessCount;

                // A full part is written as m_strRealFileName plus the part number, such as
                // "Foo.txt2.bytes", and then the stream and counter restart.
                if (dwProcessCount == dwFilePartSize)
                {
                    fs = new FileStream(m_strRealFileName + wFileCount.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(oStream.Data(), 0, (int)oStream.Size());
                    fs.Flush();
                    fs.Close();

                    oStream.Clear();
                    dwProcessCount = 0;
                    ++wFileCount;
                }
            }
            // Writes the last, shorter part. When the count divides evenly the stream is empty
            // here, so nothing is written. With zero entries the part size is 0, no part file is
            // written and the index holds empty counts.
            if (oStream.Size() > 0)
            {
                fs = new FileStream(m_strRealFileName + wFileCount.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(oStream.Data(), 0, (int)oStream.Size());
                fs.Flush();
                fs.Close();

                oStream.Clear();
            }

            // The index file holds a compact count followed by key/abstract pairs, then a compact
            // count followed by part/count pairs, in the order _RealLoadTableAbstract reads them.
            oStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<uint, TableAbstractData> oPair in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oStream.Marshal(oPair.Key);
                oStream.Marshal(oPair.Value);
            }

            oStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> oPair in oTableAbstract.m_oMapFileIndex2Count)
            {
                oStream.Marshal(oPair.Key);
                oStream.Marshal(oPair.Value);
            }

            // The index takes the unnumbered name, the same name a later binary load is given.
            fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oStream.Data(), 0, (int)oStream.Size());
            fs.Flush();
            fs.Close();
        }
        return true;
    }

    /// <summary>
    /// Returns a cached entry first. Otherwise it loads the whole table, or in split binary mode it
    /// finds the key's part in the index and reads only that part. Unknown keys and failed loads
    /// give null.
    /// </summary>
    public DianJinLevel GetDianJinLevel(uint key)
    {
        DianJinLevel pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
            return pCfg;

        if (DianJinLevelTable.FileCount == 1 || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return null;
        }
        else
        {
            if (_LoadTableAbstract() == false)
                return null;
            TableAbstractData oTableAbstractData = null;
            if (m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData) == false)
                return null;

            // The result is not checked; if the part fails to load, the key stays absent and the
            // lookup below returns null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }

        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    /// <summary>
    /// Plain lookup used while parsing; unlike GetDianJinLevel it never starts a load.
    /// </summary>
    private DianJinLevel _GetDianJinLevel(uint key)
    {
        DianJinLevel pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) == false)
            return null;

        return pCfg;
    }

    /// <summary>
    /// Hands back m_oMapCfg itself, so changes made by callers change the table. In split mode
    /// RealLoad reads every part first.
    /// </summary>
    public SortedDictionary<uint, DianJinLevel> GetAllDianJinLevel()
    {
        if (m_bRealLoad == false && RealLoad() == false)
            return null;
        return m_oMapCfg;
    }

    /// <summary>
    /// In split mode the line comes from the index, which filled m_oMapKey2Line, so no part file is
    /// read. Unknown keys and load failures both give 0.
    /// </summary>
    public uint GetLineByKey(uint key)
    {
        if (DianJinLevelTable.FileCount == 1 || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return 0;
        }
        else
        {
            if (_LoadTableAbstract() == false)
                return 0;
        }

        uint dwLine = 0;
        if (m_oMapKey2Line.TryGetValue(key, out dwLine) == false)
            return 0;

        return dwLine;
    }

    /// <summary>
    /// Counts the key/line entries, which in split mode equal the index's key count without loading
    /// any part.
    /// </summary>
    public uint GetCount()
    {
        if (DianJinLevelTable.FileCount == 1 || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return 0;
        }
        else
        {
            if (_LoadTableAbstract() == false)
                return 0;
        }

        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// key is 0 whenever false is returned.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0;

        if (DianJinLevelTable.FileCount == 1 || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false && RealLoad() == false)
                return false;
        }
        else
        {
            if (_LoadTableAbstract() == false)
                return false;
        }

        if (m_oMapLine2Key.TryGetValue(dwLine, out key) == false)
            return false;

        return true;
    }


    /// <summary>
    /// Maps each key to its source line, with the inverse map below it. They are filled by text
    /// parsing, by the single binary file or by the split index.
    /// </summary>
    SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Loaded entries by key; in split mode this map grows as parts are read.
    /// </summary>
    SortedDictionary<uint, DianJinLevel> m_oMapCfg = new SortedDictionary<uint, DianJinLevel>();

    /// <summary>
    /// Builds a map keyed by line number, so entries come back in file order; keys whose entry
    /// can't be fetched are left out.
    /// </summary>
    public SortedDictionary<uint, DianJinLevel> GetAllTableCfgSortByLine()
    {
        if (m_bRealLoad == false && RealLoad() == false)
            return null;

        SortedDictionary<uint, DianJinLevel> oRetMapLine2Cfg = new SortedDictionary<uint, DianJinLevel>();
        foreach (KeyValuePair<uint, uint> oPair in m_oMapLine2Key)
        {
            DianJinLevel pCfg = GetDianJinLevel(oPair.Value);
            if (pCfg != null)
                oRetMapLine2Cfg.Add(oPair.Key, pCfg);
        }
        return oRetMapLine2Cfg;
    }

    /// <summary>
    /// True only after a full load through _RealLoad; reading a single part per key in split mode
    /// leaves it false.
    /// </summary>
    public bool HasRealLoad { get { return m_bRealLoad; } }

    public string GetFileName()
    {
        return m_strFileName;
    }
    /// <summary>
    /// Null until a load or an index read has succeeded.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }


    /// <summary>
    /// Reads one numbered part into m_oMapCfg and marks it loaded, so later calls for that part
    /// return at once. Index 0 is rejected because parts are numbered from 1.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (wFileIndex == 0)
            return false;
        if (m_oTableAbstract == null)
            return false;

        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded == true)
            return true;

        uint dwCount = 0;
        // An index missing from the count map leaves dwCount at 0, and that part is marked loaded
        // without reading any file.
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("DianJinLevelTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oStream = new COctetsStream();
        // Builds the part file name by inserting the index after ".txt": "Foo.txt.bytes" with
        // index 2 becomes "Foo.txt2.bytes", which matches what CreateOctetsFile writes. A path
        // without ".txt." is left unchanged.
        string _strFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (m_pFileReader.ReadOctetsFile(_strFilePath, oStream) == false)
        {
            CLogProcessor.Instance().LOG_INF("DianJinLevelTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {

            for (uint i = 0; i < dwCount; ++i)
            {
                uint uDianJinLevelKey = 0;
                DianJinLevel oCfg = new DianJinLevel();

                oStream.UnMarshal(ref uDianJinLevelKey);
                oStream.UnMarshal(oCfg);

                // Add throws on a key that is already present; the catch turns that into false,
                // and the part is not marked loaded.
                m_oMapCfg.Add(uDianJinLevelKey, oCfg);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Parses the split index file once; it returns false in single-file mode, in text mode and for
    /// an empty path.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // An index read earlier is reused whatever path is given.
        if (m_oTableAbstract != null)
            return true;
        if (DianJinLevelTable.FileCount == 1)
            return false;
        if (m_bIsTabFile == true)
            return false;
        if (strFilePath == string.Empty)
            return false;

        DianJinLevelTableAbstract oTableAbstract = new DianJinLevelTableAbstract();

        CLogProcessor.Instance().LOG_INF("DianJinLevelTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oStream = new COctetsStream();
        if (m_pFileReader.ReadOctetsFile(strFilePath, oStream) == false)
        {
            CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwCount = 0;

            oStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                uint key = 0;
                TableAbstractData oData = new TableAbstractData();

                oStream.UnMarshal(ref key);
                oStream.UnMarshal(oData);

                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oData);
            }

            oStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort wFileIndex = 0;
                uint dwCountByFile = 0;

                oStream.UnMarshal(ref wFileIndex);
                oStream.UnMarshal(ref dwCountByFile);

                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwCountByFile);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("DianJinLevelTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after the whole file has parsed, so a failed parse leaves m_oTableAbstract
        // null and a later call tries again.
        m_oTableAbstract = oTableAbstract;

        // Copying the lines into the shared maps lets GetLineByKey, GetCount and GetKeyByLine
        // answer without loading any part.
        foreach (KeyValuePair<uint, TableAbstractData> oPair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[oPair.Key] = oPair.Value.m_dwLine;
            m_oMapLine2Key[oPair.Value.m_dwLine] = oPair.Key;
        }

        return true;
    }

    public DianJinLevelTableAbstract TableAbstract { get { return m_oTableAbstract; } }

    /// <summary>
    /// Returns true and performs no checks.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
        
    }
}
