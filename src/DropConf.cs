/*
 * Describes one drop table entry keyed by m_wDropID: base gold and its random offset, m_wYuanBao
 * with its offset, stamina, guild contribution, lower and upper bounds on the number of rolls, a
 * loss parameter and the list of DropItemConf candidates. The class only carries and serializes
 * these values; nothing here rolls or applies them. Marshal and UnMarshal walk the same eleven
 * fields in the same order, with the item list between the loss parameter and guild contribution,
 * and Clone depends on that match.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class DropConf : OBBENOR.CData
{
    public DropConf() : base()
    {
        m_wDropID = 0;
        m_nGold = 0;
        m_wGoldOffset = 0;
        m_wYuanBao = 0;
        m_wYuanBaoOffset = 0;
        m_dwTili = 0;
        m_btLoopLowerLimit = 0;
        m_btLoopUpperLimit = 0;
        // Its field comment gives the loss parameter a range of 0 to 1; the constructor and Clear
        // both start it at 0.
        m_dLossParam = 0;
        m_oVecDropsItem = new List<DropItemConf>();
        m_dwGuildContribution = 0;
    }
    public override void Clear()
    {
        m_wDropID = 0;
        m_nGold = 0;
        m_wGoldOffset = 0;
        m_wYuanBao = 0;
        m_wYuanBaoOffset = 0;
        m_dwTili = 0;
        m_btLoopLowerLimit = 0;
        m_btLoopUpperLimit = 0;
        m_dLossParam = 0;
        m_oVecDropsItem.Clear();
        m_dwGuildContribution = 0;
    }
    public override CData CreateData()
    {
        return new DropConf();
    }
    public override CData Clone()
    {
        COctetsStream s = new COctetsStream();
        CData n = CreateData();

        s.Marshal(this);
        s.UnMarshal(n);
        return n;
    }
    /// <summary>
    /// This write order is the wire layout; a new field must go at the same position in UnMarshal
    /// or every later field is read at the wrong offset.
    /// </summary>
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        os.Marshal(m_wDropID);
        os.Marshal(m_nGold);
        os.Marshal(m_wGoldOffset);
        os.Marshal(m_wYuanBao);
        os.Marshal(m_wYuanBaoOffset);
        os.Marshal(m_dwTili);
        os.Marshal(m_btLoopLowerLimit);
        os.Marshal(m_btLoopUpperLimit);
        os.Marshal(m_dLossParam);
        s.Marshal(m_oVecDropsItem);
        os.Marshal(m_dwGuildContribution);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = os as COctetsStream;
        os.UnMarshal(ref m_wDropID);
        os.UnMarshal(ref m_nGold);
        os.UnMarshal(ref m_wGoldOffset);
        os.UnMarshal(ref m_wYuanBao);
        os.UnMarshal(ref m_wYuanBaoOffset);
        os.UnMarshal(ref m_dwTili);
        os.UnMarshal(ref m_btLoopLowerLimit);
        os.UnMarshal(ref m_btLoopUpperLimit);
        os.UnMarshal(ref m_dLossParam);
        s.UnMarshal(m_oVecDropsItem);
        os.UnMarshal(ref m_dwGuildContribution);
        return os;
    }
    public ushort m_wDropID;  //掉落表ID
    public int m_nGold;  //金币
    public ushort m_wGoldOffset;  //金币随机波动
    public ushort m_wYuanBao;  
    public ushort m_wYuanBaoOffset;  
    public uint m_dwTili;  //体力
    /// <summary>
    /// Both roll limits are bytes, so each ranges from 0 to 255.
    /// </summary>
    public byte m_btLoopLowerLimit;  //最少投次数
    public byte m_btLoopUpperLimit;  //最大投次数
    public double m_dLossParam;  //无掉落损失参数(0-1)
    public List<DropItemConf> m_oVecDropsItem;  
    public uint m_dwGuildContribution;  //公会贡献值
}
