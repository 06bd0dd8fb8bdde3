/*
 * Console command "AddFriend <account id>": parses one UInt64 and passes its decimal text to the
 * friend processor's ApplyForFriend. The command returns true without checking that call.
 */
using System;
using GameCore;
using OBBENOR;

public class GM_AddFriend : CGMFunc
{
    UInt64 m_qwFriendID;

    public GM_AddFriend()
    {
        m_qwFriendID = 0;
    }

    public override string GetGMFuncName()
    {
        return "AddFriend";
    }

    protected override bool _ParseParam()
    {
        PARSE_PARAM(out m_qwFriendID);

        return true;
    }

    protected override void _DefineParam()
    {
        DEFINE_PARAM("UInt64", "m_qwFriendID");
    }

    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
    {
        strReturnMessage = string.Empty;

        CCore pkCore = (CCore)pUserData;

        // ApplyForFriend takes a string, so the parsed id is turned back into text; for example,
        // 1234 becomes "1234".
        pkCore.FriendProcessor.ApplyForFriend(m_qwFriendID.ToString());

        return true;
    }
}
