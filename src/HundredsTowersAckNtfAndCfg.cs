/*
 * Defines the tower-mode server-to-client messages and the config and data records they carry.
 * Each type writes its fields to a COctetsStream in a fixed order and reads them back in that same
 * order. On the message types, Process casts the network callback to CCore and hands the payload
 * to the manager returned by core.GetHundredsTowers(), and most of them do so only for certain
 * result codes. Clone on every type writes the instance into a temporary stream and reads it into
 * a new instance from CreateData, so Clone is only correct while Marshal and UnMarshal stay
 * symmetric. Clear resets scalar fields to their constructor defaults and empties collections in
 * place rather than replacing them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Diagnostics;
using GameCore;
using OBBENOR;

/// <summary>
/// Reply carrying a result code, current layer and NPC, money and yuanbao amounts, item changes,
/// max win layer and total stars. Process does nothing for any result other than ECRC_SUCCESS.
/// </summary>
public class PtcG2CAck_SaoDangTower : CProtocol
{
	public const uint PROTOCOL_TYPE = 701;
	public ECliRetCode m_eResult;
	public uint m_dwCurrentLayer;
	public ushort m_wCurrentNpcID;
	public uint m_dwMoney;
	public uint m_dwYuanbao;
	public List<ItemChangeInfo> m_oItems;
	public uint m_dwMaxWinLayer;
	public uint m_dwCurrentTotalStars;
	public PtcG2CAck_SaoDangTower()
	:base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCurrentLayer = 0;
		m_wCurrentNpcID = 0;
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		// The list is created only here. Clear empties this same instance, so any outside code
		// holding a reference to m_oItems sees it emptied too.
		m_oItems = new List<ItemChangeInfo>();
		m_dwMaxWinLayer = 0;
		m_dwCurrentTotalStars = 0;
	}
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCurrentLayer = 0;
		m_wCurrentNpcID = 0;
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		m_oItems.Clear();
		m_dwMaxWinLayer = 0;
		m_dwCurrentTotalStars = 0;
	}
	public override CData CreateData()
	{
		return new PtcG2CAck_SaoDangTower();
	}
	public override CData Clone()
	{
		// The round trip produces an instance with its own lists, filled from the serialized form.
		// Any field that Marshal skips would come back at its constructor default.
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		// The cast lets the enum, list, string and nested-record fields use the concrete stream's
		// overloads, while plain numbers go through the interface. An IOctetsStream that is not a
		// COctetsStream throws InvalidCastException here.
		COctetsStream stream = (COctetsStream)os;
		// Wire order is result, layer, NPC ID, money, yuanbao, items, max win layer, total stars.
		// UnMarshal below must read exactly this sequence, or every later field is misread.
		stream.Marshal(m_eResult);
		os.Marshal(m_dwCurrentLayer);
		os.Marshal(m_wCurrentNpcID);
		os.Marshal(m_dwMoney);
		os.Marshal(m_dwYuanbao);
		stream.Marshal(m_oItems);
		os.Marshal(m_dwMaxWinLayer);
		os.Marshal(m_dwCurrentTotalStars);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eResult);
		os.UnMarshal(ref m_dwCurrentLayer);
		os.UnMarshal(ref m_wCurrentNpcID);
		os.UnMarshal(ref m_dwMoney);
		os.UnMarshal(ref m_dwYuanbao);
		// The list is passed without ref, so the existing m_oItems instance is filled rather than
		// replaced.
		stream.UnMarshal(m_oItems);
		os.UnMarshal(ref m_dwMaxWinLayer);
		os.UnMarshal(ref m_dwCurrentTotalStars);
		return os;
	}
	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;
		// Only a successful result is forwarded, and the handler receives the whole message object
		// rather than individual fields.
		if (m_eResult == ECliRetCode.ECRC_SUCCESS)
		{
			core.GetHundredsTowers().OnSaoDangTowerSuccess(this);
		}
	}
}

/// <summary>
/// Reply to reaching the top layer, carrying the top layer, a buff list, money, yuanbao, item
/// changes and added stars. Its field order differs from the other replies: buffs come right after
/// the layer.
/// </summary>
public class PtcG2CAck_ToTheTopTower : CProtocol
{
	public const uint PROTOCOL_TYPE = 583;
	public ECliRetCode m_eResult;
	public uint m_dwTopLayer;
	public List<TowersBuffValueInfo> m_oBuffList;
	public uint m_dwMoney;
	public uint m_dwYuanbao;
	public List<ItemChangeInfo> m_oItems;
	public ushort m_wAddedStars;
	public PtcG2CAck_ToTheTopTower()
	:base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwTopLayer = 0;
		m_oBuffList = new List<TowersBuffValueInfo>();
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		m_oItems = new List<ItemChangeInfo>();
		m_wAddedStars = 0;
	}
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwTopLayer = 0;
		m_oBuffList.Clear();
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		m_oItems.Clear();
		m_wAddedStars = 0;
	}
	public override CData CreateData()
	{
		return new PtcG2CAck_ToTheTopTower();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_eResult);
		os.Marshal(m_dwTopLayer);
		stream.Marshal(m_oBuffList);
		os.Marshal(m_dwMoney);
		os.Marshal(m_dwYuanbao);
		stream.Marshal(m_oItems);
		// m_wAddedStars is a ushort, so it must be read back at 154 as a ushort. Writing it with a
		// wider type would shift nothing after it here, because it is the last field, but it would
		// corrupt the value.
		os.Marshal(m_wAddedStars);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eResult);
		os.UnMarshal(ref m_dwTopLayer);
		stream.UnMarshal(m_oBuffList);
		os.UnMarshal(ref m_dwMoney);
		os.UnMarshal(ref m_dwYuanbao);
		stream.UnMarshal(m_oItems);
		os.UnMarshal(ref m_wAddedStars);
		return os;
	}
	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;
		// ECRC_TOWERS_REACH_TOP is accepted alongside success. The result code is then passed on
		// so the handler can tell the two cases apart.
		if (m_eResult == ECliRetCode.ECRC_SUCCESS || m_eResult == ECliRetCode.ECRC_TOWERS_REACH_TOP)
		{
			// Unlike the other replies, the fields are passed one by one. The two lists are passed
			// as this message's own List instances.
			core.GetHundredsTowers().ToTheTopLayerSuccess(m_dwTopLayer, m_oBuffList, m_dwMoney, m_dwYuanbao, m_oItems, m_wAddedStars, m_eResult);
		}
	}
}

/// <summary>
/// Reply to winning a single layer. It repeats the tower reply fields, adding a buff list, added
/// stars and the running total of stars.
/// </summary>
public class PtcG2CAck_WinOneTowerLayer : CProtocol
{
	public const uint PROTOCOL_TYPE = 697;
	public ECliRetCode m_eResult;
	public uint m_dwCurrentLayer;
	public ushort m_wCurrentNpcID;
	public List<TowersBuffValueInfo> m_oBuffList;
	public uint m_dwMoney;
	public uint m_dwYuanbao;
	public List<ItemChangeInfo> m_oItems;
	public ushort m_wAddedStars;
	public uint m_dwCurrentTotalStars;
	public PtcG2CAck_WinOneTowerLayer()
	:base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCurrentLayer = 0;
		m_wCurrentNpcID = 0;
		m_oBuffList = new List<TowersBuffValueInfo>();
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		m_oItems = new List<ItemChangeInfo>();
		m_wAddedStars = 0;
		m_dwCurrentTotalStars = 0;
	}
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCurrentLayer = 0;
		m_wCurrentNpcID = 0;
		m_oBuffList.Clear();
		m_dwMoney = 0;
		m_dwYuanbao = 0;
		m_oItems.Clear();
		m_wAddedStars = 0;
		m_dwCurrentTotalStars = 0;
	}
	public override CData CreateData()
	{
		return new PtcG2CAck_WinOneTowerLayer();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_eResult);
		os.Marshal(m_dwCurrentLayer);
		os.Marshal(m_wCurrentNpcID);
		// The buff list sits between the NPC ID and money. That position differs from
		// PtcG2CAck_ToTheTopTower, so the two layouts cannot share one reader.
		stream.Marshal(m_oBuffList);
		os.Marshal(m_dwMoney);
		os.Marshal(m_dwYuanbao);
		stream.Marshal(m_oItems);
		os.Marshal(m_wAddedStars);
		os.Marshal(m_dwCurrentTotalStars);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eResult);
		os.UnMarshal(ref m_dwCurrentLayer);
		os.UnMarshal(ref m_wCurrentNpcID);
		stream.UnMarshal(m_oBuffList);
		os.UnMarshal(ref m_dwMoney);
		os.UnMarshal(ref m_dwYuanbao);
		stream.UnMarshal(m_oItems);
		os.UnMarshal(ref m_wAddedStars);
		os.UnMarshal(ref m_dwCurrentTotalStars);
		return os;
	}
	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;
		// Both success and ECRC_TOWERS_REACH_TOP reach the handler, because winning the final
		// layer may come back with the reach-top code. Any other result is ignored.
		if (m_eResult == ECliRetCode.ECRC_SUCCESS || m_eResult == ECliRetCode.ECRC_TOWERS_REACH_TOP)
		{
			core.GetHundredsTowers().OnWinOnewTowerLayerSuccess(this);
		}
	}
}

/// <summary>
/// Notice with no result code, naming a layer and the drop info whose prize box should be shown.
/// </summary>
public class PtcG2CNtf_DisplayTowersLayerPrize : CProtocol
{
	public const uint PROTOCOL_TYPE = 695;
	public uint m_dwLayer;
	public BattleDropInfo m_oDropInfo;
	public PtcG2CNtf_DisplayTowersLayerPrize()
	:base(PROTOCOL_TYPE)
	{
		m_dwLayer = 0;
		m_oDropInfo = new BattleDropInfo();
	}
	public override void Clear()
	{
		m_dwLayer = 0;
		m_oDropInfo.Clear();
	}
	public override CData CreateData()
	{
		return new PtcG2CNtf_DisplayTowersLayerPrize();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.Marshal(m_dwLayer);
		stream.Marshal(m_oDropInfo);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.UnMarshal(ref m_dwLayer);
		stream.UnMarshal(m_oDropInfo);
		return os;
	}
	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;
		// The explicit cast yields null only when the callback itself is null. A non-null callback
		// of another type throws at the cast instead, so this check guards only the null case.
		if (core != null)
		{
			// Both properties are assigned before UpdateLayerBoxInfo runs, so that call happens
			// after the manager already holds this message's layer and drop info.
			core.GetHundredsTowers().NeedOpenBoxLayer = m_dwLayer;
			// The value assigned is this message's m_oDropInfo instance, the same object that
			// Clear on this message empties.
			core.GetHundredsTowers().LayerDropInfo = m_oDropInfo;

			core.GetHundredsTowers().UpdateLayerBoxInfo(m_dwLayer);	
		}
	}
}

/// <summary>
/// Notice with the remaining count, current layer and NPC, and the tower team. Process forwards it
/// with no result check.
/// </summary>
public class PtcG2CNtf_UpdateTowersInfo : CProtocol
{
	public const uint PROTOCOL_TYPE = 587;
	public uint m_dwLeftCount;
	public uint m_dwCurrentLayer;
	public ushort m_wCurrentNpcID;
	public HeroTeamInfo m_oTowersTeam;
	public PtcG2CNtf_UpdateTowersInfo()
	:base(PROTOCOL_TYPE)
	{
		m_dwLeftCount = 0;
		m_dwCurrentLayer = 0;
		m_wCurrentNpcID = 0;
		// HeroTeamInfo is created once and then filled in place by UnMarshal through the stream
		// overload.
		m_oTowersTeam = new HeroTeamInfo();
	}
	public override void Clear()
	{
		m_dwLeftCount = 0;
		m_dwCurrentLayer = 0;
		m_wCurrentNpcID = 0;
		m_oTowersTeam.Clear();
	}
	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateTowersInfo();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.Marshal(m_dwLeftCount);
		os.Marshal(m_dwCurrentLayer);
		os.Marshal(m_wCurrentNpcID);
		stream.Marshal(m_oTowersTeam);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.UnMarshal(ref m_dwLeftCount);
		os.UnMarshal(ref m_dwCurrentLayer);
		os.UnMarshal(ref m_wCurrentNpcID);
		stream.UnMarshal(m_oTowersTeam);
		return os;
	}
	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;
		core.GetHundredsTowers().UpdateTowersInfo(m_dwLeftCount, m_dwCurrentLayer, m_wCurrentNpcID, m_oTowersTeam);
	}
}

/// <summary>
/// Notice with an empty body. Marshal and UnMarshal write and read nothing, so Clone returns a
/// fresh default instance.
/// </summary>
public class PtcG2CNtf_UpdateTowersInfoDayPass : CProtocol
{
	public const uint PROTOCOL_TYPE = 593;
	public PtcG2CNtf_UpdateTowersInfoDayPass()
	:base(PROTOCOL_TYPE)
	{
	}
	public override void Clear()
	{
	}
	/// <summary>
	/// This is the only type here that overrides IsCanCache, and it returns true.
	/// </summary>
	public override bool IsCanCache() { return true; }
	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateTowersInfoDayPass();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		return os;
	}
	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;
		core.GetHundredsTowers().UpdateTowersInfoDayPass();
	}
}

/// <summary>
/// Notice sent after a tower scene ends. It carries the current and last layer, star counts for
/// buying buffs and for sorting, the NPC, buffs, detail info and total stars.
/// </summary>
public class PtcG2CNtf_UpdateTowersLayer : CProtocol
{
	public const uint PROTOCOL_TYPE = 588;
	public ECliRetCode m_eResult;
	public uint m_dwCurrentLayer;
	public uint m_dwStarsForBuyBuff;
	public uint m_dwStarsForSort;
	public ushort m_wNpcID;
	public List<TowersBuffValueInfo> m_oBuffList;
	public uint m_dwLastLayer;
	public HundredsTowersDetailInfo m_oHundredsTowersDetail;
	public uint m_dwCurrentTotalStars;
	public PtcG2CNtf_UpdateTowersLayer()
	:base(PROTOCOL_TYPE)
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCurrentLayer = 0;
		m_dwStarsForBuyBuff = 0;
		m_dwStarsForSort = 0;
		m_wNpcID = 0;
		m_oBuffList = new List<TowersBuffValueInfo>();
		m_dwLastLayer = 0;
		m_oHundredsTowersDetail = new HundredsTowersDetailInfo();
		m_dwCurrentTotalStars = 0;
	}
	public override void Clear()
	{
		m_eResult = ECliRetCode.ECRC_SUCCESS;
		m_dwCurrentLayer = 0;
		m_dwStarsForBuyBuff = 0;
		m_dwStarsForSort = 0;
		m_wNpcID = 0;
		m_oBuffList.Clear();
		m_dwLastLayer = 0;
		m_oHundredsTowersDetail.Clear();
		m_dwCurrentTotalStars = 0;
	}
	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateTowersLayer();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		// Wire order is result, current layer, buy-buff stars, sort stars, NPC ID, buffs, last
		// layer, detail, total stars. UnMarshal mirrors it field for field.
		stream.Marshal(m_eResult);
		os.Marshal(m_dwCurrentLayer);
		os.Marshal(m_dwStarsForBuyBuff);
		os.Marshal(m_dwStarsForSort);
		os.Marshal(m_wNpcID);
		stream.Marshal(m_oBuffList);
		os.Marshal(m_dwLastLayer);
		stream.Marshal(m_oHundredsTowersDetail);
		os.Marshal(m_dwCurrentTotalStars);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eResult);
		os.UnMarshal(ref m_dwCurrentLayer);
		os.UnMarshal(ref m_dwStarsForBuyBuff);
		os.UnMarshal(ref m_dwStarsForSort);
		os.UnMarshal(ref m_wNpcID);
		stream.UnMarshal(m_oBuffList);
		os.UnMarshal(ref m_dwLastLayer);
		stream.UnMarshal(m_oHundredsTowersDetail);
		os.UnMarshal(ref m_dwCurrentTotalStars);
		return os;
	}
	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
	{
		CCore core = (CCore)pNetworkCallBack;
		// On success or reach-top, the tower manager is updated first and the notice processor's
		// tower refresh runs second, so the refresh runs against state that has already been
		// updated.
		if (m_eResult == ECliRetCode.ECRC_SUCCESS || m_eResult == ECliRetCode.ECRC_TOWERS_REACH_TOP)
		{
			core.GetHundredsTowers().UpdateAfterFinishScene(this);
			core.NoticeProcessor.UpdateHundredsTowers();
		}
	}
}

/// <summary>
/// Config row for one attribute buff: its attribute type, display name, main-attribute flag, and
/// three integer values keyed by the three, six and nine star tiers.
/// </summary>
public class TowersBuffConf : CData
{
	public EAttribute m_eType;
	public string m_strName;
	public bool m_bIsMainAttr;
	public int m_nThreeStars;
	public int m_nSixStars;
	public int m_nNineStars;
	public TowersBuffConf()
	{
		// ATTR_LEVEL is the default for a fresh or cleared row. Clear restores exactly the
		// constructor's values.
		m_eType = EAttribute.ATTR_LEVEL;
		m_strName = string.Empty;
		m_bIsMainAttr = false;
		m_nThreeStars = 0;
		m_nSixStars = 0;
		m_nNineStars = 0;
	}
	public override void Clear()
	{
		m_eType = EAttribute.ATTR_LEVEL;
		m_strName = string.Empty;
		m_bIsMainAttr = false;
		m_nThreeStars = 0;
		m_nSixStars = 0;
		m_nNineStars = 0;
	}
	public override CData CreateData()
	{
		return new TowersBuffConf();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		// Wire order is type, name, main flag, then the three, six and nine star values.
		stream.Marshal(m_eType);
		stream.Marshal(m_strName);
		os.Marshal(m_bIsMainAttr);
		os.Marshal(m_nThreeStars);
		os.Marshal(m_nSixStars);
		os.Marshal(m_nNineStars);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_eType);
		os.UnMarshal(ref m_strName);
		os.UnMarshal(ref m_bIsMainAttr);
		os.UnMarshal(ref m_nThreeStars);
		os.UnMarshal(ref m_nSixStars);
		os.UnMarshal(ref m_nNineStars);
		return os;
	}
}

/// <summary>
/// Element type of the buff lists in the tower replies and in the layer update: one attribute, its
/// signed value and the main-attribute flag.
/// </summary>
public class TowersBuffValueInfo : CData
{
	public EAttribute m_etype;
	public int m_nvalue;
	public bool m_bIsMainAttr;
	public TowersBuffValueInfo()
	{
		m_etype = EAttribute.ATTR_LEVEL;
		m_nvalue = 0;
		m_bIsMainAttr = false;
	}
	public override void Clear()
	{
		m_etype = EAttribute.ATTR_LEVEL;
		m_nvalue = 0;
		m_bIsMainAttr = false;
	}
	public override CData CreateData()
	{
		return new TowersBuffValueInfo();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		// The field order is type, value, flag. Reordering here without matching UnMarshal would
		// misread every buff in the lists that contain this type.
		stream.Marshal(m_etype);
		os.Marshal(m_nvalue);
		os.Marshal(m_bIsMainAttr);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.UnMarshal(ref m_etype);
		os.UnMarshal(ref m_nvalue);
		os.UnMarshal(ref m_bIsMainAttr);
		return os;
	}
}

/// <summary>
/// Config row pairing a tower layer number with a drop ID.
/// </summary>
public class TowersLayerPrizeCfg : CData
{
	public uint m_dwTowersLayer;
	public ushort m_wDropID;
	public TowersLayerPrizeCfg()
	{
		m_dwTowersLayer = 0;
		m_wDropID = 0;
	}
	public override void Clear()
	{
		m_dwTowersLayer = 0;
		m_wDropID = 0;
	}
	public override CData CreateData()
	{
		return new TowersLayerPrizeCfg();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		// The layer is written as a uint and the drop ID as a ushort, and they are read back with
		// the same widths in the same order.
		os.Marshal(m_dwTowersLayer);
		os.Marshal(m_wDropID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.UnMarshal(ref m_dwTowersLayer);
		os.UnMarshal(ref m_wDropID);
		return os;
	}
}

/// <summary>
/// Config row pairing a box level and a star count with a drop ID.
/// </summary>
public class TowersStarsPrizeCfg : CData
{
	public ushort m_wBoxLevel;
	public uint m_dwStarsCount;
	public ushort m_wDropID;
	public TowersStarsPrizeCfg()
	{
		m_wBoxLevel = 0;
		m_dwStarsCount = 0;
		m_wDropID = 0;
	}
	public override void Clear()
	{
		m_wBoxLevel = 0;
		m_dwStarsCount = 0;
		m_wDropID = 0;
	}
	public override CData CreateData()
	{
		return new TowersStarsPrizeCfg();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		// Wire order is box level as a ushort, star count as a uint, then drop ID as a ushort.
		os.Marshal(m_wBoxLevel);
		os.Marshal(m_dwStarsCount);
		os.Marshal(m_wDropID);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.UnMarshal(ref m_wBoxLevel);
		os.UnMarshal(ref m_dwStarsCount);
		os.UnMarshal(ref m_wDropID);
		return os;
	}
}

/// <summary>
/// Config row linking a hero item ID to a hero ID, a fragment item ID with its count, and a
/// description string.
/// </summary>
public class HeroItemTableCfg : CData
{
	public uint m_dwHeroItemID;
	public uint m_dwHeroID;
	public uint m_dwFragmentItemID;
	public ushort m_wFragmentItemNum;
	public string m_strDescription;
	public HeroItemTableCfg()
	{
		m_dwHeroItemID = 0;
		m_dwHeroID = 0;
		m_dwFragmentItemID = 0;
		m_wFragmentItemNum = 0;
		m_strDescription = string.Empty;
	}
	public override void Clear()
	{
		m_dwHeroItemID = 0;
		m_dwHeroID = 0;
		m_dwFragmentItemID = 0;
		m_wFragmentItemNum = 0;
		m_strDescription = string.Empty;
	}
	public override CData CreateData()
	{
		return new HeroItemTableCfg();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.Marshal(m_dwHeroItemID);
		os.Marshal(m_dwHeroID);
		os.Marshal(m_dwFragmentItemID);
		os.Marshal(m_wFragmentItemNum);
		// The description is the last field, so all four numbers must be read before it.
		stream.Marshal(m_strDescription);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		os.UnMarshal(ref m_dwHeroItemID);
		os.UnMarshal(ref m_dwHeroID);
		os.UnMarshal(ref m_dwFragmentItemID);
		os.UnMarshal(ref m_wFragmentItemNum);
		os.UnMarshal(ref m_strDescription);
		return os;
	}
}

/// <summary>
/// Stored bag data, holding one ItemTypeDBData per EItemType.
/// </summary>
public class ItemBagDBData : CData
{
	/// <summary>
	/// SortedDictionary allows at most one entry per key, and it enumerates entries in ascending
	/// EItemType order. Adding a duplicate key with Add throws.
	/// </summary>
	public SortedDictionary<EItemType,ItemTypeDBData> m_oItemTypes;
	public ItemBagDBData()
	{
		m_oItemTypes = new SortedDictionary<EItemType,ItemTypeDBData>();
	}
	public override void Clear()
	{
		m_oItemTypes.Clear();
	}
	public override CData CreateData()
	{
		return new ItemBagDBData();
	}
	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData data = CreateData();
		tmpStream.Marshal(this);
		tmpStream.UnMarshal(data);
		return data;
	}
	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		stream.Marshal(m_oItemTypes);
		return os;
	}
	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream stream = (COctetsStream)os;
		// The dictionary is passed without ref, so the existing instance created in the
		// constructor is filled rather than replaced.
		stream.UnMarshal(m_oItemTypes);
		return os;
	}
}
