/*
 * Holds drop configurations keyed by a 16-bit DropID. It loads them from one of three sources: a
 * tab-separated text table, a single binary file of serialized maps, or a binary table split into
 * chunk files plus a summary file. Load only records the reader, name and format; unless an
 * immediate load is requested, the first lookup triggers loading. In the split form a lookup reads
 * only the summary and the one chunk holding the requested key. Every load path tries the given
 * name first and then a name carrying the table manager's suffix, and keeps the one that worked.
 * CreateOctetsFile turns a loaded text table into the binary single or split form that the other
 * paths read back.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

using OBBENOR;

/// <summary>
/// Lookups can fill the maps lazily, so even getters may read files and change the object's state.
/// </summary>
public class DropTable
{
    public DropTable()
    {
    }

    /// <summary>
    /// Supplies the suffix used to build the second file name tried by every load path.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// The name that actually loaded, either the given one or the suffixed one; it stays null until
    /// a load or summary read succeeds. CreateOctetsFile and on-demand chunk reads build their
    /// paths from it.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only when a whole table is in memory; reading chunks on demand leaves it false.
    /// </summary>
    private bool m_bRealLoad = false;
    /// <summary>
    /// True for tab-separated text input; when false, the binary layout read depends on FileCount.
    /// </summary>
    private bool m_bIsTabFile;
    private OBBENOR.IFileReader m_pFileReader;

    /// <summary>
    /// Static, so it is shared by every instance: 1 selects the single binary file, and larger
    /// values select the split form, with that many chunks when writing.
    /// </summary>
    public static uint FileCount = 1; //分级文件个数
    /// <summary>
    /// Reads the split-table summary, trying the plain name and then the suffixed one built as in
    /// RealLoad, and records the name that worked.
    /// </summary>
    private bool _LoadTableAbstract()  //加载文件摘要信息
    {
        // Skips all work once a summary is held and a name has been recorded.
        if (m_oTableAbstract != null && !string.IsNullOrEmpty(m_strRealFileName)) return true;
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = string.Empty;
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nDotPos1 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos1 >= 0)
                {
                    nDotPos = nDotPos1;
                }
            }
            strFilePath = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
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
    /// Loads the whole table, trying the given name first and then the suffixed name; the first
    /// success becomes the real file name.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }

        string strFilePath = string.Empty;
        // Worked example with suffix "en": in "drop.txt.bytes" the last dot precedes "bytes", so
        // the dot before "txt" is used instead, giving "drop_en.txt.bytes". "drop.txt" gives
        // "drop_en.txt", and a name with no dot, "drop", gives "drop_en".
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nDotPos1 = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nDotPos1 >= 0)
                {
                    nDotPos = nDotPos1;
                }
            }
            strFilePath = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }

        if (_RealLoad(strFilePath))
        {
            m_strRealFileName = strFilePath;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Loads everything from one path, in the format chosen by m_bIsTabFile and FileCount. Once a
    /// load has succeeded it returns true at once, so a second call never rereads.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        if (m_bRealLoad) return true;
        if (strFileName == string.Empty) return false;

        // This clears entries left by earlier on-demand chunk loads, and their loaded flags,
        // before a full load. The key/line maps are not cleared.
        m_oMapCfg.Clear();
        if (m_oTableAbstract != null) m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

        OBBENOR.CLogProcessor.Instance().LOG_INF("DropTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // Single binary file: the three maps are stored whole, and are read here in the same
            // order CreateOctetsFile marshals them.
            if (FileCount == 1)
            {
                COctetsStream kStream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, kStream))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_INF("DropTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    kStream.UnMarshal(m_oMapKey2Line);
                    kStream.UnMarshal(m_oMapLine2Key);
                    kStream.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("DropTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // Reading the summary also fills the key/line maps, so only the chunks remain to
                // be read.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                // A full load of a split table reads every chunk listed in the summary. The loaded
                // flags were cleared above, so chunks read earlier on demand are read again.
                foreach (KeyValuePair<ushort, uint> kKeyValue in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    // Chunk reading uses Add, and the clear above keeps it from meeting keys that
                    // are already present.
                    if (!_ReadLoadByFileIndex(strFileName, kKeyValue.Key))
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kKeyValue.Key);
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
            OBBENOR.CLogProcessor.Instance().LOG_INF("DropTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        TxtTabFile kTxtTabFile = new TxtTabFile(false);
        if (!kTxtTabFile.LoadContent(strContent))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        ushort wDropIDLast = 0;

        // A row with a DropID starts a new entry, and later rows with an empty or equal DropID add
        // items to it. Example: DropID cells 5, empty, empty, 7 put rows 0 to 2 under entry 5 and
        // start entry 7 at row 3.
        for (int i = 0; i < kTxtTabFile.GetRowCount(); ++i)
        {
            string strDropIDField;
            kTxtTabFile.GetUtf16StringWithoutEmpty(i, "DropID", string.Empty, out strDropIDField);
            ushort wDropID = 0;
            kTxtTabFile.GetUInt16(i, "DropID", 0, out wDropID);
            // An empty DropID in the first row means a table with no entries, which still counts
            // as loaded. An empty DropID in a later row marks a continuation row.
            if (strDropIDField == string.Empty && i == 0)
            {
                OBBENOR.CLogProcessor.Instance().LOG_INF("DropTable::Load, Column name 'DropID' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            DropConf kDropConf = null;
            // A new entry starts when the cell holds a DropID different from the previous row's,
            // and always on the first row.
            if ((strDropIDField != string.Empty && wDropIDLast != wDropID) || (i == 0))
            {
                // A DropID that reappears after another group has started fails the whole load.
                if (_GetDropConf(wDropID) != null)
                {
                    OBBENOR.CLogProcessor.Instance().LOG_CRI("DropTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, wDropID);
                    return false;
                }
                kDropConf = new DropConf();
                kDropConf.m_wDropID = wDropID;
                // Entry-level columns are read from the group's first row only; the same columns
                // in continuation rows are ignored.
                kTxtTabFile.GetInt32(i, "Gold", 0, out kDropConf.m_nGold);
                kTxtTabFile.GetUInt16(i, "GoldOffset", 0, out kDropConf.m_wGoldOffset);
                kTxtTabFile.GetUInt16(i, "YuanBao", 0, out kDropConf.m_wYuanBao);
                kTxtTabFile.GetUInt16(i, "YuanBaoOffset", 0, out kDropConf.m_wYuanBaoOffset);
                kTxtTabFile.GetUInt32(i, "Tili", 0, out kDropConf.m_dwTili);
                kTxtTabFile.Getbyte(i, "LoopLowerLimit", 0, out kDropConf.m_btLoopLowerLimit);
                kTxtTabFile.Getbyte(i, "LoopUpperLimit", 0, out kDropConf.m_btLoopUpperLimit);
                kTxtTabFile.GetDouble(i, "LossParam", 0, out kDropConf.m_dLossParam);
                kTxtTabFile.GetUInt32(i, "GuildContribution", 0, out kDropConf.m_dwGuildContribution);

                m_oMapCfg[kDropConf.m_wDropID] = kDropConf;
                m_oMapKey2Line[kDropConf.m_wDropID] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = kDropConf.m_wDropID;
            }
            else
            {
                // Continuation row: it is attached to the previous row's entry.
                wDropID = wDropIDLast;
            }

            kDropConf = _GetDropConf(wDropID);

            bool bNoEmpty = false;
            DropItemConf kDropItemConf = new DropItemConf();

            string strItemIDField;
            // A row adds one item only when its ItemID cell is non-empty, so a group's first row
            // may carry entry data alone.
            kTxtTabFile.GetUtf16StringWithoutEmpty(i, "ItemID", string.Empty, out strItemIDField);
            bNoEmpty = strItemIDField != string.Empty;
            if (bNoEmpty)
            {
                kTxtTabFile.GetUInt32(i, "ItemID", 0, out kDropItemConf.m_dwItemID);
                kTxtTabFile.GetUInt16(i, "ItemNumRand1", 0, out kDropItemConf.m_wItemNumRand1);
                kTxtTabFile.GetUInt16(i, "ItemNumRand2", 0, out kDropItemConf.m_wItemNumRand2);
                kTxtTabFile.GetUInt16(i, "ItemProb1", 0, out kDropItemConf.m_wItemProb1);
                kTxtTabFile.GetUInt16(i, "ItemProb2", 0, out kDropItemConf.m_wItemProb2);
                kTxtTabFile.Getbyte(i, "NType", 0, out kDropItemConf.m_btNType);
                kTxtTabFile.GetUInt16(i, "FakeK", 0, out kDropItemConf.m_wFakeK);
                kTxtTabFile.GetUInt16(i, "FakeRand1", 0, out kDropItemConf.m_wFakeRand1);
                kTxtTabFile.GetUInt16(i, "FakeRand2", 0, out kDropItemConf.m_wFakeRand2);
                kDropConf.m_oVecDropsItem.Add(kDropItemConf);
            }

            wDropIDLast = kDropConf.m_wDropID;
        }

        m_bRealLoad = true;
        return true;
    }

    /// <summary>
    /// Stores the manager, reader, name and format. With bRealLoad false nothing is read until a
    /// lookup needs data; an immediate load's result is returned.
    /// </summary>
    public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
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
    /// Writes the binary form of a text table next to the real file name. It returns false for
    /// binary-backed tables or when loading fails.
    /// </summary>
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile) return false;
        if (!m_bRealLoad && !RealLoad()) return false;

        if (FileCount == 1)
        {
            COctetsStream kStream = new COctetsStream();
            kStream.Marshal(m_oMapKey2Line);
            kStream.Marshal(m_oMapLine2Key);
            kStream.Marshal(m_oMapCfg);

            // Create truncates any existing file, so no old bytes remain past the new data.
            FileStream fout = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            fout.Write(kStream.Data(), 0, (int)kStream.Size());
            fout.Flush();
            fout.Close();
        }
        else
        {
            // Split form: entries go to chunks in ascending key order, each chunk holding at most
            // dwPerFileCount entries. A summary file then lists every key's line and chunk, and
            // each chunk's entry count.
            DropTableAbstract kDropTableAbstract = new DropTableAbstract();
            uint dwPerFileCount = 0;
            // Rounds up. Example: 10 entries with FileCount 3 give 10/3+1 = 4 per chunk, so chunks
            // 1, 2 and 3 hold 4, 4 and 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwPerFileCount = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwPerFileCount = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream kStream = new COctetsStream();
            ushort wFileIndex = 1;
            uint dwCount = 0;
            FileStream fout = null;
            foreach (KeyValuePair<ushort, DropConf> kKeyValue in m_oMapCfg)
            {
                TableAbstractData kTableAbstractData = new TableAbstractData();
                kTableAbstractData.m_dwLine = m_oMapKey2Line[kKeyValue.Key];
                kTableAbstractData.m_dwIndex = wFileIndex;
                // Chunk data is bare key/value pairs with no count prefix; _ReadLoadByFileIndex
                // takes the count from the summary.
                kStream.Marshal(kKeyValue.Key); //Key
                kStream.Marshal(kKeyValue.Value); //Value  

                kDropTableAbstract.m_oMapKey2TableAbstractData[kKeyValue.Key] = kTableAbstractData;
                ++dwCount;

                // Rewritten on each pass, so it ends as the number of entries in that chunk.
                kDropTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;

                if (dwCount == dwPerFileCount)
                {
                    // Chunk files are named real name + index + ".bytes", e.g. "drop.txt1.bytes"
                    // for "drop.txt", which matches the ".txt." rewrite in _ReadLoadByFileIndex.
                    fout = new FileStream(m_strRealFileName + wFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
                    fout.Write(kStream.Data(), 0, (int)kStream.Size());
                    fout.Flush();
                    fout.Close();
                    kStream.Clear();

                    dwCount = 0;
                    ++wFileIndex;
                }
            }

            // Writes the last partial chunk. When the entries split evenly the stream is already
            // empty here and no extra file is made.
            if (kStream.Size() > 0)
            {
                fout = new FileStream(m_strRealFileName + wFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
                fout.Write(kStream.Data(), 0, (int)kStream.Size());
                fout.Flush();
                fout.Close();
                // This clear matters because the same stream is reused next for the summary.
                kStream.Clear();
            }


            //抽象文件 开头也加上Compact_uint32，防止数组中存储的数据类型 大于127*127 (unsigned char)
            kStream.PushBackCompactUint32((uint)kDropTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<ushort, TableAbstractData> kKeyValue in kDropTableAbstract.m_oMapKey2TableAbstractData)
            {
                kStream.Marshal(kKeyValue.Key); //Key
                kStream.Marshal(kKeyValue.Value); //Value
            }

            // Second section: chunk index to entry count, read back in this order by
            // _RealLoadTableAbstract.
            kStream.PushBackCompactUint32((uint)kDropTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> kKeyValue in kDropTableAbstract.m_oMapFileIndex2Count)
            {
                kStream.Marshal(kKeyValue.Key);
                kStream.Marshal(kKeyValue.Value);
            }

            //存储抽象
            fout = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            // The summary takes the plain real name + ".bytes", the same name a single-file table
            // would use.
            fout.Write(kStream.Data(), 0, (int)kStream.Size());
            fout.Flush();
            fout.Close();
        }

        return true;
    }

    /// <summary>
    /// Returns the entry for key, loading what is needed on a miss. Single-file and text forms load
    /// the whole table; the split form loads the summary and the one chunk named for that key.
    /// Returns null when the key is absent or loading fails.
    /// </summary>
    public DropConf GetDropConf(ushort key)
    {
        DropConf pTableCfg = null;
        if (m_oMapCfg.TryGetValue(key, out pTableCfg) && pTableCfg != null)
        {
            return pTableCfg;
        }

        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return null;
        }
        else
        {
            if (!_LoadTableAbstract()) return null; //加载摘要
            TableAbstractData pTableAbstractData = null;
            // A key missing from the summary returns null without reading any chunk.
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pTableAbstractData))
                return null;
            // The result is not checked; a failed chunk read shows up as the lookup below finding
            // nothing.
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)pTableAbstractData.m_dwIndex); //加载文件分片
        }

        pTableCfg = null;
        m_oMapCfg.TryGetValue(key, out pTableCfg);
        return pTableCfg;
    }
    /// <summary>
    /// Looks only at entries already in memory and never loads; text parsing uses it to spot
    /// duplicate DropIDs.
    /// </summary>
    private DropConf _GetDropConf(ushort key)
    {
        DropConf pTableCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out pTableCfg))
        {
            return null;
        }
        return pTableCfg;
    }

    /// <summary>
    /// Forces a full load, which reads every chunk in the split form, and returns the internal
    /// dictionary itself, so changes made by the caller alter the table.
    /// </summary>
    public SortedDictionary<ushort, DropConf> GetAllDropConf()
    {
        if (!m_bRealLoad && !RealLoad()) return null;
        return m_oMapCfg;
    }

    /// <summary>
    /// In the split form the summary alone fills the key/line map, so no chunk is read; 0 means not
    /// found or a failed load.
    /// </summary>
    public uint GetLineByKey(ushort key)
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return 0;
        }
        else
        {
            if (!_LoadTableAbstract()) return 0;
        }
        uint nLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out nLine))
            return 0;
        return nLine;
    }

    /// <summary>
    /// Counts keys in the key-to-line map, which the summary fills in the split form without
    /// reading chunks.
    /// </summary>
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return 0;
        }
        else
        {
            if (!_LoadTableAbstract()) return 0;
        }
        return (uint)m_oMapKey2Line.Count;
    }

    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        key = 0;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return false;
        }
        else
        {
            if (!_LoadTableAbstract()) return false;
        }
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key)) return false;
        return true;
    }

    /// <summary>
    /// Does a full load, then rebuilds the entries ordered by line number; keys whose entry is
    /// missing are left out.
    /// </summary>
    public SortedDictionary<uint, DropConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad()) return null;
        SortedDictionary<uint, DropConf> kSortedDictionaryCfg = new SortedDictionary<uint, DropConf>();
        foreach (KeyValuePair<uint, ushort> kIt in m_oMapLine2Key)
        {
            DropConf pTableCfg = GetDropConf(kIt.Value);
            if (pTableCfg != null)
            {
                kSortedDictionaryCfg.Add(kIt.Key, pTableCfg);
            }
        }
        return kSortedDictionaryCfg;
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
    /// Reads one chunk into m_oMapCfg, using the entry count the summary gives for it, and marks it
    /// loaded so later calls return at once. Index 0 is rejected because chunks are numbered from
    /// 1.
    /// </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        if (wFileIndex == 0) return false;

        if (m_oTableAbstract == null) return false;

        bool bHasLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bHasLoaded) && bHasLoaded)
        {
            return true;
        }
        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An unknown index or an empty chunk is marked loaded without opening any file.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        OBBENOR.CLogProcessor.Instance().LOG_INF("DropTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream kStream = new COctetsStream();
        // 将 strFilePath 中 .txt. 换成 .txt1. 2. 3....
        string strNewPath = strFilePath.Replace(".txt.", ".txt" + wFileIndex + ".");
        if (!m_pFileReader.ReadOctetsFile(strNewPath, kStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_INF("DropTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort wKey = 0;
                DropConf pTableCfg = new DropConf();
                kStream.UnMarshal(ref wKey); //Key
                kStream.UnMarshal(pTableCfg); //Value
                // Add throws on a key already in the map; the catch turns that into a false
                // result, and the chunk stays marked unloaded.
                m_oMapCfg.Add(wKey, pTableCfg);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DropTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the summary: a compact count of key/line-and-chunk pairs, then a compact count of
    /// chunk/entry-count pairs. A summary already held counts as success whatever the path. Text
    /// tables and FileCount 1 have no summary, so for them it returns false.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)  //加载文件摘要信息
    {
        if (m_oTableAbstract != null)
        {
            return true;
        }

        if (FileCount == 1) return false;
        if (m_bIsTabFile) return false;
        if (strFilePath == string.Empty) return false;

        DropTableAbstract pDropTableAbstract = new DropTableAbstract();
        OBBENOR.CLogProcessor.Instance().LOG_INF("DropTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream kStream = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, kStream))
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DropTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            uint szCount = 0;
            kStream.PopFrontCompactUint32(ref szCount); //压缩格式的数组size
            for (uint i = 0; i < szCount; ++i)
            {
                ushort wKey = 0;
                TableAbstractData pTableAbstractData = new TableAbstractData();
                kStream.UnMarshal(ref wKey); //Key
                kStream.UnMarshal(pTableAbstractData); //Value
                pDropTableAbstract.m_oMapKey2TableAbstractData.Add(wKey, pTableAbstractData);
            }

            kStream.PopFrontCompactUint32(ref szCount); //压缩格式的数组size
            for (uint i = 0; i < szCount; ++i)
            {
                ushort wKey = 0;
                uint dwCount = 0;
                kStream.UnMarshal(ref wKey);
                kStream.UnMarshal(ref dwCount);
                pDropTableAbstract.m_oMapFileIndex2Count.Add(wKey, dwCount);
                // Each chunk starts out unloaded.
                pDropTableAbstract.m_oMapFileIndex2Loaded.Add(wKey, false);
            }
        }
        catch (Exception)
        {
            OBBENOR.CLogProcessor.Instance().LOG_CRI("DropTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // Assigned only after the whole file has parsed, so a failed read leaves no partial
        // summary behind.
        m_oTableAbstract = pDropTableAbstract;

        // Fills the key/line maps so line, key and count queries work without reading any chunk.
        foreach (KeyValuePair<ushort, TableAbstractData> k in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[k.Key] = k.Value.m_dwLine;
            m_oMapLine2Key[k.Value.m_dwLine] = k.Key;
        }

        return true;
    }

    /// <summary>
    /// Null until a summary has been read.
    /// </summary>
    public DropTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }


    /// <summary>
    /// Per-chunk loaded flags and entry counts, plus each key's line and chunk index, as read from
    /// the summary file.
    /// </summary>
    public class DropTableAbstract
    {
        public SortedDictionary<ushort/*FileIndex*/, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        public SortedDictionary<ushort/*FileIndex*/, uint/*数量*/> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        public SortedDictionary<ushort/*Key*/, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();

    }

    /// <summary>
    /// Always succeeds; it performs no validation.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {

    }

    private DropTableAbstract m_oTableAbstract = null;
    /// <summary>
    /// In the split form both line maps hold every key from the summary before any chunk is read.
    /// </summary>
    private SortedDictionary<ushort/*Key*/, uint/*Line行号*/> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
    private SortedDictionary<uint/*Line行号*/, ushort/*Key*/> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
    /// <summary>
    /// Entries by DropID, filled whole by full loads or chunk by chunk on demand in the split form.
    /// </summary>
    private SortedDictionary<ushort, DropConf> m_oMapCfg = new SortedDictionary<ushort, DropConf>();
}
