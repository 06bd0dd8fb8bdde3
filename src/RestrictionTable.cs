/*
 * Loads a restriction table keyed by EUnitType and can turn it into binary files. The data comes
 * from a tab-separated text file or from binary octet data, and three maps hold it: key to first
 * line, line to key, and key to RestrictionCfg. Load only stores the reader, names and mode; the
 * data is read at once or on first use. RealLoad and _LoadTableAbstract try the plain file name
 * first and then a name with the manager's suffix. When FileCount is above 1, binary data is split
 * into numbered batch files plus an index file, and a lookup reads only the batch that holds the
 * key.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

/// <summary>
/// 对应表的信息，打包时会生成数组布局的索引内容。
/// </summary>
public class RestrictionTable
{
    //-------------------- 表的读取内容 -----------------------
    /// <summary>
    /// 保存表的上一级信息的指引。
    /// </summary>
    private CTableMgr m_oTableMgr;
    // 保存表文件名
    private String m_strFileName;
    // 保存按索引读取每批次时表文件的实际文件名
    private String m_strRealFileName;
    // 保存是否真的已经全部Load的标记。
    private bool m_bRealLoad;
    // 保存是否是TAB文件的标记
    private bool m_bIsTabFile;
    // 保存对应的Reader。
    private IFileReader m_pFileReader;
    // 保存数据表信息。
    private RestrictionTableAbstract m_oTableAbstract;
    //--------------------------------------------------------

    /// <summary>
    /// 保存了主键Key与行数的对应关系。
    /// </summary>
    /// 为什么没做成Dictionary&lt&gt这种结构，因为对于同一个Key，一Line映射成一个Cfg太浪费内存，
    /// 多数情况下一个Key对应多个Line，现行结构缓存了所有Key所对应的Cfg, 如一个Key对应多个Line
    /// 则会合并Cfg
    //多对一
    private SortedDictionary<EUnitType, uint> m_oMapKey2Line = new SortedDictionary<EUnitType, uint>();

    /// <summary>
    /// 保存了行数和主键Key的对应关系。
    /// </summary>
    //一对一
    private SortedDictionary<uint, EUnitType> m_oMapLine2Key = new SortedDictionary<uint, EUnitType>();

    /// <summary>
    /// 保存了主键Key与Cfg的对应关系。
    /// </summary>
    //多对一
    private SortedDictionary<EUnitType, RestrictionCfg> m_oMapCfg = new SortedDictionary<EUnitType, RestrictionCfg>();

    /// <summary>
    /// 依次处理的单个文件中包含记录的数量. 因为当前载入文件使用的bytes格式,最大支持2GB, 
    /// 所以建议数据文件内包含的数据不能太多,后续可以考虑支持进一步载入文件
    /// </summary>
    static public UInt32 FileCount = 1;

    /// <summary>
    /// Loads only the index of a split binary table and records which file name worked. It tries
    /// the plain name first and then a suffixed one. With suffix "en", "Restriction.txt.bytes"
    /// becomes "Restriction_en.txt.bytes": when the last extension is "bytes" the suffix goes
    /// before the previous dot. "Restriction.txt" becomes "Restriction_en.txt", and a name with no
    /// dot just gets "_en" added.
    /// </summary>
    private bool _LoadTableAbstract()
    {
        // Both conditions are needed: the index can exist while no real file name has been
        // recorded yet.
        if (m_oTableAbstract != null && m_strRealFileName != null) return true;
        if (_RealLoadTableAbstract(m_strFileName))
        {
            // Later batch reads build their file names from m_strRealFileName, so it must hold the
            // name that actually loaded.
            m_strRealFileName = m_strFileName;
            return true;
        }
        // The suffixed-name rule here matches the one in RealLoad, so both loaders try the same
        // two names.
        String strSuffixFileName = String.Empty;
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nPrevDotPos = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nPrevDotPos >= 0)
                {
                    nDotPos = nPrevDotPos;
                }
            }
            strSuffixFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strSuffixFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoadTableAbstract(strSuffixFileName))
        {
            m_strRealFileName = strSuffixFileName;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Fully loads the table, first from the configured name and then from the suffixed name, built
    /// the same way as in _LoadTableAbstract. It records the name that worked, which
    /// CreateOctetsFile uses as the base of its output names. If the table is already loaded,
    /// _RealLoad returns true at once, so the plain name is recorded.
    /// </summary>
    public bool RealLoad()
    {
        if (_RealLoad(m_strFileName))
        {
            m_strRealFileName = m_strFileName;
            return true;
        }
        String strSuffixFileName = String.Empty;
        int nDotPos = m_strFileName.LastIndexOf('.');
        if (nDotPos >= 0)
        {
            if (m_strFileName.Substring(nDotPos + 1) == "bytes")
            {
                int nPrevDotPos = m_strFileName.Substring(0, nDotPos).LastIndexOf('.');
                if (nPrevDotPos >= 0)
                {
                    nDotPos = nPrevDotPos;
                }
            }
            strSuffixFileName = m_strFileName.Substring(0, nDotPos) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nDotPos);
        }
        else
        {
            strSuffixFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (_RealLoad(strSuffixFileName))
        {
            m_strRealFileName = strSuffixFileName;
            return true;
        }
        return false; 
    }

    /// <summary>
    /// Reads the whole table from one file name, as text or as binary depending on m_bIsTabFile and
    /// FileCount. It returns false on any read or parse error. Maps filled before the error are
    /// left in place and m_bRealLoad stays false.
    /// </summary>
    public bool _RealLoad(String strFileName)
    {
        // A full load is done only once, and later calls become no-ops.
        if (m_bRealLoad) return true;
        if (strFileName == String.Empty) return false;
        // Cfgs from a partial, on-demand load are dropped here so that a full load does not hit
        // duplicate keys in the maps, and their batch files are marked unloaded to be read again.
        m_oMapCfg.Clear();
        // This is needed because m_oMapCfg was just emptied: with the flags still true,
        // _ReadLoadByFileIndex would skip batches whose Cfgs are now gone.
        if (m_oTableAbstract != null)
        {
            foreach (UInt16 wIndex in new List<UInt16>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
                m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
        }

        CLogProcessor.Instance().LOG_INF("RestrictionTable::Load, Begin Load file '{0}'", strFileName);

        if (!m_bIsTabFile)	// 不是Tab
        {
            // In single-file binary form the three maps are read in the same order
            // CreateOctetsFile writes them: key to line, line to key, then Cfgs.
            if (FileCount == 1)
            {
                // 载入
                COctetsStream os = new COctetsStream();
                // If the reader fails, the function returns before any map is touched.
                if (!m_pFileReader.ReadOctetsFile(strFileName, os))
                {
                    CLogProcessor.Instance().LOG_INF("RestrictionTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }

                try
                {
                    // 组织数据
                    os.UnMarshal(m_oMapKey2Line);
                    os.UnMarshal(m_oMapLine2Key);
                    os.UnMarshal(m_oMapCfg);
                }
                catch (Exception )
                {
                    CLogProcessor.Instance().LOG_CRI("RestrictionTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else
            {
                // In split form the index is loaded first, because it gives the batch numbers and
                // their record counts. Then every batch is read in ascending batch order.
                if (!_RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (KeyValuePair<UInt16, UInt32> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    // A batch that fails stops the whole load, but the Cfgs read from earlier
                    // batches stay in m_oMapCfg.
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
        else
        {
            // 先读入整个文本文件
            string strContent = m_pFileReader.ReadFile(strFileName);
            // A missing or empty text file counts as a failed load, not as an empty table.
            if (strContent == null || strContent.Equals(""))
            {
                CLogProcessor.Instance().LOG_INF("RestrictionTable::Load, Load file '{0}' fail", strFileName);
                return false;
            }

            // 装入内存
            TxtTabFile pTabFile = new TxtTabFile(false);
            if (!pTabFile.LoadContent(strContent))
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }

            // Carries the key of the previous row, so rows with an empty UnitType add their
            // details to that key.
            EUnitType preUnitType = EUnitType.EUT_INVALID;
            for (int i = 0; i < pTabFile.GetRowCount(); i++)
            {
                /// 获取字符串
                /// 获取UnitType, 如果为空，则使用上一行的UnitType
                String strUnitType;
                // The default is String.Empty, so an empty cell can be told apart from a filled
                // one by comparing with String.Empty.
                pTabFile.GetUtf16StringWithoutEmpty(i, "UnitType", String.Empty, out strUnitType);
                /// 把字符串转换到枚举值
                EUnitType unitType = EUnitType.EUT_INVALID;
                if (strUnitType != String.Empty)
                {
                    try
                    {
                        // Enum.Parse takes a member name or a number. A text that matches neither
                        // throws, and the row is rejected.
                        unitType = (EUnitType)Enum.Parse(typeof(EUnitType), strUnitType);  //EUnitType具体值
                    }
                    catch (Exception)
                    {
                        // Reported row numbers are the data row index plus 3. The same i + 3 is
                        // stored as the key's line, so error messages and GetLineByKey use the
                        // same numbering.
                        CLogProcessor.Instance().LOG_CRI("RestrictionTable::Load, Column name 'UnitType' is error in Row {0}!", i + 3);
                        return false;
                    }
                }
                //需要另外判断，如果没有填UnitType，则肯定是要赋值给上一个UnitType
                //如果不判断的话，比如有五个UnitType，那UnitType[0]必填，
                //剩下的就可以不用填了，这样UnitType[1]～UnitType[5]都会被赋值为UnitType[0]
                if (strUnitType == String.Empty && i == 0)
                {
                    // This branch marks the table as loaded, so later calls will not try to read
                    // the file again.
                    CLogProcessor.Instance().LOG_INF("RestrictionTable::Load, Column name 'UnitType' is empty in Row {0}!", i + 3);
                    m_bRealLoad = true;
                    return true;//当是第一行，并且unittype不填，就直接返回了，不再进行判断
                }

                RestrictionCfg pCfg = null;
                // && binds tighter than ||, so a new key block starts when the cell is filled with
                // a key different from the previous row's key, or on row 0. A filled cell that
                // repeats the previous key is treated like an empty one.
                if (strUnitType != String.Empty && preUnitType != unitType || i == 0)	// 如果填了UnitType, 则看上一个UnitType和这个是否相同，如果不相同，则说明是一个新的UnitType
                {
                    // A key may appear in only one run of adjacent rows. For rows A, (empty), B,
                    // A, the fourth row fails, because A already has a Cfg.
                    if (_GetRestrictionCfg(unitType) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("RestrictionTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, unitType);
                        return false;
                    }
                    else
                    {
                        // Only the first row of each key goes into the line maps. Rows 3 and 4 of
                        // one key give one Key2Line entry with value 3, and Line2Key has no entry
                        // for 4.
                        pCfg = new RestrictionCfg();
                        pCfg.m_eUnitType = unitType;
                        m_oMapCfg[pCfg.m_eUnitType] = pCfg;
                        m_oMapKey2Line[pCfg.m_eUnitType] = (uint)(i + 3);
                        m_oMapLine2Key[(uint)(i + 3)] = pCfg.m_eUnitType;
                    }
                }
                else						// 如果没有填UnitType, 则从上一个行中获取上一个UnitType
                {
                    unitType = preUnitType;
                }

                // Here pCfg is looked up again because the else branch sets no Cfg. After this
                // line it is the block's Cfg whichever branch ran.
                pCfg = _GetRestrictionCfg(unitType);//获取UnitType
                Boolean bIsContainNpc = false;
                RestrictionDetail pRestrictionDetail = new RestrictionDetail();//RestrictionDetail真正的数据存在pRestrictionDetail里面
                /// 获取字符串
                String strNpc;
                pTabFile.GetUtf16StringWithoutEmpty(i, "NpcType", String.Empty, out strNpc);
                // Rows without NpcType add no detail. The key still counts toward the block, so
                // such a row keeps the key block going.
                bIsContainNpc = (strNpc != String.Empty);
                //有NpcType才会读取这行内容
                if (bIsContainNpc)
                /// 双维结构，内维赋值
                {
                    /// 把字符串转换到枚举值
                    if (strNpc == String.Empty) strNpc = "ENpcType.ENT_INVALID_NPC";
                    try
                    {
                        // ENpcType has to be given; a value that does not parse rejects the whole
                        // load.
                        pRestrictionDetail.m_eNpcType = (ENpcType)Enum.Parse(typeof(ENpcType), strNpc);  //EType具体值
                    }
                    catch (Exception)
                    {
                        CLogProcessor.Instance().LOG_CRI("RestrictionTable::Load, Column name 'NpcType' is error in Row {0}!", i + 3);
                        return false;
                    }

                    /// 获取字符串
                    String strHeroType;
                    // An empty HeroType cell is read as a fixed invalid member name, so only text
                    // that is filled in but does not parse fails.
                    pTabFile.GetUtf16StringWithoutEmpty(i, "HeroType", String.Empty, out strHeroType);
                    /// 把字符串转换到枚举值
                    if (strHeroType == String.Empty) strHeroType = "EHERO_TYPE_INVALIDE";
                    try
                    {
                        pRestrictionDetail.m_eHeroType = (EHeroType)Enum.Parse(typeof(EHeroType), strHeroType);  //EType具体值
                    }
                    catch (Exception)
                    {
                        CLogProcessor.Instance().LOG_CRI("RestrictionTable::Load, Column name 'HeroType' is error in Row {0}!", i + 3);
                        return false;
                    }

                    //其余可选
                    /// 把字符串转换到数值

                    pTabFile.GetFloat(i, "PhysicsCoef", 0, out pRestrictionDetail.m_fPhysicsCoef);
                    /// 把字符串转换到数值

                    pTabFile.GetFloat(i, "AgilityCoef", 0, out pRestrictionDetail.m_fAgilityCoef);
                    /// 把字符串转换到数值

                    pTabFile.GetFloat(i, "ControlCoef", 0, out pRestrictionDetail.m_fControlCoef);
                    /// 把字符串转换到数值

                    pTabFile.GetFloat(i, "InvalidCoef", 0, out pRestrictionDetail.m_fInvalidCoef);

                    // Each qualifying row appends one detail, so a key's list keeps the order of
                    // its rows in the file.
                    pCfg.m_oRestrictionDetailVector.Add(pRestrictionDetail);//真正的Cfg
                }
                /// 当前结构赋值
                preUnitType = pCfg.m_eUnitType;
            }

            m_bRealLoad = true;
            return true;
        }
    }
    /// <summary>
    /// 创建表对象
    /// </summary>
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, String strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only records the source. Reading happens now if bRealLoad is true, otherwise on the
        // first getter call.
        m_oTableMgr = oTableMgr;
        m_strFileName = strFileName;
        m_pFileReader = pFileReader;
        m_bIsTabFile = bIsTabFile;

        if (bRealLoad)
        {
            // With an immediate load, the result of this call is the load result, so a missing
            // file makes Load fail.
            return RealLoad();
        }

        return true;
    }

    /// <summary>
    /// 创建OCTETS格式数据文件
    /// </summary>
    public bool CreateOctetsFile()
    {
        //只转tab文件
        if (!m_bIsTabFile)
        {
            // Only text tables are converted, because the binary forms are the output of this
            // method.
            return false;
        }

        // 读取整个数据表内容
        if (!m_bRealLoad && !RealLoad())
        {
            // 说明文件并不存在！！！
            return false;
        }

        // Single-file output writes the three maps into one "<real name>.bytes" file, in the order
        // _RealLoad reads them back.
        if (FileCount == 1)
        {
            // 写到文件中
            COctetsStream os = new COctetsStream();
            os.Marshal(m_oMapKey2Line);
            os.Marshal(m_oMapLine2Key);
            os.Marshal(m_oMapCfg);

            // FileMode.Create overwrites any existing file of that name.
            System.IO.FileStream pFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            pFile.Write(os.Data(), 0, (int)(os.Size()));
            pFile.Flush();
            pFile.Close();
        }
        else
        {
            // Split output: Cfgs go into numbered batch files "<real name>1.bytes", "<real
            // name>2.bytes", and so on, each holding key/Cfg pairs. An index is then written to
            // "<real name>.bytes".
            RestrictionTableAbstract pStat = new RestrictionTableAbstract();

            uint dwEachFileRecordNum = 0;
            // Records per batch is the Cfg count divided by FileCount, rounded up. With 10 Cfgs
            // and FileCount 3 this gives 4, so the batches hold 4, 4 and 2.
            if (m_oMapCfg.Count % FileCount == 0)
            {
                dwEachFileRecordNum = (uint)m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwEachFileRecordNum = (uint)m_oMapCfg.Count / FileCount + 1;
            }
            COctetsStream os = new COctetsStream();

            // Batch numbers start at 1, because _ReadLoadByFileIndex treats index 0 as invalid.
            UInt16 wFileNum = 1;
            System.IO.FileStream pFile = null;
            UInt32 dwCurReocrdNum = 0;
            foreach (KeyValuePair<EUnitType, RestrictionCfg> kvp in m_oMapCfg)
            {
                TableAbstractData pStatData = new TableAbstractData();
                // The line stored in the index is the key's first text row. This lets a split
                // table answer line lookups without reading any batch.
                pStatData.m_dwLine = m_oMapKey2Line[kvp.Key];
                pStatData.m_dwIndex = wFileNum;
                os.Marshal(kvp.Key);
                os.Marshal(kvp.Value);
                pStat.m_oMapKey2TableAbstractData[kvp.Key] = pStatData;
                dwCurReocrdNum += 1;
                // The count entry for the current batch is overwritten as records are added, so
                // its final value is that batch's record count.
                pStat.m_oMapFileIndex2Count[wFileNum] = dwCurReocrdNum;

                // 写文件
                if ((dwCurReocrdNum) == dwEachFileRecordNum)
                {
                    pFile = new System.IO.FileStream(m_strRealFileName + wFileNum.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    pFile.Write(os.Data(), 0, (int)(os.Size()));
                    pFile.Flush();
                    pFile.Close();
                    os.Clear();

                    dwCurReocrdNum = 0;
                    wFileNum += 1;
                }
            }

            // 最后剩余的，写进文件
            if (os.Size() > 0)
            {
                // Writes the last partial batch. When the count divides evenly, the buffer is
                // already empty here and nothing is written.
                pFile = new System.IO.FileStream(m_strRealFileName + wFileNum.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                pFile.Write(os.Data(), 0, (int)(os.Size()));
                pFile.Flush();
                pFile.Close();
                os.Clear();
            }

            // The index layout is: count, pairs of key and TableAbstractData, count, then pairs of
            // batch number and record count. _RealLoadTableAbstract reads it back in exactly this
            // order.
            os.PushBackCompactUint32((UInt32)pStat.m_oMapKey2TableAbstractData.Count);
            if (pStat.m_oMapKey2TableAbstractData.Count > 0)
            {
                foreach (KeyValuePair<EUnitType, TableAbstractData> kvp in pStat.m_oMapKey2TableAbstractData)
                {
                    os.Marshal(kvp.Key);
                    os.Marshal(kvp.Value);
                }
            }
            // The counts are written even when zero, so an empty table still gives an index the
            // reader can parse.
            os.PushBackCompactUint32((UInt32)pStat.m_oMapFileIndex2Count.Count);
            if (pStat.m_oMapFileIndex2Count.Count > 0)
            {
                foreach (KeyValuePair<UInt16, UInt32> kvp in pStat.m_oMapFileIndex2Count)
                {
                    os.Marshal(kvp.Key);
                    os.Marshal(kvp.Value);
                }
            }
            // The index is written to the same name the single-file form uses, so it replaces any
            // older single-file output.
            pFile = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
            pFile.Write(os.Data(), 0, (int)(os.Size()));
            pFile.Flush();
            pFile.Close();
        }

        return true;
    }

    /// <summary>
    /// 通过键值获取其它字段信息
    /// </summary>
    public RestrictionCfg GetRestrictionCfg(EUnitType key)
    {
        // Returns a cached Cfg first. Otherwise it loads the whole table, or in split binary mode
        // just the batch that holds the key, and then looks the key up again.
        RestrictionCfg pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        if (pCfg != null)
        {
            return pCfg;
        }

        // Table是否已全部读取，如果没全部读，转按需读取。
        if (FileCount == 1 || m_bIsTabFile)
        {
            // A failed full load gives null, the same as a key that is not found.
            if (!m_bRealLoad && !RealLoad()) return null;
        }
        else
        {
            // In split mode the index gives the key's batch number. A key missing from the index
            // gives null without reading any batch.
            if (!_LoadTableAbstract()) return null;
            TableAbstractData pStatData;
            if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pStatData)) return null;
            // The result of the batch read is ignored. The lookup below decides whether a Cfg is
            // returned.
            _ReadLoadByFileIndex(m_strRealFileName, (UInt16)pStatData.m_dwIndex);
        }

        pCfg = null;
        m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }

    /// <summary>
    /// Looks up a Cfg without starting any load. The text loader uses it to find keys that already
    /// have a Cfg.
    /// </summary>
    private RestrictionCfg _GetRestrictionCfg(EUnitType key)
    {
        RestrictionCfg pCfg = null;
        bool bRet = m_oMapCfg.TryGetValue(key, out pCfg);
        if (!bRet)
        {
            return null;
        }
        return pCfg;
    }
    /// <summary>
    /// 读表
    /// </summary>
    public SortedDictionary<EUnitType, RestrictionCfg> GetAllRestrictionCfg()
    {
        // Table是否已全部读取，如果没全部读，转按需读取。
        if (!m_bRealLoad && !RealLoad()) return null;

        // Returns the table's own map object, so changes made by a caller also change the table.
        return m_oMapCfg;
    }

    /// <summary>
    /// Returns the first line of the key's rows, or 0 when the key is unknown or loading fails.
    /// Text loads store lines of 3 or more.
    /// </summary>
    public UInt32 GetLineByKey(EUnitType key)
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return 0;
        }
        else
        {
            // 如果有行文件信息，则读取行信息数据文件
            if (!_LoadTableAbstract()) return 0;
        }
        UInt32 dwLine = 0;
        if (!m_oMapKey2Line.TryGetValue(key, out dwLine)) return 0;
        return dwLine;
    }

    /// <summary>
    /// Counts entries in the key-to-line map, which has one entry per key. In split mode the count
    /// comes from the index alone.
    /// </summary>
    public UInt32 GetCount()
    {
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return 0;
        }
        else
        {
            // 如果有行文件信息，则读取行信息数据文件
            if (!_LoadTableAbstract()) return 0;
        }
        return (UInt32)m_oMapKey2Line.Count;
    }

    /// <summary>
    /// Sets key to EUT_INVALID before any check, so every false return leaves that value.
    /// </summary>
    public bool GetKeyByLine(UInt32 dwLine, out EUnitType key)
    {
        key = EUnitType.EUT_INVALID;
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad && !RealLoad()) return false;
        }
        else
        {
            // 如果有行文件信息，则读取行信息数据文件
            if (!_LoadTableAbstract()) return false;
        }

        // Only first lines of key blocks are in this map. A later row of the same key returns
        // false.
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key)) return false;

        return true;
    }
    /// <summary>
    /// 按行顺序输出所有TableCfg。
    /// </summary>
    public SortedDictionary<UInt32, RestrictionCfg> GetAllTableCfgSortByLine()
    {
        // A full load is done first, so in split mode every batch is read. The GetRestrictionCfg
        // calls below then hit the cache.
        if (!m_bRealLoad && !RealLoad()) return null;

        // Being keyed by line in a SortedDictionary, the result comes out in ascending line order.
        // Keys without a Cfg are left out.
        SortedDictionary<UInt32, RestrictionCfg> tmpCfgVector = new SortedDictionary<UInt32, RestrictionCfg>();
        foreach (KeyValuePair<UInt32, global::EUnitType> kvp in m_oMapLine2Key)
        {
            RestrictionCfg tmpCfg = GetRestrictionCfg(kvp.Value);
            if (tmpCfg != null)
            {
                tmpCfgVector.Add(kvp.Key, tmpCfg);
            }
        }
        return tmpCfgVector;
    }

    public bool HasRealLoad { get { return m_bRealLoad; } }

    public string GetFileName() { return m_strFileName; }

    /// <summary>
    /// Null until a load or index read succeeds. After that it holds whichever name worked, plain
    /// or suffixed.
    /// </summary>
    public string GetRealFileName() { return m_strRealFileName; }

    /// <summary>
    /// Reads one batch of key/Cfg pairs into m_oMapCfg and marks it loaded. The index must already
    /// be loaded, because it supplies the record count.
    /// </summary>
    private bool _ReadLoadByFileIndex(String strFilePath, UInt16 wFileIndex)
    {
        // Batch numbers start at 1, so 0 is rejected.
        if (wFileIndex == 0) return false;
        if (m_oTableAbstract == null) return false;

        Boolean bLoaded = false;
        // A batch already read is skipped. This stops duplicate keys when several lookups hit the
        // same batch.
        if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded) return true;
        UInt32 dwCount = 0;
        m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
        // A batch that is missing from the index, or has a count of 0, is marked loaded without
        // opening any file.
        if (dwCount <= 0)
        {
            m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }

        CLogProcessor.Instance().LOG_INF("RestrictionTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        // 载入
        COctetsStream os = new COctetsStream();
        // Puts the batch number after ".txt". With batch 2, "Restriction.txt.bytes" becomes
        // "Restriction.txt2.bytes", which matches the names CreateOctetsFile writes. A path
        // without ".txt." is not changed.
        String strRealFilePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!m_pFileReader.ReadOctetsFile(strRealFilePath, os))
        {
            CLogProcessor.Instance().LOG_INF("RestrictionTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }

        try
        {
            // Exactly the indexed count of pairs is read. A short file makes UnMarshal throw, and
            // the read fails.
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                // 组织数据
                global::EUnitType key = global::EUnitType.EUT_INVALID;
                // A new Cfg for each record. Reusing one object would make every key share the
                // last record's data.
                RestrictionCfg pCfg = new RestrictionCfg();
                os.UnMarshal(ref key);
                // A key already in m_oMapCfg makes Add throw. The catch below turns that into a
                // false return.
                os.UnMarshal(pCfg);
                //这里面会有具体的数据
                m_oMapCfg.Add(key, pCfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("RestrictionTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // The batch is marked loaded only after all its records are read, so a failed batch can be
        // read again later.
        m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
        return true;
    }

    /// <summary>
    /// Reads the index of a split binary table and fills the key/line maps from it. It applies only
    /// when FileCount is above 1 and the source is binary.
    /// </summary>
    private bool _RealLoadTableAbstract(String strFilePath)
    {
        // The index is read at most once. Later calls reuse it whatever path is passed.
        if (m_oTableAbstract != null) return true;
        if (FileCount == 1) return false;
        if (m_bIsTabFile) return false;
        if (strFilePath == String.Empty) return false;

        RestrictionTableAbstract pTableAbstract = new RestrictionTableAbstract();
        
        CLogProcessor.Instance().LOG_INF("RestrictionTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

        // 载入
        COctetsStream os = new COctetsStream();
        if (!m_pFileReader.ReadOctetsFile(strFilePath, os))
        {
            CLogProcessor.Instance().LOG_CRI("RestrictionTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }

        try
        {
            // 组织数据
            UInt32 dwCount = 0;
            // The first count is the number of key records, followed by that many key and
            // TableAbstractData pairs.
            os.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                global::EUnitType key = global::EUnitType.EUT_INVALID;
                TableAbstractData pStat = new TableAbstractData();
                os.UnMarshal(ref key);
                os.UnMarshal(pStat);
                pTableAbstract.m_oMapKey2TableAbstractData.Add(key, pStat);
            }
            // The second count is the number of batches, each a batch number and its record count.
            os.PopFrontCompactUint32(ref dwCount);
            for (UInt32 i = 0; i < dwCount; ++i)
            {
                UInt16 wKey = 0;
                UInt32 dwValue = 0;
                os.UnMarshal(ref wKey);
                os.UnMarshal(ref dwValue);
                pTableAbstract.m_oMapFileIndex2Count.Add(wKey, dwValue);
                // Every batch listed starts as not loaded, so batches are read on demand as
                // lookups need them.
                pTableAbstract.m_oMapFileIndex2Loaded.Add(wKey, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("RestrictionTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        // The index is stored only after the whole parse succeeds. A failure leaves
        // m_oTableAbstract null, and the next call can try again.
        m_oTableAbstract = pTableAbstract;
        // Copying lines from the index lets GetLineByKey, GetKeyByLine and GetCount work without
        // reading any batch.
        foreach (KeyValuePair<global::EUnitType, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
            m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
        }
        return true;
    }
    /// <summary>
    /// 获得表的抽象信息
    /// </summary>
    public RestrictionTableAbstract TableAbstract { get { return m_oTableAbstract; } }
    /// <summary>
    /// Index of a split binary table. It holds two maps keyed by batch number (from 1) and one
    /// keyed by table key.
    /// </summary>
    public class RestrictionTableAbstract
    {
        /// <summary>
        /// Tracks which batches are in m_oMapCfg. _RealLoad resets these flags when it clears the
        /// Cfg map.
        /// </summary>
        public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
        /// <summary>
        /// Number of key/Cfg records in each batch file, written by CreateOctetsFile and used as
        /// the read count.
        /// </summary>
        public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
        /// <summary>
        /// For each key, its batch number and the first line of its text rows.
        /// </summary>
        public SortedDictionary<EUnitType, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<EUnitType, TableAbstractData>();
    }
    /// <summary>
    /// 检验表格的合法性。
    /// 程序定义的规则和查表结果不一致等等。
    /// </summary>
    public bool Check()
    {
        return true;
    }
    /// <summary>
    /// 初始化自定义数据，在这里可以实现一些用户自定义进程。
    /// 例如：需要为某些字段产生使用内存结构！
    /// </summary>
    public void InitUserData()
    {
    }
}
