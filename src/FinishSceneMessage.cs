using OBBENOR;
using core.message;


/// <summary>
/// Carries both the request and the reply of a finished scene so that one handler sees them together.
/// </summary>
public class FinishSceneMessage : Message
{
    public FinishSceneRes m_oFinishSceneRes;
    public FinishSceneArg m_oFinishSceneArg;

    public FinishSceneMessage(FinishSceneArg oFinishSceneArg, FinishSceneRes oFinishSceneRes)
        : base(MessageType.FinishScene)
    {
        m_oFinishSceneArg = oFinishSceneArg;
        m_oFinishSceneRes = oFinishSceneRes;
    }

}
