using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// The current hero's skill panel in the battle UI (node Skill: Dodgen, the dodge button, and
    /// Casting, the casting bar with its progress PR). While a skill is cast the bar shows its
    /// progress; it hides when the cast ends, is cancelled or interrupted.
    /// </summary>
    public class SkillButton
    {
        private readonly GameObject m_root;
        private readonly GameObject m_dodgen;
        private readonly GameObject m_casting;
        private readonly GameObject m_castingBar;

        public SkillButton(GameObject root)
        {
            m_root = root;
            m_dodgen = Child(root, "Dodgen");
            m_casting = Child(root, "Casting");
            m_castingBar = Child(m_casting, "PR");
            if (null != m_casting)
            {
                m_casting.SetActive(false);
            }
        }

        private static GameObject Child(GameObject parent, string path)
        {
            if (null == parent)
            {
                return null;
            }
            Transform t = parent.transform.Find(path);
            return null != t ? t.gameObject : null;
        }

        public bool IsDodgenVisible()
        {
            return null != m_dodgen && m_dodgen.activeInHierarchy;
        }

        public void SkillCastingBegin()
        {
            if (null != m_casting)
            {
                m_casting.SetActive(true);
            }
            UpdateCastingProgress(0f);
        }

        public void UpdateCastingProgress(float progress)
        {
            if (null != m_castingBar)
            {
                Client.UIProxy.SetProgressValue(m_castingBar, progress);
            }
        }

        public void SkillCastingEnd()
        {
            UpdateCastingProgress(1f);
            HideCasting();
        }

        public void SkillCastingCancelled()
        {
            HideCasting();
        }

        public void SkillCastingInterrupted()
        {
            HideCasting();
        }

        private void HideCasting()
        {
            if (null != m_casting)
            {
                m_casting.SetActive(false);
            }
        }
    }
}
