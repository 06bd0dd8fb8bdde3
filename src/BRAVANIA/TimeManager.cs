using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// Slow motion: TimeScale(scale, duration) runs the game at scale for duration seconds of
    /// real time, then back at normal speed. Reset ends a slow motion at once.
    /// </summary>
    public class TimeManager : MonoBehaviour
    {
        public static TimeManager Instance = null;

        private float m_endTime = -1f;

        void Awake()
        {
            Instance = this;
        }

        void OnDestroy()
        {
            Instance = null;
        }

        void Update()
        {
            if (m_endTime >= 0 && Time.realtimeSinceStartup >= m_endTime)
            {
                Reset();
            }
        }

        public void Reset()
        {
            m_endTime = -1f;
            Time.timeScale = 1.0f;
        }

        public void TimeScale(float scale, float duration)
        {
            Time.timeScale = scale;
            m_endTime = Time.realtimeSinceStartup + duration;
        }
    }
}
