/*
 * Loads ChatCDCfg rows keyed by the byte "VipLevel" column, either from a tab-separated text file
 * or from binary octets files, and can write the binary form out. Load stores the reader, table
 * manager and file name; RealLoad, or any getter on first use, fills three shared maps: key to
 * config, key to line, and line to key. While the static FileCount is 1, or the source is text,
 * the whole table is read at once. Otherwise a binary index file is read first, and the part files
 * are read on demand for the keys asked for. Load must run before any other call, because every
 * load path uses the stored reader, name and manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

#region C#文件: ChatCDTable.cs

public class ChatCDTable
{
    // <Summery>
    // 构造函数
    // </Summery>
    public ChatCDTable()
    {

    }

    // <summary>
    // 文件数量
    // </summary>
    public static uint FileCount = 1;

    /// <summary>
    /// Reads the index file only once: if the index and the resolved name are both known, it
    /// returns early. It tries the plain file name first, then a name with the manager's suffix
    /// inserted. For suffix "en", "ChatCD.txt.bytes" becomes "ChatCD_en.txt.bytes", because a
    /// trailing "bytes" extension moves the insert point back to the previous dot. "ChatCD.txt"
    /// becomes "ChatCD_en.txt", and a name without a dot becomes "ChatCD_en".
    /// </summary>
    private bool _LoadTableAbstract()
    {
        if (null != m_oTableAbstract && m_strRealFileName != null)
        {
            return true;
        }
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = string.Empty;
        int charPos = m_strFileName.LastIndexOf('.');
        if (charPos >= 0)
        {
            if (m_strFileName.Substring(charPos + 1) == "bytes")
            {
                int charPos1 = m_strFileName.Substring(0, charPos).LastIndexOf('.');
                if (charPos1 >= 0)
                {
                    charPos = charPos1;
                }
            }
            strFileName = m_strFileName.Substring(0, charPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(charPos);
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

    // <summary>
    // 真正执行加载文件
    // </summary>
    public bool RealLoad()
    {
        // Uses the same plain-then-suffixed name fallback as _LoadTableAbstract, but performs a
        // full load. The name that worked is stored in m_strRealFileName, which later part-file
        // reads and CreateOctetsFile build their paths from.
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        string strFileName = string.Empty;
        int charPos = m_strFileName.LastIndexOf('.');
        if (charPos >= 0)
        {
            if (m_strFileName.Substring(charPos + 1) == "bytes")
            {
                int charPos1 = m_strFileName.Substring(0, charPos).LastIndexOf('.');
                if (charPos1 >= 0)
                {
                    charPos = charPos1;
                }
            }
            strFileName = m_strFileName.Substring(0, charPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(charPos);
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
    /// Returns true at once if a full load has already finished, so repeated calls are cheap.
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
        // Clears the config map and marks every known part as unloaded, so the part reads below
        // start from an empty map. Otherwise the Add calls in _ReadLoadByFileIndex would hit keys
        // already loaded on demand.
        m_oMapCfg.Clear();
        if (null != m_oTableAbstract)
        {
            // Copies the keys into a list first, because setting a value on a SortedDictionary
            // changes its version, and that would break an enumeration of its own Keys.
            foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }
        CLogProcessor.Instance().LOG_INF("ChatCDTable::Load, Begin Load file '{0}'", strFileName);
        // 如果为二进制文件，只需要读取一次文件
        if (!m_bIsTabFile)
        {
            // A single binary file holds the key-to-line map, the line-to-key map and the config
            // map, in that order. This order must match the order CreateOctetsFile marshals them
            // in.
            if (FileCount == 1)
            {
                COctetsStream os = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    CLogProcessor.Instance().LOG_INF("ChatCDTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    os.UnMarshal(m_oMapKey2Line);
                    os.UnMarshal(m_oMapLine2Key);
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("ChatCDTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // In split mode the index is read first, then every part it lists. Any part that
                // fails to read fails the whole load.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                // 开始加载文件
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
        string csOutFileContent = m_pFileReader.ReadFile(strFileName);
        if (null == csOutFileContent || csOutFileContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("ChatCDTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        TxtTabFile oTabFile = new TxtTabFile(false);
        if (!oTabFile.LoadContent(csOutFileContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        // Text rows are read top to bottom. A row index i is reported and stored as line i + 3.
        byte last_key = 0;
        string tmp_string;
        byte tmp_byte;
        for (int i = 0; i < oTabFile.GetRowCount(); i++)
        {
            // The key is read twice: as a string, only to tell whether the cell is empty, and as a
            // byte, which is the real key.
            oTabFile.GetUtf16StringWithoutEmpty(i, "VipLevel", string.Empty, out tmp_string);
            oTabFile.Getbyte(i, "VipLevel", 0, out tmp_byte);
            // 如果key为空的话，跳过此行
            if (tmp_string == string.Empty && i == 0)
            {
                CLogProcessor.Instance().LOG_INF("ChatCDTable::Load, Column name 'VipLevel' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }

            ChatCDCfg oChatCDCfg = null;
            // A new entry is made only on the first row, or when the key is not empty and differs
            // from the previous row's key. Other rows count as a continuation of the previous key
            // and are not parsed. With keys 1,1,2, the second row is skipped. With keys 1,2,1, the
            // third row fails as a duplicate.
            if ((tmp_string != string.Empty && last_key != tmp_byte) || i == 0)
            {
                if (_GetChatCDCfg(tmp_byte) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("ChatCDTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, tmp_byte);
                    return false;
                }
                oChatCDCfg = new ChatCDCfg();
                oChatCDCfg.m_btVipLevel = tmp_byte;
                oTabFile.GetUInt32(i, "ChatCD", 0, out oChatCDCfg.m_dwChatCD);
                m_oMapCfg[oChatCDCfg.m_btVipLevel] = oChatCDCfg;
                m_oMapKey2Line[oChatCDCfg.m_btVipLevel] = (uint)i + 3;
                m_oMapLine2Key[(uint)i + 3] = oChatCDCfg.m_btVipLevel;
            }
            else
            {
                tmp_byte = last_key;
            }

            // Looks up the entry for the current or carried-over key only to remember its key for
            // comparing with the next row.
            oChatCDCfg = _GetChatCDCfg(tmp_byte);
            last_key = oChatCDCfg.m_btVipLevel;
        }
        m_bRealLoad = true;
        return true;
    }

    // <summary>
    // 加载
    // </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores the inputs. With bRealLoad false nothing is read here, and the getters load
        // on first use.
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        // 如果 bRealLoad 为真的话，直接真正执行文件的加载
        if (bRealLoad)
        {
            return RealLoad();
        }
        return true;
    }

    // <summary>
    // 创建二进制文件
    // </summary>
    public bool CreateOctetsFile()
    {
        // Binary output can only be produced from a text source. The table is fully loaded first
        // if needed.
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
        if (FileCount == 1)
        {
            COctetsStream oOutputBuf = new COctetsStream();
            oOutputBuf.Marshal(m_oMapKey2Line);
            oOutputBuf.Marshal(m_oMapLine2Key);
            oOutputBuf.Marshal(m_oMapCfg);

            // FileMode.CreateNew throws an IOException if the output file already exists, so old
            // output has to be removed first.
            FileStream oFS = new FileStream(m_strRealFileName + ".bytes", FileMode.CreateNew, FileAccess.Write);
            oFS.Write(oOutputBuf.Data(), 0, (int)oOutputBuf.Size());
            oFS.Flush();
            oFS.Close();
        }
        else
        {
            ChatCDTableAbstract oTableAbstract = new ChatCDTableAbstract();
            uint dwAverageSize = 0;
            // Works out the number of entries per part as a rounded-up division. For example, 10
            // entries with FileCount 3 gives 10 / 3 + 1 = 4, so the parts hold 4, 4 and 2 entries.
            if ((uint)m_oMapCfg.Count % FileCount == 0)
            {
                dwAverageSize = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwAverageSize = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oOutputBuf = new COctetsStream();
            // 平均分成几个文件
            ushort wFileIndex = 1;
            // Part numbering starts at 1, which is why _ReadLoadByFileIndex rejects index 0.
            uint dwFileIndexCount = 0;
            FileStream oFS = null;

            foreach (KeyValuePair<byte, ChatCDCfg> kvPair in m_oMapCfg)
            {
                TableAbstractData oTableAbstractData = new TableAbstractData();
                oTableAbstractData.m_dwLine = m_oMapKey2Line[kvPair.Key];
                oTableAbstractData.m_dwIndex = wFileIndex;
                oOutputBuf.Marshal(kvPair.Key);
                oOutputBuf.Marshal(kvPair.Value);
                oTableAbstract.m_oMapKey2TableAbstractData[kvPair.Key] = oTableAbstractData;

                ++dwFileIndexCount;
                // Updated on every entry, so once a part is finished it holds that part's final
                // entry count.
                oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwFileIndexCount;
                // Writes a part to "<real name><index>.bytes" as soon as it holds dwAverageSize
                // entries, then starts the next part.
                if (dwFileIndexCount == dwAverageSize)
                {
                    oFS = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.CreateNew, FileAccess.Write);
                    oFS.Write(oOutputBuf.Data(), 0, (int)oOutputBuf.Size());
                    oFS.Flush();
                    oFS.Close();
                    oOutputBuf.Clear();
                    dwFileIndexCount = 0;
                    ++wFileIndex;
                }
            }
            // Writes the last, partly filled part. When the count divides evenly, the buffer is
            // already empty here and no extra file is made.
            if (oOutputBuf.Size() > 0)
            {
                oFS = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.CreateNew, FileAccess.Write);
                oFS.Write(oOutputBuf.Data(), 0, (int)oOutputBuf.Size());
                oFS.Flush();
                oFS.Close();
                oOutputBuf.Clear();
            }
            
            // 写入总的Index文件
            oOutputBuf.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            foreach (KeyValuePair<byte, TableAbstractData> kvPair in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                oOutputBuf.Marshal(kvPair.Key);
                oOutputBuf.Marshal(kvPair.Value);
            }
            oOutputBuf.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> kvPair in oTableAbstract.m_oMapFileIndex2Count)
            {
                oOutputBuf.Marshal(kvPair.Key);
                oOutputBuf.Marshal(kvPair.Value);
            }
            oFS = new FileStream(m_strRealFileName + ".bytes", FileMode.CreateNew, FileAccess.Write);
            oFS.Write(oOutputBuf.Data(), 0, (int)oOutputBuf.Size());
            oFS.Flush();
            oFS.Close();
        }
        return true;
    }
    
    /// <summary>
    /// Returns a cached entry if one is present. Otherwise it either does a full load, for text or
    /// a single file, or loads the index and only the one part that holds the key.
    /// </summary>
    public ChatCDCfg GetChatCDCfg(byte key)
    {
        ChatCDCfg outValue = null;
        // 已经读取，直接返回
        if (m_oMapCfg.TryGetValue(key, out outValue) && outValue != null)
        {
            return outValue;
        }

        // 如果读取出来的FileCount为1，则一次性全部的文件都读出来了
        // 否则，根据需要读取
        if (FileCount == 1 || m_bIsTabFile)
        {
            // 如果还没加载，则加载数据
            if (!m_bRealLoad && !RealLoad())
            {
                return null;
            }
            // 由于文件已经加载读取，所以就算outValue为null，那也已经不需要再重新读取
        }
        else
        {
            // 如果没有加载索引文件，那么首先加载索引文件
            if (!_LoadTableAbstract())
            {
                return null;
            }
            // 如果不存在此行，返回空
            TableAbstractData tableAbstractData = null;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tableAbstractData))
            {
                return null;
            }
            // 否则根据Index去读取相应的文件
            _ReadLoadByFileIndex(m_strRealFileName, (ushort)tableAbstractData.m_dwIndex);
        }
        outValue = null;
        m_oMapCfg.TryGetValue(key, out outValue);
        return outValue;
    }

    /// <summary>
    /// Looks only at entries already in memory and never triggers a load. This lets the text parser
    /// check for duplicates while it is still filling the map.
    /// </summary>
    private ChatCDCfg _GetChatCDCfg(byte key)
    {
        ChatCDCfg outValue = null;
        // 未读取到，返回空
        if (!m_oMapCfg.TryGetValue(key, out outValue))
        {
            return null;
        }
        return outValue;
    }
    
    /// <summary>
    /// Always forces a full load, even in split mode. It returns the internal map itself, so any
    /// changes a caller makes affect the table.
    /// </summary>
    public SortedDictionary<byte, ChatCDCfg> GetAllChatCDCfg()
    {
        // 如果没有读取，则进行读取，如果读取失败，那么返回空
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        return m_oMapCfg;
    }
        
    /// <summary>
    /// Returns 0 both on a failed load and on a missing key. In split mode only the index is
    /// needed, because reading the index fills the line maps.
    /// </summary>
    public uint GetLineByKey(byte key)
    {
        // 如果只有一个文件，或者是文本文件
        if (FileCount == 1 || m_bIsTabFile)
        {
            // 如果没有读取过整个文件，那么读取
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            // 一定已经读取
        }
        else if (!_LoadTableAbstract())
        {
            return 0;
        }

        // 查找
        uint outValue = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out outValue))
        {
            return 0;
        }
        return outValue;
    }

    /// <summary>
    /// Counts the key-to-line map, so in split mode the count comes from the index without reading
    /// any part.
    /// </summary>
    public uint GetCount()
    {
        // 如果只有一个文件，或者是文本文件
        if (FileCount == 1 || m_bIsTabFile)
        {
            // 如果没有读取过整个文件，那么读取
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
            // 一定已经读取
        }
        else if (!_LoadTableAbstract())
        {
            return 0;
        }

        return (uint)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// Sets key to 0 and returns false on a failed load or an unknown line.
    /// </summary>
    public bool GetKeyByLine(uint dwLine, out byte key)
    {
        key = 0;
        // 如果只有一个文件，或者是文本文件
        if (FileCount == 1 || m_bIsTabFile)
        {
            // 如果没有读取过整个文件，那么读取
            if (!m_bRealLoad && !RealLoad())
            {
                return false;
            }
            // 一定已经读取
        }
        else if (!_LoadTableAbstract())
        {
            return false;
        }

        // 查找
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Builds a new map ordered by source line. The full load done first means each GetChatCDCfg
    /// call below is answered from memory.
    /// </summary>
    public SortedDictionary<uint, ChatCDCfg> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }
        SortedDictionary<uint, ChatCDCfg> oMapCfg = new SortedDictionary<uint, ChatCDCfg>();
        foreach (KeyValuePair<uint, byte> kvPair in m_oMapLine2Key)
        {
            ChatCDCfg oChatCDCfg = GetChatCDCfg(kvPair.Value);
            if (null != oChatCDCfg)
            {
                oMapCfg.Add(kvPair.Key, oChatCDCfg);
            }
        }
        return oMapCfg;
    }

    // <Summery>
    // 成员变量访问
    // </Summery>
    public bool HasRealLoad
    {
        get { return m_bRealLoad; }
    }

    // <Summery>
    // 文件名访问
    // </Summery>
    public string GetFileName()
    {
        return m_strFileName;
    }

    // <Summery>
    // 真正的文件名访问
    // </Summery>
    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    // <summary>
    // _ReadLoadByFileIndex
    // </summary>
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // Index 0 is never written by CreateOctetsFile, so it is rejected. The check on
        // m_oTableAbstract requires the index to be loaded before any part.
        if (wFileIndex == 0)
        {
            return false;
        }
        if (null == m_oTableAbstract)
        {
            return false;
        }

        // 判断改文件索引是否加载完毕
        bool isLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out isLoaded) && isLoaded)
        {
            return true;
        }

        // 由于m_oMapFileIndex2Loaded的值和m_oMapFileIndex2Count的值是同步的，这里就不检查该文件索引是否存在了

        // 获取文件的数量
        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A part with no entries is marked as loaded without opening any file.
        if (dwCount == 0)
        {
            // 如果数量为0的话，那么直接标志为已经加载
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        CLogProcessor.Instance().LOG_INF("ChatCDTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
        // 构建文件路径
        COctetsStream os = new COctetsStream();
        // Builds the part path by putting the index after ".txt". For example, "ChatCD.txt.bytes"
        // with index 2 becomes "ChatCD.txt2.bytes", which matches the names CreateOctetsFile
        // writes when the real name ends in ".txt".
        string strTempFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strTempFilePath, os))
        {
            CLogProcessor.Instance().LOG_INF("ChatCDTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            byte key = 0;
            ChatCDCfg oChatCDCfg = null;
            for (uint i = 0; i < dwCount; ++i)
            {
                os.UnMarshal(ref key);
                oChatCDCfg = new ChatCDCfg();
                os.UnMarshal(oChatCDCfg);
                // Add throws on a key that is already present. The catch below turns that into a
                // failed read, and the part stays marked as unloaded.
                m_oMapCfg.Add(key, oChatCDCfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ChatCDTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }
        // 标志文件已经加载
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Applies only to split binary tables: it returns false when FileCount is 1 or the source is
    /// text, and the callers then treat the index as unavailable.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (null != m_oTableAbstract)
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
        ChatCDTableAbstract oTableAbstract = new ChatCDTableAbstract();
        CLogProcessor.Instance().LOG_INF("ChatCDTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        COctetsStream os = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, os))
        {
            CLogProcessor.Instance().LOG_CRI("ChatCDTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwCount = 0;
            os.PopFrontCompactUint32(ref dwCount);
            byte key = 0;
            TableAbstractData tableAbstractData = null;
            for (uint i = 0; i < dwCount; ++i)
            {
                os.UnMarshal(ref key);
                tableAbstractData = new TableAbstractData();
                os.UnMarshal(tableAbstractData);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, tableAbstractData);
            }
            os.PopFrontCompactUint32(ref dwCount);
            ushort wFileIndex = 0;
            uint dwFileIndexCount = 0;
            for (uint i = 0; i < dwCount; ++i)
            {
                os.UnMarshal(ref wFileIndex);
                os.UnMarshal(ref dwFileIndexCount);
                oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileIndexCount);
                oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ChatCDTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }
        // The index is assigned only after it has been parsed completely, so a failed parse leaves
        // m_oTableAbstract null and a later call tries again.
        m_oTableAbstract = oTableAbstract;

        // 加载完索引文件，要将映射关系也填充
        foreach (KeyValuePair<byte, TableAbstractData> kvPair in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvPair.Key] = kvPair.Value.m_dwLine;
            m_oMapLine2Key[kvPair.Value.m_dwLine] = kvPair.Key;
        }
        return true;
    }

    ///<summary> 
    /// 成员变量访问
    ///</summary>
    public ChatCDTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }

    // <Summery>
    // 检查表格的有效性
    // </Summery>
    public bool Check()
    {
        // Performs no checks and always reports success.
        return true;
    }

    public void InitUserData()
    {
        ;
    }
    #region 成员变量
    // <summary>
    // 成员变量
    // </summary>
    private CTableMgr m_oTableMgr;                  // 表格管理器
    private string m_strFileName;                   // 文件名
    /// <summary>
    /// Stays null until a load by either name succeeds. _LoadTableAbstract uses it, together with
    /// the index, to decide that the index is already loaded.
    /// </summary>
    private string m_strRealFileName;               // 真正的文件名
    private bool m_bRealLoad;                       // 真正执行加载数据操作

    private bool m_bIsTabFile;                      // 是否是Tab文件
    private IFileReader m_pFileReader;              // 文件读取器

    // 文件索引类
    public class ChatCDTableAbstract
    {
        /// <summary>
        /// Has an entry for every part index in m_oMapFileIndex2Count, both filled at the same time
        /// from the index file, and starts as false.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>(); //<文件索引, 是否已经加载>
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>(); // <文件索引, 数量>
        /// <summary>
        /// Maps each key to its source line and to the number of the part that holds it.
        /// </summary>
        public SortedDictionary<byte, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<byte, TableAbstractData>();    // <key, 文件索引>
    }
    /// <summary>
    /// Null until an index file has been read successfully. It is only used in split binary mode.
    /// </summary>
    private ChatCDTableAbstract m_oTableAbstract;

    /// <summary>
    /// Together with m_oMapLine2Key, this is filled by a full load or by reading the index, so line
    /// queries do not need the configs loaded.
    /// </summary>
    private SortedDictionary<byte, uint> m_oMapKey2Line = new SortedDictionary<byte, uint>();  // <ID1, 行数>
    private SortedDictionary<uint, byte> m_oMapLine2Key = new SortedDictionary<uint, byte>();  // <行数, ID1>

    /// <summary>
    /// In split mode it holds only the parts loaded so far, which is why getters check it before
    /// loading anything.
    /// </summary>
    private SortedDictionary<byte, ChatCDCfg> m_oMapCfg = new SortedDictionary<byte, ChatCDCfg>();
    #endregion
}

#endregion
