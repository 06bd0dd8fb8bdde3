/*
 * Applies one hero's info from the server. It first marks the template as newly obtained in hero
 * development and updates the account's hero data. It then refreshes notices by inserting the
 * hero, rebuilding the all-heroes notice and removing that template's recruit notice node.
 */
using System.Runtime.InteropServices;
using OBBENOR;
using GameCore;
using core;
using core.unit;

//每一个英雄的信息通知
public class PtcG2CNtf_UpdateHero : CProtocol {
	//协议类型
	public const uint PROTOCOL_TYPE = 119;

	//英雄信息
	public HeroInfo m_oHeroInfo = new HeroInfo();

	public PtcG2CNtf_UpdateHero() : base( PROTOCOL_TYPE ) {
	}

	public override void Clear()
	{
	m_oHeroInfo.Clear();
	}

	public override CData CreateData()
	{
		return new PtcG2CNtf_UpdateHero();
	}

	public override CData Clone()
	{
		COctetsStream tmpStream = new COctetsStream();
		CData tmpData = this.CreateData();
		tmpStream.Marshal( (CData)this );
		tmpStream.UnMarshal( tmpData );
		return tmpData;
	}

	public override IOctetsStream Marshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
	
		aOs.Marshal( m_oHeroInfo );

		return os;
	}

	public override IOctetsStream UnMarshal( IOctetsStream os )
	{
		COctetsStream aOs = (COctetsStream)os;
		
		aOs.UnMarshal( m_oHeroInfo );

		return os;
	}

	/// <summary>
	/// The order matters here: UpdateHeroInfo must run before InsertHero, and the recruit red-dot
	/// removal comes last, after the notice rebuild.
	/// </summary>
	public override void Process( INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
	{
		//英雄信息
		CCore oCore = (CCore)pNetworkCallBack;
		//更新英雄列表
		oCore.Account.HeroDevelop.UpdateFirstGetHero(m_oHeroInfo.m_dwTemplateID);

        //更新英雄属性
        oCore.Account.UpdateHeroInfo(m_oHeroInfo);
		//要先更新英雄信息。
		oCore.NoticeProcessor.InsertHero(m_oHeroInfo.m_dwTemplateID);
		//英雄招募
		oCore.NoticeProcessor.UpdateAllHerosNotice();
		//删除招募红点
		oCore.NoticeProcessor.RemoveNode((ENoticeType.NOTICE_TYPE_HERO_CALLING) , m_oHeroInfo.m_dwTemplateID);

	}
}
//@PROTOCOL_END
