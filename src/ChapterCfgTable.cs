/*
 * Loads a chapter configuration table from either a tab-separated text file or pre-marshalled
 * binary data, and keeps CampaignChapter entries keyed by a 16-bit key along with two maps between
 * keys and source line numbers. Load records the reader and file name and can load at once;
 * otherwise each getter loads lazily on first use. CreateOctetsFile turns a loaded text table into
 * binary output: one file, or, when FileCount is not 1, numbered chunk files plus an index file of
 * key-to-line/chunk data and per-chunk counts. In split binary mode the index is read first and
 * chunks are pulled in per key on demand. FileCount is static and shared by every instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using OBBENOR;

/// <summary>
/// Holds one loaded table; every public getter checks m_bRealLoad or the split index and loads as
/// needed before answering.
/// </summary>
public class ChapterCfgTable  
{
  //实际的对象.
  protected CTableMgr m_oTableMgr;
  //带TABLEDIR目录的文件名.
  protected string m_strFileName;
  //包括分文件的文件名.
  protected string m_strRealFileName;
  //是否已经加载了.
  protected bool m_bRealLoad;
  //是否tab表格.
  protected bool m_bIsTabFile;
  /// <summary>
  /// Supplies both the text and the binary reads; it is only set by Load, so Load must run before
  /// any loading path.
  /// </summary>
  protected IFileReader m_pFileReader;

  //类的属性基本信息.
  //所有数据集合,key[表里的Key值] 例如: Key=ActivityHallID+ActivityID ActivityHallID*100+ActivityID
  protected SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();
  /// <summary>
  /// Reverse of m_oMapKey2Line, written alongside it by the text parser, the binary unmarshal and
  /// the index loader.
  /// </summary>
  protected SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();
  //Value:所有数据集合.
  protected SortedDictionary<ushort, CampaignChapter> m_oMapCfg = new SortedDictionary<ushort, CampaignChapter>();
  //生成分文件表格时的分文件的基本信息.
  protected ChapterCfgTableAbstract m_oTableAbstract;

  /// <summary>
  /// A value of 1 means single-file binary; any other value switches both CreateOctetsFile and
  /// binary reads to the chunked layout, for all instances at once.
  /// </summary>
  public static UInt32 FileCount = 1;

  /// <summary>
  /// Finds the split index file, first under the plain name, then with the table manager suffix
  /// inserted; it returns early once an index and its resolved name are both known.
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

    string strRealFileName = string.Empty;
    // Worked example with suffix "SE": "Chapter.txt.bytes" has "bytes" after the last dot, so the
    // insert point moves back one dot and gives "Chapter_SE.txt.bytes"; "Chapter.txt" gives
    // "Chapter_SE.txt"; a name with no dot just gets "_SE" appended.
    int tFind = m_strFileName.LastIndexOf('.');
    if (tFind >= 0)
    {
      //2013-3-11, 文件名由ExcelName_CSV_All_SE.bytes改为ExcelName_CSV_All_SE.%d.bytes
      if (m_strFileName.Substring(tFind + 1) == "bytes")
      {
        int tFind1 = m_strFileName.Substring(0, tFind).LastIndexOf('.');
        if (tFind1 >= 0)
        {
          tFind = tFind1;
        }
      }

      strRealFileName = m_strFileName.Substring(0, tFind) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(tFind);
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

  /// <summary>
  /// Uses the same two-name fallback as _LoadTableAbstract but loads the whole table; the name that
  /// worked is kept in m_strRealFileName, which CreateOctetsFile and chunk loading use as their
  /// base name.
  /// </summary>
  public bool RealLoad()
  {
    if (_RealLoad(m_strFileName))
    {
      m_strRealFileName = m_strFileName;
      return true;
    }

    string strRealFileName = string.Empty;
    int tFind = m_strFileName.LastIndexOf('.');
    if (tFind >= 0)
    {
      //2013-3-11, 文件名由ExcelName_CSV_All_SE.bytes改为ExcelName_CSV_All_SE.%d.bytes
      if (m_strFileName.Substring(tFind + 1) == "bytes")
      {
        int tFind1 = m_strFileName.Substring(0, tFind).LastIndexOf('.');
        if (tFind1 >= 0)
        {
          tFind = tFind1;
        }
      }

      strRealFileName = m_strFileName.Substring(0, tFind) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(tFind);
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

  /// <summary>
  /// Once m_bRealLoad is set, later calls return true at once, even with a different file name.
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

    // Only m_oMapCfg and the per-file loaded flags are cleared here; the key/line maps keep what an
    // earlier index load or failed attempt put in them.
    m_oMapCfg.Clear();
    if (m_oTableAbstract != null)
    {
      m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
    }
    //读地图配置表
    CLogProcessor.Instance().LOG_INF("ChapterCfgTable::Load, Begin Load file '{0}'", strFileName);
    if (!m_bIsTabFile)
    {
      // The single binary file holds key-to-line, line-to-key and the entries, in that order,
      // which is the order CreateOctetsFile marshals them.
      if (FileCount == 1)
      {
        COctetsStream pSteam = new COctetsStream();
        if(!m_pFileReader.ReadOctetsFile(strFileName, pSteam))
        {
          CLogProcessor.Instance().LOG_INF("ChapterCfgTable::Load, Load file '{0}' fail", strFileName);
          return false;
        }
        try
        {
          pSteam.UnMarshal(m_oMapKey2Line);
          pSteam.UnMarshal(m_oMapLine2Key);
          pSteam.UnMarshal(m_oMapCfg);
        }
        catch (Exception)
        {
          CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
          return false;
        }
      }
      else
      {
        //处理分文件的情况.
        if (!_RealLoadTableAbstract(strFileName))
        {
          CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
          return false;
        }
        // Loads every chunk the index lists; if any chunk fails, the method returns false with
        // m_bRealLoad still unset, so the next getter tries again.
        foreach (KeyValuePair<UInt16, uint> kvp in m_oTableAbstract.m_oMapFileIndex2Count)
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

    // Text path: a null or empty file content counts as a failed load.
    string strData = m_pFileReader.ReadFile(strFileName);
    if (strData == null || strData.Equals(string.Empty))
    {
      CLogProcessor.Instance().LOG_INF("ChapterCfgTable::Load, Load file '{0}' fail", strFileName);
      return false;
    }
    TxtTabFile pTxtTabFile = new TxtTabFile(false);
    if (!pTxtTabFile.LoadContent(strData))
    {
      CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
      return false;
    }

    //构造临时变量.
    UInt16 wOldKey = 0;
    // A row starts a new entry when its Key cell is non-blank and differs from the previous
    // entry's key, or when it is row 0; otherwise it continues that entry. For example, keys 5,
    // blank, 5 put all three rows' star box drops on entry 5.
    for (int row = 0; row < pTxtTabFile.GetRowCount(); row++)
    {
      //获得这一行的key[表里的Key值] 例如: Key=ActivityHallID+ActivityID ActivityHallID*100+ActivityID.
      string strKey;
      pTxtTabFile.GetUtf16StringWithoutEmpty(row, @"Key", string.Empty, out strKey);
      UInt16 wKey = 0;
      pTxtTabFile.GetUInt16(row, @"Key", 0, out wKey);
      // A blank Key in row 0 counts as an empty table: the load succeeds with no entries.
      if (strKey == string.Empty && row == 0)
      {
        CLogProcessor.Instance().LOG_INF("ChapterCfgTable::Load, Column name 'Key' is empty in Row {0}!", row + (int)CFG_KEY_DEFINE.CFG_BEGIN_LINENO);
        //为了兼容空配置, 0行KEY为空, direct return.
        m_bRealLoad = true;
        return true;
      }

      //判断下是新key就new一个新条目.
      CampaignChapter pMapConfig = null;
      if ((strKey != string.Empty && wOldKey != wKey) || row == 0)
      {
        //检查 如果重复的错误.
        if (_GetCampaignChapter(wKey) != null)
        {
          CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::Load, Error in line {0}, Key '{1}' already exists!", row + (int)CFG_KEY_DEFINE.CFG_BEGIN_LINENO, wKey);
          return false;
        }

        pMapConfig = new CampaignChapter();
        pMapConfig.m_wKey = wKey;
        //获得下一列属性的信息.
        pTxtTabFile.GetUInt16(row, @"ChapterID", 0, out pMapConfig.m_wChapterID);
        pTxtTabFile.GetUInt16(row, @"Difficulty", 0, out pMapConfig.m_wDifficulty);
        pTxtTabFile.GetUtf16String(row, @"ChapterName", string.Empty, out pMapConfig.m_strChapterName);
        pTxtTabFile.GetUInt32(row, @"RequiredLevel", 0, out pMapConfig.m_dwRequiredLevel);

        m_oMapCfg[pMapConfig.m_wKey] = pMapConfig;
        // Stored line numbers are the row index plus the CFG_BEGIN_LINENO offset, so they are not
        // zero-based row indices.
        m_oMapKey2Line[pMapConfig.m_wKey] = (UInt32)(row + (int)CFG_KEY_DEFINE.CFG_BEGIN_LINENO);
        m_oMapLine2Key[(UInt32)(row + (int)CFG_KEY_DEFINE.CFG_BEGIN_LINENO)] = pMapConfig.m_wKey;
      }
      else
      {
        // A continuation row reuses the previous entry's key, so the lookup just below finds that
        // entry.
        wKey = wOldKey;
      }
      pMapConfig = _GetCampaignChapter(wKey);

      bool bHas = false;
      UInt32 dwGrade = 0;
      string strBoxGrade;
      // A blank grade cell adds no drop; a repeated grade under the same entry overwrites the
      // earlier drop ID for that grade.
      pTxtTabFile.GetUtf16StringWithoutEmpty(row, @"StarBaoBoxGrade", string.Empty, out strBoxGrade);
      bHas = (strBoxGrade != string.Empty);
      if (bHas)
      {
        pTxtTabFile.GetUInt32(row, @"StarBaoBoxGrade", 0, out dwGrade);
        UInt16 wDropID = 0;
        pTxtTabFile.GetUInt16(row, @"StarBaoBoxDropID", 0, out wDropID);
        pMapConfig.m_oStarBaoBoxDropInfo[dwGrade] = wDropID;
      }

      wOldKey = pMapConfig.m_wKey;
    }

    //设置已经读过了该文件.
    m_bRealLoad = true;
    return true;
  }

  /// <summary>
  /// Only stores its arguments unless bRealLoad is true; bIsTabFile defaults to text input.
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
  /// Writes binary data only from a text source; a binary-loaded table returns false.
  /// </summary>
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

    if (FileCount == 1)
    {
      COctetsStream pSteam = new COctetsStream();
      pSteam.Marshal(m_oMapKey2Line);
      pSteam.Marshal(m_oMapLine2Key);
      pSteam.Marshal(m_oMapCfg);

      // The output name is the resolved real file name with ".bytes" appended.
      FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
      fs.Write(pSteam.Data(), 0, (int)pSteam.Size());
      fs.Flush();
      fs.Close();
    }
    else
    {
      //处理分文件的情况.
      ChapterCfgTableAbstract pTableAbstract = new ChapterCfgTableAbstract();

      // Ceiling division: for example, 10 entries with FileCount 3 give 4 per chunk, so the chunks
      // hold 4, 4 and 2 entries.
      UInt32 dwMaxLineCountPerFile = 0;
      if (m_oMapCfg.Count%FileCount == 0)
      {
        dwMaxLineCountPerFile = (UInt32)m_oMapCfg.Count/FileCount;
      }
      else
      {
        dwMaxLineCountPerFile = (UInt32)m_oMapCfg.Count / FileCount + 1;
      }

      COctetsStream pSteam = new COctetsStream();
      // Chunk indices start at 1, because _ReadLoadByFileIndex rejects index 0.
      UInt16 wFileIndex = 1;
      UInt32 dwLineCount = 0;
      FileStream fs = null;

      foreach (KeyValuePair<UInt16, CampaignChapter> kvp in m_oMapCfg)
      {
        TableAbstractData pTableAbstractData = new TableAbstractData();
        pTableAbstractData.m_dwLine = m_oMapKey2Line[kvp.Key];
        pTableAbstractData.m_dwIndex = wFileIndex;

        pSteam.Marshal(kvp.Key);
        pSteam.Marshal(kvp.Value);
        pTableAbstract.m_oMapKey2TableAbstractData[kvp.Key] = pTableAbstractData;

        dwLineCount += 1;
        // The running count is stored on each entry, so after a chunk closes its map value holds
        // that chunk's entry total.
        pTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwLineCount;

        //每个文件里最多只有dwMaxLineCountPerFile行数据.
        if (dwLineCount == dwMaxLineCountPerFile)
        {
          // Chunk files are named base plus index plus ".bytes", e.g. "Chapter_SE.txt1.bytes";
          // this matches the ".txt." replacement in _ReadLoadByFileIndex applied to the index file
          // "Chapter_SE.txt.bytes".
          fs = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
          fs.Write(pSteam.Data(), 0, (int)pSteam.Size());
          fs.Flush();
          fs.Close();

          pSteam.Clear();
          dwLineCount = 0;
          wFileIndex++;
        }
      }

      // Writes the last partial chunk, such as the 2-entry third chunk in the example above.
      if (pSteam.Size()>0)
      {
        fs = new FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write);
        fs.Write(pSteam.Data(), 0, (int)pSteam.Size());
        fs.Flush();
        fs.Close();
        pSteam.Clear();
      }

      //写入俩主表.
      pSteam.PushBackCompactUint32((UInt32)pTableAbstract.m_oMapKey2TableAbstractData.Count);
      foreach (KeyValuePair<UInt16, TableAbstractData> kvp in pTableAbstract.m_oMapKey2TableAbstractData)
      {
        pSteam.Marshal(kvp.Key);
        pSteam.Marshal(kvp.Value);
      }
      pSteam.PushBackCompactUint32((UInt32)pTableAbstract.m_oMapFileIndex2Count.Count);
      foreach (KeyValuePair<UInt16, UInt32> kvp in pTableAbstract.m_oMapFileIndex2Count)
      {
        pSteam.Marshal(kvp.Key);
        pSteam.Marshal(kvp.Value);
      }
      fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
      fs.Write(pSteam.Data(), 0, (int)pSteam.Size());
      fs.Flush();
      fs.Close();
    }

    return true;
  }

  /// <summary>
  /// Returns a cached entry if one is present. Otherwise, in single-file or text mode it loads the
  /// whole table; in split binary mode it loads the index and then only the chunk holding the key.
  /// A failed chunk read shows up as a null result.
  /// </summary>
  public CampaignChapter GetCampaignChapter(UInt16 key)
  {
    CampaignChapter pValue = null;
    if (m_oMapCfg.TryGetValue(key, out pValue))
    {
      if (pValue != null)
      {
        return pValue;
      }
    }

    if (FileCount == 1 || m_bIsTabFile)
    {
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

      TableAbstractData pTableAbstractData = null;
      if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pTableAbstractData))
      {
        return null;
      }
      _ReadLoadByFileIndex(m_strRealFileName, (UInt16)pTableAbstractData.m_dwIndex);
    }

    pValue = null;
    m_oMapCfg.TryGetValue(key, out pValue);
    return pValue;
  }

  /// <summary>
  /// A plain lookup that never loads anything; the text parser uses it to detect keys that already
  /// exist.
  /// </summary>
  private CampaignChapter _GetCampaignChapter(UInt16 key)
  {
    CampaignChapter pValue = null;
    if (!m_oMapCfg.TryGetValue(key, out pValue))
    {
      return null;
    }

    return pValue;
  }

  /// <summary>
  /// Returns the internal dictionary itself, so callers see later lazy loads in it; in split binary
  /// mode RealLoad reads every chunk.
  /// </summary>
  public SortedDictionary<UInt16,CampaignChapter> GetAllCampaignChapter()
  {
    if(!m_bRealLoad && !RealLoad())
    {
      return null;
    }

    return m_oMapCfg;
  }

  /// <summary>
  /// Returns 0 both on load failure and on an unknown key; in split binary mode the answer comes
  /// from the index, without loading any chunk.
  /// </summary>
  public UInt32 GetLineByKey(UInt16 key)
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

    UInt32 value = 0;

    if (!m_oMapKey2Line.TryGetValue(key, out value))
    {
      return 0;
    }
    return value;
  }

  /// <summary>
  /// Counts key-to-line entries, which in split binary mode come from the index, so no chunk is
  /// loaded.
  /// </summary>
  public UInt32 GetCount()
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

    return (UInt32)m_oMapKey2Line.Count;
  }

  /// <summary>
  /// The key is 0 whenever the result is false.
  /// </summary>
  public bool GetKeyByLine(UInt32 dwLine, out UInt16 key)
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

  /// <summary>
  /// Builds a new map ordered by line number; keys whose entry lookup returns null are left out.
  /// </summary>
  public SortedDictionary<UInt32, CampaignChapter> GetAllTableCfgSortByLine()
  {
    if(!m_bRealLoad && !RealLoad())
    {
      return null;
    }
    SortedDictionary<UInt32, CampaignChapter> pMapAllCfgSortByLine=new SortedDictionary<UInt32, CampaignChapter>();
    foreach(KeyValuePair<UInt32, UInt16> kvp in m_oMapLine2Key)
    {
      CampaignChapter pCampaignChapter=GetCampaignChapter(kvp.Value);
      if(pCampaignChapter!=null)
      {
        pMapAllCfgSortByLine.Add(kvp.Key, pCampaignChapter);
      }
    }
    return pMapAllCfgSortByLine;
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
  /// Needs the index to be loaded already. The per-chunk loaded flag stops a second read, which
  /// would otherwise throw on the duplicate Add and be reported as an unmarshal error.
  /// </summary>
  private bool _ReadLoadByFileIndex(string strFilePath, UInt16 wFileIndex)
  {
    if (wFileIndex == 0)
    {
      return false;
    }

    if (m_oTableAbstract == null)
    {
      return false;
    }

    bool bHasRealLoad = false;
    if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bHasRealLoad))
    {
      if (bHasRealLoad)
      {
        return true;
      }
    }

    UInt32 dwCount = 0;
    m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
    // A chunk that is absent from the index or has a zero count is marked loaded without reading
    // any file.
    if (dwCount == 0)
    {
      m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
      return true;
    }
    //读地图配置表
    CLogProcessor.Instance().LOG_INF("ChapterCfgTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
    COctetsStream pSteam = new COctetsStream();
    // Builds the chunk name from the index file name, e.g. "Chapter_SE.txt.bytes" with index 2
    // becomes "Chapter_SE.txt2.bytes"; a name without ".txt." stays unchanged.
    string strRealFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");

    if(!m_pFileReader.ReadOctetsFile(strRealFileName, pSteam))
    {
      CLogProcessor.Instance().LOG_INF("ChapterCfgTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
      return false;
    }
    try
    {
      // Reads exactly the recorded count of key/entry pairs; the chunk file does not store its own
      // count.
      for (UInt32 dwLineIndex = 0; dwLineIndex < dwCount; dwLineIndex++)
      {
        UInt16 key = 0;
        CampaignChapter pMapConfig = new CampaignChapter();
        pSteam.UnMarshal(ref key);
        pSteam.UnMarshal(pMapConfig);
        m_oMapCfg.Add(key, pMapConfig);
      }
    }
    catch (Exception)
    {
      CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
      return false;
    }

    //设置已经读过了该文件.
    m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
    return true;
  }

  /// <summary>
  /// Only applies in split binary mode with a non-empty path. The index object is assigned only
  /// after a full successful parse, so a failed parse leaves it null and a later call retries.
  /// </summary>
  private bool _RealLoadTableAbstract(string strFilePath)
  {
    if (m_oTableAbstract != null)
    {
      return true;
    }

    if (FileCount == 1)
    {
      //没有分文件.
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
    ChapterCfgTableAbstract pTableAbstract = new ChapterCfgTableAbstract();

    //读地图配置表
    CLogProcessor.Instance().LOG_INF("ChapterCfgTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
    COctetsStream pSteam = new COctetsStream();
    if(!m_pFileReader.ReadOctetsFile(strFilePath, pSteam))
    {
      CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
      return false;
    }

    try
    {
      //主表.
      UInt32 dwCount = 0;
      pSteam.PopFrontCompactUint32(ref dwCount);
      for (UInt32 dwLineIndex = 0; dwLineIndex < dwCount; dwLineIndex++)
      {
        UInt16 key = 0;
        TableAbstractData pTableAbstractData = new TableAbstractData();
        pSteam.UnMarshal(ref key);
        pSteam.UnMarshal(pTableAbstractData);
        pTableAbstract.m_oMapKey2TableAbstractData.Add(key, pTableAbstractData);
      }

      //分文件记录表.
      pSteam.PopFrontCompactUint32(ref dwCount);
      for (UInt32 dwLineIndex = 0; dwLineIndex < dwCount; dwLineIndex++)
      {
        UInt16 wKey = 0;
        UInt32 dwValue = 0;
        pSteam.UnMarshal(ref wKey);
        pSteam.UnMarshal(ref dwValue);
        pTableAbstract.m_oMapFileIndex2Count.Add(wKey, dwValue);
        // Every chunk listed in the index starts out unloaded.
        pTableAbstract.m_oMapFileIndex2Loaded.Add(wKey, false);
      }
    }
    catch (Exception)
    {
      CLogProcessor.Instance().LOG_CRI("ChapterCfgTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
      return false;
    }

    m_oTableAbstract = pTableAbstract;

    //给内存基表格赋值
    foreach (KeyValuePair<UInt16, TableAbstractData> kvp in m_oTableAbstract.m_oMapKey2TableAbstractData)
    {
      m_oMapKey2Line[kvp.Key] = kvp.Value.m_dwLine;
      m_oMapLine2Key[kvp.Value.m_dwLine] = kvp.Key;
    }

    return true;
  }

  public ChapterCfgTableAbstract TableAbstract
  {
    get
    {
      return m_oTableAbstract;
    }
  }

  public bool Check()
  {
    return true;
  }

  public void InitUserData()
  {
  }

  /// <summary>
  /// In-memory form of the split index file, built by CreateOctetsFile and read back by
  /// _RealLoadTableAbstract.
  /// </summary>
  public class ChapterCfgTableAbstract
  {
    /// <summary>
    /// Per-chunk flags that _ReadLoadByFileIndex checks and sets; _RealLoad clears them together
    /// with m_oMapCfg.
    /// </summary>
    public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();
    /// <summary>
    /// Entry count per chunk index; the number of pairs read from each chunk file comes from here.
    /// </summary>
    public SortedDictionary<UInt16, UInt32> m_oMapFileIndex2Count = new SortedDictionary<UInt16, UInt32>();
    /// <summary>
    /// For each key, its source line and the chunk index that holds its entry.
    /// </summary>
    public SortedDictionary<UInt16, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<UInt16, TableAbstractData>();
  };
}
