/*
 * Loads task configuration rows keyed by a 16-bit task ID, either by parsing a tab-separated text
 * table or by reading binary octets files that CreateOctetsFile writes from such a table. Load
 * only records the reader, file name and mode; the actual read happens in RealLoad, either at once
 * or lazily the first time a getter needs data. With the static FileCount at 1 the binary form is
 * one file holding the key-to-line, line-to-key and config maps. Above 1 it is an abstract file
 * mapping each key to its line and part number, plus numbered part files, and GetTaskTableCfg
 * loads only the part holding the requested key. When the plain file name fails, every loader
 * retries with the table manager's suffix inserted, and m_strRealFileName records which name
 * worked so later part reads and writes use it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

/// <summary>
/// The text, single-file and split loaders all fill the same three maps, and every public getter
/// first runs whichever load its mode needs, so Load must have been called before any getter to set
/// the name, reader and mode.
/// </summary>
public class TaskTable
{
    /// <summary>
    /// Used only to read m_strTableFileNameSuffix when building the fallback file name.
    /// </summary>
    private CTableMgr m_oTableMgr = null;

    /// <summary>
    /// Name passed to Load; the fallback name is derived from it.
    /// </summary>
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, plain or suffixed; null until a load succeeds, and the base name
    /// for written files and part files.
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// Set only after a full load succeeds; from then on _RealLoad returns at once without
    /// rereading.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// True selects tab-separated text parsing, false selects the binary octets layout.
    /// </summary>
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;

    /// <summary>
    /// Null until a split-mode abstract file has been read.
    /// </summary>
    private TaskTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Key-to-line and line-to-key maps, filled by text parsing, by the single binary file, or by
    /// the abstract file in split mode.
    /// </summary>
    SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
    SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
    /// <summary>
    /// Parsed configs by task ID; in split mode it holds only keys of parts loaded so far.
    /// </summary>
    SortedDictionary<ushort, TaskTableCfg> m_oMapCfg = new SortedDictionary<ushort, TaskTableCfg>();

    /// <summary>
    /// Static, so one value governs every TaskTable instance; readers choose the binary layout by
    /// it, so it has to match the value used when the files were written.
    /// </summary>
    public static uint FileCount = 1;


    /// <summary>
    /// Bookkeeping for the split binary layout; part numbers start at 1.
    /// </summary>
    public class TaskTableAbstract
    {
        /// <summary>
        /// Whether each part file's entries are already in m_oMapCfg.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        /// <summary>
        /// Number of entries stored in each part file.
        /// </summary>
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        /// <summary>
        /// For each key, its source line and the number of the part that holds it.
        /// </summary>
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }

    /// <summary>
    /// Loads only the abstract file, trying the plain name first and then the suffixed name the
    /// same way RealLoad does.
    /// </summary>
    bool _LoadTableAbstract()
    {
        // A non-null abstract together with a recorded name means an earlier call already
        // succeeded.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string strFileName = string.Empty;
            // With suffix S, "Task.txt.bytes" becomes "Task_S.txt.bytes" because a trailing
            // "bytes" moves the insertion point back one dot, "Task.bytes" becomes "Task_S.bytes"
            // since no earlier dot exists, and "Task.txt" becomes "Task_S.txt".
            int index = m_strFileName.LastIndexOf('.');
            if (index >= 0)
            {
                if (m_strFileName.Substring(index + 1) == "bytes")
                {
                    int tmpIndex = m_strFileName.Substring(0, index).LastIndexOf('.');
                    if (tmpIndex >= 0)
                    {
                        index = tmpIndex;
                    }
                }

                strFileName = m_strFileName.Substring(0, index)
                    + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
            }
            else
            {
                // A name with no dot just gets the suffix appended, e.g. "Task" becomes "Task_S".
                strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoadTableAbstract(strFileName))
            {
                m_strRealFileName = strFileName;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Performs the full load with the same plain-then-suffixed name fallback, recording the name
    /// that worked.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string strFileName = string.Empty;
            int index = m_strFileName.LastIndexOf('.');
            if (index >= 0)
            {
                if (m_strFileName.Substring(index + 1) == "bytes")
                {
                    int tmpIndex = m_strFileName.Substring(0, index).LastIndexOf('.');
                    if (tmpIndex >= 0)
                    {
                        index = tmpIndex;
                    }
                }

                strFileName = m_strFileName.Substring(0, index)
                    + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(index);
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
        }

        return false;
    }

    /// <summary>
    /// Performs the full load from one given name; text or binary is chosen by m_bIsTabFile.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // Once loaded, any later call succeeds without rereading, whatever name it is given.
        if (m_bRealLoad)
        {
            return true;
        }

        // An empty name fails at once.
        if (strFileName == string.Empty)
        {
            return false;
        }

        // The config map and the part loaded flags are cleared; the key/line maps keep whatever
        // an earlier table-abstract load put into them.
        m_oMapCfg.Clear();
        // Clearing these flags makes the split path below reread every part into the freshly
        // cleared config map.
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }


        CLogProcessor.Instance().LOG_INF("TaskTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // The three maps are read in the same order CreateOctetsFile marshals them:
            // key-to-line, line-to-key, then configs.
            if (FileCount == 1)
            {
                COctetsStream oTempStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oTempStream))
                {
                    CLogProcessor.Instance().LOG_INF("TaskTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                else
                {
                    try
                    {
                        oTempStream.UnMarshal(m_oMapKey2Line);
                        oTempStream.UnMarshal(m_oMapLine2Key);
                        oTempStream.UnMarshal(m_oMapCfg);
                    }
                    catch (Exception exp)
                    {
                        // Any exception while unmarshalling fails the load and leaves m_bRealLoad
                        // false.
                        CLogProcessor.Instance().LOG_CRI("TaskTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                        return false;
                    }
                }
            }
            else
            {
                // Split layout: the abstract is read first, then every part it lists; the first
                // part that fails aborts the load.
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

        string strAllText = m_pFileReader.ReadFile(strFileName);
        // A null or empty file text counts as a failed read.
        if (strAllText == null || strAllText.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("TaskTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile pTabFile = new TxtTabFile(false);
        if (!pTabFile.LoadContent(strAllText))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        int iRowCount = pTabFile.GetRowCount();

        // Holds the previous row's task ID so that consecutive rows can be grouped under one
        // entry.
        ushort theLastReadValueOfTaskID = 0;

        for (int iRow = 0; iRow < iRowCount; iRow++)
        {
            string TaskID;
            pTabFile.GetUtf16StringWithoutEmpty(iRow, "TaskID", string.Empty, out TaskID);
            ushort TaskID_value = 0;
            pTabFile.GetUInt16(iRow, "TaskID", (ushort)0, out TaskID_value);
            // An empty TaskID on the first row is treated as an empty table: the load succeeds
            // with no entries.
            if (TaskID == string.Empty && iRow == 0)
            {
                // Log line numbers are the row index plus 3, matching the line values stored in
                // the key/line maps.
                CLogProcessor.Instance().LOG_INF("TaskTable::Load, Column name 'TaskID' is empty in Row {0}!", iRow + 3);
                m_bRealLoad = true;
                return true;
            }

            TaskTableCfg tbObj = null;

            // A row starts a new entry only when its TaskID is present and differs from the
            // previous row's, or when it is the first row; with IDs 5, 5, empty, 7, rows 0 and 3
            // create entries 5 and 7, while rows 1 and 2 fall to the else branch under ID 5.
            if ((TaskID != string.Empty && theLastReadValueOfTaskID != TaskID_value) || iRow == 0)
            {
                if (_GetTaskTableCfg(TaskID_value) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("TaskTable::Load, Error in line {0}, Key '{1}' already exists!", iRow + 3, TaskID_value);
                    return false;
                }

                tbObj = new TaskTableCfg();

                // 任务ID
                tbObj.m_wTaskID = TaskID_value;

                // 任务名称
                pTabFile.GetUtf16String(iRow, "TaskName", string.Empty, out tbObj.m_strTaskName);

                // 任务类型
                string TaskType;
                pTabFile.GetUtf16StringWithoutEmpty(iRow, "TaskType", "TASK_TYPE_NONE", out TaskType);

                try
                {
                    // Enum.Parse needs a case-sensitive member name or a numeric string, and a bad
                    // value aborts the whole load.
                    tbObj.m_eTaskType = (ETaskType)System.Enum.Parse(typeof(ETaskType), TaskType);
                }
                catch (Exception exp)
                {
                    CLogProcessor.Instance().LOG_CRI("TaskTable::Load, Column name 'TaskType' is error in Row {0}!", iRow + 3);
                    return false;
                }

                // 任务等级需求
                pTabFile.GetUInt16(iRow, "LevelReq", (ushort)0, out tbObj.m_wLevelReq);

                // 任务章节ID
                pTabFile.GetUInt16(iRow, "CampaignID", (ushort)0, out tbObj.m_wCampaignID);

                // 任务前置需求
                string PreTasks;
                pTabFile.GetUtf16StringWithoutEmpty(iRow, "PreTasks", string.Empty, out PreTasks);
                // PreTasks is split on '|' into m_oPreTasks, and a conversion failure aborts the
                // load.
                if (!StringUtility.ToArray(PreTasks, '|', tbObj.m_oPreTasks))
                {
                    CLogProcessor.Instance().LOG_CRI("TaskTable::Load, Column name 'PreTasks' is error in Row {0}!", iRow + 3);
                    return false;
                }

                // 任务完成条件
                string FinishCondition;
                pTabFile.GetUtf16StringWithoutEmpty(iRow, "FinishCondition", "TASK_FINISH_NONE", out FinishCondition);
                try
                {
                    tbObj.m_eFinishCondition = (ETaskFinishType)System.Enum.Parse(typeof(ETaskFinishType), FinishCondition);
                }
                catch (Exception exp)
                {
                    CLogProcessor.Instance().LOG_CRI("TaskTable::Load, Column name 'FinishCondition' is error in Row {0}!", iRow + 3);
                    return false;
                }

                // 任务完成参数1
                pTabFile.GetUInt32(iRow, "FinishParam1", 0, out tbObj.m_dwFinishParam1);

                // 任务完成参数2
                pTabFile.GetUInt32(iRow, "FinishParam2", 0, out tbObj.m_dwFinishParam2);

                // 任务时限
                pTabFile.GetUtf16String(iRow, "TimeToComplete", string.Empty, out tbObj.m_strTimeToComplete);

                // 地图Id
                pTabFile.GetUInt16(iRow, "MapIDToShow", (ushort)0, out tbObj.m_wMapIDToShow);

                // 战斗地图Id
                pTabFile.GetUInt16(iRow, "MapIDToFight", (ushort)0, out tbObj.m_wMapIDToFight);

                // 传送门模型id
                pTabFile.GetUInt32(iRow, "GateModel", 0, out tbObj.m_dwGateModel);

                // 传送门图标id
                pTabFile.GetUInt32(iRow, "GateIconID", 0, out tbObj.m_dwGateIconID);

                // 任务报酬经验
                pTabFile.GetUInt32(iRow, "Exp", 0, out tbObj.m_dwExp);

                // 任务报酬金钱
                pTabFile.GetInt32(iRow, "Gold", 0, out tbObj.m_nGold);

                // 任务报酬元宝
                pTabFile.GetInt32(iRow, "YuanBao", 0, out tbObj.m_nYuanBao);

                // 任务报酬体力
                pTabFile.GetUInt16(iRow, "TiLi", (ushort)0, out tbObj.m_wTiLi);

                // 任务报酬物品
                pTabFile.GetUInt32(iRow, "ItemID", 0, out tbObj.m_dwItemID);
                pTabFile.GetUInt16(iRow, "ItemCount", (ushort)0, out tbObj.m_wItemCount);

                // 任务奖励刷新器
                pTabFile.GetUInt32(iRow, "RefreshID", 0, out tbObj.m_dwRefreshID);

                // 任务图标
                pTabFile.GetUInt32(iRow, "TaskIconID", 0, out tbObj.m_dwTaskIconID);

                // 任务描述
                pTabFile.GetUtf16String(iRow, "Description", string.Empty, out tbObj.m_strDescription);

                // 任务链接类型
                string TaskLinkType;
                pTabFile.GetUtf16StringWithoutEmpty(iRow, "TaskLinkType", "TASKLINK_TYPE_NONE", out TaskLinkType);

                try
                {
                    tbObj.m_eTaskLinkType = (ETaskLinkType)System.Enum.Parse(typeof(ETaskLinkType), TaskLinkType);
                }
                catch (Exception exp)
                {
                    CLogProcessor.Instance().LOG_CRI("TaskTable::Load, Column name 'TaskLinkType' is error in Row {0}!", iRow + 3);
                    return false;
                }

                // 任务链接参数 1
                pTabFile.GetUInt32(iRow, "TaskLinkPara1", 0, out tbObj.m_dwTaskLinkPara1);

                // 任务链接参数 2
                pTabFile.GetUInt32(iRow, "TaskLinkPara2", 0, out tbObj.m_dwTaskLinkPara2);

                // 任务 奖励活跃度
                pTabFile.GetUInt16(iRow, "Activity", (ushort)0, out tbObj.m_wActivity);

                m_oMapCfg[tbObj.m_wTaskID] = tbObj;

                m_oMapKey2Line[tbObj.m_wTaskID] = (uint)(iRow + 3);
                m_oMapLine2Key[(uint)(iRow + 3)] = tbObj.m_wTaskID;
            }
            else
            {
                // A continuation row with an empty or repeated ID keeps the previous ID and adds
                // no entry.
                TaskID_value = theLastReadValueOfTaskID;
            }

            // This lookup always finds an entry, because row 0 always creates one and every later
            // row either creates one or reuses the previous ID.
            tbObj = _GetTaskTableCfg(TaskID_value);

            theLastReadValueOfTaskID = tbObj.m_wTaskID;
        }

        m_bRealLoad = true;

        return true;
    }

    /// <summary>
    /// Only stores the settings; with bRealLoad false it returns true without touching the file,
    /// and the first getter that needs data loads it later.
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
    /// Writes binary files only from a text-mode table, loading it first if needed; output names
    /// are built from m_strRealFileName.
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

        // Single layout: one file named m_strRealFileName plus ".bytes", which _RealLoad reads
        // back in the same map order.
        if (FileCount == 1)
        {
            COctetsStream oTempStream = new COctetsStream();

            oTempStream.Marshal(m_oMapKey2Line);
            oTempStream.Marshal(m_oMapLine2Key);
            oTempStream.Marshal(m_oMapCfg);

            // Create truncates any earlier file, so no old trailing bytes remain after a shorter
            // new output.
            FileStream pFileStream = new FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            pFileStream.Write(oTempStream.Data(), 0, (int)oTempStream.Size());
            pFileStream.Flush();
            pFileStream.Close();
        }
        else
        {
            TaskTableAbstract tableAbstract = new TaskTableAbstract();

            uint dwKeyCountPerFile = 0;
            // Entries per part are rounded up; 10 entries with FileCount 3 give 4 per part, so
            // parts 1, 2 and 3 hold 4, 4 and 2.
            if ((m_oMapCfg.Count % FileCount) == 0)
            {
                dwKeyCountPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwKeyCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }


            COctetsStream oTempStream = new COctetsStream();

            ushort wFileIndex = 1;
            uint dwIndex = 0;

            FileStream pFileStream = null;
            // A SortedDictionary iterates in ascending key order, so each part holds a contiguous
            // key range, stored as key and config pairs.
            foreach (KeyValuePair<ushort, TaskTableCfg> item in m_oMapCfg)
            {
                TableAbstractData tableAbstractData = new TableAbstractData();
                tableAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
                tableAbstractData.m_dwIndex = wFileIndex;

                oTempStream.Marshal(item.Key);
                oTempStream.Marshal(item.Value);

                tableAbstract.m_oMapKey2TableAbstractData[item.Key] = tableAbstractData;

                dwIndex += 1;
                // Overwritten on every entry, so it ends at the final count for that part.
                tableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwIndex;

                // A full part goes to m_strRealFileName plus the part number plus ".bytes", and
                // the stream and count reset for the next part.
                if (dwIndex == dwKeyCountPerFile)
                {
                    pFileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    pFileStream.Write(oTempStream.Data(), 0, (int)oTempStream.Size());
                    pFileStream.Flush();
                    pFileStream.Close();

                    oTempStream.Clear();
                    dwIndex = 0;
                    ++wFileIndex;
                }
            }

            // Writes the last, shorter part; when the count divides evenly the loop has already
            // written and cleared everything, so nothing is written here.
            if (oTempStream.Size() > 0)
            {
                pFileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                pFileStream.Write(oTempStream.Data(), 0, (int)oTempStream.Size());
                pFileStream.Flush();
                pFileStream.Close();

                oTempStream.Clear();
            }

            // Abstract layout: a compact count followed by key and TableAbstractData pairs, then a
            // compact count followed by part number and entry count pairs, read back in this order
            // by _RealLoadTableAbstract.
            oTempStream.PushBackCompactUint32((uint)tableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<ushort, TableAbstractData> item in tableAbstract.m_oMapKey2TableAbstractData)
            {
                oTempStream.Marshal(item.Key);
                oTempStream.Marshal(item.Value);
            }

            oTempStream.PushBackCompactUint32((uint)tableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> item in tableAbstract.m_oMapFileIndex2Count)
            {
                oTempStream.Marshal(item.Key);
                oTempStream.Marshal(item.Value);
            }

            // The abstract takes the same name the single layout uses, so with a real name of
            // "Task.txt" the files are "Task.txt.bytes" plus "Task.txt1.bytes", "Task.txt2.bytes"
            // and so on.
            pFileStream = new FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            pFileStream.Write(oTempStream.Data(), 0, (int)oTempStream.Size());
            pFileStream.Flush();
            pFileStream.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns a cached entry at once; otherwise it runs the load the mode needs and looks again,
    /// returning null for unknown keys or failed loads.
    /// </summary>
    public TaskTableCfg GetTaskTableCfg(ushort key)
    {
        TaskTableCfg tbObj = null;

        if (m_oMapCfg.TryGetValue(key, out tbObj) && tbObj != null)
        {
            return tbObj;
        }

        // Text mode and the single binary file have no partial load, so the whole table is loaded
        // on demand.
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
            // Split mode reads only the abstract, to find which part holds the key.
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractData data = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out data))
            {
                return null;
            }

            // The part's result is not checked; a failed part shows up as null from the lookup
            // below.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)data.m_dwIndex);
        }

        tbObj = null;
        m_oMapCfg.TryGetValue(key, out tbObj);

        return tbObj;
    }

    /// <summary>
    /// Plain map lookup with no loading; parsing uses it to detect duplicate IDs.
    /// </summary>
    TaskTableCfg _GetTaskTableCfg(ushort key)
    {
        TaskTableCfg tbObj = null;

        if (!m_oMapCfg.TryGetValue(key, out tbObj))
        {
            return null;
        }

        return tbObj;
    }

    /// <summary>
    /// Forces a full load, in split mode every part, and returns the live map itself, so changes
    /// made by a caller alter this table.
    /// </summary>
    public SortedDictionary<ushort, TaskTableCfg> GetAllTaskTableCfg()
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
    /// In split mode the abstract alone is enough, because it fills the key-to-line map; 0 is
    /// returned both on failure and for an unknown key.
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
    /// Counts key-to-line entries, so in split mode it gives the total without loading any part.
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
    /// The key is 0 whenever the method returns false.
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
    /// After the full load, each GetTaskTableCfg call is answered from the cache; the result is
    /// ordered by source line instead of by key.
    /// </summary>
    public SortedDictionary<uint, TaskTableCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        SortedDictionary<uint, TaskTableCfg> mapLine2Cfg = new SortedDictionary<uint, TaskTableCfg>();

        foreach (KeyValuePair<uint, ushort> item in m_oMapLine2Key)
        {
            TaskTableCfg tblObj = GetTaskTableCfg(item.Value);

            if (tblObj != null)
            {
                mapLine2Cfg.Add(item.Key, tblObj);
            }
        }

        return mapLine2Cfg;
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
    /// Null until a load has succeeded.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Loads one part's entries into m_oMapCfg; part numbers start at 1, so 0 is rejected, and the
    /// abstract has to be loaded already.
    /// </summary>
    bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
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
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An unknown part number or a zero count is marked loaded without reading any file.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("TaskTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream pTempStream = new COctetsStream();
        // The part path is derived by replacing ".txt."; "Task.txt.bytes" for part 2 becomes
        // "Task.txt2.bytes", matching CreateOctetsFile's naming.
        string strFilePath_now = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFilePath_now, pTempStream))
        {
            CLogProcessor.Instance().LOG_INF("TaskTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Reads exactly the listed number of key and config pairs; Add throws on a key already
            // present, and the catch below reports that as an unmarshal error.
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                TaskTableCfg tbObj = new TaskTableCfg();

                pTempStream.UnMarshal(ref key);
                pTempStream.UnMarshal(tbObj);

                m_oMapCfg.Add(key, tbObj);
            }
        }
        catch (Exception exp)
        {
            CLogProcessor.Instance().LOG_CRI("TaskTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // A part is marked only after all its entries are read, so a failed part stays unmarked
        // and a later call tries it again.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Returns true if the abstract is already present; it returns false for the single-file and
    /// text modes, so the split path is used only with binary files and FileCount above 1.
    /// </summary>
    bool _RealLoadTableAbstract(string strFilePath)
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

        // The abstract is built in a local and assigned only after both sections parse, so a
        // failed read leaves m_oTableAbstract null.
        TaskTableAbstract tableAbstract = new TaskTableAbstract();

        CLogProcessor.Instance().LOG_INF("TaskTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream pTempStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, pTempStream))
        {
            CLogProcessor.Instance().LOG_CRI("TaskTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwCount = 0;

            pTempStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                TableAbstractData tableAbstractData = new TableAbstractData();
                pTempStream.UnMarshal(ref key);
                pTempStream.UnMarshal(tableAbstractData);

                tableAbstract.m_oMapKey2TableAbstractData.Add(key, tableAbstractData);
            }

            pTempStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                uint value = 0;
                pTempStream.UnMarshal(ref key);
                pTempStream.UnMarshal(ref value);

                tableAbstract.m_oMapFileIndex2Count.Add(key, value);
                // Every part listed in the abstract starts as not loaded.
                tableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (Exception exp)
        {
            CLogProcessor.Instance().LOG_CRI("TaskTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = tableAbstract;

        // Copying lines into the key/line maps lets line and count queries work without loading
        // any part.
        foreach (KeyValuePair<ushort, TableAbstractData> item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }

        return true;
    }

    /// <summary>
    /// Null until a split-mode abstract has been loaded.
    /// </summary>
    public TaskTableAbstract TableAbstract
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
}
