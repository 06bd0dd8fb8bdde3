/*
 * Loads a reward configuration table keyed by a uint progress value, from either tab-separated
 * text or binary octet files, and can convert the text form into binary files. Load only records
 * the manager, reader, file name and format; the actual read runs in RealLoad, either at once or
 * lazily from the first accessor that needs data. Each load tries the given name first and then a
 * variant with the manager's suffix inserted before the extension, and whichever name works
 * becomes the real file name. Binary data is either one file holding the key→line, line→key and
 * config maps, or, when the static FileCount exceeds 1, a directory file plus numbered segment
 * files that can be read one at a time per key. m_bRealLoad and the per-segment loaded flags keep
 * each read from running twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

public class GuildConstructRewardTable
{
	/// <summary>
	/// Number of binary segment files; 1 means a single binary file, and any larger value switches
	/// every instance to directory-plus-segments mode because the field is static.
	/// </summary>
	public static uint FileCount = 1;
	
	//文件管理
	private CTableMgr						m_oTableMgr			= null;	//容器管理器
	private string							m_strFileName		= null;	//文件名
	/// <summary>
	/// Set to whichever of the plain or suffixed names actually loaded, and used as the base name
	/// when writing binary files.
	/// </summary>
	private string							m_strRealFileName	= null;	//真实文件名

	//读取区
	private bool							m_bRealLoad			= false;//是否已经读取
	/// <summary>
	/// Chooses text parsing in _RealLoad; when true, segmented binary reading is never used, since
	/// _RealLoadTableAbstract refuses to run.
	/// </summary>
	private bool							m_bIsTabFile		= false;//是否是文本文件
	private OBBENOR.IFileReader				m_pFileReader		= null;	//文件读取者
	/// <summary>
	/// Directory of a segmented binary table: for each key, its text line and segment index, plus
	/// how many records each segment holds and whether it has been read.
	/// </summary>
	public class GuildConstructRewardTableAbstract
	{
		/// <summary>
		/// Per-segment flag, reset to false by _RealLoad and set to true by _ReadLoadByFileIndex
		/// once that segment's records are in m_oMapCfg.
		/// </summary>
		public SortedDictionary<ushort, bool>						m_oMapFileIndex2Loaded	= new SortedDictionary<ushort, bool>();		//分段读取时文件读取进度表
		/// <summary>
		/// Segment index (starting at 1) → record count in that segment.
		/// </summary>
		public SortedDictionary<ushort, uint>						m_oMapFileIndex2Count	= new SortedDictionary<ushort, uint>();			//分段读取时文件分段表
		public SortedDictionary<uint, TableAbstractData>				m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();	//索引 → 配置数据
	}

	/// <summary>
	/// Stays null until a directory file loads successfully, then is never replaced.
	/// </summary>
	GuildConstructRewardTableAbstract						m_oTableAbstract		= null;									//分段读取时必须的表格结构摘要

    //数据区
    SortedDictionary<uint, uint>                            m_oMapKey2Line	        = new SortedDictionary<uint, uint>();       //Key → Line
    /// <summary>
    /// Line numbers come from text rows as row index + 3, so 0 is never a valid line.
    /// </summary>
    SortedDictionary<uint, uint>                            m_oMapLine2Key          = new SortedDictionary<uint, uint>();       //Line → Key
	/// <summary>
	/// Holds every loaded record in full-load mode, but only the records of segments read so far in
	/// segmented mode.
	/// </summary>
	SortedDictionary<uint, GuildConstructRewardConfig>			m_oMapCfg				= new SortedDictionary<uint, GuildConstructRewardConfig>();	//GuildConstructRewardConfig 

	/// <summary>
	/// 读取表格的摘要配置（分段读取时需要）
	/// </summary>
	/// <returns>读取是否成功</returns>
	private bool _LoadTableAbstract()
	{
		// Once the directory and the real name are both known, there is nothing left to do.
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}
		// In single-file or text mode _RealLoadTableAbstract always fails, so this method only
		// succeeds in segmented binary mode.
		if (_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strRealFileName = string.Empty;

		// Builds the suffixed name; with suffix S, "a.txt.bytes" becomes "a_S.txt.bytes" (the dot
		// before "bytes" is skipped back to the one before "txt"), "a.txt" becomes "a_S.txt", and
		// "a" becomes "a_S".
		int nLastIndex = m_strFileName.LastIndexOf('.');
		if (0 <= nLastIndex)
		{
			if (("bytes" == m_strFileName.Substring(nLastIndex + 1)) &&
				(0 <= m_strFileName.Substring(0, nLastIndex).LastIndexOf('.')))
			{
				nLastIndex = m_strFileName.Substring(0, nLastIndex).LastIndexOf('.');
			}

			strRealFileName = m_strFileName.Substring(0, nLastIndex) + '_' + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastIndex);
		}
		else
		{
			strRealFileName = m_strFileName + '_' + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoadTableAbstract(strRealFileName))
		{
			m_strRealFileName = strRealFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// 读取表格
	/// </summary>
	/// <returns>读取是否成功</returns>
	/// <seealso cref="Check()"/>
	public bool RealLoad()
	{
		// Same name fallback as _LoadTableAbstract, but it performs a full data load instead of
		// reading only the directory.
		if (_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		string strFileName = string.Empty;

		int nLastIndex = m_strFileName.LastIndexOf('.');
		if (0 <= nLastIndex)
		{
			if (("bytes" == m_strFileName.Substring(nLastIndex + 1)) &&
				(0 <= m_strFileName.Substring(0, nLastIndex).LastIndexOf('.')))
			{
				nLastIndex = m_strFileName.Substring(0, nLastIndex).LastIndexOf('.');
			}

			strFileName = m_strFileName.Substring(0, nLastIndex) + '_' + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastIndex);
		}
		else
		{
			strFileName = m_strFileName + '_' + m_oTableMgr.m_strTableFileNameSuffix;
		}
		if (_RealLoad(strFileName))
		{
			m_strRealFileName = strFileName;
			return true;
		}
		return false;
	}

	public bool _RealLoad(string strFileName)
	{
		// After any successful load, further calls return true without rereading, even when given
		// a different file name.
		if (m_bRealLoad)
		{
			return true;
		}
		if (strFileName == string.Empty)
		{
			return false;
		}
		// Clears data from a previous failed attempt and marks every segment unread, so a retry
		// begins from an empty config map.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
		{
			// The keys are copied to a list first, because assigning through the indexer while
			// enumerating the live key collection would invalidate the enumerator.
			foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
			{
				m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
			}
		}

		//读取二进制文件
		
		OBBENOR.CLogProcessor.Instance().LOG_INF("GuildConstructRewardTable::Load, Begin Load file '{0}'", strFileName);

		if (m_bIsTabFile == false)
		{
			if (FileCount == 1)
			{
				COctetsStream oBufferStream = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oBufferStream))
				{
					OBBENOR.CLogProcessor.Instance().LOG_INF("GuildConstructRewardTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}

				try
				{
		        // Read order must match the write order in CreateOctetsFile: key→line, line→key,
		        // then configs.
		        oBufferStream.UnMarshal(m_oMapKey2Line);
		        oBufferStream.UnMarshal(m_oMapLine2Key);
					oBufferStream.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// Segmented full load: read the directory, then every segment it lists; any
				// failing segment aborts the load and leaves m_bRealLoad false.
				if (_RealLoadTableAbstract(strFileName) == false)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				foreach(var kv in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if(_ReadLoadByFileIndex(strFileName, kv.Key) == false)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, kv.Key);
						return false;
					}
				}
			}
			m_bRealLoad = true;
			return true;
		}

		// Text mode: a null or empty file is treated as a failure.
		string s = m_pFileReader.ReadFile(strFileName);
		if (s == null || s.Equals(string.Empty))
		{
			OBBENOR.CLogProcessor.Instance().LOG_INF("GuildConstructRewardTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		//装载内存文本文件
		OBBENOR.TxtTabFile pTable = new OBBENOR.TxtTabFile(false);
		if (!pTable.LoadContent(s))
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		//读取文本文件

    uint dwPreKey = 0;
		for (int i = 0; i < pTable.GetRowCount(); i++)
		{
			// Progress is read twice: as a string, to tell an empty cell apart, and as a uint, to
			// get the key (0 if unparsable).
			string s_Progress; pTable.GetUtf16StringWithoutEmpty(i, "Progress",string.Empty, out s_Progress); uint dwProgress; pTable.GetUInt32( i, "Progress", 0, out dwProgress); 
			// An empty Progress in the first row is treated as an empty table, and it counts as
			// loaded so that callers see success and no reload is attempted.
			if (s_Progress == string.Empty && i == 0)
			{
				OBBENOR.CLogProcessor.Instance().LOG_INF("GuildConstructRewardTable::Load, Column name 'Progress' is empty in Row {0}!", i + 3);

				m_bRealLoad = true;	//推导已经完成读取，阻止重复读取流程的执行
												//重要：必须设置为true，否则模块会因为正确合理地读取容器没有数据引发错误
				return true;//必须返回真值，否则调用者捕捉为错误
			}

			GuildConstructRewardConfig res = null;
			// A row starts a new record when its Progress is non-empty and differs from the
			// previous row's key; other rows continue the previous record. For example, Progress
			// values 5, "", 5, 7 produce only keys 5 and 7.
			if ((s_Progress != string.Empty && dwPreKey != dwProgress) ||
				i == 0)
			{
				// A key that reappears after a different key is a duplicate and fails the whole
				// load.
				if (this._GetGuildConstructRewardConfig(dwProgress) != null)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, dwProgress);
					return false;
				}
				res = new global::GuildConstructRewardConfig();
				res.m_dwProgress			= dwProgress; pTable.GetUInt16( i, "RewardDropID",0, out res.m_wRewardDropID); 
				m_oMapCfg[res.m_dwProgress] = res;
				// The +3 converts the zero-based data row into the file line number that is also
				// used in log messages.
				m_oMapKey2Line[res.m_dwProgress] = (uint)(i + 3);
				m_oMapLine2Key[(uint)(i + 3)] = res.m_dwProgress;
			}
			else
			{
				// Continuation rows reuse the previous key, so the lookup below finds the existing
				// record.
				dwProgress = dwPreKey;
			}
			res = this._GetGuildConstructRewardConfig(dwProgress);

			dwPreKey = res.m_dwProgress;

		}

		m_bRealLoad = true;//推导已经完成读取，阻止重复读取流程的执行

		return true;
	}

	/// <summary>
	/// 装载数据
	/// </summary>
	/// <param name="oTableMgr">表格管理器</param>
	/// <param name="pFileReader">文件读取器，根据具体的文件系统来决定</param>
	/// <param name="strFileName">文件名，根据具体的文件系统来指定</param>
	/// <param name="bRealLoad">是否立即执行实质性表格读取操作</param>
	/// <param name="bIsTabFile">是否为TAB分割的文本文件</param>
	/// <returns>装载是否成功</returns>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		// Only stores the settings; when bRealLoad is false, the read is deferred until an
		// accessor needs data.
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if (bRealLoad) return RealLoad();
		return true;
	}

	public bool CreateOctetsFile()
	{
		//如果不是文本文件则返回
		if (m_bIsTabFile == false)
		{
			// Only a table loaded from text can be converted into binary files.
			return false;
		}

		//获取数据
		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return false;
			}
		}

		//写入二进制文件
		if (FileCount == 1)
		{
			COctetsStream oBufferStream = new COctetsStream();
			oBufferStream.Marshal(m_oMapKey2Line);
			oBufferStream.Marshal(m_oMapLine2Key);
			oBufferStream.Marshal(m_oMapCfg);

			//写入数据到文件
			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(oBufferStream.Data(), 0, (int)oBufferStream.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			GuildConstructRewardTableAbstract oTableAbstract = new GuildConstructRewardTableAbstract();
			
			uint dwCountPerFile = 0;
			// Rounds the records per segment up; for example, 10 records with FileCount 3 gives 10
			// % 3 = 1, so 10 / 3 + 1 = 4 per segment, and the segments hold 4, 4 and 2.
			if ((m_oMapCfg.Count % FileCount) == 0)
			{
				dwCountPerFile = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
			}
			
			COctetsStream oBufferStream = new COctetsStream();
			ushort wCurFileIndex = 1;
			uint dwCurCount = 0;
			FileStream fs = null;
			//写数据文件
			foreach (var kv in m_oMapCfg)
			{
				TableAbstractData stTableAbstractData = new TableAbstractData();
				stTableAbstractData.m_dwLine = m_oMapKey2Line[kv.Key];
				stTableAbstractData.m_dwIndex = wCurFileIndex;
				
				oBufferStream.Marshal(kv.Key);
				oBufferStream.Marshal(kv.Value);
				
				oTableAbstract.m_oMapKey2TableAbstractData[kv.Key] = stTableAbstractData;
				dwCurCount++;
				// The count is stored after every record, so the last, partial segment also gets
				// its correct count.
				oTableAbstract.m_oMapFileIndex2Count[wCurFileIndex] = dwCurCount;
				// When a segment is full, it is written to the real name plus its index plus
				// ".bytes", and numbering continues from the next index.
				if (dwCurCount == dwCountPerFile)
				{
					fs = new FileStream(m_strRealFileName + wCurFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
					fs.Write(oBufferStream.Data(), 0, (int)oBufferStream.Size());
					fs.Flush();
					fs.Close();
					oBufferStream.Clear();
					dwCurCount = 0;
					wCurFileIndex++;
				}
			}
			//最后一个文件
			if (oBufferStream.Size() > 0)
			{
				fs = new FileStream(m_strRealFileName + wCurFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
				fs.Write(oBufferStream.Data(), 0, (int)oBufferStream.Size());
				fs.Flush();
				fs.Close();
				oBufferStream.Clear();
			}
			//目录文件
			oBufferStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (var kv in oTableAbstract.m_oMapKey2TableAbstractData)
			{
				oBufferStream.Marshal(kv.Key);
				oBufferStream.Marshal(kv.Value);
			}
			oBufferStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (var kv in oTableAbstract.m_oMapFileIndex2Count)
			{
				oBufferStream.Marshal(kv.Key);
				oBufferStream.Marshal(kv.Value);
			}
			//写目录文件
			fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(oBufferStream.Data(), 0, (int)oBufferStream.Size());
			fs.Flush();
			fs.Close();
		}
		return true;
	}

	/// <summary>
	/// 获取指定Key的GuildConstructRewardConfig 
	/// </summary>
	/// <param name="key">键值</param>
	/// <returns></returns>
	/// <seealso cref="GuildConstructRewardConfig "/>
	public GuildConstructRewardConfig GetGuildConstructRewardConfig(uint key)
	{
		GuildConstructRewardConfig value = null;
		// A record that is already loaded is returned without touching any file.
		if (m_oMapCfg.TryGetValue(key, out value))
		{
			if (value != null)
			{
				return value;
			}
		}
		// In single-file or text mode, a miss triggers a full load of the table.
		if (FileCount == 1 || m_bIsTabFile == true)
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
			// Segmented mode reads the directory, finds the key's segment and loads only that
			// segment; the result comes from the final lookup below.
			if(_LoadTableAbstract() == false)
			{
				return null;
			}
			TableAbstractData stTableAbstractData = null;
			if(m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out stTableAbstractData) == false)
			{
				return null;
			}
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)stTableAbstractData.m_dwIndex);
		}
		value = null;
		m_oMapCfg.TryGetValue(key, out value);
		return value;
	}

	private GuildConstructRewardConfig _GetGuildConstructRewardConfig(uint key)
	{
		GuildConstructRewardConfig value = null;
		if(m_oMapCfg.TryGetValue(key, out value) == false)
		{
			return null;
		}
		return value;
	}

	/// <summary>
	/// 获取容器
	/// </summary>
	/// <returns>
	/// 容器
	/// </returns>
	/// <seealso cref="SortedDictionary{uint, GuildConstructRewardConfig}"/>
	public SortedDictionary<uint, GuildConstructRewardConfig> GetAllGuildConstructRewardConfig()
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
	/// 获取文本文件行数据
	/// </summary>
	/// <param name="key">关键字</param>
	/// <returns>文本文件行数</returns>
	public uint GetLineByKey(uint key)
	{
			// Segmented mode only needs the directory, because loading it fills the key↔line maps;
			// 0 means the key is unknown or loading failed.
			if(FileCount == 1 || m_bIsTabFile == true )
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
				if(_LoadTableAbstract() == false)
				{
					return 0;
				}
			}
		uint uiLine;
		if (!m_oMapKey2Line.TryGetValue(key, out uiLine)) return 0;
		return uiLine;
	}

	public uint GetCount()
	{
		// Counts entries in the key→line map, which holds every key in all modes once a load or
		// directory read has succeeded.
		if(FileCount == 1 || m_bIsTabFile == true )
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
			if(_LoadTableAbstract() == false)
			{
				return 0;
			}
		}
        return (uint)m_oMapKey2Line.Count;
    }

	/// <summary>
	/// 获取文本文件行关键字
	/// </summary>
	/// <param name="dwLine">文本文件行数</param>
	/// <param name="key">关键字</param>
	/// <returns>关键字是否存在</returns>
	public bool GetKeyByLine(uint dwLine, out uint key)
	{
		key = 0;
		if(FileCount == 1 || m_bIsTabFile == true )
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
			if(_LoadTableAbstract() == false)
			{
				return false;
			}
		}
		// Fails when no row produced a key on that line, for example a continuation row.
		if (!m_oMapLine2Key.TryGetValue(dwLine, out key)) return false;
		return true;
	}

	public SortedDictionary<uint, GuildConstructRewardConfig> GetAllTableCfgSortByLine()
	{
		// This triggers a full load in every mode, so in segmented mode all segments are read and
		// each lookup below hits loaded data.
		if (!m_bRealLoad)
		{
			if (!RealLoad())
			{
				return null;
			}
		}
		// Result is keyed by text line number, so iterating it follows the order of the source
		// file.
		SortedDictionary<uint, GuildConstructRewardConfig>	oTemp = new SortedDictionary<uint, GuildConstructRewardConfig>();
        foreach (var kv in m_oMapLine2Key)
        {
			GuildConstructRewardConfig config = GetGuildConstructRewardConfig(kv.Value);
			if (config != null)
			{
				oTemp.Add(kv.Key, config);
			}
        }
		return oTemp;
	}

	/// <summary>
	/// 是否已经真实读取过
	/// </summary>
	/// <returns></returns>
	public bool HasRealLoad
	{
		get
		{
			return m_bRealLoad;
		}
	}

	/// <summary>
	/// 获取文件名
	/// </summary>
	/// <returns></returns>
	public string GetFileName()
	{
		return m_strFileName;
	}

	/// <summary>
	/// 获取真实文件名
	/// </summary>
	/// <returns></returns>
	public string GetRealFileName()
	{
		return m_strRealFileName;
	}

	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		// Segments are numbered from 1, so index 0 never names a segment.
		if(wFileIndex == 0)
		{
			return false;
		}
		if(m_oTableAbstract == null)
		{
			return false;
		}
		bool bLoaded = false;
		if(m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
		{
			return true;
		}
		uint dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		// A segment with no recorded count (or a count of 0) is marked read without opening any
		// file.
		if(dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}
			
		//读取二进制文件
		OBBENOR.CLogProcessor.Instance().LOG_INF("GuildConstructRewardTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		COctetsStream oBufferStream = new COctetsStream();
		// The segment path inserts the index after ".txt"; for example, segment 2 of "a.txt.bytes"
		// is read from "a.txt2.bytes".
		string filePath = strFilePath.Replace(".txt.", ".txt" + wFileIndex + ".");
		if (!m_pFileReader.ReadOctetsFile(filePath , oBufferStream))
		{
			OBBENOR.CLogProcessor.Instance().LOG_INF("GuildConstructRewardTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}

		try
		{
			for(uint dwIndex = 0; dwIndex < dwCount; dwIndex++)
			{
				uint k = 0;
				GuildConstructRewardConfig oData = new GuildConstructRewardConfig();
				oBufferStream.UnMarshal(ref k);
				oBufferStream.UnMarshal(oData);
				// Add throws on a key that is already present; the catch then reports failure and
				// leaves the segment marked unread.
				m_oMapCfg.Add(k, oData);
			}
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}

	/// <summary>
	/// 读取一个特定主键容器的抽象关系
	/// </summary>
	/// <param name="strFilePath"></param>
	/// <returns></returns>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (this.m_oTableAbstract != null)
		{
			return true;
		}
		// Directory files exist only for segmented binary tables, so single-file and text modes
		// fail here and callers fall back to a full load.
		if(FileCount == 1)
		{
			return false;
		}
		if(m_bIsTabFile)
		{
			return false;
		}
		if (strFilePath == string.Empty)
		{
			return false;
		}
		GuildConstructRewardTableAbstract loadTableAbstract = new GuildConstructRewardTableAbstract();
		//读取二进制文件
		OBBENOR.CLogProcessor.Instance().LOG_INF("GuildConstructRewardTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream oBufferStream = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oBufferStream))
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}

		try
		{
			uint dwCount = 0;
			oBufferStream.PopFrontCompactUint32(ref dwCount);
			for (uint dwIndex = 0; dwIndex < dwCount; dwIndex++)
			{
				uint k = 0;
				TableAbstractData oData = new TableAbstractData();
				oBufferStream.UnMarshal(ref k);
				oBufferStream.UnMarshal(oData);
				loadTableAbstract.m_oMapKey2TableAbstractData.Add(k, oData);
			}
			oBufferStream.PopFrontCompactUint32(ref dwCount);
			for (uint dwIndex = 0; dwIndex < dwCount; dwIndex++)
			{
				ushort wFileIndex = 0;
				uint dwNum = 0;
				oBufferStream.UnMarshal(ref wFileIndex);
				oBufferStream.UnMarshal(ref dwNum);
				loadTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwNum);
				loadTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
			}
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("GuildConstructRewardTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		// The directory is published only after it parses completely, so a failed parse leaves
		// m_oTableAbstract null and a later call retries.
		this.m_oTableAbstract = loadTableAbstract;
		foreach(var kv in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			// Copies the line numbers into the shared key↔line maps so that line queries work
			// without reading any segment.
			m_oMapKey2Line[kv.Key] = kv.Value.m_dwLine;
			m_oMapLine2Key[kv.Value.m_dwLine] = kv.Key;
		}

		return true;
	}

	public GuildConstructRewardTableAbstract	TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

	/// <summary>
	/// 检查数据
	/// </summary>
	/// <returns>数据是否正确</returns>
	public bool Check()
	{
		return true;
	}

	/// <summary>
	/// 初始化容器内GuildConstructRewardConfig中的用户自定义数据
	/// </summary>
	/// <seealso cref="GuildConstructRewardConfig"/>
	public void InitUserData()
	{
      
	}
	
	public List<KeyValuePair<uint, GuildConstructRewardConfig>> GetAllGuildConstructRewardConfigList()
	{
		// Returns a snapshot of whatever records are currently loaded, without starting a load, so
		// it is empty before the first load.
		return m_oMapCfg.ToList();
	}
    
};
