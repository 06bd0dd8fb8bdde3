/*
 * Removes a unit from the current scene by ID as message type 125. The single uint is written and
 * read through the interface. Process skips the call when there is no scene; otherwise it passes
 * the ID with a fixed -500 to Scene.RemoveUnit.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_RemoveUnitFromScene : CProtocol
{
    public const uint PROTOCOL_TYPE = 125u;

    /// <summary>
    /// The ID is given straight to the scene. The add notice, by contrast, first resolves its ID
    /// through the unit factory.
    /// </summary>
    public uint m_dwUnitID;

    public PtcG2CNtf_RemoveUnitFromScene()
        : base(125u)
    {
        m_dwUnitID = 0;
    }

    public override void Clear()
    {
        m_dwUnitID = 0;
    }

    public override bool IsCanCache()
    {
        return true;
    }

    public override CData CreateData()
    {
        return (new PtcG2CNtf_RemoveUnitFromScene());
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
        os.Marshal(this.m_dwUnitID);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref this.m_dwUnitID);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore ca = (CCore)pNetworkCallBack;
        if (ca.Scene != null)
        {
            ca.Scene.RemoveUnit(m_dwUnitID, -500);
        }
    }
} //Class_end
