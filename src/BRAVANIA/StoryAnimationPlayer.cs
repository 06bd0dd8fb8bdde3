/*
 * Plays story animations through an Animation component found on a direct child rather than on the
 * object itself. Each public entry point first locates that component and bails out when none
 * exists.
 */
using UnityEngine;

namespace BRAVANIA
{
    public class StoryAnimationPlayer : AnimationPlayer
    {
        public StoryAnimationPlayer()
        {}

        public void Play(int id, bool isLoop = false, float speed = 1)
        {
            if(!EnsureChildrenAnimationComponent())
            {
                return;
            }
            // Passes 1 and PlayMode.StopSameLayer to the base Play.
            Play(id, isLoop, speed, 1, PlayMode.StopSameLayer);
        }

        public float GetAnimationLength(int id)
        {
            if (!EnsureChildrenAnimationComponent())
            {
                // Returns 0 when no child Animation is found.
                return 0;
            }
            return base.GetAnimationLength(id);
        }

        /// <summary>
        /// Reuses the cached component only when it sits on another object. Otherwise it scans
        /// direct children in order, not deeper descendants, and keeps the first Animation it
        /// finds; it logs and returns false when there is none.
        /// </summary>
        public bool EnsureChildrenAnimationComponent()
        {
            if (m_animation != null && m_animation.gameObject != gameObject)
                return true;
            
            m_animation = null;            
            for (int i = 0; i < transform.childCount; ++i)
            {                
                m_animation = transform.GetChild(i).GetComponent<Animation>();
                if (m_animation)
                    break;
            }

            if (m_animation == null)
            {
                Logger.LogError(string.Format("Gameobject({0})'s children don't contain any animation component!", gameObject.name));
                return false;
            }            
            return true;
        }  
    }
}
