/*
 * Reads and writes tables keyed by uint on the octets stream, with one Marshal/UnMarshal pair per
 * value type. Every Marshal writes the entry count with PushBackCompactUint32, then walks the
 * dictionary in ascending key order, writing each key through base.Marshal followed by its value.
 * Every UnMarshal empties the target, reads the count with PopFrontCompactUint32, then reads that
 * many key/value pairs in the same order and adds them. Enum, int, List<uint> and
 * OBBENOR.SortedSet<uint> values go through their own overloads, and config and data objects go
 * through the CData overloads after a cast. A table must be read by the overload for the same
 * value type that wrote it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OBBENOR;

/// <summary>
/// 报文扩展，添加非XXXXGE.IOctetsStream的Marshal方法
/// </summary>
public partial class COctetsStream : OBBENOR.IOctetsStream
{
    /// <summary>
    /// Reads a table of EGuildConstructType values: it clears ot, reads the compact entry count,
    /// then reads one uint key and one enum value per entry. With a count of 0 the loop is skipped
    /// and ot is left empty. ot must not be null, because Clear is called on it before anything is
    /// read.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, EGuildConstructType> ot)
    {
        // Clearing first makes the result hold only the stream's entries. Without it, any key
        // already in ot would make Add throw, and stale entries would survive. If a read throws
        // partway, ot keeps only the pairs added before the failure.
        ot.Clear();
        uint uKeyFSize = 0;
        // The count is the first field on the wire, matching the
        // PushBackCompactUint32((uint)ot.Count) that the Marshal overloads write.
        PopFrontCompactUint32(ref uKeyFSize);
        // The counter is uint like the count it is compared to, so a count of 3 consumes exactly
        // three key/value pairs and then stops.
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            // C# requires a ref argument to be definitely assigned, so Val is set to ECCT_NORMAL
            // before it is passed to UnMarshal(ref Val).
            EGuildConstructType Val = EGuildConstructType.ECCT_NORMAL;
            // The key is read before the value, mirroring the writer's key-then-value order.
            // Reading them the other way round would misalign this field and every one after it.
            base.UnMarshal(ref uKey);
            UnMarshal(ref Val);
            // SortedDictionary.Add throws ArgumentException on a duplicate key, so a stream that
            // repeats a key fails here instead of overwriting the earlier value.
            ot.Add(uKey, Val);
        }
        // Returning this lets calls chain, as in stream.UnMarshal(a).UnMarshal(b), which reads the
        // tables in the order they were written.
        return this;
    }

    /// <summary>
    /// Writes a table of EOpenFeature values: the count, then each key followed by its value.
    /// SortedDictionary enumerates in ascending key order, so a table holding keys 9 and 2 writes
    /// key 2 first and key 9 second.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, EOpenFeature> ot)
    {
        // Count is an int that is never negative, so the cast to uint keeps its value. An empty
        // table writes only the count 0.
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, EOpenFeature> val in ot)
        {
            // Keys go through the base stream's uint overload, while the value on the next line
            // goes through the overload for EOpenFeature.
            base.Marshal(val.Key);
            Marshal(val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reverses the Marshal above and rebuilds ot from scratch. Because ot is a SortedDictionary,
    /// its entries are ordered by key whatever order they were read in.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, EOpenFeature> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            // FEATURE_MERIDIAN is only the initial value that the ref argument needs to be
            // definitely assigned.
            EOpenFeature Val = EOpenFeature.FEATURE_MERIDIAN;
            base.UnMarshal(ref uKey);
            UnMarshal(ref Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Uses the same layout as the other enum tables, a count followed by key/value pairs, here
    /// with EUnitType values.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, EUnitType> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, EUnitType> val in ot)
        {
            base.Marshal(val.Key);
            Marshal(val.Value);
        }
        return this;
    }

    /// <summary>
    /// Mirrors Marshal(SortedDictionary&lt;uint, EUnitType&gt;). Any change to the order or value
    /// encoding of one of these two must be made in the other, or the reader can no longer parse
    /// the writer's output.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, EUnitType> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            // EUT_INVALID is assigned only to satisfy definite assignment for the ref call below.
            EUnitType Val = EUnitType.EUT_INVALID;
            base.UnMarshal(ref uKey);
            UnMarshal(ref Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Each value is cast to OBBENOR.CData so the generic CData overload writes it. The matching
    /// UnMarshal uses the same cast, so both sides agree on the value's encoding.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, EquipCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, EquipCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads EquipCfg entries. For each key a new EquipCfg is created, read through the CData
    /// overload and then added. Creating a new object per entry keeps any two keys from sharing one
    /// value instance.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, EquipCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            // A new object is needed on every pass; reusing one across iterations would leave
            // every key referring to the same value.
            EquipCfg Val = new EquipCfg();
            base.UnMarshal(ref uKey);
            // The cast selects the CData overload, the same one the writer uses in Marshal, so
            // both sides agree on how the value is read and written.
            UnMarshal((OBBENOR.CData)Val);
            // If the value read throws, this entry is never added, and ot holds only the pairs
            // completed before it.
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes FestivalItemCfg entries with the same count, key and CData-value layout as the
    /// EquipCfg table.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, FestivalItemCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, FestivalItemCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the FestivalItemCfg table. A duplicate key in the stream makes Add throw, and the
    /// pairs read before it remain in ot.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, FestivalItemCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            FestivalItemCfg Val = new FestivalItemCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the FirstChargeReward table. Entries go out in ascending key order, so keys inserted
    /// as 12, 1, 5 are written as 1, 5, 12.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, FirstChargeReward> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, FirstChargeReward> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the FirstChargeReward table. The count read first bounds the loop, so the stream must
    /// hold at least that many complete key/value pairs after it.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, FirstChargeReward> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            FirstChargeReward Val = new FirstChargeReward();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the GuildBossConfig table. A null dictionary fails at ot.Count before anything is
    /// pushed, and an empty one produces only the count.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, GuildBossConfig> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, GuildBossConfig> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the GuildBossConfig table. Each entry gets a new GuildBossConfig from its
    /// parameterless constructor, which the CData read then fills.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, GuildBossConfig> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            GuildBossConfig Val = new GuildBossConfig();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the GuildConstructRewardConfig table. Values go through the CData overload, like the
    /// other config tables here.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, GuildConstructRewardConfig> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, GuildConstructRewardConfig> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the GuildConstructRewardConfig table. ot is cleared even when the count is 0, so an
    /// empty table on the wire always leaves an empty dictionary.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, GuildConstructRewardConfig> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            GuildConstructRewardConfig Val = new GuildConstructRewardConfig();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the HeroDecomposeCfg table. Each key is written before its value, which is the order
    /// the matching reader expects.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, HeroDecomposeCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, HeroDecomposeCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the HeroDecomposeCfg table that the writer above produces: the count, then a key and a
    /// CData value per entry.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, HeroDecomposeCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            HeroDecomposeCfg Val = new HeroDecomposeCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the HeroEquipCfg table. Its layout is the same as every other CData-valued table in
    /// this class, so only the value type tells them apart.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, HeroEquipCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, HeroEquipCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads HeroEquipCfg entries into a cleared ot, with a new value object for each key.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, HeroEquipCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            HeroEquipCfg Val = new HeroEquipCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the HeroInfo table: the count, then each key followed by its HeroInfo written as
    /// CData.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, HeroInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, HeroInfo> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the HeroInfo table. The order of steps matters: key read, value read, then Add. Adding
    /// before the read would store the value before any of its fields came from the stream.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, HeroInfo> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            HeroInfo Val = new HeroInfo();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the HeroItemTableCfg table in ascending key order.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, HeroItemTableCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, HeroItemTableCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the HeroItemTableCfg table. A count larger than the number of pairs actually present
    /// makes the reads run past the table's data.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, HeroItemTableCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            HeroItemTableCfg Val = new HeroItemTableCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the HundredsTowersDetailInfo table through the CData overload, like the other
    /// object-valued tables.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, HundredsTowersDetailInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, HundredsTowersDetailInfo> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the HundredsTowersDetailInfo table, creating and filling one new object per key before
    /// adding it.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, HundredsTowersDetailInfo> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            HundredsTowersDetailInfo Val = new HundredsTowersDetailInfo();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Both key and value use the base stream's primitive overloads, so each entry is a uint
    /// followed by an int. For example, the table {4: -1} writes the count 1, then key 4, then
    /// value -1.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, int> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, int> val in ot)
        {
            base.Marshal(val.Key);
            base.Marshal(val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reverses the int writer. Val starts at 0 for the ref call, and because it is read into an
    /// int, negative values come back negative.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, int> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            int Val = 0;
            base.UnMarshal(ref uKey);
            base.UnMarshal(ref Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the ItemConf table: the count, then a key and a CData value per entry.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, ItemConf> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, ItemConf> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the ItemConf table. It matches its writer only while both cast the value to
    /// OBBENOR.CData.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, ItemConf> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            ItemConf Val = new ItemConf();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the ItemDBData table in ascending key order.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, ItemDBData> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, ItemDBData> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the ItemDBData table. Duplicate keys in the stream make Add throw ArgumentException.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, ItemDBData> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            ItemDBData Val = new ItemDBData();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the ItemExchangeCfg table with the shared count, key and value layout.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, ItemExchangeCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, ItemExchangeCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the ItemExchangeCfg table into a cleared ot.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, ItemExchangeCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            ItemExchangeCfg Val = new ItemExchangeCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the ItemUseCfg table through the CData overload.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, ItemUseCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, ItemUseCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the ItemUseCfg table, with a new ItemUseCfg for each key.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, ItemUseCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            ItemUseCfg Val = new ItemUseCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the KaiFengAttrCfg table in ascending key order.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, KaiFengAttrCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, KaiFengAttrCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the KaiFengAttrCfg table. If a value read throws, ot holds the earlier entries only.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, KaiFengAttrCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            KaiFengAttrCfg Val = new KaiFengAttrCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the KaiFengAttrTypeCfg table with the same layout as the KaiFengAttrCfg table. The
    /// stream itself does not tell them apart, so each must be read with its own overload.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, KaiFengAttrTypeCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, KaiFengAttrTypeCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the KaiFengAttrTypeCfg table: the count, then a key and a CData value per entry.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, KaiFengAttrTypeCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            KaiFengAttrTypeCfg Val = new KaiFengAttrTypeCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the KungfuCfg table, one key and CData value per entry after the count.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, KungfuCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, KungfuCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the KungfuCfg table into a cleared ot.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, KungfuCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            KungfuCfg Val = new KungfuCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the KungfuGrowCfg table in ascending key order.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, KungfuGrowCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, KungfuGrowCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the KungfuGrowCfg table, creating a new KungfuGrowCfg for each key.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, KungfuGrowCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            KungfuGrowCfg Val = new KungfuGrowCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the KungfuGrowExtraCfg table through the CData overload.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, KungfuGrowExtraCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, KungfuGrowExtraCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the KungfuGrowExtraCfg table. The key is read before the value, as the writer orders
    /// them.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, KungfuGrowExtraCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            KungfuGrowExtraCfg Val = new KungfuGrowExtraCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Each value is a whole list written by the List&lt;uint&gt; overload, so that list's own
    /// encoding follows its key. A key mapped to an empty list is still written.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, List<uint>> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, List<uint>> val in ot)
        {
            base.Marshal(val.Key);
            Marshal(val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the table of lists. A new List&lt;uint&gt; per key is filled by UnMarshal(Val) before
    /// it is stored, so the lists of different keys are separate objects.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, List<uint>> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            List<uint> Val = new List<uint>();
            base.UnMarshal(ref uKey);
            UnMarshal(Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the LotteryConf table: the count, then a key and a CData value per entry.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, LotteryConf> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, LotteryConf> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the LotteryConf table into a cleared ot.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, LotteryConf> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            LotteryConf Val = new LotteryConf();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the MailDataInfo table in ascending key order.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, MailDataInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, MailDataInfo> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the MailDataInfo table, with one new MailDataInfo per key.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, MailDataInfo> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            MailDataInfo Val = new MailDataInfo();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the MeridianCfg table through the CData overload.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, MeridianCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, MeridianCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the MeridianCfg table. A repeated key in the stream makes Add throw.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, MeridianCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            MeridianCfg Val = new MeridianCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the NationalWelfareCfg table with the shared count, key and value layout.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, NationalWelfareCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, NationalWelfareCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the NationalWelfareCfg table. An empty table on the wire leaves ot empty.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, NationalWelfareCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            NationalWelfareCfg Val = new NationalWelfareCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the PositionInfo table, one key and CData value per entry after the count.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, PositionInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, PositionInfo> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the PositionInfo table into a cleared ot.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, PositionInfo> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            PositionInfo Val = new PositionInfo();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the QingYuanRestrictionCfg table in ascending key order.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, QingYuanRestrictionCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, QingYuanRestrictionCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the QingYuanRestrictionCfg table, creating a new object for each key before it is
    /// added.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, QingYuanRestrictionCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            QingYuanRestrictionCfg Val = new QingYuanRestrictionCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the RankSeasonCfg table through the CData overload.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, RankSeasonCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, RankSeasonCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the RankSeasonCfg table. The count read first decides how many pairs are consumed.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, RankSeasonCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            RankSeasonCfg Val = new RankSeasonCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the RoleAbstractCfg table with the shared count, key and value layout.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, RoleAbstractCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, RoleAbstractCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the RoleAbstractCfg table. If a read throws, ot keeps the pairs added so far.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, RoleAbstractCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            RoleAbstractCfg Val = new RoleAbstractCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the RoleTableCfg table in ascending key order.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, RoleTableCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, RoleTableCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the RoleTableCfg table, with one new RoleTableCfg per key.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, RoleTableCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            RoleTableCfg Val = new RoleTableCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the SkillLevelCfg table: the count, then a key and a CData value per entry.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, SkillLevelCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, SkillLevelCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the SkillLevelCfg table into a cleared ot.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, SkillLevelCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            SkillLevelCfg Val = new SkillLevelCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Values are OBBENOR.SortedSet&lt;uint&gt;, written by that type's own Marshal overload. This
    /// one only adds the count and the keys around it.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, OBBENOR.SortedSet<uint>> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, OBBENOR.SortedSet<uint>> val in ot)
        {
            base.Marshal(val.Key);
            Marshal(val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the table of sets. Each key gets its own new OBBENOR.SortedSet&lt;uint&gt;, filled by
    /// that type's UnMarshal overload, which matches the overload the writer above uses for each
    /// value.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, OBBENOR.SortedSet<uint>> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            OBBENOR.SortedSet<uint> Val = new OBBENOR.SortedSet<uint>();
            base.UnMarshal(ref uKey);
            UnMarshal(Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the SpendYuanBaoFestivalPackageCfg table through the CData overload.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, SpendYuanBaoFestivalPackageCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the SpendYuanBaoFestivalPackageCfg table, creating a new object for each key.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, SpendYuanBaoFestivalPackageCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            SpendYuanBaoFestivalPackageCfg Val = new SpendYuanBaoFestivalPackageCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }

    /// <summary>
    /// Writes the TianTiScoreLevelCfg table in ascending key order.
    /// </summary>
    public COctetsStream  Marshal(SortedDictionary<uint, TianTiScoreLevelCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<uint, TianTiScoreLevelCfg> val in ot)
        {
            base.Marshal(val.Key);
            Marshal((OBBENOR.CData)val.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the TianTiScoreLevelCfg table with the same clear, count and key-then-value steps as
    /// every reader in this class, and returns this for chaining.
    /// </summary>
    public COctetsStream  UnMarshal(SortedDictionary<uint, TianTiScoreLevelCfg> ot)
    {
        ot.Clear();
        uint uKeyFSize = 0;
        PopFrontCompactUint32(ref uKeyFSize);
        for (uint i = 0; i < uKeyFSize; i++)
        {
            uint uKey = 0;
            TianTiScoreLevelCfg Val = new TianTiScoreLevelCfg();
            base.UnMarshal(ref uKey);
            UnMarshal((OBBENOR.CData)Val);
            ot.Add(uKey, Val);
        }
        return this;
    }
}
