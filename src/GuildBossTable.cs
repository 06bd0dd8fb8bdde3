/*
 * Holds guild boss configuration rows keyed by BossID, plus two-way maps between each key and its
 * source line. The rows come either from a tab-separated text file or from binary octets files.
 * Load only records the manager, reader, file name and format. The actual read happens in
 * RealLoad, either at once or lazily on the first accessor, and it tries the given name before a
 * variant that carries the table manager's suffix. CreateOctetsFile turns a parsed tab table into
 * binary form, as one file or, when the static FileCount is above 1, as numbered part files plus
 * an index file, from which lookups later read only the part holding the wanted key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

public class GuildBossTable
{
    /// <summary>
    /// Supplies m_strTableFileNameSuffix, which is used to build the fallback file name when the
    /// plain name fails to load.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Set to whichever name, plain or suffixed, actually loaded; CreateOctetsFile builds its
    /// output paths from it, so it must be set before that method writes.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Becomes true only after a full load succeeds, and from then on _RealLoad returns at once
    /// without rereading.
    /// </summary>
    private bool m_bRealLoad;
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;
    private GuildBossTableAbstract m_oTableAbstract;

    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Config objects keyed by BossID; in split binary mode this fills one part file at a time as
    /// lookups need them.
    /// </summary>
    private SortedDictionary<uint, GuildBossConfig> m_oMapCfg = new SortedDictionary<uint, GuildBossConfig>();

	/// <summary>
	/// Shared by every instance: 1 means a single binary file, and any higher value means that many
	/// part files plus an index file.
	/// </summary>
	public static uint FileCount = 1;
    
    public GuildBossTable()
    {

    }

    /// <summary>
    /// Index data for split binary mode: a loaded flag and a row count for each part number
    /// (starting at 1), and each key's line and part number.
    /// </summary>
    public class GuildBossTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }

    /// <summary>
    /// Loads the split-mode index only when none is cached or no real name is recorded yet. It
    /// tries the plain name first, then the suffixed name, using the same name rule as RealLoad.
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

		string strRealFileName = string.Empty;
		int dotIdx = m_strFileName.LastIndexOf('.');
		if (dotIdx >= 0)
		{
			if (m_strFileName.Substring(dotIdx + 1) == "bytes")
			{
				int tmp = m_strFileName.Substring(0, dotIdx).LastIndexOf('.');
				if (tmp >= 0)
				{
					dotIdx = tmp;
				}
			}

			strRealFileName = m_strFileName.Substring(0, dotIdx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIdx);
		}
		else
		{
			strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoadTableAbstract(strRealFileName))
		{
			m_strRealFileName = strRealFileName;

			return true;
		}

		return false;
	}

    /// <summary>
    /// Tries the configured name first and then a suffixed variant, recording whichever succeeded
    /// as the real file name.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;

            return true;
        }

        // Example: with suffix S, "GuildBoss.txt" becomes "GuildBoss_S.txt", "GuildBoss.txt.bytes"
        // becomes "GuildBoss_S.txt.bytes" because the suffix goes before the dot ahead of "bytes",
        // and "GuildBoss" becomes "GuildBoss_S".
        string strRealFileName = string.Empty;
        int dotIdx = m_strFileName.LastIndexOf('.');
        if (dotIdx >= 0)
        {
            if (m_strFileName.Substring(dotIdx + 1) == "bytes")
            {
                int tmp = m_strFileName.Substring(0, dotIdx).LastIndexOf('.');
                if (tmp >= 0)
                {
                    dotIdx = tmp;
                }
            }

            strRealFileName = m_strFileName.Substring(0, dotIdx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIdx);
        }
        else
        {
            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strRealFileName))
        {
            m_strRealFileName = strRealFileName;

            return true;
        }

        return false;
    }

    /// <summary>
    /// Fills the config and line maps from one file, either by parsing tab text or by reading
    /// binary. A failed attempt returns false so that RealLoad can retry with the other name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad) return true;
        if (strFileName == string.Empty) return false;

        // Clearing the configs also means resetting every part's loaded flag, so the lazy per-part
        // cache never claims rows that are no longer in memory.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            foreach (ushort wIdx in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIdx] = false;
            }
        }

        CLogProcessor.Instance().LOG_INF("GuildBossTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
			if(FileCount == 1)
			{
				COctetsStream stream = new COctetsStream();
			    if (!m_pFileReader.ReadOctetsFile(strFileName, stream))
			    { 
					CLogProcessor.Instance().LOG_INF("GuildBossTable::Load, Load file '{0}' fail", strFileName); 
					return false; 
				}

			    try
			    {
                    // The read order must match the order in which CreateOctetsFile writes in
                    // single-file mode: key-to-line, then line-to-key, then configs.
                    stream.UnMarshal(m_oMapKey2Line);
                    stream.UnMarshal(m_oMapLine2Key);
                    stream.UnMarshal(m_oMapCfg);
			    }
			    catch( Exception )
			    {
					CLogProcessor.Instance().LOG_CRI("GuildBossTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName); 
				    return false;
			    }
			}
			else
			{
			    // Split mode: the index supplies the line maps and per-part counts, and then every
			    // listed part is read to make the load complete.
			    if (!_RealLoadTableAbstract(strFileName))
			    {
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName); 
				    return false;
			    }

				foreach(KeyValuePair<ushort, uint> kvi in m_oTableAbstract.m_oMapFileIndex2Count)
                {
					if(!_ReadLoadByFileIndex(strFileName, kvi.Key))
					{
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvi.Key.ToString());
						return false;
					}
				}
			}

            m_bRealLoad = true;

            return true;
        }
        else //file is tab file
        {
            string content = m_pFileReader.ReadFile(strFileName);
            if (content == null || content.Equals(string.Empty))
            {
                CLogProcessor.Instance().LOG_INF("GuildBossTable::Load, Load file '{0}' fail", strFileName); 
                return false;
            }

            TxtTabFile oTab = new TxtTabFile(false);

            if (!oTab.LoadContent(content))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);

                return false;
            }

            // Holds the BossID of the previous row, so rows that repeat it or leave BossID blank
            // count as continuations of that boss rather than new entries.
            uint keyIndex = 0;

            for (Int32 dwRow = 0; dwRow < oTab.GetRowCount(); dwRow++)
            {
                {
                    string strTmpstr;
                    {
                        oTab.GetUtf16StringWithoutEmpty(dwRow, "BossID", String.Empty, out strTmpstr);
                        uint dwTmpUint = 0;
                        oTab.GetUInt32(dwRow, "BossID", 0, out dwTmpUint);
                        // An empty BossID in the first row is taken to mean an empty table, which
                        // still counts as a successful load.
                        if (strTmpstr == String.Empty && dwRow == 0)
                        {
                            CLogProcessor.Instance().LOG_INF("GuildBossTable::Load, Column name 'BossID' is empty in Row {0}!",
                                dwRow + 3);
                            m_bRealLoad = true;
                            return true;
                        }

                        GuildBossConfig oCfg = null;

                        if ((strTmpstr != String.Empty && keyIndex != dwTmpUint) || dwRow == 0)
                        {
                            // A key seen again after a different key in between counts as a
                            // duplicate and fails the whole load.
                            if (_GetGuildBossConfig(dwTmpUint) != null)
                            {
                                CLogProcessor.Instance().LOG_CRI("GuildBossTable::Load, Error in line {0}, Key '{1}' already exists!",
                                    dwRow + 3, dwTmpUint);
                                return false; 
                            }

                            oCfg = new GuildBossConfig();

                            oCfg.m_dwBossID = dwTmpUint;
                            oTab.GetUInt16(dwRow, "Position", 0, out oCfg.m_wPosition);

                            string tmp;
                            oTab.GetUtf16StringWithoutEmpty(dwRow, "PrePosition", string.Empty, out tmp);
                            // The pipe-separated PrePosition text is parsed into the ushort list,
                            // and a parse failure aborts the load.
                            if( !StringUtility.ToArray<ushort>(tmp, '|', oCfg.m_oPrePosition) )
                            {
                              CLogProcessor.Instance().LOG_CRI("GuildBossTable::Load, Column name 'PrePosition' is error in Row {0}!", dwRow + 3); 
                              return false;
                            }

                            oTab.GetUInt16(dwRow, "MapID", 0, out oCfg.m_wMapID);
                            oTab.GetUInt32(dwRow, "BossDropID", 0, out oCfg.m_dwBossDropID);
                            oTab.GetUInt32(dwRow, "FinalDropID", 0, out oCfg.m_dwFinalDropID);
                            oTab.GetUInt32(dwRow, "GuildExp", 0, out oCfg.m_dwGuildExp);

                            m_oMapCfg[oCfg.m_dwBossID] = oCfg;

                            m_oMapKey2Line[oCfg.m_dwBossID] = (uint)(dwRow + 3);
                            m_oMapLine2Key[(uint)(dwRow + 3)] = oCfg.m_dwBossID;
                        }
                        else
                        {
                            dwTmpUint = keyIndex;
                        }

						// Both branches lead here, so the key tracked for the next row is the
						// config that this row created or continued.
						oCfg = _GetGuildBossConfig(dwTmpUint);
          	            keyIndex = oCfg.m_dwBossID;
                    }
                }
            }

            m_bRealLoad = true;

            return true;
        }  //file is tab file

    }

    /// <summary>
    /// 初始化（加载）文件。
    /// </summary>
    /// <param name="strFileName">文件路径</param>
    /// <param name="pFileReader">文件读取器</param>
    /// <param name="bRealLoad">是否实际加载文件</param>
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
    /// Writes binary files from a parsed tab table; it returns false when the table itself was
    /// loaded from binary.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (!m_bRealLoad && !RealLoad())
            return false;

		if( FileCount == 1 )
		{
			COctetsStream stream = new COctetsStream();
            stream.Marshal(m_oMapKey2Line);
            stream.Marshal(m_oMapLine2Key);
            stream.Marshal(m_oMapCfg);

			// Create truncates any existing file, so no old bytes remain past the new data.
			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
        	byte[] bytes = stream.Data();
        	fs.Write(bytes, 0, (int)stream.Size());
        	fs.Flush();
       	 	fs.Close();
		}
		else
		{
			GuildBossTableAbstract oTableAbstract = new GuildBossTableAbstract();

			// Each part holds the row count divided by FileCount, rounded up. Example: 10 rows
			// with FileCount 3 gives 4 per part, so parts 1 and 2 get 4 rows and part 3 gets the
			// remaining 2.
			uint eachObjCount = 0;
			if ((uint)m_oMapCfg.Count % FileCount == 0)
			{
				eachObjCount = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				eachObjCount = (uint)m_oMapCfg.Count / FileCount + 1;
			}

			COctetsStream stream = new COctetsStream();
			
			ushort wFileIndex = 1;
			uint dwHasWiriteCount = 0;
			FileStream fs = null;
			foreach(KeyValuePair<uint, GuildBossConfig> kv in m_oMapCfg)
			{
				TableAbstractData tableData = new TableAbstractData();
				tableData.m_dwLine = m_oMapKey2Line[kv.Key];
                tableData.m_dwIndex = wFileIndex;
				
				stream.Marshal(kv.Key);
                stream.Marshal(kv.Value);

				oTableAbstract.m_oMapKey2TableAbstractData[kv.Key] = tableData;

                ++dwHasWiriteCount;
				// The value stored here is the running count within the current part, so once the
				// part is written it holds that part's final row count, which _ReadLoadByFileIndex
				// later reads as its loop bound.
				oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwHasWiriteCount;

				if (dwHasWiriteCount == eachObjCount)
				{
					// Part files are named after the real name plus the part number. Example:
					// "GuildBoss.txt" gives "GuildBoss.txt1.bytes", which _ReadLoadByFileIndex
					// reaches by turning ".txt." into ".txt1." in "GuildBoss.txt.bytes".
					fs = new FileStream(m_strRealFileName + (wFileIndex).ToString() + ".bytes", FileMode.Create, FileAccess.Write);
		        	byte[] bytes = stream.Data();
		        	fs.Write(bytes, 0, (int)stream.Size());
		        	fs.Flush();
		       	 	fs.Close();
					stream.Clear();
					dwHasWiriteCount = 0;

					++wFileIndex;
				}
			} //foreach

			// Flushes the last part when the rows do not fill it exactly; the stream is cleared
			// here or inside the loop, so the index below starts from an empty stream.
			if (stream.Size() > 0)
			{
				fs = new FileStream(m_strRealFileName + (wFileIndex).ToString() + ".bytes", FileMode.Create, FileAccess.Write);
		       	byte[] bytes = stream.Data();
		       	fs.Write(bytes, 0, (int)stream.Size());
		       	fs.Flush();
		      	fs.Close();
		       	stream.Clear();
			}


            // Index layout: a compact count of key entries, each a key and its line and part data,
            // then a compact count of part entries, each a part number and its row count.
            // _RealLoadTableAbstract reads the same order.
            stream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
						foreach(KeyValuePair<uint, TableAbstractData> kv in oTableAbstract.m_oMapKey2TableAbstractData)
						{
						    stream.Marshal(kv.Key);
						    stream.Marshal(kv.Value);
						}
	
						stream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
						foreach(KeyValuePair<ushort, uint> kv in oTableAbstract.m_oMapFileIndex2Count)
						{
						    stream.Marshal(kv.Key);
						    stream.Marshal(kv.Value);
						}
	
			fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
        	byte[] bytes2 = stream.Data();
        	fs.Write(bytes2, 0, (int)stream.Size());
        	fs.Flush();
       	 	fs.Close();
		}
		
        return true;
    }

    /// <summary>
    /// Returns a cached config first. Otherwise single-file and tab modes load the whole table,
    /// while split mode loads the index and then only the part listed for this key.
    /// </summary>
    public GuildBossConfig GetGuildBossConfig(uint key)
    {
        GuildBossConfig oCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oCfg) && oCfg != null)
        {
            return oCfg;
        }
		
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			    return null;
		}
		else
		{
			if (!_LoadTableAbstract())
			    return null;

			TableAbstractData tableData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tableData))
			{
				return null;
			}

			// The success of the part read is not checked here; the final lookup simply returns
			// null when the part did not supply the key.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)tableData.m_dwIndex);
		}

        oCfg = null;
        m_oMapCfg.TryGetValue(key, out oCfg);
        return oCfg;
    }

    /// <summary>
    /// A plain map lookup with no loading, used while parsing so that checking for duplicates does
    /// not trigger another load.
    /// </summary>
    private GuildBossConfig _GetGuildBossConfig(uint key)
    {
        GuildBossConfig oCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oCfg))
        {
            return null;
        }

        return oCfg;
    }

    /// <summary>
    /// Forces a full load, reading every part in split mode, and returns the internal map itself.
    /// </summary>
    public SortedDictionary<uint, GuildBossConfig> GetAllGuildBossConfig()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;

        return m_oMapCfg;
    }

    /// <summary>
    /// In split mode only the index is needed, because the index fills the key-to-line map. Returns
    /// 0 for an unknown key or a failed load.
    /// </summary>
    public uint GetLineByKey(uint key)
    {
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			    return 0;
		}
		else
		{
			if (!_LoadTableAbstract())
			return 0;
		}

        uint line;
        if (!m_oMapKey2Line.TryGetValue(key, out line))
        {
            return 0;
        }
        else
        {
            return line;
        }
    }

    /// <summary>
    /// Counts the entries in the key-to-line map, so in split mode it reports the row total without
    /// reading any part file.
    /// </summary>
    public uint GetCount()
    {
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			    return 0;
		}
		else
		{
			if (!_LoadTableAbstract())
			return 0;
		}

        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// key is set to 0 before any check, so it is 0 whenever the method returns false.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0;

		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			    return false;
		}
		else
		{
			if (!_LoadTableAbstract())
			return false;
		}

        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds a new map keyed by source line, so iterating it gives rows in file order rather than
    /// in BossID order.
    /// </summary>
    public SortedDictionary<uint, GuildBossConfig> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
            return null;

        SortedDictionary<uint, GuildBossConfig> oMapSortTableCfg = new SortedDictionary<uint, GuildBossConfig>();

        foreach (KeyValuePair<uint, uint> kv in m_oMapLine2Key)
        {
            GuildBossConfig oTableCfg = GetGuildBossConfig(kv.Value);

            if (oTableCfg != null)
                oMapSortTableCfg.Add(kv.Key, oTableCfg);
        }

        return oMapSortTableCfg;
    }

    /// <summary>
    /// Stays false in split mode while parts are loaded one at a time through GetGuildBossConfig,
    /// because only a full load sets it.
    /// </summary>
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
    /// Reads one part file into the config map and marks it loaded. Part numbers start at 1, so 0
    /// is rejected, and an index must already be present.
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

        bool bIsLoad = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bIsLoad) && bIsLoad)
        {
            return true;
        }

        uint count = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out count);

        // A part with no recorded count, whether unknown or empty, is marked loaded without
        // touching the disk.
        if (count == 0)
        {
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
        }

        CLogProcessor.Instance().LOG_INF("GuildBossTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream stream = new COctetsStream();
        string strTempPath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strTempPath, stream))
        {
            CLogProcessor.Instance().LOG_INF("GuildBossTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);

            return false;
        }

        try
        {
            for (uint i = 0; i < count; ++i)
            {
                uint key = 0;
                GuildBossConfig oValue= new GuildBossConfig();
                stream.UnMarshal(ref key);

				stream.UnMarshal(oValue);

                // A key already in the map makes Add throw; the catch below reports that as an
                // unmarshal failure and leaves the part marked not loaded.
                m_oMapCfg.Add(key, oValue);
            }
        }
        catch( Exception )
        {
            CLogProcessor.Instance().LOG_CRI("GuildBossTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        
        return true;
    }

    /// <summary>
    /// Once an index is cached, it returns true at once whatever path is passed. It refuses
    /// single-file and tab modes so that callers fall back to other names.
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

		// Parsing goes into a local object that is published only after both sections read
		// successfully, so a failure leaves no index and a later call can retry.
		GuildBossTableAbstract oTableAbstract = new GuildBossTableAbstract();

        CLogProcessor.Instance().LOG_INF("GuildBossTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream stream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, stream))
        {
            CLogProcessor.Instance().LOG_CRI("GuildBossTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);

            return false;
        }

        try
        {
            uint count = 0;
            stream.PopFrontCompactUint32(ref count);
            for (uint i = 0; i < count; ++i)
            {
                uint key = 0;
                TableAbstractData v = new TableAbstractData();
                stream.UnMarshal(ref key);
                stream.UnMarshal(v);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, v);
            }
			
			stream.PopFrontCompactUint32(ref count);
            for (uint i = 0; i < count; ++i)
            {
                ushort key = 0;
                uint value = 0;
                stream.UnMarshal(ref key);
                stream.UnMarshal(ref value);
                oTableAbstract.m_oMapFileIndex2Count.Add(key, value);
				oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch(Exception )
        {
            CLogProcessor.Instance().LOG_CRI("GuildBossTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);

            return false;
        }

        m_oTableAbstract = oTableAbstract;
		
        // Copies each key's line into both line maps, which lets line and count queries work
        // before any part file is read.
        foreach(KeyValuePair<uint, TableAbstractData> kv in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
		    m_oMapKey2Line[kv.Key] = kv.Value.m_dwLine;
		    m_oMapLine2Key[kv.Value.m_dwLine] = kv.Key;
		}

        return true;
    }

    public GuildBossTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Performs no validation and always reports success.
    /// </summary>
    public bool Check()
    {
        return true;
    }

}
