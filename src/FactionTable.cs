/*
 * Loads faction configuration records keyed by a 16-bit ID, either by parsing a tab-separated text
 * table or by unmarshalling binary .bytes files. The records sit in a sorted map, alongside two
 * maps that link each key to the row it came from and back. Load only stores the manager, reader
 * and file name. Real loading happens on demand from RealLoad or the getters, which first try the
 * given name and then a variant carrying the manager's suffix. CreateOctetsFile writes a loaded
 * text table out as binary: one file when the static FileCount is 1, otherwise split data files
 * plus an abstract file. In split binary mode the getters read only the abstract, and
 * GetFactionConf reads just the one data file that holds a missing key.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class FactionTable
{
    /// <summary>
    /// Index read from the abstract file in split binary mode: per data file index, whether it has
    /// been read and how many records it holds, plus each key's source line and file index.
    /// </summary>
    public class FactionTableAbstract
    {
        /// <summary>
        /// Set to false for each index when the abstract is read and to true once
        /// _ReadLoadByFileIndex has read that file or found it empty; _RealLoad resets every entry
        /// to false.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        /// <summary>
        /// Record count per data file index, which tells _ReadLoadByFileIndex how many key/record
        /// pairs to unmarshal.
        /// </summary>
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }

    private CTableMgr   m_oTableMgr;
    private string      m_strFileName;
    /// <summary>
    /// Whichever candidate name actually loaded; it is set only on success and is the base for the
    /// .bytes names written and for the split files read later.
    /// </summary>
    private string      m_strRealFileName;

    /// <summary>
    /// Once set, _RealLoad returns true at once, so a full load happens at most once per instance.
    /// </summary>
    private bool        m_bRealLoad;
    /// <summary>
    /// True selects text parsing and false selects binary; Load defaults it to true.
    /// </summary>
    private bool        m_bIsTabFile;

    private IFileReader m_pFileReader = null;
    private FactionTableAbstract m_oTableAbstract = null;
    
    /// <summary>
    /// Source rows in both directions; text rows are stored as row index plus 3, and in split mode
    /// these maps are filled from the abstract instead.
    /// </summary>
    private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
    private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();

    private SortedDictionary<ushort, FactionConf> m_oMapCfg = new SortedDictionary<ushort, FactionConf>();

    /// <summary>
    /// Static, so it governs every FactionTable: 1 means a single binary file, a larger value means
    /// that many data files plus an abstract, both when writing and when reading.
    /// </summary>
    public static uint FileCount = 1;

    /// <summary>
    /// Returns at once when the abstract and a real name are both known; otherwise tries the plain
    /// name, then the suffixed one. _RealLoadTableAbstract refuses when FileCount is 1 or in text
    /// mode, so this succeeds only in split binary mode.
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

        // The suffix goes before the extension, and before both extensions when the last one is
        // "bytes": with suffix S, "Faction.txt.bytes" becomes "Faction_S.txt.bytes", "Faction.txt"
        // becomes "Faction_S.txt", and "Faction" becomes "Faction_S".
        string strFilePath = string.Empty;
        int nLastIndex = m_strFileName.LastIndexOf('.');
        if (nLastIndex >= 0)
        {
            if (m_strFileName.Substring(nLastIndex + 1 ) == "bytes")
            {
                int nSecondLastIndex = m_strFileName.Substring(0, nLastIndex).LastIndexOf('.');
                if (nSecondLastIndex >= 0)
                {
                    nLastIndex = nSecondLastIndex;
                }
            }

            strFilePath = m_strFileName.Substring(0, nLastIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastIndex);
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
    /// Same two-candidate fallback and name derivation as _LoadTableAbstract, but each attempt is a
    /// full load through _RealLoad.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = string.Empty;
        int nLastIndex = m_strFileName.LastIndexOf('.');
        if (nLastIndex >= 0)
        {
            if (m_strFileName.Substring(nLastIndex + 1 ) == "bytes")
            {
                int nSecondLastIndex = m_strFileName.Substring(0, nLastIndex).LastIndexOf('.');
                if (nSecondLastIndex >= 0)
                {
                    nLastIndex = nSecondLastIndex;
                }
            }

            strFilePath = m_strFileName.Substring(0, nLastIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastIndex);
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
    /// Clears the records, marks every split file unread, then loads in one of three ways: single
    /// binary file, split binary files, or text table.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }

        if ( strFileName == string.Empty )
        {
            return false;
        }
        
        // Clearing here lets a retry with the suffixed name start from an empty record map; the
        // loaded flags are reset so split files are read again into that map.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }
        
        CLogProcessor.Instance().LOG_INF("FactionTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            // The single binary file holds key-to-line, line-to-key and the records, in that
            // order, which is the order CreateOctetsFile writes them.
            if (FileCount == 1 )
            {
                COctetsStream oOctetsStream = new COctetsStream();
                if ( !m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream) )
                {
                    CLogProcessor.Instance().LOG_INF("FactionTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    oOctetsStream.UnMarshal(m_oMapKey2Line);
                    oOctetsStream.UnMarshal(m_oMapLine2Key);
                    oOctetsStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception )
                {
                    CLogProcessor.Instance().LOG_CRI("FactionTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // The abstract must come first, because it supplies the line maps and the per-file
                // counts; then every listed data file index is read.
                if ( !_RealLoadTableAbstract(strFileName) )
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (KeyValuePair<ushort, uint> kvPair in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, kvPair.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvPair.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        // Text mode: a null or empty file counts as a failed load, so the caller moves on to the
        // next candidate name.
        string   strFileContent = m_pFileReader.ReadFile(strFileName);
        if ( strFileContent == null || strFileContent.Equals(string.Empty) )
        {
            CLogProcessor.Instance().LOG_INF("FactionTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile objTxtTabFile = new TxtTabFile(false);
        if ( !objTxtTabFile.LoadContent(strFileContent) )
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        
        // Key of the previous row; a row with an empty FactionID continues that record instead of
        // starting a new one.
        ushort  wLastKey = 0;

        for (int i = 0; i < objTxtTabFile.GetRowCount(); ++i)
        {
            string    strFactionID;
            objTxtTabFile.GetUtf16StringWithoutEmpty(i, "FactionID", string.Empty, out strFactionID);

            ushort    wFactionID = 0;
            objTxtTabFile.GetUInt16(i, "FactionID", 0, out wFactionID);
            
            // An empty FactionID in the first row ends the load successfully with no records.
            if (strFactionID == string.Empty && i == 0 )
            {
                CLogProcessor.Instance().LOG_INF("FactionTable::Load, Column name 'FactionID' is empty in Row {0}!", i+3);
                m_bRealLoad = true;
                return true;
            }

            FactionConf    objFactionConf = null;
            // && binds tighter than ||, so row 0 always starts a record and later rows start one
            // only when non-empty and different from the last key. IDs 5, empty, 7 give records 5
            // and 7; 5, 5 skips the second row; 5, 7, 5 fails on the third row as a duplicate.
            if (strFactionID != string.Empty && wLastKey != wFactionID || i == 0 )
            {
                //第一行配置
                if ( null != _GetFactionConf(wFactionID) )
                {
                    CLogProcessor.Instance().LOG_CRI("FactionTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wFactionID);
                    return false;
                }

                objFactionConf = new FactionConf();
                
                objFactionConf.m_wFactionID = wFactionID;

                string    strOppositeFactions;
                objTxtTabFile.GetUtf16StringWithoutEmpty(i, "OppositeFactions", string.Empty, out strOppositeFactions);
                // A '|'-separated list; if StringUtility.ToArray rejects it, the whole load fails.
                if ( !StringUtility.ToArray(strOppositeFactions, '|', objFactionConf.m_oOppositeFactions) )
                {
                    CLogProcessor.Instance().LOG_CRI("FactionTable::Load, Column name 'OppositeFactions' is error in Row {0}!", i + 3);
                    return false;
                }

                string    strAmicableFactions;
                objTxtTabFile.GetUtf16StringWithoutEmpty(i, "AmicableFactions", string.Empty, out strAmicableFactions);
                if ( !StringUtility.ToArray(strAmicableFactions, '|', objFactionConf.m_oAmicableFactions) )
                {
                    CLogProcessor.Instance().LOG_CRI("FactionTable::Load, Column name 'AmicableFactions' is error in Row {0}!", i + 3);
                    return false;
                }

                m_oMapCfg[objFactionConf.m_wFactionID] = objFactionConf;

                // Both maps get the same row number, i + 3, the number the error messages report.
                m_oMapKey2Line[objFactionConf.m_wFactionID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = objFactionConf.m_wFactionID;
                                
            }
            else
            {
                // A continuation row keeps the previous key, so the lookup below finds the record
                // created earlier.
                wFactionID = wLastKey;
            }
            
            //从第二行起
            objFactionConf = _GetFactionConf(wFactionID);

            // Tracking the stored ID rather than the raw cell means that a key carried forward
            // over empty rows still counts as the last key.
            wLastKey = objFactionConf.m_wFactionID;

        }

        m_bRealLoad = true;
        return true;
    }
    
    /// <summary>
    /// With bRealLoad false nothing is read and true is returned whether or not the file exists;
    /// the first getter call triggers the load.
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
    /// Works only from a text table and loads it first if needed; output names build on
    /// m_strRealFileName, so "Faction.txt" yields "Faction.txt.bytes".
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
            COctetsStream oOctetsStream = new COctetsStream();
            
            oOctetsStream.Marshal(m_oMapKey2Line);
            oOctetsStream.Marshal(m_oMapLine2Key);
            oOctetsStream.Marshal(m_oMapCfg);


            // 输出二进制文件
            System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Each data file holds key/record pairs; the abstract records, for each key, its line
            // and its 1-based file index.
            FactionTableAbstract objTableAbstract = new FactionTableAbstract();

            uint dwCountPerFile = 0;
            // Ceiling division: 10 records with FileCount 3 gives 10/3+1 = 4 per file, so files 1
            // and 2 get 4 each and file 3 gets the remaining 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oOctetsStream = new COctetsStream();
            ushort wFriendsTableCfgFileIndex = 1;
            uint dwCountFriendsTableCfgPerFile = 0;
            System.IO.FileStream fs = null;
            foreach (KeyValuePair<ushort, FactionConf> kvPair in m_oMapCfg)
            {
                TableAbstractData objDataCount = new TableAbstractData();
                objDataCount.m_dwLine = m_oMapKey2Line[kvPair.Key];
                objDataCount.m_dwIndex = wFriendsTableCfgFileIndex;

                oOctetsStream.Marshal(kvPair.Key);
                oOctetsStream.Marshal(kvPair.Value);

                objTableAbstract.m_oMapKey2TableAbstractData[kvPair.Key] = objDataCount;

                dwCountFriendsTableCfgPerFile++;
                // Rewritten for every record, so the map holds the running total for the current
                // file, even for a last file that is never filled.
                objTableAbstract.m_oMapFileIndex2Count[wFriendsTableCfgFileIndex] = dwCountFriendsTableCfgPerFile;

                // A full file is written as m_strRealFileName plus its index, for example
                // "Faction.txt1.bytes", the name _ReadLoadByFileIndex rebuilds by replacing
                // ".txt." with ".txt1.".
                if (dwCountFriendsTableCfgPerFile == dwCountPerFile)
                {
                    // 输出二进制文件
                    fs = new System.IO.FileStream(m_strRealFileName + wFriendsTableCfgFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                    fs.Flush();
                    fs.Close();

                    oOctetsStream.Clear();
                    dwCountFriendsTableCfgPerFile = 0;
                    wFriendsTableCfgFileIndex++;
                }
            }

            // Writes the partly filled last file.
            if (oOctetsStream.Size() > 0)
            {
                // 输出二进制文件
                fs = new System.IO.FileStream(m_strRealFileName + wFriendsTableCfgFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                fs.Flush();
                fs.Close();
                oOctetsStream.Clear();
            }

            // Abstract layout: a compact count, then key/data pairs, then a compact count, then
            // index/count pairs; _RealLoadTableAbstract reads it in this order from the plain
            // ".bytes" name.
            oOctetsStream.PushBackCompactUint32((uint)(objTableAbstract.m_oMapKey2TableAbstractData.Count));
            foreach (KeyValuePair<ushort, TableAbstractData> pairTableCount in objTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOctetsStream.Marshal(pairTableCount.Key);
                oOctetsStream.Marshal(pairTableCount.Value);
            }

            oOctetsStream.PushBackCompactUint32((uint)(objTableAbstract.m_oMapFileIndex2Count.Count));
            foreach (KeyValuePair<ushort, uint> pairTablePerFileCount in objTableAbstract.m_oMapFileIndex2Count)
            {
                oOctetsStream.Marshal(pairTablePerFileCount.Key);
                oOctetsStream.Marshal(pairTablePerFileCount.Value);
            }

            // 输出二进制文件
            fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            fs.Flush();
            fs.Close();
        }
        return true;
    }
  
    /// <summary>
    /// A cached record is returned first. Otherwise single-file and text modes do a full load,
    /// while split binary mode loads the abstract, finds the key's file index and reads only that
    /// file. An unknown key yields null.
    /// </summary>
    public FactionConf GetFactionConf(ushort key)
    {
        FactionConf objFactionConf = null;

        if ( m_oMapCfg.TryGetValue(key, out objFactionConf) && objFactionConf != null )
        {
            return objFactionConf;
        }

        if (FileCount == 1 || m_bIsTabFile )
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
            TableAbstractData objTempTableData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out objTempTableData))
            {
                return null;
            }

            // Success is decided by the lookup below: a key still absent after this read yields
            // null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)objTempTableData.m_dwIndex);
        }

        objFactionConf = null;
        m_oMapCfg.TryGetValue(key, out objFactionConf);
        return objFactionConf;
    }
    /// <summary>
    /// Plain lookup that never triggers loading; the text parser relies on this while a load is in
    /// progress.
    /// </summary>
    private FactionConf _GetFactionConf( ushort key )
    {
        FactionConf objFactionConf = null;

        if ( !m_oMapCfg.TryGetValue(key, out objFactionConf) )
        {
            return null;
        }
        return objFactionConf;
    } 
    
    /// <summary>
    /// Forces a full load in every mode, reading all split files, and returns the live map itself.
    /// </summary>
    public SortedDictionary< ushort, FactionConf> GetAllFactionConf()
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
    /// Returns 0 for an unknown key; in split mode the abstract alone fills the line maps, so no
    /// data file is read.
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
    /// Counts line-map entries, so in split mode the count comes from the abstract without reading
    /// data files.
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
    /// key is 0 whenever false is returned.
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
    /// Keyed by source line; after the full load above, every GetFactionConf call here is answered
    /// from the record map.
    /// </summary>
    public SortedDictionary<uint, FactionConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        SortedDictionary<uint, FactionConf> objTableCfgs = new SortedDictionary<uint, FactionConf>();

        foreach (KeyValuePair<uint, ushort> kvPair in m_oMapLine2Key)
        {
            FactionConf objFactionConf = GetFactionConf(kvPair.Value);
            if (objFactionConf != null)
            {
                objTableCfgs.Add(kvPair.Key, objFactionConf);
            }
        }
        return objTableCfgs;
    }
    /// <summary>
    /// True only after a full load; in split mode, lazy per-key reads leave it false.
    /// </summary>
    public bool HasRealLoad
    {
        get
        {
            return m_bRealLoad;
        }
    }

	public string GetFileName()
	{
		return this.m_strFileName;
	}
	public string GetRealFileName()
	{
		return this.m_strRealFileName;
	}
        
    /// <summary>
    /// Index 0 is rejected because written file indices start at 1; the abstract must already be
    /// loaded.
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
        
        bool bTempLoadStatus = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bTempLoadStatus) && bTempLoadStatus)
        {
            return true;
        }

        uint dwTableCfgPerFileCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwTableCfgPerFileCount);

        // An index with zero records, or not present in the abstract, is marked read without
        // opening any file.
        if (dwTableCfgPerFileCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("FactionTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oOctetsStream = new COctetsStream();
        // "Faction.txt.bytes" with index 2 becomes "Faction.txt2.bytes".
        string strTempFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if ( !m_pFileReader.ReadOctetsFile(strTempFilePath, oOctetsStream) )
        {
            CLogProcessor.Instance().LOG_INF("FactionTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint dwCount = 0; dwCount < dwTableCfgPerFileCount; ++dwCount)
            {
                ushort wTempKey = 0;

                FactionConf objFactionConf = new FactionConf();

                oOctetsStream.UnMarshal(ref wTempKey);
                oOctetsStream.UnMarshal(objFactionConf);

                // Add throws on a key that is already present, and the catch below turns that into
                // a failed read.
                m_oMapCfg.Add(wTempKey, objFactionConf);
            }
        }
        catch ( Exception )
        {
            CLogProcessor.Instance().LOG_CRI("FactionTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        
        return true;
    }

    /// <summary>
    /// Works only in split binary mode and keeps the first abstract loaded, ignoring the path on
    /// later calls.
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

        if ( strFilePath == string.Empty )
        {
            return false;
        }

        FactionTableAbstract objTabelAbstract = new FactionTableAbstract();

        CLogProcessor.Instance().LOG_INF("FactionTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oOctetsStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream))
        {
            CLogProcessor.Instance().LOG_CRI("FactionTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwSize = 0;

            // Reads the first section, the key-to-data entries, preceded by their compact count.
            oOctetsStream.PopFrontCompactUint32(ref dwSize);
            for ( uint i = 0; i < dwSize; ++i )
            {
                ushort wKey = 0;

                TableAbstractData objTableCount = new TableAbstractData();
                
                oOctetsStream.UnMarshal(ref wKey);
                oOctetsStream.UnMarshal(objTableCount);
                objTabelAbstract.m_oMapKey2TableAbstractData.Add(wKey, objTableCount);
            }

            oOctetsStream.PopFrontCompactUint32(ref dwSize);
            for (uint i = 0; i < dwSize; ++i)
            {
                ushort wKey = 0;
                uint dwFileCount = 0;

                oOctetsStream.UnMarshal(ref wKey);
                oOctetsStream.UnMarshal(ref dwFileCount);
                objTabelAbstract.m_oMapFileIndex2Count.Add(wKey, dwFileCount);
                // Every listed file index starts unread.
                objTabelAbstract.m_oMapFileIndex2Loaded.Add(wKey, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("FactionTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after the whole file has parsed, so a failed read leaves no partial
        // abstract behind.
        m_oTableAbstract = objTabelAbstract;

        // Copies each key's line into both line maps, so GetLineByKey, GetKeyByLine and GetCount
        // work without any data file.
        foreach (KeyValuePair<ushort, TableAbstractData> kvPair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvPair.Key] = kvPair.Value.m_dwLine;
            m_oMapLine2Key[kvPair.Value.m_dwLine] = kvPair.Key;
        }
        return true;
    }

    /// <summary>
    /// Null until an abstract has been read in split binary mode.
    /// </summary>
    public FactionTableAbstract TableAbstract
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
};
