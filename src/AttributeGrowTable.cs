/*
 * Loads per-role attribute growth records keyed by RoleID, either from a tab-separated text table
 * or from marshalled binary files, and can write the binary form back out from a text source. Load
 * only stores the file reader, name and format; RealLoad or the lazy getters do the reading, first
 * trying the given name and then a name with the manager's suffix inserted before the extension.
 * With FileCount equal to 1, one binary file holds the key-to-line, line-to-key and record maps.
 * Otherwise an abstract file maps each key to its line and file index, and per-index record files
 * are read on demand into the same record map. Each loaded record also gets a line number (row
 * index + 3), kept in both directions.
 */
using OBBENOR;
using System;
using System.Collections.Generic;

public class AttributeGrowTable
{
    /// <summary>
    /// Set by Load; its m_strTableFileNameSuffix builds the fallback file name, so Load must run
    /// before any read.
    /// </summary>
    private CTableMgr m_oTableMgr = null;

    private string m_strFileName;   // 原始表格文件路径
    /// <summary>
    /// Set only after a read succeeds; CreateOctetsFile uses it as the base for every output file
    /// name.
    /// </summary>
    private string m_strRealFileName;   // 真正读到的数据的文件路径
    /// <summary>
    /// Once true, _RealLoad returns at once, so a later RealLoad does not reread or clear anything.
    /// </summary>
    private bool m_bRealLoad = false;

    // 下面是真正的 Table 类的私有成员
    private bool m_bIsTabFile;
    private IFileReader m_pFileReader = null;

    /// <summary>
    /// RoleID to line number; in split mode it is filled from the abstract before any record file
    /// is read.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Records by RoleID; in split mode it grows as each per-index file is loaded.
    /// </summary>
    private SortedDictionary<uint, AttributeGrowCfg> m_oMapCfg = new SortedDictionary<uint, AttributeGrowCfg>();


    /// <summary>
    /// Static, so every instance shares it; 1 selects the single binary file, and larger values
    /// select the abstract plus numbered record files.
    /// </summary>
    public static uint FileCount = 1;

    public class AttributeGrowTableAbstract
    {
        /// <summary>
        /// Starts all false when the abstract is read; _RealLoad resets it to false before a full
        /// reload.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>(); // 文件的下标和数据读取状况的索引
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>(); // 文件对应的数据记录数量
        /// <summary>
        /// Key to its line number and the 1-based index of the record file that holds it.
        /// </summary>
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }

    private AttributeGrowTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Returns early when the abstract and real name are both known; otherwise it tries
    /// m_strFileName, then the suffixed name built exactly as in RealLoad, and records whichever
    /// worked.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && m_strRealFileName != null) { return true; }
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = string.Empty;
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            // A trailing "bytes" extension is skipped so the suffix goes before the inner
            // extension: with suffix "en", "attr.txt.bytes" becomes "attr_en.txt.bytes",
            // "attr.txt" becomes "attr_en.txt" and "attr" becomes "attr_en".
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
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
    /// Tries the configured name first; only if that read fails does it try the suffixed name, and
    /// m_strRealFileName records the one that loaded.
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
        if(nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPos2 = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPos2 >= 0)
                {
                    nPos = nPos2;
                }
            }
            strFilePath = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if(_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Reads the whole table in the mode fixed by m_bIsTabFile and FileCount; returns false on an
    /// empty name, an unreadable file or bad data.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad) { return true; }

        if (strFileName == string.Empty) { return false; }

        // Record map cleared and every file index marked unloaded, so the per-index loader below
        // rereads each file instead of skipping it as already loaded.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }

        CLogProcessor.Instance().LOG_INF("AttributeGrowTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream oStream = new COctetsStream();

                if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
                {
                    CLogProcessor.Instance().LOG_INF("AttributeGrowTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // Reads the three maps in the order CreateOctetsFile marshals them; the order
                    // must stay the same on both sides.
                    oStream.UnMarshal(m_oMapKey2Line);
                    oStream.UnMarshal(m_oMapLine2Key);
                    oStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Returns true at once if an abstract is already present, so the per-index loop
                // reuses it.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                // Loads each file index listed in the abstract; any failure aborts the load with
                // m_bRealLoad still false.
                foreach (KeyValuePair<ushort, uint> fileindex2count in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, fileindex2count.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error",
                            strFileName, fileindex2count.Key);
                        return false;
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        // 下面都是读取 txt 表格数据的代码
        string content = m_pFileReader.ReadFile(strFileName);
        // A null or empty file counts as a failed load, unlike a file whose first RoleID cell is
        // empty.
        if (content == null || content.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("AttributeGrowTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        TxtTabFile txtTabFile = new TxtTabFile(false);
        if (txtTabFile.LoadContent(content) == false)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // 从第 3 行开始是具体的内容, 对应是 0
        uint dwPreKey = 0; // 保存上一次,默认 0 是因为 key中 至少有一个是 RoleId > 0.
        for (int i = 0; i < txtTabFile.GetRowCount(); ++i)
        {
            string strKeyName;
            txtTabFile.GetUtf16StringWithoutEmpty(i, "RoleID", string.Empty, out strKeyName);
            uint dwKey = 0;
            txtTabFile.GetUInt32(i, "RoleID", (uint)0, out dwKey);
            // An empty RoleID cell on the first data row means the table has no records; it is
            // still marked loaded and succeeds.
            if (strKeyName == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("AttributeGrowTable::Load, Column name 'RoleID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true; // 没有内容
            }
            AttributeGrowCfg tableCfg = null;

			/*
			 * 如果不是第一行,而且上一键值和这一次相同，那么区别会在等级,当发现不同的时候，就创建新的.否则获得最新的存储.
			 */
            if ((strKeyName != string.Empty && dwPreKey != dwKey) || i == 0)
            {
				// A new record starts at row 0 or when the RoleID cell is non-empty and differs
				// from the previous key. For RoleIDs 5, 5, 7 row 0 creates 5, row 1 is skipped
				// with its other columns unread, and row 2 creates 7. A later 5 would hit this
				// check and fail the whole load.
				if(_GetAttributeGrowCfg(dwKey) != null){
					CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwKey);
					return false;
				}
                tableCfg = new AttributeGrowCfg();
                
				{
					tableCfg.m_dwRoleID = dwKey;

					// Each stat column defaults to 0 when the cell is missing or empty.
					txtTabFile.GetInt32( i,"HP",0,out tableCfg.m_nHP);
					txtTabFile.GetInt32( i,"PhysicsAttack",0,out tableCfg.m_nPhysicsAttack);
					txtTabFile.GetInt32( i,"MagicalAttack",0,out tableCfg.m_nMagicalAttack);
					txtTabFile.GetInt32( i,"PhysicsDefence",0,out tableCfg.m_nPhysicsDefence);
					txtTabFile.GetInt32( i,"MagicalDefence",0,out tableCfg.m_nMagicalDefence);
					txtTabFile.GetInt32( i,"MortalRate",0,out tableCfg.m_nMortalRate);
					txtTabFile.GetInt32( i,"MortalResistRate",0,out tableCfg.m_nMortalResistRate);
					txtTabFile.GetInt32( i,"MortalAmplify",0,out tableCfg.m_nMortalAmplify);
					txtTabFile.GetInt32( i,"MortalReduction",0,out tableCfg.m_nMortalReduction);
					txtTabFile.GetInt32( i,"DashRate",0,out tableCfg.m_nDashRate);
					txtTabFile.GetInt32( i,"DashReduction",0,out tableCfg.m_nDashReduction);
					txtTabFile.GetInt32( i,"DamageResist",0,out tableCfg.m_nDamageResist);
					txtTabFile.GetInt32( i,"DamageStrike",0,out tableCfg.m_nDamageStrike);

				} 


				m_oMapCfg[tableCfg.m_dwRoleID] = tableCfg;
                // Storing i + 3 keeps line numbers the same as those GetLineByKey and GetKeyByLine
                // use.
                m_oMapKey2Line[tableCfg.m_dwRoleID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = tableCfg.m_dwRoleID;
            }
            else
            {
                // Rows with an empty or repeated RoleID stay attached to the previous record.
                dwKey = dwPreKey;
            }

            // The lookup finds either the record just added or the previous one, so dwPreKey
            // always follows the current record's key.
            tableCfg = _GetAttributeGrowCfg(dwKey);
            dwPreKey = tableCfg.m_dwRoleID;

        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the settings and reads nothing unless bRealLoad is set; every other member relies on
    /// these fields, so Load comes first.
    /// </summary>
    public bool Load(CTableMgr oTableMgr,IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad) { return RealLoad(); }
        return true;
    }

    /// <summary>
    /// Only works from a text source; it loads the text first if needed, then writes binary files
    /// named after m_strRealFileName.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile) { return false; } // 二进制文件已经存在了
        if (!m_bRealLoad && !RealLoad()) { return false; }

        // Single-file mode writes "<real name>.bytes", for example "attr.txt.bytes" from
        // "attr.txt".
        if (FileCount == 1)
        {
            COctetsStream oStream = new COctetsStream();

            oStream.Marshal(m_oMapKey2Line);
            oStream.Marshal(m_oMapLine2Key);
            oStream.Marshal(m_oMapCfg);

            // 写文件
            System.IO.FileStream oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFileStream.Write(oStream.Data(), 0, (int)oStream.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }
        else
        {
            AttributeGrowTableAbstract oNewTableAbstract = new AttributeGrowTableAbstract();

            uint dwMaxRecordCountInEachFile = 0;
            // Records per file is the count divided by FileCount, rounded up: 10 records with
            // FileCount 3 give 4 per file, so files 1 and 2 hold 4 and file 3 holds 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwMaxRecordCountInEachFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwMaxRecordCountInEachFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oStream = new COctetsStream();
            // Indexes start at 1 because _ReadLoadByFileIndex rejects index 0.
            ushort dwCurrentFileIndex = 1;
            uint dwCurrentCount = 0;
            System.IO.FileStream oFileStream = null;
            // The map is sorted by key, so each numbered file holds a contiguous key range.
            foreach (System.Collections.Generic.KeyValuePair<uint, AttributeGrowCfg> key2cfg in m_oMapCfg)
            {
                TableAbstractData oTableAbstract = new TableAbstractData();
                oTableAbstract.m_dwLine = m_oMapKey2Line[key2cfg.Key];
                oTableAbstract.m_dwIndex = dwCurrentFileIndex;

                oStream.Marshal(key2cfg.Key);
                oStream.Marshal(key2cfg.Value);
                oNewTableAbstract.m_oMapKey2TableAbstractData[key2cfg.Key] = oTableAbstract;
                ++dwCurrentCount;
                // Updated for every record, so the last, partly filled file still gets its true
                // count.
                oNewTableAbstract.m_oMapFileIndex2Count[dwCurrentFileIndex] = dwCurrentCount;

                if (dwCurrentCount == dwMaxRecordCountInEachFile)
                {
                    // Writes "attr.txt1.bytes" and so on, the names _ReadLoadByFileIndex derives
                    // from "attr.txt.bytes" by replacing ".txt." with ".txt<index>.".
                    oFileStream = new System.IO.FileStream(m_strRealFileName + dwCurrentFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    oFileStream.Write(oStream.Data(), 0, (int)oStream.Size());
                    oFileStream.Flush();
                    oFileStream.Close();

                    oStream.Clear();
                    dwCurrentCount = 0;
                    ++dwCurrentFileIndex;
                }
            }
            // Flushes the remaining records when the count is not a multiple of the per-file
            // limit.
            if (oStream.Size() > 0)
            {
                oFileStream = new System.IO.FileStream(m_strRealFileName + dwCurrentFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                oFileStream.Write(oStream.Data(), 0, (int)oStream.Size());
                oFileStream.Flush();
                oFileStream.Close();

                oStream.Clear();
            }

            // The abstract layout is a compact count, key and data pairs, another compact count,
            // then file index and count pairs, which _RealLoadTableAbstract reads back in this
            // order.
            oStream.PushBackCompactUint32((uint)oNewTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (System.Collections.Generic.KeyValuePair<uint, TableAbstractData> key2tableabstract in oNewTableAbstract.m_oMapKey2TableAbstractData)
            {
                oStream.Marshal(key2tableabstract.Key);
                oStream.Marshal(key2tableabstract.Value);
            }
            oStream.PushBackCompactUint32((uint)oNewTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (System.Collections.Generic.KeyValuePair<ushort, uint> fileIndex2count in oNewTableAbstract.m_oMapFileIndex2Count)
            {
                oStream.Marshal(fileIndex2count.Key);
                oStream.Marshal(fileIndex2count.Value);
            }

            // The abstract takes the plain ".bytes" name, the one the loaders open first.
            oFileStream = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFileStream.Write(oStream.Data(), 0, (int)oStream.Size());
            oFileStream.Flush();
            oFileStream.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record when present. Otherwise single-file and text modes load everything,
    /// while split mode loads the abstract, finds the key's file index and loads just that file.
    /// The final lookup returns null for unknown keys or failed reads.
    /// </summary>
    public AttributeGrowCfg GetAttributeGrowCfg(uint key)
    {
        AttributeGrowCfg oAttributeGrowCfg = null;
        if (m_oMapCfg.TryGetValue(key, out oAttributeGrowCfg) && oAttributeGrowCfg != null)
        {
            return oAttributeGrowCfg;
        }

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) { return null; }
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
            // The result is not checked; if the read fails, the lookup below finds nothing and
            // null is returned.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }
        oAttributeGrowCfg = null;
        m_oMapCfg.TryGetValue(key, out oAttributeGrowCfg);
        return oAttributeGrowCfg;
    }

    /// <summary>
    /// Looks only in memory and never triggers loading; the text parser uses it to spot duplicate
    /// keys.
    /// </summary>
    private AttributeGrowCfg _GetAttributeGrowCfg(uint key)
	{
		AttributeGrowCfg oAttributeGrowCfg = null;
		if(!m_oMapCfg.TryGetValue(key, out oAttributeGrowCfg))
		{
			return null;
		}
		return oAttributeGrowCfg;
	}



    /// <summary>
    /// Returns the table's own map, so changes made by the caller change the table; RealLoad fills
    /// it completely in every mode.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<uint, AttributeGrowCfg> GetAllAttributeGrowCfg()
    {
        if (!m_bRealLoad && !RealLoad()) { return null; }
        return m_oMapCfg;
    }

    // 根据表格的 key 来获得表格对应的行号
    // 注: 第一行是属性名, 第二行是注解, 从第三行开始是实际的数据
    public uint GetLineByKey(uint key)
    {
        // In split mode only the abstract is needed, because it fills the key-to-line map. Returns
        // 0 for unknown keys or failed loads, which is never a real line since lines start at 3.
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) { return 0; }
        }
        else
        {
            if (!_LoadTableAbstract()) { return 0; }
        }
        uint line = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out line))
            return 0;

        return line;
    }

    // 读取了文件之后, 获得文件中所有记录的个数
    public uint GetCount()
    {
        // Counts the key-to-line map, so in split mode it needs no record files.
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) { return 0; }
        }
        else
        {
            if (!_LoadTableAbstract()) { return 0; }
        }
        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// key is 0 whenever false is returned.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) { return false; }
        }
        else
        {
            if (!_LoadTableAbstract()) { return false; }
        }
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
            return false;

        return true;
    }
    /// <summary>
    /// The result is keyed by line number, so it iterates in file row order rather than RoleID
    /// order; keys with no record are left out.
    /// </summary>
    public SortedDictionary<uint, AttributeGrowCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad()) { return null; }
        SortedDictionary<uint, AttributeGrowCfg> ret = new SortedDictionary<uint, AttributeGrowCfg>();
        foreach (KeyValuePair<uint, uint> key2line in m_oMapLine2Key)
        {
            AttributeGrowCfg p = GetAttributeGrowCfg(key2line.Value);
            if (p != null)
            {
                ret.Add(key2line.Key, p);
            }
        }
        return ret;
    }

    public bool HasRealLoad { get { return m_bRealLoad; } }

    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }
    
    /// <summary>
    /// Loads one numbered record file into m_oMapCfg and marks it loaded; needs the abstract first
    /// and rejects index 0.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (wFileIndex == 0) { return false; }
        if (m_oTableAbstract == null) { return false; }

        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded) { return true; }
        }
        uint dwCount = 0;
        // An index missing from the count map reads as 0 and is marked loaded without opening any
        // file.
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("AttributeGrowTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oStream = new COctetsStream();
        // Inserts the index after ".txt", so "attr.txt.bytes" with index 2 becomes
        // "attr.txt2.bytes".
        string strNewFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strNewFilePath, oStream))
        {
            CLogProcessor.Instance().LOG_INF("AttributeGrowTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint i = 0; i < dwCount; ++i)
            {
                uint key = 0;
                AttributeGrowCfg oAttributeGrowCfg = new AttributeGrowCfg();
                oStream.UnMarshal(ref key);
                oStream.UnMarshal(oAttributeGrowCfg);

                // Add throws on a key already present, and the catch below then reports it as an
                // UnMarshal error.
                m_oMapCfg.Add(key, oAttributeGrowCfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error",
                strFilePath, wFileIndex);
            return false;
        }

        // Set only after every record is read, so a failed file is retried on the next request.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }
    /// <summary>
    /// Succeeds at once if an abstract exists, and never in single-file or text mode, which have no
    /// abstract.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null) { return true; }
        if (FileCount == 1) { return false; }
        if (m_bIsTabFile) { return false; }
        if (strFilePath == string.Empty) { return false; }

        AttributeGrowTableAbstract oNewTableAbstract = new AttributeGrowTableAbstract();

        CLogProcessor.Instance().LOG_INF("AttributeGrowTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oStream = new COctetsStream();

        if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
        {
            CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint size = 0;
            oStream.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; ++i)
            {
                uint key = 0;
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oStream.UnMarshal(ref key);
                oStream.UnMarshal(oTableAbstractData);

                oNewTableAbstract.m_oMapKey2TableAbstractData.Add(key, oTableAbstractData);
            }
            oStream.PopFrontCompactUint32(ref size);
            for (uint i = 0; i < size; ++i)
            {
                ushort fileIndex = 0;
                uint count = 0;
                oStream.UnMarshal(ref fileIndex);
                oStream.UnMarshal(ref count);

                oNewTableAbstract.m_oMapFileIndex2Count.Add(fileIndex, count);
                oNewTableAbstract.m_oMapFileIndex2Loaded.Add(fileIndex, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("AttributeGrowTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after a full parse, so a failed read leaves no partial abstract behind.
        m_oTableAbstract = oNewTableAbstract;
        // Copying lines into both maps lets line and count queries work before any record file is
        // loaded.
        foreach (KeyValuePair<uint, TableAbstractData> key2tablabstractData in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[key2tablabstractData.Key] = key2tablabstractData.Value.m_dwLine;
            m_oMapLine2Key[key2tablabstractData.Value.m_dwLine] = key2tablabstractData.Key;
        }

        return true;
    }

    public AttributeGrowTableAbstract TableAbstract { get { return m_oTableAbstract; } }

    /// <summary>
    /// Performs no validation and always reports success.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }
}
