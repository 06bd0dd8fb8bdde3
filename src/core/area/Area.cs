/*
 * Defines area shapes used for hit tests on the XZ ground plane, plus argument classes that
 * describe those shapes with raw strings. Each Area subclass reports its EAreaType and answers
 * Contains for a position and the target's own radius, so a target counts as inside when its
 * circle reaches the shape. MultiArea combines sub-areas with OR. The AreaArg classes compare by
 * their strings, which lets MultiAreaArg.HasArea find an argument equal to a given one.
 */
using System;
using GameCore;

namespace core.area
{
	/// <summary>
	/// Shape parameters are kept as unparsed strings; the Center, Direction and TargetCount codes
	/// are shared by every kind of argument.
	/// </summary>
	public abstract class AreaArg
	{
		protected AreaArg()
		{
		}

		public abstract EAreaType Type { get; }
		public string CenterCode { get; set; }
		public string DirectionCode { get; set; }
		public string TargetCountCode { get; set; }
	}

	public abstract class Area : IArea
	{
		protected Area()
		{
		}

		public abstract EAreaType Type { get; }

		/// <summary>
		/// Center and Direction are settable only by subclasses, in practice their constructors;
		/// the parameterless constructors leave them unset.
		/// </summary>
		public virtual FloatVector3 Center { get; protected set; }

		public virtual float Direction { get; protected set; }

		/// <summary>
		/// radius is the target's own radius, which the shapes subtract from the distance so an
		/// overlapping target counts as inside.
		/// </summary>
		public abstract bool Contains(FloatVector3 pos, float radius);
	}

	#region 圆

	public class CircleAreaArg : AreaArg
	{
		public CircleAreaArg(string radius)
		{
			this.Radius = radius;
		}

		public override EAreaType Type
		{
			get { return EAreaType.Circle; }
		}

		public string Radius { get; set; }

		public override bool Equals(object obj)
		{
			// Compares Radius strings ordinally, so "2" and "2.0" are different arguments.
			return obj is CircleAreaArg && (obj as CircleAreaArg).Radius.Equals(this.Radius);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class CircleArea : Area
	{
		public CircleArea()
		{
		}

		public CircleArea(FloatVector3 center, float radius)
			: this()
		{
			this.Center = center;
			this.Radius = radius;
		}

		public override EAreaType Type
		{
			get { return EAreaType.Circle; }
		}

		public float Radius { get; private set; }

		/// <summary>
		/// 是否包含某点
		/// </summary>
		/// <param name="pos"></param>
		/// <param name="radius">目标自己的半径</param>
		/// <returns></returns>
		public override bool Contains(FloatVector3 pos, float radius)
		{
			// Only X and Z are used. Example: Center (0,0), pos (3,4), radius 1 gives 5 - 1 = 4,
			// inside when Radius is at least 4.
			return CGeometry2D.Distance(Center.m_fX, Center.m_fZ, pos.m_fX, pos.m_fZ) - radius <= Radius;
		}

		public override string ToString()
		{
			return string.Format("Circle(Center=[{0}, {1}], R={2}]", Center.m_fX, Center.m_fZ, Radius);
		}
	}

	#endregion 圆

	#region 扇形

	public class PieAreaArg : AreaArg
	{
		public PieAreaArg(string radius, string angle)
		{
			this.Radius = radius;
			this.Angle = angle;
		}

		public override EAreaType Type
		{
			get { return EAreaType.Pie; }
		}

		public string Radius { get; private set; }

		public string Angle { get; private set; }

		public override bool Equals(object obj)
		{
			if (obj is PieAreaArg)
			{
				PieAreaArg area = obj as PieAreaArg;
				// Equal only when both the Radius and Angle strings match exactly.
				return this.Radius.Equals(area.Radius) && this.Angle.Equals(area.Angle);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	public class PieArea : Area
	{
		public PieArea()
		{
		}

		public PieArea(FloatVector3 center, float direction, float radius, int angle)
			: this()
		{
			this.Center = center;
			this.Radius = radius;
			this.Angle = angle;
			this.Direction = direction;
		}

		public override EAreaType Type
		{
			get { return EAreaType.Pie; }
		}

		public float Radius { get; private set; }

		public int Angle { get; private set; }

		public override bool Contains(FloatVector3 pos, float radius)
		{
			//enemy pos
			double distance = CGeometry2D.Distance(Center.m_fX, Center.m_fZ, pos.m_fX, pos.m_fZ);

			// A target whose own radius exceeds its distance from the center overlaps the apex and
			// is inside whatever its direction.
			if (distance < radius)
			{
				return true;
			}

			// Out of reach: e.g. distance 10, radius 1 and Radius 8 give 9 > 8, so false before
			// any angle work.
			if (distance - radius > Radius)
			{
				return false;
			}

			//create enemy line
			float anAngle = CGeometry2D.GetAngle(new CGeometry2D.CLine(Center.m_fX, Center.m_fZ, pos.m_fX, pos.m_fZ),
				CGeometry2D.GetFaceVecByAngle(this.Direction) + new CGeometry2D.CPoint(Center.m_fX, Center.m_fZ));

			// Angle is the full opening and is halved with integer division: Angle 90 accepts a
			// GetAngle result up to 45 or from 315, and Angle 45 halves to 22. This test uses the
			// target's center only, not its radius.
			if (anAngle <= this.Angle / 2
				|| anAngle >= 360 - this.Angle / 2)
			{
				return true;
			}
			return false;
		}

		public override string ToString()
		{
			return string.Format("Pie(Center=[{0}, {1}], Dir={2}, R={3}, Angle={4}]",
				Center.m_fX, Center.m_fZ, this.Direction, Radius, Angle);
		}
	}

	#endregion 扇形

	#region 多区域

	public class MultiAreaArg : AreaArg
	{
		public MultiAreaArg()
		{
			this.AreaArgs = new System.Collections.Generic.List<AreaArg>();
		}

		/// <summary>
		/// Copies the given arguments into a new list, so later changes to the source sequence do
		/// not affect it.
		/// </summary>
		public MultiAreaArg(System.Collections.Generic.IEnumerable<AreaArg> areas)
		{
			this.AreaArgs = new System.Collections.Generic.List<AreaArg>();
			this.AreaArgs.AddRange(areas);
		}

		public override EAreaType Type
		{
			get { return EAreaType.MultiArea; }
		}

		public System.Collections.Generic.List<AreaArg> AreaArgs { get; private set; }

		/// <summary>
		/// Linear scan using each stored argument's Equals, so a CircleAreaArg with the same Radius
		/// string matches even when it is a different object.
		/// </summary>
		public bool HasArea(AreaArg area)
		{
			for (int i = 0; i < AreaArgs.Count; i++)
			{
				if (AreaArgs[i].Equals(area))
				{
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// Holds sub-areas and never sets Center or Direction itself.
	/// </summary>
	public class MultiArea : Area
	{
		public MultiArea()
		{
			this.Areas = new System.Collections.Generic.List<IArea>();
		}

		public MultiArea(IArea area)
			: this()
		{
			this.Areas.Add(area);
		}

		public MultiArea(IArea area1, IArea area2)
			: this()
		{
			this.Areas.Add(area1);
			this.Areas.Add(area2);
		}

		public MultiArea(IArea area1, IArea area2, IArea area3)
			: this()
		{
			this.Areas.Add(area1);
			this.Areas.Add(area2);
			this.Areas.Add(area3);
		}

		/// <summary>
		/// A null array makes AddRange throw ArgumentNullException.
		/// </summary>
		public MultiArea(IArea[] area)
			: this()
		{
			this.Areas.AddRange(area);
		}

		public override EAreaType Type
		{
			get { return EAreaType.MultiArea; }
		}

		public System.Collections.Generic.List<IArea> Areas { get; private set; }

		public void Add(IArea area)
		{
			this.Areas.Add(area);
		}

		public void AddRange(System.Collections.Generic.IEnumerable<IArea> area)
		{
			this.Areas.AddRange(area);
		}

		/// <summary>
		/// 多个区域只要一个包含了就返回TRUE
		/// </summary>
		/// <param name="pos"></param>
		/// <returns></returns>
		public override bool Contains(FloatVector3 pos, float radius)
		{
			// Stops at the first sub-area that contains the point; an empty list returns false.
			for (int i = 0; i != this.Areas.Count; ++i)
			{
				if (this.Areas[i].Contains(pos, radius))
				{
					return(true);
				}
			}
			return false;
		}

		public override string ToString()
		{
			// Reports only the number of sub-areas, not their shapes.
			return string.Format("MultiArea(Count = {0})", this.Areas.Count);
		}
	}

	#endregion 多区域
	
	#region 矩形

	public class RectangleAreaArg : AreaArg
	{
		public RectangleAreaArg(string length, string width)
		{
			Length = length;
			Width = width;
		}

		public override EAreaType Type
		{
			get { return EAreaType.Rectangle; }
		}

		public string Length { get; private set; }

		public string Width { get; private set; }

		public override bool Equals(object obj)
		{
			if (obj is RectangleAreaArg)
			{
				RectangleAreaArg area = obj as RectangleAreaArg;
				// Length and Width strings must both match exactly.
				return this.Length.Equals(area.Length) && this.Width.Equals(area.Width);
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
	#endregion 矩形

	#region 上一次技能计算过的区域

	public class LastAreaArg : AreaArg
	{
		public LastAreaArg()
		{
		}

		public override EAreaType Type
		{
			get { return EAreaType.LastArea; }
		}

		/// <summary>
		/// Carries no parameters of its own, so any two instances are equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return obj is LastAreaArg;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}

	#endregion 上一次技能计算过的区域
}
