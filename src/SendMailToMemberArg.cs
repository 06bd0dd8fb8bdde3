/*
 * Holds a mail title and its content as a payload that derives from CData directly and has no
 * protocol type. The two strings are written and read through a COctetsStream, title first. Clone
 * copies the payload by marshalling into a fresh stream and unmarshalling into a new instance from
 * CreateData.
 */
using OBBENOR;
using GameCore;

public class SendMailToMemberArg : CData
{
    public string m_strTitle;               
    public string m_strContent;             

    public SendMailToMemberArg()
    {
        m_strTitle = string.Empty;
        m_strContent = string.Empty;
    }

    public override void Clear()
    {
        m_strTitle = string.Empty;
        m_strContent = string.Empty;
    }

    public override CData CreateData()
    {
        return new SendMailToMemberArg();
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
        // Title comes before content; swapping the order here but not in UnMarshal would put each
        // string into the other field.
        MarshalStream.Marshal(this.m_strTitle);
        MarshalStream.Marshal(this.m_strContent);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream UnMarshalStream = (COctetsStream)os;
        UnMarshalStream.UnMarshal(ref this.m_strTitle);
        UnMarshalStream.UnMarshal(ref this.m_strContent);
        return os;
    }
}
