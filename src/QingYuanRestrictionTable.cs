/*
 * Loads a configuration table keyed by RoleID, where each entry has a '|'-separated list of
 * restricted role IDs, and keeps the entries plus two-way maps between keys and source line
 * numbers. Load records the file name, reader and format, and can call RealLoad at once; otherwise
 * each getter triggers loading on first use. A tab-text table is parsed row by row, and
 * CreateOctetsFile can turn it into binary files. Binary tables are either one file or, when the
 * static FileCount is above 1, an index file plus numbered data files that are read lazily per
 * key. The maps, load flags and index object are shared state that all loading paths fill.
 */
using System.Collections.Generic;

public class QingYuanRestrictionTable
{
	#region 成员与接口
    // 文件数量
    public static uint FileCount = 1;

    /// <summary>
    /// 加载表抽象
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // Stops early only when the index is loaded and a working path has been recorded, so a
        // later call can still set m_strRealFileName.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }
        // 原始文件路径
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // 带有后缀的文件路径
        string strFilePath = string.Empty;
        // Builds the fallback name by putting "_" plus the manager's suffix before the extension;
        // for "a.txt.bytes" the previous dot is used, so suffix "en" gives "a_en.txt.bytes", and a
        // name with no dot, "a", becomes "a_en".
        int nLastDotPos = m_strFileName.LastIndexOf('.');
        if (nLastDotPos >= 0)
        {
            if (m_strFileName.Substring(nLastDotPos + 1) == "bytes")
            {
                int nPrev = m_strFileName.Substring(0, nLastDotPos).LastIndexOf('.');
                if (nPrev >= 0)
                {
                    nLastDotPos = nPrev;
                }
            }
            strFilePath = m_strFileName.Substring(0, nLastDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastDotPos);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        // 文件不存在、内容为空或反序列化失败
        return false;
    }

    /// <summary>
    /// 立即加载
    /// </summary>
    public bool RealLoad()
    {
        // 原始文件路径
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // 带有后缀的文件路径
        string strFilePath = string.Empty;
        int nLastDotPos = m_strFileName.LastIndexOf('.');
        if (nLastDotPos >= 0)
        {
            if (m_strFileName.Substring(nLastDotPos + 1) == "bytes")
            {
                int nPrev = m_strFileName.Substring(0, nLastDotPos).LastIndexOf('.');
                if (nPrev >= 0)
                {
                    nLastDotPos = nPrev;
                }
            }
            strFilePath = m_strFileName.Substring(0, nLastDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastDotPos);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        // 文件不存在、内容为空或反序列化失败
        return false;
    }

    public bool _RealLoad(string strFileName)
    {
        // Repeat calls return at once after one successful load, so a reload needs a fresh
        // instance.
        if (m_bRealLoad)
        {
            return true;
        }
        if (strFileName == string.Empty)
        {
            return false;
        }
        // Drops any entries already cached by lazy lookups and marks every split file as unloaded,
        // so the full load below starts from an empty entry map.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            foreach (var wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("QingYuanRestrictionTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            // Single-file binary layout is key-to-line map, line-to-key map, then entries, which
            // is the same order CreateOctetsFile writes them.
            if (FileCount == 1)
            {
                COctetsStream pcOctets = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, pcOctets))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("QingYuanRestrictionTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    pcOctets.UnMarshal(m_oMapKey2Line);
                    pcOctets.UnMarshal(m_oMapLine2Key);
                    pcOctets.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // 表抽象
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                // Split mode reads the index file and then every data file it lists, and stops at
                // the first file that fails.
                foreach (var item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, item.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }
        else
        {
            string content = m_pFileReader.ReadFile(strFileName);
            if (content == null || content.Equals(string.Empty))
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("QingYuanRestrictionTable::Load, Load file '{0}' fail", strFileName);
                return false;
            }
            OBBENOR.TxtTabFile pcFile = new OBBENOR.TxtTabFile(false);
            if (!pcFile.LoadContent(content))
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }
            // Tracks the key of the most recent entry, so rows that follow it can be told apart
            // from the start of a new entry.
            uint dwOldKey = 0;
            for (int nRow = 0; nRow < pcFile.GetRowCount(); ++nRow)
            {
                string strKey;
                pcFile.GetUtf16StringWithoutEmpty(nRow, "RoleID", string.Empty, out strKey);
                uint key = 0;
                pcFile.GetUInt32(nRow, "RoleID", 0, out key);
                if (strKey == string.Empty && nRow == 0)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("QingYuanRestrictionTable::Load, Column name 'RoleID' is empty in Row {0}!", nRow + 3);
                    m_bRealLoad = true;
                    return true;
                }
                QingYuanRestrictionCfg pcInfo = null;
                // A row starts a new entry when it is the first row or has a non-empty RoleID that
                // differs from the previous entry's; rows with an empty RoleID or the same RoleID
                // as the previous row keep the previous key and add no data.
                if ((strKey != string.Empty && dwOldKey != key) || nRow == 0)
                {
                    // A key that reappears after a different key in between fails the whole load.
                    if (_GetQingYuanRestrictionCfg(key) != null)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::Load, Error in line {0}, Key '{1}' already exists!", nRow + 3, key);
                        return false;
                    }
                    pcInfo = new QingYuanRestrictionCfg();
                    pcInfo.m_dwRoleID = key;
                    string roleIDs;
                    pcFile.GetUtf16StringWithoutEmpty(nRow,"RestrictedRoleID",string.Empty,out roleIDs);
                    // The RestrictedRoleID cell is split on '|' into the entry's list; a value the
                    // splitter rejects fails the load.
                    if(!OBBENOR.StringUtility.ToArray(roleIDs,'|',pcInfo.m_oRestrictedRoleID))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::Load, Column name 'RestrictedRoleID' is error in Row {0}!", nRow + 3);
                        return false;
                    }
                
                    m_oMapCfg[pcInfo.m_dwRoleID] = pcInfo;
                    m_oMapKey2Line[pcInfo.m_dwRoleID] = (uint)(nRow + 3);
                    m_oMapLine2Key[(uint)(nRow + 3)] = pcInfo.m_dwRoleID;
                }
                else
                {
                    key = dwOldKey;
                }
                // Reads the current entry back from the map so dwOldKey follows the last created
                // key, including on continuation rows.
                pcInfo = _GetQingYuanRestrictionCfg(key);
                dwOldKey = pcInfo.m_dwRoleID;
            }
            m_bRealLoad = true;
            return true;
        }
    }

	/// <summary>
	/// Only stores the settings unless bRealLoad is set; without it the first getter call does the
	/// actual loading.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// 创建二进制文件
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
        // With one file the three maps go to m_strRealFileName + ".bytes", for example "a.txt"
        // becomes "a.txt.bytes".
        if (FileCount == 1)
        {
            // 序列化到文件内存
            COctetsStream pcOctets = new COctetsStream();
            pcOctets.Marshal(m_oMapKey2Line);
            pcOctets.Marshal(m_oMapLine2Key);
            pcOctets.Marshal(m_oMapCfg);
            // 创建文件
            System.IO.FileStream pcFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            pcFileStream.Write(pcOctets.Data(), 0, (int)pcOctets.Size());
            pcFileStream.Flush();
            pcFileStream.Close();
        }
        else
        {
            QingYuanRestrictionTableAbstract tableAbstract = new QingYuanRestrictionTableAbstract();
            uint totalCountPerFile = 0;
            // Rounds up the entries per data file: 10 entries with FileCount 3 give 4 per file, so
            // files 1 and 2 hold 4 and file 3 holds the last 2.
            if ((m_oMapCfg.Count % FileCount) == 0)
            {
                totalCountPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                totalCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream pcOctets = new COctetsStream();
            ushort curFileIndex = 1;
            uint curFileCount = 0;
            System.IO.FileStream pcFileStream = null;
            // Entries are walked in ascending key order, so every data file covers a contiguous
            // key range, and the index records the file number and source line for each key.
            foreach (var item in m_oMapCfg)
            {
                TableAbstractData pcData = new TableAbstractData();
                pcData.m_dwLine = m_oMapKey2Line[item.Key];
                pcData.m_dwIndex = curFileIndex;
                pcOctets.Marshal(item.Key);
                pcOctets.Marshal(item.Value);
                tableAbstract.m_oMapKey2TableAbstractData[item.Key] = pcData;
                ++curFileCount;
                tableAbstract.m_oMapFileIndex2Count[curFileIndex] = curFileCount;
                // When a file reaches its quota it is written as base name plus file number plus
                // ".bytes", for example "a.txt2.bytes", and the buffer is cleared for the next
                // file.
                if (curFileCount == totalCountPerFile)
                {
                    pcFileStream = new System.IO.FileStream(m_strRealFileName + curFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    pcFileStream.Write(pcOctets.Data(), 0, (int)pcOctets.Size());
                    pcFileStream.Flush();
                    pcFileStream.Close();
                    pcOctets.Clear();
                    curFileCount = 0;
                    ++curFileIndex;
                }
            }
            // Writes the last, partly filled file; when the count divides evenly the buffer is
            // already empty and no extra file appears.
            if (pcOctets.Size() > 0)
            {
                pcFileStream = new System.IO.FileStream(m_strRealFileName + curFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                pcFileStream.Write(pcOctets.Data(), 0, (int)pcOctets.Size());
                pcFileStream.Flush();
                pcFileStream.Close();
                pcOctets.Clear();
            }
            // 序列化到Table抽象
            pcOctets.PushBackCompactUint32((uint)tableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var item in tableAbstract.m_oMapKey2TableAbstractData)
            {
                pcOctets.Marshal(item.Key);
                pcOctets.Marshal(item.Value);
            }
            pcOctets.PushBackCompactUint32((uint)tableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var item in tableAbstract.m_oMapFileIndex2Count)
            {
                pcOctets.Marshal(item.Key);
                pcOctets.Marshal(item.Value);
            }
            pcFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            pcFileStream.Write(pcOctets.Data(), 0, (int)pcOctets.Size());
            pcFileStream.Flush();
            pcFileStream.Close();
        }
        return true;
    }

    /// <summary>
    /// 获取QingYuanRestrictionCfg
    /// </summary>
	public QingYuanRestrictionCfg GetQingYuanRestrictionCfg(uint key)
    {
        QingYuanRestrictionCfg pcInfo = null;
        if (m_oMapCfg.TryGetValue(key, out pcInfo) && pcInfo != null)
        {
            return pcInfo;
        }
        // An entry already cached is returned at once; otherwise the entry map is checked again
        // after the branch below has loaded what it can.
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
            TableAbstractData pcData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pcData))
            {
                return null;
            }
            // The result of this read is not checked; a failed read simply leaves the key out of
            // the map, so the method returns null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)pcData.m_dwIndex);
        }
        pcInfo = null;
        m_oMapCfg.TryGetValue(key, out pcInfo);
        return pcInfo;
    }
    /// <summary>
    /// Looks only at entries already in memory and never starts loading; the text parser uses it to
    /// detect duplicate keys.
    /// </summary>
    private QingYuanRestrictionCfg _GetQingYuanRestrictionCfg(uint key)
    {
        QingYuanRestrictionCfg pcInfo = null;
        if (!m_oMapCfg.TryGetValue(key, out pcInfo))
        {
            return null;
        }
        return pcInfo;
    }

    /// <summary>
    /// 获取所有QingYuanRestrictionCfg
    /// </summary>
	public SortedDictionary<uint, QingYuanRestrictionCfg> GetAllQingYuanRestrictionCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// 通过key获取表格里的行号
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
    /// 获取表格的数据量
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
        else if (!_LoadTableAbstract())
        {
            return 0;
        }
        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// 通过行号获取key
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
        else if (!_LoadTableAbstract())
        {
            return false;
        }
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 获取所有QingYuanRestrictionCfg，以行排序
    /// </summary>
	public SortedDictionary<uint, QingYuanRestrictionCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        SortedDictionary<uint, QingYuanRestrictionCfg> oMapCfgSortByLine = new SortedDictionary<uint, QingYuanRestrictionCfg>();
        foreach (var item in m_oMapLine2Key)
        {
            QingYuanRestrictionCfg pcInfo = GetQingYuanRestrictionCfg(item.Value);
            if (pcInfo != null)
            {
                oMapCfgSortByLine.Add(item.Key, pcInfo);
            }
        }
        return oMapCfgSortByLine;
    }

    /// <summary>
    /// 是否加载完成过
    /// </summary>
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    /// <summary>
    /// 获取表格文件名
    /// </summary>
    public string GetFileName()
    {
        return m_strFileName;
    }

    /// <summary>
    /// 获取真实表格文件名
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }
    #endregion

    #region 工具方法
    /// <summary>
    /// Loads one numbered data file; file numbers start at 1, so 0 is rejected, and the index must
    /// already be loaded.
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
        // A file already marked loaded is skipped, so repeated lookups into the same key range
        // read the disk only once.
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }
        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A file with no recorded count has nothing to read and is marked loaded straight away.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("QingYuanRestrictionTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream pcOctets = new COctetsStream();
        // Derives the data file name from the index path, for example "a.txt.bytes" with file 2
        // becomes "a.txt2.bytes", which matches the name CreateOctetsFile writes.
        string strNewFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strNewFilePath, pcOctets))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("QingYuanRestrictionTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (uint index = 0; index < dwCount; ++index)
            {
                uint key = 0;
                QingYuanRestrictionCfg pcInfo = new QingYuanRestrictionCfg();
                pcOctets.UnMarshal(ref key);
                pcOctets.UnMarshal(pcInfo);
                // Add throws on a key that is already present, and the catch below turns that into
                // a failed read of this file.
                m_oMapCfg.Add(key, pcInfo);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        // The file is marked loaded only after all of its entries have been read without error.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the index file for split binary tables; it fails when FileCount is 1, when the table
    /// is tab text, or when the path is empty.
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
        QingYuanRestrictionTableAbstract tableAbstract = new QingYuanRestrictionTableAbstract();
        OBBENOR.CLogProcessor.Instance().LOG_INF("QingYuanRestrictionTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream pcOctets = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, pcOctets))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint uiLength = 0;
            pcOctets.PopFrontCompactUint32(ref uiLength);
            for (uint i = 0; i < uiLength; i++)
            {
                uint key = 0;
                TableAbstractData pcData = new TableAbstractData();
                pcOctets.UnMarshal(ref key);
                pcOctets.UnMarshal(pcData);

                // Add throws on duplicate keys or file numbers, so a malformed index ends up in
                // the catch and is not kept.
                tableAbstract.m_oMapKey2TableAbstractData.Add(key, pcData);
            }
            pcOctets.PopFrontCompactUint32(ref uiLength);
            for (uint i = 0; i < uiLength; i++)
            {
                ushort key = 0;
                uint count = 0;
                pcOctets.UnMarshal(ref key);
                pcOctets.UnMarshal(ref count);
                tableAbstract.m_oMapFileIndex2Count.Add(key, count);
                // Every listed data file starts out as not loaded; _ReadLoadByFileIndex flips the
                // flag after reading it.
                tableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("QingYuanRestrictionTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        // The index is stored only after the whole file has been parsed, so a failure leaves
        // m_oTableAbstract null and a later call can try again.
        m_oTableAbstract = tableAbstract;
        foreach (var item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            // Fills the line maps from the index so line lookups and counts work before any data
            // file is read.
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }
        return true;
    }
    #endregion

    #region 成员变量
    private CTableMgr m_oTableMgr;
    // 表格文件名
    private string m_strFileName;
    // 真实表格文件名
    private string m_strRealFileName;
    // 是否被加载过
    private bool m_bRealLoad;
    // 是否是txt表
    private bool m_bIsTabFile;

    private OBBENOR.IFileReader m_pFileReader = null;
    //表格行号和Key的映射
    private System.Collections.Generic.SortedDictionary<uint, uint> m_oMapKey2Line = new System.Collections.Generic.SortedDictionary<uint, uint>();
    private System.Collections.Generic.SortedDictionary<uint, uint> m_oMapLine2Key = new System.Collections.Generic.SortedDictionary<uint, uint>();
    //表格数据
    private System.Collections.Generic.SortedDictionary<uint, QingYuanRestrictionCfg> m_oMapCfg = new System.Collections.Generic.SortedDictionary<uint, QingYuanRestrictionCfg>();
    #endregion

    /// <summary>
    /// In-memory form of the index file: for each data file its entry count and whether it has been
    /// read, and for each key the file number and source line.
    /// </summary>
    public class QingYuanRestrictionTableAbstract
    {
        public System.Collections.Generic.SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new System.Collections.Generic.SortedDictionary<ushort, bool>();
        public System.Collections.Generic.SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new System.Collections.Generic.SortedDictionary<ushort, uint>();
        public System.Collections.Generic.SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new System.Collections.Generic.SortedDictionary<uint, TableAbstractData>();
    }

    /// <summary>
    /// Stays null until a split binary index has been read successfully.
    /// </summary>
    public QingYuanRestrictionTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }


    /// <summary>
    /// 检查
    /// </summary>
    public bool Check()
    {
        // Accepts every table without looking at its contents.
        return true;
    }
    private QingYuanRestrictionTableAbstract m_oTableAbstract;
}
