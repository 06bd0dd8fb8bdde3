/*
 * Loads a table of purify configurations keyed by a 16-bit enchant suit number, each holding a
 * list of per-row stat entries, from either a tab-separated text file or binary octet files. Text
 * sources are parsed row by row. Binary sources are either one file holding the config map and
 * both key/line maps, or, when the static FileCount exceeds 1, an index file plus numbered part
 * files that are read on demand per key. Load records the source and may load at once; otherwise
 * each getter loads lazily, with a full load tracked by m_bRealLoad and the index by
 * m_oTableAbstract. CreateOctetsFile turns a loaded text table into the binary layout the binary
 * readers expect.
 */
using System;
using System.Collections.Generic;
using System.Xml.Schema;
using System.IO;
using OBBENOR;

public class PurifyTable
{
    /// <summary>
    /// Supplies m_strTableFileNameSuffix, used to build the fallback file name when the configured
    /// name fails to load.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, either the configured one or its suffixed variant.
    /// CreateOctetsFile output names and part-file paths are derived from it, and it stays null
    /// until a load succeeds.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table has loaded; _RealLoad then returns true without reading again.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// Chooses text parsing over binary reading; CreateOctetsFile accepts only text sources.
    /// </summary>
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader;
    /// <summary>
    /// Index of a split binary table. It stays null until _RealLoadTableAbstract succeeds, which
    /// happens only when FileCount exceeds 1 and the source is binary.
    /// </summary>
    private PurifyTableAbstract m_oTableAbstract;
    /// <summary>
    /// Inverse maps between a key and the table line of its first row, filled by text parsing, by
    /// the single binary file or from the index.
    /// </summary>
    SortedDictionary<UInt16, UInt32> m_oMapKey2Line = new SortedDictionary<UInt16, UInt32>();
    SortedDictionary<UInt32, UInt16> m_oMapLine2Key = new SortedDictionary<UInt32, UInt16>();
    /// <summary>
    /// Configs by key; for split sources this fills part by part as keys are requested.
    /// </summary>
    SortedDictionary<UInt16, PurifyCfg> m_oMapCfg = new SortedDictionary<UInt16, PurifyCfg>();
    /// <summary>
    /// Static, so shared by every instance. A value of 1 means one binary file; a larger value
    /// selects the split reading path and is the number of parts CreateOctetsFile aims for.
    /// </summary>
    public static UInt32 FileCount = 1;

    #region DataBody
    /// <summary>
    /// Loads only the split index, trying the configured name and then the suffixed variant, and
    /// records whichever succeeded in m_strRealFileName so part-file paths derive from it. Returns
    /// true at once when an index and a real name are both already present.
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
        else
        {
            string strName = String.Empty;
            // The suffix goes before the extension, and for a ".bytes" name before the extension
            // preceding it. With suffix "en", "purify.txt.bytes" becomes "purify_en.txt.bytes",
            // "purify.txt" becomes "purify_en.txt", and a name without a dot gets "_en" appended.
            int iPosExt = m_strFileName.LastIndexOf('.');
            if (iPosExt >= 0)
            {
                if (m_strFileName.Substring(iPosExt + 1) == "bytes")
                {
                    int iPosExt_ = m_strFileName.Substring(0, iPosExt).LastIndexOf('.');
                    if (iPosExt_ >= 0)
                    {
                        iPosExt = iPosExt_;
                    }
                }
                strName = m_strFileName.Substring(0, iPosExt)
                + "_" + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(iPosExt);
            }
            else
            {
                strName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoadTableAbstract(strName))
            {
                m_strRealFileName = strName;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Loads the whole table, trying the configured name first and then the same suffixed name as
    /// _LoadTableAbstract, and stores the name that loaded. Once m_bRealLoad is set, the first
    /// _RealLoad attempt returns true without reading.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string strName = string.Empty;
            int iPosExt = m_strFileName.LastIndexOf('.');
            if (iPosExt >= 0)
            {
                if (m_strFileName.Substring(iPosExt + 1) == "bytes")
                {
                    int iPosExt_ = m_strFileName.Substring(0, iPosExt).LastIndexOf('.');
                    if (iPosExt_ >= 0)
                    {
                        iPosExt = iPosExt_;
                    }
                }
                strName = m_strFileName.Substring(0, iPosExt)
                + "_" + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(iPosExt);
            }
            else
            {
                strName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }

            if (_RealLoad(strName))
            {
                m_strRealFileName = strName;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Reads one named source into the maps according to m_bIsTabFile and FileCount, setting
    /// m_bRealLoad only on success so a failed call can be retried. An empty name fails.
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

        // Only the config map is cleared here, and only for tab or single-file sources; split
        // parts already read stay in it. The key/line maps are filled in place, and an index
        // file may already have populated them.
        if (m_bIsTabFile || FileCount == 1)
        {
            m_oMapCfg.Clear();
        }

        CLogProcessor.Instance().LOG_INF("PurifyTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream xBuffer = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, xBuffer))
                {
                    CLogProcessor.Instance().LOG_INF("PurifyTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // The three maps are read in the same order CreateOctetsFile writes them:
                    // key-to-line, line-to-key, then configs.
                    xBuffer.UnMarshal(m_oMapKey2Line);
                    xBuffer.UnMarshal(m_oMapLine2Key);
                    xBuffer.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception )
                {
                    CLogProcessor.Instance().LOG_CRI("PurifyTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // For a split binary source the index must be read first, because it lists the
                // part files and their record counts. Each listed part is then loaded, and a
                // failure aborts while keeping the parts already read in the map.
                if (!this._RealLoadTableAbstract(strFileName))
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


        // For a text source, an empty or unreadable text fails the load.
        string Txt = m_pFileReader.ReadFile(strFileName);
        if (Txt == null || Txt.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("PurifyTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile pTxtTabFile = new OBBENOR.TxtTabFile(false);
        if (!pTxtTabFile.LoadContent(Txt))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Carries the previous row's key so that following rows with a blank key, or with the same
        // key, are appended to the same config.
        UInt16 wPreKey = 0;
        for (int i = 0; i < pTxtTabFile.GetRowCount(); ++i)
        {
            string strKey;
            pTxtTabFile.GetUtf16StringWithoutEmpty(i, "EnchantSuitNumber", string.Empty, out strKey);
            UInt16 wKey = 0;
            pTxtTabFile.GetUInt16(i, "EnchantSuitNumber", 0, out wKey);

            // A blank key in the first row is treated as an empty table: loading succeeds with no
            // configs. Rows are reported as i + 3, the row index offset by three to give the file
            // line.
            if (strKey == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("PurifyTable::Load, Column name 'EnchantSuitNumber' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            PurifyCfg pCfg = null;
            // Parsed as (non-blank key differing from the previous one) or first row, which starts
            // a new config; a key already in the map fails the whole load. For example, keys 5,
            // blank, 5, 7 give config 5 with three rows plus config 7, while keys 5, 7, 5 fail on
            // the third row.
            if (strKey != string.Empty && wPreKey != wKey || i == 0)
            {
                if (this._GetPurifyCfg(wKey) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("PurifyTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wKey);
                    return false;
                }

                pCfg = new PurifyCfg();
                pCfg.m_wEnchantSuitNumber = wKey;
                m_oMapCfg[pCfg.m_wEnchantSuitNumber] = pCfg;
                // The key is recorded against the line of its group's first row only, so both
                // key/line maps hold one entry per config.
                m_oMapKey2Line[pCfg.m_wEnchantSuitNumber] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = pCfg.m_wEnchantSuitNumber;
            }
            else
            {
                // On a continuation row the previous key is used, whatever the cell parsed to.
                wKey = wPreKey;
            }
            pCfg = this._GetPurifyCfg(wKey);

            bool bHaveDate = false;
            PurifyStructCfg pStruTemp = new PurifyStructCfg();
            string temp;
            pTxtTabFile.GetUtf16StringWithoutEmpty(i, "KungfuPos", string.Empty, out temp);
            // Only rows with a non-blank KungfuPos add an entry. Other rows still open or continue
            // a config but add nothing to its list, so a config can end up with an empty list.
            bHaveDate = temp != string.Empty;
            if (bHaveDate)
            {
                if (temp == string.Empty)
                {
                    temp = "EKungfuPos.KUNGFU_POS_NONE";
                }
                try
                {
                    // Enum.Parse accepts a member name or numeric value and throws on anything
                    // else, which fails the load with the row number logged.
                    pStruTemp.m_eKungfuPos = (EKungfuPos)Enum.Parse(typeof(EKungfuPos), temp);
                }
                catch (System.Exception )
                {
                    CLogProcessor.Instance().LOG_CRI("PurifyTable::Load, Column name 'KungfuPos' is error in Row {0}!", i + 3);
                    return false;
                }

                pTxtTabFile.GetUtf16StringWithoutEmpty(i, "Quality", string.Empty, out temp);
                // A blank Quality defaults to QUALITY_NONE before parsing.
                if (temp == string.Empty)
                {
                    temp = "QUALITY_NONE";
                }
                try
                {
                    pStruTemp.m_eQuality = (EQuality)Enum.Parse(typeof(EQuality), temp);
                }
                catch (System.Exception )
                {
                    CLogProcessor.Instance().LOG_CRI("PurifyTable::Load, Column name 'Quality' is error in Row {0}!", i + 3);
                    return false;
                }
                // Each numeric column is read with a default of 0.
                pTxtTabFile.GetUInt32(i, "NeededEnchantValue", 0, out pStruTemp.m_dwNeededPurifyValue);
                pTxtTabFile.GetInt32(i, "MaxHP", 0, out pStruTemp.m_nMaxHP);
                pTxtTabFile.GetInt32(i, "PhysicsAttack", 0, out pStruTemp.m_nPhysicsAttack);
                pTxtTabFile.GetInt32(i, "PhysicsDefence", 0, out pStruTemp.m_nPhysicsDefence);
                pTxtTabFile.GetInt32(i, "MagicalAttack", 0, out pStruTemp.m_nMagicalAttack);
                pTxtTabFile.GetInt32(i, "MagicalDefence", 0, out pStruTemp.m_nMagicalDefence);
                pTxtTabFile.GetInt32(i, "MortalRate", 0, out pStruTemp.m_nMortalRate);
                pTxtTabFile.GetInt32(i, "MortalResistRate", 0, out pStruTemp.m_nMortalResistRate);
                pTxtTabFile.GetInt32(i, "MortalAmplify", 0, out pStruTemp.m_nMortalAmplify);
                pTxtTabFile.GetInt32(i, "MortalReduction", 0, out pStruTemp.m_nMortalReduction);
                pTxtTabFile.GetInt32(i, "DashRate", 0, out pStruTemp.m_nDashRate);
                pTxtTabFile.GetInt32(i, "DashReduction", 0, out pStruTemp.m_nDashReduction);
                pTxtTabFile.GetInt32(i, "DamageResist", 0, out pStruTemp.m_nDamageResist);
                pTxtTabFile.GetInt32(i, "DamageStrike", 0, out pStruTemp.m_nDamageStrike);
                pTxtTabFile.GetInt32(i, "EnchantCost", 0, out pStruTemp.m_nEnchantCost);
                pTxtTabFile.GetUInt16(i, "HeroLevel", 0, out pStruTemp.m_wHeroLevel);

                pCfg.m_oPurifyVector.Add(pStruTemp);
            }
            // Both branches leave pCfg as the config for this row's effective key, which becomes
            // the previous key for the next row.
            wPreKey = pCfg.m_wEnchantSuitNumber;
        } // for (int i = 0; i < pTxtTabFile.GetRowCount(); ++i)

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the manager, reader, name and source kind that every loader uses, so it must run
    /// before other members. With bRealLoad false nothing is read and the call returns true.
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
    /// Converts a text source into binary files named from m_strRealFileName plus ".bytes". It
    /// returns false for a binary source or when the text cannot be loaded, and FileMode.Create
    /// overwrites existing files.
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
        if (PurifyTable.FileCount == 1)
        {
            // The single-file layout holds the three maps in the order _RealLoad reads them.
            COctetsStream xBuffer = new COctetsStream();
            xBuffer.Marshal(m_oMapKey2Line);
            xBuffer.Marshal(m_oMapLine2Key);
            xBuffer.Marshal(m_oMapCfg);
            FileStream xFs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            xFs.Write(xBuffer.Data(), 0, (int)xBuffer.Size());
            xFs.Flush();
            xFs.Close();
        }
        else
        {
            PurifyTableAbstract pAbstract = new PurifyTableAbstract();
            UInt32 dwCount = 0;
            // Records per part is the config count divided by FileCount, rounded up. With 10
            // configs and FileCount 3 this gives 4, so parts 1 to 3 hold 4, 4 and 2. With 5
            // configs and FileCount 4 it gives 2, so only three parts are written, holding 2, 2
            // and 1.
            if (m_oMapCfg.Count % PurifyTable.FileCount == 0)
            {
                dwCount = (UInt32)m_oMapCfg.Count / PurifyTable.FileCount;
            }
            else
            {
                dwCount = (UInt32)m_oMapCfg.Count / PurifyTable.FileCount + 1;
            }

            COctetsStream xBuffer = new COctetsStream();
            // Part indices start at 1; _ReadLoadByFileIndex rejects index 0.
            UInt16 wFileIdx = 1;
            UInt32 dwRecordCount = 0;
            FileStream xFs = null;

            foreach (var item in m_oMapCfg)
            {
                TableAbstractData pAbstractData = new TableAbstractData();
                pAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
                pAbstractData.m_dwIndex = wFileIdx;

                xBuffer.Marshal(item.Key);
                xBuffer.Marshal(item.Value);

                pAbstract.m_oMapKey2TableAbstractData[item.Key] = pAbstractData;

                dwRecordCount++;
                // Rewritten after every record, so it ends holding each part's final record count.
                pAbstract.m_oMapFileIndex2Count[wFileIdx] = dwRecordCount;
                if (dwRecordCount == dwCount)
                {
                    // Parts are named m_strRealFileName plus the index plus ".bytes", for example
                    // "purify.txt2.bytes", the name _ReadLoadByFileIndex rebuilds from
                    // "purify.txt.bytes". The buffer is cleared after each write so each part
                    // holds only its own records.
                    xFs = new FileStream(m_strRealFileName + wFileIdx.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    xFs.Write(xBuffer.Data(), 0, (int)xBuffer.Size());
                    xFs.Flush();
                    xFs.Close();
                    xBuffer.Clear();
                    dwRecordCount = 0;
                    wFileIdx++;
                }
            }

            // remaining file cache
            if (xBuffer.Size() > 0)
            {
                // When the count does not divide evenly the last part is shorter and is written
                // here. When it does divide, the buffer is already empty and no extra file is
                // written.
                xFs = new FileStream(m_strRealFileName + wFileIdx.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                xFs.Write(xBuffer.Data(), 0, (int)xBuffer.Size());
                xFs.Flush();
                xFs.Close();
                xBuffer.Clear();
            }

            // The index file, read back by _RealLoadTableAbstract, holds a compact count with
            // key/abstract-data pairs, then a compact count with part-index/record-count pairs. It
            // takes the plain m_strRealFileName plus ".bytes" name.
            xBuffer.PushBackCompactUint32((UInt32)pAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (var item in pAbstract.m_oMapKey2TableAbstractData)
            {
                xBuffer.Marshal(item.Key);
                xBuffer.Marshal(item.Value);
            }

            xBuffer.PushBackCompactUint32((UInt32)pAbstract.m_oMapFileIndex2Count.Count);
            foreach (var item in pAbstract.m_oMapFileIndex2Count)
            {
                xBuffer.Marshal(item.Key);
                xBuffer.Marshal(item.Value);
            }

            xFs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            xFs.Write(xBuffer.Data(), 0, (int)xBuffer.Size());
            xFs.Flush();
            xFs.Close();
        }
        return true;
    }

    /// <summary>
    /// Returns a cached config first. For single-file or text sources a miss triggers at most one
    /// full load, after which a miss means the key is absent. For split sources only the index and
    /// the one part holding the key are read, and a key missing from the index returns null.
    /// </summary>
    public PurifyCfg GetPurifyCfg(UInt16 key)
    {
        PurifyCfg xTableCfg = null;
        if (m_oMapCfg.TryGetValue(key, out xTableCfg))
        {
            if (xTableCfg != null)
            {
                return xTableCfg;
            }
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
            TableAbstractData pData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pData))
            {
                return null;
            }
            // The part load's result is not checked; the lookup below returns null if that part
            // did not supply the key.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)pData.m_dwIndex);

        }

        xTableCfg = null;
        m_oMapCfg.TryGetValue(key, out xTableCfg);
        return xTableCfg;
    }
    /// <summary>
    /// Plain map lookup with no loading, used during text parsing while the map is still being
    /// filled.
    /// </summary>
    private PurifyCfg _GetPurifyCfg(UInt16 key)
    {
        PurifyCfg xTableCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out xTableCfg))
        {
            return null;
        }

        return xTableCfg;
    }

    /// <summary>
    /// Forces a full load, which for split sources reads every part, and returns this instance's
    /// own map, so changes by the caller affect later lookups.
    /// </summary>
    public SortedDictionary<UInt16, PurifyCfg> GetAllPurifyCfg()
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

    public UInt32 GetLineByKey(UInt16 key)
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
        UInt32 dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }

    /// <summary>
    /// Counts keys through the key-to-line map, so for split sources the count comes from the index
    /// without reading any part.
    /// </summary>
    public UInt32 GetCount()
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
        return (UInt32)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// key is left at 0 whenever false is returned.
    /// </summary>
    public bool GetKeyByLine(UInt32 dwLine, out UInt16 key)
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
    /// Builds a new map ordered by line number, resolving each key through GetPurifyCfg and
    /// skipping keys with no config.
    /// </summary>
    public SortedDictionary<uint, PurifyCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }
        SortedDictionary<UInt32, PurifyCfg> xAllTableCfgByLine = new SortedDictionary<uint, PurifyCfg>();
        foreach (var item in m_oMapLine2Key)
        {
            PurifyCfg pData = this.GetPurifyCfg(item.Value);
            if (pData != null)
            {
                xAllTableCfgByLine.Add(item.Key, pData);
            }
        }
        return xAllTableCfgByLine;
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

    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }

    /// <summary>
    /// Loads one part file's records into m_oMapCfg, at most once per index as tracked by
    /// m_oMapFileIndex2Loaded. The index must already be loaded.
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

        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
            {
                return true;
            }
        }

        UInt32 dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A part with no recorded count, including an unknown index, is marked loaded without
        // reading.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        CLogProcessor.Instance().LOG_INF("PurifyTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream xBuffer = new COctetsStream();
        // ".txt." becomes ".txt" plus the index, so "purify.txt.bytes" with index 2 becomes
        // "purify.txt2.bytes". A path without ".txt." is left unchanged.
        string strFilePath_ = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strFilePath_, xBuffer))
        {
            CLogProcessor.Instance().LOG_INF("PurifyTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint i = 0; i < dwCount; i++)
            {
                UInt16 wKey = 0;
                PurifyCfg pData = new PurifyCfg();
                xBuffer.UnMarshal(ref wKey);
                xBuffer.UnMarshal(pData);
                // Add throws on a key already in the map. The catch turns that, like a decoding
                // error, into a false return, keeping records added so far and leaving the part
                // unmarked.
                m_oMapCfg.Add(wKey, pData);
            }
        }
        catch (System.Exception )
        {
            CLogProcessor.Instance().LOG_CRI("PurifyTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    /// <summary>
    /// Reads the index file once; it never applies to single-file or text sources, or to an empty
    /// path.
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
        PurifyTableAbstract pAbstract = new PurifyTableAbstract();
        CLogProcessor.Instance().LOG_INF("PurifyTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream xBuffer = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, xBuffer))
        {
            CLogProcessor.Instance().LOG_CRI("PurifyTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            UInt32 dwCount = 0;
            // The layout mirrors what CreateOctetsFile writes, and each part listed in the second
            // block starts marked unloaded.
            xBuffer.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                UInt16 wKey = 0;
                TableAbstractData pData = new TableAbstractData();
                xBuffer.UnMarshal(ref wKey);
                xBuffer.UnMarshal(pData);
                pAbstract.m_oMapKey2TableAbstractData.Add(wKey, pData);
            }

            xBuffer.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                UInt16 wIndex = 0;
                UInt32 dwFileIdx = 0;
                xBuffer.UnMarshal(ref wIndex);
                xBuffer.UnMarshal(ref dwFileIdx);
                pAbstract.m_oMapFileIndex2Count.Add(wIndex, dwFileIdx);
                pAbstract.m_oMapFileIndex2Loaded.Add(wIndex, false);
            }
        }
        catch (System.Exception )
        {
            CLogProcessor.Instance().LOG_CRI("PurifyTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // The index is kept only after all of it has decoded, so a failed read leaves
        // m_oTableAbstract null and a later call retries. The key/line maps are then filled from
        // it, so line lookups work before any part is read.
        this.m_oTableAbstract = pAbstract;
        foreach (var item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }

        return true;
    }

    public PurifyTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    #endregion

    // Table Abstract
    public class PurifyTableAbstract
    {
        /// <summary>
        /// Whether each part file has already been read into the config map.
        /// </summary>
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
        /// <summary>
        /// Records per part index, which _ReadLoadByFileIndex uses as the number of records to
        /// decode.
        /// </summary>
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        /// <summary>
        /// For each key, its table line and the index of the part holding its config.
        /// </summary>
        public SortedDictionary<UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();

        public PurifyTableAbstract()
        {
        }
    }
}
