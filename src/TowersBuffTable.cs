/*
 * Loads a table of TowersBuffConf records keyed by EAttribute, either by parsing a tab-separated
 * text file or by unmarshalling binary .bytes files, and can write the binary form from a parsed
 * text table. Load stores the reader, name and format, and the parsing runs then or on first
 * access through RealLoad, which tries the given name and then a variant with the table manager's
 * suffix inserted. The static FileCount selects the binary layout. At 1, a single file carries all
 * three maps. Above 1, an index file holds each key's line and file index plus per-file counts,
 * and the data files are read one at a time when a key in them is requested. Accessors fill the
 * maps on demand, so callers need no separate load step.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class TowersBuffTable
{
    /// <summary>
    /// Supplies the suffix used when the plain file name does not load.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, plain or suffixed; CreateOctetsFile builds every output path from
    /// it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only after a complete load; _RealLoad returns at once while it is true, so the table is
    /// never parsed twice.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;
    /// <summary>
    /// Used only in split binary mode (FileCount above 1); stays null until the index file has been
    /// fully parsed.
    /// </summary>
    private TowersBuffTable.TowersBuffTableAbstract m_oTableAbstract;
    /// <summary>
    /// Key to source line, recorded as the text row index plus 3; in split mode it is filled from
    /// the index file.
    /// </summary>
    private SortedDictionary<EAttribute, uint> m_oMapKey2Line = new SortedDictionary<EAttribute, uint>();
    /// <summary>
    /// Reverse of m_oMapKey2Line, sorted by line so iteration follows the source row order.
    /// </summary>
    private SortedDictionary<uint, EAttribute> m_oMapLine2Key = new SortedDictionary<uint, EAttribute>();
    /// <summary>
    /// Loaded records; in split mode it holds only the data files read so far.
    /// </summary>
    private SortedDictionary<EAttribute, TowersBuffConf> m_oMapCfg = new SortedDictionary<EAttribute, TowersBuffConf>();

    /// <summary>
    /// Shared by every instance: 1 selects the single-file binary layout, and a larger value
    /// selects the index-plus-data-files layout and the number of files CreateOctetsFile splits
    /// into.
    /// </summary>
    public static uint FileCount = 1u;

    public TowersBuffTable()
    {
    }

    /// <summary>
    /// Loads only the split-mode index file, trying the plain name and then the suffixed name, and
    /// records whichever loaded as m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // Both must be set; with only the abstract present, the first try below returns at once
        // from the cache and records the plain name.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Inserts "_" plus the suffix before the extension, treating ".bytes" after another
        // extension as one double extension: with suffix "en", "Buff.txt.bytes" becomes
        // "Buff_en.txt.bytes", "Buff.bytes" becomes "Buff_en.bytes" and "Buff" becomes "Buff_en".
        string strSuffixFileName = string.Empty;
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nInnerDotPos = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nInnerDotPos >= 0)
                {
                    nDotPos = nInnerDotPos;
                }
            }
            strSuffixFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strSuffixFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strSuffixFileName))
        {
            m_strRealFileName = strSuffixFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load with the same plain-then-suffixed name fallback as _LoadTableAbstract.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strSuffixFileName = string.Empty;
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nInnerDotPos = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nInnerDotPos >= 0)
                {
                    nDotPos = nInnerDotPos;
                }
            }
            strSuffixFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strSuffixFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strSuffixFileName))
        {
            m_strRealFileName = strSuffixFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Parses one named file into the maps, choosing text, single-file binary or split binary from
    /// m_bIsTabFile and FileCount.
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

        // Clearing records and per-file loaded flags makes the split path re-read every data file
        // instead of skipping ones marked loaded, and keeps the Add in _ReadLoadByFileIndex from
        // meeting keys already present.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("TowersBuffTable::Load, Begin Load file '{0}'", new object[] { strFileName });

        if (!m_bIsTabFile)
        {
            // The three maps are read in the same order CreateOctetsFile writes them.
            if (FileCount == 1u)
            {
                COctetsStream oStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("TowersBuffTable::Load, Load file '{0}' fail", new object[] { strFileName });
                    return false;
                }
                try
                {
                    oStream.UnMarshal(m_oMapKey2Line);
                    oStream.UnMarshal(m_oMapLine2Key);
                    oStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersBuffTable::Load, Load file '{0}' fail, UnMarshal Error", new object[] { strFileName });
                    return false;
                }
            }
            else
            {
                // The index file supplies the file indices, and data files are read in index
                // order; one failing file fails the whole load and leaves m_bRealLoad false.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", new object[] { strFileName });
                    return false;
                }
                foreach (KeyValuePair<ushort, uint> oFileEntry in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, oFileEntry.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", new object[] { strFileName, oFileEntry.Key });
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("TowersBuffTable::Load, Load file '{0}' fail", new object[] { strFileName });
            return false;
        }

        OBBENOR.TxtTabFile oTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTabFile.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", new object[] { strFileName });
            return false;
        }

        // Rows whose Type is empty or equal to the row above continue the current record;
        // eLastType tracks that record's key.
        EAttribute eLastType = EAttribute.ATTR_LEVEL;
        for (int nRow = 0; nRow < oTabFile.GetRowCount(); nRow++)
        {
            string strType;
            oTabFile.GetUtf16StringWithoutEmpty(nRow, "Type", string.Empty, out strType);

            EAttribute eType = EAttribute.ATTR_LEVEL;
            if (strType != string.Empty)
            {
                try
                {
                    eType = (EAttribute)Enum.Parse(typeof(EAttribute), strType);
                }
                catch (Exception)
                {
                    // Reported rows add 3 to the zero-based index, the same offset stored in the
                    // line maps, so row 0 is reported as 3.
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersBuffTable::Load, Column name 'Type' is error in Row {0}!", new object[] { nRow + 3 });
                    return false;
                }
            }

            // An empty Type on the first row is taken as an empty table and counts as a successful
            // load.
            if (strType == string.Empty && nRow == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("TowersBuffTable::Load, Column name 'Type' is empty in Row {0}!", new object[] { nRow + 3 });
                m_bRealLoad = true;
                return true;
            }

            TowersBuffConf oConf = null;
            // && binds before ||, so a record starts on row 0 or when Type is non-empty and
            // differs from the previous record's. The row 0 clause matters because eLastType
            // starts at ATTR_LEVEL, so a first row of that type would otherwise continue a record
            // that does not exist. Types A, A, empty, B give two records: A from row 0 and B from
            // row 3.
            if (strType != string.Empty && eLastType != eType || nRow == 0)
            {
                // A type that returns after another in between, as in A, B, A, fails the whole
                // load instead of overwriting.
                if (_GetTowersBuffConf(eType) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersBuffTable::Load, Error in line {0}, Key '{1}' already exists!", new object[] { nRow + 3, eType });
                    return false;
                }
                oConf = new TowersBuffConf();
                oConf.m_eType = eType;
                oTabFile.GetUtf16String(nRow, "Name", string.Empty, out oConf.m_strName);
                oTabFile.GetBoolean(nRow, "IsMainAttr", false, out oConf.m_bIsMainAttr);
                oTabFile.GetInt32(nRow, "ThreeStars", 0, out oConf.m_nThreeStars);
                oTabFile.GetInt32(nRow, "SixStars", 0, out oConf.m_nSixStars);
                oTabFile.GetInt32(nRow, "NineStars", 0, out oConf.m_nNineStars);
                m_oMapCfg[oConf.m_eType] = oConf;
                m_oMapKey2Line[oConf.m_eType] = (uint)(nRow + 3);
                m_oMapLine2Key[(uint)(nRow + 3)] = oConf.m_eType;
            }
            else
            {
                // Continuation rows read no columns, so their values are ignored.
                eType = eLastType;
            }
            // Re-fetched so eLastType comes from the stored record, which on a new row is the type
            // just parsed.
            oConf = _GetTowersBuffConf(eType);
            eLastType = oConf.m_eType;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false, nothing is read until an accessor needs data.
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
    /// Writes the binary form of a table parsed from text, and returns false for binary-loaded
    /// tables. Output names extend m_strRealFileName, so "Buff.txt" yields "Buff.txt.bytes".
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

        if (FileCount == 1u)
        {
            COctetsStream oStream = new COctetsStream();
            oStream.Marshal(m_oMapKey2Line);
            oStream.Marshal(m_oMapLine2Key);
            oStream.Marshal(m_oMapCfg);
            // Create truncates any existing file, so no old bytes remain past the new data.
            FileStream oFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFile.Write(oStream.Data(), 0, (int)oStream.Size());
            oFile.Flush();
            oFile.Close();
        }
        else
        {
            // Records go to data files numbered from 1, and an index file records where each key
            // lives.
            TowersBuffTable.TowersBuffTableAbstract oAbstract = new TowersBuffTable.TowersBuffTableAbstract();
            uint dwPerFileCount = 0u;
            // Ceiling of records over FileCount: 10 records with FileCount 3 give 10 / 3 + 1 = 4,
            // so the files hold 4, 4 and 2. Fewer files can result: 4 records give 2 per file and
            // two files. With no records it is 0 and no data file is written.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwPerFileCount = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwPerFileCount = (uint)m_oMapCfg.Count / FileCount + 1u;
            }

            COctetsStream oStream = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwCount = 0u;
            FileStream oFile = null;
            foreach (KeyValuePair<EAttribute, TowersBuffConf> oEntry in m_oMapCfg)
            {
                TableAbstractData oAbstractData = new TableAbstractData();
                oAbstractData.m_dwLine = m_oMapKey2Line[oEntry.Key];
                oAbstractData.m_dwIndex = wFileIndex;
                oStream.Marshal(oEntry.Key);
                oStream.Marshal((OBBENOR.CData)oEntry.Value);
                oAbstract.m_oMapKey2TableAbstractData[oEntry.Key] = oAbstractData;
                dwCount++;
                // Overwritten for every record, so each index ends up holding the number actually
                // written to its file, which _ReadLoadByFileIndex reads back.
                oAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;
                if (dwCount == dwPerFileCount)
                {
                    // The index goes before ".bytes", as in "Buff.txt1.bytes";
                    // _ReadLoadByFileIndex derives the same name from "Buff.txt.bytes" by
                    // replacing ".txt." with ".txt1.".
                    oFile = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    oFile.Write(oStream.Data(), 0, (int)oStream.Size());
                    oFile.Flush();
                    oFile.Close();
                    // Emptied so the same stream starts the next file.
                    oStream.Clear();
                    dwCount = 0u;
                    wFileIndex++;
                }
            }

            // Writes the last, partly filled file when the record count is not a multiple of the
            // per-file count.
            if (oStream.Size() > 0u)
            {
                oFile = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                oFile.Write(oStream.Data(), 0, (int)oStream.Size());
                oFile.Flush();
                oFile.Close();
                oStream.Clear();
            }

            // Index layout, in the order _RealLoadTableAbstract reads it: a compact key count,
            // then key and TableAbstractData pairs, then a compact file count, then file index and
            // record count pairs.
            oStream.PushBackCompactUint32((uint)oAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<EAttribute, TableAbstractData> oEntry in oAbstract.m_oMapKey2TableAbstractData)
            {
                oStream.Marshal(oEntry.Key);
                oStream.Marshal((OBBENOR.CData)oEntry.Value);
            }
            oStream.PushBackCompactUint32((uint)oAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> oEntry in oAbstract.m_oMapFileIndex2Count)
            {
                ((OBBENOR.IOctetsStream)oStream).Marshal(oEntry.Key);
                ((OBBENOR.IOctetsStream)oStream).Marshal(oEntry.Value);
            }

            // The index file takes the plain ".bytes" name, the same name a single-file table
            // uses.
            oFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oFile.Write(oStream.Data(), 0, (int)oStream.Size());
            oFile.Flush();
            oFile.Close();
        }
        return true;
    }

    /// <summary>
    /// Loads only what the layout needs: everything for text or single-file input, and in split
    /// mode only the index file plus the one data file holding the key.
    /// </summary>
    public TowersBuffConf GetTowersBuffConf(EAttribute key)
    {
        TowersBuffConf oConf = null;
        // A hit among records already loaded returns without touching any file.
        if (m_oMapCfg.TryGetValue(key, out oConf) && oConf != null)
        {
            return oConf;
        }

        if (FileCount == 1u || m_bIsTabFile)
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
            TableAbstractData oAbstractData = null;
            // A key missing from the index is unknown, so no data file is read.
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oAbstractData))
            {
                return null;
            }
            // The result is not checked; the lookup below returns null when the file did not
            // supply the key.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oAbstractData.m_dwIndex);
        }

        oConf = null;
        m_oMapCfg.TryGetValue(key, out oConf);
        return oConf;
    }

    /// <summary>
    /// Map-only lookup that never loads anything; the text parser uses it to detect duplicate keys
    /// while the map is filling.
    /// </summary>
    private TowersBuffConf _GetTowersBuffConf(EAttribute key)
    {
        TowersBuffConf oConf = null;
        if (!m_oMapCfg.TryGetValue(key, out oConf))
        {
            return null;
        }
        return oConf;
    }

    /// <summary>
    /// Forces a full load, so in split mode every data file is read; returns the field itself, not
    /// a copy.
    /// </summary>
    public SortedDictionary<EAttribute, TowersBuffConf> GetAllTowersBuffConf()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// Returns 0 for missing keys and failed loads; lines recorded by the text parser start at 3.
    /// In split mode the index file alone suffices, since it fills the line maps.
    /// </summary>
    public uint GetLineByKey(EAttribute key)
    {
        if (FileCount == 1u || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0u;
            }
        }
        else if (!_LoadTableAbstract())
        {
            return 0u;
        }

        uint dwLine = 0u;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0u;
        }
        return dwLine;
    }

    /// <summary>
    /// Counts the line map, so in split mode it gives the full total before any data file is read.
    /// </summary>
    public uint GetCount()
    {
        if (FileCount == 1u || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0u;
            }
        }
        else if (!_LoadTableAbstract())
        {
            return 0u;
        }
        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// On load failure key stays ATTR_LEVEL; on a missing line TryGetValue sets it to the enum's
    /// default value.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out EAttribute key)
    {
        key = EAttribute.ATTR_LEVEL;
        if (FileCount == 1u || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return false;
            }
        }
        else if (!_LoadTableAbstract())
        {
            return false;
        }

        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds a new map keyed by source line, so it iterates in row order; lines whose record
    /// cannot be found are left out.
    /// </summary>
    public SortedDictionary<uint, TowersBuffConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        SortedDictionary<uint, TowersBuffConf> oResult = new SortedDictionary<uint, TowersBuffConf>();
        foreach (KeyValuePair<uint, EAttribute> oEntry in m_oMapLine2Key)
        {
            // After the full load above, each call is a cache hit.
            TowersBuffConf oConf = GetTowersBuffConf(oEntry.Value);
            if (oConf != null)
            {
                oResult.Add(oEntry.Key, oConf);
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

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one split data file into m_oMapCfg, at most once per index until _RealLoad clears the
    /// flags.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // Data files are numbered from 1, so index 0 never names one.
        if (wFileIndex == 0)
        {
            return false;
        }
        if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }

        uint dwCount = 0u;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An index missing from the count map also gives 0; either way it is marked loaded without
        // reading a file.
        if (dwCount == 0u)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("TowersBuffTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", new object[] { strFilePath, wFileIndex });
        COctetsStream oStream = new COctetsStream();
        // Turns the index file path into the data file path, e.g. "Buff.txt.bytes" into
        // "Buff.txt2.bytes" for index 2; Replace leaves a path without ".txt." unchanged.
        string strIndexFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strIndexFilePath, oStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("TowersBuffTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", new object[] { strFilePath, wFileIndex });
            return false;
        }

        try
        {
            // Reads exactly the count from the index file, since the data file carries no count of
            // its own.
            for (uint i = 0u; i < dwCount; i++)
            {
                EAttribute eKey = EAttribute.ATTR_LEVEL;
                TowersBuffConf oConf = new TowersBuffConf();
                oStream.UnMarshal(ref eKey);
                oStream.UnMarshal((OBBENOR.CData)oConf);
                // Add throws on a key already present, which lands in the catch below as an
                // UnMarshal error; records added before it stay and the file stays unmarked.
                m_oMapCfg.Add(eKey, oConf);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersBuffTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", new object[] { strFilePath, wFileIndex });
            return false;
        }

        // Marked only after every record is read, so a failed file is retried on the next request.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Parses the split-mode index file. It refuses text input, the single-file layout and an empty
    /// name, and once an abstract exists it returns true for any path.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
        if (FileCount == 1u)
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

        // Built in a local and stored only after the whole file parses, so a failed read leaves
        // m_oTableAbstract null and a later call retries.
        TowersBuffTable.TowersBuffTableAbstract oAbstract = new TowersBuffTable.TowersBuffTableAbstract();
        OBBENOR.CLogProcessor.Instance().LOG_INF("TowersBuffTable::_LoadTableAbstract(), Begin Load file '{0}'", new object[] { strFilePath });
        COctetsStream oStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersBuffTable::_LoadTableAbstract1, Load file '{0}' fail", new object[] { strFilePath });
            return false;
        }

        try
        {
            uint dwCount = 0u;
            oStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0u; i < dwCount; i++)
            {
                EAttribute eKey = EAttribute.ATTR_LEVEL;
                TableAbstractData oAbstractData = new TableAbstractData();
                oStream.UnMarshal(ref eKey);
                oStream.UnMarshal((OBBENOR.CData)oAbstractData);
                oAbstract.m_oMapKey2TableAbstractData.Add(eKey, oAbstractData);
            }

            // Reuses dwCount for the second compact count, the number of data files.
            oStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0u; i < dwCount; i++)
            {
                ushort wFileIndex = 0;
                uint dwFileCount = 0u;
                ((OBBENOR.IOctetsStream)oStream).UnMarshal(ref wFileIndex);
                ((OBBENOR.IOctetsStream)oStream).UnMarshal(ref dwFileCount);
                oAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileCount);
                oAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("TowersBuffTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", new object[] { strFilePath });
            return false;
        }

        m_oTableAbstract = oAbstract;
        // Fills the line maps from the index, so line and count queries work without any data
        // file.
        foreach (KeyValuePair<EAttribute, TableAbstractData> oEntry in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[oEntry.Key] = oEntry.Value.m_dwLine;
            m_oMapLine2Key[oEntry.Value.m_dwLine] = oEntry.Key;
        }
        return true;
    }

    public TowersBuffTable.TowersBuffTableAbstract TableAbstract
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

    /// <summary>
    /// In-memory split-mode index: per data file index a loaded flag and a record count, and per
    /// key its TableAbstractData holding source line and data file index.
    /// </summary>
    public class TowersBuffTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<EAttribute, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<EAttribute, TableAbstractData>();

        public TowersBuffTableAbstract()
        {
        }
    }
}
