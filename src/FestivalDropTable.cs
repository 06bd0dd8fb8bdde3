/*
 * Loads a festival drop configuration table keyed by a ushort ID, either by parsing a
 * tab-separated text file or by unmarshalling binary .bytes data, and can write the parsed table
 * back out as binary. Load only stores the reader, the file name and the mode. The actual read
 * happens in RealLoad or lazily in the getters, which try the given name first and then a name
 * with the table manager's suffix inserted. When FileCount is 1 the binary form is one stream of
 * three maps. Otherwise an abstract file maps each key to its line and file index, and the
 * per-index data files are read on demand into m_oMapCfg. m_bRealLoad and m_oTableAbstract cache
 * what has been loaded, so repeated calls return early.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class FestivalDropTable
{
    private   CTableMgr                                   m_oTableMgr;
    private   string                                      m_strFileName;
    private   string                                      m_strRealFileName;
    private   bool                                        m_bRealLoad = false;
    private   bool                                        m_bIsTabFile;

    private   IFileReader                                 m_pFileReader;

    /// <summary>
    /// Static, so it is shared by every instance; 1 selects the single-file binary layout, and
    /// larger values split the binary data across that many numbered files.
    /// </summary>
    public static uint FileCount = 1;

    /// <summary>
    /// Key to line and line to key maps. The line stored for tab row i is i+3, the same numbering
    /// the load logs use. In split mode these maps are filled from the abstract instead.
    /// </summary>
    SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort,uint>();
    SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint,ushort>();

    /// <summary>
    /// Index of the split binary form: a loaded flag and a record count per file index, and the
    /// source line and file index for every key.
    /// </summary>
    public class FestivalDropTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }
    /// <summary>
    /// Stays null until _RealLoadTableAbstract parses the whole abstract; once set it is never
    /// replaced.
    /// </summary>
    private FestivalDropTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Main record store; in split mode it fills up one file index at a time.
    /// </summary>
    SortedDictionary<ushort, FestivalDropCfg> m_oMapCfg = new SortedDictionary<ushort,FestivalDropCfg>();

    /// <summary>
    /// Returns true at once if the abstract and a resolved name already exist. Otherwise it tries
    /// the plain name, then the suffixed name, and records whichever succeeded as
    /// m_strRealFileName.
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

        string strFilePath = String.Empty;
        // Example with suffix "en": "drop.txt.bytes" steps back past ".bytes" to ".txt" and
        // becomes "drop_en.txt.bytes"; "drop.txt" becomes "drop_en.txt"; a name with no dot
        // becomes "drop_en".
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            //处理如test.bytes这种文件名
            if (m_strFileName.Substring(pos+1) == "bytes")
            {
                int pos2 = m_strFileName.Substring(0,pos).LastIndexOf('.');
                if (pos2 >= 0) pos = pos2;
            }

            strFilePath = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same name fallback as _LoadTableAbstract, but it performs a full load. The name that worked
    /// is kept in m_strRealFileName, which later names the output of CreateOctetsFile and the split
    /// files to read.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = String.Empty;
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            //处理如test.bytes这种文件名
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0) pos = pos2;
            }

            strFilePath = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Once m_bRealLoad is set, this returns true without touching the file, whatever name is
    /// passed.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == String.Empty)
        {
            return false;
        }

        // Records and loaded flags are cleared together so they stay consistent. Leftover records
        // would make the Add in _ReadLoadByFileIndex throw on duplicate keys when indexes are
        // reread.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        CLogProcessor.Instance().LOG_INF("FestivalDropTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream stream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, stream))
                {
                    CLogProcessor.Instance().LOG_INF("FestivalDropTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // Read order must match the Marshal order in CreateOctetsFile: key-to-line,
                    // line-to-key, then the records.
                    stream.UnMarshal(m_oMapKey2Line);
                    stream.UnMarshal(m_oMapLine2Key);
                    stream.UnMarshal(m_oMapCfg);
                }
                catch(Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("FestivalDropTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split mode: load the abstract, then every file index it lists. The flags were
                // just cleared, so every index is read again.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (KeyValuePair<ushort, uint> pair in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, pair.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, pair.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        // A null or empty text file fails the load rather than producing an empty table.
        string strContent = (m_pFileReader.ReadFile(strFileName));
        if (strContent == null || strContent.Equals(String.Empty))
        {
            CLogProcessor.Instance().LOG_INF("FestivalDropTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile tabFile = new TxtTabFile(false);
        if (!tabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the key of the previous row, so rows without an ID continue the record above them.
        ushort wLastKey = 0;

        for (int i = 0; i < tabFile.GetRowCount(); ++i)
        {
            string strKey;
            tabFile.GetUtf16StringWithoutEmpty(i, "ID", String.Empty, out strKey);
            ushort wKey = 0;
            tabFile.GetUInt16(i, "ID", 0, out wKey);

            // An empty ID on the first row is treated as an empty table, and the load is marked as
            // successful.
            if (strKey == String.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("FestivalDropTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;

                return true;
            }

            FestivalDropCfg festivalDropCfg = null;
            if ((strKey != String.Empty && wLastKey != wKey) || i == 0)
            {
                if (_GetFestivalDropCfg(wKey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("FestivalDropTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wKey);
                    return false;
                }

                festivalDropCfg = new FestivalDropCfg();
                festivalDropCfg.m_wID = wKey;
                tabFile.GetUInt16(i, "BeginYear", 0, out festivalDropCfg.m_oBeginDate.m_wYear);
                tabFile.GetUInt16(i, "BeginMonth", 0, out festivalDropCfg.m_oBeginDate.m_wMonth);
                tabFile.GetUInt16(i, "BeginDay", 0, out festivalDropCfg.m_oBeginDate.m_wDay);
                tabFile.GetUInt16(i, "EndYear", 0, out festivalDropCfg.m_oEndDate.m_wYear);
                tabFile.GetUInt16(i, "EndMonth", 0, out festivalDropCfg.m_oEndDate.m_wMonth);
                tabFile.GetUInt16(i, "EndDay", 0, out festivalDropCfg.m_oEndDate.m_wDay);
                
                string strMapType;
                tabFile.GetUtf16StringWithoutEmpty(i, "MapType", String.Empty, out strMapType);
                // MapType holds '|'-separated values parsed into m_oMapType; a bad value aborts
                // the whole load.
                if (!StringUtility.ToArray<EMapType>(strMapType, '|', festivalDropCfg.m_oMapType))
                {
                    CLogProcessor.Instance().LOG_CRI("FestivalDropTable::Load, Column name 'MapType' is error in Row {0}!", i + 3);
                    return false;
                }

                tabFile.GetUInt32(i, "DropItemID", 0, out festivalDropCfg.m_dwDropItemID);
                tabFile.GetUInt16(i, "DropItemCount", 0, out festivalDropCfg.m_wDropItemCount);
                tabFile.GetUInt16(i, "DropProb", 0, out festivalDropCfg.m_wDropProb);
                tabFile.GetUInt16(i, "DayDropCount", 0, out festivalDropCfg.m_wDayDropCount);
                tabFile.GetUInt16(i, "ShowYear", 0, out festivalDropCfg.m_oShowDate.m_wYear);
                tabFile.GetUInt16(i, "ShowMonth", 0, out festivalDropCfg.m_oShowDate.m_wMonth);
                tabFile.GetUInt16(i, "ShowDay", 0, out festivalDropCfg.m_oShowDate.m_wDay);

                m_oMapCfg[festivalDropCfg.m_wID] = festivalDropCfg;
                m_oMapKey2Line[festivalDropCfg.m_wID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = festivalDropCfg.m_wID;
            }
            else
            {
                wKey = wLastKey;
            }

            // Re-fetched so wLastKey also carries over on continuation rows, where wKey was set
            // from wLastKey.
            festivalDropCfg = _GetFestivalDropCfg(wKey);

            wLastKey = festivalDropCfg.m_wID;
        }

        m_bRealLoad = true;

        return true;
    }
    /// <summary>
    /// With bRealLoad false, no file is read here; the first getter triggers the load. bIsTabFile
    /// defaults to text input.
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
    /// Binary output is only produced from a text source. The table is loaded first if needed, and
    /// files are written under m_strRealFileName.
    /// </summary>
    public bool    CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        // Single-file form: the three maps go into m_strRealFileName + ".bytes", in the order
        // _RealLoad reads them.
        if (FileCount == 1)
        {
            COctetsStream stream = new COctetsStream();
            stream.Marshal(m_oMapKey2Line);
            stream.Marshal(m_oMapLine2Key);
            stream.Marshal(m_oMapCfg);
            System.IO.FileStream fileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fileStream.Write(stream.Data(), 0x00, (int)stream.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        { 
            //存储TableAbstract
            FestivalDropTableAbstract oTableAbstract = new FestivalDropTableAbstract();
            // Ceiling division. For example, 10 records with FileCount 3 give 10/3+1 = 4 per file,
            // so files 1 and 2 hold 4 records and file 3 holds 2.
            uint dwRecordCountInEachFile = 0;
            if ((uint)m_oMapCfg.Count % FileCount == 0)
            {
                dwRecordCountInEachFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwRecordCountInEachFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream stream = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwCount = 0;
            System.IO.FileStream fileStream = null;
            // SortedDictionary iterates in ascending key order, so each numbered file holds a
            // contiguous range of keys.
            foreach (KeyValuePair<ushort, FestivalDropCfg> pair in m_oMapCfg)
            {
                //构建TableAbstractData
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[pair.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;
                stream.Marshal(pair.Key);
                stream.Marshal(pair.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[pair.Key] = oTableAbstractData;

                dwCount++;
                // Rewritten on every record, so it ends up holding the final count for each index.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;

                if (dwCount == dwRecordCountInEachFile)
                {
                    // Data file name is the real name plus the index, e.g. "drop.txt" gives
                    // "drop.txt1.bytes".
                    fileStream = new System.IO.FileStream(m_strRealFileName+wFileIndex+".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fileStream.Write(stream.Data(), 0x00, (int)stream.Size());
                    fileStream.Flush();
                    fileStream.Close();

                    stream.Clear();
                    dwCount = 0;
                    wFileIndex++;
                }
            }
            // Writes the last, partly filled file when the record count is not a multiple of the
            // per-file size.
            if (stream.Size() > 0)
            {
                fileStream = new System.IO.FileStream(m_strRealFileName+wFileIndex+".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                fileStream.Write(stream.Data(), 0x00, (int)stream.Size());
                fileStream.Flush();
                fileStream.Close();

                stream.Clear();
            }

            //写入TableAbstractData
            stream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<ushort, TableAbstractData> pair in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                stream.Marshal(pair.Key);
                stream.Marshal(pair.Value);
            }
            //写入m_oMapFileIndex2Count
            stream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> pair in oTableAbstract.m_oMapFileIndex2Count)
            {
                stream.Marshal(pair.Key);
                stream.Marshal(pair.Value);
            }
            //写入Tableabstract的文件名
            fileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fileStream.Write(stream.Data(), 0x00, (int)stream.Size());
            fileStream.Flush();
            fileStream.Close();
        }

        return true;
    }
    /// <summary>
    /// Returns a cached record at once. Otherwise it does a full load in single-file or text mode.
    /// In split mode it loads the abstract and reads only the data file holding this key. The read
    /// result is ignored; the final lookup decides, and an unknown key yields null.
    /// </summary>
    public FestivalDropCfg GetFestivalDropCfg(ushort key)
    {
        FestivalDropCfg festivalDropCfg = null;
        if (m_oMapCfg.TryGetValue(key, out festivalDropCfg)
            && festivalDropCfg != null)
        {
            return festivalDropCfg;
        }

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractData oTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                return null;
            }
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }

        festivalDropCfg = null;
        m_oMapCfg.TryGetValue(key, out festivalDropCfg);
        return festivalDropCfg;
    }

    /// <summary>
    /// Plain map lookup that never triggers a load; the text parser uses it to detect duplicate
    /// keys.
    /// </summary>
    private FestivalDropCfg _GetFestivalDropCfg(ushort key)
    {
        FestivalDropCfg festivalDropCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out festivalDropCfg))
        {
            return null;
        }
        return festivalDropCfg;
    }

    /// <summary>
    /// Returns the live internal map, so changes made by the caller alter the table. In split mode
    /// the full load reads every data file.
    /// </summary>
    public SortedDictionary<ushort, FestivalDropCfg>     GetAllFestivalDropCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// Returns 0 both for an unknown key and for a failed load. In split mode only the abstract is
    /// needed, because it fills the line maps.
    /// </summary>
    public uint GetLineByKey(ushort key)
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

        uint dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }

    /// <summary>
    /// Counts the key-to-line map, so in split mode the total comes from the abstract without
    /// reading any data file.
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

    /// <summary>
    /// key is 0 whenever this returns false.
    /// </summary>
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
    /// Builds a new map ordered by line on each call, after a full load. Keys whose record lookup
    /// yields null are left out.
    /// </summary>
    public SortedDictionary<uint, FestivalDropCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        SortedDictionary<uint, FestivalDropCfg> oTemp = new SortedDictionary<uint, FestivalDropCfg>();
        foreach (KeyValuePair<uint, ushort> pair in m_oMapLine2Key)
        {
            FestivalDropCfg festivalDropCfg = GetFestivalDropCfg(pair.Value);
            if (festivalDropCfg != null)
            {
                oTemp.Add(pair.Key, festivalDropCfg);
            }
        }

        return oTemp;
    }

    /// <summary>
    /// Set only by a full load; per-key lazy reads in split mode leave it false.
    /// </summary>
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    public string GetFileName()
    {
        return m_strFileName;
    }

    /// <summary>
    /// Null until a load has resolved which file name worked.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Index 0 is rejected because CreateOctetsFile numbers files from 1. The abstract must already
    /// be loaded, since the counts come from it.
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
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded)
            && bLoaded)
        {
            return true;
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An index with no recorded count is marked loaded without any file access.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("FestivalDropTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream stream = new COctetsStream();
        // Puts the index after ".txt", so "drop.txt.bytes" with index 2 becomes "drop.txt2.bytes",
        // matching what CreateOctetsFile wrote. A path without ".txt." is used unchanged.
        string strNameOfFileIndex = strFilePath.Replace(".txt.", ".txt" + wFileIndex + ".");
        if (!m_pFileReader.ReadOctetsFile(strNameOfFileIndex, stream))
        {
            CLogProcessor.Instance().LOG_INF("FestivalDropTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                FestivalDropCfg value = new FestivalDropCfg();
                stream.UnMarshal(ref key);
                stream.UnMarshal(value);

                // Add throws on a key that is already present. That lands in the catch below and
                // leaves the index unloaded, while records added before it stay in the map.
                m_oMapCfg.Add(key, value);
            }
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("FestivalDropTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    /// <summary>
    /// Only the split binary form has an abstract, so single-file or text mode returns false
    /// without reading anything.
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

        if (strFilePath == String.Empty)
        {
            return false;
        }

        FestivalDropTableAbstract oTemp = new FestivalDropTableAbstract();

        CLogProcessor.Instance().LOG_INF("FestivalDropTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream stream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, stream))
        {
            CLogProcessor.Instance().LOG_CRI("FestivalDropTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwSize = 0;

            stream.PopFrontCompactUint32(ref dwSize);
            for (uint i = 0; i < dwSize; ++i)
            {
                ushort wKey = 0;
                TableAbstractData oFileIndex = new TableAbstractData();
                stream.UnMarshal(ref wKey);
                stream.UnMarshal(oFileIndex);

                oTemp.m_oMapKey2TableAbstractData.Add(wKey, oFileIndex);
            }

            stream.PopFrontCompactUint32(ref dwSize);
            for (uint i = 0; i < dwSize; ++i)
            {
                ushort wFileIndex = 0;
                uint dwCount = 0;
                stream.UnMarshal(ref wFileIndex);
                stream.UnMarshal(ref dwCount);

                oTemp.m_oMapFileIndex2Count.Add(wFileIndex, dwCount);
                oTemp.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("FestivalDropTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after the whole stream parsed, so a failed parse never leaves a partial
        // abstract visible.
        m_oTableAbstract = oTemp;

        // Copies every key's line into the line maps, so line and count queries work before any
        // data file is read.
        foreach (KeyValuePair<ushort, TableAbstractData> pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[pair.Key] = pair.Value.m_dwLine;
            m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
        }

        return true;
    }

    /// <summary>
    /// Null until the abstract has been loaded in split mode.
    /// </summary>
    public FestivalDropTableAbstract TableAbstract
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
