/*
 * Turns a present id into playback on a legacy Animation. Each public method except PlayAnimation
 * resolves the id to the first row of AnimationEffectTable through GetClipItem, then asks the Anim
 * property for the Animation, which is looked up on first use and cached. Play sets up the clip's
 * state from that row and its own arguments, starts the clip by crossfade or directly, then starts
 * the row's FX and sound if their managers allow them. GetAnimationLength and IsPlayAni read the
 * same row to query the clip. An unknown id or a missing Animation makes each method return early
 * or return 0 or false.
 */
using System.Collections.Generic;
using UnityEngine;
using BRAVANIA.Data;

namespace BRAVANIA
{
    /// <summary>
    /// Plays a role's presents: a present id names rows of AnimationEffectTable, whose first row
    /// gives the clip, its blend time, loop and start time, plus the FX and sound started with it.
    /// The clips are on the legacy Animation of the role's model (or of this object when it is
    /// not a role).
    /// </summary>
    public class AnimationPlayer : MonoBehaviour
    {
        public float AudioVolume = 1.0f;

        /// <summary>
        /// Stays null, and is looked up again on each access, until a lookup finds an Animation.
        /// </summary>
        protected Animation m_animation = null;

        protected Animation Anim
        {
            get
            {
                if (null == m_animation)
                {
                    Role role = GetComponent<Role>();
                    // If this falls back to the object's own Animation because the model is not
                    // there yet, that Animation stays cached even after the role gets a model.
                    if (null != role && null != role.Model)
                    {
                        m_animation = role.Model.animation;
                    }
                    else
                    {
                        m_animation = GetComponent<Animation>();
                    }
                }
                return m_animation;
            }
        }

        /// <summary>
        /// Only the first row of an id is used. The nullable return lets null mean that the id has
        /// no rows.
        /// </summary>
        private static AnimationEffectItem? GetClipItem(int id)
        {
            List<AnimationEffectItem> items = AnimationEffectTable.Instance.GetAnimationEffect(id);
            if (null == items || items.Count == 0)
            {
                return null;
            }
            return items[0];
        }

        public void Play(int id, bool isLoop, float speed, int layer, PlayMode playMode)
        {
            AnimationEffectItem? found = GetClipItem(id);
            if (null == found || null == Anim)
            {
                return;
            }
            AnimationEffectItem item = found.Value;
            // The indexer gives null when the Animation has no clip of that name. The state
            // settings are then skipped, but the play call below still runs.
            AnimationState state = Anim[item.Clip];
            if (null != state)
            {
                // The clip loops if either the caller or the row asks for it. For example, isLoop
                // false with a row IsLoop of 1 gives WrapMode.Loop.
                state.wrapMode = (isLoop || item.IsLoop) ? WrapMode.Loop : WrapMode.Once;
                state.speed = speed;
                state.layer = layer;
                state.time = item.StartTime;
            }
            // A blend time of 0 or less switches to the clip at once instead of blending.
            if (item.BlendTime > 0)
            {
                Anim.CrossFade(item.Clip, item.BlendTime, playMode);
            }
            else
            {
                Anim.Play(item.Clip, playMode);
            }

            if (!string.IsNullOrEmpty(item.Fx) && FxManager.Instance.Enable)
            {
                // FxAttachPoint is a child path searched under this object. When the path is not
                // found, the effect attaches to this object itself.
                Transform attach = string.IsNullOrEmpty(item.FxAttachPoint) ? transform : transform.Find(item.FxAttachPoint);
                FxManager.Instance.Play(item.Fx, null != attach ? attach : transform, item.FxAttachPointOffset, item.FxDuration);
            }
            // The final volume is AudioVolume times the manager's SoundVolume. For example, 0.5
            // and 0.8 give 0.4.
            if (!string.IsNullOrEmpty(item.Audio) && AudioManager.Instance.Sound)
            {
                AudioManager.Instance.Play(item.Audio, AudioVolume);
            }
        }

        /// <summary>
        /// The clip's length at normal speed, 0 for an unknown present.
        /// </summary>
        public float GetAnimationLength(int id)
        {
            AnimationEffectItem? found = GetClipItem(id);
            if (null == found || null == Anim)
            {
                return 0f;
            }
            AnimationState state = Anim[found.Value.Clip];
            return null != state ? state.length : 0f;
        }

        public void PlayAnimation(string name, float blendTime)
        {
            if (string.IsNullOrEmpty(name) || null == Anim)
            {
                return;
            }
            // Takes a clip name, not a present id, so no table row, FX or sound is involved.
            Anim.CrossFade(name, blendTime);
        }

        public bool IsPlayAni(int id)
        {
            AnimationEffectItem? found = GetClipItem(id);
            if (null == found || null == Anim)
            {
                return false;
            }
            // True while the clip is playing, whichever caller started it.
            return Anim.IsPlaying(found.Value.Clip);
        }
    }
}
