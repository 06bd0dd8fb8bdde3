/*
 * Loads a per-day reward table, where each day key maps to an item ID, item count and Yuanbao
 * amount, from either a tab-separated text file or binary files, and answers lookups by key, by
 * line number and in line order. Load records the reader, file name and mode, and the first query
 * or an explicit RealLoad fills the shared maps m_oMapCfg, m_oMapKey2Line and m_oMapLine2Key, with
 * m_bRealLoad stopping any second read. When the static FileCount is above 1 and the input is
 * binary, a summary file maps each key to its line and sub-file index, and GetDayReceiveConf reads
 * only the sub-file that holds the requested key. Every load path first tries the plain file name
 * and then a variant carrying the table manager's suffix. CreateOctetsFile turns a loaded text
 * table into the binary layout that the binary load paths read back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;

//--------------------------------------------------------------------------
//DayReceiveTable.cs
//每日签到表
//--------------------------------------------------------------------------
public class DayReceiveTable
{
    /// <summary>
    /// Summary used only when the binary table is split over several files; _RealLoadTableAbstract
    /// fills it from the summary file and CreateOctetsFile builds it while writing the sub-files.
    /// </summary>
    public class DayReceiveTableAbstract
    {
        /// <summary>
        /// Per sub-file index, whether that sub-file's records are already in m_oMapCfg;
        /// _ReadLoadByFileIndex checks and sets it, and _RealLoad resets it when it empties
        /// m_oMapCfg.
        /// </summary>
        public System.Collections.Generic.SortedDictionary<System.UInt16, System.Boolean> m_oMapFileIndex2Loaded = new System.Collections.Generic.SortedDictionary<ushort, bool>();
        /// <summary>
        /// Number of records stored in each sub-file; _ReadLoadByFileIndex reads exactly this many
        /// records from the file.
        /// </summary>
        public System.Collections.Generic.SortedDictionary<System.UInt16, System.UInt32> m_oMapFileIndex2Count = new System.Collections.Generic.SortedDictionary<ushort, uint>();
        /// <summary>
        /// Per key, the source line (m_dwLine) and the sub-file index (m_dwIndex) that holds the
        /// record.
        /// </summary>
        public System.Collections.Generic.SortedDictionary<System.UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new System.Collections.Generic.SortedDictionary<ushort, TableAbstractData>();
    };
    /// <summary>
    /// Static and shared by every instance. A value of 1 selects the single binary file holding all
    /// three maps, and any larger value selects a summary file plus that many sub-files. Writer and
    /// reader must use the same value, because the two layouts differ.
    /// </summary>
    public static uint FileCount = 1;
    //CTable与CTableMgr互相包含，禁止对CTable.cs里面的其它类引用，发生循环引用。
    CTableMgr m_oTableMgr = null;
    //一、CTable信息。
    //表格数据
    private System.Collections.Generic.SortedDictionary<System.UInt16, uint> m_oMapKey2Line = new System.Collections.Generic.SortedDictionary<System.UInt16, uint>();
    /// <summary>
    /// Inverse of m_oMapKey2Line. Its ascending line order is what GetAllTableCfgSortByLine walks.
    /// </summary>
    private System.Collections.Generic.SortedDictionary<uint, System.UInt16> m_oMapLine2Key = new System.Collections.Generic.SortedDictionary<uint, System.UInt16>();

    /// <summary>
    /// Loaded records by day key. In split mode it holds only the sub-files read so far, so a
    /// missing key here does not mean the key is absent from the table.
    /// </summary>
    private System.Collections.Generic.SortedDictionary<System.UInt16, DayReceiveConf> m_oMapCfg = new System.Collections.Generic.SortedDictionary<ushort, DayReceiveConf>();

    //文件名
    private string m_strFileName;
    /// <summary>
    /// Name that actually loaded: either m_strFileName or its suffixed variant. Binary output file
    /// names are built from it.
    /// </summary>
    private string m_strRealFileName;
    //是否加载过？
    private bool m_bRealLoad = false;
    //是不是文本文件？
    private bool m_bIsTabFile = false;
    //给加载文件的地方，通过IFileReader接口，好处是可以传入不同的实现类
    private IFileReader m_pFileReader;

    /// <summary>
    /// Stays null until a summary file has parsed successfully; a non-null value makes
    /// _RealLoadTableAbstract return at once.
    /// </summary>
    private DayReceiveTableAbstract m_oTableAbstract = null;
    #region

    /// <summary>
    /// Makes sure the summary is loaded and, on success, records which file name worked. It is only
    /// meaningful in split binary mode, because _RealLoadTableAbstract refuses when FileCount is 1
    /// or the table is text.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // Both are required: the summary alone is not enough, since m_strRealFileName is what
        // later sub-file reads use as their base path.
        if (null != m_oTableAbstract && m_strRealFileName != null)
        {
            return true;
        }
        if (_RealLoadTableAbstract(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            // Builds the suffixed fallback name by inserting "_" plus the manager suffix before
            // the extension. For suffix "x": "Foo.txt.bytes" gives "Foo_x.txt.bytes", "Foo.txt"
            // gives "Foo_x.txt", and "Foo" gives "Foo_x".
            string tspath = string.Empty;
            int tsi = m_strFileName.LastIndexOf('.');
            if (tsi >= 0)
            {
                //CommonActivity.tbl.bytes
                if (m_strFileName.Substring(tsi + 1) == "bytes")
                {
                    // For a ".bytes" name, the insertion point moves back to the previous dot, so
                    // the inner extension stays attached to the suffixed name.
                    int tsi1 = m_strFileName.Substring(0, tsi).LastIndexOf('.');
                    if (tsi1 >= 0)
                    {
                        tsi = tsi1;
                    }
                }
                tspath = m_strFileName.Substring(0, tsi) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(tsi);
            }
            else
            {
                tspath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (_RealLoadTableAbstract(tspath))
            {
                m_strRealFileName = tspath;
                return true;
            }
        }
        return false;
    }

    //真正会读取文件
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        else
        {
            string tspath = string.Empty;
            int tsi = m_strFileName.LastIndexOf('.');
            if (tsi >= 0)
            {
                //CommonActivity.tbl.bytes
                if (m_strFileName.Substring(tsi + 1) == "bytes")
                {
                    int tsi1 = m_strFileName.Substring(0, tsi).LastIndexOf('.');
                    if (tsi1 >= 0)
                    {
                        tsi = tsi1;
                    }
                }
                tspath = m_strFileName.Substring(0, tsi) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(tsi);
            }
            else
            {
                tspath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
            }
            if (_RealLoad(tspath))
            {
                m_strRealFileName = tspath;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Does the actual read of one given path. It sets m_bRealLoad only on success, so a failed
    /// path can be retried with another name.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // Once any load has succeeded, later calls return true without reading, even when a
        // different file name is passed.
        if (m_bRealLoad)
        {
            return true;
        }

        if (strFileName == string.Empty)
        {
            return false;
        }

        // Only the config map and the part-loaded flags are cleared here. The key/line maps keep whatever they already hold.
        m_oMapCfg.Clear();
        // The loaded flags are reset together with m_oMapCfg; otherwise sub-files would count as
        // loaded while their records are gone.
        if (null != m_oTableAbstract)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
        }

        CLogProcessor.Instance().LOG_INF("DayReceiveTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)
        {
            // Single binary file: the three maps are read in the same order CreateOctetsFile
            // writes them, and any change to one order must be matched in the other.
            if (FileCount == 1)
            {
                COctetsStream cstream = new COctetsStream();
                if (!m_pFileReader.ReadOctetsFile(strFileName, cstream))
                {
                    CLogProcessor.Instance().LOG_INF("DayReceiveTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    cstream.UnMarshal(m_oMapKey2Line);
                    cstream.UnMarshal(m_oMapLine2Key);
                    cstream.UnMarshal(m_oMapCfg);
                }
                catch (System.Exception ANY)
                {
                    CLogProcessor.Instance().LOG_CRI("DayReceiveTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                //2.2读入摘要表
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }

                // Split binary: every sub-file listed in the summary is read, so a full load ends
                // with all records in m_oMapCfg. The first sub-file that fails aborts the load and
                // leaves m_bRealLoad false.
                using (var it = m_oTableAbstract.m_oMapFileIndex2Count.GetEnumerator())
                {
                    while (it.MoveNext())
                    {
                        if (!_ReadLoadByFileIndex(strFileName, it.Current.Key))
                        {
                            CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, it.Current.Key);
                            return false;
                        }
                    }
                }
            }
            m_bRealLoad = true;
            return true;
        }

        //前面第三个参数已经设置了是txt表，所以一定会执行TxtTabFile专用的初始化工作
        string sContent = m_pFileReader.ReadFile(strFileName);
        if (sContent == null || sContent.Equals(string.Empty))
        {
            CLogProcessor.Instance().LOG_INF("DayReceiveTable::Load, Load file '{0}' fail", strFileName);
            return false;
        }
        // Text path. Each data row is read by column name ("Day", "ItemID", "ItemCount",
        // "Yuanbao"), and its recorded line number is the zero-based row index plus 3.
        TxtTabFile txttabFile = new TxtTabFile(false);

        if (!txttabFile.LoadContent(sContent))
        {
            CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
            return false;
        }

        //逐行读数据
        System.UInt16 priousKey = 0;
        for (int i = 0; i < txttabFile.GetRowCount(); i++)
        {
            string key;
            //如果Key是Empty并且是第一行（其他行为空要assert）
            txttabFile.GetUtf16StringWithoutEmpty(i, "Day", string.Empty, out key);
            //key为整数，预定义为UInt16
            System.UInt16 kUInt16 = 0;
            txttabFile.GetUInt16(i, "Day", (System.UInt16)0, out kUInt16);
            //在第一列key中的部分，如果key为空，可以判断是否文件结束，或者文本格式不对。
            //如果是空行，并且是第一行，可能就到了文件尾。正常情况下，第一行应该有数据
            if (key == string.Empty && i == 0)
            {
                //文件可能真的结束了
                CLogProcessor.Instance().LOG_INF("DayReceiveTable::Load, Column name 'Day' is empty in Row {0}!", i + 3);
                m_bRealLoad = true;
                return true;
            }
            DayReceiveConf _oTemp = null;
            //如果key不为空，说明来到新的一行
            if ((key != string.Empty && priousKey != kUInt16) || i == 0)
            {
                //【是不是该行已经存在key，表示已经插入进map中，这种情况视为不正常数据】
                if (_GetDayReceiveConf(kUInt16) != null)
                {
                    CLogProcessor.Instance().LOG_CRI("DayReceiveTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, kUInt16);
                    return false;
                }
                _oTemp = new DayReceiveConf();

                //设置新的键
                _oTemp.m_wDay = kUInt16;
                txttabFile.GetUInt32(i, "ItemID", 0, out _oTemp.m_dwItemID);
                txttabFile.GetUInt16(i, "ItemCount", 0, out _oTemp.m_wItemCount);
                txttabFile.GetUInt32(i, "Yuanbao", 0, out _oTemp.m_dwYuanbao);
                //保存记录
                m_oMapCfg[_oTemp.m_wDay] = _oTemp;

                //【 ★ 】保存<键 ==> 行号>的映射
                m_oMapKey2Line[_oTemp.m_wDay] = (uint)(i + 3);
                m_oMapLine2Key[(uint)(i + 3)] = _oTemp.m_wDay;

            }
            else
            {
                //本行的key不是n列的空，而是继承前一个键priousKey，该键对应的子数据列的数据
                kUInt16 = priousKey;
            }
            // Re-fetches the record for the current key, either the one just stored or the
            // continued one, so priousKey can be updated from it.
            _oTemp = _GetDayReceiveConf(kUInt16);




            priousKey = _oTemp.m_wDay;
        }
        m_bRealLoad = true;
        return true;
    }

    #endregion
    #region
    //以下是几种重载形式的Load函数
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            if (!RealLoad())
            {
                return false;
            }
        }
        return true;
    }
    #endregion

    #region
    /////////////////////////////////////////////////////////////////////////////////////////////////
    // 目的：生成二进制文件。
    /////////////////////////////////////////////////////////////////////////////////////////////////
    public bool CreateOctetsFile()
    {
        if (!m_bIsTabFile)
        {
            return false;
        }
        if (!m_bRealLoad && !RealLoad())
        {
            return false;
        }
        // Single-file layout: key-to-line, line-to-key, then records, written to m_strRealFileName
        // plus ".bytes".
        if (FileCount == 1)
        {
            COctetsStream oStream = new COctetsStream();
            oStream.Marshal(m_oMapKey2Line);
            oStream.Marshal(m_oMapLine2Key);

            oStream.Marshal(m_oMapCfg);

            FileStream file = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            /////////////////////////////////////////////////////////复制内存到数组，然后写文件！！！！！
            file.Write(oStream.Data(), 0, (int)oStream.Size());
            file.Flush();
            file.Close();
        }
        else
        {
            DayReceiveTableAbstract pTableAbstract = new DayReceiveTableAbstract();

            uint dwUILineNumPerFile = 0;
            // Records per sub-file is the ceiling of records / FileCount. With 10 records and
            // FileCount 3, 10 % 3 is 1, so each file holds 4 records, and the files get 4, 4 and
            // 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwUILineNumPerFile = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwUILineNumPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
            }

            COctetsStream oStream = new COctetsStream();
            // Sub-file indexes start at 1, which is why _ReadLoadByFileIndex rejects index 0.
            System.UInt16 index = 1;
            System.UInt32 num = 0;
            using (var it = m_oMapCfg.GetEnumerator())
            {
                FileStream file = null;

                while (it.MoveNext())
                {
                    TableAbstractData dataAbstract = new TableAbstractData();
                    dataAbstract.m_dwLine = m_oMapKey2Line[it.Current.Key];
                    dataAbstract.m_dwIndex = index;

                    oStream.Marshal(it.Current.Key);
                    oStream.Marshal(it.Current.Value);

                    pTableAbstract.m_oMapKey2TableAbstractData[it.Current.Key] = dataAbstract;

                    num++;
                    // The count is overwritten on every record, so after the loop each index holds
                    // the number of records written to that sub-file.
                    pTableAbstract.m_oMapFileIndex2Count[index] = num;
                    if (num == dwUILineNumPerFile)
                    {
                        // Sub-files are named real name + index + ".bytes", for example
                        // "Foo.txt1.bytes". The reader rebuilds this name from "Foo.txt.bytes" by
                        // replacing ".txt." with ".txt1.".
                        file = new FileStream(m_strRealFileName + index.ToString() + ".bytes", FileMode.Create, FileAccess.Write);

                        /////////////////////////////////////////////////////////复制内存到数组，然后写文件！！！！！
                        file.Write(oStream.Data(), 0, (int)oStream.Size());
                        file.Flush();
                        file.Close();

                        oStream.Clear();
                        num = 0;
                        index++;
                    }
                }
                // Writes the last partial chunk. When the count divides evenly, the stream was
                // already cleared and no empty file is written.
                if (oStream.Size() > 0)
                {
                    file = new FileStream(m_strRealFileName + index.ToString() + ".bytes", FileMode.Create, FileAccess.Write);

                    /////////////////////////////////////////////////////////复制内存到数组，然后写文件！！！！！
                    file.Write(oStream.Data(), 0, (int)oStream.Size());
                    file.Flush();
                    file.Close();

                    oStream.Clear();
                }
            }

            // The stream is empty again here, so it now holds only the summary: a compact count
            // and key/(line, index) pairs, then a compact count and index/count pairs.
            // _RealLoadTableAbstract parses the same layout.
            oStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapKey2TableAbstractData.Count);
            using (var it = pTableAbstract.m_oMapKey2TableAbstractData.GetEnumerator())
            {
                while (it.MoveNext())
                {
                    oStream.Marshal(it.Current.Key);
                    oStream.Marshal(it.Current.Value);
                }
            }
            oStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapFileIndex2Count.Count);
            using (var it = pTableAbstract.m_oMapFileIndex2Count.GetEnumerator())
            {
                while (it.MoveNext())
                {
                    oStream.Marshal(it.Current.Key);
                    oStream.Marshal(it.Current.Value);
                }
            }

            FileStream file1 = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);

            /////////////////////////////////////////////////////////复制内存到数组，然后写文件！！！！！
            file1.Write(oStream.Data(), 0, (int)oStream.Size());
            file1.Flush();
            file1.Close();
        }

        return true;
    }
    #endregion
    #region
    //以下是查询接口
    public DayReceiveConf GetDayReceiveConf(System.UInt16 key)
    {
        //首先看是不是已经摘出来了。
        DayReceiveConf tsTableCfg = null;
        if (m_oMapCfg.TryGetValue(key, out tsTableCfg) && tsTableCfg != null)
        {
            return tsTableCfg;
        }
        else
        {
            if (FileCount == 1 || m_bIsTabFile)
            {
                //如果还没有加载的话，加载
                if (!m_bRealLoad && !RealLoad())
                {
                    return null;
                }
            }
            else
            {
                if (!_LoadTableAbstract())
                {
                    return null;
                }
                TableAbstractData tsData = null;
                if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tsData))
                {
                    return null;
                }
                // The result of the sub-file read is not checked. A failure simply shows up as the
                // key still being missing in the lookup below.
                _ReadLoadByFileIndex(m_strRealFileName, (ushort)tsData.m_dwIndex);
            }
            /////////尝试摘出要查找的元素
            tsTableCfg = null;
            m_oMapCfg.TryGetValue(key, out tsTableCfg);
        }
        return tsTableCfg;

    }

    /// <summary>
    /// Looks only at what is already in memory and never loads; _RealLoad uses it for its duplicate
    /// check.
    /// </summary>
    private DayReceiveConf _GetDayReceiveConf(System.UInt16 key)
    {
        DayReceiveConf tsTableCfg = null;
        if (!m_oMapCfg.TryGetValue(key, out tsTableCfg))
        {
            return null;
        }
        return tsTableCfg;

    }

    /// <summary>
    /// Returns the live internal map, not a copy. In split mode RealLoad reads every sub-file
    /// first, so the map is complete.
    /// </summary>
    public System.Collections.Generic.SortedDictionary<System.UInt16, DayReceiveConf> GetAllDayReceiveConf()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

    /// <summary>
    /// In split mode only the summary is needed, because _RealLoadTableAbstract copies every key's
    /// line into m_oMapKey2Line. It returns 0 for an unknown key or a failed load; real lines start
    /// at 3 in text input.
    /// </summary>
    public System.UInt32 GetLineByKey(ushort key)
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
            }
        }
        else
        {
            if (!_LoadTableAbstract())
            {
                return 0;
            }
        }
        uint tsDataLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out tsDataLine))
        {
            return 0;
        }
        return tsDataLine;
    }

    //查询表长度
    public uint GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return 0;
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

    //查询某行为第几个键
    //如果不存在这一行，那么就返回false。
    public bool GetKeyByLine(System.UInt32 dwLine, out System.UInt16 key)
    {
        key = 0;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad())
            {
                return false;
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


    //按行序顺序（从小到大）返回所有记录
    //此函数一般用于查询表中所有元素，并且需要按照行的先后顺序进行，不常用。
    public System.Collections.Generic.SortedDictionary<System.UInt32, DayReceiveConf> GetAllTableCfgSortByLine()
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        System.Collections.Generic.SortedDictionary<System.UInt32, DayReceiveConf> tsReturnList;
        tsReturnList = new System.Collections.Generic.SortedDictionary<uint, DayReceiveConf>();

        System.Collections.Generic.SortedDictionary<System.UInt32, System.UInt16>.Enumerator
        it = m_oMapLine2Key.GetEnumerator();
        while (it.MoveNext())
        {
            DayReceiveConf temp = GetDayReceiveConf(it.Current.Value);
            if (null == temp)
            {
                continue;
            }

            tsReturnList.Add(it.Current.Key, temp);
        }

        return tsReturnList;
    }
    #endregion
    #region
    //正是因为FileCount数是由项目自己定义，因此需要考虑FileCount数改变时造成的问题，
    //比如：
    //a)FileCount==1时策划创建的二进制档（单文件） 与
    //b)FileCount==2时策划创建的二进制档（两个文件）之间的兼容性问题等。

    public bool HasRealLoad { get { return (m_bRealLoad); } }
    public string GetFileName()
    {
        return m_strFileName;
    }

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

    /// <summary>
    /// Reads one sub-file into m_oMapCfg unless it is already flagged as loaded. The path is
    /// derived from the summary path by inserting the index after ".txt", so a path without ".txt."
    /// is used unchanged.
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
        bool bLoaded = false;
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded)
            {
                return true;
            }
        }

        uint dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // An index missing from the count map yields 0 here. It is then marked loaded without any
        // file being read.
        if (dwCount == 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("DayReceiveTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath,
            wFileIndex);

        COctetsStream cstream = new COctetsStream();

        string strTempFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strTempFilePath, cstream))
        {
            CLogProcessor.Instance().LOG_INF("DayReceiveTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            for (uint i = 0; i < dwCount; i++)
            {
                System.UInt16 nKey = 0;
                DayReceiveConf oCfg = new DayReceiveConf();
                cstream.UnMarshal(ref nKey);
                cstream.UnMarshal(oCfg);

                // Add throws on a key already present in m_oMapCfg, and the catch below turns that
                // into a false return. In that case the loaded flag is not set.
                m_oMapCfg.Add(nKey, oCfg);
            }
        }
        catch (System.Exception ANY)
        {
            CLogProcessor.Instance().LOG_CRI("DayReceiveTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }


    /////////////////////////////////////////////////////////////////////////////////////////////////
    // 摘要表
    /////////////////////////////////////////////////////////////////////////////////////////////////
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
        DayReceiveTableAbstract _pTableAbstract = new DayReceiveTableAbstract();

        CLogProcessor.Instance().LOG_INF("DayReceiveTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        COctetsStream cstream = new COctetsStream();

        if (!m_pFileReader.ReadOctetsFile(strFilePath, cstream))
        {
            CLogProcessor.Instance().LOG_CRI("DayReceiveTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {
            uint dwCount = 0;
            cstream.PopFrontCompactUint32(ref dwCount);

            for (uint i = 0; i < dwCount; i++)
            {
                System.UInt16 nKey = 0;
                TableAbstractData dataAbstract = new TableAbstractData();
                cstream.UnMarshal(ref nKey);
                cstream.UnMarshal(dataAbstract);

                _pTableAbstract.m_oMapKey2TableAbstractData.Add(nKey, dataAbstract);
            }
            cstream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; i++)
            {
                System.UInt16 wFileIndex = 0;
                uint dwFileCount = 0;
                cstream.UnMarshal(ref wFileIndex);
                cstream.UnMarshal(ref dwFileCount);

                _pTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwFileCount);
                // Every listed sub-file starts as not loaded. Its records are read later by
                // _ReadLoadByFileIndex.
                _pTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
            }
        }
        catch (System.Exception ANY)
        {
            CLogProcessor.Instance().LOG_CRI("DayReceiveTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        m_oTableAbstract = _pTableAbstract;
        // Copies each key's line into both line maps, so the line lookups and GetCount work from
        // the summary alone.
        using (var it = m_oTableAbstract.m_oMapKey2TableAbstractData.GetEnumerator())
        {
            while (it.MoveNext())
            {
                m_oMapKey2Line[it.Current.Key] = it.Current.Value.m_dwLine;
                m_oMapLine2Key[it.Current.Value.m_dwLine] = it.Current.Key;
            }
        }

        return true;
    }


    public DayReceiveTableAbstract TableAbstract
    {
        get { return m_oTableAbstract; }
    }
    #endregion
    #region
    /// <summary>
    /// Always succeeds; it performs no validation of the loaded records.
    /// </summary>
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }
    #endregion
};
