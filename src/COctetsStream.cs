/*
 * Serializes and deserializes lists of game data to and from a byte stream. Each list is written
 * as a compact unsigned 32-bit count followed by its elements in list order. Every
 * Marshal(List<T>) writes the count with PushBackCompactUint32 and then passes each element to the
 * single-element overload for its type. Every UnMarshal(List<T>) clears the target list, reads the
 * count with PopFrontCompactUint32 and decodes that many new elements in turn. Reads consume the
 * stream from the front, so lists must be unmarshaled in the same order they were marshaled. Each
 * method returns the same stream so that calls can be chained.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using OBBENOR;

public partial class COctetsStream : IOctetsStream
{
	/// <summary>
	/// Builds an empty stream with no extra state of its own; all buffer handling comes from the
	/// IOctetsStream base.
	/// </summary>
	public COctetsStream()
	{
	}

	/// <summary>
	/// Factory override: code that holds only an IOctetsStream can get a fresh, empty COctetsStream
	/// with all of these list overloads. It gets a new instance rather than a copy of this stream's
	/// contents.
	/// </summary>
	public override IOctetsStream Create()
	{
		return new COctetsStream();
	}

	/// <summary>
	/// Writes the element count first so the reader knows how many AccountBriefInfo records follow.
	/// An empty list writes only the count 0. A null list throws on ot.Count before anything is
	/// written.
	/// </summary>
	public COctetsStream Marshal(List<AccountBriefInfo> ot)
	{
		// Count is a non-negative int, so the uint cast never changes its value. For example, 3
		// entries write 3 and then three records.
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (AccountBriefInfo accountBriefInfo in ot)
		{
			this.Marshal(accountBriefInfo);
		}
		return this;
	}

	/// <summary>
	/// Replaces the list's contents with what was read: existing entries are discarded first, so
	/// the same list can be reused across messages.
	/// </summary>
	public COctetsStream UnMarshal(List<AccountBriefInfo> ot)
	{
		ot.Clear();
		// Starts at zero and is filled by the read. A stored count of 0 skips the loop and leaves
		// the list empty.
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			// A new instance is built on each pass. Reusing one object would add the same
			// reference size times, and every entry would hold the last record read.
			AccountBriefInfo item = new AccountBriefInfo();
			this.UnMarshal(item);
			// The item is added only after it is fully decoded. If a read throws partway through,
			// the list keeps only the entries completed before it.
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Same layout as every other list here: count, then each ArenaBattleInfo in index order.
	/// </summary>
	public COctetsStream Marshal(List<ArenaBattleInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (ArenaBattleInfo arenaBattleInfo in ot)
		{
			this.Marshal(arenaBattleInfo);
		}
		return this;
	}

	/// <summary>
	/// Mirror of the Marshal above. It must be called at the same position in the read sequence at
	/// which that list was written.
	/// </summary>
	public COctetsStream UnMarshal(List<ArenaBattleInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			ArenaBattleInfo item = new ArenaBattleInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Writes an AttackBoss list as a count prefix followed by each element's own encoding.
	/// </summary>
	public COctetsStream Marshal(List<AttackBoss> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (AttackBoss attackBoss in ot)
		{
			this.Marshal(attackBoss);
		}
		return this;
	}

	/// <summary>
	/// Clears the list, reads the count, then decodes that many AttackBoss entries and appends them
	/// in stream order.
	/// </summary>
	public COctetsStream UnMarshal(List<AttackBoss> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			AttackBoss item = new AttackBoss();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Element order is kept on the wire, so a drop list reads back in the same order it was
	/// written.
	/// </summary>
	public COctetsStream Marshal(List<BattleDropInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (BattleDropInfo battleDropInfo in ot)
		{
			this.Marshal(battleDropInfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a BattleDropInfo list. Any entries the caller left in it are removed by the Clear
	/// call.
	/// </summary>
	public COctetsStream UnMarshal(List<BattleDropInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			BattleDropInfo item = new BattleDropInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed BossSummaryInfo list. Each element is written by the single-element overload
	/// for that type.
	/// </summary>
	public COctetsStream Marshal(List<BossSummaryInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (BossSummaryInfo bossSummaryInfo in ot)
		{
			this.Marshal(bossSummaryInfo);
		}
		return this;
	}

	/// <summary>
	/// Decodes into a new BossSummaryInfo for each counted entry, so every list slot gets its own
	/// object.
	/// </summary>
	public COctetsStream UnMarshal(List<BossSummaryInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			BossSummaryInfo item = new BossSummaryInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed ChargeLog list in list order.
	/// </summary>
	public COctetsStream Marshal(List<ChargeLog> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (ChargeLog chargeLog in ot)
		{
			this.Marshal(chargeLog);
		}
		return this;
	}

	/// <summary>
	/// The loop counter is a uint to match the uint count read from the stream, so any stored count
	/// compares without a signed conversion.
	/// </summary>
	public COctetsStream UnMarshal(List<ChargeLog> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			ChargeLog item = new ChargeLog();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Writes ChatMessageDBNode entries after their count.
	/// </summary>
	public COctetsStream Marshal(List<ChatMessageDBNode> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (ChatMessageDBNode chatMessageDBNode in ot)
		{
			this.Marshal(chatMessageDBNode);
		}
		return this;
	}

	/// <summary>
	/// Reads back a ChatMessageDBNode list written by the matching Marshal.
	/// </summary>
	public COctetsStream UnMarshal(List<ChatMessageDBNode> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			ChatMessageDBNode item = new ChatMessageDBNode();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Writes ChatMessageData entries after their count.
	/// </summary>
	public COctetsStream Marshal(List<ChatMessageData> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (ChatMessageData chatMessageData in ot)
		{
			this.Marshal(chatMessageData);
		}
		return this;
	}

	/// <summary>
	/// Reads back a ChatMessageData list. The result's order matches the order written.
	/// </summary>
	public COctetsStream UnMarshal(List<ChatMessageData> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			ChatMessageData item = new ChatMessageData();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed ClientFriendNode list.
	/// </summary>
	public COctetsStream Marshal(List<ClientFriendNode> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (ClientFriendNode clientFriendNode in ot)
		{
			this.Marshal(clientFriendNode);
		}
		return this;
	}

	/// <summary>
	/// Clears, then appends each decoded ClientFriendNode in stream order.
	/// </summary>
	public COctetsStream UnMarshal(List<ClientFriendNode> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			ClientFriendNode item = new ClientFriendNode();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed CollectionClientMember list.
	/// </summary>
	public COctetsStream Marshal(List<CollectionClientMember> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (CollectionClientMember collectionClientMember in ot)
		{
			this.Marshal(collectionClientMember);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a CollectionClientMember list from its count and element encodings.
	/// </summary>
	public COctetsStream UnMarshal(List<CollectionClientMember> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			CollectionClientMember item = new CollectionClientMember();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed CollectionInfo list.
	/// </summary>
	public COctetsStream Marshal(List<CollectionInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (CollectionInfo collectionInfo in ot)
		{
			this.Marshal(collectionInfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a CollectionInfo list. With a count of 0, the result is an empty list.
	/// </summary>
	public COctetsStream UnMarshal(List<CollectionInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			CollectionInfo item = new CollectionInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed CollectionInviteInfo list.
	/// </summary>
	public COctetsStream Marshal(List<CollectionInviteInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (CollectionInviteInfo collectionInviteInfo in ot)
		{
			this.Marshal(collectionInviteInfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a CollectionInviteInfo list, one new object per counted entry.
	/// </summary>
	public COctetsStream UnMarshal(List<CollectionInviteInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			CollectionInviteInfo item = new CollectionInviteInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed ConstructMsg list.
	/// </summary>
	public COctetsStream Marshal(List<ConstructMsg> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (ConstructMsg constructMsg in ot)
		{
			this.Marshal(constructMsg);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a ConstructMsg list in stream order.
	/// </summary>
	public COctetsStream UnMarshal(List<ConstructMsg> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			ConstructMsg item = new ConstructMsg();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed DianJinInfo list.
	/// </summary>
	public COctetsStream Marshal(List<DianJinInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (DianJinInfo dianJinInfo in ot)
		{
			this.Marshal(dianJinInfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a DianJinInfo list, discarding any previous contents.
	/// </summary>
	public COctetsStream UnMarshal(List<DianJinInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			DianJinInfo item = new DianJinInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed DropItemConf list.
	/// </summary>
	public COctetsStream Marshal(List<DropItemConf> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (DropItemConf dropItemConf in ot)
		{
			this.Marshal(dropItemConf);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a DropItemConf list from the front of the stream.
	/// </summary>
	public COctetsStream UnMarshal(List<DropItemConf> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			DropItemConf item = new DropItemConf();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Enum list: each value goes through the Marshal overload for EAttribute after the count.
	/// </summary>
	public COctetsStream Marshal(List<EAttribute> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (EAttribute ot2 in ot)
		{
			this.Marshal(ot2);
		}
		return this;
	}

	/// <summary>
	/// Enum values are read into a local through a ref parameter instead of into a new object,
	/// because an enum is a value type.
	/// </summary>
	public COctetsStream UnMarshal(List<EAttribute> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			// The starting value only gives the ref argument the definite assignment C# requires;
			// the read that follows supplies the decoded value.
			EAttribute item = EAttribute.ATTR_LEVEL;
			this.UnMarshal(ref item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// EEnChouType list: count, then each enum value through its own overload.
	/// </summary>
	public COctetsStream Marshal(List<EEnChouType> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (EEnChouType ot2 in ot)
		{
			this.Marshal(ot2);
		}
		return this;
	}

	/// <summary>
	/// Reads EEnChouType values by ref into a local and appends each one.
	/// </summary>
	public COctetsStream UnMarshal(List<EEnChouType> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			// Placeholder initial value needed because the variable is passed by ref.
			EEnChouType item = EEnChouType.EECT_YYL;
			this.UnMarshal(ref item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// EMapType list: count, then each enum value.
	/// </summary>
	public COctetsStream Marshal(List<EMapType> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (EMapType ot2 in ot)
		{
			this.Marshal(ot2);
		}
		return this;
	}

	/// <summary>
	/// Reads EMapType values the same way as the other enum lists.
	/// </summary>
	public COctetsStream UnMarshal(List<EMapType> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			// Initialised only to satisfy ref passing.
			EMapType item = EMapType.EMT_HOME;
			this.UnMarshal(ref item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// EOpenFeature list: count, then each enum value.
	/// </summary>
	public COctetsStream Marshal(List<EOpenFeature> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (EOpenFeature ot2 in ot)
		{
			this.Marshal(ot2);
		}
		return this;
	}

	/// <summary>
	/// Reads EOpenFeature values by ref and appends them in stream order.
	/// </summary>
	public COctetsStream UnMarshal(List<EOpenFeature> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			// Initialised only to satisfy ref passing.
			EOpenFeature item = EOpenFeature.FEATURE_MERIDIAN;
			this.UnMarshal(ref item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed GMInfo list.
	/// </summary>
	public COctetsStream Marshal(List<GMInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (GMInfo gminfo in ot)
		{
			this.Marshal(gminfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a GMInfo list, one new object per entry.
	/// </summary>
	public COctetsStream UnMarshal(List<GMInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			GMInfo item = new GMInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed GroupBriefInfo list.
	/// </summary>
	public COctetsStream Marshal(List<GroupBriefInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (GroupBriefInfo groupBriefInfo in ot)
		{
			this.Marshal(groupBriefInfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a GroupBriefInfo list in stream order.
	/// </summary>
	public COctetsStream UnMarshal(List<GroupBriefInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			GroupBriefInfo item = new GroupBriefInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed GroupMemberDetail list.
	/// </summary>
	public COctetsStream Marshal(List<GroupMemberDetail> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (GroupMemberDetail groupMemberDetail in ot)
		{
			this.Marshal(groupMemberDetail);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a GroupMemberDetail list after clearing it.
	/// </summary>
	public COctetsStream UnMarshal(List<GroupMemberDetail> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			GroupMemberDetail item = new GroupMemberDetail();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed GuildApplierData list.
	/// </summary>
	public COctetsStream Marshal(List<GuildApplierData> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (GuildApplierData guildApplierData in ot)
		{
			this.Marshal(guildApplierData);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a GuildApplierData list.
	/// </summary>
	public COctetsStream UnMarshal(List<GuildApplierData> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			GuildApplierData item = new GuildApplierData();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed GuildBossRankItem list. The stored order is kept, so a ranking order survives
	/// the round trip.
	/// </summary>
	public COctetsStream Marshal(List<GuildBossRankItem> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (GuildBossRankItem guildBossRankItem in ot)
		{
			this.Marshal(guildBossRankItem);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a GuildBossRankItem list in the order written.
	/// </summary>
	public COctetsStream UnMarshal(List<GuildBossRankItem> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			GuildBossRankItem item = new GuildBossRankItem();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed GuildBossTopRankItem list.
	/// </summary>
	public COctetsStream Marshal(List<GuildBossTopRankItem> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (GuildBossTopRankItem guildBossTopRankItem in ot)
		{
			this.Marshal(guildBossTopRankItem);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a GuildBossTopRankItem list in the order written.
	/// </summary>
	public COctetsStream UnMarshal(List<GuildBossTopRankItem> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			GuildBossTopRankItem item = new GuildBossTopRankItem();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed GuildForApplyData list.
	/// </summary>
	public COctetsStream Marshal(List<GuildForApplyData> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (GuildForApplyData guildForApplyData in ot)
		{
			this.Marshal(guildForApplyData);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a GuildForApplyData list.
	/// </summary>
	public COctetsStream UnMarshal(List<GuildForApplyData> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			GuildForApplyData item = new GuildForApplyData();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed GuildMemberClientData list.
	/// </summary>
	public COctetsStream Marshal(List<GuildMemberClientData> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (GuildMemberClientData guildMemberClientData in ot)
		{
			this.Marshal(guildMemberClientData);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a GuildMemberClientData list.
	/// </summary>
	public COctetsStream UnMarshal(List<GuildMemberClientData> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			GuildMemberClientData item = new GuildMemberClientData();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed GuildMsg list.
	/// </summary>
	public COctetsStream Marshal(List<GuildMsg> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (GuildMsg guildMsg in ot)
		{
			this.Marshal(guildMsg);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a GuildMsg list.
	/// </summary>
	public COctetsStream UnMarshal(List<GuildMsg> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			GuildMsg item = new GuildMsg();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed HeroInfo list.
	/// </summary>
	public COctetsStream Marshal(List<HeroInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (HeroInfo heroInfo in ot)
		{
			this.Marshal(heroInfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a HeroInfo list, one new object per counted entry.
	/// </summary>
	public COctetsStream UnMarshal(List<HeroInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			HeroInfo item = new HeroInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed HeroLevelInfo list.
	/// </summary>
	public COctetsStream Marshal(List<HeroLevelInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (HeroLevelInfo heroLevelInfo in ot)
		{
			this.Marshal(heroLevelInfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a HeroLevelInfo list.
	/// </summary>
	public COctetsStream UnMarshal(List<HeroLevelInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			HeroLevelInfo item = new HeroLevelInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed HeroQueueData list.
	/// </summary>
	public COctetsStream Marshal(List<HeroQueueData> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (HeroQueueData heroQueueData in ot)
		{
			this.Marshal(heroQueueData);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a HeroQueueData list.
	/// </summary>
	public COctetsStream UnMarshal(List<HeroQueueData> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			HeroQueueData item = new HeroQueueData();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed HeroRankInfo list.
	/// </summary>
	public COctetsStream Marshal(List<HeroRankInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (HeroRankInfo heroRankInfo in ot)
		{
			this.Marshal(heroRankInfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a HeroRankInfo list in stream order.
	/// </summary>
	public COctetsStream UnMarshal(List<HeroRankInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			HeroRankInfo item = new HeroRankInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed HeroTeamInfo list.
	/// </summary>
	public COctetsStream Marshal(List<HeroTeamInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (HeroTeamInfo heroTeamInfo in ot)
		{
			this.Marshal(heroTeamInfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a HeroTeamInfo list.
	/// </summary>
	public COctetsStream UnMarshal(List<HeroTeamInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			HeroTeamInfo item = new HeroTeamInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed HitBack list.
	/// </summary>
	public COctetsStream Marshal(List<HitBack> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (HitBack hitBack in ot)
		{
			this.Marshal(hitBack);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a HitBack list.
	/// </summary>
	public COctetsStream UnMarshal(List<HitBack> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			HitBack item = new HitBack();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed HitFly list.
	/// </summary>
	public COctetsStream Marshal(List<HitFly> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (HitFly hitFly in ot)
		{
			this.Marshal(hitFly);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a HitFly list.
	/// </summary>
	public COctetsStream UnMarshal(List<HitFly> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			HitFly item = new HitFly();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed HuBiaoEvent list.
	/// </summary>
	public COctetsStream Marshal(List<HuBiaoEvent> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (HuBiaoEvent huBiaoEvent in ot)
		{
			this.Marshal(huBiaoEvent);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a HuBiaoEvent list.
	/// </summary>
	public COctetsStream UnMarshal(List<HuBiaoEvent> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			HuBiaoEvent item = new HuBiaoEvent();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Integer list: the count comes from this class, but each int is written by the base
	/// IOctetsStream's int encoder.
	/// </summary>
	public COctetsStream Marshal(List<int> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (int ot2 in ot)
		{
			// base is named explicitly so the call reaches the inherited int overload. This file
			// adds no int Marshal of its own.
			base.Marshal(ot2);
		}
		return this;
	}

	/// <summary>
	/// Reads an int list with the base int decoder, mirroring the Marshal above.
	/// </summary>
	public COctetsStream UnMarshal(List<int> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			// Starts at 0 only so it can be passed by ref; the base read supplies the stored
			// value.
			int item = 0;
			base.UnMarshal(ref item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed ItemChangeInfo list.
	/// </summary>
	public COctetsStream Marshal(List<ItemChangeInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (ItemChangeInfo itemChangeInfo in ot)
		{
			this.Marshal(itemChangeInfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds an ItemChangeInfo list.
	/// </summary>
	public COctetsStream UnMarshal(List<ItemChangeInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			ItemChangeInfo item = new ItemChangeInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed ItemDBData list. The nested-list overload below reuses it for each inner
	/// list.
	/// </summary>
	public COctetsStream Marshal(List<ItemDBData> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (ItemDBData itemDBData in ot)
		{
			this.Marshal(itemDBData);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds an ItemDBData list. The nested-list reader calls it once per inner list.
	/// </summary>
	public COctetsStream UnMarshal(List<ItemDBData> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			ItemDBData item = new ItemDBData();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Nested list: writes the outer count, then each inner list with its own count and items. For
	/// example, inner lists of 3 and 0 items write 2, 3, the three items, and then 0.
	/// </summary>
	public COctetsStream Marshal(List<List<ItemDBData>> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (List<ItemDBData> ot2 in ot)
		{
			// Resolves to the List<ItemDBData> overload, so each inner list carries its own count
			// prefix.
			this.Marshal(ot2);
		}
		return this;
	}

	/// <summary>
	/// Reads the outer count, then builds each inner list with the List&lt;ItemDBData&gt; reader.
	/// Empty inner lists come back as empty lists, not null.
	/// </summary>
	public COctetsStream UnMarshal(List<List<ItemDBData>> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			// A new inner list on each pass. Reusing one would clear it on every read and leave
			// all outer slots holding the same list.
			List<ItemDBData> list = new List<ItemDBData>();
			this.UnMarshal(list);
			ot.Add(list);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed MeridianStructCfgNode list.
	/// </summary>
	public COctetsStream Marshal(List<MeridianStructCfgNode> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (MeridianStructCfgNode meridianStructCfgNode in ot)
		{
			this.Marshal(meridianStructCfgNode);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a MeridianStructCfgNode list.
	/// </summary>
	public COctetsStream UnMarshal(List<MeridianStructCfgNode> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			MeridianStructCfgNode item = new MeridianStructCfgNode();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed MonthSignData list.
	/// </summary>
	public COctetsStream Marshal(List<MonthSignData> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (MonthSignData monthSignData in ot)
		{
			this.Marshal(monthSignData);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a MonthSignData list in stream order.
	/// </summary>
	public COctetsStream UnMarshal(List<MonthSignData> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			MonthSignData item = new MonthSignData();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed OnlineRewardsCfg list.
	/// </summary>
	public COctetsStream Marshal(List<OnlineRewardsCfg> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (OnlineRewardsCfg onlineRewardsCfg in ot)
		{
			this.Marshal(onlineRewardsCfg);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds an OnlineRewardsCfg list.
	/// </summary>
	public COctetsStream UnMarshal(List<OnlineRewardsCfg> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			OnlineRewardsCfg item = new OnlineRewardsCfg();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed PurifyStructCfg list.
	/// </summary>
	public COctetsStream Marshal(List<PurifyStructCfg> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (PurifyStructCfg purifyStructCfg in ot)
		{
			this.Marshal(purifyStructCfg);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a PurifyStructCfg list.
	/// </summary>
	public COctetsStream UnMarshal(List<PurifyStructCfg> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			PurifyStructCfg item = new PurifyStructCfg();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed RandData list.
	/// </summary>
	public COctetsStream Marshal(List<RandData> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (RandData randData in ot)
		{
			this.Marshal(randData);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a RandData list.
	/// </summary>
	public COctetsStream UnMarshal(List<RandData> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			RandData item = new RandData();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed RankInfo list. The element order is kept on the wire.
	/// </summary>
	public COctetsStream Marshal(List<RankInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (RankInfo rankInfo in ot)
		{
			this.Marshal(rankInfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a RankInfo list in the order written.
	/// </summary>
	public COctetsStream UnMarshal(List<RankInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			RankInfo item = new RankInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed RestrictionDetail list.
	/// </summary>
	public COctetsStream Marshal(List<RestrictionDetail> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (RestrictionDetail restrictionDetail in ot)
		{
			this.Marshal(restrictionDetail);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a RestrictionDetail list.
	/// </summary>
	public COctetsStream UnMarshal(List<RestrictionDetail> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			RestrictionDetail item = new RestrictionDetail();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed RobberBriefInfo list.
	/// </summary>
	public COctetsStream Marshal(List<RobberBriefInfo> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (RobberBriefInfo robberBriefInfo in ot)
		{
			this.Marshal(robberBriefInfo);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a RobberBriefInfo list.
	/// </summary>
	public COctetsStream UnMarshal(List<RobberBriefInfo> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			RobberBriefInfo item = new RobberBriefInfo();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}

	/// <summary>
	/// Count-prefixed RoleQueueData list.
	/// </summary>
	public COctetsStream Marshal(List<RoleQueueData> ot)
	{
		this.PushBackCompactUint32((uint)ot.Count);
		foreach (RoleQueueData roleQueueData in ot)
		{
			this.Marshal(roleQueueData);
		}
		return this;
	}

	/// <summary>
	/// Rebuilds a RoleQueueData list: clears it, reads the count, then decodes and appends each
	/// entry.
	/// </summary>
	public COctetsStream UnMarshal(List<RoleQueueData> ot)
	{
		ot.Clear();
		uint size = 0u;
		this.PopFrontCompactUint32(ref size);
		for (uint i = 0u; i < size; i += 1u)
		{
			RoleQueueData item = new RoleQueueData();
			this.UnMarshal(item);
			ot.Add(item);
		}
		return this;
	}
}
