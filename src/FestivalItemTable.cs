/*
 * Loads a table of festival item records keyed by item ID, either by parsing a tab-separated text
 * file or by reading binary .bytes files written by CreateOctetsFile. Load only stores the
 * manager, reader, file name and mode. The real parse happens in RealLoad, either at once or on
 * the first getter that needs data. When the static FileCount is above 1 and the source is binary,
 * records are spread over numbered chunk files plus an abstract file that maps each key to its
 * line and chunk, and GetFestivalItemCfg then reads only the chunk holding the requested key. All
 * lookups share the key/line maps and the record map filled by these paths.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

//从表数据类
public class FestivalItemTable
{
    private CTableMgr m_oTableMgr; //表格管理器句柄
    private string m_strFileName; //物件属性表文件路径名

    /// <summary>
    /// The name that actually loaded, either m_strFileName or its suffixed variant.
    /// CreateOctetsFile uses it as the base of every output .bytes name, and GetFestivalItemCfg
    /// passes it to the chunk reader.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds. From then on _RealLoad returns true at once without
    /// rereading, so this instance never reloads the table.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// True for tab-separated text sources, false for binary .bytes sources. Only text tables can
    /// be exported by CreateOctetsFile, and only binary tables use chunked lazy loading.
    /// </summary>
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;
    /// <summary>
    /// Stays null until an abstract file parses completely, so a failed attempt is retried on the
    /// next call.
    /// </summary>
    private FestivalItemTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Static, so it is shared by every instance. A value of 1 means one binary file holds all
    /// three maps; a larger value means records are spread over that many chunk files plus an
    /// abstract file.
    /// </summary>
    public static uint FileCount = 1;

    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>(); //关键值对应行对照表
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>(); //行对应关键字对照表

    /// <summary>
    /// Maps item ID to record. In chunked mode it holds only the records of the chunks loaded so
    /// far.
    /// </summary>
    private SortedDictionary<uint, FestivalItemCfg> m_oMapCfg = new SortedDictionary<uint, FestivalItemCfg>();

    /* 【函数】_LoadTableAbstract
     * 【说明】载入摘要数据
     * 【返回】true 成功，false 失败
     */
    private bool _LoadTableAbstract()
    {
        // Once an abstract is held and a real name is recorded, nothing is reread.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        // The plain name is tried first; the manager's suffix is inserted only if that fails.
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = string.Empty;
        //查找文件名最后一个points '.'的位置
        int iFindPosition = m_strFileName.LastIndexOf('.');
        //存在points
        if (iFindPosition >= 0)
        {
            // For "Festival.txt.bytes" the split point steps back from the dot before "bytes" to
            // the dot before "txt", so the suffix lands before both extensions, giving "Festival_"
            // + suffix + ".txt.bytes". "Festival.txt" gives "Festival_" + suffix + ".txt".
            if (m_strFileName.Substring(iFindPosition + 1) == "bytes")
            {
                int iSecondFindPosition = m_strFileName.Substring(0, iFindPosition).LastIndexOf('.');
                //存在points
                if (iSecondFindPosition >= 0)
                {
                    iFindPosition = iSecondFindPosition;
                }
            }
            strFilePath = m_strFileName.Substring(0, iFindPosition) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iFindPosition);
        }
        else //不存在points
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }

        return false;
    }

    //真正载入表格
    public bool RealLoad()
    {
        // Uses the same two-name fallback as _LoadTableAbstract: the plain name first, then the
        // suffixed name built below. The name that worked becomes m_strRealFileName.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = string.Empty;
        //查找文件名最后一个points '.'的位置
        int iFindPosition = m_strFileName.LastIndexOf('.');
        //存在points
        if (iFindPosition >= 0)
        {
            if (m_strFileName.Substring(iFindPosition + 1) == "bytes")
            {
                int iSecondFindPosition = m_strFileName.Substring(0, iFindPosition).LastIndexOf('.');
                //存在points
                if (iSecondFindPosition >= 0)
                {
                    iFindPosition = iSecondFindPosition;
                }
            }
            strFilePath = m_strFileName.Substring(0, iFindPosition) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iFindPosition);
        }
        else //不存在points
        {
            // A name with no dot gets the underscore and suffix appended at the end.
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        
        return false;
    }

    //真正载入表格
    public bool _RealLoad(string strFileName)
    {
        // Because of this early return, RealLoad never tries the fallback name after a success.
        if (m_bRealLoad)
        {
            return true;
        }

        //文件is null
        if (strFileName == string.Empty)
        {
            return false;
        }

        // Only the record map is cleared; the key/line maps are overwritten entry by entry below.
        m_oMapCfg.Clear();

        //打开文件
        CLogProcessor.Instance().LOG_INF("FestivalItemTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            // Single-file binary. The three maps are read in the same order CreateOctetsFile
            // writes them (key-to-line, line-to-key, records), and any parse exception fails the
            // load.
            if (FileCount == 1)
            {
                COctetsStream osBuffer = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, osBuffer))
                {
                    CLogProcessor.Instance().LOG_INF("FestivalItemTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                //解析该表
                try
                {
                    osBuffer.UnMarshal(m_oMapKey2Line);
                    osBuffer.UnMarshal(m_oMapLine2Key);
                    osBuffer.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("FestivalItemTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Chunked binary. The abstract supplies the chunk indices and counts, then every
                // chunk is read, so a full load here puts all records in memory.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (var oPair in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    // Each flag is reset to false first so that _ReadLoadByFileIndex actually
                    // reads the chunk instead of treating it as already loaded.
                    m_oTableAbstract.m_oMapFileIndex2Loaded[oPair.Key] = false;
                    if (!_ReadLoadByFileIndex(strFileName, oPair.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, oPair.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        // Text path. A null or empty file fails, unlike an empty first ItemID cell below, which
        // counts as success.
        string strFileText = m_pFileReader.ReadFile(strFileName);
        if (strFileText == null || strFileText.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("FestivalItemTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile txtFile = new TxtTabFile(false);


        //输入的文件数据为空
        if (!txtFile.LoadContent(strFileText))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        uint dwLastID = 0;
        for (int i = 0; i < txtFile.GetRowCount(); ++i)
        {
            //读取配置id
            string strIDValue;
            txtFile.GetUtf16StringWithoutEmpty(i, "ItemID", string.Empty, out strIDValue);
            uint itemID = 0;
            txtFile.GetUInt32(i, "ItemID", 0, out itemID);
            //如果第一个为空，则不是表格文件
            if (strIDValue == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("FestivalItemTable::Load, Column name 'ItemID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            FestivalItemCfg tableData = null;
            //第一个值不为空，视作创建新数据，且Key值有变化
            if ((strIDValue != string.Empty && dwLastID != itemID) || i == 0)
            {
                // A repeated ID on a non-adjacent row fails the whole load, and m_bRealLoad stays
                // false.
                if (_GetFestivalItemCfg(itemID) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("FestivalItemTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, itemID);
                    return false;
                }

                tableData = new FestivalItemCfg();
                tableData.m_dwItemID = itemID;
                txtFile.GetUInt32(i, "DropID", 0, out tableData.m_dwDropID);
                txtFile.GetUInt32(i, "Price", 0, out tableData.m_dwPrice);
                m_oMapCfg[tableData.m_dwItemID] = tableData;
                // Both directions are stored so that GetLineByKey and GetKeyByLine are plain
                // lookups.
                m_oMapKey2Line[tableData.m_dwItemID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = tableData.m_dwItemID;
            }
            else //第一个值为空，视作上一行和本行为同一数据
            {
                // Continuation row. For example, rows "100 | NeedItems 5" followed by " |
                // NeedItems 6" both add to item 100's NeedItems list.
                itemID = dwLastID;
            }
            tableData = _GetFestivalItemCfg(itemID);
            //处理通用列NeedItems      
            bool bNeedItemExist = false;
            ItemChangeInfo needItemCfg = new ItemChangeInfo();
            string strNeedItemsItemID;
            // Each row, whether first or continuation, can add at most one NeedItems entry; a
            // blank NeedItems.ItemID adds none.
            txtFile.GetUtf16StringWithoutEmpty(i, "NeedItems.ItemID", string.Empty, out strNeedItemsItemID);
            bNeedItemExist = strNeedItemsItemID != string.Empty;
            if (bNeedItemExist)
            {
                txtFile.GetUInt32(i, "NeedItems.ItemID", 0, out needItemCfg.m_dwItemID);
                txtFile.GetUInt16(i, "NeedItems.ItemDelta", 0, out needItemCfg.m_wItemDelta);
                tableData.m_oNeedItems.Add(needItemCfg);
            }
          
               
            // The record's own ID, not the cell text, becomes the previous ID for the next row's
            // comparison.
            dwLastID = tableData.m_dwItemID;
        }
        m_bRealLoad = true;
        return true;
    }

    /* 【函数】Load
     * 【说明】从表数据文件中读取表格数据
     * 【参数】oTableMgr 表格管理器句柄，
     *         strFileName 模板文件地址，
     * 【返回】true 表格数据读取成功 false 失败
     */
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Storing these is all Load does when bRealLoad is false. Every getter later calls
        // RealLoad on demand, so the reader and manager must stay usable until then.
        m_oTableMgr = oTableMgr; //设置表格管理器句柄
        m_strFileName = strFileName; //设置物件属性表文件路径名

        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            return RealLoad();
        }

        return true;
    }

    //生成二进制文件方法
    public bool CreateOctetsFile()
    {
        // Export runs only from a text source; a binary table returns false.
        if (!m_bIsTabFile)
        {
            return false;
        }

        //如果没有实际载入表格，先执行实际载入
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        // Single-file output. The three maps go to m_strRealFileName + ".bytes" in the order the
        // binary branch of _RealLoad reads them back.
        if (FileCount == 1)
        {
            COctetsStream osBuffer = new COctetsStream();
            osBuffer.Marshal(m_oMapKey2Line);
            osBuffer.Marshal(m_oMapLine2Key);
            osBuffer.Marshal(m_oMapCfg);
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(osBuffer.Data(), 0, (int)osBuffer.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            FestivalItemTableAbstract oTableAbstract = new FestivalItemTableAbstract();
            uint dwCountPerFile = 0;
            // Records per chunk is the record count divided by FileCount, rounded up. For example,
            // 10 records with FileCount 3 give 4 per chunk, so chunks 1 and 2 hold 4 records and
            // chunk 3 holds 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;

            }
            COctetsStream osBuffer = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwFileContentIndex = 0;
            System.IO.FileStream fs = null;
            // Records are visited in ascending key order, so each chunk holds a contiguous key
            // range. Each record is written as its key then its value, the pair format
            // _ReadLoadByFileIndex reads back.
            foreach (var pBuffer in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[pBuffer.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;
                osBuffer.Marshal(pBuffer.Key);
                osBuffer.Marshal(pBuffer.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[pBuffer.Key] = oTableAbstractData;
                dwFileContentIndex++;
                // Rewritten on every record, so the entry ends as that chunk's final record count,
                // which the reader uses to know how many pairs to parse.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwFileContentIndex;
                if (dwFileContentIndex == dwCountPerFile)
                {
                    // Chunk files are named by appending the index to the real name; for example,
                    // "Festival.txt" gives "Festival.txt1.bytes".
                    fs = new System.IO.FileStream(m_strRealFileName + wFileIndex + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fs.Write(osBuffer.Data(), 0, (int)osBuffer.Size());
                    fs.Flush();
                    fs.Close();
                    osBuffer.Clear();
                    dwFileContentIndex = 0;
                    wFileIndex++;
                }
            }
            // Writes the last partial chunk that remains when the count does not divide evenly.
            if (osBuffer.Size() > 0)
            {
                fs = new System.IO.FileStream(m_strRealFileName + wFileIndex + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                fs.Write(osBuffer.Data(), 0, (int)osBuffer.Size());
                fs.Flush();
                fs.Close();
                osBuffer.Clear();
            }
            // The abstract is a compact count followed by key/data pairs, then a compact count
            // followed by index/count pairs, matching _RealLoadTableAbstract. It is written to
            // m_strRealFileName + ".bytes", the name the binary loader opens.
            osBuffer.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var pBuffer in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                osBuffer.Marshal(pBuffer.Key);
                osBuffer.Marshal(pBuffer.Value);
            }
            osBuffer.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var pBuffer in oTableAbstract.m_oMapFileIndex2Count)
            {
                osBuffer.Marshal(pBuffer.Key);
                osBuffer.Marshal(pBuffer.Value);
            }
            fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(osBuffer.Data(), 0, (int)osBuffer.Size());
            fs.Flush();
            fs.Close();
        }
        return true;
    }

    //查找方法
    public FestivalItemCfg GetFestivalItemCfg(uint key)
    {
        FestivalItemCfg data = null;
        // A record already in memory is returned without any loading.
        if (m_oMapCfg.TryGetValue(key, out  data))
        {
            if (data != null)
            {
                return data;
            }
        }

        // Text tables and single-file binaries load everything at once; only chunked binaries take
        // the else branch and read a single chunk.
        if (FileCount == 1 || m_bIsTabFile)
        {
            //如果没有实际载入表格，先执行实际载入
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
            TableAbstractData tableData = null;
            // A key absent from the abstract returns null without reading any chunk.
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tableData))
            {
                return null;
            }
            // The result of the chunk read is not checked. If the read fails, the lookup below
            // finds nothing and returns null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)tableData.m_dwIndex);
        }
        data = null;
        m_oMapCfg.TryGetValue(key, out data);
        return data;
    }
    /// <summary>
    /// A plain lookup with no loading, used during the text parse to detect duplicate IDs and to
    /// fetch the record a row belongs to.
    /// </summary>
    private FestivalItemCfg _GetFestivalItemCfg(uint key)
    {
        FestivalItemCfg data = null;
        if (!m_oMapCfg.TryGetValue(key, out  data))
        {
            return null;
        }
        return data;
    }

    //得到key数据集合
    public SortedDictionary<uint, FestivalItemCfg> GetAllFestivalItemCfg()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        // Returns the internal dictionary itself, so any change the caller makes changes the
        // table.
        return m_oMapCfg;
    }

    //通过索引，得到行数
    public uint GetLineByKey(uint key)
    {
        // In chunked mode only the abstract is loaded, since it already fills the key/line maps.
        // Returns 0 for an unknown key or a failed load.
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
        uint line = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out  line))
        {
            return 0;
        }
        return line;
    }

    #region 附加方法
    //得到表格数据条数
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
        // Counts the key/line map, which in chunked mode comes from the abstract, so every record
        // is counted even before its chunk is read.
        return (uint)m_oMapKey2Line.Count;
    }

    //通过行号得到ID值
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        // key is 0 whenever false is returned.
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
    /// Forces a full load, then returns a new dictionary keyed by line number that holds the
    /// records in file order. Keys whose record cannot be found are left out.
    /// </summary>
    public SortedDictionary<uint, FestivalItemCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        SortedDictionary<uint, FestivalItemCfg> cfgMap = new SortedDictionary<uint, FestivalItemCfg>();
        foreach (var line2KeyPair in m_oMapLine2Key)
        {
            FestivalItemCfg cfg = GetFestivalItemCfg(line2KeyPair.Value);
            if (cfg != null)
            {
                cfgMap.Add(line2KeyPair.Key, cfg);
            }
        }
        return cfgMap;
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
    /// Reads one chunk's records into m_oMapCfg. The abstract must already be loaded; without it
    /// the method returns false.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // Chunk indices start at 1, so 0 is rejected.
        if (wFileIndex == 0)
        {
            return false;
        }

        if (m_oTableAbstract == null)
        {
            return false;
        }

        bool bHasLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bHasLoaded))
        {
            if (bHasLoaded)
            {
                return true;
            }
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A chunk with no recorded count is marked loaded without opening any file.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("FestivalItemTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream osBuffer = new COctetsStream();
        // The chunk name is built by inserting the index after ".txt"; for example,
        // "Festival.txt.bytes" with index 2 becomes "Festival.txt2.bytes". A path without ".txt."
        // is used unchanged.
        string strFilePathHelper = strFilePath.Replace(".txt.", ".txt" + wFileIndex + ".");
        if (!m_pFileReader.ReadOctetsFile(strFilePathHelper, osBuffer))
        {
            CLogProcessor.Instance().LOG_INF("FestivalItemTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        //解析该表
        try
        {
            uint dwKeyValue = 0;
            for (uint dwIndex = 0; dwIndex < dwCount; ++dwIndex)
            {
                dwKeyValue = 0;
                FestivalItemCfg oData = new FestivalItemCfg();
                osBuffer.UnMarshal(ref dwKeyValue);
                osBuffer.UnMarshal(oData);
                // Add throws on a key already present. The catch turns that into a false return,
                // and the chunk stays marked not loaded.
                m_oMapCfg.Add(dwKeyValue, oData);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FestivalItemTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }
    /// <summary>
    /// Parses the abstract file. It applies only to chunked binary tables, so it returns false when
    /// FileCount is 1 or the source is text.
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

        //文件is null
        if (strFilePath == string.Empty)
        {
            return false;
        }

        FestivalItemTableAbstract oTableAbstract = new FestivalItemTableAbstract();
        CLogProcessor.Instance().LOG_INF("FestivalItemTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream osBuffer = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, osBuffer))
        {
            CLogProcessor.Instance().LOG_CRI("FestivalItemTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwCount = 0, dwKeyValue = 0;
            // Each section starts with a compact count of the pairs that follow, and every chunk
            // listed starts marked not loaded.
            osBuffer.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                dwKeyValue = 0;
                TableAbstractData oData = new TableAbstractData();
                osBuffer.UnMarshal(ref dwKeyValue);
                osBuffer.UnMarshal(oData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(dwKeyValue, oData);
            }
            osBuffer.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort wKeyHelp = 0;
                uint dwCountHelp = 0;
                osBuffer.UnMarshal(ref wKeyHelp);
                osBuffer.UnMarshal(ref dwCountHelp);
                oTableAbstract.m_oMapFileIndex2Count.Add(wKeyHelp, dwCountHelp);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wKeyHelp, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FestivalItemTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        // Assigned only after the whole file has parsed, so a failure leaves no half-built
        // abstract.
        m_oTableAbstract = oTableAbstract;

        // The key/line maps are filled from the abstract so that line and count queries work
        // without reading any chunk.
        foreach (var oPair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[oPair.Key] = oPair.Value.m_dwLine;
            m_oMapLine2Key[oPair.Value.m_dwLine] = oPair.Key;
        }
        return true;
    }

    public FestivalItemTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    //检测摘要
    public bool Check()
    {
        return true;
    }

    //生成UserData类的方法
    public void InitUserData()
    {
    }

    /// <summary>
    /// Index for chunked binaries: which chunk holds each key and at which line, how many records
    /// each chunk has, and which chunks are already in memory.
    /// </summary>
    public class FestivalItemTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }
    #endregion
}
