/*
 * Loads the KungfuCfg table into sorted maps keyed by KungfuID, either by parsing a tab-separated
 * text file or by unmarshalling binary ".bytes" files, and can also write those binary files from
 * a loaded text table. With FileCount of 1 the binary form is one stream holding the key-to-line,
 * line-to-key and config maps; with more, it is one abstract file mapping each key to its line and
 * slice number, plus numbered slice files holding key/config pairs. Lookups load lazily: a
 * single-file or text table is loaded whole on first use, while a sliced binary table first loads
 * only the abstract, then reads just the slice a requested key lives in. Load must be called first
 * to set the manager, reader and file name that every later call relies on.
 */
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class KungfuTable
{
    //构造
    public KungfuTable() { }

    //加载表
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // These fields are only recorded here; when bRealLoad is false, nothing is read until the
        // first lookup or CreateOctetsFile triggers RealLoad.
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

    //创建二进制文件
    public bool CreateOctetsFile()
    {
        // 如果不是tab表，不需要转二进制文件
        if (!m_bIsTabFile)
        {
            return false;
        }
        // 如果该表还没加载，先加载
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        // FileCount is static, so this split setting is shared by every KungfuTable and must match
        // the value used when the files are read back.
        if (KungfuTable.FileCount == 1)
        {
            // Marshal order here (key-to-line, line-to-key, configs) must match the UnMarshal
            // order in _RealLoad's single-file branch.
            COctetsStream oS = new COctetsStream();

            oS.Marshal(m_oMapKey2Line);
            oS.Marshal(m_oMapLine2Key);
            oS.Marshal(m_oMapCfg);

            // The output path is the path that actually loaded plus ".bytes", for example
            // "Kungfu.txt" becomes "Kungfu.txt.bytes".
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

            fs.Write(oS.Data(), 0, (int) oS.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            KungfuTableAbstract pOutput = new KungfuTableAbstract();
            // 首先计算每个文件中的元素个数
            uint dwSliceCount = 0;
            
            // Slice size is the ceiling of Count / FileCount: 10 entries with FileCount 3 gives 4,
            // so slices 1 and 2 hold 4 entries and slice 3 holds the remaining 2.
            if((uint)m_oMapCfg.Count % KungfuTable.FileCount == 0)
            {
                dwSliceCount = (uint)m_oMapCfg.Count / KungfuTable.FileCount;
            }
            else
            {
                dwSliceCount = (uint)m_oMapCfg.Count / KungfuTable.FileCount + 1;
            }
            
            COctetsStream oS = new COctetsStream();
            // Slice numbers start at 1; _ReadLoadByFileIndex rejects index 0.
            ushort wFileNo = 1;
            uint dwAddCount = 0;
            FileStream fs = null;

            // 创建分片文件
            foreach (KeyValuePair<uint, KungfuCfg> pI in m_oMapCfg)
            {
                // Each key records its source line and its slice number so the abstract can route
                // a later on-demand lookup to one slice file.
                TableAbstractData TableAbstractData = new TableAbstractData();
                TableAbstractData.m_dwLine = m_oMapKey2Line[pI.Key];
                TableAbstractData.m_dwIndex = wFileNo;
                oS.Marshal(pI.Key);
                oS.Marshal(pI.Value);
                pOutput.m_oMapKey2TableAbstractData[pI.Key] = TableAbstractData;
                dwAddCount++;
                // Overwritten on every add, so once a slice is finished this holds that slice's
                // final entry count.
                pOutput.m_oMapFileIndex2Count[wFileNo] = dwAddCount;

                // When Count divides evenly, for example 9 entries over 3 files, every slice is
                // written here and the stream is empty after the loop.
                if (dwAddCount == dwSliceCount)
                {
                    fs = new FileStream(m_strRealFileName + wFileNo.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(oS.Data(), 0, (int) oS.Size());
                    fs.Flush();
                    fs.Close();
                    oS.Clear();
                    dwAddCount = 0;
                    wFileNo++;
                }
            }

            //如果不能整除，剩余的元素再生成一个新文件
            if (oS.Size() > 0)
            {
                // Any slice that is written here or in the loop clears the stream, so the abstract
                // below is always written to an empty stream.
                fs = new FileStream(m_strRealFileName + wFileNo.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(oS.Data(), 0, (int) oS.Size());
                fs.Flush();
                fs.Close();
                oS.Clear();
            }
            // 将TableAbstract 中的主键表信息以及文件和表的对应关系存储
            oS.PushBackCompactUint32((uint) pOutput.m_oMapKey2TableAbstractData.Count);

            // The abstract layout is a compact count, then key/TableAbstractData pairs, then a
            // compact count and slice-number/count pairs; _RealLoadTableAbstract reads it back in
            // that order.
            foreach (KeyValuePair<uint, TableAbstractData> pI in pOutput.m_oMapKey2TableAbstractData)
            {
                oS.Marshal(pI.Key);
                oS.Marshal(pI.Value);
            }

            oS.PushBackCompactUint32((uint) pOutput.m_oMapFileIndex2Count.Count);

            foreach (KeyValuePair<ushort, uint> pI in pOutput.m_oMapFileIndex2Count)
            {
                oS.Marshal(pI.Key);
                oS.Marshal(pI.Value);
            }

            // The abstract takes the unnumbered name, for example "Kungfu.txt.bytes", while slices
            // become "Kungfu.txt1.bytes", "Kungfu.txt2.bytes" and so on.
            fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

            fs.Write(oS.Data(), 0, (int) oS.Size());
            fs.Flush();
            fs.Close();
        }
        return true;
    }

    //取出所有项
    public SortedDictionary<uint, KungfuCfg> GetAllKungfuCfg()
    {
        // 如果该表还没加载，先加载
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    //根据主键获取行号
    public uint GetLineByKey(uint key)
    {
        // A sliced binary table needs only the abstract here, because _RealLoadTableAbstract fills
        // the key and line maps from it without reading any slice.
        if (KungfuTable.FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
        }
        else if (!_LoadTableAbstract())
        {
            return 0;
        }

        uint dwLine = 0;

        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }

    /// <summary>
    /// Counts keys in the key-to-line map, so for a sliced table this is the number of keys listed
    /// in the abstract, even before any slice is read.
    /// </summary>
    public uint GetCount()
    {
        if (KungfuTable.FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
        }
        else if (!_LoadTableAbstract())
        {
            return 0;
        }
        return (uint) m_oMapKey2Line.Count;
    }

    //根据行号获取主键
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0;

        if (KungfuTable.FileCount == 1 || m_bIsTabFile)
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

        // Returns false with key set to 0 when no row begins at that line, including continuation
        // rows that did not start a new item.
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }

        return true;
    }

    //根据行数排序获取所有项
    public SortedDictionary<uint, KungfuCfg> GetAllTableCfgSortByLine()
    {
        // 如果该表还没加载，先加载
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        // Re-keys the configs by their line number so iterating the result follows the file's row
        // order instead of ID order.
        SortedDictionary<uint, KungfuCfg> mapSortByLine = new SortedDictionary<uint, KungfuCfg>();

        // GetKungfuCfg finds each item in the already loaded map, so no extra file is read here,
        // and lines whose key has no config are skipped.
        foreach (KeyValuePair<uint, uint> pI in m_oMapLine2Key)
        {
            KungfuCfg pCfgItem = GetKungfuCfg(pI.Value);

            if (pCfgItem != null)
            {
                mapSortByLine.Add(pI.Key, pCfgItem);
            }
        }
        return mapSortByLine;
    }
    /// <summary>
    /// Stays null until an abstract file has been parsed, which happens only for sliced binary
    /// tables.
    /// </summary>
    public KungfuTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    //构建完成后检测数据一致性
    public bool Check() { return true; }

    //构建完成后初始化用户数据
    public void InitUserData() { }

    //文件数量
    public static uint FileCount = 1;

    /// <summary>
    /// Index of a sliced binary table: which slice holds each key, how many entries each slice has,
    /// and which slices have been read.
    /// </summary>
    public class KungfuTableAbstract
    {
        /// <summary>
        /// Set to false for every slice when the abstract is parsed and to true once
        /// _ReadLoadByFileIndex has read that slice.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        /// <summary>
        /// A count of 0 makes _ReadLoadByFileIndex mark the slice as loaded without opening its
        /// file.
        /// </summary>
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        /// <summary>
        /// TableAbstractData carries the key's source line (m_dwLine) and its slice number
        /// (m_dwIndex).
        /// </summary>
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }

    // 加载文件
    // (获取key需要先加载类似的抽象表，才能获取到主键对应文件号和列号的关系，再去加载真正的数据)
    private bool _LoadTableAbstract()
    {
        // Both must be set to skip work, so an abstract cached by _RealLoad still goes through the
        // path search once to record which file name succeeded.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }
        //表名不变 说明本身就是总的抽象表/抽象表别重复加载
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }


        //否则加载真正的抽象表
        string realFilePath = string.Empty;
        // Builds the suffixed path from m_strTableFileNameSuffix S: "Kungfu.txt.bytes" becomes
        // "Kungfu_S.txt.bytes", "Kungfu.txt" becomes "Kungfu_S.txt", and "Kungfu" becomes
        // "Kungfu_S".
        int lastPointIndex = m_strFileName.LastIndexOf('.');

        if (lastPointIndex >= 0)
        {
            // For a ".bytes" name the suffix goes before the second-to-last dot, so it lands ahead
            // of ".txt.bytes" rather than between ".txt" and ".bytes".
            if (m_strFileName.Substring(lastPointIndex + 1) == "bytes")
            {
                int secondPointIndex = m_strFileName.Substring(0, lastPointIndex).LastIndexOf('.');

                if (secondPointIndex >= 0)
                {
                    lastPointIndex = secondPointIndex;
                }
            }

            realFilePath = m_strFileName.Substring(0, lastPointIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(lastPointIndex);
        }
        else
        {
            realFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        
        if (_RealLoadTableAbstract(realFilePath))
        {
            m_strRealFileName = realFilePath;
            return true;
        }
        return false;
    }

    //加载文件
    // 一个文件还是多个文件
    public bool RealLoad()
    {
        //尝试用旧表名加载表
        if (_RealLoad(m_strFileName))
        {
            // Recording the path that loaded matters because CreateOctetsFile and GetKungfuCfg
            // derive output and slice file names from m_strRealFileName.
            m_strRealFileName = m_strFileName;
            return true;
        }

        string realFilePath=string.Empty;
        int lastPointIndex = m_strFileName.LastIndexOf('.');

        if (lastPointIndex >= 0)
        {
            if (m_strFileName.Substring(lastPointIndex + 1) == "bytes")
            {
                int secondPointIndex = m_strFileName.Substring(0, lastPointIndex).LastIndexOf('.');

                if (secondPointIndex >= 0)
                {
                    lastPointIndex = secondPointIndex;
                }
            }

            // Same naming rule as _LoadTableAbstract: the plain name is tried first and the
            // suffixed name only when it fails.
            realFilePath = m_strFileName.Substring(0,lastPointIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(lastPointIndex);
        }
        else
        {
            realFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        //尝试用后缀名加载表
        if (_RealLoad(realFilePath))
        {
            m_strRealFileName = realFilePath;
            return true;
        }

        return false;
    }

    // 加载文件
    public bool _RealLoad(string strFileName)
    {
        // A completed full load is never repeated, whichever path is passed.
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == string.Empty)
        {
            return false;
        }

        // This clears items left by on-demand slice loads, so a full load does not trip over
        // duplicate keys. Slice flags are reset too, so every slice is read again.
        m_oMapCfg.Clear();

        // The abstract itself is kept, so in the sliced branch _RealLoadTableAbstract returns the
        // cached copy instead of rereading it.
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }
        CLogProcessor.Instance().LOG_INF("KungfuTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // For sliced binary tables the loop below reads every slice listed in the abstract,
            // including empty ones, which only get marked as loaded.
            if (KungfuTable.FileCount == 1)
            {
                COctetsStream oS = new COctetsStream();

                if (!m_pFileReader.ReadOctetsFile(strFileName, oS))
                {
                    CLogProcessor.Instance().LOG_INF("KungfuTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // The order must match CreateOctetsFile's Marshal order; any unmarshal
                    // exception fails the load and leaves m_bRealLoad false.
                    oS.UnMarshal(m_oMapKey2Line);
                    oS.UnMarshal(m_oMapLine2Key);
                    oS.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("KungfuTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else //分片文件
            {
                //先读抽象表
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                //再读具体的数据
                foreach (var pI in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, pI.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, pI.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }
        //如果是tab文件
        string content = m_pFileReader.ReadFile(strFileName);

        // A missing or empty file fails here, so RealLoad goes on to try the suffixed path.
        if (content == null || content.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("KungfuTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile oTabFile = new TxtTabFile(false);

        if (!oTabFile.LoadContent(content))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        uint dwLastID = 0;
        // Consecutive rows sharing one KungfuID, or a later row with an empty ID, form one item;
        // only the first row of each group is read.
        for (int dwRowCount = 0; dwRowCount < oTabFile.GetRowCount(); dwRowCount++)
        {
            string strID = string.Empty;
            // 判断第一列数据是否为空
            oTabFile.GetUtf16StringWithoutEmpty(dwRowCount, "KungfuID", string.Empty, out strID);

            uint dwID = 0;
            oTabFile.GetUInt32(dwRowCount, "KungfuID", 0, out dwID);

            // An empty ID in the first row is taken as an empty table: loading stops and counts as
            // a success with no items.
            if ((strID == string.Empty) && (dwRowCount == 0))
            {
                CLogProcessor.Instance().LOG_INF("KungfuTable::Load, Column name 'KungfuID' is empty in Row {0}!", (dwRowCount + 3));
                m_bRealLoad = true;
                return true;
            }

            KungfuCfg pItem = null;

            // A new item starts when the ID cell is not empty and differs from the previous item's
            // ID; row 0 always starts one.
            if (((strID != string.Empty) && (dwLastID != dwID)) || (dwRowCount == 0))
            {
                // An ID that shows up again after other IDs, such as 5, 7, 5, is rejected and the
                // whole load fails.
                if (_GetKungfuCfg(dwID) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("KungfuTable::Load, Error in line {0}, Key '{1}' already exists!", dwRowCount + 3, dwID);
                    return false;
                }

                pItem = new KungfuCfg();
                pItem.m_dwKungfuID = dwID;
                oTabFile.GetUInt16(dwRowCount, "KungfuType", 0x0000, out pItem.m_wKungfuType);

                string strKungfuCompound = string.Empty;
                oTabFile.GetUtf16StringWithoutEmpty(dwRowCount, "KungfuCompound", string.Empty, out strKungfuCompound);

                if (!StringUtility.ToArray(strKungfuCompound, '|', pItem.m_oKungfuCompound))
                {
                    CLogProcessor.Instance().LOG_CRI("KungfuTable::Load, Column name 'KungfuCompound' is error in Row {0}!", dwRowCount + 3);
                    return false;
                }

                string strKungfuCount = string.Empty;
                oTabFile.GetUtf16StringWithoutEmpty(dwRowCount, "KungfuCount", string.Empty, out strKungfuCount);

                if (!StringUtility.ToArray(strKungfuCount, '|', pItem.m_oKungfuCount))
                {
                    CLogProcessor.Instance().LOG_CRI("KungfuTable::Load, Column name 'KungfuCount' is error in Row {0}!", dwRowCount + 3);
                    return false;
                }

                oTabFile.GetUInt16(dwRowCount, "NeedLevel", 0x0000, out pItem.m_wNeedLevel);
                oTabFile.GetUInt32(dwRowCount, "AttrMaxHP", 0x00000000, out pItem.m_dwAttrMaxHP);
                oTabFile.GetUInt32(dwRowCount, "AttrPhysicsAttack", 0x00000000, out pItem.m_dwAttrPhysicsAttack);
                oTabFile.GetUInt32(dwRowCount, "AttrMagicalAttack", 0x00000000, out pItem.m_dwAttrMagicalAttack);
                oTabFile.GetUInt32(dwRowCount, "AttrPhysicsDefence", 0x00000000, out pItem.m_dwAttrPhysicsDefence);
                oTabFile.GetUInt32(dwRowCount, "AttrMagicalDefence", 0x00000000, out pItem.m_dwAttrMagicalDefence);
                oTabFile.GetUInt32(dwRowCount, "AttrMortalRate", 0x00000000, out pItem.m_dwAttrMortalRate);
                oTabFile.GetUInt32(dwRowCount, "AttrMortalResistRate", 0x00000000, out pItem.m_dwAttrMortalResistRate);
                oTabFile.GetUInt32(dwRowCount, "AttrMortalAmplify", 0x00000000, out pItem.m_dwAttrMortalAmplify);
                oTabFile.GetUInt32(dwRowCount, "AttrMortalReduction", 0x00000000, out pItem.m_dwAttrMortalReduction);
                oTabFile.GetUInt32(dwRowCount, "AttrDashRate", 0x00000000, out pItem.m_dwAttrDashRate);
                oTabFile.GetUInt32(dwRowCount, "AttrDashReduction", 0x00000000, out pItem.m_dwAttrDashReduction);
                oTabFile.GetUInt32(dwRowCount, "AttrDamageResist", 0x00000000, out pItem.m_dwAttrDamageResist);
                oTabFile.GetUInt32(dwRowCount, "AttrDamageStrike", 0x00000000, out pItem.m_dwAttrDamageStrike);

                string strSource = string.Empty;
                oTabFile.GetUtf16StringWithoutEmpty(dwRowCount, "Source", string.Empty, out strSource);

                if (!StringUtility.ToArray(strSource, '|', pItem.m_oSource))
                {
                    CLogProcessor.Instance().LOG_CRI("KungfuTable::Load, Column name 'Source' is error in Row {0}!", dwRowCount + 3);
                    return false;
                }

                oTabFile.GetInt32(dwRowCount, "Cost", 0, out pItem.m_nCost);
                oTabFile.GetUInt32(dwRowCount, "EnchantValue", 0, out pItem.m_dwEnchantValue);
                oTabFile.GetUInt32(dwRowCount, "NeedExchangeValue", 0, out pItem.m_dwNeedExchangeValue);
                oTabFile.GetUInt32(dwRowCount, "ExchangeValue", 0, out pItem.m_dwExchangeValue);
                m_oMapCfg[pItem.m_dwKungfuID] = pItem;
                // Both directions are stored so GetLineByKey and GetKeyByLine are single map
                // lookups.
                m_oMapKey2Line[pItem.m_dwKungfuID] = (uint) (dwRowCount + 3);
                m_oMapLine2Key[(uint) (dwRowCount + 3)] = pItem.m_dwKungfuID;
            }
            else
            {
                // Continuation rows adopt the previous ID, so none of their columns are read and
                // the maps are unchanged.
                dwID = dwLastID;
            }

            // Re-fetching the item keeps dwLastID equal to the current group's ID for the next
            // row's comparison.
            pItem = _GetKungfuCfg(dwID);
            dwLastID = pItem.m_dwKungfuID;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Reads one slice file into m_oMapCfg using the entry count recorded in the abstract, and
    /// marks the slice as loaded only when every entry is read.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // Slice numbering begins at 1 in CreateOctetsFile, so index 0 cannot name a slice.
        if (wFileIndex == 0)
        {
            return false;
        }

        if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bLoadedFlag = false;
        // A slice number missing from the abstract leaves the flag false and its count 0, so it is
        // marked as loaded without any file read.
        m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoadedFlag);

        if (bLoadedFlag)
        {
            return true;
        }
        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex,out dwCount);

        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("KungfuTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oS = new COctetsStream();
        // Derives the slice name by inserting the number after ".txt": with index 2,
        // "Kungfu.txt.bytes" becomes "Kungfu.txt2.bytes", matching CreateOctetsFile's naming.
        string strFile = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");

        if (!m_pFileReader.ReadOctetsFile(strFile, oS))
        {
            CLogProcessor.Instance().LOG_INF("KungfuTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Exactly dwCount key/config pairs are read; a short stream throws and is caught
            // below.
            for (uint i = 0; i < dwCount; i++)
            {
                uint dwKey = 0;
                KungfuCfg pCfgItem = new KungfuCfg();
                oS.UnMarshal(ref dwKey);
                oS.UnMarshal(pCfgItem);
                // Add throws on a key already in the map, which the catch turns into a failed
                // slice load with the flag left false.
                m_oMapCfg.Add(dwKey, pCfgItem);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KungfuTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        // Set only after every entry is added, so a failed slice is retried on a later request.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Parses the abstract file for a sliced binary table, installs it, and copies each key's line
    /// into the key/line maps.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // Once any abstract has loaded, it is reused whatever path is passed in.
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // Single-file and text tables have no abstract, so callers such as _LoadTableAbstract fall
        // through to their other paths.
        if (KungfuTable.FileCount == 1)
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

        KungfuTableAbstract oTableAbstract = new KungfuTableAbstract();
        CLogProcessor.Instance().LOG_INF("KungfuTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oS = new COctetsStream();

        if (!m_pFileReader.ReadOctetsFile(strFilePath, oS))
        {
            CLogProcessor.Instance().LOG_CRI("KungfuTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwCount = 0;
            // Layout read here: a compact count, key/TableAbstractData pairs, a second compact
            // count, then slice-number/count pairs, as written by CreateOctetsFile.
            oS.PopFrontCompactUint32(ref dwCount);

            for (uint dwI = 0; dwI < dwCount; dwI++)
            {
                uint dwKey = 0;
                TableAbstractData p = new TableAbstractData();
                oS.UnMarshal(ref dwKey);
                oS.UnMarshal(p);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(dwKey, p);
            }
            oS.PopFrontCompactUint32(ref dwCount);

            for (uint dwI = 0; dwI < dwCount; dwI++)
            {
                ushort wKey = 0;
                uint dwValue = 0;
                oS.UnMarshal(ref wKey);
                oS.UnMarshal(ref dwValue);
                oTableAbstract.m_oMapFileIndex2Count.Add(wKey, dwValue);
                // Every listed slice starts as not loaded, which lets GetKungfuCfg and _RealLoad
                // read each one on demand.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wKey, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KungfuTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after the whole stream parses, so a failed parse leaves m_oTableAbstract
        // null and a later call retries from the file.
        m_oTableAbstract = oTableAbstract;

        // Fills the line maps from the abstract so line and count queries on a sliced table need
        // no slice data.
        foreach (KeyValuePair<uint, TableAbstractData> pI in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[pI.Key] = pI.Value.m_dwLine;
            m_oMapLine2Key[pI.Value.m_dwLine] = pI.Key;
        }
        return true;
    }

    /// <summary>
    /// True only after a full load, not after on-demand slice reads, even if those reads have
    /// covered every slice.
    /// </summary>
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    //获取文件名
    public string GetFileName()
    {
        return m_strFileName;
    }

    /// <summary>
    /// Null until a load succeeds; afterwards it is whichever of the plain or suffixed paths
    /// loaded.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Plain lookup in what is already loaded, with no lazy loading; _RealLoad uses it to detect
    /// duplicate IDs.
    /// </summary>
    private KungfuCfg _GetKungfuCfg(uint key)
    {
        KungfuCfg pOut = null;

        if (!m_oMapCfg.TryGetValue(key, out pOut))
        {
            return null;
        }

        return pOut;
    }

    //取出项
    public KungfuCfg GetKungfuCfg(uint key)
    {
        KungfuCfg cfg = null;

        // Items already in memory, from a full load or an earlier slice read, are returned without
        // touching any file.
        if (m_oMapCfg.TryGetValue(key, out cfg) && cfg != null)
        {
            return cfg;
        }

        //按需加载
        if (KungfuTable.FileCount == 1 || m_bIsTabFile)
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
            // A sliced table loads only the abstract and the one slice holding the key, not the
            // whole table.
            if (!_LoadTableAbstract())
            {
                return null;
            }
            TableAbstractData p = null;

            // A key not listed in the abstract returns null without reading any slice.
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out p))
            {
                return null;
            }
            // The result of the slice read is not checked; a failed read simply leaves the key
            // missing, so the lookup below returns null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort) p.m_dwIndex);
        }
        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);

        return cfg;
    }

    /// <summary>
    /// Supplies m_strTableFileNameSuffix used to build the fallback file name.
    /// </summary>
    private CTableMgr m_oTableMgr;   //引用父节点
    /// <summary>
    /// Name given to Load; the suffixed fallback path is derived from it.
    /// </summary>
    private string m_strFileName;
    /// <summary>
    /// Path that actually loaded; base name for the ".bytes" files and the slice file names.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only when a full load succeeds, including a text table that has an empty first ID.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// Chooses between text parsing and binary unmarshalling in _RealLoad, and sends GetLineByKey,
    /// GetCount, GetKeyByLine and GetKungfuCfg to the full-load branch even when FileCount is above
    /// 1.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    private KungfuTableAbstract m_oTableAbstract;
    /// <summary>
    /// Keyed by KungfuID; for sliced tables it is filled from the abstract before any slice data
    /// arrives.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Line to KungfuID; only lines that start an item appear here.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// KungfuID to config; for sliced tables it may hold only the slices read so far.
    /// </summary>
    private SortedDictionary<uint, KungfuCfg> m_oMapCfg = new SortedDictionary<uint, KungfuCfg>();
}
