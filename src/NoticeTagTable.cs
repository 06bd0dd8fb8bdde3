/*
 * Loads a table of notice tag configurations keyed by a 16-bit tag ID, either from tab-separated
 * text or from binary files, and can convert the text form into binary. The instance flag
 * m_bIsTabFile and the static FileCount, shared by every instance, choose between three layouts.
 * The layouts are tab text parsed row by row, one binary file holding both line maps and all
 * configs, or, when FileCount is above 1 and the table is binary, a summary file plus numbered
 * chunk files read on demand. Load only records the manager, reader and name; reading happens in
 * RealLoad, either at once or lazily from the first query. The configs, the key-to-line map and
 * the line-to-key map are kept in step, and m_bRealLoad stops a completed full load from running
 * again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

/// <summary>
/// 用于管理通告标签的配置文件
/// </summary>
public class NoticeTagTable
{
    // 文件记录数
    public static uint FileCount = 1;

    // 原始文件名称
    private string m_strFileName;
    // 实际文件名称
    private string m_strRealFileName;

    // 是否已经加载过
    private bool m_bRealLoad = false;

    // 是否是tab表
    private bool m_bIsTabFile;

    // 文件加载处理器
    private IFileReader m_pFileReader;

    // 表管理器
    private CTableMgr m_oTableMgr;

    // 表摘要数据
    private NoticeTagTableAbstract m_oTableAbstract = null;

    // key -> line
    private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
    // line -> key
    private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();

    // 保存的内容
    private SortedDictionary<ushort, NoticeTagConf> m_oMapCfg = new SortedDictionary<ushort, NoticeTagConf>();

    // 表摘要数据结构
    public class NoticeTagTableAbstract
    {
        // file index -> loaded
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();

        // file index -> line count
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();

        // key -> line and index
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }

    /// <summary>
    /// 加载表摘要数据,代码自动生成
    /// </summary>
    /// <returns></returns>
    private bool _LoadTableAbstract()
    {
        // Loading is skipped only when both the summary and the resolved file name are already
        // set, because GetNoticeTagConf passes the resolved name to chunk reads.
        if (this.m_oTableAbstract != null && this.m_strRealFileName != null)
        {
            return true;
        }
        // The configured name is tried first; on success it becomes the resolved name used for
        // chunk reads.
        if (_RealLoadTableAbstract(this.m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }

        string strPath = string.Empty;
        // Builds a fallback name by inserting '_' plus the manager's suffix before the extension.
        // For 'notice.txt.bytes' the last dot precedes 'bytes', so pos moves back to the dot
        // before 'txt' and the result is 'notice_S.txt.bytes' for suffix S. 'notice.txt' gives
        // 'notice_S.txt'.
        int pos = this.m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            // 判断是不是".bytes"文件
            string strFileExtension = this.m_strFileName.Substring(pos + 1);
            if (strFileExtension == "bytes")
            {
                // Only a name ending in 'bytes' with an earlier dot moves the insertion point;
                // 'table.bytes' keeps pos and becomes 'table_S.bytes'.
                int pos2 = (this.m_strFileName.Substring(0, pos)).LastIndexOf('.');
                if (pos2 >= 0)
                {
                    pos = pos2;
                }
            }
            strPath = this.m_strFileName.Substring(0, pos) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(pos);
        }
        else
        {
            // 文件名没有扩展名
            strPath = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
        }

        // If neither name yields a summary, m_strRealFileName is left as it was and the calling
        // query returns null, 0 or false.
        if (_RealLoadTableAbstract(strPath))
        {
            this.m_strRealFileName = strPath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// 加载配置,代码自动生成
    /// </summary>
    /// <returns></returns>
    public bool RealLoad()
    {
        // 尝试加载原始文件
        if (_RealLoad(this.m_strFileName))
        {
            // The name that actually loaded is kept, so CreateOctetsFile writes its output next to
            // it and split-mode lookups read chunks relative to it.
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }

        // 尝试加载后缀名文件
        string strPath = string.Empty;
        // Same fallback naming as _LoadTableAbstract: the suffix goes before the last extension,
        // before the last two when the last is 'bytes', or at the end of a name without dots.
        int pos = this.m_strFileName.LastIndexOf('.');
        if (pos >= 0)
        {
            // 判断是不是".bytes"文件
            string strFileExtension = this.m_strFileName.Substring(pos + 1);
            if (strFileExtension == "bytes")
            {
                int pos2 = (this.m_strFileName.Substring(0, pos)).LastIndexOf('.');
                if (pos2 >= 0)
                {
                    pos = pos2;
                }
            }
            strPath = this.m_strFileName.Substring(0, pos) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(pos);
        }
        else
        {
            // 文件名没有扩展名
            strPath = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
        }

        // The suffixed name is tried only after the configured name failed; a second failure
        // leaves the table unloaded, and later queries try again.
        if (_RealLoad(strPath))
        {
            this.m_strRealFileName = strPath;
            return true;
        }

        return false;
    }

    public bool _RealLoad(string strFileName)
    {
        // Once a full load has succeeded, every further call returns at once, even with a
        // different file name.
        if (this.m_bRealLoad)
        {
            return true;
        }

        // An empty name fails before any existing state is touched.
        if (strFileName == string.Empty)
        {
            return false;
        }

        // Clearing the configs means every chunk must be read again, so all loaded flags in the
        // summary are reset; otherwise _ReadLoadByFileIndex would skip chunks whose entries were
        // just removed.
        m_oMapCfg.Clear();
        if (this.m_oTableAbstract != null)
        {
            foreach (ushort wIndex in new List<ushort>(this.m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                this.m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }

        CLogProcessor.Instance().LOG_INF("NoticeTagTable::Load, Begin Load file '{0}'", strFileName);
        if (!this.m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream oStream = new COctetsStream();

                if (!this.m_pFileReader.ReadOctetsFile(strFileName, oStream))
                {
                    CLogProcessor.Instance().LOG_INF("NoticeTagTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // The read order must match the write order in CreateOctetsFile: key-to-line,
                    // line-to-key, then the configs. Any exception while decoding is logged as
                    // critical and reported as a failed load, leaving m_bRealLoad false.
                    oStream.UnMarshal(m_oMapKey2Line);
                    oStream.UnMarshal(m_oMapLine2Key);
                    oStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("NoticeTagTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Split layout: the summary is loaded first (this returns at once if it is already
                // present), then each chunk index it lists is read. One failing chunk fails the
                // whole load.
                if (!this._RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (KeyValuePair<ushort, uint> file_index in this.m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!this._ReadLoadByFileIndex(strFileName, file_index.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, file_index.Key);
                        return false;
                    }
                }
            }

            // Set only after the single file or every chunk decoded, so after a failure a later
            // call runs the load again from a cleared config map.
            this.m_bRealLoad = true;
            return true;
        }

        // Tab text branch: a null or empty file is a failed load, unlike a table whose first row
        // has no TagID.
        string tabStr = this.m_pFileReader.ReadFile(strFileName);
        if (tabStr == null || tabStr.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("NoticeTagTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile tabFile = new TxtTabFile(false);
        if (!tabFile.LoadContent(tabStr))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        ushort lastKey = 0;
        for (int row = 0; row < tabFile.GetRowCount(); row++)
        {
            string strColumnValue;
            tabFile.GetUtf16StringWithoutEmpty(row, "TagID", string.Empty, out strColumnValue);

            ushort key;
            tabFile.GetUInt16(row, "TagID", 0, out key);

            // A first data row with an empty TagID is accepted as an empty, loaded table; an empty
            // TagID on a later row falls through to the continuation branch.
            if ((strColumnValue == string.Empty) && (row == 0))
            {
                CLogProcessor.Instance().LOG_INF("NoticeTagTable::Load, Column name 'TagID' is empty in Row {0}!", row + 3);
                // 处理最后一个空行
                this.m_bRealLoad = true;
                return true;
            }

            NoticeTagConf pTableCfg = null;
            // A new config starts on row 0 or when the row has a TagID different from the previous
            // one. With rows tagged 5, empty, 5, 7, rows 1 and 2 reuse config 5 and row 3 starts
            // config 7.
            if (((strColumnValue != string.Empty) && (lastKey != key)) || (row == 0))
            {
                // 获取key对应的配置文件,用于检查key是否重复
                if (_GetNoticeTagConf(key) != null)
                {
                    // A tag that reappears after a different tag, as in 5, 7, 5, fails the whole
                    // load here.
                    CLogProcessor.Instance().LOG_CRI("NoticeTagTable::Load, Error in line {0}, Key '{1}' already exists!", row + 3, key);
                    return false;
                }

                pTableCfg = new NoticeTagConf();
                pTableCfg.m_wTagID = key;

                // 通告大类
                string strNoticeType;
                // A missing NoticeType cell defaults to NOTICE_TYPE_ROOT; text that Enum.Parse
                // cannot convert throws and fails the load.
                tabFile.GetUtf16StringWithoutEmpty(row, "NoticeType", "NOTICE_TYPE_ROOT", out strNoticeType);
                try
                {
                    pTableCfg.m_eNoticeType = (ENoticeType)Enum.Parse(typeof(ENoticeType), strNoticeType);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("NoticeTagTable::Load, Column name 'NoticeType' is error in Row {0}!", row + 3);
                    return false;
                }
                
                // 父标签的通告大类
                string strParentNoticeType;
                // ParentNoticeType follows the same default and failure rule.
                tabFile.GetUtf16StringWithoutEmpty(row, "ParentNoticeType", "NOTICE_TYPE_ROOT", out strParentNoticeType);
                try
                {
                    pTableCfg.m_eParentNoticeType = (ENoticeType)Enum.Parse(typeof(ENoticeType), strParentNoticeType);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("NoticeTagTable::Load, Column name 'ParentNoticeType' is error in Row {0}!", row + 3);
                    return false;
                }


                // The config and both line maps are written together, so GetLineByKey and
                // GetKeyByLine agree with the stored configs.
                m_oMapCfg[pTableCfg.m_wTagID] = pTableCfg;

                uint is1 = (uint)(row + 3);

                m_oMapKey2Line[pTableCfg.m_wTagID] = is1;
                m_oMapLine2Key[is1] = pTableCfg.m_wTagID;
            }
            else
            {
                // On a continuation row, key is reset to the previous tag, so the lookup below
                // finds the config created on an earlier row.
                key = lastKey;
            }

            pTableCfg = _GetNoticeTagConf(key);
            lastKey = pTableCfg.m_wTagID;
        } // for(int row = 0; row < strTabFile.GetRowCount(); row++)


        this.m_bRealLoad = true;

        return true;
    }

    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only records its arguments; with bRealLoad false nothing is read, and the first query
        // triggers the load. Calling Load again does not reset m_bRealLoad, so an already loaded
        // table keeps its data.
        this.m_oTableMgr = oTableMgr;
        this.m_strFileName = strFileName;
        this.m_pFileReader = pFileReader;
        this.m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            return this.RealLoad();
        }

        return true;
    }

    /// <summary>
    /// 生成二进制数据文件,代码自动生成
    /// </summary>
    /// <returns></returns>
    public bool CreateOctetsFile()
    {
        // Conversion runs only for a tab-text table, whose configs are parsed first if that has
        // not happened yet.
        if (!this.m_bIsTabFile)
        {
            return false;
        }
        if (!this.m_bRealLoad)
        {
            if (!this.RealLoad())
            {
                return false;
            }
        }
        // Single-file output goes to the resolved name plus '.bytes', for example
        // 'notice.txt.bytes', in the order _RealLoad reads it back.
        if (FileCount == 1)
        {
            COctetsStream oStream = new COctetsStream();

            oStream.Marshal(this.m_oMapKey2Line);
            oStream.Marshal(this.m_oMapLine2Key);
            oStream.Marshal(this.m_oMapCfg);

            FileStream fs = new FileStream(this.m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oStream.Data(), 0, (int)oStream.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Split output: entries are dealt in key order into chunks of equal size, rounded up.
            NoticeTagTableAbstract oTableAbstract = new NoticeTagTableAbstract();

            uint dwOneFileCount = 0;
            // Chunk size is the ceiling of entries over FileCount: 10 entries with FileCount 3
            // give 10/3 = 3, plus 1 = 4, so chunks 1, 2 and 3 hold 4, 4 and 2 entries. With no
            // entries the size is 0, the loop does nothing, and only an empty summary is written.
            if ((this.m_oMapCfg.Count % FileCount) == 0)
            {
                dwOneFileCount = ((uint)this.m_oMapCfg.Count / FileCount);
            }
            else
            {
                dwOneFileCount = ((uint)this.m_oMapCfg.Count / FileCount) + 1;
            }

            COctetsStream oTableStream = new COctetsStream();

            // Chunk indices start at 1, matching _ReadLoadByFileIndex, which rejects index 0.
            ushort wFileIndex = 1;
            uint dwOneFileCurCount = 0;
            FileStream fs = null;
            foreach (KeyValuePair<ushort, NoticeTagConf> kv in this.m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = this.m_oMapKey2Line[kv.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;
                oTableStream.Marshal(kv.Key);
                oTableStream.Marshal(kv.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[kv.Key] = oTableAbstractData;

                dwOneFileCurCount++;
                // Rewritten on each entry, so the map ends with the final count of every chunk,
                // including a short last one.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwOneFileCurCount;
                // A full chunk is written to the resolved name plus its index and '.bytes', for
                // example 'notice.txt2.bytes' for chunk 2 of 'notice.txt'. The stream is then
                // cleared for the next chunk.
                if (dwOneFileCurCount == dwOneFileCount)
                {
                    fs = new FileStream(this.m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(oTableStream.Data(), 0, (int)oTableStream.Size());
                    fs.Flush();
                    fs.Close();
                    oTableStream.Clear();

                    dwOneFileCurCount = 0;
                    wFileIndex++;
                }
            }

            // Writes the leftover short chunk, 2 entries under index 3 in the example. When
            // entries divide evenly the stream is already empty, so nothing is written here.
            if (oTableStream.Size() > 0)
            {
                fs = new FileStream(this.m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(oTableStream.Data(), 0, (int)oTableStream.Size());
                fs.Flush();
                fs.Close();
                oTableStream.Clear();
            }

            // The emptied stream is reused for the summary. It holds a compact count and
            // key-to-(line, chunk index) pairs, then a compact count and
            // chunk-index-to-entry-count pairs, the order _RealLoadTableAbstract reads.
            oTableStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<ushort, TableAbstractData> kv in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oTableStream.Marshal(kv.Key);
                oTableStream.Marshal(kv.Value);
            }

            oTableStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> kv in oTableAbstract.m_oMapFileIndex2Count)
            {
                oTableStream.Marshal(kv.Key);
                oTableStream.Marshal(kv.Value);
            }

            // The summary takes the plain '.bytes' name, the same name single-file output uses, so
            // FileCount decides how a reader interprets that file.
            fs = new FileStream(this.m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(oTableStream.Data(), 0, (int)oTableStream.Size());
            fs.Flush();
            fs.Close();
        }

        return true;
    }

    /// <summary>
    /// 获取配置,代码自动生成
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public NoticeTagConf GetNoticeTagConf(ushort key)
    {
        // Entries already in memory are returned without any file access.
        NoticeTagConf pValue = null;
        if (this.m_oMapCfg.TryGetValue(key, out pValue))
        {
            if (pValue != null)
            {
                return pValue;
            }
        }
        // Tab and single-file tables load only whole, so a miss triggers a full load if none has
        // happened yet; a key still absent afterwards returns null.
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!this.m_bRealLoad)
            {
                if (!this.RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            // Split mode loads just the summary, finds which chunk holds the key and reads that
            // chunk; an unknown key returns null without reading any chunk. The chunk read's
            // result is not checked, so a failed read shows up as a null from the final lookup.
            if (!this._LoadTableAbstract())
            {
                return null;
            }
            TableAbstractData oTableAbstractData = null;
            if (!this.m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                return null;
            }
            this._ReadLoadByFileIndex(this.m_strRealFileName, (ushort)(oTableAbstractData.m_dwIndex));
        }

        pValue = null;
        this.m_oMapCfg.TryGetValue(key, out pValue);
        return pValue;
    }

    /// <summary>
    /// Looks only at entries already in memory, never loads, and treats a stored null as missing;
    /// the tab parser uses it to detect duplicate tags.
    /// </summary>
    private NoticeTagConf _GetNoticeTagConf(ushort key)
    {
        NoticeTagConf pValue = null;
        if (this.m_oMapCfg.TryGetValue(key, out pValue))
        {
            if (pValue != null)
            {
                return pValue;
            }
        }

        return null;
    }

    /// <summary>
    /// 获取所有的表格数据
    /// </summary>
    /// <returns></returns>
    public SortedDictionary<ushort, NoticeTagConf> GetAllNoticeTagConf()
    {
        // Forces a full load, which in split mode reads every chunk, and returns the table's own
        // map object, so changes made by the caller change the table.
        if (!this.m_bRealLoad)
        {
            if (!this.RealLoad())
            {
                return null;
            }
        }

        return this.m_oMapCfg;
    }

    /// <summary>
    /// 获取行数,代码自动生成
    /// </summary>
    /// <returns></returns>
    public uint GetLineByKey(ushort key)
    {
        // Lines come from the line map, which split mode fills from the summary, so no chunk is
        // read. An unknown key returns 0; lines assigned by the tab parser start at 3, so 0 never
        // names a tab row.
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!this.m_bRealLoad)
            {
                if (!this.RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
            if (!this._LoadTableAbstract())
            {
                return 0;
            }
        }

        uint dwValue = 0;
        if (!this.m_oMapKey2Line.TryGetValue(key, out dwValue))
        {
            return 0;
        }

        return dwValue;
    }

    /// <summary>
    /// Counts keys in the key-to-line map; in split mode that map comes from the summary, so the
    /// count is available before any chunk is read.
    /// </summary>
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!this.m_bRealLoad)
            {
                if (!this.RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
            if (!this._LoadTableAbstract())
            {
                return 0;
            }
        }

        return (uint)(this.m_oMapKey2Line.Count);
    }

    /// <summary>
    /// Reverse of GetLineByKey: key is set to 0 and false is returned when the table cannot load or
    /// the line is unknown.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        key = 0;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!this.m_bRealLoad)
            {
                if (!this.RealLoad())
                {
                    return false;
                }
            }
        }
        else
        {
            if (!this._LoadTableAbstract())
            {
                return false;
            }
        }

        if (!this.m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Builds a new map ordered by line, fetching each config through GetNoticeTagConf. After the
    /// full load every entry is in memory, and lines whose config is missing are left out.
    /// </summary>
    public SortedDictionary<uint, NoticeTagConf> GetAllTableCfgSortByLine()
    {
        if (!this.m_bRealLoad)
        {
            if (!this.RealLoad())
            {
                return null;
            }
        }

        SortedDictionary<uint, NoticeTagConf> oTableMapCfgSortByLine = new SortedDictionary<uint, NoticeTagConf>();
        foreach (KeyValuePair<uint, ushort> kv in this.m_oMapLine2Key)
        {
            NoticeTagConf pTableCfg = this.GetNoticeTagConf(kv.Value);
            if (pTableCfg != null)
            {
                oTableMapCfgSortByLine.Add(kv.Key, pTableCfg);
            }
        }

        return oTableMapCfgSortByLine;
    }

    /// <summary>
    /// True only after a complete load by _RealLoad; loading the summary alone in split mode leaves
    /// it false.
    /// </summary>
    public bool HasRealLoad
    {
        get
        {
            return this.m_bRealLoad;
        }
    }

    public string GetFileName()
    {
        return this.m_strFileName;
    }

    /// <summary>
    /// Null until RealLoad or _LoadTableAbstract succeeds; after that it is either the configured
    /// name or its suffixed fallback.
    /// </summary>
    public string GetRealFileName()
    {
        return this.m_strRealFileName;
    }

    /// <summary>
    /// 按照FileIndex读取内容
    /// </summary>
    /// <param name="wFileIndex"></param>
    /// <returns></returns>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // CreateOctetsFile never produces index 0, and without a summary there is no entry count
        // to read, so both cases fail.
        if (wFileIndex == 0)
        {
            return false;
        }
        if (this.m_oTableAbstract == null)
        {
            return false;
        }

        bool bLoaded = false;
        // An already loaded chunk returns at once, which keeps GetNoticeTagConf from rereading the
        // same chunk on every lookup.
        if (this.m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
            {
                return true;
            }
        }

        uint dwCount = 0;
        // An index missing from the summary gives a count of 0 and is marked loaded without
        // opening a file.
        this.m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            this.m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("NoticeTagTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oTableStream = new COctetsStream();
        // The chunk name is derived from the summary path by inserting the index after '.txt', so
        // index 2 turns 'notice.txt.bytes' into 'notice.txt2.bytes', the name CreateOctetsFile
        // writes. A path without '.txt.' is used unchanged.
        string strFilePath_1 = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + '.');
        if (!this.m_pFileReader.ReadOctetsFile(strFilePath_1, oTableStream))
        {
            CLogProcessor.Instance().LOG_INF("NoticeTagTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Exactly the summary's count of key-and-config pairs is read. Add throws on a key
            // already in m_oMapCfg; that exception is caught like a decoding error and fails the
            // chunk.
            for (uint i = 0; i < dwCount; i++)
            {
                ushort key = 0;
                NoticeTagConf pData = new NoticeTagConf();
                oTableStream.UnMarshal(ref key);
                oTableStream.UnMarshal(pData);
                this.m_oMapCfg.Add(key, pData);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("NoticeTagTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // The chunk is marked loaded only after all its entries were added.
        this.m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;
    }

    /// <summary>
    /// 加载表摘要数据,代码自动生成
    /// </summary>
    /// <param name="strFilePath"></param>
    /// <returns></returns>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // The summary is loaded at most once and exists only for binary tables with FileCount
        // above 1; other modes get false here and use their own load paths.
        if (this.m_oTableAbstract != null)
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

        // The summary is decoded into a local object and stored in the field only after the whole
        // file parsed, so a failed read leaves m_oTableAbstract null and a later call tries again.
        NoticeTagTableAbstract oTableAbstract = new NoticeTagTableAbstract();

        CLogProcessor.Instance().LOG_INF("NoticeTagTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oTableStream = new COctetsStream();
        if (!this.m_pFileReader.ReadOctetsFile(strFilePath, oTableStream))
        {
            CLogProcessor.Instance().LOG_CRI("NoticeTagTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwCount = 0;
            // The first section maps each key to its line and chunk index; the second maps each
            // chunk index to its entry count, and every chunk starts out not loaded.
            oTableStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                ushort key = 0;
                TableAbstractData pData = new TableAbstractData();
                oTableStream.UnMarshal(ref key);
                oTableStream.UnMarshal(pData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, pData);
            }

            oTableStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                ushort key = 0;
                uint dwLineCount = 0;
                oTableStream.UnMarshal(ref key);
                oTableStream.UnMarshal(ref dwLineCount);
                oTableAbstract.m_oMapFileIndex2Count.Add(key, dwLineCount);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("NoticeTagTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        this.m_oTableAbstract = oTableAbstract;

        // Copying the lines into both line maps lets GetLineByKey, GetKeyByLine and GetCount
        // answer from the summary without reading chunks.
        foreach (KeyValuePair<ushort, TableAbstractData> kv in this.m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            this.m_oMapKey2Line[kv.Key] = kv.Value.m_dwLine;
            this.m_oMapLine2Key[kv.Value.m_dwLine] = kv.Key;
        }

        return true;
    }

    /// <summary>
    /// Null until the summary has been loaded.
    /// </summary>
    public NoticeTagTableAbstract TableAbstract
    {
        get
        {
            return this.m_oTableAbstract;
        }
    }

    /// <summary>
    /// 检查处理,代码自动生成
    /// </summary>
    /// <returns></returns>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }
}
