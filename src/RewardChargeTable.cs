/*
 * Loads a table of RewardCharge entries keyed by their SumChargeBeginTime string, either from a
 * tab-separated text file or from binary octets files, and can convert the text form into the
 * binary form. Load records the reader, file name and format, then either loads at once or leaves
 * loading to the first getter. Each getter falls back to RealLoad, which tries the given name and
 * then one with the table manager's suffix inserted before the extension. In text form, rows
 * without a key continue the previous entry and add a ChargeFen stage to RewardDropID mapping.
 * When FileCount is above 1, the binary form is split into numbered data files plus an abstract
 * file holding each key's line and file index, so single entries load lazily and line or count
 * queries need only the abstract.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

//RewardCharge
public class RewardChargeTable 
{
    public RewardChargeTable()
    {
    }

    /// <summary>
    /// Read by every loading and saving path: at 1 the binary form is one file holding the key/line
    /// maps and all entries; above 1 CreateOctetsFile spreads entries over at most this many
    /// numbered files, and readers go through the abstract instead.
    /// </summary>
    public static uint FileCount = 1;//文件数量，默认为1，大于1表示把表内容打成多个文件.bytes,填6表示做多可以打成txt1.bytes——txt5.bytes

    /// <summary>
    /// Loads the split-mode abstract once, trying the plain file name and then the suffixed name,
    /// and stores whichever worked in m_strRealFileName so later per-index reads use it; the early
    /// return needs both the abstract and that name to be set.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }
        //加载表的摘要
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //根据文件后缀名添加名字标识
        string realFileName = string.Empty;
        // Builds the suffixed name by inserting '_' plus the manager's suffix before the
        // extension, and for a '.bytes' name before the extension ahead of it too: with suffix
        // 'X', 'RewardCharge.txt.bytes' becomes 'RewardCharge_X.txt.bytes' and 'RewardCharge.txt'
        // becomes 'RewardCharge_X.txt'.
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")//是否BYTES文件
            {
                // Only a second dot moves the insertion point; 'RewardCharge.bytes' keeps pos at
                // its single dot and becomes 'RewardCharge_X.bytes'.
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                {
                    pos = pos2;
                }
            }
            realFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            // A name with no dot gets the suffix appended at the end.
            realFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(realFileName))
        {
            m_strRealFileName = realFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full-load entry point used by Load and the getters: the plain name is tried first, and the
    /// suffixed name only if that fails. The name that worked becomes m_strRealFileName, the base
    /// CreateOctetsFile writes to.
    /// </summary>
    public bool RealLoad()
    {
        //直接加载
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        //根据文件后缀名添加名字标识
        string realFileName = string.Empty;
        // Same suffix rule as in _LoadTableAbstract.
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")//是否BYTES文件
            {
                int pos2 = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos2 >= 0)
                {
                    pos = pos2;
                }
            }
            realFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
        }
        else
        {
            realFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(realFileName))
        {
            m_strRealFileName = realFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads every entry from one concrete file name and sets m_bRealLoad only on success, so a
    /// failed attempt leaves RealLoad free to retry under the suffixed name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // Once fully loaded, later calls return without reading, even when given a different name.
        if (m_bRealLoad)
        { 
            return true;
        }

        if (strFileName == string.Empty)
        {
            return false;
        }

        // Only m_oMapCfg and the part loaded flags are cleared here; the key/line maps are
        // overwritten by UnMarshal or by index assignment.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        CLogProcessor.Instance().LOG_INF("RewardChargeTable::Load, Begin Load file '{0}'", strFileName);

        if (m_bIsTabFile == false)
        {
            if (FileCount == 1)
            {
                //从OCTETS文件读取
                COctetsStream data = new COctetsStream();
                if (m_pFileReader.ReadOctetsFile(strFileName, data) == false)
                {
                    CLogProcessor.Instance().LOG_INF("RewardChargeTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // The three maps must be read in the order CreateOctetsFile marshals them; any
                    // exception reports failure without setting m_bRealLoad.
                    data.UnMarshal(m_oMapKey2Line);
                    data.UnMarshal(m_oMapLine2Key);
                    data.UnMarshal(m_oMapCfg);
                }
                catch(Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("RewardChargeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // In split mode the abstract is loaded first, which also fills the key/line maps,
                // then every file index it lists is read; one failing index fails the whole load.
                if (_RealLoadTableAbstract(strFileName) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (KeyValuePair<ushort, uint> item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (_ReadLoadByFileIndex(strFileName, item.Key) == false)
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }
        
        //从TAB文件读取

        string utf16FileContent = m_pFileReader.ReadFile(strFileName);
        // An unreadable or empty text file is a failure, unlike a file whose first row has no key,
        // which loads as an empty table.
        if (utf16FileContent == null || utf16FileContent.Equals(string.Empty) == true)
        {
            CLogProcessor.Instance().LOG_INF("RewardChargeTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile objTabFile = new TxtTabFile(false);
        if (objTabFile.LoadContent(utf16FileContent) == false)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // preKey carries the previous row's key so that following rows with an empty key column
        // attach to the same entry.
        string preKey = string.Empty;
        for (int i = 0; i < objTabFile.GetRowCount(); ++i)
        {
            // 解析用到的字段
            string m_strSumChargeBeginTime;
            objTabFile.GetUtf16String(i, "SumChargeBeginTime", string.Empty, out m_strSumChargeBeginTime);
            // An empty key in the first row stops parsing and marks the table loaded with no
            // entries; the logged row adds 3 to the zero-based index, the same offset stored as
            // the line number below.
            if (m_strSumChargeBeginTime == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("RewardChargeTable::Load, Column name 'SumChargeBeginTime' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            RewardCharge consumptionReward = null;
            // A new entry starts when the key is non-empty and differs from the previous row's
            // key. The same key in the very next row therefore merges into one entry, while a key
            // reappearing after another key hits the duplicate check and fails the load.
            if ((m_strSumChargeBeginTime != string.Empty && preKey != m_strSumChargeBeginTime) || i == 0)
            {
                if (_GetRewardCharge(m_strSumChargeBeginTime) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("RewardChargeTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, m_strSumChargeBeginTime);
                    return false;
                }
                consumptionReward = new RewardCharge();
                consumptionReward.m_strSumChargeBeginTime = m_strSumChargeBeginTime;
                m_oMapCfg[consumptionReward.m_strSumChargeBeginTime] = consumptionReward;
                m_oMapKey2Line[consumptionReward.m_strSumChargeBeginTime] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = consumptionReward.m_strSumChargeBeginTime;
            }
            else
            {
                // Rows with an empty key, or the same key as the row before, reuse preKey; the
                // first row always has a key, so preKey is set before any such row.
                m_strSumChargeBeginTime = preKey;
            }
            consumptionReward = _GetRewardCharge(m_strSumChargeBeginTime);

            bool bLoadedStage = false;
            uint stage = 0;
            {
                string buff;
                // ChargeFen is checked as text first, so a row whose ChargeFen comes back empty
                // adds no stage instead of a stage 0 entry.
                objTabFile.GetUtf16StringWithoutEmpty(i, "ChargeFen", string.Empty, out buff);
                bLoadedStage = buff != string.Empty;
            }

            if (bLoadedStage)
            {
                    objTabFile.GetUInt32(i, "ChargeFen", 0, out stage);
                {
                    uint iRewardDropID = 0;
                    objTabFile.GetUInt32(i, "RewardDropID", 0, out iRewardDropID);
                    // Stages are keyed by ChargeFen, so a later row with the same ChargeFen in the
                    // same entry overwrites the earlier RewardDropID; a missing RewardDropID
                    // stores the default 0.
                    consumptionReward.m_oMapRewardDropID[stage] = iRewardDropID;
                }
            }
            preKey = consumptionReward.m_strSumChargeBeginTime;
        }
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only stores the manager, reader, file name and format; with bRealLoad false nothing is read
    /// and the first getter triggers the load. bIsTabFile defaults to true; false selects the
    /// octets formats governed by FileCount.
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
    /// Converts a loaded text table to binary files named after m_strRealFileName and returns false
    /// for a binary-sourced table. Exceptions from opening or writing files are not caught here.
    /// </summary>
    public bool CreateOctetsFile()
    {
        //只支持TAB文件转换
        if (m_bIsTabFile == false)
        {
            return false;
        }

        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return false;
            }
        }

        //保存为OCTETS格式文件
        if (FileCount == 1)
        {
            COctetsStream data = new COctetsStream();
            data.Marshal(m_oMapKey2Line);
            data.Marshal(m_oMapLine2Key);
            data.Marshal(m_oMapCfg);
        
            // Create truncates an existing file, so no bytes remain beyond the new length.
            FileStream objWriteFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            objWriteFile.Write(data.Data(), 0, (int)data.Size());
            objWriteFile.Flush();
            objWriteFile.Close();
        }
        else
        {
            //保存每行的摘要信息
            RewardChargeTableAbstract oTableAbstract = new RewardChargeTableAbstract();

            //分文件保存
            uint oneFileMaxCount = 0;//单个文件的项数
            // Entries per data file is the ceiling of the count divided by FileCount: 10 entries
            // with FileCount 3 gives 4, so files 1 and 2 hold 4 each and file 3 holds the last 2;
            // 9 entries give 3 per file.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                oneFileMaxCount = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                oneFileMaxCount = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream data = new COctetsStream();
            // Data file indices start at 1, which is why _ReadLoadByFileIndex rejects index 0.
            ushort curFileIndex = 1;//当前需保存到第几个文件				
            uint curFileCount = 0;//当前文件包含的项数
            FileStream objWriteFile = null;

            foreach (KeyValuePair<string, RewardCharge> item in m_oMapCfg)
            {
                //保存摘要信息
                TableAbstractData tableItem = new TableAbstractData();
                // The line comes from m_oMapKey2Line, which the text load filled for every entry
                // in m_oMapCfg.
                tableItem.m_dwLine = m_oMapKey2Line[item.Key];
                tableItem.m_dwIndex = curFileIndex;

                //保存配置内容信息
                data.Marshal(item.Key);
                data.Marshal(item.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[item.Key] = tableItem;
                curFileCount++;
                // The count for the current index is rewritten after each entry, so it ends as
                // that file's entry count.
                oTableAbstract.m_oMapFileIndex2Count[curFileIndex] = curFileCount;

                if (curFileCount == oneFileMaxCount)//满足一个文件
                {
                    // Data files append the index to the real name, so 'RewardCharge.txt' gives
                    // 'RewardCharge.txt1.bytes', the name _ReadLoadByFileIndex rebuilds from the
                    // abstract path 'RewardCharge.txt.bytes'.
                    objWriteFile = new FileStream(m_strRealFileName + curFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    objWriteFile.Write(data.Data(), 0, (int)data.Size());
                    objWriteFile.Flush();
                    objWriteFile.Close();

                    data.Clear();
                    curFileCount = 0;
                    curFileIndex++;
                }
            }

            // Writes the last, partly filled file; when the count divides evenly the buffer is
            // already empty and no extra file is written.
            if (data.Size() > 0)
            {
                objWriteFile = new FileStream(m_strRealFileName + curFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                objWriteFile.Write(data.Data(), 0, (int)data.Size());
                objWriteFile.Flush();
                objWriteFile.Close();

                data.Clear();
            }

            //保存摘要信息到文件的末尾
            data.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<string, TableAbstractData> item in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                data.Marshal(item.Key);
                data.Marshal(item.Value);
            }

            data.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> item in oTableAbstract.m_oMapFileIndex2Count)
            {
                data.Marshal(item.Key);
                data.Marshal(item.Value);
            }

            // The abstract takes the un-numbered '.bytes' name, so it never collides with a
            // numbered data file.
            objWriteFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            objWriteFile.Write(data.Data(), 0, (int)data.Size());
            objWriteFile.Flush();
            objWriteFile.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns a cached entry when present, otherwise loads what the key needs and looks again.
    /// With one binary file or text input this means a full load done only once, so a key still
    /// missing afterwards returns null without rereading. In split mode only the abstract and the
    /// one data file holding the key are read.
    /// </summary>
    public RewardCharge GetRewardCharge(string key)
    {
        RewardCharge oItem = null;
        if (m_oMapCfg.TryGetValue(key, out oItem))
        {
            if (oItem != null)
            {
                return oItem;
            }
        }

        //需要重新加载
        if (RewardChargeTable.FileCount == 1 || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
                {
                    return null;
                }
            }
        }
        else
        {
            //加载表的摘要
            if (_LoadTableAbstract() == false)
            {
                return null;
            }

            TableAbstractData oTableAbstractData = null;
            if (m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData) == false)
            {
                return null;
            }

            // The read result is not checked; the lookup below decides the return value.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }

        //再获取内容
        oItem = null;
        m_oMapCfg.TryGetValue(key, out oItem);
        return oItem;
    }

    /// <summary>
    /// Lookup with no loading, used while parsing to find the entry a row belongs to.
    /// </summary>
    private RewardCharge _GetRewardCharge(string key)
    {
        RewardCharge oItem = null;
        if (m_oMapCfg.TryGetValue(key, out oItem) == false)
        {
            return null;
        }

        return oItem;
    }

    /// <summary>
    /// Forces a full load, which in split mode reads every data file, and returns the live
    /// dictionary, so changes made by the caller alter the table.
    /// </summary>
    public SortedDictionary<string, RewardCharge> GetAllRewardCharge()
    {
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return null;
            }
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// Needs only the key/line maps, which in split mode the abstract fills, so no data file is
    /// read. Returns 0 when loading fails or the key is unknown.
    /// </summary>
    public uint GetLineByKey(string key)
    {
        //需要重新加载
        if (RewardChargeTable.FileCount == 1 || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
                {
                    return 0;
                }
            }
        }
        else
        {
            //加载表的摘要
            if (_LoadTableAbstract() == false)
            {
                return 0;
            }
        }

        uint dwLine = 0;
        if (m_oMapKey2Line.TryGetValue(key, out dwLine) == false)
        {
            return 0;
        }

        return dwLine;
    }

    /// <summary>
    /// Counts keys in m_oMapKey2Line; in split mode that is the abstract's entry count, available
    /// without reading any data file.
    /// </summary>
    public uint GetCount()
    {
        //需要重新加载
        if (RewardChargeTable.FileCount == 1 || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
                {
                    return 0;
                }
            }
        }
        else
        {
            //加载表的摘要
            if (_LoadTableAbstract() == false)
            {
                return 0;
            }
        }
        
        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// key is empty on the early false returns, but TryGetValue sets it to null when the line is
    /// unknown.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out string key)
    {
        key = string.Empty;

        //需要重新加载
        if (RewardChargeTable.FileCount == 1 || m_bIsTabFile == true)
        {
            if (m_bRealLoad == false)
            {
                if (RealLoad() == false)
                {
                    return false;
                }
            }
        }
        else
        {
            //加载表的摘要
            if (_LoadTableAbstract() == false)
            {
                return false;
            }
        }

        if (m_oMapLine2Key.TryGetValue(dwLine, out key) == false)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Forces a full load and builds a fresh map from line number to entry in line order, skipping
    /// lines whose entry GetRewardCharge cannot supply.
    /// </summary>
    public SortedDictionary<uint, RewardCharge> GetAllTableCfgSortByLine()
    {
        if (m_bRealLoad == false)
        {
            if (RealLoad() == false)
            {
                return null;
            }
        }

        SortedDictionary<uint, RewardCharge> _tmap = new SortedDictionary<uint, RewardCharge>();
        foreach (KeyValuePair<uint, string> item in m_oMapLine2Key)
        {
            RewardCharge oItem = GetRewardCharge(item.Value);
            if (oItem != null)
            {
                _tmap.Add(item.Key, oItem);
            }
        }

        return _tmap;
    }

    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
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
    /// Reads one numbered data file into m_oMapCfg at most once per index, using the abstract's
    /// per-index count to know how many key/entry pairs to unmarshal; without a loaded abstract it
    /// returns false.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        //读取具体的文件内容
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
            if (bLoaded == true)
            {
                return true;
            }
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);

        // An index unknown to the abstract or listed with 0 entries is marked loaded with no file
        // read.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("RewardChargeTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream data = new COctetsStream();

        // Inserts the index after '.txt', so 'RewardCharge.txt.bytes' with index 2 becomes
        // 'RewardCharge.txt2.bytes', matching CreateOctetsFile's naming.
        string realFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (m_pFileReader.ReadOctetsFile(realFilePath, data) == false)
        {
            CLogProcessor.Instance().LOG_INF("RewardChargeTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint i = 0; i < dwCount; i++)
            {
                string m_strSumChargeBeginTime = String.Empty;
                RewardCharge oItem = new RewardCharge();

                data.UnMarshal(ref m_strSumChargeBeginTime);
                data.UnMarshal(oItem);

                // Add throws on a key already in m_oMapCfg, which the catch below reports as an
                // unmarshal failure.
                m_oMapCfg.Add(m_strSumChargeBeginTime, oItem);
            }

        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("RewardChargeTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // Marked loaded only after every pair was read, so a failed file is read again on the next
        // request.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    /// <summary>
    /// Reads the split-mode abstract from one concrete path, then copies each key's line into both
    /// key/line maps, which lets the line getters work without data files. It refuses single-file
    /// and text modes, and installs the abstract only after the whole file parsed, so a failed read
    /// leaves m_oTableAbstract null.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (RewardChargeTable.FileCount == 1)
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

        RewardChargeTableAbstract oTableAbstract = new RewardChargeTableAbstract();

        CLogProcessor.Instance().LOG_INF("RewardChargeTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream data = new COctetsStream();

        if (m_pFileReader.ReadOctetsFile(strFilePath, data) == false)
        {
            CLogProcessor.Instance().LOG_CRI("RewardChargeTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwCount = 0;//oTableAbstract.m_oMapKey2TableAbstractData的项数
            data.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                string m_strSumChargeBeginTime = String.Empty;
                TableAbstractData oItemAbstract = new TableAbstractData();

                data.UnMarshal(ref m_strSumChargeBeginTime);
                data.UnMarshal(oItemAbstract);

                oTableAbstract.m_oMapKey2TableAbstractData.Add(m_strSumChargeBeginTime, oItemAbstract);
            }

            data.PopFrontCompactUint32(ref dwCount);//oTableAbstract.m_oMapFileIndex2Count的项数
            for (uint i = 0; i < dwCount; i++)
            {
                ushort wFileIndex = 0;
                uint dwFileCount = 0;

                data.UnMarshal(ref wFileIndex);
                data.UnMarshal(ref dwFileCount);

                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileCount);
                // Every listed index starts unread; _ReadLoadByFileIndex sets it to true after
                // reading.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }

        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("RewardChargeTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = oTableAbstract;

        foreach (KeyValuePair<string, TableAbstractData> item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }

        return true;
    }

    public RewardChargeTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Always reports success; no check of the loaded rows is made here.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }

    /// <summary>
    /// Split-mode index: for each file index its entry count and whether it has been read, and for
    /// each key its text line and data file index.
    /// </summary>
    public class RewardChargeTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<string, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<string, TableAbstractData>();
    }

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, plain or suffixed; null until a load succeeds, and the base name
    /// for output files and data file reads.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only after a complete load; single-entry reads in split mode leave it false.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;
    /// <summary>
    /// Null until the split-mode abstract is read; never set in single-file or text modes.
    /// </summary>
    private RewardChargeTableAbstract m_oTableAbstract;

    private SortedDictionary<string, uint> m_oMapKey2Line = new SortedDictionary<string, uint>();
    private SortedDictionary<uint, string> m_oMapLine2Key = new SortedDictionary<uint, string>();

    /// <summary>
    /// Entries keyed by SumChargeBeginTime; in split mode it may hold only the data files read so
    /// far.
    /// </summary>
    private SortedDictionary<string, RewardCharge> m_oMapCfg = new SortedDictionary<string, RewardCharge>();
}
