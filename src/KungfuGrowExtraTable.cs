/*
 * Loads a configuration table keyed by RoleID, either by parsing a tab-separated text file or by
 * reading binary octet files, and can write the binary form from a parsed text table. Load stores
 * the table manager, reader, file name and format. RealLoad, called from Load or lazily from the
 * lookup methods, tries the plain name and then a name with the manager's suffix inserted, and
 * records in m_strRealFileName whichever one loaded. When the static FileCount is above one, the
 * binary form is split into numbered part files plus an abstract file that maps each key to its
 * line and part, so a key lookup loads only the abstract and the one part holding that key.
 * Entries live in m_oMapCfg, and m_oMapKey2Line and m_oMapLine2Key tie keys to source line
 * numbers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using OBBENOR;

public class KungfuGrowExtraTable
{
	#region 属性

    /// <summary>
    /// True once _RealLoad has finished, including when a text table's first row has an empty
    /// RoleID and the table is treated as loaded but empty.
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
    /// Null until RealLoad or _LoadTableAbstract succeeds; after that it holds whichever of the
    /// plain or suffixed names actually loaded.
    /// </summary>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Stays null for text tables and single-file tables, and in split mode until the abstract has
    /// loaded.
    /// </summary>
    public KungfuGrowExtraTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

	#endregion

    #region  实现

    /// <summary>
    /// Loads one part of a split binary table into m_oMapCfg, using the counts and loaded flags
    /// held in the abstract, so the abstract must already be loaded.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
    {
        // CreateOctetsFile numbers parts from 1, so 0 never names a part.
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
        UInt32 dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A part with no count, or one absent from the abstract, has nothing to read, so it is
        // marked loaded without opening a file.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        CLogProcessor.Instance().LOG_INF("KungfuGrowExtraTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        // The part path comes from inserting the index after ".txt": "a.txt.bytes" with index 2
        // becomes "a.txt2.bytes", which is the name CreateOctetsFile gives part 2 when the real
        // file name is "a.txt".
        COctetsStream oOctetsStream = new COctetsStream();
        // txt文本方式打开(粗糙的手段实现的"{0}{1}")
        string strRealPath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strRealPath, oOctetsStream))
        {
            CLogProcessor.Instance().LOG_INF("KungfuGrowExtraTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            // Each record is a key followed by a KungfuGrowExtraCfg, in the same order
            // CreateOctetsFile marshals them. Add throws on a key already in m_oMapCfg, which ends
            // in the catch and fails the part.
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                UInt32 key = 0;
                KungfuGrowExtraCfg oConfig = new KungfuGrowExtraCfg();
                oOctetsStream.UnMarshal(ref key);
                oOctetsStream.UnMarshal(oConfig);
                m_oMapCfg.Add(key, oConfig);
            }
        }
        catch (System.Exception exp)
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        // The part is flagged loaded only after every record is read, so a failed part is tried
        // again on the next lookup.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    // 加载表摘要头
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // An abstract that is already loaded is reused whatever path is passed. Text and
        // single-file tables have no abstract, so they get false here.
        if (m_oTableAbstract != null)
        {
            return true;
        }
        if (FileCount == 1)
        {
            // 不分文件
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
        // Built in a local object so that a failed read or parse leaves m_oTableAbstract null.
        KungfuGrowExtraTableAbstract oTableAbstract = new KungfuGrowExtraTableAbstract();
        CLogProcessor.Instance().LOG_INF("KungfuGrowExtraTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oOctetsStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream))
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            UInt32 dwMapKey2TableAbstractDataCount = 0;
            // The abstract holds two sections, each a compact count followed by pairs: key to
            // TableAbstractData, then part index to record count. This matches what
            // CreateOctetsFile writes.
            oOctetsStream.PopFrontCompactUint32(ref dwMapKey2TableAbstractDataCount);
            for (UInt32 i = 0; i < dwMapKey2TableAbstractDataCount; ++i)
            {
                UInt32 key = 0;
                TableAbstractData value = new TableAbstractData();
                oOctetsStream.UnMarshal(ref key);
                oOctetsStream.UnMarshal(value);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, value);
            }
            oOctetsStream.PopFrontCompactUint32(ref dwMapKey2TableAbstractDataCount);
            for (UInt32 i = 0; i < dwMapKey2TableAbstractDataCount; ++i)
            {
                UInt16 key = 0;
                UInt32 value = 0;
                oOctetsStream.UnMarshal(ref key);
                oOctetsStream.UnMarshal(ref value);
                oTableAbstract.m_oMapFileIndex2Count.Add(key, value);
                // Every listed part starts as not loaded; _ReadLoadByFileIndex sets the flag
                // later.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (System.Exception exp)
        {
            CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        m_oTableAbstract = oTableAbstract;
        // The line maps are filled from the abstract, so GetLineByKey, GetKeyByLine and GetCount
        // work without loading any part.
        foreach (KeyValuePair<UInt32, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }
        return true;
    }

	// 加载摘要头
    private bool _LoadTableAbstract()
    {
        // Both values are needed, because GetKungfuGrowExtraCfg passes m_strRealFileName on to
        // _ReadLoadByFileIndex.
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
        // With suffix "x", "a.txt.bytes" becomes "a_x.txt.bytes", because a trailing "bytes"
        // extension moves the insertion point back to the previous dot. "a.txt" becomes "a_x.txt",
        // and a name with no dot becomes "a_x".
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int posBytes = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (posBytes >= 0)
                {
                    pos = posBytes;
                }
            }
            strRealFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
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
    /// Full load with the same fallback as _LoadTableAbstract: the plain name first, then the
    /// suffixed name.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        // The suffixed name is built exactly as in _LoadTableAbstract.
        string strRealFileName = string.Empty;
        int pos = m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            if (m_strFileName.Substring(pos + 1) == "bytes")
            {
                int posBytes = m_strFileName.Substring(0, pos).LastIndexOf('.');
                if (posBytes >= 0)
                {
                    pos = posBytes;
                }
            }
            strRealFileName = m_strFileName.Substring(0, pos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(pos);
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
    /// Reads the whole table from strFileName in the format chosen at Load: single binary file,
    /// every part of a split binary table, or tab text.
    /// </summary>
    public bool _RealLoad(string strFileName)
	{
		// After one success, later calls do nothing, even when given a different file name.
		if( m_bRealLoad )
		{
			return true;
		}
		if (strFileName == string.Empty)
		{
			return false;
		}
		// 防止重载时的原表数据污染
		m_oMapCfg.Clear();
		// Dropping the abstract makes a split load read it again from strFileName.
		m_oTableAbstract = null;
		CLogProcessor.Instance().LOG_INF("KungfuGrowExtraTable::Load, Begin Load file '{0}'", strFileName);
		if (!m_bIsTabFile)
		{
			if (FileCount == 1)
			{
				COctetsStream oOctetsStream = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream))
				{
					CLogProcessor.Instance().LOG_INF("KungfuGrowExtraTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				try
				{
					// The single-file layout is three marshalled maps, read in the order
					// CreateOctetsFile writes them: key to line, line to key, key to cfg.
					oOctetsStream.UnMarshal(m_oMapKey2Line);
					oOctetsStream.UnMarshal(m_oMapLine2Key);
				oOctetsStream.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception exp)
				{
					CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
            else
            {
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                // 以保险起见,这里强制加载(推荐模式应该去掉下面的for循环)
                foreach (KeyValuePair<UInt16, UInt32> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    // Every part is loaded eagerly, and the first failing part fails the whole
                    // load.
                    if (!_ReadLoadByFileIndex(strFileName, kvp.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvp.Key);
                        return false;
                    }
                }

            }
		}
		else
		{
			// A null or empty file content counts as a failed load.
			string strFileContent = m_pFileReader.ReadFile(strFileName);
			if (strFileContent == null || strFileContent.Equals(string.Empty))
			{
				CLogProcessor.Instance().LOG_INF("KungfuGrowExtraTable::Load, Load file '{0}' fail", strFileName);
				return false;
			}
			TxtTabFile oTableFile = new TxtTabFile(false);
			if (!oTableFile.LoadContent(strFileContent))
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
				return false;
			}
			UInt32 dwLastKey = 0;
			for (int i = 0; i < oTableFile.GetRowCount(); ++i)
			{
                string tmpw_RoleID;
                oTableFile.GetUtf16StringWithoutEmpty(i, "RoleID", string.Empty, out tmpw_RoleID);
				UInt32 key = 0;
				oTableFile.GetUInt32(i, "RoleID",  0, out key);
				// An empty RoleID in the first row means the table has no entries; it is marked
				// loaded and counts as a success.
				if (tmpw_RoleID == string.Empty && i == 0)
				{
					CLogProcessor.Instance().LOG_INF("KungfuGrowExtraTable::Load, Column name 'RoleID' is empty in Row {0}!", i + 3);
					m_bRealLoad = true;
					return true;
				}
				KungfuGrowExtraCfg oKungfuGrowExtraCfg = null;
				if ((tmpw_RoleID != string.Empty && dwLastKey != key) || i == 0)
				{
					// Uses the private lookup, which never triggers a load. A repeat is caught
					// only when another key's rows come between the two occurrences, because a
					// repeat on the next row is treated as a continuation.
					if (_GetKungfuGrowExtraCfg(key) != null)
					{
						CLogProcessor.Instance().LOG_CRI("KungfuGrowExtraTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
						return false;
					}
					oKungfuGrowExtraCfg = new KungfuGrowExtraCfg();
					oKungfuGrowExtraCfg.m_dwRoleID = key;
					m_oMapCfg[oKungfuGrowExtraCfg.m_dwRoleID] = oKungfuGrowExtraCfg;
					m_oMapKey2Line[oKungfuGrowExtraCfg.m_dwRoleID] = (UInt32)(i + 3);
					m_oMapLine2Key[(UInt32)(i + 3)] = oKungfuGrowExtraCfg.m_dwRoleID;
				}
				else
				{
					// A continuation row adds its data to the entry of the previous row.
					key = dwLastKey;
				}
				// 不能用索引器,因为添加是不成功时,赋给的是一个游离于数据结构之外的临时变量
				oKungfuGrowExtraCfg = _GetKungfuGrowExtraCfg(key); 
					bool _RepeatedValue = false;
					UInt16 KungfuLevel = 0;
					string tmpw_KungfuLevel;
					oTableFile.GetUtf16StringWithoutEmpty(i, "KungfuLevel", string.Empty, out tmpw_KungfuLevel);
					// A row with an empty KungfuLevel adds no level data, but a non-empty RoleID
					// on that row has still created the entry.
					_RepeatedValue = tmpw_KungfuLevel != string.Empty;
					if (_RepeatedValue)
					{
						oTableFile.GetUInt16(i, "KungfuLevel", 0, out KungfuLevel);
                        KungfuGrowExtraData oData = new KungfuGrowExtraData();
						oTableFile.GetUInt32(i, "AttrMaxHP",  0, out oData.m_dwAttrMaxHP);
						oTableFile.GetUInt32(i, "AttrPhysicsAttack",  0, out oData.m_dwAttrPhysicsAttack);
						oTableFile.GetUInt32(i, "AttrMagicalAttack",  0, out oData.m_dwAttrMagicalAttack);
						oTableFile.GetUInt32(i, "AttrPhysicsDefence",  0, out oData.m_dwAttrPhysicsDefence);
						oTableFile.GetUInt32(i, "AttrMagicalDefence",  0, out oData.m_dwAttrMagicalDefence);
						oTableFile.GetUInt32(i, "AttrMaxHPPercent",  0, out oData.m_dwAttrMaxHPPercent);
						oTableFile.GetUInt32(i, "SkillGroupID1",  0, out oData.m_dwSkillGroupID1);
						oTableFile.GetUInt32(i, "SkillGroupID2",  0, out oData.m_dwSkillGroupID2);
						oTableFile.GetUInt32(i, "SkillGroupID3",  0, out oData.m_dwSkillGroupID3);
						oTableFile.GetUtf16String(i, "SuitName", string.Empty, out oData.m_strSuitName);
						oTableFile.GetUInt32(i, "SuitAttrMaxHP",  0, out oData.m_dwSuitAttrMaxHP);
						oTableFile.GetUInt32(i, "SuitAttrPhysicsAttack",  0, out oData.m_dwSuitAttrPhysicsAttack);
						oTableFile.GetUInt32(i, "SuitAttrMagicalAttack",  0, out oData.m_dwSuitAttrMagicalAttack);
						oTableFile.GetUInt32(i, "SuitAttrPhysicsDefence",  0, out oData.m_dwSuitAttrPhysicsDefence);
						oTableFile.GetUInt32(i, "SuitAttrMagicalDefence",  0, out oData.m_dwSuitAttrMagicalDefence);
						oTableFile.GetUInt32(i, "SuitAttrMortalRate",  0, out oData.m_dwSuitAttrMortalRate);
						oTableFile.GetUInt32(i, "SuitAttrMortalResistRate",  0, out oData.m_dwSuitAttrMortalResistRate);
						oTableFile.GetUInt32(i, "SuitAttrMortalAmplify",  0, out oData.m_dwSuitAttrMortalAmplify);
						oTableFile.GetUInt32(i, "SuitAttrMortalReduction",  0, out oData.m_dwSuitAttrMortalReduction);
						oTableFile.GetUInt32(i, "SuitAttrDashRate",  0, out oData.m_dwSuitAttrDashRate);
						oTableFile.GetUInt32(i, "SuitAttrDashReduction",  0, out oData.m_dwSuitAttrDashReduction);
						oTableFile.GetUInt32(i, "SuitAttrDamageResist",  0, out oData.m_dwSuitAttrDamageResist);
						oTableFile.GetUInt32(i, "SuitAttrDamageStrike",  0, out oData.m_dwSuitAttrDamageStrike);
						// A level that appears again for the same role replaces the earlier data
						// for that level.
						oKungfuGrowExtraCfg.m_oKungfuGrowExtraMap[KungfuLevel] = oData;
					}
				dwLastKey = oKungfuGrowExtraCfg.m_dwRoleID;
			}
		}
		m_bRealLoad = true;
		return true;
	}


    /// <summary>
    /// When bRealLoad is false nothing is read here, and the first lookup loads the table.
    /// bIsTabFile selects text parsing over binary reading.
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

	// 创建二进制文件
    public bool CreateOctetsFile()
    {
        // Only a table loaded from text can be converted. The output names are m_strRealFileName
        // plus ".bytes", with the part number placed before ".bytes" for split parts.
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
            // For real file name "a.txt" the single output is "a.txt.bytes", holding the three
            // maps in the order _RealLoad reads them.
            COctetsStream oOctetsStream = new COctetsStream();
            oOctetsStream.Marshal(m_oMapKey2Line);
            oOctetsStream.Marshal(m_oMapLine2Key);
            oOctetsStream.Marshal(m_oMapCfg);
            // 创建二进制文件
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            KungfuGrowExtraTableAbstract oTableAbstract = new KungfuGrowExtraTableAbstract();
            UInt32 dwEachRowCount = 0;
            // Records per part is the ceiling of entries divided by FileCount: 10 entries with
            // FileCount 3 gives 4, so the parts hold 4, 4 and 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwEachRowCount = (UInt32)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwEachRowCount = (UInt32)m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream oOctetsStream = new COctetsStream();
            UInt16 wFileIndex = 1;
            UInt32 dwCount = 0;
            FileStream fs = null;
            // Entries come out in ascending key order. The part's count is rewritten after each
            // record, so it ends equal to the number of records in that part.
            foreach (KeyValuePair<UInt32, KungfuGrowExtraCfg> kvp in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;
                oOctetsStream.Marshal(kvp.Key);
                oOctetsStream.Marshal(kvp.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = oTableAbstractData;
                ++dwCount;
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;
                // When a part reaches its quota it is written, the stream is cleared and numbering
                // moves to the next part.
                if (dwCount == dwEachRowCount)
                {
                    fs = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                    fs.Flush();
                    fs.Close();
                    oOctetsStream.Clear();
                    dwCount = 0;
                    ++wFileIndex;
                }
            }
            // Writes the final short part. It is skipped when the entry count divides evenly,
            // because the stream was already cleared.
            if (oOctetsStream.Size() > 0)
            {
                fs = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
                fs.Flush();
                fs.Close();
                oOctetsStream.Clear();
            }
            // The abstract is written last into the same stream, as two compact-count sections, so
            // that _RealLoadTableAbstract can read it.
            oOctetsStream.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<UInt32, TableAbstractData> kvp in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOctetsStream.Marshal(kvp.Key);
                oOctetsStream.Marshal(kvp.Value);
            }
            oOctetsStream.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<UInt16, UInt32> kvp in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOctetsStream.Marshal(kvp.Key);
                oOctetsStream.Marshal(kvp.Value);
            }
            fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            fs.Flush();
            fs.Close();
        }
        return true;
    }

	/// <summary>
	/// Looks up a key, loading on demand when it is not cached. Text and single-file tables load in
	/// full. Split tables load the abstract and then only the part that holds the key.
	/// </summary>
	public KungfuGrowExtraCfg GetKungfuGrowExtraCfg(UInt32 key)
	{
		KungfuGrowExtraCfg tmpPtr = null;
		if (m_oMapCfg.TryGetValue(key, out tmpPtr) && tmpPtr != null)
		{
			return tmpPtr;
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
            TableAbstractData oTableAbstractData = null;
            // A key missing from the abstract returns null without reading any part.
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                return null;
            }
            // The part load's result is not checked; the final lookup decides whether an entry
            // comes back.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)oTableAbstractData.m_dwIndex);
        }
		tmpPtr = null;
		m_oMapCfg.TryGetValue(key, out tmpPtr);
		return tmpPtr;
	}

    /// <summary>
    /// Looks only in m_oMapCfg and never loads, so parsing can call it while the load is still in
    /// progress.
    /// </summary>
    private KungfuGrowExtraCfg _GetKungfuGrowExtraCfg(UInt32 key)
    {
        KungfuGrowExtraCfg tmpPtr = null;
        if (!m_oMapCfg.TryGetValue(key, out tmpPtr))
        {
            return null;
        }
        return tmpPtr;
    }

	/// <summary>
	/// Forces a full load and returns the table's own map, not a copy.
	/// </summary>
	public SortedDictionary<UInt32, KungfuGrowExtraCfg> GetAllKungfuGrowExtraCfg()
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

    public UInt32 GetLineByKey(UInt32 key)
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
        UInt32 line = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out line))
        {
            return 0;
        }
        return line;
	}

    /// <summary>
    /// In split mode the count comes from the abstract's keys, without loading any part.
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
    /// key is 0 whenever false is returned.
    /// </summary>
    public bool GetKeyByLine(UInt32 dwLine, out UInt32 key)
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
	/// Builds a new map keyed by source line, so iterating it gives entries in file order.
	/// </summary>
	public SortedDictionary<UInt32, KungfuGrowExtraCfg> GetAllTableCfgSortByLine()
	{
		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}
        SortedDictionary<UInt32, KungfuGrowExtraCfg> newMap = new SortedDictionary<UInt32, KungfuGrowExtraCfg>();
		// 利用了SortedDictionary结构特有的排序功能
		foreach (KeyValuePair<UInt32, UInt32> kvp in m_oMapLine2Key)
		{
			KungfuGrowExtraCfg ptr = GetKungfuGrowExtraCfg(kvp.Value);
			if (ptr != null)
			{
				newMap.Add(kvp.Key, ptr);
			}
		}
		return newMap;
	}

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

	#endregion

	#region 内嵌类

	/// <summary>
	/// The split-table index: each part's record count and loaded flag, plus each key's line and
	/// part number.
	/// </summary>
	public class KungfuGrowExtraTableAbstract
    {
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
        public SortedDictionary<UInt32, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt32, TableAbstractData>();
    }

	#endregion

    #region 成员变量

    private CTableMgr m_oTableMgr;
    private string m_strFileName;                        // 文件名
    /// <summary>
    /// Set to whichever name, plain or suffixed, loaded successfully.
    /// </summary>
    private string m_strRealFileName;
    private bool m_bRealLoad;                               // 是否已经加载
    private bool m_bIsTabFile;                              // 是否是Txt
    private IFileReader m_pFileReader;
    /// <summary>
    /// Static, so the value is shared by every instance. A value of 1 means the binary form is a
    /// single file.
    /// </summary>
    public static UInt32 FileCount = 1;
    /// <summary>
    /// Null for unsplit tables and until _RealLoadTableAbstract succeeds.
    /// </summary>
    KungfuGrowExtraTableAbstract m_oTableAbstract = null;
    // key对应的配置文件行,可能不连续
    private SortedDictionary<UInt32, UInt32> m_oMapKey2Line = new SortedDictionary<UInt32, UInt32>();
    // 配置文件行对应的key
    private SortedDictionary<UInt32, UInt32> m_oMapLine2Key = new SortedDictionary<UInt32, UInt32>();
    // RoleID对应的Cfg
    private SortedDictionary<UInt32, KungfuGrowExtraCfg> m_oMapCfg = new SortedDictionary<UInt32, KungfuGrowExtraCfg>();
    #endregion

}
