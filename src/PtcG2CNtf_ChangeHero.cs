/*
 * Decodes message type 132, a system flag and a role template ID, and applies a hero change to the
 * current account. Marshal writes the bool and then the uint, and UnMarshal reads them in that
 * order. Both use only the interface, though the cast still throws for any other stream type.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_ChangeHero : CProtocol
{
    public const uint PROTOCOL_TYPE = 132u;

    public bool m_bIsSystem;
    public uint m_dwRoleTemplateID;

    public PtcG2CNtf_ChangeHero()
        : base(132u)
    {
        m_bIsSystem = false;
        m_dwRoleTemplateID = 0;
    }

    public override void Clear()
    {
        m_bIsSystem = false;
        m_dwRoleTemplateID = 0;
    }
    public override bool IsCanCache()
    {
        return true;
    }
    public override CData CreateData()
    {
        return (new PtcG2CNtf_ChangeHero());
    }

    public override CData Clone()
    {
        COctetsStream stream = new COctetsStream();
        CData data = this.CreateData();
        stream.Marshal(this);
        stream.UnMarshal(data);
        return data;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.Marshal(this.m_bIsSystem);
        os.Marshal(this.m_dwRoleTemplateID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref this.m_bIsSystem);
        os.UnMarshal(ref this.m_dwRoleTemplateID);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore ca = (CCore)pNetworkCallBack;
        // Without an account, the notice is dropped. Otherwise ChangeHero receives the template ID
        // and the flag, and its third argument is always true here.
        if (null != ca.Account)
        {
            ca.Account.ChangeHero(m_dwRoleTemplateID, m_bIsSystem, true);
        }
    }
}
