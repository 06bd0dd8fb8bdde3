using System;
using GameCore;

namespace core.area
{
    public class RectangleArea : Area
    {
        public RectangleArea(FloatVector3 center, float direction, float length, float width)
        {
            Center = center;
            Direction = direction;
            Length = length;
            Width = width;
        }

        // 区域类型
        public override EAreaType Type { get { return EAreaType.Rectangle; } }

        // 长
        public float Length { get; private set; }

        // 宽
        public float Width { get; private set; }


        // 判断目标位置是否包含在该区域内
        public override bool Contains(FloatVector3 pos, float radius)
        {
            // Only the horizontal plane is used, so height is ignored.
            CGeometry2D.CPoint center = CGeometry2D.FloatV3ToPoint2(Center);
            CGeometry2D.CPoint round_pos = CGeometry2D.FloatV3ToPoint2(pos);

            // 起点移至原点
            CGeometry2D.CPoint new_rl = CGeometry2D.MoveLineToOrig(new CGeometry2D.CLine(center, round_pos));

			// 逆时针方向旋转
            new_rl = new_rl.RotateByPoint(CGeometry2D.ZERO, -(CGeometry2D.GetJiJiaoByFaceAngle(Direction)));

            // The rectangle starts at the center and extends Width forward; the radius widens the
            // back edge, the forward edge and each side by one radius. For example, with Length 4,
            // Width 6 and radius 1, the accepted local bounds are x in [-1, 7] and y in [-3, 3].
            if ((new_rl.x >= -radius) && (new_rl.x <= Width + radius) && (new_rl.y >= -Length / 2 - radius) && (new_rl.y <= Length / 2 + radius))
                return true;

            return false;
        }

        public override String ToString()
        {
            // This is the midpoint of the rectangle, half the width ahead of Center along
            // Direction, and it is used only for display.
            FloatVector3 width_center = CGeometry2D.MoveByVec(Center, CGeometry2D.GetFaceVecByAngle(Direction), Width / 2);

            return String.Format("Rectangle(Center=[{0}, {1}], RC=[{5}, {6}], Dir={2}, L={3}, W={4}]",
                Center.m_fX,
                Center.m_fZ,
                Direction,
                Length,
                Width,
                width_center.m_fX,
                width_center.m_fZ);
        }
    }
}
