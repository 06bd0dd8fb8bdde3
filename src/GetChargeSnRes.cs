/*
 * Carries the single string m_strChargeSn as a response; it is the only field written and read.
 * Clone copies it by marshaling into a new COctetsStream and unmarshaling into a fresh instance.
 */
using OBBENOR;

public class GetChargeSnRes : CData
{
    public string m_strChargeSn;

	public GetChargeSnRes()
	{
        m_strChargeSn = string.Empty;
	}

	public override void Clear()
	{
        m_strChargeSn = string.Empty;
	}

	public override CData CreateData()
	{
		return new GetChargeSnRes();
	}

    public override CData Clone()
    {
        COctetsStream oOs = new COctetsStream();
        CData oData = CreateData();
        oOs.Marshal(this);
        oOs.UnMarshal(oData);
        return oData;
    }

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        oOs.Marshal(m_strChargeSn);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream oOs = (COctetsStream)os;
        // The field is passed by ref so the stream can assign a new string reference to it.
        oOs.UnMarshal(ref m_strChargeSn);
		return os;
	}
}
