/*
 * Loads a configuration table of MeridianCfg entries keyed by RoleID, either by parsing a
 * tab-separated text file or by reading binary octets files, and can write a parsed text table out
 * as those binary files. Load records the reader, file name and format, and then either loads
 * everything at once or waits until a getter needs data. Binary data is either one file holding
 * the key-to-line, line-to-key and config maps, or, when FileCount is above one, an index file
 * plus numbered sub-files that are read per key on demand. Each loading path tries the given file
 * name first and then a variant carrying the table manager's suffix, and remembers whichever
 * worked as the real file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

/// <summary>
/// Call Load before any other member, because every loading path reads the file name, reader and
/// format flag that Load stores. After that, getters load data lazily on first use.
/// </summary>
public class MeridianTable
{
    public MeridianTable() { }
    /// <summary>
    /// Contents of the index file used in multi-file mode: how many entries each sub-file holds and
    /// whether it is loaded, plus the line number and sub-file index of each key.
    /// _RealLoadTableAbstract fills it from disk, and CreateOctetsFile builds one and writes it
    /// out.
    /// </summary>
    public class MeridianTableAbstract
    {
        /// <summary>
        /// A sub-file's flag stays false until _ReadLoadByFileIndex has unmarshalled it or found
        /// that it has no entries. _RealLoad resets every flag to false before a full reload.
        /// </summary>
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
        /// <summary>
        /// Number of entries stored in each sub-file. _ReadLoadByFileIndex reads exactly this many
        /// key/config pairs, and treats a missing or zero count as an empty sub-file that is
        /// already loaded.
        /// </summary>
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();

        // 索引表,表已经按主码排序
        public SortedDictionary<UInt32, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt32, TableAbstractData>();
    };

    /// <summary>
    /// Shared by every instance. A value of 1 selects the single binary file layout and any other
    /// value selects the index-plus-sub-files layout, so it must match between writing the files
    /// and reading them.
    /// </summary>
    public static UInt32 FileCount = 1;
    /// <summary>
    /// Makes sure the multi-file index is loaded, trying m_strFileName first and then the suffixed
    /// name. It returns at once when both the index and the real file name are known, so repeated
    /// getter calls cost nothing after the first success. It can only succeed in multi-file binary
    /// mode, because _RealLoadTableAbstract refuses single-file and tab modes.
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

        string strFilePath = String.Empty;
        // The suffix goes before the extension. For a name ending in .bytes it goes before the
        // extension in front of that one. With suffix 'en', 'Meridian.txt.bytes' becomes
        // 'Meridian_en.txt.bytes', 'Meridian.txt' becomes 'Meridian_en.txt', and 'Meridian.bytes'
        // becomes 'Meridian_en.bytes'.
        Int32 nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                Int32 nSubDotPos = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nSubDotPos >= 0)
                {
                    nDotPos = nSubDotPos;
                }
            }
            strFilePath = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            // With no dot at all the suffix is simply appended, so 'Meridian' becomes
            // 'Meridian_en'.
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }

        return false;
    }
    
    // txt表的真正的加载函数
    public bool RealLoad()
    {
        // The name as given is tried first. m_strRealFileName records which candidate succeeded,
        // and later output files and sub-file reads are based on it.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // The fallback name is built by the same rule as in _LoadTableAbstract.
        string strFilePath = String.Empty;
        Int32 nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                Int32 nSubDotPos = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nSubDotPos >= 0)
                {
                    nDotPos = nSubDotPos;
                }
            }
            strFilePath = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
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
    /// Loads the whole table from one candidate path, in the format chosen by m_bIsTabFile and
    /// FileCount. Once m_bRealLoad is set it returns true without reading again, so no second
    /// candidate is tried after a success. On failure it returns false with m_bRealLoad still
    /// false.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == String.Empty)
        {
            return false;
        }

        // The config map is cleared and every sub-file is marked unloaded here. The key and line
        // maps keep whatever an earlier index load put in them.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            // The keys are copied into a list first, because assigning to a SortedDictionary entry
            // while enumerating its Keys would invalidate the enumerator.
            foreach (UInt16 wIndex in new List<UInt16>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }

        // 开始加载表格
        CLogProcessor.Instance().LOG_INF("MeridianTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // In the single binary file, the three maps are unmarshalled in the same order that
            // CreateOctetsFile marshals them. If either side changes its order, reading breaks.
            if (FileCount == 1)
            {
                // 读取Octets文件
                COctetsStream oS = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oS))
                {
                    // 没有找到配置文件
                    CLogProcessor.Instance().LOG_INF("MeridianTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                // 解包
                try
                {
                    oS.UnMarshal(m_oMapKey2Line);
                    oS.UnMarshal(m_oMapLine2Key);
                    oS.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("MeridianTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // 加载索引表
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                // 读取子文件
                foreach (var pair in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    // Every sub-file listed in the index is read. The loaded flags were reset
                    // above, so a sub-file is read again even if GetMeridianCfg loaded it earlier,
                    // and m_oMapCfg was cleared so its Add calls do not meet old keys.
                    if (!_ReadLoadByFileIndex(strFileName, pair.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, pair.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        String strContent = m_pFileReader.ReadFile(strFileName);
        // Null or empty content is treated the same as a missing file.
        if (strContent == null || strContent.Equals(String.Empty))
        {
            // 没有找到配置文件
            CLogProcessor.Instance().LOG_INF("MeridianTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile oT = new TxtTabFile(false);
        if (!oT.LoadContent(strContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        UInt32 dwLastKey = 0;
        for (Int32 i = 0; i < oT.GetRowCount(); ++i)
        {
            String strTempString;
            oT.GetUtf16StringWithoutEmpty(i, "RoleID", String.Empty, out strTempString);
            
            UInt32 dwTempKey = 0;
            oT.GetUInt32(i, "RoleID", 0, out dwTempKey);

            // A blank RoleID on the very first row ends the load as a success with no config
            // entries. On later rows, a blank RoleID marks a continuation row instead.
            if (strTempString == String.Empty && (i == 0))
            {
                CLogProcessor.Instance().LOG_INF("MeridianTable::Load, Column name 'RoleID' is empty in Row {0}!", i+3);
                m_bRealLoad = true;
                return true;
            }
            MeridianCfg pMeridianCfg = null;

            if ((strTempString != String.Empty && dwLastKey != dwTempKey) || i == 0)
            {
                // 检查关键字是否已经存在
                if (_GetMeridianCfg(dwTempKey) != null)
                {
                    // Only non-consecutive repeats such as 5, 7, 5 reach this point, because
                    // consecutive repeats are merged. The load fails with m_bRealLoad left false.
                    CLogProcessor.Instance().LOG_CRI("MeridianTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwTempKey);
                    return false;
                }

                pMeridianCfg = new MeridianCfg();
                pMeridianCfg.m_dwRoleID = dwTempKey;
                
                // 放入列表
                m_oMapCfg[pMeridianCfg.m_dwRoleID] = pMeridianCfg;

                // 构建索引表
                m_oMapKey2Line[pMeridianCfg.m_dwRoleID] = (UInt32)(i+3);
                // Both directions are stored so that GetLineByKey and GetKeyByLine are plain
                // lookups. The line recorded is that of the group's first row.
                m_oMapLine2Key[(UInt32)(i+3)] = pMeridianCfg.m_dwRoleID;
            }
            else
            {
                dwTempKey = dwLastKey;
            }

            // The entry is fetched again so that continuation rows get the entry created by an
            // earlier row.
            pMeridianCfg = _GetMeridianCfg(dwTempKey);
            
            // 装载经脉数据
            bool bIsExistMeridian = false;
            MeridianStructCfgNode meridian_cfg = new MeridianStructCfgNode();
            
            string strMeridianIndex;
            oT.GetUtf16StringWithoutEmpty(i, "MeridianIndex", String.Empty, out strMeridianIndex);
            // A row without a MeridianIndex adds no node but still belongs to its role, so a role
            // can end up with an empty node list.
            bIsExistMeridian = (strMeridianIndex != String.Empty ? true : false);
            
            if (bIsExistMeridian)
            {
                oT.GetUInt32(i, "MeridianIndex", 0, out meridian_cfg.m_dwMeridianIndex);
                oT.GetUtf16String(i, "MeridianName", String.Empty, out meridian_cfg.m_strMeridianName);
                oT.GetUInt32(i, "AcupointIndex", 0, out meridian_cfg.m_dwAcupointIndex);
                oT.GetUtf16String(i, "AcupointName", String.Empty, out meridian_cfg.m_strAcupointName);
                oT.GetUtf16String(i, "AcupointDesc", String.Empty, out meridian_cfg.m_strAcupointDesc);
                oT.GetInt32(i, "MaxHP", 0, out  meridian_cfg.m_nMaxHP);
                oT.GetInt32(i, "PhysicsAttack", 0, out meridian_cfg.m_nPhysicsAttack);
                oT.GetInt32(i, "PhysicsDefence", 0, out meridian_cfg.m_nPhysicsDefence);
                oT.GetInt32(i, "MagicalAttack", 0, out meridian_cfg.m_nMagicalAttack);
                oT.GetInt32(i, "MagicalDefence", 0, out meridian_cfg.m_nMagicalDefence);
                oT.GetInt32(i, "MaxHP_award", 0, out meridian_cfg.m_nMaxHP_award);
                oT.GetInt32(i, "PhysicsAttack_award", 0, out meridian_cfg.m_nPhysicsAttack_award);
                oT.GetInt32(i, "PhysicsDefence_award", 0, out meridian_cfg.m_nPhysicsDefence_award);
                oT.GetInt32(i, "MagicalAttack_award", 0, out meridian_cfg.m_nMagicalAttack_award);
                oT.GetInt32(i, "MagicalDefence_award", 0, out meridian_cfg.m_nMagicalDefence_award);
                oT.GetInt32(i, "MortalRate_award", 0, out meridian_cfg.m_nMortalRate_award);          
                oT.GetInt32(i, "MortalResistRate_award", 0, out meridian_cfg.m_nMortalResistRate_award);
                oT.GetInt32(i, "MortalAmplify_award", 0, out meridian_cfg.m_nMortalAmplify_award);
                oT.GetInt32(i, "MortalReduction_award", 0, out meridian_cfg.m_nMortalReduction_award);
                oT.GetInt32(i, "DashRate_award", 0, out meridian_cfg.m_nDashRate_award);
                oT.GetInt32(i, "DashReduction_award", 0, out meridian_cfg.m_nDashReduction_award);
                oT.GetInt32(i, "DamageResist_award", 0, out meridian_cfg.m_nDamageResist_award);
                oT.GetInt32(i, "DamageStrike_award", 0, out meridian_cfg.m_nDamageStrike_award);
                oT.GetInt32(i, "AcupointCost", 0, out meridian_cfg.m_nAcupointCost);
                oT.GetInt32(i, "HPRatio", 0, out meridian_cfg.m_nHPRatio);
                oT.GetInt32(i, "PhysicsAttackRatio", 0, out meridian_cfg.m_nPhysicsAttackRatio);
                oT.GetInt32(i, "PhysicsDefenceRatio", 0, out meridian_cfg.m_nPhysicsDefenceRatio);
                oT.GetInt32(i, "MagicalAttackRatio", 0, out meridian_cfg.m_nMagicalAttackRatio);
                oT.GetInt32(i, "MagicalDefenceRatio", 0, out meridian_cfg.m_nMagicalDefenceRatio);
                oT.GetUInt16(i, "HeroLevel", 0, out meridian_cfg.m_wHeroLevel);

                pMeridianCfg.m_oMeridiansVector.Add(meridian_cfg);
            }

            // Taken from the entry rather than the raw cell, so after a blank RoleID the group's
            // key carries on.
            dwLastKey = pMeridianCfg.m_dwRoleID;
        }

        m_bRealLoad = true;
        return true;
    }

    // 加载
    public bool Load(
        CTableMgr oTableMgr,            // 表格管理器指针
        IFileReader pFileReader,        // 文件读取器指针
        String strFileName,             // 表格的文件名
        bool bRealLoad,                  // 是否加载文件,false表示只加载索引表
        bool bIsTabFile = true)           // 是否为tab文本文件
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        // When bRealLoad is false nothing is read here, and the stored settings let the getters
        // load later.
        if (bRealLoad)
        {
            return RealLoad();
        }

        return true;
    }

    public bool CreateOctetsFile()
    {
        // Only a table loaded from text can be converted; in binary mode this returns false.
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

        // The single file is written to the real file name plus '.bytes', so 'Meridian.txt' gives
        // 'Meridian.txt.bytes'.
        if (FileCount == 1)
        {
            // 单文件
            COctetsStream oS = new COctetsStream();
            oS.Marshal(m_oMapKey2Line);
            oS.Marshal(m_oMapLine2Key);
            oS.Marshal(m_oMapCfg);

            FileStream file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file.Write(oS.Data(), 0, (int)oS.Size());
            file.Flush();
            file.Close();
        }
        else
        {
            // 多文件
            MeridianTableAbstract oMeridianTableAbstract = new MeridianTableAbstract();

            // 每个文件的数据条数
            UInt32 dwCountPerFile;
            // Entries per sub-file are rounded up. For 10 entries with FileCount 3, 10 % 3 is 1,
            // so each file takes 10 / 3 + 1 = 4 entries and sub-files get 4, 4 and 2. For 9
            // entries each gets 3. With no entries the size is 0, no sub-files are written and the
            // index lists none.
            if ((m_oMapCfg.Count % FileCount) == 0)
            {
                dwCountPerFile = (UInt32)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCountPerFile = (UInt32)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oS = new COctetsStream();

            // 1.创建子文件
            UInt16 wFileIndex = 1;

            // 每个文件中的数量
            UInt32 dwCountInFile = 0;

            FileStream file = null;
            // Entries go out in ascending key order because the map is sorted, and sub-file 1
            // fills first. The index records each key's text line number and sub-file number.
            foreach (var pair in m_oMapCfg)
            {
                // 构造索引表数据
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[pair.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;

                // 数据
                oS.Marshal(pair.Key);
                oS.Marshal(pair.Value);

                // 加入表格翻译表
                oMeridianTableAbstract.m_oMapKey2TableAbstractData[pair.Key] = oTableAbstractData;

                // 创建子文件
                dwCountInFile = dwCountInFile + 1;
                // This is overwritten for every entry, so it ends up holding each sub-file's final
                // count.
                oMeridianTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCountInFile;

                if (dwCountInFile == dwCountPerFile)
                {
                    // A sub-file's name puts its number before '.bytes', as in
                    // 'Meridian.txt1.bytes'. _ReadLoadByFileIndex rebuilds this form from
                    // 'Meridian.txt.bytes'.
                    file = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    file.Write(oS.Data(), 0, (int)oS.Size());
                    file.Flush();
                    file.Close();
                    oS.Clear();
                    dwCountInFile = 0;

                    wFileIndex = (UInt16)(wFileIndex + 1);
                }
            }

            // Writes the shorter last sub-file. When the count divides evenly the buffer is
            // already empty here, so no extra file or count entry appears.
            if (oS.Size() > 0)
            {
                file = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                file.Write(oS.Data(), 0, (int)oS.Size());
                file.Flush();
                file.Close();
                oS.Clear();
            }

            // 2.创建索引表
            oS.PushBackCompactUint32((UInt32)oMeridianTableAbstract.m_oMapKey2TableAbstractData.Count);
            // The index file is a compact count followed by key/TableAbstractData pairs, then a
            // compact count followed by sub-file number/count pairs. _RealLoadTableAbstract reads
            // it in this same order. oS starts empty here because it was cleared after the last
            // sub-file.
            foreach (var pair in oMeridianTableAbstract.m_oMapKey2TableAbstractData)
            {
                oS.Marshal(pair.Key);
                oS.Marshal(pair.Value);
            }

            oS.PushBackCompactUint32((UInt32)oMeridianTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (var pair in oMeridianTableAbstract.m_oMapFileIndex2Count)
            {
                oS.Marshal(pair.Key);
                oS.Marshal(pair.Value);
            }

            // The index file takes the plain base name with '.bytes', the same name used by the
            // single-file layout.
            file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            file.Write(oS.Data(), 0, (int)oS.Size());
            file.Flush();
            file.Close();
        }

        return true;
    }

    // 获取MeridianCfg
    public MeridianCfg GetMeridianCfg(UInt32 key)
    {
        // A cached entry is returned straight away. Otherwise only what is needed for this key
        // gets loaded.
        MeridianCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg))
        {
            if (pCfg != null)
            {
                return pCfg;
            }
        }

        // Tab files and single binary files can only be loaded whole.
        if (FileCount == 1 || m_bIsTabFile)
        {
            // 单文件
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
            // 多文件
            if (!_LoadTableAbstract())
            {
                return null;
            }

            TableAbstractData pData = null;
            // A key absent from the index returns null without reading any sub-file.
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pData))
            {
                return null;
            }
                
            // 读取文件
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)pData.m_dwIndex);
        }

        // 查找
        pCfg = null;
        // The result of the sub-file read is not checked here. This final lookup decides, and
        // gives null if the key never arrived.
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    } 

    /// <summary>
    /// Looks only in memory, with no lazy loading. _RealLoad uses it while parsing, when
    /// GetMeridianCfg would call RealLoad again because m_bRealLoad is not yet set.
    /// </summary>
    private MeridianCfg _GetMeridianCfg(UInt32 key)
    {
        MeridianCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }

    // 获取所有MeridianCfg
    public SortedDictionary<UInt32, MeridianCfg> GetAllMeridianCfg()
    {
        // This always forces a full load, in multi-file mode too. It returns the table's own
        // dictionary rather than a copy, so changes made by the caller alter the table. Null means
        // loading failed.
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        return m_oMapCfg;
    }

    // 通过key获取行号
    public UInt32 GetLineByKey(UInt32 key)
    {
        // In multi-file mode only the index is needed, because _RealLoadTableAbstract fills the
        // line maps from it. A result of 0 means the key was not found or loading failed;
        // text-loaded lines start at 3, so 0 is never a real line there.
        if (FileCount == 1 || m_bIsTabFile)
        {
            // 单文件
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
            // 多文件
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }

        UInt32 line = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out line))
        {
            return 0;
        }

        return line;
    }

    // 获取总数
    public UInt32 GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            // 单文件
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
            // 多文件
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }

        // Counts the keys in the line map. In multi-file mode that map is filled from the index,
        // so no sub-file has to be read.
        return (UInt32)m_oMapKey2Line.Count;
    }

    public bool GetKeyByLine(UInt32 dwLine, out UInt32 key)
    {
        // This is the inverse of GetLineByKey. key stays 0 and the result is false when the line
        // is unknown or loading failed.
        key = 0;

        if (FileCount == 1 || m_bIsTabFile)
        {
            // 单文件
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
            // 多文件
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

    // 获取所有MeridianCfg，以行号为序(排序成本很高)
    public SortedDictionary<UInt32, MeridianCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        // Builds a new dictionary keyed by line number. After the full load above, each
        // GetMeridianCfg call finds its entry cached. Lines with no config are left out.
        SortedDictionary<UInt32, MeridianCfg> lineSortedCfg = new SortedDictionary<UInt32, MeridianCfg>();
        foreach (var pair in m_oMapLine2Key)
        {
            MeridianCfg pCfg = GetMeridianCfg(pair.Value);
            if (pCfg != null)
            {
                lineSortedCfg.Add(pair.Key, pCfg);
            }
        }

        return lineSortedCfg;
    }

    // 以下是自动加入的访问函数
    
    public bool HasRealLoad
    {
        get
        {
            // True only after a full load. Sub-files loaded one at a time by GetMeridianCfg do not
            // set it.
            return m_bRealLoad;
        }
    }
    public string GetFileName()
    {
        return m_strFileName;
    }
    public string GetRealFileName()
    {
        // Null until some load succeeds; after that it is the plain or suffixed path that worked.
        return m_strRealFileName;
    }

    private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
    {
        // Reads one numbered sub-file into m_oMapCfg, and needs the index to know how many pairs
        // the file holds. Number 0 is rejected because CreateOctetsFile numbers sub-files from 1.
        if (wFileIndex == 0)
        {
            return false;
        }

        if (m_oTableAbstract == null)
        {
            return false;
        }

        // 是否已加载
        bool loaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out loaded))
        {
            if (loaded)
            {
                return true;
            }
        }

        // 加载这个子文件的数据数量
        UInt32 dwFileIndexLoadCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwFileIndexLoadCount);
        // A sub-file with no recorded count is marked loaded without opening any file.
        if (dwFileIndexLoadCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("MeridianTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        // 读取Octets文件
        COctetsStream oS = new COctetsStream();

        // The path is built by inserting the number after '.txt', so 'Meridian.txt.bytes' with
        // number 2 becomes 'Meridian.txt2.bytes'. A path without '.txt.' is used unchanged.
        string strTempFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strTempFilePath, oS))
        {
            // 没有找到配置文件
            CLogProcessor.Instance().LOG_INF("MeridianTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        // 解包
        try
        {
            for (UInt32 i = 0; i < dwFileIndexLoadCount; ++i)
            {
                UInt32 dwKey = 0;
                MeridianCfg pCfg = new MeridianCfg();

                oS.UnMarshal(ref dwKey);
                oS.UnMarshal(pCfg);

                // Add throws on a key that is already present, and the catch turns that into a
                // false result. Entries added before the failure stay in the map, and the sub-file
                // is not marked loaded.
                m_oMapCfg.Add(dwKey, pCfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("MeridianTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // 标记已加载
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the multi-file index from strFilePath and copies its line numbers into the key/line
    /// maps. It returns true at once if an index is already held, whatever path is passed, and
    /// false in single-file or tab mode. The index is built in a local object and stored only after
    /// the whole file parses, so a failed read leaves m_oTableAbstract null and a later call can
    /// retry.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // 已经加载
        if (m_oTableAbstract != null)
        {
            return true;
        }

        // 单文件
        if (FileCount == 1)
        {
            return false;
        }

        // tab表
        if (m_bIsTabFile)
        {
            return false;
        }

        if (strFilePath == String.Empty)
        {
            return false;
        }

        MeridianTableAbstract oTableAbstract = new MeridianTableAbstract();

        // 开始加载表格
        CLogProcessor.Instance().LOG_INF("MeridianTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        // 读取Octets文件
        COctetsStream oS = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oS))
        {
            // 没有找到配置文件
            CLogProcessor.Instance().LOG_CRI("MeridianTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        // 解包
        try
        {
            // 读索引表
            UInt32 dwCount = 0;
            oS.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                UInt32 dwKey = 0;
                TableAbstractData oData = new TableAbstractData();

                oS.UnMarshal(ref dwKey);
                oS.UnMarshal(oData);

                // Add throws on a repeated key or sub-file number, and that ends the parse as a
                // failure.
                oTableAbstract.m_oMapKey2TableAbstractData.Add(dwKey, oData);
            }

            // 读取子文件数量
            oS.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                UInt16 wFileIndex = 0;
                UInt32 dwFileIndexCount = 0;

                oS.UnMarshal(ref wFileIndex);
                oS.UnMarshal(ref dwFileIndexCount);

                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileIndexCount);
                // Every sub-file starts unloaded, and GetMeridianCfg loads them one at a time.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("MeridianTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = oTableAbstract;

        // 读取索引
        foreach (var pair in (m_oTableAbstract).m_oMapKey2TableAbstractData)
        {
            // Filling the line maps here lets GetLineByKey, GetKeyByLine and GetCount work without
            // reading any sub-file.
            m_oMapKey2Line[pair.Key] = pair.Value.m_dwLine;
            m_oMapLine2Key[pair.Value.m_dwLine] = pair.Key;
        }

        return true;
    }

    public MeridianTableAbstract TableAbstract
    {
        // Null until a multi-file index has been loaded.
        get
        {
            return m_oTableAbstract;
        }
    }

    // 校验
    public bool Check()
    {
        // Performs no validation and reports success.
        return true;
    }

    public void InitUserData()
    {
    }

    private CTableMgr m_oTableMgr;  // 表格管理器指针

    private String m_strFileName;               // 表格的文件名
    private String m_strRealFileName;           // 表格的真正的文件名
    private bool m_bRealLoad;                    // 是否已经加载
    private bool m_bIsTabFile;                   // 是否为tab文本文件
    private IFileReader m_pFileReader;          // 文件读取器指针
    private MeridianTableAbstract m_oTableAbstract; // 总的索引表

    /// <summary>
    /// Key to text line number, filled from the text rows, the single binary file, or the index.
    /// </summary>
    SortedDictionary<UInt32, UInt32> m_oMapKey2Line = new SortedDictionary<UInt32, UInt32>();
    SortedDictionary<UInt32, UInt32> m_oMapLine2Key = new SortedDictionary<UInt32, UInt32>();
    /// <summary>
    /// Loaded config entries by RoleID. In multi-file mode this grows as sub-files are read.
    /// </summary>
    SortedDictionary<UInt32, MeridianCfg> m_oMapCfg = new SortedDictionary<UInt32, MeridianCfg>();
};
