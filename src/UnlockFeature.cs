/*
 * Two serializable records. UnlockFeatureCfg describes one entry with an ID, title and description
 * strings, two enum types, three int parameters and two uint IDs; UnlockFeatureInfo holds a set of
 * uint IDs. Fields move through the stream in declaration order. Integers use the IOctetsStream
 * overloads, while enums and collections use COctetsStream's own overloads. Clone in each type
 * serializes into a fresh COctetsStream and reads back into a new instance from CreateData.
 */
using OBBENOR;
using GameCore;
public class UnlockFeatureCfg : CData
{

	public uint m_dwID;
	public string m_strTitle;
	public string m_strDescription;
	public EUnlockFeatureType m_eUnlockType;
	public EOpenFeature m_eFeatureType;
	/// <summary>
	/// Three signed parameters, carried without any interpretation in this class.
	/// </summary>
	public int m_nParam1;
	public int m_nParam2;
	public int m_nParam3;
	public uint m_dwDropID;
	public uint m_dwShowID;

	public UnlockFeatureCfg()
	{
		m_dwID = (uint)0;
		m_strTitle = "";
		m_strDescription = "";
		// Defaults are Feature and FEATURE_MERIDIAN. Clear resets to these same members, so a
		// cleared entry marshals with them.
		m_eUnlockType = EUnlockFeatureType.Feature;
		m_eFeatureType = EOpenFeature.FEATURE_MERIDIAN;
		m_nParam1 = (int)0;
		m_nParam2 = (int)0;
		m_nParam3 = (int)0;
		m_dwDropID = (uint)0;
		m_dwShowID = (uint)0;
	}

	public override void Clear()
	{
		m_dwID = (uint)0;
		m_strTitle = "";
		m_strDescription = "";
		m_eUnlockType = EUnlockFeatureType.Feature;
		m_eFeatureType = EOpenFeature.FEATURE_MERIDIAN;
		m_nParam1 = (int)0;
		m_nParam2 = (int)0;
		m_nParam3 = (int)0;
		m_dwDropID = (uint)0;
		m_dwShowID = (uint)0;
	}

	public override CData CreateData()
	{
		return new UnlockFeatureCfg();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData pReturnValue = CreateData();
		temp.Marshal((CData)this);
		temp.UnMarshal(pReturnValue);
		return pReturnValue;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).Marshal(m_dwID);
		// The order is ID, title, description, unlock type, feature type, then the five integers;
		// UnMarshal must follow it exactly.
		thisTemp.Marshal(m_strTitle);
		thisTemp.Marshal(m_strDescription);
		thisTemp.Marshal(m_eUnlockType);
		thisTemp.Marshal(m_eFeatureType);
		((IOctetsStream)thisTemp).Marshal(m_nParam1);
		((IOctetsStream)thisTemp).Marshal(m_nParam2);
		((IOctetsStream)thisTemp).Marshal(m_nParam3);
		((IOctetsStream)thisTemp).Marshal(m_dwDropID);
		((IOctetsStream)thisTemp).Marshal(m_dwShowID);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwID);
		((IOctetsStream)thisTemp).UnMarshal(ref m_strTitle);
		((IOctetsStream)thisTemp).UnMarshal(ref m_strDescription);
		thisTemp.UnMarshal(ref m_eUnlockType);
		thisTemp.UnMarshal(ref m_eFeatureType);
		((IOctetsStream)thisTemp).UnMarshal(ref m_nParam1);
		((IOctetsStream)thisTemp).UnMarshal(ref m_nParam2);
		((IOctetsStream)thisTemp).UnMarshal(ref m_nParam3);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwDropID);
		((IOctetsStream)thisTemp).UnMarshal(ref m_dwShowID);
		return os;
	}
}

public class UnlockFeatureInfo : CData
{

	/// <summary>
	/// SortedSet keeps the IDs unique and ascending, so adding an ID that is already present leaves
	/// the set unchanged.
	/// </summary>
	public SortedSet<uint> m_oGivenIDs;

	public UnlockFeatureInfo()
	{
		m_oGivenIDs = new SortedSet<uint>();
	}

	public override void Clear()
	{
		m_oGivenIDs.Clear();
	}

	public override CData CreateData()
	{
		return new UnlockFeatureInfo();
	}

	public override CData Clone()
	{
		COctetsStream temp = new COctetsStream();
		CData pReturnValue = CreateData();
		temp.Marshal((CData)this);
		temp.UnMarshal(pReturnValue);
		return pReturnValue;
	}

	public override IOctetsStream Marshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		thisTemp.Marshal(m_oGivenIDs);
		return os;
	}

	public override IOctetsStream UnMarshal(IOctetsStream os)
	{
		COctetsStream thisTemp = (COctetsStream)os;
		// Fills the existing set object rather than assigning a new one.
		thisTemp.UnMarshal(m_oGivenIDs);
		return os;
	}
}
