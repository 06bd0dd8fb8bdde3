/*
 * Holds a configuration table keyed by a UInt16 "Times" value, where each record carries several
 * UInt32 cost columns. The data comes from a tab-separated text file or from binary octets files.
 * Load only records the source and the reader, and the getters load the data later when asked.
 * Text parsing fills three maps kept in step (key to record, key to source line, line to key).
 * CreateOctetsFile writes those maps as one .bytes file when FileCount is 1, or as numbered record
 * files plus an index file otherwise. The binary path then reads either the whole single file, or
 * the index first and each numbered file only when one of its keys is requested.
 */
using System;
using System.IO;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// Each loader tries the configured name first and then a name with the table manager's suffix
/// added; whichever succeeds becomes m_strRealFileName.
/// </summary>
public class SystemBuyCostTable
{
    public SystemBuyCostTable()
    {
    }

    // 多文件:当总记录数大于MaxCountOfFile时，系统自动分割成多文件，以提高读取效率 
    public static UInt32 FileCount = 0x1;

    /// <summary>
    /// Loads only the split-file index, not the records; used by getters in multi-file binary mode
    /// so that a single key lookup does not read every numbered file.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // Both must be set, because the index could have been loaded through _RealLoad without the
        // real name being recorded here.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        // 先读实际配置表配置的全路径
        if (_RealLoadTableAbstract(m_strFileName) == true)
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 读不到就在文件名中， 加上后缀,"路径.txt."变成"路径_策划后缀.txt."
        String strFileName = String.Empty;

        // Example with suffix "x": "Data/a.txt.bytes" ends in "bytes" and has an earlier '.', so
        // the position moves back to give "Data/a_x.txt.bytes"; "Data/a.bytes" has no earlier '.',
        // so it gives "Data/a_x.bytes".
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            // 我们这里认为： 处理混合类型的配置表时， 用户只配置一个扩展是bytes的文件， 所以在混合的文件名格式为*.*.bytes时callserver传进来的文件名是*.bytes
            if (String.Compare(m_strFileName.Substring(nPos + 1), "bytes") == 0)
            {
                int nBytesPos = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nBytesPos >= 0) // .bytes文件名后面还有.后缀的情况
                {
                    nPos = nBytesPos;
                }
            }
            strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            // A name with no '.' gets the suffix appended at the end, e.g. "a" becomes "a_x".
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName) == true)
        {
            m_strRealFileName = strFileName;
            return true;
        }

        // Both names failed; m_strRealFileName is left as it was.
        return false;
    }

    // 真正的加载文件
    public bool RealLoad()
    {
        // 先读实际配置表配置的全路径
        if (_RealLoad(m_strFileName) == true)
        {
            // The name that actually loaded is kept, because CreateOctetsFile and the per-index
            // reads build their own file names from it.
            m_strRealFileName = m_strFileName;
            return true;
        }

        // 读不到就在文件名中， 加上后缀,"路径.txt.bytes"变成"路径_策划后缀.txt.bytes"
        // "路径.bytes"变成"路径_策划后缀.bytes"
        String strFileName = String.Empty;

        // Same suffix derivation as in _LoadTableAbstract; the two must stay identical or the
        // index and the full load could resolve to different files.
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            // 我们这里认为： 处理混合类型的配置表时， 用户只配置一个扩展是bytes的文件， 所以在混合的文件名格式为*.*.bytes时callserver传进来的文件名是*.bytes
            if (String.Compare(m_strFileName.Substring(nPos + 1), "bytes") == 0)
            {
                int nBytesPos = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nBytesPos >= 0) // .bytes文件名后面还有.后缀的情况
                {
                    nPos = nBytesPos;
                }
            }
            strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        // The suffixed name is tried only after the plain name fails.
        if (_RealLoad(strFileName) == true)
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    // 真正的加载文件
    public bool _RealLoad(String strFileName)
    {
        // Once loaded, any later call returns true without reading again, whatever name is passed.
        if (m_bRealLoad == true)
        {
            return true;
        }

        // An empty name cannot load anything; RealLoad still goes on to try the suffixed name.
        if (strFileName == String.Empty)
        {
            return false;
        }

        // 清空信息
		m_oMapCfg.Clear();
        // Resets the per-file loaded flags so that the multi-file branch below reads every
        // numbered file again rather than skipping them.
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        CLogProcessor.Instance().LOG_INF("SystemBuyCostTable::Load, Begin Load file '{0}'", strFileName);

        // 如果不是Tab文件
        if (m_bIsTabFile == false)
        {
            // 为了兼容单文件和多文件， 只做两个读文件函数， 判断全为1当前单文件
            if (FileCount == 0x1)
            {
                // 直接整个文件读取
                COctetsStream FileData = new COctetsStream();
                // The single-file binary format is read whole; the unmarshal order below must
                // match the marshal order in CreateOctetsFile: key-to-line, then line-to-key, then
                // records.
                if (m_pFileReader.ReadOctetsFile(strFileName, FileData) == false)
                {
                    CLogProcessor.Instance().LOG_INF("SystemBuyCostTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // UnMarshal
                    FileData.UnMarshal(m_oMapKey2Line);
                    FileData.UnMarshal(m_oMapLine2Key);
                    FileData.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // 如果没有加载当前抽象表， 加载
                if (_RealLoadTableAbstract(strFileName) == false)
                {
                    // If the index is already held, _RealLoadTableAbstract returns true at once,
                    // so only the record files are read here.
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                // 读取表中存在的文件数
                foreach (KeyValuePair<UInt16, UInt32> oPair in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    // Walks every file index listed in the index file, so this branch loads all
                    // records; a single failed file aborts with m_bRealLoad still false.
                    if (_ReadLoadByFileIndex(strFileName, oPair.Key) == false)
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, oPair.Key);
                        return false;
                    }
                }
            }

            // The flag is set only after every read succeeded, so a failed load can be retried by
            // a later getter.
            m_bRealLoad = true;
            return true;
        }

        // 读入文件
        string strContent = m_pFileReader.ReadFile(strFileName);
        // Both a null result and an empty string count as failure.
        if (strContent == null || strContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("SystemBuyCostTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        // 创建一个解析txt文件解析类对象
        TxtTabFile tabFile = new TxtTabFile(false);
        if (tabFile.LoadContent(strContent) == false)
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

		// 整张表数据
        UInt16 prevKey = 0;
        // Row i is recorded and reported as line i + 3; that value is what the line maps store.
        for (int i = 0; i < tabFile.GetRowCount(); i++)
        {
            // 解析表的Key值
			string strKeyTime;
			// Times is read twice: as a string, to tell a blank cell apart, and as the UInt16 key.
			tabFile.GetUtf16StringWithoutEmpty(i, "Times", String.Empty, out strKeyTime);
			UInt16 key = 0;
			tabFile.GetUInt16(i, "Times", 0, out key);

			// 检查是不是有错或结束
			if (strKeyTime == String.Empty && i == 0)
			{
				// A blank Times cell in the first row is treated as an empty table: loading counts
				// as successful and no records exist.
				CLogProcessor.Instance().LOG_INF("SystemBuyCostTable::Load, Column name 'Times' is empty in Row {0}!", i + 3);
				m_bRealLoad = true;
				return true;
			}

            // 解析表数据
            SystemBuyCostCfg cfg = null;
            // A new record starts on the first row or when Times is non-blank and differs from the
            // previous key; a blank or repeated Times row is treated as a continuation. For keys
            // 1, blank, 2, the second row reuses key 1 and reads no columns. A key that reappears
            // after another key, as in 1, 2, 1, fails the duplicate check below.
            if ((strKeyTime != String.Empty && prevKey != key) || i == 0)
            {
                // 插入元素
                if (_GetSystemBuyCostCfg(key) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
                    return false;
                }

                cfg = new SystemBuyCostCfg();
				cfg.m_wTimes = key;

                // Each cost column is read with 0 passed as the default value.
                tabFile.GetUInt32(i, "TiliCost", 0, out cfg.m_dwTiliCost);

                tabFile.GetUInt32(i, "SkillPointCost", 0, out cfg.m_dwSkillPointCost);

                tabFile.GetUInt32(i, "ArenaCost", 0, out cfg.m_dwArenaCost);

                tabFile.GetUInt32(i, "ArenaResetCost", 0, out cfg.m_dwArenaResetCost);

                tabFile.GetUInt32(i, "ZhengBaCost", 0, out cfg.m_dwZhengBaCost);

                tabFile.GetUInt32(i, "ResetSaoDangCost", 0, out cfg.m_dwResetSaoDangCost);

				tabFile.GetUInt32(i, "DianJinSpendYuanBao", 0, out cfg.m_dwDianJinSpendYuanBao);

                // The three maps are written together, so every key has both a line entry and a
                // record.
                m_oMapCfg[cfg.m_wTimes] = cfg;
                m_oMapKey2Line[cfg.m_wTimes] = (UInt32)(i + 3);
                m_oMapLine2Key[(UInt32)(i + 3)] = cfg.m_wTimes;
            }
            else
            {
                key = prevKey;
            }
            // After either branch, key names a record that is already in the map, so this lookup
            // is not expected to be null; prevKey then carries over to the next row.
            cfg = _GetSystemBuyCostCfg(key);
			prevKey = cfg.m_wTimes;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// When bRealLoad is false nothing is read and true is returned; data is then loaded the first
    /// time a getter needs it. bIsTabFile defaults to true.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        // 判断数据是否需要真正加载
        if (bRealLoad == true)
        {
            return this.RealLoad();
        }

        return true;
    }

    public bool CreateOctetsFile()
    {
        // 只有TAB文件才可以这样
        if (m_bIsTabFile == false)
        {
            // Binary output is produced only from a text source.
            return false;
        }

        // 如果没有加载， 则真是加载
        if (m_bRealLoad == false)
        {
            if (!this.RealLoad())
            {
                return false;
            }
        }

        // 为了兼容单文件和多文件， 做两个不同的逻辑， 判断全局文件数为1时使用单文件函数
        if (FileCount == 0x1)
        {
            // 加载完数据， 可以据此生成的二进制文件，以提高速度
            COctetsStream FileData = new COctetsStream();

            // Marshal
			FileData.Marshal(m_oMapKey2Line);
			// The marshal order here defines the single-file format that _RealLoad reads back.
			FileData.Marshal(m_oMapLine2Key);
            FileData.Marshal(m_oMapCfg);

            // 以后缀.bytes写
            FileStream oStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            // The single file is named from the real file name plus ".bytes", e.g. "a.txt" becomes
            // "a.txt.bytes".
            oStream.Write(FileData.Data(), 0, (Int32)FileData.Size());
            oStream.Flush();
            oStream.Close();
        }
        else
        {
            // 生成抽象表
            SystemBuyCostTableAbstract oTableAbstract = new SystemBuyCostTableAbstract();

            // 计算每个文件的平均数量
            UInt32 nFacilityCountPerFileAvg = 0;
            // Ceiling division of record count by FileCount. With 10 records and FileCount 3: 10 %
            // 3 is 1, so each file holds 10 / 3 + 1 = 4, giving files 1 and 2 with 4 records and
            // file 3 with 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                nFacilityCountPerFileAvg = (UInt32)(m_oMapCfg.Count / FileCount);
            }
            else
            {
                nFacilityCountPerFileAvg = (UInt32)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream FileData = new COctetsStream();

            // 从1开始
            UInt16 nFileIndex = 0x1;

            // 某个文件中的数量
            UInt32 nFileIndexCount = 0x0;

            // m_oMapCfg is a SortedDictionary, so records go into files in ascending key order,
            // and each file holds a contiguous key range.
            FileStream oStream = null;
            // 遍历每条数据
            foreach (KeyValuePair<UInt16, SystemBuyCostCfg> oPair in m_oMapCfg)
            {
                // 生成每行的数据
                TableAbstractData oTableAbstractData = new TableAbstractData();
                // Each key's index entry keeps its source line and the number of the file that
                // stores it.
                oTableAbstractData.m_dwLine = m_oMapKey2Line[oPair.Key];
                oTableAbstractData.m_dwIndex = (UInt32)nFileIndex;

                // 先Marshal Key
                FileData.Marshal(oPair.Key);

                // 序列化数据
                FileData.Marshal(oPair.Value);

                // 抽象表
                oTableAbstract.m_oMapKey2TableAbstractData[oPair.Key] = oTableAbstractData;

                nFileIndexCount += 0x1;

                // The count is updated on every record, so a partly filled final file still gets
                // the right count.
                oTableAbstract.m_oMapFileIndex2Count[nFileIndex] = nFileIndexCount;

                // 达到了写二进制的数量
                if (nFileIndexCount == nFacilityCountPerFileAvg)
                {
                    // Example: real name "a.txt" and index 1 give "a.txt1.bytes", the name
                    // _ReadLoadByFileIndex later derives from "a.txt.bytes" by replacing ".txt."
                    // with ".txt1.".
                    oStream = new FileStream(m_strRealFileName + nFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    oStream.Write(FileData.Data(), 0, (Int32)FileData.Size());
                    oStream.Flush();
                    oStream.Close();

                    // 清空
                    FileData.Clear();

                    nFileIndexCount = 0;

                    nFileIndex += 0x1;
                }
            }

            // 剩余数量写一份
            if (FileData.Size() > 0x0)
            {
                // Any records left after the last full file are written under the current index.
                oStream = new FileStream(m_strRealFileName + nFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                oStream.Write(FileData.Data(), 0, (Int32)FileData.Size());
                oStream.Flush();
                oStream.Close();

                FileData.Clear();
            }

            // 写抽象表的数据
            FileData.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<UInt16, TableAbstractData> oPair in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                FileData.Marshal(oPair.Key);
                FileData.Marshal(oPair.Value);
            }
            FileData.PushBackCompactUint32((UInt32)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<UInt16, UInt32> oPair in oTableAbstract.m_oMapFileIndex2Count)
            {
                FileData.Marshal(oPair.Key);
                FileData.Marshal(oPair.Value);
            }

            // 写入到抽象表
            oStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            oStream.Write(FileData.Data(), 0, (Int32)FileData.Size());
            oStream.Flush();
            oStream.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns a cached record first. Otherwise it does a full load in single-file or text mode, or
    /// in multi-file binary mode it loads the index and only the numbered file holding this key.
    /// </summary>
    public SystemBuyCostCfg GetSystemBuyCostCfg(UInt16 key)
    {
        SystemBuyCostCfg cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg) && cfg != null)
        {
            return cfg;
        }

        // A text source always loads fully, even when FileCount is not 1.
        if (FileCount == 0x1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (!this.RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            // 判断文件是否真正加载
            if (_LoadTableAbstract() == false)
            {
                return null;
            }

            // 没有这行
            TableAbstractData oTableAbstractData = null;
            if (m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData) == false)
            {
                return null;
            }

            // The result is not checked; if the read fails, the lookup below finds nothing and
            // null is returned.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)oTableAbstractData.m_dwIndex);
        }

        cfg = null;
        m_oMapCfg.TryGetValue(key, out cfg);

        return cfg;
    }

    /// <summary>
    /// Plain map lookup with no lazy loading; the parser uses it while the table is still being
    /// built.
    /// </summary>
    private SystemBuyCostCfg _GetSystemBuyCostCfg(UInt16 key)
    {
        SystemBuyCostCfg cfg = null;
        if (m_oMapCfg.TryGetValue(key, out cfg) == false)
        {
            return null;
        }
        return cfg;
    }

    /// <summary>
    /// In multi-file binary mode this loads every numbered file. The live internal map is returned,
    /// so changes made by a caller affect the table.
    /// </summary>
    public SortedDictionary<UInt16, SystemBuyCostCfg> GetAllSystemBuyCostCfg()
    {
        if (m_bRealLoad == false)
        {
            if (!this.RealLoad())
            {
                return null;
            }
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// In multi-file binary mode only the index is needed, because reading it fills the key-to-line
    /// map. 0 is returned both for a missing key and for a failed load.
    /// </summary>
    public UInt32 GetLineByKey(UInt16 key)
    {
        // 先判断读取哪个文件
        if (FileCount == 0x1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
            // 判断文件是否真正加载
            if (_LoadTableAbstract() == false)
            {
                return 0;
            }
        }

        // 然后提供
        UInt32 uLine = 0;
        if (m_oMapKey2Line.TryGetValue(key, out uLine) == false)
        {
            return 0;
        }

        return uLine;
    }

    // 描述：获取总行数
    // 参数：无
    // 返回值：总行数
    public UInt32 GetCount()
    {
        // 先判断读取哪个文件
        if (FileCount == 0x1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (!RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
            // 判断文件是否真正加载
            if (_LoadTableAbstract() == false)
            {
                return 0;
            }
        }

        // Counts line entries rather than records; in multi-file binary mode this covers every key
        // in the index even before the record files are read.
        return (UInt32)m_oMapKey2Line.Count;
    }

    public bool GetKeyByLine(UInt32 dwLine, out UInt16 key)
    {
        // key is 0 on every false return.
        key = 0;
        // 先判断读取哪个文件
        if (FileCount == 0x1 || m_bIsTabFile)
        {
            if (m_bRealLoad == false)
            {
                if (!RealLoad())
                {
                    return false;
                }
            }
        }
        else
        {
            // 判断文件是否真正加载
            if (_LoadTableAbstract() == false)
            {
                return false;
            }
        }

        if (m_oMapLine2Key.TryGetValue(dwLine, out key) == false)
        {
            return false;
        }

        return true;
    }

    // 用于一些需要按行顺序处理的工具（客户端可以用）
    public SortedDictionary<UInt32, SystemBuyCostCfg> GetAllTableCfgSortByLine()
    {

        // Loads everything first, so each GetSystemBuyCostCfg call below is answered from the
        // cache.
        if (m_bRealLoad == false)
        {
            if (!this.RealLoad())
            {
                return null;
            }
        }

        SortedDictionary<UInt32, SystemBuyCostCfg> oMapTableByLine = new SortedDictionary<uint, SystemBuyCostCfg>();
        // The line-to-key map is sorted, so records come out in ascending source-line order.
        foreach (KeyValuePair<UInt32, UInt16> cfg in m_oMapLine2Key)
        {
            SystemBuyCostCfg oTable = this.GetSystemBuyCostCfg(cfg.Value);
            if (oTable != null)
            {
                oMapTableByLine.Add(cfg.Key, oTable);
            }
        }

        return oMapTableByLine;
    }

    /// <summary>
    /// True only after a full load; a multi-file lookup that read just the index or single numbered
    /// files leaves it false.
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

    public String GetRealFileName()
    {
        return m_strRealFileName;
    }

    private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
    {
        // File numbering starts at 1, so index 0 is never a real file.
        if (wFileIndex == 0)
        {
            return false;
        }

        // Requires the index to be loaded already, since the per-file record counts come from it.
        if (m_oTableAbstract == null)
        {
            return false;
        }

        // bLoaded!
        bool bLoaded = false;
        // A file is read at most once until _RealLoad clears the flags.
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded == true)
        {
            return true;
        }

        UInt32 nCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out nCount);
        // An unknown index, or one with zero records, is marked loaded without reading any file.
        if (nCount == 0)
        {
            // 读取完成，设置为读取完成
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("SystemBuyCostTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        // 直接整个文件读取
        COctetsStream FileData = new COctetsStream();
        // Example: "a.txt.bytes" with index 2 becomes "a.txt2.bytes". A path without ".txt." is
        // left unchanged, so the index file itself would be read.
        String strFile = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (m_pFileReader.ReadOctetsFile(strFile, FileData) == false)
        {
            CLogProcessor.Instance().LOG_INF("SystemBuyCostTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        else
        {
            try
            {
                // Exactly the file's recorded count of key and record pairs is read. Add throws on
                // a key already in the map, which the catch reports as an unmarshal error.
                for (UInt32 i = 0; i < nCount; ++i)
                {
                    UInt16 key = 0;
                    SystemBuyCostCfg cfg = new SystemBuyCostCfg();
                    FileData.UnMarshal(ref key);
                    FileData.UnMarshal(cfg);
                    m_oMapCfg.Add(key, cfg);
                }
            }
            catch (System.Exception)
            {
                CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
                return false;
            }

            // 读取完成，设置为读取完成
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

            return true;
        }
    }

    /// <summary>
    /// Returns true at once if the index is already held. It returns false in single-file or text
    /// mode, which makes callers use a full load instead.
    /// </summary>
    private bool _RealLoadTableAbstract(String strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (FileCount == 0x1)
        {
            return false;
        }

        if (m_bIsTabFile)
        {
            return false;
        }

        if (strFilePath == String.Empty)
        {
            return false;
        }

        // 生成抽象表
        SystemBuyCostTableAbstract oTableAbstract = new SystemBuyCostTableAbstract();

        CLogProcessor.Instance().LOG_INF("SystemBuyCostTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        // 全部读取
        COctetsStream FileData = new COctetsStream();
        if (m_pFileReader.ReadOctetsFile(strFilePath, FileData) == false)
        {
            CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        else
        {
            try
            {
                // 读取抽象表数据
                UInt32 nCount = 0;
                // Reads the layout written by CreateOctetsFile: count, key and TableAbstractData
                // pairs, then count, file index and record count pairs.
                FileData.PopFrontCompactUint32(ref nCount);
                for (UInt32 i = 0; i < nCount; ++i)
                {
                    UInt16 key = 0;
                    TableAbstractData value = new TableAbstractData();
                    FileData.UnMarshal(ref key);
                    FileData.UnMarshal(value);
                    oTableAbstract.m_oMapKey2TableAbstractData.Add(key, value);
                }
                FileData.PopFrontCompactUint32(ref nCount);
                for (UInt32 i = 0; i < nCount; ++i)
                {
                    UInt16 key = 0;
                    UInt32 value = 0;
                    FileData.UnMarshal(ref key);
                    FileData.UnMarshal(ref value);
                    oTableAbstract.m_oMapFileIndex2Count.Add(key, value);
                    // Every file listed in the index starts as not loaded.
                    oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
                }
            }
            catch (System.Exception)
            {
                CLogProcessor.Instance().LOG_CRI("SystemBuyCostTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
                return false;
            }

            // 读取完成
            m_oTableAbstract = oTableAbstract;

            // 抽象表必须记录这两份数据
            foreach (KeyValuePair<UInt16, TableAbstractData> oPair in m_oTableAbstract.m_oMapKey2TableAbstractData)
            {
                // The line maps are filled from the index, so line and key lookups work before any
                // record file is read.
                m_oMapKey2Line[oPair.Key] = oPair.Value.m_dwLine;
                m_oMapLine2Key[oPair.Value.m_dwLine] = oPair.Key;
            }

            return true;
        }
    }

    public SystemBuyCostTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    ///////////////////
    // 表数据验证位置
    public bool Check()
    {
        // No validation is done; every table passes.
        return true;
    }
    public void InitUserData()
    {
    }

    /// <summary>
    /// Describes the split binary layout: which numbered files have been read, how many records
    /// each holds, and for each key its source line and file number.
    /// </summary>
    public class SystemBuyCostTableAbstract
    {
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();

        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();

        /// <summary>
        /// Maps each key to the source line and the 1-based file index that holds its record.
        /// </summary>
        public SortedDictionary<UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt16, TableAbstractData>();
    }

    CTableMgr m_oTableMgr;
    String m_strFileName;
    /// <summary>
    /// Holds whichever of the configured or suffixed names loaded successfully, including its
    /// extension; it stays null until a load succeeds.
    /// </summary>
    String m_strRealFileName; // 不带后缀的真正读到的文件名
    /// <summary>
    /// Once true, _RealLoad returns early and the getters skip loading.
    /// </summary>
    bool m_bRealLoad;
    bool m_bIsTabFile; // 是否是txt文件
    /// <summary>
    /// Key to source line; in multi-file mode it is filled from the index, not from the records.
    /// </summary>
    SortedDictionary<UInt16, UInt32> m_oMapKey2Line = new SortedDictionary<UInt16, UInt32>();
    SortedDictionary<UInt32, UInt16> m_oMapLine2Key = new SortedDictionary<UInt32, UInt16>();
    /// <summary>
    /// Key to record; in multi-file mode it grows as numbered files are read.
    /// </summary>
    SortedDictionary<UInt16, SystemBuyCostCfg> m_oMapCfg = new SortedDictionary<UInt16, SystemBuyCostCfg>();
    IFileReader m_pFileReader;
    /// <summary>
    /// Null until the multi-file index has been read successfully.
    /// </summary>
    SystemBuyCostTableAbstract m_oTableAbstract;
};
