/*
 * Declares an empty class with a parameterless constructor and no other members.
 */
namespace GameCore
{
	public class CCommonDefine
	{
		public CCommonDefine(){}
	}
}
