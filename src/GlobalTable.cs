/*
 * Loads a table of GlobalCfg records keyed by a 16-bit ID and answers lookups by key or by source
 * line. Records come either from a tab-separated text file, or from binary octet-stream files that
 * CreateOctetsFile writes from a loaded text table. In the text file, rows with an empty or
 * unchanged ID add entries to the previous record's keyed sub-tables. The static FileCount picks
 * the binary layout: one file holding all three maps, or an index file that maps each key to a
 * line and to a numbered data file, with data files read on demand. Load only records the reader
 * and paths, and the accessors trigger RealLoad or the index load on first use; m_bRealLoad,
 * m_strRealFileName and the index object carry that state between calls.
 */
using System.Collections.Generic;
using OBBENOR;

public class GlobalTable
{
    /// <summary>
    /// In the code shown, only its m_strTableFileNameSuffix is used, to build the fallback file
    /// name tried when the configured name fails.
    /// </summary>
    private CTableMgr m_oTableMgr;
    private string m_strFileName;
    /// <summary>
    /// Path that actually loaded: either m_strFileName or its suffixed variant. It stays null until
    /// a load succeeds, and it is the base for the files CreateOctetsFile writes and for data-file
    /// lookups.
    /// </summary>
    private string m_strRealFileName;
    /// <summary>
    /// Set only after a whole load finishes. While it is true, _RealLoad returns at once without
    /// rereading anything.
    /// </summary>
    private bool m_bRealLoad;
    /// <summary>
    /// Chooses text parsing over binary. It also makes the accessors do a full load even when
    /// FileCount is above 1.
    /// </summary>
    private bool m_bIsTabFile;

    private OBBENOR.IFileReader m_pFileReader;
    private GlobalTableAbstract m_oTableAbstract;//仅在 GlobalTable.FileCount>1 时有效

    /// <summary>
    /// Key-to-line and line-to-key maps are kept as inverses. In multi-file mode both are filled
    /// from the index file before any data file is read.
    /// </summary>
    private SortedDictionary< ushort , uint > m_oMapKey2Line = new SortedDictionary<ushort,uint>();
	private SortedDictionary< uint , ushort > m_oMapLine2Key = new SortedDictionary<uint,ushort>();
	/// <summary>
	/// In multi-file mode this holds only the records of data files read so far, not the whole
	/// table.
	/// </summary>
	private SortedDictionary< ushort , GlobalCfg > m_oMapCfg = new SortedDictionary<ushort,GlobalCfg>();
	//----------------------------------------------------------
	public static uint FileCount = 1;//文件个数,默认为1

	/// <summary>
	/// Tries the configured name first, then the suffixed name. A success records which path
	/// worked, so later data-file reads use it.
	/// </summary>
	private bool _LoadTableAbstract()
	{
		// The index is parsed at most once; later calls reuse it.
		if (m_oTableAbstract != null && m_strRealFileName != null)
		{
			return true;
		}

		if ( _RealLoadTableAbstract(m_strFileName) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		{
			string strFilePath = string.Empty;
			// Builds the fallback by inserting "_" plus the suffix before the extension, treating
			// ".bytes" as part of a double extension. Example: "Global.txt.bytes" with suffix "en"
			// becomes "Global_en.txt.bytes".
			int nLastDotIndex = m_strFileName.LastIndexOf('.');
			if (nLastDotIndex >= 0)
			{
				if (m_strFileName.Substring(nLastDotIndex+1) == "bytes")
				{
					int nLastRealDotIndex = m_strFileName.Substring(0,nLastDotIndex).LastIndexOf('.');
					if ( nLastRealDotIndex >= 0 )
					{
						nLastDotIndex = nLastRealDotIndex;
					}
				}
				strFilePath = m_strFileName.Substring(0,nLastDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastDotIndex);
			}
			else
			{
				// A name with no dot gets the suffix appended, so "Global" becomes "Global_en".
				strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}
			if ( _RealLoadTableAbstract(strFilePath) )
			{
				m_strRealFileName = strFilePath;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Uses the same two-name fallback as _LoadTableAbstract, but for a full load. It returns false
	/// only when both the plain and the suffixed names fail.
	/// </summary>
	public bool RealLoad()
	{
		if ( _RealLoad(m_strFileName) )
		{
			m_strRealFileName = m_strFileName;
			return true;
		}

		{
			string strFilePath = string.Empty;
			int nLastDotIndex = m_strFileName.LastIndexOf('.');
			if (nLastDotIndex >= 0)
			{
				if (m_strFileName.Substring(nLastDotIndex+1) == "bytes")
				{
					int nLastRealDotIndex = m_strFileName.Substring(0,nLastDotIndex).LastIndexOf('.');
					if ( nLastRealDotIndex >= 0 )
					{
						nLastDotIndex = nLastRealDotIndex;
					}
				}
				strFilePath = m_strFileName.Substring(0,nLastDotIndex) + "_" + m_oTableMgr.m_strTableFileNameSuffix + m_strFileName.Substring(nLastDotIndex);
			}
			else
			{
				strFilePath = m_strFileName + "_" + m_oTableMgr.m_strTableFileNameSuffix;
			}
			if ( _RealLoad(strFilePath) )
			{
				m_strRealFileName = strFilePath;
				return true;
			}
		}
		return false;
	}

    /// <summary>
    /// Does the actual parse for one path, dispatching on m_bIsTabFile and FileCount. Every failure
    /// path returns before m_bRealLoad is set, so a failed load can be retried.
    /// </summary>
    public bool  _RealLoad( string strFileName)
	{
		if (m_bRealLoad)
		{
			return true;
		}

		if (strFileName == string.Empty)//如果该表是可选的,则文件名可能为空
		{
			return false;
		}

		// Only the record map and any split-file loaded marks are cleared here. The key/line maps
		// keep whatever they already hold, and the text and single-binary paths then overwrite
		// entries in them.
		m_oMapCfg.Clear();
		// The keys are copied into a list first, because assigning values while enumerating the
		// dictionary's own key collection would invalidate that enumerator.
		if ( null != m_oTableAbstract )
		{
			foreach ( ushort wIndex in new List<ushort>( m_oTableAbstract.m_oMapFileIndex2Loaded.Keys ) )
			{
				m_oTableAbstract.m_oMapFileIndex2Loaded[ wIndex ] = false;
			}
		}

		CLogProcessor.Instance().LOG_INF("GlobalTable::Load, Begin Load file '{0}'" , strFileName );

		if (!m_bIsTabFile)
		{
			// Single binary file: the three maps are stored one after another.
			if (FileCount == 1)
			{
				COctetsStream oOctetsStream = new COctetsStream();
				if ( !m_pFileReader.ReadOctetsFile( strFileName , oOctetsStream ) )
				{
					CLogProcessor.Instance().LOG_INF("GlobalTable::Load, Load file '{0}' fail" , strFileName );
					return false;
				}
				try
				{
					// The read order must match the Marshal order in CreateOctetsFile, or the
					// stream will be misread.
					oOctetsStream.UnMarshal( m_oMapKey2Line );
					oOctetsStream.UnMarshal( m_oMapLine2Key );
					oOctetsStream.UnMarshal( m_oMapCfg );
				}
				catch ( System.Exception )
				{
					CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Load file '{0}' fail, UnMarshal Error" , strFileName );
					return false;
				}
			}
			else
			{
				// Multi-file binary: the index is loaded first, because it lists which numbered
				// data files exist and how many records each holds.
				if ( !_RealLoadTableAbstract(strFileName) )
				{
					CLogProcessor.Instance().LOG_CRI("MapCfgTable::Load, Load file '{0}' fail, _LoadTableAbstract Error" , strFileName );
                    return false;
				}
				// Every listed data file is read eagerly here. The first failure aborts the load,
				// and files read before it stay in m_oMapCfg.
				foreach (KeyValuePair< ushort , uint > pair in m_oTableAbstract.m_oMapFileIndex2Count)
				{
					if ( !_ReadLoadByFileIndex(strFileName,pair.Key) )
					{
						CLogProcessor.Instance().LOG_CRI( "MapCfgTable::Load, Load file '{0}' fail, _ReadLoadByFileIndex({1}) Error",
							strFileName , pair.Key );
                        return false;
					}
				}
			}
			m_bRealLoad = true;
			return true;
		}

		//===============================文本文件读取

		string strFileContent = m_pFileReader.ReadFile(strFileName);
		// A missing or empty text file counts as a failed load, not as an empty table.
		if (strFileContent == null || strFileContent.Equals(string.Empty))
		{
			CLogProcessor.Instance().LOG_INF("GlobalTable::Load, Load file '{0}' fail" , strFileName );
			return false;
		}

		OBBENOR.TxtTabFile oTxtTabFile = new OBBENOR.TxtTabFile(true);
		if (!oTxtTabFile.LoadContent(strFileContent))
		{
			CLogProcessor.Instance().LOG_CRI("Load file '{0}' fail" , strFileName );
			return false;
		}

		// ID of the record that the rows currently feed. Continuation rows attach to it.
		ushort key_current = 0;
		for (int i = 0 ; i < oTxtTabFile.GetRowCount() ; ++i)
		{
			string strId;
			// The ID is read twice: once as text, to tell a blank cell apart, and once as a number
			// to use as the key.
			oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ID", string.Empty, out strId);
			ushort key = 0;
			oTxtTabFile.GetUInt16(i, "ID", (ushort)0, out key);

			if (strId == string.Empty && i == 0) //第一行都为空串?
			{
				CLogProcessor.Instance().LOG_INF("GlobalTable::Load, Column name 'ID' is empty in Row {0}!" , i + 3 );
				m_bRealLoad = true;
				return true;
			}
			GlobalCfg cfg = null;

			// && binds tighter than ||, so a new record starts when the ID is non-blank and
			// differs from the current one, or on the first row. Example: IDs 5, blank, 5, 6 give
			// record 5 from rows 0–2 and record 6 from row 3.
			if (strId != string.Empty && key_current != key || i == 0)
			{
				// The map was cleared at the start, so a hit here means the same ID appeared again
				// after a different one. For example, IDs 5, 6, 5 fail at the third row, while 5,
				// 5 only continue the record.
				if (_GetGlobalCfg(key) != null)
				{
					CLogProcessor.Instance().LOG_CRI( "GlobalTable::Load, Error in line {0}, Key '{1}' already exists!" , i + 3 , key  );
					return false;
				}

				// Scalar columns are read only from a record's first row. Each getter is passed a
				// default of 0, false or an empty string.
				cfg = new GlobalCfg();
				cfg.m_wID = key;
				oTxtTabFile.GetBoolean(i, "Debug", false, out cfg.m_bDebug);
				oTxtTabFile.Getbyte(i, "InitAccountType", (byte)0, out cfg.m_btInitAccountType);
				oTxtTabFile.GetUInt32(i, "TiLiRestoreTimeGap", 0, out cfg.m_dwTiLiRestoreTimeGap);
				oTxtTabFile.GetUtf16String(i, "DayPassTime", string.Empty, out cfg.m_strDayPassTime);
				oTxtTabFile.GetUtf16String(i, "RealDayPassTime", string.Empty, out cfg.m_strRealDayPassTime);
				oTxtTabFile.GetUInt32(i, "FreeLotteryTimes", 0, out cfg.m_dwFreeLotteryTimes);
				oTxtTabFile.GetUInt32(i, "QueueLocalServerExistTime", 0, out cfg.m_dwQueueLocalServerExistTime);
				oTxtTabFile.GetUInt32(i, "ArenaBattleDelta", 0, out cfg.m_dwArenaBattleDelta);
				oTxtTabFile.GetUInt32(i, "ArenaBattleFirstDelta", 0, out cfg.m_dwArenaBattleFirstDelta);
				oTxtTabFile.GetUInt32(i, "ArenaBattleIntervalTime", 0, out cfg.m_dwArenaBattleIntervalTime);
				oTxtTabFile.GetUInt32(i, "GuildTeamQueueLevelDelta", 0, out cfg.m_dwGuildTeamQueueLevelDelta);
				oTxtTabFile.GetUInt32(i, "GuildTeamQueueLevelFirstDelta", 0, out cfg.m_dwGuildTeamQueueLevelFirstDelta);
				oTxtTabFile.GetUInt32(i, "GuildTeamQueueLevelIntervalTime", 0, out cfg.m_dwGuildTeamQueueLevelIntervalTime);
				oTxtTabFile.GetUInt32(i, "TianTiQueueMatchedAckTime", 0, out cfg.m_dwTianTiQueueMatchedAckTime);
				oTxtTabFile.GetUInt32(i, "GuildTeamQueueMatchedAckTime", 0, out cfg.m_dwGuildTeamQueueMatchedAckTime);
				oTxtTabFile.GetUtf16String(i, "ArenaRefreshNoticeTime", string.Empty, out cfg.m_strArenaRefreshNoticeTime);
				oTxtTabFile.GetUtf16String(i, "ArenaRefreshTime", string.Empty, out cfg.m_strArenaRefreshTime);
				oTxtTabFile.GetUInt32(i, "RankLevelUpdateTime", 0, out cfg.m_dwRankLevelUpdateTime);
				oTxtTabFile.GetUInt32(i, "RankFightingGradeUpdateTime", 0, out cfg.m_dwRankFightingGradeUpdateTime);
				oTxtTabFile.GetUInt32(i, "GameServerQuickSaveAccountTime", 0, out cfg.m_dwGameServerQuickSaveAccountTime);
				oTxtTabFile.GetUInt32(i, "GameServerSlowSaveAccountTime", 0, out cfg.m_dwGameServerSlowSaveAccountTime);
				oTxtTabFile.GetUInt32(i, "ManagerServerSaveAccountTime", 0, out cfg.m_dwManagerServerSaveAccountTime);
				oTxtTabFile.GetUInt32(i, "ManagerServerQuickSaveAccountTime", 0, out cfg.m_dwManagerServerQuickSaveAccountTime);
				oTxtTabFile.GetUInt32(i, "AccountFightingGradeSyncTime", 0, out cfg.m_dwAccountFightingGradeSyncTime);
				oTxtTabFile.GetUInt32(i, "AccountFightingGradeUpdateTime", 0, out cfg.m_dwAccountFightingGradeUpdateTime);
				oTxtTabFile.GetUInt32(i, "SaoDangTicket", 0, out cfg.m_dwSaoDangTicket);
				oTxtTabFile.GetUtf16String(i, "TaoHuaEnemyFreshTime", string.Empty, out cfg.m_strTaoHuaEnemyFreshTime);
				oTxtTabFile.GetUtf16String(i, "LoopRewardStartTime", string.Empty, out cfg.m_strLoopRewardStartTime);
				oTxtTabFile.GetUtf16String(i, "LoopRewardEndTime", string.Empty, out cfg.m_strLoopRewardEndTime);
				oTxtTabFile.GetUtf16String(i, "ChargeRewardBeginTime", string.Empty, out cfg.m_strChargeRewardBeginTime);
				oTxtTabFile.GetUInt32(i, "ClientMaxTotalProtocolFrequency", 0, out cfg.m_dwClientMaxTotalProtocolFrequency);
				oTxtTabFile.GetUInt32(i, "ClientMaxPreProtocolFrequency", 0, out cfg.m_dwClientMaxPreProtocolFrequency);
				oTxtTabFile.GetUInt32(i, "ChangeHeroHpLimit", 0, out cfg.m_dwChangeHeroHpLimit);
				oTxtTabFile.GetUInt32(i, "NextHeroHpLimit", 0, out cfg.m_dwNextHeroHpLimit);
				oTxtTabFile.GetInt32(i, "ChangeHeroColdTime", 0, out cfg.m_nChangeHeroColdTime);
				oTxtTabFile.GetUInt32(i, "FenForBuyOneYuanBao", 0, out cfg.m_dwFenForBuyOneYuanBao);
				oTxtTabFile.GetBoolean(i, "NeedActivateCode", false, out cfg.m_bNeedActivateCode);
				oTxtTabFile.GetUInt16(i, "EveryDayFlushTime", (ushort)0, out cfg.m_wEveryDayFlushTime);
				oTxtTabFile.GetUInt32(i, "DianJinExp", 0, out cfg.m_dwDianJinExp);
				oTxtTabFile.GetUInt32(i, "MaxOnLinePlayer", 0, out cfg.m_dwMaxOnLinePlayer);
				oTxtTabFile.GetUInt32(i, "MaxLinkedPlayer", 0, out cfg.m_dwMaxLinkedPlayer);
				oTxtTabFile.GetUInt32(i, "EverySecondLoginCount", 0, out cfg.m_dwEverySecondLoginCount);
				oTxtTabFile.GetUInt32(i, "LoginQueueMax", 0, out cfg.m_dwLoginQueueMax);
				oTxtTabFile.GetUtf16String(i, "QueueFullLogoutInfo", string.Empty, out cfg.m_strQueueFullLogoutInfo);
				oTxtTabFile.GetUInt32(i, "ExpMedicineID", 0, out cfg.m_dwExpMedicineID);
				oTxtTabFile.GetUInt16(i, "BuyExpMedicineCount", (ushort)0, out cfg.m_wBuyExpMedicineCount);
				oTxtTabFile.GetUInt32(i, "BuyExpMedicineCost", 0, out cfg.m_dwBuyExpMedicineCost);
				oTxtTabFile.GetUInt32(i, "RobotCount", 0, out cfg.m_dwRobotCount);
				oTxtTabFile.GetUInt32(i, "DefaultHeadImageID", 0, out cfg.m_dwDefaultHeadImageID);
				string stringRenameCost;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "RenameCost", string.Empty, out stringRenameCost);
				// Multi-value cells are passed to StringUtility.ToArray with '|' as separator. A
				// false result fails the whole load and logs the row.
				if (!OBBENOR.StringUtility.ToArray(stringRenameCost, '|', cfg.m_oRenameCost))
				{
					CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'RenameCost' is error in Row {0}!" , i + 3 );
					return false;
				}
				oTxtTabFile.GetUInt16(i, "SendBonusMailFrequency", (ushort)0, out cfg.m_wSendBonusMailFrequency);
				oTxtTabFile.GetUtf16String(i, "GlobalMailSender", string.Empty, out cfg.m_strGlobalMailSender);
				oTxtTabFile.GetUtf16String(i, "NewbieCardMailTitle", string.Empty, out cfg.m_strNewbieCardMailTitle);
				oTxtTabFile.GetUtf16String(i, "NewbieCardMailContent", string.Empty, out cfg.m_strNewbieCardMailContent);
				oTxtTabFile.GetUInt32(i, "ChargePackageFenCount", 0, out cfg.m_dwChargePackageFenCount);
				oTxtTabFile.GetUInt32(i, "ChargePackageDropID", 0, out cfg.m_dwChargePackageDropID);
				oTxtTabFile.GetUInt32(i, "SumChargeRewardDayCount", 0, out cfg.m_dwSumChargeRewardDayCount);
				oTxtTabFile.GetUInt32(i, "MonthCardFirstYuanBaoCount", 0, out cfg.m_dwMonthCardFirstYuanBaoCount);
				oTxtTabFile.GetUInt32(i, "MonthCardDayCount", 0, out cfg.m_dwMonthCardDayCount);
				oTxtTabFile.GetUInt32(i, "MonthCardSpendFen", 0, out cfg.m_dwMonthCardSpendFen);
				oTxtTabFile.GetUInt32(i, "MonthCardEveryDayGiveYuanBao", 0, out cfg.m_dwMonthCardEveryDayGiveYuanBao);
				oTxtTabFile.GetUInt32(i, "ForeverCardSpendFen", 0, out cfg.m_dwForeverCardSpendFen);
				oTxtTabFile.GetUInt32(i, "ForeverCardFirstYuanBaoCount", 0, out cfg.m_dwForeverCardFirstYuanBaoCount);
				oTxtTabFile.GetUInt32(i, "ForeverCardEveryDayGiveYuanBao", 0, out cfg.m_dwForeverCardEveryDayGiveYuanBao);
				oTxtTabFile.GetUInt32(i, "ChargeTiLiSpendFen", 0, out cfg.m_dwChargeTiLiSpendFen);
				oTxtTabFile.GetUInt32(i, "ChargeTiLiCount", 0, out cfg.m_dwChargeTiLiCount);
				oTxtTabFile.GetUInt32(i, "RankTowersStarsTime", 0, out cfg.m_dwRankTowersStarsTime);
				oTxtTabFile.GetUInt32(i, "FundYuanBao", 0, out cfg.m_dwFundYuanBao);
				oTxtTabFile.GetUInt32(i, "TowersResetLimit", 0, out cfg.m_dwTowersResetLimit);
				oTxtTabFile.GetUInt32(i, "InitTianTiMaxScore", 0, out cfg.m_dwInitTianTiMaxScore);
				oTxtTabFile.GetUInt32(i, "InitTianTiScore", 0, out cfg.m_dwInitTianTiScore);
				oTxtTabFile.GetUInt32(i, "AllServerTianTiSeasonEndRewardPlayCount", 0, out cfg.m_dwAllServerTianTiSeasonEndRewardPlayCount);
				oTxtTabFile.GetUInt32(i, "LocalServerTianTiSeasonEndRewardPlayCount", 0, out cfg.m_dwLocalServerTianTiSeasonEndRewardPlayCount);
				string stringTianTiSeasonEveryDayOpenTime;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "TianTiSeasonEveryDayOpenTime", string.Empty, out stringTianTiSeasonEveryDayOpenTime);
				if (!OBBENOR.StringUtility.ToArray(stringTianTiSeasonEveryDayOpenTime, '|', cfg.m_oTianTiSeasonEveryDayOpenTime))
				{
					CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'TianTiSeasonEveryDayOpenTime' is error in Row {0}!" , i + 3 );
					return false;
				}
				string stringZhengBaDefaultHeroID;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "ZhengBaDefaultHeroID", string.Empty, out stringZhengBaDefaultHeroID);
				if (!OBBENOR.StringUtility.ToArray(stringZhengBaDefaultHeroID, '|', cfg.m_oZhengBaDefaultHeroID))
				{
					CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'ZhengBaDefaultHeroID' is error in Row {0}!" , i + 3 );
					return false;
				}
				oTxtTabFile.GetUInt16(i, "DefendKaiFengBoxDropID", (ushort)0, out cfg.m_wDefendKaiFengBoxDropID);
				string stringTowersResetCost;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "TowersResetCost", string.Empty, out stringTowersResetCost);
				if (!OBBENOR.StringUtility.ToArray(stringTowersResetCost, '|', cfg.m_oTowersResetCost))
				{
					CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'TowersResetCost' is error in Row {0}!" , i + 3 );
					return false;
				}
				oTxtTabFile.GetUInt32(i, "TestServerZoneID", 0, out cfg.m_dwTestServerZoneID);
				oTxtTabFile.GetUInt32(i, "TestServerCount", 0, out cfg.m_dwTestServerCount);
				oTxtTabFile.GetUInt16(i, "MaxSkillPoint", (ushort)0, out cfg.m_wMaxSkillPoint);
				oTxtTabFile.Getbyte(i, "VipForFund", (byte)0, out cfg.m_btVipForFund);
				oTxtTabFile.GetUInt32(i, "TianTiStartBattleBuffID", 0, out cfg.m_dwTianTiStartBattleBuffID);
				oTxtTabFile.GetUInt32(i, "TianTiStartBattleBuffLevel", 0, out cfg.m_dwTianTiStartBattleBuffLevel);
				oTxtTabFile.Getbyte(i, "ExtraTowersResetVipLevel", (byte)0, out cfg.m_btExtraTowersResetVipLevel);
				oTxtTabFile.GetUInt32(i, "ChargeTiLiRewardMinYuanBao", 0, out cfg.m_dwChargeTiLiRewardMinYuanBao);
				oTxtTabFile.GetUInt32(i, "ChargeTiLiRewardYuanBaoRate", 0, out cfg.m_dwChargeTiLiRewardYuanBaoRate);
				oTxtTabFile.GetUInt32(i, "ChargeTiLiRewardMaxYuanBao", 0, out cfg.m_dwChargeTiLiRewardMaxYuanBao);
				oTxtTabFile.GetUInt16(i, "ArenaBuffID", (ushort)0, out cfg.m_wArenaBuffID);
				oTxtTabFile.GetUtf16String(i, "FriendCloseMessage", string.Empty, out cfg.m_strFriendCloseMessage);
				oTxtTabFile.GetUInt32(i, "TianTiRewardCountEveryDay", 0, out cfg.m_dwTianTiRewardCountEveryDay);
				oTxtTabFile.GetUInt32(i, "ReFreshTaoHuaCost", 0, out cfg.m_dwReFreshTaoHuaCost);
				string stringDefendKaiFengOpenTime;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "DefendKaiFengOpenTime", string.Empty, out stringDefendKaiFengOpenTime);
				if (!OBBENOR.StringUtility.ToArray(stringDefendKaiFengOpenTime, '|', cfg.m_oDefendKaiFengOpenTime))
				{
					CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'DefendKaiFengOpenTime' is error in Row {0}!" , i + 3 );
					return false;
				}
				oTxtTabFile.GetUInt32(i, "ZhengBaMaxDamage", 0, out cfg.m_dwZhengBaMaxDamage);
				oTxtTabFile.Getbyte(i, "JumpZhengBaVipLevel", (byte)0, out cfg.m_btJumpZhengBaVipLevel);
				oTxtTabFile.GetUInt32(i, "DefendKaifengWeekDropID", 0, out cfg.m_dwDefendKaifengWeekDropID);
				oTxtTabFile.GetUInt16(i, "ArenaFightMap", (ushort)0, out cfg.m_wArenaFightMap);
				oTxtTabFile.GetUInt32(i, "AutoChargeOnLogin", 0, out cfg.m_dwAutoChargeOnLogin);
				oTxtTabFile.GetUInt32(i, "ForbidTalkTime", 0, out cfg.m_dwForbidTalkTime);
				oTxtTabFile.GetUInt32(i, "ForbidTalkCD", 0, out cfg.m_dwForbidTalkCD);
				oTxtTabFile.GetUInt32(i, "ForbidTalkMaxAccountCount", 0, out cfg.m_dwForbidTalkMaxAccountCount);
				oTxtTabFile.Getbyte(i, "SendMailToMemberMaxCount", (byte)0, out cfg.m_btSendMailToMemberMaxCount);
				oTxtTabFile.GetUInt16(i, "ZhengbaMap", (ushort)0, out cfg.m_wZhengbaMap);
				string stringFestivalTypes;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "FestivalTypes", string.Empty, out stringFestivalTypes);
				if (!OBBENOR.StringUtility.ToArray(stringFestivalTypes, '|', cfg.m_oFestivalTypes))
				{
					CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'FestivalTypes' is error in Row {0}!" , i + 3 );
					return false;
				}
				oTxtTabFile.GetUtf16String(i, "FestivalTitle", string.Empty, out cfg.m_strFestivalTitle);
				string stringFestivalDescriptions;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "FestivalDescriptions", string.Empty, out stringFestivalDescriptions);
				if (!OBBENOR.StringUtility.ToArray(stringFestivalDescriptions, '|', cfg.m_oFestivalDescriptions))
				{
					CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'FestivalDescriptions' is error in Row {0}!" , i + 3 );
					return false;
				}
				oTxtTabFile.GetUInt32(i, "GuildViceLeaderLimit", 0, out cfg.m_dwGuildViceLeaderLimit);
				oTxtTabFile.GetUInt32(i, "TaoHuaFightingBase", 0, out cfg.m_dwTaoHuaFightingBase);
				oTxtTabFile.GetUInt16(i, "HundredsTowersBaseMap", (ushort)0, out cfg.m_wHundredsTowersBaseMap);
				oTxtTabFile.GetUtf16String(i, "FormatLogRankingClock", string.Empty, out cfg.m_strFormatLogRankingClock);
				oTxtTabFile.Getbyte(i, "GuildBossAccountCount", (byte)0, out cfg.m_btGuildBossAccountCount);
				oTxtTabFile.GetUInt32(i, "InheritItemID", 0, out cfg.m_dwInheritItemID);
				string stringGuildBossOpenTime;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "GuildBossOpenTime", string.Empty, out stringGuildBossOpenTime);
				if (!OBBENOR.StringUtility.ToArray(stringGuildBossOpenTime, '|', cfg.m_oGuildBossOpenTime))
				{
					CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'GuildBossOpenTime' is error in Row {0}!" , i + 3 );
					return false;
				}
				oTxtTabFile.GetUInt32(i, "TaoHuaRefreshVip", 0, out cfg.m_dwTaoHuaRefreshVip);
				oTxtTabFile.GetUInt32(i, "HeroDecomposeItemID", 0, out cfg.m_dwHeroDecomposeItemID);
				oTxtTabFile.GetUInt32(i, "DefendKaiFengOpenLevel", 0, out cfg.m_dwDefendKaiFengOpenLevel);
				oTxtTabFile.GetUInt32(i, "GuildBossOpenLevel", 0, out cfg.m_dwGuildBossOpenLevel);
				oTxtTabFile.GetFloat(i, "7DayHongBaoRate", 0.0f, out cfg.m_f7DayHongBaoRate);
				oTxtTabFile.GetUInt32(i, "TianTiFailCount", 0, out cfg.m_dwTianTiFailCount);
				oTxtTabFile.GetUInt32(i, "TianTiMinusScoreForFail", 0, out cfg.m_dwTianTiMinusScoreForFail);
				oTxtTabFile.GetFloat(i, "QingYuanRestrictionInitCoef", 0.0f, out cfg.m_fQingYuanRestrictionInitCoef);
				oTxtTabFile.GetFloat(i, "QingYuanRestrictionIncreaseCoef", 0.0f, out cfg.m_fQingYuanRestrictionIncreaseCoef);
				oTxtTabFile.GetFloat(i, "GuildBossTopRankRefreshSec", 0.0f, out cfg.m_fGuildBossTopRankRefreshSec);
				oTxtTabFile.GetFloat(i, "GuildBossChangeHeroAfterDeadCountDownSec", 0.0f, out cfg.m_fGuildBossChangeHeroAfterDeadCountDownSec);
				oTxtTabFile.GetFloat(i, "MessageDelayShowSecAfterInteraction", 0.0f, out cfg.m_fMessageDelayShowSecAfterInteraction);
				oTxtTabFile.GetUInt16(i, "SendChatVoiceAccountLevel", (ushort)0, out cfg.m_wSendChatVoiceAccountLevel);
				string stringSystemMsgHeroID;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "SystemMsgHeroID", string.Empty, out stringSystemMsgHeroID);
				if (!OBBENOR.StringUtility.ToArray(stringSystemMsgHeroID, '|', cfg.m_oSystemMsgHeroID))
				{
					CLogProcessor.Instance().LOG_CRI("GlobalTable::Load, Column name 'SystemMsgHeroID' is error in Row {0}!" , i + 3 );
					return false;
				}
				oTxtTabFile.GetUInt32(i, "DefendKaiFengInviteCD", 0, out cfg.m_dwDefendKaiFengInviteCD);
				oTxtTabFile.GetInt32(i, "TianTiChangeHeroCD", 0, out cfg.m_nTianTiChangeHeroCD);
				oTxtTabFile.GetUInt32(i, "InviteFightLevel", 0, out cfg.m_dwInviteFightLevel);
				oTxtTabFile.GetUInt32(i, "InviteFightCD", 0, out cfg.m_dwInviteFightCD);
				oTxtTabFile.GetUInt32(i, "ExtraGuildContributionCount", 0, out cfg.m_dwExtraGuildContributionCount);
				oTxtTabFile.GetUInt16(i, "MinGuildBossMemberCount", (ushort)0, out cfg.m_wMinGuildBossMemberCount);


				// Lines are stored as i + 3, the same numbering used in log messages. GetLineByKey
				// and GetKeyByLine work with these values.
				m_oMapCfg[cfg.m_wID] = cfg;
				m_oMapKey2Line[cfg.m_wID] = (uint)( i + 3 );
				m_oMapLine2Key[ (uint)( i + 3 ) ] = cfg.m_wID;
			}
			else
			{
				// A continuation row skips all scalar columns and reuses the current record.
				key = key_current;
			}

			// Looked up for both new and continuation rows, so the sub-table columns of a record's
			// first row are collected too.
			cfg = _GetGlobalCfg(key);

			{
				bool blHasValue = false;

				ushort VecDianJinBaoJiCountKey = 0;
				string stringDianJinBaoJiCount;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "DianJinBaoJiCount", string.Empty, out stringDianJinBaoJiCount);
				// Each non-blank DianJinBaoJiCount cell adds one entry keyed by that count, with
				// DianJinBaoJiRate as the value. Example: rows (2, 50) and (3, 20) give {2:50,
				// 3:20}, and a repeated count overwrites the earlier entry.
				blHasValue = stringDianJinBaoJiCount != string.Empty;
				if (blHasValue)
				{
					oTxtTabFile.GetUInt16(i, "DianJinBaoJiCount", (ushort)0, out VecDianJinBaoJiCountKey);
					uint VecDianJinBaoJiRateValue = 0;
					oTxtTabFile.GetUInt32(i, "DianJinBaoJiRate", 0, out VecDianJinBaoJiRateValue);
					cfg.m_oDianJinBaoJiRate[VecDianJinBaoJiCountKey] = VecDianJinBaoJiRateValue;
				}

				uint VectianTiFailDecreaseScoreValueKey = 0;
				string stringTianTiFailDecreaseScoreValue;
				oTxtTabFile.GetUtf16StringWithoutEmpty(i, "TianTiFailDecreaseScoreValue", string.Empty, out stringTianTiFailDecreaseScoreValue);
				// Same pattern for the second sub-table: the uint key comes from
				// TianTiFailDecreaseScoreValue and the double value from
				// TianTiFailDecreaseScoreRate.
				blHasValue = stringTianTiFailDecreaseScoreValue != string.Empty;
				if (blHasValue)
				{
					oTxtTabFile.GetUInt32(i, "TianTiFailDecreaseScoreValue", 0, out VectianTiFailDecreaseScoreValueKey);
					double VectianTiFailDecreaseScoreValueValue = 0.0;
					oTxtTabFile.GetDouble(i, "TianTiFailDecreaseScoreRate", 0.0, out VectianTiFailDecreaseScoreValueValue);
					cfg.m_oTianTiFailDecreaseScoreRate[VectianTiFailDecreaseScoreValueKey] = VectianTiFailDecreaseScoreValueValue;
				}
			}

			// This is what the next row's ID is compared against to decide whether it continues
			// this record.
			key_current = cfg.m_wID;
		}

		m_bRealLoad = true;
		return true;
	}

    //读取所有的表
    public bool Load( CTableMgr oTableMgr , OBBENOR.IFileReader pFileReader , string strFileName , bool bRealLoad , bool bIsTabFile = true )
    {
        // Only stores the settings. When bRealLoad is false no file is touched, and the first
        // accessor call triggers the load.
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
	/// Converts a loaded text table into binary files next to m_strRealFileName, loading it first
	/// if needed.
	/// </summary>
	public bool CreateOctetsFile()
	{
		// Only text tables can be converted; binary tables return false.
		if ( !m_bIsTabFile )
		{
			return false;
		}

		if ( !m_bRealLoad )
		{
			if ( !RealLoad() )
			{
				return false;
			}
		}
		if ( FileCount == 1 )
		{
			COctetsStream oOctetsStream = new COctetsStream();
			// This order is the one _RealLoad reads back in the single-file branch.
			oOctetsStream.Marshal( m_oMapKey2Line );
			oOctetsStream.Marshal( m_oMapLine2Key );
			oOctetsStream.Marshal( m_oMapCfg );

			// FileMode.Create overwrites any existing file, e.g. "Global.txt" becomes
			// "Global.txt.bytes".
			System.IO.FileStream oFileStream = new System.IO.FileStream( m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write );
			oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
            oFileStream.Flush();
            oFileStream.Close();
		}
		else
		{
			GlobalTableAbstract oGlobalTableAbstract = new GlobalTableAbstract();

			// Records per file is the ceiling of count / FileCount. Example: 10 records with
			// FileCount 3 gives 10 / 3 + 1 = 4 per file, so the files hold 4, 4 and 2.
			uint dwCountPerFile = 0;
			if ( m_oMapCfg.Count % FileCount == 0)
			{
				dwCountPerFile = (uint)m_oMapCfg.Count / FileCount;
			}
			else
			{
				dwCountPerFile = (uint)m_oMapCfg.Count / FileCount + 1;
			}
			COctetsStream oOctetsStream = new COctetsStream();
			// Numbering starts at 1 because _ReadLoadByFileIndex rejects index 0.
			ushort wFileIndex = 1;
			uint dwCountCurrentFile = 0;

			System.IO.FileStream oFileStream = null;
			foreach (KeyValuePair< ushort , GlobalCfg > pair in m_oMapCfg)
			{
				TableAbstractData oTableAbstractData = new TableAbstractData();
				// Every key has a line here, because the text parser sets both maps for each
				// record it adds.
				oTableAbstractData.m_dwLine = m_oMapKey2Line[pair.Key];
				oTableAbstractData.m_dwIndex = wFileIndex;

				oOctetsStream.Marshal( pair.Key );
				oOctetsStream.Marshal( pair.Value );

				oGlobalTableAbstract.m_oMapKey2TableAbstractData[ pair.Key ] = oTableAbstractData;

				dwCountCurrentFile ++;
				// Rewritten on each record, so it ends as the number of records in that file.
				oGlobalTableAbstract.m_oMapFileIndex2Count[ wFileIndex ] = dwCountCurrentFile;
				// A full chunk is written as m_strRealFileName + index + ".bytes", e.g.
				// "Global.txt1.bytes", and the stream is reset for the next file.
				if ( dwCountCurrentFile == dwCountPerFile )
				{
					oFileStream = new System.IO.FileStream( m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write );
					oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
					oFileStream.Flush();
					oFileStream.Close();

					oOctetsStream.Clear();
					dwCountCurrentFile = 0;
					wFileIndex ++;
				}
			}
			// Writes the last, partly filled file. When the count divides evenly, the stream was
			// already cleared in the loop, so no empty extra file is written; for example, 8
			// records with FileCount 2 give two files.
			if ( oOctetsStream.Size() > 0 )
			{
				oFileStream = new System.IO.FileStream( m_strRealFileName + wFileIndex.ToString() + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write );
				oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
				oFileStream.Flush();
				oFileStream.Close();

				// Clearing here means the index serialization below starts from an empty stream.
				oOctetsStream.Clear();
			}

			// Index layout: a compact count followed by key/TableAbstractData pairs, then a
			// compact count followed by fileIndex/recordCount pairs. _RealLoadTableAbstract reads
			// it in exactly this order.
			oOctetsStream.PushBackCompactUint32( (uint)oGlobalTableAbstract.m_oMapKey2TableAbstractData.Count );
			foreach (KeyValuePair< ushort , TableAbstractData > pair in oGlobalTableAbstract.m_oMapKey2TableAbstractData)
			{
				oOctetsStream.Marshal( pair.Key );
				oOctetsStream.Marshal( pair.Value );
			}

			oOctetsStream.PushBackCompactUint32( (uint)oGlobalTableAbstract.m_oMapFileIndex2Count.Count );
			foreach (KeyValuePair< ushort , uint > pair in oGlobalTableAbstract.m_oMapFileIndex2Count)
			{
				oOctetsStream.Marshal( pair.Key );
				oOctetsStream.Marshal( pair.Value );
			}

			// The index file takes the plain ".bytes" name, the same name the single-file layout
			// uses for its data.
			oFileStream = new System.IO.FileStream( m_strRealFileName + ".bytes", System.IO.FileMode.Create, System.IO.FileAccess.Write );
			oFileStream.Write(oOctetsStream.Data(), 0, (int)oOctetsStream.Size());
			oFileStream.Flush();
			oFileStream.Close();
		}
		return true;
	}

	//---------以下是 与 类EXCEL表操作相关的--------------------------------------
	public GlobalCfg GetGlobalCfg( ushort key )
	{
		// A record already in memory is returned without loading. Otherwise the method loads
		// either the whole table or, in multi-file mode, just the data file that holds the key.
		GlobalCfg cfg = null;

		//比较常见的情况,该key数据已经读取
		if ( m_oMapCfg.TryGetValue( key , out cfg ) )
		{
			if ( cfg != null)
			{
				return cfg;
			}
		}

		//如果未加载,则本函数会立刻导致整个表完成读取
		if ( FileCount == 1 || m_bIsTabFile ) 
		{
			if ( !m_bRealLoad )
			{
				if ( !RealLoad() )
				{
					return null;
				}
			}
		}
		else //有多个表
		{
			// In multi-file mode only the index is needed to find the file holding the key. An
			// unknown key returns null without reading any data file.
			if ( !_LoadTableAbstract() )
			{
				return null;
			}
			TableAbstractData oTableAbstractData = null;
			if ( !m_oTableAbstract.m_oMapKey2TableAbstractData.TryGetValue( key , out oTableAbstractData ) )
			{
				return null;
			}
			// The return value is not checked; the final map lookup below decides what the caller
			// gets.
			_ReadLoadByFileIndex( m_strRealFileName , (ushort)oTableAbstractData.m_dwIndex );
		}

		cfg = null;
		// Returns null if the key is still absent after loading.
		m_oMapCfg.TryGetValue( key , out cfg );

		return cfg;
	}

	/// <summary>
	/// Plain map lookup with no loading. The text parser uses it for duplicate checks and
	/// continuation rows while the map is still being filled.
	/// </summary>
	private GlobalCfg _GetGlobalCfg( ushort key )
	{
		GlobalCfg cfg = null;
		if ( !m_oMapCfg.TryGetValue( key , out cfg ) )
		{
			return null;
		}
		return cfg;
	}

	/// <summary>
	/// Returns the internal map itself, so a caller that changes it changes the table.
	/// </summary>
	public SortedDictionary< ushort , GlobalCfg > GetAllGlobalCfg()
	{
		if ( !m_bRealLoad )
		{
			if ( !RealLoad() )
			{
				return null;
			}
		}
		return m_oMapCfg;
	}

	//根据主键key得到行数line
	public uint GetLineByKey( ushort key )
	{
		//如果未加载,则本函数会立刻导致整个表完成读取
		if ( FileCount == 1 || m_bIsTabFile )
		{
			if ( !m_bRealLoad )
			{
				if ( !RealLoad() )
				{
					return 0;
				}
			}
		}
		else if ( !_LoadTableAbstract() )
		{
			// In multi-file mode the index alone fills the line maps, so no data file is read.
			return 0;
		}

		// 0 means not found or load failure. Text-loaded lines start at 3, so they never clash
		// with it.
		uint line = 0;
		if ( !m_oMapKey2Line.TryGetValue( key , out line ) )
		{
			return 0;
		}

		return line;
	}

	/// <summary>
	/// In multi-file mode this counts index entries, so it reports the full table size even when no
	/// data file has been read yet.
	/// </summary>
	public uint GetCount()
	{
		if ( FileCount == 1 || m_bIsTabFile )  
		{
			if ( !m_bRealLoad )
			{
				if ( !RealLoad() )
				{
					return 0;
				}
			}
		}
		else if ( !_LoadTableAbstract() )
		{
			return 0;
		}
		return (uint)( m_oMapKey2Line.Count );
	}

	//内部调用方法,取文件的第几行的记录,0表示取第一行记录
    public bool GetKeyByLine(uint dwLine, out ushort key)
    {
        // On failure key is left as 0. dwLine is matched against stored line values, which for
        // text tables are the row index + 3.
        key = 0;
        //如果未加载,则本函数会立刻导致整个表完成读取
        if (FileCount == 1 || m_bIsTabFile)
        {
            if (!m_bRealLoad)
            {
                if (!RealLoad())
                {
                    return false;
                }
            }
        }
        else if (!_LoadTableAbstract())
        {
            return false;
        }
        
        if (!m_oMapLine2Key.TryGetValue(dwLine, out key))
        {
            return false;
        }

        return true;
    }

	/// <summary>
	/// Builds a new map keyed by line number, so the records come out in source order rather than
	/// key order.
	/// </summary>
	public SortedDictionary< uint , GlobalCfg > GetAllTableCfgSortByLine()
	{
		if ( !m_bRealLoad )
		{
			if ( !RealLoad() )
			{
				return null;
			}
		}

		SortedDictionary< uint , GlobalCfg > oMapCfg = new SortedDictionary<uint,GlobalCfg>();
		foreach ( KeyValuePair< uint , ushort > pair in m_oMapLine2Key )
		{
			// Keys whose record cannot be found are left out of the result.
			GlobalCfg cfg = GetGlobalCfg( pair.Value );
			if ( cfg != null )
			{
				oMapCfg.Add( pair.Key , cfg );
			}
		}
		return oMapCfg;
	}

	//文件是否已经被实际加载过
	public bool HasRealLoad
	{
		// In multi-file mode, data files read through GetGlobalCfg do not set this flag; only a
		// full load does.
		get
		{
			return m_bRealLoad;
		}
	}

	//文件名
	public string GetFileName()
	{
		return m_strFileName;
	}

	//实际文件名
	public string GetRealFileName()
	{
		// Null until a load succeeds.
		return m_strRealFileName;
	}

	//根据序号读取文件(仅在 GlobalTable.FileCount>1 时有效)
	private bool _ReadLoadByFileIndex( string strFilePath , ushort wFileIndex )
	{
		// Index 0 is never produced by CreateOctetsFile, so it is refused.
		if (wFileIndex == 0)
		{
			return false;
		}

		// Data files cannot be located without the index.
		if ( null == m_oTableAbstract)
		{
			return false;
		}

		bool blHasLoaded = false;
		if ( m_oTableAbstract.m_oMapFileIndex2Loaded.TryGetValue( wFileIndex , out blHasLoaded ) )
		{
			if ( blHasLoaded )
			{
				return true;
			}
		}

		uint dwCount = 0;
		// An index not listed in the index file leaves the count at 0. It is then marked loaded
		// without reading anything.
		m_oTableAbstract.m_oMapFileIndex2Count.TryGetValue( wFileIndex , out dwCount );
		if ( dwCount == 0 )
		{
			m_oTableAbstract.m_oMapFileIndex2Loaded[ wFileIndex ] = true;
			return true;
		}

		CLogProcessor.Instance().LOG_INF("GlobalTable::_ReadLoadByFileIndex(), Begin Load file '{0}{1}'" , strFilePath , wFileIndex );

		COctetsStream oOctetsStream = new COctetsStream();
		// The file number is inserted after ".txt". Example: "Global.txt.bytes" and index 2 give
		// "Global.txt2.bytes", the name CreateOctetsFile wrote; a path without ".txt." is used
		// unchanged.
		string strFileWholePath = strFilePath.Replace( ".txt." , ".txt" + wFileIndex.ToString() + "." );
		if ( !m_pFileReader.ReadOctetsFile( strFileWholePath , oOctetsStream ) )
		{
			CLogProcessor.Instance().LOG_INF("GlobalTable::_ReadLoadByFileIndex1, Load file '{0}{1}' fail" , strFilePath , wFileIndex );
			return false;
		}
		try
		{
			// Reads exactly the record count stored in the index. A key already in the map makes
			// Add throw, and the catch turns that into a false return.
			for (uint i = 0; i < dwCount; ++i)
			{
				ushort key = 0;
				GlobalCfg value = new GlobalCfg();
				oOctetsStream.UnMarshal( ref key );
				oOctetsStream.UnMarshal( value );
				m_oMapCfg.Add( key , value );
			}
		}
		catch ( System.Exception )
		{
			CLogProcessor.Instance().LOG_CRI("GlobalTable::_ReadLoadByFileIndex2, Load file '{0}{1}' fail, UnMarshal Error" , strFilePath , wFileIndex );
			return false;
		}

		// Marked loaded only after every record was added, so a failed file is retried on the next
		// request.
		m_oTableAbstract.m_oMapFileIndex2Loaded[ wFileIndex ] = true;
		return true;
	}

	//仅在 GlobalTable.FileCount>1 时有效
	private bool _RealLoadTableAbstract( string strFilePath )
	{
		// Parses the index file of the multi-file layout. Single-file and text tables always get
		// false here.
		if ( null != m_oTableAbstract )  
		{
			return true;
		}
		if ( FileCount == 1 )
		{
			return false;
		}
		if ( m_bIsTabFile )
		{
			return false;
		}

		if (strFilePath == string.Empty)//如果该表是可选的,则文件名可能为空
		{
			return false;
		}

		GlobalTableAbstract oGlobalTableAbstract = new GlobalTableAbstract();


		CLogProcessor.Instance().LOG_INF("GlobalTable::_LoadTableAbstract(), Begin Load file '{0}'" , strFilePath );

		COctetsStream oOctetsStream = new COctetsStream();
		if ( !m_pFileReader.ReadOctetsFile( strFilePath , oOctetsStream ) )
		{
			CLogProcessor.Instance().LOG_CRI("GlobalTable::_LoadTableAbstract1, Load file '{0}' fail" , strFilePath );
			return false;
		}
		try
		{
			// Section order matches what CreateOctetsFile writes: key entries first, then per-file
			// record counts.
			uint dwCount = 0;
			oOctetsStream.PopFrontCompactUint32( ref dwCount );
			for (uint i = 0; i < dwCount; ++i)
			{
				ushort key = 0;
				TableAbstractData value = new TableAbstractData();
				oOctetsStream.UnMarshal( ref key );
				oOctetsStream.UnMarshal( value );
				oGlobalTableAbstract.m_oMapKey2TableAbstractData.Add( key , value );
			}

			oOctetsStream.PopFrontCompactUint32( ref dwCount );
			for (uint i = 0; i < dwCount; ++i)
			{
				ushort key = 0;
				uint value = 0;
				oOctetsStream.UnMarshal( ref key );
				oOctetsStream.UnMarshal( ref value );
				oGlobalTableAbstract.m_oMapFileIndex2Count.Add( key , value );
				// Every listed file starts as not loaded.
				oGlobalTableAbstract.m_oMapFileIndex2Loaded.Add( key , false );
			}
		}
		catch ( System.Exception )
		{
			CLogProcessor.Instance().LOG_CRI("GlobalTable::_LoadTableAbstract2, Load file '{0}' fail, UnMarshal Error" , strFilePath );
			return false;
		}
		// The index is assigned only after the whole parse succeeds, so a failed parse leaves no
		// partial index behind.
		m_oTableAbstract = oGlobalTableAbstract;

		// Copies the line numbers into the shared maps, which is what lets GetLineByKey,
		// GetKeyByLine and GetCount answer without reading data files.
		foreach ( KeyValuePair< ushort , TableAbstractData > pair in m_oTableAbstract.m_oMapKey2TableAbstractData)
		{
			m_oMapKey2Line[ pair.Key ] = pair.Value.m_dwLine;
			m_oMapLine2Key[ pair.Value.m_dwLine ] = pair.Key;
		}
		return true;
	}

	public GlobalTableAbstract TableAbstract
	{
		get
		{
			// Null until the multi-file index has been loaded.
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
    /// Parsed content of the multi-file index, plus a per-file flag that records which data files
    /// have already been read into m_oMapCfg.
    /// </summary>
    public class GlobalTableAbstract
    {
        /// <summary>
        /// Reset to false at the start of each _RealLoad call, and set to true by
        /// _ReadLoadByFileIndex.
        /// </summary>
        public SortedDictionary<ushort, bool> m_oMapFileIndex2Loaded = new SortedDictionary<ushort, bool>();
        /// <summary>
        /// Number of records in each numbered data file; _ReadLoadByFileIndex reads exactly this
        /// many.
        /// </summary>
        public SortedDictionary<ushort, uint> m_oMapFileIndex2Count = new SortedDictionary<ushort, uint>();
        /// <summary>
        /// For each key, its source line and the number of the data file that holds it.
        /// </summary>
        public SortedDictionary<ushort, TableAbstractData> m_oMapKey2TableAbstractData = new SortedDictionary<ushort, TableAbstractData>();
    }
}
