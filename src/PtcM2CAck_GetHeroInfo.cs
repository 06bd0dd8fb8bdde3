/*
 * Carries one HeroInfo record and a list of HeroRankInfo entries, marshalled in that order.
 * UnMarshal reads into the existing objects instead of replacing them. Process performs only the
 * cast and keeps neither value.
 */
using System.Collections.Generic;
using GameCore;
using OBBENOR;

/// <summary>
/// 获取排行榜信息，包括当前排行信息和阵营
/// </summary>
public class PtcM2CAck_GetHeroInfo : CProtocol
{
    public const uint PROTOCOL_TYPE = 678;

    //排行榜信息
    public HeroInfo m_oHeroInfo;

    //Yoke阵营的英雄，其中第一个是自己
    public List<HeroRankInfo> m_oYokeHeros;
    public PtcM2CAck_GetHeroInfo()
        : base(678)
    {
        this.m_oHeroInfo = new HeroInfo();
        // Both objects are created up front because UnMarshal and Clear work on them in place.
        this.m_oYokeHeros = new List<HeroRankInfo>();

    }

    public override void Clear()
    {
        // Clear resets the existing record and empties the existing list without allocating new
        // ones.
        this.m_oHeroInfo.Clear();
        this.m_oYokeHeros.Clear();

    }

    public override CData CreateData()
    {
        return new PtcM2CAck_GetHeroInfo();
    }

    public override CData Clone()
    {
        COctetsStream _os_ = new COctetsStream();
        CData ret = CreateData();

        _os_.Marshal(this);
        _os_.UnMarshal(ret);

        return ret;
    }

    public override IOctetsStream Marshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.Marshal(this.m_oHeroInfo);
        // The list goes out after the record, so UnMarshal must read the record first.
        _os_.Marshal(this.m_oYokeHeros);

        return os;
    }

    public override IOctetsStream UnMarshal(IOctetsStream os)
    {
        COctetsStream _os_ = (COctetsStream)os;

        _os_.UnMarshal(this.m_oHeroInfo);
        _os_.UnMarshal(this.m_oYokeHeros);

        return os;
    }

    public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
    {
        CCore _pCore = (CCore)pNetworkCallBack;
    }


}
