/*
 * Loads a byte-keyed configuration table from a tab-separated text file or from packed binary
 * files, and can turn a loaded text table into those binary files. Load stores the reader and file
 * name and may call RealLoad, which tries the given name first and then a name with the manager's
 * suffix added; _RealLoad parses text rows, unpacks one binary file, or reads an index file and
 * then each numbered part file. The getters load on first use: when FileCount is 1 or the source
 * is text they load the whole table, and otherwise they load the index plus only the part file
 * that holds the requested key. Three maps shared by every path hold key to record, key to source
 * line and line to key.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public class EnChouHeroTable
{
	
	/// <summary>
	/// Index of a table split into several binary part files: the record count and loaded flag of
	/// each part, and the source line and part number of each key; CreateOctetsFile numbers the
	/// parts from 1.
	/// </summary>
	public class EnChouHeroTableAbstract
	{
		public SortedDictionary<UInt16, bool> m_oMapFileIndex2Loaded = new SortedDictionary<UInt16, bool>();  //key:FileIndex(ushort), value:Loaded(bool)
		public SortedDictionary<UInt16, uint> m_oMapFileIndex2Count = new SortedDictionary<UInt16, uint>(); //key:FileIndex(ushort), value:Count(uint)
		public SortedDictionary<byte, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<byte, TableAbstractData>(); //key:ID(byte), value:TableAbstractData
	}

	public EnChouHeroTable()
	{
	}
	
	/// <summary>
	/// For text tables the line is the row index plus 3; for split tables both line maps are filled
	/// from the index before any part file is read.
	/// </summary>
	private SortedDictionary<byte, uint> m_oMapKey2Line = new SortedDictionary<byte, uint>(); //key:ID(byte), value:Line(uint)
	private SortedDictionary<uint, byte> m_oMapLine2Key = new SortedDictionary<uint, byte>(); //key:Line(uint), value:ID(byte)
	
	private CTableMgr m_oTableMgr;
	private string m_strFileName;
	private string m_strRealFileName;
	/// <summary>
	/// Set only when the whole table is in m_oMapCfg; loading single parts on demand leaves it
	/// false.
	/// </summary>
	private bool m_bRealLoad = false;
	private IFileReader m_pFileReader;
	private SortedDictionary<byte, EnChouHeroCfg> m_oMapCfg = new SortedDictionary<byte, EnChouHeroCfg>(); //key:enchouheroid, value:EnChouHeroCfg
	/// <summary>
	/// Static, so the value is shared by every instance; 1 means a single binary file, a larger
	/// value means that many part files.
	/// </summary>
	public static uint FileCount = 1;
	private bool m_bIsTabFile = true;

	/// <summary>
	/// With bRealLoad false no file is touched and true is returned; the getters then load lazily
	/// on first call.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;

		if(bRealLoad)
		{
			return RealLoad();
		}

		return true;
	}

	/// <summary>
	/// Works only from a text source and writes next to m_strRealFileName with ".bytes" appended.
	/// In single-file mode the three maps are written in the same order that _RealLoad reads them
	/// back.
	/// </summary>
	public bool CreateOctetsFile() 
	{
		if(!m_bIsTabFile)
		{
			return false;  //是二进制的文件不能再转化
		}

		if(!m_bRealLoad && !RealLoad())
		{
			return false; //读取表文件出错
		}
		if(FileCount == 1) 
		{
			//将整个表文件内容打包成一组二进制的内容
			COctetsStream outOs = new COctetsStream();
			outOs.Marshal(m_oMapKey2Line);
			outOs.Marshal(m_oMapLine2Key);
			outOs.Marshal(m_oMapCfg);

			// Create truncates any existing file, so no old bytes remain past the new data.
			System.IO.FileStream oWriter = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			oWriter.Write(outOs.Data(), 0, (int)outOs.Size());
			oWriter.Flush();
			oWriter.Close();
		}
		else
		{

			// 生成一个抽象文件
			EnChouHeroTableAbstract oTableAbstract = new EnChouHeroTableAbstract();
			//根据记录行数和文件数算出每个文件要写多少条数据
			uint dwReadCount = 0;
			// Ceiling division. Example: 10 records and FileCount 3 give 10 % 3 = 1, so 10 / 3 + 1
			// = 4 per part, and the parts hold 4, 4 and 2 records.
			if(m_oMapCfg.Count % FileCount == 0)
			{
				dwReadCount = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwReadCount = (uint)m_oMapCfg.Count / FileCount + 1;
			}

			COctetsStream outOs = new COctetsStream();
			UInt16 wFileIndex = 1;
			uint dwFileCount = 0;
			System.IO.FileStream oWriter = null;
			foreach(var one in m_oMapCfg)
			{
				// 添加到抽象表中
				TableAbstractData TableAbstractData = new TableAbstractData();
				// Every key in m_oMapCfg has a line entry, because the text parse fills both maps
				// together.
				TableAbstractData.m_dwLine = m_oMapKey2Line[one.Key];
				TableAbstractData.m_dwIndex = wFileIndex;
				
				((IOctetsStream)outOs).Marshal(one.Key);
				outOs.Marshal(one.Value);
				oTableAbstract.m_oMapKey2TableAbstractData[one.Key] = TableAbstractData;
				dwFileCount++;
				// Updated after each record, so a last part that is only partly filled still gets
				// its true count.
				oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwFileCount;
				if(dwFileCount == dwReadCount)
				{
					// Part files are named base name + part number + ".bytes", for example
					// "hero.txt.bytes2.bytes" for part 2 of "hero.txt.bytes".
					oWriter = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					oWriter.Write(outOs.Data(), 0, (int)outOs.Size());
					oWriter.Flush();
					oWriter.Close();
					outOs.Clear();
					dwFileCount = 0;
					wFileIndex++;
				}
			}

			//写管余出的记录
			if(outOs.Size() > 0)
			{
				oWriter = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				oWriter.Write(outOs.Data(), 0, (int)outOs.Size());
				oWriter.Flush();
				oWriter.Close();
				outOs.Clear();
			}

			{
				//写抽象记录
				outOs.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
				foreach(var one in oTableAbstract.m_oMapKey2TableAbstractData)
				{
					((IOctetsStream)outOs).Marshal(one.Key);
					outOs.Marshal(one.Value);
				}

				outOs.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
				foreach(var one in oTableAbstract.m_oMapFileIndex2Count)
				{
					((IOctetsStream)outOs).Marshal(one.Key);
					((IOctetsStream)outOs).Marshal(one.Value);
				}

				oWriter = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				oWriter.Write(outOs.Data(), 0, (int)outOs.Size());
				oWriter.Flush();
				oWriter.Close();
			}
		}
		
		return true;
	}
	
	//根据键值读取一条信息
	public EnChouHeroCfg GetEnChouHeroCfg(byte key)
	{
		// The cached record is returned first. Otherwise the method does a full load or an
		// index-plus-part load, and then looks the key up again.
		EnChouHeroCfg stValue = null;
		if(m_oMapCfg.TryGetValue(key, out stValue))
		{
			if(stValue != null)
				return stValue;
		}
		// In text or single-file mode, a table that is already loaded but lacks the key is not
		// reloaded, and the lookup below returns null.
		if(FileCount == 1 || m_bIsTabFile)
		{
			if(!m_bRealLoad && !RealLoad())  // 如果全部读不进来表，就直接返回空
			{
				return null;
			}			
		}
		else
		{
			if(!_LoadTableAbstract())  // 整个表读不进来的话，尝试读取索引表
			{
				return null;
			}
			
			TableAbstractData oTableAbstractData = null;
			if(!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData)) //如果没有找到键值内容的话就直接返回空
			{
				return null;
			}
			
			// The part loader's result is not checked; the final lookup decides. Its file name
			// comes from replacing ".txt." with ".txt<index>.", for example "hero.txt.bytes"
			// becomes "hero.txt2.bytes" for part 2.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)(oTableAbstractData.m_dwIndex)); //通过查询到的键值抽象表对应的文件index进行读取

		}
		//读取表成功以后再读一遍，第一次读失败的时候直接返回null
		stValue = null;
		m_oMapCfg.TryGetValue(key, out stValue);
		return stValue;
	}
	
	/// <summary>
	/// Looks up a key without triggering any load; the text parse uses it to detect duplicate keys
	/// and to find the record for continuation rows.
	/// </summary>
	EnChouHeroCfg _GetEnChouHeroCfg(byte key)
	{
		EnChouHeroCfg stValue = null;
		if(!m_oMapCfg.TryGetValue(key, out stValue))
		{
			return null;
		}
		return stValue;
	}


	//读取表里的全部信息,返回的是一个m_oMapCfg的指针
	public SortedDictionary<byte, EnChouHeroCfg> GetAllEnChouHeroCfg()
	{
		// In split mode RealLoad reads every part. The map returned is the live field, so a change
		// made by the caller changes the table.
		if(!m_bRealLoad && !RealLoad())
		{
			return null;
		}
		return m_oMapCfg;
	}

	//根据键值读取行数
	public uint GetLineByKey(byte key)
	{
		// A return of 0 means not found; text lines start at 3, so 0 never names a real text line.
		if(FileCount == 1 || m_bIsTabFile)
		{
			if(!m_bRealLoad && !RealLoad())
			{
				return 0;
			}		
		}
		else
		{
			if(!_LoadTableAbstract())  // 如果没读取到文件抽象表，就直接返回空
			{
				return 0;
			}			
		}

		uint line = 0;
		if(!m_oMapKey2Line.TryGetValue(key, out line))
		{
			return 0;
		}

		return line;
	}

	//读取表里的键值个数
	public uint GetCount()
	{
		if(FileCount == 1 || m_bIsTabFile)
		{
			if(!m_bRealLoad && !RealLoad())
			{
				return 0;
			}		
		}
		else
		{
			if(!_LoadTableAbstract())  // 如果没读取到文件抽象表，就直接返回空
			{
				return 0;
			}			
		}

		// In split mode this counts the keys listed in the index, whether or not their parts have
		// been read.
		return (uint)m_oMapKey2Line.Count;
	}
	
	//根据行数读取键值
	public bool GetKeyByLine(uint dwLine, out byte key)
	{
		// key is set to 0 on every failure path.
		key = 0;
		if(FileCount == 1 || m_bIsTabFile)
		{
			if(!m_bRealLoad && !RealLoad())
			{
				return false;
			}
		}
		else
		{
			if(!_LoadTableAbstract())  // 如果读取文件抽象表失败，就直接返回空
			{
				return false;
			}
		}
		
		if(!m_oMapLine2Key.TryGetValue(dwLine, out key))
		{
			return false;
		}
		
		return true;
	}
	
	#region property

	// 判断表是否已经完成加载
	public bool HasRealLoad
	{
		
		get { return m_bRealLoad; }
	}

	// 返回文件名
	public String GetFileName()
	{
		return m_strFileName;
	}

	// 返回真实表文件名
	public String GetRealFileName()
	{
		return m_strRealFileName;
	}

	//读取表中全部的值，并以line排序
	public SortedDictionary<uint, EnChouHeroCfg> GetAllTableCfgSortByLine()
	{
		
		SortedDictionary<uint, EnChouHeroCfg> oMap = new SortedDictionary<uint, EnChouHeroCfg>();
		// This forces a full load, so each GetEnChouHeroCfg call below is answered from m_oMapCfg.
		if(!m_bRealLoad && !RealLoad())
		{
			return null;
		}

		//遍历生成以line为key,值为EnChouHeroCfg的map
		foreach(var line in m_oMapLine2Key)
		{
			EnChouHeroCfg stValue = GetEnChouHeroCfg(line.Value);

			if(stValue != null)
			{
				oMap.Add(line.Key, stValue);
			}

		}
		
		return oMap;
	}

#endregion


	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		// Part numbers start at 1, so part 0 is rejected.
		if(wFileIndex == 0)
		{
			return false;
		}

		if(m_oTableAbstract == null)
		{
			return false;
		}
		
		bool bChecked = false;
		if(m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bChecked) && bChecked)
		{
			return true;
		}

		uint count = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out count);
		// A part that is missing from the index or has no records is marked loaded without opening
		// a file.
		if(count == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}		
		
		CLogProcessor.Instance().LOG_INF("EnChouHeroTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		
		COctetsStream os = new COctetsStream();
		
		string realTabFileName = strFilePath.Replace(".txt.", ".txt"+wFileIndex.ToString()+".");
		if(!m_pFileReader.ReadOctetsFile(realTabFileName, os))
		{
			CLogProcessor.Instance().LOG_INF("EnChouHeroTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		
		try{
			// Key
			for(uint i=0; i<count; i++)
			{
				byte rkey = new byte();
				EnChouHeroCfg oValue = new EnChouHeroCfg();
				
				((IOctetsStream)os).UnMarshal(ref rkey); 
				os.UnMarshal(oValue);
				// Add throws on a key that is already present, and that exception lands in the
				// catch below. Records added before the failure stay in m_oMapCfg, and the part
				// remains marked as not loaded.
				m_oMapCfg.Add(rkey, oValue);
			}
		}
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}
		
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		return true;
	}

	// 读取抽象表，先尝试原文件名，再尝试带后缀的文件名
	private bool _LoadTableAbstract()
	{
		// The cached index is reused only when a real file name was also recorded.
		if(m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}

		if(_RealLoadTableAbstract(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strTableFileName = string.Empty;
		int nIdx = m_strFileName.LastIndexOf('.');
		if(nIdx >= 0)
		{
			if(m_strFileName.Substring(nIdx + 1) == "bytes")
			{
				int nIdx2 = m_strFileName.Substring(0, nIdx).LastIndexOf('.');
				if(nIdx2 >= 0)
				{
					nIdx = nIdx2;
				}
			}

			// Inserts "_" and the suffix before the extension, and before the second-to-last one
			// for ".bytes" names. Example: "hero.txt.bytes" with suffix "s" becomes
			// "hero_s.txt.bytes".
			strTableFileName = m_strFileName.Substring(0, nIdx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIdx);
		}
		else
		{
			strTableFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoadTableAbstract(strTableFileName))
		{
			m_strRealFileName = strTableFileName;
			return true;
		}

		return false;
	}

	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if(m_oTableAbstract != null)
		{
			return true;
		}

		// Returns false in single-file and text modes, so callers only get an index for split
		// binary tables.
		if(FileCount == 1)
		{
			return false;
		}

		if(m_bIsTabFile)
		{
			return false;
		}

		if(strFilePath == string.Empty)
		{
			return false;
		}

		EnChouHeroTableAbstract oTableAbstract = new EnChouHeroTableAbstract();
		CLogProcessor.Instance().LOG_INF("EnChouHeroTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

		COctetsStream os = new COctetsStream();
		if(!m_pFileReader.ReadOctetsFile(strFilePath, os))
		{
			CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}

		try{
			// 键值对应的抽象记录
			uint dwSize = 0;
			os.PopFrontCompactUint32(ref dwSize);
			for(uint i=0; i<dwSize; i++)
			{
				byte rkey = 0;
				TableAbstractData oTableAbstractData = new TableAbstractData();
				((IOctetsStream)os).UnMarshal(ref rkey);
				os.UnMarshal(oTableAbstractData);
				oTableAbstract.m_oMapKey2TableAbstractData.Add(rkey, oTableAbstractData);
			}

			// 每个文件的记录数
			os.PopFrontCompactUint32(ref dwSize);
			for(uint i=0; i<dwSize; i++)
			{
				ushort wFileIndex = 0;
				uint dwCount = 0;
				((IOctetsStream)os).UnMarshal(ref wFileIndex);
				((IOctetsStream)os).UnMarshal(ref dwCount);
				oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, dwCount);
				// Each part starts as not loaded.
				oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
			}
		}
		catch(Exception)
		{
			CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		// Assigned only after the whole index parses, so a failed parse leaves m_oTableAbstract
		// null.
		m_oTableAbstract = oTableAbstract;
		foreach(var one in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			// Fills the line maps from the index, so GetLineByKey, GetKeyByLine and GetCount work
			// before any part is read.
			m_oMapKey2Line[one.Key] = one.Value.m_dwLine;
			m_oMapLine2Key[one.Value.m_dwLine] = one.Key;
		}

		return true;
	}

	public EnChouHeroTableAbstract TableAbstract
	{
		get{ return m_oTableAbstract; }
	}
	private EnChouHeroTableAbstract m_oTableAbstract;

	#region abstract


	/// <summary>
	/// Uses the same two-name fallback as _LoadTableAbstract. m_strRealFileName records the name
	/// that worked, and CreateOctetsFile and the part loads use it later.
	/// </summary>
	public bool RealLoad()
	{
		if(_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strTableFileName = string.Empty;
		int nIdx = m_strFileName.LastIndexOf('.');
        if(nIdx >= 0)
        {
            // 4位.bytes允许多加一个.结果数据没生成
            if(m_strFileName.Substring(nIdx + 1) == "bytes")
            {
                int nIdx2 = m_strFileName.Substring(0, nIdx).LastIndexOf('.');
                if(nIdx2 >= 0)
                {
                    nIdx = nIdx2;
                }
            }

			strTableFileName = m_strFileName.Substring(0, nIdx) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIdx);
		}
		else
		{
			strTableFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoad(strTableFileName))
		{
			m_strRealFileName = strTableFileName;
			return true;
		}

		return false;
	}
	
	public bool _RealLoad(string strFileName)
	{
		// Once loaded this returns true whatever name is passed.
		if(m_bRealLoad == true)
		{
			return true;
		}
		
		if(strFileName == string.Empty)
		{
			return false;
		}
		
		// Clears the records and the part loaded flags so the parts are read again; the key/line
		// maps are not cleared here. A failed earlier attempt may have left records behind, and
		// this clear removes them.
		m_oMapCfg.Clear();
		if(m_oTableAbstract != null)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}
		
		CLogProcessor.Instance().LOG_INF("EnChouHeroTable::Load, Begin Load file '{0}'", strFileName);
		if(!m_bIsTabFile) 
		{
			if(FileCount == 1)
			{
				COctetsStream os = new COctetsStream();
				
				if(!m_pFileReader.ReadOctetsFile(strFileName, os))
				{
					CLogProcessor.Instance().LOG_INF("EnChouHeroTable::Load, Load file '{0}' fail", strFileName);
					return false;
				}
				
				try{
					// This order must match the Marshal order in CreateOctetsFile.
					os.UnMarshal(m_oMapKey2Line);
					os.UnMarshal(m_oMapLine2Key);
					os.UnMarshal(m_oMapCfg);
				}
				catch(Exception)
				{
					CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName);
					return false;
				}
			}
			else
			{
				// Loads the index, then every part it lists; the first part that fails aborts the
				// load with m_bRealLoad still false.
				if(!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}
				
				foreach(var one in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					ushort wFileIndex = one.Key;
					if(!_ReadLoadByFileIndex(strFileName, wFileIndex))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, wFileIndex);
						return false;
					}
				}
			}
			
			m_bRealLoad = true;
			return true;
		}
		
		string tabContent = m_pFileReader.ReadFile(strFileName);
		if(tabContent == null || tabContent.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("EnChouHeroTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		
		TxtTabFile tabFile = new TxtTabFile(false);
		if(!tabFile.LoadContent(tabContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail", strFileName);
			return false;
		}

		// Key of the record most recently started or continued; rows that have no ID of their own
		// attach to it.
		byte lpSrcData = 0;
		for(int i=0; i < tabFile.GetRowCount(); i++) 
		{
			
			string strcheckname;
			tabFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strcheckname);
			byte rkey = 0;
			tabFile.Getbyte(i, "ID", 0, out rkey);

			// An empty ID on the first data row is treated as an empty table that loaded
			// successfully.
			if(strcheckname == string.Empty && i==0)
			{
				CLogProcessor.Instance().LOG_INF("EnChouHeroTable::Load, Column name 'ID' is empty in Row {0}!", i+3);
				m_bRealLoad = true;
				return true;
			}

			EnChouHeroCfg stEnChouHeroCfg = null;
			// A new record starts when the ID is non-empty and differs from the previous key, or
			// on the first row. The i == 0 test is needed because lpSrcData starts at 0, so a
			// first row with key 0 would otherwise be taken as a continuation. Rows with an empty
			// or repeated ID are continuation rows.
			if((strcheckname != string.Empty && lpSrcData != rkey) || i == 0)
			{
				// The same key appearing again after a different key fails the whole load.
				if(_GetEnChouHeroCfg(rkey) != null)
				{
					CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::Load, Error in line {0}, Key '{1}' already exists!", i+3, rkey);
					return false;
				}
				
				stEnChouHeroCfg = new EnChouHeroCfg();
				stEnChouHeroCfg.m_btID = rkey;

                string strEnChouType;
                // An empty cell defaults to EECT_YYL, and a name that is not in the enum makes
                // Enum.Parse throw.
                tabFile.GetUtf16StringWithoutEmpty(i, "EnChouType", "EECT_YYL", out strEnChouType);
                try
                {
                    stEnChouHeroCfg.m_eEnChouType = (EEnChouType)Enum.Parse(typeof(EEnChouType), strEnChouType);
                }
                catch (Exception)
                {
                    CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::Load, Column name 'EnChouType' is error in Row {0}!", i + 3);
                    return false;
                }

                string strLevel1=string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "Level1", string.Empty, out strLevel1);
				// Splits the cell on '|' into m_oLevel1; a failure aborts the load.
				if(!OBBENOR.StringUtility.ToArray(strLevel1, '|', stEnChouHeroCfg.m_oLevel1))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::Load, Column name 'Level1' is error in Row {0}!", i+3);
					return false;
				}
				
				tabFile.GetUInt16(i, "HighBuffID", 0, out stEnChouHeroCfg.m_wHighBuffID);
				tabFile.GetUInt16(i, "HighBuffLevel", 0, out stEnChouHeroCfg.m_wHighBuffLevel);
				
				string strLevel2=string.Empty;
				tabFile.GetUtf16StringWithoutEmpty(i, "Level2", string.Empty, out strLevel2);
				if(!OBBENOR.StringUtility.ToArray(strLevel2, '|', stEnChouHeroCfg.m_oLevel2))
				{
					CLogProcessor.Instance().LOG_CRI("EnChouHeroTable::Load, Column name 'Level2' is error in Row {0}!", i+3);
					return false;
				}
				
				tabFile.GetUInt16(i, "LowBuffID", 0, out stEnChouHeroCfg.m_wLowBuffID);
				tabFile.GetUInt16(i, "LowBuffLevel", 0, out stEnChouHeroCfg.m_wLowBuffLevel);
				
				tabFile.GetUInt32(i, "BossID", 0, out stEnChouHeroCfg.m_dwBossID);
				
				
				m_oMapCfg[stEnChouHeroCfg.m_btID] = stEnChouHeroCfg;
				m_oMapKey2Line[stEnChouHeroCfg.m_btID] = (uint)(i+3);
				m_oMapLine2Key[(uint)(i+3)] = stEnChouHeroCfg.m_btID;
			}
			else
			{
				// Continuation rows keep the previous key, and the lookup below then finds that
				// existing record.
				rkey = lpSrcData;
			}

			stEnChouHeroCfg = _GetEnChouHeroCfg(rkey);
			lpSrcData = stEnChouHeroCfg.m_btID;
			
		}
		
		m_bRealLoad = true;
		return true;
	}




	// 返回表数据检查错误列表信息
	public bool Check()
	{
		return true;
	}
	#endregion

	// 数据初始化之前的一些操作
	public void InitUserData()
	{
	}
}
