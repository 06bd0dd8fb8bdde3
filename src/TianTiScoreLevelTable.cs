/*
 * Loads score-level configuration records keyed by minimum score, either by parsing a
 * tab-separated text file or by unmarshalling binary octets files, and can write those binary
 * files from a parsed text table. Load stores the manager, reader and file name, and may start
 * RealLoad, which tries the given name first and then a name with the manager's suffix inserted
 * before the extension. When the static FileCount is 1, the binary form is one file holding both
 * key-to-line maps and all configs. Otherwise an abstract file maps each key to its line and part
 * file, and parts are read only when a key in them is requested. Accessors trigger loading lazily,
 * and the m_bRealLoad flag makes later full loads return at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class TianTiScoreLevelTable
{
    /// <summary>
    /// Index for the split binary form, filled by _RealLoadTableAbstract from the abstract file
    /// that CreateOctetsFile writes. Keys map to their text line and part index, and each part
    /// index maps to its record count and whether it has been read yet.
    /// </summary>
    public class TianTiScoreLevelTableAbstract
    {
        /// <summary>
        /// Part indexes start at 1. _RealLoadTableAbstract sets each flag to false and
        /// _ReadLoadByFileIndex sets it to true once the part is read; _RealLoad clears the whole
        /// map before a full load.
        /// </summary>
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<UInt16, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }
    
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded: either m_strFileName or its suffixed variant. CreateOctetsFile
    /// builds every output file name from it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once any full load succeeds and never reset here, so later RealLoad and _RealLoad calls
    /// return true without reading again.
    /// </summary>
    private bool m_bRealLoad = false;
    /// <summary>
    /// True selects text parsing; false selects the binary octets path.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    private TianTiScoreLevelTableAbstract m_oTableAbstract;
    
    /// <summary>
    /// Key is MinScore and value is the text line (row index + 3). m_oMapLine2Key holds the
    /// reverse, and both are kept in step with m_oMapCfg.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, TianTiScoreLevelCfg> m_oMapCfg = new SortedDictionary<uint, TianTiScoreLevelCfg>();
	
	/// <summary>
	/// Number of part files the binary form is split into. The field is static, so one value is
	/// shared by every instance; 1 means a single combined file.
	/// </summary>
	public static uint FileCount = 1;
    
    public TianTiScoreLevelTable()
    {
    }
    
    /// <summary>
    /// Loads only the split-mode index and not the records. It tries the plain name and then the
    /// suffixed name, and keeps whichever succeeds as the real name.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (this.m_oTableAbstract != null && this.m_strRealFileName != null)
        {
            return true;
        }

        if( _RealLoadTableAbstract( this.m_strFileName ) )
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }
        
        // Suffixed name, for example with suffix "en": "a.txt.bytes" becomes "a_en.txt.bytes" (the
        // dot before "bytes" is skipped back to the previous dot), "a.txt" becomes "a_en.txt", and
        // "a" becomes "a_en".
        string tempFileName = string.Empty;
        int index = this.m_strFileName.LastIndexOf('.');
        if( index >= 0 )
        {
            if( this.m_strFileName.Substring(index + 1) == "bytes" )
            {
                int index1 = this.m_strFileName.Substring(0, index).LastIndexOf('.');
                if( index1 >= 0 )
                {
                    index = index1;
                }
            }
            tempFileName = this.m_strFileName.Substring(0, index) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(index);
        }
        else
        {
            tempFileName = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
        }
        if( _RealLoadTableAbstract( tempFileName ) )
        {
            this.m_strRealFileName = tempFileName;
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Full load, using the same plain-then-suffixed name fallback as _LoadTableAbstract. The name
    /// of the attempt that succeeds is stored in m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if( _RealLoad( this.m_strFileName ) )
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }
        
        string tempFileName = string.Empty;
        int index = this.m_strFileName.LastIndexOf('.');
        if( index >= 0 )
        {
            if( this.m_strFileName.Substring(index + 1) == "bytes" )
            {
                int index1 = this.m_strFileName.Substring(0, index).LastIndexOf('.');
                if( index1 >= 0 )
                {
                    index = index1;
                }
            }
            tempFileName = this.m_strFileName.Substring(0, index) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(index);
        }
        else
        {
            tempFileName = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
        }
        if( _RealLoad( tempFileName ) )
        {
            this.m_strRealFileName = tempFileName;
            return true;
        }
        return false;
    }
    
    /// <summary>
    /// Reads every record from one named file. The result depends on m_bIsTabFile and FileCount,
    /// and any failure returns false with m_bRealLoad still false.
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
        
        // Clearing only the configs and part-loaded flags: the line maps are not cleared here and
        // are overwritten key by key.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }
        CLogProcessor.Instance().LOG_INF("TianTiScoreLevelTable::Load, Begin Load file '{0}'", strFileName);
        
        if (!m_bIsTabFile)
        {
			// Single binary file: the stream holds the key-to-line map, the line-to-key map and
			// the config map in that order, the same order CreateOctetsFile marshals them.
			if (FileCount == 1)
			{
				COctetsStream oMarshalOS = new COctetsStream();
	            if( !m_pFileReader.ReadOctetsFile(strFileName, oMarshalOS) )
	            {
	                CLogProcessor.Instance().LOG_INF("TianTiScoreLevelTable::Load, Load file '{0}' fail", strFileName);
	                return false;
	            }
	            try
	            {
	                oMarshalOS.UnMarshal(m_oMapKey2Line);
	                oMarshalOS.UnMarshal(m_oMapLine2Key);
	                oMarshalOS.UnMarshal(m_oMapCfg);
	            }
	            catch (System.Exception )
	            {
	                CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
	                return false;
	            }
			}
			else
			{
				// Split binary form: load the index, then every part it lists. Parts already
				// flagged as loaded by on-demand lookups return at once in _ReadLoadByFileIndex.
				if (!_RealLoadTableAbstract(strFileName))
				{
	                CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
	                return false;
	            }
	            
	            foreach (KeyValuePair<UInt16, uint> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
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
        
        // Text path: rows are parsed one by one into m_oMapCfg, and a key that appears again in a
        // later, non-adjacent row fails the whole load.
        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if (strFileContent == null || strFileContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("TianTiScoreLevelTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        
        TxtTabFile tab = new TxtTabFile(false);
        if (!tab.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }
        
        // Holds the previous row's key. Rows whose MinScore is empty or equal to it continue that
        // record and create nothing new.
        UInt32 firstMinScore = 0;
        for (int i = 0; i < tab.GetRowCount(); i++)
        {
            string strMinScore;
            tab.GetUtf16StringWithoutEmpty(i, "MinScore", string.Empty, out strMinScore);
            UInt32 MinScore = 0;
            tab.GetUInt32(i, "MinScore", 0, out MinScore);
            
            // An empty MinScore in the first row counts as an empty table that still loads
            // successfully. The logged row number is the index plus 3, the same offset stored as
            // the line.
            if (strMinScore == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("TianTiScoreLevelTable::Load, Column name 'MinScore' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }
            
            TianTiScoreLevelCfg cfg = null;
            // Example rows with MinScore 0, 100, empty, 100, 200: row 0 always creates key 0; row
            // 1 creates 100; rows 2 and 3 continue 100; row 4 creates 200. A later 100 after 200
            // would reach the duplicate check and fail.
            if ((strMinScore != string.Empty && firstMinScore != MinScore) || i == 0)
            {
                if (_GetTianTiScoreLevelCfg(MinScore) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, MinScore);
                    return false;
                }
                cfg = new TianTiScoreLevelCfg();
                cfg.m_dwMinScore = MinScore;
                tab.GetUInt32(i, "LevelName", 0, out cfg.m_dwLevelName);
                tab.GetUInt32(i, "LevelType", 0, out cfg.m_dwLevelType);
                tab.GetUtf16String(i, "LevelDesc", string.Empty, out cfg.m_strLevelDesc);
                tab.GetUInt32(i, "IconID", 0, out cfg.m_dwIconID);
                tab.GetUInt32(i, "LevelUpRewardDropID", 0, out cfg.m_dwLevelUpRewardDropID);
                tab.GetUInt32(i, "WinRewardDropID", 0, out cfg.m_dwWinRewardDropID);
                tab.GetUInt32(i, "FailRewardDropID", 0, out cfg.m_dwFailRewardDropID);
                tab.GetInt32(i, "DamageResist", 0, out cfg.m_nDamageResist);
                tab.GetInt32(i, "DamageStrike", 0, out cfg.m_nDamageStrike);
                // All three maps are written together with the same line number, keeping key and
                // line lookups consistent.
                m_oMapCfg[cfg.m_dwMinScore] = cfg;
                m_oMapKey2Line[cfg.m_dwMinScore] = (UInt32)(i + 3);
                m_oMapLine2Key[(UInt32)(i + 3)] = cfg.m_dwMinScore;
            }
            else
            {
                // Continuation row: reuse the previous key so firstMinScore keeps its value.
                MinScore = firstMinScore;
            }
            
            // This lookup always finds a record, because row 0 always creates one and later rows
            // use either a new key just stored or the previous key.
            cfg = _GetTianTiScoreLevelCfg(MinScore);
            firstMinScore = cfg.m_dwMinScore;
        }//for
        
        m_bRealLoad = true;
        return true;
    }
    
    /// <summary>
    /// Records the inputs. When bRealLoad is false, nothing is read and true is returned; loading
    /// then happens on the first accessor call.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if( bRealLoad )
        {
            return RealLoad();
        }
        return true;
    }
    
    /// <summary>
    /// Writes the binary form from a parsed text table. It refuses when the source is binary, and
    /// loads the text first if that hasn't happened yet.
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
		
		// Single-file layout, read back by the FileCount == 1 branch of _RealLoad.
		if (FileCount == 1)
		{
	        COctetsStream oMarshalOS = new COctetsStream();
	        oMarshalOS.Marshal(m_oMapKey2Line);
	        oMarshalOS.Marshal(m_oMapLine2Key);
	        oMarshalOS.Marshal(m_oMapCfg);
	        // Create truncates any existing file, so no old bytes remain past the new data.
	        FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
	        fileStream.Write(oMarshalOS.Data(), 0, (int)oMarshalOS.Size());
	        fileStream.Flush();
	        fileStream.Close();
		}
		else
		{
			TianTiScoreLevelTableAbstract oTableAbstract = new TianTiScoreLevelTableAbstract();
			
			UInt32 dwRecordCountPerOne = 0;
			// Records per part is the ceiling of count / FileCount. For example, 10 records with
			// FileCount 3 gives 4, so parts 1 and 2 hold 4 records and part 3 holds 2.
			if (m_oMapCfg.Count % FileCount == 0)
			{
				dwRecordCountPerOne = (UInt32)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwRecordCountPerOne = (UInt32)m_oMapCfg.Count / FileCount + 1;
			}
			
	        COctetsStream m_pTempStream = new COctetsStream();
	        UInt16 wCurFileIndex = 1;
	        UInt32 dwTempCount = 0;
	        FileStream fileStream = null;
	        // Iteration runs in ascending key order, so each part holds a contiguous key range.
	        foreach (KeyValuePair<uint, TianTiScoreLevelCfg> kvp in m_oMapCfg)
	        {
	            TableAbstractData tableAbstractData = new TableAbstractData();
	            tableAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
	            tableAbstractData.m_dwIndex = wCurFileIndex;
	            m_pTempStream.Marshal(kvp.Key);
	            m_pTempStream.Marshal(kvp.Value);
	            oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = tableAbstractData;
	            ++dwTempCount;
	            // The count is updated on every record, so a last part that is only partly filled
	            // still has its correct count in the index.
	            oTableAbstract.m_oMapFileIndex2Count[wCurFileIndex] = dwTempCount;
	            
	            // When a part is full, its stream goes to realname + index + ".bytes" (for example
	            // "x.txt1.bytes"), then the counter resets and the index advances.
	            if (dwTempCount == dwRecordCountPerOne)
		        {
			        fileStream = new FileStream(m_strRealFileName + wCurFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
			        fileStream.Write(m_pTempStream.Data(), 0, (int)m_pTempStream.Size());
			        fileStream.Flush();
			        fileStream.Close();
			        m_pTempStream.Clear();
			        
			        dwTempCount = 0;
		            ++wCurFileIndex;
		        }
		     }
		     
            // Writes the leftover partial part. When the count divides evenly, the stream is empty
            // here and no extra file or index entry appears.
            if (m_pTempStream.Size() > 0)
            {
                fileStream = new FileStream(m_strRealFileName + wCurFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fileStream.Write(m_pTempStream.Data(), 0, (int)m_pTempStream.Size());
                fileStream.Flush();
                fileStream.Close();
                m_pTempStream.Clear();
            }
            
            // Abstract layout: a compact count, key/TableAbstractData pairs, then a compact count
            // and part-index/record-count pairs. _RealLoadTableAbstract reads it back in this
            // order. The stream was cleared after the last part, so it holds only the index.
            m_pTempStream.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<uint, TableAbstractData> kvp in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                m_pTempStream.Marshal(kvp.Key);
                m_pTempStream.Marshal(kvp.Value);
            }
            
            m_pTempStream.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> kvp in oTableAbstract.m_oMapFileIndex2Count)
            {
                m_pTempStream.Marshal(kvp.Key);
                m_pTempStream.Marshal(kvp.Value);
            }
            
            // The abstract goes under the base name itself, which is the path the split loaders
            // open first.
            fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(m_pTempStream.Data(), 0, (int)m_pTempStream.Size());
            fileStream.Flush();
            fileStream.Close();
		}

        return true;
    }
    /// <summary>
    /// Returns a cached record when present. Otherwise it either loads the whole table or, in split
    /// binary mode, loads only the part that holds this key.
    /// </summary>
    public TianTiScoreLevelCfg GetTianTiScoreLevelCfg(uint key)
    {
        TianTiScoreLevelCfg pRet = null;
        if (m_oMapCfg.TryGetValue(key, out pRet) && pRet != null)
        {
            return pRet;
        }
		
		// Text sources and single binary files have no part index, so they can only be loaded
		// whole.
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
            
            TableAbstractData tableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tableAbstractData))
            {
                return null;
            }
            // The part load's result is ignored; the lookup below returns null when the part
            // failed to load.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)tableAbstractData.m_dwIndex);
        }
        
        pRet = null;
        m_oMapCfg.TryGetValue(key, out pRet);
        return pRet;
    }
    
    /// <summary>
    /// Looks up without triggering any load, which is why parsing uses it while the map is still
    /// being filled.
    /// </summary>
    private TianTiScoreLevelCfg _GetTianTiScoreLevelCfg(uint key)
    {
        TianTiScoreLevelCfg ret = null;
        if (!m_oMapCfg.TryGetValue(key, out ret))
        {
            return null;
        }
        return ret;
    }
    
    /// <summary>
    /// Returns the internal map itself, so changes made by the caller change the table's own data.
    /// </summary>
    public SortedDictionary<uint, TianTiScoreLevelCfg> GetAllTianTiScoreLevelCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }
    
    /// <summary>
    /// In split mode only the index is needed, because it fills the key-to-line map. Lines parsed
    /// from text start at 3, so a returned 0 means not found or not loaded.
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
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }
        uint dwRet = 0;
        if (! m_oMapKey2Line.TryGetValue(key, out dwRet))
        {
            return 0;
        }
        return dwRet;
    }
    /// <summary>
    /// Counts keys in the line map, so in split mode the count comes from the index without reading
    /// any part.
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
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }
        return (UInt32)m_oMapKey2Line.Count;
    }
    /// <summary>
    /// key is set to 0 before any early return, so it has a defined value on every failure path.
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
    /// Rebuilt on every call and keyed by line, so iteration follows text row order instead of
    /// MinScore order. Keys with no record are skipped.
    /// </summary>
    public SortedDictionary<uint, TianTiScoreLevelCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        
        SortedDictionary<uint, TianTiScoreLevelCfg> ret = new SortedDictionary<uint, TianTiScoreLevelCfg>();
        foreach (var kvp in m_oMapLine2Key)
        {
            TianTiScoreLevelCfg cfg = GetTianTiScoreLevelCfg(kvp.Value);
            if (cfg != null)
            {
                ret.Add(kvp.Key, cfg);
            }
        }
        return ret;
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
    /// Reads one part file into m_oMapCfg. Index 0 never names a part, because CreateOctetsFile
    /// numbers parts from 1, and the index must already be loaded.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
    {
        if (wFileIndex == 0)
        {
            return false;
        }
        if (m_oTableAbstract == null)
        {
            return false;
        }
        
        bool hasLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out hasLoaded))
        {
            if (hasLoaded)
            {
                return true;
            }
        }
        
        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An unknown index or a zero count is marked loaded without opening any file.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        
        CLogProcessor.Instance().LOG_INF("TianTiScoreLevelTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oMarshalOS = new COctetsStream();
        // Turns "x.txt.bytes" into "x.txt2.bytes" for part 2, matching the names CreateOctetsFile
        // writes. A path without ".txt." is left unchanged.
        string strFilePath2 = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if( !m_pFileReader.ReadOctetsFile(strFilePath2, oMarshalOS) )
        {
            CLogProcessor.Instance().LOG_INF("TianTiScoreLevelTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        
        try
        {
            UInt32 key = 0;
            TianTiScoreLevelCfg value;
            for (uint j = 0; j < dwCount; ++j)
            {
                key = 0;
                value = new TianTiScoreLevelCfg();
                oMarshalOS.UnMarshal(ref key);
                oMarshalOS.UnMarshal(value);
                // Add throws on a key that is already present, and the catch then returns false.
                // Records added before the failure stay in m_oMapCfg and the part stays flagged
                // unloaded.
                m_oMapCfg.Add(key, value);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        // The flag is set only after every record in the part has been read.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }
    
    /// <summary>
    /// Reads the split-mode index. It applies only when FileCount is above 1 and the source is
    /// binary, and once an index is loaded it is never read again.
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
        
        // The index is built in a local and assigned only after a full parse, so a failed read
        // leaves m_oTableAbstract null and allows another try.
        TianTiScoreLevelTableAbstract oTableAbstract = new TianTiScoreLevelTableAbstract();
        CLogProcessor.Instance().LOG_INF("TianTiScoreLevelTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oMarshalOS = new COctetsStream();
        if( !m_pFileReader.ReadOctetsFile(strFilePath, oMarshalOS) )
        {
            CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        
        try
        {
            UInt32 dwCount = 0;
            oMarshalOS.PopFrontCompactUint32(ref dwCount);
            UInt32 key = 0;
            TableAbstractData value;
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                key = 0;
                value = new TableAbstractData();
                oMarshalOS.UnMarshal(ref key);
                oMarshalOS.UnMarshal(value);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, value);
            }
            
            oMarshalOS.PopFrontCompactUint32(ref dwCount);
            UInt16 wKey = 0;
            UInt32 dwValue = 0;
            for (UInt32 j = 0; j < dwCount; ++j)
            {
                wKey = 0;
                dwValue = 0;
                oMarshalOS.UnMarshal(ref wKey);
                oMarshalOS.UnMarshal(ref dwValue);
                oTableAbstract.m_oMapFileIndex2Count.Add(wKey, dwValue);
                // Every listed part starts unloaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wKey, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TianTiScoreLevelTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        
        m_oTableAbstract = oTableAbstract;
        // Copies lines into the shared key/line maps, so line and count queries work before any
        // part is read.
        foreach (KeyValuePair<UInt32, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }
        return true;
    }
    
    /// <summary>
    /// Null until a split-mode index has loaded successfully.
    /// </summary>
    public TianTiScoreLevelTableAbstract TableAbstract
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
    }
}
