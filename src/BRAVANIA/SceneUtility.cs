using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// The ground of the current scene: the walkable grid the scene's map texture gives
    /// (SetMapData), the ground height, and screen-to-ground picking. The ground is the plane at
    /// the map's ground level, unless the Terrain layer is hit above or below it.
    /// </summary>
    public class SceneUtility
    {
        public static readonly SceneUtility Instance = new SceneUtility();

        private bool[,] m_walkable = null;
        private int m_gridNumPerMeter = 1;
        private float m_startX = 0f;
        private float m_groundY = 0f;
        private float m_startZ = 0f;

        private SceneUtility() { }

        public void SetMapData(bool[,] walkable, int gridNumPerMeter, float startX, float groundY, float startZ)
        {
            m_walkable = walkable;
            m_gridNumPerMeter = gridNumPerMeter > 0 ? gridNumPerMeter : 1;
            m_startX = startX;
            m_groundY = groundY;
            m_startZ = startZ;
        }

        public bool IsWalkable(float x, float z)
        {
            if (null == m_walkable)
            {
                return true;
            }
            int i = (int)((x - m_startX) * m_gridNumPerMeter);
            int j = (int)((z - m_startZ) * m_gridNumPerMeter);
            if (i < 0 || j < 0 || i >= m_walkable.GetLength(0) || j >= m_walkable.GetLength(1))
            {
                return false;
            }
            return m_walkable[i, j];
        }

        public Vector3 GetGroundPosition(double x, double z)
        {
            return GetGroundPosition((float)x, (float)z);
        }

        public Vector3 GetGroundPosition(float x, float z)
        {
            RaycastHit hit;
            Ray ray = new Ray(new Vector3(x, m_groundY + 100f, z), Vector3.down);
            if (Physics.Raycast(ray, out hit, 200f, 1 << LayerMask.NameToLayer("Terrain")))
            {
                return new Vector3(x, hit.point.y, z);
            }
            return new Vector3(x, m_groundY, z);
        }

        /// <summary>
        /// Where the ray from the main camera through a screen point meets the ground.
        /// </summary>
        public bool GetScreenPointRaycast(Vector3 screenPos, out Vector2 impact)
        {
            impact = Vector2.zero;
            if (null == Camera.main)
            {
                return false;
            }
            Ray ray = Camera.main.ScreenPointToRay(screenPos);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 1000f, 1 << LayerMask.NameToLayer("Terrain")))
            {
                impact = new Vector2(hit.point.x, hit.point.z);
                return true;
            }
            if (Mathf.Abs(ray.direction.y) < 0.0001f)
            {
                return false;
            }
            float t = (m_groundY - ray.origin.y) / ray.direction.y;
            if (t < 0)
            {
                return false;
            }
            Vector3 p = ray.origin + ray.direction * t;
            impact = new Vector2(p.x, p.z);
            return true;
        }
    }
}
