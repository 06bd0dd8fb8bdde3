using System.Collections.Generic;

namespace GameCore
{
	/// <summary>
	/// Snapshot of one daily challenge level built for display; the lists are shared references to
	/// config data, not copies.
	/// </summary>
	public class EnChouMapInfo
	{
		public ushort mapID;
		public string MapName;
		public string MapDesc;
		public string MissionName;
		public EEnChouType enChouType;
		public int playedTimes;
		public int maxCanPlay;
		public int level;
		public uint TiLiCost;
		public List<uint> MaybeDropItemIDList;
		public List<RoomEnemyRoleInfo> EnemeyRoleIDList;
		public List<uint> HighBuffHero;
		public List<uint> LowBuffHero;
		public uint BossID;
	}

	/// <summary>
	/// The same display snapshot for a WuShuang level (WuShuangProcessor.GetWuShuangMissionInfo);
	/// it fills the shared fields and names its mode in wuShuangType instead of enChouType.
	/// </summary>
	public class WuShuangMapInfo : EnChouMapInfo
	{
		public EWuShuangType wuShuangType;
	}
}
