/*
 * Console command "GetAppliers": takes no parameters and lists the friend processor's applier
 * details in strReturnMessage. Each entry becomes one line of the form "<account id> <name>",
 * ended by a newline.
 */
using System.Collections.Generic;
using GameCore;
using OBBENOR;


	
	public class GM_GetAppliers: CGMFunc
	{
        public GM_GetAppliers()
        {	
        }
		
		public override string GetGMFuncName()
		{
			return "GetAppliers";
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

            List<ClientFriendNode> appliers = pkCore.FriendProcessor.GetApplierDetails();

            // An empty list leaves the message empty and still returns true. Two entries produce
            // text such as "11 X\n22 Y\n".
            for (int i = 0; i < appliers.Count; i++)
            {
                strReturnMessage += appliers[i].m_qwAccountID + " " + appliers[i].m_strName + "\n";
            }

            return true;
        }
	}
