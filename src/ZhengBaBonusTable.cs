/*
 * Loads a bonus configuration table keyed by bonus ID, either from a tab-separated text file or
 * from binary octets data, and can write the binary form from a parsed text file. Load records the
 * reader, the file name and the format, then either loads at once or leaves each getter to load on
 * demand. Every load path tries the given name first and then a name with the table manager's
 * suffix inserted. When the static FileCount is 1, binary data is a single file. Otherwise it is a
 * summary file plus part files, and a part is read only when a key in it is requested. All paths
 * read and fill the same line maps, config map and load flags.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class ZhengBaBonusTable
{
    /// <summary>
    /// Supplied by Load; only its file-name suffix is read, and only when the plain file name fails
    /// to load.
    /// </summary>
    private CTableMgr m_oTableMgr;

    /// <summary>
    /// Name given to Load; every load path tries it first.
    /// </summary>
    private string m_strFileName;

    /// <summary>
    /// Name that actually loaded: either m_strFileName or its suffixed form. CreateOctetsFile
    /// builds its output names from it, and GetZhengBaBonusConf passes it as the path for part
    /// files. It stays null until a load succeeds.
    /// </summary>
    private string m_strRealFileName;

    /// <summary>
    /// Set once _RealLoad has filled the whole table. While it is true, _RealLoad returns at once
    /// without rereading, so calling Load again on the same object does not reload data.
    /// </summary>
    private bool m_bRealLoad;

    /// <summary>
    /// Bonus ID to its line number, which is the row index plus 3. It is filled by the tab parser,
    /// by the single binary file or by the summary file.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();

    /// <summary>
    /// Inverse of m_oMapKey2Line, so GetKeyByLine and GetAllTableCfgSortByLine can walk entries in
    /// line order.
    /// </summary>
    private SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();

    /// <summary>
    /// Parsed configs by bonus ID. In split binary mode it fills one part at a time as parts are
    /// read.
    /// </summary>
    private SortedDictionary<uint, ZhengBaBonusConf> m_oMapCfg = new SortedDictionary<uint, ZhengBaBonusConf>();

    /// <summary>
    /// Static, so every instance shares it. A value of 1 means binary data is one file. A larger
    /// value makes CreateOctetsFile write that many part files plus a summary, and makes reads go
    /// through the summary.
    /// </summary>
    public static uint FileCount = 1u;

    /// <summary>
    /// True when the source is tab-separated text and false for binary octets data. Text mode
    /// always loads everything at once, whatever FileCount is.
    /// </summary>
    private bool m_bIsTabFile;

    private IFileReader m_pFileReader;

    /// <summary>
    /// Summary of the split binary form, null until _RealLoadTableAbstract reads it. It is never
    /// built in text mode or when FileCount is 1.
    /// </summary>
    private ZhengBaBonusTable.ZhengBaBonusTableAbstract m_oTableAbstract;

    /// <summary>
    /// Makes sure the summary is loaded, trying the plain name and then the suffixed name, and
    /// records whichever one worked. Example with suffix S: "bonus.txt.bytes" becomes
    /// "bonus_S.txt.bytes", because a trailing "bytes" extension moves the split point back to the
    /// previous dot. "bonus.txt" becomes "bonus_S.txt", and a name with no dot, such as "bonus",
    /// becomes "bonus_S".
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // All work is skipped only when a summary is held and a real file name has been recorded.
        if (this.m_oTableAbstract != null && this.m_strRealFileName != null)
        {
            return true;
        }

        bool result;
        if (this._RealLoadTableAbstract(this.m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            result = true;
        }
        else
        {
            string strFilePath = string.Empty;
            int nDotPos = this.m_strFileName.LastIndexOf('.');
            if (nDotPos >= 0)
            {
                // The comparison is case sensitive, so ".BYTES" is handled like any other
                // extension.
                if (this.m_strFileName.Substring(nDotPos + 1) == "bytes")
                {
                    // With only one dot, as in "bonus.bytes", nPrevDotPos is -1 and the suffix
                    // goes before ".bytes".
                    int nPrevDotPos = this.m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                    if (nPrevDotPos >= 0)
                    {
                        nDotPos = nPrevDotPos;
                    }
                }
                strFilePath = this.m_strFileName.Substring(0, nDotPos) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(nDotPos);
            }
            else
            {
                strFilePath = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (this._RealLoadTableAbstract(strFilePath))
            {
                this.m_strRealFileName = strFilePath;
                result = true;
            }
            else
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Loads the whole table using the same two-name fallback as _LoadTableAbstract, and returns
    /// false only when both attempts fail. If a full load has already finished, the first attempt
    /// succeeds at once and m_strRealFileName is set to the plain name.
    /// </summary>
    public bool RealLoad()
    {
        bool result;
        if (this._RealLoad(this.m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            result = true;
        }
        else
        {
            string strFileName = string.Empty;
            int nDotPos = this.m_strFileName.LastIndexOf('.');
            if (nDotPos >= 0)
            {
                if (this.m_strFileName.Substring(nDotPos + 1) == "bytes")
                {
                    int nPrevDotPos = this.m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                    if (nPrevDotPos >= 0)
                    {
                        nDotPos = nPrevDotPos;
                    }
                }
                strFileName = this.m_strFileName.Substring(0, nDotPos) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(nDotPos);
            }
            else
            {
                strFileName = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (this._RealLoad(strFileName))
            {
                this.m_strRealFileName = strFileName;
                result = true;
            }
            else
            {
                result = false;
            }
        }
        return result;
    }

    /// <summary>
    /// Fills the whole table from one named file: text rows, a single binary file, or, in split
    /// mode, the summary followed by every part. It returns true at once if a full load has already
    /// finished, and false for an empty name. Any failure returns false with m_bRealLoad left
    /// unset, so a later call tries again.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        bool result;
        if (this.m_bRealLoad)
        {
            result = true;
        }
        else
        {
            if (strFileName == string.Empty)
            {
                result = false;
            }
            else
            {
                // Clearing the configs removes any part loaded earlier. The flags below are
                // therefore reset, so _ReadLoadByFileIndex reads those parts again instead of
                // treating them as present.
                this.m_oMapCfg.Clear();
                if (this.m_oTableAbstract != null)
                {
                    // The keys are copied into a list first, so the dictionary is not changed
                    // while its own key collection is being enumerated.
                    foreach (ushort wLoadedIndex in new List<ushort>(this.m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
                    {
                        this.m_oTableAbstract.m_oMapFileIndex2Loaded[wLoadedIndex] = false;
                    }
                }
                CLogProcessor.Instance().LOG_INF("ZhengBaBonusTable::Load, Begin Load file '{0}'", new object[]
                {
                    strFileName
                });
                if (!this.m_bIsTabFile)
                {
                    if (ZhengBaBonusTable.FileCount == 1u)
                    {
                        COctetsStream cOctetsStream = new COctetsStream();
                        if (!this.m_pFileReader.ReadOctetsFile(strFileName, cOctetsStream))
                        {
                            CLogProcessor.Instance().LOG_INF("ZhengBaBonusTable::Load, Load file '{0}' fail", new object[]
                            {
                                strFileName
                            });
                            return false;
                        }
                        try
                        {
                            // The three maps are read in the same order CreateOctetsFile marshals
                            // them; changing the order on only one side breaks the format.
                            cOctetsStream.UnMarshal(this.m_oMapKey2Line);
                            cOctetsStream.UnMarshal(this.m_oMapLine2Key);
                            cOctetsStream.UnMarshal(this.m_oMapCfg);
                        }
                        catch (Exception)
                        {
                            CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::Load, Load file '{0}' fail, UnMarshal Error", new object[]
                            {
                                strFileName
                            });
                            return false;
                        }
                    }
                    else
                    {
                        // Split binary: the summary supplies the line maps and the count for each
                        // part, then each listed part is read in index order. The first part that
                        // fails stops the load.
                        if (!this._RealLoadTableAbstract(strFileName))
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", new object[]
                            {
                                strFileName
                            });
                            return false;
                        }
                        foreach (KeyValuePair<ushort, uint> oFileIndexPair in this.m_oTableAbstract.m_oMapFileIndex2Count)
                        {
                            if (!this._ReadLoadByFileIndex(strFileName, oFileIndexPair.Key))
                            {
                                CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", new object[]
                                {
                                    strFileName,
                                    oFileIndexPair.Key
                                });
                                return false;
                            }
                        }
                    }
                    this.m_bRealLoad = true;
                    result = true;
                }
                else
                {
                    string strContent = this.m_pFileReader.ReadFile(strFileName);
                    // Null or empty content counts as a failed read.
                    if (strContent == null || strContent.Equals(string.Empty))
                    {
                        CLogProcessor.Instance().LOG_INF("ZhengBaBonusTable::Load, Load file '{0}' fail", new object[]
                        {
                            strFileName
                        });
                        result = false;
                    }
                    else
                    {
                        TxtTabFile txtTabFile = new TxtTabFile(false);
                        if (!txtTabFile.LoadContent(strContent))
                        {
                            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", new object[]
                            {
                                strFileName
                            });
                            result = false;
                        }
                        else
                        {
                            // Bonus ID of the config the previous row belonged to; a following row
                            // with an empty BonusID cell adds its item to that config.
                            uint dwLastBonusID = 0u;
                            for (int i = 0; i < txtTabFile.GetRowCount(); i++)
                            {
                                string strBonusID;
                                txtTabFile.GetUtf16StringWithoutEmpty(i, "BonusID", string.Empty, out strBonusID);
                                uint dwBonusID = 0u;
                                txtTabFile.GetUInt32(i, "BonusID", 0u, out dwBonusID);
                                // An empty BonusID in the first row is treated as an empty table:
                                // the load is marked done and succeeds with no configs. The
                                // reported row is i + 3, the same numbering stored in the line
                                // maps.
                                if (strBonusID == string.Empty && i == 0)
                                {
                                    CLogProcessor.Instance().LOG_INF("ZhengBaBonusTable::Load, Column name 'BonusID' is empty in Row {0}!", new object[]
                                    {
                                        i + 3
                                    });
                                    this.m_bRealLoad = true;
                                    return true;
                                }
                                ZhengBaBonusConf zhengBaBonusConf = null;
                                // A row opens a new config when its BonusID cell is filled and
                                // differs from the previous row's ID, and the first row always
                                // opens one. Example: rows "5, item 100 x2", ", item 101 x1", "5,
                                // item 102 x1", "7, item 103 x1" give config 5 with items 100, 101
                                // and 102, then config 7. The repeated 5 on the next row counts as
                                // a continuation.
                                if ((strBonusID != string.Empty && dwLastBonusID != dwBonusID) || i == 0)
                                {
                                    // Uses the non-loading lookup, because the public
                                    // GetZhengBaBonusConf would start another load on a miss while
                                    // this one is running. An ID that reappears after a different
                                    // ID came between is a duplicate, and it fails the whole load.
                                    if (this._GetZhengBaBonusConf(dwBonusID) != null)
                                    {
                                        CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::Load, Error in line {0}, Key '{1}' already exists!", new object[]
                                        {
                                            i + 3,
                                            dwBonusID
                                        });
                                        return false;
                                    }
                                    zhengBaBonusConf = new ZhengBaBonusConf();
                                    zhengBaBonusConf.m_dwBonusID = dwBonusID;
                                    txtTabFile.GetUInt32(i, "MinRank", 0u, out zhengBaBonusConf.m_dwMinRank);
                                    txtTabFile.GetUInt32(i, "MaxRank", 0u, out zhengBaBonusConf.m_dwMaxRank);
                                    txtTabFile.GetInt32(i, "BonusGold", 0, out zhengBaBonusConf.m_nBonusGold);
                                    txtTabFile.GetUInt64(i, "BonusYuanbao", 0uL, out zhengBaBonusConf.m_qwBonusYuanbao);
                                    this.m_oMapCfg[zhengBaBonusConf.m_dwBonusID] = zhengBaBonusConf;
                                    this.m_oMapKey2Line[zhengBaBonusConf.m_dwBonusID] = (uint)(i + 3);
                                    this.m_oMapLine2Key[(uint)(i + 3)] = zhengBaBonusConf.m_dwBonusID;
                                }
                                else
                                {
                                    // Continuation row: any number parsed from the BonusID cell is
                                    // replaced with the open config's ID.
                                    dwBonusID = dwLastBonusID;
                                }
                                // Fetched again so that both branches end with the config this row
                                // belongs to.
                                zhengBaBonusConf = this._GetZhengBaBonusConf(dwBonusID);
                                bool bHasItem = false;
                                uint dwItemID = 0u;
                                string strItemID;
                                txtTabFile.GetUtf16StringWithoutEmpty(i, "BonusItemID", string.Empty, out strItemID);
                                // Only rows with a filled BonusItemID cell add an item, and a
                                // missing count reads as 0. If the same item ID appears twice
                                // under one config, the last count wins.
                                bHasItem = (strItemID != string.Empty);
                                if (bHasItem)
                                {
                                    txtTabFile.GetUInt32(i, "BonusItemID", 0u, out dwItemID);
                                    ushort wItemCount = 0;
                                    txtTabFile.GetUInt16(i, "BonusItemCount", 0, out wItemCount);
                                    zhengBaBonusConf.m_oBonusItem[dwItemID] = wItemCount;
                                }
                                dwLastBonusID = zhengBaBonusConf.m_dwBonusID;
                            }
                            this.m_bRealLoad = true;
                            result = true;
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Stores the manager, reader, name and format for later use. With bRealLoad false nothing is
    /// read and the result is true even if the file is missing; the first getter call then loads on
    /// demand.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        this.m_oTableMgr = oTableMgr;
        this.m_strFileName = strFileName;
        this.m_pFileReader = pFileReader;
        this.m_bIsTabFile = bIsTabFile;
        bool result;
        if (bRealLoad)
        {
            result = this.RealLoad();
        }
        else
        {
            result = true;
        }
        return result;
    }

    public bool CreateOctetsFile()
    {
        bool result;
        // Binary output is built only from a text source, and a full load is forced first.
        if (!this.m_bIsTabFile)
        {
            result = false;
        }
        else
        {
            if (!this.m_bRealLoad && !this.RealLoad())
            {
                result = false;
            }
            else
            {
                // Single-file form: the three maps are written back to back under the real name
                // plus ".bytes", so "bonus.txt" gives "bonus.txt.bytes".
                if (ZhengBaBonusTable.FileCount == 1u)
                {
                    COctetsStream cOctetsStream = new COctetsStream();
                    cOctetsStream.Marshal(this.m_oMapKey2Line);
                    cOctetsStream.Marshal(this.m_oMapLine2Key);
                    cOctetsStream.Marshal(this.m_oMapCfg);
                    // Create truncates any existing file, so no old bytes remain past the new data.
                    System.IO.FileStream fileStream = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fileStream.Write(cOctetsStream.Data(), 0, (int)cOctetsStream.Size());
                    fileStream.Flush();
                    fileStream.Close();
                }
                else
                {
                    ZhengBaBonusTable.ZhengBaBonusTableAbstract zhengBaBonusTableAbstract = new ZhengBaBonusTable.ZhengBaBonusTableAbstract();
                    uint dwPerFileCount;
                    // Entries per part is the ceiling of the config count divided by FileCount.
                    // Example: 10 configs with FileCount 3 give 10 % 3 = 1, so each part takes 10
                    // / 3 + 1 = 4, and parts 1, 2 and 3 hold 4, 4 and 2. With no configs the value
                    // is 0, no part file is written and the summary lists nothing.
                    if ((long)this.m_oMapCfg.Count % (long)ZhengBaBonusTable.FileCount == 0L)
                    {
                        dwPerFileCount = (uint)this.m_oMapCfg.Count / ZhengBaBonusTable.FileCount;
                    }
                    else
                    {
                        dwPerFileCount = (uint)this.m_oMapCfg.Count / ZhengBaBonusTable.FileCount + 1u;
                    }
                    COctetsStream cPartStream = new COctetsStream();
                    // Part indices start at 1, and _ReadLoadByFileIndex rejects index 0.
                    ushort wFileIndex = 1;
                    uint dwCountInFile = 0u;
                    System.IO.FileStream fileStream = null;
                    // A SortedDictionary enumerates in ascending key order, so each part holds a
                    // run of consecutive bonus IDs.
                    foreach (KeyValuePair<uint, ZhengBaBonusConf> oCfgPair in this.m_oMapCfg)
                    {
                        TableAbstractData tableAbstractData = new TableAbstractData();
                        // Each key's line and part index go into the summary, so a reader can find
                        // the part for a key without opening the others.
                        tableAbstractData.m_dwLine = this.m_oMapKey2Line[oCfgPair.Key];
                        tableAbstractData.m_dwIndex = (uint)wFileIndex;
                        ((IOctetsStream)cPartStream).Marshal(oCfgPair.Key);
                        cPartStream.Marshal((CData)oCfgPair.Value);
                        zhengBaBonusTableAbstract.m_oMapKey2TableAbstractData[oCfgPair.Key] = tableAbstractData;
                        dwCountInFile += 1u;
                        // Overwritten for each entry, so after the loop it holds each part's final
                        // count. That is the number of entries _ReadLoadByFileIndex reads back.
                        zhengBaBonusTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCountInFile;
                        if (dwCountInFile == dwPerFileCount)
                        {
                            // A part file is named with the real name, the index and ".bytes", for
                            // example "bonus.txt1.bytes". _ReadLoadByFileIndex rebuilds this name
                            // by turning ".txt." in "bonus.txt.bytes" into ".txt1.".
                            fileStream = new System.IO.FileStream(this.m_strRealFileName + wFileIndex + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                            fileStream.Write(cPartStream.Data(), 0, (int)cPartStream.Size());
                            fileStream.Flush();
                            fileStream.Close();
                            // Cleared so the next part starts with an empty buffer.
                            cPartStream.Clear();
                            dwCountInFile = 0u;
                            wFileIndex += 1;
                        }
                    }
                    // Writes the last, shorter part. If the configs filled the parts exactly, the
                    // buffer was already cleared and nothing is written here. Either way, the
                    // stream is empty before the summary is built into it.
                    if (cPartStream.Size() > 0u)
                    {
                        fileStream = new System.IO.FileStream(this.m_strRealFileName + wFileIndex + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        fileStream.Write(cPartStream.Data(), 0, (int)cPartStream.Size());
                        fileStream.Flush();
                        fileStream.Close();
                        cPartStream.Clear();
                    }
                    // Summary layout, read back in the same order by _RealLoadTableAbstract: a
                    // compact count, each key with its TableAbstractData, a second compact count,
                    // then each part index with its entry count.
                    cPartStream.PushBackCompactUint32((uint)zhengBaBonusTableAbstract.m_oMapKey2TableAbstractData.Count);
                    foreach (KeyValuePair<uint, TableAbstractData> oAbstractPair in zhengBaBonusTableAbstract.m_oMapKey2TableAbstractData)
                    {
                        ((IOctetsStream)cPartStream).Marshal(oAbstractPair.Key);
                        cPartStream.Marshal((CData)oAbstractPair.Value);
                    }
                    cPartStream.PushBackCompactUint32((uint)zhengBaBonusTableAbstract.m_oMapFileIndex2Count.Count);
                    foreach (KeyValuePair<ushort, uint> oCountPair in zhengBaBonusTableAbstract.m_oMapFileIndex2Count)
                    {
                        ((IOctetsStream)cPartStream).Marshal(oCountPair.Key);
                        ((IOctetsStream)cPartStream).Marshal(oCountPair.Value);
                    }
                    // The summary takes the plain real name plus ".bytes", which is the name the
                    // loaders open first.
                    fileStream = new System.IO.FileStream(this.m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fileStream.Write(cPartStream.Data(), 0, (int)cPartStream.Size());
                    fileStream.Flush();
                    fileStream.Close();
                }
                result = true;
            }
        }
        return result;
    }

    /// <summary>
    /// Returns a cached config, or loads what is needed to find it. In text mode, or with one
    /// binary file, the whole table is loaded. In split mode only the summary and the one part
    /// holding the key are loaded. Returns null for an unknown key or when loading fails.
    /// </summary>
    public ZhengBaBonusConf GetZhengBaBonusConf(uint key)
    {
        ZhengBaBonusConf oConf = null;
        ZhengBaBonusConf result;
        if (this.m_oMapCfg.TryGetValue(key, out oConf) && oConf != null)
        {
            result = oConf;
        }
        else
        {
            if (ZhengBaBonusTable.FileCount == 1u || this.m_bIsTabFile)
            {
                if (!this.m_bRealLoad && !this.RealLoad())
                {
                    return null;
                }
            }
            else
            {
                if (!this._LoadTableAbstract())
                {
                    return null;
                }
                TableAbstractData tableAbstractData = null;
                // A key missing from the summary is in no part, so no part file is opened.
                if (!this.m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tableAbstractData))
                {
                    return null;
                }
                // The lookup below decides the result: if the part could not be read, the key is
                // still absent and null is returned.
                this._ReadLoadByFileIndex(this.m_strRealFileName, (ushort)tableAbstractData.m_dwIndex);
            }
            oConf = null;
            this.m_oMapCfg.TryGetValue(key, out oConf);
            result = oConf;
        }
        return result;
    }

    /// <summary>
    /// Plain lookup with no loading. The parser uses it so that checking for a key can never start
    /// another load.
    /// </summary>
    private ZhengBaBonusConf _GetZhengBaBonusConf(uint key)
    {
        ZhengBaBonusConf result;
        ZhengBaBonusConf oConf;
        if (!this.m_oMapCfg.TryGetValue(key, out oConf))
        {
            result = null;
        }
        else
        {
            result = oConf;
        }
        return result;
    }

    /// <summary>
    /// Forces a full load, which in split mode reads every part. Returns the table's own dictionary
    /// rather than a copy, so changes a caller makes show up in later lookups.
    /// </summary>
    public SortedDictionary<uint, ZhengBaBonusConf> GetAllZhengBaBonusConf()
    {
        SortedDictionary<uint, ZhengBaBonusConf> result;
        if (!this.m_bRealLoad && !this.RealLoad())
        {
            result = null;
        }
        else
        {
            result = this.m_oMapCfg;
        }
        return result;
    }

    /// <summary>
    /// Returns 0 when the key is unknown or the load failed; lines written by the text parser start
    /// at 3. In split mode the summary alone fills the line maps, so no part is read.
    /// </summary>
    public uint GetLineByKey(uint key)
    {
        uint dwLine;
        if (ZhengBaBonusTable.FileCount == 1u || this.m_bIsTabFile)
        {
            if (!this.m_bRealLoad && !this.RealLoad())
            {
                return 0u;
            }
        }
        else if (!this._LoadTableAbstract())
        {
            return 0u;
        }
        uint result;
        if (!this.m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            result = 0u;
        }
        else
        {
            result = dwLine;
        }
        return result;
    }

    /// <summary>
    /// Counts the line map rather than the config map, so in split mode the count is known from the
    /// summary before any part is read.
    /// </summary>
    public uint GetCount()
    {
        uint result;
        if (ZhengBaBonusTable.FileCount == 1u || this.m_bIsTabFile)
        {
            if (!this.m_bRealLoad && !this.RealLoad())
            {
                result = 0u;
            }
            else
            {
                result = (uint)this.m_oMapKey2Line.Count;
            }
        }
        else if (!this._LoadTableAbstract())
        {
            result = 0u;
        }
        else
        {
            result = (uint)this.m_oMapKey2Line.Count;
        }
        return result;
    }

    /// <summary>
    /// key is 0 on every false return, so only the return value tells a missing line apart from a
    /// real key of 0.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out uint key)
    {
        key = 0u;
        bool result;
        if (ZhengBaBonusTable.FileCount == 1u || this.m_bIsTabFile)
        {
            if (!this.m_bRealLoad && !this.RealLoad())
            {
                result = false;
                return result;
            }
        }
        else if (!this._LoadTableAbstract())
        {
            result = false;
            return result;
        }
        if (!this.m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            result = false;
        }
        else
        {
            result = true;
        }
        return result;
    }

    /// <summary>
    /// Builds a new dictionary keyed by line, so enumeration follows the order the rows had in the
    /// text file. Lines whose config cannot be found are left out rather than mapped to null.
    /// </summary>
    public SortedDictionary<uint, ZhengBaBonusConf> GetAllTableCfgSortByLine()
    {
        SortedDictionary<uint, ZhengBaBonusConf> result;
        if (!this.m_bRealLoad && !this.RealLoad())
        {
            result = null;
        }
        else
        {
            SortedDictionary<uint, ZhengBaBonusConf> sortedDictionary = new SortedDictionary<uint, ZhengBaBonusConf>();
            foreach (KeyValuePair<uint, uint> oLinePair in this.m_oMapLine2Key)
            {
                ZhengBaBonusConf zhengBaBonusConf = this.GetZhengBaBonusConf(oLinePair.Value);
                if (zhengBaBonusConf != null)
                {
                    sortedDictionary.Add(oLinePair.Key, zhengBaBonusConf);
                }
            }
            result = sortedDictionary;
        }
        return result;
    }

    /// <summary>
    /// True only after a full load; reading single parts through GetZhengBaBonusConf leaves it
    /// false.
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
    /// Null until a load has succeeded.
    /// </summary>
    public string GetRealFileName()
    {
        return this.m_strRealFileName;
    }

    /// <summary>
    /// Adds the entries of one part file to the config map, and needs the summary to be loaded.
    /// Index 0 is never valid. A part already marked loaded returns true without reading. A part
    /// the summary gives no count for is marked loaded without opening any file.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        bool result;
        if (wFileIndex == 0)
        {
            result = false;
        }
        else
        {
            if (this.m_oTableAbstract == null)
            {
                result = false;
            }
            else
            {
                bool bLoaded = false;
                if (this.m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
                {
                    result = true;
                }
                else
                {
                    uint dwCount = 0u;
                    // For an index the summary does not list, dwCount stays 0, which leads to the
                    // no-read branch.
                    this.m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
                    if (dwCount == 0u)
                    {
                        this.m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
                        result = true;
                    }
                    else
                    {
                        CLogProcessor.Instance().LOG_INF("ZhengBaBonusTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", new object[]
                        {
                            strFilePath,
                            wFileIndex
                        });
                        COctetsStream cOctetsStream = new COctetsStream();
                        // Example: "bonus.txt.bytes" with index 2 gives "bonus.txt2.bytes". If the
                        // path has no ".txt.", Replace leaves it unchanged.
                        string strPartFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex + ".");
                        if (!this.m_pFileReader.ReadOctetsFile(strPartFilePath, cOctetsStream))
                        {
                            CLogProcessor.Instance().LOG_INF("ZhengBaBonusTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", new object[]
                            {
                                strFilePath,
                                wFileIndex
                            });
                            result = false;
                        }
                        else
                        {
                            try
                            {
                                // Reads exactly the count recorded in the summary, each entry a
                                // key followed by a config as CreateOctetsFile wrote it. A key
                                // already in the map makes Add throw, and the catch turns that
                                // into false.
                                for (uint i = 0u; i < dwCount; i += 1u)
                                {
                                    uint key = 0u;
                                    ZhengBaBonusConf value = new ZhengBaBonusConf();
                                    ((IOctetsStream)cOctetsStream).UnMarshal(ref key);
                                    cOctetsStream.UnMarshal((CData)value);
                                    this.m_oMapCfg.Add(key, value);
                                }
                            }
                            catch (Exception)
                            {
                                CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", new object[]
                                {
                                    strFilePath,
                                    wFileIndex
                                });
                                return false;
                            }
                            // Marked only after every entry was read, so a part that failed is
                            // tried again on the next request.
                            this.m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
                            result = true;
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Reads the summary of the split binary form. It refuses when FileCount is 1, when the source
    /// is text or when the path is empty, and returns true if a summary is already held.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        bool result;
        if (this.m_oTableAbstract != null)
        {
            result = true;
        }
        else
        {
            if (ZhengBaBonusTable.FileCount == 1u)
            {
                result = false;
            }
            else
            {
                if (this.m_bIsTabFile)
                {
                    result = false;
                }
                else
                {
                    if (strFilePath == string.Empty)
                    {
                        result = false;
                    }
                    else
                    {
                        ZhengBaBonusTable.ZhengBaBonusTableAbstract zhengBaBonusTableAbstract = new ZhengBaBonusTable.ZhengBaBonusTableAbstract();
                        CLogProcessor.Instance().LOG_INF("ZhengBaBonusTable::_LoadTableAbstract(), Begin Load file '{0}'", new object[]
                        {
                            strFilePath
                        });
                        COctetsStream cOctetsStream = new COctetsStream();
                        if (!this.m_pFileReader.ReadOctetsFile(strFilePath, cOctetsStream))
                        {
                            CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::_LoadTableAbstract1, Load file '{0}' fail", new object[]
                            {
                                strFilePath
                            });
                            result = false;
                        }
                        else
                        {
                            try
                            {
                                uint dwCount = 0u;
                                cOctetsStream.PopFrontCompactUint32(ref dwCount);
                                for (uint i = 0u; i < dwCount; i += 1u)
                                {
                                    uint key = 0u;
                                    TableAbstractData value = new TableAbstractData();
                                    ((IOctetsStream)cOctetsStream).UnMarshal(ref key);
                                    cOctetsStream.UnMarshal((CData)value);
                                    zhengBaBonusTableAbstract.m_oMapKey2TableAbstractData.Add(key, value);
                                }
                                cOctetsStream.PopFrontCompactUint32(ref dwCount);
                                for (uint j = 0u; j < dwCount; j += 1u)
                                {
                                    ushort wFileIndex = 0;
                                    uint dwFileCount = 0u;
                                    ((IOctetsStream)cOctetsStream).UnMarshal(ref wFileIndex);
                                    ((IOctetsStream)cOctetsStream).UnMarshal(ref dwFileCount);
                                    zhengBaBonusTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileCount);
                                    // Every listed part starts out as not loaded.
                                    zhengBaBonusTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
                                }
                            }
                            catch (Exception)
                            {
                                CLogProcessor.Instance().LOG_CRI("ZhengBaBonusTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", new object[]
                                {
                                    strFilePath
                                });
                                return false;
                            }
                            // The summary is kept only after it has parsed fully; on failure
                            // m_oTableAbstract stays null, so the next call tries again.
                            this.m_oTableAbstract = zhengBaBonusTableAbstract;
                            // Copying the lines from the summary lets GetLineByKey, GetKeyByLine
                            // and GetCount answer without loading any part.
                            foreach (KeyValuePair<uint, TableAbstractData> oAbstractPair in this.m_oTableAbstract.m_oMapKey2TableAbstractData)
                            {
                                this.m_oMapKey2Line[oAbstractPair.Key] = oAbstractPair.Value.m_dwLine;
                                this.m_oMapLine2Key[oAbstractPair.Value.m_dwLine] = oAbstractPair.Key;
                            }
                            result = true;
                        }
                    }
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Null until the summary has been loaded.
    /// </summary>
    public ZhengBaBonusTable.ZhengBaBonusTableAbstract TableAbstract
    {
        get
        {
            return this.m_oTableAbstract;
        }
    }

    /// <summary>
    /// Always reports success; no validation is done.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    /// <summary>
    /// Index of the split binary form: which part each key lives in, how many entries each part
    /// holds, and which parts are already in memory.
    /// </summary>
    public class ZhengBaBonusTableAbstract
    {
        /// <summary>
        /// Per part index, whether its entries are in m_oMapCfg. _RealLoad resets every flag to
        /// false when it clears the configs.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();

        /// <summary>
        /// Per part index, how many entries that part file holds. _ReadLoadByFileIndex reads
        /// exactly this many, and treats a count of 0 as nothing to read.
        /// </summary>
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();

        /// <summary>
        /// Per bonus ID, its line number and the part index it was written to.
        /// </summary>
        public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
    }
}
