/*
 * Pairs a movement state with an end position, defaulting to standing at a new vector; ToString
 * prints the state with only X and Z.
 */
namespace GameCore
{
	public class CMoveState
	{
		public EMoveState m_nState;
		public FloatVector3 m_oEndpos;

		public CMoveState()
		{
			m_nState = EMoveState.MOVE_STATE_STAND;
			m_oEndpos = new FloatVector3();
		}
		
		public CMoveState(EMoveState argA,FloatVector3 argB)
		{
			m_nState = argA;
			m_oEndpos = argB;
		}

		public override string ToString()
		{
			return "[ State " + m_nState + " | " + m_oEndpos.m_fX + ", " + m_oEndpos.m_fZ + "]";
		}
	}
}
