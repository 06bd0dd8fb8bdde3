/*
 * Loads an item configuration table keyed by item ID and answers lookups by key or by source line.
 * When Load is told not to load at once, the first query loads the table instead. Data comes from
 * one of three sources: a tab-separated text file parsed row by row, a single binary file holding
 * the key-to-line, line-to-key and config maps, or, when the static FileCount exceeds 1, an index
 * file plus numbered chunk files that are read only when a key in them is requested.
 * CreateOctetsFile turns a loaded text table into those binary forms, writing each in the order
 * the loaders read it back. Load must be called first, since it supplies the table manager, file
 * reader and file name that every other path uses.
 */
using System;
using System.Collections.Generic;

public class BaseItemTable
{
    private CTableMgr m_oTableMgr;
    /// <summary>
    /// Name given to Load; the loaders first try it as it is and then with the manager's suffix
    /// inserted.
    /// </summary>
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded, plain or suffixed; CreateOctetsFile builds every output file name
    /// from it, and chunk lookups pass it to _ReadLoadByFileIndex.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set once the whole table is in memory; _RealLoad returns at once while it is true, so a full
    /// load reads the file a single time.
    /// </summary>
    private bool m_bRealLoad;

    /// <summary>
    /// True for tab-separated text input, false for binary input; decides which loader runs and
    /// whether the index file is used at all.
    /// </summary>
    private bool m_bIsTabFile;

    private OBBENOR.IFileReader m_pFileReader;

    /// <summary>
    /// Key to source line and line to key; in split mode these are filled from the index file
    /// alone, so line and count queries need no chunk reads.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Parsed configs by item ID; in split mode this fills chunk by chunk as keys are requested.
    /// </summary>
    private SortedDictionary<uint, ItemConf> m_oMapCfg = new SortedDictionary<uint, ItemConf>();

    /// <summary>
    /// Index for the split binary form: which chunk files have been read, how many entries each
    /// holds, and for each key its chunk index and source line.
    /// </summary>
    public class BaseItemTableAbstract
    {
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    };
    private BaseItemTableAbstract m_oTableAbstract;
    /// <summary>
    /// Number of binary chunk files; it is static, so it applies to every table instance. At 1 the
    /// single-file format is used, above 1 the index-plus-chunks format.
    /// </summary>
    public static uint FileCount = 1;


    /// <summary>
    /// Loads the split-mode index, trying the plain name first and then the suffixed name, and
    /// records whichever worked as the real file name.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (m_oTableAbstract != null && m_strRealFileName != null)
        {
            return true;
        }

        if (_RealLoadTableAbstract(m_strFileName))
        {
            this.m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = string.Empty;
        // Inserts "_" plus the manager's suffix before the extension, or before the second-to-last
        // extension when the last one is "bytes". With suffix "en": "Item.txt.bytes" becomes
        // "Item_en.txt.bytes", "Item.txt" becomes "Item_en.txt", and a name without a dot becomes
        // "Item_en".
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPrevPos = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPrevPos >= 0)
                {
                    nPos = nPrevPos;
                }
            }

            strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoadTableAbstract(strFileName))
        {
            this.m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fully loads the table, first under the given name and then under the suffixed name that
    /// _LoadTableAbstract also derives.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            this.m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = string.Empty;
        // Same suffix rule as in _LoadTableAbstract.
        int nPos = m_strFileName.LastIndexOf('.');
        if (nPos >= 0)
        {
            if (m_strFileName.Substring(nPos + 1) == "bytes")
            {
                int nPrevPos = m_strFileName.Substring(0, nPos).LastIndexOf('.');
                if (nPrevPos >= 0)
                {
                    nPos = nPrevPos;
                }
            }

            strFileName = m_strFileName.Substring(0, nPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nPos);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strFileName))
        {
            this.m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads every record from the named file through the text parser, the single binary file, or
    /// all chunks listed in the index. Returns true without reading when a full load is already
    /// done, and false on any read or parse failure.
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

        // The config map is emptied here, so each chunk's loaded flag is reset too; otherwise
        // _ReadLoadByFileIndex would skip chunks whose records are now gone.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }
        OBBENOR.CLogProcessor.Instance().LOG_INF("BaseItemTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            if (FileCount == 1)
            {
                COctetsStream oOs = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, oOs))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("BaseItemTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // The three maps must be read in the order CreateOctetsFile writes them: key
                    // to line, line to key, then configs.
                    oOs.UnMarshal(m_oMapKey2Line);
                    oOs.UnMarshal(m_oMapLine2Key);
                    oOs.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("BaseItemTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // The index fills the line maps; each chunk listed in it is then read in index
                // order, and one failed chunk fails the whole load.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (KeyValuePair<ushort, uint> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!_ReadLoadByFileIndex(strFileName, kvp.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kvp.Key);
                        return false;
                    }
                }
            }

            m_bRealLoad = true;
            return true;
        }

        string strContent = m_pFileReader.ReadFile(strFileName);
        if (strContent == null || strContent.Equals(string.Empty))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("BaseItemTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }

        OBBENOR.TxtTabFile oTxtTabFile = new OBBENOR.TxtTabFile(false);
        if (!oTxtTabFile.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Key of the record the previous row belonged to; a row with an empty ItemID, or with the
        // same ItemID as the row before, continues that record instead of starting a new one.
        uint dwRecordKeyOld = 0;
        for (int i = 0; i < oTxtTabFile.GetRowCount(); ++i)
        {
            string strStringKeyTemp;
            oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ItemID", String.Empty, out strStringKeyTemp);
            uint dwItemIDTemp = 0;
            oTxtTabFile.GetUInt32(i, "ItemID", 0, out dwItemIDTemp);

            // An empty ItemID in the first row means the table has no records; this counts as a
            // successful, complete load.
            if (strStringKeyTemp == String.Empty && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("BaseItemTable::Load, Column name 'ItemID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            ItemConf rConf = null;
            // A new record starts on the first row or on a non-empty key that differs from the
            // previous row's. A repeat that is not adjacent is rejected as a duplicate: for keys
            // 5, 5, 7, 5 the second row continues record 5 and the fourth row fails the load.
            if ((strStringKeyTemp != String.Empty && dwRecordKeyOld != dwItemIDTemp) || (i == 0))
            {
                if (_GetItemConf(dwItemIDTemp) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("BaseItemTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwItemIDTemp);
                    return false;
                }

                rConf = new ItemConf();
                rConf.m_dwItemID = dwItemIDTemp; 

                string strItemType;
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ItemType", "ITEMTYPE_NONE", out strItemType);
                // Enum.Parse throws on text that names no EItemType member, and that fails the
                // whole load.
                try
                {
                    rConf.m_eItemType = (EItemType)System.Enum.Parse(typeof(EItemType), strItemType);
                }
                catch (System.Exception) 
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("BaseItemTable::Load, Column name 'ItemType' is error in Row {0}!", i + 3);
                    return false;
                }

                string strHeroType;
                // Same rule for HeroType, with EHERO_TYPE_INVALIDE passed as the default.
                oTxtTabFile.GetUtf16StringWithoutEmpty(i, "HeroType", "EHERO_TYPE_INVALIDE", out strHeroType);
                try
                {
                    rConf.m_eHeroType = (EHeroType)System.Enum.Parse(typeof(EHeroType), strHeroType);
                }
                catch (System.Exception) 
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("BaseItemTable::Load, Column name 'HeroType' is error in Row {0}!", i + 3);
                    return false;
                }

				oTxtTabFile.GetUtf16String(i, "ItemName",String.Empty, out rConf.m_strItemName);
				
				oTxtTabFile.Getbyte(i, "Quality",(byte)0, out rConf.m_btQuality);
				
				oTxtTabFile.GetUInt32(i, "QualityIconID",0, out rConf.m_dwQualityIconID);
				
				oTxtTabFile.GetUInt32(i, "SellPrice",0, out rConf.m_dwSellPrice);
				
				oTxtTabFile.GetUInt16(i, "ShowWeight",0, out rConf.m_wShowWeight);
				
				oTxtTabFile.GetUInt32(i, "LossParam",0, out rConf.m_dwLossParam);
				
				oTxtTabFile.GetUInt32(i, "IconID",0, out rConf.m_dwIconID);
				
				oTxtTabFile.GetUtf16String(i, "Description",String.Empty, out rConf.m_strDescription);

                m_oMapCfg[rConf.m_dwItemID] = rConf;
                m_oMapKey2Line[rConf.m_dwItemID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = rConf.m_dwItemID;
            }
            else
            {
                // Continuation rows read no columns; they only carry the previous record's key
                // forward.
                dwItemIDTemp = dwRecordKeyOld;
            }

            rConf = _GetItemConf(dwItemIDTemp);
            dwRecordKeyOld = rConf.m_dwItemID;

        }
        m_bRealLoad = true;
        return true;
    }
    
    /// <summary>
    /// Stores the manager, reader, name and format for later use. With bRealLoad false nothing is
    /// read here, and the first query loads the table.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string  strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// Writes the loaded text table as binary: one .bytes file when FileCount is 1, otherwise
    /// numbered chunk files plus an index file. Returns false for a binary-sourced table, since
    /// only the text form is converted.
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

        if (FileCount == 1)
        {
            COctetsStream oOs = new COctetsStream();

            oOs.Marshal(m_oMapKey2Line);
            oOs.Marshal(m_oMapLine2Key);
            // Same order in which _RealLoad reads the maps back.
            oOs.Marshal(m_oMapCfg);

            System.IO.FileStream oFs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFs.Write(oOs.Data(), 0, (int)oOs.Size());
            oFs.Flush();
            oFs.Close();
        }
        else
        {
            BaseItemTableAbstract oTableAbstract = new BaseItemTableAbstract();

            // Entries per chunk is the count divided by FileCount, rounded up. For example, 10
            // items with FileCount 3 give 4 per file, so chunks 1, 2 and 3 hold 4, 4 and 2. With
            // fewer items than files, fewer chunk files are written.
            uint dwCountPerFile = 0;
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oOs = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwCurCount = 0;
            System.IO.FileStream oFs = null;
            // Entries go out in ascending key order. Each key's chunk index and source line go
            // into the index, and the chunk's count is updated on every entry, so it ends at that
            // chunk's size.
            foreach (KeyValuePair<uint, ItemConf> kvp in m_oMapCfg)
            {
                TableAbstractData rTableAbstract = new TableAbstractData();
                rTableAbstract.m_dwLine = m_oMapKey2Line[kvp.Key];
                rTableAbstract.m_dwIndex = wFileIndex;

                oOs.Marshal(kvp.Key);
                oOs.Marshal(kvp.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = rTableAbstract;

                ++dwCurCount;
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCurCount;
                if (dwCurCount == dwCountPerFile)
                {
                    // Chunk files are named by appending the index before ".bytes": "Item.txt"
                    // gives "Item.txt1.bytes", which is the name _ReadLoadByFileIndex rebuilds
                    // from "Item.txt.bytes".
                    oFs = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    oFs.Write(oOs.Data(), 0, (int)oOs.Size());
                    oFs.Flush();
                    oFs.Close();

                    oOs.Clear();
                    dwCurCount = 0;
                    ++wFileIndex;
                }
            }

            // Writes the last, shorter chunk; when the count divides evenly, the buffer is already
            // empty here.
            if (oOs.Size() > 0)
            {
                oFs = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                oFs.Write(oOs.Data(), 0, (int)oOs.Size());
                oFs.Flush();
                oFs.Close();
                oOs.Clear();
            }

            // Index layout, read back by _RealLoadTableAbstract: a compact count followed by key
            // and abstract-data pairs, then a compact count followed by chunk index and entry
            // count pairs.
            oOs.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<uint, TableAbstractData> kvp in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOs.Marshal(kvp.Key);
                oOs.Marshal(kvp.Value);
            }

            oOs.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> kvp in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOs.Marshal(kvp.Key);
                oOs.Marshal(kvp.Value);
            }

            oFs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            oFs.Write(oOs.Data(), 0, (int)oOs.Size());
            oFs.Flush();
            oFs.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns the config for a key, loading on demand. A cache hit returns at once, single-file
    /// and text tables load fully, and split tables load only the index and the one chunk that
    /// holds the key. Returns null for unknown keys or failed loads.
    /// </summary>
    public ItemConf GetItemConf(uint key)
    {
        ItemConf rConf = null;
        if (m_oMapCfg.TryGetValue(key, out rConf) && rConf != null)
        {
            return rConf;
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

            TableAbstractData rTableAbstract = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out rTableAbstract))
            {
                return null;
            }

            // The result is not checked; a failed chunk read simply leaves the key absent, so the
            // final lookup yields null.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)rTableAbstract.m_dwIndex);
        }

        rConf = null;
        m_oMapCfg.TryGetValue(key, out rConf);
        return rConf;
    }

    /// <summary>
    /// Plain lookup with no loading; _RealLoad uses it to detect duplicate keys while parsing.
    /// </summary>
    private ItemConf _GetItemConf(uint key)
    {
        ItemConf rConf = null;
        if (m_oMapCfg.TryGetValue(key, out rConf))
        {
            return rConf;
        }
        return null;
    }

    /// <summary>
    /// Forces a full load and returns the table's own dictionary, not a copy, so changes made by
    /// the caller affect every later lookup.
    /// </summary>
    public SortedDictionary<uint, ItemConf> GetAllItemConf()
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

    /// <summary>
    /// Returns 0 when the key is unknown or loading fails; text-loaded lines start at 3, so 0 is
    /// never a real line there. In split mode the index alone supplies the lines.
    /// </summary>
    public uint GetLineByKey(uint key)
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

        uint dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            return 0;
        }

        return dwLine;
    }

    /// <summary>
    /// In split mode the count comes from the index, so no chunk needs to be read.
    /// </summary>
    public uint GetCount()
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

        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// Sets key to 0 and returns false when the line has no record or loading fails.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out uint key)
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
    /// Forces a full load, then builds a new map from source line to config in ascending line
    /// order. Keys whose config cannot be found are left out.
    /// </summary>
    public SortedDictionary<uint, ItemConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad)
        {
            if (!RealLoad())
            {
                return null;
            }
        }

        SortedDictionary<uint, ItemConf> oAllTableCfgSortByLine = new SortedDictionary<uint, ItemConf>();
        foreach (KeyValuePair<uint, uint> kvp in m_oMapLine2Key)
        {
            ItemConf rConf = GetItemConf(kvp.Value);
            if (rConf != null)
            {
                oAllTableCfgSortByLine.Add(kvp.Key, rConf);
            }
        }
        return oAllTableCfgSortByLine;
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
    /// Reads one chunk into the config map and marks it loaded. Index 0 is never produced by
    /// CreateOctetsFile, and the index must already be loaded. A chunk that has already been read
    /// returns true without touching the file.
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

        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
        {
            return true;
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true; // 有文件对应到此索引, 但是无数据
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("BaseItemTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream oOs = new COctetsStream();
        // The chunk name is built by inserting the index after ".txt", so "Item.txt.bytes" becomes
        // "Item.txt2.bytes"; a path without ".txt." is left unchanged.
        string strTempFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strTempFileName, oOs))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("BaseItemTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // A chunk file stores no count of its own; the number of pairs to read comes from the
            // index. Add throws on a key already present, which is caught below and fails the
            // read.
            for (uint i = 0; i < dwCount; ++i)
            {
                uint key = 0;
                ItemConf rConf = new ItemConf();
                oOs.UnMarshal(ref key);
                oOs.UnMarshal(rConf);

                m_oMapCfg.Add(key, rConf);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BaseItemTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // The loaded flag is set only after every entry is read, so a failed chunk is tried again
        // on the next request.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Parses the index file for split binary tables, returning false without reading for
    /// single-file or text tables. The result is stored only after the whole file parses, so a
    /// failed attempt leaves the index null and can be retried; once it is stored, later calls
    /// return at once.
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

        BaseItemTableAbstract oTableAbstract = new BaseItemTableAbstract();
        OBBENOR.CLogProcessor.Instance().LOG_INF("BaseItemTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream oOs = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, oOs))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BaseItemTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwSize = 0;
            oOs.PopFrontCompactUint32(ref dwSize);
            for (uint i = 0; i < dwSize; ++i)
            {
                uint key = 0;
                TableAbstractData rTableAbstract = new TableAbstractData();
                oOs.UnMarshal(ref key);
                oOs.UnMarshal(rTableAbstract);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, rTableAbstract);
            }

            oOs.PopFrontCompactUint32(ref dwSize);
            for (uint i = 0; i < dwSize; ++i)
            {
                ushort wFileIndex = 0;
                uint dwCount = 0;
                oOs.UnMarshal(ref wFileIndex);
                oOs.UnMarshal(ref dwCount);
                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwCount);
                // Every chunk listed starts as not loaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("BaseItemTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = oTableAbstract;
        // Copies each key's line into both line maps, which lets line and count queries work
        // before any chunk is read.
        foreach (KeyValuePair<uint, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }
        return true;
    }

    public BaseItemTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    /// <summary>
    /// Always reports success.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData() { }
};
