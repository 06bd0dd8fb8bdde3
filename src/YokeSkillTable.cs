/*
 * Loads a table of per-role yoke skill settings keyed by RoleID, either by parsing a tab-separated
 * text file or by unmarshalling binary octet files, and can write the binary form back out. Load
 * only records the file name and reader and loads at once if asked; otherwise the accessors load
 * on first use through RealLoad. When FileCount is 1 the binary form is one file holding the
 * key-to-line, line-to-key and config maps. Otherwise CreateOctetsFile splits the configs across
 * numbered chunk files plus an index file, and key lookups load only the chunk that holds the key.
 * All methods share m_oMapCfg, the two line maps, m_bRealLoad and m_oTableAbstract.
 */
using System.Collections.Generic;

public class YokeSkillTable
{
    /// <summary>
    /// Static, so one value governs every instance; 1 selects the single binary file layout, and
    /// any other value selects the split chunk-plus-index layout for binary sources.
    /// </summary>
    public static uint FileCount = 1;
    /// <summary>
    /// Loads only the split-mode index, never the configs, trying the plain file name first and
    /// then the suffixed name. With suffix "en", "skill.txt.bytes" becomes "skill_en.txt.bytes",
    /// because a trailing ".bytes" moves the insert point back to the previous dot. "skill.txt"
    /// becomes "skill_en.txt", and "skill" becomes "skill_en". It fails in single-file or text
    /// mode, because _RealLoadTableAbstract refuses both.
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
        string strTableAbstractFileName = string.Empty;
        int nDotPosition = m_strFileName.LastIndexOf('.');
        if (nDotPosition >= 0)
        {
            if (m_strFileName.Substring(nDotPosition + 1) == "bytes")
            {
                int nSecondDotPosition = m_strFileName.Substring(0, nDotPosition).LastIndexOf('.');
                if (nSecondDotPosition >= 0)
                {
                    nDotPosition = nSecondDotPosition;
                }
            }
            strTableAbstractFileName = m_strFileName.Substring(0, nDotPosition)
                + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPosition);
        }
        else
        {
            strTableAbstractFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strTableAbstractFileName))
        {
            m_strRealFileName = strTableAbstractFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Full load with the same plain-then-suffixed fallback naming as _LoadTableAbstract. Whichever
    /// name succeeds is kept in m_strRealFileName, which CreateOctetsFile later uses as the base
    /// for its output names.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strTabFileName = string.Empty;
        int nDotPosition = m_strFileName.LastIndexOf('.');
        if (nDotPosition >= 0)
        {
            if (m_strFileName.Substring(nDotPosition + 1) == "bytes")
            {
                int nSecondDotPosition = m_strFileName.Substring(0, nDotPosition).LastIndexOf('.');
                if (nSecondDotPosition >= 0)
                {
                    nDotPosition = nSecondDotPosition;
                }
            }
            strTabFileName = m_strFileName.Substring(0, nDotPosition)
                + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPosition);
        }
        else
        {
            strTabFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strTabFileName))
        {
            m_strRealFileName = strTabFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true at once once any earlier load has succeeded, whatever name is passed now.
    /// Before reading, it empties the config map and resets every chunk's loaded flag, so configs
    /// come only from this read.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == string.Empty)
            return false;

        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        OBBENOR.CLogProcessor.Instance().LOG_INF("YokeSkillTable::Load, Begin Load file '{0}'", strFileName);

        // Binary source: the single-file branch or the split branch runs, then the table is marked
        // loaded.
        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream oOctetsStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("YokeSkillTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // Unmarshal order must match the Marshal order in CreateOctetsFile:
                    // key-to-line, line-to-key, then configs.
                    oOctetsStream.UnMarshal(m_oMapKey2Line);
                    oOctetsStream.UnMarshal(m_oMapLine2Key);
                    oOctetsStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeSkillTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split mode reads the index first, then every chunk it lists; the first failing
                // chunk aborts the whole load.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (var pair in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, pair.Key))
                    {
						OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, pair.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        // Text source: an empty or unreadable file is a failure, not an empty table.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("YokeSkillTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile oTxtTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Holds the RoleID of the previous row, so that rows with an empty RoleID add their skills
        // to the role above them.
        uint dwLastKey = 0;
        for (int i = 0; i < oTxtTabFile.GetRowCount(); ++i)
        {
            string strKey;
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RoleID", string.Empty, out strKey);
            uint dwKey = 0;
            oTxtTabFile.GetUInt32(i, "RoleID", 0, out dwKey);

            if (strKey == string.Empty && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("YokeSkillTable::Load, Column name 'RoleID' is empty in Row {0}!",
                                            i + 3);
                m_bRealLoad = true;
                return true;
            }

            YokeSkillCfg pTableCfg = null;
            // && binds tighter than ||, so a new record starts on row 0, or when a row has a
            // non-empty RoleID that differs from the previous row's. A row that repeats the
            // previous RoleID adds to that record, while a RoleID that returns after another role
            // hits the duplicate check below.
            if (strKey != string.Empty && dwLastKey != dwKey || i == 0)
            {
                // _GetYokeSkillCfg does no loading, so this only finds records created earlier in
                // this parse.
                if (_GetYokeSkillCfg(dwKey) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeSkillTable::Load, Error in line {0}, Key '{1}' already exists!",
                                                i + 3, dwKey);
                    return false;
                }

                pTableCfg = new YokeSkillCfg();
                pTableCfg.m_dwRoleID = dwKey;
                m_oMapCfg[pTableCfg.m_dwRoleID] = pTableCfg;
                // Both line maps store the 3-based file line, so GetLineByKey and GetKeyByLine
                // report positions in the text file.
                m_oMapKey2Line[pTableCfg.m_dwRoleID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = pTableCfg.m_dwRoleID;
            }
            else
            {
                // Continuation row: an empty RoleID reuses the previous role.
                dwKey = dwLastKey;
            }

            // Fetched again so that both branches above end with the record this row belongs to.
            pTableCfg = _GetYokeSkillCfg(dwKey);

            bool bExist = false;
            uint Condition = 0;
            string strCondition;
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "YokeSkillCondition", string.Empty, out strCondition);
            // A row with no YokeSkillCondition adds nothing, but it still keeps the current role
            // for the rows after it.
            bExist = strCondition != string.Empty;
            if (bExist)
            {
                oTxtTabFile.GetUInt32(i, "YokeSkillCondition", 0, out Condition);

                List<uint> listYokeSkillList = new List<uint>();
                string strYokeSkillList;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "YokeSkillID", string.Empty, out strYokeSkillList);
                // YokeSkillID holds a '|'-separated list. If StringUtility.ToArray returns false,
                // the whole load fails.
                if (!OBBENOR.StringUtility.ToArray(strYokeSkillList, '|', listYokeSkillList))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeSkillTable::Load, Column name 'YokeSkillID' is error in Row {0}!", i + 3);
                    return false;
                }
                // A condition seen again for the same role replaces the earlier list.
                pTableCfg.m_oYokeSkillMap[Condition] = listYokeSkillList;
            }
            dwLastKey = pTableCfg.m_dwRoleID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the manager, file name and reader used by every later load. bIsTabFile defaults to
    /// true, and with bRealLoad false nothing is read until an accessor needs the data.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// Writes binary files from a text source only, loading it first if needed. The output names
    /// come from m_strRealFileName, so they follow whichever name RealLoad actually opened.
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

        // Single file: "skill.txt" is written as "skill.txt.bytes", with the maps in the order
        // _RealLoad reads them back.
        if (FileCount == 1)
        {
            COctetsStream oOctetsStream = new COctetsStream();
            oOctetsStream.Marshal(m_oMapKey2Line);
            oOctetsStream.Marshal(m_oMapLine2Key);
            oOctetsStream.Marshal(m_oMapCfg);

            System.IO.FileStream pFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            pFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            pFileStream.Flush();
            pFileStream.Close();
        }
        else
        {
            YokeSkillTableAbstract oTableAbstract = new YokeSkillTableAbstract();
            uint dwCount = 0;
            // Per-chunk size is the ceiling of configs / FileCount. For example, 10 configs with
            // FileCount 3 gives 10 % 3 = 1, so 10 / 3 + 1 = 4 per chunk: chunks 1 and 2 hold 4
            // each and chunk 3 holds 2.
            if (m_oMapCfg.Count % FileCount == 0)
                dwCount = (uint)m_oMapCfg.Count / FileCount;
            else
                dwCount = (uint)m_oMapCfg.Count / FileCount + 1;

            COctetsStream oOctetsStream = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwCount2 = 0;
            System.IO.FileStream pFileStream = null;
            // SortedDictionary iterates in ascending key order, so each chunk holds a contiguous
            // key range.
            foreach (var pair in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[pair.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;

                oOctetsStream.Marshal(pair.Key);
                oOctetsStream.Marshal(pair.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[pair.Key] = oTableAbstractData;

                ++dwCount2;
                // Overwritten on each entry, so it ends up as the number of entries in that chunk,
                // which _ReadLoadByFileIndex uses as its read count.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount2;

                // A full chunk goes to "<real name><index>.bytes", for example "skill.txt1.bytes".
                // The stream and counter are then reset and the index advances.
                if (dwCount2 == dwCount)
                {
                    pFileStream = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    pFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                    pFileStream.Flush();
                    pFileStream.Close();
                    oOctetsStream.Clear();
                    dwCount2 = 0;
                    ++wFileIndex;
                }
            }

            // 剩余数据处理
            if (oOctetsStream.Size() > 0)
            {
                // Writes the last, partly filled chunk under the current index.
                pFileStream = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                pFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                pFileStream.Flush();
                pFileStream.Close();
                oOctetsStream.Clear();
            }

            // Index layout: a compact count, then key and abstract-data pairs, then a compact
            // count, then chunk index and entry count pairs. _RealLoadTableAbstract reads them in
            // this order.
            oOctetsStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var pair in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOctetsStream.Marshal(pair.Key);
                oOctetsStream.Marshal(pair.Value);
            }
            oOctetsStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var pair in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOctetsStream.Marshal(pair.Key);
                oOctetsStream.Marshal(pair.Value);
            }

            // The index file takes the un-numbered ".bytes" name, the same name the single-file
            // layout uses.
            pFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            pFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            pFileStream.Flush();
            pFileStream.Close();
        }
        return true;
    }

    /// <summary>
    /// Returns a cached config if present. In single-file or text mode it runs a full load. In
    /// split mode it loads the index, then only the chunk that holds the key. The chunk load's
    /// result is ignored, so a failed chunk simply gives null from the final lookup.
    /// </summary>
    public YokeSkillCfg GetYokeSkillCfg(uint key)
    {
        YokeSkillCfg pTableCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pTableCfg))
        {
            if (pTableCfg != null)
            {
                return pTableCfg;
            }
        }

        // Text sources always take the full-load path, even when FileCount is not 1.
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
            // Chunk numbers are stored as uint but written from a ushort counter, so this cast
            // keeps the value.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }

        pTableCfg = null;
        m_oMapCfg.TryGetValue(key, out pTableCfg);
        return pTableCfg;
    }

    /// <summary>
    /// Plain lookup with no loading. The text parser uses it for its duplicate check and to reach
    /// the current record.
    /// </summary>
    YokeSkillCfg _GetYokeSkillCfg(uint key)
    {
        YokeSkillCfg pTableCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pTableCfg))
        {
            return null;
        }
        return pTableCfg;
    }

    /// <summary>
    /// Returns the internal map itself, so changes a caller makes alter the table.
    /// </summary>
    public SortedDictionary<uint, YokeSkillCfg> GetAllYokeSkillCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// Returns 0 on a failed load or an unknown key. In split mode only the index is needed,
    /// because _RealLoadTableAbstract fills the line maps from it.
    /// </summary>
    public uint GetLineByKey(uint key)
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
        uint line = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out line))
        {
            return 0;
        }
        return line;
    }

    /// <summary>
    /// Counts the key-to-line map rather than the configs, so in split mode it needs only the
    /// index, not the chunks.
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
    /// key is set to 0 before any early return, so it is defined whenever the method returns false.
    /// </summary>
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
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds a new map keyed by file line, so iteration follows file order, not RoleID order. Keys
    /// whose config cannot be fetched are skipped.
    /// </summary>
    public SortedDictionary<uint, YokeSkillCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        SortedDictionary<uint, YokeSkillCfg> mapSorted = new SortedDictionary<uint, YokeSkillCfg>();
        foreach (KeyValuePair<uint, uint> pair in m_oMapLine2Key)
        {
            YokeSkillCfg pTableCfg = GetYokeSkillCfg(pair.Value);
            if (pTableCfg == null)
            {
                continue;
            }

            mapSorted.Add(pair.Key, pTableCfg);
        }
        return mapSorted;
    }

    public bool HasRealLoad { get { return m_bRealLoad; } }
    public string GetFileName() { return m_strFileName; }
    public string GetRealFileName() { return m_strRealFileName; }

    /// <summary>
    /// Loads one split-mode chunk into m_oMapCfg. Chunk numbering starts at 1, so index 0 is
    /// rejected. The index must already be loaded.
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
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
            {
                return true;
            }
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An index with no recorded entries is marked loaded without reading a file.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("YokeSkillTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oOctetsStream = new COctetsStream();
        // Turns the index path into the chunk path, for example "skill.txt.bytes" into
        // "skill.txt2.bytes" for chunk 2, matching the names CreateOctetsFile writes.
        string strFilePath2 = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFilePath2, oOctetsStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("YokeSkillTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (uint i = 0; i < dwCount; ++i)
            {
                uint key = 0;
                YokeSkillCfg pYokeSkillCfg = new YokeSkillCfg();
                oOctetsStream.UnMarshal(ref key);
                oOctetsStream.UnMarshal(pYokeSkillCfg);
                // Add throws on a key that is already present. That exception is caught below, so
                // it is logged as an unmarshal error and the chunk stays unloaded.
                m_oMapCfg.Add(key, pYokeSkillCfg);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeSkillTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the split-mode index file at most once. It refuses single-file and text modes. Results
    /// go into a local object that is stored only after the whole read succeeds, so a failed read
    /// leaves m_oTableAbstract null and a later call tries again.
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

        YokeSkillTableAbstract oTableAbstract = new YokeSkillTableAbstract();

        OBBENOR.CLogProcessor.Instance().LOG_INF("YokeSkillTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oOctetsStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeSkillTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint count = 0;
            oOctetsStream.PopFrontCompactUint32(ref count);
            for (uint i = 0; i < count; ++i)
            {
                uint key = 0;
                TableAbstractData pTableAbstractData = new TableAbstractData();
                oOctetsStream.UnMarshal(ref key);
                oOctetsStream.UnMarshal(pTableAbstractData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, pTableAbstractData);
            }
            oOctetsStream.PopFrontCompactUint32(ref count);
            for (uint i = 0; i < count; ++i)
            {
                ushort wIndex = 0;
                uint dwCount = 0;
                oOctetsStream.UnMarshal(ref wIndex);
                oOctetsStream.UnMarshal(ref dwCount);
                oTableAbstract.m_oMapFileIndex2Count.Add(wIndex, dwCount);
                // Every chunk listed in the index starts as not loaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wIndex, false);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("YokeSkillTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = oTableAbstract;

        // Fills the line maps from the index, so line and count queries work before any chunk is
        // read.
        foreach (var pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[pair.Key] = pair.Value.m_dwLine;
            m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
        }
        return true;
    }

    public YokeSkillTableAbstract TableAbstract { get { return m_oTableAbstract; } }

    /// <summary>
    /// Has no checks and always reports success.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    { }

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, either the plain name or the suffixed one. It stays null
    /// until a load succeeds.
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// Set only after a complete load; it short-circuits _RealLoad and the accessors' lazy loading.
    /// </summary>
    private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;

    private OBBENOR.IFileReader m_pFileReader;

    /// <summary>
    /// Null until _RealLoadTableAbstract succeeds, which happens only in split binary mode.
    /// </summary>
    private YokeSkillTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Maps each RoleID to its line number: the 3-based text line, or the line read from the binary
    /// data.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// The configs, keyed by RoleID. In split mode it holds only the chunks loaded so far.
    /// </summary>
    private SortedDictionary<uint, YokeSkillCfg> m_oMapCfg = new SortedDictionary<uint, YokeSkillCfg>();

    /// <summary>
    /// Split-mode index: for each chunk number, its entry count and loaded flag; for each key, the
    /// line and chunk number stored in its TableAbstractData.
    /// </summary>
    public class YokeSkillTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }
}
