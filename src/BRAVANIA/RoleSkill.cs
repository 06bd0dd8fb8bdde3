using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using core.skill;
using core.buff;
using GameCore;

namespace BRAVANIA
{
    /// <summary>
    /// Shows a role's skills and buffs: hits pop damage and flash the role, heals pop their value,
    /// a freeze slows the role's clips for a while, a buff with an FX keeps it on the role while
    /// it runs. EnableCameraFx (the player's "camera effects" switch) lets hits shake the camera.
    /// </summary>
    public class RoleSkill : MonoBehaviour
    {
        public static bool EnableCameraFx = true;

        private Role m_role;
        private GameCore.Skill m_curSkill = null;
        private readonly Dictionary<IBuffWrapper, GameObject> m_buffFx = new Dictionary<IBuffWrapper, GameObject>();

        void Awake()
        {
            m_role = GetComponent<Role>();
        }

        public GameCore.Skill CurrentSkill
        {
            get { return m_curSkill; }
        }

        public void SkillBegin(SkillBeginMessage msg)
        {
            m_curSkill = msg.Skill;
        }

        public void SkillEnd(SkillEndMessage msg)
        {
            m_curSkill = null;
            if (null != m_role.CoreUnit && m_role.CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_STAND)
            {
                m_role.Idle();
            }
        }

        public void SkillStateChanged(SkillStateChangedMessage msg)
        {
            m_curSkill = msg.Skill;
        }

        public void SkillHit(SkillHitMessage msg)
        {
            Vector3 dir = Vector3.zero;
            if (null != msg.Caster && msg.Caster.ClientRole is Role)
            {
                dir = transform.position - ((Role)msg.Caster.ClientRole).transform.position;
            }
            if (EnableCameraFx)
            {
                m_role.ShowHitEffect(msg.PresentID, dir);
            }
            m_role.ShowHurtEffect();
            m_role.ShowDamage(-msg.Damage, string.Empty);
        }

        public void SkillHeal(SkillHealMessage msg)
        {
            m_role.ShowDamage(msg.HealValue, "+");
        }

        /// <summary>
        /// The role's clips run at coef of their speed for duration seconds.
        /// </summary>
        public void SkillFreeze(float coef, float duration)
        {
            StopCoroutine("Freeze");
            StartCoroutine(Freeze(coef, duration));
        }

        private IEnumerator Freeze(float coef, float duration)
        {
            SetAnimationSpeed(coef);
            yield return new WaitForSeconds(duration);
            SetAnimationSpeed(1f);
        }

        private void SetAnimationSpeed(float speed)
        {
            if (null == m_role.Model || null == m_role.Model.animation)
            {
                return;
            }
            foreach (AnimationState state in m_role.Model.animation)
            {
                state.speed = speed;
            }
        }

        public void BuffStart(IBuffWrapper buff)
        {
            BuffStop(buff);
            if (null == buff.Buff || buff.Buff.FxID <= 0)
            {
                return;
            }
            // The buff's FX id is a present of AnimationEffectTable; its Fx column names the prefab.
            List<Data.AnimationEffectItem> fx = AnimationEffectTable.Instance.GetAnimationEffect(buff.Buff.FxID);
            if (null == fx || fx.Count == 0 || string.IsNullOrEmpty(fx[0].Fx))
            {
                return;
            }
            FxManager.Instance.Play(fx[0].Fx, transform, Vector3.zero, 0f, (obj) =>
            {
                GameObject go = obj as GameObject;
                if (null != go)
                {
                    m_buffFx[buff] = go;
                }
            });
        }

        public void BuffStop(IBuffWrapper buff)
        {
            GameObject fx;
            if (m_buffFx.TryGetValue(buff, out fx))
            {
                m_buffFx.Remove(buff);
                if (null != fx)
                {
                    Destroy(fx);
                }
            }
        }

        public void BuffReset(IBuffWrapper buff)
        {
            BuffStart(buff);
        }

        public void ScaleUnit(float scale)
        {
            transform.localScale = Vector3.one * scale;
        }

        /// <summary>
        /// The core's events for this role that Role itself leaves: a skill cast starts or ends.
        /// </summary>
        public void HandleEvent(CEvent poEvent)
        {
            switch (poEvent.EventType)
            {
                case EEventType.EVENT_CAST_SKILL_END:
                    m_curSkill = null;
                    break;
            }
        }
    }
}
