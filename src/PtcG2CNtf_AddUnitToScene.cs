/*
 * Places an already created unit into the current scene as message type 124. UnMarshal reads the
 * unit ID, a FloatVector3 position and a facing angle in Marshal's order. Process looks the ID up
 * in the unit factory. When both the unit and the scene exist, it adds the unit at that position
 * and facing.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_AddUnitToScene : CProtocol
{
    public const uint PROTOCOL_TYPE = 124u;

    public uint m_dwUnitID;
    public FloatVector3 m_oPos;
    public float m_fFaceTo;

    public PtcG2CNtf_AddUnitToScene()
        : base(124u)
    {
        m_dwUnitID = 0;
        m_oPos = new FloatVector3();
        m_fFaceTo = 0;
    }

    public override void Clear()
    {
        m_dwUnitID = 0;
        m_oPos.Clear();
        m_fFaceTo = 0;
    }

    public override CData CreateData()
    {
        return (new PtcG2CNtf_AddUnitToScene());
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
        stream.Marshal(this.m_oPos);
        os.Marshal(this.m_fFaceTo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref this.m_dwUnitID);
        stream.UnMarshal(this.m_oPos);
        os.UnMarshal(ref this.m_fFaceTo);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore ca = (CCore)pNetworkCallBack;
        CUnit u = ca.UnitFactory.GetUnit(m_dwUnitID);
        // If the factory does not know the ID, or there is no scene, the notice does nothing. So
        // the unit has to exist in the factory already, as PtcG2CNtf_CreateUnit arranges.
        if (u != null && ca.Scene != null)
        {
            ca.Scene.AddUnit(u, m_oPos, m_fFaceTo, true);
        }
    }
} //Class_end
