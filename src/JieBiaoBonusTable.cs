/*
 * Holds the JieBiaoBonus records keyed by a byte ID, with maps between each key and its source
 * line. It loads them lazily from one of three layouts: a tab-separated text table, a single
 * binary file, or a binary abstract file plus numbered part files. Load only records the reader,
 * name and mode; RealLoad, called directly or from the getters, fills the maps, trying the given
 * name first and then the name with the manager's suffix inserted. CreateOctetsFile turns a loaded
 * text table into the binary layout the loaders read back, so its write order and the read order
 * must stay matched.
 */
using OBBENOR;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO;

public class JieBiaoBonusTable
{
	
	/// <summary>
	/// Number of binary part files, shared by every instance. At 1, a single .bytes file holds the
	/// key-to-line, line-to-key and record maps; above 1, records go into numbered part files
	/// described by an abstract file.
	/// </summary>
	public static uint FileCount = 1;
	
	// Class contains KeyValue.
	public class JieBiaoBonusTableAbstract
	{
		/// <summary>
		/// For each part file index, whether its records are already in the record map;
		/// _ReadLoadByFileIndex checks this and sets it, so a marked part is not read again.
		/// </summary>
		public SortedDictionary<ushort, bool>			m_oMapFileIndex2Loaded				= new SortedDictionary<ushort, bool>();
		/// <summary>
		/// For each part file index, how many records that part holds; _ReadLoadByFileIndex
		/// unmarshals exactly this many and treats 0 as an empty part.
		/// </summary>
		public SortedDictionary<ushort, uint>					m_oMapFileIndex2Count				= new SortedDictionary<ushort, uint>();
		/// <summary>
		/// For each record key, the source line and the index of the part file that holds the
		/// record.
		/// </summary>
		public SortedDictionary<byte, TableAbstractData>					m_oMapKey2TableAbstractData				= new SortedDictionary<byte, TableAbstractData>();
	}
	
	
	public JieBiaoBonusTable()
	{
	}
	
	
	
	/// <summary>
	/// Loads the split-mode abstract and remembers which file name worked. It returns early only
	/// when both the abstract and the real name are already set.
	/// </summary>
	bool _LoadTableAbstract()
	{
		if( m_oTableAbstract != null && m_strRealFileName != null )
			return true;
		if( _RealLoadTableAbstract(m_strFileName) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strFileName = string.Empty;
		// The fallback name puts '_' and the manager's suffix before the extension, stepping back
		// one more dot when the last extension is "bytes". With suffix "en", "a.txt.bytes" becomes
		// "a_en.txt.bytes", "a.txt" becomes "a_en.txt" and "a" becomes "a_en".
		int nLength = m_strFileName.LastIndexOf('.');
		if( nLength >= 0 )
		{
			if( m_strFileName.Substring(nLength + 1) == "bytes" )
			{
				int nFind = m_strFileName.Substring(0, nLength).LastIndexOf('.');
				if( nFind >= 0 )
				{
					nLength = nFind;
				}
			}
			strFileName = m_strFileName.Substring( 0, nLength ) 
				+ "_" + m_oTableMgr.m_strTableFileNameSuffix
				+ m_strFileName.Substring( nLength );
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		if( _RealLoadTableAbstract( strFileName ) )
		{
			m_strRealFileName = strFileName;
			return true;
		}
		
		return false;
	}
	/// <summary>
	/// Uses the same two-name fallback as _LoadTableAbstract but loads the whole table.
	/// m_strRealFileName is set only to the name that worked, so later output and part-file paths
	/// follow it.
	/// </summary>
	public bool RealLoad()
	{
		if( _RealLoad(m_strFileName) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}
		
		string strFileName = string.Empty;
		int nLength = m_strFileName.LastIndexOf('.');
		if( nLength >= 0 )
		{
			if( m_strFileName.Substring(nLength + 1) == "bytes" )
			{
				int nFind = m_strFileName.Substring(0, nLength).LastIndexOf('.');
				if( nFind >= 0 )
				{
					nLength = nFind;
				}
			}
			strFileName = m_strFileName.Substring( 0, nLength ) 
				+ "_" + m_oTableMgr.m_strTableFileNameSuffix
				+ m_strFileName.Substring( nLength );
		}
		else
		{
			strFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		if( _RealLoad( strFileName ) )
		{
			m_strRealFileName = strFileName;
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Loads every record from strFileName. m_bRealLoad is set only on success, so after a failure
	/// RealLoad can retry with the suffixed name.
	/// </summary>
	public bool _RealLoad( string strFileName )
	{
		if(m_bRealLoad)
			return true;
		if(strFileName == string.Empty)
			return false;
		// Clears the records and the split-file loaded flags but not the line maps, so a retry
		// with the suffixed name starts with an empty record map.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();

		CLogProcessor.Instance().LOG_INF("JieBiaoBonusTable::Load, Begin Load file '{0}'", strFileName);
		if (!m_bIsTabFile)
		{
			
			if (FileCount == 1)
			{
				COctetsStream oStream = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
				{
					
					CLogProcessor.Instance().LOG_INF("JieBiaoBonusTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
			
				try
				{
					// The read order must match the Marshal order in CreateOctetsFile:
					// key-to-line, then line-to-key, then records.
					oStream.UnMarshal(m_oMapKey2Line);
					oStream.UnMarshal(m_oMapLine2Key);
					oStream.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// In split mode the abstract supplies the part indices and counts, and every part
				// is then read so the table is complete.
				if (!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				foreach (var item in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if (!_ReadLoadByFileIndex(strFileName, item.Key))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, item.Key);
						return false;
					}
				}
			}

			m_bRealLoad = true;
			return true;
		}
		
		string strFile = m_pFileReader.ReadFile(strFileName);
		if (strFile == null || strFile.Equals(string.Empty))
		{
			
			CLogProcessor.Instance().LOG_INF("JieBiaoBonusTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}

		TxtTabFile oTxtTabFile = new TxtTabFile(false);
		if (!oTxtTabFile.LoadContent(strFile))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}
		
		// key1 holds the key of the previous row's record and starts at 0.
		byte key1 = 0;

		for (int i = 0; i < oTxtTabFile.GetRowCount(); i++)
		{


			string strTemp;
			oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strTemp);
			
			byte key;
			oTxtTabFile.Getbyte(i, "ID", 0, out key);
			// 若为空值为分层数据，无需add到表中，下次的Key可以用本行的Key
			if (strTemp == string.Empty && i == 0)
			{
				// Only an empty ID in the first row ends the load here; the table is then marked
				// loaded but holds no records.
				CLogProcessor.Instance().LOG_INF("JieBiaoBonusTable::Load, Column name 'ID' is empty in Row {0}!", i + 3);
				m_bRealLoad = true;
				return true;
			}
			
			JieBiaoBonus jiebiaoBonus = null;
			// && binds tighter than ||, so a new record starts on row 0, or when the ID is
			// non-empty and differs from the previous row's key. An empty ID, or one equal to the
			// previous key, goes to the else branch and reuses the previous record instead of
			// raising a duplicate error. Only a repeat of a non-adjacent key reaches the check
			// below.
			if (strTemp != string.Empty && key1 != key || i == 0) // 如果第一行Key为空值问题会很严重，在此跳过第一行
			{
				if (_GetJieBiaoBonus(key) != null)
				{
				
					CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key);
					return false;
				}
				jiebiaoBonus = new JieBiaoBonus();
				jiebiaoBonus.m_btID = key;
				oTxtTabFile.GetInt32(i, "MinFightingDelta", 0, out jiebiaoBonus.m_nMinFightingDelta);
				oTxtTabFile.GetInt32(i, "MaxFightingDelta", 0, out jiebiaoBonus.m_nMaxFightingDelta);
				oTxtTabFile.GetInt32(i, "MinGoldFloat", 0, out jiebiaoBonus.m_nMinGoldFloat);
				oTxtTabFile.GetInt32(i, "MaxGoldFloat", 0, out jiebiaoBonus.m_nMaxGoldFloat);
				oTxtTabFile.GetInt32(i, "MinItemFloat", 0, out jiebiaoBonus.m_nMinItemFloat);
				oTxtTabFile.GetInt32(i, "MaxItemFloat", 0, out jiebiaoBonus.m_nMaxItemFloat);
				m_oMapCfg[jiebiaoBonus.m_btID] = jiebiaoBonus;
				m_oMapKey2Line[jiebiaoBonus.m_btID] = (uint)i + 3;
				m_oMapLine2Key[(uint)i + 3] = jiebiaoBonus.m_btID;
			}
			else
			{
				//若key为空使用上次的Key
				key = key1;
			}
			// Reads the current record back so that key1 carries its key to the next row.
			jiebiaoBonus = _GetJieBiaoBonus(key);
			key1 = jiebiaoBonus.m_btID;
		}
		m_bRealLoad = true;
		return true;
	}


				
		
	/// <summary>
	/// Stores the manager, reader, name and mode. When bRealLoad is false, nothing is read until a
	/// getter needs it.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		if (bRealLoad)
			return RealLoad();
		return true;
	}
	
	/// <summary>
	/// Only a text table can be converted, and it is loaded first if needed. Output names come from
	/// m_strRealFileName, so the suffixed name is used when that was the one that loaded.
	/// </summary>
	public bool CreateOctetsFile()
	{
		//检查是否为文本表文件，如果不是则返回false
		if (!m_bIsTabFile)
			return false;

		//检查是否已经真实读表，若未读表则读取内容
		if (!m_bRealLoad && !RealLoad())
		{
			return false;
		}

		// 如果FileCount为1则生成单个cfg文件
		if (FileCount == 1)
		{

			COctetsStream oStream = new COctetsStream();
			oStream.Marshal(m_oMapKey2Line);
			oStream.Marshal(m_oMapLine2Key);
			oStream.Marshal(m_oMapCfg);

			FileStream fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(oStream.Data(), 0, (int)oStream.Size());
			fs.Flush();
			fs.Close();
		}
		// 如果FileCount不是1则生成多个cfg文件，并生成摘要文件
		else
		{
			JieBiaoBonusTableAbstract oTableAbstract = new JieBiaoBonusTableAbstract();
			
			// Records per part is the record count divided by FileCount, rounded up. For 10
			// records and FileCount 3, 10 % 3 is 1, which gives 10/3+1 = 4, so parts 1, 2 and 3
			// hold 4, 4 and 2 records.
			uint dwCountPerFile = 0;
			// 每个文件的原始记录数
			if (m_oMapCfg.Count % FileCount == 0)
			{
				dwCountPerFile = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
			}

			COctetsStream oStream = new COctetsStream();
			// Part indices start at 1, because _ReadLoadByFileIndex rejects index 0.
			ushort wFileIndex = 1;
			uint dwCount = 0;
			FileStream fs = null;
			
			foreach (var item in m_oMapCfg)
			{
				TableAbstractData oTableAbstractData =new TableAbstractData();
				// 设置摘要的内容
				oTableAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
				oTableAbstractData.m_dwIndex = wFileIndex;
				// 把数据写入当前文件流
				oStream.Marshal(item.Key);
				oStream.Marshal(item.Value);
				// 把摘要填入摘要map
				oTableAbstract.m_oMapKey2TableAbstractData[item.Key] = oTableAbstractData;

				//增加计数
				dwCount++;
				// This entry is rewritten for each record, so it ends as the number of records in
				// that part.
				oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;
				
				if (dwCount == dwCountPerFile) //单独输出一个文件
				{
					// Part file names put the index before .bytes, so "a.txt" gives
					// "a.txt1.bytes". That matches what _ReadLoadByFileIndex derives from the
					// abstract name "a.txt.bytes".
					fs = new FileStream(m_strRealFileName + wFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
					fs.Write(oStream.Data(), 0, (int)oStream.Size());
					fs.Flush();
					fs.Close();
					oStream.Clear();
					dwCount = 0;
					wFileIndex++;
				}
			}
			
			// 把剩下的没有输出的写入下一个文件中
			if (oStream.Size() > 0)
			{
				fs = new FileStream(m_strRealFileName + wFileIndex + ".bytes", FileMode.Create, FileAccess.Write);
				fs.Write(oStream.Data(), 0, (int)oStream.Size());
				fs.Flush();
				fs.Close();
				oStream.Clear();
			}
			// The abstract is a compact count of key entries, each a key with its line and index
			// data, then a compact count of file-index and record-count pairs, the order
			// _RealLoadTableAbstract reads. The line maps themselves are not written in split
			// mode; the reader rebuilds them from these entries.
			oStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach(var item in oTableAbstract.m_oMapKey2TableAbstractData)
			{
				oStream.Marshal(item.Key);
				oStream.Marshal(item.Value);
			}
			oStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
			foreach(var item in oTableAbstract.m_oMapFileIndex2Count)
			{
				oStream.Marshal(item.Key);
				oStream.Marshal(item.Value);
			}
			fs = new FileStream(m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write);
			fs.Write(oStream.Data(), 0, (int)oStream.Size());
			fs.Flush();
			fs.Close();

		}
		return true;
	}
	
	/// <summary>
	/// Returns the cached record if present. Otherwise single-file and text modes load the whole
	/// table, while split mode loads the abstract and only the part that holds the key. Returns
	/// null when the key is unknown or loading fails.
	/// </summary>
	public JieBiaoBonus GetJieBiaoBonus(byte key)
	{

		JieBiaoBonus oRetCfg = null;

		if (m_oMapCfg.TryGetValue(key, out oRetCfg) && oRetCfg != null)
		{
			return oRetCfg;
		}

		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad && !RealLoad())
			{
				return null;
			}
		}
		else	//若载入了摘要并且该记录已被载入了则跳过
		{
			if (!_LoadTableAbstract())
			{
				return null;
			}

			TableAbstractData oTableAbstractData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
			{
				return null;
			}

			// If this part fails to load, the key stays absent and the lookup below returns null.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
		}
		oRetCfg = null;
		m_oMapCfg.TryGetValue(key, out oRetCfg);
		return oRetCfg;
	}
	
	/// <summary>
	/// Does a plain lookup with no loading; the text parser uses it to detect repeated keys.
	/// </summary>
	private JieBiaoBonus _GetJieBiaoBonus(byte key)
	{
		JieBiaoBonus oRetCfg = null;
		if (!m_oMapCfg.TryGetValue(key, out oRetCfg))
		{
			return null;
		}
		return oRetCfg;
	}
	
	/// <summary>
	/// Loads everything, then returns the internal map itself, so changes made by the caller affect
	/// the table.
	/// </summary>
	public SortedDictionary<byte, JieBiaoBonus> GetAllJieBiaoBonus()
	{
		if (!m_bRealLoad)
		{	// 如果未真实读表
			if (!RealLoad())
			{
				return null;
			}
		}
		return m_oMapCfg;
	}
	/// <summary>
	/// In split mode the abstract alone fills the line maps, so no part file is read. A result of 0
	/// means the key is unknown or loading failed.
	/// </summary>
	public uint GetLineByKey(byte key)
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{	// 如果未真实读表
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

		uint dwRet;
		if (!m_oMapKey2Line.TryGetValue(key, out dwRet))
		{
			return 0;
		}
		return dwRet;
	}
	/// <summary>
	/// Counts the keys in the key-to-line map, so in split mode it reports the abstract entries
	/// without loading any records.
	/// </summary>
	public uint GetCount()
	{
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{	// 如果未真实读表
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
	/// key is 0 whenever the result is false.
	/// </summary>
	public bool GetKeyByLine(uint dwLine, out byte key)
	{
		key = 0;
		if (FileCount == 1 || m_bIsTabFile)
		{
			if (!m_bRealLoad)
			{	// 如果未真实读表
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
	/// Builds a new map ordered by source line, leaving out keys that have no record.
	/// </summary>
	public SortedDictionary<uint, JieBiaoBonus> GetAllTableCfgSortByLine()
	{
		
		if (!m_bRealLoad)
		{	// 如果未真实读表
			if (!RealLoad())
			{
				return null;
			}
		}
		SortedDictionary<uint, JieBiaoBonus> oRetMap = new SortedDictionary<uint, JieBiaoBonus>();
		
		foreach (var item in m_oMapLine2Key)
		{
			JieBiaoBonus oTableItem = GetJieBiaoBonus(item.Value);
			if (oTableItem != null)
				oRetMap.Add(item.Key, oTableItem);
		}
		return oRetMap;
	}
	
	public bool HasRealLoad
	{
		get {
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
	/// Reads one part file's records into the record map and marks that index loaded.
	/// </summary>
	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{

		
		//检查文件索引，如果为0则返回false
		if (wFileIndex == 0)
			return false;

		//检查是否已经读取了摘要文件，如果m_oTableAbstract为空也返回错误
		if (m_oTableAbstract == null)
		{
			return false;
		}

		// 查找是否已经加载了 该摘要的相关信息了
		bool bLoaded = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoaded) && bLoaded)
		{
			return true;
		}

		uint dwCountOri = 0;
		// An index missing from the abstract leaves the count at 0 and is treated as an empty
		// part.
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCountOri);
		#region 动态生成的表当文件为空时返回true
		if (dwCountOri == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}
		#endregion
		CLogProcessor.Instance().LOG_INF("JieBiaoBonusTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath,wFileIndex);
		COctetsStream oStream = new COctetsStream();
		// 从ID.txt.types.bytes增加ID.txt1.types.bytes
		string strFileName = strFilePath.Replace(".txt.", ".txt" + wFileIndex + ".");
		if (!m_pFileReader.ReadOctetsFile(strFileName, oStream))
		{
			CLogProcessor.Instance().LOG_INF("JieBiaoBonusTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}

		try
		{
			for (uint i = 0; i < dwCountOri; i++)
			{
				byte key = 0;
				JieBiaoBonus oItem = new JieBiaoBonus();
				oStream.UnMarshal(ref key);
				oStream.UnMarshal(oItem);

				// Add throws on a key already in the map, and the catch returns false. Records
				// added before that point stay in the map, and the index stays unmarked.
				m_oMapCfg.Add( key, oItem);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		// 设置已经加载
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}
	
	/// <summary>
	/// Refuses single-file and text modes. It returns true without reading when an abstract is
	/// already held, whatever path it came from.
	/// </summary>
	private bool _RealLoadTableAbstract( string strFilePath )
	{
		if( m_oTableAbstract != null )
			return true;
		//检查是否是单个二进制文件
		if( FileCount == 1 )
			return false;
			
			
		//检查是否为二进制文件
		if( m_bIsTabFile )
			return false;
		
		//检查是否存在该文件
		if( strFilePath == string.Empty )
			return false;
			
				
		// The abstract is parsed into a local object and assigned only after the whole file reads,
		// so a failed parse leaves m_oTableAbstract null.
		JieBiaoBonusTableAbstract oTableAbstract = new JieBiaoBonusTableAbstract();
		
		CLogProcessor.Instance().LOG_INF("JieBiaoBonusTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);
		COctetsStream oStream = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oStream))
		{
			CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}

		try
		{
			uint dwLen = 0;
			oStream.PopFrontCompactUint32(ref dwLen);
			for (uint i = 0; i < dwLen; ++i)
			{
				byte key = 0;
				TableAbstractData oTableAbstractData = new TableAbstractData();
				oStream.UnMarshal( ref key );
				oStream.UnMarshal( oTableAbstractData );
				oTableAbstract.m_oMapKey2TableAbstractData.Add( key, oTableAbstractData );
			}
			
			oStream.PopFrontCompactUint32(ref dwLen);
			for (uint i = 0; i < dwLen; ++i)
			{
				ushort wFileIndex = 0;
				uint dwItemCount = 0;
				oStream.UnMarshal( ref wFileIndex );
				oStream.UnMarshal( ref dwItemCount );
				
				oTableAbstract.m_oMapFileIndex2Count.Add( wFileIndex, dwItemCount);
				// Each part starts unloaded, so _ReadLoadByFileIndex reads it on first use.
				oTableAbstract.m_oMapFileIndex2Loaded.Add( wFileIndex, false );
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("JieBiaoBonusTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}
		
		// 赋值摘要文件
		m_oTableAbstract = oTableAbstract;
	
		// Fills both line maps from the abstract so that line lookups and counts work before any
		// part is loaded.
		foreach( var item in m_oTableAbstract.m_oMapKey2TableAbstractData )
		{
			m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
			m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
		}
		return true;
	}
	
	public JieBiaoBonusTableAbstract TableAbstract
	{
		get { return m_oTableAbstract; }
	}
	
	public bool Check()
	{
		return true;
	}
	public void InitUserData()
	{
	}




	CTableMgr m_oTableMgr;
    string m_strFileName;
    /// <summary>
    /// The name that actually loaded, original or suffixed, as set by RealLoad and
    /// _LoadTableAbstract.
    /// </summary>
    string m_strRealFileName;
    /// <summary>
    /// Set once every record is in m_oMapCfg, or when a text table's first ID is empty.
    /// </summary>
    bool m_bRealLoad = false;
	bool m_bIsTabFile = false;
    IFileReader m_pFileReader;
	JieBiaoBonusTableAbstract	m_oTableAbstract = null;
	SortedDictionary< byte, uint > m_oMapKey2Line = new SortedDictionary< byte, uint >();
	SortedDictionary< uint, byte > m_oMapLine2Key = new SortedDictionary< uint, byte >();
	
	/// <summary>
	/// Records by key. In split mode this fills part by part as keys are requested.
	/// </summary>
	SortedDictionary< byte, JieBiaoBonus > m_oMapCfg = new SortedDictionary< byte, JieBiaoBonus >();
}
