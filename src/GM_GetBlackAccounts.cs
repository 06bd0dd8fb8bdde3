/*
 * Console command "GetBlackAccounts": takes no parameters and lists the friend processor's
 * black-list details in strReturnMessage. Each entry becomes one line of the form "<account id>
 * <name>", ended by a newline.
 */
using System.Collections.Generic;
using GameCore;
using OBBENOR;


	
	public class GM_GetBlackAccounts: CGMFunc
	{
        public GM_GetBlackAccounts()
        {	
        }
		
		public override string GetGMFuncName()
		{
			return "GetBlackAccounts";
		}

        protected override bool _ParseParam()
        {
            return true;
        }

        protected override void _DefineParam()
        {
        }

        protected override bool _Execute(object pUserData, string strParam, string[] oVecStringParam, out string strReturnMessage)
        {
            strReturnMessage = string.Empty;

            CCore pkCore = (CCore)pUserData;

            List<ClientFriendNode> accounts = pkCore.FriendProcessor.GetBlackDetails();

            // An empty list leaves the message empty and still returns true. Two entries produce
            // text such as "11 X\n22 Y\n".
            for (int i = 0; i < accounts.Count; i++)
            {
                strReturnMessage += accounts[i].m_qwAccountID + " " + accounts[i].m_strName + "\n";
            }

            return true;
        }
	}
