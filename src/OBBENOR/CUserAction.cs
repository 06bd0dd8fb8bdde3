/*
 * Lets custom actions run against the AI's unit instead of the whole runtime data, by passing
 * _Execute the unit taken from the runtime.
 */
namespace OBBENOR
{
    public abstract class CUserAction : CActionBase
    {
        protected override bool _Execute(CAiRunTimeData roAiRunTimeData)
        {
            return _Execute(roAiRunTimeData.GetAiUnit());
        }

        protected abstract bool _Execute(IAiUnit pAiUnit);
    }
}
