/*
 * Loads a table of tower-layer prize entries keyed by TowersLayer, either from a tab-separated
 * text file or from binary .bytes files, and can write the binary form back out. Load records the
 * manager, reader and file name. Reading happens in RealLoad, either right away or lazily on the
 * first getter that needs data, and it tries the given name before a name with the manager's
 * suffix inserted. Binary data is either one file holding three maps or, when the static FileCount
 * is not 1, a summary file plus numbered child files that GetTowersLayerPrizeCfg reads one at a
 * time as keys are requested. The key-to-line and line-to-key maps are filled by text parsing, by
 * the single binary file or by the summary, so line and count queries need only the summary in
 * split mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

/// <summary>
/// Holds one table: m_oMapCfg is the entry cache that getters read, and m_bRealLoad records that a
/// full load succeeded, so later loads return at once.
/// </summary>
public class TowersLayerPrizeTable
{
	/// <summary>
	/// Set by Load; this class uses it only for m_strTableFileNameSuffix when building the fallback
	/// file name.
	/// </summary>
	private CTableMgr m_oTableMgr;

	// 存储文件名
	private string m_strFileName;

	// 实际读取的文件名
	private string m_strRealFileName;

	// 是否已真实读取
	private bool m_bRealLoad;

    // 是否是Tab文件
    private bool m_bIsTabFile;

	// 文件读取接口
	private IFileReader m_pFileReader;

	// 数据行到key值的映射
	private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();

	// key值到数据行的映射
	private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();

    // 数据集
    private SortedDictionary<uint, TowersLayerPrizeCfg> m_oMapCfg = new SortedDictionary<uint, TowersLayerPrizeCfg>();

    // 分文件读取时的文件数
    public static uint FileCount = 1;

    // 读取文件摘要
    private TowersLayerPrizeTableAbstract m_oTableAbstract = null;

    // 尝试读取文件摘要
    private bool _LoadTableAbstract()
    {
        // Returns at once when a summary is already held and a real file name is recorded, so
        // repeated split-mode lookups do not reread it.
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        // The plain name is tried first; the suffixed name is only a fallback.
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strRealFileName = string.Empty;
        // When the name ends in .bytes, the dot before that extension is used instead, so the
        // suffix goes before both extensions: with suffix 'en', 'prize.txt.bytes' becomes
        // 'prize_en.txt.bytes', 'prize.txt' becomes 'prize_en.txt' and 'prize' becomes 'prize_en'.
        int nDotIndex = m_strFileName.LastIndexOf('.');
        if (nDotIndex >= 0)
        {
            String strExtension = m_strFileName.Substring(nDotIndex + 1);
            if (String.Compare(strExtension, "bytes") == 0)
            {
                int nNextIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
                if (nNextIndex >= 0)
                {
                    nDotIndex = nNextIndex;
                }  
            }
            strRealFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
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

	// 实际读取文件
	public bool RealLoad()
	{
		// Uses the same name search as _LoadTableAbstract. m_strRealFileName records the name that
		// was loaded, and CreateOctetsFile builds its output names from it.
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strRealFileName = string.Empty;
		int nDotIndex = m_strFileName.LastIndexOf('.');
		if (nDotIndex >= 0)
		{
			String strExtension = m_strFileName.Substring(nDotIndex + 1);
            if (String.Compare(strExtension, "bytes") == 0)
			{
				int nNextIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
				if (nNextIndex >= 0)
				{
					nDotIndex = nNextIndex;
				}
			}
			strRealFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotIndex);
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

    // 实际读取文件
    public bool _RealLoad(string strFileName)
    {
        // A completed load is never redone.
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == string.Empty)
        {
            return false;
        }

        // Clears the config map and the child files' loaded marks; the key and line maps keep any entries already present.
        m_oMapCfg.Clear();
        if (null != m_oTableAbstract)
        {
            // The loaded flags must be cleared because m_oMapCfg was just emptied; otherwise
            // _ReadLoadByFileIndex would skip child files whose entries are no longer cached.
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        // 游戏进行中可能会调用GetCfg时再读取表文件
        // 此时有可能会正好游戏正在渲染，引起IO卡顿，因此在此先上一个LOG
        CLogProcessor.Instance().LOG_INF("TowersLayerPrizeTable::Load, Begin Load file '{0}'", strFileName);

        // 读取数据
        if (!m_bIsTabFile)
        {
            // A FileCount of 1 means one binary file holding three maps; any other value means a
            // summary file plus numbered child files.
            if (TowersLayerPrizeTable.FileCount == 1)
            {
                // 读取二进制文件
                COctetsStream oStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
                {
                    CLogProcessor.Instance().LOG_INF("TowersLayerPrizeTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    // The maps are read in the order key-to-line, line-to-key, then entries, which
                    // matches the Marshal order in CreateOctetsFile; a short or corrupt stream
                    // throws and is reported as a failure.
                    oStream.UnMarshal(m_oMapKey2Line);
                    oStream.UnMarshal(m_oMapLine2Key);
                    oStream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // 读取摘要表文件
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                // 读取所有子表

                foreach (KeyValuePair<UInt16, UInt32> item in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    // Reads every child file listed in the summary. The first child that fails
                    // stops the whole load, and entries from children read before it stay cached.
                    if (!_ReadLoadByFileIndex(strFileName, item.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
                        return false;
                    }
                }
            }
            // Reached only when every binary part was read.
            m_bRealLoad = true;
            return true;
        }

        // Text path: a missing or empty file content is a failure.
        string content = m_pFileReader.ReadFile(strFileName);
        if (content == null || content.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("TowersLayerPrizeTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        TxtTabFile txtTabFile = new TxtTabFile(false);
        if (!txtTabFile.LoadContent(content))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // dwLatestKey carries the previous row's key, so rows that do not start a new key are
        // folded into that key's entry.
        uint dwLatestKey = 0;
        for (int i = 0; i < txtTabFile.GetRowCount(); i++)
        {
            string key;
            // The key cell is read twice: as a string to test whether it is empty, and as a number
            // (default 0) to use as the map key.
            txtTabFile.GetUtf16StringWithoutEmpty(i, "TowersLayer", string.Empty, out key);
            uint key_num = 0; //c# 字符串里面就能存储二进制，所以要单独读数字
            txtTabFile.GetUInt32(i, "TowersLayer", 0, out key_num);
            // 如果key值为空，则认为数据行非法，加载直接返回成功
            if (key == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("TowersLayerPrizeTable::Load, Column name 'TowersLayer' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }
            // A row starts a new entry when it is the first row, or when its key is non-empty and
            // differs from the previous row's key. For example, keys 5, 5, empty, 7 give entries 5
            // and 7, with rows 1 and 2 folded into 5. A new key already present earlier, such as 5
            // after 7, fails the load.
            TowersLayerPrizeCfg oTowersLayerPrizeCfg = null;
            // 新行
            if ((key != string.Empty && dwLatestKey != key_num) || i == 0)
            {
                // 检测key是否重复
                if (_GetTowersLayerPrizeCfg(key_num) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key_num);
                    return false;
                }
                oTowersLayerPrizeCfg = new TowersLayerPrizeCfg();
                oTowersLayerPrizeCfg.m_dwTowersLayer = key_num;

                // DropID is the only field parsed, with 0 passed as the default.
                txtTabFile.GetUInt16(i, "DropID", 0, out oTowersLayerPrizeCfg.m_wDropID);

                m_oMapCfg[oTowersLayerPrizeCfg.m_dwTowersLayer] = oTowersLayerPrizeCfg;

                // Both directions are stored so that a line can be found from a key and a key from
                // a line; the line is the row index plus 3.
                m_oMapKey2Line[oTowersLayerPrizeCfg.m_dwTowersLayer] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = oTowersLayerPrizeCfg.m_dwTowersLayer;
            }
            // 复用行
            else
            {
                // A folded row takes the previous key, so the lookup below finds the entry created
                // for that key.
                key_num = dwLatestKey;
            }

            // 解析字段
            oTowersLayerPrizeCfg = _GetTowersLayerPrizeCfg(key_num);
            dwLatestKey = oTowersLayerPrizeCfg.m_dwTowersLayer;
        }

        m_bRealLoad = true;
        return true;
    }
    // 读取文件
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
		// 保存文件名
		m_oTableMgr = oTableMgr;
        // Load only records where and how to read. With bRealLoad false, the file is read by the
        // first getter that needs it, so Load must be called before any other method.
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            // 读取文件
            return RealLoad();
        }

        return true;
    }

    // 创建二进制文件
    public bool CreateOctetsFile()
    {
        // Binary output is built only from a text source; a table loaded from .bytes returns
        // false.
        if (!m_bIsTabFile)
        {
            return false;
        }

        if (false == m_bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }

        // Writes to m_strRealFileName plus '.bytes', so a table read from 'prize.txt' produces
        // 'prize.txt.bytes'.
        if (TowersLayerPrizeTable.FileCount == 1)
        {
            COctetsStream oStream = new COctetsStream();
            oStream.Marshal(m_oMapKey2Line);
            oStream.Marshal(m_oMapLine2Key);
            oStream.Marshal(m_oMapCfg);

            FileStream _FileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            _FileStream.Write(oStream.Data(), 0, (int)oStream.Size());
            _FileStream.Flush();
            _FileStream.Close();
        }
        else
        {
            TowersLayerPrizeTableAbstract oTableAbstract = new TowersLayerPrizeTableAbstract();
            UInt32 dwCount = 0;
            // dwCount is the entry count per child file, rounded up. For example, 10 entries with
            // FileCount 3 give 10 / 3 + 1 = 4, so child files 1, 2 and 3 hold 4, 4 and 2 entries.
            if (m_oMapCfg.Count % TowersLayerPrizeTable.FileCount == 0)
            {
                dwCount = (UInt32)m_oMapCfg.Count / TowersLayerPrizeTable.FileCount;
            }
            else
            {
                dwCount = (UInt32)m_oMapCfg.Count / TowersLayerPrizeTable.FileCount + 1;
            }

            COctetsStream oStream = new COctetsStream();
            // Child indices start at 1; _ReadLoadByFileIndex rejects index 0.
            UInt16 wFileIndex = 1;
            UInt32 dwTempCount = 0;
            FileStream _FileStream = null;
            foreach (KeyValuePair<uint, TowersLayerPrizeCfg> item in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                // Each key's summary entry records its source line and the child file it is
                // written to.
                oTableAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;

                oStream.Marshal(item.Key);
                oStream.Marshal(item.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[item.Key] = oTableAbstractData;

                ++dwTempCount;
                // Rewritten for every entry, so each file index ends up mapped to that file's
                // total; the counter resets after each full file.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwTempCount;
                if (dwTempCount == dwCount)
                {
                    _FileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    _FileStream.Write(oStream.Data(), 0, (int)oStream.Size());
                    _FileStream.Flush();
                    _FileStream.Close();
                    oStream.Clear();
                    dwTempCount = 0;
                    ++wFileIndex;
                }
            }
            // Writes the last, partly filled child file; with 10 entries and 4 per file, this is
            // file 3 with 2 entries.
            if (oStream.Size() > 0)
            {
                _FileStream = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                _FileStream.Write(oStream.Data(), 0, (int)oStream.Size());
                _FileStream.Flush();
                _FileStream.Close();
                oStream.Clear();
            }
            // Summary layout: a compact count followed by key and TableAbstractData pairs, then a
            // compact count followed by file index and entry count pairs. This is the order
            // _RealLoadTableAbstract reads back.
            oStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<UInt32, TableAbstractData> item in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oStream.Marshal(item.Key);
                oStream.Marshal(item.Value);
            }
            oStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<UInt16, UInt32> item in oTableAbstract.m_oMapFileIndex2Count)
            {
                oStream.Marshal(item.Key);
                oStream.Marshal(item.Value);
            }

            // The summary takes the unnumbered name, so in split form the base .bytes file holds
            // the summary rather than entries.
            _FileStream = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            _FileStream.Write(oStream.Data(), 0, (int)oStream.Size());
            _FileStream.Flush();
            _FileStream.Close();
        }
        return true;
    }

    // 获取某个key值对应的数据
    public TowersLayerPrizeCfg GetTowersLayerPrizeCfg(UInt32 key)
    {
        TowersLayerPrizeCfg oTowersLayerPrizeCfg = null;
        // A cached non-null entry is returned without touching any file.
        if (m_oMapCfg.TryGetValue(key, out oTowersLayerPrizeCfg))
        {
            if (null != oTowersLayerPrizeCfg)
            {
                // 已有缓存，直接返回
                return oTowersLayerPrizeCfg;
            }
        }

        // 没有缓存，触发读表
        // 1、被拆分为多个子表文件,但没有读摘要表文件
        // 2、读容量配置
        // 3、以文本形式读取
        if (TowersLayerPrizeTable.FileCount == 1 || m_bIsTabFile)
        {
            // Single-file and text tables are loaded whole, once; the lookup at the end then
            // decides the result.
            if (false == m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return null;
                }
            }
        }
        else
        {
            // 读取摘要文件
            if (!_LoadTableAbstract())
            {
                return null;
            }

            // 尝试读取子文件
            TableAbstractData oTableAbstractData = null;
            // In split mode, a key absent from the summary is unknown, and null is returned
            // without reading any child file.
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
            {
                return null;
            }

            // Reads only the child file that holds this key; the final lookup returns null if the
            // entry is still absent.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)oTableAbstractData.m_dwIndex);
        }

        oTowersLayerPrizeCfg = null;
        m_oMapCfg.TryGetValue(key, out oTowersLayerPrizeCfg);
        return oTowersLayerPrizeCfg;
    }

    // 获取某个key值对应的数据
    private TowersLayerPrizeCfg _GetTowersLayerPrizeCfg(UInt32 key)
    {
        // Plain cache lookup with no loading; text parsing uses it to detect keys that already
        // exist.
        TowersLayerPrizeCfg oTowersLayerPrizeCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out oTowersLayerPrizeCfg))
        {
            return null;
        }

        return oTowersLayerPrizeCfg;
    }

	// 获取总行数集数据
	public SortedDictionary<uint, TowersLayerPrizeCfg> GetAllTowersLayerPrizeCfg()
	{
		// Triggers a full load, which in split binary mode reads every child file, then returns
		// m_oMapCfg itself.
		if (false == m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}

		return m_oMapCfg;
	}

    // 获取某个key值对应的数据
    public uint GetLineByKey(UInt32 key)
    {
        // In split mode only the summary is read, because _RealLoadTableAbstract copies its lines
        // into both maps. 0 is returned for an unknown key or a failed load.
        if (TowersLayerPrizeTable.FileCount == 1 || m_bIsTabFile)
        {
            if (false == m_bRealLoad)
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

        uint dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }

    // 获取key值的数目
    public uint GetCount()
    {
        // Counts the keys in the key-to-line map, which the summary fills in split mode, so no
        // child file is read.
        if (TowersLayerPrizeTable.FileCount == 1 || m_bIsTabFile)
        {
            if (false == m_bRealLoad)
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

        return (uint)m_oMapKey2Line.Count;
    }

    // 通过行数获取key值
    public bool GetKeyByLine(uint dwLine, out UInt32 key)
    {
        // key stays 0 whenever false is returned.
        key = 0;

        if (TowersLayerPrizeTable.FileCount == 1 || m_bIsTabFile)
        {
            if (false == m_bRealLoad)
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

    // 获取所有配置，并按行排序
    public SortedDictionary<uint, TowersLayerPrizeCfg> GetAllTableCfgSortByLine()
    {
        // Loads everything first, so GetTowersLayerPrizeCfg below finds each entry in the cache.
        // The result is keyed by line number, which orders entries by source line.
        if (false == m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        SortedDictionary<uint, TowersLayerPrizeCfg> oMapCfgSortByLine = new SortedDictionary<uint, TowersLayerPrizeCfg>();
        foreach (KeyValuePair<uint, uint> item in m_oMapLine2Key)
        {
            TowersLayerPrizeCfg oCfg = GetTowersLayerPrizeCfg(item.Value);
            if (null != oCfg)
            {
                oMapCfgSortByLine.Add(item.Key, oCfg);
            }
        }

        return oMapCfgSortByLine;
    }

    // 是否已实际读取
    public bool HasRealLoad { get { return m_bRealLoad; } }

    // 获取文件名
    public string GetFileName()
    {
        return m_strFileName;
    }

    // 获取实际读取的文件名
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }


    // 实际读取子文件
    private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
    {
        // Index 0 is never written by CreateOctetsFile, so it is rejected; a missing summary also
        // fails.
        if (0 == wFileIndex)
        {
            return false;
        }

        if (null == m_oTableAbstract)
        {
            return false;
        }

        bool bLoaded = false;
        // Child files already read are skipped.
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An index with no entries is marked loaded without opening a file.
        if (0 == dwCount)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        // 读取文件
        CLogProcessor.Instance().LOG_INF("TowersLayerPrizeTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream oStream = new COctetsStream();
        // The child path puts the index after '.txt': with index 3, 'prize.txt.bytes' becomes
        // 'prize.txt3.bytes'. A name without '.txt.' is used unchanged.
        string strChildFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strChildFilePath, oStream))
        {
            CLogProcessor.Instance().LOG_INF("TowersLayerPrizeTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            UInt32 dwKey = 0;
            // Reads exactly the count recorded in the summary. Add throws on a key that is already
            // cached, which is caught and reported as a failure.
            for (uint i = 0; i < dwCount; ++i)
            {
                dwKey = 0;
                TowersLayerPrizeCfg oTowersLayerPrizeCfg = new TowersLayerPrizeCfg();
                oStream.UnMarshal(ref dwKey);
                oStream.UnMarshal(oTowersLayerPrizeCfg);
                m_oMapCfg.Add(dwKey, oTowersLayerPrizeCfg);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // Marked loaded only after every entry was read.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    // 实际读取文件摘要
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        // A summary already held is reused, whatever name is passed.
        if (null != m_oTableAbstract)
        {
            return true;
        }

        // Summaries exist only for split binary tables, so single-file and text tables report
        // false, and callers use the whole-file path instead.
        if (1 == TowersLayerPrizeTable.FileCount)
        {
            return false;
        }

        if (m_bIsTabFile)
        {
            // 读取文本文件的时候是不会去读摘要表的
            return false;
        }

        if (strFilePath == string.Empty)
        {
            return false;
        }

        TowersLayerPrizeTableAbstract oTableAbstract = new TowersLayerPrizeTableAbstract();

        // 读取文件
        CLogProcessor.Instance().LOG_INF("TowersLayerPrizeTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream oStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
        {
            CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        // 反序列化
        try
        {
            UInt32 dwCount = 0;
            oStream.PopFrontCompactUint32(ref dwCount);
            UInt32 dwKey = 0;
            for (uint i = 0; i < dwCount; ++i)
            {
                dwKey = 0;
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oStream.UnMarshal(ref dwKey);
                oStream.UnMarshal(oTableAbstractData);
                // Add throws on a repeated key or file index, which is reported as an unmarshal
                // failure.
                oTableAbstract.m_oMapKey2TableAbstractData.Add(dwKey, oTableAbstractData);
            }
            oStream.PopFrontCompactUint32(ref dwCount);
            UInt16 wFileIndex = 0;
            for (uint i = 0; i < dwCount; ++i)
            {
                wFileIndex = 0;
                UInt32 dwFileCount = 0;
                oStream.UnMarshal(ref wFileIndex);
                oStream.UnMarshal(ref dwFileCount);
                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileCount);
                // Every listed child file starts as not loaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("TowersLayerPrizeTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after a full parse, so a failed read leaves no partial summary behind.
        m_oTableAbstract = oTableAbstract;

        // 保存至本地

        foreach (KeyValuePair<uint, TableAbstractData> item in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            // Copying lines into both maps lets GetLineByKey, GetCount and GetKeyByLine answer
            // without reading any child file.
            m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
            m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
        }

        return true;
    }

    // 摘要数据
    public TowersLayerPrizeTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    // 表格自定义数据校验
    public bool Check()
	{
		// Performs no table-specific checks and always reports success.
		return true;
	}

    // 初始化运行时数据
    public void InitUserData()
    {
    }

    

	// 文件摘要数据
	public class TowersLayerPrizeTableAbstract
	{
		// 文件是否已读取
		public SortedDictionary<UInt16, bool>		m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();

		// 子文件里的key值数量
		public SortedDictionary<UInt16, UInt32>		m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();

		// 将key值按文件序号分组
		public SortedDictionary<UInt32, TableAbstractData>   m_oMapKey2TableAbstractData = new SortedDictionary<UInt32, TableAbstractData>();
	};
}
