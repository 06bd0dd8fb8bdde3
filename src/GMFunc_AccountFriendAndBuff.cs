/*
 * Four GM command handlers that act on the CCore passed as user data. One renames the account, one
 * answers a friend application, one blacklists an account, and one adds a buff to the current
 * hero. Each lists its parameters in _DefineParam, reads them into fields in _ParseParam in that
 * same order, and then uses those fields in _Execute. Only the buff handler reports an outcome in
 * its reply text; the other three always return true with an empty reply.
 */
using System;
using GameCore;

public class GM_AccountRename : OBBENOR.CGMFunc
{
    private string m_strAccountName;

    public GM_AccountRename()
    {
        m_strAccountName = string.Empty;
    }
    public override string GetGMFuncName()
    {
        return "AccountRename";
    }
    protected override bool _ParseParam()
    {
        // Returns true without any check on the parsed name, so whatever PARSE_PARAM yields goes
        // to ReqRename unchanged.
        PARSE_PARAM(out m_strAccountName);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("string", "m_strAccountName");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        // "as CCore" yields null for any other user data, and the member access on the same line
        // would then throw.
        CAccount account = (pUserData as CCore).Account;
        account.ReqRename(m_strAccountName);

        return true;
    }
};

public class GM_AckFriend : OBBENOR.CGMFunc
{
    private ulong m_qwApplierID;
    private bool m_bAccept;

    public GM_AckFriend()
    {
        m_qwApplierID = 0;
        m_bAccept = false;
    }
    public override string GetGMFuncName()
    {
        return "AckFriend";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwApplierID);
        // Read after the applier ID, matching the order of the two DEFINE_PARAM entries below.
        PARSE_PARAM(out m_bAccept);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwApplierID");
        DEFINE_PARAM("bool", "m_bAccept");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;
        // The bool from AckForApplication is dropped. The command returns true with an empty reply
        // even when the ID was not in the applier list and no packet was sent.
        core.FriendProcessor.AckForApplication(m_qwApplierID, m_bAccept);
        return true;
    }
};

public class GM_AddBlackAccount : OBBENOR.CGMFunc
{
    private ulong m_qwAccountID;

    public GM_AddBlackAccount()
    {
        m_qwAccountID = 0;
    }
    public override string GetGMFuncName()
    {
        return "AddBlackAccount";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwAccountID);
        return true;
    }
    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwAccountID");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore core = pUserData as CCore;
        core.FriendProcessor.AddAccountToBlackList(m_qwAccountID);
        return true;
    }
};

public class GM_AddBuff : OBBENOR.CGMFunc
{
    private ushort m_wID;
    private ushort m_wLevel;

    public GM_AddBuff()
    {
        m_wID = 0;
        m_wLevel = 0;
    }
    public override string GetGMFuncName()
    {
        return "AddBuff";
    }
    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_wID);
        PARSE_PARAM(out m_wLevel);
        return true;
    }
    protected override void _DefineParam()
    {
        // Both values are UInt16, so buff IDs and levels are limited to 0 through 65535.
        DEFINE_PARAM("UInt16", "m_wID");
        DEFINE_PARAM("UInt16", "m_wLevel");
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore core = pUserData as CCore;

        // The local variable named core hides the core namespace, which is why the buff and unit
        // types are reached through global::.
        global::core.buff.BuffList buffList = core.Account.CurHero.GetComponent(global::core.unit.EUnitComponentType.BuffList) as global::core.buff.BuffList;
        // The hero's own UnitID and EBuffSource.Other are passed as the third and fourth
        // arguments. A null return from AddBuff is treated as failure.
        if (buffList.AddBuff(m_wID, m_wLevel, core.Account.CurHero.UnitID, global::core.buff.EBuffSource.Other, 0u) != null)
        {
            strReturnMessage = "OK";
        }
        else
        {
            strReturnMessage = "Fail";
        }
        // Returns true in both cases, so a rejected buff shows only through the "Fail" text.
        return true;
    }
};
