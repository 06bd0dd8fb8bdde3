/*
 * A serializable map from string keys to string values, kept in a SortedDictionary, so keys are
 * unique and enumerate in order by Comparer<string>.Default. Marshal and UnMarshal hand the whole
 * map to COctetsStream, and Clone round-trips it through a fresh stream.
 */
using GameCore;
using OBBENOR;

public class TutorialProgressInfo : CData {

	public System.Collections.Generic.SortedDictionary<string,string> m_oprogress;

	public TutorialProgressInfo() {
		m_oprogress = new System.Collections.Generic.SortedDictionary<string,string>();
    }

	public override void Clear() {
		m_oprogress.Clear();
    }

	public override CData CreateData() {
		return new TutorialProgressInfo();
    }

	public override CData Clone() {
		COctetsStream temp = new COctetsStream();
		CData pReturnValue = this.CreateData();
		temp.Marshal((CData)this);
		temp.UnMarshal(pReturnValue);
		return pReturnValue;
    }

	public override IOctetsStream Marshal(IOctetsStream os) {
		COctetsStream thisTemp = (COctetsStream)os;
		thisTemp.Marshal(m_oprogress);
		return os;
    }

	public override IOctetsStream UnMarshal(IOctetsStream os) {
		COctetsStream thisTemp = (COctetsStream)os;
		// Fills the existing dictionary object rather than replacing the field.
		thisTemp.UnMarshal(m_oprogress);
		return os;
    }

}
