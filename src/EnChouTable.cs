/*
 * Loads EnChou records, keyed by a byte ID, either from a tab-separated text table or from binary
 * octet files, and can convert the text form into the binary form. Load stores the reader and
 * source kind and may defer the actual read, so each public accessor calls RealLoad or
 * _LoadTableAbstract on first use. RealLoad tries the given file name and then a variant with the
 * manager's suffix inserted, and passes each to _RealLoad, which parses text rows or unmarshals
 * binary data into the shared key/line/record maps. In binary mode with the static FileCount above
 * 1, records are split across numbered part files described by an abstract file, and GetEnChouCfg
 * loads only the part holding the requested key. CreateOctetsFile writes the layout the binary
 * readers expect, so the marshal order on both sides must stay matched.
 */
using System;
using System.IO;
using OBBENOR;
using System.Collections.Generic;

#pragma warning disable 108

/// <summary>
/// Nothing is usable until Load has stored the reader and file name; the maps below are filled
/// lazily and are shared by the text and binary load paths.
/// </summary>
public class EnChouTable
{
    /// <summary>
    /// Fields
    /// </summary>

    private CTableMgr m_oTableMgr;                                        // 所属的表格管理器

    /// <summary>
    /// Name passed to Load; RealLoad and _LoadTableAbstract derive the suffixed fallback name from
    /// it.
    /// </summary>
    private string m_strFileName;                                         // 表格文件名
    /// <summary>
    /// Whichever of the base or suffixed name actually loaded, null until then. CreateOctetsFile
    /// and the per-part reader build output and part names from it, so it must be set before they
    /// run.
    /// </summary>
    private string m_strRealFileName;                                     // 实际读取的文件名

    /// <summary>
    /// Set only after a complete load; accessors test it to decide whether to call RealLoad.
    /// Per-key loading in the split binary layout leaves it false.
    /// </summary>
    private bool m_bRealLoad;                                             // 是否是实际读取状态

    /// <summary>
    /// True means a tab-separated text table parsed row by row; false means binary octet files as
    /// written by CreateOctetsFile.
    /// </summary>
    private bool m_bIsTabFile;                                            // 是否是配置文件
    private IFileReader m_pFileReader;

    /// <summary>
    /// Key to source line, with its inverse below; kept in step by the text parser, the single-file
    /// unmarshal and the abstract loader, which can fill them without loading any record.
    /// </summary>
    private SortedDictionary<byte, uint> m_oMapKey2Line = new SortedDictionary<byte, uint>();          // Key -> Line 映射
    private SortedDictionary<uint, byte> m_oMapLine2Key = new SortedDictionary<uint, byte>();          // Line -> Key 映射

    /// <summary>
    /// Holds only the records loaded so far; in the split binary layout it can be partial.
    /// </summary>
    private SortedDictionary<byte, EnChouCfg> m_oMapCfg = new SortedDictionary<byte, EnChouCfg>();        // Key -> Record映射

    /// <summary>
    /// Number of binary part files per table; static, so it applies to every instance. 1 selects
    /// the single-file layout, any other value the split layout with an abstract file.
    /// </summary>
    public static uint FileCount = 1;
    /// <summary>
    /// Index of the split binary layout: per part file a loaded flag and a record count, and per
    /// key its source line and part index; written by CreateOctetsFile and read by
    /// _RealLoadTableAbstract.
    /// </summary>
    public class EnChouTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();							// 是否已经被读取
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();							// 文件名 -> 数量
        public SortedDictionary<byte, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<byte, TableAbstractData>();
    };


    /// <summary>
    /// Null until an abstract file is read; once set it is never replaced, so
    /// _RealLoadTableAbstract returns early for any path.
    /// </summary>
    private EnChouTableAbstract m_oTableAbstract = null;


    // 构造
    public EnChouTable()
    {
    }

    /// <summary>
    /// Makes sure the split layout's abstract is loaded, trying the base name and then the suffixed
    /// variant, and records the name that worked so part files are later read next to it.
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

        string tempFileName = string.Empty;
        // Builds the fallback name by inserting '_' plus the manager's suffix before the
        // extension; for a trailing 'bytes' extension it steps back to the previous dot if there
        // is one. With suffix S: 'a.txt.bytes' becomes 'a_S.txt.bytes', 'a.bytes' becomes
        // 'a_S.bytes', 'a.txt' becomes 'a_S.txt', and 'a' becomes 'a_S'.
        int dotIndex = m_strFileName.LastIndexOf('.');
        if (dotIndex >= 0)
        {
            if (m_strFileName.Substring(dotIndex + 1) == "bytes")
            {
                int dotTempIndex = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
                if (dotTempIndex >= 0)
                    dotIndex = dotTempIndex;
            }
            tempFileName = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
        }
        else
            tempFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoadTableAbstract(tempFileName))
        {
            m_strRealFileName = tempFileName;
            return true;
        }

        return false;
    }
    // 接口
    public bool RealLoad()
    {
        // The name given to Load is tried first; the suffixed variant only when that fails. A
        // success records the working name in m_strRealFileName.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string tempFileName = string.Empty;
        // Same fallback rule as in _LoadTableAbstract.
        int dotIndex = m_strFileName.LastIndexOf('.');
        if (dotIndex >= 0)
        {
            if (m_strFileName.Substring(dotIndex + 1) == "bytes")
            {
                int dotTempIndex = m_strFileName.Substring(0, dotIndex).LastIndexOf('.');
                if (dotTempIndex >= 0)
                    dotIndex = dotTempIndex;
            }
            tempFileName = m_strFileName.Substring(0, dotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dotIndex);
        }
        else
            tempFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;

        if (_RealLoad(tempFileName))
        {
            m_strRealFileName = tempFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads the whole table from one named source. Once a load has completed it returns true at
    /// once, so a second call with a different name has no effect. On failure it returns false with
    /// m_bRealLoad still false, so the next accessor call retries from a cleared record map.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad) return true;

        if (strFileName == string.Empty) return false;

        // 先清空
        m_oMapCfg.Clear();
        // Part files are marked unloaded again because the record map they filled has just been
        // cleared.
        if (m_oTableAbstract != null)
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        CLogProcessor.Instance().LOG_INF("EnChouTable::Load, Begin Load file '{0}'", strFileName);

        // Binary path: FileCount picks the single-file or the split layout.
        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream contents = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, contents))
                {
                    CLogProcessor.Instance().LOG_INF("EnChouTable::Load, Load file '{0}' fail",
                                                        strFileName);
                    return false;
                }

                // The three maps are read in the same order CreateOctetsFile marshals them; any
                // unmarshal exception is reported as a failed load.
                try
                {
                    // 读入表格内容
                    contents.UnMarshal(m_oMapKey2Line);
                    contents.UnMarshal(m_oMapLine2Key);
                    contents.UnMarshal(m_oMapCfg);
                }
                catch (Exception /*ex*/)
                {
                    CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split layout: the abstract lists every part index and each one is read here, so
                // a full load touches all part files and one failing part aborts it.
                if (!_RealLoadTableAbstract(strFileName))		// 读取文件摘要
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

        // 从文件读取
        string contentTxt = m_pFileReader.ReadFile(strFileName);
        // A missing or empty text file counts as a failure.
        if (contentTxt == null || contentTxt.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("EnChouTable::Load, Load file '{0}' fail",
                                                strFileName);
            return false;
        }

        TxtTabFile tabFile = new TxtTabFile(false);

        if (!tabFile.LoadContent(contentTxt))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // 上一行的Key
        byte keyLine = 0;

        // 所有行
        for (int i = 0; i < tabFile.GetRowCount(); i++)
        {
            // The ID is read both as text, to tell an empty cell from a zero, and as a byte, which
            // becomes the key.
            string stringValue = string.Empty;
            tabFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out stringValue);

			byte data_ID = 0;
			tabFile.Getbyte(i, "ID", 0, out data_ID);

            // An empty ID on the first row is treated as an empty table rather than an error: the
            // load succeeds with no records.
            if (stringValue == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("EnChouTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            EnChouCfg data_cfg = null;
            // && binds tighter than ||, so a new record starts on the first row or on a row whose
            // ID is non-empty and differs from the previous row's key. keyLine starts at 0, so the
            // i == 0 term lets a first row with ID 0 still create a record. A row with an empty ID
            // or the previous row's ID takes the else branch and adds nothing; for IDs 1, 1, 2 the
            // second row is folded into record 1.
            if (stringValue != string.Empty && keyLine != data_ID || i == 0)
            {
                // Uses the non-loading lookup because this runs inside the load. A key repeated on
                // a non-adjacent row fails the whole load; an adjacent repeat never reaches here.
                if (_GetEnChouCfg(data_ID) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, data_ID);
                    return false;
                }

                data_cfg = new EnChouCfg();
                data_cfg.m_btID = data_ID;

				tabFile.GetInt32(i, "EnChouTimes", 0, out data_cfg.m_nEnChouTimes);
				string strChangeTypeYuanBaoCost = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "ChangeTypeYuanBaoCost", string.Empty, out strChangeTypeYuanBaoCost);
				// Each list column is split on '|'; a cell that cannot be converted aborts the
				// load with false, and records parsed so far stay in the map until a retry clears
				// it.
				if (!StringUtility.ToArray(strChangeTypeYuanBaoCost, '|', data_cfg.m_oChangeTypeYuanBaoCost))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'ChangeTypeYuanBaoCost' is error in Row {0}!", i + 3);
                    return false;
				}
				string strWeekOpenType = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "WeekOpenType", string.Empty, out strWeekOpenType);
				// WeekOpenType and FirstOpenType are converted explicitly to EEnChouType elements.
				if (!StringUtility.ToArray<EEnChouType>(strWeekOpenType, '|', data_cfg.m_oWeekOpenType))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'WeekOpenType' is error in Row {0}!", i + 3);
                    return false;
				}
				tabFile.GetInt32(i, "LevelCount", 0, out data_cfg.m_nLevelCount);
				string strLevelLimit = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "LevelLimit", string.Empty, out strLevelLimit);
				if (!StringUtility.ToArray(strLevelLimit, '|', data_cfg.m_oLevelLimit))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'LevelLimit' is error in Row {0}!", i + 3);
                    return false;
				}
				string strYYLMapID = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "YYLMapID", string.Empty, out strYYLMapID);
				if (!StringUtility.ToArray(strYYLMapID, '|', data_cfg.m_oYYLMapID))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'YYLMapID' is error in Row {0}!", i + 3);
                    return false;
				}
				string strCMMapID = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "CMMapID", string.Empty, out strCMMapID);
				if (!StringUtility.ToArray(strCMMapID, '|', data_cfg.m_oCMMapID))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'CMMapID' is error in Row {0}!", i + 3);
                    return false;
				}
				string strDNMapID = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "DNMapID", string.Empty, out strDNMapID);
				if (!StringUtility.ToArray(strDNMapID, '|', data_cfg.m_oDNMapID))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'DNMapID' is error in Row {0}!", i + 3);
                    return false;
				}
				string strTHDMapID = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "THDMapID", string.Empty, out strTHDMapID);
				if (!StringUtility.ToArray(strTHDMapID, '|', data_cfg.m_oTHDMapID))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'THDMapID' is error in Row {0}!", i + 3);
                    return false;
				}
				string strSZZTMapID = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "SZZTMapID", string.Empty, out strSZZTMapID);
				if (!StringUtility.ToArray(strSZZTMapID, '|', data_cfg.m_oSZZTMapID))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'SZZTMapID' is error in Row {0}!", i + 3);
                    return false;
				}
				string strBWZQMapID = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "BWZQMapID", string.Empty, out strBWZQMapID);
				if (!StringUtility.ToArray(strBWZQMapID, '|', data_cfg.m_oBWZQMapID))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'BWZQMapID' is error in Row {0}!", i + 3);
                    return false;
				}
				string strNZQTMapID = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "NZQTMapID", string.Empty, out strNZQTMapID);
				if (!StringUtility.ToArray(strNZQTMapID, '|', data_cfg.m_oNZQTMapID))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'NZQTMapID' is error in Row {0}!", i + 3);
                    return false;
				}
				string strHeroSelectTips = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "HeroSelectTips", string.Empty, out strHeroSelectTips);
				if (!StringUtility.ToArray(strHeroSelectTips, '|', data_cfg.m_oHeroSelectTips))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'HeroSelectTips' is error in Row {0}!", i + 3);
                    return false;
				}
				string strSaoDangLevelLimit = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "SaoDangLevelLimit", string.Empty, out strSaoDangLevelLimit);
				if (!StringUtility.ToArray(strSaoDangLevelLimit, '|', data_cfg.m_oSaoDangLevelLimit))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'SaoDangLevelLimit' is error in Row {0}!", i + 3);
                    return false;
				}
				tabFile.GetUInt16(i, "SaoDangVip", 0, out data_cfg.m_wSaoDangVip);
				string strFirstOpenType = string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "FirstOpenType", string.Empty, out strFirstOpenType);
				if (!StringUtility.ToArray<EEnChouType>(strFirstOpenType, '|', data_cfg.m_oFirstOpenType))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouTable::Load, Column name 'FirstOpenType' is error in Row {0}!", i + 3);
                    return false;
				}

                m_oMapCfg[data_cfg.m_btID] = data_cfg;
                m_oMapKey2Line[data_cfg.m_btID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = data_cfg.m_btID;
            }
            else
                data_ID = keyLine;

            // Re-fetches the current record so keyLine holds the latest record's key for the next
            // row's comparison; on a continuation row it stays the previous key.
            data_cfg = _GetEnChouCfg(data_ID);
            keyLine = data_cfg.m_btID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Only stores the manager, reader, name and source kind; with bRealLoad false nothing is read
    /// until an accessor needs data. The manager must be set before any load because the fallback
    /// name uses its suffix.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;

        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad) return RealLoad();

        return true;
    }

    /// <summary>
    /// Converts a loaded text table into the binary form read by the non-text path. Returns false
    /// for a binary source, which has no text to convert, or when the text cannot be loaded.
    /// </summary>
    public bool CreateOctetsFile()
    {
        // 是文本配置文件不做如下处理
        if (!m_bIsTabFile)
        {
            return false;
        }

        // 没有真正读取，读取文件
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }

        // Single-file layout: the three maps in the order _RealLoad unmarshals them, written to
        // the real file name plus '.bytes'.
        if (FileCount == 1)
        {
            COctetsStream contents = new COctetsStream();

            // 写入表格内容
            contents.Marshal(m_oMapKey2Line);
            contents.Marshal(m_oMapLine2Key);
            contents.Marshal(m_oMapCfg);

            // Create truncates any existing file, so no old bytes remain past the new data.
            FileStream fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

            fileStream.Write(contents.Data(), 0, (int)contents.Size());

            fileStream.Flush();

            fileStream.Close();
        }
        else
        {
            // 生成文件摘要对象
            EnChouTableAbstract tableAbstract = new EnChouTableAbstract();

            // Part indexes start at 1; _ReadLoadByFileIndex rejects 0.
            ushort fileIndex = 1;
            uint itemCount = 0;

            uint itemCount1File;
            // Records per part is the count divided by FileCount, rounded up. For 10 records and
            // FileCount 3: 10 % 3 = 1, so 10 / 3 + 1 = 4 per part, giving parts 1 and 2 with 4
            // records and part 3 with 2. With no records this is 0, the loop does nothing and only
            // an empty abstract is written.
            if (m_oMapCfg.Count % FileCount == 0)
                itemCount1File = ((uint)m_oMapCfg.Count) / FileCount;
            else
                itemCount1File = ((uint)m_oMapCfg.Count) / FileCount + 1;

            COctetsStream contents = new COctetsStream();
            FileStream fileStream = null;

            // Records go out in ascending key order, each as key then record, the order
            // _ReadLoadByFileIndex reads them back.
            foreach (KeyValuePair<byte, EnChouCfg> kvPair in m_oMapCfg)
            {
                TableAbstractData oData = new TableAbstractData();
                oData.m_dwLine = m_oMapKey2Line[kvPair.Key];
                oData.m_dwIndex = fileIndex;

                contents.Marshal(kvPair.Key);
                contents.Marshal(kvPair.Value);

                tableAbstract.m_oMapKey2TableAbstractData[kvPair.Key] = oData;

                itemCount += 1;

                // Overwritten after every record, so the entry ends up as that part's final count.
                tableAbstract.m_oMapFileIndex2Count[fileIndex] = itemCount;

                // A full part goes to the real name plus its index, e.g. 'a.txt' with index 2
                // gives 'a.txt2.bytes', the name _ReadLoadByFileIndex derives from 'a.txt.bytes'.
                if (itemCount == itemCount1File)
                {
                    fileStream = new FileStream(m_strRealFileName + fileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fileStream.Write(contents.Data(), 0, (int)contents.Size());
                    fileStream.Flush();
                    fileStream.Close();
                    contents.Clear();
                    itemCount = 0;
                    fileIndex += 1;
                }
            }

            // Writes the last, shorter part. When the count divides evenly the buffer is already
            // empty and no extra index is created.
            if (contents.Size() > 0)
            {
                fileStream = new FileStream(m_strRealFileName + fileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fileStream.Write(contents.Data(), 0, (int)contents.Size());
                fileStream.Flush();
                fileStream.Close();
                contents.Clear();
            }
            // The abstract reuses the emptied buffer: a compact count and key/data pairs, then a
            // compact count and index/count pairs, matching the read order in
            // _RealLoadTableAbstract. It is written to the real name plus '.bytes', the same name
            // the single-file layout uses.
            contents.PushBackCompactUint32((uint)tableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<byte, TableAbstractData> kvPair in tableAbstract.m_oMapKey2TableAbstractData)
            {
                contents.Marshal(kvPair.Key);
                contents.Marshal(kvPair.Value);
            }
            contents.PushBackCompactUint32((uint)tableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> kvPair in tableAbstract.m_oMapFileIndex2Count)
            {
                contents.Marshal(kvPair.Key);
                contents.Marshal(kvPair.Value);
            }
            fileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fileStream.Write(contents.Data(), 0, (int)contents.Size());
            fileStream.Flush();
            fileStream.Close();
        }


        return true;
    }
    
    /// <summary>
    /// Returns a cached record at once. Otherwise single-file and text tables are loaded whole,
    /// while the split layout reads the abstract, finds the key's part index and loads only that
    /// part. Returns null for an unknown key or a failed load.
    /// </summary>
    public EnChouCfg GetEnChouCfg(byte key)
    {
        EnChouCfg data;
        // A stored null value is treated like a miss.
        if (m_oMapCfg.TryGetValue(key, out data) && data != null)
        {
            return data;
        }

        // 没有真正读取，读取文件
        if ((FileCount == 1) || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            if (!_LoadTableAbstract()) return null;

            TableAbstractData tableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tableAbstractData))
                return null;

            // The result is not checked; if the part fails to load, the lookup below simply finds
            // nothing.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)tableAbstractData.m_dwIndex);
        }


        data = null;
        m_oMapCfg.TryGetValue(key, out data);

        return data;
    }
    /// <summary>
    /// Lookup without any loading, used by the text parser while a load is in progress.
    /// </summary>
    private EnChouCfg _GetEnChouCfg(byte key)
    {
        // 从映射表里找
        EnChouCfg data;
        if (!m_oMapCfg.TryGetValue(key, out data)) return null;

        return data;
    }
    /// <summary>
    /// Forces a full load and returns the internal map itself rather than a copy, so changes made
    /// by the caller change the table.
    /// </summary>
    public SortedDictionary<byte, EnChouCfg> GetAllEnChouCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }
    /// <summary>
    /// In the split layout only the abstract is needed, because _RealLoadTableAbstract fills both
    /// line maps. Returns 0 for an unknown key; lines recorded by the text parser start at 3, so 0
    /// does not clash with a real line.
    /// </summary>
    public uint GetLineByKey(byte key)
    {
        if ((FileCount == 1) || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
        }
        else
        {
            if (!_LoadTableAbstract()) return 0;
        }

        uint line;
        if (!m_oMapKey2Line.TryGetValue(key, out line)) return 0;

        return line;
    }
    /// <summary>
    /// Counts keys in the line map, so in the split layout it reports every key listed in the
    /// abstract without loading any record.
    /// </summary>
    public uint GetCount()
    {
        if ((FileCount == 1) || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
        }
        else
        {
            if (!_LoadTableAbstract()) return 0;
        }

        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// key is 0 whenever false is returned; callers must check the result, since 0 can also be a
    /// real key.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out byte key)
    {
        key = 0;
        if ((FileCount == 1) || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return false;
            }
        }
        else
        {
            if (!_LoadTableAbstract()) return false;
        }

        if (!m_oMapLine2Key.TryGetValue(dwLine, out key)) return false;

        return true;
    }

    /// <summary>
    /// Forces a full load, then walks the line map in ascending line order, so the result lists
    /// records in source-row order keyed by line. Keys whose lookup yields null are left out.
    /// </summary>
    public SortedDictionary<uint, EnChouCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        SortedDictionary<uint, EnChouCfg> oMapCfg = new SortedDictionary<uint, EnChouCfg>();

        foreach (KeyValuePair<uint, byte> kvPair in m_oMapLine2Key)
        {
            EnChouCfg pkTableCfgData = GetEnChouCfg(kvPair.Value);
            if (pkTableCfgData != null)
                oMapCfg.Add(kvPair.Key, pkTableCfgData);
        }

        return oMapCfg;
    }

    /// <summary>
    /// True only after a complete load; per-key loading in the split layout does not set it.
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
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }


    /// <summary>
    /// Loads one part file of the split layout into the record map and marks it loaded, so each
    /// part is read at most once. The abstract must be loaded first; index 0 or a missing abstract
    /// fails. An index the abstract does not list has count 0 and is marked loaded without reading.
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

        bool isLoaded = false;
        m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out isLoaded);
        if (isLoaded)
        {
            return true;
        }

        uint count = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out count);

        if (count == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("EnChouTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream contents = new COctetsStream();

        // Derives the part name by putting the index after '.txt': 'a.txt.bytes' with index 2
        // becomes 'a.txt2.bytes'.
        string fileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");

        if (!m_pFileReader.ReadOctetsFile(fileName, contents))
        {
            CLogProcessor.Instance().LOG_INF("EnChouTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Reads exactly the count from the abstract. Add throws on a key already in the map,
            // which the catch turns into false; the part then stays unloaded, though records added
            // before the throw remain.
            for (uint i = 0; i < count; i++)
            {
                byte key = 0;
                EnChouCfg val = new EnChouCfg();

                contents.UnMarshal(ref key);
                contents.UnMarshal(val);
                m_oMapCfg.Add(key, val);
            }
        }
        catch (Exception /*ex*/)
        {
            CLogProcessor.Instance().LOG_CRI("EnChouTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    /// <summary>
    /// Reads the split layout's abstract once. Returns true at once if an abstract is already held,
    /// whatever the path, and false for the single-file layout or a text source, where no abstract
    /// exists.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null) return true;

        if (FileCount == 1)
            return false;

        if (m_bIsTabFile)
            return false;
        
        if (strFilePath == string.Empty) return false;

        // Parsed into a temporary object that is stored only after the whole file unmarshals, so a
        // failed parse leaves m_oTableAbstract null and a later call can retry.
        EnChouTableAbstract tempTableAbstract = new EnChouTableAbstract();

        CLogProcessor.Instance().LOG_INF("EnChouTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream contents = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, contents))
        {
            CLogProcessor.Instance().LOG_CRI("EnChouTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint count = 0;

            contents.PopFrontCompactUint32(ref count);
            for (uint i = 0; i < count; i++)
            {
                byte key = 0;
                TableAbstractData val = new TableAbstractData();

                contents.UnMarshal(ref key);
                contents.UnMarshal(val);
                tempTableAbstract.m_oMapKey2TableAbstractData.Add(key, val);
            }

            contents.PopFrontCompactUint32(ref count);
            for (uint i = 0; i < count; i++)
            {
                ushort key = 0;
                uint val = 0;

                contents.UnMarshal(ref key);
                contents.UnMarshal(ref val);
                tempTableAbstract.m_oMapFileIndex2Count.Add(key, val);
                // Each listed part starts flagged as not loaded.
                tempTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (Exception /*ex*/)
        {
            CLogProcessor.Instance().LOG_CRI("EnChouTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = tempTableAbstract;

        // Copies each key's line into both line maps, which lets the line and count accessors work
        // before any part file is read.
        foreach (KeyValuePair<byte, TableAbstractData> kvPair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvPair.Key] = kvPair.Value.m_dwLine;
            m_oMapLine2Key[kvPair.Value.m_dwLine] = kvPair.Key;
        }

        return true;
    }
    /// <summary>
    /// Null until the split layout's abstract has been read.
    /// </summary>
    public EnChouTableAbstract TableAbstract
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

    public void InitUserData()//初始化得特殊内容
    {	
    }
};
