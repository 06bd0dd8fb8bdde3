using core.message;

namespace core.scene
{
	/// <summary>
	/// The next wave (group) of the room is coming; Index is its number as the battle screen shows
	/// it.
	/// </summary>
	public class NextGroupMessage : Message
	{
		public NextGroupMessage(int nIndex) : base(MessageType.NextGroup)
		{
			Index = nIndex;
		}

		public int Index { get; private set; }
	}

	/// <summary>
	/// The hero type the scene favours changed; EHERO_TYPE_INVALIDE clears it.
	/// </summary>
	public class PriorHeroTypeMessage : Message
	{
		public EHeroType heroType;

		public PriorHeroTypeMessage(EHeroType eHeroType) : base(MessageType.PriorHero)
		{
			heroType = eHeroType;
		}
	}

	/// <summary>
	/// A wave of NPCs was created in a region.
	/// </summary>
	public class NewNpcWaveMessage : Message
	{
		public NewNpcWaveMessage(int nRegionIndex, int nGroupIndex) : base(MessageType.NewNpcWave)
		{
			RegionIndex = nRegionIndex;
			GroupIndex = nGroupIndex;
		}

		public int RegionIndex { get; private set; }

		public int GroupIndex { get; private set; }
	}
}
