/*
 * Holds a table of TaoHuaFightingGrade entries keyed by their Level value, built either by parsing
 * a tab-separated text file or by unmarshalling binary ".bytes" data, and can write those binary
 * forms back out. Load only stores settings unless told to load at once; the getters then load
 * lazily through RealLoad, which tries the given name and then a name with the manager's suffix
 * inserted. When FileCount exceeds one and the source is binary, an index file maps each key to
 * its line and to a numbered split file, and split files are read one at a time on demand.
 * m_oMapCfg and the two line maps are shared by every path, and m_bRealLoad stops _RealLoad from
 * running again.
 */
using System;
using System.Collections.Generic;
using IO=System.IO;
using OBBENOR;


public class TaoHuaFightingGradeTable
{
    /// <summary>
    /// Supplies m_strTableFileNameSuffix, which builds the fallback file name when the plain name
    /// fails to load.
    /// </summary>
    private CTableMgr                           m_oTableMgr                 = null;

    private string                              m_strFileName               = null;

    /// <summary>
    /// Stays null until a load succeeds; CreateOctetsFile builds its output paths from it, and
    /// split-file reads pass it to _ReadLoadByFileIndex.
    /// </summary>
    private string                              m_strRealFileName           = null;

    /// <summary>
    /// Set only by a full _RealLoad; on-demand split-file reads leave it false, so HasRealLoad
    /// stays false in that mode.
    /// </summary>
    private bool                                m_bRealLoad                 = false;

    /// <summary>
    /// True picks the text parse in _RealLoad and blocks the split-file index; false picks the
    /// binary paths.
    /// </summary>
    private bool                                m_bIsTabFile                = false;

    private IFileReader                         m_pFileReader               = null;

    /// <summary>
    /// Split-table index: for each split file number (numbering starts at 1) its entry count and
    /// whether it has been read, and for each key its line and split file number.
    /// </summary>
    public class TaoHuaFightingGradeTableAbstract
    {
        public SortedDictionary<ushort, bool>               m_oMapFileIndex2Loaded          = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, UInt32>             m_oMapFileIndex2Count           = new SortedDictionary<ushort, UInt32>();
        public SortedDictionary<Int32, TableAbstractData>   m_oMapKey2TableAbstractData     = new SortedDictionary<Int32, TableAbstractData>();
    }
    
    /// <summary>
    /// Assigned only after a complete parse in _RealLoadTableAbstract; once set, later index loads
    /// return true without reading.
    /// </summary>
    private TaoHuaFightingGradeTableAbstract              m_oTableAbstract            = null;

    private SortedDictionary<Int32, UInt32>   m_oMapKey2Line              = new SortedDictionary<Int32, UInt32>();

    private SortedDictionary<UInt32, Int32>   m_oMapLine2Key              = new SortedDictionary<UInt32, Int32>();

    /// <summary>
    /// In split mode this fills one split file at a time, so it can hold only part of the table.
    /// </summary>
    private SortedDictionary<Int32, TaoHuaFightingGrade> m_oMapCfg                   = new SortedDictionary<Int32, TaoHuaFightingGrade>();

    /// <summary>
    /// Static, so one value governs every instance; 1 means a single .bytes file holding all three
    /// maps.
    /// </summary>
    public static UInt32 FileCount                  = 1;

    // 加载表头
    private bool _LoadTableAbstract()
    {
        // Returns early only when both the index and the resolved name are known; if the index
        // exists without a name, the next call returns true at once and records m_strFileName.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // Fallback name, assuming suffix "abc": "Grade.txt.bytes" ends in "bytes", so the cut
        // moves to the earlier dot, giving "Grade_abc.txt.bytes"; "Grade.txt" gives
        // "Grade_abc.txt"; a name with no dot gets "_abc" appended.
        string strFileName = string.Empty;
        int dwPos = m_strFileName.LastIndexOf('.');
        if (dwPos >= 0)
        {
            if (m_strFileName.Substring(dwPos + 1) == "bytes")
            {
                int dwPos1 = m_strFileName.Substring(0, dwPos).LastIndexOf('.');
                if (dwPos1 >= 0)
                {
                    dwPos = dwPos1;
                }
            }
            strFileName = m_strFileName.Substring(0, dwPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dwPos);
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
    /// Tries the stored name, then the suffixed name built by the same rule as _LoadTableAbstract,
    /// and records whichever one loaded.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = string.Empty;
        int dwPos = m_strFileName.LastIndexOf('.');
        if (dwPos >= 0)
        {
            if (m_strFileName.Substring(dwPos + 1) == "bytes")
            {
                int dwPos1 = m_strFileName.Substring(0, dwPos).LastIndexOf('.');
                if (dwPos1 >= 0)
                {
                    dwPos = dwPos1;
                }
            }
            strFileName = m_strFileName.Substring(0, dwPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dwPos);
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
    /// Does the actual load for one candidate name; RealLoad calls it up to twice, and a true
    /// m_bRealLoad makes every call a no-op.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }
        if (strFileName == string.Empty)
        {
            return false;
        }
        // Clearing only the entry map and the loaded marks here means line maps filled earlier by
        // _RealLoadTableAbstract are kept.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        CLogProcessor.Instance().LOG_INF("TaoHuaFightingGradeTable::Load, Begin Load file '{0}'", strFileName);
        if (false == m_bIsTabFile)
        {
            // Single-file binary: the three maps must be unmarshalled in the same order
            // CreateOctetsFile marshals them.
            if (FileCount == 1)
            {
                COctetsStream stm = new COctetsStream();
                if (false == m_pFileReader.ReadOctetsFile(strFileName, stm))
                {
                    CLogProcessor.Instance().LOG_INF("TaoHuaFightingGradeTable::Load, Load file '{0}' fail",strFileName);
                    return false;
                }
                // A failure partway through leaves the maps partly filled and m_bRealLoad false,
                // so a later getter retries the load.
                try
                {
                    stm.UnMarshal(m_oMapKey2Line);
                    stm.UnMarshal(m_oMapLine2Key);
                    stm.UnMarshal(m_oMapCfg);
                }
                catch (Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split binary: reads the index, then every split file; files already read on
                // demand are skipped by _ReadLoadByFileIndex, so their entries are not added
                // twice.
                if (false == _RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (var it in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (false == _ReadLoadByFileIndex(strFileName, it.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, it.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        // Text path: an empty or unreadable file fails the load without changing m_bRealLoad.
        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("TaoHuaFightingGradeTable::Load, Load file '{0}' fail",strFileName);
            return false;
        }
        TxtTabFile stFile = new TxtTabFile(false);
        if (false == stFile.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // lastKey holds the Level of the entry that the previous row created or continued.
        Int32 lastKey = 0;
        Int32 key;
        String temp;
        TaoHuaFightingGrade val = null;
        for (int row = 0; row < stFile.GetRowCount(); row++)
        {
            stFile.GetUtf16StringWithoutEmpty(row, "Level", string.Empty, out temp);
            stFile.GetInt32(row, "Level", 0, out key);

            // An empty Level in the first row is treated as an empty table and counts as a
            // successful load.
            if (temp == string.Empty && row == 0)
            {
                CLogProcessor.Instance().LOG_INF("TaoHuaFightingGradeTable::Load, Column name 'Level' is empty in Row {0}!", row+3);
                m_bRealLoad = true;
                return true;
            }

            if (temp != string.Empty && lastKey != key || row == 0)
            {
                if (_GetTaoHuaFightingGrade(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, key);
                    return false;
                }
                val = new TaoHuaFightingGrade();
                val.m_nLevel = key;

                String _tmpStr__AddPoint;
                stFile.GetUtf16StringWithoutEmpty(row, "AddPoint", string.Empty, out _tmpStr__AddPoint);
                // AddPoint and PiPeiRate are '|'-separated lists filled into the new entry; a
                // conversion failure aborts the whole load.
                if (!StringUtility.ToArray(_tmpStr__AddPoint, '|', val.m_oAddPoint))
                {
                    CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::Load, Column name 'AddPoint' is error in Row {0}!", row + 3);
                    return false;
                }
                String _tmpStr__PiPeiRate;
                stFile.GetUtf16StringWithoutEmpty(row, "PiPeiRate", string.Empty, out _tmpStr__PiPeiRate);
                if (!StringUtility.ToArray(_tmpStr__PiPeiRate, '|', val.m_oPiPeiRate))
                {
                    CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::Load, Column name 'PiPeiRate' is error in Row {0}!", row + 3);
                    return false;
                }
                // All three maps are written together, so a key in m_oMapCfg always has a line
                // here.
                m_oMapCfg[val.m_nLevel] = val;
                m_oMapKey2Line[val.m_nLevel] = (UInt32)(row + 3);
                m_oMapLine2Key[(UInt32)(row + 3)] = val.m_nLevel;
            }
            else
            {
                key = lastKey;
            }
            // Re-fetching makes lastKey follow either the entry just created or the one being
            // continued.
            val = _GetTaoHuaFightingGrade(key);
            lastKey = val.m_nLevel;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Must run before any getter, since every loader relies on the stored name, reader and
    /// manager; bIsTabFile defaults to the text format.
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
    /// Converts a loaded text table into binary output, so it refuses to run when the source is
    /// already binary, and loads the text first if needed.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (false == m_bIsTabFile)
        {
            return false;
        }

        if (false == m_bRealLoad)
        {
            if (false == RealLoad())
            {
                return false;
            }
        }
        // Writes "<real name>.bytes" holding the key-to-line map, the line-to-key map and the
        // entries, in the order _RealLoad reads them.
        if (FileCount == 1)
        {
            COctetsStream stm = new COctetsStream();
            stm.Marshal(this.m_oMapKey2Line);
            stm.Marshal(this.m_oMapLine2Key);
            stm.Marshal(this.m_oMapCfg);
            
            var filestream = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            filestream.Write(stm.Data(), 0, (int)stm.Size());
            filestream.Flush();
            filestream.Close();
        }
        else
        {
            // basePara is the rounded-up share per file: 10 entries with FileCount 3 gives 10 / 3
            // + 1 = 4, so files 1, 2 and 3 hold 4, 4 and 2 entries.
            TaoHuaFightingGradeTableAbstract stAbstract = new TaoHuaFightingGradeTableAbstract();
            UInt32 basePara = 0;
            if (this.m_oMapCfg.Count % (Int64)FileCount == 0)
            {
                basePara = (UInt32)this.m_oMapCfg.Count / FileCount;
            }
            else
            {
                basePara = (UInt32)this.m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream stm = new COctetsStream();
            ushort fileIndex = 1;
            UInt32 CountOfFileIndex = 0;
            System.IO.FileStream file = null;
            foreach(var it in m_oMapCfg)
            {
                // Each entry is written as key then value, the pair _ReadLoadByFileIndex reads
                // back, and its file number and line go into the index.
                TableAbstractData stData = new TableAbstractData();
                stData.m_dwLine = m_oMapKey2Line[it.Key];
                stData.m_dwIndex = fileIndex;
                ((IOctetsStream)stm).Marshal(it.Key);
                stm.Marshal(it.Value);
                stAbstract.m_oMapKey2TableAbstractData[it.Key] = stData;
              
                CountOfFileIndex++;
                // Updated on every entry, so the count left for each file is its final size.
                stAbstract.m_oMapFileIndex2Count[fileIndex] = CountOfFileIndex;
                if (CountOfFileIndex == basePara)
                {
                    // Output is "<real name><index>.bytes", e.g. "Grade.txt1.bytes", which is the
                    // name _ReadLoadByFileIndex forms from "Grade.txt.bytes".
                    file = new System.IO.FileStream(this.m_strRealFileName + fileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    file.Write(stm.Data(), 0, (int)stm.Size());
                    file.Flush();
                    file.Close();
                    stm.Clear();
                    CountOfFileIndex = 0;
                    fileIndex++;
                }
            }
            // Flushes the last, partly filled file; when the count divides evenly the stream is
            // already empty and no extra file appears.
            if (stm.Size() > 0)
            {
                file = new System.IO.FileStream(this.m_strRealFileName + fileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                file.Write(stm.Data(), 0, (int)stm.Size());
                file.Flush();
                file.Close();
                stm.Clear();
            }

            // Index layout: a compact count and key/TableAbstractData pairs, then a compact count
            // and file-number/entry-count pairs, matching the read order in
            // _RealLoadTableAbstract.
            stm.PushBackCompactUint32((UInt32)stAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var it in stAbstract.m_oMapKey2TableAbstractData)
            {
                ((IOctetsStream)stm).Marshal(it.Key);
                stm.Marshal(it.Value);
            }
            stm.PushBackCompactUint32((UInt32)stAbstract.m_oMapFileIndex2Count.Count);
            foreach (var it in stAbstract.m_oMapFileIndex2Count)
            {
                ((IOctetsStream)stm).Marshal(it.Key);
                ((IOctetsStream)stm).Marshal(it.Value);
            }
            // The index takes the same "<real name>.bytes" path that single-file output uses.
            file = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            file.Write(stm.Data(), 0, (int)stm.Size());
            file.Flush();
            file.Close();           
        }
        return true;
    }

    /// <summary>
    /// Returns cached entries first; otherwise it loads whatever the current mode needs and looks
    /// the key up again, returning null when absent or when loading fails.
    /// </summary>
    public TaoHuaFightingGrade GetTaoHuaFightingGrade(Int32 key)
    {
        TaoHuaFightingGrade val = null;
        if (m_oMapCfg.TryGetValue(key, out val) && val != null)
            return val;

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (false == m_bRealLoad)
            {
                if (false == RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            // Split mode: a key missing from the index returns null without any file read;
            // otherwise only that key's split file is read.
            if (false == _LoadTableAbstract())
            {
                return null;
            }
            TableAbstractData stData = null;
            if (false == m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out stData))
            {
                return null;
            }
            // The read result is not checked here; a failed read simply leaves the key absent, so
            // the lookup below returns null.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)stData.m_dwIndex);
        }
        val = null;
        m_oMapCfg.TryGetValue(key, out val);
        return val;
    }
    // 仅从本地内存获取，如果表格未被load，不会被load
    private TaoHuaFightingGrade _GetTaoHuaFightingGrade(Int32 key)
    {
        TaoHuaFightingGrade val = null;
        if (!m_oMapCfg.TryGetValue(key, out val))
        {
            return null;
        }
        return val;
    }

    /// <summary>
    /// Forces a full load even in split mode and returns the live map itself, so changes made by
    /// callers change the table.
    /// </summary>
    public SortedDictionary<Int32, TaoHuaFightingGrade> GetAllTaoHuaFightingGrade()
    {
        if (false == m_bRealLoad)
        {
            if (false == RealLoad())
            {
                return null;
            }
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// Returns 0 when the key is unknown or loading fails; text lines start at 3, so 0 never names
    /// a real line there.
    /// </summary>
    public UInt32 GetLineByKey(Int32 key)
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (false == m_bRealLoad)
            {
                if (false == RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
            // Split mode needs only the index, because _RealLoadTableAbstract fills both line maps
            // from it.
            if (false == _LoadTableAbstract())
            {
                return 0;
            }
        }
        UInt32 tmpLine = 0;
        if (false == m_oMapKey2Line.TryGetValue(key, out tmpLine))
        {
            return 0;
        }
        return tmpLine;
    }

    public UInt32 GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (false == m_bRealLoad)
            {
                if (false == RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
            if (false == _LoadTableAbstract())
            {
                return 0;
            }
        }
        // Counts keys in the line map, so in split mode no entry file is read to get the count.
        return (UInt32)m_oMapKey2Line.Count;
    }

    public Boolean GetKeyByLine(UInt32 dwLine, out Int32 key)
    {
        key = 0;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (false == m_bRealLoad)
            {
                if (false == RealLoad())
                {
                    return false;
                }
            }
        }
        else
        {
            if (false == _LoadTableAbstract())
            {
                return false;
            }
        }
        if (false == m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds a fresh map ordered by line; each lookup hits the cache after the full load above.
    /// </summary>
    public SortedDictionary<UInt32, TaoHuaFightingGrade> GetAllTableCfgSortByLine()
    {
        if (false == m_bRealLoad)
        {
            if (false == RealLoad())
            {
                return null;
            }
        }

        SortedDictionary<UInt32, TaoHuaFightingGrade> oMapLine2Cfg = new SortedDictionary<UInt32, TaoHuaFightingGrade>();
        foreach (var it in m_oMapLine2Key)
        {
            TaoHuaFightingGrade cfg = GetTaoHuaFightingGrade(it.Value);
            if (cfg != null)
            {
                oMapLine2Cfg.Add(it.Key, cfg);
            }
        }

        return oMapLine2Cfg;
    }

    public Boolean HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    public String GetFileName()
    {
        return m_strFileName;
    }

    public String GetRealFileName()
    {
        return m_strRealFileName;
    }

    bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // File numbers start at 1, so 0 is rejected.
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
                return true;
        }
        UInt32 dwCount = 0;
        // A file number absent from the index reads as count 0 and is marked loaded without
        // touching disk.
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
     
        CLogProcessor.Instance().LOG_INF("TaoHuaFightingGradeTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream stm = new COctetsStream();
        // Inserts the file number after ".txt", turning "Grade.txt.bytes" into "Grade.txt1.bytes";
        // a path without ".txt." is used unchanged.
        String temFile = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (false == m_pFileReader.ReadOctetsFile(temFile, stm))
        {
            CLogProcessor.Instance().LOG_INF("TaoHuaFightingGradeTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                Int32 key = 0;
                TaoHuaFightingGrade obj = new TaoHuaFightingGrade();
                ((IOctetsStream)stm).UnMarshal(ref key);
                stm.UnMarshal(obj);
                // A key already present makes Add throw, which the catch turns into false; entries
                // added before it stay, and the file is not marked loaded.
                m_oMapCfg.Add(key, obj);
            }
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        
        return true;
    }

    /// <summary>
    /// Reads the split-table index; it refuses single-file and text modes, in which no index file
    /// is written.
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

        TaoHuaFightingGradeTableAbstract stAbstract = new TaoHuaFightingGradeTableAbstract();
        CLogProcessor.Instance().LOG_INF("TaoHuaFightingGradeTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream stm = new COctetsStream();
        if (false == m_pFileReader.ReadOctetsFile(strFilePath, stm))
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            UInt32 count = 0;
            stm.PopFrontCompactUint32(ref count);
            for (UInt32 i = 0; i < count; ++i)
            {
                Int32 key = 0;
                TableAbstractData obj = new TableAbstractData();
                ((IOctetsStream)stm).UnMarshal(ref key);
                stm.UnMarshal(obj);
                stAbstract.m_oMapKey2TableAbstractData.Add(key, obj);
            }
            stm.PopFrontCompactUint32(ref count);
            for (UInt32 i = 0; i < count; ++i)
            {
                ushort key = 0;
                UInt32 obj = 0;
                ((IOctetsStream)stm).UnMarshal(ref key);
                ((IOctetsStream)stm).UnMarshal(ref obj);
                stAbstract.m_oMapFileIndex2Count.Add(key, obj);
                // Every listed file starts as unread so _ReadLoadByFileIndex reads each one once.
                stAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("TaoHuaFightingGradeTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        m_oTableAbstract = stAbstract;
        // Fills the line maps from the index so line and count queries work before any entry file
        // is read.
        foreach (var it in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[it.Key] = it.Value.m_dwLine;
            m_oMapLine2Key[it.Value.m_dwLine] = it.Key;
        }
        return true;
    }

    public TaoHuaFightingGradeTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Performs no validation of the loaded entries and always reports success.
    /// </summary>
    public Boolean Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }
}
