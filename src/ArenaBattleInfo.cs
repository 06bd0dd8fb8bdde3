/*
 * Carries one arena battle record: the opponent's head image, level, name and account ID, the
 * battle time, and four byte flags. Marshal and UnMarshal walk the fields in the same fixed order,
 * and Clone round-trips the record through a new COctetsStream to build an independent copy.
 */
using System;
using OBBENOR;
public class ArenaBattleInfo : CData
{
    public UInt32 m_dwHeadImageID = 0;
    public UInt16 m_wLevel = 0;
    public UInt32 m_dwBattleTime = 0;
    public string m_strEnemyName = String.Empty;
    public UInt64 m_qwEnemyAccountID = 0;
    public Byte m_btBeAttacked = 0;
    public Byte m_btBeWinner = 0;
    public Byte m_btIsRevenge = 0;
    public Byte m_btIsRead = 0;
    public ArenaBattleInfo()
    {
        m_dwHeadImageID = 0;
        m_wLevel = 0;
        m_dwBattleTime = 0;
        m_strEnemyName = String.Empty;
        m_qwEnemyAccountID = 0;
        m_btBeAttacked = 0;
        m_btBeWinner = 0;
        m_btIsRevenge = 0;
        m_btIsRead = 0;
    }

    public override void Clear()
    {
        m_dwHeadImageID = 0;
        m_wLevel = 0;
        m_dwBattleTime = 0;
        m_strEnemyName = String.Empty;
        m_qwEnemyAccountID = 0;
        m_btBeAttacked = 0;
        m_btBeWinner = 0;
        m_btIsRevenge = 0;
        m_btIsRead = 0;
    }
    
    public override CData CreateData()
    {
        return new ArenaBattleInfo();
    }
    
    /// <summary>
    /// A field added to the class but left out of Marshal and UnMarshal would come back from Clone
    /// at its constructor default.
    /// </summary>
    public override CData Clone()
    {
        COctetsStream os = new COctetsStream();
        CData roData = CreateData();
        os.Marshal(this);
        os.UnMarshal(roData);
        
        return roData;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        // The cast throws InvalidCastException if the stream is some other IOctetsStream; here it
        // is used only to write the name string.
        COctetsStream stream = (COctetsStream)os;
        os.Marshal(m_dwHeadImageID);
        os.Marshal(m_wLevel);
        os.Marshal(m_dwBattleTime);
        stream.Marshal(m_strEnemyName);
        os.Marshal(m_qwEnemyAccountID);
        os.Marshal(m_btBeAttacked);
        os.Marshal(m_btBeWinner);
        os.Marshal(m_btIsRevenge);
        os.Marshal(m_btIsRead);
        return os;
    }
    
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream stream = (COctetsStream)os;
        // Reads must mirror the write order in Marshal exactly, because each value is taken from
        // the stream in sequence.
        os.UnMarshal(ref m_dwHeadImageID);
        os.UnMarshal(ref m_wLevel);
        os.UnMarshal(ref m_dwBattleTime);
        os.UnMarshal(ref m_strEnemyName);
        os.UnMarshal(ref m_qwEnemyAccountID);
        os.UnMarshal(ref m_btBeAttacked);
        os.UnMarshal(ref m_btBeWinner);
        os.UnMarshal(ref m_btIsRevenge);
        os.UnMarshal(ref m_btIsRead);
        return os;
    }

}
