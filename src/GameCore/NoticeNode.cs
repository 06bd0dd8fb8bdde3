namespace GameCore
{
	/// <summary>
	/// 提示节点: one red-dot badge in the notice tree NoticeProcessor builds. A lit leaf holds 1;
	/// a parent holds how many lit nodes are under it, so a badge shows while NoticeValue > 0.
	/// </summary>
	public class NoticeNode
	{
		public ushort NoticeValue { get; set; }

		/// <summary>
		/// Null for a root.
		/// </summary>
		public NoticeNode ParentNode { get; set; }
	}
}
