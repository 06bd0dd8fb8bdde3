/*
 * Loads guild level records keyed by level, either by parsing a tab-separated text table or by
 * unmarshalling binary files, and can write those binary files from a parsed text table. Load only
 * stores the reader, file name and format; the work happens in RealLoad, called by Load or by the
 * first getter that needs data. RealLoad tries the given name, then the same name with the table
 * manager's suffix inserted. Binary data is either one file or, when the static FileCount is above
 * 1, an index file plus numbered part files that are read per key on demand. The three sorted maps
 * below are the shared state that the load paths fill.
 */
using System;
using System.IO;
using System.Collections.Generic;

public class GuildLevelTable
{
	/// <summary>
	/// Used only to read m_strTableFileNameSuffix when building the fallback file name.
	/// </summary>
	private CTableMgr					m_oTableMgr;
	private string						m_strFileName;
	/// <summary>
	/// Set to whichever name loaded successfully; CreateOctetsFile uses it as the base name for
	/// every file it writes.
	/// </summary>
	private string						m_strRealFileName;					// 实际使用的文件名
	/// <summary>
	/// Once true, _RealLoad returns at once, so later load calls do nothing.
	/// </summary>
	private bool						m_bRealLoad;							// 标志是否已调用RealLoad
	private bool						m_bIsTabFile;						// 是否是Tab文件
	private OBBENOR.IFileReader			m_pFileReader;
	private GuildLevelTableAbstract		m_oTableAbstract;

	// 记下key与line
	SortedDictionary<ushort , uint>		m_oMapKey2Line		= new SortedDictionary<ushort , uint>();
	SortedDictionary<uint , ushort>		m_oMapLine2Key		= new SortedDictionary<uint , ushort>();
	
	// 每条cfg记录的主键的一个或多个列的值的枚举值 ---> 对应的cfg记录
	SortedDictionary<ushort , GuildLevelConfig>	m_oMapCfg	= new SortedDictionary<ushort , GuildLevelConfig>();
	
	/// <summary>
	/// Index of a split binary table: which part file holds each key, how many records each part
	/// holds, and which parts have been read.
	/// </summary>
	public class GuildLevelTableAbstract
	{
		public SortedDictionary<ushort , bool>		m_oMapFileIndex2Loaded	= new SortedDictionary<ushort , bool>();
		public SortedDictionary<ushort , uint>		m_oMapFileIndex2Count	= new SortedDictionary<ushort , uint>();
		public SortedDictionary<ushort , TableAbstractData>	m_oMapKey2TableAbstractData	= new SortedDictionary<ushort , TableAbstractData>();
	}
	/// <summary>
	/// Shared by all instances; 1 means one binary file, a larger value means records are spread
	/// over that many part files plus an index file.
	/// </summary>
	public static uint					FileCount			= 1;

	/// <summary>
	/// Loads only the split-mode index, first under the given name and then under the suffixed
	/// name, and records the name that worked.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		if(_RealLoadTableAbstract ( m_strFileName ))
		{
			m_strRealFileName		= m_strFileName;
			return true;
		}

		string		strTableFileName	= string.Empty;

		// Example with suffix S: "GuildLevel.txt.bytes" becomes "GuildLevel_S.txt.bytes" because a
		// trailing "bytes" moves the cut to the previous dot; "GuildLevel.txt" becomes
		// "GuildLevel_S.txt"; a name without a dot becomes "GuildLevel_S".
		int		nPos	= m_strFileName.LastIndexOf( '.' );
		if( nPos >= 0 )
		{
			if( m_strFileName.Substring(nPos+1) == "bytes" )
			{
				int nPosTemp	= m_strFileName.Substring(0, nPos).LastIndexOf( '.' );
				if( nPosTemp >= 0 )
				{
					nPos	= nPosTemp;
				}
			}
			strTableFileName	= m_strFileName.Substring( 0, nPos ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( nPos );
		}
		else
		{
			strTableFileName	= m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if(_RealLoadTableAbstract ( strTableFileName ))
		{
			m_strRealFileName	= strTableFileName;
			return true;
		}

		return false;
	}
	/// <summary>
	/// Full load with the same two-name fallback as _LoadTableAbstract; m_strRealFileName is set
	/// only on success.
	/// </summary>
	public bool RealLoad()
	{
		if( _RealLoad( m_strFileName ) )
		{
			m_strRealFileName		= m_strFileName;
			return true;
		}

		string		strTableFileName	= string.Empty;

		int		nPos	= m_strFileName.LastIndexOf( '.' );
		if( nPos >= 0 )
		{
			if( m_strFileName.Substring(nPos+1) == "bytes" )
			{
				int nPosTemp	= m_strFileName.Substring(0, nPos).LastIndexOf( '.' );
				if( nPosTemp >= 0 )
				{
					nPos	= nPosTemp;
				}
			}
			strTableFileName	= m_strFileName.Substring( 0, nPos ) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( nPos );
		}
		else
		{
			strTableFileName	= m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if( _RealLoad( strTableFileName ) )
		{
			m_strRealFileName	= strTableFileName;
			return true;
		}

		return false;
	}
	/// <summary>
	/// Reads either the binary form (single or split) or the tab text into the maps; returns false
	/// on an empty name, a read failure, a parse failure or a duplicate level.
	/// </summary>
	public bool _RealLoad( string strFileName )
	{
		if( m_bRealLoad == true )
			return true;

		if( strFileName == string.Empty )
			return false;

		// Records and part loaded flags are reset so the load starts from an empty record map.
		m_oMapCfg.Clear();
		if( m_oTableAbstract != null )
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded.Clear();
		}

		OBBENOR.CLogProcessor.Instance().LOG_INF( "GuildLevelTable::Load, Begin Load file '{0}'" , strFileName );

		if( m_bIsTabFile == false )
		{
			if (FileCount == 1)
			{
				COctetsStream o_stream = new COctetsStream();
				if( m_pFileReader.ReadOctetsFile( strFileName, o_stream) == false )
				{
					OBBENOR.CLogProcessor.Instance().LOG_INF( "GuildLevelTable::Load, Load file '{0}' fail", strFileName );
					return false;
				}
				
				// The read order must match the write order in CreateOctetsFile: key-to-line,
				// line-to-key, then records.
				try
				{
					// 记下key与line
					o_stream.UnMarshal ( m_oMapKey2Line );
					o_stream.UnMarshal ( m_oMapLine2Key );
					
					// 每条cfg记录的主键的一个或多个列的值的枚举值 ---> 对应的cfg记录
					o_stream.UnMarshal ( m_oMapCfg );
				}
				catch (System.Exception)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI( "GuildLevelTable::Load, Load file '{0}' fail, UnMarshal Error", strFileName );
					return false;
				}
			}
			else
			{
				// Split mode needs the index first, because it lists the parts and their record
				// counts.
				if(_RealLoadTableAbstract ( strFileName ) == false)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI( "MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error", strFileName );
					return false;
				}
				
				// In split mode a full load reads every part listed in the index file. A part with
				// zero count is skipped inside _ReadLoadByFileIndex.
				foreach( KeyValuePair< ushort, uint > it in m_oTableAbstract.m_oMapFileIndex2Count )
				{
					if(_ReadLoadByFileIndex (strFileName , it.Key) == false)
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI( "MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error", strFileName , it.Key );
						return false;
					}
				}
			}
			m_bRealLoad		= true;
			return true;
		}
		
		// Text path: the table is parsed row by row, with Level as the key column.
		string szTextStream = m_pFileReader.ReadFile( strFileName );
		if( szTextStream == null || szTextStream.Equals(string.Empty ) )
		{
			OBBENOR.CLogProcessor.Instance().LOG_INF( "GuildLevelTable::Load, Load file '{0}' fail", strFileName );
			return false;
		}
		
		OBBENOR.TxtTabFile pTab = new OBBENOR.TxtTabFile( false );
		if( pTab.LoadContent( szTextStream ) == false )
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI( "Load file '{0}' fail", strFileName);
			return false;
		}
		
		// Holds the level of the last record created, so a row can be told apart from its
		// predecessor.
		ushort wOldValue		= (ushort)(0);

		for( int i = 0; i < pTab.GetRowCount(); ++i )
		{
			string szValue = string.Empty;
			pTab.GetUtf16StringWithoutEmpty( i, "Level", string.Empty, out szValue );
			ushort wValue = 0;
			pTab.GetUInt16( i, "Level", (ushort)0, out wValue );
			
			// An empty Level in the very first row is treated as an empty table, which counts as a
			// successful load.
			if( szValue == string.Empty && i == 0 )
			{//读完空行
				OBBENOR.CLogProcessor.Instance().LOG_INF( "GuildLevelTable::Load, Column name 'Level' is empty in Row {0}!" , i + 3);
				m_bRealLoad	= true;
				return true;
			}

			GuildLevelConfig o_cfg = null;
			// A new record is made for the first row and for any row whose Level is non-empty and
			// differs from the previous record's. Example: levels 1, empty, 2 give records 1 and
			// 2; the empty row falls to the else branch and keeps 1.
			if( ( szValue != string.Empty && wOldValue != wValue ) || i == 0 )
			{
				if( _GetGuildLevelConfig( wValue ) != null )
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI( "GuildLevelTable::Load, Error in line {0}, Key '{1}' already exists!" , i + 3, wValue );
					return false;
				}
				
				o_cfg = new GuildLevelConfig();
				o_cfg.m_wLevel	= wValue;
				pTab.GetUInt32( i, "MaxExp", 0, out o_cfg.m_dwMaxExp );
				pTab.GetUInt32( i, "MemberCountLimit", 0, out o_cfg.m_dwMemberCountLimit );
				pTab.GetUInt32( i, "SpecialShopItem", 0, out o_cfg.m_dwSpecialShopItem );
				m_oMapCfg[o_cfg.m_wLevel]	= o_cfg;
				// Row i is stored as line i + 3, the same number used in this method's error logs.
				m_oMapKey2Line[o_cfg.m_wLevel]	= (uint)(i + 3);
				m_oMapLine2Key[(uint)(i + 3)]	= o_cfg.m_wLevel;
			}
			else
			{
				wValue	= wOldValue;
			}
			
			// Re-reads the current record so wOldValue follows the last created level, including
			// rows that created nothing.
			o_cfg = _GetGuildLevelConfig( wValue ) ;
			wOldValue = o_cfg.m_wLevel;
		}

		m_bRealLoad	= true;

		return true;
	}
	/// <summary>
	/// When bRealLoad is false, nothing is read here; the first getter that needs data triggers
	/// RealLoad.
	/// </summary>
	public bool Load(CTableMgr oTableMgr , OBBENOR.IFileReader pFileReader , string strFileName , bool bRealLoad , bool bIsTabFile = true)
	{
		m_oTableMgr		= oTableMgr;
		m_strFileName		= strFileName;
		m_pFileReader		= pFileReader;
		m_bIsTabFile		= bIsTabFile;
		if( bRealLoad == true )
		{
			return RealLoad();
		}
		return true;
	}
	/// <summary>
	/// Works only from a tab source, loading it first if needed, and writes the binary form next to
	/// the real file name.
	/// </summary>
	public bool CreateOctetsFile()
	{
		if( m_bIsTabFile == false )
		{
			return false;
		}

		if( m_bRealLoad == false )
		{
			if((RealLoad ()) == false)
				return false;
		}

		// Single mode: one "<real name>.bytes" file holding the three maps in the order _RealLoad
		// reads them.
		if (FileCount == 1)
		{
			COctetsStream o_stream = new COctetsStream();
			// 记下key与line
			o_stream.Marshal ( m_oMapKey2Line );
			o_stream.Marshal ( m_oMapLine2Key );
			o_stream.Marshal ( m_oMapCfg );
			FileStream fs = new FileStream(m_strRealFileName+".bytes",FileMode.Create,FileAccess.Write);
			fs.Write(o_stream.Data(), 0, (int)o_stream.Size());
			fs.Flush();
			fs.Close();
		}
		else
		{
			GuildLevelTableAbstract		d		= new GuildLevelTableAbstract();
			uint		dwMinCount	= 0;
			// Records per part is the ceiling of count / FileCount. Example: 10 records with
			// FileCount 3 gives 4, so parts 1, 2 and 3 hold 4, 4 and 2 records.
			if((m_oMapCfg.Count%FileCount) == 0)
			{
				dwMinCount		= (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwMinCount		= (uint)m_oMapCfg.Count / FileCount + 1;
			}
			
			COctetsStream		o_stream	= new COctetsStream();
			ushort		wIndex		= 1;
			uint		dwCount		= 0;
			FileStream		fs		= null;

			foreach(KeyValuePair< ushort, GuildLevelConfig > it in m_oMapCfg)
			{
				TableAbstractData tad = new TableAbstractData ();
				tad.m_dwLine = m_oMapKey2Line [it.Key];
				tad.m_dwIndex = wIndex;
				o_stream.Marshal ( it.Key );
				o_stream.Marshal ((OBBENOR.CData) it.Value );
				d.m_oMapKey2TableAbstractData[it.Key]	= tad;
				++dwCount;
				// Overwritten on each record, so it ends as the number of records in that part.
				d.m_oMapFileIndex2Count[wIndex]		= dwCount;
				
				// A full part is written as "<real name><index>.bytes", and the stream is cleared
				// for the next part.
				if(dwCount == dwMinCount)
				{
					fs = new FileStream(m_strRealFileName + wIndex.ToString() + ".bytes",FileMode.Create,FileAccess.Write);
					fs.Write(o_stream.Data(), 0, (int)o_stream.Size());
					fs.Flush();
					fs.Close();
					o_stream.Clear();
					dwCount		= 0;
					++wIndex;
				}
			}
			
			// Writes the last, shorter part. If the count divides evenly, the stream is already
			// empty and no extra file is written.
			if(o_stream.Size() > 0)
			{
				fs = new FileStream(m_strRealFileName + wIndex.ToString() + ".bytes",FileMode.Create,FileAccess.Write);
				fs.Write(o_stream.Data(), 0, (int)o_stream.Size());
				fs.Flush();
				fs.Close();
				o_stream.Clear();
			}

			// Index file layout: a compact count, then key and line/part data pairs, then a
			// compact count and part index/record count pairs. _RealLoadTableAbstract reads them
			// in the same order.
			o_stream.PushBackCompactUint32 ( (uint)d.m_oMapKey2TableAbstractData.Count);
			foreach(KeyValuePair< ushort, TableAbstractData > it in d.m_oMapKey2TableAbstractData)
			{
				o_stream.Marshal ( it.Key );
				o_stream.Marshal ( (OBBENOR.CData) it.Value );
			}
			
			o_stream.PushBackCompactUint32 ( (uint)d.m_oMapFileIndex2Count.Count);
			foreach(KeyValuePair< ushort, uint > it in d.m_oMapFileIndex2Count)
			{
				o_stream.Marshal ( it.Key );
				o_stream.Marshal ( it.Value );
			}
			
			fs = new FileStream(m_strRealFileName+".bytes",FileMode.Create,FileAccess.Write);
			fs.Write(o_stream.Data(), 0, (int)o_stream.Size());
			fs.Flush();
			fs.Close();
		}
		
		return true;
	}
	/// <summary>
	/// Returns a cached record first. Otherwise, in single or text mode it does a full load; in
	/// split mode it loads only the part listed for this key in the index. Returns null when the
	/// key is absent.
	/// </summary>
	public GuildLevelConfig GetGuildLevelConfig( ushort key )
	{
		GuildLevelConfig o_cfg	= null;

		if(m_oMapCfg.TryGetValue ( key , out o_cfg))
		{
			if(o_cfg != null)
			{
				return o_cfg;
			}
		}
		
		if(FileCount == 1 || m_bIsTabFile)
		{
			if( m_bRealLoad == false )
			{
				if( RealLoad() == false )
				{
					return null;
				}
			}
		}
		else
		{
			if( _LoadTableAbstract() == false )
			{
				return null;
			}
			
			TableAbstractData		tad = null;
			if(m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue ( key , out tad) == false)
			{
				return null;
			}
			
			_ReadLoadByFileIndex (m_strRealFileName , (ushort)tad.m_dwIndex);
		}

		o_cfg = null;
		m_oMapCfg.TryGetValue ( key , out o_cfg );
		return o_cfg;
	}
	private GuildLevelConfig _GetGuildLevelConfig( ushort key )
	{
		GuildLevelConfig	o_cfg	= null;
		if(m_oMapCfg.TryGetValue ( key , out o_cfg ) == false)
		{
			return null;
		}

		return o_cfg;
	}
	public SortedDictionary< ushort , GuildLevelConfig >	GetAllGuildLevelConfig()
	{
		if( m_bRealLoad == false )
		{
			if( RealLoad() == false )
			{
				return null;
			}
		}

		return m_oMapCfg;
	}
	/// <summary>
	/// In split mode only the index is needed, because _RealLoadTableAbstract fills the line maps
	/// from it; returns 0 for an unknown key or a failed load.
	/// </summary>
	public uint GetLineByKey( ushort key )
	{
		if(FileCount == 1 || m_bIsTabFile)
		{
			if( m_bRealLoad == false )
			{
				if( RealLoad() == false )
				{
					return 0;
				}
			}
		}
		else
		{
			if( _LoadTableAbstract() == false )
			{
				return 0;
			}
		}

		uint dwLine = 0;
		if(m_oMapKey2Line.TryGetValue ( key , out dwLine ) == false)
		{
			return 0;
		}

		return dwLine;
	}
	/// <summary>
	/// Counts key-to-line entries, so in split mode it reflects the index, not the parts read so
	/// far.
	/// </summary>
	public uint GetCount()
	{
		if(FileCount == 1 || m_bIsTabFile)
		{
			if( m_bRealLoad == false )
			{
				if( RealLoad() == false )
				{
					return 0;
				}
			}
		}
		else
		{
			if( _LoadTableAbstract() == false )
			{
				return 0;
			}
		}

		return (uint)m_oMapKey2Line.Count;
	}
	public bool	GetKeyByLine ( uint dwLine , out ushort key )
	{
		key = 0;

		if(FileCount == 1 || m_bIsTabFile)
		{
			if( m_bRealLoad == false )
			{
				if( RealLoad() == false )
				{
					return false;
				}
			}
		}
		else
		{
			if( _LoadTableAbstract() == false )
			{
				return false;
			}
		}

		if(m_oMapLine2Key.TryGetValue ( dwLine , out key ) == false)
		{
			return false;
		}

		return true;
	}
	/// <summary>
	/// Builds a new map ordered by line number, fetching each record through GetGuildLevelConfig;
	/// keys with no record are left out.
	/// </summary>
	public SortedDictionary< uint , GuildLevelConfig >	GetAllTableCfgSortByLine()
	{
		if( m_bRealLoad == false )
		{
			if( RealLoad() == false )
			{
				return null;
			}
		}

		SortedDictionary< uint , GuildLevelConfig >	mapTable	= new SortedDictionary<uint, GuildLevelConfig>();
		foreach(KeyValuePair<uint, ushort> it in m_oMapLine2Key)
		{
			GuildLevelConfig cfg = GetGuildLevelConfig ( it.Value );
			if(cfg != null)
			{
				mapTable.Add(it.Key, cfg);
			}
		}

		return mapTable;
	}

	// 属性
	public bool					HasRealLoad
	{
		get
		{
			return m_bRealLoad;
		}
	}
	public string				GetFileName()
	{
		return m_strFileName;
	}
	public string				GetRealFileName()
	{
		return m_strRealFileName;
	}
	/// <summary>
	/// Reads one part file into the record map. Index 0, a missing index or a part already read
	/// returns without reading. A part with zero records is marked read without opening a file.
	/// </summary>
	bool _ReadLoadByFileIndex(string strFilePath , ushort wFileIndex)
	{
		if(wFileIndex == 0)
		{
			return false;
		}
		
		if(m_oTableAbstract == null)
		{
			return false;
		}
		
		bool bLoaded		= false;
		if(m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue ( wFileIndex, out bLoaded ) && bLoaded == true)
		{
			return true;
		}
		
		uint dwCount		= 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue ( wFileIndex, out dwCount );
		if(dwCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex]		= true;
			return true;
		}
		
		OBBENOR.CLogProcessor.Instance().LOG_INF( "GuildLevelTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'" , strFilePath , wFileIndex );
		
		COctetsStream o_stream = new COctetsStream();
		// Example: "GuildLevel.txt.bytes" with index 2 becomes "GuildLevel.txt2.bytes", matching
		// the names CreateOctetsFile writes; a path without ".txt." is used unchanged.
		string	strFileName		= strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if( m_pFileReader.ReadOctetsFile( strFileName , o_stream) == false )
		{
			OBBENOR.CLogProcessor.Instance().LOG_INF( "GuildLevelTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail" , strFilePath , wFileIndex );
			return false;
		}
		
		try
		{
			for( uint i = 0 ; i < dwCount ; ++i )
			{
				ushort key = 0;
				GuildLevelConfig o_cfg = new GuildLevelConfig ();
				o_stream.UnMarshal ( ref key );
				o_stream.UnMarshal ( o_cfg );
				// Add throws on a key already present; the catch below turns that into a false
				// return.
				m_oMapCfg.Add(key, o_cfg);
			}
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI( "GuildLevelTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error" , strFilePath , wFileIndex );
			return false;
		}
		
		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex]		= true;
		return true;
	}
	/// <summary>
	/// Parses the index file. It returns true at once if an index is already held, and false in
	/// single or text mode.
	/// </summary>
	bool _RealLoadTableAbstract(string strFilePath)
	{
		if(m_oTableAbstract != null)
		{
			return true;
		}
		
		if(FileCount == 1)
		{
			return false;
		}
		
		if( m_bIsTabFile == true )
		{
			return false;
		}
		
		if( strFilePath == string.Empty )
			return false;
		
		GuildLevelTableAbstract	 o_TableAbstract = new GuildLevelTableAbstract();
		OBBENOR.CLogProcessor.Instance().LOG_INF( "GuildLevelTable::_LoadTableAbstract(), Begin Load file '{0}'" , strFilePath );
		
		COctetsStream o_stream = new COctetsStream();
		if( m_pFileReader.ReadOctetsFile( strFilePath , o_stream) == false )
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI( "GuildLevelTable::_LoadTableAbstract1, Load file '{0}' fail" , strFilePath );
			return false;
		}
		
		try
		{
			uint dwCount = 0;
			o_stream.PopFrontCompactUint32(ref dwCount);
			for( uint i = 0 ; i < dwCount ; ++i )
			{
				ushort key = 0;
				TableAbstractData o_tad = new TableAbstractData();
				o_stream.UnMarshal ( ref key );
				o_stream.UnMarshal ( o_tad );
				o_TableAbstract.m_oMapKey2TableAbstractData.Add(key, o_tad);
			}

			o_stream.PopFrontCompactUint32(ref dwCount);
			for( uint i = 0 ; i < dwCount ; ++i )
			{
				ushort key = 0;
				uint count = 0;
				o_stream.UnMarshal ( ref key );
				o_stream.UnMarshal ( ref count );
				o_TableAbstract.m_oMapFileIndex2Count.Add(key, count);
				// Every listed part starts as not read.
				o_TableAbstract.m_oMapFileIndex2Loaded.Add(key, false);
			}
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI( "GuildLevelTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error" , strFilePath );
			return false;
		}
		
		// Assigned only after the whole file parsed, so a failed parse leaves no partial index
		// behind.
		m_oTableAbstract		= o_TableAbstract;
		
		// Copies each key's line into both line maps, so line lookups work before any part is
		// read.
		foreach(KeyValuePair< ushort, TableAbstractData > it in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[it.Key]		= it.Value.m_dwLine;
			m_oMapLine2Key[it.Value.m_dwLine]	= it.Key;
		}
		return true;
	}
	public GuildLevelTableAbstract		TableAbstract
	{
		get
		{
			return m_oTableAbstract;
		}
	}

	// 检查
	public bool	Check()
	{	
		return true;
	}

	// 初始化自定义数据
	public void InitUserData()
	{
	}
}
