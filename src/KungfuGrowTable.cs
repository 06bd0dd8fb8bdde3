/*
 * Loads a table that maps each role ID to lists of kungfu IDs, grouped by hero quality. The data
 * comes from a tab-separated text file or from binary octets data, and CreateOctetsFile can write
 * that binary data. When FileCount is 1, the binary form is one file holding the key-to-line maps
 * and all configs. When FileCount is larger, the configs are split across numbered chunk files
 * plus an index ("abstract") file. In that split mode the index is read first, and each chunk is
 * read only when a key inside it is requested. Load only stores settings; the other public
 * accessors trigger the real load on first use.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices; 
using OBBENOR;

public class KungfuGrowTable
{
	/// <summary>
	/// In-memory form of the split-mode index file. It holds a loaded flag and a config count for
	/// each chunk index, and a line number and chunk index for each key.
	/// </summary>
	public class KungfuGrowTableAbstract
	{
		/// <summary>
		/// Chunk index to whether that chunk's configs are already in m_oMapCfg, so each chunk is
		/// read at most once until _RealLoad clears the flags.
		/// </summary>
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		/// <summary>
		/// Chunk index to the number of configs stored in that chunk, used as the exact number of
		/// records to unmarshal from it.
		/// </summary>
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		/// <summary>
		/// Role ID to its source line and chunk index. In split mode, line and count queries are
		/// answered from this without reading any chunk.
		/// </summary>
		public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
	}

	/// <summary>
	/// Supplies m_strTableFileNameSuffix, used to build the fallback file name when the plain name
	/// cannot be loaded.
	/// </summary>
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	/// <summary>
	/// Name that actually loaded: either m_strFileName or its suffixed variant. CreateOctetsFile
	/// derives all output file names from it.
	/// </summary>
	private string m_strRealFileName;
	private bool m_bRealLoad;
	private bool m_bIsTabFile;
	private IFileReader m_pFileReader;
    /// <summary>
    /// Static, so it is shared by every instance. A value of 1 selects single-file binary data; any
    /// larger value selects chunked data with an index file.
    /// </summary>
    public static uint FileCount = 1;
    public KungfuGrowTable()
	{
	}

    /// <summary>
    /// Loads only the split-mode index, trying the plain name first and then the suffixed name, the
    /// same way RealLoad does. It returns at once when an index and a resolved file name already
    /// exist.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (null != m_oTableAbstract && null != m_strRealFileName)
        {
            return true;
        }
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFilePath = string.Empty;
        // Suffix insertion example: "Kungfu.txt" becomes "Kungfu_" + suffix + ".txt".
        // "Kungfu.txt.bytes" steps back past ".bytes" to the earlier dot, giving "Kungfu_" +
        // suffix + ".txt.bytes". A name with no dot just gets "_" + suffix appended.
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            string strExt = m_strFileName.Substring(nPos + 1);
            if (strExt == "bytes")
            {
                string strSub = m_strFileName.Substring(0, nPos);
                int nPos2 = strSub.LastIndexOf('.');
                if (nPos2 >= 0)
                    nPos = nPos2;
            }
            strFilePath = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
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
    /// Full load: tries m_strFileName, then the same name with the table-manager suffix inserted
    /// before the extension. On success it records whichever name worked in m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFilePath = string.Empty;
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            string strExt = m_strFileName.Substring(nPos + 1);
            if (strExt == "bytes")
            {
                string strSub = m_strFileName.Substring(0, nPos);
                int nPos2 = strSub.LastIndexOf('.');
                if (nPos2 >= 0)
                    nPos = nPos2;
            }
            strFilePath = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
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
    /// Does the actual read for one candidate name. Once m_bRealLoad is set, later calls return
    /// true without reading, whatever name is passed.
    /// </summary>
    public bool _RealLoad(string strFileName)
	{
		if( m_bRealLoad ) return true;
		if( strFileName==string.Empty ) return false;
		// Configs are cleared and chunk loaded flags reset, so a full load reads every chunk
		// again, even ones loaded earlier through GetKungfuGrowCfg.
		m_oMapCfg.Clear();
		if (null != m_oTableAbstract) m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		CLogProcessor.Instance().LOG_INF( "KungfuGrowTable::Load, Begin Load file '{0}'", strFileName );
        if (!m_bIsTabFile)
        {
            // The unmarshal order (key-to-line, line-to-key, configs) must match the marshal order
            // in CreateOctetsFile's single-file branch.
            if (FileCount == 1)
            {
                COctetsStream kOctetsStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, kOctetsStream))
                {
                    CLogProcessor.Instance().LOG_INF("KungfuGrowTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    kOctetsStream.UnMarshal(m_oMapKey2Line);
                    kOctetsStream.UnMarshal(m_oMapLine2Key);
                    kOctetsStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception e)
                {
                    CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // In split mode the passed name is the index file. Its per-chunk counts then drive
                // reading each chunk in ascending chunk index order, and the first chunk that
                // fails aborts the load.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (var item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, item.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        string strContent = m_pFileReader.ReadFile( strFileName );
		if( strContent==null || strContent.Equals(string.Empty) )
		{
			CLogProcessor.Instance().LOG_INF( "KungfuGrowTable::Load, Load file '{0}' fail", strFileName );
			return false;
		}
		TxtTabFile pFile = new TxtTabFile(false);
		if( !pFile.LoadContent( strContent ) )
		{
			CLogProcessor.Instance().LOG_CRI( "Load file '{0}' fail", strFileName );
			return false;
		}
	
		// Role ID of the previous row. A row whose RoleID cell is empty continues that role's
		// config.
		uint dwLastPassiveSkillID = 0;
		for( int i=0; i<pFile.GetRowCount(); ++i )
		{
			string value;
			pFile.GetUtf16StringWithoutEmpty( i, "RoleID", string.Empty, out value );
			
	        uint dwRoleID;
			pFile.GetUInt32( i, "RoleID", 0, out dwRoleID );
	        if( value==string.Empty && 0==i )
			{
				CLogProcessor.Instance().LOG_INF( "KungfuGrowTable::Load, Column name 'RoleID' is empty in Row {0}!", i+3 );
				m_bRealLoad = true;
				return true;
			}
			KungfuGrowCfg pCfg = null;
			// A new config starts when the row has a RoleID that differs from the previous row's,
			// and always for row 0. A repeated adjacent RoleID or an empty cell merges the row
			// into the previous config. A non-adjacent repeat of an existing ID fails the load.
			if( ( value != string.Empty && dwLastPassiveSkillID!=dwRoleID ) || 0==i )
			{
				if( null != _GetKungfuGrowCfg(dwRoleID) )
				{
					CLogProcessor.Instance().LOG_CRI( "KungfuGrowTable::Load, Error in line {0}, Key '{1}' already exists!", i+3, dwRoleID );
					return false;
				}
				pCfg = new KungfuGrowCfg();
				pCfg.m_dwRoleID = dwRoleID;
				m_oMapCfg[pCfg.m_dwRoleID] = pCfg;
				// Both directions are stored so lookups work by key and by line. The line recorded
				// for a role is the line of its first row.
				m_oMapKey2Line[pCfg.m_dwRoleID] = (uint)(i+3);
                m_oMapLine2Key[(uint)(i + 3)] = pCfg.m_dwRoleID;
			}
			else
			{
				dwRoleID = dwLastPassiveSkillID;
			}

			pCfg = _GetKungfuGrowCfg(dwRoleID);
			bool bSet = false; 
			EQuality eHeroQuality = EQuality.QUALITY_NONE;
			string strHeroQuality;
			pFile.GetUtf16StringWithoutEmpty(i, "HeroQuality", string.Empty, out strHeroQuality);
			// Rows with an empty HeroQuality add nothing to the config but still keep the current
			// role for following rows.
			bSet = (strHeroQuality != string.Empty);
			if (bSet)
			{
				if (strHeroQuality == string.Empty)
				{
					strHeroQuality = "EQuality.QUALITY_NONE";
				}
				try
				{
					// The cell text must parse as an EQuality member name or number. Anything else
					// aborts the whole load.
					eHeroQuality = (EQuality)System.Enum.Parse(typeof(EQuality), strHeroQuality);
				}
				catch (System.Exception e)
				{
					CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::Load, Column name 'HeroQuality' is error in Row {0}!", i + 3);
					return false;
				}
				
				List<uint> arrKungfuIDs = new List<uint>();
				string strValue;
				pFile.GetUtf16StringWithoutEmpty(i, "KungfuID", string.Empty, out strValue);
				// KungfuID is a '|'-separated list of unsigned integers. A later row with the same
				// quality for the same role replaces the earlier list.
				if (!OBBENOR.StringUtility.ToArray(strValue, '|', arrKungfuIDs))
				{
					CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::Load, Column name 'KungfuID' is error in Row {0}!", i + 3);
					return false;
				}
				pCfg.m_oKungfuIDMap[eHeroQuality] = arrKungfuIDs;
			}  
			dwLastPassiveSkillID = pCfg.m_dwRoleID;
		}
		
		m_bRealLoad = true;
		return true;
	}

    /// <summary>
    /// Stores the manager, reader, name and format for later use. With bRealLoad false, nothing is
    /// read here, and the first accessor call performs the load instead.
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
    /// Converts a loaded tab-file table into binary form. It refuses to run when the source is
    /// already binary, and loads the text table first if needed.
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
            COctetsStream kOctetsStream = new COctetsStream();
            kOctetsStream.Marshal(m_oMapKey2Line);
            kOctetsStream.Marshal(m_oMapLine2Key);
            kOctetsStream.Marshal(m_oMapCfg);
            // The single file is named after the loaded text file with ".bytes" appended, e.g.
            // "Kungfu.txt" becomes "Kungfu.txt.bytes".
            FileStream pFS = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            pFS.Write(kOctetsStream.Data(), 0, (int)kOctetsStream.Size());
            pFS.Flush();
            pFS.Close();
        }
        else
        {
            KungfuGrowTableAbstract oKungfuGrowTableAbstract = new KungfuGrowTableAbstract();
            uint dwEachFileCount = 0;
            // Chunk size is the ceiling of configs divided by FileCount. For example, 10 configs
            // with FileCount 3 gives 4 per chunk: chunks 1 and 2 get 4 each and chunk 3 gets the
            // remaining 2. An empty table gives 0, and no chunk file is written.
            if (0 == m_oMapCfg.Count % FileCount)
            {
                dwEachFileCount = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwEachFileCount = (uint)m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream kOctetsStream = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwSaveCount = 0;
            FileStream pFS = null;
            foreach (var node in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[node.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;
                kOctetsStream.Marshal(node.Key);
                kOctetsStream.Marshal(node.Value);
                oKungfuGrowTableAbstract.m_oMapKey2TableAbstractData[node.Key] = oTableAbstractData;
                dwSaveCount++;
                // dwSaveCount is the running count within the current chunk, so the last value
                // stored for a chunk index is that chunk's total.
                oKungfuGrowTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwSaveCount;
                // Chunk files are named real file name + index + ".bytes", e.g.
                // "Kungfu.txt2.bytes". _ReadLoadByFileIndex rebuilds the same name by replacing
                // ".txt." in the index file's name.
                if (dwSaveCount == dwEachFileCount)
                {
                    pFS = new FileStream(m_strRealFileName + wFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
                    pFS.Write(kOctetsStream.Data(), 0, (int)kOctetsStream.Size());
                    pFS.Flush();
                    pFS.Close();
                    kOctetsStream.Clear();
                    dwSaveCount = 0;
                    wFileIndex++;
                }
            }
            // Writes the last partial chunk. When the count divides evenly, the stream is already
            // empty here and no extra file appears.
            if (kOctetsStream.Size() > 0)
            {
                pFS = new FileStream(m_strRealFileName + wFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
                pFS.Write(kOctetsStream.Data(), 0, (int)kOctetsStream.Size());
                pFS.Flush();
                pFS.Close();
                kOctetsStream.Clear();
            }

            // Index file layout, read back in the same order by _RealLoadTableAbstract: a compact
            // count and the key/abstract-data pairs, then a compact count and the
            // chunk-index/count pairs.
            kOctetsStream.PushBackCompactUint32((uint)oKungfuGrowTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var node in oKungfuGrowTableAbstract.m_oMapKey2TableAbstractData)
            {
                kOctetsStream.Marshal(node.Key);
                kOctetsStream.Marshal(node.Value);
            }

            kOctetsStream.PushBackCompactUint32((uint)oKungfuGrowTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var node in oKungfuGrowTableAbstract.m_oMapFileIndex2Count)
            {
                kOctetsStream.Marshal(node.Key);
                kOctetsStream.Marshal(node.Value);
            }
            pFS = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            pFS.Write(kOctetsStream.Data(), 0, (int)kOctetsStream.Size());
            pFS.Flush();
            pFS.Close();
        }
        return true;
    }

    /// <summary>
    /// Returns a cached config when present. Otherwise, with a single file or a tab file, it
    /// performs the full load. In split mode it loads the index and then only the chunk holding
    /// this key. It returns null when the key is absent or loading fails.
    /// </summary>
    public KungfuGrowCfg GetKungfuGrowCfg(uint key)
	{   
		KungfuGrowCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) && null != pCfg)
		{
			return pCfg;
		}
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
            TableAbstractData oTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                return null;
            }
            // The chunk index from the index file is narrowed to ushort, matching how chunk
            // indices are stored. The result is read back from m_oMapCfg below, so a failed chunk
            // read yields null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}
	/// <summary>
	/// Looks only at configs already in memory and never triggers loading. It is used while parsing
	/// rows to detect duplicate role IDs.
	/// </summary>
	private KungfuGrowCfg _GetKungfuGrowCfg(uint key)
	{
		KungfuGrowCfg pCfg = null;
		if( !m_oMapCfg.TryGetValue(key, out pCfg) ) return null;
		return pCfg;
	}
	/// <summary>
	/// Always performs the full load, so in split mode every chunk is read. It returns the live
	/// internal map, not a copy.
	/// </summary>
	public SortedDictionary<uint, KungfuGrowCfg> GetAllKungfuGrowCfg()
	{
		if( !m_bRealLoad )
		{
            if (!RealLoad())
            {
                return null;
            }
		}
		return m_oMapCfg;
	}
	/// <summary>
	/// In split mode the index load fills m_oMapKey2Line, so lines are available without reading
	/// chunks. A missing key or a failed load returns 0.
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
        else if (!_LoadTableAbstract())
        {
            return 0;
        }
		uint dwLine;
		if( !m_oMapKey2Line.TryGetValue( key, out dwLine ) ) return 0;
		return dwLine;
	}

	/// <summary>
	/// The count comes from the key-to-line map, which in split mode holds every key in the index,
	/// loaded or not.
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
        else if (!_LoadTableAbstract())
        {
            return 0;
        }
		return (uint)m_oMapKey2Line.Count;
	}

	public bool GetKeyByLine( uint dwLine, out uint key )
	{
		key = 0;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return false;
            }
        }
        else if (!_LoadTableAbstract())
        {
            return false;
        }
		if( !m_oMapLine2Key.TryGetValue( dwLine, out key ) ) return false;
		return true;
	}

	/// <summary>
	/// Returns configs keyed by their source line, so iteration follows file order. Keys that
	/// cannot be resolved to a config are left out.
	/// </summary>
	public SortedDictionary<uint, KungfuGrowCfg> GetAllTableCfgSortByLine()
	{
		if( !m_bRealLoad )
		{
            if (!RealLoad())
            {
                return null;
            }
		}
		SortedDictionary<uint, KungfuGrowCfg> result = new SortedDictionary<uint, KungfuGrowCfg>();
		foreach( var node in m_oMapLine2Key )
		{
			KungfuGrowCfg pCfg = GetKungfuGrowCfg( node.Value );
			if( null!=pCfg ) result.Add( node.Key, pCfg );
		}
		return result;
	}
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, KungfuGrowCfg> m_oMapCfg = new SortedDictionary<uint, KungfuGrowCfg>();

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
    /// Reads one chunk of split binary data into m_oMapCfg. Indices start at 1, so 0 is rejected,
    /// and a missing index makes this fail.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (0 == wFileIndex)
        {
            return false;
        }
        if (null == m_oTableAbstract)
        {
            return false;
        }
        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }

        uint dwCount = 0;
        // A chunk with no recorded count, or a count of 0, is marked loaded without touching any
        // file.
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (0 == dwCount)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("KungfuGrowTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream kOctetsStream = new COctetsStream();
        // Derives the chunk file name from the index file name, e.g. "Kungfu.txt.bytes" with index
        // 2 becomes "Kungfu.txt2.bytes". A path without ".txt." is left unchanged.
        string strTemp = strFilePath.Replace(".txt.", ".txt" + wFileIndex + ".");
        if (!m_pFileReader.ReadOctetsFile(strTemp, kOctetsStream))
        {
            CLogProcessor.Instance().LOG_INF("KungfuGrowTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            // Reads exactly the recorded number of key/config pairs. Add throws on a key already
            // in m_oMapCfg, and the catch below turns that into a failure with the chunk left
            // unmarked.
            for (int i = 0; i < dwCount; i++)
            {
                uint dwRoleID = 0;
                KungfuGrowCfg cfg = new KungfuGrowCfg();
                kOctetsStream.UnMarshal(ref dwRoleID);
                kOctetsStream.UnMarshal(cfg);
                m_oMapCfg.Add(dwRoleID, cfg);
            }
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }
    /// <summary>
    /// Parses the index file and only applies to split binary data. It returns false for FileCount
    /// 1, tab files or an empty name, and true at once if an index is already held.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (null != m_oTableAbstract)
        {
            return true;
        }
        if (1 == FileCount)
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

        KungfuGrowTableAbstract oTableAbstract = new KungfuGrowTableAbstract();
        CLogProcessor.Instance().LOG_INF("KungfuGrowTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream kOctetsStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, kOctetsStream))
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwCount = 0;
            kOctetsStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                uint dwKey = 0;
                TableAbstractData oData = new TableAbstractData();
                kOctetsStream.UnMarshal(ref dwKey);
                kOctetsStream.UnMarshal(oData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(dwKey, oData);
            }
            kOctetsStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                ushort wFileIndex = 0;
                uint dwFileIndex2Count = 0;
                kOctetsStream.UnMarshal(ref wFileIndex);
                kOctetsStream.UnMarshal(ref dwFileIndex2Count);
                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileIndex2Count);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception e)
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        // The index is published only after the whole file parsed. It then seeds both line maps,
        // so line and count queries work before any chunk is read.
        m_oTableAbstract = oTableAbstract;
        foreach (var pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[pair.Key] = pair.Value.m_dwLine;
            m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
        }
        return true;
    }

    /// <summary>
    /// Exposes the split-mode index, which is null until _RealLoadTableAbstract succeeds.
    /// </summary>
    public KungfuGrowTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    private KungfuGrowTableAbstract m_oTableAbstract;

	public bool Check()
	{
		return true;
	}
	public void InitUserData()
	{
	}
}
