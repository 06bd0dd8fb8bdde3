/*
 * Keeps map configuration records, keyed by a 16-bit map ID. It loads them from one of three
 * sources: a tab-separated text table, a single binary file, or, when the static FileCount is
 * above 1, a binary index file plus numbered binary part files. Load records the source and may
 * read it at once; otherwise each getter loads on first use. That is either the whole table
 * through RealLoad and _RealLoad, or, in split binary mode, only the index and then the part
 * holding the requested key. CreateOctetsFile writes a loaded text table in the binary forms this
 * class reads back, and every path fills the same cache and key/line maps.
 */
using System;
using System.Collections.Generic;
using System.IO;

using OBBENOR;

public class MapCfgTable
	{
	    CTableMgr                       	m_oTableMgr;                // 表的管理者
	    String                          	m_strFileName;              // the cfg file name
	    /// <summary>
	    /// Set to whichever name actually loaded, m_strFileName or its suffixed variant;
	    /// CreateOctetsFile builds its output names from it and GetMapCfg passes it to
	    /// _ReadLoadByFileIndex.
	    /// </summary>
	    String								m_strRealFileName;			// the real cfg file name
	    /// <summary>
	    /// Set only by a complete load; per-key loads of split parts leave it false.
	    /// </summary>
	    bool                            	m_bRealLoad;                // the cfg is real loaded or not
	    bool                            	m_bIsTabFile;               // the file is a tab file or not
	    IFileReader                     	m_pFileReader;              // the file reader

	    /// <summary>
	    /// Stays null unless a split binary index has been read; _RealLoadTableAbstract is the only
	    /// place that assigns it.
	    /// </summary>
	    MapCfgTableAbstract					m_oTableAbstract = null;
	    /// <summary>
	    /// Filled by a full load or, in split mode, straight from the index file, so line lookups
	    /// and counts work without reading any data part.
	    /// </summary>
	    SortedDictionary<ushort, uint>  	m_oMapKey2Line = new SortedDictionary<ushort, uint>();  // key与行号对照表
	    SortedDictionary<uint, ushort>      m_oMapLine2Key = new SortedDictionary<uint, ushort>();  // 行号与key对照表
	    /// <summary>
	    /// In split mode this may hold only the records of the parts loaded so far.
	    /// </summary>
	    SortedDictionary<ushort,MapCfg> 	m_oMapCfg = new SortedDictionary<ushort,MapCfg>(); // 缓存

	    /// <summary>
	    /// Static, so it sets the binary layout for every table at once: 1 means one binary file,
	    /// any larger value means an index plus parts. Reading only checks whether it equals 1,
	    /// since the number of parts comes from the index file itself.
	    /// </summary>
	    public static uint					FileCount = 1;

	    /// <summary>
	    /// In-memory form of the split index: each key's source line and part index, each part's
	    /// record count, and a per-part loaded flag that exists only in memory and is never written
	    /// to disk.
	    /// </summary>
	    public class MapCfgTableAbstract
	    {
	        public SortedDictionary<ushort,bool>            	m_oMapFileIndex2Loaded = new SortedDictionary<ushort,bool>();       
	        public SortedDictionary<ushort,uint>            	m_oMapFileIndex2Count = new SortedDictionary<ushort,uint>();     
	        public SortedDictionary<ushort,TableAbstractData>   m_oMapKey2TableAbstractData = new SortedDictionary<ushort,TableAbstractData>();     
	    };
	    
	    /// <summary>
	    /// Loads the split index on demand, trying m_strFileName first and then the suffixed name.
	    /// The early return needs both the index and m_strRealFileName, because GetMapCfg later
	    /// passes m_strRealFileName to _ReadLoadByFileIndex to derive part names.
	    /// </summary>
	    bool _LoadTableAbstract()
	    {
	        if (m_oTableAbstract != null && m_strRealFileName != null)
	        {
	            return true;
	        }
	        
	        if (_RealLoadTableAbstract(m_strFileName) == true)
	        {
	            m_strRealFileName = m_strFileName;
	            return true;
	        }
	        
	        String strRealFileName = String.Empty;
	        // Example with suffix S: for "MapCfg.txt.bytes" the last dot precedes "bytes", so pos
	        // moves back to the dot before "txt", giving "MapCfg_S.txt.bytes". "MapCfg.txt" gives
	        // "MapCfg_S.txt", and "Map.bytes", with no earlier dot, gives "Map_S.bytes".
	        int pos = m_strFileName.LastIndexOf('.');
	        if (pos >= 0)
	        {
	            if (m_strFileName.Substring(pos+1) == "bytes")
	            {
	                int pos2 = m_strFileName.Substring(0,pos).LastIndexOf('.');
	                if (pos2 >= 0)
	                {
	                    pos = pos2;
	                }
	            }

	            strRealFileName = m_strFileName.Substring(0,pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);	            
	        }
	        else
	        {
	            // With no dot at all the suffix is simply appended: "MapCfg" becomes "MapCfg_S".
	            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
	        }	    
	        
	        if (_RealLoadTableAbstract(strRealFileName) == true)
	        {
	            m_strRealFileName = strRealFileName;
	            return true;
	        }
	        
	        return false;
	                
	    }

	    // 真正从硬盘中加载表
	    public bool RealLoad()
	    {        
	        // Tries the plain name first and falls back to the suffixed name built the same way as
	        // in _LoadTableAbstract. A failed first attempt may leave partial records, but the
	        // second _RealLoad clears the cache before reading again.
	        if (_RealLoad(m_strFileName) == true)
	        {
	            m_strRealFileName = m_strFileName;
	            return true;
	        }
	        
	        String strRealFileName = String.Empty;
	        int pos = m_strFileName.LastIndexOf('.');
	        if (pos >= 0)
	        {
	            if (m_strFileName.Substring(pos+1) == "bytes")
	            {
	                int pos2 = m_strFileName.Substring(0,pos).LastIndexOf('.');
	                if (pos2 >= 0)
	                {
	                    pos = pos2;
	                }
	            }

	            strRealFileName = m_strFileName.Substring(0,pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);	            
	        }
	        else
	        {
	            strRealFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
	        }	    
	        
	        if (_RealLoad(strRealFileName) == true)
	        {
	            m_strRealFileName = strRealFileName;
	            return true;
	        }
	        
	        return false;
	    }
	    
	    /// <summary>
	    /// Fills the whole table from strFileName, choosing the source by m_bIsTabFile and
	    /// FileCount. It returns true at once once a full load has happened, so repeat calls never
	    /// reread. On failure m_bRealLoad stays false and a later call retries, though records read
	    /// before the failure stay cached until that retry clears them.
	    /// </summary>
	    public bool _RealLoad(String strFileName)
	    {
	        if (m_bRealLoad == true)
	        {
	            return true;
	        }

	        if (strFileName == String.Empty)
	        {
	            return false;
	        }
	        
	        // Clears the cache and marks every split part not loaded. The key/line maps keep
	        // whatever they already hold, including lines filled from the split index.
	        m_oMapCfg.Clear();
	        if (m_oTableAbstract != null)
	        {
	            // Keys are copied to a list first because assigning through the indexer while
	            // enumerating the dictionary's own Keys can invalidate the enumeration. Without
	            // this reset, parts read earlier by GetMapCfg would be skipped after the cache is
	            // cleared and their records would be missing.
	            foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
	            {
	                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
	            }
	        }

	        CLogProcessor.Instance().LOG_INF("MapCfgTable::Load, Begin Load file '{0}'", strFileName);

	        if (m_bIsTabFile == false)
	        {
	            if (FileCount == 1)
	            {
	        
	                // The three maps are read in the order CreateOctetsFile writes them: key to
	                // line, line to key, then the records.
	                COctetsStream oOctetsStream = new COctetsStream();
	                
	                if (m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream) == false)
	                {
	                    CLogProcessor.Instance().LOG_INF("MapCfgTable::Load, Load file '{0}' fail", strFileName);
	                    return false;
	                }
                    
                    try
                    {
                        oOctetsStream.UnMarshal(m_oMapKey2Line);
                        oOctetsStream.UnMarshal(m_oMapLine2Key);
                        oOctetsStream.UnMarshal(m_oMapCfg);
                    }
                    catch (Exception ex)
	                {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                        return false;
	                }
	            }
	            else
	            {
	                // Split mode reads the index, which returns at once if already read, then
	                // every part the index lists. Because the loaded flags were reset above, each
	                // part is read again into the emptied cache.
	                if(_RealLoadTableAbstract(strFileName) == false)
	                {
	                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                        return false;
	                }
	                
	                foreach(KeyValuePair<ushort, uint>vt in m_oTableAbstract.m_oMapFileIndex2Count)
	                {
	                    if(_ReadLoadByFileIndex(strFileName,vt.Key) == false)
	                    {                   
	                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, vt.Key);
                            return false; 
	                    }    
	                
	                }
	            
	            }
	            
	            
	            m_bRealLoad = true;
                return true;
	            
	        }
	        else
	        {
	            // Text path: unreadable or empty content counts as a failed load.
	            String strFileContent = m_pFileReader.ReadFile(strFileName);
                if (strFileContent == null || strFileContent.Equals(String.Empty))
                {
                    CLogProcessor.Instance().LOG_INF("MapCfgTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                // 文件加载到内存中
                TxtTabFile TabFile = new TxtTabFile(false);
                if (TabFile.LoadContent(strFileContent) == false)
                {
                    CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                    return false;
                }

                // Holds the MapID of the record the previous row belonged to, so that rows without
                // their own MapID can be attached to it.
                ushort key = 0;
                for (int dwRow = 0; dwRow < TabFile.GetRowCount(); dwRow++)
                {
                    
                    //0
                    String  MapIDStr;
                    TabFile.GetUtf16StringWithoutEmpty(dwRow, "MapID",string.Empty, out MapIDStr);   
                    
                    ushort  MapID = 0;
                    TabFile.GetUInt16(dwRow, "MapID", 0, out MapID);
                    
                    // A blank MapID on the first row means an empty table: it is marked loaded and
                    // no record is stored.
                    if(MapIDStr == string.Empty && dwRow == 0)
                    {
                        CLogProcessor.Instance().LOG_INF("MapCfgTable::Load, Column name 'MapID' is empty in Row {0}!", dwRow+3);
                        m_bRealLoad = true;
                        return true;
                    }
                    
                    MapCfg mapCfg = null;
                    // && binds tighter than ||, so a new record starts on the first row, or on any
                    // row whose MapID is filled in and differs from the previous row's. A blank
                    // MapID, or a repeat of the one just above, makes the row a continuation.
                    // Example: IDs 5, blank, 5, 7 give records 5 and 7, with the second and third
                    // rows adding to record 5.
                    if (MapIDStr != string.Empty && key != MapID || dwRow ==0)
                    {
                    
                        // A MapID that reappears after a different one is rejected, since only
                        // consecutive rows may extend a record. The cache was cleared at the
                        // start, so only records from this load count.
                        if (_GetMapCfg(MapID) != null)
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Error in line {0}, Key '{1}' already exists!", dwRow + 3, MapID);
                            return false;
                        }


                        mapCfg = new MapCfg();                                            
                        mapCfg.m_wMapID = MapID;                    
            	        // 1
                        String MapType;
                        // EMT_HOME is passed as the default value. Any text Enum.Parse cannot turn
                        // into an EMapType aborts the whole load, leaving m_bRealLoad false.
                        TabFile.GetUtf16StringWithoutEmpty(dwRow, "MapType", "EMT_HOME", out MapType);  
                        try
                        {
                            mapCfg.m_eMapType = (EMapType)Enum.Parse(typeof(EMapType), MapType);
                        }
                        catch (Exception ex)
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'MapType' is error in Row {0}!", dwRow + 3);
                            return false;
                        }        
            	        // 2
                        TabFile.GetUtf16String(dwRow, "MapName", string.Empty, out mapCfg.m_strMapName);  
            
            	        // 3
                        TabFile.GetFloat(dwRow, "CameraParam.X", 0.0f, out mapCfg.m_oCameraParam.m_fX);  
            
            	        // 4
                        TabFile.GetFloat(dwRow, "CameraParam.Y", 0.0f, out mapCfg.m_oCameraParam.m_fY);  
            
            	        // 5
                        TabFile.GetFloat(dwRow, "CameraParam.Z", 0.0f, out mapCfg.m_oCameraParam.m_fZ);  
            
            	        // 6
                        TabFile.GetFloat(dwRow, "CameraMaxDistance", 0.0f, out mapCfg.m_fCameraMaxDistance);  
            
            	        // 7
                        TabFile.GetUtf16String(dwRow, "CameraCutScene", string.Empty, out mapCfg.m_strCameraCutScene);  
            
            	        // 8
                        TabFile.GetFloat(dwRow, "BornPosition.X", 0.0f, out mapCfg.m_oBornPosition.m_fX);  
            
            	        // 9
                        TabFile.GetFloat(dwRow, "BornPosition.Y", 0.0f, out mapCfg.m_oBornPosition.m_fY);  
            
            	        // 10
                        TabFile.GetFloat(dwRow, "BornPosition.Z", 0.0f, out mapCfg.m_oBornPosition.m_fZ);  
            
            	        // 11
                        TabFile.GetFloat(dwRow, "BornFaceTo", 0.0f, out mapCfg.m_fBornFaceTo);  
            
                        // 21
                        TabFile.GetFloat(dwRow, "ArenaBornPosition.X", 0.0f, out mapCfg.m_oArenaBornPosition.m_fX);

                        // 22
                        TabFile.GetFloat(dwRow, "ArenaBornPosition.Y", 0.0f, out mapCfg.m_oArenaBornPosition.m_fY);

                        // 23
                        TabFile.GetFloat(dwRow, "ArenaBornPosition.Z", 0.0f, out mapCfg.m_oArenaBornPosition.m_fZ);
            
            	        // 12
                        TabFile.GetUInt16(dwRow, "ChapterID", 0, out mapCfg.m_wChapterID);  
            
            	        // 13
                        TabFile.GetUInt16(dwRow, "PrerequisiteChapterID", 0, out mapCfg.m_wPrerequisiteChapterID);  
            
            	        // 14
                        TabFile.GetUInt16(dwRow, "PrerequisiteChapterDifficulty", 0, out mapCfg.m_wPrerequisiteChapterDifficulty);  
            
            	        // 15
                        TabFile.GetUInt16(dwRow, "PrerequisiteLevel", 0, out mapCfg.m_wPrerequisiteLevel);  
            
            	        // 16
                        TabFile.GetUtf16String(dwRow, "MapResource", string.Empty, out mapCfg.m_strMapResource);  
            
            	        // 17
                        TabFile.GetUtf16String(dwRow, "NpcWavePath", string.Empty, out mapCfg.m_strNpcWavePath);  
            
            	        // 18
                        String CampaignMissionType;
                        // Same parsing as MapType, with ECMT_INVALID passed as the default value.
                        TabFile.GetUtf16StringWithoutEmpty(dwRow, "CampaignMissionType", "ECMT_INVALID", out CampaignMissionType);  
                        try
                        {
                            mapCfg.m_eCampaignMissionType = (ECampaignMissionType)Enum.Parse(typeof(ECampaignMissionType), CampaignMissionType);
                        }
                        catch (Exception ex)
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'CampaignMissionType' is error in Row {0}!", dwRow + 3);
                            return false;
                        }        
            
            	        // 19
                        TabFile.GetUInt16(dwRow, "Difficulty", 0, out mapCfg.m_wDifficulty);  
            
            	        // 21
                        TabFile.GetUInt16(dwRow, "DailyLimit", 0, out mapCfg.m_wDailyLimit);  
            
            	        // 22
                        TabFile.GetUInt32(dwRow, "EnterTiLiCost", 0, out mapCfg.m_dwEnterTiLiCost);  
            
            	        // 23
                        TabFile.GetUInt32(dwRow, "FinishTiLiCost", 0, out mapCfg.m_dwFinishTiLiCost);  
            
            	        // 24
                        TabFile.GetUInt16(dwRow, "FirstPassDropID", 0, out mapCfg.m_wFirstPassDropID);  
            
            	        // 25
                        TabFile.GetUInt16(dwRow, "MainDropID", 0, out mapCfg.m_wMainDropID);  
            
            	        // 26
                        TabFile.GetUInt16(dwRow, "MinorDropID", 0, out mapCfg.m_wMinorDropID);  
            
            	        // 27
                        TabFile.GetUInt16(dwRow, "GuaranteeDropID", 0, out mapCfg.m_wGuaranteeDropID);  
            
            	        // 28
                        TabFile.GetUInt16(dwRow, "ExtraMainDropID", 0, out mapCfg.m_wExtraMainDropID);  
            
            	        // 29
                        TabFile.GetUInt32(dwRow, "HeroExp", 0, out mapCfg.m_dwHeroExp);  
            
            	        // 30
                        TabFile.GetUtf16String(dwRow, "Desc", string.Empty, out mapCfg.m_strDesc);  
            
            	        // 31
                        String VecRewardStarCondition;
                        TabFile.GetUtf16StringWithoutEmpty(dwRow, "VecRewardStarCondition", string.Empty, out VecRewardStarCondition);  
                        // StringUtility.ToArray splits the text on '|' into the record's list; a
                        // false return aborts the load and logs the column name. The four list
                        // columns below follow the same pattern.
                        if (!StringUtility.ToArray(VecRewardStarCondition, '|', mapCfg.m_oVecRewardStarCondition))
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'VecRewardStarCondition' is error in Row {0}!", dwRow + 3);
                            return false;
                        }
            
            	        // 32
                        String VecMaybeDropItemID;
                        TabFile.GetUtf16StringWithoutEmpty(dwRow, "VecMaybeDropItemID", string.Empty, out VecMaybeDropItemID);  
                        if (!StringUtility.ToArray(VecMaybeDropItemID, '|', mapCfg.m_oVecMaybeDropItemID))
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'VecMaybeDropItemID' is error in Row {0}!", dwRow + 3);
                            return false;
                        }
            
            	        // 33
                        TabFile.GetUInt32(dwRow, "DestroyKeepTime", 0, out mapCfg.m_dwDestroyKeepTime);  
            
            	        // 34
                        TabFile.GetUInt16(dwRow, "BossID", 0, out mapCfg.m_wBossID);  
            
            	        // 35
                        TabFile.GetUInt16(dwRow, "FightStartType", 0, out mapCfg.m_wFightStartType);  
            
            	        // 36
                        TabFile.GetUInt16(dwRow, "FightStartTime", 0, out mapCfg.m_wFightStartTime);  
            
            	        // 37
                        TabFile.GetUtf16String(dwRow, "BackgoundMusic", string.Empty, out mapCfg.m_strBackgoundMusic);  
            
            	        // 38
                        TabFile.GetUtf16String(dwRow, "BossMusic", string.Empty, out mapCfg.m_strBossMusic);  
            
            	        // 39
                        TabFile.GetUInt16(dwRow, "LoadingBGIndex", 0, out mapCfg.m_wLoadingBGIndex);  
            
            	        // 40
                        TabFile.GetUInt32(dwRow, "KeepTime", 0, out mapCfg.m_dwKeepTime);  
            
            	        // 41
                        TabFile.GetFloat(dwRow, "HeroFaceTo", 0.0f, out mapCfg.m_fHeroFaceTo);  
            
            	        // 42
                        TabFile.GetFloat(dwRow, "HeroPosition1.X", 0.0f, out mapCfg.m_oHeroPosition1.m_fX);  
            
            	        // 43
                        TabFile.GetFloat(dwRow, "HeroPosition1.Y", 0.0f, out mapCfg.m_oHeroPosition1.m_fY);  
            
            	        // 44
                        TabFile.GetFloat(dwRow, "HeroPosition1.Z", 0.0f, out mapCfg.m_oHeroPosition1.m_fZ);  
            
            	        // 45
                        TabFile.GetFloat(dwRow, "HeroPosition2.X", 0.0f, out mapCfg.m_oHeroPosition2.m_fX);  
            
            	        // 46
                        TabFile.GetFloat(dwRow, "HeroPosition2.Y", 0.0f, out mapCfg.m_oHeroPosition2.m_fY);  
            
            	        // 47
                        TabFile.GetFloat(dwRow, "HeroPosition2.Z", 0.0f, out mapCfg.m_oHeroPosition2.m_fZ);  
            
            	        // 48
                        TabFile.GetFloat(dwRow, "HeroPosition3.X", 0.0f, out mapCfg.m_oHeroPosition3.m_fX);  
            
            	        // 49
                        TabFile.GetFloat(dwRow, "HeroPosition3.Y", 0.0f, out mapCfg.m_oHeroPosition3.m_fY);  
            
            	        // 50
                        TabFile.GetFloat(dwRow, "HeroPosition3.Z", 0.0f, out mapCfg.m_oHeroPosition3.m_fZ);  
            
            	        // 51
                        TabFile.GetFloat(dwRow, "HeroPosition4.X", 0.0f, out mapCfg.m_oHeroPosition4.m_fX);  
            
            	        // 52
                        TabFile.GetFloat(dwRow, "HeroPosition4.Y", 0.0f, out mapCfg.m_oHeroPosition4.m_fY);  
            
            	        // 53
                        TabFile.GetFloat(dwRow, "HeroPosition4.Z", 0.0f, out mapCfg.m_oHeroPosition4.m_fZ);  
            
            	        // 54
                        TabFile.GetFloat(dwRow, "EnemyFaceTo", 0.0f, out mapCfg.m_fEnemyFaceTo);  
            
            	        // 55
                        TabFile.GetFloat(dwRow, "EnemyPosition1.X", 0.0f, out mapCfg.m_oEnemyPosition1.m_fX);  
            
            	        // 56
                        TabFile.GetFloat(dwRow, "EnemyPosition1.Y", 0.0f, out mapCfg.m_oEnemyPosition1.m_fY);  
            
            	        // 57
                        TabFile.GetFloat(dwRow, "EnemyPosition1.Z", 0.0f, out mapCfg.m_oEnemyPosition1.m_fZ);  
            
            	        // 58
                        TabFile.GetFloat(dwRow, "EnemyPosition2.X", 0.0f, out mapCfg.m_oEnemyPosition2.m_fX);  
            
            	        // 59
                        TabFile.GetFloat(dwRow, "EnemyPosition2.Y", 0.0f, out mapCfg.m_oEnemyPosition2.m_fY);  
            
            	        // 60
                        TabFile.GetFloat(dwRow, "EnemyPosition2.Z", 0.0f, out mapCfg.m_oEnemyPosition2.m_fZ);  
            
            	        // 61
                        TabFile.GetFloat(dwRow, "EnemyPosition3.X", 0.0f, out mapCfg.m_oEnemyPosition3.m_fX);  
            
            	        // 62
                        TabFile.GetFloat(dwRow, "EnemyPosition3.Y", 0.0f, out mapCfg.m_oEnemyPosition3.m_fY);  
            
            	        // 63
                        TabFile.GetFloat(dwRow, "EnemyPosition3.Z", 0.0f, out mapCfg.m_oEnemyPosition3.m_fZ);  
            
            	        // 64
                        TabFile.GetFloat(dwRow, "EnemyPosition4.X", 0.0f, out mapCfg.m_oEnemyPosition4.m_fX);  
            
            	        // 65
                        TabFile.GetFloat(dwRow, "EnemyPosition4.Y", 0.0f, out mapCfg.m_oEnemyPosition4.m_fY);  
            
            	        // 66
                        TabFile.GetFloat(dwRow, "EnemyPosition4.Z", 0.0f, out mapCfg.m_oEnemyPosition4.m_fZ);  
            
            	        // 67
                        TabFile.GetUtf16String(dwRow, "MissionName", string.Empty, out mapCfg.m_strMissionName);  
            
            	        // 68
                        TabFile.GetBoolean(dwRow, "WinOnTimeout", false, out mapCfg.m_bWinOnTimeout);  
            
            	        // 69
                        TabFile.GetBoolean(dwRow, "AllowUserChooseHero", false, out mapCfg.m_bAllowUserChooseHero);  
            
            	        // 70
                        String SpeicifiedHeroes;
                        TabFile.GetUtf16StringWithoutEmpty(dwRow, "SpeicifiedHeroes", string.Empty, out SpeicifiedHeroes);  
                        if (!StringUtility.ToArray(SpeicifiedHeroes, '|', mapCfg.m_oSpeicifiedHeroes))
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'SpeicifiedHeroes' is error in Row {0}!", dwRow + 3);
                            return false;
                        }
            
            	        // 71
                        TabFile.GetUInt32(dwRow, "InitSP", 0, out mapCfg.m_dwInitSP);  
            
            	        // 72
                        TabFile.GetUInt16(dwRow, "LowHpBuffID", 0, out mapCfg.m_wLowHpBuffID);  
            
            	        // 73
                        TabFile.GetUInt16(dwRow, "LowHpBuffLevel", 0, out mapCfg.m_wLowHpBuffLevel);  
            
            	        // 74
                        TabFile.GetUInt32(dwRow, "RecommendPower", 0, out mapCfg.m_dwRecommendPower);  
            
            	        // 75
                        TabFile.GetUInt32(dwRow, "CoolDownTime", 0, out mapCfg.m_dwCoolDownTime);  
            
            	        // 76
                        TabFile.GetUInt32(dwRow, "MinFightingGrade", 0, out mapCfg.m_dwMinFightingGrade);  
            
            	        // 77
                        TabFile.GetUInt32(dwRow, "FirstRewardYuanBao", 0, out mapCfg.m_dwFirstRewardYuanBao);  
            
            	        // 78
                        TabFile.GetBoolean(dwRow, "StarToCancelCutScene",false, out mapCfg.m_bStarToCancelCutScene);  
            
            	        // 80
                        String InitBuffForHero;
                        TabFile.GetUtf16StringWithoutEmpty(dwRow, "InitBuffForHero",string.Empty, out InitBuffForHero);  
                        if (!StringUtility.ToArray(InitBuffForHero, '|', mapCfg.m_oInitBuffForHero))
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'InitBuffForHero' is error in Row {0}!", dwRow + 3);
                            return false;
                        }
            
            	        // 81
                        String EnterSceneBuffForHero;
                        TabFile.GetUtf16StringWithoutEmpty(dwRow, "EnterSceneBuffForHero",string.Empty, out EnterSceneBuffForHero);  
                        if (!StringUtility.ToArray(EnterSceneBuffForHero, '|', mapCfg.m_oEnterSceneBuffForHero))
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'EnterSceneBuffForHero' is error in Row {0}!", dwRow + 3);
                            return false;
                        }
            
            	        // 82
                        String EnterSceneBuffForNPC;
                        TabFile.GetUtf16StringWithoutEmpty(dwRow, "EnterSceneBuffForNPC",string.Empty, out EnterSceneBuffForNPC);  
                        if (!StringUtility.ToArray(EnterSceneBuffForNPC, '|', mapCfg.m_oEnterSceneBuffForNPC))
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Column name 'EnterSceneBuffForNPC' is error in Row {0}!", dwRow + 3);
                            return false;
                        }
            
                        // 79
                        TabFile.GetUInt32(dwRow, "ArenaCenterNpc", 0, out mapCfg.m_dwArenaCenterNpc);
                        // 87
                        TabFile.GetFloat(dwRow, "CenterNpcPosition.X", 0.0f, out mapCfg.m_oCenterNpcPosition.m_fX);
                        // 88
                        TabFile.GetFloat(dwRow, "CenterNpcPosition.Y", 0.0f, out mapCfg.m_oCenterNpcPosition.m_fY);
                        // 89
                        TabFile.GetFloat(dwRow, "CenterNpcPosition.Z", 0.0f, out mapCfg.m_oCenterNpcPosition.m_fZ);
                        // 90
                        TabFile.GetFloat(dwRow, "CenterNpcFaceTo", 0.0f, out mapCfg.m_fCenterNpcFaceTo);

                        // 加入m_oMapCfg
                        m_oMapCfg[mapCfg.m_wMapID] = mapCfg;
                        m_oMapKey2Line[mapCfg.m_wMapID] = (uint)(dwRow + 3);
                        m_oMapLine2Key[(uint)(dwRow + 3)] = mapCfg.m_wMapID;
                    }
                    else
                    {
                        // Continuation row: reuse the previous record's ID.
                        MapID = key;
                    }
                    
                    // Every row, new or continuation, may append one entry to the current record's
                    // m_oVecSaoDangReward, but only when SaoDangRewardItemID is non-blank.
                    mapCfg = _GetMapCfg(MapID);

                    bool isNeedBuildItemDBData = false;
                    // A new ItemDBData for each row, so every appended entry is a separate object.
                    ItemDBData itemDBData = new ItemDBData();
                    
                    String SaoDangRewardItemIDStr;
                    TabFile.GetUtf16StringWithoutEmpty(dwRow, "SaoDangRewardItemID", string.Empty, out SaoDangRewardItemIDStr);  
                    isNeedBuildItemDBData = (SaoDangRewardItemIDStr != string.Empty);
                    if(isNeedBuildItemDBData)
                    {
            	            // 83
                            TabFile.GetUInt32(dwRow, "SaoDangRewardItemID", 0, out itemDBData.m_dwItemID);  
            
            	            // 84
                            TabFile.GetUInt32(dwRow, "SaoDangRewardItemNum", 0, out itemDBData.m_dwItemNum);  
            
                            mapCfg.m_oVecSaoDangReward.Add(itemDBData);
                    }
                    
                    
                    // Remembers this record's ID for the next row's continuation check.
                    key = mapCfg.m_wMapID;
                    
                    
                }
                                       
	            m_bRealLoad = true;
                
	        
	            return true;	        
	        
	        }
	    }

	    // 加载表
	    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true)
	    {
	        // Only stores the source settings; with bRealLoad false nothing is read and the first
	        // getter loads lazily. Every load path reads these fields, so Load must run before any
	        // other method.
	        m_oTableMgr     = oTableMgr;
	        m_strFileName   = strFileName;        
            m_pFileReader = pFileReader;
            m_bIsTabFile = bIsTabFile;

            if (bRealLoad == true)
            {
                return RealLoad();
            }

            return true;
	    }
        
	    /// <summary>
	    /// Converts a loaded text table to binary, refusing binary sources and loading the text
	    /// first if needed. Output names are built from m_strRealFileName.
	    /// </summary>
	    public bool CreateOctetsFile()
	    {	      
	      	
	    	if(m_bIsTabFile == false)
	    	{	    	
	    		return false;
	    	}
	        if (m_bRealLoad == false && RealLoad() == false)
	        {
	            return false;
	        }    
	    	
	    	if(FileCount == 1)
	    	{                                  
	            // Single file: the three maps in the order the FileCount == 1 branch of _RealLoad
	            // reads them, written to m_strRealFileName + ".bytes", e.g. "MapCfg.txt.bytes".
	            COctetsStream oOctetsStream = new COctetsStream();
                
                oOctetsStream.Marshal(m_oMapKey2Line);
                oOctetsStream.Marshal(m_oMapLine2Key);
                oOctetsStream.Marshal(m_oMapCfg);

	            // FileMode.Create truncates an existing file, so no old trailing bytes remain.
	            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
	            fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
	            fs.Flush();
	            fs.Close();
	    	}
	    	else
	    	{
	            MapCfgTableAbstract oMapCfgTableAbstract = new MapCfgTableAbstract();
	    	   
	            uint dwCount = 0;
	            // Records per part is the ceiling of Count / FileCount. With 10 records and
	            // FileCount 3, 10 % 3 = 1, so each part holds 10 / 3 + 1 = 4, giving parts of 4, 4
	            // and 2. With 2 records and FileCount 3 each part holds 1, so only 2 parts are
	            // written.
	            if (m_oMapCfg.Count % FileCount == 0)
	            {
	                dwCount = (uint)m_oMapCfg.Count / FileCount;
	            }
	            else
	            {
	                dwCount = (uint)m_oMapCfg.Count / FileCount + 1;
	            }
	            
	            COctetsStream oOctetsStream = new COctetsStream();
	            
	            // Part indexes start at 1 because _ReadLoadByFileIndex rejects index 0.
	            ushort wFileIndex = 1;
	            uint   dwFileCount = 0;
	            FileStream fs = null;
	            
	            // Records go out in ascending key order, as SortedDictionary enumerates. Each adds
	            // its line and part to the index and bumps that part's running count, so the last
	            // value stored for a part is its size.
	            foreach (KeyValuePair<ushort, MapCfg> vt in m_oMapCfg)
	            {

	                TableAbstractData temp = new TableAbstractData();
	                temp.m_dwLine = m_oMapKey2Line[vt.Key];
	                temp.m_dwIndex = wFileIndex;
	                
	                oOctetsStream.Marshal(vt.Key);
	                oOctetsStream.Marshal(vt.Value);
	                oMapCfgTableAbstract.m_oMapKey2TableAbstractData[vt.Key] = temp;
	                
	                
	                dwFileCount++;	                
	                oMapCfgTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwFileCount;
	                
	                if(dwFileCount == dwCount)
	                {  
	                   
	                            
                        // The part file is named m_strRealFileName + index + ".bytes", e.g.
                        // "MapCfg.txt2.bytes". _ReadLoadByFileIndex rebuilds this name by turning
                        // ".txt." into ".txt2." in the .bytes path.
                        fs = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                        fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size()); 
                        fs.Flush();
                        fs.Close();
                        
                        // Clearing lets the same stream collect the next part, and leaves it empty
                        // for the index written after the loop.
                        oOctetsStream.Clear(); 	   
                        dwFileCount = 0;             
                        wFileIndex++;
	                    
	                }
	            
	            }
	            // Writes the last, shorter part when the count did not divide evenly; otherwise
	            // the stream is already empty here.
	            if(oOctetsStream.Size() > 0)
	            {
	                fs = new FileStream(m_strRealFileName + wFileIndex.ToString() +  ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size()); 
                    fs.Flush();
                    fs.Close();
                    
                    oOctetsStream.Clear();                 
	
	            }
	            
	             // Index layout, read back by _RealLoadTableAbstract: a compact count followed by
	             // key/TableAbstractData pairs, then a compact count followed by part index/record
	             // count pairs.
	             oOctetsStream.PushBackCompactUint32((uint)oMapCfgTableAbstract.m_oMapKey2TableAbstractData.Count);
	            
	            foreach (KeyValuePair<ushort, TableAbstractData> vt in oMapCfgTableAbstract.m_oMapKey2TableAbstractData)
	            {
	                oOctetsStream.Marshal(vt.Key);
	                oOctetsStream.Marshal(vt.Value);
	            }
	            
	            oOctetsStream.PushBackCompactUint32((uint)oMapCfgTableAbstract.m_oMapFileIndex2Count.Count);
	            foreach (KeyValuePair<ushort, uint> vt in oMapCfgTableAbstract.m_oMapFileIndex2Count)
	            {
	                oOctetsStream.Marshal(vt.Key);
	                oOctetsStream.Marshal(vt.Value);
	            }
	            
	            // The index takes the plain name, e.g. "MapCfg.txt.bytes", so a binary table
	            // opened by that name finds the index and derives the part names from it.
	            fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
	            fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
	            fs.Flush();
	            fs.Close();
	    	
	    	}

	        return true;
	    }
        
	    // 获取表数据
	    public MapCfg GetMapCfg(ushort key)
	    {
	        // Checks the cache first. On a miss, text tables and single binary files load in full,
	        // while split binary tables load only the index and the one part holding the key,
	        // leaving m_bRealLoad false.
	        MapCfg value = null;
	        if(m_oMapCfg.TryGetValue(key, out value) && value != null)
	        {
	            return value;
	        }
	        if(FileCount == 1 || m_bIsTabFile == true)
	        {

                if (m_bRealLoad == false && RealLoad() == false)
	            {
	                return null;
	            }
	        }
	        else
	        {
	            if (_LoadTableAbstract() == false)
	            {
	                return null;    
	            }
	                TableAbstractData temp = null;
	            // A key absent from the index returns null without reading any part.
	            if (m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key,out temp) == false)
	            {
	                return null;
	            }
	            
	            // The result is not checked here: if the part fails to load, the second lookup
	            // below misses and null is returned.
	            _ReadLoadByFileIndex(m_strRealFileName, (ushort)temp.m_dwIndex);
	        }   
	        
	        value = null;
            m_oMapCfg.TryGetValue(key, out value);

            return value;
	    }
        
        /// <summary>
        /// Cache lookup only, never starting a load. _RealLoad uses it for the duplicate check and
        /// to fetch the current record for continuation rows.
        /// </summary>
        private MapCfg _GetMapCfg(ushort key)
	    {
	        MapCfg value = null;
	        
	        if (m_oMapCfg.TryGetValue(key, out value) == false)
	        {
	            return null;
	        }

	        return value;
	    }
        
	    // 获取全部表数据
	    public SortedDictionary<ushort, MapCfg> GetAllMapCfg()
	    {
	        // Forces a full load even in split mode, and returns the cache dictionary itself, so
	        // changes made by the caller change the table.
	        if (m_bRealLoad == false && RealLoad() == false)
	        {
	            return null;
	        }
	        
	        return m_oMapCfg;
	    }

	    // 根据key查行号
	    public uint GetLineByKey(ushort key)
	    {
	        
	        // In split mode the index alone fills the key/line maps, so no data part is read.
	        // Returns 0 when loading fails or the key is unknown.
	        if(FileCount == 1 || m_bIsTabFile == true)
	        {

                if (m_bRealLoad == false && RealLoad() == false)
	            {
	                return 0;
	            }
	        }
	        else
	        {
	            if (_LoadTableAbstract() == false)
	            {
	                return 0;    
	            }
	        }
	    
	        uint dwLine = 0;
	        if (m_oMapKey2Line.TryGetValue(key,out dwLine) == false)
	        {
	            return 0;
	        }

	        return dwLine;

	    }

	    // 获取表的记录数
	    public uint GetCount()
	    {
	        // Counts the key/line map, which in split mode comes from the index, so the count is
	        // known before any part is read; an empty text table gives 0.
	        if(FileCount == 1 || m_bIsTabFile == true)
	        {

                if (m_bRealLoad == false && RealLoad() == false)
	            {
	                return 0;
	            }
	        }
	        else
	        {
	            if (_LoadTableAbstract() == false)
	            {
	                return 0;    
	            }
	        }

	        return (uint)(m_oMapKey2Line.Count);

	    }

	    // 根据行号查key
	    public bool GetKeyByLine(uint dwLine, out ushort key)
	    {
            // key is left at 0 whenever false is returned.
            key = 0;

	        if(FileCount == 1 || m_bIsTabFile == true)
	        {

                if (m_bRealLoad == false && RealLoad() == false)
	            {
	                return false;
	            }
	        }
	        else
	        {
	            if (_LoadTableAbstract() == false)
	            {
	                return false;    
	            }
	        }
	    
	        if (m_oMapLine2Key.TryGetValue(dwLine,out key) == false)
	        {
	            return false;
	        }

	        return true;

	    }

	    // 根据行排序获取所有的配置
	    public SortedDictionary<uint, MapCfg> GetAllTableCfgSortByLine()
	    {
	        if (m_bRealLoad == false && RealLoad() == false)
	        {
	            return null;
	        }

	        SortedDictionary<uint, MapCfg> sortCfg = new SortedDictionary<uint, MapCfg>();
            foreach (KeyValuePair<uint, ushort> vt in m_oMapLine2Key)
            {
	            MapCfg temp = GetMapCfg(vt.Value);
	            if(temp != null)
	            {
                    sortCfg.Add(vt.Key, temp);
	            }
            }

            return sortCfg;

	    }

	    /// <summary>
	    /// True only after a full load; per-key loads in split mode leave it false.
	    /// </summary>
	    public bool HasRealLoad
	    {
	        get
	        {
	            return m_bRealLoad;
	        }
	    }
	    
	    public String GetFileName()
	    {
	        return m_strFileName;
	    }
	    
	    /// <summary>
	    /// Null until RealLoad or _LoadTableAbstract succeeds.
	    /// </summary>
	    public String GetRealFileName()
	    {
	        return m_strRealFileName;
	    }

	    /// <summary>
	    /// Reads one part of a split table into the cache at most once per load cycle, using the
	    /// record count from the index to know how many key/record pairs to read.
	    /// </summary>
	    bool _ReadLoadByFileIndex(String strFilePath, ushort wFileIndex)
        {
            
            if (wFileIndex == 0)
            {
                return false;
            }
            
            if(m_oTableAbstract == null)
            {
                return false;
            }
            
            bool loaded = false;
            // A part already marked loaded is skipped; _RealLoad resets these flags whenever it
            // clears the cache.
            if(m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex,out loaded) && loaded == true)
            {
                return true;
            }
            
            uint dwCount = 0;
            // A part missing from the index, or one with a count of 0, has nothing to read and is
            // just marked loaded.
            m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
            if(dwCount == 0)
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
                return true;
            }
            
            CLogProcessor.Instance().LOG_INF("MapCfgTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
            
            COctetsStream oOctetsStream = new COctetsStream();
            
            // "MapCfg.txt.bytes" with index 2 becomes "MapCfg.txt2.bytes", the name
            // CreateOctetsFile gave that part; a path without ".txt." is left unchanged.
            String strRealFileName = strFilePath.Replace(".txt.", ".txt"+wFileIndex +".");
            
            if (m_pFileReader.ReadOctetsFile(strRealFileName, oOctetsStream) == false)
            {
                CLogProcessor.Instance().LOG_INF("MapCfgTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
                return false;
            }
            try
            {
            
                for (uint dwIndex = 0; dwIndex < dwCount; dwIndex++)
                {
                    ushort key = 0;
                    MapCfg mapCfg = new MapCfg();
                    oOctetsStream.UnMarshal(ref key);
                    oOctetsStream.UnMarshal(mapCfg);
                    // Add throws when the key is already cached; the catch below reports that as a
                    // failed load, and the part stays unmarked.
                    m_oMapCfg.Add(key, mapCfg);
                    
                }
            }
            catch (Exception ex)
            {
                CLogProcessor.Instance().LOG_CRI("MapCfgTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
                return false;
            }
            
            
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            
            return true;

        
        }

        /// <summary>
        /// Reads the split index once and returns false without reading when FileCount is 1, the
        /// table is text, or the path is empty. It builds a local object and assigns it only after
        /// both sections parse, so a failed read leaves m_oTableAbstract null and a later call
        /// tries again.
        /// </summary>
        bool _RealLoadTableAbstract(String strFilePath)
        {
            if (m_oTableAbstract != null)
            {
                return true;
            }
            
            if (FileCount == 1)
            {
                return false;
            }
            
            if (m_bIsTabFile == true)
            {
                return false;
            }

            if (strFilePath == String.Empty)
            {
                return false;
            }
            
            MapCfgTableAbstract oMapCfgTableAbstract = new MapCfgTableAbstract();

            CLogProcessor.Instance().LOG_INF("MapCfgTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
            
            COctetsStream oOctetsStream = new COctetsStream();
                
            if (m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream) == false)
            {
                CLogProcessor.Instance().LOG_CRI("MapCfgTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
                return false;
            }
            try
            {
                uint dwCount = 0;
                // Sections are read in the order CreateOctetsFile writes them, and dwCount is
                // reused for the second count.
                oOctetsStream.PopFrontCompactUint32(ref dwCount);

                for (uint dwIndex = 0; dwIndex < dwCount; dwIndex++)
                {
                    ushort key = 0;
                    TableAbstractData value = new TableAbstractData();
                    oOctetsStream.UnMarshal(ref key);
                    oOctetsStream.UnMarshal(value);
                    oMapCfgTableAbstract.m_oMapKey2TableAbstractData.Add(key, value);
                    
                }
                
                oOctetsStream.PopFrontCompactUint32(ref dwCount);
                
                for (uint dwIndex = 0; dwIndex < dwCount; dwIndex++)
                {
                    ushort key = 0;
                    uint value = 0;
                    oOctetsStream.UnMarshal(ref key);
                    oOctetsStream.UnMarshal(ref value);
                    oMapCfgTableAbstract.m_oMapFileIndex2Count.Add(key, value);
                    // Every part listed starts as not loaded.
                    oMapCfgTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
                    
                }
            }
            catch (Exception ex)
            {
                CLogProcessor.Instance().LOG_CRI("MapCfgTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
                return false;
            }
            
            m_oTableAbstract = oMapCfgTableAbstract;
            
                
                // Copies each key's line into both lookup maps, so GetLineByKey, GetKeyByLine and
                // GetCount work before any part is read.
                foreach (KeyValuePair<ushort, TableAbstractData> vt in m_oTableAbstract.m_oMapKey2TableAbstractData)
                {
                    m_oMapKey2Line[vt.Key] = vt.Value.m_dwLine;
                    m_oMapLine2Key[vt.Value.m_dwLine] = vt.Key;
                }
            
            return true;
        
        }
        
        
        

	    // 索引映射表
        public MapCfgTableAbstract TableAbstract
        {
            // Null for text tables and single binary files, and until the split index has been
            // read.
            get { return m_oTableAbstract;}
        }
        
	    // 检测表数据
	    public bool Check()
	    {
	        return true;
	    }
	    
	    // 初始化表中的数据
	    public void InitUserData()
	    {
	    }
	}
