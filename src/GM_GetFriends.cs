/*
 * Console command "GetFriends" with no parameters: it lists the friends that the core's friend
 * processor reports, one line each, with the account ID and name separated by a space.
 */
using System.Collections.Generic;

using GameCore;
using core.chat;

public class GM_GetFriends : OBBENOR.CGMFunc
{
    public GM_GetFriends()
    {
    }
    public override string GetGMFuncName()
    {
        return "GetFriends";
    }
    protected override bool _ParseParam()
    {
        return true;
    }
    protected override void _DefineParam()
    {
    }
    protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam,
                                    out string strReturnMessage)
    {
        strReturnMessage = string.Empty;
        CCore pCore = pUserData as CCore;
        List<ClientFriendNode> out_list = pCore.FriendProcessor.GetFriendDetails();

        // With no friends the reply stays empty and the command still returns true.
        for (int i = 0; i < out_list.Count; i++)
        {
            strReturnMessage += out_list[i].m_qwAccountID + " " + out_list[i].m_strName + "\n";
        }

        return true;
    }
}
