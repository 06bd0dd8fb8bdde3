/*
 * Loads a table of YaBiaoCfg records keyed by a byte ID, either by parsing a tab-separated text
 * file or by unmarshalling binary .bytes files, and can write the binary form back out. Load only
 * stores the manager, reader, file name and format. RealLoad, or any getter that finds the table
 * unloaded, reads the data, trying the given name first and then a name with the manager's suffix
 * inserted. When FileCount is above 1 and the table is binary, an index file is read into
 * YaBiaoTableAbstract, and each data file is read only when a lookup needs a key it holds. The
 * key-to-line and line-to-key maps keep each record's source row so records can be listed in table
 * order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using OBBENOR;


public class YaBiaoTable
{
	/// <summary>
	/// Index for split binary storage: the data file and source line of each key, the record count
	/// of each data file, and which data files have been read so far.
	/// </summary>
	public class YaBiaoTableAbstract
	{
		/// <summary>
		/// Set to false for each file index when the index is read or a full reload starts, and to
		/// true once _ReadLoadByFileIndex has read that file.
		/// </summary>
		public SortedDictionary<ushort,bool> m_oMapFileIndex2Loaded		= new SortedDictionary<ushort,bool>();			
		public SortedDictionary<ushort,uint> m_oMapFileIndex2Count		= new SortedDictionary<ushort,uint>();		
		public SortedDictionary<byte,TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<byte,TableAbstractData>();
	}

	CTableMgr				m_oTableMgr;
	string					m_strFileName;
	string					m_strRealFileName;

	/// <summary>
	/// Set only after a full load succeeds; once true, _RealLoad returns at once without reading
	/// again. The per-file reads in GetYaBiaoCfg never set it.
	/// </summary>
	private bool			m_bRealLoad = false;
	
	SortedDictionary<byte,uint> 		m_oMapKey2Line			= new SortedDictionary<byte,uint>();
	SortedDictionary<uint,byte> 		m_oMapLine2Key			= new SortedDictionary<uint,byte>();
	SortedDictionary<byte,YaBiaoCfg> 		m_oMapCfg		= new SortedDictionary<byte,YaBiaoCfg>();

	/// <summary>
	/// Chooses between the text parser and binary unmarshalling in _RealLoad, and a true value
	/// turns off the split-index path.
	/// </summary>
	private	bool					m_bIsTabFile	= false;


	IFileReader				m_pFileReader;
	
	/// <summary>
	/// Stays null until _RealLoadTableAbstract reads an index; once set it is never read again.
	/// </summary>
	YaBiaoTableAbstract			m_oTableAbstract	= null;
	
	public YaBiaoTable()
	{
	}

	//将表格拆成几个文件，如果为1，表示不拆分, 要注意:这个选项和打表工具中的选项必须一致
	public static uint FileCount = 1;
	
	/// <summary>
	/// Returns at once when both the index and the resolved name exist; otherwise it tries the
	/// plain name, then the suffixed name, and records the one that worked.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if( m_oTableAbstract != null && m_strRealFileName != null )
		{
			return true;
		}

		// 查找原始名字
		if( _RealLoadTableAbstract( m_strFileName ) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// 查找.bytes名字
		string strTemp = string.Empty;		
		// For "YaBiao.txt.bytes" with suffix "en", the last dot comes before "bytes", so the cut
		// moves back to the dot before "txt", giving "YaBiao_en.txt.bytes"; "YaBiao.txt" gives
		// "YaBiao_en.txt".
		Int32 length = m_strFileName.LastIndexOf( '.' );
		if( length >= 0 )
		{
			if( "bytes" == m_strFileName.Substring( length + 1 ) )
			{
				Int32 length1 = m_strFileName.Substring( 0, length ).LastIndexOf( '.' );
				if( length1 >= 0 )
					length = length1;
			}
			
			strTemp = m_strFileName.Substring( 0, length ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( length );
		}
		else
		{
			// With no dot in the name, the suffix goes at the end, e.g. "YaBiao_en".
			strTemp = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		if( _RealLoadTableAbstract( strTemp ) )
		{
			m_strRealFileName = strTemp;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Applies the same two-name fallback as _LoadTableAbstract, but runs a full load through
	/// _RealLoad.
	/// </summary>
	public bool RealLoad()
	{
		// 查找原始名字
		if( _RealLoad( m_strFileName ) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		// 查找.bytes名字
		string strTemp = string.Empty;		
		Int32 length = m_strFileName.LastIndexOf( '.' );
		if( length >= 0 )
		{
			if( "bytes" == m_strFileName.Substring( length + 1 ) )
			{
				Int32 length1 = m_strFileName.Substring( 0, length ).LastIndexOf( '.' );
				if( length1 >= 0 )
					length = length1;
			}
			
			strTemp = m_strFileName.Substring( 0, length ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( length );
		}
		else
		{
			strTemp = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if( _RealLoad( strTemp ) )
		{
			m_strRealFileName = strTemp;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true at once if a full load has already succeeded; an empty name fails.
	/// </summary>
	public bool _RealLoad( string strFileName )
	{
		if ( m_bRealLoad )
		{
			return true;
		}
		
		if ( strFileName == string.Empty )
		{
			return false;
		}
		
		// Only the record map and the data file loaded flags are cleared; the key and line maps keep any earlier entries.
		m_oMapCfg.Clear();
		if ( m_oTableAbstract != null )
		{
			// Marks every data file unread, so the per-file reads below parse them again into the
			// cleared record map.
			foreach( KeyValuePair<ushort,uint> itor in m_oTableAbstract.m_oMapFileIndex2Count )
			{
				m_oTableAbstract.m_oMapFileIndex2Loaded[itor.Key] = false;
			}
		}
		
		// 读取数据并初始化
		CLogProcessor.Instance().LOG_INF( "YaBiaoTable::Load, Begin Load file '{0}'", strFileName );
		if ( m_bIsTabFile == false )
		{
			if( 1 == FileCount )
			{
				// Whole-table binary layout: the key-to-line map, the line-to-key map, then the
				// records, in the same order CreateOctetsFile marshals them.
				COctetsStream kOctetsStream = new COctetsStream();
				if ( m_pFileReader.ReadOctetsFile( strFileName, kOctetsStream ) == false )
				{
					CLogProcessor.Instance().LOG_INF( "YaBiaoTable::Load, Load file '{0}' fail", strFileName );
					return false;
				}
				try
				{	
					kOctetsStream.UnMarshal( m_oMapKey2Line );
					kOctetsStream.UnMarshal( m_oMapLine2Key );
					
					kOctetsStream.UnMarshal( m_oMapCfg );
				}

				catch( System.Exception )
				{
					// On any unmarshal error the load fails with the maps partly filled and
					// m_bRealLoad still false.
					CLogProcessor.Instance().LOG_CRI( "YaBiaoTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName );
					return false;					
				}
			}
			else
			{
				//分存储拆分表格，首先读出索引
				if ( _RealLoadTableAbstract( strFileName ) == false )
				{
					CLogProcessor.Instance().LOG_CRI( "MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName );
					return false;			
				}
				
				// Reads every data file listed in the index and stops at the first one that fails.
				foreach(KeyValuePair<ushort,uint> itor in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if ( _ReadLoadByFileIndex( strFileName, itor.Key ) == false )
					{
						CLogProcessor.Instance().LOG_CRI( "MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName, itor.Key );
						return false;
					}
				}
			}
			
			m_bRealLoad = true;
			return true;
		}
		else
		{
			// For text tables, a null or empty read counts as failure.
			string strResult = m_pFileReader.ReadFile( strFileName );
			if ( strResult == null || strResult.Equals( string.Empty ) )
			{
				CLogProcessor.Instance().LOG_INF( "YaBiaoTable::Load, Load file '{0}' fail", strFileName );
				return false;
			}
			
			TxtTabFile cTxtTabFile = new TxtTabFile( false );
			if ( cTxtTabFile.LoadContent( strResult ) == false )
			{
				CLogProcessor.Instance().LOG_CRI( "Load file '{0}' fail", strFileName );
				return false;
			}			

			// Holds the ID of the most recently started record, so a following row with an empty
			// or repeated ID is treated as part of that record.
			byte byLastKey = 0;
			for ( int i = 0; i < cTxtTabFile.GetRowCount(); i ++ )
			{
				string strName;
				cTxtTabFile.GetUtf16StringWithoutEmpty(i,"ID",string.Empty, out strName);
	
				byte key = 0;
				cTxtTabFile.Getbyte( i , "ID" , 0, out key);
				
				// An empty ID in the first row means an empty table: the load succeeds with no
				// records.
				if ( strName == string.Empty && i == 0 )
				{
					CLogProcessor.Instance().LOG_INF( "YaBiaoTable::Load, Column name 'ID' is empty in Row {0}!", i + 3 );
					m_bRealLoad = true;
					return true;
				}
				
				YaBiaoCfg cfg = null;

				//不为空就新增一行
				if ( strName != string.Empty && byLastKey != key || i== 0 )
				{
					//先检查是否已经存在这个Key了
					if ( _GetYaBiaoCfg( key ) != null )
					{
						CLogProcessor.Instance().LOG_CRI( "YaBiaoTable::Load, Error in line {0}, Key '{1}' already exists!", i + 3, key );
						return false;
					}	
				
					cfg = new YaBiaoCfg();
					
					cfg.m_btID = key;
					string strVipMaxRobTimes;
					cTxtTabFile.GetUtf16StringWithoutEmpty(i,"VipMaxRobTimes",string.Empty, out strVipMaxRobTimes);
					// The list columns are split on '|'; a parse failure aborts the load.
					if ( StringUtility.ToArray(strVipMaxRobTimes,'|', cfg.m_oVipMaxRobTimes) == false )
					{
						CLogProcessor.Instance().LOG_CRI( "YaBiaoTable::Load, Column name 'VipMaxRobTimes' is error in Row {0}!", i + 3 );
						return false;
					}
						
					string strNewJieBiaoCost;
					cTxtTabFile.GetUtf16StringWithoutEmpty(i,"NewJieBiaoCost",string.Empty, out strNewJieBiaoCost);
					if ( StringUtility.ToArray(strNewJieBiaoCost,'|', cfg.m_oNewJieBiaoCost) == false )
					{
						CLogProcessor.Instance().LOG_CRI( "YaBiaoTable::Load, Column name 'NewJieBiaoCost' is error in Row {0}!", i + 3 );
						return false;
					}
						
					// Missing numeric cells default to 0.
					cTxtTabFile.GetInt32(i,"PickRate",0, out cfg.m_nPickRate);
						
					cTxtTabFile.GetInt32(i,"SoldRate",0, out cfg.m_nSoldRate);
		
					cTxtTabFile.GetInt32(i,"FightRate",0, out cfg.m_nFightRate);
						
					m_oMapCfg[cfg.m_btID] = cfg;
							
					//以表格中行的顺序为基准，每一条记录之间的顺序是固定的
					//记录表格中行号和ID的对应关系
					m_oMapKey2Line[cfg.m_btID] = (uint)(i + 3);
					m_oMapLine2Key[(uint)(i + 3)] = cfg.m_btID;
	
				}
				else
				{
					// On a continuation row no columns are read; the row only keeps the last key.
					key = byLastKey;
				}

				// A record always exists here: row 0 either created one or returned early, and
				// later rows either create one or reuse byLastKey.
				cfg = _GetYaBiaoCfg( key );
				byLastKey = cfg.m_btID;
			}

			m_bRealLoad = true;
		}
			
		return true;
	}
	
	/// <summary>
	/// Nothing is read when bRealLoad is false; reading waits for the first getter. bIsTabFile
	/// defaults to true.
	/// </summary>
	public bool Load( CTableMgr oTableMgr, IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile = true )
	{
		m_oTableMgr = oTableMgr;
		m_strFileName = strFileName;
		m_pFileReader = pFileReader;
		m_bIsTabFile = bIsTabFile;
		
		if ( bRealLoad )
		{
			return RealLoad();
		}
		return true;
	}
	
	/// <summary>
	/// Converts a loaded text table to the binary form; it returns false for binary tables.
	/// </summary>
	public bool CreateOctetsFile()
	{
		// 只有tab文件才进行此操作
		if(!m_bIsTabFile)
		{
			return false;
		}
		
		// 加载文件
		if ( m_bRealLoad == false )
		{
			if ( !RealLoad() )
			{
				return false;
			}
		}

		// Written to the resolved name plus ".bytes", in the layout _RealLoad reads in single-file
		// mode.
		if ( FileCount == 1 )
		{
			COctetsStream kOctetsStream = new COctetsStream();
			
			kOctetsStream.Marshal( m_oMapKey2Line );
			kOctetsStream.Marshal( m_oMapLine2Key );
			
			kOctetsStream.Marshal( m_oMapCfg );
	
			FileStream pFoStream = new FileStream( m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write );			
			pFoStream.Write( kOctetsStream.Data(), 0, (int)kOctetsStream.Size() );
			pFoStream.Flush();			
			pFoStream.Close();			
		}
		else
		{
			
			YaBiaoTableAbstract pTableAbstract = new YaBiaoTableAbstract();
			
			uint dwCountPerFile = 0;
			// Ceiling division: 10 records with FileCount 3 gives 4 per file, so files 1, 2 and 3
			// hold 4, 4 and 2 records.
			if(m_oMapCfg.Count % FileCount == 0)
			{
				dwCountPerFile = (uint)m_oMapCfg.Count/FileCount;
			}
			else
			{
				dwCountPerFile = (uint)(m_oMapCfg.Count/FileCount)+1;
			}
						
			COctetsStream kOctetsStream = new COctetsStream();
			
			ushort wFileIndex = 1;
			
			uint dwLoadedCount = 0;
			
			//创建数据文件
			FileStream pFoStream = null;
			// Records are visited in key order, so each data file holds a contiguous range of
			// keys.
			foreach(KeyValuePair<byte,YaBiaoCfg> itor in m_oMapCfg)
			{
				TableAbstractData Line = new TableAbstractData();
				Line.m_dwLine = m_oMapKey2Line[itor.Key];
				Line.m_dwIndex = wFileIndex;
				// Each entry is a key followed by its record, the pairs _ReadLoadByFileIndex reads
				// back.
				kOctetsStream.Marshal( itor.Key );
				kOctetsStream.Marshal( itor.Value );
				
				//填表格索引
				pTableAbstract.m_oMapKey2TableAbstractData[itor.Key] = Line;
				dwLoadedCount = dwLoadedCount + 1;
				//并记录此文件内加了多少条记录
				pTableAbstract.m_oMapFileIndex2Count[wFileIndex] = dwLoadedCount;
				

				// When a file reaches its quota it is written as name + index + ".bytes", the
				// stream is cleared and the index advances; its count entry already holds the full
				// count.
				if ( dwLoadedCount == dwCountPerFile )
				{
					pFoStream = new FileStream( m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write );			
					pFoStream.Write( kOctetsStream.Data(), 0, (int)kOctetsStream.Size() );
					pFoStream.Flush();			
					pFoStream.Close();
					
					kOctetsStream.Clear();
					
					dwLoadedCount = 0;
					wFileIndex = (ushort)(wFileIndex + 1);
				}
			}
			
			// Any leftover records, fewer than the quota, form the last data file.
			if(kOctetsStream.Size() > 0)
			{
				pFoStream = new FileStream( m_strRealFileName + wFileIndex.ToString() + ".bytes", FileMode.Create, FileAccess.Write );			
				pFoStream.Write( kOctetsStream.Data(), 0, (int)kOctetsStream.Size() );
				pFoStream.Flush();			
				pFoStream.Close();
				
				kOctetsStream.Clear();
			}
			
			// Index layout: a compact count with key/TableAbstractData pairs, then a compact count
			// with file index/count pairs, the order _RealLoadTableAbstract reads.
			kOctetsStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach(KeyValuePair<byte,TableAbstractData> itor in pTableAbstract.m_oMapKey2TableAbstractData)
			{
				kOctetsStream.Marshal( itor.Key );
				kOctetsStream.Marshal( itor.Value );				
			}
			
			kOctetsStream.PushBackCompactUint32((uint)pTableAbstract.m_oMapFileIndex2Count.Count);
			foreach(KeyValuePair<ushort,uint> itor in pTableAbstract.m_oMapFileIndex2Count)
			{
				kOctetsStream.Marshal( itor.Key );
				kOctetsStream.Marshal( itor.Value );		
			}
			
			//创建算引文件
			pFoStream = new FileStream( m_strRealFileName + ".bytes", FileMode.Create, FileAccess.Write );			
			pFoStream.Write( kOctetsStream.Data(), 0, (int)kOctetsStream.Size() );
			pFoStream.Flush();			
			pFoStream.Close();
		}
		
		return true;
	}
	

	/// <summary>
	/// A cached record is returned at once. Otherwise single-file and text tables are fully loaded,
	/// while split binary tables load the index and then only the data file holding the key. The
	/// per-file read result is ignored, so a failed read shows up as null from the final lookup.
	/// </summary>
	public YaBiaoCfg GetYaBiaoCfg( byte key )
	{
		YaBiaoCfg line = null;
		if( m_oMapCfg.TryGetValue(key, out line) && line != null )
			return line;
		
		
		// 分存储的读取
		if( 1 == FileCount || m_bIsTabFile == true )
		{
			if ( m_bRealLoad == false )
			{
				if ( !RealLoad() )
				{
					return null;
				}
			}
		}
		else
		{
			if ( !_LoadTableAbstract() )
			{
				return null;
			}
			
			TableAbstractData TableAbstract = null;
			// A key missing from the index returns null without reading any data file.
			if(!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key,out TableAbstract))
			{
				//表格索引里都没有的话直接返回空表格
				return null;
			}
			
			_ReadLoadByFileIndex( m_strRealFileName, (ushort)TableAbstract.m_dwIndex );
		}
		
		line = null;
		m_oMapCfg.TryGetValue(key, out line);
		return line;
	}
	
	/// <summary>
	/// Only looks in the map and never triggers loading; the parser uses it for duplicate checks.
	/// </summary>
	private YaBiaoCfg _GetYaBiaoCfg( byte key )
	{
		YaBiaoCfg line = null;
		if( !m_oMapCfg.TryGetValue(key, out line) )
			return null;
		return line;
	}
	
	/// <summary>
	/// Forces a full load even in split mode and returns the internal map itself, so any change the
	/// caller makes alters the table.
	/// </summary>
	public SortedDictionary<byte,YaBiaoCfg> GetAllYaBiaoCfg()
	{
		if ( m_bRealLoad == false )
		{
			if ( !RealLoad() )
			{
				return null;
			}
		}
		return m_oMapCfg;
	}
	
	
	/// <summary>
	/// In split mode the index alone is enough, because _RealLoadTableAbstract fills the
	/// key-to-line map. A result of 0 means the key is missing or loading failed.
	/// </summary>
	public uint GetLineByKey( byte key )
	{
		if( 1 == FileCount || m_bIsTabFile == true )
		{
			if ( m_bRealLoad == false )
			{
				if ( !RealLoad() )
				{
					return 0;
				}
			}
		}
		else
		{
			if ( !_LoadTableAbstract() )
			{
				return 0;
			}
		}

		uint line = 0;
		if( !m_oMapKey2Line.TryGetValue(key, out line) )
			return 0;
		return line;
	}
	
	/// <summary>
	/// Counts entries in the key-to-line map, which the index fills without reading data files.
	/// </summary>
	public uint GetCount()
	{
		if( 1 == FileCount || m_bIsTabFile == true )
		{
			if ( m_bRealLoad == false )
			{
				if ( !RealLoad() )
				{
					return 0;
				}
			}
		}
		else
		{
			if ( !_LoadTableAbstract() )
			{
				return 0;
			}
		}

		return (uint)m_oMapKey2Line.Count;
	}
	
	public bool GetKeyByLine( uint dwLine, out byte key )
	{
		// The key stays 0 whenever the method returns false.
		key = 0;
		if( 1 == FileCount || m_bIsTabFile == true )
		{
			if ( m_bRealLoad == false )
			{
				if ( !RealLoad() )
				{
					return false;
				}
			}
		}
		else
		{
			if ( !_LoadTableAbstract() )
			{
				return false;
			}
		}

		if( !m_oMapLine2Key.TryGetValue(dwLine, out key) )
			return false;
		return true;
	}
	
	/// <summary>
	/// Keys in the line map that have no record are skipped; the result is ordered by source row.
	/// </summary>
	public SortedDictionary<uint,YaBiaoCfg> GetAllTableCfgSortByLine()
	{
		if ( m_bRealLoad == false )
		{
			if ( !RealLoad() )
			{
				return null;
			}
		}
		
		SortedDictionary<uint,YaBiaoCfg> SortDic = new SortedDictionary<uint,YaBiaoCfg>();
		
		foreach(KeyValuePair<uint,byte> itor in m_oMapLine2Key)
		{
			YaBiaoCfg cfg = GetYaBiaoCfg(itor.Value);
			if ( cfg != null )
			{
				SortDic.Add(itor.Key,cfg);
			}
		}
		return SortDic;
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
	
	//按表格索引读取数据文件
	private bool _ReadLoadByFileIndex( string strFilePath, ushort wFileIndex )
	{
		if( 0 == wFileIndex )
			return false;
		
		if ( m_oTableAbstract == null)
		{
			return false;
		}
		bool bLoaded = false;
		if(m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex,out bLoaded) && bLoaded)
			return true;
		
		uint dwCount = 0;
		// A file index not present in the index gets a count of 0 and is marked read without
		// opening any file.
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex,out dwCount);

		
		//Count == 0时这个文件不会有内容
		if ( dwCount == 0 )
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}
		

		CLogProcessor.Instance().LOG_INF( "YaBiaoTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath,wFileIndex );
		
		COctetsStream kOctetsStream = new COctetsStream();
		// Inserts the file number after ".txt", so "YaBiao.txt.bytes" with index 1 becomes
		// "YaBiao.txt1.bytes", the name CreateOctetsFile writes.
		string strTemp = strFilePath.Replace( ".txt.",".txt"+ wFileIndex.ToString()+"." );
		if ( m_pFileReader.ReadOctetsFile( strTemp, kOctetsStream ) == false )
		{
			CLogProcessor.Instance().LOG_INF( "YaBiaoTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		try
		{
			for(uint i = 0; i < dwCount; ++i)
			{
				byte key = 0;
				YaBiaoCfg Line = new YaBiaoCfg();
				kOctetsStream.UnMarshal(ref key);
				kOctetsStream.UnMarshal( Line );
				// Add throws if the key is already in the map; the catch reports that as a failure
				// and the file stays marked unread.
				m_oMapCfg.Add(key,Line);
			}
		}
		catch( System.Exception )
		{
			CLogProcessor.Instance().LOG_CRI( "YaBiaoTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex );
			return false;			
		}
		
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
		
		return true;
	}
	
	/// <summary>
	/// Works only in split binary mode, yet returns true whenever an index is already held,
	/// whatever the path.
	/// </summary>
	private bool _RealLoadTableAbstract( string strFilePath )
	{
		if( m_oTableAbstract != null )
		{
			return true;
		}

		if( 1 == FileCount)
		{
			return false;
		}
		
		// 如果是tab文件则不进行此操作
		if(m_bIsTabFile)
		{
			return false;
		}
		
		if ( strFilePath == string.Empty )
		{
			return false;
		}
		YaBiaoTableAbstract pTableAbstract = new YaBiaoTableAbstract();
		
		CLogProcessor.Instance().LOG_INF( "YaBiaoTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath );
		
		COctetsStream kOctetsStream = new COctetsStream();
		if ( m_pFileReader.ReadOctetsFile( strFilePath, kOctetsStream ) == false )
		{
			CLogProcessor.Instance().LOG_CRI( "YaBiaoTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath );
			return false;
		}
		try
		{
			uint KeyCount = 0;
			// The sections are read in the order CreateOctetsFile writes them.
			kOctetsStream.PopFrontCompactUint32(ref KeyCount);
			for(uint i = 0;i < KeyCount;i ++)
			{
				byte key = 0;
				TableAbstractData Line = new TableAbstractData();
				kOctetsStream.UnMarshal(ref key);
				kOctetsStream.UnMarshal(Line);
				pTableAbstract.m_oMapKey2TableAbstractData.Add(key,Line);
			}
			
			kOctetsStream.PopFrontCompactUint32(ref KeyCount);
			for(uint i = 0;i < KeyCount;i ++)
			{
				ushort wFileIndex = 0;
				uint   dwCount = 0;
				kOctetsStream.UnMarshal(ref wFileIndex);
				kOctetsStream.UnMarshal(ref dwCount);
				pTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex,dwCount);
				pTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex,false);
			}
		}

		catch( System.Exception )
		{
			CLogProcessor.Instance().LOG_CRI( "YaBiaoTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath );
			return false;			
		}

		// Assigned only after the whole parse succeeds, so a failed read leaves no partial index
		// behind.
		m_oTableAbstract = pTableAbstract;
		
		// Copies each key's line into both lookup maps, so line and count queries work without
		// reading data files.
		foreach( KeyValuePair<byte,TableAbstractData> itor in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[itor.Key] = itor.Value.m_dwLine;
			m_oMapLine2Key[itor.Value.m_dwLine] = itor.Key;
		}

		return true;
	}

	public YaBiaoTableAbstract TableAbstract
	{
		get{return m_oTableAbstract;}
	}

    /// <summary>
    /// Performs no validation and always reports success.
    /// </summary>
    public bool Check()
	{
		
		return true;
	}

    public void InitUserData()
    {
    }
};
