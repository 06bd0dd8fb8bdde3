/*
 * Defines three serializable config records that copy their fields to and from a COctetsStream in
 * a fixed order. In each class, the constructor and Clear zero every field, so a cleared instance
 * matches a new one. CreateData returns a fresh empty instance of the same class. Clone builds a
 * copy by marshalling this object into a new stream and then unmarshalling it into that fresh
 * instance, so a field reaches the copy only if both Marshal and UnMarshal handle it. Marshal and
 * UnMarshal must list the same fields in the same order.
 */
using System;
using OBBENOR;

/// <summary>
/// 铠?基本属性?置
/// </summary>
[Serializable]
public class KaiFengAttrCfg : CData
{
    /// <summary>
    /// Unsigned, unlike the thirteen signed int stats after it, so the stream writes and reads it
    /// with the uint overload.
    /// </summary>
    public uint m_dwID; // 唯一索引ID
    public int m_nHP; // HP
    public int m_nPhysicsAttack; // 物理攻击力
    public int m_nMagicalAttack; // 法??功力
    public int m_nPhysicsDefence; // 物理防御力
    public int m_nMagicalDefence; // 法??防力
    public int m_nMortalRate; // 致命率
    public int m_nMortalResistRate; // 忽???致命率
    public int m_nMortalAmplify; // 致命?害倍率
    public int m_nMortalReduction; // 致命?害?免
    public int m_nDashRate; // 格挡?
    public int m_nDashReduction; // 格挡?免
    public int m_nDamageResist; // 伤害??
    public int m_nDamageStrike; // 伤害穿透


    public KaiFengAttrCfg()
    {
        m_dwID = 0;
        m_nHP = 0;
        m_nPhysicsAttack = 0;
        m_nMagicalAttack = 0;
        m_nPhysicsDefence = 0;
        m_nMagicalDefence = 0;
        m_nMortalRate = 0;
        m_nMortalResistRate = 0;
        m_nMortalAmplify = 0;
        m_nMortalReduction = 0;
        m_nDashRate = 0;
        m_nDashReduction = 0;
        m_nDamageResist = 0;
        m_nDamageStrike = 0;
    }

    /// <summary>
    /// Zeroes the same fields as the constructor, so a reused instance carries no value from its
    /// last decode.
    /// </summary>
    public override void Clear()
    {
        m_dwID = 0;
        m_nHP = 0;
        m_nPhysicsAttack = 0;
        m_nMagicalAttack = 0;
        m_nPhysicsDefence = 0;
        m_nMagicalDefence = 0;
        m_nMortalRate = 0;
        m_nMortalResistRate = 0;
        m_nMortalAmplify = 0;
        m_nMortalReduction = 0;
        m_nDashRate = 0;
        m_nDashReduction = 0;
        m_nDamageResist = 0;
        m_nDamageStrike = 0;
    }

    public override CData CreateData()
    {
        return new KaiFengAttrCfg();
    }

    public override CData Clone()
    {
        // The copy goes through the wire format, not through field assignment: Marshal writes into
        // the stream, and UnMarshal reads the same bytes back into the instance from CreateData.
        var pipe = new COctetsStream();
        CData data = this.CreateData();
        pipe.Marshal(this);
        pipe.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast requires the caller to pass a COctetsStream; any other IOctetsStream fails
        // here.
        var pipe = (COctetsStream)os;
        // Writes one uint and then thirteen ints in declaration order; UnMarshal reads them back
        // in the same sequence.
        pipe.Marshal(this.m_dwID);
        pipe.Marshal(this.m_nHP);
        pipe.Marshal(this.m_nPhysicsAttack);
        pipe.Marshal(this.m_nMagicalAttack);
        pipe.Marshal(this.m_nPhysicsDefence);
        pipe.Marshal(this.m_nMagicalDefence);
        pipe.Marshal(this.m_nMortalRate);
        pipe.Marshal(this.m_nMortalResistRate);
        pipe.Marshal(this.m_nMortalAmplify);
        pipe.Marshal(this.m_nMortalReduction);
        pipe.Marshal(this.m_nDashRate);
        pipe.Marshal(this.m_nDashReduction);
        pipe.Marshal(this.m_nDamageResist);
        pipe.Marshal(this.m_nDamageStrike);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        var pipe = (COctetsStream)os;
        // The reads must match Marshal field for field; if two lines are swapped, each value lands
        // in the other field with no error.
        pipe.UnMarshal(ref m_dwID);
        pipe.UnMarshal(ref m_nHP);
        pipe.UnMarshal(ref m_nPhysicsAttack);
        pipe.UnMarshal(ref m_nMagicalAttack);
        pipe.UnMarshal(ref m_nPhysicsDefence);
        pipe.UnMarshal(ref m_nMagicalDefence);
        pipe.UnMarshal(ref m_nMortalRate);
        pipe.UnMarshal(ref m_nMortalResistRate);
        pipe.UnMarshal(ref m_nMortalAmplify);
        pipe.UnMarshal(ref m_nMortalReduction);
        pipe.UnMarshal(ref m_nDashRate);
        pipe.UnMarshal(ref m_nDashReduction);
        pipe.UnMarshal(ref m_nDamageResist);
        pipe.UnMarshal(ref m_nDamageStrike);

        return os;
    }
}

/// <summary>
/// 铠?属性?置?型
/// </summary>
[Serializable]
public class KaiFengAttrTypeCfg : CData
{
    public uint m_dwRoleID; // 角色ＩＤ
    public uint m_dwTypeID; // 品??


    public KaiFengAttrTypeCfg()
    {
        m_dwRoleID = 0;
        m_dwTypeID = 0;
    }

    public override void Clear()
    {
        m_dwRoleID = 0;
        m_dwTypeID = 0;
    }

    public override CData CreateData()
    {
        return new KaiFengAttrTypeCfg();
    }

    public override CData Clone()
    {
        var pipe = new COctetsStream();
        CData data = this.CreateData();
        pipe.Marshal(this);
        pipe.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        var pipe = (COctetsStream)os;
        pipe.Marshal(this.m_dwRoleID);
        pipe.Marshal(this.m_dwTypeID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        var pipe = (COctetsStream)os;
        pipe.UnMarshal(ref m_dwRoleID);
        pipe.UnMarshal(ref m_dwTypeID);

        return os;
    }
}


/// <summary>
/// 铠?副本奖?表
/// </summary>
[Serializable]
public class KaiFengReward : CData
{
    /// <summary>
    /// A ushort, so the count ranges from 0 to 65535 and goes through the ushort overload on the
    /// stream.
    /// </summary>
    public ushort m_wEnemyHeadCount; // 杀敌??
    public uint m_dwDropID; // 奖?物品套?ID


    public KaiFengReward()
    {
        m_wEnemyHeadCount = 0;
        m_dwDropID = 0;
    }

    public override void Clear()
    {
        m_wEnemyHeadCount = 0;
        m_dwDropID = 0;
    }

    public override CData CreateData()
    {
        return new KaiFengReward();
    }

    public override CData Clone()
    {
        var pipe = new COctetsStream();
        CData data = this.CreateData();
        pipe.Marshal(this);
        pipe.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        var pipe = (COctetsStream)os;
        // Writes the ushort count before the uint drop id; UnMarshal reads them in that order, and
        // changing either field type changes which overload runs on both sides.
        pipe.Marshal(this.m_wEnemyHeadCount);
        pipe.Marshal(this.m_dwDropID);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        var pipe = (COctetsStream)os;
        pipe.UnMarshal(ref m_wEnemyHeadCount);
        pipe.UnMarshal(ref m_dwDropID);

        return os;
    }
}
