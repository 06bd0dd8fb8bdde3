/*
 * Loads KaiFengAttrTypeCfg records keyed by RoleID from either a tab-separated text table or
 * binary octets files, and can convert a loaded text table into those binary files. Load only
 * records the manager, reader, name and format; the getters trigger the real load on first use,
 * and RealLoad retries with a manager suffix inserted into the name when the plain name fails.
 * With the static FileCount at 1 the binary form is a single file. Above 1, an abstract file holds
 * each key's line and part index plus per-part entry counts, and parts are read lazily as their
 * keys are requested. Three maps are shared by every path: config by key, key to source line, and
 * line to key; the line maps are filled from the abstract before any part is read.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class KaiFengAttrTypeTable
{
    public KaiFengAttrTypeTable()
    {
    }

    /// <summary>
    /// Shared by every table instance. At n above 1 the entries are split into parts of ceil(count
    /// / n) each, so there are at most n parts, plus an abstract file.
    /// </summary>
    public static uint FileCount = 1;

    /// <summary>
    /// Loads only the abstract, trying the configured name first and then the suffixed name built
    /// as in RealLoad, and records whichever succeeded as the real file name. Returns false in
    /// single-file or tab mode, because _RealLoadTableAbstract refuses those modes.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && m_strRealFileName != null) return true;
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = string.Empty;
        int pos = m_strFileName.LastIndexOf('.');
        if(pos >= 0)
        {
            if(m_strFileName.Substring(pos+1) == "bytes")
            {
                int pos_tmp = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos_tmp >= 0)
                {
                    pos = pos_tmp;
                }
            }
            
            // Inserts "_" plus the manager's suffix before the extension, treating a trailing
            // ".bytes" as part of a double extension: "a.txt.bytes" splits at the earlier dot and
            // becomes "a_<suffix>.txt.bytes", "a.txt" becomes "a_<suffix>.txt", and a name with no
            // dot just gets "_<suffix>" appended.
            strFilePath = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix +m_strFileName.Substring(pos);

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

        return false;
    }


    /// <summary>
    /// Full load. Tries the configured name, then the suffixed variant, and on success remembers
    /// which one worked in m_strRealFileName, the base name CreateOctetsFile later writes to.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = string.Empty;
        int pos = m_strFileName.LastIndexOf('.');
        if(pos >= 0)
        {
            if(m_strFileName.Substring(pos+1) == "bytes")
            {
                int pos_tmp = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (pos_tmp >= 0)
                {
                    pos = pos_tmp;
                }
            }
            
            strFilePath = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix +m_strFileName.Substring(pos);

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

        return false;
    }

    /// <summary>
    /// Loads the whole table from one path and does nothing once m_bRealLoad is set. Any failure
    /// returns false without setting the flag, so a later getter tries again, but entries read
    /// before the failure stay in the maps.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad) return true;
        if (strFileName == string.Empty) return false;

        // Only the config map is cleared, and any part flags are reset to match. The line maps keep
        // whatever is already in them, such as entries from the abstract.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            // The keys are snapshotted into a list because assigning through the indexer while
            // enumerating the live key collection would invalidate the enumerator.
            foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
        }

        CLogProcessor.Instance().LOG_INF("KaiFengAttrTypeTable::Load, Begin Load file '{0}'", strFileName);
        // Binary mode. With FileCount 1 the file holds the three maps; otherwise the path names
        // the abstract file and every part it lists is read.
        if (!m_bIsTabFile)
        {
            // octets文件
            if (FileCount == 1)
            {
                COctetsStream oOctets = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOctets))
                {
                    CLogProcessor.Instance().LOG_INF("KaiFengAttrTypeTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // The order must match the Marshal calls in CreateOctetsFile: key-to-line,
                    // then line-to-key, then configs.
                    oOctets.UnMarshal(m_oMapKey2Line);
                    oOctets.UnMarshal(m_oMapLine2Key);
                    oOctets.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // 读取总文件
                if (!_RealLoadTableAbstract(strFileName)) 
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                // 读取分文件
                foreach (var iter in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, iter.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, iter.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        // tab文件
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("KaiFengAttrTypeTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        uint lastKey = 0;
        for (int row = 0; row < oTabFile.GetRowCount(); ++row )
        {
            string strKey;
            oTabFile.GetUtf16StringWithoutEmpty(row, "RoleID", string.Empty, out strKey);
            uint key = 0;
            oTabFile.GetUInt32(row, "RoleID", 0, out key);
            // An empty RoleID in the first row is taken as an empty table and counts as a
            // successful load.
            if (strKey == string.Empty && row == 0)
            {
                CLogProcessor.Instance().LOG_INF("KaiFengAttrTypeTable::Load, Column name 'RoleID' is empty in Row {0}!", row+3);
                m_bRealLoad = true;
                return true;
            }

            KaiFengAttrTypeCfg pCfg = null;
            // A row starts a new entry when its RoleID is non-empty and differs from the previous
            // row's, and the first row always does. Other rows are continuation rows and add
            // nothing: for keys 5, 5, 7 only entries 5 and 7 are created, and an empty RoleID also
            // continues the previous entry. A key seen earlier but not on the previous row counts
            // as a duplicate and fails the load.
            if( (strKey != string.Empty && lastKey != key) || row == 0 )
            {
                if (_GetKaiFengAttrTypeCfg(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::Load, Error in line {0}, Key '{1}' already exists!", row+3, key);
                    return false;
                }

                // Create KaiFengAttrTypeCfg
                pCfg = new KaiFengAttrTypeCfg();
                pCfg.m_dwRoleID = key;
                oTabFile.GetUInt32(row, "TypeID", 0, out pCfg.m_dwTypeID);

                m_oMapCfg[pCfg.m_dwRoleID] = pCfg;

                // Both line maps are filled here, so GetLineByKey and GetKeyByLine also work on
                // tab tables.
                m_oMapKey2Line[pCfg.m_dwRoleID] = (uint)(row + 3);
                m_oMapLine2Key[(uint)(row + 3)] = pCfg.m_dwRoleID;
            }
            else
            {
                key = lastKey;
            }

            // For a continuation row, key was reset to lastKey above, so this finds the same entry
            // and lastKey stays on it.
            pCfg = _GetKaiFengAttrTypeCfg(key);
            
            lastKey = pCfg.m_dwRoleID;
        }

        m_bRealLoad = true;
        return true;
    }

    
    /// <summary>
    /// Nothing is read unless bRealLoad is true; otherwise the first getter or CreateOctetsFile
    /// triggers the load, and this returns true at once.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true )
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if(bRealLoad)
            return RealLoad();

        return true;
    }

    /// <summary>
    /// Converts a loaded tab table into binary files and returns false for binary-mode tables.
    /// Output names extend the real name: "a.txt" yields "a.txt.bytes" and, in split mode, the
    /// parts "a.txt1.bytes", "a.txt2.bytes" and so on.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile) return false;

        if (!m_bRealLoad)
        {
            if (!RealLoad()) return false;
        }

        if (FileCount == 1)
        {
            COctetsStream oOctets = new COctetsStream();
            oOctets.Marshal(m_oMapKey2Line);
            oOctets.Marshal(m_oMapLine2Key);
            oOctets.Marshal(m_oMapCfg);

            System.IO.FileStream oFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFile.Write(oOctets.Data(), 0, (int)oOctets.Size());
            oFile.Flush();
            oFile.Close();
        }
        else
        {
            // 写入总文件
            KaiFengAttrTypeTableAbstract oTableAbstract = new KaiFengAttrTypeTableAbstract();

            // 分批次
            uint dwFileCount = 0;
            // Despite its name, dwFileCount holds entries per part, the ceiling of count over
            // FileCount. For example, 10 entries with FileCount 3 gives 10 / 3 + 1 = 4, so the
            // parts hold 4, 4 and 2 entries.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwFileCount = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwFileCount = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            // 生成分文件
            COctetsStream oOctets = new COctetsStream();
            // Part indexes start at 1, since _ReadLoadByFileIndex treats index 0 as invalid.
            ushort wFileIndex = 1;
            uint dwCount = 0;

            System.IO.FileStream oFile = null;
            foreach (var iter in m_oMapCfg)
            {
                TableAbstractData pAbstract = new TableAbstractData();
                pAbstract.m_dwLine = m_oMapKey2Line[iter.Key];
                pAbstract.m_dwIndex = wFileIndex;

                oOctets.Marshal(iter.Key);
                oOctets.Marshal(iter.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[iter.Key] = pAbstract;

                ++dwCount;

                // Overwritten for each entry, so it ends as the number of entries in this part,
                // which is the count _ReadLoadByFileIndex later reads back.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;
                // A full part is written and the stream is reused for the next index. If the count
                // divides evenly, the index moves past the last part but the stream stays empty,
                // so no extra file is written below.
                if (dwCount == dwFileCount)
                {
                    oFile = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    oFile.Write(oOctets.Data(), 0, (int)oOctets.Size());
                    oFile.Flush();
                    oFile.Close();

                    oOctets.Clear();
                    dwCount = 0;
                    ++wFileIndex;
                }
            }

            // Writes the final short part, which holds 2 entries in the 10-entry example.
            if (oOctets.Size() > 0)
            {
                oFile = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                oFile.Write(oOctets.Data(), 0, (int)oOctets.Size());
                oFile.Flush();
                oFile.Close();

                oOctets.Clear();
            }

            // 生成总文件
            oOctets.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach(var iter in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOctets.Marshal(iter.Key);
                oOctets.Marshal(iter.Value);
            }

            oOctets.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach(var iter in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOctets.Marshal(iter.Key);
                oOctets.Marshal(iter.Value);
            }

            oFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFile.Write(oOctets.Data(), 0, (int)oOctets.Size());
            oFile.Flush();
            oFile.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns the entry for key, or null. In single-file or tab mode a miss triggers a full load.
    /// In split binary mode only the abstract and the one part listed for key are read, so other
    /// parts stay unread and m_bRealLoad stays false. A key absent from the abstract returns null
    /// without reading any part.
    /// </summary>
    public KaiFengAttrTypeCfg GetKaiFengAttrTypeCfg(uint key)
    {
        KaiFengAttrTypeCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (pCfg != null) return pCfg;
        }

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad()) return null;
            }
        }
        else
        {
            if(!_LoadTableAbstract()) return null;

            TableAbstractData pAbstractData = null;
            if(!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pAbstractData)) return null;
            // The result is not checked; if the part does not load, the lookup below simply finds
            // nothing.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)pAbstractData.m_dwIndex);
        }

        pCfg = null;
        m_oMapCfg.TryGetValue(key,out pCfg);
        return pCfg;
    }
    /// <summary>
    /// A plain lookup that never triggers loading, which the tab parser needs while the table is
    /// still being built.
    /// </summary>
    private KaiFengAttrTypeCfg _GetKaiFengAttrTypeCfg(uint key)
    {
        KaiFengAttrTypeCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }
    /// <summary>
    /// Forces a full load and returns the internal map itself, so callers see later loads, and any
    /// change they make alters the table.
    /// </summary>
    public SortedDictionary<uint, KaiFengAttrTypeCfg> GetAllKaiFengAttrTypeCfg()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad()) return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// In split binary mode only the abstract is needed, since loading it fills the line maps.
    /// Returns 0 for an unknown key or a failed load; the tab loader never assigns 0, because its
    /// lines start at 3.
    /// </summary>
    public uint GetLineByKey(uint key)
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad()) return 0;
            }
        }
        else
        {
            if (!_LoadTableAbstract()) return 0;
        }

        uint dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }
        return dwLine;

    }
    /// <summary>
    /// Counts key-to-line entries rather than configs, so in split mode it reports every key in the
    /// abstract even when no part has been read.
    /// </summary>
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad()) return 0;
            }
        }
        else
        {
            if (!_LoadTableAbstract()) return 0;
        }

        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// Reverse of GetLineByKey. Sets key to 0 and returns false when the line is unknown or loading
    /// fails.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0;

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad()) return false;
            }
        }
        else
        {
            if (!_LoadTableAbstract()) return false;
        }

        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Builds a new map from line to entry, so iteration follows the source file's row order.
    /// Entries are resolved through GetKaiFengAttrTypeCfg, and lines whose key has no entry are
    /// left out.
    /// </summary>
    public SortedDictionary<uint, KaiFengAttrTypeCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad()) return null;
        }

        SortedDictionary< uint, KaiFengAttrTypeCfg> oMap = new SortedDictionary<uint,KaiFengAttrTypeCfg>();
        foreach (var pair in m_oMapLine2Key)
        {
            KaiFengAttrTypeCfg pCfg = GetKaiFengAttrTypeCfg(pair.Value);
            if (pCfg != null)
            {
                oMap.Add(pair.Key, pCfg);
            }
        }

        return oMap;
    }

    /// <summary>
    /// True only after a full load; parts loaded lazily do not set it.
    /// </summary>
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    public string GetFileName()
    {
        return m_strFileName;
    }
    /// <summary>
    /// Null until a load succeeds; after that it holds either the configured name or its suffixed
    /// variant.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    // 加载文件
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // Reads one part into the config map, at most once per part index until RealLoad resets
        // the flags. A part listed with zero entries, or not listed at all, is marked loaded
        // without reading from disk.
        if (wFileIndex == 0) return false;
        if (m_oTableAbstract == null) return false;

        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded) return true;
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }


        CLogProcessor.Instance().LOG_INF("KaiFengAttrTypeTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oOctets = new COctetsStream();
        // The part path is derived from the abstract path, so "a.txt.bytes" becomes "a.txt1.bytes"
        // for part 1, matching what CreateOctetsFile writes. A path without ".txt." is left
        // unchanged.
        string strRealFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strRealFilePath, oOctets))
        {
            CLogProcessor.Instance().LOG_INF("KaiFengAttrTypeTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint i = 0; i < dwCount; ++i)
            {
                uint key = 0;
                KaiFengAttrTypeCfg pCfg = new KaiFengAttrTypeCfg();
                oOctets.UnMarshal(ref key);
                oOctets.UnMarshal(pCfg);
                // Add throws on a key already in the map. That exception lands in the catch below
                // like a malformed stream, and entries added before it remain.
                m_oMapCfg.Add(key, pCfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // Set only after every entry is read, so a part that fails is read again on the next
        // request.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the abstract at most once, and only in split binary mode. The parsed data goes into a
    /// local object that is kept only after the whole file parses, so a failure leaves
    /// m_oTableAbstract null for a later retry.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null) return true;
        if (FileCount == 1) return false;
        if (m_bIsTabFile) return false;
        if (strFilePath == string.Empty) return false;

        KaiFengAttrTypeTableAbstract oTableAbstract = new KaiFengAttrTypeTableAbstract();

        CLogProcessor.Instance().LOG_INF("KaiFengAttrTypeTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oOctets = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctets))
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwAbstractSize = 0;
            oOctets.PopFrontCompactUint32(ref dwAbstractSize);
            for (uint i = 0; i < dwAbstractSize; ++i)
            {
                uint key = 0;
                TableAbstractData pAbstractData = new TableAbstractData();
                oOctets.UnMarshal(ref key);
                oOctets.UnMarshal(pAbstractData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, pAbstractData);
            }

            oOctets.PopFrontCompactUint32(ref dwAbstractSize);
            for (uint i = 0; i < dwAbstractSize; ++i)
            {
                ushort wFileIndex = 0;
                uint dwCount = 0;
                oOctets.UnMarshal(ref wFileIndex);
                oOctets.UnMarshal(ref dwCount);

                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwCount);
                // Each listed part starts out unloaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTypeTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = oTableAbstract;
        // Copies each key's line into both line maps, so line lookups and GetCount work before any
        // part is loaded.
        foreach (var iter in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[iter.Key] = iter.Value.m_dwLine;
            m_oMapLine2Key[iter.Value.m_dwLine] = iter.Key;
        }

        return true;
    }

    public KaiFengAttrTypeTableAbstract TableAbstract
    { get { return m_oTableAbstract; } }


    //////////////////////////////////////////////////////////////////////////
    // 文件存储类
    public class KaiFengAttrTypeTableAbstract
    {
        // 分文件属性
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        /// <summary>
        /// Entry count per part index, as written by CreateOctetsFile; a part with a count of 0 is
        /// marked loaded without being read.
        /// </summary>
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        /// <summary>
        /// For each key, its source line and the index of the part that holds it.
        /// </summary>
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }

    //////////////////////////////////////////////////////////////////////////
    // 成员变量

    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, set by RealLoad or _LoadTableAbstract, and the base for the
    /// files CreateOctetsFile writes.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only at the end of a successful full load in _RealLoad.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;

    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Filled by full loads and, in split mode, part by part as keys are requested.
    /// </summary>
    private SortedDictionary<uint, KaiFengAttrTypeCfg> m_oMapCfg = new SortedDictionary<uint, KaiFengAttrTypeCfg>();

    private IFileReader m_pFileReader;

    /// <summary>
    /// Null until _RealLoadTableAbstract succeeds, and it stays null for tab and single-file
    /// tables.
    /// </summary>
    private KaiFengAttrTypeTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Performs no checks and always reports success.
    /// </summary>
    public bool Check()
    {
        return true;
    }


    public void InitUserData()
    {
    }


}
