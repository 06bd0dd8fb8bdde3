/*
 * Holds an ID and a list of SublimateLevelNode entries. Marshaling writes the ID and then the
 * whole node list through the COctetsStream, and Clone round-trips both into a new instance.
 */
using System.Collections.Generic;
using OBBENOR;

// SublimateCfg
public class SublimateCfg : CData
{
    // 唯一ID
    public ushort m_wID;
    // 花费数据节点
    public List<SublimateLevelNode> m_oNodes;

    public SublimateCfg()
    {
        m_wID = 0;
        m_oNodes = new List<SublimateLevelNode>();
    }
    public override void Clear()
    {
        m_wID = 0;
        m_oNodes.Clear();
    }
    public override CData CreateData() { return new SublimateCfg();}
    public override CData Clone()
    {
        COctetsStream beClone = new COctetsStream();
        CData clone = CreateData();
        beClone.Marshal((CData)this);
        beClone.UnMarshal(clone);
        return clone;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream s = (COctetsStream)os;
        os.Marshal(m_wID);
        s.Marshal(m_oNodes);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = (COctetsStream)os;
        os.UnMarshal(ref m_wID);
        // The node list is filled in place on the existing object. In a clone, that list is the
        // one created by the clone's own constructor.
        s.UnMarshal(m_oNodes);
        return os;
    }
}
