using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// Ticks every interval seconds of game time: Update, called each frame, returns true on the
    /// frame a tick falls due.
    /// </summary>
    public class PveUITimer
    {
        private readonly float m_interval;
        private float m_elapsed = 0f;

        public PveUITimer(float interval)
        {
            m_interval = interval;
        }

        public bool Update()
        {
            m_elapsed += Time.deltaTime;
            if (m_elapsed < m_interval)
            {
                return false;
            }
            m_elapsed -= m_interval;
            if (m_elapsed > m_interval)
            {
                m_elapsed = 0f;
            }
            return true;
        }
    }
}
