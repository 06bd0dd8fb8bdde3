/*
 * Builds a client unit from a decoded UnitInfo as message type 131. In guild boss maps it also
 * records the unit's account name. Process calls the unit factory first. The name is stored only
 * when a scene exists, its map type is EMT_GUILD_BOSS, the account ID is nonzero and the name is
 * nonempty.
 */
using GameCore;
using OBBENOR;

public class PtcG2CNtf_CreateUnit : CProtocol
{
    public const uint PROTOCOL_TYPE = 131u;

    public UnitInfo m_oUnitInfo;

    public PtcG2CNtf_CreateUnit()
        : base(131u)
    {
        m_oUnitInfo = new UnitInfo();
    }

    public override void Clear()
    {
        m_oUnitInfo.Clear();
    }

    public override CData CreateData()
    {
        return (new PtcG2CNtf_CreateUnit());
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
        stream.Marshal(this.m_oUnitInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        stream.UnMarshal(this.m_oUnitInfo);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CUnitFactory factory = ((CCore)pNetworkCallBack).UnitFactory;
        // Creating the unit does not place it in the scene. PtcG2CNtf_AddUnitToScene does that by
        // looking the ID up in this factory.
        CUnit u = factory.CreateUnit(m_oUnitInfo);

        CCore ca = (CCore)pNetworkCallBack;
        if (ca.Scene != null)
        {
            if (ca.Scene.MapCfg.MapType == EMapType.EMT_GUILD_BOSS)
            {
                // Both checks must pass, so a unit with account ID 0 or an empty name adds nothing
                // to the list.
                if (m_oUnitInfo.m_qwAccountID != 0
                    && m_oUnitInfo.m_strAccountName.Length > 0)
                {
                    ca.Account.AddAccountNameList(m_oUnitInfo.m_qwAccountID, m_oUnitInfo.m_strAccountName);
                }
            }
        }
    }
} //Class_end
