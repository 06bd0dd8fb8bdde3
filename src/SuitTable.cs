/// <summary>
/// Loads a table of SuitCfg records keyed by a ushort SuitID and answers lookups by key and by
/// source line. It reads either a tab-separated text file or binary octets files. Load stores the
/// reader, manager and name. RealLoad, or any lazy getter, then tries that name and, on failure, a
/// name with the manager's suffix inserted, and records the one that worked in m_strRealFileName.
/// With FileCount 1 a single binary file holds the maps. Otherwise CreateOctetsFile splits the
/// configs into numbered part files plus an abstract file, and GetSuitCfg reads only the part
/// holding the requested key.
/// </summary>
public class SuitTable
{
    public SuitTable()
    {
    }
    
    /// <summary>
    /// Static, so it is shared by every instance. A value of 1 selects the single-file format.
    /// Larger values set how many parts CreateOctetsFile aims for and switch binary loading to the
    /// abstract-plus-parts scheme.
    /// </summary>
    static public uint FileCount = 1;

    /// <summary>
    /// Index read from the abstract file. It maps each key to its line and part index, each part
    /// index to its record count, and each part index to whether that part has been read into
    /// m_oMapCfg.
    /// </summary>
    public class SuitTableAbstract
    {
        public System.Collections.Generic.SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new System.Collections.Generic.SortedDictionary<ushort, bool>();
        public System.Collections.Generic.SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new System.Collections.Generic.SortedDictionary<ushort, uint>();
        public System.Collections.Generic.SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new System.Collections.Generic.SortedDictionary<ushort, TableAbstractData>();
    }
    /// <summary>
    /// Stays null until _RealLoadTableAbstract parses an abstract file successfully. After that it
    /// is never replaced, so the abstract is read at most once per instance.
    /// </summary>
    private SuitTable.SuitTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Returns early only when both the abstract and the real file name are known. Otherwise it
    /// tries the plain name, then the suffixed name, and records the one that loaded.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (this.m_oTableAbstract != null && this.m_strRealFileName != null)
        {
            return true;
        }

        if (_RealLoadTableAbstract(this.m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }
        string strFilePath = string.Empty;
        // Builds the suffixed name before the extension, treating a trailing ".bytes" as part of a
        // double extension. With suffix "en": "Suit.txt.bytes" gives "Suit_en.txt.bytes",
        // "Suit.txt" gives "Suit_en.txt", "Suit.bytes" gives "Suit_en.bytes", and "Suit" gives
        // "Suit_en".
        int nSuffix = this.m_strFileName.LastIndexOf('.');
        if (nSuffix >= 0)
        {
            if (this.m_strFileName.Substring(nSuffix + 1) == "bytes")
            {
                int nSuffix2 = this.m_strFileName.Substring(0, nSuffix).LastIndexOf('.');
                if (nSuffix2 >= 0)
                {
                    nSuffix = nSuffix2;
                }
            }
            strFilePath = this.m_strFileName.Substring(0, nSuffix) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(nSuffix);
        }
        else
        {
            strFilePath = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFilePath))
        {
            this.m_strRealFileName = strFilePath;
            return true;
        }

        return false;

    }

    /// <summary>
    /// Full-load entry point with the same two-name fallback as _LoadTableAbstract. On success,
    /// m_strRealFileName becomes the base for CreateOctetsFile output and for part-file paths.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(this.m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }
        string strFilePath = string.Empty;
        int nSuffix = this.m_strFileName.LastIndexOf('.');
        if (nSuffix >= 0)
        {
            if (this.m_strFileName.Substring(nSuffix + 1) == "bytes")
            {
                int nSuffix2 = this.m_strFileName.Substring(0, nSuffix).LastIndexOf('.');
                if (nSuffix2 >= 0)
                {
                    nSuffix = nSuffix2;
                }
            }
            strFilePath = this.m_strFileName.Substring(0, nSuffix) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(nSuffix);
        }
        else
        {
            strFilePath = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFilePath))
        {
            this.m_strRealFileName = strFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Chooses one of three formats: a single binary file, binary parts driven by the abstract, or
    /// tab text. Once m_bRealLoad is set, every later call succeeds without reading anything.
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

        // Clears configs and the parts' loaded marks before reading so a retry on the suffixed
        // name starts from an empty map.
        this.m_oMapCfg.Clear();
        if (this.m_oTableAbstract != null)
            this.m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        OBBENOR.CLogProcessor.Instance().LOG_INF("SuitTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // The single binary file must hold key-to-line, line-to-key and configs in exactly
            // this order, which is the order CreateOctetsFile marshals them.
            if (FileCount == 1)
            {
                COctetsStream kOctetsStream = new COctetsStream();

                if (!m_pFileReader.ReadOctetsFile(strFileName, kOctetsStream))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("SuitTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    kOctetsStream.UnMarshal(m_oMapKey2Line);
                    kOctetsStream.UnMarshal(m_oMapLine2Key);
                    kOctetsStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // The abstract also fills both key/line maps. Every part listed in its counts is
                // then read. If one part fails, loading stops with m_bRealLoad still false, and
                // the configs read so far stay in m_oMapCfg.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (System.Collections.Generic.KeyValuePair<ushort, uint> item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, item.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
                        return false;
                    }
                }
            }

            this.m_bRealLoad = true;
            return true;
        }

        // A null or empty file body is treated as a failed load, not as an empty table.
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("SuitTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile poTabFile = new OBBENOR.TxtTabFile(false);
        if (!poTabFile.LoadContent(strFileContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // wPreKey holds the SuitID of the record the previous row belonged to. A row whose SuitID
        // is blank counts as a continuation of that record and creates nothing.
        ushort wPreKey = 0;
        for (int i = 0; i < poTabFile.GetRowCount(); i++)
        {
            string strTmp = "";
            poTabFile.GetUtf16StringWithoutEmpty(i, "SuitID", "", out strTmp);
            ushort key = 0;
            poTabFile.GetUInt16(i, "SuitID", 0, out key);
            // A blank SuitID on the very first row is taken to mean the table has no data. The
            // table is marked loaded and success is returned with no configs.
            if (strTmp == "" && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("SuitTable::Load, Column name 'SuitID' is empty in Row {0}!", i + 3);
                this.m_bRealLoad = true; //赋值开关使得不必重复访问
                return true;
            }

            SuitCfg poCfgData = null;
            // A new record starts on the first row, or when the SuitID is non-blank and differs
            // from the previous one. For IDs 5, 5, 7 the second 5 folds into the first record. For
            // IDs 5, 7, 5 the last row fails the duplicate check below.
            if ((strTmp != "" && wPreKey != key) || 0 == i)
            {

                // A SuitID seen earlier in a non-adjacent row aborts the whole load. Configs
                // already added stay in the map, and m_bRealLoad stays false.
                if (_GetSuitCfg(key) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                poCfgData = new SuitCfg();
                poCfgData.m_wSuitID = key;
                // Missing or unreadable columns default to 0.
                poTabFile.GetUInt16(i, "KungfuLevel", 0, out poCfgData.m_wKungfuLevel);
                poTabFile.GetUInt16(i, "EquipQuality", 0, out poCfgData.m_wEquipQuality);
                poTabFile.GetUInt16(i, "MeridiansLevel", 0, out poCfgData.m_wMeridiansLevel);
                poTabFile.GetUInt16(i, "EnchantLevel", 0, out poCfgData.m_wEnchantLevel);
                poTabFile.GetUInt16(i, "EquipLevel", 0, out poCfgData.m_wEquipLevel);
                poTabFile.GetUInt16(i, "SkillLevel", 0, out poCfgData.m_wSkillLevel);
                poTabFile.GetUInt16(i, "SkillCount", 0, out poCfgData.m_wSkillCount);

                this.m_oMapCfg[poCfgData.m_wSuitID] = poCfgData;
                this.m_oMapKey2Line[poCfgData.m_wSuitID] = (uint)(i + 3);
                this.m_oMapLine2Key[(uint)(i + 3)] = poCfgData.m_wSuitID;
            }
            else
            {
                key = wPreKey;
            }
            // Looks the record up again so wPreKey is taken from what is stored. On a continuation
            // row this simply keeps the previous key.
            poCfgData = _GetSuitCfg(key);

            wPreKey = poCfgData.m_wSuitID;
        }
        this.m_bRealLoad = true;
        return true;
    }

    //strFileName may be a legally filePath
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores context. When bRealLoad is false nothing is read here, and the first getter
        // call triggers loading instead.
        this.m_oTableMgr = oTableMgr;
        this.m_strFileName = strFileName;
        this.m_pFileReader = pFileReader;
        this.m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            return this.RealLoad();
        }
        return true;
    }

    /// <summary>
    /// Converts only from a tab-file source, loading it first if needed. Output names append
    /// ".bytes" to m_strRealFileName. "Suit.txt" yields "Suit.txt.bytes" in single mode. In part
    /// mode it yields parts "Suit.txt1.bytes", "Suit.txt2.bytes" and so on, plus the abstract
    /// "Suit.txt.bytes".
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!this.m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        if (FileCount == 1)
        {
            COctetsStream poOctetsStream = new COctetsStream();
            poOctetsStream.Marshal(m_oMapKey2Line);
            poOctetsStream.Marshal(m_oMapLine2Key);
            poOctetsStream.Marshal(m_oMapCfg);
            System.IO.FileStream poWriteFile = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            poWriteFile.Write(poOctetsStream.Data(), 0, (int)poOctetsStream.Size());
            poWriteFile.Flush();
            poWriteFile.Close();
        }
        else
        {
            SuitTableAbstract tbAbstract = new SuitTableAbstract();

            uint count;
            // Records per part is the ceiling of configs divided by FileCount. For example, 10
            // configs with FileCount 3 give count 4, so parts hold 4, 4 and 2 records.
            if (m_oMapCfg.Count % FileCount == 0)
                count = (uint)m_oMapCfg.Count / FileCount;
            else
                count = (uint)m_oMapCfg.Count / FileCount + 1;

            COctetsStream poOctetsStream = new COctetsStream();

            // Part numbering starts at 1 because _ReadLoadByFileIndex rejects index 0.
            ushort fileIndex = 1;
            uint fileNum = 0;
            System.IO.FileStream poWriteFile = null;
            foreach (var pair in this.m_oMapCfg)
            {
                TableAbstractData absData = new TableAbstractData();
                absData.m_dwLine = this.m_oMapKey2Line[pair.Key];
                absData.m_dwIndex = fileIndex;

                poOctetsStream.Marshal(pair.Key);
                poOctetsStream.Marshal(pair.Value);

                tbAbstract.m_oMapKey2TableAbstractData[pair.Key] = absData;
                fileNum++;
                // Rewritten for each record, so the last value stored for a part index is that
                // part's record count.
                tbAbstract.m_oMapFileIndex2Count[fileIndex] = fileNum;

                // A full part is written and the stream is cleared for reuse. When the total is an
                // exact multiple of count, nothing is left for the final write below.
                if (fileNum == count)
                {
                    poWriteFile = new System.IO.FileStream(m_strRealFileName + fileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    poWriteFile.Write(poOctetsStream.Data(), 0, (int)poOctetsStream.Size());
                    poWriteFile.Flush(); poWriteFile.Close();
                    poOctetsStream.Clear();
                    fileNum = 0;
                    fileIndex++;
                }
            }

            if (poOctetsStream.Size() > 0) //保存最后的
            {
                poWriteFile = new System.IO.FileStream(m_strRealFileName + fileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                poWriteFile.Write(poOctetsStream.Data(), 0, (int)poOctetsStream.Size());
                poWriteFile.Flush(); poWriteFile.Close();
                poOctetsStream.Clear();
            }

            // Abstract layout: a compact count, then key/TableAbstractData pairs, then a compact
            // count, then part-index/record-count pairs. _RealLoadTableAbstract reads it back in
            // the same order. The stream is empty at this point because every part write clears
            // it.
            poOctetsStream.PushBackCompactUint32((uint)tbAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var item in tbAbstract.m_oMapKey2TableAbstractData)
            {
                poOctetsStream.Marshal(item.Key);
                poOctetsStream.Marshal(item.Value);
            }
            poOctetsStream.PushBackCompactUint32((uint)tbAbstract.m_oMapFileIndex2Count.Count);
            foreach (var item in tbAbstract.m_oMapFileIndex2Count)
            {
                poOctetsStream.Marshal(item.Key);
                poOctetsStream.Marshal(item.Value);
            }

            poWriteFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            poWriteFile.Write(poOctetsStream.Data(), 0, (int)poOctetsStream.Size());
            poWriteFile.Flush(); poWriteFile.Close();
        }
        return true;
    }

    /// <summary>
    /// A cached config is returned without any loading. Single-file and text sources force a full
    /// load. In part mode only the abstract and the one part holding the key are read. A key absent
    /// from the abstract returns null without opening a part. A failed part read also surfaces as
    /// null.
    /// </summary>
    public SuitCfg GetSuitCfg(ushort key)
    {
        SuitCfg tableData = null;
        if (m_oMapCfg.TryGetValue(key, out tableData) && tableData != null)
            return tableData;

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

            TableAbstractData oData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oData))
            {
                return null;
            }

            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oData.m_dwIndex);
        }

        tableData = null;
        m_oMapCfg.TryGetValue(key, out tableData);
        return tableData;
    }

    //线程不安全的，不能非主线程调用
    private SuitCfg _GetSuitCfg(ushort key)
    {
        SuitCfg tableData = null;
        if (!this.m_oMapCfg.TryGetValue(key, out tableData))
        {
            return null;
        }
        return tableData;
    }

    /// <summary>
    /// Returns the internal map itself, not a copy. In part mode this goes through RealLoad, which
    /// reads every part.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<ushort, SuitCfg> GetAllSuitCfg()
    {
        if (!this.m_bRealLoad && !this.RealLoad())
        {
            return null;
        }
        return this.m_oMapCfg;
    }

    /// <summary>
    /// Returns 0 for a missing key or a failed load. In part mode only the abstract is needed,
    /// since it supplies the key/line maps.
    /// </summary>
    public uint GetLineByKey(ushort key)
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!this.m_bRealLoad && !this.RealLoad())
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
        if (!this.m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }
        return dwLine;
    }

    /// <summary>
    /// Counts key/line entries, so in part mode it reports every key listed in the abstract, even
    /// if its part has not been read.
    /// </summary>
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!this.m_bRealLoad && !this.RealLoad())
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
        return (uint)this.m_oMapKey2Line.Count;
    }

    /// <summary>
    /// Returns false with key 0 when the line is unknown or loading fails. Part mode needs only the
    /// abstract.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        key = 0;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!this.m_bRealLoad && !this.RealLoad())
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

        if (!this.m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds a new map ordered by line after a full load. Each GetSuitCfg call then hits the
    /// cache. Keys without a config are left out.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<uint, SuitCfg> GetAllTableCfgSortByLine()
    {
        if (!this.m_bRealLoad && !this.RealLoad())
        {
            return null;
        }

        System.Collections.Generic.SortedDictionary<uint, SuitCfg> result = new System.Collections.Generic.SortedDictionary<uint, SuitCfg>();
        foreach (var item in this.m_oMapLine2Key)
        {
            SuitCfg poTableData = this.GetSuitCfg(item.Value);
            if (poTableData != null)
            {
                result.Add(item.Key, poTableData);
            }
        }
        return result;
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
        return this.m_strFileName;
    }

    public string GetRealFileName()
    {
        return this.m_strRealFileName;
    }

    /// <summary>
    /// Part 0 and a missing abstract are rejected. Parts already read are skipped. Parts with an
    /// unknown or zero count are marked loaded without opening any file.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)   //引用关系只受strFilePath控制
    {
        if (wFileIndex == 0)
            return false;
        if (m_oTableAbstract == null)
            return false;

        bool hasLoaded = false;
        m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out hasLoaded);
        if (hasLoaded)
            return true;

        uint count = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out count);
        if (count == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("SuitTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream kOctetsStream = new COctetsStream();
        // Derives the part path from the abstract path by inserting the index after ".txt". Part 2
        // of "Suit.txt.bytes" becomes "Suit.txt2.bytes". A path without ".txt." is left unchanged.
        string filePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");

        if (!m_pFileReader.ReadOctetsFile(filePath, kOctetsStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("SuitTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Reads exactly count records. Add throws on a key already present, which lands in the
            // catch and returns false. The part is then not marked loaded, but records added
            // before the throw remain.
            for (uint i = 0; i < count; i++)
            {
                ushort aKey = 0;
                SuitCfg tableData = new SuitCfg();
                kOctetsStream.UnMarshal(ref aKey);
                kOctetsStream.UnMarshal(tableData);
                m_oMapCfg.Add(aKey, tableData);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    /// <summary>
    /// Applies only to binary sources with FileCount above 1. Once an abstract is held it returns
    /// true for any path, without reading again.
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

        SuitTableAbstract oTableAbstract = new SuitTableAbstract();

        OBBENOR.CLogProcessor.Instance().LOG_INF("SuitTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream kOctetsStream = new COctetsStream();

        if (!m_pFileReader.ReadOctetsFile(strFilePath, kOctetsStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwCount = 0;

            kOctetsStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                ushort aKey = 0;
                TableAbstractData tableData = new TableAbstractData();
                kOctetsStream.UnMarshal(ref aKey);
                kOctetsStream.UnMarshal(tableData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(aKey, tableData);
            }

            kOctetsStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                ushort fileIndex = 0;
                uint fileCount = 0;
                kOctetsStream.UnMarshal(ref fileIndex);
                kOctetsStream.UnMarshal(ref fileCount);
                oTableAbstract.m_oMapFileIndex2Count.Add(fileIndex, fileCount);
                // Every part listed in the abstract starts out unread.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(fileIndex, false);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("SuitTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after the whole file parses. A failed parse leaves the field null, so a
        // later call tries again.
        m_oTableAbstract = oTableAbstract;

        // Copies lines into the key/line maps, so line and count queries work before any part is
        // read.
        foreach (var item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }
        return true;
    }

    /// <summary>
    /// Exposes the live abstract. It is null until one has been loaded.
    /// </summary>
    public SuitTable.SuitTableAbstract TableAbstract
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

    private CTableMgr m_oTableMgr = null;
    private System.Collections.Generic.SortedDictionary<ushort, uint> m_oMapKey2Line = new System.Collections.Generic.SortedDictionary<ushort, uint>();
    private System.Collections.Generic.SortedDictionary<uint, ushort> m_oMapLine2Key = new System.Collections.Generic.SortedDictionary<uint, ushort>();
    private System.Collections.Generic.SortedDictionary<ushort, SuitCfg> m_oMapCfg = new System.Collections.Generic.SortedDictionary<ushort, SuitCfg>();
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, whether plain or suffixed. It is the base for written files
    /// and part-file paths, and stays null until a load succeeds.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only after a complete load. Every public getter checks it before triggering RealLoad.
    /// </summary>
    private bool m_bRealLoad = false;
    /// <summary>
    /// Selects text parsing over binary reading. It also disables the part scheme even when
    /// FileCount is above 1.
    /// </summary>
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader = null;

};
