/*
 * Holds a result code and a ushort map ID as a CData payload, serialized in that order through a
 * COctetsStream. Clone copies the payload by a marshal and unmarshal round trip.
 */
using OBBENOR;
using GameCore;

public class SingleChallengeRes : CData
{
    public ECliRetCode m_eResult;               
    public ushort m_wMapID;                 

    public SingleChallengeRes()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        // Success with a zero map ID is the default, and Clear restores it.
        m_wMapID = 0;
    }

    public override void Clear()
    {
        m_eResult = ECliRetCode.ECRC_SUCCESS;
        m_wMapID = 0;
    }

    public override CData CreateData()
    {
        return new SingleChallengeRes();
    }
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData other = this.CreateData();

        os.Marshal(this);
        os.UnMarshal(other);
        return other;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream MarshalStream = (COctetsStream)os;
        MarshalStream.Marshal(this.m_eResult);
        // Result first, then map ID; UnMarshal reads them in the same order, and changing only one
        // side would misread the stream.
        MarshalStream.Marshal(this.m_wMapID);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        UnMarshalStream.UnMarshal(ref this.m_eResult);
        UnMarshalStream.UnMarshal(ref this.m_wMapID);
        return os;
    }
}
