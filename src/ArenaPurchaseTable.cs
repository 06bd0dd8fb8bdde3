/*
 * Loads a table of arena purchase configurations keyed by PurchaseID and answers lookups by key
 * and by source line. The source is either a tab-separated text file or binary octet data. Load
 * stores the reader and file name; RealLoad or a later getter then fills three shared sorted maps:
 * key to line, line to key, and key to config. When FileCount is above 1 and the source is binary,
 * the records are split across numbered part files listed in an index file. The index is read once
 * and each part is read on demand by key. CreateOctetsFile writes these binary forms from a loaded
 * text table.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;

#endregion

public class ArenaPurchaseTable
{
    /// <summary>
    /// Number of binary part files a table is split into; 1 means a single combined file. It is
    /// static, so every instance of this class shares the same value.
    /// </summary>
    public static uint FileCount = 1;
    
    private CTableMgr m_oTableMgr;

    private string m_strFileName;

    /// <summary>
    /// Name that actually loaded, either the plain name or the suffixed fallback. CreateOctetsFile
    /// uses it as the base for output names, and part lookups use it as the base for part file
    /// names.
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// Set only after a full parse succeeds, after which _RealLoad returns at once. Nothing in this
    /// class clears it, so the table is parsed at most once per instance.
    /// </summary>
    private bool m_bRealLoad;

    /// <summary>
    /// True for a tab-separated text source and false for binary octet data. It also decides
    /// whether the split-file path can be taken at all.
    /// </summary>
    private bool m_bIsTabFile;

    private OBBENOR.IFileReader m_pFileReader;

    /// <summary>
    /// Stays null until _RealLoadTableAbstract succeeds, so a null value means the split index has
    /// not been read.
    /// </summary>
    private ArenaPurchaseTableAbstract m_oTableAbstract;

    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();

    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();

    private SortedDictionary<uint, ArenaPurchaseConf> m_oMapCfg = new SortedDictionary<uint, ArenaPurchaseConf>();

    /// <summary>
    /// Index for split binary data. Per part number it holds a loaded flag and a record count, and
    /// per key it holds the record's line and part number.
    /// </summary>
    public class ArenaPurchaseTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();

        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();

        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData =
            new SortedDictionary<uint, TableAbstractData>();
    }

    /// <summary>
    /// Returns at once if the index and the real name are both set. Otherwise it tries the plain
    /// name, then a name with the table manager's suffix inserted before the extension, the same
    /// way RealLoad does.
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

        string strFileName = string.Empty;
        int dotPos = m_strFileName.LastIndexOf('.');
        if (dotPos >= 0)
        {
            // With a trailing "bytes" extension the suffix goes before the previous extension
            // instead. For example, "Arena.txt.bytes" with suffix "sfx" becomes
            // "Arena_sfx.txt.bytes", and "Arena" with no dot becomes "Arena_sfx".
            if (m_strFileName.Substring(dotPos + 1) == "bytes")
            {
                int dotPos2 = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                if (dotPos2 >= 0)
                {
                    dotPos = dotPos2;
                }
            }

            strFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix +
                          m_strFileName.Substring(dotPos);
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
    /// Tries the configured name first, then the suffixed fallback name. The first name that loads
    /// is recorded in m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = string.Empty;
        int dotPos = m_strFileName.LastIndexOf('.');
        if (dotPos >= 0)
        {
            if (m_strFileName.Substring(dotPos + 1) == "bytes")
            {
                int dotPos2 = m_strFileName.Substring(0, dotPos).LastIndexOf('.');
                if (dotPos2 >= 0)
                {
                    dotPos = dotPos2;
                }
            }

            strFileName = m_strFileName.Substring(0, dotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix +
                          m_strFileName.Substring(dotPos);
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

    public bool _RealLoad(string strFileName)
    {
        // Once loaded, any later call succeeds without reading anything, whatever name is passed
        // in.
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == string.Empty)
        {
            return false;
        }

        // Clearing the configs and resetting every loaded flag lets the part reads below add each
        // record again. Without this, Map.Add would hit keys that an earlier on-demand read had
        // already inserted.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            foreach (var wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }

        OBBENOR.CLogProcessor.Instance()
            .LOG_INF("ArenaPurchaseTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                // The stream must contain the three maps in the order CreateOctetsFile writes
                // them: key to line, then line to key, then configs.
                COctetsStream oOctets = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctets))
                {
                    OBBENOR.CLogProcessor.Instance()
                        .LOG_INF("ArenaPurchaseTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    oOctets.UnMarshal(m_oMapKey2Line);
                    oOctets.UnMarshal(m_oMapLine2Key);
                    oOctets.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance()
                        .LOG_CRI("ArenaPurchaseTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // In split mode the index is read first, then every part it lists. Any failing
                // part makes the whole load fail, and m_bRealLoad stays false.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance()
                        .LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (var it in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, it.Key))
                    {
                        OBBENOR.CLogProcessor.Instance()
                            .LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error",
                                strFileName, it.Key);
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
            OBBENOR.CLogProcessor.Instance().LOG_INF("ArenaPurchaseTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile oTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTabFile.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the key of the record that the previous row belonged to. A row with an empty
        // PurchaseID, or with the same PurchaseID, continues that record instead of creating a new
        // one.
        uint curPurchaseID = 0;
        for (int i = 0; i < oTabFile.GetRowCount(); ++i)
        {
            string strKeyDes;
            oTabFile.GetUtf16StringWithoutEmpty(i, "PurchaseID", string.Empty, out strKeyDes);

            uint key = 0;
            oTabFile.GetUInt32(i, "PurchaseID", 0, out key);
            // An empty PurchaseID in the first row is accepted as an empty table and marked as
            // loaded.
            if (strKeyDes == string.Empty && (0 == i))
            {
                OBBENOR.CLogProcessor.Instance()
                    .LOG_INF("ArenaPurchaseTable::Load, Column name 'PurchaseID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            ArenaPurchaseConf pCfg = null;

            // Row 0 always starts a record. For example, PurchaseIDs 5, empty, 7 give records 5
            // and 7, and row 1 continues record 5. A following 5 after 7 starts a record again, so
            // it fails as a duplicate.
            if ((strKeyDes != string.Empty && curPurchaseID != key) || (0 == i))
            {
                // A duplicate key fails the load but leaves the rows added so far in the maps,
                // with m_bRealLoad still false.
                if (_GetArenaPurchaseConf(key) != null)
                {
                    OBBENOR.CLogProcessor.Instance()
                        .LOG_CRI("ArenaPurchaseTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                pCfg = new ArenaPurchaseConf();
                pCfg.m_dwPurchaseID = key;

                // Missing cells default to 0 for each of these three fields.
                oTabFile.GetUInt32(i, "DayArenaTimes", 0, out pCfg.m_dwDayArenaTimes);
                oTabFile.GetUInt32(i, "ArenaFightTime", 0, out pCfg.m_dwArenaFightTime);
                oTabFile.GetUInt32(i, "ArenaRevengeCost", 0, out pCfg.m_dwArenaRevengeCost);

                m_oMapCfg[pCfg.m_dwPurchaseID] = pCfg;

                m_oMapKey2Line[pCfg.m_dwPurchaseID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = pCfg.m_dwPurchaseID;
            }
            else
            {
                // A continuation row reuses the current record's key and reads no fields of its
                // own.
                key = curPurchaseID;
            }

            // Re-fetches the record so curPurchaseID follows the record just created or continued.
            pCfg = _GetArenaPurchaseConf(key);
            curPurchaseID = pCfg.m_dwPurchaseID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read here. The first getter then triggers either RealLoad or
    /// an index load.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad,
        bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad) return RealLoad();

        return true;
    }

    /// <summary>
    /// Works only from a text source, loading it first if needed, and writes the binary forms next
    /// to the real file name.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad) if (!RealLoad()) return false;


        if (FileCount == 1)
        {
            // Single-file form: the three maps are written into one file named realname +
            // ".bytes".
            COctetsStream oOctets = new COctetsStream();

            oOctets.Marshal(m_oMapKey2Line);
            oOctets.Marshal(m_oMapLine2Key);
            oOctets.Marshal(m_oMapCfg);

            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oOctets.Data(), 0, (int)oOctets.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            ArenaPurchaseTableAbstract oTableAbstract = new ArenaPurchaseTableAbstract();

            uint count = 0;
            // Records per part is the ceiling of config count divided by FileCount. For example,
            // 10 configs with FileCount 3 gives 4 per part, so parts 1 to 3 hold 4, 4 and 2
            // records.
            if ((m_oMapCfg.Count % FileCount) == 0)
            {
                count = ((uint)(m_oMapCfg.Count) / FileCount);
            }
            else
            {
                count = ((uint)(m_oMapCfg.Count) / FileCount + 1);
            }

            COctetsStream oBuf = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwTag = 0;
            FileStream fs = null;
            // Each record is written as its key followed by its config, in ascending key order. A
            // part file is named realname + part number + ".bytes", and part numbers start at 1.
            foreach (var it in m_oMapCfg)
            {
                TableAbstractData oAbstractData = new TableAbstractData();
                oAbstractData.m_dwLine = m_oMapKey2Line[it.Key];
                oAbstractData.m_dwIndex = wFileIndex;
                oBuf.Marshal(it.Key);
                oBuf.Marshal(it.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[it.Key] = oAbstractData;

                ++dwTag;
                // Rewritten on every record so that the entry ends up holding the final record
                // count of each part.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwTag;
                if (dwTag == count)
                {
                    fs = new FileStream(m_strRealFileName + wFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(oBuf.Data(), 0, (int)oBuf.Size());
                    fs.Flush();
                    fs.Close();

                    oBuf.Clear();
                    dwTag = 0;
                    ++wFileIndex;
                }
            }

            // Writes the last part when it holds fewer than the full per-part count.
            if (oBuf.Size() > 0)
            {
                fs = new FileStream(m_strRealFileName + wFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(oBuf.Data(), 0, (int)oBuf.Size());
                fs.Flush();
                fs.Close();
                oBuf.Clear();
            }

            // Index layout: a compact count followed by key and abstract pairs, then a compact
            // count followed by part number and record count pairs. _RealLoadTableAbstract reads
            // the data back in this same order.
            oBuf.PushBackCompactUint32((uint)(oTableAbstract.m_oMapKey2TableAbstractData.Count));
            foreach (var it in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oBuf.Marshal(it.Key);
                oBuf.Marshal(it.Value);
            }

            oBuf.PushBackCompactUint32((uint)(oTableAbstract.m_oMapFileIndex2Count.Count));
            foreach (var it in oTableAbstract.m_oMapFileIndex2Count)
            {
                oBuf.Marshal(it.Key);
                oBuf.Marshal(it.Value);
            }

            fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oBuf.Data(), 0, (int)oBuf.Size());
            fs.Flush();
            fs.Close();
        }

        return true;
    }

    /// <summary>
    /// A cached config is returned at once. For a single-file or text source a miss triggers the
    /// full load. For split binary it reads the index, finds the key's part, reads only that part,
    /// and then looks the key up again.
    /// </summary>
    public ArenaPurchaseConf GetArenaPurchaseConf(uint key)
    {
        ArenaPurchaseConf value = null;
        if (m_oMapCfg.TryGetValue(key, out value) && value != null)
        {
            return value;
        }

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad()) return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractData pAbstractData = null;
            // A key absent from the index returns null without reading any part.
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pAbstractData))
            {
                return null;
            }

            // The result is ignored; if the part fails to load, the lookup below simply returns
            // null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)pAbstractData.m_dwIndex);
        }

        value = null;
        m_oMapCfg.TryGetValue(key, out value);
        return value;
    }

    /// <summary>
    /// Plain map lookup that never triggers loading. It is used during text parsing to detect
    /// duplicate keys.
    /// </summary>
    private ArenaPurchaseConf _GetArenaPurchaseConf(uint key)
    {
        ArenaPurchaseConf value = null;
        if (!m_oMapCfg.TryGetValue(key, out value))
        {
            return null;
        }

        return value;
    }

    /// <summary>
    /// Returns the live config map rather than a copy, so a caller's changes affect the table. In
    /// split binary mode RealLoad reads every part first.
    /// </summary>
    public SortedDictionary<uint, ArenaPurchaseConf> GetAllArenaPurchaseConf()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad()) return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// Returns 0 for an unknown key or a failed load. Real lines start at 3, so 0 cannot be a real
    /// line. In split mode only the index is read.
    /// </summary>
    public uint GetLineByKey(uint key)
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad) if (!RealLoad()) return 0;
        }
        else
        {
            if (!_LoadTableAbstract()) return 0;
        }

        uint line = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out line)) return 0;
        return line;
    }

    /// <summary>
    /// Counts the key-to-line entries. In split binary mode these come from the index, so no part
    /// file is read.
    /// </summary>
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad) if (!RealLoad()) return 0;
        }
        else
        {
            if (!_LoadTableAbstract()) return 0;
        }

        return (uint)(m_oMapKey2Line.Count);
    }

    /// <summary>
    /// On failure the key is left as 0 and the method returns false. In split mode lines come from
    /// the index alone.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad()) return false;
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
    /// Builds a new map keyed by line on every call. Each config is fetched through
    /// GetArenaPurchaseConf, and keys that give no config are skipped.
    /// </summary>
    public SortedDictionary<uint, ArenaPurchaseConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad()) return null;
        }

        SortedDictionary<uint, ArenaPurchaseConf> oTable = new SortedDictionary<uint, ArenaPurchaseConf>();
        foreach (var it in m_oMapLine2Key)
        {
            ArenaPurchaseConf cfg = GetArenaPurchaseConf(it.Value);
            if (cfg != null)
            {
                oTable.Add(it.Key, cfg);
            }
        }

        return oTable;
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
    /// Reads one part file into the config map. Part 0 does not exist, since parts are numbered
    /// from 1.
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

        bool loaded = false;
        // A part already flagged as loaded is not read again.
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out loaded) && loaded)
        {
            return true;
        }

        uint count = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out count);
        // A part with no records, or with no count entry, is marked as loaded without opening any
        // file.
        if (count == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance()
            .LOG_INF("ArenaPurchaseTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oOctets = new COctetsStream();
        // Builds the part file name from the real name. For example, "Arena.txt.bytes" with part 2
        // becomes "Arena.txt2.bytes", which matches the names CreateOctetsFile writes when the
        // real name ends in ".txt".
        string strFile = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");

        if (!m_pFileReader.ReadOctetsFile(strFile, oOctets))
        {
            OBBENOR.CLogProcessor.Instance()
                .LOG_INF("ArenaPurchaseTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint i = 0; i < count; ++i)
            {
                uint key = 0;
                ArenaPurchaseConf pCfg = new ArenaPurchaseConf();
                oOctets.UnMarshal(ref key);
                oOctets.UnMarshal(pCfg);

                // Add throws if the key is already present. The catch below turns that into a
                // failed load and leaves the part unflagged.
                m_oMapCfg.Add(key, pCfg);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance()
                .LOG_CRI("ArenaPurchaseTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error",
                    strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    /// <summary>
    /// Reads the index only for split binary data. It returns false for single-file or text
    /// sources, so callers fall back to the full load.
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

        ArenaPurchaseTableAbstract oTableAbstract = new ArenaPurchaseTableAbstract();

        OBBENOR.CLogProcessor.Instance()
            .LOG_INF("ArenaPurchaseTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oOctets = new COctetsStream();

        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctets))
        {
            OBBENOR.CLogProcessor.Instance()
                .LOG_CRI("ArenaPurchaseTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint count = 0;
            oOctets.PopFrontCompactUint32(ref count);
            for (uint i = 0; i < count; ++i)
            {
                uint key = 0;
                TableAbstractData pData = new TableAbstractData();
                oOctets.UnMarshal(ref key);
                oOctets.UnMarshal(pData);

                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, pData);
            }

            oOctets.PopFrontCompactUint32(ref count);
            for (uint i = 0; i < count; ++i)
            {
                ushort wFileIndex = 0;
                uint fileCount = 0;
                oOctets.UnMarshal(ref wFileIndex);
                oOctets.UnMarshal(ref fileCount);

                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, fileCount);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance()
                .LOG_CRI("ArenaPurchaseTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // The index is assigned only after a complete parse, so a failed parse leaves it null and
        // a later call tries again.
        m_oTableAbstract = oTableAbstract;
        // Copies each key's line into the key and line maps, so line and count queries work before
        // any part file is read.
        foreach (var it in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[it.Key] = it.Value.m_dwLine;
            m_oMapLine2Key[it.Value.m_dwLine] = it.Key;
        }

        return true;
    }

    public ArenaPurchaseTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Performs no validation and always reports success.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }
}
