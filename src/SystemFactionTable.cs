/*
 * Loads a table of SystemFactionConf records keyed by a 16-bit system ID, either by parsing a
 * tab-separated text file or by reading binary octets files, and answers lookups by key or by
 * source line. Load only stores the reader, manager and file name; the data is read lazily by
 * RealLoad on first use (or at once if asked), trying the plain name first and then one with the
 * manager's suffix inserted. Binary data is either one file with the key/line maps and configs,
 * or, when the shared FileCount exceeds 1, an index file plus numbered chunk files, so that a
 * single key loads only its chunk. CreateOctetsFile turns a loaded text table into these binary
 * files.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class SystemFactionTable
{
    /// <summary>
    /// Static, so it sets the binary layout for every instance at once: 1 selects the single-file
    /// layout, larger values select index plus chunk files, and the writer and the reader have to
    /// use the same value.
    /// </summary>
    public static uint FileCount = 1;
    /// <summary>
    /// Loads only the index of a split binary table, no chunks. It tries the plain name, then the
    /// suffixed name, and stores whichever worked in m_strRealFileName, the base from which chunk
    /// paths are later built.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && !String.IsNullOrEmpty(m_strRealFileName))
        {
            return true;
        }
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String newFileName = String.Empty;
        // For "faction.txt.bytes" with suffix "en", the last dot comes before "bytes", so the dot
        // before "txt" is used and the result is "faction_en.txt.bytes"; "faction.txt" gives
        // "faction_en.txt" and a name with no dot gives "faction_en".
        int ipos = m_strFileName.LastIndexOf('.');
        if (ipos >= 0)
        {
            if (m_strFileName.Substring(ipos + 1) == "bytes")
            {
                int ipos2 = m_strFileName.Substring(0, ipos).LastIndexOf('.');
                if (ipos2 >= 0)
                {
                    ipos = ipos2;
                }
            }
            newFileName = m_strFileName.Substring(0, ipos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(ipos);
        }
        else
        {
            newFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(newFileName))
        {
            m_strRealFileName = newFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load with the same plain-then-suffixed fallback; the name that worked becomes
    /// m_strRealFileName, which CreateOctetsFile also uses as its output base name.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        String newFileName = String.Empty;
        // Same suffix insertion as in _LoadTableAbstract, keeping the suffix ahead of a two-part
        // ".txt.bytes" extension.
        int ipos = m_strFileName.LastIndexOf('.');
        if (ipos >= 0)
        {
            if (m_strFileName.Substring(ipos + 1) == "bytes")
            {
                int ipos2 = m_strFileName.Substring(0, ipos).LastIndexOf('.');
                if (ipos2 >= 0)
                {
                    ipos = ipos2;
                }
            }
            newFileName = m_strFileName.Substring(0, ipos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(ipos);
        }
        else
        {
            newFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(newFileName))
        {
            m_strRealFileName = newFileName;
            return true;
        }

        return false;
    }

    public bool _RealLoad(String strFileName)
    {
        // Once a load has succeeded, later calls return true without rereading.
        if (m_bRealLoad) return true;
        if (strFileName == String.Empty) return false;

        // Drops any chunks GetSystemFactionConf already loaded on demand, so the full load starts
        // from an empty map.
        m_oMapCfg.Clear();
        CLogProcessor.Instance().LOG_INF("SystemFactionTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream oStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
                {
                    CLogProcessor.Instance().LOG_INF("SystemFactionTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // The three maps are read in the order CreateOctetsFile writes them; the order
                    // must match.
                    oStream.UnMarshal(m_oMapKey2Line);
                    oStream.UnMarshal(m_oMapLine2Key);
                    oStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("SystemFactionTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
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
                foreach (var item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    // The flag is reset because the map was just cleared; otherwise chunks loaded
                    // earlier on demand would be skipped and their entries lost.
                    m_oTableAbstract.m_oMapFileIndex2Loaded[item.Key] = false;
                    if (!_ReadLoadByFileIndex(strFileName, item.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(String.Empty))
        {
            CLogProcessor.Instance().LOG_INF("SystemFactionTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile oFile = new TxtTabFile(false);
        if (!oFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        ushort last_key = 0;
        for (int i = 0; i < oFile.GetRowCount(); ++i)
        {
            String translate;
            oFile.GetUtf16StringWithoutEmpty(i, "SystemID", String.Empty, out translate);

            ushort SystemID = 0;
            oFile.GetUInt16(i, "SystemID", 0, out SystemID);

            // An empty ID in the first row is taken as an empty table and still counts as loaded.
            if (translate == String.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("SystemFactionTable::Load, Column name 'SystemID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            SystemFactionConf key = null;
            if ((translate != String.Empty && last_key != SystemID) || i == 0)
            {
                // An ID that repeats away from its first rows fails the whole load.
                if (_GetSystemFactionConf(SystemID) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("SystemFactionTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, SystemID);
                    return false;
                }

                key = new SystemFactionConf();
                key.m_wSystemID = SystemID;
                oFile.GetUInt16(i, "FactionID1", 0, out key.m_wFactionID1);
                oFile.GetUInt16(i, "FactionID2", 0, out key.m_wFactionID2);

                m_oMapCfg[key.m_wSystemID] = key;
                m_oMapKey2Line[key.m_wSystemID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = key.m_wSystemID;
            }
            else
            {
                // A continuation row takes the previous record's ID, so the lookup below finds
                // that record and last_key stays unchanged.
                SystemID = last_key;
            }

            key = _GetSystemFactionConf(SystemID);
            last_key = key.m_wSystemID;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read and true is returned; the first getter then triggers
    /// RealLoad. bIsTabFile false selects the binary formats.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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

    public bool CreateOctetsFile()
    {
        // Conversion works only from a text-loaded table; a binary source returns false.
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad && !RealLoad()) return false;

        if (FileCount == 1)
        {
            COctetsStream stream = new COctetsStream();
            stream.Marshal(m_oMapKey2Line);
            stream.Marshal(m_oMapLine2Key);
            stream.Marshal(m_oMapCfg);

            // Output is the real name plus ".bytes", e.g. "faction.txt" becomes
            // "faction.txt.bytes", the name the binary loader then reads.
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(stream.Data(), 0, (int)stream.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            SystemFactionTableAbstract oTableAbstract = new SystemFactionTableAbstract();

            uint iCount = 0;
            // Entries per chunk, rounded up: 10 entries with FileCount 3 gives 4, so files 1, 2
            // and 3 get 4, 4 and 2 entries.
            if ((uint)m_oMapCfg.Count % FileCount == 0)
            {
                iCount = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                iCount = (uint)m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream stream = new COctetsStream();
            // Chunk indices start at 1 because _ReadLoadByFileIndex rejects 0.
            ushort curFileIndex = 1;
            uint curFileCount = 0;
            System.IO.FileStream fs = null;
            foreach (var kvp in m_oMapCfg)
            {
                TableAbstractData oData = new TableAbstractData();
                oData.m_dwLine = m_oMapKey2Line[kvp.Key];
                oData.m_dwIndex = curFileIndex;

                ((IOctetsStream)stream).Marshal(kvp.Key);
                stream.Marshal((CData)kvp.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = oData;

                curFileCount++;
                // Rewritten after each entry, so it ends holding the chunk's final size.
                oTableAbstract.m_oMapFileIndex2Count[curFileIndex] = curFileCount;

                if (curFileCount == iCount)
                {
                    // E.g. "faction.txt2.bytes"; _ReadLoadByFileIndex rebuilds this name by
                    // replacing ".txt." in "faction.txt.bytes".
                    fs = new System.IO.FileStream(String.Format("{0}{1}.bytes", m_strRealFileName, curFileIndex), System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fs.Write(stream.Data(), 0, (int)stream.Size());
                    fs.Flush();
                    fs.Close();

                    stream.Clear();
                    curFileCount = 0;
                    curFileIndex++;
                }
            }
            // Writes the last, partial chunk; when the count divides evenly the stream is already
            // empty here.
            if (stream.Size() > 0)
            {
                System.IO.FileStream fs2 = new System.IO.FileStream(String.Format("{0}{1}.bytes", m_strRealFileName, curFileIndex), System.IO.FileMode.Create, System.IO.FileAccess.Write);
                fs2.Write(stream.Data(), 0, (int)stream.Size());
                fs2.Flush();
                fs2.Close();

                stream.Clear();
            }

            // Index layout is a compact count with key/data pairs, then a compact count with
            // index/count pairs, read back in this order by _RealLoadTableAbstract.
            stream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var item in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                ((IOctetsStream)stream).Marshal(item.Key);
                stream.Marshal((CData)item.Value);
            }
            stream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var item in oTableAbstract.m_oMapFileIndex2Count)
            {
                ((IOctetsStream)stream).Marshal(item.Key);
                ((IOctetsStream)stream).Marshal(item.Value);
            }

            System.IO.FileStream fs1 = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs1.Write(stream.Data(), 0, (int)stream.Size());
            fs1.Flush();
            fs1.Close();
        }
        return true;
    }
    /// <summary>
    /// A key already in the map is returned directly. Otherwise text or single-file tables load
    /// fully, while split tables load only the chunk holding the key; either way the map is then
    /// asked again.
    /// </summary>
    public SystemFactionConf GetSystemFactionConf(ushort key)
    {
        SystemFactionConf resultValue = null;
        if (m_oMapCfg.TryGetValue(key, out resultValue) && resultValue != null)
        {
            return resultValue;
        }

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return null;
        }
        else
        {
            // An unknown key returns null without reading any chunk.
            if (!_LoadTableAbstract()) return null;

            TableAbstractData item;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out item))
                return null;

            _ReadLoadByFileIndex(m_strRealFileName, (ushort)(item.m_dwIndex));
        }

        resultValue = null;
        m_oMapCfg.TryGetValue(key, out resultValue);

        return resultValue;
    }
    /// <summary>
    /// Plain map lookup that never triggers loading, used during parsing so that a miss does not
    /// call RealLoad again.
    /// </summary>
    private SystemFactionConf _GetSystemFactionConf(ushort key)
    {
        SystemFactionConf resultValue = null;
        if (!m_oMapCfg.TryGetValue(key, out resultValue))
        {
            return null;
        }
        return resultValue;
    }

    /// <summary>
    /// Returns the internal dictionary itself, not a copy; for split tables RealLoad reads every
    /// chunk first.
    /// </summary>
    public SortedDictionary<ushort, SystemFactionConf> GetAllSystemFactionConf()
    {
        if (!m_bRealLoad && !RealLoad()) return null;
        return m_oMapCfg;
    }

    public uint GetLineByKey(ushort key)
    {
        // For split tables the line maps come from the index, so no chunk is read.
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return 0;
        }
        else
        {
            if (!_LoadTableAbstract()) return 0;
        }

        uint resultValue = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out resultValue))
        {
            return 0;
        }

        return resultValue;
    }

    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return 0;
        }
        else
        {
            if (!_LoadTableAbstract()) return 0;
        }
        // Counts line-map entries, so a split table reports its key count without loading any
        // configs.
        return (uint)m_oMapKey2Line.Count;
    }

    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        // key stays 0 on every false return.
        key = 0;

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return false;
        }
        else
        {
            if (!_LoadTableAbstract()) return false;
        }

        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds a line-ordered view after a full load; each GetSystemFactionConf call hits the
    /// in-memory map, and lines whose config is missing are skipped.
    /// </summary>
    public SortedDictionary<uint, SystemFactionConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad()) return null;

        SortedDictionary<uint, SystemFactionConf> key = new SortedDictionary<uint, SystemFactionConf>();
        foreach (var item in m_oMapLine2Key)
        {
            SystemFactionConf cfg = GetSystemFactionConf(item.Value);
            if (cfg != null)
            {
                key.Add(item.Key, cfg);
            }
        }
        return key;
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
    /// Needs the index already loaded; reads one chunk at most once, and index 0 is never valid.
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
        bool bLoad = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoad))
        {
            if (bLoad)
            {
                return true;
            }
        }
        uint iCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out iCount);
        // A chunk with no entries is marked loaded without opening a file.
        if (iCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("SystemFactionTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oStream = new COctetsStream();
        // "faction.txt.bytes" with index 2 becomes "faction.txt2.bytes", matching the names
        // CreateOctetsFile writes.
        string strNewFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex + ".");
        if (!m_pFileReader.ReadOctetsFile(strNewFilePath, oStream))
        {
            CLogProcessor.Instance().LOG_INF("SystemFactionTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint i = 0; i < iCount; ++i)
            {
                ushort key = 0;
                ((IOctetsStream)oStream).UnMarshal(ref key);

                SystemFactionConf value = new SystemFactionConf();
                oStream.UnMarshal((CData)value);

                // Add throws on a key already in the map; the catch below returns false, entries
                // read before stay in the map and the chunk is not marked loaded.
                m_oMapCfg.Add(key, value);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SystemFactionTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Only used for split binary tables; single-file and text tables return false. The index is
    /// built in a local object and stored only after a complete parse, so a failed read leaves
    /// m_oTableAbstract null and a later call can try another name.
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

        SystemFactionTableAbstract pTableAbstract = new SystemFactionTableAbstract();

        CLogProcessor.Instance().LOG_INF("SystemFactionTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
        {
            CLogProcessor.Instance().LOG_CRI("SystemFactionTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint iCount = 0;

            oStream.PopFrontCompactUint32(ref iCount);
            for (uint i = 0; i < iCount; ++i)
            {
                ushort key1 = 0;
                TableAbstractData value = new TableAbstractData();
                ((IOctetsStream)oStream).UnMarshal(ref key1);
                oStream.UnMarshal((CData)value);

                pTableAbstract.m_oMapKey2TableAbstractData.Add(key1, value);
            }
            oStream.PopFrontCompactUint32(ref iCount);
            for (uint i = 0; i < iCount; ++i)
            {
                ushort key2 = 0;
                uint value2 = 0;
                ((IOctetsStream)oStream).UnMarshal(ref key2);
                ((IOctetsStream)oStream).UnMarshal(ref value2);

                pTableAbstract.m_oMapFileIndex2Count.Add(key2, value2);
                pTableAbstract.m_oMapFileIndex2Loaded.Add(key2, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SystemFactionTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = pTableAbstract;
        foreach (var kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            // Copying the lines into the key/line maps lets line and count queries work before any
            // chunk is loaded.
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }

        return true;
    }
    public SystemFactionTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }
    public bool Check()
    {
        // Performs no validation and always reports success.
        return true;
    }
    public void InitUserData()
    {
    }

    /// <summary>
    /// Index of a split table: per chunk its entry count and whether it is loaded, and per key its
    /// source line and chunk index.
    /// </summary>
    public class SystemFactionTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set only after a full load; chunks loaded on demand leave it false.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Null until the index of a split table is loaded; unused in other modes.
    /// </summary>
    private SystemFactionTableAbstract m_oTableAbstract;

    /// <summary>
    /// Filled by a full load or, for split tables, from the index alone, so it can hold keys whose
    /// configs are not loaded yet.
    /// </summary>
    private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
    private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();

    private SortedDictionary<ushort, SystemFactionConf> m_oMapCfg = new SortedDictionary<ushort, SystemFactionConf>();
}
