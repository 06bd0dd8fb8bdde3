/*
 * Loads a table of skill group configurations keyed by a ushort group ID, either by parsing a
 * tab-separated text file or by unmarshalling binary files, and answers lookups by key or by
 * source line. Load records the reader and file name and may load at once; otherwise each getter
 * loads on first use. All loading fills three shared maps: key to line, line to key, and key to
 * config. When the static FileCount is above 1 and the input is binary, an index file is read
 * first and config chunk files are read per file index on demand. CreateOctetsFile writes these
 * binary forms from a loaded text table, and every load tries the given name before a name
 * carrying the table manager's suffix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

/// <summary>
/// 读/写SkillGroupTable表
/// </summary>
public class SkillGroupTable
{
    /// <summary>
    /// Table manager whose m_strTableFileNameSuffix builds the fallback file name.
    /// </summary>
    CTableMgr m_oTableMgr;
    
    /// <summary>
    /// Name passed to Load; m_strRealFileName holds whichever name (this one or the suffixed one)
    /// actually loaded, and is the base name for files written by CreateOctetsFile.
    /// </summary>
    private string m_strFileName;
    private string m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; after that _RealLoad returns true at once without reading
    /// again.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// Key-to-line and line-to-key are kept as inverse pairs; in split binary mode they are filled
    /// from the index file before any config is read.
    /// </summary>
    private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
    private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
    /// <summary>
    /// Loaded configs by group ID; in split binary mode it fills one chunk at a time.
    /// </summary>
    private SortedDictionary<ushort, SkillGroupConf> m_oMapCfg = new SortedDictionary<ushort, SkillGroupConf>();
    /// <summary>
    /// True when the source is tab-separated text, false when it is binary.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    private SkillGroupTableAbstract m_oTableAbstract;
    
    /// <summary>
    /// Static, so shared by every instance; 1 means one binary file, above 1 means the data is
    /// split into that many chunk files plus an index file.
    /// </summary>
    public static uint FileCount = 1;
    
    /// <summary>
    /// In-memory form of the index file used in split binary mode.
    /// </summary>
    public class SkillGroupTableAbstract
    {
        /// <summary>
        /// Per chunk index, whether that chunk's configs are already in m_oMapCfg.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        /// <summary>
        /// Per chunk index, how many key/config pairs the chunk holds, which is how many
        /// _ReadLoadByFileIndex unmarshals.
        /// </summary>
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        /// <summary>
        /// Per key, its source line and the index of the chunk holding it.
        /// </summary>
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }
    
    /// <summary>
    /// Loads the index file once, trying the plain name and then the suffixed one; it can only
    /// succeed when FileCount is above 1 and the input is binary, since _RealLoadTableAbstract
    /// refuses every other mode.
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
        
        string strFileName = string.Empty;
        // The suffixed name puts "_" and the suffix before the extension, stepping past a trailing
        // ".bytes" to the extension before it. With suffix "en": "skill.txt.bytes" gives
        // "skill_en.txt.bytes", "skill.txt" gives "skill_en.txt", and "skill" with no dot gives
        // "skill_en".
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                {
                    nIndex = nIndex2;
                }
            }
            
            strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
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
    /// Full load with the same name fallback as _LoadTableAbstract; on success m_strRealFileName
    /// records which name worked.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        
        string strFileName = string.Empty;
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nIndex2 = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nIndex2 >= 0)
                {
                    nIndex = nIndex2;
                }
            }
            
            strFileName = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndex);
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
    /// Parses one named file into the maps. Single binary file: unmarshals the three maps in the
    /// order CreateOctetsFile marshals them. Split binary: loads the index, then every chunk. Text:
    /// parses rows and merges consecutive rows of one group.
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

        // Configs are cleared and every chunk is marked unloaded, so chunks loaded on demand
        // earlier are read again rather than skipped.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            // The keys are copied to a list first because assigning through the indexer while
            // enumerating the same SortedDictionary would invalidate the enumerator.
            foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }

        CLogProcessor.Instance().LOG_INF("SkillGroupTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream oOctetsFile = new COctetsStream();
            
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctetsFile))
                {
                    CLogProcessor.Instance().LOG_INF("SkillGroupTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
            
                try
                {
                    oOctetsFile.UnMarshal(m_oMapKey2Line);
                    oOctetsFile.UnMarshal(m_oMapLine2Key);
                    oOctetsFile.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("SkillGroupTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Returns true without reading when m_oTableAbstract is already set.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
            
                // The first chunk that fails to load aborts the whole load, leaving m_bRealLoad
                // false.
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
        
        string strTextFile = m_pFileReader.ReadFile(strFileName);
        if (strTextFile == null || strTextFile.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("SkillGroupTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        
        TxtTabFile pTableFile = new TxtTabFile(false);
        if (!pTableFile.LoadContent(strTextFile))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Group ID of the previous row, so that rows continuing the same group can be merged into
        // it.
        System.UInt16 wLastGroupID = 0;
        for (int j = 0; j < pTableFile.GetRowCount(); j++)
        {
            string stringTempValue;
            //需要检查的列
            
            //'组id'
            pTableFile.GetUtf16StringWithoutEmpty(j, "GroupID", string.Empty, out stringTempValue);
            
            System.UInt16 keyValue = new System.UInt16();
            pTableFile.GetUInt16(j, "GroupID", 0, out keyValue);
            // An empty GroupID cell in the first row means an empty table, which still counts as
            // loaded.
            if (stringTempValue == string.Empty && j == 0)
            {
            	CLogProcessor.Instance().LOG_INF("SkillGroupTable::Load, Column name 'GroupID' is empty in Row {0}!", j+3);
                m_bRealLoad = true;
                return true;
            }

            SkillGroupConf pOneConfig = null;
            // && binds tighter than ||, so row 0 always opens a new group, and a later row opens
            // one only when its GroupID cell is non-empty and differs from the previous row's.
            // Example: GroupID cells 5, empty, 5, 7 create groups 5 and 7; the second and third
            // rows belong to group 5 and their other columns are not read.
            if (stringTempValue != string.Empty && wLastGroupID != keyValue || j == 0)
            {
                // A group ID that reappears after a different group fails the whole load.
                if (_GetSkillGroupConf(keyValue) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("SkillGroupTable::Load, Error in line {0}, Key '{1}' already exists!", j+3, keyValue);
                    return false;
                }

                pOneConfig = new SkillGroupConf();
                
                //'组id'
                pOneConfig.m_wGroupID = keyValue;
            
                //'技能ids'
                pTableFile.GetUtf16StringWithoutEmpty(j, "SkillIDs", string.Empty, out stringTempValue);
                
                // SkillIDs, BuffIDs and StrengthenID are '|'-separated lists filled into the
                // config's collections; any parse failure stops the load.
                if (StringUtility.ToArray(stringTempValue, '|', pOneConfig.m_oSkillIDs) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("SkillGroupTable::Load, Column name 'SkillIDs' is error in Row {0}!", j+3);
                    return false;
                }
            
                //'技能连接的BUFF组'
                pTableFile.GetUtf16StringWithoutEmpty(j, "BuffIDs", string.Empty, out stringTempValue);
                
                if (StringUtility.ToArray(stringTempValue, '|', pOneConfig.m_oBuffIDs) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("SkillGroupTable::Load, Column name 'BuffIDs' is error in Row {0}!", j+3);
                    return false;
                }
            
                //'技能是否是buff'
                pTableFile.GetBoolean(j, "IsBuff", false, out pOneConfig.m_bIsBuff);
            
                //'显示技能'
                pTableFile.GetUInt16(j, "ShowID", 0, out pOneConfig.m_wShowID);
            
                //'强化技能ID集合'
                pTableFile.GetUtf16StringWithoutEmpty(j, "StrengthenID", string.Empty, out stringTempValue);
                
                if (StringUtility.ToArray(stringTempValue, '|', pOneConfig.m_oStrengthenID) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("SkillGroupTable::Load, Column name 'StrengthenID' is error in Row {0}!", j+3);
                    return false;
                }
            
                
                m_oMapCfg[pOneConfig.m_wGroupID] = pOneConfig;
                m_oMapKey2Line[pOneConfig.m_wGroupID] = (uint)(j+3);
                m_oMapLine2Key[(uint)(j+3)] = pOneConfig.m_wGroupID;
            }
            else
            {
            	// Continuation row: it is attributed to the previous row's group.
            	keyValue = wLastGroupID;
            }
            pOneConfig = _GetSkillGroupConf(keyValue);
          
          
            wLastGroupID = pOneConfig.m_wGroupID;
        }
        
        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the manager, reader, name and mode; with bRealLoad false nothing is read here, and
    /// the first getter starts the load. The other members rely on these fields, so this must be
    /// called first.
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
    /// Writes the binary form of a loaded text table and returns false for a binary source. With
    /// FileCount 1 it writes one file with the three maps; otherwise it writes chunk files plus an
    /// index file.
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
            COctetsStream oOctetsFile = new COctetsStream();
            oOctetsFile.Marshal(m_oMapKey2Line);
            oOctetsFile.Marshal(m_oMapLine2Key);
            oOctetsFile.Marshal(m_oMapCfg);
        
            // Example: a real name of "skill.txt" produces "skill.txt.bytes".
            FileStream pFile = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            pFile.Write(oOctetsFile.Data(), 0, (int)(oOctetsFile.Size()));
            pFile.Flush();
            pFile.Close();
        }
        else
        {
            SkillGroupTableAbstract oTableAbstract = new SkillGroupTableAbstract();
            uint nPerFileCount = 0;
            // Ceiling division: 10 configs and FileCount 3 give 10 % 3 = 1, so 10 / 3 + 1 = 4 per
            // file; files 1 and 2 hold 4 each, and the last 2 are written to file 3 after the
            // loop.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                nPerFileCount = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                nPerFileCount = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oOctetsFile = new COctetsStream();

            // Chunk indices start at 1; _ReadLoadByFileIndex rejects index 0.
            ushort wFileIndex = 1;
            uint nCountPerFile = 0;
            foreach(KeyValuePair<ushort, SkillGroupConf> kvp in m_oMapCfg)
            {
                TableAbstractData pTableAbstractData = new TableAbstractData();
                pTableAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
                pTableAbstractData.m_dwIndex = wFileIndex;
                
                oOctetsFile.Marshal(kvp.Key);
                oOctetsFile.Marshal(kvp.Value);
                
                oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = pTableAbstractData;
                
                nCountPerFile++;
                // Rewritten on each pass, so it ends with each chunk's final count.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = nCountPerFile;
            
                if (nCountPerFile == nPerFileCount)
                {
                    // A chunk is named with the real name plus its index plus ".bytes", for
                    // example "skill.txt1.bytes".
                    FileStream pFile = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    pFile.Write(oOctetsFile.Data(), 0, (int)(oOctetsFile.Size()));
                    pFile.Flush();
                    pFile.Close();
                    // Cleared so the next chunk starts with an empty stream.
                    oOctetsFile.Clear();

                    nCountPerFile = 0;
                    wFileIndex++;
                }
            }
            
            // Writes the last, partly filled chunk, if any.
            if (oOctetsFile.Size() > 0)
            {
                FileStream pFile = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                pFile.Write(oOctetsFile.Data(), 0, (int)(oOctetsFile.Size()));
                pFile.Flush();
                pFile.Close();
                oOctetsFile.Clear();
            }
            
            // Index layout: a compact count and key/abstract pairs, then a compact count and
            // index/count pairs, the same order _RealLoadTableAbstract reads them.
            oOctetsFile.PushBackCompactUint32(((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count));
            foreach(KeyValuePair<ushort, TableAbstractData> kvp in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOctetsFile.Marshal(kvp.Key);
                oOctetsFile.Marshal(kvp.Value);
            }
            
            oOctetsFile.PushBackCompactUint32(((uint)oTableAbstract.m_oMapFileIndex2Count.Count));
            foreach(KeyValuePair<ushort, uint> kvp in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOctetsFile.Marshal(kvp.Key);
                oOctetsFile.Marshal(kvp.Value);
            }
            
            FileStream pFile2 = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            pFile2.Write(oOctetsFile.Data(), 0, (int)(oOctetsFile.Size()));
            pFile2.Flush();
            pFile2.Close();
        }
      
        return true;
    }

    /// <summary>
    /// 查找数据
    /// </summary>
    /// <returns>返回值 != null则找到数据</returns>
    public SkillGroupConf GetSkillGroupConf(System.UInt16 key)
    {
        SkillGroupConf pRet = null;
        if (m_oMapCfg.TryGetValue(key, out pRet) && pRet != null)
        {
            return pRet;
        }
      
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
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractData pTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pTableAbstractData))
            {
                return null;
            }
            // The chunk read's result is not checked here; the lookup below returns null if the
            // config did not arrive.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)(pTableAbstractData.m_dwIndex));
        }
        pRet = null;
        m_oMapCfg.TryGetValue(key, out pRet);
        return pRet;
    }
    
    /// <summary>
    /// 查找数据
    /// </summary>
    /// <returns>返回值 != null则找到数据</returns>
    private SkillGroupConf _GetSkillGroupConf(System.UInt16 key)
    {
        SkillGroupConf pRet = null;
        if (!m_oMapCfg.TryGetValue(key, out pRet))
        {
            return null;
        }
        return pRet;
    }
    
    /// <summary>
    /// Returns the internal dictionary itself, not a copy, so caller changes affect the table; in
    /// split mode it forces every chunk to load.
    /// </summary>
    public SortedDictionary<ushort, SkillGroupConf> GetAllSkillGroupConf()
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
    /// In split binary mode the index file alone fills the key/line maps, so no chunk is read;
    /// returns 0 when the key is unknown or loading fails.
    /// </summary>
    public uint GetLineByKey(System.UInt16 key)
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
      
        uint nLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out nLine))
        {
            return 0;
        }
        return nLine;
    }
    
    /// <summary>
    /// Counts the key/line map, so in split binary mode it gives the total entry count from the
    /// index without reading chunks.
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
    /// 查找数据
    /// </summary>
    /// <returns>返回值 != false则找到数据</returns>
    public bool GetKeyByLine(uint dwLine, out System.UInt16 key)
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
    /// After a full load, builds a new map from each line, in ascending order, to its config,
    /// leaving out any key whose lookup returns null.
    /// </summary>
    public SortedDictionary<uint, SkillGroupConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad()) 
            {
                return null;
            }
        }
        
        SortedDictionary<uint, SkillGroupConf> oMap = new SortedDictionary<uint, SkillGroupConf>();
        foreach(KeyValuePair<uint, ushort> kvp in m_oMapLine2Key)
        {
            SkillGroupConf pTableCfg = GetSkillGroupConf(kvp.Value);
            if (pTableCfg != null)
            {
                oMap.Add(kvp.Key, pTableCfg);
            }
        }
        return oMap;
    }

    /// <summary>
    /// 文件是否已经已经读取
    /// </summary>
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }
    /// <summary>
    /// 文件路径名
    /// </summary>
    public string GetFileName()
    {
        return m_strFileName;
    }
    /// <summary>
    /// 实际读取的文件路径名
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }
    
    public SkillGroupTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    
    /// <summary>
    /// Reads a chunk's configs into m_oMapCfg once; later calls for the same index return true
    /// without reading.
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
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }

        uint dwCount = 0;
        // An index missing from the abstract leaves dwCount 0, and such a chunk is marked loaded
        // without reading a file.
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("SkillGroupTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
              
        COctetsStream oOctetsFile = new COctetsStream();
        // The chunk path replaces ".txt." with ".txt" plus the index plus "."; for
        // "skill.txt.bytes" and index 2 this gives "skill.txt2.bytes". A path without ".txt." is
        // left unchanged.
        string strFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFileName, oOctetsFile))
        {
            CLogProcessor.Instance().LOG_INF("SkillGroupTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
    
        try
        {
            for (uint nCount = 0; nCount < dwCount; ++nCount)
            {
                ushort key = 0;
                SkillGroupConf pOneConfig = new SkillGroupConf();

                oOctetsFile.UnMarshal(ref key);
                oOctetsFile.UnMarshal(pOneConfig);

                // Add throws on a key already present; the catch reports this as an unmarshal
                // error and returns false, leaving the chunk marked unloaded.
                m_oMapCfg.Add(key, pOneConfig);                
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SkillGroupTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // Marked only after every entry has been read.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }
    
    /// <summary>
    /// Reads the index file into a new object, assigned only after the whole file parses, so a
    /// failure leaves m_oTableAbstract null and a later call can retry.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
        // Only split binary mode has an index file.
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
        
        SkillGroupTableAbstract oTableAbstract = new SkillGroupTableAbstract();
        CLogProcessor.Instance().LOG_INF("SkillGroupTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
              
        COctetsStream oOctetsFile = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctetsFile))
        {
            CLogProcessor.Instance().LOG_CRI("SkillGroupTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
    
        try
        {
            uint nCount = 0;
            oOctetsFile.PopFrontCompactUint32(ref nCount);
            for (uint i = 0; i < nCount; ++i)
            {
                ushort key = 0;
                TableAbstractData pOne = new TableAbstractData();

                oOctetsFile.UnMarshal(ref key);
                oOctetsFile.UnMarshal(pOne);
                
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, pOne);
            }
            
            oOctetsFile.PopFrontCompactUint32(ref nCount);
            for (uint i = 0; i < nCount; ++i)
            {
                ushort key = 0;
                uint dwCount = 0;

                oOctetsFile.UnMarshal(ref key);
                oOctetsFile.UnMarshal(ref dwCount);
                
                oTableAbstract.m_oMapFileIndex2Count.Add(key, dwCount);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("SkillGroupTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = oTableAbstract;
        
        // Fills the key/line maps from the index so line queries work before any chunk is loaded.
        foreach(KeyValuePair<ushort, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }

        return true;
    }
    /// <summary>
    /// 检查完整性
    /// </summary>
    public bool Check()
    {
        return true;
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitUserData()
    {
    }
}
