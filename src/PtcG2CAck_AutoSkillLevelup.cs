/*
 * Decodes protocol type 603: a result code, a uint template id and a list of SkillInfo entries, in
 * that order. Process hands the id and list to HeroDevelop.UpdateSkillLevel on the account and
 * then refreshes the hero notice for that id.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcG2CAck_AutoSkillLevelup : CProtocol
{
    public const uint PROTOCOL_TYPE = 603u;
    public ECliRetCode m_eErrCode;
    public uint m_dwTemplateID;       // 英雄Id
    /// <summary>
    /// A List keeps insertion order and allows duplicate entries.
    /// </summary>
    public List<SkillInfo> m_oSkillLevel;
    public PtcG2CAck_AutoSkillLevelup() : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwTemplateID = 0u;
        m_oSkillLevel = new List<SkillInfo>();
    }
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwTemplateID = 0u;
        m_oSkillLevel.Clear();
    }
    public override CData CreateData()
    {
        return new PtcG2CAck_AutoSkillLevelup();
    }
    public override CData Clone()
    {
        COctetsStream oCOctetsStream = new COctetsStream();
        CData kCData = CreateData();
        oCOctetsStream.Marshal((CData)this);
        oCOctetsStream.UnMarshal(kCData);
        return kCData;
    }
    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream oCOctetsStream = (COctetsStream)os;
        oCOctetsStream.Marshal(m_eErrCode);
        ((IOctetsStream)oCOctetsStream).Marshal(m_dwTemplateID);
        // The list goes after the two scalars, and UnMarshal reads it at the same position.
        oCOctetsStream.Marshal(m_oSkillLevel);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCOctetsStream = (COctetsStream)os;
        oCOctetsStream.UnMarshal(ref m_eErrCode);
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwTemplateID);
        oCOctetsStream.UnMarshal(m_oSkillLevel);
        return os;
    }
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // Throws InvalidCastException if the callback object is not a CCore.
        CCore oCore = (CCore)pNetworkCallBack;
        // Runs whatever m_eErrCode holds, with the skill update first and the notice refresh
        // second.
        oCore.GetAccount().HeroDevelop.UpdateSkillLevel(m_dwTemplateID, m_oSkillLevel);
        oCore.NoticeProcessor.UpdateHeroNotice(m_dwTemplateID);
    }
};
