/*
 * Holds the hero decompose configuration rows keyed by FragmentID and loads them lazily from one
 * of three sources: a tab-separated text file, a single packed binary file, or a set of packed
 * chunk files described by a separate index file. Load only records the table manager, file
 * reader, file name and format. RealLoad or the first getter does the reading, trying the given
 * name first and then a name carrying the manager's suffix. In split mode the index file fills the
 * key/line maps, and GetHeroDecomposeCfg reads only the chunk that holds the requested key.
 * CreateOctetsFile turns a parsed text table into the binary form that the binary paths read back,
 * so the marshal order on both sides must match.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class HeroDecomposeTable
{
    /// <summary>
    /// Shared by every instance. A value of 1 means one binary file per table; any larger value
    /// means the rows are split into that many chunk files plus an index file.
    /// </summary>
    public static UInt32 FileCount = 1;

    public HeroDecomposeTable()
    {
    }

    /// <summary>
    /// Loads only the index for split binary tables and records in m_strRealFileName which file
    /// name succeeded. It returns at once when both the index and the real name are already known.
    /// Otherwise it tries m_strFileName, then the suffixed name built the same way as in RealLoad.
    /// </summary>
    private Boolean _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && m_strRealFileName != null) return true;

        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strLastPath = string.Empty;
        int idx = m_strFileName.LastIndexOf('.');
        if (idx >= 0)
        {
            string strExtensionName = m_strFileName.Substring(idx + 1);
            if (strExtensionName == "bytes")
            {
                int idx2 = m_strFileName.Substring(0, idx).LastIndexOf('.');
                if (idx2 >= 0)
                {
                    idx = idx2;
                }
            }
            strLastPath = m_strFileName.Substring(0, idx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(idx);
        }
        else
        {
            strLastPath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strLastPath))
        {
            m_strRealFileName = strLastPath;
            return true;
        }

        return false;
    }
    
    /// <summary>
    /// Reads the whole table, trying m_strFileName first and then a variant with the table
    /// manager's suffix. Whichever name works becomes m_strRealFileName, which split-mode lookups
    /// and CreateOctetsFile later use as their base name.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strLastPath = string.Empty;
        // The suffix goes in front of the last extension, or in front of the one before it when
        // the last is 'bytes'. With suffix 'en', 'hero.txt.bytes' becomes 'hero_en.txt.bytes',
        // 'hero.txt' becomes 'hero_en.txt', and 'hero' with no dot becomes 'hero_en'.
        int idx = m_strFileName.LastIndexOf('.');
        if (idx >= 0)
        {
            string strExtensionName = m_strFileName.Substring(idx + 1);
            if (strExtensionName == "bytes")
            {
                int idx2 = m_strFileName.Substring(0, idx).LastIndexOf('.');
                if (idx2 >= 0)
                {
                    idx = idx2;
                }
            }
            strLastPath = m_strFileName.Substring(0, idx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(idx);
        }
        else
        {
            strLastPath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strLastPath))
        {
            m_strRealFileName = strLastPath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Parses one named file. It returns true at once after any earlier successful load, so
    /// RealLoad never tries the second name after a success.
    /// </summary>
    public Boolean _RealLoad(string strFileName)
    {
        if (m_bRealLoad)   return true;
		
        if (strFileName == string.Empty) return false;

        // Drops configs and chunk loaded flags from earlier partial loads, such as a failed
        // attempt or single-chunk lookups. This makes the chunks get read again from scratch, so
        // m_oMapCfg.Add does not meet keys already present.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null) m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        OBBENOR.CLogProcessor.Instance().LOG_INF("HeroDecomposeTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // Single-file binary: the three maps are unmarshalled in the same order
            // CreateOctetsFile marshals them. Any read error fails the load with m_bRealLoad still
            // false.
            if (FileCount == 1)
            {
                COctetsStream oOctects = new COctetsStream();

                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctects))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("HeroDecomposeTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    oOctects.UnMarshal(m_oMapKey2Line);
                    oOctects.UnMarshal(m_oMapLine2Key);
                    oOctects.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split binary: strFileName here is the index file itself. After it loads, every
                // chunk it lists is read. A failing chunk stops the load with m_bRealLoad still
                // false, while chunks already read stay in m_oMapCfg.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error",  strFileName);
                    return false;
                }

                foreach (var iter in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, iter.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, iter.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;

            return true;
        }
        // Tab text path: an empty or unreadable file counts as a failure.
        string strCntent = m_pFileReader.ReadFile(strFileName);
        if (strCntent == null || strCntent.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("HeroDecomposeTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile pTabFile = new OBBENOR.TxtTabFile(false);
        if (!pTabFile.LoadContent(strCntent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);

            return false;
        }

        // Holds the FragmentID of the most recent row that started a config.
        uint dwCurKey = 0;
        for (int i = 0; i < pTabFile.GetRowCount(); i++)
        {
            // Both the text and the numeric form of FragmentID are read. The text shows whether
            // the cell is blank, because the numeric read is given 0 as its default.
            string strKeyName; pTabFile.GetUtf16StringWithoutEmpty(i, @"FragmentID", string.Empty, out strKeyName);
            UInt32 key; pTabFile.GetUInt32(i, @"FragmentID", 0, out key);

            // A blank FragmentID in the first row is taken as an empty table, which is marked
            // loaded with no configs.
            if (strKeyName == string.Empty && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("HeroDecomposeTable::Load, Column name 'FragmentID' is empty in Row {0}!", i + 3);

                m_bRealLoad = true; 

                return true;
            }

            HeroDecomposeCfg pCfg = null;

            if ((strKeyName != string.Empty && dwCurKey != key) || i == 0)
            {
                 // A key seen earlier but not on the row directly before, such as 5, 7, 5, fails
                 // the whole load.
                 if (_GetHeroDecomposeCfg(key) != null)
                 {
                     OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);

                     return false;
                 }

                 pCfg = new HeroDecomposeCfg();
                 pCfg.m_dwFragmentID = key;
                 pTabFile.GetUInt16(i, @"ItemCount", 0, out pCfg.m_wItemCount);

                 m_oMapCfg[pCfg.m_dwFragmentID] = pCfg;
                 // The stored line number is the row index plus 3, the same offset the log
                 // messages use. The two maps are kept as inverses of each other.
                 m_oMapKey2Line[pCfg.m_dwFragmentID] = (uint)(i + 3);
                 m_oMapLine2Key[(uint)(i + 3)] = pCfg.m_dwFragmentID;
            }
            else
            {
                key = dwCurKey;
            }

            // Fetched again so that dwCurKey follows the config this row belongs to, whether new
            // or continued.
            pCfg = _GetHeroDecomposeCfg(key);
            dwCurKey = pCfg.m_dwFragmentID;
        }

        m_bRealLoad = true;

        return true;
    }

    /// <summary>
    /// Stores the inputs. With bRealLoad false nothing is read until RealLoad or a getter needs the
    /// data.
    /// </summary>
    public Boolean Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, Boolean bRealLoad, Boolean bIsTabFile = true)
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
    /// Writes the binary form of a table parsed from a tab file; binary-sourced tables return
    /// false. Output names derive from m_strRealFileName, so 'hero.txt' yields 'hero.txt.bytes'
    /// and, in split mode, chunks 'hero.txt1.bytes', 'hero.txt2.bytes' and so on. These match the
    /// names _ReadLoadByFileIndex rebuilds from 'hero.txt.bytes'. Existing files are overwritten.
    /// </summary>
    public Boolean CreateOctetsFile()
    {
        if (!m_bIsTabFile) return false;

        if (!m_bRealLoad && !RealLoad()) return false;

        if (FileCount == 1) 
        {
            COctetsStream oOctects = new COctetsStream();
     
            oOctects.Marshal(m_oMapKey2Line);
            oOctects.Marshal(m_oMapLine2Key);
            oOctects.Marshal(m_oMapCfg);

            FileStream pFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

            pFileStream.Write(oOctects.Data(), 0, (Int32)oOctects.Size());

            pFileStream.Flush();

            pFileStream.Close();
        }
        else
        {
            HeroDecomposeTableAbstract oTableAbstract = new HeroDecomposeTableAbstract();
            UInt32 dwTotCountPerFile = 0;
            // Chunk size is the config count divided by FileCount, rounded up. For example, 10
            // configs with FileCount 3 give 4 per file, so chunks 1 and 2 hold 4 each and chunk 3
            // holds the remaining 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwTotCountPerFile = (UInt32)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwTotCountPerFile = (UInt32)m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream oOctetsStream = new COctetsStream();
            // Chunk indices start at 1, since _ReadLoadByFileIndex rejects index 0.
            UInt16 wFileIndex = 1;
            UInt32 dwCurCount = 0;
            FileStream pFileStream = null;
            // Each entry is written as key then config, the pairs _ReadLoadByFileIndex reads back.
            // The index records each key's line and chunk. The chunk's running count is stored
            // after every entry, so its final value is the chunk's size.
            foreach (var iter in m_oMapCfg)
            {
                TableAbstractData oOneTableAbstract = new TableAbstractData();
                oOneTableAbstract.m_dwLine = m_oMapKey2Line[iter.Key];
                oOneTableAbstract.m_dwIndex = wFileIndex;

                oOctetsStream.Marshal(iter.Key);
                oOctetsStream.Marshal(iter.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[iter.Key] = oOneTableAbstract;

                dwCurCount++;
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCurCount;

                // When a chunk is full it is written out, and the stream, counter and chunk index
                // move on to the next chunk.
                if (dwCurCount == dwTotCountPerFile)
                {
                    pFileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);

                    pFileStream.Write(oOctetsStream.Data(), 0, (Int32)oOctetsStream.Size());

                    pFileStream.Flush();

                    pFileStream.Close();

                    oOctetsStream.Clear();

                    dwCurCount = 0;

                    wFileIndex++;
                }
            }

            // Writes the last, partly filled chunk. When the count divides evenly the stream is
            // already empty, so no extra file is made.
            if (oOctetsStream.Size() > 0)
            {
                pFileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);

                pFileStream.Write(oOctetsStream.Data(), 0, (Int32)oOctetsStream.Size());

                pFileStream.Flush();

                pFileStream.Close();

                oOctetsStream.Clear();
            }
            // Reuses the emptied stream for the index file. It writes a compact count with
            // key/entry pairs, then a compact count with chunk index/size pairs, which is the
            // layout _RealLoadTableAbstract parses.
            oOctetsStream.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var iter in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOctetsStream.Marshal(iter.Key);
                oOctetsStream.Marshal(iter.Value);
            }
            
            oOctetsStream.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var iter in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOctetsStream.Marshal(iter.Key);
                oOctetsStream.Marshal(iter.Value);
            }

            pFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

            pFileStream.Write(oOctetsStream.Data(), 0, (Int32)oOctetsStream.Size());

            pFileStream.Flush();

            pFileStream.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns a cached config if one is present. Otherwise text and single-file tables load in
    /// full, while split tables load the index and only the chunk listed for this key. An unknown
    /// key or a failed load gives null.
    /// </summary>
    public HeroDecomposeCfg GetHeroDecomposeCfg(UInt32 key)
    {
        HeroDecomposeCfg pCfg = null;

        if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
        {
            return pCfg;
        }

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return null;
        }
        else 
        {
            if (!_LoadTableAbstract()) return null;

            TableAbstractData pAbstract = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pAbstract))
            {
                return null;
            }
            // The chunk's result is not checked here; the lookup below decides what is returned.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)pAbstract.m_dwIndex);
        }
        

        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);

        return pCfg;
    }

    /// <summary>
    /// A plain lookup with no lazy loading, used while parsing to detect duplicate keys without
    /// starting another load.
    /// </summary>
    private HeroDecomposeCfg _GetHeroDecomposeCfg(UInt32 key)
    {
        HeroDecomposeCfg pCfg = null;

        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }

        return pCfg;
    }

    /// <summary>
    /// Returns the internal dictionary itself, so any change the caller makes changes the table. In
    /// split mode this forces every chunk to be read.
    /// </summary>
    public SortedDictionary<UInt32, HeroDecomposeCfg> GetAllHeroDecomposeCfg()
    {
        if (!m_bRealLoad && !RealLoad()) return null;

        return m_oMapCfg;
    }

    /// <summary>
    /// In split mode only the index is needed, because _RealLoadTableAbstract fills the key/line
    /// maps from it. 0 is returned both for a failed load and for an unknown key.
    /// </summary>
    public UInt32 GetLineByKey(UInt32 key)
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if(!m_bRealLoad && !RealLoad()) return 0;
        }
        else
        {
            if (!_LoadTableAbstract()) return 0;
        }

        UInt32 dwLine = 0;

        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }

    /// <summary>
    /// Counts key/line entries. In split mode these come from the index, so no chunk is read.
    /// </summary>
    public UInt32 GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return 0;
        }
        else
        {
            if (!_LoadTableAbstract()) return 0;
        }
        
        return (UInt32)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// The reverse of GetLineByKey, with the same loading rule. key stays 0 whenever false is
    /// returned.
    /// </summary>
    public Boolean GetKeyByLine(UInt32 dwLine, out UInt32 key)
    {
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
    /// Loads everything, then rebuilds the configs keyed by line number so that they come out in
    /// source row order.
    /// </summary>
    public SortedDictionary<UInt32, HeroDecomposeCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad()) return null;

        SortedDictionary<UInt32, HeroDecomposeCfg> oSortedDictionary = new SortedDictionary<UInt32, HeroDecomposeCfg>();

        foreach (var iter in m_oMapLine2Key)
        {
            HeroDecomposeCfg pCfg = GetHeroDecomposeCfg(iter.Value);
            if (pCfg != null)
            {
                oSortedDictionary.Add(iter.Key, pCfg);
            }
        }

        return oSortedDictionary;
    }

    public Boolean HasRealLoad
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
    /// Reads one chunk file into m_oMapCfg, at most once per index. It requires the index to be
    /// loaded and a chunk index of at least 1.
    /// </summary>
    private Boolean _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
    {
        if (wFileIndex == 0) return false;

        if (m_oTableAbstract == null) return false;

        Boolean bIsLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bIsLoaded) && bIsLoaded)
        {
            return true;
        }


        // A chunk missing from the index, or listed with 0 entries, is marked loaded without
        // reading any file.
        UInt32 dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);

        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("HeroDecomposeTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oOctects = new COctetsStream();
        // The chunk name is built by inserting the index after '.txt', so 'hero.txt.bytes' with
        // index 2 becomes 'hero.txt2.bytes'. A path without '.txt.' is used unchanged.
        string finalPath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(finalPath, oOctects))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("HeroDecomposeTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Reads exactly as many key/config pairs as the index lists. A short file, or a key
            // already present (Add throws), lands in the catch. The chunk then stays unmarked, so
            // a later call tries it again.
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                UInt32 key = 0;

                HeroDecomposeCfg pCfg = new HeroDecomposeCfg();
                oOctects.UnMarshal(ref key); oOctects.UnMarshal(pCfg);

                m_oMapCfg.Add(key, pCfg);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Parses the index file once. After the first success, later calls return true without
    /// reading, whatever path they pass. Only split binary tables use an index.
    /// </summary>
    private Boolean _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (FileCount == 1) return false;

        if (m_bIsTabFile) return false;

        if (strFilePath == string.Empty) return false;

        // Parsed into a local object and stored only after the whole file is read. A failed parse
        // leaves m_oTableAbstract null, so a later call can retry.
        HeroDecomposeTableAbstract oTableAbstract = new HeroDecomposeTableAbstract();

        OBBENOR.CLogProcessor.Instance().LOG_INF("HeroDecomposeTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        string finalPath = strFilePath;
        COctetsStream oOctects = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(finalPath, oOctects))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            UInt32 dwCount = 0;
            oOctects.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                uint key = 0;

                TableAbstractData pTableAbstract = new TableAbstractData();
                oOctects.UnMarshal(ref key); oOctects.UnMarshal(pTableAbstract);

                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, pTableAbstract);
            }

            oOctects.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                UInt16 wFileIndex = 0;
                UInt32 dwCount1 = 0;
                oOctects.UnMarshal(ref wFileIndex); oOctects.UnMarshal(ref dwCount1);
                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwCount1);
                // Every listed chunk starts out unloaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("HeroDecomposeTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = oTableAbstract;

        // Copies each key's line into the key/line maps, which is why line queries work in split
        // mode without reading any chunk.
        foreach (var iter in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[iter.Key] = iter.Value.m_dwLine;
            m_oMapLine2Key[iter.Value.m_dwLine] = iter.Key;
        }

        return true;
    }

    public HeroDecomposeTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Always succeeds; no further validation is done.
    /// </summary>
    public Boolean Check()
    {
        return true;
    }

    private CTableMgr                           m_oTableMgr;                // 表管理器
    private string                            m_strFileName;              // 配置文件名
    /// <summary>
    /// The name that actually loaded, either m_strFileName or its suffixed variant; null until a
    /// load succeeds.
    /// </summary>
    private string                            m_strRealFileName;          // 真实配置文件名
    private Boolean                             m_bRealLoad;                // 是否已真实加载过配置文件（如果未加载过，Get相关配置会自动触发加载配置文件）
    private Boolean                             m_bIsTabFile;               // 是否是普通的tab配置文件
    private OBBENOR.IFileReader       m_pFileReader;              // 文件读取器

    /// <summary>
    /// Null until a split-mode index file has been parsed; text and single-file tables never set
    /// it.
    /// </summary>
    private HeroDecomposeTableAbstract            m_oTableAbstract;                     // 索引信息

    /// <summary>
    /// Index of a split binary table: per chunk, a loaded flag and an entry count; per key, its
    /// line and chunk index.
    /// </summary>
    public class HeroDecomposeTableAbstract
    {
        public SortedDictionary<ushort, Boolean> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, Boolean>();

        public SortedDictionary<ushort, UInt32> m_oMapFileIndex2Count = new SortedDictionary<ushort, UInt32>();

        public SortedDictionary<UInt32, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt32, TableAbstractData>();
    }

    private SortedDictionary<UInt32, UInt32>            m_oMapKey2Line = new SortedDictionary<UInt32, UInt32>();     // Map<ID, 行>		(用来查询 指定id在哪一行)
    private SortedDictionary<UInt32, UInt32>            m_oMapLine2Key = new SortedDictionary<UInt32, UInt32>();     // Map<行, ID>		(用来查询 哪一行对应于哪个id)
    private SortedDictionary<UInt32, HeroDecomposeCfg>   m_oMapCfg = new SortedDictionary<UInt32, HeroDecomposeCfg>();       // 表配置
}
