/*
 * Holds one skill group record: a group ID, lists of skill, buff and strengthen IDs, a buff flag
 * and a show ID. Marshal writes these and UnMarshal reads them back in one fixed order. Clone
 * copies the record by writing it into a fresh stream and reading that into a new instance. Both
 * stream methods need a COctetsStream because of the cast they start with.
 */
using System.Collections.Generic;
using OBBENOR;

// SkillGroupConf
public class SkillGroupConf : CData
{
    // ID
    public ushort m_wGroupID;
    // SkillIDs
    public List<ushort> m_oSkillIDs;
    // BuffIDs
    public List<ushort> m_oBuffIDs;
    // isBuff
    public bool m_bIsBuff;
    // nShowID
    public ushort m_wShowID;
    // strengthenID
    public List<ushort> m_oStrengthenID;

    public SkillGroupConf()
    {
        m_wGroupID = 0;
        m_oSkillIDs = new List<ushort>();
        m_oBuffIDs = new List<ushort>();
        m_bIsBuff = false;
        m_wShowID = 0;
        m_oStrengthenID = new List<ushort>();
    }
    public override void Clear()
    {
        m_wGroupID = 0;
        // Clear empties the three ushort lists in place rather than replacing them, so UnMarshal,
        // which fills them without ref, still has lists to fill.
        m_oSkillIDs.Clear();
        m_oBuffIDs.Clear();
        m_bIsBuff = false;
        m_wShowID = 0;
        m_oStrengthenID.Clear();
    }
    public override CData CreateData() { return new SkillGroupConf();}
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
        os.Marshal(m_wGroupID);
        s.Marshal(m_oSkillIDs);
        s.Marshal(m_oBuffIDs);
        os.Marshal(m_bIsBuff);
        os.Marshal(m_wShowID);
        s.Marshal(m_oStrengthenID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream s = (COctetsStream)os;
        os.UnMarshal(ref m_wGroupID);
        s.UnMarshal(m_oSkillIDs);
        s.UnMarshal(m_oBuffIDs);
        os.UnMarshal(ref m_bIsBuff);
        os.UnMarshal(ref m_wShowID);
        s.UnMarshal(m_oStrengthenID);
        return os;
    }
}
