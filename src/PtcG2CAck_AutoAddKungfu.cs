/*
 * Decodes protocol type 607: a result code, a uint template id and a map from EKungfuPos to uint,
 * in that order. On receipt Process pushes the map into the account's HeroDevelop data and then
 * refreshes the hero notice for the same template id.
 */
using System.Collections.Generic;
using OBBENOR;
using GameCore;

public class PtcG2CAck_AutoAddKungfu : CProtocol
{
    public const uint PROTOCOL_TYPE = 607u;
    public ECliRetCode m_eErrCode;
    public uint m_dwTemplateID;       // 英雄Id
    /// <summary>
    /// Keyed by slot; SortedDictionary enumerates entries in ascending EKungfuPos order.
    /// </summary>
    public SortedDictionary<EKungfuPos, uint> m_oKungfuInfo;

    public PtcG2CAck_AutoAddKungfu() : base(PROTOCOL_TYPE)
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwTemplateID = 0u;
        m_oKungfuInfo = new SortedDictionary<EKungfuPos, uint>();
    }
    public override void Clear()
    {
        m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        m_dwTemplateID = 0u;
        m_oKungfuInfo.Clear();
    }
    public override CData CreateData()
    {
        return new PtcG2CAck_AutoAddKungfu();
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
        oCOctetsStream.Marshal(m_oKungfuInfo);
        return os;
    }
    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream oCOctetsStream = (COctetsStream)os;
        oCOctetsStream.UnMarshal(ref m_eErrCode);
        ((IOctetsStream)oCOctetsStream).UnMarshal(ref m_dwTemplateID);
        oCOctetsStream.UnMarshal(m_oKungfuInfo);
        return os;
    }
    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        // The cast throws InvalidCastException unless the callback object is a CCore.
        CCore oCore = (CCore)pNetworkCallBack;
        // Applies the map whatever m_eErrCode holds, and UpdateKungfuInfo runs before the notice
        // refresh on the next line.
        oCore.GetAccount().HeroDevelop.UpdateKungfuInfo(m_dwTemplateID, m_oKungfuInfo);
        oCore.NoticeProcessor.UpdateHeroNotice(m_dwTemplateID);
    }
};
