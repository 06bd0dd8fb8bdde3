/*
 * Loads a table of package entries, each an ID with gold, YuanBao and price values plus a list of
 * item ID and delta pairs, and keeps them in sorted maps keyed by package ID and by source line.
 * Load stores the file name and reader, and RealLoad either parses a tab-separated text file or
 * unmarshals a binary file, retrying with a suffixed file name when the first name fails. When the
 * static FileCount is above 1 and the table is binary, entries live in numbered chunk files
 * described by an abstract file; that file is read first, and GetPackageConf loads chunks on
 * demand. CreateOctetsFile writes these binary forms from a loaded text table.
 */
using System.Collections.Generic;

public class PackageTable
{
	/// <summary>
	/// Shared by every instance; 1 selects a single binary file holding all three maps, and a
	/// larger value selects the abstract file plus that many chunk files.
	/// </summary>
	public static uint FileCount = 1;

	/// <summary>
	/// trying load TableAbstract From m_strFileName
	/// if failed to real, and append tableFileNameSuffix, then try again
	/// </summary>
	/// <returns>Load success</returns>
	private bool _LoadTableAbstract()
	{
		// Returns early only when the abstract is loaded and a real file name is recorded, so a
		// missing name still leads to a fresh attempt.
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}

		if (_RealLoadTableAbstract(m_strFileName))
		{
            m_strRealFileName = m_strFileName;
			return true;
		}

		// The retry name puts "_" and the manager's suffix before the extension. With suffix "en",
		// "Package.txt.bytes" becomes "Package_en.txt.bytes", "Package.txt" becomes
		// "Package_en.txt", and "Package" becomes "Package_en".
		string newFileName = string.Empty;
		
		int nIndexOfExtDot = m_strFileName.LastIndexOf ('.');
		if (nIndexOfExtDot >= 0)
		{
			// For a ".bytes" name, the insert point moves back to the dot before the inner
			// extension, so that extension stays after the suffix.
			if (m_strFileName.Substring(nIndexOfExtDot+1) == "bytes")
			{
				int nIndexOfExtDot2 = m_strFileName.Substring( 0, nIndexOfExtDot).LastIndexOf('.');
				if ( nIndexOfExtDot2 >= 0)
				{
					nIndexOfExtDot = nIndexOfExtDot2;
				}
			}

			newFileName = m_strFileName.Substring(0, nIndexOfExtDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nIndexOfExtDot);
		}
		else
		{
			newFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}
		
		
		if (_RealLoadTableAbstract(newFileName))
		{
            m_strRealFileName = newFileName;
			return true;
		}
		return false;
	}

	public bool RealLoad()
	{
		// The name that succeeds is kept in m_strRealFileName, which later chunk loads and
		// CreateOctetsFile use as their base path.
		if (_RealLoad(m_strFileName))
		{
            m_strRealFileName = m_strFileName;
            return true;
		}

        string newFileName = string.Empty;
		
		int nIndexOfExtDot = m_strFileName.LastIndexOf('.');
		if (nIndexOfExtDot >= 0)
		{
            if (m_strFileName.Substring(nIndexOfExtDot + 1) == "bytes")
            {
                int nIndexOfExtDot2 = m_strFileName.Substring(0, nIndexOfExtDot).LastIndexOf('.');
                if (nIndexOfExtDot2 >= 0)
                {
                    nIndexOfExtDot = nIndexOfExtDot2;
                }
            }
			newFileName = m_strFileName.Substring( 0, nIndexOfExtDot) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring( nIndexOfExtDot );
		}
		else
		{
			newFileName = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
		}

		if (_RealLoad(newFileName))
		{
            m_strRealFileName = newFileName;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true at once if a load has already finished, so a reload needs m_bRealLoad to be
	/// cleared first.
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

		// Clears the entries and marks every chunk as not loaded, so entries read earlier on
		// demand are read again instead of being added twice.
		m_oMapCfg.Clear();
		if (m_oTableAbstract != null)
		{
			foreach (ushort wIndex in new List<ushort>(m_oTableAbstract.m_oMapFileIndex2Loaded.Keys))
			{
				m_oTableAbstract.m_oMapFileIndex2Loaded[wIndex] = false;
			}
		}

		OBBENOR.CLogProcessor.Instance().LOG_INF("PackageTable::Load, Begin Load file '{0}'",strFileName);

		if (!m_bIsTabFile)
		{
			// In single-file mode, the file holds key-to-line, line-to-key and entry maps in that
			// order, matching what CreateOctetsFile writes.
			if (FileCount == 1) 
			{
				COctetsStream oOts = new COctetsStream();
				if (!m_pFileReader.ReadOctetsFile(strFileName, oOts))
				{
					OBBENOR.CLogProcessor.Instance().LOG_INF("PackageTable::Load, Load file '{0}' fail",strFileName);
					return false;
				}

				try
				{
					oOts.UnMarshal(m_oMapKey2Line);
					oOts.UnMarshal(m_oMapLine2Key);
					oOts.UnMarshal(m_oMapCfg);
				}
				catch (System.Exception)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("PackageTable::Load, Load file '{0}' fail, UnMarshal Error",strFileName);
					return false;
				}
			}
			else
			{

				// In split mode, reads the abstract first and then every chunk it lists, so after
				// success all entries are in memory.
				if (!_RealLoadTableAbstract(strFileName))
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error",strFileName);
					return false;
				}
				foreach(var item in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if (!_ReadLoadByFileIndex(strFileName, item.Key))
					{
						OBBENOR.CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error",strFileName, item.Key);
						return false;
					}
				}
			}

			m_bRealLoad = true;
			return true;
		}
		//=============<非八进制文件，采用文本读取模式>==============

		string strContent = m_pFileReader.ReadFile(strFileName);
		if (strContent == null || strContent.Equals(string.Empty))
		{
			OBBENOR.CLogProcessor.Instance().LOG_INF("PackageTable::Load, Load file '{0}' fail", strFileName);
			return false;
		}
		OBBENOR.TxtTabFile oTxtTabFile = new OBBENOR.TxtTabFile(false);
		if (!oTxtTabFile.LoadContent(strContent))
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail",strFileName);
			return false;
		}

		//读取各行
		ushort wPackageIDLast = 0;
		// A row with a PackageID that differs from the previous row starts a new entry. A row with
		// an empty PackageID adds its item to the previous entry. Rows (1, item 100), (empty, item
		// 101), (2, item 200) give package 1 items 100 and 101.
		for (int nRow = 0 ; nRow < oTxtTabFile.GetRowCount() ; nRow++)
		{
			string strFirstKey;
			oTxtTabFile.GetUtf16StringWithoutEmpty(nRow, "PackageID", string.Empty, out strFirstKey);
			ushort wPackageID = 0;
			oTxtTabFile.GetUInt16(nRow, "PackageID", 0, out wPackageID);

			// An empty PackageID in the first row counts as an empty table and as a finished load.
			if (strFirstKey == string.Empty && nRow == 0)
			{
				OBBENOR.CLogProcessor.Instance().LOG_INF("PackageTable::Load, Column name 'PackageID' is empty in Row {0}!", nRow + 3);
				m_bRealLoad = true;
				return true;
			}

			PackageConf pCfg = null;
			
            // Row 0 always starts an entry. A repeated ID is accepted only on consecutive rows,
            // where it extends the current entry; any other repeat fails the load.
            if ((strFirstKey != string.Empty && wPackageIDLast != wPackageID) || nRow == 0)
				//First Row
			{
				//只遍历不同wID的StrKey
				if (_GetPackageConf(wPackageID) != null)
				{
					OBBENOR.CLogProcessor.Instance().LOG_CRI("PackageTable::Load, Error in line {0}, Key '{1}' already exists!", ( nRow + 3 ), wPackageID);
					return false;
				}

				pCfg = new PackageConf();
				pCfg.m_wPackageID = wPackageID;
				oTxtTabFile.GetInt32(nRow, "Gold", 0, out pCfg.m_nGold);
					
				oTxtTabFile.GetUInt32(nRow, "YuanBao", 0, out pCfg.m_dwYuanBao);
				oTxtTabFile.GetUInt32(nRow, "Price", 0, out pCfg.m_dwPrice);

				m_oMapCfg[pCfg.m_wPackageID] = pCfg;
				m_oMapKey2Line[pCfg.m_wPackageID] = ( uint )( nRow + 3 );
				m_oMapLine2Key[( uint )( nRow + 3 )] = pCfg.m_wPackageID;
			}
			else
			{
				wPackageID = wPackageIDLast ;
			}
			
			//Add Items
			pCfg = _GetPackageConf(wPackageID);

			bool bIsEmptyRow = false;
			ItemChangeInfo oItem = new ItemChangeInfo();
			string strColData;
				
            oTxtTabFile.GetUtf16StringWithoutEmpty( nRow, "ItemID", string.Empty, out strColData );
			// The flag is true when the ItemID cell is not empty, and only then is an item added,
			// so rows without an item only carry package fields.
			bIsEmptyRow = ( strColData != string.Empty );

			if ( bIsEmptyRow )
			{
                oTxtTabFile.GetUInt32(nRow, "ItemID", 0, out oItem.m_dwItemID);

                oTxtTabFile.GetUInt16(nRow, "ItemDelta", 0, out oItem.m_wItemDelta);
					
                pCfg.m_oItems.Add( oItem );
			}
			wPackageIDLast = pCfg.m_wPackageID;
		}
		m_bRealLoad = true;

		return true;
	}

	/// <summary>
	/// Stores the manager, reader, name and format without reading anything unless bRealLoad is
	/// set; later getters load lazily on first use.
	/// </summary>
	public bool Load(CTableMgr oTableMgr, OBBENOR.IFileReader pFileReader, string strFileName, bool bRealLoad, bool bIsTabFile=true)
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

	public bool CreateOctetsFile()
	{
		// Binary output is built only from a text table; a table loaded from binary returns false.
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
			COctetsStream stream = new COctetsStream();
			stream.Marshal(m_oMapKey2Line);
			stream.Marshal(m_oMapLine2Key);
			stream.Marshal(m_oMapCfg);

			// The output name is the real file name plus ".bytes", so "Package.txt" yields
			// "Package.txt.bytes".
			System.IO.FileStream fs = new System.IO.FileStream(m_strRealFileName+ ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(stream.Data(), 0, (int)stream.Size());
			fs.Flush();
			fs.Close();			
		}
		else
		{
			PackageTableAbstract oTableAbstract = new PackageTableAbstract();
			uint nCountPerFile = 0;
			// Entries per chunk are rounded up. With 10 entries and FileCount 3, each chunk holds
			// 4, so chunks 1 and 2 hold 4 and chunk 3 holds 2.
			if (( m_oMapCfg.Count % FileCount) == 0)
			{
				nCountPerFile = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				nCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
			}
			
			COctetsStream stream = new COctetsStream();
			ushort wTableFileIndex = 1;
			uint nCount = 0;
			System.IO.FileStream fs = null;
			
			foreach (var item in m_oMapCfg)
			{
				TableAbstractData oAbstractData = new TableAbstractData();
				oAbstractData.m_dwLine = m_oMapKey2Line[item.Key];
				oAbstractData.m_dwIndex = wTableFileIndex;
				stream.Marshal(item.Key);
				stream.Marshal(item.Value);
				
				oTableAbstract.m_oMapKey2TableAbstractData[item.Key] = oAbstractData;

                nCount++;

				// Overwritten on every entry, so once a chunk closes it holds that chunk's final
				// count.
				oTableAbstract.m_oMapFileIndex2Count[wTableFileIndex] = nCount;

				if (nCount == nCountPerFile)
				{
					fs = new System.IO.FileStream(m_strRealFileName + wTableFileIndex.ToString()+ ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
					fs.Write(stream.Data(), 0, (int)stream.Size());
					fs.Flush();
					fs.Close();
					stream.Clear();
					nCount = 0;
					wTableFileIndex++;
				}
			}
			// Writes the last partial chunk, if any, under the current index.
			if (stream.Size() > 0)
			{
				fs = new System.IO.FileStream(m_strRealFileName + wTableFileIndex.ToString()+ ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
				fs.Write(stream.Data(), 0, (int)stream.Size());
				fs.Flush();
				fs.Close();
				stream.Clear();
			}

			// The abstract file holds a compact count and key-to-(line, chunk index) pairs, then a
			// compact count and chunk-index-to-count pairs; _RealLoadTableAbstract reads it back
			// in this order.
			stream.PushBackCompactUint32((uint)oTableAbstract.m_oMapKey2TableAbstractData.Count);
			foreach (var item in oTableAbstract.m_oMapKey2TableAbstractData)
			{
				stream.Marshal(item.Key);
				stream.Marshal(item.Value);
			}

			stream.PushBackCompactUint32((uint)oTableAbstract.m_oMapFileIndex2Count.Count);
			foreach (var item in oTableAbstract.m_oMapFileIndex2Count)
			{
				stream.Marshal(item.Key);
				stream.Marshal(item.Value);
			}

			fs = new System.IO.FileStream(m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write);
			fs.Write(stream.Data(), 0, (int)stream.Size());
			fs.Flush();
			fs.Close();			
		}

		return true;
	}


	/// <summary>
	/// 读取某行，大部分情况下返回的对象不用写回table中
	/// </summary>
	public PackageConf GetPackageConf( ushort key )
	{
		PackageConf pCfg = null;
		if (m_oMapCfg.TryGetValue(key, out pCfg))
		{
			if (pCfg != null)
			{
				return pCfg;
			}
		}

		// Single-file or text tables are loaded whole; split binary tables load only the chunk
		// that the abstract names for this key.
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

			TableAbstractData oTableAbstractData = null;
			if (!m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue(key, out oTableAbstractData))
			{
				return null;
			}

			_ReadLoadByFileIndex(m_strRealFileName, (ushort)oTableAbstractData.m_dwIndex);
		}
		// The final lookup decides the result, so null is returned if the chunk did not load or
		// did not contain the key.
		pCfg = null;
		m_oMapCfg.TryGetValue(key, out pCfg);
		return pCfg;
	}

	private PackageConf _GetPackageConf( ushort key )
	{
		PackageConf pCfg = null;
		if (!m_oMapCfg.TryGetValue( key, out pCfg))
		{
			return null;
		}
		return pCfg;
	}

    /// <summary>
    /// Returns the table's own dictionary, so changes a caller makes to it change the table.
    /// </summary>
    public SortedDictionary<ushort, PackageConf> GetAllPackageConf(  )
    {
        if (!m_bRealLoad && !RealLoad())
        {
            return null;
        }

        return m_oMapCfg;
    }

	public uint GetLineByKey( ushort key )
	{
		// In split mode only the abstract is needed, because loading it fills the key-to-line and
		// line-to-key maps without reading chunks.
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

		uint line = 0;
		if ( !m_oMapKey2Line.TryGetValue(key, out line) )
		{
			return 0;
		}
		return line;
	}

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

		// Counts keys with a known line, which in split mode comes from the abstract even when no
		// chunk is loaded.
		return (uint)m_oMapKey2Line.Count;
	}


	public bool GetKeyByLine (  uint dwLine, out ushort key )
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
		if ( !m_oMapLine2Key.TryGetValue(dwLine, out key) )
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// 先排序，然后返回所有 PackageConf 对象
	/// </summary>
	public SortedDictionary<uint, PackageConf> GetAllTableCfgSortByLine()
	{
		// RealLoad reads every chunk in split mode, so each GetPackageConf call below finds its
		// entry in memory.
		if (!m_bRealLoad && !RealLoad())
		{
			return null;
		}

		SortedDictionary<uint, PackageConf> oSortDic = new SortedDictionary<uint, PackageConf>();

        foreach (var item in m_oMapLine2Key)
        {
            PackageConf pCfg = GetPackageConf( item.Value );
            if (pCfg != null)
            {
                // Keyed by line number, so iteration follows source row order, not package ID
                // order.
                oSortDic.Add(item.Key, pCfg);
            }
        }
		return oSortDic;
	} 

	public bool HasRealLoad { get { return m_bRealLoad; } }

	public string GetFileName()
	{
		return m_strFileName;
	}

    public string GetRealFileName()
    {
        return m_strRealFileName;
    }

	private CTableMgr m_oTableMgr;
	private string m_strFileName;
    private string m_strRealFileName;
	private bool m_bRealLoad = false;
    private bool m_bIsTabFile = false;
	private OBBENOR.IFileReader m_pFileReader;

	//分布加载
	public class PackageTableAbstract
	{
		/// <summary>
		/// Chunk index to loaded flag, filled with false when the abstract is read and set to true
		/// by _ReadLoadByFileIndex.
		/// </summary>
		public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
		public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
		public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
	}
	private PackageTableAbstract m_oTableAbstract;
    public PackageTable.PackageTableAbstract TableAbstract { get { return m_oTableAbstract; } }

	private bool _ReadLoadByFileIndex(string strFilePath, ushort wFileIndex)
	{
		// Chunk indices start at 1 as written by CreateOctetsFile, so 0 is rejected.
		if (wFileIndex == 0)
		{
			return false;
		}

		if (m_oTableAbstract == null)
		{
			return false;
		}

		bool bLoad = false;
		if (m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue(wFileIndex, out bLoad) && bLoad)
		{
			return true;
		}

		uint nCount  = 0;
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue(wFileIndex, out nCount);

		// A chunk with no entries is marked loaded without reading any file.
		if (nCount == 0)
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;
			return true;
		}

		OBBENOR.CLogProcessor.Instance().LOG_INF("PackageTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'", strFilePath, wFileIndex);

		COctetsStream oOts = new COctetsStream();
		// The chunk name puts the index after ".txt", so "Package.txt.bytes" with index 2 becomes
		// "Package.txt2.bytes".
		string filename3 = strFilePath.Replace(".txt.", ".txt" + wFileIndex.ToString() + ".");
		if (!m_pFileReader.ReadOctetsFile(filename3, oOts))
		{
			OBBENOR.CLogProcessor.Instance().LOG_INF("PackageTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail", strFilePath, wFileIndex);
			return false;
		}
		try
		{
			for (uint i = 0; i < nCount; i++)
			{
				ushort wKey = 0;
				PackageConf pCfg = new PackageConf();
				oOts.UnMarshal( ref wKey );
				oOts.UnMarshal( pCfg );
				// Add throws on a key already present; the catch below then fails the load, and
				// entries added before the failure stay in m_oMapCfg.
				m_oMapCfg.Add(wKey, pCfg);
			}
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("PackageTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error", strFilePath, wFileIndex);
			return false;
		}

		m_oTableAbstract.m_oMapFileIndex2Loaded[wFileIndex] = true;

		return true;
	}

	private bool _RealLoadTableAbstract(string strFilePath)
	{
		if (m_oTableAbstract != null)
		{
			return true;
		}

		// The abstract exists only for split binary tables, so single-file mode and text tables
		// always return false here.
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

		PackageTableAbstract oTableAbstract = new PackageTableAbstract();

		OBBENOR.CLogProcessor.Instance().LOG_INF("PackageTable::_LoadTableAbstract(), Begin Load file '{0}'", strFilePath);

		COctetsStream oOts = new COctetsStream();
		if (!m_pFileReader.ReadOctetsFile(strFilePath, oOts))
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("PackageTable::_LoadTableAbstract1, Load file '{0}' fail", strFilePath);
			return false;
		}

		try
		{
			uint nKey2TableAbstractDataCount = 0;
			oOts.PopFrontCompactUint32( ref nKey2TableAbstractDataCount );
			for (uint i = 0; i < nKey2TableAbstractDataCount; i++)
			{
				ushort wKey = 0;
				TableAbstractData oTableAbstractData = new TableAbstractData();
				oOts.UnMarshal(ref wKey);
				oOts.UnMarshal(oTableAbstractData);
				oTableAbstract.m_oMapKey2TableAbstractData.Add(wKey, oTableAbstractData);
			}

			uint nFileIndex2CountCount = 0;
			oOts.PopFrontCompactUint32( ref nFileIndex2CountCount );
			for (uint i = 0; i < nFileIndex2CountCount; i++)
			{
				ushort wFileIndex = 0;
				uint nCount = 0;
				oOts.UnMarshal(ref wFileIndex);
				oOts.UnMarshal(ref nCount);
				oTableAbstract.m_oMapFileIndex2Count.Add(wFileIndex, nCount);
				oTableAbstract.m_oMapFileIndex2Loaded.Add(wFileIndex, false);
			}
		}
		catch (System.Exception)
		{
			OBBENOR.CLogProcessor.Instance().LOG_CRI("PackageTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error", strFilePath);
			return false;
		}

		// Assigned only after the whole file parsed, so a failed parse leaves no partial abstract.
		m_oTableAbstract = oTableAbstract;
		foreach (var item in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			// Copies line numbers into the lookup maps, so line queries work before any chunk is
			// read.
			m_oMapKey2Line[item.Key] = item.Value.m_dwLine;
			m_oMapLine2Key[item.Value.m_dwLine] = item.Key;
		}

		return true;
	}

	// v1 的Checker() 函数
	public bool Check( )
	{
		
		// Always returns true without checking any entry.
		return true;
	}

	// v2 的Patch函数
	public void InitUserData()
	{

	}


	/// <summary>
	/// Filled by text parsing, by single-file unmarshalling, or from the abstract in split mode.
	/// </summary>
	private SortedDictionary<ushort, uint> m_oMapKey2Line = new SortedDictionary<ushort, uint>();//取键对应行
	private SortedDictionary<uint, ushort> m_oMapLine2Key = new SortedDictionary<uint, ushort>();//取某一行的键
	private SortedDictionary<ushort, PackageConf> m_oMapCfg = new SortedDictionary<ushort, PackageConf>();//根据键找某一行

}
