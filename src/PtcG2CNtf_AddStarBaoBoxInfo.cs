/*
 * Decodes message type 417: a chapter ID, a difficulty and a StarBaoBoxInfo record. It passes all
 * three to the campaign processor. The two ushorts go through the interface and the record through
 * the COctetsStream cast, in the same order on both sides. There is no IsCanCache override here,
 * so the base class's answer applies.
 */
using OBBENOR;
using GameCore;

public class PtcG2CNtf_AddStarBaoBoxInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 417u;

    public ushort m_wChapterID;
    public ushort m_wDifficult;
    public StarBaoBoxInfo m_oStarBaoBoxInfo;

    public PtcG2CNtf_AddStarBaoBoxInfo()
        : base(417u)
    {
        m_wChapterID = 0;
        m_wDifficult = 0;
        // The nested record is allocated once; Clear empties it rather than replacing it.
        m_oStarBaoBoxInfo = new StarBaoBoxInfo();
    }

    public override void Clear()
    {
        m_wChapterID = 0;
        m_wDifficult = 0;
        m_oStarBaoBoxInfo.Clear();
    }

    public override CData CreateData()
    {
        return (new PtcG2CNtf_AddStarBaoBoxInfo());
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
        os.Marshal(this.m_wChapterID);
        os.Marshal(this.m_wDifficult);
        stream.Marshal(this.m_oStarBaoBoxInfo);
        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        os.UnMarshal(ref this.m_wChapterID);
        os.UnMarshal(ref this.m_wDifficult);
        stream.UnMarshal(this.m_oStarBaoBoxInfo);
        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore ca = (CCore)pNetworkCallBack;
        // Chapter and difficulty are passed to OnAddStarBaoBoxInfo as raw ushorts, in that order,
        // along with the decoded record.
        ca.GetCampaign().OnAddStarBaoBoxInfo(m_wChapterID, m_wDifficult, m_oStarBaoBoxInfo);
    }
} //Class_end
