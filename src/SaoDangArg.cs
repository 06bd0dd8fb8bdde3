/*
 * A plain data record of a map ID and a count, serialised as a 16-bit value followed by a 32-bit
 * value. It derives from CData rather than CProtocol, so it has no protocol type and no Process.
 */
using System.Runtime.InteropServices;
using OBBENOR;

public class SaoDangArg : CData {
	//地图ID
	public ushort m_wMapID = 0;
	//次数
	public uint m_dwCount = 0;

	public SaoDangArg() : base() {
	}

	public override void Clear()
	{
		m_wMapID = 0;
		m_dwCount = 0;
	}

	public override CData CreateData()
	{
		return new SaoDangArg();
	}

	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData tmpData = this.CreateData();
		// this is passed without a CData cast because the type already is a CData.
		tmpStream.Marshal( this );
		tmpStream.UnMarshal( tmpData );
		return tmpData;
	}

	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
	
		aOs.Marshal( m_wMapID );
		aOs.Marshal( m_dwCount );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
		
		aOs.UnMarshal( ref m_wMapID );
		aOs.UnMarshal( ref m_dwCount );

		return os;
	}
}
