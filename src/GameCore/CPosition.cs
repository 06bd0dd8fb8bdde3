/*
 * Holds a unit's coordinate as a FloatVector3 together with its facing angle, and ToString prints
 * only X and Z.
 */
using UnityEngine;
using core.script;
using core.script.statement;
using core.script.function;
using core.unit;
using core.buff;
using core.skill;
namespace GameCore
{
    /// <summary>
    /// 保存Unit的坐标、朝向
    /// </summary>
    public class CPosition
    {
        private FloatVector3 m_poPos = new FloatVector3();    //  当前坐标

        public CPosition()
        {
        }
		
		public override string ToString()
		{
			return "["+m_poPos.m_fX+", "+m_poPos.m_fZ+"]";
		}
		
        public FloatVector3 Coordinate
        {
            get
            {
                return m_poPos;
            }
            set
            {
                // Stores the given object itself, so the caller and this position then share one
                // vector.
                m_poPos = value;
            }
        }

        public float FaceTo//当前面向
        {
            get;
            set;
        }
    }
}
