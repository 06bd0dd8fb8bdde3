/*
 * Loads the TianTi season configuration table and answers lookups by season ID and by source line.
 * The data can come from a tab-separated text file or from binary octets files. Text input is
 * parsed row by row, and a row without a SeasonID adds reward-drop entries to the season above it.
 * CreateOctetsFile then writes the parsed data as binary. When FileCount is 1 the binary form is
 * one file holding the key-to-line, line-to-key and record maps; otherwise it is an index file
 * plus numbered data files, and each data file is read only when a key stored in it is requested.
 * Every public query loads on demand, first under the given file name and then under a variant
 * with the table manager's suffix inserted before the extension.
 */
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Holds one table's records in m_oMapCfg keyed by season ID, plus key/line maps in both
/// directions, and tracks whether the whole table is in memory.
/// </summary>
public class TianTiSeasonTable
{
    /// <summary>
    /// Index for the split binary form: which numbered data file holds each key and on which source
    /// line it was, how many records each file holds, and which files have been read so far.
    /// </summary>
    public class TianTiSeasonTableAbstract
    {
        //文件是否已读取
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        //各个文件内有多少个记录
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        //表的抽象数据Map
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    
    }
    
    /// <summary>
    /// Supplies m_strTableFileNameSuffix, used to build the fallback file name when the given name
    /// fails to load.
    /// </summary>
    private CTableMgr m_oTableMgr = null;
    /// <summary>
    /// Name passed to Load; m_strRealFileName is the name that actually loaded, stays null until
    /// one does, and is the base CreateOctetsFile builds output names from.
    /// </summary>
    private string m_strFileName = null;
    private string m_strRealFileName = null;
    /// <summary>
    /// Set once the whole table is in memory; after that _RealLoad returns true at once without
    /// reading anything.
    /// </summary>
    private bool m_bRealLoad = false;
    private IFileReader m_pFileReader = null;
    /// <summary>
    /// Selects the text parser; in text mode the split index is never read.
    /// </summary>
    private bool m_bIsTabFile = false;
    /// <summary>
    /// Stays null unless an index file has been parsed completely.
    /// </summary>
    private TianTiSeasonTableAbstract m_oTableAbstract = null;
    
    /// <summary>
    /// Key to source line and its inverse; in split mode both are filled from the index, so line
    /// and count queries work before any data file is read.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, TianTiSeason> m_oMapCfg = new SortedDictionary<uint, TianTiSeason>();
    
    public TianTiSeasonTable()
    {}
    
    /// <summary>
    /// Shared by every instance: 1 selects the single-file binary form, any other value selects the
    /// index plus numbered data files, and when writing it is the number of files the records are
    /// spread over.
    /// </summary>
    public static uint FileCount = 1;
    
    /// <summary>
    /// Returns at once when an index is present and a real name is recorded; otherwise tries the
    /// given name and then the suffixed variant, recording whichever succeeds as m_strRealFileName.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        //直接加载
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        
        //加载服务器合并之前的文件
        string strRemoteFileInfo = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            // A trailing bytes extension counts as part of a double extension, so the suffix goes
            // before both parts: with suffix s, a.txt.bytes becomes a_s.txt.bytes, a.txt becomes
            // a_s.txt, and a name without a dot becomes a_s.
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strRemoteFileInfo = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strRemoteFileInfo = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strRemoteFileInfo))
        {
            m_strRealFileName = strRemoteFileInfo;
            return true;
        }
        
        return false;
    }
        
    /// <summary>
    /// Full load with the same two-name fallback as _LoadTableAbstract, recording the name that
    /// worked.
    /// </summary>
    public bool RealLoad()
    {
        //直接加载
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        
        //加载服务器合并之前的文件
        string strRemoteFileInfo = "";
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strRemoteFileInfo = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strRemoteFileInfo = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strRemoteFileInfo))
        {
            m_strRealFileName = strRemoteFileInfo;
            return true;
        }
        
        return false;
    }
    
    /// <summary>
    /// Fills the record map from one named file; because it returns true whenever m_bRealLoad is
    /// already set, a second call never reads again.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            //已经存数据，直接返回
            return true;
        }
        
        if (strFileName == string.Empty)
        {
            return false;
        }
        
        // Clearing the records and the per-file read flags drops records fetched earlier by
        // single-key lookups, so the full load below does not meet their keys a second time.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }
        
        CLogProcessor.Instance().LOG_INF("TianTiSeasonTable::Load, Begin Load file '{0}'", strFileName);
        
        if (!m_bIsTabFile)
        {
            // Single-file binary: the three maps must be read in the same order CreateOctetsFile
            // writes them.
            if (FileCount == 1)
            {
                COctetsStream octets = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, octets))
                {
                    CLogProcessor.Instance().LOG_INF("TianTiSeasonTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                
                try
                {
                	octets.UnMarshal(m_oMapKey2Line);
                    octets.UnMarshal(m_oMapLine2Key);
                    octets.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception ex)
                {
                    CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split binary: read the index, then every numbered data file it lists, all of
                // which count as unread after the clearing above.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                
                //读取各个文件
                foreach(KeyValuePair<ushort, uint> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, kvp.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvp.Key);
                        return false;
                    }
                }
            }
            
            m_bRealLoad = true;
            return true;
        }
        
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("TianTiSeasonTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        
        // 读取tab文件
        TxtTabFile tab = new TxtTabFile(false);
        
        if (!tab.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        
        // Season ID of the record that continuation rows attach to.
        uint dwCurSeasonID = 0;
        // 遍历每一行
        for (int row = 0; row < tab.GetRowCount(); row++)
        {
            string strvalue = " ";
            // The string read decides whether the row starts a record; the numeric read only
            // supplies the key.
            tab.GetUtf16StringWithoutEmpty(row, "SeasonID", string.Empty, out strvalue);
    
            uint dwKey = 0;
            tab.GetUInt32(row, "SeasonID", 0, out dwKey);
    
            // A blank SeasonID in the first data row is taken as an empty table and counts as a
            // successful load.
            if (strvalue == string.Empty && row == 0)
            {
               CLogProcessor.Instance().LOG_INF("TianTiSeasonTable::Load, Column name 'SeasonID' is empty in Row {0}!", row+3);
                m_bRealLoad = true;
                return true;
            }
            
            TianTiSeason cfg = null;
            // A row starts a new record when its SeasonID is filled and differs from the current
            // season, or when it is the first row; a blank or repeated SeasonID continues the
            // current season. For example, rows with IDs 5, blank, 5, 6 build season 5 from three
            // rows and season 6 from one.
            if ((strvalue != string.Empty && dwCurSeasonID != dwKey) || row == 0)
            {
                //一行的开始，新建一个记录
                if (_GetTianTiSeason(dwKey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, dwKey);
                    return false;
                }
                
                cfg = new TianTiSeason();
                
                cfg.m_dwSeasonID = dwKey;
                tab.GetUtf16String(row, "SeasonName", string.Empty, out cfg.m_strSeasonName);
                
                tab.GetUInt32(row, "StartMonth", 0, out cfg.m_dwStartMonth);
                
                tab.GetUInt32(row, "StartDay", 0, out cfg.m_dwStartDay);
                
                tab.GetUInt32(row, "EndMonth", 0, out cfg.m_dwEndMonth);
                
                tab.GetUInt32(row, "EndDay", 0, out cfg.m_dwEndDay);
                
                m_oMapCfg[cfg.m_dwSeasonID] = cfg;
                // Lines are stored as row + 3, the same number the log messages use, so a line
                // from a text file is never 0 and GetLineByKey can use 0 for not found.
                m_oMapKey2Line[cfg.m_dwSeasonID] = (uint)(row + 3);
                m_oMapLine2Key[(uint)(row + 3)] = cfg.m_dwSeasonID;
            }
            else
            {
                //同一行Key不存在，取上一行的Key
                dwKey = dwCurSeasonID;
            }
            
            // Every row, new or continuation, then adds at most one pair to each reward-drop map
            // of the current season.
            cfg = _GetTianTiSeason(dwKey);
            bool bInValid = false;
            
            string strFirst;
            tab.GetUtf16StringWithoutEmpty(row, "MapLocalServerSeasonRewardDropID.first", string.Empty, out strFirst);
            // A pair is added only when its .first cell is not blank; a first ID repeated within
            // one season overwrites the earlier second value.
            bInValid = (strFirst != string.Empty);
            if (bInValid)
            {
                uint dwFirstDropID = 0;
                tab.GetUInt32(row, "MapLocalServerSeasonRewardDropID.first", 0, out dwFirstDropID);
                uint dwSecondDropID = 0;
                tab.GetUInt32(row, "MapLocalServerSeasonRewardDropID.second", 0, out dwSecondDropID);
                cfg.m_oMapLocalServerSeasonRewardDropID[dwFirstDropID] = dwSecondDropID;
            }
            
            string strAllServerFirst;
            tab.GetUtf16StringWithoutEmpty(row, "MapAllServerSeasonRewardDropID.first", string.Empty, out strAllServerFirst);
            bInValid = (strAllServerFirst != string.Empty);
            if (bInValid)
            {
                uint dwFirstDropID = 0;
                tab.GetUInt32(row, "MapAllServerSeasonRewardDropID.first", 0, out dwFirstDropID);
                uint dwSecondDropID = 0;
                tab.GetUInt32(row, "MapAllServerSeasonRewardDropID.second", 0, out dwSecondDropID);
                cfg.m_oMapAllServerSeasonRewardDropID[dwFirstDropID] = dwSecondDropID;
            }

            // Remembered for the next row's continuation check.
            dwCurSeasonID = cfg.m_dwSeasonID;
        }

        m_bRealLoad = true;
        
        return true;
    }
    
    /// <summary>
    /// Only records the source and mode; unless bRealLoad is set nothing is read here and the first
    /// query loads lazily, so a true result does not show that the file exists.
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
    /// Converts a loaded text table to binary and returns false for binary sources. Output names
    /// are built from m_strRealFileName, so a table loaded under the suffixed name writes suffixed
    /// files.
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
            COctetsStream octets = new COctetsStream();
            octets.Marshal(m_oMapKey2Line);
            octets.Marshal(m_oMapLine2Key);
            octets.Marshal(m_oMapCfg);
            
            // Written to the real name plus .bytes, e.g. a.txt gives a.txt.bytes.
            System.IO.FileStream outFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            outFileStream.Write(octets.Data(), 0, (int)octets.Size());
            outFileStream.Flush();
            outFileStream.Close();
        }
        else
        {
            TianTiSeasonTableAbstract tableAbstract = new TianTiSeasonTableAbstract();
            uint dwCountPerFile = 0;
            // Records per file is the count divided by FileCount, rounded up: 10 records and
            // FileCount 3 give 4 per file, so files 1 and 2 hold 4 and file 3 holds 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }
            
            COctetsStream octets = new COctetsStream();
            
            // Data files are numbered from 1, which is why _ReadLoadByFileIndex rejects index 0.
            ushort wFileIndex = 1;
            uint dwCountPerFileIndex = 0;
            System.IO.FileStream outFileStream = null;
            foreach (KeyValuePair<uint, TianTiSeason> kvp in m_oMapCfg)
            {
                TableAbstractData abData = new TableAbstractData();
                abData.m_dwLine = m_oMapKey2Line[kvp.Key];
                abData.m_dwIndex = wFileIndex;
                // A data file is a bare run of key and record pairs; how many pairs it holds is
                // stored only in the index, which the reader needs before it can parse the file.
                octets.Marshal(kvp.Key);
                octets.Marshal(kvp.Value);
                tableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = abData;
                
                dwCountPerFileIndex += 1;
                tableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCountPerFileIndex;
                
                if (dwCountPerFileIndex == dwCountPerFile)
                {
                    // The file index goes before .bytes, e.g. a.txt becomes a.txt1.bytes, which
                    // matches the .txt. replacement in _ReadLoadByFileIndex.
                    outFileStream = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    outFileStream.Write(octets.Data(), 0, (int)octets.Size());
                    outFileStream.Flush();
                    outFileStream.Close();
                    
                    octets.Clear();
                    
                    dwCountPerFileIndex = 0;
                    wFileIndex += 1;
                }
            }
            
            // Writes the last, partial file; when the count divides evenly the loop has already
            // flushed everything, so no file and no index entry exist for the next index.
            if (octets.Size() > 0)
            {
                outFileStream = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                outFileStream.Write(octets.Data(), 0, (int)octets.Size());
                outFileStream.Flush();
                outFileStream.Close();
                
                octets.Clear();
            }
            
            // The emptied buffer is reused for the index: a compact count and key/abstract pairs,
            // then a compact count and file-index/count pairs, the order _RealLoadTableAbstract
            // reads back.
            octets.PushBackCompactUint32((uint)tableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<uint, TableAbstractData> kvp in tableAbstract.m_oMapKey2TableAbstractData)
            {
                octets.Marshal(kvp.Key);
                octets.Marshal(kvp.Value);
            }
            
            octets.PushBackCompactUint32((uint)tableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> kvp in tableAbstract.m_oMapFileIndex2Count)
            {
                octets.Marshal(kvp.Key);
                octets.Marshal(kvp.Value);
            }
            
            // The index takes the plain real name plus .bytes, e.g. a.txt.bytes next to
            // a.txt1.bytes and a.txt2.bytes.
            outFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            outFileStream.Write(octets.Data(), 0, (int)octets.Size());
            outFileStream.Flush();
            outFileStream.Close();
        }
        return true;
    }
    
    /// <summary>
    /// Returns a record already in memory first; on a miss it either loads the whole table or, in
    /// split binary mode, loads the index and then only the data file holding this key. Returns
    /// null when the key is absent or loading fails.
    /// </summary>
    public TianTiSeason GetTianTiSeason(uint key)
    {
        TianTiSeason cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg))
        {
            if (cfg != null)
            {
                return cfg;
            }
        }
        
        // Text sources and single-file binaries have no index, so a miss there means a full load.
        if ( FileCount == 1 || m_bIsTabFile )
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
            //只读取扩展名+索引文件的信息
            if (!_LoadTableAbstract())
            {
                return null;
            }
            
            //读取数据索引的记录
            TableAbstractData abData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out abData))
            {
                return null;
            }
            
            //读取对应索引的文件
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)abData.m_dwIndex);
        }
        
        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);
        return cfg;
    }
    
    /// <summary>
    /// Memory-only lookup that never loads; the text parser relies on this so it does not start a
    /// load inside a load.
    /// </summary>
    private TianTiSeason _GetTianTiSeason(uint key)
    {
        TianTiSeason cfg = null;
        if (!m_oMapCfg.TryGetValue(key, out cfg))
        {
            return null;
        }
        return cfg;
    }
    
    /// <summary>
    /// Forces a full load in every mode and returns the internal map itself, so changes made by
    /// callers affect the table.
    /// </summary>
    public SortedDictionary<uint, TianTiSeason> GetAllTianTiSeason()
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
    /// In split mode only the index is needed, since it already filled the key/line maps. Returns 0
    /// when the key is unknown or loading fails.
    /// </summary>
    public uint GetLineByKey(uint key)
    {
        if ( FileCount == 1 || m_bIsTabFile )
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
    /// Counts keys in the key-to-line map, which in split mode comes from the index without reading
    /// any data file.
    /// </summary>
    public uint GetCount()
    {
        if ( FileCount == 1 || m_bIsTabFile )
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
        
        return (uint)(m_oMapKey2Line.Count);
    }
    
    /// <summary>
    /// When false is returned the out key is 0.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0;
        if ( FileCount == 1 || m_bIsTabFile )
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
    /// Builds a new map keyed by source line, so iteration follows file order rather than season
    /// ID; keys whose record cannot be fetched are left out.
    /// </summary>
    public SortedDictionary<uint, TianTiSeason> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        
        SortedDictionary<uint, TianTiSeason> oMapCfg = new SortedDictionary<uint, TianTiSeason>();
        foreach (KeyValuePair<uint, uint> pair in m_oMapLine2Key)
        {
            TianTiSeason cfg = GetTianTiSeason(pair.Value);
            if (cfg != null)
            {
                oMapCfg.Add(pair.Key, cfg);
            }
        }
        return oMapCfg;
    }
    
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }
    
    public string GetFileName()
    {
        return m_strFileName;
    }
    
    /// <summary>
    /// Null until some load succeeds.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }
    
    /// <summary>
    /// Reads one numbered data file into the record map; the index must be loaded first because it
    /// gives the number of pairs to read.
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
        // A file already read is skipped, which keeps the Add below from meeting its keys again.
        if ( m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded )
        {
            return true;
        }
        
        uint dwCount = 0;
        
        // An index with no entry in the count map also gives 0, and is marked read without
        // touching disk.
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            //刚好整除时，空文件，比如说文件个数5，导致文件6为空的情况
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        
        CLogProcessor.Instance().LOG_INF("TianTiSeasonTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        
        COctetsStream octets = new COctetsStream();
        // With path a.txt.bytes and index 2 the data file is a.txt2.bytes; a path without .txt. is
        // left unchanged by Replace.
        string strFilePathEx = strFilePath.Replace(".txt.", ".txt"+wFileIndex.ToString()+".");
        if (!m_pFileReader.ReadOctetsFile(strFilePathEx, octets))
        {
            CLogProcessor.Instance().LOG_INF("TianTiSeasonTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        
        try
        {
            for (uint i = 0; i < dwCount; ++i)
            {
                uint dwKey = 0;
                TianTiSeason cfg = new TianTiSeason();
                octets.UnMarshal(ref dwKey);
                octets.UnMarshal(cfg);
                // Add throws on a key already present, and the catch turns that into a failed
                // load.
                m_oMapCfg.Add(dwKey, cfg);
            }
        }
        catch (System.Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        
        // Marked read only after every pair is parsed, so a file that failed is tried again on the
        // next lookup.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        
        return true;
    }
    
    /// <summary>
    /// Reads the split index once and keeps it; in single-file or text mode there is no index, so
    /// it returns false.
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
        
        TianTiSeasonTableAbstract tableAbstract = new TianTiSeasonTableAbstract();
        
        CLogProcessor.Instance().LOG_INF("TianTiSeasonTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        
        COctetsStream octets = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, octets))
        {
            CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        
        try
        {
            uint dwCount = 0;
            
            octets.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                uint dwKey = 0;
                TableAbstractData abData = new TableAbstractData();
                octets.UnMarshal(ref dwKey);
                octets.UnMarshal(abData);
                tableAbstract.m_oMapKey2TableAbstractData.Add(dwKey, abData);
            }
            
            octets.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort wFileIndex = 0;
                uint dwInfoCount = 0;
                octets.UnMarshal(ref wFileIndex);
                octets.UnMarshal(ref dwInfoCount);
                tableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwInfoCount);
                tableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception ex)
        {
            CLogProcessor.Instance().LOG_CRI("TianTiSeasonTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        
        // Assigned only after the whole index parses, so a failed read leaves no half-filled index
        // behind.
        m_oTableAbstract = tableAbstract;
        
        // Copies each key's line into the key/line maps, so line and count queries need no data
        // file.
        foreach (KeyValuePair<uint, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }
        
        return true;
    }
    
    public TianTiSeasonTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    
    /// <summary>
    /// No validation is done; it always reports success.
    /// </summary>
    public bool Check()
    {
        return true;
    }
    
    public void InitUserData()
    {
        return;
    }
}
