using GameCore;
using OBBENOR;


	
	/// <summary>
	/// Console command "GetChannelBlockInfo": takes no parameters; execution always reports success
	/// with an empty message.
	/// </summary>
	public class GM_GetChannelBlockInfo: CGMFunc
	{
        public GM_GetChannelBlockInfo()
        {	
        }
		
		public override string GetGMFuncName()
		{
			return "GetChannelBlockInfo";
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

            return true;
        }
	}
