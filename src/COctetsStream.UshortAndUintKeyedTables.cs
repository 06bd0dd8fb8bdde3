/*
 * Converts sorted dictionaries keyed by ushort or uint to and from the stream, as one slice of the
 * partial COctetsStream class. Each Marshal overload writes the entry count with
 * PushBackCompactUint32. It then walks the dictionary in ascending key order, writing each key
 * through the base class and each value through the overload for its type. Each UnMarshal overload
 * empties the target, reads the count with PopFrontCompactUint32 and rebuilds that many entries in
 * the same key-then-value order. Reading consumes data in the order writing laid it down, so a
 * table must be read with the overload of the same key and value types it was written with.
 */
using System;
using System.Collections.Generic;
using OBBENOR;

public partial class COctetsStream : IOctetsStream
{
    /// <summary>
    /// Replaces the contents of ot with entries read from the stream. The caller supplies the
    /// dictionary, and it cannot be null because Clear is called on it before anything is read.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<ushort, NoticeTagConf> ot)
    {
        // Clearing first means entries already in ot are dropped, not merged with the decoded
        // ones.
        ot.Clear();
        uint size = 0;
        // The count is read before any entry and sets how many key/value pairs follow. A count of
        // zero leaves ot empty.
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            // A new value object is made for each entry, so no two keys share an instance. The
            // UnMarshal call below then fills that object's fields in place.
            NoticeTagConf _value = new NoticeTagConf();
            // The key is read before the value because Marshal writes them in that order. Swapping
            // these two reads would misalign every entry after the first.
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            // Add throws ArgumentException if the stream carries the same key twice. When that
            // happens, ot keeps only the entries read before the duplicate.
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes ot as a count followed by key/value pairs. For {3: a, 7: b}, the stream gets 2, then
    /// 3 and a's fields, then 7 and b's fields.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, OnlineRewardsMap> ot)
    {
        // Count is a non-negative int, so casting it to uint keeps its value.
        this.PushBackCompactUint32((uint)ot.Count);
        // SortedDictionary enumerates in ascending key order, so two tables with equal contents
        // are written in the same order no matter how they were filled.
        foreach (var pair in ot)
        {
            // The primitive key goes through base.Marshal, while the value goes through this
            // class's overload for its type, which writes the value's own fields.
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    /// <summary>
    /// Reverses the Marshal above. It reads the count, then that many ushort keys, each followed by
    /// an OnlineRewardsMap.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<ushort, OnlineRewardsMap> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            // A fresh OnlineRewardsMap is made each pass, so every key gets its own object rather
            // than a shared one.
            OnlineRewardsMap _value = new OnlineRewardsMap();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Same layout as the other table writers: the count, then each ushort key followed by its
    /// PackageConf.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, PackageConf> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            // The base overload is chosen by the key's static type, ushort here, so the reader
            // must also use a ushort key.
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    /// <summary>
    /// Rebuilds a PackageConf table. Entries are added in stream order, and SortedDictionary keeps
    /// them sorted regardless of that order.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<ushort, PackageConf> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            // Each entry gets a new PackageConf instance before its fields are read.
            PackageConf _value = new PackageConf();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a PlayerLevelTableCfg table as its count, then its keys and values in ascending key
    /// order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, PlayerLevelTableCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, PlayerLevelTableCfg> ot)
    {
        // Drops any earlier contents of ot before decoding, so repeated reads into one dictionary
        // do not pile up entries.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            PlayerLevelTableCfg _value = new PlayerLevelTableCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            // A repeated key in the stream makes Add throw.
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a PurifyCfg table as a count, then key/value pairs.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, PurifyCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, PurifyCfg> ot)
    {
        // Clears ot, then reads exactly as many PurifyCfg entries as the leading count says.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            PurifyCfg _value = new PurifyCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes the SShopGoodsConf table in ascending key order, count first.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, SShopGoodsConf> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, SShopGoodsConf> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            SShopGoodsConf _value = new SShopGoodsConf();
            // The key is read first, matching the order in which Marshal wrote it.
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes an SShopRefreshConf table: the count, then each key with its value.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, SShopRefreshConf> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, SShopRefreshConf> ot)
    {
        // Empties ot before reading the SShopRefreshConf entries from the stream.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            SShopRefreshConf _value = new SShopRefreshConf();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes an SShopTypeConf table as a count followed by key/value pairs.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, SShopTypeConf> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, SShopTypeConf> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            // Each pass makes a new SShopTypeConf, so entries never share one value object.
            SShopTypeConf _value = new SShopTypeConf();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a ShopTypeDBData table using the same count-then-pairs layout.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, ShopTypeDBData> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, ShopTypeDBData> ot)
    {
        // Clears ot before decoding the ShopTypeDBData entries.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            ShopTypeDBData _value = new ShopTypeDBData();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a SignConf table, count first, then keys in ascending order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, SignConf> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the count, then that many ushort keys, each followed by a SignConf.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<ushort, SignConf> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            SignConf _value = new SignConf();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a SkillGroupConf table with the same layout as the other writers.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, SkillGroupConf> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, SkillGroupConf> ot)
    {
        // Replaces ot's contents with the SkillGroupConf entries from the stream.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            SkillGroupConf _value = new SkillGroupConf();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a nested table in which each value is itself a ushort-keyed dictionary of lists. The
    /// overload for that inner type writes its own count and entries between one outer key and the
    /// next.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, SortedDictionary<ushort, List<StarBaoBoxInfo>>> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            // This resolves to the overload for SortedDictionary<ushort, List<StarBaoBoxInfo>>,
            // not to this method, because the argument has the inner type.
            this.Marshal(pair.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads the nested table. Each outer key is followed by a whole inner table, which the inner
    /// overload consumes before the loop reads the next outer key.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<ushort, SortedDictionary<ushort, List<StarBaoBoxInfo>>> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            // A fresh inner dictionary is made for each outer key, so no two outer entries share
            // an inner table.
            SortedDictionary<ushort, List<StarBaoBoxInfo>> _value = new SortedDictionary<ushort, List<StarBaoBoxInfo>>();
            base.UnMarshal(ref _key);
            // The inner table must be read completely here. Otherwise the next outer key would be
            // read from the middle of inner data.
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a SoulBoxStartServerConf table as a count, then key/value pairs.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, SoulBoxStartServerConf> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, SoulBoxStartServerConf> ot)
    {
        // Clears ot, then reads the SoulBoxStartServerConf entries that the count announces.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            SoulBoxStartServerConf _value = new SoulBoxStartServerConf();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a SublimateCfg table in ascending key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, SublimateCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, SublimateCfg> ot)
    {
        // Rebuilds a SublimateCfg table from the stream, dropping whatever ot held before.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            SublimateCfg _value = new SublimateCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a SuitCfg table using the same count-then-pairs layout.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, SuitCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, SuitCfg> ot)
    {
        // Reads the count, then that many key and SuitCfg pairs.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            SuitCfg _value = new SuitCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a SwordTombConf table, count first.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, SwordTombConf> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, SwordTombConf> ot)
    {
        // Replaces ot with the SwordTombConf entries read from the stream.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            SwordTombConf _value = new SwordTombConf();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a SystemBuyCostCfg table as a count followed by pairs.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, SystemBuyCostCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, SystemBuyCostCfg> ot)
    {
        // Decodes a SystemBuyCostCfg table into an emptied ot.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            SystemBuyCostCfg _value = new SystemBuyCostCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a SystemFactionConf table in ascending key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, SystemFactionConf> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, SystemFactionConf> ot)
    {
        // Clears ot, then reads the SystemFactionConf entries.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            SystemFactionConf _value = new SystemFactionConf();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a TaskDataInfo table, count first.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, TaskDataInfo> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, TaskDataInfo> ot)
    {
        // Rebuilds a TaskDataInfo table from the stream.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            TaskDataInfo _value = new TaskDataInfo();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a TaskShowData table as a count followed by pairs.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, TaskShowData> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, TaskShowData> ot)
    {
        // Empties ot and reads the TaskShowData entries the count announces.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            TaskShowData _value = new TaskShowData();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a TaskTableCfg table using the same layout.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, TaskTableCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, TaskTableCfg> ot)
    {
        // Reads the TaskTableCfg entries into an emptied ot.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            TaskTableCfg _value = new TaskTableCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a TiLiTableCfg table, count first.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, TiLiTableCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, TiLiTableCfg> ot)
    {
        // Replaces ot with the TiLiTableCfg entries from the stream.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            TiLiTableCfg _value = new TiLiTableCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a TianTiHeroAttrCfg table in ascending key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, TianTiHeroAttrCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, TianTiHeroAttrCfg> ot)
    {
        // Decodes a TianTiHeroAttrCfg table into an emptied ot.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            TianTiHeroAttrCfg _value = new TianTiHeroAttrCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a TimeReceiveCfg table as a count followed by pairs.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, TimeReceiveCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, TimeReceiveCfg> ot)
    {
        // Clears ot, then reads the TimeReceiveCfg entries.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            TimeReceiveCfg _value = new TimeReceiveCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a TowersStarsPrizeCfg table, count first.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, TowersStarsPrizeCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, TowersStarsPrizeCfg> ot)
    {
        // Rebuilds a TowersStarsPrizeCfg table from the stream.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            TowersStarsPrizeCfg _value = new TowersStarsPrizeCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Key and value are both primitives here, so both go through base.Marshal. For {1: 5}, the
    /// stream gets a count of 1, then ushort 1, then ushort 5.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, ushort> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            // The value is written with the ushort base overload, so the reader must read it back
            // as a ushort, as the method below does.
            base.Marshal(pair.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads ushort/ushort pairs. Both are read through base.UnMarshal into locals that start at
    /// zero.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<ushort, ushort> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            ushort _value = 0;
            base.UnMarshal(ref _key);
            // The zero start value is overwritten by the read. It only satisfies C#'s rule that a
            // variable passed by ref must be assigned first.
            base.UnMarshal(ref _value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Same as the ushort/ushort writer, except the value goes through the uint base overload.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, uint> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            base.Marshal(pair.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads pairs of a ushort key and a uint value. The value read must use the uint overload to
    /// match the writer.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<ushort, uint> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            uint _value = 0;
            base.UnMarshal(ref _key);
            base.UnMarshal(ref _value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a ZhengBaBossCfg table as a count followed by pairs.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ushort, ZhengBaBossCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ushort, ZhengBaBossCfg> ot)
    {
        // Empties ot and reads the ZhengBaBossCfg entries.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            ushort _key = 0;
            ZhengBaBossCfg _value = new ZhengBaBossCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// From here on the keys are uint, so base.Marshal writes them with the uint overload instead
    /// of the ushort one used above. The count itself is still written by PushBackCompactUint32.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, ArenaBonusConf> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads an ArenaBonusConf table with uint keys. Reading it with a ushort-keyed overload would
    /// read keys with the wrong width.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, ArenaBonusConf> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            // The key local is uint so that base.UnMarshal resolves to the uint overload.
            uint _key = 0;
            ArenaBonusConf _value = new ArenaBonusConf();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes an ArenaPurchaseConf table keyed by uint, count first.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, ArenaPurchaseConf> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, ArenaPurchaseConf> ot)
    {
        // Clears ot, then reads the uint-keyed ArenaPurchaseConf entries.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            uint _key = 0;
            ArenaPurchaseConf _value = new ArenaPurchaseConf();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes an AttributeGrowCfg table keyed by uint.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, AttributeGrowCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, AttributeGrowCfg> ot)
    {
        // Rebuilds the uint-keyed AttributeGrowCfg table from the stream.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            uint _key = 0;
            AttributeGrowCfg _value = new AttributeGrowCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a BattleDropInfo table keyed by uint, in ascending key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, BattleDropInfo> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, BattleDropInfo> ot)
    {
        // Replaces ot with the BattleDropInfo entries read from the stream.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            uint _key = 0;
            BattleDropInfo _value = new BattleDropInfo();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a BiaoCheCfg table keyed by uint.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, BiaoCheCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, BiaoCheCfg> ot)
    {
        // Decodes a BiaoCheCfg table into an emptied ot.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            uint _key = 0;
            BiaoCheCfg _value = new BiaoCheCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a DianJinCfg table keyed by uint, count first.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, DianJinCfg> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, DianJinCfg> ot)
    {
        // Clears ot, then reads the DianJinCfg entries.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            uint _key = 0;
            DianJinCfg _value = new DianJinCfg();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a DianJinLevel table keyed by uint.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, DianJinLevel> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<uint, DianJinLevel> ot)
    {
        // Rebuilds a DianJinLevel table from the stream.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            uint _key = 0;
            DianJinLevel _value = new DianJinLevel();
            base.UnMarshal(ref _key);
            this.UnMarshal(_value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a table whose values are EAttribute enum members. Each enum value is passed by value
    /// to this class's EAttribute overload.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, EAttribute> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }

    /// <summary>
    /// Reads uint keys paired with EAttribute values. Unlike the class-typed values above, the enum
    /// is read through a ref overload that replaces the local.
    /// </summary>
    public COctetsStream UnMarshal(SortedDictionary<uint, EAttribute> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; ++i)
        {
            uint _key = 0;
            // ATTR_LEVEL is only a starting value for the ref argument. The read on the next lines
            // overwrites it with the value from the stream.
            EAttribute _value = EAttribute.ATTR_LEVEL;
            base.UnMarshal(ref _key);
            // Enums are value types, so they cannot be filled in place the way class instances
            // are. The ref parameter is how the decoded value gets back into the local.
            this.UnMarshal(ref _value);
            ot.Add(_key, _value);
        }
        return this;
    }

    /// <summary>
    /// Writes a uint-keyed table of EGuildConstructType enum values. Each value goes by value to
    /// this class's overload for that enum, after its key.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<uint, EGuildConstructType> ot)
    {
        this.PushBackCompactUint32((uint)ot.Count);
        foreach (var pair in ot)
        {
            base.Marshal(pair.Key);
            this.Marshal(pair.Value);
        }
        return this;
    }
}
