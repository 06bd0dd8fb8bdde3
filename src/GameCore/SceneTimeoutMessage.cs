/*
 * Signals that the scene's time limit ran out. CSceneKeepTimer posts it.
 */
using core.message;

namespace GameCore {
    public class SceneTimeoutMessage:Message {
        public SceneTimeoutMessage() 
            : base(MessageType.SceneTimeout)
        { 
        }
    }
}
