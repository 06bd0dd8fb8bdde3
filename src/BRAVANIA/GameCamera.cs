using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// The battle camera on Camera.main: it looks at the current hero from Distance away, turned
    /// by OriginRotation (x pitch, y yaw, in degrees). CameraManager's effects add
    /// DistanceOffset, RotationOffset and PositionOffset on top.
    /// </summary>
    public class GameCamera : MonoBehaviour
    {
        public float Distance = 12f;
        public Vector2 OriginRotation = new Vector2(40f, 0f);
        public float DistanceOffset = 0f;
        public Vector2 RotationOffset = Vector2.zero;
        public Vector3 PositionOffset = Vector3.zero;
        public Transform Target = null;

        void Update()
        {
            Transform target = Target;
            if (null == target && null != UserControl.Instance.CurrentHero)
            {
                target = UserControl.Instance.CurrentHero.transform;
            }
            if (null == target)
            {
                return;
            }
            Quaternion rotation = Quaternion.Euler(OriginRotation.x + RotationOffset.x, OriginRotation.y + RotationOffset.y, 0f);
            transform.rotation = rotation;
            transform.position = target.position + PositionOffset - rotation * Vector3.forward * (Distance + DistanceOffset);
        }
    }
}
