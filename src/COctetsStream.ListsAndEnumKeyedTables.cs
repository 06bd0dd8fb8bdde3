/*
 * Serializes and deserializes lists and enum-keyed sorted dictionaries on COctetsStream, and every
 * call returns the same stream so calls can be chained. Each container is written as a count
 * through PushBackCompactUint32, followed by its items in enumeration order. It is read back by
 * taking that count through PopFrontCompactUint32 and then reading exactly that many items.
 * Records and enum keys go through this object's own Marshal and UnMarshal overloads, while
 * numbers, bools and bytes go through the base class. A writer and its reader must therefore use
 * matching overloads, or the bytes will not line up. Each reader clears its target first and
 * creates a new instance for every element or value.
 */
using System;
using System.Collections.Generic;

public partial class COctetsStream : OBBENOR.IOctetsStream
{
    /// <summary>
    /// Writes the element count first so the reader knows how many RoleQueueInfo records follow,
    /// and an empty list produces only the count. ot.Count is evaluated before anything is pushed,
    /// so a null list throws without writing to the stream.
    /// </summary>
    public COctetsStream Marshal(List<RoleQueueInfo> ot)
    {
        // The (uint) cast loses nothing, because List.Count is never negative.
        PushBackCompactUint32((uint)ot.Count);
        // Elements go out in list index order, duplicates included, and UnMarshal rebuilds them in
        // that same order.
        foreach (RoleQueueInfo element in ot)
        {
            // Overload resolution picks this class's RoleQueueInfo overload, and it writes to this
            // same stream. The loop adds nothing between records, so each record's encoding
            // follows the previous one directly.
            this.Marshal(element);
        }
        // Returning this lets a caller chain the next Marshal call on the same stream.
        return this;
    }

    /// <summary>
    /// Reads back what the matching Marshal wrote: a count, then that many RoleQueueInfo records,
    /// appended in wire order.
    /// </summary>
    public COctetsStream UnMarshal(List<RoleQueueInfo> ot)
    {
        // Clearing first makes the decoded records replace whatever ot held before. If a read
        // throws partway, ot keeps only the records added before the failure.
        ot.Clear();
        // Initialized to zero so it is definitely assigned before being passed by ref. When the
        // decoded count is zero, the loop body never runs and ot stays empty.
        uint size = 0;
        PopFrontCompactUint32(ref size);
        // The counter is uint so it compares directly with the uint count. For example, a count of
        // 3 runs i = 0, 1 and 2.
        for (uint i = 0; i < size; i++)
        {
            // A new instance on each pass keeps every list entry a separate object. Reusing one
            // instance would make all entries refer to the last record read.
            RoleQueueInfo element = new RoleQueueInfo();
            // The record is filled in place through its reference, so no ref is needed, unlike the
            // primitive and enum reads further down.
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Uses the same layout as the RoleQueueInfo list: the count, then each ShopGoodsData record
    /// through this class's overload.
    /// </summary>
    public COctetsStream Marshal(List<ShopGoodsData> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (ShopGoodsData element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<ShopGoodsData> ot)
    {
        // Clears before reading, so a reused list ends up holding only the goods decoded from this
        // stream.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // A fresh ShopGoodsData per element keeps the entries from aliasing each other.
            ShopGoodsData element = new ShopGoodsData();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// The Skill lists that follow all share this shape. Only the element type, and therefore the
    /// record overload chosen for it, changes.
    /// </summary>
    public COctetsStream Marshal(List<SkillCharge> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (SkillCharge element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    /// <summary>
    /// Reads a SkillCharge count and then that many records, in the order SkillCharge Marshal wrote
    /// them.
    /// </summary>
    public COctetsStream UnMarshal(List<SkillCharge> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // Each SkillCharge is allocated fresh and filled by this class's overload before being
            // appended.
            SkillCharge element = new SkillCharge();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes the SkillDown count, then each record, so an empty list costs only the count.
    /// </summary>
    public COctetsStream Marshal(List<SkillDown> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (SkillDown element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<SkillDown> ot)
    {
        ot.Clear();
        uint size = 0;
        // The SkillDown count read here decides how many records are consumed from the stream.
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            SkillDown element = new SkillDown();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a SkillFloat list as a count followed by each record in index order.
    /// </summary>
    public COctetsStream Marshal(List<SkillFloat> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (SkillFloat element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<SkillFloat> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // A new SkillFloat per element, because the list stores references rather than copies
            // of the record.
            SkillFloat element = new SkillFloat();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a SkillForward list as a count, then each record.
    /// </summary>
    public COctetsStream Marshal(List<SkillForward> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (SkillForward element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<SkillForward> ot)
    {
        ot.Clear();
        uint size = 0;
        // Reads the count that SkillForward Marshal wrote, then exactly that many records.
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            SkillForward element = new SkillForward();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a SkillHeal list as a count, then each record in list order.
    /// </summary>
    public COctetsStream Marshal(List<SkillHeal> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (SkillHeal element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<SkillHeal> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // Each decoded SkillHeal is a separate object appended after ot has been cleared.
            SkillHeal element = new SkillHeal();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a SkillHit list as a count, then each record.
    /// </summary>
    public COctetsStream Marshal(List<SkillHit> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (SkillHit element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<SkillHit> ot)
    {
        ot.Clear();
        uint size = 0;
        // Reads the SkillHit count, then that many records, appended in wire order.
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            SkillHit element = new SkillHit();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a SkillHurt list as a count, then each record.
    /// </summary>
    public COctetsStream Marshal(List<SkillHurt> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (SkillHurt element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<SkillHurt> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // A fresh SkillHurt per element, filled in place by this class's overload.
            SkillHurt element = new SkillHurt();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a SkillInfo list as a count, then each record.
    /// </summary>
    public COctetsStream Marshal(List<SkillInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (SkillInfo element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<SkillInfo> ot)
    {
        // Clears first, so the SkillInfo list ends up holding exactly the decoded count of
        // entries.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            SkillInfo element = new SkillInfo();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a SpendYuanBaoRecord list as a count, then each record.
    /// </summary>
    public COctetsStream Marshal(List<SpendYuanBaoRecord> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (SpendYuanBaoRecord element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<SpendYuanBaoRecord> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // Each SpendYuanBaoRecord is created fresh so no two entries share state.
            SpendYuanBaoRecord element = new SpendYuanBaoRecord();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a StarBaoBoxInfo list as a count, then each record.
    /// </summary>
    public COctetsStream Marshal(List<StarBaoBoxInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (StarBaoBoxInfo element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<StarBaoBoxInfo> ot)
    {
        ot.Clear();
        uint size = 0;
        // Reads the StarBaoBoxInfo count, then exactly that many records.
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            StarBaoBoxInfo element = new StarBaoBoxInfo();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a SublimateLevelNode list as a count, then each node in index order, which UnMarshal
    /// preserves.
    /// </summary>
    public COctetsStream Marshal(List<SublimateLevelNode> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (SublimateLevelNode element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<SublimateLevelNode> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            SublimateLevelNode element = new SublimateLevelNode();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a SystemMsg list as a count, then each message record.
    /// </summary>
    public COctetsStream Marshal(List<SystemMsg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (SystemMsg element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<SystemMsg> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // A new SystemMsg per entry, filled by this class's overload and then appended.
            SystemMsg element = new SystemMsg();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a TaoHuaEnemyInfo list as a count, then each record.
    /// </summary>
    public COctetsStream Marshal(List<TaoHuaEnemyInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (TaoHuaEnemyInfo element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<TaoHuaEnemyInfo> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            TaoHuaEnemyInfo element = new TaoHuaEnemyInfo();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a TeamApplyInfo list as a count, then each record.
    /// </summary>
    public COctetsStream Marshal(List<TeamApplyInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (TeamApplyInfo element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<TeamApplyInfo> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            TeamApplyInfo element = new TeamApplyInfo();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a TeamMemberData list as a count, then each record.
    /// </summary>
    public COctetsStream Marshal(List<TeamMemberData> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (TeamMemberData element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<TeamMemberData> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            TeamMemberData element = new TeamMemberData();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a TeamMemberParticalData list as a count, then each record. Despite the similar name,
    /// it uses its own overload, separate from TeamMemberData.
    /// </summary>
    public COctetsStream Marshal(List<TeamMemberParticalData> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (TeamMemberParticalData element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<TeamMemberParticalData> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            TeamMemberParticalData element = new TeamMemberParticalData();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a TianTiRankAccountData list as a count, then each record in list order.
    /// </summary>
    public COctetsStream Marshal(List<TianTiRankAccountData> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (TianTiRankAccountData element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<TianTiRankAccountData> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            TianTiRankAccountData element = new TianTiRankAccountData();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a TianTiSeasonInfo list as a count, then each record.
    /// </summary>
    public COctetsStream Marshal(List<TianTiSeasonInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (TianTiSeasonInfo element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<TianTiSeasonInfo> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            TianTiSeasonInfo element = new TianTiSeasonInfo();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a TowersBuffValueInfo list as a count, then each record.
    /// </summary>
    public COctetsStream Marshal(List<TowersBuffValueInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (TowersBuffValueInfo element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<TowersBuffValueInfo> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            TowersBuffValueInfo element = new TowersBuffValueInfo();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Primitive elements go through the base class overload. For [10, 20, 30], the stream receives
    /// the count 3, then three ushort writes for 10, 20 and 30.
    /// </summary>
    public COctetsStream Marshal(List<ushort> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (ushort element in ot)
        {
            base.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<ushort> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // Starts at 0 only to satisfy definite assignment, and base.UnMarshal overwrites it
            // through the ref.
            ushort element = 0;
            base.UnMarshal(ref element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// This uint overload also writes the value lists of SortedDictionary&lt;EQuality,
    /// List&lt;uint&gt;&gt; further down.
    /// </summary>
    public COctetsStream Marshal(List<uint> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (uint element in ot)
        {
            base.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<uint> ot)
    {
        // Clearing here also matters when this method fills the value lists of the EQuality
        // dictionary.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            uint element = 0;
            base.UnMarshal(ref element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes each ulong through base.Marshal(ulong) after the count.
    /// </summary>
    public COctetsStream Marshal(List<ulong> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (ulong element in ot)
        {
            base.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<ulong> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // Starts at 0 only so the ref argument is assigned, and the base read replaces it.
            ulong element = 0;
            base.UnMarshal(ref element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Writes a UnitInfo list as a count, then each record through this class's overload.
    /// </summary>
    public COctetsStream Marshal(List<UnitInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (UnitInfo element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<UnitInfo> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // A fresh UnitInfo per element keeps every decoded unit a distinct object.
            UnitInfo element = new UnitInfo();
            this.UnMarshal(element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Each flag goes through base.Marshal(bool) on its own, so n flags produce the count plus n
    /// separate bool writes.
    /// </summary>
    public COctetsStream Marshal(List<bool> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (bool element in ot)
        {
            base.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<bool> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // false is only the initial value for the ref read.
            bool element = false;
            base.UnMarshal(ref element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Bytes are written one base.Marshal call at a time after the count, not as a single block
    /// copy.
    /// </summary>
    public COctetsStream Marshal(List<byte> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (byte element in ot)
        {
            base.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<byte> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            byte element = 0;
            base.UnMarshal(ref element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Each string is written after the count through this object's Marshal(string) overload.
    /// </summary>
    public COctetsStream Marshal(List<string> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (string element in ot)
        {
            this.Marshal(element);
        }
        return this;
    }

    public COctetsStream UnMarshal(List<string> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // string.Empty gives the ref argument a defined starting value, and the base read
            // replaces it.
            string element = string.Empty;
            base.UnMarshal(ref element);
            ot.Add(element);
        }
        return this;
    }

    /// <summary>
    /// Enumerating a SortedDictionary yields entries in ascending key order under its comparer, so
    /// equal contents always produce the same bytes whatever the insertion order. For {ATTR_LEVEL:
    /// 10}, it writes count 1, then ATTR_LEVEL through this class's enum overload, then 10 through
    /// base.Marshal(int).
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EAttribute, int> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EAttribute, int> element in ot)
        {
            // The key goes first and UnMarshal reads in the same key-then-value order. Swapping
            // either side would misread every entry after the count.
            this.Marshal(element.Key);
            base.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EAttribute, int> ot)
    {
        // Clearing first means the decoded map replaces any earlier entries rather than merging
        // with them.
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // ATTR_LEVEL is only the initial value for the ref read and is overwritten before use.
            EAttribute mapKey = EAttribute.ATTR_LEVEL;
            int mapValue = 0;
            this.UnMarshal(ref mapKey);
            base.UnMarshal(ref mapValue);
            // SortedDictionary.Add throws ArgumentException on a repeated key. A duplicate key in
            // the stream therefore aborts the read, leaving the earlier entries in ot.
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Record values go through this class's overload, so each entry is the key followed by that
    /// TowersBuffConf record's encoding.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EAttribute, TowersBuffConf> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EAttribute, TowersBuffConf> element in ot)
        {
            this.Marshal(element.Key);
            this.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EAttribute, TowersBuffConf> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            EAttribute mapKey = EAttribute.ATTR_LEVEL;
            // A new TowersBuffConf per entry keeps the dictionary values from sharing one object.
            TowersBuffConf mapValue = new TowersBuffConf();
            this.UnMarshal(ref mapKey);
            this.UnMarshal(mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Same key handling as the int-valued map, with each value written through base.Marshal(uint).
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EAttribute, uint> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EAttribute, uint> element in ot)
        {
            this.Marshal(element.Key);
            base.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EAttribute, uint> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // The initial key is overwritten by the enum read on the next lines.
            EAttribute mapKey = EAttribute.ATTR_LEVEL;
            uint mapValue = 0;
            this.UnMarshal(ref mapKey);
            base.UnMarshal(ref mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Writes channel-to-uint pairs in ascending channel order, each as the key then the value.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EChatChannel, uint> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EChatChannel, uint> element in ot)
        {
            this.Marshal(element.Key);
            base.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EChatChannel, uint> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // CC_WORLD is only the initial value, and the ref read replaces it.
            EChatChannel mapKey = EChatChannel.CC_WORLD;
            uint mapValue = 0;
            this.UnMarshal(ref mapKey);
            base.UnMarshal(ref mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Each entry is an EEquipPart key followed by the EquipData record written by this class's
    /// overload.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EEquipPart, EquipData> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EEquipPart, EquipData> element in ot)
        {
            this.Marshal(element.Key);
            this.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EEquipPart, EquipData> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            EEquipPart mapKey = EEquipPart.EQUIP_PART_NONE;
            // A fresh EquipData per entry, since the map stores references to the records.
            EquipData mapValue = new EquipData();
            this.UnMarshal(ref mapKey);
            this.UnMarshal(mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Each entry is an EGuildConstructType key followed by its GuildConstructConfig record.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EGuildConstructType, GuildConstructConfig> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EGuildConstructType, GuildConstructConfig> element in ot)
        {
            this.Marshal(element.Key);
            this.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EGuildConstructType, GuildConstructConfig> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            EGuildConstructType mapKey = EGuildConstructType.ECCT_NORMAL;
            GuildConstructConfig mapValue = new GuildConstructConfig();
            this.UnMarshal(ref mapKey);
            this.UnMarshal(mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Pairs each EGuildConstructType key with a uint value written through the base class.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EGuildConstructType, uint> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EGuildConstructType, uint> element in ot)
        {
            this.Marshal(element.Key);
            base.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EGuildConstructType, uint> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            EGuildConstructType mapKey = EGuildConstructType.ECCT_NORMAL;
            uint mapValue = 0;
            this.UnMarshal(ref mapKey);
            base.UnMarshal(ref mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Each entry is an EItemType key followed by its ItemTypeDBData record.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EItemType, ItemTypeDBData> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EItemType, ItemTypeDBData> element in ot)
        {
            this.Marshal(element.Key);
            this.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EItemType, ItemTypeDBData> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            EItemType mapKey = EItemType.ITEMTYPE_NONE;
            // A new ItemTypeDBData per entry, filled in place and then added under the decoded
            // key.
            ItemTypeDBData mapValue = new ItemTypeDBData();
            this.UnMarshal(ref mapKey);
            this.UnMarshal(mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Pairs each EKungfuPos key with a uint value, written in ascending key order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EKungfuPos, uint> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EKungfuPos, uint> element in ot)
        {
            this.Marshal(element.Key);
            base.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EKungfuPos, uint> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            EKungfuPos mapKey = EKungfuPos.KUNGFU_POS_NONE;
            uint mapValue = 0;
            this.UnMarshal(ref mapKey);
            base.UnMarshal(ref mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Each value is a single byte written through base.Marshal(byte) after its EMapType key.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EMapType, byte> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EMapType, byte> element in ot)
        {
            this.Marshal(element.Key);
            base.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EMapType, byte> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // EMT_HOME is only the initial value for the key read.
            EMapType mapKey = EMapType.EMT_HOME;
            byte mapValue = 0;
            this.UnMarshal(ref mapKey);
            base.UnMarshal(ref mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Each entry is an EOpenFeature key followed by its OpenFeatureCfg record.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EOpenFeature, OpenFeatureCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EOpenFeature, OpenFeatureCfg> element in ot)
        {
            this.Marshal(element.Key);
            this.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EOpenFeature, OpenFeatureCfg> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            EOpenFeature mapKey = EOpenFeature.FEATURE_MERIDIAN;
            OpenFeatureCfg mapValue = new OpenFeatureCfg();
            this.UnMarshal(ref mapKey);
            this.UnMarshal(mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Pairs each EOpenFeature key with a uint value through the base class.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EOpenFeature, uint> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EOpenFeature, uint> element in ot)
        {
            this.Marshal(element.Key);
            base.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EOpenFeature, uint> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            EOpenFeature mapKey = EOpenFeature.FEATURE_MERIDIAN;
            uint mapValue = 0;
            this.UnMarshal(ref mapKey);
            base.UnMarshal(ref mapValue);
            // A repeated feature key makes Add throw, after the earlier features have already been
            // stored.
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Each entry is an EQuality key followed by its AllEquip record.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EQuality, AllEquip> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EQuality, AllEquip> element in ot)
        {
            this.Marshal(element.Key);
            this.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EQuality, AllEquip> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            EQuality mapKey = EQuality.QUALITY_NONE;
            AllEquip mapValue = new AllEquip();
            this.UnMarshal(ref mapKey);
            this.UnMarshal(mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Each value is itself a list written through the List&lt;uint&gt; overload above. For
    /// {QUALITY_NONE: [7, 8]}, the stream gets outer count 1, the key, inner count 2, then 7 and 8.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EQuality, List<uint>> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EQuality, List<uint>> element in ot)
        {
            this.Marshal(element.Key);
            this.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EQuality, List<uint>> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            EQuality mapKey = EQuality.QUALITY_NONE;
            // A new list per entry is required because the List<uint> reader clears its argument.
            // Sharing one list would leave every key pointing at the last list decoded.
            List<uint> mapValue = new List<uint>();
            this.UnMarshal(ref mapKey);
            // Consumes this entry's inner count and elements, leaving the stream at the next key.
            this.UnMarshal(mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Each entry is an ERankType key followed by its RankInfo record, in ascending rank-type
    /// order.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<ERankType, RankInfo> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<ERankType, RankInfo> element in ot)
        {
            this.Marshal(element.Key);
            this.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<ERankType, RankInfo> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            ERankType mapKey = ERankType.ERT_RANK_NONE;
            RankInfo mapValue = new RankInfo();
            this.UnMarshal(ref mapKey);
            this.UnMarshal(mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


    /// <summary>
    /// Each entry is an EUnitType key followed by its RestrictionCfg record.
    /// </summary>
    public COctetsStream Marshal(SortedDictionary<EUnitType, RestrictionCfg> ot)
    {
        PushBackCompactUint32((uint)ot.Count);
        foreach (KeyValuePair<EUnitType, RestrictionCfg> element in ot)
        {
            this.Marshal(element.Key);
            this.Marshal(element.Value);
        }
        return this;
    }

    public COctetsStream UnMarshal(SortedDictionary<EUnitType, RestrictionCfg> ot)
    {
        ot.Clear();
        uint size = 0;
        PopFrontCompactUint32(ref size);
        for (uint i = 0; i < size; i++)
        {
            // EUT_INVALID is only the initial value, and the enum read replaces it before Add.
            EUnitType mapKey = EUnitType.EUT_INVALID;
            RestrictionCfg mapValue = new RestrictionCfg();
            this.UnMarshal(ref mapKey);
            this.UnMarshal(mapValue);
            ot.Add(mapKey, mapValue);
        }
        return this;
    }


}
