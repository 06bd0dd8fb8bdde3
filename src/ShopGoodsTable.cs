/*
 * Loads shop goods configuration records keyed by a 16-bit goods ID, either by parsing a
 * tab-separated text table or by unmarshalling binary files, and can write those binary files from
 * a parsed text table. Load only stores the manager, reader and file name; the data loads at once
 * or lazily on the first lookup. With FileCount equal to 1, or in text mode, every record loads
 * together into the config map and the two line maps. With a larger FileCount, a main file maps
 * each key to its line and split-file index, and each split file is read only when one of its keys
 * is requested. Each load first tries the given name, then a variant with the manager's suffix
 * inserted, and remembers whichever worked as the real file name.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

public class ShopGoodsTable
{
    public ShopGoodsTable()
    {

    }

    /// <summary>
    /// Supplies m_strTableFileNameSuffix, which is inserted into the fallback file name when the
    /// given name fails to load.
    /// </summary>
    private CTableMgr m_oTableMgr;

    private string m_strFileName;

    /// <summary>
    /// The name that actually loaded, set by RealLoad or _LoadTableAbstract; CreateOctetsFile
    /// builds every output path from it, so it stays null until a load succeeds.
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// Set only after a complete load; once true, _RealLoad returns immediately, so the data is
    /// never reloaded.
    /// </summary>
    private bool m_bRealLoad;

    /// <summary>
    /// Chooses text parsing (true) over binary unmarshalling (false); in text mode the split-file
    /// path is never taken.
    /// </summary>
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;

    /// <summary>
    /// Null until _RealLoadTableAbstract succeeds; after that it is kept and never re-read.
    /// </summary>
    private ShopGoodsTableAbstract m_oTableAbstract;

    /// <summary>
    /// Goods ID to source line; in split mode it is filled completely from the main file before any
    /// config record is read.
    /// </summary>
    private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();

    private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();

    /// <summary>
    /// In split mode this holds only the records of the split files read so far, so lookups must go
    /// through GetSShopGoodsConf to trigger loading.
    /// </summary>
    private SortedDictionary<ushort, SShopGoodsConf> m_oMapCfg = new SortedDictionary<ushort, SShopGoodsConf>();

    /// <summary>
    /// Static, so it is shared by every instance: 1 means one binary file holding all three maps, a
    /// larger value means the records are spread over that many split files.
    /// </summary>
    public static uint FileCount = 1;
    /// <summary>
    /// Both conditions must hold to skip loading; otherwise the plain name is tried first, then the
    /// suffixed name.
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
        // Example: "Shop.txt.bytes" ends in "bytes", so the cut moves to the earlier dot and the
        // fallback becomes "Shop_" + suffix + ".txt.bytes"; "Shop.txt" gives "Shop_" + suffix +
        // ".txt", and a name with no dot gives "Shop_" + suffix.
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int index2 = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (index2 >= 0)
                {
                    index = index2;
                }
            }

            strFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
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
    /// Runs the full load with the same two-name fallback as _LoadTableAbstract and records which
    /// name succeeded.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = string.Empty;
        int index = m_strFileName.LastIndexOf('.');
        if (index >= 0)
        {
            if (m_strFileName.Substring(index + 1) == "bytes")
            {
                int index2 = m_strFileName.Substring(0, index).LastIndexOf('.');
                if (index2 >= 0)
                {
                    index = index2;
                }
            }

            strFileName = m_strFileName.Substring(0, index) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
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

    /// <summary>
    /// Returns false without loading on an empty name, so RealLoad can go on to the suffixed name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == string.Empty)
            return false;

        // Clearing the records and resetting every split file's loaded flag means the per-file
        // reads below add each record again instead of skipping files that were loaded earlier on
        // demand.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            foreach (ushort wIndex in m_oTableAbstract.m_oMapFileIndex2Count.Keys)
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }

        CLogProcessor.Instance().LOG_INF("ShopGoodsTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // The three maps are read in the same order CreateOctetsFile writes them.
            if (FileCount == 1)
            {
                COctetsStream oOs = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOs))
                {
                    CLogProcessor.Instance().LOG_INF("ShopGoodsTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    oOs.UnMarshal(m_oMapKey2Line);
                    oOs.UnMarshal(m_oMapLine2Key);
                    oOs.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // 加载分表
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (KeyValuePair<ushort, uint> item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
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

        // An empty or missing text file counts as a failed load, not as an empty table.
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("ShopGoodsTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile file = new TxtTabFile(false);
        if (!file.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }



        // Holds the goods ID of the record that the previous row created or continued; rows are
        // grouped against it.
        ushort wParentID = 0;
        for (int i = 0; i < file.GetRowCount(); i++)
        {
            string strColumn = null;
            file.GetUtf16StringWithoutEmpty(i, "GoodsID", string.Empty, out strColumn);

            ushort value = 0;
            file.GetUInt16(i, "GoodsID", 0, out value);

            // A first row with an empty GoodsID is treated as an empty table that loaded
            // successfully.
            if (strColumn == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("ShopGoodsTable::Load, Column name 'GoodsID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            SShopGoodsConf temp = null;

            // A row starts a new record when its GoodsID cell is filled and differs from the
            // previous row's ID, or when it is the first row, so a first row with ID 0 is not
            // mistaken for a continuation of the initial 0. Example: rows with IDs 5, 5, empty, 7
            // give records 5 and 7, and the second and third rows add nothing.
            if ((strColumn != string.Empty && wParentID != value) || i == 0)
            {
                // Only repeats that are not adjacent reach this check, because a row repeating the
                // ID just before it takes the continuation branch instead.
                if (_GetSShopGoodsConf(value) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, value);
                    return false;
                }

                temp = new SShopGoodsConf();
                temp.m_wGoodsID = value;
                file.GetUInt16(i, "ShopTypeID", 0, out temp.m_wShopTypeID);
                file.GetUInt16(i, "Level", 0, out temp.m_wLevel);
                file.GetUInt32(i, "ItemID", 0, out temp.m_dwItemID);
                file.GetUInt16(i, "ItemCount", 0, out temp.m_wItemCount);
                file.GetUInt16(i, "BuyCount", 0, out temp.m_wBuyCount);
                string strTimeParentID;
                // An empty cell becomes "GOODSTYPE_NONE"; Enum.Parse throws on a name EGoodsType
                // lacks, and that fails the whole load.
                file.GetUtf16StringWithoutEmpty(i, "GoodsType", "GOODSTYPE_NONE", out strTimeParentID);
                try
                {
                    temp.m_eGoodsType = (EGoodsType)Enum.Parse(typeof(EGoodsType), strTimeParentID);
                }
                catch (System.Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::Load, Column name 'GoodsType' is error in Row {0}!", i + 3);
                    return false;
                }
                file.GetUInt16(i, "Weight", 0, out temp.m_wWeight);
                string strCurrencyType;
                file.GetUtf16StringWithoutEmpty(i, "ShopCurrencyType", "CURRENCYTYPE_NONE", out strCurrencyType);
                try
                {
                    temp.m_eShopCurrencyType = (EShopCurrencyType)Enum.Parse(typeof(EShopCurrencyType), strCurrencyType);
                }
                catch (System.Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::Load, Column name 'ShopCurrencyType' is error in Row {0}!", i + 3);
                    return false;
                }

                string strCurrencyCost;
                file.GetUtf16StringWithoutEmpty(i, "CurrencyCost", string.Empty, out strCurrencyCost);
                // The cell is split on '|' into m_oCurrencyCost; a false result from
                // StringUtility.ToArray aborts the load.
                if (!StringUtility.ToArray(strCurrencyCost, '|', temp.m_oCurrencyCost))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::Load, Column name 'CurrencyCost' is error in Row {0}!", i + 3);
                    return false;
                }
                string strCharacterParentIDList;
                file.GetUtf16StringWithoutEmpty(i, "OriginalCurrencyCost", string.Empty, out strCharacterParentIDList);
                if (!StringUtility.ToArray(strCharacterParentIDList, '|', temp.m_oOriginalCurrencyCost))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::Load, Column name 'OriginalCurrencyCost' is error in Row {0}!", i + 3);
                    return false;
                }
                file.Getbyte(i, "FixPosition", 0, out temp.m_btFixPosition);
                file.GetUInt16(i, "ShowWeight", 0, out temp.m_wShowWeight);
                file.GetUInt32(i, "DayLimit", 0, out temp.m_dwDayLimit);
                m_oMapCfg[temp.m_wGoodsID] = temp;
                m_oMapKey2Line[temp.m_wGoodsID] = (uint)i + 3;
                m_oMapLine2Key[(uint)i + 3] = temp.m_wGoodsID;
            }
            else
            {
                // A continuation row adds no record and keeps the previous ID.
                value = wParentID;
            }
            // The record exists at this point, because either the branch above added it or an
            // earlier row did, so wParentID always takes a real goods ID.
            temp = _GetSShopGoodsConf(value);




            wParentID = temp.m_wGoodsID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read and true is returned; the first lookup then loads.
    /// bIsTabFile defaults to text mode.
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
    /// Works only from a text table, loading it first if needed, and writes binary files next to
    /// the real file name.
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



        // The single-file layout is key-to-line map, line-to-key map, then records, which is the
        // order _RealLoad unmarshals.
        if (FileCount == 1)
        {
            COctetsStream oOs = new COctetsStream();
            oOs.Marshal(m_oMapKey2Line);
            oOs.Marshal(m_oMapLine2Key);
            oOs.Marshal(m_oMapCfg);
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(oOs.Data(), 0, (int)oOs.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // 生成主配置
            ShopGoodsTableAbstract oTableAbstract = new ShopGoodsTableAbstract();

            uint dwFileCount = 0;	// 每个文件配置个数
            // Records per split file, rounded up. Example: 10 records with FileCount 3 gives 10 /
            // 3 + 1 = 4, so the files hold 4, 4 and 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwFileCount = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwFileCount = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oOs = new COctetsStream();

            // 生成内容表，按分表存储
            {
                ushort wFileIndex = 1;
                uint dwCount = 0;

                System.IO.FileStream fs = null;

                foreach (KeyValuePair<ushort, SShopGoodsConf> item in m_oMapCfg)
                {
                    // Each record goes into the current split stream, while its line and file
                    // index go into the main index that is written last.
                    TableAbstractData oData = new TableAbstractData();
                    oData.m_dwLine = m_oMapKey2Line[item.Key];
                    oData.m_dwIndex = wFileIndex;

                    // 记录主配置内容
                    oOs.Marshal(item.Key);
                    oOs.Marshal(item.Value);
                    oTableAbstract.m_oMapKey2TableAbstractData[item.Key] = oData;

                    // The count for the current file index is overwritten for every record, so it
                    // ends as the number of records in that file.
                    dwCount++;

                    // 记录分表索引数量
                    oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;

                    // A full file is written as the real name plus its index plus ".bytes", with
                    // indexes starting at 1; the stream and count are then reset for the next
                    // file.
                    if (dwCount == dwFileCount)
                    {
                        // 生成分表文件
                        fs = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        fs.Write(oOs.Data(), 0, (int)oOs.Size());
                        fs.Flush();
                        fs.Close();

                        // 清空内容以便重新写入
                        oOs.Clear();
                        dwCount = 0;
                        wFileIndex++;
                    }
                }

                // Writes the final partial file. If the last file was exactly full, the stream is
                // already empty and nothing more is written.
                if (oOs.Size() > 0)
                {
                    // 生成分表文件
                    fs = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fs.Write(oOs.Data(), 0, (int)oOs.Size());
                    fs.Flush();
                    fs.Close();

                    // 清空内容以便重新写入
                    oOs.Clear();
                }
            }

            // 生成主配置文件
            oOs.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<ushort, TableAbstractData> item in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOs.Marshal(item.Key);
                oOs.Marshal(item.Value);
            }

            oOs.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> item in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOs.Marshal(item.Key);
                oOs.Marshal(item.Value);
            }

            // The main file takes the plain real name plus ".bytes", the same path the single-file
            // branch would write.
            System.IO.FileStream fs2 = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs2.Write(oOs.Data(), 0, (int)oOs.Size());
            fs2.Flush();
            fs2.Close();
        }



        return true;
    }

    /// <summary>
    /// A cached record is returned at once. Otherwise, single-file or text mode runs a full load,
    /// while split mode loads only the main file and the one split file that holds the key.
    /// </summary>
    public SShopGoodsConf GetSShopGoodsConf(ushort key)
    {
        SShopGoodsConf temp = null;

        if (m_oMapCfg.TryGetValue(key, out temp))
        {
            if (temp != null)
            {
                return temp;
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

            TableAbstractData oLineData = null;
            // A key missing from the main index returns null without touching any split file.
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oLineData))
            {
                return null;
            }

            // Whether or not this read succeeds, the lookup below decides the result, so a key
            // that is still absent yields null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)(oLineData.m_dwIndex));
        }

        temp = null;
        m_oMapCfg.TryGetValue(key, out temp);
        return temp;
    }

    /// <summary>
    /// Plain map lookup with no loading, used while parsing text to detect a goods ID that has
    /// already been added.
    /// </summary>
    private SShopGoodsConf _GetSShopGoodsConf(ushort key)
    {
        SShopGoodsConf temp = null;
        if (!m_oMapCfg.TryGetValue(key, out temp))
        {
            return null;
        }

        return temp;
    }

    /// <summary>
    /// Forces a full load and returns the live map itself, so changes made by callers alter this
    /// table's data.
    /// </summary>
    public SortedDictionary<ushort, SShopGoodsConf> GetAllSShopGoodsConf()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
                return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// Returns 0 when the key is unknown or loading fails. In split mode only the main file is
    /// needed, because it fills the line maps.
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

        uint dwLine;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }

    /// <summary>
    /// Counts the key-to-line map rather than the records, because in split mode that map is
    /// complete once the main file is loaded, while the record map may still be partial.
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
    /// The key is set to 0 before any early return, so it is defined on every failure path.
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
    /// Loads everything, then lists records in line order by walking the line-to-key map; a key
    /// with no record is left out.
    /// </summary>
    public SortedDictionary<uint, SShopGoodsConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
                return null;
        }

        SortedDictionary<uint, SShopGoodsConf> dict = new SortedDictionary<uint, SShopGoodsConf>();
        foreach (KeyValuePair<uint, ushort> item in m_oMapLine2Key)
        {
            SShopGoodsConf temp = GetSShopGoodsConf(item.Value);
            if (temp != null)
            {
                dict.Add(item.Key, temp);
            }
        }

        return dict;
    }

    /// <summary>
    /// True only after a complete load; records read from individual split files on demand do not
    /// set it.
    /// </summary>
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
    /// Null until either a full load or the main-file load has succeeded.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Index 0 is rejected because CreateOctetsFile numbers split files from 1, and the main file
    /// must already be cached.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (wFileIndex == 0)
            return false;

        if (m_oTableAbstract == null)
            return false;

        bool loaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out loaded) && loaded)
        {
            return true;
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An index with no count entry or a count of zero is marked loaded without reading
        // anything.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("ShopGoodsTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oOs = new COctetsStream();
        // The index is inserted after ".txt", so "Shop.txt.bytes" with index 2 becomes
        // "Shop.txt2.bytes", matching the names CreateOctetsFile writes.
        string file = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(file, oOs))
        {
            CLogProcessor.Instance().LOG_INF("ShopGoodsTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Exactly the recorded number of key/record pairs is read; Add throws on a key that is
            // already present, and the catch turns that into a failure with the file left
            // unloaded.
            for (uint i = 0; i < dwCount; i++)
            {
                ushort wKey = 0;
                SShopGoodsConf oCfg = new SShopGoodsConf();

                oOs.UnMarshal(ref wKey);
                oOs.UnMarshal(oCfg);
                m_oMapCfg.Add(wKey, oCfg);
            }
        }
        catch (System.Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    /// <summary>
    /// Returns true whenever a main file is already cached, whatever the path. It returns false in
    /// single-file or text mode, where callers fall back to a full load.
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
            return false;

        // Results are built in a local object and cached only after the whole file parses, so a
        // failed read leaves no partial main index behind.
        ShopGoodsTableAbstract oTableAbstract = new ShopGoodsTableAbstract();

        CLogProcessor.Instance().LOG_INF("ShopGoodsTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oOs = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOs))
        {
            CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwCount = 0;
            oOs.PopFrontCompactUint32(ref dwCount);

            for (uint i = 0; i < dwCount; i++)
            {
                ushort wKey = 0;
                TableAbstractData oLineData = new TableAbstractData();

                oOs.UnMarshal(ref wKey);
                oOs.UnMarshal(oLineData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(wKey, oLineData);
            }

            oOs.PopFrontCompactUint32(ref dwCount);

            for (uint i = 0; i < dwCount; i++)
            {
                ushort wKey = 0;
                uint dwValue = 0;
                oOs.UnMarshal(ref wKey);
                oOs.UnMarshal(ref dwValue);

                oTableAbstract.m_oMapFileIndex2Count.Add(wKey, dwValue);
                // Every listed split file starts as unloaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wKey, false);
            }
        }
        catch (System.Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("ShopGoodsTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // 缓存MainKey
        m_oTableAbstract = oTableAbstract;
        // Filling both line maps here lets GetLineByKey, GetKeyByLine and GetCount work without
        // reading any split file.
        foreach (KeyValuePair<ushort, TableAbstractData> item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }

        return true;
    }

    /// <summary>
    /// Null until the main file has loaded, and it always stays null in single-file or text mode.
    /// </summary>
    public ShopGoodsTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Returns true without checking anything.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    /// <summary>
    /// The split-mode index. The loaded flags are written by _ReadLoadByFileIndex and reset by
    /// _RealLoad, while the counts and key data come only from the main file.
    /// </summary>
    public class ShopGoodsTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>(); // 所有子表文件的载入情况
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>(); // 每个子表文件的记录数
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>(); // 每条记录的信息
    }

    public void InitUserData()
    {

    }
}
