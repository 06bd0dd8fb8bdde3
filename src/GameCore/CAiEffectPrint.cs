/*
 * Writes a configured string to the info log when executed.
 */
namespace GameCore
{
    public class CAiEffectPrint : CAiEffect
    {
    	/// <summary>
    	/// "nostr" is what gets logged if _Param never stores a value.
    	/// </summary>
    	private string strStr = "nostr";
        public CAiEffectPrint()
        {
        }

        public override string GetName()
        {
            return("Print");
        }

        public override CAiEffect Create()
        {
            return new CAiEffectPrint();
        }

	/// <summary>
	/// Stores the first argument with no count check: an empty array throws
	/// IndexOutOfRangeException and extra arguments are ignored.
	/// </summary>
	protected override bool _Param(string[] oVecArg)
        {
            strStr = oVecArg[0];
            return true;
        }

        public override bool Execute(CUnit pUnit)
        {
			OBBENOR.CLogProcessor.Instance().LOG_INF(strStr);
            return true;
        }	
    }
}
