/*
 * Loads a table of per-quality cost entries keyed by a ushort quality value, either from a
 * tab-separated text file or from marshalled binary files, and can write the binary form back out.
 * Load stores the manager, reader and file name, and either loads at once through RealLoad or
 * leaves the lookups to load lazily. When FileCount is 1 or the source is a tab file, the whole
 * table is read into three sorted maps: key to row, row to key, and key to entry. With a larger
 * FileCount, an abstract file maps each key to a part file and row, and the key lookup reads only
 * the part it needs. Each loader tries the given name first, then a name with the manager's suffix
 * inserted, and records whichever worked as the real file name.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

// Table和Cfg一一对一
public class InheritQualityTable
{
    /// <summary>
    /// Supplies m_strTableFileNameSuffix, which is used to build the fallback file name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either the given name or its suffixed form; it stays null until a
    /// load succeeds.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only after a complete load; once set, _RealLoad returns immediately.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;
    /// <summary>
    /// Present only in split binary mode, after the abstract file has been parsed.
    /// </summary>
    private InheritQualityTableAbstract m_oTableAbstract;

    /// <summary>
    /// Key to recorded row number; GetLineByKey and GetCount read this map.
    /// </summary>
    private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
    /// <summary>
    /// Reverse of m_oMapKey2Line, sorted by row, which GetAllTableCfgSortByLine relies on.
    /// </summary>
    private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();

    /// <summary>
    /// 如果将唯一主键中某一项作为sortedDictionary的key则需要下面这一行
    /// </summary>
	private SortedDictionary<ushort, InheritQualityConf> m_oMapCfg = new SortedDictionary<ushort, InheritQualityConf>();

    public InheritQualityTable() { }
    /// <summary>
    /// Static, so it is shared by every instance. A value of 1 selects a single binary file, and
    /// larger values select an abstract file plus that many part files.
    /// </summary>
    public static uint FileCount = 1;

    /// <summary>
    /// Loads only the abstract (key to part and row) in split mode, so that single lookups avoid
    /// reading every part.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // Already parsed under a recorded name, so nothing is read again.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Builds the suffixed name by inserting "_" plus the suffix before the extension. With
        // suffix "en", "a.txt" becomes "a_en.txt", "a.txt.bytes" becomes "a_en.txt.bytes" because
        // a trailing "bytes" moves the cut one dot further left, and "a" becomes "a_en".
        string strNewName = string.Empty;
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            string strExt = m_strFileName.Substring(nIndex + 1);
            if (strExt == "bytes")
            {
                int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                {
                    nIndex = nIndex2;
                }
            }
            strNewName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix
                    + m_strFileName.Substring(nIndex);
        }
        else
        {
            strNewName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strNewName))
        {
            m_strRealFileName = strNewName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Performs the full load, trying the plain name first and then the suffixed one, built the
    /// same way as in _LoadTableAbstract.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strNewName = string.Empty;
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            string strExt = m_strFileName.Substring(nIndex + 1);
            if (strExt == "bytes")
            {
                int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                {
                    nIndex = nIndex2;
                }
            }
            strNewName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix
                    + m_strFileName.Substring(nIndex);
        }
        else
        {
            strNewName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strNewName))
        {
            m_strRealFileName = strNewName;
            return true;
        }
        return false;
    }

    public bool _RealLoad(string strFileName)
    {
        // Makes repeated calls cheap, and lets the fallback name in RealLoad pass straight through
        // after a success.
        if (m_bRealLoad) return true;

        if (strFileName == string.Empty) return false;

        // Empties the entries and marks every known part unloaded, so the part reads below fill
        // the map again from scratch.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            foreach (KeyValuePair<ushort, uint> item in m_oTableAbstract.m_oMapFileIndex2Count)
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[item.Key] = false;
            }
        }

        CLogProcessor.Instance().LOG_INF("InheritQualityTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // The single binary file holds three maps in a fixed order, and that order must match
            // the Marshal calls in CreateOctetsFile.
            if (FileCount == 1)
            {
                COctetsStream oOctetsStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream))
                {
                    CLogProcessor.Instance().LOG_INF("InheritQualityTable::Load, Load file '{0}' fail", strFileName);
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
                    CLogProcessor.Instance().LOG_CRI("InheritQualityTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // In split mode, the abstract is loaded first and then every part listed in it is
                // read, which gives a full load.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (KeyValuePair<ushort, uint> item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, item.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error",
                            strFileName, item.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        // Tab-file path: a null or empty content string counts as a failed read.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("InheritQualityTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile txtTabFile = new TxtTabFile(false);
        if (!txtTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the previous row; rows whose Quality cell is empty continue that entry.
        ushort wLastKey = 0;
        for (int i = 0; i < txtTabFile.GetRowCount(); ++i)
        {
            string strColumnName;
            // Quality is read twice. The string form is used to test for an empty cell, and the
            // number is the key, which defaults to 0.
            txtTabFile.GetUtf16StringWithoutEmpty(i, "Quality", string.Empty, out strColumnName);

            ushort key = 0;
            txtTabFile.GetUInt16(i, "Quality", (ushort)0, out key);
            if (strColumnName == string.Empty && i == 0) //第1行数据第1列标识为空表示所有列都为空
            {
                // Recorded and logged row numbers are the data row index plus 3, so data row 0 is
                // reported as row 3.
                CLogProcessor.Instance().LOG_INF("InheritQualityTable::Load, Column name 'Quality' is empty in Row {0}!", i+3);
                m_bRealLoad = true;
                return true;
            }

            InheritQualityConf pTransientData = null;

            // A new entry starts on the first row, or when the Quality cell is filled with a value
            // that differs from the previous row's key. Any other row continues the previous
            // entry.
            if (strColumnName != string.Empty && wLastKey != key || i == 0)
            {
                // A key that reappears after a different key fails the whole load.
                if (_GetInheritQualityConf(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("InheritQualityTable::Load, Error in line {0}, Key '{1}' already exists!",
                        i + 3, key);
                    return false;
                }

                pTransientData = new InheritQualityConf();

                // 唯一主键、索引、显示名
                pTransientData.m_wQuality = key;

                // 字段
                txtTabFile.GetUInt32(i, "KungfuCost", (uint)0, out pTransientData.m_dwKungfuCost);
                // Missing or empty cost cells default to 0.
                txtTabFile.GetUInt32(i, "EquipCost", (uint)0, out pTransientData.m_dwEquipCost);
                txtTabFile.GetUInt32(i, "MeridianCost", (uint)0, out pTransientData.m_dwMeridianCost);
                txtTabFile.GetUInt32(i, "EnchantCost", (uint)0, out pTransientData.m_dwEnchantCost);

                // The entry and both directions of the key/row mapping are recorded together, so
                // the three maps stay consistent.
                m_oMapCfg[pTransientData.m_wQuality] = pTransientData;
                m_oMapKey2Line[pTransientData.m_wQuality] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = pTransientData.m_wQuality;
            }
            else
            {
                // A continuation row reuses the previous key, so no new entry or row mapping is
                // added for it.
                key = wLastKey;
            }

            pTransientData = _GetInheritQualityConf(key);

            wLastKey = pTransientData.m_wQuality;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// When bRealLoad is false, nothing is read here and the first accessor triggers loading.
    /// bIsTabFile defaults to a text source.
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

    /// <summary>
    /// Writes the binary form. It only runs for a tab-file source, and it loads that source first
    /// if needed.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        // The single file holds key-to-row, row-to-key, then entries, and is written as the real
        // name plus ".bytes", for example "a.txt.bytes".
        if (FileCount == 1)
        {
            COctetsStream oOctetsStream = new COctetsStream();
            oOctetsStream.Marshal(m_oMapKey2Line);
            oOctetsStream.Marshal(m_oMapLine2Key);
            oOctetsStream.Marshal(m_oMapCfg);

            // Create truncates an existing file, so no old bytes remain past the new output.
            System.IO.FileStream oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            // FileStream.Write can throw on an I/O error; nothing here catches it.
            oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            #region Table
            InheritQualityTableAbstract pTableAbstract = new InheritQualityTableAbstract();

            uint nCountPerFile = 0;

            // Rounds up so that FileCount parts hold every entry. For example, 10 entries with
            // FileCount 3 gives 10 % 3 = 1, so 4 per part, and the parts hold 4, 4 and 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                nCountPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                nCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oOctetsStream = new COctetsStream();
            // Part indices start at 1, because _ReadLoadByFileIndex rejects index 0.
            ushort wCurFileIndex = 1;
            uint nCurIndex = 0;

            System.IO.FileStream oFileStream = null;

            foreach (KeyValuePair<ushort, InheritQualityConf> item in m_oMapCfg)
            {
                #region TableAbstractData
                TableAbstractData pAbstractData = new TableAbstractData();
                // Every key in m_oMapCfg is looked up in m_oMapKey2Line; the tab load fills both
                // maps for each entry.
                pAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
                pAbstractData.m_dwIndex = wCurFileIndex;

                // A part holds key then entry pairs with no count prefix; the reader takes the
                // count from the abstract instead.
                oOctetsStream.Marshal(item.Key);
                oOctetsStream.Marshal(item.Value);

                pTableAbstract.m_oMapKey2TableAbstractData[item.Key] = pAbstractData;
                #endregion

                nCurIndex++;
                // The count is updated after each entry, so a final, partly filled part still gets
                // its correct count.
                pTableAbstract.m_oMapFileIndex2Count[wCurFileIndex] = nCurIndex;

                if (nCurIndex == nCountPerFile)
                {
                    // The part name is the real name, then the index, then ".bytes", for example
                    // "a.txt1.bytes". _ReadLoadByFileIndex reaches it by replacing ".txt." in
                    // "a.txt.bytes".
                    oFileStream = new System.IO.FileStream(m_strRealFileName + wCurFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                    oFileStream.Flush();
                    oFileStream.Close();

                    oOctetsStream.Clear();
                    nCurIndex = 0;
                    wCurFileIndex++;
                }
            }

            // Writes the last part when the entry count did not divide evenly; it is skipped when
            // the last part was already written inside the loop.
            if (oOctetsStream.Size() > 0)
            {
                oFileStream = new System.IO.FileStream(m_strRealFileName + wCurFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                oFileStream.Flush();
                oFileStream.Close();

                oOctetsStream.Clear();
            }

            // The abstract layout is a count-prefixed list of key to line/index, then a
            // count-prefixed list of part index to entry count. _RealLoadTableAbstract reads it in
            // this order.
            oOctetsStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<ushort, TableAbstractData> item in pTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOctetsStream.Marshal(item.Key);
                oOctetsStream.Marshal(item.Value);
            }

            oOctetsStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> item in pTableAbstract.m_oMapFileIndex2Count)
            {
                oOctetsStream.Marshal(item.Key);
                oOctetsStream.Marshal(item.Value);
            }

            // The abstract file takes the plain real name plus ".bytes", which is the name
            // split-mode loading opens first.
            oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            oFileStream.Flush();
            oFileStream.Close();
            #endregion
        }

        return true;
    }

    /// <summary>
    /// Returns a cached entry when present. Otherwise it loads everything in single or tab mode, or
    /// in split mode loads only the part that holds the key.
    /// </summary>
    public InheritQualityConf GetInheritQualityConf(ushort key)
    {
        InheritQualityConf item = null;
        if (m_oMapCfg.TryGetValue(key, out item))
        {
            if (item != null)
            {
                return item;
            }
        }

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
                return null;
            }

            // The result is not checked; if the part fails to load, the lookup below finds nothing
            // and null is returned.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)(pTableAbstractData.m_dwIndex));
        }

        item = null;
        m_oMapCfg.TryGetValue(key, out item);

        return item;
    }
	
	/// <summary>
	/// Looks up the entry only and never triggers loading; the tab parser uses it while it fills
	/// the map.
	/// </summary>
	private InheritQualityConf _GetInheritQualityConf(ushort key)
    {
        InheritQualityConf item = null;
        if (!m_oMapCfg.TryGetValue(key, out item))
        {
            return null;
        }
        return item;
    }

    /// <summary>
    /// Returns the live internal map rather than a copy. In split binary mode, RealLoad reads every
    /// part first.
    /// </summary>
    public SortedDictionary<ushort, InheritQualityConf> GetAllInheritQualityConf()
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

    /// <summary>
    /// Returns 0 when the key is unknown or loading fails. In split mode the abstract alone fills
    /// m_oMapKey2Line, so no part is read.
    /// </summary>
    public uint GetLineByKey(ushort key)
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

        uint dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }
	
	/// <summary>
	/// Counts recorded rows rather than loaded entries; in split mode this is the number of keys in
	/// the abstract.
	/// </summary>
	public uint GetCount()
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

        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// Sets key to 0 before any failure path, so callers always receive a defined value.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        key = 0;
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

	/// <summary>
	/// Builds a new map ordered by recorded row. Each entry goes through GetInheritQualityConf, and
	/// rows whose entry cannot be found are left out.
	/// </summary>
	public SortedDictionary<uint, InheritQualityConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        SortedDictionary<uint, InheritQualityConf> map = new SortedDictionary<uint, InheritQualityConf>();
        foreach (KeyValuePair<uint, ushort> item in m_oMapLine2Key)
        {
            InheritQualityConf pCfg = GetInheritQualityConf(item.Value);
            if (pCfg != null)
            {
                map.Add(item.Key, pCfg);
            }
        }

        return map;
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

    /// <summary>
    /// Null until a load has succeeded under one of the two candidate names.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one part file's entries into m_oMapCfg; it requires the abstract to be loaded already.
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
        // A part that is already loaded is not read again, so repeated key lookups stay cheap.
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }

        uint nCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out nCount);
        // An unknown index or one with zero entries is marked loaded without reading a file.
        if (nCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("InheritQualityTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oOctetsStream = new COctetsStream();

        // Turns the abstract name into the part name, so "a.txt.bytes" with index 2 becomes
        // "a.txt2.bytes". A name without ".txt." is left unchanged.
        string temp = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(temp, oOctetsStream))
        {
            CLogProcessor.Instance().LOG_INF("InheritQualityTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint i = 0; i < nCount; ++i)
            {
                ushort key = 0;
                InheritQualityConf pData = new InheritQualityConf();
                oOctetsStream.UnMarshal(ref key);
                oOctetsStream.UnMarshal(pData);
                // Add throws on a key that is already present. The catch then returns false with
                // the part still unloaded, and entries added before the throw stay in the map.
                m_oMapCfg.Add(key, pData);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("InheritQualityTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Parses the abstract file, and only in split binary mode; single-file or tab-file
    /// configurations return false.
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

        InheritQualityTableAbstract pTableAbstract = new InheritQualityTableAbstract();

        CLogProcessor.Instance().LOG_INF("InheritQualityTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oOctetsStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream))
        {
            CLogProcessor.Instance().LOG_CRI("InheritQualityTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint nCount = 0;
            // The first count prefix covers the key-to-location list, and a second prefix below
            // covers the part-count list.
            oOctetsStream.PopFrontCompactUint32(ref nCount);

            for (uint i = 0; i < nCount; ++i)
            {
                ushort key = 0;
                TableAbstractData value = new TableAbstractData();
                oOctetsStream.UnMarshal(ref key);
                oOctetsStream.UnMarshal(value);

                pTableAbstract.m_oMapKey2TableAbstractData.Add(key, value);
            }

            oOctetsStream.PopFrontCompactUint32(ref nCount);
            for (uint i = 0; i < nCount; ++i)
            {
                ushort key = 0;
                uint value = 0;
                oOctetsStream.UnMarshal(ref key);
                oOctetsStream.UnMarshal(ref value);
                pTableAbstract.m_oMapFileIndex2Count.Add(key, value);
                // Every listed part starts out unloaded.
                pTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("InheritQualityTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // The abstract is assigned only after a full parse, so a failed parse leaves it null and a
        // later call tries again.
        m_oTableAbstract = pTableAbstract;

        // Fills both line maps from the abstract, so row lookups work without reading any part.
        foreach (KeyValuePair<ushort, TableAbstractData> item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }

        return true;
    }

    public InheritQualityTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Always reports success.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {

    }

    /// <summary>
    /// Split-mode index holding, for each part, a loaded flag and its entry count, and for each
    /// key, its part index and row.
    /// </summary>
    public class InheritQualityTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }
};
