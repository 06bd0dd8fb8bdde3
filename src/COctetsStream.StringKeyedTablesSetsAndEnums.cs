public partial class COctetsStream : OBBENOR.IOctetsStream {
	/// <summary>
	/// Rebuilds a string-keyed table from the stream, using the layout the Marshal overloads below
	/// write: a compact count, then for each entry its key string followed by its value. The table
	/// is emptied first, so on return it holds only what was read. If the stream repeats a key,
	/// SortedDictionary.Add throws, and the entries read before it stay in the table.
	/// </summary>
	public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<string, SoulBoxConf> ot) {
		ot.Clear();
		// sz needs a starting value because it is passed by ref. PopFrontCompactUint32 overwrites
		// it with the entry count. A count of zero skips the loop and leaves the table empty.
		uint sz = 0;
		PopFrontCompactUint32(ref sz);
		for (uint i = 0; i != sz; ++i) {
			string k = string.Empty;
			SoulBoxConf v = new SoulBoxConf();
			// The key must be read before the value because the writer puts it first. Reading them
			// in the other order would misalign every entry that follows.
			base.UnMarshal(ref k);
			// The cast to OBBENOR.CData selects the overload that takes that type, and v is passed
			// to it to be filled from the stream.
			UnMarshal((OBBENOR.CData)v);
			ot.Add(k, v);
		}
		return this;
	}
	/// <summary>
	/// Writes the count, then each key and value in the dictionary's ascending key order. For
	/// example, entries "a" and "b" go out as count 2, "a", a's conf, "b", b's conf. UnMarshal for
	/// the same table type reads them back in that order.
	/// </summary>
	public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<string, SystemMsgConf> ot) {
		// The count is written as a compact uint32 so the reader knows how many pairs follow.
		// Count is an int, and the cast reinterprets it as unsigned.
		PushBackCompactUint32((uint)ot.Count);
		var it = ot.GetEnumerator();
		while (it.MoveNext()) {
			var v = it.Current;
			Marshal(v.Key);
			// Casting to OBBENOR.CData picks the overload taking that type, matching the cast the
			// reading side uses for SystemMsgConf.
			Marshal((OBBENOR.CData)v.Value);
		}
		return this;
	}
	/// <summary>
	/// Reads a table written by the Marshal just above. It clears, reads the count, then reads key
	/// and value pairs until the count is reached.
	/// </summary>
	public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<string, SystemMsgConf> ot) {
		ot.Clear();
		uint sz = 0;
		PopFrontCompactUint32(ref sz);
		for (uint i = 0; i != sz; ++i) {
			string k = string.Empty;
			// A new SystemMsgConf is created for each entry so each key gets its own value object
			// to fill.
			SystemMsgConf v = new SystemMsgConf();
			base.UnMarshal(ref k);
			UnMarshal((OBBENOR.CData)v);
			// A repeated key in the stream makes Add throw at this point. Entries already added
			// are not removed.
			ot.Add(k, v);
		}
		return this;
	}
	/// <summary>
	/// The key goes through this stream's Marshal(string), while the uint value goes through the
	/// base class's uint overload. A table {"x": 5} is written as count 1, "x", then 5 in the base
	/// uint encoding.
	/// </summary>
	public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<string, uint> ot) {
		PushBackCompactUint32((uint)ot.Count);
		var it = ot.GetEnumerator();
		while (it.MoveNext()) {
			var v = it.Current;
			Marshal(v.Key);
			base.Marshal(v.Value);
		}
		return this;
	}
	/// <summary>
	/// Mirrors the uint table writer: count, then key string and uint value for each entry. The
	/// table is cleared first even when the count is zero.
	/// </summary>
	public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<string, uint> ot) {
		ot.Clear();
		uint sz = 0;
		PopFrontCompactUint32(ref sz);
		for (uint i = 0; i != sz; ++i) {
			string k = string.Empty;
			// v starts at 0 only to satisfy definite assignment for the ref argument. The base
			// read replaces it.
			uint v = 0;
			base.UnMarshal(ref k);
			base.UnMarshal(ref v);
			ot.Add(k, v);
		}
		return this;
	}
	/// <summary>
	/// Both key and value are written through the string overload, so each entry is two strings in
	/// a row.
	/// </summary>
	public COctetsStream Marshal(System.Collections.Generic.SortedDictionary<string, string> ot) {
		PushBackCompactUint32((uint)ot.Count);
		var it = ot.GetEnumerator();
		while (it.MoveNext()) {
			var v = it.Current;
			Marshal(v.Key);
			Marshal(v.Value);
		}
		return this;
	}
	/// <summary>
	/// Reads pairs of strings in key-then-value order until the count is reached. Both locals start
	/// as string.Empty because ref arguments must be definitely assigned.
	/// </summary>
	public COctetsStream UnMarshal(System.Collections.Generic.SortedDictionary<string, string> ot) {
		ot.Clear();
		uint sz = 0;
		PopFrontCompactUint32(ref sz);
		for (uint i = 0; i != sz; ++i) {
			string k = string.Empty;
			string v = string.Empty;
			base.UnMarshal(ref k);
			base.UnMarshal(ref v);
			ot.Add(k, v);
		}
		return this;
	}
	/// <summary>
	/// Writes the set's count, then each member in the set's enumeration order.
	/// </summary>
	public COctetsStream Marshal(OBBENOR.SortedSet<EOpenFeature> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach (EOpenFeature v in ot) {
			// v has the static type EOpenFeature, so this call resolves to Marshal(EOpenFeature)
			// below, which writes the member's int value.
			Marshal(v);
		}
		return this;
	}
	/// <summary>
	/// Reads the count, then that many EOpenFeature values, each through UnMarshal(ref
	/// EOpenFeature). The set is cleared first, so its earlier contents never survive.
	/// </summary>
	public COctetsStream UnMarshal(OBBENOR.SortedSet<EOpenFeature> ot) {
		ot.Clear();
		uint sz = 0;
		PopFrontCompactUint32(ref sz);
		for (uint i = 0; i != sz; ++i) {
			// FEATURE_MERIDIAN is only an initial value for the ref argument. UnMarshal(ref
			// EOpenFeature) assigns the value read over it.
			EOpenFeature v = EOpenFeature.FEATURE_MERIDIAN;
			UnMarshal(ref v);
			ot.Add(v);
		}
		return this;
	}
	/// <summary>
	/// Members are written through the base class's ushort overload. That overload's encoding
	/// decides how wide each member is on the wire.
	/// </summary>
	public COctetsStream Marshal(OBBENOR.SortedSet<ushort> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach (ushort v in ot) {
			base.Marshal(v);
		}
		return this;
	}
	/// <summary>
	/// Reads back a ushort set in the same count-then-members layout. Each member is read with the
	/// base ushort overload so the width matches the writer.
	/// </summary>
	public COctetsStream UnMarshal(OBBENOR.SortedSet<ushort> ot) {
		ot.Clear();
		uint sz = 0;
		PopFrontCompactUint32(ref sz);
		for (uint i = 0; i != sz; ++i) {
			ushort v = 0;
			base.UnMarshal(ref v);
			ot.Add(v);
		}
		return this;
	}
	/// <summary>
	/// Same layout as the ushort set, but each member goes through the base uint overload.
	/// </summary>
	public COctetsStream Marshal(OBBENOR.SortedSet<uint> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach (uint v in ot) {
			base.Marshal(v);
		}
		return this;
	}
	/// <summary>
	/// Reads count, then uint members. The reader has to use the same element type as the writer,
	/// because the element count alone does not fix how many bytes follow.
	/// </summary>
	public COctetsStream UnMarshal(OBBENOR.SortedSet<uint> ot) {
		ot.Clear();
		uint sz = 0;
		PopFrontCompactUint32(ref sz);
		for (uint i = 0; i != sz; ++i) {
			uint v = 0;
			base.UnMarshal(ref v);
			ot.Add(v);
		}
		return this;
	}
	/// <summary>
	/// ulong members go through the base ulong overload after the compact count.
	/// </summary>
	public COctetsStream Marshal(OBBENOR.SortedSet<ulong> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach (ulong v in ot) {
			base.Marshal(v);
		}
		return this;
	}
	/// <summary>
	/// Reads count, then that many ulong members through the base ulong reader, after clearing the
	/// set.
	/// </summary>
	public COctetsStream UnMarshal(OBBENOR.SortedSet<ulong> ot) {
		ot.Clear();
		uint sz = 0;
		PopFrontCompactUint32(ref sz);
		for (uint i = 0; i != sz; ++i) {
			ulong v = 0;
			base.UnMarshal(ref v);
			ot.Add(v);
		}
		return this;
	}
	/// <summary>
	/// String members are written with Marshal(string) after the count. The reading side uses
	/// base.UnMarshal(ref string).
	/// </summary>
	public COctetsStream Marshal(OBBENOR.SortedSet<string> ot) {
		PushBackCompactUint32((uint)ot.Count);
		foreach (string v in ot) {
			Marshal(v);
		}
		return this;
	}
	/// <summary>
	/// Reads count, then that many strings. Each string starts as string.Empty only because it is
	/// passed by ref.
	/// </summary>
	public COctetsStream UnMarshal(OBBENOR.SortedSet<string> ot) {
		ot.Clear();
		uint sz = 0;
		PopFrontCompactUint32(ref sz);
		for (uint i = 0; i != sz; ++i) {
			string v = string.Empty;
			base.UnMarshal(ref v);
			ot.Add(v);
		}
		return this;
	}
	/// <summary>
	/// Each enum below travels as its int value through the base int overload. The Marshal side
	/// returns whatever base.Marshal returns, while each UnMarshal returns this stream.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(EAccountValuesType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EAccountValuesType e) {
		// _v is seeded with the current value of e because a ref argument needs an assigned value.
		// The base read then replaces it with the int from the stream.
		int _v = (int)e;
		base.UnMarshal(ref _v);
		// The cast from int does no range check, so any int read becomes the enum value, including
		// one that no named member has.
		e = (EAccountValuesType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EBattleRelation e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EBattleRelation e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EBattleRelation)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EChatChannel e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EChatChannel e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EChatChannel)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ELogoutType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ELogoutType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ELogoutType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EMoveState e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EMoveState e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EMoveState)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ENoticeType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ENoticeType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ENoticeType)_v;
		return this;
	}
	/// <summary>
	/// The EOpenFeature set writer above calls this overload for each member. Changing how this
	/// enum is written also changes the layout of that set.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(EOpenFeature e) {
		return base.Marshal((int)e);
	}
	/// <summary>
	/// The EOpenFeature set reader uses this overload for each member, so a set can receive values
	/// outside the named members unchanged.
	/// </summary>
	public OBBENOR.IOctetsStream UnMarshal(ref EOpenFeature e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EOpenFeature)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ERMBChargeType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ERMBChargeType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ERMBChargeType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EStarBaoBoxState e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EStarBaoBoxState e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EStarBaoBoxState)_v;
		return this;
	}
	/// <summary>
	/// A type's Marshal and UnMarshal must both go through the int overloads. Changing the width on
	/// one side alone would shift every field read after it.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(EUnitState e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EUnitState e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EUnitState)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EUnlockFeatureType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EUnlockFeatureType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EUnlockFeatureType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EAttribute e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EAttribute e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EAttribute)_v;
		return this;
	}
	/// <summary>
	/// Same int round trip as the other enum overloads. A value is written as (int)e and rebuilt by
	/// casting the int read back to ECliRetCode.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(ECliRetCode e) {
		return base.Marshal((int)e);
	}
	/// <summary>
	/// For example, if the stream holds 3, e becomes (ECliRetCode)3 whether or not a member is
	/// defined with that value.
	/// </summary>
	public OBBENOR.IOctetsStream UnMarshal(ref ECliRetCode e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ECliRetCode)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ECommonDefine e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ECommonDefine e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ECommonDefine)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EHeroType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EHeroType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EHeroType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EQuality e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EQuality e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EQuality)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EEquipPart e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EEquipPart e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EEquipPart)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ESex e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ESex e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ESex)_v;
		return this;
	}
	/// <summary>
	/// Each enum type gets its own overload pair, so calling Marshal or UnMarshal with a value of a
	/// listed enum type resolves here instead of falling through to the int overloads.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(EGMMessageType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EGMMessageType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EGMMessageType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EGuildAccessType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EGuildAccessType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EGuildAccessType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EGuildConstructType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EGuildConstructType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EGuildConstructType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EGuildMemberState e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EGuildMemberState e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EGuildMemberState)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EGuildMsgType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EGuildMsgType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EGuildMsgType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EGuildTitleType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EGuildTitleType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EGuildTitleType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EMemberState e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EMemberState e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EMemberState)_v;
		return this;
	}
	/// <summary>
	/// Writes (int)e with the base int writer. Callers chaining on the result get the base's
	/// IOctetsStream, not this COctetsStream.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(EItemType e) {
		return base.Marshal((int)e);
	}
	/// <summary>
	/// The base int reader fills _v, and the cast back to EItemType keeps any integer value as it
	/// stands.
	/// </summary>
	public OBBENOR.IOctetsStream UnMarshal(ref EItemType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EItemType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EItemUseType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EItemUseType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EItemUseType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ELotteryType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ELotteryType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ELotteryType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EApplyQueueReason e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EApplyQueueReason e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EApplyQueueReason)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EJoinQueueReason e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EJoinQueueReason e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EJoinQueueReason)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ELeaveQueueReason e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ELeaveQueueReason e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ELeaveQueueReason)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EQueueItemType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EQueueItemType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EQueueItemType)_v;
		return this;
	}
	/// <summary>
	/// The value written is (int)e. For an enum whose underlying type is wider than int, the cast
	/// keeps only what fits in an int.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(EQueueType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EQueueType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EQueueType)_v;
		return this;
	}
	/// <summary>
	/// Same pattern: the enum is cast to int and handed to the base writer, whose return value is
	/// passed back.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(ERankType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ERankType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ERankType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ECampaignMissionType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ECampaignMissionType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ECampaignMissionType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EEnChouType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EEnChouType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EEnChouType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EMapType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EMapType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EMapType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EWuShuangType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EWuShuangType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EWuShuangType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EGoodsType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EGoodsType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EGoodsType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EShopCurrencyType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EShopCurrencyType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EShopCurrencyType)_v;
		return this;
	}
	/// <summary>
	/// The rank, mission, map, goods and damage overloads here all share the int wire form. A
	/// reader only needs to know the type to pick the matching cast back.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(EDamageType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EDamageType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EDamageType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ESkillChargeType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ESkillChargeType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ESkillChargeType)_v;
		return this;
	}
	/// <summary>
	/// The result enum is written as its int value, like every other enum here.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(ESkillResult e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ESkillResult e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ESkillResult)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ETaskFinishType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ETaskFinishType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ETaskFinishType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ETaskLinkType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ETaskLinkType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ETaskLinkType)_v;
		return this;
	}
	/// <summary>
	/// Writes the task state as its int value. The reader below has to be called at the same point
	/// in the stream.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(ETaskState e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ETaskState e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ETaskState)_v;
		return this;
	}
	/// <summary>
	/// Like the task state pair, this one passes the enum through the base int overload and back.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(ETaskType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ETaskType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ETaskType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EInviteRes e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EInviteRes e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EInviteRes)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ELeaveTeamReason e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ELeaveTeamReason e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ELeaveTeamReason)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ETeamChangeLeaderReason e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ETeamChangeLeaderReason e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ETeamChangeLeaderReason)_v;
		return this;
	}
	/// <summary>
	/// Team type values go out as plain ints through the base writer.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(ETeamType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ETeamType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ETeamType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EKungfuPos e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EKungfuPos e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EKungfuPos)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(ENpcType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref ENpcType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (ENpcType)_v;
		return this;
	}
	public OBBENOR.IOctetsStream Marshal(EUnitStatus e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EUnitStatus e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EUnitStatus)_v;
		return this;
	}
	/// <summary>
	/// Unit type values round-trip through int in the same way as the unit status pair above.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(EUnitType e) {
		return base.Marshal((int)e);
	}
	public OBBENOR.IOctetsStream UnMarshal(ref EUnitType e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EUnitType)_v;
		return this;
	}
	/// <summary>
	/// This is the last enum pair here and follows the same int round trip.
	/// </summary>
	public OBBENOR.IOctetsStream Marshal(EYaBiaoEvent e) {
		return base.Marshal((int)e);
	}
	/// <summary>
	/// The cast back to EYaBiaoEvent keeps whatever int the stream held, and the method returns
	/// this stream for chaining.
	/// </summary>
	public OBBENOR.IOctetsStream UnMarshal(ref EYaBiaoEvent e) {
		int _v = (int)e;
		base.UnMarshal(ref _v);
		e = (EYaBiaoEvent)_v;
		return this;
	}
}
