/*
 * Loads an item exchange table that maps each item ID to a config holding a drop ID. The source is
 * either a text table read through TxtTabFile or serialized octets files, and the text form can be
 * written back out as octets. Load stores the reader, the file name and the format, and can load
 * at once; otherwise each accessor loads lazily on first use. When FileCount is above 1 and the
 * source is binary, an abstract file lists each key's line and chunk index plus each chunk's entry
 * count, and a chunk file is read only when one of its keys is requested. The config map and both
 * line maps are shared state filled by whichever path runs, while m_bRealLoad and m_oTableAbstract
 * keep loads from repeating.
 */
using UnityEngine;
using OBBENOR;
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.Generic;
using System.IO;

public class ItemExchangeTable
{
    /// <summary>
    /// Supplies m_strTableFileNameSuffix, which is used to build the fallback file name when the
    /// plain name fails to load.
    /// </summary>
    private CTableMgr   m_oTableMgr;

    private string      m_strFileName;
    /// <summary>
    /// Path that actually loaded, either m_strFileName or its suffixed variant; CreateOctetsFile
    /// writes its output next to this path and chunk reads derive their paths from it.
    /// </summary>
    private string      m_strRealFileName;
    /// <summary>
    /// Set once a full load succeeds; after that _RealLoad returns true at once, so the table is
    /// never parsed a second time.
    /// </summary>
    private bool        m_bRealLoad;
    private bool        m_bIsTabFile;
    IFileReader         m_pFileReader;

    /// <summary>
    /// Shared by every instance. A value of 1 selects one binary file holding all three maps.
    /// Larger values split the configs into about that many chunk files, with ceil(count /
    /// FileCount) entries each.
    /// </summary>
    public static uint FileCount = 1;
    /// <summary>
    /// Stays null until _RealLoadTableAbstract parses an abstract file completely.
    /// </summary>
    ItemExchangeTableAbstract m_oTableAbstract;

    /// <summary>
    /// Both line maps use the text row index plus 3 as the line number, and each is the inverse of
    /// the other.
    /// </summary>
    SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// In chunked binary mode this holds only the chunks read so far, not the whole table.
    /// </summary>
    SortedDictionary<uint, ItemExchangeCfg> m_oMapCfg = new SortedDictionary<uint, ItemExchangeCfg>();


    /// <summary>
    /// Index read from the abstract file: a loaded flag and an entry count per chunk index, and a
    /// line number and chunk index per key.
    /// </summary>
    public class ItemExchangeTableAbstract
    {
        public SortedDictionary<ushort, bool>                   m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint>                   m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }

    /// <summary>
    /// Returns early once an abstract and a real name exist. Otherwise it tries the plain name and
    /// then the suffixed name, and records whichever one succeeded as m_strRealFileName.
    /// </summary>
    bool _LoadTableAbstract()
    {
        if (null != m_oTableAbstract && null != m_strRealFileName)
            return true;
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strTableAbstractFilePath = string.Empty;
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            // For a double extension the suffix goes before both parts. With suffix S,
            // "item.txt.bytes" becomes "item_S.txt.bytes", "a.bytes" becomes "a_S.bytes" because
            // there is no earlier dot, and "item" with no dot becomes "item_S".
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nTestIndex = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nTestIndex >= 0)
                {
                    nIndex = nTestIndex;
                }
            }
            strTableAbstractFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(nIndex);
        }
        else
        {
            strTableAbstractFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strTableAbstractFilePath))
        {
            m_strRealFileName = strTableAbstractFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Full load with the same two-name fallback as _LoadTableAbstract: the plain name first, then
    /// the suffixed name.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strTableFilePath = string.Empty;
        int nIndex = m_strFileName.LastIndexOf('.');
        if (nIndex >= 0)
        {
            if (m_strFileName.Substring(nIndex + 1) == "bytes")
            {
                int nTestIndex = m_strFileName.Substring(0, nIndex).LastIndexOf('.');
                if (nTestIndex >= 0)
                {
                    nIndex = nTestIndex;
                }
            }
            strTableFilePath = m_strFileName.Substring(0, nIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix
                + m_strFileName.Substring(nIndex);
        }
        else
        {
            strTableFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strTableFilePath))
        {
            m_strRealFileName = strTableFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads the whole table from strFileName. Single-file binary mode unmarshals key-to-line,
    /// line-to-key and then the configs, in the same order CreateOctetsFile marshals them. Chunked
    /// binary mode loads the abstract and then every chunk it lists. Text mode parses the rows one
    /// by one.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad)
            return true;

        if (strFileName == string.Empty)
            return false;

        // Clears the config map and the chunk loaded flags. The line maps are overwritten key by key.
        m_oMapCfg.Clear();
        // Chunks read earlier by GetItemExchangeCfg were dropped along with the config map, so
        // their flags are reset and _ReadLoadByFileIndex adds them again instead of skipping them
        // as already loaded.
        if (null != m_oTableAbstract)
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        CLogProcessor.Instance().LOG_INF("ItemExchangeTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream oMarshal = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oMarshal))
                {
                    CLogProcessor.Instance().LOG_INF("ItemExchangeTable::Load, Load file '{0}' fail", strFileName);

                    return false;
                }

                try
                {
                    oMarshal.UnMarshal(m_oMapKey2Line);
                    oMarshal.UnMarshal(m_oMapLine2Key);
                    oMarshal.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);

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

                // Chunk indices start at 1, as CreateOctetsFile numbers them; any failing chunk
                // fails the whole load.
                foreach (KeyValuePair<ushort, uint> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, kvp.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvp.Key);

                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        string strFileContent = m_pFileReader.ReadFile(strFileName);
        if ((null == strFileContent) || (strFileContent.Equals(string.Empty)))
        {
            CLogProcessor.Instance().LOG_INF("ItemExchangeTable::Load, Load file '{0}' fail", strFileName);

            return false;
        }

        TxtTabFile oTxtTabFile = new TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);

            return false;
        }

        // Item ID of the previous row, used to merge consecutive rows that belong to the same
        // entry.
        uint dwLastID = 0;
        for (Int32 i = 0; i < oTxtTabFile.GetRowCount(); i++)
        {
            string strItemID;
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ItemID", string.Empty, out strItemID);
            uint itemid = 0;
            oTxtTabFile.GetUInt32(i, "ItemID", 0, out itemid);

            // An empty ItemID in the first row is treated as an empty table, so the load is marked
            // done with no entries.
            if ((strItemID == string.Empty) && (0 == i))
            {
                CLogProcessor.Instance().LOG_INF("ItemExchangeTable::Load, Column name 'ItemID' is empty in Row {0}!", i + 3);

                m_bRealLoad = true;
                return true;
            }


            ItemExchangeCfg key = null;
            if (((strItemID != string.Empty) && (dwLastID != itemid)) || (0 == i))
            {
                // An ID that repeats without being adjacent, such as 5, 7, 5, fails the whole
                // load.
                if (null != _GetItemExchangeCfg(itemid))
                {
                    CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, itemid);

                    return false;
                }

                key = new ItemExchangeCfg();

                key.m_dwItemID = itemid;
                oTxtTabFile.GetUInt32(i, "DropID", 0, out key.m_dwDropID);

                m_oMapCfg[key.m_dwItemID] = key;

                m_oMapKey2Line[key.m_dwItemID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = key.m_dwItemID;
            }
            else
            {
                // Continuation rows take the previous ID, so dwLastID keeps pointing at the entry
                // still being built.
                itemid = dwLastID;
            }

            key = _GetItemExchangeCfg(itemid);

            dwLastID = key.m_dwItemID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read here, and the first accessor call triggers the load;
    /// bIsTabFile defaults to the text format.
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
    /// Works only for a text source. It makes sure the table is loaded, then writes octets files
    /// beside m_strRealFileName with ".bytes" appended: one file in single mode, or numbered chunk
    /// files plus an abstract file in chunked mode.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (false == m_bIsTabFile)
            return false;

        if (!m_bRealLoad && !RealLoad())
            return false;
        if (ItemExchangeTable.FileCount == 1)
        {
            COctetsStream oMarshal = new COctetsStream();
            oMarshal.Marshal(m_oMapKey2Line);
            oMarshal.Marshal(m_oMapLine2Key);
            oMarshal.Marshal(m_oMapCfg);

            System.IO.FileStream oFileStreamBackup = new FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFileStreamBackup.Write(oMarshal.Data(), 0, (int)oMarshal.Size());
            oFileStreamBackup.Flush();
            oFileStreamBackup.Close();
        }
        else
        {
            ItemExchangeTableAbstract oTableAbstract = new ItemExchangeTableAbstract();
            uint dwFileCount = 0;
            // Ceiling division gives the number of entries per chunk: 10 configs with FileCount 3
            // gives 10 / 3 = 3 plus 1 = 4 per chunk, so the chunks hold 4, 4 and 2 entries.
            if (m_oMapCfg.Count % ItemExchangeTable.FileCount == 0)
            {
                dwFileCount = (uint)m_oMapCfg.Count / ItemExchangeTable.FileCount;
            }
            else
            {
                dwFileCount = (uint)m_oMapCfg.Count /ItemExchangeTable.FileCount + 1;
            }
            COctetsStream oMarshal = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwFileContentCount = 0;
            FileStream oFileStreamBackup = null;
            // Keys are visited in ascending order, so each chunk holds a contiguous key range. A
            // chunk's running count is overwritten on every entry until the chunk closes, which
            // leaves its final size.
            foreach (KeyValuePair<uint, ItemExchangeCfg> kvp in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;
                oMarshal.Marshal(kvp.Key);
                oMarshal.Marshal(kvp.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = oTableAbstractData;
                ++dwFileContentCount;
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwFileContentCount;
                if (dwFileContentCount == dwFileCount)
                {
                    // The chunk name appends the index to the real name, so "item.txt" produces
                    // "item.txt1.bytes", which _ReadLoadByFileIndex reaches by turning ".txt."
                    // into ".txt1." in "item.txt.bytes".
                    oFileStreamBackup = new FileStream(m_strRealFileName + ((uint)wFileIndex).ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    oFileStreamBackup.Write(oMarshal.Data(), 0, (int)oMarshal.Size());
                    oFileStreamBackup.Flush();
                    oFileStreamBackup.Close();
                    oMarshal.Clear();
                    dwFileContentCount = 0;
                    ++wFileIndex;
                }
            }
            // Writes the final partial chunk, for example chunk 3 holding 2 entries in the
            // 10-entry case.
            if (oMarshal.Size() > 0)
            {
                oFileStreamBackup = new FileStream(m_strRealFileName + ((uint)wFileIndex).ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                oFileStreamBackup.Write(oMarshal.Data(), 0, (int)oMarshal.Size());
                oFileStreamBackup.Flush();
                oFileStreamBackup.Close();
                oMarshal.Clear();
            }
            // The buffer was cleared after the last chunk and is reused for the abstract. The
            // layout is a compact count with key and data pairs, then a compact count with index
            // and count pairs, which _RealLoadTableAbstract reads back in the same order.
            oMarshal.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<uint, TableAbstractData> kvp in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oMarshal.Marshal(kvp.Key);
                oMarshal.Marshal(kvp.Value);
            }

            oMarshal.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> kvp in oTableAbstract.m_oMapFileIndex2Count)
            {
                oMarshal.Marshal(kvp.Key);
                oMarshal.Marshal(kvp.Value);
            }

            oFileStreamBackup = new FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFileStreamBackup.Write(oMarshal.Data(), 0, (int)oMarshal.Size());
            oFileStreamBackup.Flush();
            oFileStreamBackup.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns a cached entry when present. Otherwise single-file or text mode loads the whole
    /// table, while chunked binary mode loads the abstract, finds the key's chunk and reads only
    /// that chunk. The last lookup decides the result, which is null for unknown keys or a failed
    /// load.
    /// </summary>
    public ItemExchangeCfg GetItemExchangeCfg(uint key)
    {
        ItemExchangeCfg oValue = null;
        if (m_oMapCfg.TryGetValue(key, out oValue))
        {
            if (null != oValue)
            {
                return oValue;
            }
        }

        if (1 == ItemExchangeTable.FileCount || m_bIsTabFile)
        {
            if (false == m_bRealLoad && false == RealLoad())
                return null;
        }
        else
        {
            if (false == _LoadTableAbstract())
                return null;

            TableAbstractData oTableAbstractData = null;
            if (false == m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
                return null;

            _ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
        }

        oValue = null;
        m_oMapCfg.TryGetValue(key, out oValue);
        return oValue;
    }
    /// <summary>
    /// Looks up a key without ever triggering a load; parsing uses it to detect duplicate IDs.
    /// </summary>
    private ItemExchangeCfg _GetItemExchangeCfg(uint key)
    {
        ItemExchangeCfg oValue = null;
        if (m_oMapCfg.TryGetValue(key, out oValue))
        {
            return oValue;
        }

        return null;
    }

    /// <summary>
    /// Forces a full load and returns the internal dictionary itself, not a copy.
    /// </summary>
    public SortedDictionary<uint, ItemExchangeCfg> GetAllItemExchangeCfg()
    {
        if (false == m_bRealLoad && false == RealLoad())
            return null;

        return m_oMapCfg;
    }

    /// <summary>
    /// Returns 0 for a missing key or a failed load. In chunked mode the line maps come from the
    /// abstract, so no chunk file is read.
    /// </summary>
    public uint GetLineByKey(uint key)
    {
        if (1 == ItemExchangeTable.FileCount || m_bIsTabFile)
        {
            if (false == m_bRealLoad && false == RealLoad())
            {
                return 0;
            }
        }
        else
        {
            if (false == _LoadTableAbstract())
            {
                return 0;
            }
        }


        uint dwLine = 0;
        if (false == m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }

    /// <summary>
    /// Counts the key-to-line map, so in chunked mode it covers every key in the abstract even if
    /// no chunk has been read.
    /// </summary>
    public uint GetCount()
    {
        if (1 == ItemExchangeTable.FileCount || m_bIsTabFile)
        {
            if (false == m_bRealLoad && false == RealLoad())
            {
                return 0;
            }
        }
        else
        {
            if (false == _LoadTableAbstract())
            {
                return 0;
            }
        }
        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// Sets key to 0 and returns false when the load fails or no entry starts at dwLine.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0;
        if (1 == ItemExchangeTable.FileCount || m_bIsTabFile)
        {
            if (false == m_bRealLoad && false == RealLoad())
                return false;
        }
        else
        {
            if (false == _LoadTableAbstract())
                return false;
        }


        if (false == m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// The result is keyed by line number, so iterating it follows the source row order rather than
    /// the ID order.
    /// </summary>
    public SortedDictionary<uint, ItemExchangeCfg> GetAllTableCfgSortByLine()
    {
        if (false == m_bRealLoad && false == RealLoad())
            return null;

        SortedDictionary<uint, ItemExchangeCfg> dicCfg = new SortedDictionary<uint, ItemExchangeCfg>();
        foreach (KeyValuePair<uint, uint> kvp in m_oMapLine2Key)
        {
            ItemExchangeCfg oCfg = GetItemExchangeCfg(kvp.Value);
            if (null != oCfg)
            {
                dicCfg.Add(kvp.Key, oCfg);
            }
        }

        return dicCfg;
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
    /// Index 0 is rejected because chunks are numbered from 1, and a chunk with zero entries is
    /// marked loaded without any file being read. If a key is already in the config map, Add
    /// throws, and the catch turns that into a false return.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (wFileIndex == 0)
        {
            return false;
        }

        if (null == m_oTableAbstract)
        {
            return false;
        }

        bool bIndexLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bIndexLoaded))
        {
            if (bIndexLoaded)
            {
                return true;
            }
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (0 == dwCount)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("ItemExchangeTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oMarshal = new COctetsStream();

        // The chunk index is inserted after ".txt", so "item.txt.bytes" with index 2 becomes
        // "item.txt2.bytes".
        string strRealFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");

        if (!m_pFileReader.ReadOctetsFile(strRealFilePath, oMarshal))
        {
            CLogProcessor.Instance().LOG_INF("ItemExchangeTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);

            return false;
        }

        try
        {
            for (uint dwIndex = 0; dwIndex < dwCount; ++dwIndex)
            {
                uint key = 0;
                ItemExchangeCfg oValue = new ItemExchangeCfg();
                oMarshal.UnMarshal(ref key);
                oMarshal.UnMarshal(oValue);
                m_oMapCfg.Add(key, oValue);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);

            return false;
        }

        // The flag is set only after every entry of the chunk has been added, so a failed read is
        // tried again on the next request.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Refuses to run in single-file or text mode. The abstract is built in a local and assigned
    /// only after a full parse, so a failure leaves m_oTableAbstract null and a later call retries.
    /// On success it fills both line maps from the per-key data.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (ItemExchangeTable.FileCount == 1)
        {
            return false;
        }

        if (m_bIsTabFile)
        {
            return false;
        }

        if (strFilePath == string.Empty)
            return false;

        ItemExchangeTableAbstract oTableAbstract = new ItemExchangeTableAbstract();

        CLogProcessor.Instance().LOG_INF("ItemExchangeTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oMarshal = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oMarshal))
        {
            CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);

            return false;
        }

        try
        {
            uint dwCount = 0;
            oMarshal.PopFrontCompactUint32(ref dwCount);
            for (uint dwIndex = 0; dwIndex < dwCount; ++dwIndex)
            {
                uint key = 0;
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oMarshal.UnMarshal(ref key);
                oMarshal.UnMarshal(oTableAbstractData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, oTableAbstractData);
            }

            oMarshal.PopFrontCompactUint32(ref dwCount);
            for (uint dwIndex = 0; dwIndex < dwCount; ++dwIndex)
            {
                ushort wFileIndex = 0;
                uint dwFileCount = 0;
                oMarshal.UnMarshal(ref wFileIndex);
                oMarshal.UnMarshal(ref dwFileCount);

                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileCount);
                // Every chunk listed starts as unloaded, to be read on demand by
                // _ReadLoadByFileIndex.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ItemExchangeTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);

            return false;
        }

        m_oTableAbstract = oTableAbstract;

        foreach (KeyValuePair<uint, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }

        return true;
    }


    /// <summary>
    /// Null until an abstract file has been loaded.
    /// </summary>
    public ItemExchangeTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    public bool Check()
    {
        return true;
    }
    public void InitUserData() { }
}
