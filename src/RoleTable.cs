/*
 * Loads role configuration records keyed by a uint ID, either by parsing a tab-separated text
 * table or by reading binary octets files, and can write those binary files from a parsed table.
 * Load stores the manager, reader and file name and can load at once; otherwise the getters load
 * on first use. Binary data is either one file holding the key-to-line map, the line-to-key map
 * and the config map, or, when FileCount is above one, an index file plus numbered part files that
 * GetRoleTableCfg reads one at a time on demand. Each loader tries the given file name first and
 * then a name carrying the manager's table suffix, and remembers whichever one succeeded as the
 * real file name. All loading paths and getters share the four maps declared at the end of the
 * class.
 */
using System.Collections.Generic;

public class RoleTable
{
    public RoleTable()
    {
    }

    /// <summary>
    /// Number of binary files the records are split over, shared by every instance. The value 1
    /// selects the single-file layout and any larger value selects the index-plus-parts layout, so
    /// it must be the same when CreateOctetsFile writes the files and when they are loaded later.
    /// </summary>
    public static uint FileCount = 2;

    /// <summary>
    /// Supplies the table file name suffix used to build the fallback file name.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either plain or suffixed; CreateOctetsFile builds its output
    /// names from it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only after a full load succeeds; while it is true, _RealLoad returns at once without
    /// reading.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// Selects the text table source when true and the binary source when false.
    /// </summary>
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;

    /// <summary>
    /// Index for the split binary layout: for each part index, whether it has been read and how
    /// many records it holds, and for each key, its source line and part index. Part indices start
    /// at 1.
    /// </summary>
    public class RoleTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    };
    /// <summary>
    /// Null until an index file has been read completely, because _RealLoadTableAbstract assigns it
    /// only after the whole file unmarshals.
    /// </summary>
    private RoleTableAbstract m_oTableAbstract;

    /// <summary>
    /// Ensures that the split-layout index is loaded, trying the plain file name and then the
    /// suffixed one, and records the name that worked. Once both the index and a real name are set,
    /// it returns true without reading again.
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
        {
            // The suffix goes before the extension, and a trailing "bytes" extension is skipped.
            // For "Role.txt.bytes" with suffix "en", x first points at ".bytes" and then moves to
            // the dot before "txt", giving "Role_en.txt.bytes". "Role.txt" gives "Role_en.txt",
            // and "Role", with no dot, gives "Role_en".
            int x = m_strFileName.LastIndexOf('.');
            if (x >= 0)
            {
                if (m_strFileName.Substring(x + 1) == "bytes")
                {
                    int wBytes = m_strFileName.Substring(0, x).LastIndexOf('.');
                    if (wBytes >= 0)
                    {
                        x = wBytes;
                    }
                }
                strFileName = m_strFileName.Substring(0, x) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(x);
            }
            else
            {
                strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
        }
        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load with the same fallback: the plain file name first, then the name with the
    /// manager's suffix inserted as in _LoadTableAbstract. m_strRealFileName is set only on
    /// success.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = string.Empty;
        {
            int x = m_strFileName.LastIndexOf('.');
            if (x >= 0)
            {
                if (m_strFileName.Substring(x + 1) == "bytes")
                {
                    int wBytes = m_strFileName.Substring(0, x).LastIndexOf('.');
                    if (wBytes >= 0)
                    {
                        x = wBytes;
                    }
                }
                strFileName = m_strFileName.Substring(0, x) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(x);
            }
            else
            {
                strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
        }
        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads every record from strFileName, from binary data when m_bIsTabFile is false and from a
    /// tab-separated table otherwise, and sets m_bRealLoad only when all records are read. A
    /// failure part way through leaves in the maps whatever was already added.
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

        // The config map and the part loaded flags are cleared. The line maps and abstract configs
        // are overwritten entry by entry.
        m_oMapCfg.Clear();
        // Clearing the loaded flags makes the split layout read every part again into the emptied
        // config map, so Add in _ReadLoadByFileIndex does not meet keys left from an earlier
        // partial load.
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("RoleTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            // Single-file layout: the three maps are read in the same order in which
            // CreateOctetsFile writes them.
            if (FileCount == 1)
            {
                COctetsStream rStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, rStream))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("RoleTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    rStream.UnMarshal(m_oMapKey2Line);
                    rStream.UnMarshal(m_oMapLine2Key);
                    rStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception e)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
                // Only the unit type is copied into the lightweight abstract config kept for each
                // key.
                foreach(KeyValuePair<uint, RoleTableCfg> oKey2Cfg in m_oMapCfg)
                {
                	RoleAbstractCfg oCfg = new RoleAbstractCfg();
                	oCfg.m_eUnitType = oKey2Cfg.Value.m_eUnitType;
                	m_oMapAbstractCfg[oKey2Cfg.Key] = oCfg;
                }
            }
            else
            {
                // Split layout: read the index, which returns at once if one is already held, then
                // every part it lists. A part whose count is zero is marked loaded without opening
                // a file.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (KeyValuePair<ushort, uint> item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, item.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        // A null or empty file counts as a failure.
        string strTabContent = m_pFileReader.ReadFile(strFileName);
        if (strTabContent == null || strTabContent.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("RoleTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile pTabFile = new OBBENOR.TxtTabFile(false);
        if (!pTabFile.LoadContent(strTabContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the record that the previous row belonged to; rows without a new ID are folded
        // into it.
        uint dwLastKey = 0;

        for (int i = 0; i < pTabFile.GetRowCount(); i++)
        {
            string strKeyTmp;
            pTabFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strKeyTmp);
            uint key = 0;
            pTabFile.GetUInt32(i, "ID", 0, out key);
            // An empty ID in the first row means the table has no records, and this counts as a
            // successful, empty load.
            if (strKeyTmp == string.Empty && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("RoleTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }
            RoleTableCfg pCfg = null;
            if (strKeyTmp != string.Empty && dwLastKey != key || i == 0)
            {
                // A key that appears again after a different key in between fails the whole load.
                if (_GetRoleTableCfg(key) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                pCfg = new RoleTableCfg();
                pCfg.m_dwID = key;
                string strEnumTmp;
                // Enum columns are parsed by name. An empty cell falls back to the named default
                // given here, and any name that Enum.Parse rejects fails the load.
                pTabFile.GetUtf16StringWithoutEmpty(i, "UnitType", "EUT_INVALID", out strEnumTmp);
                try
                {
                    pCfg.m_eUnitType = (EUnitType)System.Enum.Parse(typeof(EUnitType), strEnumTmp);
                }
                catch (System.Exception e)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Column name 'UnitType' is error in Row {0}!", i + 3);
                    return false;
                }
                pTabFile.GetUtf16StringWithoutEmpty(i, "NpcType", "ENT_INVALID_NPC", out strEnumTmp);
                try
                {
                    pCfg.m_eNpcType = (ENpcType)System.Enum.Parse(typeof(ENpcType), strEnumTmp);
                }
                catch (System.Exception e)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Column name 'NpcType' is error in Row {0}!", i + 3);
                    return false;
                }
                pTabFile.GetUtf16StringWithoutEmpty(i, "HeroType", "EHERO_TYPE_INVALIDE", out strEnumTmp);
                try
                {
                    pCfg.m_eHeroType = (EHeroType)System.Enum.Parse(typeof(EHeroType), strEnumTmp);
                }
                catch (System.Exception e)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Column name 'HeroType' is error in Row {0}!", i + 3);
                    return false;
                }
                pTabFile.GetUtf16String(i, "Name", string.Empty, out pCfg.m_strName);
                pTabFile.GetUtf16String(i, "Description", string.Empty, out pCfg.m_strDescription);
                pTabFile.GetUtf16String(i, "Feature", string.Empty, out pCfg.m_strFeature);
                pTabFile.GetUInt16(i, "StarLevel", 0, out pCfg.m_wStarLevel);
                pTabFile.GetUInt16(i, "Quality", 0, out pCfg.m_wQuality);
                pTabFile.GetUInt32(i, "QualityIconID", 0, out pCfg.m_dwQualityIconID);
                pTabFile.GetUInt16(i, "Level", 0, out pCfg.m_wLevel);
                pTabFile.GetUtf16String(i, "Animation", string.Empty, out pCfg.m_strAnimation);
                pTabFile.GetUtf16String(i, "SkinnedMesh", string.Empty, out pCfg.m_strSkinnedMesh);
                pTabFile.GetUInt32(i, "IconID", 0, out pCfg.m_dwIconID);
                pTabFile.GetUInt32(i, "RoleAnimation", 0, out pCfg.m_dwRoleAnimation);
                // Scale defaults to 1.0, while the other float columns default to 0.
                pTabFile.GetFloat(i, "Scale", 1.0f, out pCfg.m_fScale);
                pTabFile.GetFloat(i, "ViewRange", 0.0f, out pCfg.m_fViewRange);
                pTabFile.GetFloat(i, "WalkSpeed", 0.0f, out pCfg.m_fWalkSpeed);
                pTabFile.GetFloat(i, "RunSpeed", 0.0f, out pCfg.m_fRunSpeed);
                pTabFile.GetFloat(i, "RollSpeed", 0.0f, out pCfg.m_fRollSpeed);
                pTabFile.GetInt32(i, "RegularSkill", 0, out pCfg.m_nRegularSkill);
                string strValueTmp;
                // List columns are split on '|' into the config's list, and a value that ToArray
                // rejects fails the load.
                pTabFile.GetUtf16StringWithoutEmpty(i, "Skill", string.Empty, out strValueTmp);
                if (!OBBENOR.StringUtility.ToArray(strValueTmp, '|', pCfg.m_oSkill))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Column name 'Skill' is error in Row {0}!", i + 3);
                    return false;
                }
                pTabFile.GetUtf16StringWithoutEmpty(i, "ExtraSkill", string.Empty, out strValueTmp);
                if (!OBBENOR.StringUtility.ToArray(strValueTmp, '|', pCfg.m_oExtraSkill))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Column name 'ExtraSkill' is error in Row {0}!", i + 3);
                    return false;
                }
                pTabFile.GetInt32(i, "HP", 0, out pCfg.m_nHP);
                pTabFile.GetInt32(i, "HPSegNum", 0, out pCfg.m_nHPSegNum);
                pTabFile.GetInt32(i, "Tolerance1", 0, out pCfg.m_nTolerance1);
                pTabFile.GetInt32(i, "Tolerance2", 0, out pCfg.m_nTolerance2);
                pTabFile.GetInt32(i, "Tolerance3", 0, out pCfg.m_nTolerance3);
                pTabFile.GetInt32(i, "ToleranceRecoverySpeed", 0, out pCfg.m_nToleranceRecoverySpeed);
                pTabFile.GetInt32(i, "ToleranceRecoveryTime", 0, out pCfg.m_nToleranceRecoveryTime);
                pTabFile.GetBoolean(i, "AllowHitBackward", false, out pCfg.m_bAllowHitBackward);
                pTabFile.GetBoolean(i, "AllowHitFly", false, out pCfg.m_bAllowHitFly);
                pTabFile.GetBoolean(i, "AllowHitFloat", false, out pCfg.m_bAllowHitFloat);
                pTabFile.GetBoolean(i, "AllowHitDown", false, out pCfg.m_bAllowHitDown);
                pTabFile.GetUInt32(i, "AiCfgID", 0, out pCfg.m_dwAiCfgID);
                pTabFile.GetInt32(i, "HitSP", 0, out pCfg.m_nHitSP);
                pTabFile.GetInt32(i, "DeadSP", 0, out pCfg.m_nDeadSP);
                pTabFile.GetInt32(i, "PhysicsAttack", 0, out pCfg.m_nPhysicsAttack);
                pTabFile.GetInt32(i, "MagicalAttack", 0, out pCfg.m_nMagicalAttack);
                pTabFile.GetInt32(i, "PhysicsDefence", 0, out pCfg.m_nPhysicsDefence);
                pTabFile.GetInt32(i, "MagicalDefence", 0, out pCfg.m_nMagicalDefence);
                pTabFile.GetInt32(i, "MortalRate", 0, out pCfg.m_nMortalRate);
                pTabFile.GetInt32(i, "MortalResistRate", 0, out pCfg.m_nMortalResistRate);
                pTabFile.GetInt32(i, "MortalAmplify", 0, out pCfg.m_nMortalAmplify);
                pTabFile.GetInt32(i, "MortalReduction", 0, out pCfg.m_nMortalReduction);
                pTabFile.GetInt32(i, "DashRate", 0, out pCfg.m_nDashRate);
                pTabFile.GetInt32(i, "DashReduction", 0, out pCfg.m_nDashReduction);
                pTabFile.GetInt32(i, "DamageResist", 0, out pCfg.m_nDamageResist);
                pTabFile.GetInt32(i, "DamageStrike", 0, out pCfg.m_nDamageStrike);
                pTabFile.GetInt32(i, "FloatResist", 0, out pCfg.m_nFloatResist);
                pTabFile.GetUtf16StringWithoutEmpty(i, "PassiveSkill", string.Empty, out strValueTmp);
                if (!OBBENOR.StringUtility.ToArray(strValueTmp, '|', pCfg.m_oPassiveSkill))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Column name 'PassiveSkill' is error in Row {0}!", i + 3);
                    return false;
                }
                pTabFile.GetInt32(i, "AssistSkill", 0, out pCfg.m_nAssistSkill);
                pTabFile.GetInt32(i, "FightingGrade", 0, out pCfg.m_nFightingGrade);
                pTabFile.GetFloat(i, "Radius", 0f, out pCfg.m_fRadius);
                pTabFile.GetUInt16(i, "FactionID", 0, out pCfg.m_wFactionID);
                pTabFile.GetUInt16(i, "EnchantSuitNumber", 0, out pCfg.m_wEnchantSuitNumber);
                pTabFile.GetInt32(i, "DamageCoef", 0, out pCfg.m_nDamageCoef);
                pTabFile.GetInt32(i, "RollCoolDown", 0, out pCfg.m_nRollCoolDown);
                pTabFile.GetBoolean(i, "HideWithUncall", false, out pCfg.m_bHideWithUncall);
                pTabFile.GetInt32(i, "BeHitSP", 0, out pCfg.m_nBeHitSP);
                pTabFile.GetInt32(i, "BeHealed", 0, out pCfg.m_nBeHealed);
                pTabFile.GetBoolean(i, "NeverRotate", false, out pCfg.m_bNeverRotate);
                pTabFile.GetUtf16StringWithoutEmpty(i, "Buff", string.Empty, out strValueTmp);
                if (!OBBENOR.StringUtility.ToArray(strValueTmp, '|', pCfg.m_oBuff))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Column name 'Buff' is error in Row {0}!", i + 3);
                    return false;
                }
                pTabFile.GetInt32(i, "ToleranceReductionCoef", 0, out pCfg.m_nToleranceReductionCoef);
                pTabFile.GetUtf16StringWithoutEmpty(i, "Sex", "ESEX_INVALIDE", out strEnumTmp);
                try
                {
                    pCfg.m_eSex = (ESex)System.Enum.Parse(typeof(ESex), strEnumTmp);
                }
                catch (System.Exception e)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::Load, Column name 'Sex' is error in Row {0}!", i + 3);
                    return false;
                }
                pTabFile.GetBoolean(i, "DisappearSoon", false, out pCfg.m_bDisappearSoon);
                pTabFile.GetBoolean(i, "NeverCrash", false, out pCfg.m_bNeverCrash);
                pTabFile.GetBoolean(i, "NeverDynamicBlock", false, out pCfg.m_bNeverDynamicBlock);
                pTabFile.GetBoolean(i, "NeverStaticBlock", false, out pCfg.m_bNeverStaticBlock);

                // The record is stored together with its line in both directions; GetLineByKey,
                // GetKeyByLine and GetAllTableCfgSortByLine read these maps.
                m_oMapCfg[pCfg.m_dwID] = pCfg;
                m_oMapKey2Line[pCfg.m_dwID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = pCfg.m_dwID;
            }
            else
            {
                // Continuation row: keep the previous key so that dwLastKey stays on the current
                // record.
                key = dwLastKey;
            }

            // The lookup finds either the record just added or the one being continued, because
            // row 0 always creates a record, so pCfg is not null here.
            pCfg = _GetRoleTableCfg(key);
            dwLastKey = pCfg.m_dwID;
        }
        
        // Abstract configs are rebuilt from every loaded record, copying only the unit type, as
        // the binary single-file path does.
        foreach (KeyValuePair<uint, RoleTableCfg> oKey2Cfg in m_oMapCfg)
        {
        	RoleAbstractCfg oCfg = new RoleAbstractCfg();
        	oCfg.m_eUnitType = oKey2Cfg.Value.m_eUnitType;
        	m_oMapAbstractCfg[oKey2Cfg.Key] = oCfg;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the source settings. With bRealLoad false nothing is read, and the first getter call
    /// loads on demand. Calling it again replaces the reader and the name but does not reset
    /// m_bRealLoad, so a table that has already loaded stays loaded.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// Writes the binary form of a tab-table source, loading it first if needed; a binary source
    /// returns false. Output names are built from m_strRealFileName, so a suffixed source yields
    /// suffixed output.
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

        // Single file: the three maps, written in the order in which _RealLoad reads them.
        if (FileCount == 1)
        {
            COctetsStream rStream = new COctetsStream();
            rStream.Marshal(m_oMapKey2Line);
            rStream.Marshal(m_oMapLine2Key);
            rStream.Marshal(m_oMapCfg);
            System.IO.FileStream rFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            rFile.Write(rStream.Data(), 0, (int)rStream.Size());
            rFile.Flush();
            rFile.Close();
        }
        else
        {
            // Split layout: records go, in key order, into parts of at most ceil(count /
            // FileCount) records each. With 5 records and FileCount 2 the part size is 3, so part
            // 1 holds three records and part 2 holds two. With no records the size is 0, no part
            // is written, and the index holds zero counts.
            RoleTableAbstract pTableAbstract = new RoleTableAbstract();
            uint dwCfgNumPerFile = 0;
            if ((uint)m_oMapCfg.Count % FileCount == 0)
            {
                dwCfgNumPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCfgNumPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream rStream = new COctetsStream();
            // Part indices start at 1 because _ReadLoadByFileIndex rejects index 0.
            ushort wIndex = 1;
            uint dwCountPerFile = 0;
            System.IO.FileStream rFile = null;
            foreach (KeyValuePair<uint, RoleTableCfg> item in m_oMapCfg)
            {
                TableAbstractData pTableAbstractData = new TableAbstractData();
                pTableAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
                pTableAbstractData.m_dwIndex = wIndex;
                rStream.Marshal(item.Key);
                rStream.Marshal(item.Value);
                pTableAbstract.m_oMapKey2TableAbstractData[item.Key] = pTableAbstractData;
                dwCountPerFile++;
                // Rewritten on each record, so it ends up holding the part's final count.
                pTableAbstract.m_oMapFileIndex2Count[wIndex] = dwCountPerFile;
                if (dwCountPerFile == dwCfgNumPerFile)
                {
                    // The part file name is the real name plus the index, so "Role.txt" gives
                    // "Role.txt1.bytes". This matches the name _ReadLoadByFileIndex builds by
                    // inserting the index after ".txt".
                    rFile = new System.IO.FileStream(m_strRealFileName + wIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    rFile.Write(rStream.Data(), 0, (int)rStream.Size());
                    rFile.Flush();
                    rFile.Close();
                    rStream.Clear();

                    dwCountPerFile = 0;
                    wIndex++;
                }
            }
            // Writes the last part when it holds fewer records than the part size. After an even
            // split the stream is already empty, so no extra file is written.
            if (rStream.Size() > 0)
            {
                rFile = new System.IO.FileStream(m_strRealFileName + wIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                rFile.Write(rStream.Data(), 0, (int)rStream.Size());
                rFile.Flush();
                rFile.Close();
                rStream.Clear();
            }

            // Index file layout, read back in the same order by _RealLoadTableAbstract: a compact
            // count and key/abstract-data pairs, then a compact count and part-index/count pairs,
            // then the abstract config map.
            rStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<uint, TableAbstractData> item in pTableAbstract.m_oMapKey2TableAbstractData)
            {
                rStream.Marshal(item.Key);
                rStream.Marshal(item.Value);
            }
            rStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> item in pTableAbstract.m_oMapFileIndex2Count)
            {
                rStream.Marshal(item.Key);
                rStream.Marshal(item.Value);
            }
            rStream.Marshal(m_oMapAbstractCfg);
            rFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            rFile.Write(rStream.Data(), 0, (int)rStream.Size());
            rFile.Flush();
            rFile.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns the record for key and, on a miss, loads what is needed. The single-file and tab
    /// layouts do a full load; the split layout loads the index and then only the part holding key.
    /// Returns null when the key is unknown or loading fails.
    /// </summary>
    public RoleTableCfg GetRoleTableCfg(uint key)
    {
        RoleTableCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (pCfg != null)
            {
                return pCfg;
            }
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
            TableAbstractData pTableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pTableAbstractData))
            {
                return null;
            }
            // The result is not checked; if the part did not load, the lookup below yields null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)pTableAbstractData.m_dwIndex);
        }

        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    /// <summary>
    /// Looks only in records already loaded and never triggers a load; the tab parser uses it to
    /// detect duplicate keys.
    /// </summary>
    private RoleTableCfg _GetRoleTableCfg(uint key)
    {
        RoleTableCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }

    /// <summary>
    /// Forces a full load and returns the internal map itself, so changes the caller makes show up
    /// in the table.
    /// </summary>
    public SortedDictionary<uint, RoleTableCfg> GetAllRoleTableCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// The split layout needs only the index, because it carries every key's line. A result of 0
    /// means an unknown key or a failed load; lines stored by the tab parser start at 3.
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

        uint dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }

    /// <summary>
    /// Number of keys with a known line. In the split layout this comes from the index without
    /// reading any part.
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
        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// Reverse lookup of a key by its line; key is 0 whenever false is returned.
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
    /// Forces a full load, then orders the records by their source line. Keys whose record is
    /// missing are left out.
    /// </summary>
    public SortedDictionary<uint, RoleTableCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        SortedDictionary<uint, RoleTableCfg> rSortedDictionaryMapCfg = new SortedDictionary<uint, RoleTableCfg>();
        foreach (KeyValuePair<uint, uint> item in m_oMapLine2Key)
        {
            RoleTableCfg pCfg = GetRoleTableCfg(item.Value);
            if (pCfg != null)
                rSortedDictionaryMapCfg.Add(item.Key, pCfg);
        }
        return rSortedDictionaryMapCfg;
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
    /// Reads one part file of the split layout into m_oMapCfg, at most once per part, and needs the
    /// index to be loaded already. Index 0 fails. A part with no recorded count, either zero or not
    /// listed, is marked loaded without reading any file.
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
        bool dwLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out dwLoaded) && dwLoaded)
        {
            return true;
        }
        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("RoleTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream rStream = new COctetsStream();
        // The index is inserted after ".txt", so "Role.txt.bytes" with index 2 becomes
        // "Role.txt2.bytes". A path without ".txt." is left unchanged.
        string tempFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(tempFileName, rStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("RoleTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            // Each record is a key followed by its config. Add throws on a key that is already
            // present, and the catch turns that into a failure.
            for (uint i = 0; i < dwCount; i++)
            {
                uint key = 0;
                RoleTableCfg pCfg = new RoleTableCfg();
                rStream.UnMarshal(ref key);
                rStream.UnMarshal(pCfg);
                m_oMapCfg.Add(key, pCfg);
            }
        }
        catch (System.Exception e)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        // The part is marked loaded only after all its records were read, so a failed part is
        // tried again on the next call.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the index file of the split layout. Returns true at once if an index is already held,
    /// and false for the single-file or tab layouts or for an empty name.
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

        RoleTableAbstract pTableAbstract = new RoleTableAbstract();
        OBBENOR.CLogProcessor.Instance().LOG_INF("RoleTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream rStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, rStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        // The index is parsed into a local object and stored in m_oTableAbstract only when
        // everything unmarshals, so a failure leaves the index null. The abstract config map, by
        // contrast, is read straight into the member.
        try
        {
            uint count = 0;
            rStream.PopFrontCompactUint32(ref count);
            for (uint i = 0; i < count; i++)
            {
                uint key = 0;
                TableAbstractData pData = new TableAbstractData();
                rStream.UnMarshal(ref key);
                rStream.UnMarshal(pData);
                pTableAbstract.m_oMapKey2TableAbstractData.Add(key, pData);
            }
            rStream.PopFrontCompactUint32(ref count);
            for (uint i = 0; i < count; i++)
            {
                ushort key = 0;
                uint value = 0;
                rStream.UnMarshal(ref key);
                rStream.UnMarshal(ref value);
                pTableAbstract.m_oMapFileIndex2Count.Add(key, value);
                // Every listed part starts out as not yet read.
                pTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
            rStream.UnMarshal(m_oMapAbstractCfg);
        }
        catch (System.Exception e)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("RoleTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        m_oTableAbstract = pTableAbstract;
        // The index carries every key's line, so both line maps are filled without reading any
        // part.
        foreach (KeyValuePair<uint, TableAbstractData> item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }
        
        return true;
    }

    /// <summary>
    /// Binary sources load the index, which carries the abstract configs. Tab sources trigger no
    /// load here, so the map holds entries only after RealLoad has run.
    /// </summary>
    public SortedDictionary<uint, RoleAbstractCfg> GetAllAbstractCfg()
    {
        if (!m_bIsTabFile)
        {
            if (!_LoadTableAbstract())
            {
                return null;
            }
        }
        return m_oMapAbstractCfg;
    }

    /// <summary>
    /// Null until the split-layout index is loaded.
    /// </summary>
    public RoleTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Key to source line, filled by every layout.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Full records. In the split layout this fills part by part as GetRoleTableCfg requests keys.
    /// </summary>
    private SortedDictionary<uint, RoleTableCfg> m_oMapCfg = new SortedDictionary<uint, RoleTableCfg>();
    /// <summary>
    /// Only the unit type for each key, filled either from full records or directly from the index
    /// file.
    /// </summary>
    private SortedDictionary<uint, RoleAbstractCfg> m_oMapAbstractCfg = new SortedDictionary<uint, RoleAbstractCfg>();
    
    /// <summary>
    /// Always reports success; no checks are made here.
    /// </summary>
    public bool Check()
    {
    	return true;
    }
    
    public void InitUserData()
    {
    }
}
