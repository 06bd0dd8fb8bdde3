/*
 * Loads a reward configuration table keyed by a UInt16 head count, either from a tab-separated
 * text file or from binary .bytes output written by CreateOctetsFile, and answers lookups by key
 * and by source line. Load stores the reader and file name and may defer reading, so each accessor
 * loads on demand, first trying the given name and then a variant with the table manager's suffix
 * inserted. When the static FileCount is above one and the source is binary, entries live in
 * numbered part files plus a summary file. Lookups then read the summary first and only the part
 * that holds the requested key. Three sorted maps hold the shared state: entries by key, key to
 * line, and line to key.
 */
using System;
using System.Runtime.InteropServices;
using OBBENOR;
using System.Collections.Generic;
public class KaiFengRewardTable
{
    /// <summary>
    /// Supplies m_strTableFileNameSuffix, which builds the fallback file name when the given name
    /// fails to load.
    /// </summary>
    private CTableMgr               m_oTableMgr;
    private string                  m_strFileName;
    /// <summary>
    /// Name that actually loaded, either m_strFileName or its suffixed variant; null until a load
    /// succeeds. CreateOctetsFile derives its output names from it.
    /// </summary>
    private string                  m_strRealFileName;
    /// <summary>
    /// Set once every entry is in m_oMapCfg; _RealLoad returns early while it is true.
    /// </summary>
    private bool                    m_bRealLoad;
    private bool                    m_bIsTabFile;
    private IFileReader             m_pFileReader;
    /// <summary>
    /// Summary of the split binary layout; stays null in single-file and tab modes.
    /// </summary>
    private KaiFengRewardTableAbstract  m_oTableAbstract;
    /// <summary>
    /// Key to source line. In split mode it is filled from the summary before any entry is read, so
    /// line queries can work without loading parts.
    /// </summary>
    private SortedDictionary<UInt16,UInt32>  m_oMapKey2Line = new SortedDictionary<UInt16,UInt32>();
    private SortedDictionary<UInt32,UInt16>  m_oMapLine2Key = new SortedDictionary<UInt32,UInt16>();
    /// <summary>
    /// Entries by key. In split mode it may hold only the parts read so far.
    /// </summary>
    private SortedDictionary<UInt16,KaiFengReward>  m_oMapCfg = new SortedDictionary<UInt16,KaiFengReward>();
    public KaiFengRewardTable()
    {
    }
    /// <summary>
    /// Shared by every instance. A value of 1 selects one binary file; a larger value splits binary
    /// output and loading across that many part files.
    /// </summary>
    public static UInt32 FileCount = 1;

    /// <summary>
    /// In-memory form of the summary file: the part each key lives in, the entry count per part,
    /// and which parts have been read.
    /// </summary>
    public class KaiFengRewardTableAbstract
    {
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
        public SortedDictionary<UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt16, TableAbstractData>();
        public KaiFengRewardTableAbstract() { }
    }

    /// <summary>
    /// 读取摘要文件，会由 GetKaiFengReward、GetLineByKey、GetCount、GetKeyByLine 调用
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // Requires both the summary and a resolved real name; _RealLoadTableAbstract alone returns
        // true whenever a summary exists.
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
        int nPosition = m_strFileName.LastIndexOf('.');
        if (nPosition >= 0)
        {
            if (m_strFileName.Substring(nPosition + 1) == "bytes")
            {
                // For a double extension the suffix goes before the first of the two dots, e.g.
                // "Reward.txt.bytes" with suffix "tw" becomes "Reward_tw.txt.bytes", while
                // "Reward.txt" becomes "Reward_tw.txt" and "Reward" becomes "Reward_tw".
                int oldPosition = m_strFileName.Substring(0, nPosition).LastIndexOf('.');
                if (oldPosition >= 0)
                {
                    nPosition = oldPosition;
                }
            }
            strFileName = m_strFileName.Substring(0, nPosition) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPosition);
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
    /// 如果当前表加载过Key、Line、Cfg所有信息，返回true
    /// </summary>
    public bool RealLoad()
    {
        // Tries the configured name first and the suffixed name second, recording whichever
        // succeeds as the real file name.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = string.Empty;
        int nPosition = m_strFileName.LastIndexOf('.');
        if (nPosition >= 0)
        {
            if (m_strFileName.Substring(nPosition + 1) == "bytes")
            {
                int oldPosition = m_strFileName.Substring(0, nPosition).LastIndexOf('.');
                if (oldPosition >= 0)
                {
                    nPosition = oldPosition;
                }
            }
            strFileName = m_strFileName.Substring(0, nPosition) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPosition);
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
        //如果表已经加载，返回true
        if (m_bRealLoad)
        {
            return true;
        }
        //如果文件名为空，返回false
        if (strFileName == string.Empty)
        {
            return false;
        }
        // Clearing the entries and the per-part loaded flags makes a split load read every part
        // again instead of skipping parts that lookups already pulled in.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }
        CLogProcessor.Instance().LOG_INF("KaiFengRewardTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            //对于bytes文件，读取整个文件
            if (FileCount == 1)
            {
                COctetsStream xCOctetsStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, xCOctetsStream))
                {
                    CLogProcessor.Instance().LOG_INF("KaiFengRewardTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    // Read order must match the write order in CreateOctetsFile: key-to-line, then
                    // line-to-key, then entries.
                    xCOctetsStream.UnMarshal(m_oMapKey2Line);
                    xCOctetsStream.UnMarshal(m_oMapLine2Key);
                    xCOctetsStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Returns at once if a lookup already loaded the summary; otherwise it reads the
                // summary and fills the key and line maps.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                // In split mode every part listed in the summary is loaded, including parts read
                // earlier by a lookup, whose flags were cleared above.
                foreach (KeyValuePair<UInt16, UInt32> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, kvp.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvp.Key);
                        return false;
                    }
                }
            }
            // Only a non-tab (binary) load reaches this point; the tab path below parses text
            // instead.
            m_bRealLoad = true;
            return true;
        }
        // 对于txt文件，读取所有的非注释行
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("KaiFengRewardTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        TxtTabFile xTxtTabFile = new TxtTabFile(false);
        if (!xTxtTabFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Rows that leave the key blank, or repeat the previous row's key, continue the previous
        // entry and do not create a new one.
        UInt16 lastKey = 0;
        for (int iRow = 0; iRow < xTxtTabFile.GetRowCount(); ++iRow)
        {
            // 逐行读取
            string curKeyStr;
            xTxtTabFile.GetUtf16StringWithoutEmpty(iRow, "EnemyHeadCount", string.Empty, out curKeyStr);
            UInt16 curKey = 0;
            // The key is read twice: the string shows whether the cell is blank, and the number is
            // the key itself, defaulting to 0.
            xTxtTabFile.GetUInt16(iRow, "EnemyHeadCount", 0, out curKey);

            //如果第一行为空则直接返回成功
            if (curKeyStr == string.Empty && iRow == 0)
            {
                CLogProcessor.Instance().LOG_INF("KaiFengRewardTable::Load, Column name 'EnemyHeadCount' is empty in Row {0}!", iRow + 3);
                m_bRealLoad = true;
                return true;
            }

            KaiFengReward xNewKaiFengReward = null;
            // The first row always starts an entry. Later rows start one only when the key is
            // non-blank and differs from the previous row's key, so consecutive equal keys are
            // never reported as duplicates.
            if ((curKeyStr != string.Empty && lastKey != curKey) || iRow == 0)
            {
                //检查Key值是否重复
                if (_GetKaiFengReward(curKey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::Load, Error in line {0}, Key '{1}' already exists!", iRow + 3, curKey);
                    return false;
                }
                xNewKaiFengReward = new KaiFengReward();
                xNewKaiFengReward.m_wEnemyHeadCount = curKey;
                xTxtTabFile.GetUInt32(iRow, "DropID", 0, out xNewKaiFengReward.m_dwDropID);
                m_oMapCfg[xNewKaiFengReward.m_wEnemyHeadCount] = xNewKaiFengReward;
                m_oMapKey2Line[xNewKaiFengReward.m_wEnemyHeadCount] = (UInt32)(iRow + 3);
                m_oMapLine2Key[(UInt32)(iRow + 3)] = xNewKaiFengReward.m_wEnemyHeadCount;
            }
            else
            {
                // Continuation row: the previous key is carried forward so the lookup below finds
                // the entry already created.
                curKey = lastKey;
            }

            xNewKaiFengReward = _GetKaiFengReward(curKey);
            lastKey = xNewKaiFengReward.m_wEnemyHeadCount;
        }
        m_bRealLoad = true;
        return true;
    }
    /// <summary>
    /// 读取表
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores the inputs; without bRealLoad nothing is read until an accessor needs data.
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
    /// 创建二进制文件
    /// </summary>
    public bool CreateOctetsFile()
    {
        // Bytes文件调用创建Bytes文件的逻辑没有意义
        if (!m_bIsTabFile)
        {
            return false;
        }
        //如果当前没有Load， Load之，如果失败返回false
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        if (FileCount == 1)
        {
            COctetsStream xCOctetsStream = new COctetsStream();
            xCOctetsStream.Marshal(m_oMapKey2Line);
            xCOctetsStream.Marshal(m_oMapLine2Key);
            xCOctetsStream.Marshal(m_oMapCfg);
            // Single-file output is named after the real file plus ".bytes", e.g. "Reward.txt"
            // gives "Reward.txt.bytes", which _RealLoad reads whole.
            System.IO.FileStream fileTableBinary = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fileTableBinary.Write(xCOctetsStream.Data(), 0, (int)(xCOctetsStream.Size()));
            fileTableBinary.Flush();
            fileTableBinary.Close();
        }
        else
        {
            KaiFengRewardTableAbstract oTableAbstract = new KaiFengRewardTableAbstract();
            UInt32 dwMaxCountPerFile = 0;
            // Per-part capacity is the entry count divided by FileCount, rounded up: 10 entries
            // with FileCount 3 gives 4, so parts 1, 2 and 3 hold 4, 4 and 2 entries.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwMaxCountPerFile = (UInt32)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwMaxCountPerFile = (UInt32)m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream xCOctetsStream = new COctetsStream();
            // Part indexes start at 1; _ReadLoadByFileIndex rejects index 0.
            UInt16 indexFile = 1;
            UInt32 countData = 0;
            System.IO.FileStream fileTableBinary = null;
            foreach (var vMap in m_oMapCfg)
            {
                TableAbstractData tableAbstractData = new TableAbstractData();
                tableAbstractData.m_dwLine = m_oMapKey2Line[vMap.Key];
                tableAbstractData.m_dwIndex = indexFile;
                // Each part stores key/entry pairs with no count prefix; the reader takes the
                // count from the summary.
                xCOctetsStream.Marshal(vMap.Key);
                xCOctetsStream.Marshal(vMap.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[vMap.Key] = tableAbstractData;
                countData += 1;
                // Rewritten after every entry, so each part ends up with its final entry count.
                oTableAbstract.m_oMapFileIndex2Count[indexFile] = countData;
                if (countData == dwMaxCountPerFile)
                {
                    fileTableBinary = new System.IO.FileStream(m_strRealFileName + indexFile.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fileTableBinary.Write(xCOctetsStream.Data(), 0, (int)(xCOctetsStream.Size()));
                    fileTableBinary.Flush();
                    fileTableBinary.Close();
                    xCOctetsStream.Clear();
                    countData = 0;
                    indexFile += 1;
                }
            }
            // Writes the final, partly filled part. If the entries divided evenly it is already
            // empty and nothing is written.
            if (xCOctetsStream.Size() > 0)
            {
                fileTableBinary = new System.IO.FileStream(m_strRealFileName + indexFile.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                fileTableBinary.Write(xCOctetsStream.Data(), 0, (int)(xCOctetsStream.Size()));
                fileTableBinary.Flush();
                fileTableBinary.Close();
                xCOctetsStream.Clear();
            }
            // Summary layout, matching what _RealLoadTableAbstract reads: a compact count, then
            // key/abstract-data pairs, then a compact count, then part-index/entry-count pairs.
            // Loaded flags are not written; the reader sets them to false.
            xCOctetsStream.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var vMap in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                xCOctetsStream.Marshal(vMap.Key);
                xCOctetsStream.Marshal(vMap.Value);
            }
            xCOctetsStream.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var vMap in oTableAbstract.m_oMapFileIndex2Count)
            {
                xCOctetsStream.Marshal(vMap.Key);
                xCOctetsStream.Marshal(vMap.Value);
            }
            // The summary takes the plain ".bytes" name, and parts insert their index before it,
            // e.g. "Reward.txt1.bytes".
            fileTableBinary = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fileTableBinary.Write(xCOctetsStream.Data(), 0, (int)(xCOctetsStream.Size()));
            fileTableBinary.Flush();
            fileTableBinary.Close();
        }
        return true;
    }
    /// <summary>
    /// 查询并返回一条配置
    /// </summary>
    public KaiFengReward GetKaiFengReward(UInt16 key)
    {
        KaiFengReward xKaiFengReward = null;
        // Served from memory if the entry is present, including an entry brought in by an earlier
        // part read.
        if (m_oMapCfg.TryGetValue(key, out xKaiFengReward) && xKaiFengReward != null)
        {
            return xKaiFengReward;
        }
        // Whole-file and tab modes can only load everything. Split binary mode loads just the
        // summary and the single part listed for this key.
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
            TableAbstractData tableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tableAbstractData))
            {
                // A key missing from the summary is absent from the table, so no part is read.
                return null;
            }
            // The result of the part read is not checked; if it fails, the lookup below finds
            // nothing and null is returned.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)tableAbstractData.m_dwIndex);
        }
        xKaiFengReward = null;
        m_oMapCfg.TryGetValue(key, out xKaiFengReward);
        return xKaiFengReward;
    }
    /// <summary>
    /// 查询并返回一条配置
    /// </summary>
    private KaiFengReward _GetKaiFengReward(UInt16 key)
    {
        KaiFengReward xKaiFengReward = null;
        if (!m_oMapCfg.TryGetValue(key, out xKaiFengReward))
        {
            return null;
        }
        return xKaiFengReward;
    }
    /// <summary>
    /// 得到所有的Cfg，此调用会使表中数据全部加载
    /// </summary>
    public SortedDictionary<UInt16, KaiFengReward> GetAllKaiFengReward()
    {
        // In split mode this reads every part, so the returned map is complete; it is the live
        // internal map, not a copy.
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        //返回所有的Cfg
        return m_oMapCfg;
    }
    public UInt32 GetLineByKey(UInt16 key)
    {
        // In split mode the summary is enough, since loading it fills the key-to-line map; 0 means
        // not found.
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

        UInt32 line = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out line))
        {
            return 0;
        }
        return line;
    }
    /// <summary>
    /// Counts key-to-line entries, so in split mode the total is known without reading any part.
    /// </summary>
    public UInt32 GetCount()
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

        return (UInt32)m_oMapKey2Line.Count;
    }
    /// <summary>
    /// Reverse of GetLineByKey; key is 0 whenever false is returned.
    /// </summary>
    public bool GetKeyByLine(UInt32 dwLine, out UInt16 key)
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
    /// 根据Line排序输出，方便配置工具使用，此调用会使表中数据全部加载
    /// </summary>
    public SortedDictionary<UInt32, KaiFengReward> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        SortedDictionary<UInt32, KaiFengReward> oTableData = new SortedDictionary<UInt32, KaiFengReward>();
        // Iterates in ascending line order. After the full load, GetKaiFengReward finds every
        // entry in memory and reads nothing more.
        foreach (var vMap in m_oMapLine2Key)
        {
            KaiFengReward oTableCfg = GetKaiFengReward(vMap.Value);
            if (oTableCfg != null)
            {
                oTableData.Add(vMap.Key, oTableCfg);
            }
        }
        return oTableData;
    }
    /// <summary>
    /// 是否完全载入完毕
    /// </summary>
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }
    /// <summary>
    /// 得到配置文件名
    /// </summary>
    public string GetFileName()
    {
        return m_strFileName;
    }
    /// <summary>
    /// 得到真实的配置文件名
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one binary part into m_oMapCfg, using the summary's entry count for that part; a part
    /// already marked loaded is skipped.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
    {
        if (wFileIndex == 0)
        {
            return false;
        }
        if (m_oTableAbstract == null)
        {
            return false;
        }
        bool bTableLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bTableLoaded) 
            && bTableLoaded)
        {
            return true;
        }
        UInt32 dwItemCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwItemCount);
        // A part listed with zero entries, or not listed at all, is marked loaded without touching
        // the file system.
        if (dwItemCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        CLogProcessor.Instance().LOG_INF("KaiFengRewardTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream xCOctetsStream = new COctetsStream();
        // Inserts the index after ".txt", e.g. "Reward.txt.bytes" with index 2 becomes
        // "Reward.txt2.bytes", matching the names CreateOctetsFile writes.
        string strBinFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strBinFileName, xCOctetsStream))
        {
            CLogProcessor.Instance().LOG_INF("KaiFengRewardTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (UInt32 index = 0; index < dwItemCount; ++index)
            {
                UInt16 key = 0;
                KaiFengReward tableCfg = new KaiFengReward();
                xCOctetsStream.UnMarshal(ref key);
                xCOctetsStream.UnMarshal(tableCfg);
                // Add throws on a key already in memory; the catch below then fails this part
                // without marking it loaded.
                m_oMapCfg.Add(key, tableCfg);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }
    /// <summary>
    /// Reads and installs the summary once, and only for a binary table with FileCount above one.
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
        KaiFengRewardTableAbstract oTableAbstract = new KaiFengRewardTableAbstract();
        CLogProcessor.Instance().LOG_INF("KaiFengRewardTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream xCOctetsStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, xCOctetsStream))
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            UInt32 dwCount = 0;
            xCOctetsStream.PopFrontCompactUint32(ref dwCount);
            for (UInt32 index = 0; index < dwCount; ++index)
            {
                UInt16 key = 0;
                TableAbstractData tableCfg = new TableAbstractData();
                xCOctetsStream.UnMarshal(ref key);
                xCOctetsStream.UnMarshal(tableCfg);
                // Add throws on a repeated key, which sends control to the catch and leaves
                // m_oTableAbstract null.
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, tableCfg);
            }
            xCOctetsStream.PopFrontCompactUint32(ref dwCount);
            for (UInt32 index = 0; index < dwCount; ++index)
            {
                UInt16 wFileIndex = 0;
                UInt32 dwItemCount = 0;
                xCOctetsStream.UnMarshal(ref wFileIndex);
                xCOctetsStream.UnMarshal(ref dwItemCount);
                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwItemCount);
                // Every listed part starts unread, and _ReadLoadByFileIndex flips its flag after a
                // successful read.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengRewardTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        // Assigned only after the whole summary parsed, so a failed parse leaves no partial
        // summary in place.
        m_oTableAbstract = oTableAbstract;
        foreach (var vMap in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            // Fills the line maps from the summary, letting line and count queries work before any
            // entry is read.
            m_oMapKey2Line[vMap.Key] = vMap.Value.m_dwLine;
            m_oMapLine2Key[vMap.Value.m_dwLine] = vMap.Key;
        }
        return true;
    }
    public KaiFengRewardTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
        //检查这张表的内容数值是否正确
        public bool Check()
        {
        	return true;
        }
        
        //第一次创建表时的一些初始化工作放到这里
        public void InitUserData()
        {
        }
}
