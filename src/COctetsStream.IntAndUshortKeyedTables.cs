using System;
using System.Collections.Generic;
using OBBENOR;

public partial class COctetsStream : IOctetsStream
{
	#region SortedDictionary<EUnitType, uint> ot
	public COctetsStream Marshal(SortedDictionary<EUnitType, uint> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			Marshal((EUnitType)it.Key);
			base.Marshal((uint)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<EUnitType, uint> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=EUnitType.EUT_INVALID;
			var v=(uint)0;
			UnMarshal(ref k);
			base.UnMarshal(ref v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<int, int> ot
	public COctetsStream Marshal(SortedDictionary<int, int> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((int)it.Key);
			base.Marshal((int)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<int, int> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(int)0;
			var v=(int)0;
			base.UnMarshal(ref k);
			base.UnMarshal(ref v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<int, TaoHua> ot
	public COctetsStream Marshal(SortedDictionary<int, TaoHua> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((int)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<int, TaoHua> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(int)0;
			var v=new TaoHua();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<int, TaoHuaDrop> ot
	public COctetsStream Marshal(SortedDictionary<int, TaoHuaDrop> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((int)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<int, TaoHuaDrop> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(int)0;
			var v=new TaoHuaDrop();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<int, TaoHuaFightingGrade> ot
	public COctetsStream Marshal(SortedDictionary<int, TaoHuaFightingGrade> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((int)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<int, TaoHuaFightingGrade> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(int)0;
			var v=new TaoHuaFightingGrade();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<int, uint> ot
	public COctetsStream Marshal(SortedDictionary<int, uint> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((int)it.Key);
			base.Marshal((uint)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<int, uint> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(int)0;
			var v=(uint)0;
			base.UnMarshal(ref k);
			base.UnMarshal(ref v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, ActivityConf> ot
	public COctetsStream Marshal(SortedDictionary<ushort, ActivityConf> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, ActivityConf> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new ActivityConf();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, BattleDropInfo> ot
	public COctetsStream Marshal(SortedDictionary<ushort, BattleDropInfo> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, BattleDropInfo> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new BattleDropInfo();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, CampaignChapter> ot
	public COctetsStream Marshal(SortedDictionary<ushort, CampaignChapter> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, CampaignChapter> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new CampaignChapter();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, CampaignMissionStatus> ot
	public COctetsStream Marshal(SortedDictionary<ushort, CampaignMissionStatus> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, CampaignMissionStatus> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new CampaignMissionStatus();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, ClientBossInfo> ot
	public COctetsStream Marshal(SortedDictionary<ushort, ClientBossInfo> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, ClientBossInfo> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new ClientBossInfo();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, DailyTaskActivityConf> ot
	public COctetsStream Marshal(SortedDictionary<ushort, DailyTaskActivityConf> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, DailyTaskActivityConf> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new DailyTaskActivityConf();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, DayReceiveConf> ot
	public COctetsStream Marshal(SortedDictionary<ushort, DayReceiveConf> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, DayReceiveConf> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new DayReceiveConf();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, DoubleDropConf> ot
	public COctetsStream Marshal(SortedDictionary<ushort, DoubleDropConf> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, DoubleDropConf> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new DoubleDropConf();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, DropConf> ot
	public COctetsStream Marshal(SortedDictionary<ushort, DropConf> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, DropConf> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new DropConf();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, EquipGrowCfg> ot
	public COctetsStream Marshal(SortedDictionary<ushort, EquipGrowCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, EquipGrowCfg> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new EquipGrowCfg();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, EquipLevelCfg> ot
	public COctetsStream Marshal(SortedDictionary<ushort, EquipLevelCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, EquipLevelCfg> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new EquipLevelCfg();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, FactionConf> ot
	public COctetsStream Marshal(SortedDictionary<ushort, FactionConf> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, FactionConf> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new FactionConf();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, FestivalDropCfg> ot
	public COctetsStream Marshal(SortedDictionary<ushort, FestivalDropCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, FestivalDropCfg> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new FestivalDropCfg();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, FestivalPackageCfg> ot
	public COctetsStream Marshal(SortedDictionary<ushort, FestivalPackageCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, FestivalPackageCfg> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new FestivalPackageCfg();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, FundPrizeCfg> ot
	public COctetsStream Marshal(SortedDictionary<ushort, FundPrizeCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, FundPrizeCfg> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new FundPrizeCfg();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, GlobalCfg> ot
	public COctetsStream Marshal(SortedDictionary<ushort, GlobalCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, GlobalCfg> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new GlobalCfg();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, GuildBossHeroReviveCfg> ot
	public COctetsStream Marshal(SortedDictionary<ushort, GuildBossHeroReviveCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, GuildBossHeroReviveCfg> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new GuildBossHeroReviveCfg();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, GuildLevelConfig> ot
	public COctetsStream Marshal(SortedDictionary<ushort, GuildLevelConfig> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, GuildLevelConfig> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new GuildLevelConfig();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, HeroChainConf> ot
	public COctetsStream Marshal(SortedDictionary<ushort, HeroChainConf> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, HeroChainConf> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new HeroChainConf();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, HeroEvolutionCfg> ot
	public COctetsStream Marshal(SortedDictionary<ushort, HeroEvolutionCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, HeroEvolutionCfg> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new HeroEvolutionCfg();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, HeroGrowCfg> ot
	public COctetsStream Marshal(SortedDictionary<ushort, HeroGrowCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, HeroGrowCfg> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new HeroGrowCfg();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, InheritLevelConf> ot
	public COctetsStream Marshal(SortedDictionary<ushort, InheritLevelConf> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, InheritLevelConf> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new InheritLevelConf();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, InheritQualityConf> ot
	public COctetsStream Marshal(SortedDictionary<ushort, InheritQualityConf> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, InheritQualityConf> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new InheritQualityConf();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, KaiFengReward> ot
	public COctetsStream Marshal(SortedDictionary<ushort, KaiFengReward> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, KaiFengReward> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new KaiFengReward();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, KungfuGrowExtraData> ot
	public COctetsStream Marshal(SortedDictionary<ushort, KungfuGrowExtraData> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, KungfuGrowExtraData> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new KungfuGrowExtraData();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, LevelGoodsCfg> ot
	public COctetsStream Marshal(SortedDictionary<ushort, LevelGoodsCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, LevelGoodsCfg> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new LevelGoodsCfg();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, LevelRewardsCfg> ot
	public COctetsStream Marshal(SortedDictionary<ushort, LevelRewardsCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, LevelRewardsCfg> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new LevelRewardsCfg();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, List<StarBaoBoxInfo>> ot
	public COctetsStream Marshal(SortedDictionary<ushort, List<StarBaoBoxInfo>> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((List<StarBaoBoxInfo>)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, List<StarBaoBoxInfo>> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new List<StarBaoBoxInfo>();
			base.UnMarshal(ref k);
			UnMarshal(v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, MapCfg> ot
	public COctetsStream Marshal(SortedDictionary<ushort, MapCfg> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, MapCfg> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new MapCfg();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, NewbieCard> ot
	public COctetsStream Marshal(SortedDictionary<ushort, NewbieCard> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	public COctetsStream UnMarshal(SortedDictionary<ushort, NewbieCard> ot)
	{
		ot.Clear();
		uint len = 0;
		PopFrontCompactUint32(ref len);
		for (uint i = 0; i < len; ++i) 
		{
			var k=(ushort)0;
			var v=new NewbieCard();
			base.UnMarshal(ref k);
			UnMarshal((CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	#endregion

	#region SortedDictionary<ushort, NoticeTagConf> ot
	public COctetsStream Marshal(SortedDictionary<ushort, NoticeTagConf> ot)
	{
		PushBackCompactUint32((uint)ot.Count);
		foreach(var it in ot)
		{
			base.Marshal((ushort)it.Key);
			Marshal((CData)it.Value);
		}
		return this;
	}
	#endregion
}
