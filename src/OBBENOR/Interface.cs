/*
 * Declares the contracts that connect a networking layer to a battle game core: compression,
 * tabular config reading, Lua calls, file reading, TCP links, session-level protocol sending and
 * receiving, and the area, buff, message, skill, trigger, script and unit abstractions. At the TCP
 * level every link is identified by a uint link ID, and that same ID comes back through
 * ITcpCallBack. The session level adds ulong session IDs, uint protocol and RPC IDs, and lists of
 * handler delegates stored per ID. The script interfaces form one chain, IStatement to IExpression
 * to IFunction to IUndoableFunction, so every function can also be executed as a statement and
 * read as a value.
 */
using System;
using System.Collections.Generic;

namespace OBBENOR
{
    /////////////////////////////////////////////////////////////////////////////////
    public interface ICompressor
    {
        /// <summary>
        /// The overloads differ only in their parameters: the whole input array, an input range
        /// given by dwBegin and dwCount, or that range plus a start offset in output; each overload
        /// returns an int.
        /// </summary>
        int Compress(byte[] input, byte[] output);
        int Compress(byte[] input, int dwBegin, int dwCount, byte[] output);
        int Compress(byte[] input, int dwBegin, int dwCount, byte[] output, int dwOutPutBegin);

        /// <summary>
        /// UnCompress mirrors the three Compress shapes exactly, so an implementation has to supply
        /// all six methods even if some forward to others.
        /// </summary>
        int UnCompress(byte[] input, byte[] output);
        int UnCompress(byte[] input, int dwBegin, int dwCount, byte[] output);
        int UnCompress(byte[] input, int dwBegin, int dwCount, byte[] output, int dwOutputBegin);
    }

    /// <summary>
    /// Cells are addressed by a row number and a column title string, and GetFieldNameToIndex
    /// exposes the title-to-index lookup. Each typed getter comes as a pair: one returns the value
    /// directly with a default to fall back on, the other returns a bool and delivers the value
    /// through an out parameter.
    /// </summary>
    public interface ITabFile
    {
        int GetRowCount();
        int GetColCount();
        int GetFieldNameToIndex(string strFieldName);

        /// <summary>
        /// The lowercase names Getsbyte and Getbyte stand as declared; implementers must match them
        /// exactly, since interface members are matched by their exact name.
        /// </summary>
        sbyte  Getsbyte( int dwRow, string strTitle, sbyte btDefaultValue );
        bool   Getsbyte( int dwRow, string strTitle, sbyte btDefaultValue, out sbyte btValue );
        byte   Getbyte( int dwRow, string strTitle, byte btDefaultValue );
        bool   Getbyte( int dwRow, string strTitle, byte btDefaultValue, out byte btValue );
        short  GetInt16( int dwRow, string strTitle, short wDefaultValue );
        bool   GetInt16( int dwRow, string strTitle, short wDefaultValue, out short wValue );
        ushort GetUInt16( int dwRow, string strTitle, ushort wDefaultValue );
        bool   GetUInt16( int dwRow, string strTitle, ushort wDefaultValue, out ushort wValue );
        int    GetInt32( int dwRow, string strTitle, int dwDefaultValue );
        bool   GetInt32( int dwRow, string strTitle, int dwDefaultValue, out int dwValue );
        uint   GetUInt32( int dwRow, string strTitle, uint dwDefaultValue );
        bool   GetUInt32(int dwRow, string strTitle, uint dwDefaultValue, out uint dwValue);
        float  GetFloat( int dwRow, string strTitle, float fDefaultValue );
        bool   GetFloat( int dwRow, string strTitle, float fDefaultValue, out float fValue );
        double GetDouble( int dwRow, string strTitle, double dDefaultValue );
        bool   GetDouble( int dwRow, string strTitle, double dDefaultValue, out double dValue );
        string GetUtf16String( int dwRow, string strTitle, string strDefaultValue );
        bool   GetUtf16String( int dwRow, string strTitle, string strDefaultValue, out string strValue );
        /// <summary>
        /// Unlike the other pairs, both Boolean overloads return bool, so the overloads are told
        /// apart only by the extra out parameter.
        /// </summary>
        bool   GetBoolean( int dwRow, string strTitle, bool dDefaultValue );
        bool   GetBoolean( int dwRow, string strTitle, bool dDefaultValue, out bool bValue );
    }

    /////////////////////////////////////////////////////////////////////////////////
    public interface IAiCallBack
    {
        int GetTickCount();
    }

    /// <summary>
    /// Two input paths are declared: ReadFile returns the file content as a string, and
    /// ReadOctetsFile fills a caller-supplied IOctetsStream and reports success as a bool.
    /// </summary>
    public interface IFileReader
    {
        string ReadFile(string strPath);
        bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream);
    }

    /////////////////////////////////////////////////////////////////////////////////

    public enum EVariableType
    {
        /// <summary>
        /// Members are numbered implicitly (EVT_NUMBER 0, EVT_STRING 1), so EVT_COUNT equals 2, the
        /// number of real members before it; a new type has to go before EVT_COUNT to keep that
        /// true.
        /// </summary>
        EVT_NUMBER = 0,
        EVT_STRING,
        EVT_COUNT,
    }

    public interface ILuaCallBack
    {
        /// <summary>
        /// Arguments and results are passed as untyped object values, so callers have to cast what
        /// CallLuaFunction returns, and the params array lets them list arguments inline.
        /// </summary>
        bool SetLuaGlobalVariable(string strVariableName, object val);
        object[] CallLuaFunction(string strFuncName, params object[] oArgs);
        /// <summary>
        /// Takes a function value as object instead of a name, so a function fetched earlier can be
        /// called again without looking its name up.
        /// </summary>
        object[] CallLuaFunctionByHandle(object oFunc, params object[] oArgs);
        bool DoLuaFile(string strLuaFile);
        bool DoLuaString(string strLua);
    }

    /////////////////////////////////////////////////////////////////////////////////

    internal enum ETcpEventType
    {
        /// <summary>
        /// Implicit numbering gives ETET_CONNECT 1, ETET_CLOSE_LINK 2 and ETET_RECV 3, which leaves
        /// 0 for the invalid marker, so a default-initialised field reads as ETET_INVALID.
        /// </summary>
        ETET_INVALID = 0,
        ETET_CONNECT,
        ETET_CLOSE_LINK,
        ETET_RECV,
    }

    /// <summary>
    /// Each callback carries the uint link ID that ITcpProcessor.Connect returns, so one receiver
    /// can tell many links apart.
    /// </summary>
    public interface ITcpCallBack
    {
        void OnClose(uint dwTcpLinkID);
        void OnConnect(uint dwTcpLinkID);
        /// <summary>
        /// Received bytes come with an explicit length, so an implementation has to read nLen bytes
        /// and not rely on pData.Length.
        /// </summary>
        void OnRecv(uint dwTcpLinkID, byte[] pData, int nLen);
    }

    public interface ITcpProcessor
    {
        /// <summary>
        /// Init takes both the callback receiver and a CTimerMgr, so an implementation has no way
        /// to report events or run timers until Init has been called.
        /// </summary>
        bool Init(ITcpCallBack pTcpCallBack, CTimerMgr pTimerMgr);
        void UnInit();

        //thread safe
        bool HasLink(uint dwTcpLinkID);

        //block function
        uint Connect(uint dwRemoteIP, ushort wRemotePort, uint dwMsecTimerOut);
        /// <summary>
        /// Send and Close are addressed by the link ID that Connect returned, and HasLink can check
        /// that ID first.
        /// </summary>
        bool Send(uint dwTcpLinkID, byte[] pData, int nLen);
        /// <summary>
        /// The default for bForce is fixed by this declaration for calls made through
        /// ITcpProcessor: C# takes optional values from the static type at the call site, so such
        /// calls pass false whatever default an implementing class declares.
        /// </summary>
        bool Close(uint dwTcpLinkID, bool bForce = false);

        //thread safe
        uint ProcessMessage(uint dwCount);
        /// <summary>
        /// Returns a framework IPEndPoint, so the remote address and port come back as one object.
        /// </summary>
        System.Net.IPEndPoint GetRemoteInfo(uint dwTcpLinkID);
    }

    /////////////////////////////////////////////////////////////////////////////////

    //!!! 为了保证xls文件中的协议ID在多次生成TLV协议文件不会出现protocolId发生变化，手动生成protocolId
    public enum ESystemProtocolID 
    {
        /// <summary>
        /// Every member has an explicit value from 1 to 10 and none is 0, so
        /// default(ESystemProtocolID) matches no named member; a new ID must not reuse any of these
        /// numbers.
        /// </summary>
        PTC_ID_KEEP_LIVE = 1,
        PTC_ID_LOCAL_SERVER_ID = 2,
        PTC_ID_SEND_SESSION_ID = 3,
        PTC_ID_SESSION_RECONNECT_SUCCESS = 4,
        PTC_ID_NEW_SESSION_CONNECT_SUCCESS = 5,
        PTC_ID_CLOSE_SESSION = 6,
        PTC_ID_SESSION_CLOSED_NOTIFY = 7,
        PTC_ID_KEEP_LIVE_ACK = 8,
        /// <summary>
        /// PTC_REQ_RECV_PTC_SEQ and PTC_ACK_RECV_PTC_SEQ pair with
        /// INetworkCallBack.OnProcessPtcReqRecvSeq and OnProcessPtcAckRecvSeq, which exchange the
        /// sequence number of the last protocol received.
        /// </summary>
        PTC_REQ_RECV_PTC_SEQ = 9,
        PTC_ACK_RECV_PTC_SEQ = 10,
    }

    /////////////////////////////////////////////////////////////////////////////////

    internal interface IProtocolFormatProcessor
    {
        /// <summary>
        /// The first two Send overloads carry a session ID, a protocol ID and a sequence number,
        /// and differ only in whether the body is an IOctetsStream or a CData; the later overloads
        /// pass only a stream or raw bytes.
        /// </summary>
        bool Send(ulong qwSessionID, CProtocolProcessor pProtocolProcessor, uint dwProtocolID, IOctetsStream roOctetsStream, uint dwPtcSeq);
        bool Send(ulong qwSessionID, CProtocolProcessor pProtocolProcessor, uint dwProtocolID, CData roProtocolData, uint dwPtcSeq);
        bool Send(CProtocolProcessor pProtocolProcessor, IOctetsStream roSendStream);
        /// <summary>
        /// Takes a start index and length into pData instead of a whole array, and a flag that says
        /// whether the bytes still need decrypting.
        /// </summary>
        void _OnRecv(CProtocolProcessor pProtocolProcessor, byte[] pData, int nBeginIndex, int nLen, bool bNeedDecrypt);
        bool Send(CProtocolProcessor pProtocolProcessor, byte[] strStream);
    }

    /////////////////////////////////////////////////////////////////////////////////

    public interface INetServerProcessor
    {
        //初始化init
        bool Init(INetworkCallBack pNetworkCallBack, IProtocolCfgMgr pProtocolCfgMgr, CTimerMgr pTimerMgr, IOctetsStream pOctetsStream, bool bNotProcessProtocol);

        //UnInit
        void UnInit();

        //主动连接
        uint Connect(bool bStreamLink, uint dwIP, ushort wPort, uint dwMsecTimerOut, bool bCompress=false, bool bEncrypt=false, COctets oEncryptKey = null);

        //主动断线重连
        uint SessionConnect(ulong qwSessionID, uint dwIP, ushort wPort, uint dwMsecTimerOut, bool bCompress=false, bool bEncrypt=false, COctets oEncryptKey = null);

        //连接关闭
        bool SessionCloseByTcpLinkID(uint dwTcpLinkID);

        //会话关闭
        bool SessionCloseBySessionID(ulong qwSessionID);

        //根据SessionID取得对应的TCPLinkID
        uint GetTcpLinkIDBySessionID(ulong qwSessionID);

        //连接关闭
        bool Close(uint dwTcpLinkID);

        //发送协议
        bool Send(uint dwTcpLinkID, CProtocol roProtocol, uint dwPtcSeq);

        //call rpc
        bool CallRpc(uint dwTcpLinkID, uint dwRpcType, CData roArg, uint dwPtcSeq);

        //call lua rpc
        bool CallLuaRpc(uint dwTcpLinkID, uint dwRpcID, uint dwRpcTimeOut, string strRpcName, IOctetsStream roOctetsStream, uint dwPtcSeq);
        
        //call lua delay rpc
        uint DelayRpc(uint dwRpcID, uint dwTcpLinkID, uint dwRpcHandle, uint dwTimeOut);

        //Message处理
        uint ProcessMessage(uint dwCount);

        //reply lua rpc result
        bool ReplyDelayRpc(uint dwDelayRpcID, CData roRes);

        //set keep live
        void SetKeepLiveTime(uint dwKeepLiveTime);
        /// <summary>
        /// The keep-live, send keep-live and wait-reply times are each a uint with a matching
        /// getter and setter; the interface gives no unit for them.
        /// </summary>
        void SetSendKeepLiveTime(uint dwSendKeepLiveTime);
        uint GetKeepLiveTime();
        uint GetSendKeepLiveTime();
        uint GetPtcWaitReplyTime();
        void SetPtcWaitReplyTime(uint dwPtcWaitReplyTime);

        //发送协议出来
        bool Send(uint dwTcpLinkID, uint dwPtcID, IOctetsStream roOctetsStream, uint dwPtcSeq);
        bool Send(uint dwTcpLinkID, string strStream);

        //print信息
        void Print();

        //添加删除add协议回调函数
        void AddProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate);
        /// <summary>
        /// Handlers are kept as a list per protocol ID, so one ID can have several delegates;
        /// Remove takes the same delegate that was added, and Get returns the current list for that
        /// ID.
        /// </summary>
        void RemoveProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate);
        List<ProtocolHandlerDelegate> GetProtocolHandlerDelegate(uint dwProtocolID);

        //添加删除发送协议回调函数
        void AddBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate);
        /// <summary>
        /// Before-send and after-send handlers each have their own Add, Remove and Get trio keyed
        /// by protocol ID, matching the handler methods on IProtocolCfgMgr.
        /// </summary>
        void RemoveBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate);
        List<SendProtocolHandlerDelegate> GetBeforeSendProtocolHandlerDelegate(uint dwProtocolID);
        void AddAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate);
        void RemoveAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate);
        List<SendProtocolHandlerDelegate> GetAfterSendProtocolHandlerDelegate(uint dwProtocolID);

        //添加删除rpc　回调函数
        void AddRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate);
        /// <summary>
        /// RPC handlers are keyed by RPC ID using the same Add, Remove and Get pattern as protocol
        /// handlers.
        /// </summary>
        void RemoveRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate);
        List<RpcHandlerDelegate> GetRpcHandlerDelegate(uint dwRpcID);

        //get address info
        bool GetAddressInfoByTcpLinkID(uint dwTcpLinkID, out uint dwIP, out ushort wPort);

        //get protocol info mgr
        CProtocolInfoMgr GetProtocolInfoMgr();
    }

    /////////////////////////////////////////////////////////////////////////////////

    public interface IProtocolCfgMgr
    {
        /// <summary>
        /// The protocol IDs a side sends and receives come back as SortedSet&lt;uint&gt;, so each
        /// ID appears once and enumeration runs in ascending order.
        /// </summary>
        SortedSet<uint> GetSendProtocolInfo();
        SortedSet<uint> GetRecvProtocolInfo();
        /// <summary>
        /// Templates are returned in SortedDictionary maps keyed by ID, so enumerating them goes in
        /// ascending ID order, and each ID maps to one template.
        /// </summary>
        SortedDictionary<uint, CProtocol> GetAllProtocolTemplate();
        SortedDictionary<uint, CRpc> GetAllRpcTemplate();

        //执行协议的时候回调指定的对象，以及添加删除协议回调对象
        void AddProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate);
        /// <summary>
        /// Declares the same handler registration methods as INetServerProcessor, and
        /// INetServerProcessor.Init receives an IProtocolCfgMgr.
        /// </summary>
        void RemoveProtocolHandlerDelegate(uint dwProtocolID, ProtocolHandlerDelegate oProtocolHandlerDelegate);
        List<ProtocolHandlerDelegate> GetProtocolHandlerDelegate(uint dwProtocolID);

        //添加删除发送协议回调函数
        void AddBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate);
        void RemoveBeforeSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate);
        List<SendProtocolHandlerDelegate> GetBeforeSendProtocolHandlerDelegate(uint dwProtocolID);
        void AddAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate);
        void RemoveAfterSendProtocolHandlerDelegate(uint dwProtocolID, SendProtocolHandlerDelegate oProtocolHandlerDelegate);
        List<SendProtocolHandlerDelegate> GetAfterSendProtocolHandlerDelegate(uint dwProtocolID);

        //添加删除rpc　回调函数
        void AddRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate);
        void RemoveRpcHandlerDelegate(uint dwRpcID, RpcHandlerDelegate oRpcHandlerDelegate);
        List<RpcHandlerDelegate> GetRpcHandlerDelegate(uint dwRpcID);
    }

    /// <summary>
    /// 执行协议对应的回调包括：协议，扩展协议
    /// </summary>
    public delegate void ProtocolHandlerDelegate(uint dwProtocolID, object oProtocol, object oExtendProtocol);

    /// <summary>
    /// 回调发送协议
    /// </summary>
    public delegate void SendProtocolHandlerDelegate(uint dwProtocolID, object oProtocol);

    /// <summary>
    /// 处理rpc调用，返回的是参数，返回结果，返回扩展结果
    /// </summary>
    public delegate void RpcHandlerDelegate(uint dwProtocolID, object oArg, object oRes, object oExtendRes);
    /////////////////////////////////////////////////////////////////////////////////

    public interface INetworkCallBack
    {
        //会话建立回调
        void OnSessionConnect(uint dwTcpLinkID, ulong qwSessionID);

        //断线重连成功回调
        void OnSessionReConnect(uint dwTcpLinkID, uint dwIP, ushort wPort);

        //会话关闭回调
        void OnSessionClose(uint dwTcpLinkID, ulong qwSessionID);

        //关闭的回调
        void OnClose(uint dwTcpLinkID, ulong qwSessionID, out bool bNeedReConnect);

        //连接成功
        void OnConnect(uint dwTcpLinkID, ulong qwSessionID, uint dwPtcSeq);

        //收到数据处理
        void OnRecvStream(uint dwTcpLinkID, byte[] strStream);

        //处理请求发送端发送的最后收到的ptc seq命令
        void OnProcessPtcReqRecvSeq(uint dwTcpLinkID);

        //处理请求端返回的最后处理的ptc seq命令
        void OnProcessPtcAckRecvSeq(uint dwTcpLinkID, uint dwPtcSeq);

        //取得接收的ptc序号
        uint GetPtcRecvSeq(uint dwTcpLinkID);

        //recv ptc
        void OnRecvPtc();
        /// <summary>
        /// Returns whether the protocol with this sequence number may be accepted, and reports
        /// through bHasRecv whether it was already received; as with OnClose's bNeedReConnect, C#
        /// requires an implementation to assign every out parameter before it returns.
        /// </summary>
        bool CanRecvPtc(uint dwTcpLinkID, uint dwPtcSeq, out bool bHasRecv);

        //call lua function
        object[] CallLuaFunction(string strFuncName, params object[] oArgs);
    }
}

/// <summary>
/// 塔防战斗，区域接口
/// </summary>
namespace core.area
{
    /// <summary>
    /// Values are implicit, from Circle 0 to BattleRole 9; inserting a member shifts the numbers of
    /// every member after it.
    /// </summary>
    public enum EAreaType
    {
        Circle = 0,                         //圆
        Pie,                                //扇
        Rectangle,                          //矩形
        Ring,                               //环
        Sector,                             //椭扇
        Universe,                           //全场
        LastArea,                           //末尾形状
        MultiArea,                          //集合形状
        SingleUnit,                         //单体目标

        BattleRole,                         //选择队伍内的所有角色进行arg1 arg2 为最大回合数和最小回合数
    }
    /// <summary>
    /// An area is described by its type, a centre point and a direction.
    /// </summary>
    public interface IArea
    {
        EAreaType Type { get; }
        FloatVector3 Center { get; }
        float Direction { get; }
        /// <summary>
        /// Takes a radius as well as a position, so the test can cover a body with a size and not
        /// just a single point.
        /// </summary>
        bool Contains(FloatVector3 pos, float radius);
    }
}

/// <summary>
/// buff接口
/// </summary>
namespace core.buff
{
    using core.trigger;
    using GameCore;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Implicit values give Skill 0, Buff 1 and Other 2, so a default-valued field reads as Skill;
    /// the Description attributes carry the display texts shown in the source.
    /// </summary>
    [Serializable]
    [Description("状态来源")]
    public enum EBuffSource
    {
        [Description("技能")]
        Skill,
        [Description("状态")]
        Buff,
        [Description("其他")]
        Other,
    }

    public interface IBuffWrapper
    {
        /// <summary>
        /// Each event passes the wrapper itself, so one handler can serve many buffs and still tell
        /// which one fired.
        /// </summary>
        event Action<IBuffWrapper> OnBuffStarted;
        event Action<IBuffWrapper> OnBuffStarting;
        event Action<IBuffWrapper> OnBuffStopped;

        /// <summary>
        /// The unit that added the buff is exposed both as a CUnit and as a uint ID.
        /// </summary>
        CUnit AddByUnit { get; }
        uint AddByUnitID { get; }

        Buff Buff { get; }
        BuffList BuffList { get; }
        uint Duration { get; }
        bool IsRunning { get; }
        uint LeftTime { get; }
        /// <summary>
        /// Level is the only settable property here, and Reset takes both the old and the new
        /// level, so a level change can be applied relative to the previous value.
        /// </summary>
        ushort Level { get; set; }

        CUnit Owner { get; }
        core.script.Runtime Runtime { get; }
        bool Resetting { get; }

        void Start();
        void Stop();

        void Reset(ushort oldLevel, ushort newLevel);

        void InstallTrigger(Trigger trigger);
    }

}

namespace core.message
{
    /// <summary>
    /// Values run without gaps from SkillBegin 0 to PrintErrCode 0x8a (138), written partly in
    /// decimal and partly in hex; for example ChangeHeroCDStart 30 is followed by LearnKungfu 0x1f,
    /// which is 31.
    /// </summary>
    public enum MessageType
    {
        SkillBegin = 0,
        SkillEnd = 1,
        SkillHit = 2,
        SkillHurt = 3,
        ScaleSkillTime = 4,
        SkillStateChanged = 5,
        SkillHeal = 6,
        SkillDash = 7,
        SkillHitBack = 8,
        SkillHitFly = 9,
        SkillCharge = 10,
        SkillDown = 11,
        SkillFloat = 12,
        SkillForward = 13,
        SkillSectionEnd = 14,
        SkillHitCombo = 15,
        SkillCastingBegin = 16,
        SkillCastingEnd = 17,
        SkillCastingCancelled = 18,
        SkillCastingInterrupted = 19,
        SkillAbsort = 20,
        SkillInvincible = 21,
        MapSkill = 22,
        UnmapSkill = 23,
        AttributeChanged = 24,
        UnitDied = 25,
        SyncUnitInfo = 26,
        FlyingBody = 27,
        CutScene = 28,
        Chat = 29,

        ChangeHeroCDStart = 30,
        LearnKungfu = 0x1f,
        KungfuLevelup = 0x20,
        KungfuCompound = 0x21,
        HeroLevelup = 0x22,
        EquipLevelup = 0x23,
        EquipRefining = 0x24,
        SuitAttrChanged = 0x25,
        HeroEvolution = 0x26,
        SkillLevelup = 0x27,
        /// <summary>
        /// 40 is the decimal form of 0x28 and sits between SkillLevelup 0x27 (39) and BuySkillPoint
        /// 0x29 (41); the other decimal entries in this run, such as FailCampaign 50 and Lottery
        /// 80, fit the sequence the same way.
        /// </summary>
        SkillPointChanged = 40,
        BuySkillPoint = 0x29,
        HeroCalling = 0x2a,
        MeridianUp = 0x2b,
        Enchant = 0x2c,
        TaskList = 0x2d,
        TaskStateChange = 0x2e,
        TaskDataChange = 0x2f,
        TaskDrawPrizeResult = 0x30,
        SuccessCampaign = 0x31,
        FailCampaign = 50,
        FinishRoomSceneGroup = 0x33,
        FinishRoomSceneRegion = 0x34,
        PlayerOperate = 0x35,
        HeroChange = 0x36,
        BuyTiLiResult = 0x37,
        AddMail = 0x38,
        GetMailAttachment = 0x39,
        ReadMail = 0x3a,
        DeleteMail = 0x3b,
        UpdateShopGoods = 60,
        RefreshShopGoods = 0x3d,
        BuyShopGoodsResult = 0x3e,
        ShopListChange = 0x3f,
        RenameAccount = 0x40,
        SetHeadImageID = 0x41,
        SetSex = 0x42,
        DianJinResult = 0x43,
        SaoDangResult = 0x44,
        SceneTimeout = 0x45,
        FinishScene = 70,
        OpenBoxBoxResult = 0x47,
        AccountGuildContributionChange = 0x48,
        GetRankList = 0x49,
        GetTheFirstRank = 74,
        GetRankInfo = 0x4b,
        ChatMsgComing = 0x4c,
        ChannelBlockInfoUpdate = 0x4d,
        SystemMsgComing = 0x4e,
        AiText = 0x4f,
        Lottery = 80,
        BuyArenaFightTimes = 0x51,
        ResetArenaFightCD = 0x52,
        GetArenaMatchInfo = 0x53,
        UpdateArenaBattleInfo = 0x54,
        SetArenaTeam = 0x55,
        BuyZhengBaTimes = 0x56,
        AttackBoss = 0x57,
        GetZhengBaInfo = 0x58,
        KillBossAddTimes = 0x59,
        FriendListUpdate = 90,
        FriendApplierUpdate = 0x5b,
        BlackAccountListUpdate = 0x5c,
        RecommandedFriendsUpdate = 0x5d,
        AfterApplyForFriend = 0x5e,
        AfterAckFriendApplication = 0x5f,
        AfterAddBlackList = 0x60,
        AppliedForFriendMessage = 0x61,
        RemoveFriendReturn = 0x62,
        MyGuildDataUpdated = 0x63,
        GuildListForApplyUpdated = 100,
        GuildMsgListUpdated = 0x65,
        GuildApplierListUpdated = 0x66,
        ApplyForGuildFinish = 0x67,
        GuildForApplyByNameReturn = 0x68,
        CreateGuildReturn = 0x69,
        ApplyForGuildReturn = 0x6a,
        ProcessApplicationForGuildReturn = 0x6b,
        KickoutGuildMemberReturn = 0x6c,
        LeaveGuildReturn = 0x6d,
        ChangeGuildMemberTitleReturn = 110,
        TransferGuildLeaderReturn = 0x6f,
        DismissGuildReturn = 0x70,
        ChangeGuildNoticeReturn = 0x71,
        ChangeGuildSettingReturn = 0x72,
        PriorHero = 0x73,
        StatusChanged = 0x74,
        BuffStart = 0x75,
        BuffStop = 0x76,
        BuffDOT = 0x77,
        BuffImmunize = 120,
        BuffReset = 0x79,
        ScaleUnit = 0x7a,
        NextRegion = 0x7b,
        NextGroup = 0x7c,
        ChangeEnChou = 0x7d,
        NewNpcWave = 0x7e,
        SaoDangEnChou = 0x7f,
        GroupClear = 0x80,
        OnCanMove = 0x81,
        EnterTaoHua = 130,
        RefreshTaoHua = 0x83,
        CheckBaoBox = 0x84,
        CheckBigBaoBox = 0x85,
        AfterOpenHigh = 0x86,
        UnitRigid = 0x87,
        ChangeFraction = 0x88,
        LevelGoodsBought = 0x89,
        PrintErrCode = 0x8a,
        /// <summary>
        /// 0x8b is 139, one more than PrintErrCode 0x8a, so it equals the count of message kinds
        /// from 0 to 138; a new kind needs the next free value and this one raised to match.
        /// </summary>
        MessageTypeCount = 0x8b,
    }

    /// <summary>
    /// Handlers receive the Message object itself, so the message kind and its data come from that
    /// object.
    /// </summary>
    public delegate void MessageHandlerDelegate(Message msg);

}

namespace core.process
{
    /// <summary>
    /// Implicit values start at Ready 0, so a new or default-initialised state reads as Ready;
    /// Succeeded, Failed and Aborted follow Running and Paused.
    /// </summary>
    public enum ProcessState
    {
        Ready = 0,
        Running,
        Paused,
        Succeeded,
        Failed,
        Aborted
    }
    /// <summary>
    /// Changed and changing notifications have separate delegate types, each taking a sender and
    /// its own argument class.
    /// </summary>
    public delegate void ProcessStateChangedEventHandler(object sender, ProcessStateChangedEventArgs e);
    public delegate void ProcessStateChangingEventHandler(object sender, ProcessStateChangingEventArgs e);

}

namespace core.script.expression
{
    using core.script.statement;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Because it extends IStatement, every expression can also be run through Execute, and it adds
    /// a read-only Value.
    /// </summary>
    public interface IExpression : IStatement
    {
        object Value { get;  }

    }
}

namespace core.script.expression
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Value is write-only here; a class that also implements IExpression can meet both interfaces
    /// with a single property that has both get and set.
    /// </summary>
    public interface ILValueExpr
    {
        object Value { set; }
    }
}

// Interfaces
namespace core.script.function
{
    using core.script.expression;
    using System;
    using System.Collections.Generic;

    public interface IFunction : IExpression
    {
        /// <summary>
        /// Parameters come in as expressions, not evaluated values, and Init reports through its
        /// return value whether it accepted them.
        /// </summary>
        bool Init(IExpression[] parameters);
    }
}

namespace core.script.function
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Combines ICloneable with IFunction, and Do and Undo both receive the Runtime, so any state
    /// an undo needs has to be kept by the function object or reached through the Runtime.
    /// </summary>
    public interface IUndoableFunction : ICloneable, IFunction
    {
        void Do(Runtime rt);
        void Undo(Runtime rt);
    }
}

// Interfaces
namespace core.script.statement
{
    using System;
    using System.Collections.Generic;

    public interface IStatement
    {
        /// <summary>
        /// Execute is the single entry point for statements, and every expression, function and
        /// undoable function gets it through inheritance.
        /// </summary>
        void Execute(Runtime rt);
    }
}

namespace core.script.expression
{
    using System;

    /// <summary>
    /// Implicit values run from LT 0 to IN 6, and IN compares one value against a list, unlike the
    /// other six binary comparisons.
    /// </summary>
    public enum ECompareOperator
    {
        LT,     //<
        LTEQ,   //<=
        EQ,     //==
        NE,     //!=
        GT,     //>
        GTEQ,   //>=
        IN      //in, example: a in [b, c, d]
    }
}
namespace core.skill
{
    using GameCore;
    using core.message;
    using core.process;
    using core.unit;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Count is 3, the number of real cool-down kinds before it, and has to stay last.
    /// </summary>
    public enum CoolDownType
    {
        Shared = 0,
        Custom,
        Skill,
        Count
    }

    /// <summary>
    /// 技能学习接口
    /// </summary>
    public interface ILearnedSkill : IUnitComponent
    {
        /// <summary>
        /// The before-hit events pass the other CUnit, while the hit events pass the full
        /// SkillHitMessage.
        /// </summary>
        event Action<CUnit> OnBeforeHit;
        event Action<SkillHitMessage> OnHit;
        event Action<CUnit> OnBeforeBeHit;
        event Action<SkillHitMessage> OnBeHit;
        event Action<CUnit> OnKill;

        /// <summary>
        /// One exclusive skill process can exist, while inclusive skills are kept in a list; the
        /// cast methods return a CastSkillProcess for the skill they start.
        /// </summary>
        CastSkillProcess ExclusiveSkill { get; }
        List<CastSkillProcess> InclusiveSkills { get; }
        bool CanCast(ushort id);
        CastSkillProcess CastSkill(ushort id);
        CastSkillProcess CastNextSkill(ushort id);
        CastSkillProcess CastSkillImmediately(ushort id);
        /// <summary>
        /// Unlike the other cast methods, the server variant takes the level and an acceleration
        /// value from the caller.
        /// </summary>
        CastSkillProcess CastServerSkill(ushort id, ushort level, float acceleration);
        void ResponseServerRequest(ushort id);
        void CastNextSkill();
        bool CancelSkill(ushort id);
        bool CancelSkill();
        bool InterruptSkill();
        bool CancelNextSkill();
        bool LearnSkill(ushort id, ushort level);
        void MapSkill(ushort oldID, ushort newID);
        void UnmapSkill(ushort id);

        //获得技能映射后的有效技能ID
        Skill GetRealSkill(ushort id);
        /// <summary>
        /// Skills are addressed by ushort IDs here, and GetRealSkill returns the skill the ID maps
        /// to after MapSkill has been applied.
        /// </summary>
        ushort GetSkillLevel(ushort id);
        bool HasLearnedSkill(ushort id);
        uint CurrentSP(ushort id);
        uint TotalSP(ushort id);
        void AddSP(uint value);
        void AddSP(ushort id, uint value);
        bool ConsumeSP(ushort id);

        void OnBeforeAttack(CUnit target);
        /// <summary>
        /// The depth default of 0 applies to calls made through ILearnedSkill, since C# takes
        /// optional values from the static type at the call site.
        /// </summary>
        void OnAttack(SkillHitMessage msg, int depth = 0);
        void OnBeforeBeAttacked(CUnit caster);
        void OnBeAttacked(SkillHitMessage msg);
    }

    /// <summary>
    /// Implicit values give Client 0, Server 1 and Parent 2; because the enum is marked
    /// Serializable, reordering members changes the numbers stored for existing values.
    /// </summary>
    [Serializable]
    public enum SkillSource
    {
        Client,
        Server,
        /// <summary>
        /// A stage begun by a parent skill; SkillProtocolSender sends nothing for it.
        /// </summary>
        Parent
    }
}


namespace core.trigger
{
    /// <summary>
    /// Takes no arguments and returns bool, so the condition has to read whatever state it checks
    /// by itself when it is invoked.
    /// </summary>
    public delegate bool TimerTriggerCondition();
    /// <summary>
    /// Values run from Timer 0 to BeHealed 16, which puts Count at 17, the number of trigger kinds,
    /// and new kinds go before it.
    /// </summary>
    public enum TriggerType
    {
        Timer,                  // 定时
        AttributeChanged,       // 侠客属性变化
        AttributeRange,         // 侠客属性满足范围
        EnteredScene,           // 侠客进入场景
        LeavingScene,           // 侠客离开场景
        UnitDied,               // 侠客死亡
        Probability,            // 几率触发
        UnitStatusChanged,      // 侠客状态变化
        SkillBeforeHit,         // 技能攻击前
        SkillHit,               // 技能攻击
        SkillBeforeBeHit,       // 技能被攻击前
        SkillBeHit,             // 技能被攻击
        BuffStarting,           // buff过程开始
        BuffStarted,            // buff开始
        BuffStopped,            // buff停止
        KillUnit,               // 击杀单位
        BeHealed, 
        Count
    }
}

namespace core.unit {
    using core.buff;
    using core.script.function;
    using core.skill;
    using GameCore;
    using System;
    using System.ComponentModel;

    /// <summary>
    /// Changed and changing handlers take separate argument types, while DyingHandler receives only
    /// the unit.
    /// </summary>
    public delegate void AttributeChangedHandler(object sender, AttributeChangedArg e);
    public delegate void AttributeChangingHandler(object sender, AttributeChangingArg e);
    public delegate void DyingHandler(CUnit unit);


    /// <summary>
    /// #伤害盾类型#
    /// </summary>
    [Serializable, Description("伤害盾类型")]
    public enum EShieldType
    {
        /// <summary>
        /// Physical is value 0, so a default-valued field means a physical-only shield.
        /// </summary>
        [Description("物理（外功）盾")]
        Physical,
        [Description("魔法（内功）盾")]
        Magical,
        [Description("完全盾")]
        Both,
    };

    /// <summary>
    /// 是否显示吸收伤害消息
    /// </summary>
    [Serializable, Description("显示吸收消息")]
    public enum EShowMessage
    {
        /// <summary>
        /// Yes is value 0, so a default-initialised field means absorption messages are shown.
        /// </summary>
        [Description("显示吸收消息")]
        Yes,
        [Description("不显示吸收消息")]
        No,
    }

    /// <summary>
    /// Values run from LearnedSkill 0 to Storage 10, so Count is 11, one per component kind, and it
    /// has to stay last.
    /// </summary>
    public enum EUnitComponentType
    {
        LearnedSkill,
        Attribute,
        CoolDownList,
        BuffList,
        Status,
        DamageShield,
        BoundingBox,
        SkillProtocolSender,
        HitComboRecorder,
        DamageRecorder,
        Storage,
        Count
    }

    /// <summary>
    /// Init receives the owning unit and returns success, while PostInit and UnInit take no
    /// arguments, so they work through the Owner property.
    /// </summary>
    public interface IUnitComponent
    {
        EUnitComponentType Type { get; }
        CUnit Owner { get; }

        bool Init(CUnit unit);
        void PostInit();
        void UnInit();
    }

    /// <summary>
    /// Returns an int on each call, so a limit passed to AddRecovery can be worked out when it is
    /// read, not fixed when the recovery is added.
    /// </summary>
    public delegate int GetLimitValue();
    /// <summary>
    /// The handler receives the status component, the status kind that changed and its new bool
    /// value.
    /// </summary>
    public delegate void StatusChangedHandler(UnitStatus status, EUnitStatus type, bool value);

    //CUnit 属性变化接口
    public interface IAttributes : IUnitComponent
    {
        //事件
        event AttributeChangingHandler OnAttributeChanging;
        /// <summary>
        /// Changing, changed and dying notifications are separate events, so a subscriber can react
        /// before a change, after it, or only on death.
        /// </summary>
        event AttributeChangedHandler OnAttributeChanged;
        event DyingHandler OnDying;

        //属性初始化
        int InitValue(EAttribute type, int value);

        //索引
        int this[EAttribute type] { get; set; }

        //当前段
        int GetCurrentSegment(EAttribute type);

        //总段数
        int GetTotalSegment(EAttribute type);

        //当前段数比例
        float GetCurrentSegmentPercent(EAttribute type);

        //分段设置
        SegmentalAttribute SetSegments(EAttribute type, List<int> segments);

        //取分段属性
        SegmentalAttribute GetSegmentalAttribute(EAttribute type);

        //新增一个属性恢复
        void AddRecovery(EAttribute type, int startInterval, int recoverInterval, int recoverValue, GetLimitValue minValue, GetLimitValue maxValue);

        //删除回复
        void DelRecovery(EAttribute type);

        //lua 脚本中的两个属性
        bool IsDead { get; }
        /// <summary>
        /// IsDead and IsDying are separate read-only flags, so a unit can report dying before it
        /// reports dead.
        /// </summary>
        bool IsDying { get; }
    }
}
