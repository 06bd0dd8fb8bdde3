/*
 * Holds a table of YokeBuffEffectCfg records keyed by a uint ID, read either from a tab-separated
 * text file or from binary octets files, and can write a text-loaded table back out in binary
 * form. Load only stores the table manager, reader and file name, and reads at once only when
 * asked to; otherwise the first getter call triggers RealLoad. When FileCount is above one and the
 * source is binary, an abstract file maps each key to its row line and part index, and the part
 * files are read on demand. Three maps are shared by all paths: key to line, line to key, and key
 * to config.
 */
using System;
using System.Collections.Generic;

using OBBENOR;

public class YokeBuffEffectTable
{
	private CTableMgr m_oTableMgr = null;
	private string m_strFileName = string.Empty;
	/// <summary>
	/// The name that actually loaded: either m_strFileName or its suffixed variant.
	/// CreateOctetsFile builds its output names from it.
	/// </summary>
	private string m_strRealFileName = string.Empty;
	/// <summary>
	/// Set only after a full load succeeds. While it is true, _RealLoad returns at once.
	/// </summary>
	private bool m_bRealLoad = false;
	private bool m_bIsTabFile = false;

	private IFileReader m_pFileReader = null;

	private SortedDictionary<uint, uint> m_oMapKey2Line = new SortedDictionary<uint, uint>();
	private  SortedDictionary<uint, uint> m_oMapLine2Key = new SortedDictionary<uint, uint>();
	private SortedDictionary<uint, YokeBuffEffectCfg> m_oMapCfg = new SortedDictionary<uint, YokeBuffEffectCfg>();

	private YokeBuffEffectTableAbstract m_oTableAbstract = null;

	/// <summary>
	/// The number of part files the binary form is split into. It is static, so it applies to every
	/// instance. A value of 1 means one .bytes file that holds all three maps.
	/// </summary>
	static public uint FileCount = 1;
	private bool _LoadTableAbstract()
	{
		// Once the abstract has been read, it is reused and no file is opened again.
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}

		if( _RealLoadTableAbstract(m_strFileName) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// This is the fallback name with the manager's suffix. For "a.txt.bytes" with suffix "en",
		// the last dot is followed by "bytes", so the earlier dot is used, giving
		// "a_en.txt.bytes". "a.txt" gives "a_en.txt", and a name with no dot gives "a_en".
		string strFile = string.Empty;
		int dot = m_strFileName.LastIndexOf('.');
		if(dot >= 0)
		{
			if(m_strFileName.Substring(dot + 1) == "bytes")
			{
				int dot2 = m_strFileName.Substring(0, dot).LastIndexOf('.');
				if(dot2 >= 0)
				{
					dot = dot2;
				}
			}

			strFile = m_strFileName.Substring(0, dot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dot);
		}
		else
		{
			strFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoadTableAbstract(strFile) )
		{
			m_strRealFileName = strFile;
			return true;
		}

		return false;
	}

	public bool RealLoad()
	{
		// This tries the plain name first and then the suffixed name, using the same rule as
		// _LoadTableAbstract.
		if(_RealLoad(m_strFileName))
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		string strFile = string.Empty;
		int dot = m_strFileName.LastIndexOf('.');
		if(dot >= 0)
		{
			if(m_strFileName.Substring(dot + 1) == "bytes")
			{
				int dot2 = m_strFileName.Substring(0, dot).LastIndexOf('.');
				if(dot2 >= 0)
				{
					dot = dot2;
				}
			}

			strFile = m_strFileName.Substring(0, dot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(dot);
		}
		else
		{
			strFile = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoad(strFile) )
		{
			m_strRealFileName = strFile;
			return true;
		}

		return false;
	}

	public bool _RealLoad(string strFileName)
	{
		// After one success, later calls return true even for a different file name.
		if(m_bRealLoad)                    
		{                             
			return true;    
		}

		if( strFileName == string.Empty )
		{
			return false;
		}

		// The configs and the per-file loaded flags are cleared. The key and line maps keep
		// entries added by _RealLoadTableAbstract.
		m_oMapCfg.Clear();
		if(m_oTableAbstract != null)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}


		CLogProcessor.Instance().LOG_INF( "YokeBuffEffectTable::Load, Begin Load file '{0}'", strFileName );
		if( !m_bIsTabFile )
		{
			// The single-file binary holds key-to-line, line-to-key and the configs, in the same
			// order that CreateOctetsFile marshals them.
			if(FileCount == 1)
			{
				COctetsStream oOctetsStream = new COctetsStream();
				if( !m_pFileReader.ReadOctetsFile(strFileName, oOctetsStream) )
				{
					CLogProcessor.Instance().LOG_INF( "YokeBuffEffectTable::Load, Load file '{0}' fail", strFileName );
					return false;
				}

				try
				{
					oOctetsStream.UnMarshal(m_oMapKey2Line);
					oOctetsStream.UnMarshal(m_oMapLine2Key);
					oOctetsStream.UnMarshal(m_oMapCfg);
				}
				catch (Exception)
				{
					CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName );
					return false;
				}
			}
			else
			{
				// In multi-part mode, the abstract is read first and then every part it lists.
				// Because the loaded flags were cleared above, parts that were already read are
				// read again into the emptied map.
				if(!_RealLoadTableAbstract(strFileName))
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName);
					return false;
				}

				foreach(KeyValuePair<ushort, uint> pair in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if(!_ReadLoadByFileIndex(strFileName, pair.Key))
					{
						CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, pair.Key);
						return false;
					}
				}
			}

			m_bRealLoad = true;
		}
		else
		{
			string strTxtTabFileContent = m_pFileReader.ReadFile( strFileName );
			if( strTxtTabFileContent == null || strTxtTabFileContent.Equals( string.Empty ) )
			{
				CLogProcessor.Instance().LOG_INF( "YokeBuffEffectTable::Load, Load file '{0}' fail", strFileName );
				return false;
			}

			TxtTabFile oTxtTabFile = new TxtTabFile(false);
			if( !oTxtTabFile.LoadContent( strTxtTabFileContent ) )
			{
				CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail" , strFileName);
				return false;
			}

			// The key of the previous row. A row whose ID cell is empty or repeats the previous ID
			// is a continuation row and creates no new config.
			uint dwPreKey = 0;
			for( int r = 0; r < oTxtTabFile.GetRowCount(); r++ )
			{
				string strToken;
				oTxtTabFile.GetUtf16StringWithoutEmpty( r, "ID", string.Empty, out strToken );

				uint key = 0;
				oTxtTabFile.GetUInt32(r, "ID", 0, out key);
				// An empty ID in the first row is taken as an empty table, and the table counts as
				// loaded.
				if( strToken == string.Empty && r == 0 )
				{
					CLogProcessor.Instance().LOG_INF( "YokeBuffEffectTable::Load, Column name 'ID' is empty in Row {0}!", r + 3 );
					m_bRealLoad = true;
					return true;
				}

				YokeBuffEffectCfg pCfg = null;
				// For example, ID cells 5, "", 5, 7 create configs at rows 0 and 3 only. Row 0
				// always creates a config, even when its key is 0.
				if(((strToken != string.Empty) && (dwPreKey != key)) || ( r == 0 ) )
				{
					// The same ID appearing again after a different ID fails the whole load.
					if(_GetYokeBuffEffectCfg( key ) != null)
					{
						CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::Load, Error in line {0}, Key '{1}' already exists!", r + 3,  key);
						return false;
					}
					pCfg = new YokeBuffEffectCfg();		
					pCfg.m_dwID = key;

					{
						string strValue;
						oTxtTabFile.GetUtf16StringWithoutEmpty(r, "Attr", string.Empty, out strValue);
						// The Attr cell is split on '|' into EAttribute values in m_oAttr. Any
						// element that fails to convert fails the load.
						if(!StringUtility.ToArray<EAttribute>(strValue, '|', pCfg.m_oAttr))
						{
							CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::Load, Column name 'Attr' is error in Row {0}!", r + 3);
							return false;
						}
					}
					oTxtTabFile.GetUInt32(r, "Prop", 0, out pCfg.m_dwProp);
					oTxtTabFile.GetUInt32(r, "RoleID", 0, out pCfg.m_dwRoleID);
					m_oMapCfg[pCfg.m_dwID] = pCfg;

					m_oMapKey2Line[pCfg.m_dwID] = (uint)(r + 3);
					m_oMapLine2Key[(uint)(r + 3)] = pCfg.m_dwID;
				}
				else
				{
					// A continuation row adopts the previous key. The lookup below then keeps
					// dwPreKey on that config's ID.
					key = dwPreKey;
				}

				pCfg = _GetYokeBuffEffectCfg( key );

				dwPreKey = pCfg.m_dwID;
			}

			m_bRealLoad = true;
		}

		return true;
	}

	public bool Load(CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true)
	{
		// Nothing is read when bRealLoad is false. bIsTabFile defaults to true, which selects the
		// text format.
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

	public bool CreateOctetsFile()
	{
		// Binary output is built only from a text source, and a full load is forced first.
		if(!m_bIsTabFile)
		{
			return false;
		}

		if(!m_bRealLoad)
		{
			if(!RealLoad())
			{
				return false;
			}
		}

		// The output name is the real name plus ".bytes", so "a.txt" is written as "a.txt.bytes".
		if(FileCount == 1)
		{
			COctetsStream oOctetsStream = new COctetsStream();
			oOctetsStream.Marshal(m_oMapKey2Line);
			oOctetsStream.Marshal(m_oMapLine2Key);
			oOctetsStream.Marshal(m_oMapCfg);

			System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(oOctetsStream.Data(), 0 , (int)oOctetsStream.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			//生成文件
			YokeBuffEffectTableAbstract oTableAbstract = new YokeBuffEffectTableAbstract();

			// This is the part size, count divided by FileCount and rounded up. For 10 configs and
			// FileCount 3, 10 % 3 is 1, so the size is 10 / 3 + 1 = 4 and the parts hold 4, 4 and
			// 2.
			uint dwFileMaxSize = 0;
			if(m_oMapCfg.Count % FileCount == 0)
			{
				dwFileMaxSize = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwFileMaxSize = (uint)m_oMapCfg.Count / FileCount + 1;
			}

			COctetsStream oOctetsStream = new COctetsStream();

			ushort wFileIndex = 1;
			uint dwCount = 0;
			System.IO.FileStream fs = null;
			// Configs are written in key order. Each count is stored on every step, so the last,
			// partly filled part also gets an entry.
			foreach(KeyValuePair<uint, YokeBuffEffectCfg> item in m_oMapCfg)
			{
				TableAbstractData pTableAbstractData = new TableAbstractData();
				pTableAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
				pTableAbstractData.m_dwIndex = wFileIndex;

				oOctetsStream.Marshal(item.Key);
				oOctetsStream.Marshal(item.Value);

				oTableAbstract.m_oMapKey2TableAbstractData[item.Key] = pTableAbstractData;

				dwCount++;
				oTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwCount;

				// A full part is written as the real name plus its index plus ".bytes", for
				// example "a.txt1.bytes". The stream is then cleared for the next index.
				if(dwCount == dwFileMaxSize)
				{
					fs = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					fs.Write(oOctetsStream.Data(), 0 , (int)oOctetsStream.Size());
					fs.Flush();
					fs.Close();

					oOctetsStream.Clear();

					dwCount = 0;
					wFileIndex++;
				}
			}

			if(oOctetsStream.Size() > 0)
			{
				fs = new System.IO.FileStream(m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				fs.Write(oOctetsStream.Data(), 0 , (int)oOctetsStream.Size());
				fs.Flush();
				fs.Close();

				oOctetsStream.Clear();
			}

			//保存抽象文件
			oOctetsStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach(KeyValuePair<uint, TableAbstractData> item in oTableAbstract.m_oMapKey2TableAbstractData)
			{
				oOctetsStream.Marshal(item.Key);
				oOctetsStream.Marshal(item.Value);
			}   

			oOctetsStream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
			foreach(KeyValuePair<ushort, uint> item in oTableAbstract.m_oMapFileIndex2Count)
			{
				oOctetsStream.Marshal(item.Key);
				oOctetsStream.Marshal(item.Value);
			}

			fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(oOctetsStream.Data(), 0 , (int)oOctetsStream.Size());
			fs.Flush();
			fs.Close();
		}

		return true;
	}

	/// <summary>
	/// This checks the in-memory map first. On a miss, it does a full load in single-file or text
	/// mode; otherwise it finds the key's part through the abstract and loads only that part.
	/// </summary>
	public YokeBuffEffectCfg GetYokeBuffEffectCfg(uint key)
	{
		YokeBuffEffectCfg pRet = null;
		if(m_oMapCfg.TryGetValue(key, out pRet) && (pRet != null))
		{
			return pRet;
		}

		if(FileCount == 1 || m_bIsTabFile)
		{
			if(!m_bRealLoad)
			{
				if(!RealLoad())
				{
					return null;
				}
			}
		}
		else
		{
			if(!_LoadTableAbstract())
			{
				return null;
			}

			TableAbstractData pTableAbstractData = null;
			if(!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out pTableAbstractData))
			{
				return null;
			}

			// The result of the part load is not checked. If the part fails, the lookup below
			// leaves pRet null.
			_ReadLoadByFileIndex(m_strRealFileName, (ushort)(pTableAbstractData.m_dwIndex));
		}

		m_oMapCfg.TryGetValue(key, out pRet);
		return pRet;
	}

	/// <summary>
	/// This only looks in memory and never triggers a load. Parsing uses it to detect duplicate
	/// IDs.
	/// </summary>
	private YokeBuffEffectCfg _GetYokeBuffEffectCfg(uint key)
	{
		YokeBuffEffectCfg pRet = null;
		if(!m_oMapCfg.TryGetValue(key, out pRet))
		{
			return null;
		}

		return pRet;
	}

	/// <summary>
	/// The returned map is the table's own field, so changes made by the caller change the table.
	/// </summary>
	public SortedDictionary<uint, YokeBuffEffectCfg> GetAllYokeBuffEffectCfg()
	{
		if(!m_bRealLoad)
		{
			if(!RealLoad())
			{
				return null;
			}
		}

		return m_oMapCfg;
	}

	/// <summary>
	/// Both a missing key and a failed load return 0. Since stored lines start at 3, 0 can't be
	/// confused with a real line.
	/// </summary>
	public uint GetLineByKey(uint key)
	{
		if(FileCount == 1 || m_bIsTabFile)
		{
			if(!m_bRealLoad)
			{
				if(!RealLoad())
				{
					return 0;
				}
			}
		}
		else
		{
			if(!_LoadTableAbstract())
			{
				return 0;
			}
		}

		uint dwRet = 0;
		if(!m_oMapKey2Line.TryGetValue(key, out dwRet))
		{
			return 0;
		}

		return dwRet;
	}

	/// <summary>
	/// This counts the key-to-line map. In multi-part mode that map is filled from the abstract, so
	/// the count needs no part files.
	/// </summary>
	public uint GetCount()
	{
		if(FileCount == 1 || m_bIsTabFile)
		{
			if(!m_bRealLoad)
			{
				if(!RealLoad())
				{
					return 0;
				}
			}
		}
		else
		{
			if(!_LoadTableAbstract())
			{
				return 0;
			}
		}

		return (uint)m_oMapKey2Line.Count;
	}

	public bool GetKeyByLine(uint dwLine, out uint key)
	{
		key = 0;

		if(FileCount == 1 || m_bIsTabFile)
		{
			if(!m_bRealLoad)
			{
				if(!RealLoad())
				{
					return false;
				}
			}
		}
		else
		{
			if(!_LoadTableAbstract())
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

	/// <summary>
	/// The result is keyed by line, so iteration follows file row order. Each value goes through
	/// GetYokeBuffEffectCfg, which can load parts.
	/// </summary>
	public SortedDictionary<uint, YokeBuffEffectCfg> GetAllTableCfgSortByLine()
	{
		if(!m_bRealLoad)
		{
			if(!RealLoad())
			{
				return null;
			}
		}

		SortedDictionary<uint, YokeBuffEffectCfg> oMap = new SortedDictionary<uint, YokeBuffEffectCfg>();

		foreach(KeyValuePair<uint, uint> item in m_oMapLine2Key)
		{
			YokeBuffEffectCfg pCfg = GetYokeBuffEffectCfg(item.Value);
			if(pCfg != null)
			{
				oMap.Add(item.Key, pCfg);
			}
		}

		return oMap;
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

	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		// Parts are numbered from 1, so index 0 is rejected. The abstract must already be loaded.
		if(wFileIndex == 0)
		{
			return false;
		}

		if(m_oTableAbstract == null)
		{
			return false;
		}

		bool bRet = false;
		if(m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bRet))
		{
			if(bRet)
			{
				return true;
			}
		}

		uint dwCount = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out dwCount);
		// A part with no recorded count is marked loaded without opening any file.
		if(dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("YokeBuffEffectTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);
		COctetsStream oOctetsStream = new COctetsStream();

		// The part name is made by inserting the index after ".txt". With index 2, "a.txt.bytes"
		// becomes "a.txt2.bytes", which matches the names CreateOctetsFile writes. A path without
		// ".txt." is passed on unchanged.
		string strFile = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");	
		if( !m_pFileReader.ReadOctetsFile(strFile, oOctetsStream) )
		{
			CLogProcessor.Instance().LOG_INF("YokeBuffEffectTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex );
			return false;
		}

		try
		{
			// Exactly dwCount key and config pairs are read. If one fails, the part's loaded flag
			// stays unset, but entries added before the failure remain in the map.
			for(uint i = 0; i < dwCount; i++)
			{
				uint dwKey = 0;
				YokeBuffEffectCfg pYokeBuffEffectCfg = new YokeBuffEffectCfg();
				oOctetsStream.UnMarshal(ref dwKey);
				oOctetsStream.UnMarshal(pYokeBuffEffectCfg);
				m_oMapCfg.Add(dwKey, pYokeBuffEffectCfg);

			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

		return true;
	}

	/// <summary>
	/// This reads the abstract only for binary sources with FileCount above one. After one success,
	/// later calls return true for any path.
	/// </summary>
	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if(m_oTableAbstract != null)
		{
			return true;
		}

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

		YokeBuffEffectTableAbstract pTableAbstract = new YokeBuffEffectTableAbstract();
		CLogProcessor.Instance().LOG_INF("YokeBuffEffectTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

		COctetsStream oOctetsStream = new COctetsStream();
		if( !m_pFileReader.ReadOctetsFile(strFilePath, oOctetsStream) )
		{
			CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath );
			return false;
		}

		try
		{
			uint dwCount = 0;
			oOctetsStream.PopFrontCompactUint32(ref dwCount);
			for(uint i = 0; i < dwCount; i++)
			{
				uint key = 0;
				TableAbstractData pTableAbstractData = new TableAbstractData();
				oOctetsStream.UnMarshal(ref key);
				oOctetsStream.UnMarshal(pTableAbstractData);
				pTableAbstract.m_oMapKey2TableAbstractData.Add(key, pTableAbstractData);
			}

			oOctetsStream.PopFrontCompactUint32(ref dwCount);
			for(uint i = 0; i < dwCount; i++)
			{
				ushort key = 0;
				uint value = 0;
				oOctetsStream.UnMarshal(ref key);
				oOctetsStream.UnMarshal(ref value);
				pTableAbstract.m_oMapFileIndex2Count.Add(key, value);

				pTableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
			}
		}
		catch (Exception)
		{
			CLogProcessor.Instance().LOG_CRI("YokeBuffEffectTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath );
			return false;
		}

		// The abstract is assigned only after the whole file parses, so a failure leaves it null
		// and a later call tries again.
		m_oTableAbstract = pTableAbstract;

		// Lines are copied into both line maps, so line lookups and counts work before any part is
		// read.
		foreach(KeyValuePair<uint, TableAbstractData> item in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
			m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
		}

		return true;
	}

	public YokeBuffEffectTableAbstract TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

	/// <summary>
	/// Per part it holds a loaded flag and a record count, and per key the row line and the part
	/// index.
	/// </summary>
	public class YokeBuffEffectTableAbstract
	{
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		public SortedDictionary<uint, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<uint, TableAbstractData>();
	}

	public bool Check()
	{
		return true;                                                                           
	}

	public void InitUserData()
	{

	}
}
