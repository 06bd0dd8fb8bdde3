/*
 * Loads a table of BiaoCheCfg records keyed by ID, either by parsing a tab-separated text file or
 * by reading packed binary ".bytes" files that CreateOctetsFile writes from a parsed text load.
 * Load must be called first to store the table manager, file reader, file name and format; unless
 * it is asked to load at once, the first accessor triggers loading. With FileCount at 1 the binary
 * form is one file holding the key-to-line, line-to-key and key-to-record maps. With a larger
 * FileCount the records are split into numbered part files plus an abstract file, so GetBiaoCheCfg
 * can read only the part that holds a key. Both load entry points first try the given name, then
 * retry with the table manager's suffix inserted.
 */
using System.Collections.Generic;

//-----------------GE工具自动生成-----------------
// Table data define file.
//------------------------------------------------

/************************************************************************
文件名(File Name)：BiaoCheTAble.cs
作用(Purpose)：
实现BiaoCheTAble的相关功能。

使用方法(Method of Use)：
1、设置文件名，读关联文件信息；
2、_RealLoad()主要流程：
	1>从文件名尝试读各种类型的表格数据；
	2>解析表格数据到成员MapCfg_Type中。从 第3 行表格数据开始，直至最后一行。
	文件第一行是有效描述信息（注释）；
	文件要求：第二行是列的名称， （列名称冒号后）需要和变量名称一致（s_,n_大小写混合）；
	3>生成logic可以易于读取的格式文件（使用CreateOctetsFile()方法）,以便后续读表更快
3、其他类读该类信息时，首先检测该文件是否被读过，否则先读取，读取失败则返回失败；

/************************************************************************/
public class BiaoCheTable
{
    public BiaoCheTable()
    {
    }

    /// <summary>
    /// Index read from the abstract file: for each part file its record count and whether it has
    /// been read, and for each key its source line and part number.
    /// </summary>
    public class BiaoCheTableAbstract
    {
        /// <summary>
        /// A part is set true once its records are in m_oMapCfg, or at once when it lists no
        /// records, so a successfully read part is not read again.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();                         //key: file index
        /// <summary>
        /// Holds the final record count per part; _RealLoad walks it to read every part, and
        /// _ReadLoadByFileIndex uses it as the number of records to unmarshal.
        /// </summary>
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();                          //key: file index
        /// <summary>
        /// Each entry carries the key's source line (m_dwLine) and its part number (m_dwIndex,
        /// starting at 1).
        /// </summary>
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();//key: Index
    };

    /// <summary>
    /// Returns true at once when an abstract is already held and a real name is known; otherwise it
    /// tries the plain name, then the suffixed one, and records the name that worked, because part
    /// file paths are later derived from it.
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

        string strNewFileName = string.Empty;
        // Suffix insertion, with suffix S: "BiaoChe.txt" becomes "BiaoChe_S.txt", and a name with
        // no dot such as "BiaoChe" becomes "BiaoChe_S".
        int iPos = m_strFileName.LastIndexOf('.');
        if (iPos >= 0)
        {
            // For a ".bytes" name the insertion point moves back one extension so ".txt.bytes"
            // stays together: "BiaoChe.txt.bytes" becomes "BiaoChe_S.txt.bytes".
            if (m_strFileName.Substring(iPos + 1) == "bytes")
            {
                int iNewPos = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                if (iNewPos >= 0)
                {
                    iPos = iNewPos;
                }
            }

            strNewFileName = m_strFileName.Substring(0, iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iPos);
        }
        else
        {
            strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }

        return false;
    }
    /// <summary>
    /// Full load with the same two-name fallback as _LoadTableAbstract; on success
    /// m_strRealFileName names the file that was read, and CreateOctetsFile builds its output names
    /// from it.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strNewFileName = string.Empty;
        int iPos = m_strFileName.LastIndexOf('.');
        if (iPos >= 0)
        {
            if (m_strFileName.Substring(iPos + 1) == "bytes")
            {
                int iNewPos = m_strFileName.Substring(0, iPos).LastIndexOf('.');
                if (iNewPos >= 0)
                {
                    iPos = iNewPos;
                }
            }

            strNewFileName = m_strFileName.Substring(0, iPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(iPos);
        }
        else
        {
            strNewFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strNewFileName))
        {
            m_strRealFileName = strNewFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Picks one of three paths: a single binary file, binary parts listed by an abstract, or a tab
    /// text parse. It returns true immediately once a full load has succeeded.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        //---------------如果该表已被读取，不重复读----------------
        if (m_bRealLoad)//表示已经读进来，直接返回
        {
            return true;
        }

        if (strFileName == string.Empty)
        {
            return false;
        }

        // Clearing m_oMapCfg and dropping the abstract still leaves earlier entries in the line
        // maps, so a reload may keep stale line/key pairs.
        m_oMapCfg.Clear();
        // Dropping the abstract matters because _RealLoadTableAbstract returns early while one is
        // held; without this, the multi-part path would reuse an abstract read from another path.
        m_oTableAbstract = null;

        OBBENOR.CLogProcessor.Instance().LOG_INF("BiaoCheTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // The three maps must be read in the same order CreateOctetsFile writes them:
            // key-to-line, line-to-key, then records.
            if (BiaoCheTable.FileCount == 1)
            {
                COctetsStream oContent = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oContent))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("BiaoCheTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    oContent.UnMarshal(m_oMapKey2Line);
                    oContent.UnMarshal(m_oMapLine2Key);
                    oContent.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("BiaoCheTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName); ;
                    return false;
                }
            }
            else
            {
                // Reading the abstract also fills both line maps. The loop then reads every part
                // it lists; on any failure m_bRealLoad stays false, so a later accessor retries
                // from a cleared record map.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName); ;
                    return false;
                }
                foreach (KeyValuePair<ushort, uint> oPair in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, oPair.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, oPair.Key); ;
                        return false;
                    }
                }
            }

            m_bRealLoad = true;

            return true;
        }

        // Text path: an empty or unreadable file counts as a failure, not as an empty table.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("BiaoCheTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile TabFile = new OBBENOR.TxtTabFile(false);
        if (!TabFile.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // dwLastID holds the ID of the most recent record. A row whose ID cell is blank, or equals
        // that ID, is treated as a continuation: no fields are read and no record is made. For
        // example, IDs 5, blank, 5, 7 give records 5 and 7 only, while 5, 7, 5 fails on the third
        // row as a duplicate.
        uint dwLastID = 0;
        for (int i = 0; i < TabFile.GetRowCount(); i++)
        {
            //------TabFile.GetXXXX的第3次参数和变量名一致--------
            string ID;
            // The string form is used only to tell a blank ID cell from a filled one; the numeric
            // key comes from the GetUInt32 call.
            TabFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out ID);
            uint dwID = 0;
            TabFile.GetUInt32(i, "ID", 0, out dwID);
            // A blank ID in the first data row ends the load as a success with an empty table.
            if(ID == string.Empty && i == 0) {//表示已结束。
                OBBENOR.CLogProcessor.Instance().LOG_INF("BiaoCheTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }
            BiaoCheCfg pCfg = null;
            // && binds tighter than ||, so the first row always starts a record, even when its ID
            // parses to 0 and so equals the initial dwLastID.
            if (ID != string.Empty && dwLastID != dwID || i == 0) {
                BiaoCheCfg tmpCfg = _GetBiaoCheCfg(dwID);
                if(tmpCfg != null) {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("BiaoCheTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwID);
                    return false;
                }
		        pCfg = new BiaoCheCfg();
                //--------------key--------------
                pCfg.m_dwID = dwID;
                // Each column is read by its header name, with 0 passed as the default value.
                TabFile.GetUInt32(i, "BiaoCheLevel", 0, out pCfg.m_dwBiaoCheLevel);
                TabFile.GetUInt32(i, "HeroLevel", 0, out pCfg.m_dwHeroLevel);
                TabFile.GetUInt32(i, "YaBiaoTime", 0, out pCfg.m_dwYaBiaoTime);
                TabFile.GetInt32(i, "GoldCount", 0, out pCfg.m_nGoldCount);
                TabFile.GetUInt32(i, "ItemID", 0, out pCfg.m_dwItemID);
                TabFile.GetInt32(i, "ItemCount", 0, out pCfg.m_nItemCount);
                TabFile.Getbyte(i, "CanRobTimes", 0, out pCfg.m_btCanRobTimes);
                TabFile.GetFloat(i, "JieBiaoBouns", 0, out pCfg.m_fJieBiaoBouns);
                TabFile.GetFloat(i, "YaBiaoLost", 0, out pCfg.m_fYaBiaoLost);
                TabFile.GetUInt16(i, "DropBagID", 0, out pCfg.m_wDropBagID);
                TabFile.GetUInt32(i, "YuanBaoBouns", 0, out pCfg.m_dwYuanBaoBouns);
		        m_oMapCfg[pCfg.m_dwID] = pCfg;
                m_oMapKey2Line[pCfg.m_dwID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = pCfg.m_dwID;
            } else {
                dwID = dwLastID;
            }
            pCfg = _GetBiaoCheCfg(dwID);
            // pCfg is not null here: either it was just stored, or dwID was reset to dwLastID,
            // which was always taken from a stored record.
            dwLastID = pCfg.m_dwID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false this only stores the context, and nothing is read until an accessor
    /// needs data. bIsTabFile selects text parsing (true) or binary reading (false).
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
    /// Converts a text table to binary. It refuses binary sources, loads first if needed, and
    /// writes beside m_strRealFileName with ".bytes" appended.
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

        // Single-file layout: the three maps in the order _RealLoad reads them back.
        if (BiaoCheTable.FileCount == 1)
        {
            COctetsStream oContent = new COctetsStream();
            oContent.Marshal(m_oMapKey2Line);
            oContent.Marshal(m_oMapLine2Key);
            oContent.Marshal(m_oMapCfg);

            System.IO.FileStream stream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            stream.Write(oContent.Data(), 0, (int)oContent.Size());
            stream.Flush();
            stream.Close();
        }
        else
        {
            BiaoCheTableAbstract oTableAbstract = new BiaoCheTableAbstract();
            uint dwOneFileNumber = 0;
            // The per-part size is the rounded-up quotient. For example, 10 records with FileCount
            // 3 gives 4 per part, so parts 1, 2 and 3 hold 4, 4 and 2 records. An empty table
            // gives 0, and only the abstract is written.
            if (m_oMapCfg.Count % BiaoCheTable.FileCount == 0)
            {
                dwOneFileNumber = (uint)m_oMapCfg.Count / BiaoCheTable.FileCount;
            }
            else
            {
                dwOneFileNumber = (uint)m_oMapCfg.Count / BiaoCheTable.FileCount + 1;
            }

            COctetsStream oContent = new COctetsStream();
            // Parts are numbered from 1 because _ReadLoadByFileIndex rejects index 0.
            ushort wCurFileIndex = 1;
            uint dwCountInOneFile = 0;
            System.IO.FileStream stream = null;
            foreach (KeyValuePair<uint, BiaoCheCfg> oPair in m_oMapCfg)
            {
                TableAbstractData oAbstractData = new TableAbstractData();
                // Every key parsed from text got a line in the same step, so this lookup finds
                // one.
                oAbstractData.m_dwLine = m_oMapKey2Line[oPair.Key];
                oAbstractData.m_dwIndex = wCurFileIndex;

                oContent.Marshal(oPair.Key);
                oContent.Marshal(oPair.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[oPair.Key] = oAbstractData;

                ++dwCountInOneFile;
                // The count is updated on every record, so the trailing part that is not full also
                // gets its true count.
                oTableAbstract.m_oMapFileIndex2Count[wCurFileIndex] = dwCountInOneFile;

                if (dwCountInOneFile == dwOneFileNumber)
                {
                    // The part name is the real name plus the index plus ".bytes". For example,
                    // "BiaoChe.txt" gives "BiaoChe.txt1.bytes", which _ReadLoadByFileIndex
                    // rebuilds from the abstract path "BiaoChe.txt.bytes".
                    stream = new System.IO.FileStream(m_strRealFileName + wCurFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    stream.Write(oContent.Data(), 0, (int)oContent.Size());
                    stream.Flush();
                    stream.Close();

                    oContent.Clear();
                    dwCountInOneFile = 0;
                    ++wCurFileIndex;
                }
            }

            // Writes the last part that is not full; when the count divides evenly the buffer is
            // already empty and no extra file is made.
            if (oContent.Size() > 0)
            {
                stream = new System.IO.FileStream(m_strRealFileName + wCurFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                stream.Write(oContent.Data(), 0, (int)oContent.Size());
                stream.Flush();
                stream.Close();

                oContent.Clear();
            }

            // Abstract layout: a compact count followed by key/data pairs, then a compact count
            // followed by part-index/count pairs. _RealLoadTableAbstract reads them back in this
            // order from the cleared buffer.
            oContent.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<uint, TableAbstractData> oPair in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oContent.Marshal(oPair.Key);
                oContent.Marshal(oPair.Value);
            }
            oContent.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> oPair in oTableAbstract.m_oMapFileIndex2Count)
            {
                oContent.Marshal(oPair.Key);
                oContent.Marshal(oPair.Value);
            }
            
            stream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            stream.Write(oContent.Data(), 0, (int)oContent.Size());
            stream.Flush();
            stream.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record at once. Otherwise the single-file and text modes do a full load,
    /// while multi-part binary mode loads the abstract and reads only the part that holds the key.
    /// The final lookup returns null for unknown keys, failed loads and parts that could not be
    /// read, since the part read's result is not checked.
    /// </summary>
    public BiaoCheCfg GetBiaoCheCfg(uint key)
    {
        BiaoCheCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (pCfg != null)
            {
                return pCfg;
            }
        }
        if (BiaoCheTable.FileCount == 1 || m_bIsTabFile)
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
            TableAbstractData pAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pAbstractData))
            {
                return null;
            }
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)pAbstractData.m_dwIndex);
        }

        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    /// <summary>
    /// Looks only in m_oMapCfg and never triggers loading. _RealLoad uses it during parsing because
    /// GetBiaoCheCfg would call RealLoad again while m_bRealLoad is still false.
    /// </summary>
    private BiaoCheCfg _GetBiaoCheCfg(uint key) {
        BiaoCheCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }

    /// <summary>
    /// Forces a full load and returns the internal map itself, so changes made by a caller change
    /// the table.
    /// </summary>
    public SortedDictionary<uint, BiaoCheCfg> GetAllBiaoCheCfg() {
        if (!m_bRealLoad) {
            if (!RealLoad()) {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// In multi-part mode only the abstract is needed, because it fills the line maps. A result of
    /// 0 means not found or load failed; text-parsed lines start at 3.
    /// </summary>
    public uint GetLineByKey(uint key)
    {
        if (BiaoCheTable.FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if(!RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
            if(!_LoadTableAbstract())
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
    /// Counts the line map, so in multi-part mode this is the number of keys in the abstract, even
    /// before any part is read.
    /// </summary>
    public uint GetCount()
    {
        if (BiaoCheTable.FileCount == 1 || m_bIsTabFile)
        {
            if(!m_bRealLoad)
            {
                if(!RealLoad())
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
    /// On failure key stays 0 and the result is false.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0;
        if (BiaoCheTable.FileCount == 1 || m_bIsTabFile)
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
    /// Builds a new map keyed by source line whose values are the table's own record objects; keys
    /// with no record found are left out.
    /// </summary>
    public SortedDictionary<uint, BiaoCheCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        SortedDictionary<uint, BiaoCheCfg> TableCfgSortByLine = new SortedDictionary<uint, BiaoCheCfg>();
        foreach (KeyValuePair<uint, uint> oPair in m_oMapLine2Key)
        {
            BiaoCheCfg pCfg = GetBiaoCheCfg(oPair.Value);
            if (pCfg != null)
            {
                TableCfgSortByLine.Add(oPair.Key, pCfg);
            }
        }
        return TableCfgSortByLine;
    }


    public bool HasRealLoad { get { return m_bRealLoad; } }
    public string GetFileName() { return m_strFileName; }
    /// <summary>
    /// Null until a load succeeds; otherwise it is whichever of the plain or suffixed names was
    /// read.
    /// </summary>
    public string GetRealFileName() { return m_strRealFileName; }

    /// <summary>
    /// Requires a loaded abstract. An index that is unknown or has a count of 0 is marked loaded
    /// without reading a file. Records go in with Add, which throws if a key is already present;
    /// the catch turns that into false and leaves the part unmarked, but records added before the
    /// failure remain.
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
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("BiaoCheTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oContent = new COctetsStream();
        // For example, "BiaoChe.txt.bytes" with index 2 becomes "BiaoChe.txt2.bytes"; a path
        // without ".txt." is left unchanged.
        string strNewFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strNewFilePath, oContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("BiaoCheTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint dwCurCount = 0; dwCurCount < dwCount; dwCurCount++)
            {
                uint dwKey = 0;
                BiaoCheCfg pCfg = new BiaoCheCfg();

                oContent.UnMarshal(ref dwKey);
                oContent.UnMarshal(pCfg);
                m_oMapCfg.Add(dwKey, pCfg);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BiaoCheTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    /// <summary>
    /// Used only in multi-part binary mode; it fails at once with FileCount 1 or a text source.
    /// After parsing it copies every key's line into both line maps, so line lookups work before
    /// any part is read. Each listed part starts as not loaded.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The abstract is read once and kept until a full load drops it; until then later calls
        // succeed at once, whatever path they are given.
        if(m_oTableAbstract != null)
        {
            return true;
        }
        if (BiaoCheTable.FileCount == 1)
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
        BiaoCheTableAbstract oTableAbstract = new BiaoCheTableAbstract();

        OBBENOR.CLogProcessor.Instance().LOG_INF("BiaoCheTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oContent = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BiaoCheTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwCount = 0;
            oContent.PopFrontCompactUint32(ref dwCount);
            for (uint dwCurCount = 0; dwCurCount < dwCount; dwCurCount++)
            {
                uint dwKey = 0;
                TableAbstractData pAbstractData = new TableAbstractData();

                oContent.UnMarshal(ref dwKey);
                oContent.UnMarshal(pAbstractData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(dwKey, pAbstractData);
            }

            oContent.PopFrontCompactUint32(ref dwCount);
            for (uint dwCurCount = 0; dwCurCount < dwCount; dwCurCount++)
            {
                ushort wKey = 0;
                uint dwValue = 0;

                oContent.UnMarshal(ref wKey);
                oContent.UnMarshal(ref dwValue);
                oTableAbstract.m_oMapFileIndex2Count.Add(wKey, dwValue);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wKey, false);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BiaoCheTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        // Stored only after both sections parse, so a half-read abstract is never kept.
        m_oTableAbstract = oTableAbstract;

        foreach (KeyValuePair<uint, TableAbstractData> oPair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[oPair.Key] = oPair.Value.m_dwLine;
            m_oMapLine2Key[oPair.Value.m_dwLine] = oPair.Key;
        }

        return true;
    }

    /// <summary>
    /// Null unless a multi-part binary abstract has been read and not since dropped by a full load.
    /// </summary>
    public BiaoCheTableAbstract TableAbstract { get { return m_oTableAbstract; } }

	/// <summary>
	/// Shared by all instances. A value of 1 selects the single-file binary format and a larger
	/// value selects split parts, so the same value must be used when writing and reading the
	/// binary files.
	/// </summary>
	public static uint FileCount = 1;

	public bool Check() {
		return true;
	}
	public void InitUserData() {
	}
	private CTableMgr m_oTableMgr = null;
	private string m_strFileName;//这个是外部文件
	/// <summary>
	/// Set by whichever load attempt succeeded, and used as the base of every ".bytes" name that
	/// CreateOctetsFile writes.
	/// </summary>
	private string m_strRealFileName;//这个是客户端文件
	/// <summary>
	/// Set only by a full load; parts read on demand through GetBiaoCheCfg leave it false.
	/// </summary>
	private bool m_bRealLoad = false;
    private bool m_bIsTabFile;
    OBBENOR.IFileReader m_pFileReader = null;

    /// <summary>
    /// In multi-part mode this is filled from the abstract rather than from the records, so it can
    /// list keys whose records are not loaded yet.
    /// </summary>
    private SortedDictionary<uint,uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Record cache by ID; in multi-part mode it grows one part at a time.
    /// </summary>
    private SortedDictionary<uint,BiaoCheCfg> m_oMapCfg = new SortedDictionary<uint, BiaoCheCfg>();
    private BiaoCheTableAbstract m_oTableAbstract = null;
};
