/*
 * Loads a shop refresh configuration table keyed by a 16-bit ShopTypeID, either by parsing a
 * tab-separated text file or by reading binary streams that CreateOctetsFile produces from such a
 * file. Load records the file reader, the name and the source kind, and RealLoad, called directly
 * or lazily by the getters, fills three shared maps: key to config, key to source line, and line
 * to key. In binary mode the static FileCount selects one of two layouts. With a value of 1, a
 * single file holds all three maps. With a larger value, an index file (ShopRefreshTableAbstract)
 * gives each key's line and data-file index, so GetSShopRefreshConf reads only the data file it
 * needs. Both RealLoad and the index loader try the given name first and then a variant with the
 * table manager's suffix inserted before the extension, and they remember whichever one opened.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class ShopRefreshTable
{
    /// <summary>
    /// Shared by every instance: 1 means the binary form is one file holding all maps, and a larger
    /// value splits entries across that many numbered data files plus an index file. Readers choose
    /// their parsing path from this value, so it must match the value used when the binary files
    /// were written.
    /// </summary>
    public static uint FileCount = 1;
    /// <summary>
    /// Supplies m_strTableFileNameSuffix for the alternate file name; set by Load and needed before
    /// any load runs.
    /// </summary>
    private CTableMgr m_oTableMgr;

    /// <summary>
    /// Name passed to Load; every load attempt tries it before the suffixed variant.
    /// </summary>
    private string m_strFileName;
    /// <summary>
    /// Name that actually opened, either m_strFileName or its suffixed variant; null until a load
    /// succeeds, and CreateOctetsFile derives its output names from it.
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// Key to the row's file line (row index + 3), with the reverse map below; in split binary mode
    /// both are filled from the index file alone, so line queries and GetCount work without reading
    /// any data file.
    /// </summary>
    private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
    private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();

    /// <summary>
    /// Key to parsed config; in split mode it fills gradually as data files are read on demand.
    /// </summary>
    private SortedDictionary<ushort, SShopRefreshConf> m_oMapCfg = new SortedDictionary<ushort, SShopRefreshConf>();

    /// <summary>
    /// Loads the split-mode index, returning true at once if an index is held and a real name is
    /// known. It fails whenever FileCount is 1 or the source is a tab file, because
    /// _RealLoadTableAbstract refuses those modes.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (null != m_oTableAbstract && null != m_strRealFileName)
            return true;
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;

            return true;
        }

        // With suffix "x", "shop.txt.bytes" becomes "shop_x.txt.bytes", because a trailing "bytes"
        // extension moves the split point back to the previous dot. "shop.txt" becomes
        // "shop_x.txt", and a name with no dot simply gets "_x" appended.
        string strAbstractFileName = string.Empty;
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nSecondIndex = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nSecondIndex >= 0)
                    nIndex = nSecondIndex;
            }
            strAbstractFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
        {
            strAbstractFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strAbstractFileName))
        {
            m_strRealFileName = strAbstractFileName;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Set only after a complete successful load; while it is false the getters call RealLoad
    /// again, so a failed load is retried on the next query.
    /// </summary>
    private bool m_bRealLoad = false;
    /// <summary>
    /// Tries the configured name, then the suffixed variant derived as in _LoadTableAbstract,
    /// stopping at the first that loads and recording it in m_strRealFileName. Returns false only
    /// if both attempts fail.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;

            return true;
        }

        string strAbstractFileName = string.Empty;
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nSecondIndex = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nSecondIndex >= 0)
                    nIndex = nSecondIndex;
            }
            strAbstractFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
        }
        else
        {
            strAbstractFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strAbstractFileName))
        {
            m_strRealFileName = strAbstractFileName;

            return true;
        }

        return false;
    }
    /// <summary>
    /// Loads from one specific path. Once m_bRealLoad is set this does nothing, even if called with
    /// a different name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // 如果已经真正加载过，那么此次调用就什么也不做
        if (m_bRealLoad)
            return true;
        if (strFileName == string.Empty)
            return false;

        // The config map is emptied before each attempt so that a retry after a failure starts
        // without entries from the failed pass. The index's per-file loaded flags are reset to
        // match; otherwise _ReadLoadByFileIndex would skip files whose entries were just
        // discarded.
        m_oMapCfg.Clear();
        if (null != m_oTableAbstract)
        {
            // Keys are copied to a list first because assigning through the indexer while
            // enumerating the dictionary's own key collection would invalidate the enumerator.
            foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
        }
        CLogProcessor.Instance().LOG_INF("ShopRefreshTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // Single binary file: the read order must match the Marshal order in CreateOctetsFile,
            // which is key-to-line, then line-to-key, then configs.
            if (FileCount == 1)
            {
                COctetsStream oScriptFileContent = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oScriptFileContent))
                {
                    CLogProcessor.Instance().LOG_INF("ShopRefreshTable::Load, Load file '{0}' fail", strFileName);

                    return false;
                }
                try
                {
                    oScriptFileContent.UnMarshal(m_oMapKey2Line);
                    oScriptFileContent.UnMarshal(m_oMapLine2Key);
                    oScriptFileContent.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);

                    return false;
                }
            }
            else
            {
                // Split layout: load the index from this path, then every data file it lists, so
                // that after success m_oMapCfg holds the whole table.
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
        // Tab text source: the whole file is read as one string, and null or empty content counts
        // as a failure.
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if ((strFileContent == null) || strFileContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("ShopRefreshTable::Load, Load file '{0}' fail", strFileName);

            return false;
        }
        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);

            return false;
        }

        // Key of the entry that the previous row belonged to; rows that repeat it or leave
        // ShopTypeID blank are continuation rows and create no entry.
        ushort fShopTypeID_Old = 0;
        int nRowCount = oTxtTabFile.GetRowCount();

        for(int i = 0; i != nRowCount; ++i)
        {
            string strTemp;
            UInt16 fShopTypeID;
            // ShopTypeID is read twice: as text to tell a blank cell from a real 0, and as a
            // UInt16 for the key itself.
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ShopTypeID", string.Empty, out strTemp);
            oTxtTabFile.GetUInt16(i, "ShopTypeID", 0, out fShopTypeID);

            if ((string.Empty == strTemp) && (0 == i))
            {
                CLogProcessor.Instance().LOG_INF("ShopRefreshTable::Load, Column name 'ShopTypeID' is empty in Row {0}!", i + 3);

                m_bRealLoad = true;
                return true;
            }

            SShopRefreshConf pCfg = null;
            if (((string.Empty != strTemp) && (fShopTypeID_Old != fShopTypeID)) || (0 == i))
            {
                // 如果重复，那么就返回 false
                {
                    SShopRefreshConf pCfgTemp = _GetSShopRefreshConf(fShopTypeID);
                    if (null != pCfgTemp)
                    {
                        CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, fShopTypeID);

                        return false;
                    }
                }

                // This row's entry is stored only after every column parses; on any error the
                // method returns false and m_bRealLoad stays false.
                pCfg = new SShopRefreshConf();
                pCfg.m_wShopTypeID = fShopTypeID;
                string strRefreshCurrencyTypeTemp;
                // A blank currency cell defaults to the name CURRENCYTYPE_NONE. Enum.Parse is
                // case-sensitive here and throws on an unknown name, which is reported as a load
                // failure.
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCurrencyType", "CURRENCYTYPE_NONE", out strRefreshCurrencyTypeTemp);
                try
                {
                    pCfg.m_eRefreshCurrencyType = (EShopCurrencyType)Enum.Parse(typeof(EShopCurrencyType), strRefreshCurrencyTypeTemp);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCurrencyType' is error in Row {0}!", i + 3);
                    return false;
                }
                // Each RefreshCostN cell is split on '|' into its list by StringUtility.ToArray.
                // All twenty columns are handled the same way, and if any one is rejected the
                // whole load fails.
                string strRefreshCost1;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost1", string.Empty, out strRefreshCost1);
                if (!StringUtility.ToArray(strRefreshCost1, '|', pCfg.m_oRefreshCost1))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost1' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost2;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost2", string.Empty, out strRefreshCost2);
                if (!StringUtility.ToArray(strRefreshCost2, '|', pCfg.m_oRefreshCost2))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost2' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost3;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost3", string.Empty, out strRefreshCost3);
                if (!StringUtility.ToArray(strRefreshCost3, '|', pCfg.m_oRefreshCost3))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost3' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost4;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost4", string.Empty, out strRefreshCost4);
                if (!StringUtility.ToArray(strRefreshCost4, '|', pCfg.m_oRefreshCost4))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost4' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost5;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost5", string.Empty, out strRefreshCost5);
                if (!StringUtility.ToArray(strRefreshCost5, '|', pCfg.m_oRefreshCost5))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost5' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost6;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost6", string.Empty, out strRefreshCost6);
                if (!StringUtility.ToArray(strRefreshCost6, '|', pCfg.m_oRefreshCost6))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost6' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost7;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost7", string.Empty, out strRefreshCost7);
                if (!StringUtility.ToArray(strRefreshCost7, '|', pCfg.m_oRefreshCost7))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost7' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost8;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost8", string.Empty, out strRefreshCost8);
                if (!StringUtility.ToArray(strRefreshCost8, '|', pCfg.m_oRefreshCost8))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost8' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost9;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost9", string.Empty, out strRefreshCost9);
                if (!StringUtility.ToArray(strRefreshCost9, '|', pCfg.m_oRefreshCost9))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost9' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost10;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost10", string.Empty, out strRefreshCost10);
                if (!StringUtility.ToArray(strRefreshCost10, '|', pCfg.m_oRefreshCost10))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost10' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost11;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost11", string.Empty, out strRefreshCost11);
                if (!StringUtility.ToArray(strRefreshCost11, '|', pCfg.m_oRefreshCost11))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost11' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost12;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost12", string.Empty, out strRefreshCost12);
                if (!StringUtility.ToArray(strRefreshCost12, '|', pCfg.m_oRefreshCost12))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost12' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost13;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost13", string.Empty, out strRefreshCost13);
                if (!StringUtility.ToArray(strRefreshCost13, '|', pCfg.m_oRefreshCost13))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost13' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost14;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost14", string.Empty, out strRefreshCost14);
                if (!StringUtility.ToArray(strRefreshCost14, '|', pCfg.m_oRefreshCost14))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost14' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost15;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost15", string.Empty, out strRefreshCost15);
                if (!StringUtility.ToArray(strRefreshCost15, '|', pCfg.m_oRefreshCost15))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost15' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost16;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost16", string.Empty, out strRefreshCost16);
                if (!StringUtility.ToArray(strRefreshCost16, '|', pCfg.m_oRefreshCost16))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost16' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost17;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost17", string.Empty, out strRefreshCost17);
                if (!StringUtility.ToArray(strRefreshCost17, '|', pCfg.m_oRefreshCost17))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost17' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost18;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost18", string.Empty, out strRefreshCost18);
                if (!StringUtility.ToArray(strRefreshCost18, '|', pCfg.m_oRefreshCost18))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost18' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost19;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost19", string.Empty, out strRefreshCost19);
                if (!StringUtility.ToArray(strRefreshCost19, '|', pCfg.m_oRefreshCost19))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost19' is error in Row {0}!", i + 3);
                    return false;
                }
                string strRefreshCost20;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RefreshCost20", string.Empty, out strRefreshCost20);
                if (!StringUtility.ToArray(strRefreshCost20, '|', pCfg.m_oRefreshCost20))
                {
                    CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::Load, Column name 'RefreshCost20' is error in Row {0}!", i + 3);
                    return false;
                }
                // Registers the entry in all three maps under the same key and line.
                m_oMapCfg[pCfg.m_wShopTypeID] = pCfg;
                m_oMapKey2Line[pCfg.m_wShopTypeID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = pCfg.m_wShopTypeID;
            }
            else
            {
                // Continuation row: keep the previous entry's key so that the next row is compared
                // against it.
                fShopTypeID = fShopTypeID_Old;
            }
            // Re-fetches the current entry to carry its key forward. It always exists at this
            // point, either just stored or carried over from an earlier row, since continuation
            // rows never occur at row 0.
            pCfg = _GetSShopRefreshConf(fShopTypeID);
            fShopTypeID_Old = pCfg.m_wShopTypeID;
        }

        m_bRealLoad = true;

        return true;
    }

    /// <summary>
    /// Records the manager, reader, name and source kind for later loads. With bRealLoad false
    /// nothing is read now and the first query triggers the load; otherwise it returns the load's
    /// result.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// Converts a tab-source table into binary files named after the real file name. Returns false
    /// for a binary source or when the load fails.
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

        if (FileCount == 1)
        {
            COctetsStream stream = new COctetsStream();

            // Single-file output: writes the three maps in the order _RealLoad reads them, to
            // m_strRealFileName plus ".bytes"; for example, "shop.txt" gives "shop.txt.bytes".
            stream.Marshal(m_oMapKey2Line);
            stream.Marshal(m_oMapLine2Key);
            stream.Marshal(m_oMapCfg);

            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(stream.Data(), 0, (int)stream.Size());
            fileStream.Flush();
            fileStream.Close();
        }
        else
        {
            ShopRefreshTableAbstract oAbstract = new ShopRefreshTableAbstract();
            uint dwCountPerFile;
            if ((m_oMapCfg.Count % FileCount) == 0)
            {
                // Entries per data file is the entry count divided by FileCount, rounded up.
                // Example: 10 entries with FileCount 3 gives 4, so files 1, 2 and 3 receive 4, 4
                // and 2 entries. With 0 entries this is 0, no data file is written and only an
                // empty index is produced.
                dwCountPerFile = (uint)(m_oMapCfg.Count) / FileCount;
            }
            else
            {
                dwCountPerFile = (uint)(m_oMapCfg.Count) / FileCount + 1;
            }

            COctetsStream streamTemp = new COctetsStream();

            // Data file indices start at 1, since _ReadLoadByFileIndex rejects 0.
            ushort fFileIndex = 1;
            uint dwCutCount = 0;
            FileStream fileStream = null;
            // Entries go out in ascending key order. Each one records its source line and the file
            // that will hold it, and that file's count is overwritten with the running total so
            // that it ends at the number of entries in the file.
            foreach (KeyValuePair<ushort, SShopRefreshConf> item in m_oMapCfg)
            {
                TableAbstractData pData = new TableAbstractData();
                pData.m_dwLine = m_oMapKey2Line[item.Key];
                pData.m_dwIndex = fFileIndex;

                streamTemp.Marshal(item.Key);
                streamTemp.Marshal(item.Value);

                oAbstract.m_oMapKey2TableAbstractData[item.Key] = pData;
                ++dwCutCount;
                oAbstract.m_oMapFileIndex2Count[fFileIndex] = dwCutCount;
                if (dwCutCount == dwCountPerFile)
                {
                    // A full chunk is written to m_strRealFileName with the index appended before
                    // ".bytes", such as "shop.txt2.bytes", which is the name _ReadLoadByFileIndex
                    // builds from "shop.txt.bytes". The stream is then cleared and reused for the
                    // next chunk.
                    fileStream = new FileStream(m_strRealFileName + fFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fileStream.Write(streamTemp.Data(), 0, (int)streamTemp.Size());
                    fileStream.Flush();
                    fileStream.Close();

                    streamTemp.Clear();

                    dwCutCount = 0;
                    ++fFileIndex;
                }
            }
            // Writes the final partial chunk; this is skipped when the count divides evenly,
            // because the last full chunk already emptied the stream.
            if (streamTemp.Size() > 0)
            {
                fileStream = new FileStream(m_strRealFileName + fFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fileStream.Write(streamTemp.Data(), 0, (int)streamTemp.Size());
                fileStream.Flush();
                fileStream.Close();

                streamTemp.Clear();
            }

            // Index layout, read back by _RealLoadTableAbstract: a compact count and
            // key/line-and-index pairs, then a compact count and file-index/entry-count pairs. It
            // is written to m_strRealFileName plus ".bytes", the same name the single-file layout
            // uses.
            streamTemp.PushBackCompactUint32((uint)oAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<ushort, TableAbstractData> item in oAbstract.m_oMapKey2TableAbstractData)
            {
                streamTemp.Marshal(item.Key);
                streamTemp.Marshal(item.Value);
            }

            streamTemp.PushBackCompactUint32((uint)oAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> item in oAbstract.m_oMapFileIndex2Count)
            {
                streamTemp.Marshal(item.Key);
                streamTemp.Marshal(item.Value);
            }

            fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(streamTemp.Data(), 0, (int)streamTemp.Size());
            fileStream.Flush();
            fileStream.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns the config for a key and loads on a cache miss. In tab or single-file mode the whole
    /// table is loaded once; in split binary mode the index is loaded and only the key's data file
    /// is read. The final lookup decides the result whether or not that read succeeded, and null
    /// means an unknown key or a failed load.
    /// </summary>
    public SShopRefreshConf GetSShopRefreshConf(ushort key)
    {
        SShopRefreshConf pStructConfig = null;
        if (m_oMapCfg.TryGetValue(key, out pStructConfig))
        {
            if (null != pStructConfig)
            {
                return pStructConfig;
            }
        }

        if ((FileCount == 1) || m_bIsTabFile)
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

            TableAbstractData pData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pData))
            {
                return null;
            }

            _ReadLoadByFileIndex(m_strRealFileName, (ushort)pData.m_dwIndex);
        }

        pStructConfig = null;
        m_oMapCfg.TryGetValue(key, out pStructConfig);

        return pStructConfig;
    }
    /// <summary>
    /// Plain lookup that never triggers a load. The parser needs this because, while m_bRealLoad is
    /// still false, GetSShopRefreshConf would start another load.
    /// </summary>
    private SShopRefreshConf _GetSShopRefreshConf(ushort key)
    {
        SShopRefreshConf pStructConfig = null;
        if(!m_oMapCfg.TryGetValue(key, out pStructConfig))
        {
            return null;
        }

        return pStructConfig;
    }

    /// <summary>
    /// Forces a full load in every mode, including all split data files, and returns the internal
    /// map itself, so changes made by the caller alter the table. Returns null if loading fails.
    /// </summary>
    public SortedDictionary<ushort, SShopRefreshConf> GetAllSShopRefreshConf()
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
    /// In split mode this needs only the index file. Returns 0 both for an unknown key and on load
    /// failure; stored lines start at 3, so 0 never matches a real line.
    /// </summary>
    public uint GetLineByKey(ushort key)
    {
        if ((FileCount == 1) || m_bIsTabFile)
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
        else
        {
            return dwLine;
        }
    }
    /// <summary>
    /// Counts the keys in the line map, which in split mode comes from the index, so no data file
    /// is read.
    /// </summary>
    public uint GetCount()
    {
        if ((FileCount == 1) || m_bIsTabFile)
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
    /// Reverse lookup from a line to its key. The key is 0 and the result false when the line is
    /// unknown or loading fails, so callers must check the return value rather than the key.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        key = 0;

        if ((FileCount == 1) || m_bIsTabFile)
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
    /// Forces a full load, then builds a new map ordered by line, fetching each entry through
    /// GetSShopRefreshConf and skipping nulls. The map is new, but its config objects are the same
    /// ones the table holds.
    /// </summary>
    public SortedDictionary<uint, SShopRefreshConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        SortedDictionary<uint, SShopRefreshConf> oMapTemp = new SortedDictionary<uint, SShopRefreshConf>();
        foreach (KeyValuePair<uint, ushort> item in m_oMapLine2Key)
        {
            SShopRefreshConf pCfgTemp = GetSShopRefreshConf(item.Value);
            if (null != pCfgTemp)
            {
                oMapTemp.Add(item.Key, pCfgTemp);
            }
        }

        return oMapTemp;
    }
    /// <summary>
    /// True only after a complete successful load; on-demand reads of single split data files do
    /// not set it.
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
    /// Null until a load or an index load has succeeded.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }
    /// <summary>
    /// Reads one split data file into m_oMapCfg, at most once per index. Index 0, a missing index
    /// or an unreadable file count as failures. An index with no recorded count, whether unknown or
    /// zero, is marked loaded without reading anything.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (0 == wFileIndex)
        {
            return false;
        }
        if (null == m_oTableAbstract)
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
        if (0 == dwCount)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("ShopRefreshTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oScriptFileContent = new COctetsStream();
        // The data file name is built by inserting the index after ".txt"; for example, index 2
        // turns "shop.txt.bytes" into "shop.txt2.bytes".
        string strTempFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strTempFilePath, oScriptFileContent))
        {
            CLogProcessor.Instance().LOG_INF("ShopRefreshTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);

            return false;
        }

        try
        {
            // Reads exactly the number of key/config pairs the index recorded. Add throws on a key
            // already present, and the catch reports that as a failure too. The loaded flag is set
            // only after every pair succeeds.
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort shopTypeID = 0;
                SShopRefreshConf pCfg = new SShopRefreshConf();

                oScriptFileContent.UnMarshal(ref shopTypeID);
                oScriptFileContent.UnMarshal(pCfg);

                m_oMapCfg.Add(shopTypeID, pCfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);

            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = (true);

        return true;
    }
    /// <summary>
    /// Parses the split-mode index from one path. It applies only to binary sources with FileCount
    /// above 1 and returns true at once if an index is already held. The parsed index is assigned
    /// only after parsing finishes, so a failed read leaves m_oTableAbstract null.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (null != m_oTableAbstract)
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

        ShopRefreshTableAbstract oTableAbstract = new ShopRefreshTableAbstract();

        CLogProcessor.Instance().LOG_INF("ShopRefreshTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oScriptFileContent = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oScriptFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);

            return false;
        }

        try
        {
            uint dwCount = 0;
            oScriptFileContent.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort shopTypeID = 0;
                TableAbstractData pData = new TableAbstractData();

                oScriptFileContent.UnMarshal(ref shopTypeID);
                oScriptFileContent.UnMarshal(pData);

                oTableAbstract.m_oMapKey2TableAbstractData.Add(shopTypeID, pData);
            }
            oScriptFileContent.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort index = 0;
                uint count = 0;

                oScriptFileContent.UnMarshal(ref index);
                oScriptFileContent.UnMarshal(ref count);

                oTableAbstract.m_oMapFileIndex2Count.Add(index, count);
                // Every listed data file starts marked as not yet read.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(index, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ShopRefreshTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);

            return false;
        }

        m_oTableAbstract = oTableAbstract;

        // Fills both line maps from the index, which is why line queries work before any data file
        // is read.
        foreach (KeyValuePair<ushort, TableAbstractData> item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }

        return true;
    }

    /// <summary>
    /// Chosen by Load: true parses tab text, and false reads binary streams.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Split-mode index; null until _RealLoadTableAbstract succeeds, and never set in tab or
    /// single-file mode.
    /// </summary>
    private ShopRefreshTableAbstract m_oTableAbstract;

    public ShopRefreshTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Split-mode index. For each data-file index it records whether the file has been read and how
    /// many entries it holds; for each key it records the source line and the data-file index.
    /// </summary>
    public class ShopRefreshTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    };

    /// <summary>
    /// Always reports success without inspecting any entry.
    /// </summary>
    public bool Check()
	{
		return true;
	}

    /// <summary>
    /// Has no effect.
    /// </summary>
    public void InitUserData()
    {
    }
}
