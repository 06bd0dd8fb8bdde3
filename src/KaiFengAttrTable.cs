/*
 * Loads a table of integer attribute records keyed by ID, either from a tab-separated text file or
 * from binary octet streams, and can write the binary form back out. Load stores the manager,
 * reader and file name. RealLoad, called directly or lazily by the getters, first tries that name
 * and then a variant with the manager's suffix inserted before the extension. It remembers
 * whichever name worked as the real file name. When FileCount is 1 or the source is a tab file,
 * all records are read at once into the record, key-to-line and line-to-key maps. Otherwise an
 * index file is read first, and each part file is read only when one of its keys is requested.
 */
using OBBENOR;
using System;
using System.IO;
using System.Collections.Generic;

public class KaiFengAttrTable
{
    /// <summary>
    /// Number of binary part files the records are split into. At 1 a single file holds all three
    /// maps; above 1 an index file plus numbered part files are used. It is static, so every
    /// instance shares it.
    /// </summary>
    public static uint FileCount = 1;
    /// <summary>
    /// Index held in the binary index file: which part file holds each key, how many records each
    /// part holds, and which parts have already been read into the record map.
    /// </summary>
    public class KaiFengAttrTableAbstract
    {
        /// <summary>
        /// Per part index, whether that part's records have been added to m_oMapCfg. _RealLoad
        /// clears it before a full reload.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        /// <summary>
        /// Per part index, the record count to unmarshal from that part. A count of 0 marks the
        /// part loaded without reading it.
        /// </summary>
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        /// <summary>
        /// Per key, its source line and the 1-based part index that holds its record.
        /// </summary>
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }
    private CTableMgr m_oTableMgr;

    private string m_strFileName;

    /// <summary>
    /// Name that actually loaded: either m_strFileName or its suffixed variant. It stays null until
    /// a load succeeds, and CreateOctetsFile derives its output names from it.
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// Set once a full load succeeds, including an empty tab table. After that _RealLoad returns
    /// true without reading anything.
    /// </summary>
    private bool m_bRealLoad = false;

    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;

    private KaiFengAttrTableAbstract m_oTableAbstract = null;

    /// <summary>
    /// Returns at once if the index and a real name are already known. Otherwise it tries the plain
    /// name and then the suffixed name, as RealLoad does. _RealLoadTableAbstract refuses when
    /// FileCount is 1 or the source is a tab file, so this only succeeds in split binary mode.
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

        string strFileName = string.Empty;
        // Example with suffix S: "Attr.txt.bytes" ends in "bytes", so the earlier dot before "txt"
        // is used, giving "Attr_S.txt.bytes". "Attr.txt" gives "Attr_S.txt", and "Attr" with no
        // dot gives "Attr_S".
        int nDotIndex = m_strFileName.LastIndexOf('.');
        if (nDotIndex >= 0)
        {
            if (m_strFileName.Substring(nDotIndex + 1) == "bytes")
            {
                int nTxtDotIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
                if (nTxtDotIndex >= 0)
                {
                    nDotIndex = nTxtDotIndex;
                }
            }
            strFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix +
                                m_strFileName.Substring(nDotIndex);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Uses the same plain-then-suffixed fallback as _LoadTableAbstract but runs the full load. The
    /// name that succeeds is stored as m_strRealFileName.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFileName = string.Empty;
        int nDotIndex = m_strFileName.LastIndexOf('.');
        if (nDotIndex >= 0)
        {
            if (m_strFileName.Substring(nDotIndex + 1) == "bytes")
            {
                int nTxtDotIndex = m_strFileName.Substring(0, nDotIndex).LastIndexOf('.');
                if (nTxtDotIndex >= 0)
                {
                    nDotIndex = nTxtDotIndex;
                }
            }
            strFileName = m_strFileName.Substring(0, nDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix +
                                m_strFileName.Substring(nDotIndex);
        }
        else
        {
            strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFileName))
        {
            m_strRealFileName = strFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Takes one of three paths: a single binary file holding all three maps, split binary holding
    /// the index plus every part, or a tab text file parsed row by row. An empty name fails before
    /// any state is touched.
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

        // m_oMapCfg is cleared and every part is marked unloaded. Entries in the key and line maps
        // left from an earlier index load stay in place.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        CLogProcessor.Instance().LOG_INF("KaiFengAttrTable::Load, Begin Load file '{0}'", strFileName);
        if (!m_bIsTabFile)
        {
            if (KaiFengAttrTable.FileCount == 1)
            {
                // The three maps must be unmarshalled in the order CreateOctetsFile marshals them:
                // key to line, then line to key, then the records.
                COctetsStream octetsStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, octetsStream))
                {
                    CLogProcessor.Instance().LOG_INF("KaiFengAttrTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    octetsStream.UnMarshal(m_oMapKey2Line);
                    octetsStream.UnMarshal(m_oMapLine2Key);
                    octetsStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Reads the index, then every part it lists. Parts with a count of 0 are only
                // marked as loaded.
                if (true != _RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                foreach (var FileIndex2Count in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (true != _ReadLoadByFileIndex(strFileName, FileIndex2Count.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, FileIndex2Count.Key);
                        return false;
                    }
                }
            }
        }
        else
        {
            // A null or empty file content counts as a failed load and leaves m_bRealLoad unset.
            string strContent = m_pFileReader.ReadFile(strFileName);
            if (strContent == null || strContent.Equals(string.Empty))
            {
                CLogProcessor.Instance().LOG_INF("KaiFengAttrTable::Load, Load file '{0}' fail", strFileName);
                return false;
            }

            TxtTabFile txtFile = new TxtTabFile(false);
            if (!txtFile.LoadContent(strContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // ID of the record the previous row belonged to. Rows with an empty ID, or with the
            // same ID again, are continuation rows of that record rather than new records.
            uint dwCurID = 0;
            for (int i = 0; i < txtFile.GetRowCount(); ++i)
            {
                string strID;
                // strID only tells whether the ID cell is empty. The numeric ID is read separately
                // and defaults to 0.
                txtFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strID);
                uint dwID = 0;
                txtFile.GetUInt32(i, "ID", 0, out dwID);

                // An empty ID in the first data row makes the whole table count as empty. It is
                // marked loaded and returns true with no records.
                if (strID == string.Empty && i == 0)
                {
                    CLogProcessor.Instance().LOG_INF("KaiFengAttrTable::Load, Column name 'ID' is empty in Row {0}!", (i + 3));
                    m_bRealLoad = true;
                    return true;
                }

                KaiFengAttrCfg pCfg = null;
                // New record when the ID is non-empty and differs from the previous one, or on the
                // first row. Example with IDs 5, empty, 5, 7: row 0 creates 5, rows 1 and 2
                // continue 5 and their columns are ignored, and row 3 creates 7. With 5, 7, 5 the
                // third row fails as a duplicate key.
                if ((strID != string.Empty && dwCurID != dwID) || i == 0)
                {
                        pCfg = _GetKaiFengAttrCfg(dwID);
                        if (pCfg != null)
                        {
                                CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::Load, Error in line {0}, Key '{1}' already exists!", (i + 3), dwID);
                                return false;
                        }
                    pCfg = new KaiFengAttrCfg();
                    pCfg.m_dwID = dwID;
                        txtFile.GetInt32(i,"HP",0,out pCfg.m_nHP);
                        txtFile.GetInt32(i,"PhysicsAttack",0,out pCfg.m_nPhysicsAttack);
                        txtFile.GetInt32(i,"MagicalAttack",0,out pCfg.m_nMagicalAttack);
                        txtFile.GetInt32(i,"PhysicsDefence",0,out pCfg.m_nPhysicsDefence);
                        txtFile.GetInt32(i,"MagicalDefence",0,out pCfg.m_nMagicalDefence);
                        txtFile.GetInt32(i,"MortalRate",0,out pCfg.m_nMortalRate);
                        txtFile.GetInt32(i,"MortalResistRate",0,out pCfg.m_nMortalResistRate);
                        txtFile.GetInt32(i,"MortalAmplify",0,out pCfg.m_nMortalAmplify);
                        txtFile.GetInt32(i,"MortalReduction",0,out pCfg.m_nMortalReduction);
                        txtFile.GetInt32(i,"DashRate",0,out pCfg.m_nDashRate);
                        txtFile.GetInt32(i,"DashReduction",0,out pCfg.m_nDashReduction);
                        txtFile.GetInt32(i,"DamageResist",0,out pCfg.m_nDamageResist);
                        txtFile.GetInt32(i,"DamageStrike",0,out pCfg.m_nDamageStrike);

                    m_oMapCfg[pCfg.m_dwID] = pCfg;
                    m_oMapKey2Line[pCfg.m_dwID] = (uint)(i + 3);
                    m_oMapLine2Key[(uint)(i + 3)] = pCfg.m_dwID;
                }
                else
                {
                    dwID = dwCurID;
                }
                // For continuation rows dwID was reset to dwCurID, so this lookup finds the
                // existing record and dwCurID stays unchanged.
                pCfg = _GetKaiFengAttrCfg(dwID);
                dwCurID = pCfg.m_dwID;
            }
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// With bRealLoad false nothing is read here, and the first getter call triggers the load.
    /// bIsTabFile defaults to true.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad,bool bIsTabFile = true) 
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
    /// Converts a loaded tab table into the binary form and refuses if the source is already
    /// binary. Output names derive from m_strRealFileName; for example "Attr.txt" becomes
    /// "Attr.txt.bytes".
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
        
        if (KaiFengAttrTable.FileCount == 1)
        {
            COctetsStream octetsStream = new COctetsStream();
            octetsStream.Marshal(m_oMapKey2Line);
            octetsStream.Marshal(m_oMapLine2Key);
            octetsStream.Marshal(m_oMapCfg);

            // FileMode.Create truncates an existing file, so no old bytes remain past the written
            // length.
            FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(octetsStream.Data(), 0, (int)octetsStream.Size());
            fs.Flush();
            fs.Close();
        }
        else
        {
            // Records per part is the ceiling of count / FileCount. For example, 10 records with
            // FileCount 3: 10 % 3 = 1, so 3 + 1 = 4, and the parts hold 4, 4 and 2. An empty table
            // gives 0, and no part file is written.
            KaiFengAttrTableAbstract oTableAbstrac = new KaiFengAttrTableAbstract();
            uint dwFileMaxCount = 0;
            if (m_oMapCfg.Count % KaiFengAttrTable.FileCount == 0)
            {
                dwFileMaxCount = (uint)m_oMapCfg.Count / KaiFengAttrTable.FileCount;
            }
            else
            {
                dwFileMaxCount = (uint)m_oMapCfg.Count / KaiFengAttrTable.FileCount + 1;
            }

            COctetsStream octetsStream = new COctetsStream();
            // Part indices start at 1 because _ReadLoadByFileIndex rejects index 0. Part files are
            // named like "Attr.txt1.bytes", which the reader reaches by replacing ".txt." in
            // "Attr.txt.bytes".
            ushort wFileIndex = 1;
            uint dwRecord = 0;

            FileStream fs = null;
            foreach (var Key2Cfg in m_oMapCfg)
            {
                TableAbstractData tableAbstractData = new TableAbstractData();
                tableAbstractData.m_dwLine = m_oMapKey2Line[Key2Cfg.Key];
                tableAbstractData.m_dwIndex = wFileIndex;

                octetsStream.Marshal(Key2Cfg.Key);
                octetsStream.Marshal(Key2Cfg.Value);

                oTableAbstrac.m_oMapKey2TableAbstractData[Key2Cfg.Key] = tableAbstractData;
                ++dwRecord;
                // The current part's count is updated after every record, so the last, partly
                // filled part also gets its correct count.
                oTableAbstrac.m_oMapFileIndex2Count[wFileIndex] = dwRecord;
                if (dwRecord == dwFileMaxCount)
                {
                    fs = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fs.Write(octetsStream.Data(), 0, (int)octetsStream.Size());
                    fs.Flush();
                    fs.Close();

                    octetsStream.Clear();
                    dwRecord = 0;
                    wFileIndex++;
                }
            }
            // Writes the records left after the last full part. When the count divides evenly the
            // stream is already empty and no extra file is made.
            if (octetsStream.Size() > 0)
            {
                fs = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fs.Write(octetsStream.Data(), 0, (int)octetsStream.Size());
                fs.Flush();
                fs.Close();

                octetsStream.Clear();
            }

            // Index layout: a compact count followed by key/abstract pairs, then a compact count
            // followed by part-index/record-count pairs. _RealLoadTableAbstract reads it back in
            // exactly this order.
            octetsStream.PushBackCompactUint32((uint)oTableAbstrac.m_oMapKey2TableAbstractData.Count);
            foreach (var Key2Abstract in oTableAbstrac.m_oMapKey2TableAbstractData)
            {
                octetsStream.Marshal(Key2Abstract.Key);
                octetsStream.Marshal(Key2Abstract.Value);
            }

            octetsStream.PushBackCompactUint32((uint)oTableAbstrac.m_oMapFileIndex2Count.Count);
            foreach (var FileIndex2Abstract in oTableAbstrac.m_oMapFileIndex2Count)
            {
                octetsStream.Marshal(FileIndex2Abstract.Key);
                octetsStream.Marshal(FileIndex2Abstract.Value);
            }

            fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fs.Write(octetsStream.Data(), 0, (int)octetsStream.Size());
            fs.Flush();
            fs.Close();
        }

        return true;
    }

    /// <summary>
    /// A cached record is returned directly. Otherwise single-file or tab mode runs the full load,
    /// while split mode loads only the index and the one part holding the key. A key absent from
    /// the index gives null. The part-load result is not checked; the final map lookup decides what
    /// is returned.
    /// </summary>
    public KaiFengAttrCfg GetKaiFengAttrCfg(uint key)
    {
        KaiFengAttrCfg pCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pCfg) && pCfg != null)
        {
            return pCfg;
        }
        if(KaiFengAttrTable.FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
        }
        else
        {
            if (true != _LoadTableAbstract())
            {
                return null;
            }

            TableAbstractData tableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tableAbstractData))
            {
                return null;
            }

            _ReadLoadByFileIndex(m_strRealFileName, (ushort)tableAbstractData.m_dwIndex);
        }
        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }
    private KaiFengAttrCfg _GetKaiFengAttrCfg(uint key)
    {
        KaiFengAttrCfg pCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }

    /// <summary>
    /// Returns the table's own map, so callers that change it change the table. In split mode
    /// RealLoad reads every part.
    /// </summary>
    public SortedDictionary<uint, KaiFengAttrCfg> GetAllKaiFengAttrCfg()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }

    /// <summary>
    /// Returns 0 both for a missing key and for a failed load. In split mode the index alone fills
    /// the line maps, so no part file is read.
    /// </summary>
    public uint GetLineByKey(uint key)
    {
        if (KaiFengAttrTable.FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
        }
        else
        {
            if (true != _LoadTableAbstract())
            {
                return 0;
            }
        }

        uint line = 0;
        if (!m_oMapKey2Line.TryGetValue(key,out line))
        {
            return 0;
        }
        return line;
    }

    /// <summary>
    /// Counts the key-to-line map. In split mode that map is filled from the index, so the count is
    /// known before any record is read.
    /// </summary>
    public uint GetCount()
    {
        if (KaiFengAttrTable.FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
        }
        else
        {
            if (true != _LoadTableAbstract())
            {
                return 0;
            }
        }

        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// key is 0 whenever false is returned.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0;
        if (KaiFengAttrTable.FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return false;
            }
        }
        else
        {
            if (true != _LoadTableAbstract())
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
    /// Builds a new map from line number to record, iterated in ascending line order. Keys whose
    /// record cannot be fetched are left out.
    /// </summary>
    public SortedDictionary<uint, KaiFengAttrCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        SortedDictionary<uint, KaiFengAttrCfg> aAllKaiFengAttrCfgSortByLine = new SortedDictionary<uint, KaiFengAttrCfg>();

        foreach (var Line2Key in m_oMapLine2Key)
        {
            KaiFengAttrCfg pCfg = GetKaiFengAttrCfg(Line2Key.Value);
            if (pCfg != null)
            {
                aAllKaiFengAttrCfgSortByLine.Add(Line2Key.Key, pCfg);
            }
        }
        return aAllKaiFengAttrCfgSortByLine;
    }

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
    /// Reads one part file into m_oMapCfg and marks it loaded. Index 0, a missing index, or a part
    /// already marked loaded return without reading. The path is built by replacing ".txt." with
    /// ".txt" plus the index plus "."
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
        // A part that is absent from the count map or has a count of 0 is marked loaded without
        // touching the file.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        CLogProcessor.Instance().LOG_INF("KaiFengAttrTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        COctetsStream octetsStream = new COctetsStream();
        string filepath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(filepath, octetsStream))
        {
            CLogProcessor.Instance().LOG_INF("KaiFengAttrTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint i = 0; i < dwCount; ++i)
            {
                uint key = 0;
                KaiFengAttrCfg cfg = new KaiFengAttrCfg();
                octetsStream.UnMarshal(ref key);
                octetsStream.UnMarshal(cfg);
                // Add throws on a key already in the map. The catch below turns that into a failed
                // part load, leaving the part unmarked.
                m_oMapCfg.Add(key, cfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }
    /// <summary>
    /// Reads the index once per instance. It returns false when FileCount is 1 or the source is a
    /// tab file, so only split binary mode uses an index.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }
        if (KaiFengAttrTable.FileCount == 1)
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

        KaiFengAttrTableAbstract oTableAbstract = new KaiFengAttrTableAbstract();
        CLogProcessor.Instance().LOG_INF("KaiFengAttrTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream octetsStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, octetsStream))
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint dwCount = 0;
            // Reads the two counted sections in the order CreateOctetsFile writes them.
            octetsStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                uint key = 0;
                TableAbstractData abstractData = new TableAbstractData();
                octetsStream.UnMarshal(ref key);
                octetsStream.UnMarshal(abstractData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, abstractData);
            }

            octetsStream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort wFileIndex = 0;
                uint dwRecord = 0;
                octetsStream.UnMarshal(ref wFileIndex);
                octetsStream.UnMarshal(ref dwRecord);
                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwRecord);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }

        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("KaiFengAttrTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after the whole index parses, so a failed parse leaves m_oTableAbstract
        // null and a later call tries again.
        m_oTableAbstract = oTableAbstract;

        // Fills both line maps from the index, so line lookups and GetCount work before any part
        // file is read.
        foreach (var key2Abstract in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[key2Abstract.Key] = key2Abstract.Value.m_dwLine;
            m_oMapLine2Key[key2Abstract.Value.m_dwLine] = key2Abstract.Key;
        }
        return true;
    }

    /// <summary>
    /// Null until an index has been read; in single-file or tab mode it stays null.
    /// </summary>
    public KaiFengAttrTableAbstract TableAbstract
    {
        get
        {
            return m_oTableAbstract;
        }
    }

    /// <summary>
    /// Performs no validation and returns true.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }

    /// <summary>
    /// Key to source line, and its inverse below. In tab mode lines start at 3; otherwise they are
    /// whatever the binary data holds.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
    /// <summary>
    /// Key to record. In split mode it fills part by part as records are requested.
    /// </summary>
    private SortedDictionary<uint, KaiFengAttrCfg> m_oMapCfg = new SortedDictionary<uint, KaiFengAttrCfg>();
}
