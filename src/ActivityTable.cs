/*
 * Loads activity configuration records keyed by a ushort login-day value. It either parses a
 * tab-separated text table or unmarshals a binary octets file, and can convert a parsed text table
 * into that binary form. Load only records the reader, name and format; the actual read happens in
 * RealLoad, at once or on the first query. RealLoad and _LoadTableAbstract first try the given
 * name, then a name with the manager's suffix inserted before the extension, and remember
 * whichever worked. When the static FileCount is above 1, binary data is split into numbered part
 * files plus an index file, and key queries load the index and then only the part holding the
 * requested key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using OBBENOR;
//--------------------------------------------
public class ActivityTable
{
    /// <summary>
    /// Table manager whose m_strTableFileNameSuffix is inserted into the file name when the name as
    /// given fails to load.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
	private string m_strRealFileName;//strFileName may not be the real filename, because def _new or _test files
	/// <summary>
	/// Set once the whole table is in memory; _RealLoad returns at once while it is true, and
	/// loading single parts in split mode never sets it.
	/// </summary>
	private bool m_bRealLoad;
    /// <summary>
    /// Chooses text parsing (true) or binary octets loading (false); also gates CreateOctetsFile,
    /// which only runs for text tables.
    /// </summary>
    private bool m_bIsTabFile;
    /// <summary>
    /// Reader used for every file access, both text and octets.
    /// </summary>
    private IFileReader m_pFileReader;
    
    /// <summary>
    /// Source line of each record's key; in split mode filled from the index file, so line queries
    /// work before any part file is read.
    /// </summary>
    private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
    /// <summary>
    /// Inverse of m_oMapKey2Line, mapping a source line back to its key.
    /// </summary>
    private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
    /// <summary>
    /// Loaded records by key; in split mode this holds only the parts loaded so far.
    /// </summary>
    private SortedDictionary<ushort, ActivityConf> m_oMapCfg = new SortedDictionary<ushort, ActivityConf>();
    
    //-------------------------数据存储为Octets格式-------------------------
    public static uint FileCount = 1;// 文件分表个数 1个则不分文件
    /// <summary>
    /// Index of split storage; stays null when FileCount is 1 or the table is text, since
    /// _RealLoadTableAbstract refuses those cases.
    /// </summary>
    private ActivityTableAbstract m_oTableAbstract;
    
    //LoadTableAbstract
    private bool _LoadTableAbstract()
    {
        //strFileName may be a temp file, not the true file; so need try more many times.
        if (this.m_oTableAbstract != null && this.m_strRealFileName != null)
        {
            // Index already loaded and the working name known, so no file is touched again.
            return true;
        }
        if(this._RealLoadTableAbstract(this.m_strFileName))
        {
            this.m_strRealFileName = this.m_strFileName;
            return true;
        }


        string strPath = string.Empty;
        // Alternate name: the suffix goes before the last extension, or before the last two when
        // the last is "bytes". With suffix "new", "act.txt" becomes "act_new.txt", "act.txt.bytes"
        // becomes "act_new.txt.bytes", "act.bytes" becomes "act_new.bytes", and "act" becomes
        // "act_new".
        int i = this.m_strFileName.LastIndexOf('.');
        if (i >= 0)
        {
            if (this.m_strFileName.Substring(i + 1) == "bytes")// if is *.def.bytes
            {
                int index = this.m_strFileName.Substring(0, i).LastIndexOf('.');
                if (index >= 0)
                {
                    i = index;// when is *.def.bytes, change i to index
                }
            }
            strPath = this.m_strFileName.Substring(0, i) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + this.m_strFileName.Substring(i);
        }
        else
        {
            strPath = this.m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
        }
        if (this._RealLoadTableAbstract(strPath))
        {
            // Remember the name that worked so part files are later located relative to it.
            this.m_strRealFileName = strPath;
            return true;
        }

        return false;
    }
    
    // 核心加载函数，所有对外的接口，一旦涉及到加载，都间接调用本函数
    public bool RealLoad()
    {
		//strFileName may be a temp file, not real filename, _new or _test
		if(this._RealLoad(m_strFileName))
		{
			// Working name recorded so CreateOctetsFile and later split lookups use the file that
			// actually loaded.
			m_strRealFileName = m_strFileName;
			return true;
		}


        // Same alternate-name derivation as _LoadTableAbstract; e.g. suffix "test" turns "act.txt"
        // into "act_test.txt".
        string strPath = string.Empty;
        int i = m_strFileName.LastIndexOf('.');
        if(i >= 0)
        {
            if (this.m_strFileName.Substring(i + 1) == "bytes")// if is *.def.bytes
            {
                int index = this.m_strFileName.Substring(0, i).LastIndexOf('.');
                if (index >= 0)
                {
                    i = index;// when is *.def.bytes, change i to index
                }
            }
            strPath = m_strFileName.Substring(0, i) + "_" + this.m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(i);
        }
        else
        {
            strPath = m_strFileName + "_" + this.m_oTableMgr.m_strTableFileNameSuffix;
        }
		if(this._RealLoad(strPath))
		{
			m_strRealFileName = strPath;
			return true;
		}


        return false;
    }

    /// <summary>
    /// Loads one named file; the fallback to the suffixed name and the recording of
    /// m_strRealFileName are done by RealLoad, not here.
    /// </summary>
    public bool _RealLoad(string strFileName)
    {
        // Whole table already in memory; no reload.
        if (this.m_bRealLoad)
        {
            return true;
        }

        if (strFileName == string.Empty)
        {            
            return false;
        }
        m_oMapCfg.Clear();// Load时，首先清除上次载入的数据
        // Every part is flagged unloaded so a split reload reads each part again instead of
        // skipping it.
        if (this.m_oTableAbstract != null)
        {
            // Keys are copied into a list first so the dictionary is not enumerated while its
            // values are being set.
            foreach (ushort wIndex in new List<ushort>(this.m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
            {
                this.m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
            }
        }

        CLogProcessor.Instance().LOG_INF("ActivityTable::Load, Begin Load file '{0}'", strFileName);
        
        // 根据是Txt表，还是Octets格式，进行不同的载入方式
        if(this.m_bIsTabFile == false)
        {
            if (FileCount == 1)
            {                
                COctetsStream stream = new COctetsStream();
                if (!this.m_pFileReader.ReadOctetsFile(strFileName, stream))
                {
                    CLogProcessor.Instance().LOG_INF("ActivityTable::Load, Load file '{0}' fail", strFileName);
                    return false;
                }
                try
                {
                    // Unmarshal order must match the Marshal order in CreateOctetsFile:
                    // key-to-line, line-to-key, then records.
                    stream.UnMarshal(this.m_oMapKey2Line);
                    stream.UnMarshal(this.m_oMapLine2Key);
                    stream.UnMarshal(this.m_oMapCfg);
                }
                catch (Exception)
                {
                    // Any unmarshal exception ends the load with false and m_bRealLoad left unset,
                    // so a later query tries again.
                    CLogProcessor.Instance().LOG_CRI("ActivityTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
                    return false;
                }
            }
            else// 分文件存储
            {
                // Every part listed in the index is read here, turning the per-key lazy loading
                // into a full load.
                if (!this._RealLoadTableAbstract(strFileName))
                {
                    CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
                    return false;
                }
                foreach (KeyValuePair<ushort, uint> p in this.m_oTableAbstract.m_oMapFileIndex2Count)
                {
                    if (!this._ReadLoadByFileIndex(strFileName, p.Key))
                    {
                        CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, p.Key);
                        return false;
                    }
                }
            }

            // Set only after the single file or every part was read without error.
            m_bRealLoad = true;
        }
        else// 从Txt表中
        {            
            string strFileData = this.m_pFileReader.ReadFile(strFileName);

            // A missing or empty text file counts as a failed load.
            if (strFileData == null || strFileData.Equals(string.Empty))
            {
                CLogProcessor.Instance().LOG_INF("ActivityTable::Load, Load file '{0}' fail", strFileName);
                return false;
            }

            TxtTabFile tabFile = new TxtTabFile(false);

            if (tabFile.LoadContent(strFileData) == false)
            {
                CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
                return false;
            }
            // Key of the record the previous row belonged to; rows with an empty or repeated
            // DayOfLogin attach their item columns to it.
            ushort pre_DayOfLogin = 0;
            for (int i = 0; i < tabFile.GetRowCount(); ++i)
            {
                string dayOfLoginValue;
                // The raw cell text tells an empty cell apart from a written value, since the
                // numeric read below supplies 0 as its default.
                tabFile.GetUtf16StringWithoutEmpty(i, "DayOfLogin", string.Empty, out dayOfLoginValue);
                ushort DayOfLogin;
                tabFile.GetUInt16(i, "DayOfLogin", (ushort)0, out DayOfLogin);

                // An empty DayOfLogin in the first row is taken as an empty table: it is marked
                // loaded and succeeds with no records.
                if (dayOfLoginValue == string.Empty && i == 0)
                {
                    // Reported row is the row index plus 3, so row 0 is reported as 3, the same
                    // offset stored in the line maps.
                    CLogProcessor.Instance().LOG_INF("ActivityTable::Load, Column name 'DayOfLogin' is empty in Row {0}!", i + 3);
                    this.m_bRealLoad = true;
                    return true;
                }

                ActivityConf pCfg = null;

                // A new record starts on the first row or when a non-empty DayOfLogin differs from
                // the previous row's; cells "1", "", "1", "2" give record 1 from rows 0-2 and
                // record 2 from row 3.
                if ((dayOfLoginValue != string.Empty && pre_DayOfLogin != DayOfLogin) || i == 0)
                {
                    // A key that returns after another key has started, e.g. "1", "2", "1", fails
                    // the whole load as a duplicate.
                    if (this._GetActivityConf(DayOfLogin) != null)
                    {
                        CLogProcessor.Instance().LOG_CRI("ActivityTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, DayOfLogin);
                        return false;
                    }

                    pCfg = new ActivityConf();

                    pCfg.m_wDayOfLogin = DayOfLogin;					              
                    tabFile.GetInt32(i, "LoginReceiveGold", 0, out pCfg.m_nLoginReceiveGold);	

                    tabFile.GetUInt32(i, "LoginReceiveYuanBao", 0, out pCfg.m_dwLoginReceiveYuanBao);	

                    tabFile.GetUInt32(i, "ChargeCount", 0, out pCfg.m_dwChargeCount);	

                    tabFile.GetUInt32(i, "DailyChargeCount", 0, out pCfg.m_dwDailyChargeCount);	

                    tabFile.GetInt32(i, "ChargeReceiveGold", 0, out pCfg.m_nChargeReceiveGold);	

                    tabFile.GetUInt32(i, "ChargeReceiveYuanBao", 0, out pCfg.m_dwChargeReceiveYuanBao);	

                    tabFile.GetUtf16String(i, "TaskTheme1", string.Empty, out pCfg.m_strTaskTheme1);	

                    string theme1TaskID;
                    tabFile.GetUtf16StringWithoutEmpty(i, "Theme1TaskID", string.Empty, out theme1TaskID);
                    // The cell is split on '|' into the task ID list; a false result from
                    // StringUtility.ToArray aborts the whole load.
                    if (!StringUtility.ToArray(theme1TaskID, '|', pCfg.m_oTheme1TaskID))
                    {
                        CLogProcessor.Instance().LOG_CRI("ActivityTable::Load, Column name 'Theme1TaskID' is error in Row {0}!", i + 3);
                        return false;
                    }

                    tabFile.GetUtf16String(i, "TaskTheme2", string.Empty, out pCfg.m_strTaskTheme2);
					
                    string theme2TaskID;
                    tabFile.GetUtf16StringWithoutEmpty(i, "Theme2TaskID", string.Empty, out theme2TaskID);
                    if (!StringUtility.ToArray(theme2TaskID, '|', pCfg.m_oTheme2TaskID))
                    {
                        CLogProcessor.Instance().LOG_CRI("ActivityTable::Load, Column name 'Theme2TaskID' is error in Row {0}!", i + 3);
                        return false;
                    }

                    tabFile.GetUInt16(i, "PackageID", (ushort)0, out pCfg.m_wPackageID);	

                    tabFile.GetUInt32(i, "PackagePrice", 0, out pCfg.m_dwPackagePrice);	

                    string levelString;
                    tabFile.GetUtf16StringWithoutEmpty(i, "LevelTaskID", string.Empty, out levelString);
                    if (!StringUtility.ToArray(levelString, '|', pCfg.m_oLevelTaskID))
                    {
                        CLogProcessor.Instance().LOG_CRI("ActivityTable::Load, Column name 'LevelTaskID' is error in Row {0}!", i + 3);
                        return false;
                    }

                    string gradeString;
                    tabFile.GetUtf16StringWithoutEmpty(i, "FightingGradeTaskID", string.Empty, out gradeString);
                    if (!StringUtility.ToArray(gradeString, '|', pCfg.m_oFightingGradeTaskID))
                    {
                        CLogProcessor.Instance().LOG_CRI("ActivityTable::Load, Column name 'FightingGradeTaskID' is error in Row {0}!", i + 3);
                        return false;
                    }

                    this.m_oMapCfg[pCfg.m_wDayOfLogin] = pCfg;
                    this.m_oMapKey2Line[pCfg.m_wDayOfLogin] = (uint)(i + 3);
                    this.m_oMapLine2Key[(uint)(i + 3)] = pCfg.m_wDayOfLogin;
                }
                else
                {
                    // Continuation row: its item columns belong to the previous record.
                    DayOfLogin = pre_DayOfLogin;
                }

                // Fetched from the map so the new-record and continuation cases share the item
                // handling below.
                pCfg = this._GetActivityConf(DayOfLogin);

                bool bDataExist = false;

                // One login reward item per row; further rows add more items to the same record.
                ItemChangeInfo pLoginRecordItemsInfo=new ItemChangeInfo();
                string loginReceiveItemIDString;
                tabFile.GetUtf16StringWithoutEmpty(i, "LoginReceiveItemID", string.Empty, out loginReceiveItemIDString);
                // Item columns are optional on every row; an empty ID cell adds nothing.
                bDataExist = loginReceiveItemIDString != string.Empty;
                if (bDataExist)
                {					
                    tabFile.GetUInt32(i, "LoginReceiveItemID", 0, out pLoginRecordItemsInfo.m_dwItemID);
					
                    tabFile.GetUInt16(i, "LoginReceiveItemDelta", (ushort)0, out pLoginRecordItemsInfo.m_wItemDelta);

                    pCfg.m_oLoginReceiveItems.Add(pLoginRecordItemsInfo);
                }

                ItemChangeInfo pInfo = new ItemChangeInfo();
                string chargeReceiveItemIDString;
                tabFile.GetUtf16StringWithoutEmpty(i, "ChargeReceiveItemID", string.Empty, out chargeReceiveItemIDString);
                bDataExist = chargeReceiveItemIDString != string.Empty;
                if (bDataExist)
                {					
                    tabFile.GetUInt32(i, "ChargeReceiveItemID", 0, out pInfo.m_dwItemID);
					
                    tabFile.GetUInt16(i, "ChargeReceiveItemDelta", (ushort)0, out pInfo.m_wItemDelta);

                    pCfg.m_oChargeReceiveItems.Add(pInfo);
                }
				// Remember this row's key for the next row's continuation check.
				pre_DayOfLogin = pCfg.m_wDayOfLogin;
            }
            this.m_bRealLoad = true;
        }
        return true;
    }
    //-------------------------表定义自动生成模式-------------------------
    /// <summary>
    /// 加载表数据
    /// </summary>
    /// <param name="oTableMgr">表管理器</param>
    /// <param name="pFileReader">文件管理器</param>
    /// <param name="strFileName">表文件名</param>
    /// <param name="bRealLoad">表是否真正进行载入操作</param>
    /// <param name="bIsTabFile">表是否为Tab格式源文件，否则按Octets格式载入</param>    
    public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
    {
        // Only stores the settings; nothing is read unless bRealLoad is true, otherwise the first
        // query triggers RealLoad.
        this.m_oTableMgr = oTableMgr;
        this.m_strFileName = strFileName;
        this.m_pFileReader = pFileReader;
        this.m_bIsTabFile = bIsTabFile;
        if (bRealLoad)
        {
            return this.RealLoad();
        }
        return true;
    }

    // 转换为octets格式文件。此函数需要以Tab格式表格调用
    public bool CreateOctetsFile()
    {
        // Binary output is produced only from a parsed text table.
        if (this.m_bIsTabFile == false)
        {
            return false;
        }
        
        // 调用此函数前必须调用Load载入
        if (this.m_bRealLoad == false)
        {
            // Loads the text table if needed, which also sets m_strRealFileName used for the
            // output names below.
            if (!this.RealLoad())
            {
                return false;
            }
        }

        if (FileCount == 1)
        {            
            // 进行序列化
            COctetsStream stream = new COctetsStream();                        

            // Write order mirrors the read order in the single-file branch of _RealLoad.
            stream.Marshal(this.m_oMapKey2Line);
            stream.Marshal(this.m_oMapLine2Key);
            stream.Marshal(this.m_oMapCfg);
            
            //存成文件
            FileStream fileStream = new FileStream(this.m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
            // Output is the real name plus ".bytes", e.g. "act.txt" gives "act.txt.bytes".
            fileStream.Write(stream.Data(), 0, (int)stream.Size());
            fileStream.Flush();
            fileStream.Close();
     
        }
        else// 转换成多个文件存储，同时保存除了Txt行数为值的Map
        {
            ActivityTableAbstract oTableAbstract = new ActivityTableAbstract();

            uint dwMaxFileLineCount = 0;//每个文件最大行数
            // Per-part capacity is the record count divided by FileCount, rounded up; 10 records
            // with FileCount 3 give 4, so parts 1 to 3 hold 4, 4 and 2.
            if ((this.m_oMapCfg.Count % FileCount) == 0)
            {
                dwMaxFileLineCount = (uint)this.m_oMapCfg.Count / FileCount;
            }
            else
            {
                dwMaxFileLineCount = (uint)this.m_oMapCfg.Count / FileCount + 1;
            }
                     
            COctetsStream stream = new COctetsStream();

            ushort wCurFileIndex = 1;//从1开始，取值范围1-65535
            uint dwCurFileCount = 0;

            FileStream fileStream = null;
            foreach (KeyValuePair<ushort, ActivityConf> p in this.m_oMapCfg)
            {
                TableAbstractData tableAbstractData = new TableAbstractData();
                // Line and part number per key become the index entry later read by
                // _RealLoadTableAbstract.
                tableAbstractData.m_dwLine = this.m_oMapKey2Line[p.Key];
                tableAbstractData.m_dwIndex = wCurFileIndex;//该条数据所在的序号
                
                // Part files carry bare key/record pairs with no count; the reader takes the count
                // from the index file.
                stream.Marshal(p.Key);// 进行序列化
                stream.Marshal(p.Value);

                oTableAbstract.m_oMapKey2TableAbstractData[p.Key] = tableAbstractData;

                ++dwCurFileCount;
                // Overwritten on each record so it ends at the part's total.
                oTableAbstract.m_oMapFileIndex2Count[wCurFileIndex] = dwCurFileCount;
                
                if (dwCurFileCount == dwMaxFileLineCount)
                {
                    // Part file named real name plus part number plus ".bytes", e.g.
                    // "act.txt2.bytes"; the loader finds it by turning ".txt." into ".txt2.".
                    fileStream = new FileStream(this.m_strRealFileName + wCurFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                    fileStream.Write(stream.Data(), 0, (int)stream.Size());
                    fileStream.Flush();
                    fileStream.Close();
                    // Cleared so the next part starts empty; the same stream later holds the
                    // index.
                    stream.Clear();
					dwCurFileCount = 0;
                    ++wCurFileIndex;
                }
            }
            // 处理分文件后最右边无法整除的那一段
            if (stream.Size() > 0)
            {
                // wCurFileIndex was already advanced past the last full part, so the remainder
                // gets the next number.
                fileStream = new FileStream(this.m_strRealFileName + wCurFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
                fileStream.Write(stream.Data(), 0, (int)stream.Size());
                fileStream.Flush();
                fileStream.Close();
                stream.Clear();
            }
                
            // 处理整合数据表
            stream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
            // Index layout: a compact count then key/TableAbstractData pairs, then a compact count
            // then part/count pairs, read back in the same order by _RealLoadTableAbstract.
            foreach (KeyValuePair<ushort, TableAbstractData> p in oTableAbstract.m_oMapKey2TableAbstractData)
            {
                stream.Marshal(p.Key);
                stream.Marshal(p.Value);
            }

            // 处理整合文件行数表
            stream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
            foreach (KeyValuePair<ushort, uint> p in oTableAbstract.m_oMapFileIndex2Count)
            {
                stream.Marshal(p.Key);
                stream.Marshal(p.Value);
            }
            
            fileStream = new FileStream(this.m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);// 打开不带ShareWrite，防止自动生成过程中伫留FileStream未Close
            // The index takes real name plus ".bytes", the same name the single-file format uses.
            fileStream.Write(stream.Data(), 0, (int)stream.Size());
            fileStream.Flush();
            fileStream.Close();
        
        }

        return true;
    }    

    //-------------------------根据ID获取记录-------------------------
    // 外部所有对特定key的访问接口，都便利运用属性 m_bRealLoad,可节省一次函数调用

    // 获取当前key对应的配置内容，如果该配置项没找到，则返回null
    public ActivityConf GetActivityConf(ushort key)
    {                 
        // 先查询是否已有该key列，查询成功则返回其值
        ActivityConf pCfg = null;

        // Fast path with no loading when the record is already in memory.
        if (this.m_oMapCfg.TryGetValue(key, out pCfg) == true
            && pCfg != null)
        {
            return pCfg;
        }

        // 处理不同的载入方式
        if (FileCount == 1 || this.m_bIsTabFile)
        {            
            // 尝试进行整体资源载入。如果没载入，则进行载入，并调用本函数。第二次调用本函数必然成功。
            if (this.m_bRealLoad == false)
            {
                // Once the table is loaded, a missing key is not retried and the lookup below
                // returns null.
                if (!this.RealLoad())
                {
                    return null;
                }
            }
        }
        else// 获取某一key所在的特定文件，并进行该文件的载入
        {            
            // 先载入整合表
            if (!this._LoadTableAbstract())
            {
                return null;
            }            
            TableAbstractData tableAbsData = null;
            if (!this.m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out tableAbsData))
            {
                // Key absent from the index: no part is read.
                return null;
            }
            
            // Result is ignored; a failed part read leaves the key missing, so the lookup below
            // returns null.
            this._ReadLoadByFileIndex(this.m_strRealFileName, (ushort)tableAbsData.m_dwIndex);
        }

        // 不能马上返回GetActivityConf(key),因为第一时间不一定能获得数据，需要再次查询
        pCfg = null;
        this.m_oMapCfg.TryGetValue(key, out pCfg);
        return pCfg;
    }    

    //仅仅从已加载的map里面获取，不会去加载文件
    private ActivityConf _GetActivityConf(ushort key)
    {
        // Used while parsing, where the public lookup would start another RealLoad.
        ActivityConf pCfg = null;
        if (!this.m_oMapCfg.TryGetValue(key, out pCfg))
        {
            return null;
        }
        return pCfg;
    }

    //返回key排序的map表
    public SortedDictionary<ushort, ActivityConf> GetAllActivityConf()
    {
        // 先载入整个文件
        if (this.m_bRealLoad == false)
        {
            // In split mode RealLoad reads every part.
            if (!this.RealLoad())
            {
                return null;
            }
        }

        // The internal map itself is returned, so changes made by the caller affect this table.
        return this.m_oMapCfg;
    }

    //-------------------------与行数有关的访问接口-------------------------
    // 根据Key获取行数，如果没有，则返回0
    public uint GetLineByKey(ushort key)
    {
        // Split mode needs only the index, which already fills the key and line maps.
        if (FileCount == 1 || this.m_bIsTabFile)
        {
            // 尝试进行整体资源载入。如果没载入，则进行载入，并调用本函数。第二次调用本函数必然成功。
            if (this.m_bRealLoad == false)
            {
                if (!this.RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
            if (!this._LoadTableAbstract())
            {
                return 0;
            }
        }

        uint dwLine = 0;
        if (!this.m_oMapKey2Line.TryGetValue(key, out dwLine))
        {
            // 0 stands for not found; stored lines start at 3.
            return 0;
        }
        return dwLine;
    }

    public uint GetCount()
    {
        if (FileCount == 1 || this.m_bIsTabFile)
        {
            // 尝试进行整体资源载入。如果没载入，则进行载入，并调用本函数。第二次调用本函数必然成功。
            if (this.m_bRealLoad == false)
            {
                if (!this.RealLoad())
                {
                    return 0;
                }
            }
        }
        else
        {
            if (!this._LoadTableAbstract())
            {
                return 0;
            }
        }

        // Counted from the key-to-line map, so split mode counts keys without reading any part.
        return (uint)(this.m_oMapKey2Line.Count);
    }

    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        // key stays 0 whenever false is returned.
        key = 0;
        // 处理不同的载入方式
        if (FileCount == 1 || this.m_bIsTabFile)
        {
            // 尝试进行整体资源载入。如果没载入，则进行载入，并调用本函数。第二次调用本函数必然成功。
            if (this.m_bRealLoad == false)
            {
                if (!this.RealLoad())
                {
                    return false;
                }
            }
        }
        else
        {
            if (!this._LoadTableAbstract())
            {
                return false;
            }
        }

        // 现要查询Map映射是否已有该行数
        if (!this.m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }
        return true;
    }

    //返回按Line排序的(int,ActivityConf)map表
    public SortedDictionary<uint, ActivityConf> GetAllTableCfgSortByLine()
    {
        // 先整体载入内容
        if (this.m_bRealLoad == false)
        {
            if (!this.RealLoad())
            {
                return null;
            }
        }

        // A new map on each call, holding the same record objects.
        SortedDictionary<uint, ActivityConf> mapLine = new SortedDictionary<uint, ActivityConf>();
        foreach (KeyValuePair<uint, ushort> p in this.m_oMapLine2Key)
        {
            // Goes through the public lookup; records already in memory are found on its fast
            // path.
            ActivityConf pCfg = this.GetActivityConf(p.Value);
            if (pCfg != null)
            {
                mapLine.Add(p.Key, pCfg);
            }
        }
        return mapLine;
    }

    //-------------------------其他-------------------------

    public bool HasRealLoad
    {
        get
        {
            // True only after a full load; partial split loading leaves it false.
            return this.m_bRealLoad;
        }
    }
    public String GetFileName()
    {
        return this.m_strFileName;
    }
	public string GetRealFileName() {
		// Null until a load succeeds through RealLoad or _LoadTableAbstract.
		return this.m_strRealFileName;
	}

    // 按照文件索引进行该文件中的资源载入
    private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
    {
        // Part numbers start at 1, so 0 is rejected.
        if (wFileIndex == 0)
        {
            return false;
        }

        // The index must be loaded first to know each part's record count.
        if (this.m_oTableAbstract == null)
        {
            return false;
        }

        //  看该文件是否已经载入了，如果已载入，则直接返回成功
        bool bLoaded = false;
        if (this.m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded))
        {
            if (bLoaded == true)
            {
                return true;
            }
        }

        //  获取需要载入行数
        uint dwReadCount = 0;
        this.m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwReadCount);
        if (dwReadCount == 0)// 如果该文件行数为0，则表示该文件不存在或为空，直接返回成功
        {
            this.m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
            return true;
        }
        
        //开始进行文件的载入   
        CLogProcessor.Instance().LOG_INF("ActivityTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

        COctetsStream stream = new COctetsStream();
        // Part name formed by inserting the number after ".txt", e.g. "act.txt.bytes" with part 3
        // gives "act.txt3.bytes"; a name without ".txt." stays unchanged.
        string strFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
        if (!this.m_pFileReader.ReadOctetsFile(strFileName, stream))
        {
            CLogProcessor.Instance().LOG_INF("ActivityTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
            return false;
        }
        try
        {
            // Exactly the count from the index is read, because part files hold no count of their
            // own.
            for (uint i = 0; i < dwReadCount; ++i)
            {
                ushort key = 0;
                ActivityConf pCfg = new ActivityConf();
                stream.UnMarshal(ref key);
                stream.UnMarshal(pCfg);
                // Add throws when the key is already present; the catch logs that as an unmarshal
                // error and returns false.
                this.m_oMapCfg.Add(key, pCfg);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ActivityTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
            return false;
        }

        // Flag set only after every record of the part was read, so a failed part is read again on
        // the next lookup.
        this.m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

        return true;        
    }

    // 数据整合文件载入
    public class ActivityTableAbstract
    {
        /// <summary>
        /// Part number to whether its records are already in m_oMapCfg.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();    // 文件加载表     
        /// <summary>
        /// Part number to its record count.
        /// </summary>
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();     // 记录数表      
        /// <summary>
        /// Key to its source line and part number.
        /// </summary>
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }
    /// <summary>
    /// Reads the index file at the given path; the fallback to a suffixed name is added by
    /// _LoadTableAbstract.
    /// </summary>
    private bool _RealLoadTableAbstract(string strFilePath)
    {
        if (this.m_oTableAbstract != null)
        {
            return true;
        }

        if (FileCount == 1)// 如果是单文件存储，则无整合文件
        {
            return false;
        }

        if (this.m_bIsTabFile)// 载入非Octets文件
        {
            return false;
        }
        
        if (strFilePath == string.Empty)
        {
            return false;
        }

        // Built in a local and stored only after a full parse, so a failed read leaves
        // m_oTableAbstract null and later calls try again.
        ActivityTableAbstract oTableAbstract = new ActivityTableAbstract();
            
        CLogProcessor.Instance().LOG_INF("ActivityTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
        
        // 启动文件流，进行Octets文件二进制载入
        COctetsStream stream = new COctetsStream();
        if (!this.m_pFileReader.ReadOctetsFile(strFilePath, stream))
        {
            CLogProcessor.Instance().LOG_CRI("ActivityTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
            return false;
        }
        try
        {   
            uint dwCount = 0;
            // Key entries are read first, then part counts, in the order CreateOctetsFile wrote
            // them.
            stream.PopFrontCompactUint32(ref dwCount);
            // 处理整合数据表
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                TableAbstractData data = new TableAbstractData();
                stream.UnMarshal(ref key);
                stream.UnMarshal(data);
                oTableAbstract.m_oMapKey2TableAbstractData.Add(key, data);
            }

            // 处理整合文件行数表
            stream.PopFrontCompactUint32(ref dwCount);
            for (uint i = 0; i < dwCount; ++i)
            {
                ushort key = 0;
                uint data = 0;
                stream.UnMarshal(ref key);
                stream.UnMarshal(ref data);
                oTableAbstract.m_oMapFileIndex2Count.Add(key, data);
                // Every listed part starts flagged unloaded.
                oTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
            }
        }
        catch (Exception)
        {
            CLogProcessor.Instance().LOG_CRI("ActivityTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
            return false;
        }

        //进行映射表的初始化
        this.m_oTableAbstract = oTableAbstract;        
        // Key and line maps are filled from the index, so line queries work before any part is
        // read.
        foreach (KeyValuePair<ushort, TableAbstractData> p in this.m_oTableAbstract.m_oMapKey2TableAbstractData)
        {
            this.m_oMapKey2Line[p.Key] = p.Value.m_dwLine;
            this.m_oMapLine2Key[p.Value.m_dwLine] = p.Key;
        }

        return true;
    }

    // 得到TableAbstract表，主要用于确定分表的数量，信息和设置flag用通知一些功能做分表加载。
    public ActivityTableAbstract TableAbstract
    {
        get
        {
            // Null until a split index has loaded; always null for text tables or when FileCount
            // is 1.
            return m_oTableAbstract;
        }
    }
    
    //-------------------------Check-------------------------
    public bool Check()
    {
        return true;
    }

    public void InitUserData()
    {
    }
}
