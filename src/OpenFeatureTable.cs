/*
 * Holds a table of OpenFeatureCfg entries keyed by EOpenFeature. The table is loaded lazily,
 * either from a tab-separated text file or from binary octets files that CreateOctetsFile produces
 * from that text. Load only records the manager, reader, file name and format. RealLoad, or any
 * getter that finds the table unloaded, does the parsing, trying the given name first and then a
 * name with the manager's table suffix inserted. The static FileCount picks the binary layout:
 * with 1, a single file holds the key-to-line, line-to-key and config maps; otherwise configs are
 * split across numbered part files, and an abstract file maps each key to its line and part index.
 * In the split layout the getters read only the abstract, and GetOpenFeatureCfg reads a part file
 * the first time one of its keys is asked for.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class OpenFeatureTable
{
    /// <summary>
    /// Index read from the abstract file in the split binary layout. Part indices start at 1. Count
    /// gives how many entries each part file holds, and Loaded records which parts have already
    /// been merged into the config map.
    /// </summary>
    public class OpenFeatureTableAbstract
    {
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
        public SortedDictionary<EOpenFeature, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<EOpenFeature, TableAbstractData>();
    }
    CTableMgr m_oTableMgr;
    string m_strFileName;
    /// <summary>
    /// The name that actually loaded, either m_strFileName or its suffixed fallback.
    /// CreateOctetsFile output and split part files are named from it.
    /// </summary>
    string m_strRealFileName;
    /// <summary>
    /// Shared by every instance. It must have the same value when the octets files are written and
    /// when they are read, since it selects both the binary layout and the read path.
    /// </summary>
    public static UInt32 FileCount = 1U;
    /// <summary>
    /// Set once a full load succeeds; _RealLoad then returns true at once without rereading.
    /// </summary>
    bool m_bRealLoad;
    bool m_bIsTabFile;
    IFileReader m_pFileReader;
    /// <summary>
    /// Kept in step with m_oMapLine2Key: each config's key and the line it came from. In the split
    /// layout both are filled from the abstract, so they can hold keys whose config has not been
    /// read yet.
    /// </summary>
    SortedDictionary<EOpenFeature, UInt32> m_oMapKey2Line = new SortedDictionary<EOpenFeature, UInt32>();
    SortedDictionary<UInt32, EOpenFeature> m_oMapLine2Key = new SortedDictionary<UInt32, EOpenFeature>();
    SortedDictionary<EOpenFeature, OpenFeatureCfg> m_oMapCfg = new SortedDictionary<EOpenFeature, OpenFeatureCfg>();
    /// <summary>
    /// Null until _RealLoadTableAbstract succeeds; only the split binary layout sets it.
    /// </summary>
    OpenFeatureTableAbstract m_oTableAbstract;

    bool _LoadTableAbstract()
    {
        // Returns early only when the abstract is loaded and a real name is recorded, because
        // later part-file reads are named from m_strRealFileName.
        if (m_oTableAbstract != null && m_strRealFileName != null) return true;
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strTableFileName = string.Empty;
        // Builds the fallback name by inserting '_' and the manager's suffix before the extension,
        // or before the last two extensions when the last one is 'bytes'. With suffix S,
        // 'open.txt' gives 'open_S.txt', 'open.txt.bytes' gives 'open_S.txt.bytes', and a name
        // with no dot gets '_S' appended.
        int dMinorDot = m_strFileName.LastIndexOf('.');
        if (dMinorDot >= 0)
        {
            if (m_strFileName.Substring(dMinorDot + 1) == "bytes")
            {
                int dMinorMajorDot = m_strFileName.Substring(0, dMinorDot).LastIndexOf('.');
                if (dMinorMajorDot >= 0)
                {
                    dMinorDot = dMinorMajorDot;
                }
            }
            strTableFileName = m_strFileName.Substring(0, dMinorDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dMinorDot);
        }
        else
        {
            strTableFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strTableFileName))
        {
            m_strRealFileName = strTableFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the same name-then-fallback search as _LoadTableAbstract, but for a full load; on
    /// success m_strRealFileName records which name worked.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strTableFileName = string.Empty;
        int dMinorDot = m_strFileName.LastIndexOf('.');
        if (dMinorDot >= 0)
        {
            if (m_strFileName.Substring(dMinorDot + 1) == "bytes")
            {
                int dMinorMajorDot = m_strFileName.Substring(0, dMinorDot).LastIndexOf('.');
                if (dMinorMajorDot >= 0)
                {
                    dMinorDot = dMinorMajorDot;
                }
            }
            strTableFileName = m_strFileName.Substring(0, dMinorDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dMinorDot);
        }
        else
        {
            strTableFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strTableFileName))
        {
            m_strRealFileName = strTableFileName;
            return true;
        }
        return false;
    }

    public bool _RealLoad(string strFileName)
    {
        // Once the table is loaded, any later call succeeds without rereading, whatever name is
        // passed.
        if (m_bRealLoad) return true;
        if (strFileName == string.Empty) return false;
        // Clearing the config map and the part loaded flags leaves the line maps untouched. Tab
        // loading overwrites their entries, and the single-file binary path unmarshals into them.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null) m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        CLogProcessor.Instance().LOG_INF("OpenFeatureTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // Single-file layout: the three maps are read back in the order CreateOctetsFile
            // marshals them, so the two orders must stay identical.
            if (FileCount == 1)
            {
                COctetsStream oOctets = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctets))
                {
                    CLogProcessor.Instance().LOG_INF("OpenFeatureTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    oOctets.UnMarshal(m_oMapKey2Line);
                    oOctets.UnMarshal(m_oMapLine2Key);
                    oOctets.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split layout: reads the abstract, then every part it lists. Any failing part
                // fails the whole load and leaves m_bRealLoad false.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (KeyValuePair<UInt16, UInt32> it in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, it.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, it.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }
        // Tab text path: an empty or unreadable file counts as a failed load.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("OpenFeatureTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        OBBENOR.TxtTabFile oTabTxtFile = new TxtTabFile(false);
        if (!oTabTxtFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Carries the key of the config the previous row belonged to, so that following rows can
        // continue it.
        EOpenFeature eOldFeatureType = EOpenFeature.FEATURE_MERIDIAN;
        for (int iRow = 0; iRow < oTabTxtFile.GetRowCount(); iRow++)
        {
            string strFeatureType;
            oTabTxtFile.GetUtf16StringWithoutEmpty(iRow, "FeatureType", string.Empty, out strFeatureType);

            EOpenFeature eCurFeatureType = EOpenFeature.FEATURE_MERIDIAN;
            if (strFeatureType != string.Empty)
            {
                try 
                { 
                    // A string that Enum.Parse rejects throws here and aborts the whole load.
                    eCurFeatureType = (EOpenFeature)(int)System.Enum.Parse(typeof(EOpenFeature), strFeatureType);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::Load, Column name 'FeatureType' is error in Row {0}!", iRow + 3);
                    return false;
                }
                
            }
            // An empty FeatureType in the first row is taken as an empty table and reported as a
            // successful load, with m_oMapCfg left empty.
            if (strFeatureType == string.Empty && iRow == 0)
            {
                CLogProcessor.Instance().LOG_INF("OpenFeatureTable::Load, Column name 'FeatureType' is empty in Row {0}!", iRow + 3);
                m_bRealLoad = true;
                return true;
            }

            OpenFeatureCfg pOpenFeatureCfg = null;
            // A new config starts on the first row, or when the type is non-empty and differs from
            // the previous row's. A blank type, or one equal to the previous row's, continues that
            // config, and that row's columns are ignored. E.g. types A, A, B, blank, A: row 0
            // creates A, row 1 continues A, row 2 creates B, row 3 continues B, and row 4 fails
            // because A already exists.
            if ((strFeatureType != string.Empty && eOldFeatureType != eCurFeatureType) || iRow == 0)
            {
                if (_GetOpenFeatureCfg(eCurFeatureType) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::Load, Error in line {0}, Key '{1}' already exists!", iRow + 3, eCurFeatureType);
                    return false;
                }
                pOpenFeatureCfg = new OpenFeatureCfg();
                pOpenFeatureCfg.m_eFeatureType = eCurFeatureType;
                oTabTxtFile.GetUtf16String(iRow, "Name", string.Empty, out pOpenFeatureCfg.m_strName);
                oTabTxtFile.GetUInt16(iRow, "OpenLevel", (UInt16)0, out pOpenFeatureCfg.m_wOpenLevel);
                oTabTxtFile.GetUInt16(iRow, "CampaignID", (UInt16)0, out pOpenFeatureCfg.m_wCampaignID);
                oTabTxtFile.GetUInt32(iRow, "IconID", 0, out pOpenFeatureCfg.m_dwIconID);
                oTabTxtFile.GetUtf16String(iRow, "HintTip", string.Empty, out pOpenFeatureCfg.m_strHintTip);
                oTabTxtFile.GetBoolean(iRow, "IsShow", false, out pOpenFeatureCfg.m_bIsShow);
                oTabTxtFile.GetFloat(iRow, "IconScale", 0f, out pOpenFeatureCfg.m_fIconScale);

                oTabTxtFile.Getbyte(iRow, "VipLevel", 0, out pOpenFeatureCfg.m_btVipLevel);

                m_oMapCfg[pOpenFeatureCfg.m_eFeatureType] = pOpenFeatureCfg;
                m_oMapKey2Line[pOpenFeatureCfg.m_eFeatureType] = (UInt32)(iRow + 3);
                m_oMapLine2Key[(UInt32)(iRow + 3)] = pOpenFeatureCfg.m_eFeatureType;
            }
            else
            {
                eCurFeatureType = eOldFeatureType;

            }
            // Reread from the map so that eOldFeatureType holds the key of the config this row
            // belongs to.
            pOpenFeatureCfg = _GetOpenFeatureCfg(eCurFeatureType);
            eOldFeatureType = pOpenFeatureCfg.m_eFeatureType;
        }
        m_bRealLoad = true;
        return true;
    }

    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only records the inputs. Without bRealLoad, nothing is read until RealLoad or a getter
        // needs it.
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
    /// Converts the text table into the binary layout that FileCount selects, writing next to
    /// m_strRealFileName. It refuses when the source is already binary.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile) return false;
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        if (FileCount == 1)
        {
            COctetsStream oOctets = new COctetsStream();
            oOctets.Marshal(m_oMapKey2Line);
            oOctets.Marshal(m_oMapLine2Key);
            oOctets.Marshal(m_oMapCfg);

            // Overwrites any existing '<real name>.bytes'.
            FileStream pFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.ReadWrite);
            pFileStream.Write(oOctets.Data(), 0, (Int32)oOctets.Size());
            pFileStream.Flush();
            pFileStream.Close();
        }
        else
        {
            OpenFeatureTableAbstract pAbstract = new OpenFeatureTableAbstract();

            // Entries per part file is the count divided by FileCount, rounded up. E.g. 10 configs
            // with FileCount 3: 10 % 3 is 1, so 4 per file, giving parts 1 and 2 with 4 entries
            // and part 3 with 2. With 4 configs only two parts of 2 are written.
            UInt32 dwCountPerFile = 0U;
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwCountPerFile = (UInt32)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCountPerFile = (UInt32)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oOctets = new COctetsStream();
            UInt16 wFileIndex = 1;
            UInt32 dwCount = 0U;

            FileStream pFileStream = null;

            foreach (KeyValuePair<EOpenFeature, OpenFeatureCfg> it in m_oMapCfg)
            {
                TableAbstractData pTableAbstractData = new TableAbstractData();
                // m_oMapKey2Line has an entry for each config key because the tab load adds both
                // together.
                pTableAbstractData.m_dwLine = m_oMapKey2Line[it.Key];
                pTableAbstractData.m_dwIndex = wFileIndex;

                oOctets.Marshal(it.Key);
                oOctets.Marshal(it.Value);

                pAbstract.m_oMapKey2TableAbstractData[it.Key] = pTableAbstractData;

                ++dwCount;
                // Rewritten on every entry, so it ends up holding the number of entries in this
                // part.
                pAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;

                if (dwCount == dwCountPerFile)
                {
                    // Part files are named by appending the index to the real name, e.g.
                    // 'open.txt' gives 'open.txt1.bytes'; _ReadLoadByFileIndex derives the same
                    // name by rewriting '.txt.'.
                    pFileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.ReadWrite);
                    pFileStream.Write(oOctets.Data(), 0, (Int32)oOctets.Size());
                    pFileStream.Flush();
                    pFileStream.Close();

                    oOctets.Clear();
                    dwCount = 0U;
                    ++wFileIndex;
                }
            }
            // Writes the last, partly filled part.
            if (oOctets.Size() > 0)
            {

                pFileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.ReadWrite);
                pFileStream.Write(oOctets.Data(), 0, (Int32)oOctets.Size());
                pFileStream.Flush();
                pFileStream.Close();

                oOctets.Clear();
            }

            // Abstract layout: a compact count and key/data pairs, then a compact count and
            // index/count pairs. _RealLoadTableAbstract reads it back in this order.
            oOctets.PushBackCompactUint32((UInt32)pAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<EOpenFeature, TableAbstractData> it in pAbstract.m_oMapKey2TableAbstractData)
            {
                oOctets.Marshal(it.Key);
                oOctets.Marshal(it.Value);
            }

            oOctets.PushBackCompactUint32((UInt32)pAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<UInt16, UInt32> it in pAbstract.m_oMapFileIndex2Count)
            {
                oOctets.Marshal(it.Key);
                oOctets.Marshal(it.Value);
            }

            // The abstract takes the plain '<real name>.bytes' name, the same name the single-file
            // layout uses.
            pFileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.ReadWrite);
            pFileStream.Write(oOctets.Data(), 0, (Int32)oOctets.Size());
            pFileStream.Flush();
            pFileStream.Close();
        }
        return true;
    }

    public OpenFeatureCfg GetOpenFeatureCfg(EOpenFeature key)
    {
        OpenFeatureCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (pCfg != null)
            {
                return pCfg;
            }
        }

        // On a miss, text and single-file tables load in full. The split layout reads the abstract
        // and only the part file that holds the key.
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
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractData pTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pTableAbstractData))
            {
                // A key absent from the abstract is in no part file.
                return null;
            }
            // The result is not checked; a failed part read shows up as null from the lookup
            // below.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)pTableAbstractData.m_dwIndex);
        }
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    /// <summary>
    /// A plain lookup with no loading, used while parsing to detect repeated keys.
    /// </summary>
    OpenFeatureCfg _GetOpenFeatureCfg(EOpenFeature key)
    {
        OpenFeatureCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }

    /// <summary>
    /// Returns the table's own map, not a copy, so changes made by the caller change the table.
    /// </summary>
    public SortedDictionary<EOpenFeature, OpenFeatureCfg> GetAllOpenFeatureCfg()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }

    public UInt32 GetLineByKey(EOpenFeature key)
    {
        // In the split layout only the abstract is needed, because it fills the line maps. 0 is
        // returned both on failure and for an unknown key.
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
        UInt32 dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }
        return dwLine;
    }
    public UInt32 GetCount()
    {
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
        // In the split layout this counts every key in the abstract, whether or not its part file
        // has been read.
        return (UInt32)m_oMapKey2Line.Count;
    }
    public bool GetKeyByLine(UInt32 dwLine, out EOpenFeature key)
    {
        // Set before any early return. On a lookup miss, TryGetValue sets the key to the enum's
        // default value instead.
        key = EOpenFeature.FEATURE_MERIDIAN;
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
    public SortedDictionary<UInt32, OpenFeatureCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        SortedDictionary<UInt32, OpenFeatureCfg> oMapLine2Cfg = new SortedDictionary<UInt32, OpenFeatureCfg>();
        // Entries come out ordered by source line; keys whose config cannot be loaded are left
        // out.
        foreach (KeyValuePair<UInt32, EOpenFeature> it in m_oMapLine2Key)
        {
            OpenFeatureCfg pCfg = GetOpenFeatureCfg(it.Value);
            if (pCfg != null)
            {
                oMapLine2Cfg.Add(it.Key, pCfg);
            }
        }
        return oMapLine2Cfg;
    }

    public bool HasRealLoad { get { return m_bRealLoad; } }

    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
    {
        // Part indices start at 1, so 0 is rejected, and reading a part needs the abstract.
        if (wFileIndex == 0) return false;
        if (m_oTableAbstract == null) return false;

        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
            {
                return true;
            }
        }

        UInt32 dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A part with no recorded entries is marked loaded without reading a file. This includes
        // an index the abstract does not list.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("OpenFeatureTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oOctets = new COctetsStream();

        // Derives the part name by putting the index after '.txt', e.g. 'open.txt.bytes' with
        // index 2 gives 'open.txt2.bytes'. A path without '.txt.' is left unchanged.
        string strFilePath2 = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFilePath2, oOctets))
        {
            CLogProcessor.Instance().LOG_INF("OpenFeatureTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            // Reads exactly the count taken from the abstract. Add throws on a key already in the
            // map; that is caught like a decode error and fails the part without marking it
            // loaded.
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                EOpenFeature key = EOpenFeature.FEATURE_MERIDIAN;
                OpenFeatureCfg pTableCfg = new OpenFeatureCfg();
                oOctets.UnMarshal(ref key);
                oOctets.UnMarshal(pTableCfg);
                m_oMapCfg.Add(key, pTableCfg);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    bool _RealLoadTableAbstract(string strFilePath)
    {
        // Only the split binary layout has an abstract, and once read it is never reloaded.
        if (m_oTableAbstract != null) return true;
        if (FileCount == 1) return false;
        if (m_bIsTabFile) return false;
        if (strFilePath == string.Empty) return false;

        OpenFeatureTableAbstract pAbstract = new OpenFeatureTableAbstract();

        CLogProcessor.Instance().LOG_INF("OpenFeatureTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oOctets = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctets))
        {
            CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            UInt32 dwCount = 0;

            oOctets.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                EOpenFeature key = EOpenFeature.FEATURE_MERIDIAN;
                TableAbstractData pTableAbstractData = new TableAbstractData();
                oOctets.UnMarshal(ref key);
                oOctets.UnMarshal(pTableAbstractData);
                pAbstract.m_oMapKey2TableAbstractData.Add(key, pTableAbstractData);
            }

            oOctets.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                UInt16 wFileIndex = 0;
                UInt32 dwCount2 = 0;
                oOctets.UnMarshal(ref wFileIndex);
                oOctets.UnMarshal(ref dwCount2);
                // Add throws on a repeated index (or, above, a repeated key), which is caught and
                // fails the read.
                pAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwCount2);
                pAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("OpenFeatureTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after the whole abstract has decoded, so a failed read leaves it null and
        // a later call retries.
        m_oTableAbstract = pAbstract;
        // Copying the lines into the key/line maps lets line lookups and counts work before any
        // part file is read.
        foreach (KeyValuePair<EOpenFeature, TableAbstractData> it in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[it.Key] = it.Value.m_dwLine;
            m_oMapLine2Key[it.Value.m_dwLine] = it.Key;
        }

        return true;
    }
    /// <summary>
    /// Null unless the split binary abstract has been read.
    /// </summary>
    public OpenFeatureTableAbstract TableAbstract { get { return m_oTableAbstract; } }

    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }
}
