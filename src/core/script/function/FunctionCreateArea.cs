/*
 * Script functions that build geometric areas, a position and unit finders from their arguments.
 * Most classes check their argument count in Init and keep the expressions. On Execute they
 * evaluate the expressions through the Runtime and build a fresh object, which Value returns until
 * the next Execute. Numeric arguments are read as double, float or int and narrowed to what each
 * constructor takes. The multi variants accept any number of arguments that are themselves areas
 * or finders, such as results of the other functions here.
 */
using core.skill;
using core.area;
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
	[Document(Name = "CreateCircleArea", Prototype = "CreateCircleArea(var $center, var $radius)", Description = "创建圆形区域", Parameters = "center: 圆心，radius: 半径", Example = "CreateCircleArea(GetUnitPos($caster), 20)", Return = "区域对象")]
	public class CreateCircleArea : IExpression, IFunction, IStatement
	{
		/// <summary>
		/// center and radius are public and keep the last evaluated arguments, alongside the built
		/// area.
		/// </summary>
		public FloatVector3 center;
		public double radius;

		public IArea area;

		IExpression[] parameters;

		public CreateCircleArea()
		{
		}

		/// <summary>
		/// Exactly two arguments, center then radius; any other count makes Init fail.
		/// </summary>
		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			rt.GetParam<FloatVector3>(parameters[0], out center);
			rt.GetParam<double>(parameters[1], out radius);
			// The radius is read as double and narrowed to float for CircleArea.
			area = new CircleArea(center, (float)radius);
		}

		public object Value
		{
			get 
            {
				return area;
			}
		}
	}

    [Document(Name = "CreateMultiArea", Prototype = "CreateMultiArea(...)", Description = "创建多重区域", Example = "CreateMultiArea(CreateCircleArea(GetUnitPos($caster), 20))", Parameters = "各种区域", Return = "区域对象")]
    public class CreateMultiArea : IExpression, IFunction, IStatement
    {
        IExpression[] parameters;

        MultiArea area = null;

        public CreateMultiArea()
        {
        }

        /// <summary>
        /// Any argument count is accepted, including zero, which yields an empty MultiArea.
        /// </summary>
        public bool Init(IExpression[] parameters)
        {
            this.parameters = parameters;
            return true;
        }

        public object Value
        {
            get
            {
                return area;
            }
        }

        public void Execute(Runtime rt)
        {
            // A new MultiArea is built on each run, so areas from earlier runs are not carried
            // over.
            area = new MultiArea();
            for (int i = 0; i < parameters.Length; ++i)
            {
                IExpression exp = parameters[i];
                IArea a;
                // Each argument must evaluate to an IArea; areas are added in argument order.
                rt.GetParam(exp, out a);
                area.Add(a);
            }
        }
    }

    [Document(Name = "CreateMultiUnitFinder", Prototype = "CreateMultiUnitFinder(...)", Description = "创建多重查找器", Example = "CreateMultiUnitFinder(CreateBattleRoleFinder())", Parameters = "各种查找器", Return = "查找器对象")]
    public class CreateMultiUnitFinder : IExpression, IFunction, IStatement
    {
        IExpression[] parameters;

        MultiUnitFinder finder = null;

        public CreateMultiUnitFinder()
        {
        }

        /// <summary>
        /// No count check: zero or more finders are accepted.
        /// </summary>
        public bool Init(IExpression[] parameters)
        {
            this.parameters = parameters;
            return true;
        }

        public object Value
        {
            get { return finder; }
        }

        public void Execute(Runtime rt)
        {
            // Same pattern as CreateMultiArea: a fresh composite on each run, with every argument
            // evaluated as an IUnitFinder and added in order.
            finder = new MultiUnitFinder();
            foreach (IExpression i in parameters)
            {
                IUnitFinder entry;
                rt.GetParam<IUnitFinder>(i, out entry);
                finder.AddFinder(entry);
            }
        }
    }


	[Document(Name = "CreatePieArea", Prototype = "CreatePieArea(var $center, var $radius, var $angle, var $dir)", Description = "创建扇形区域", Parameters = "center: 圆心，radius: 半径，angle: 角度范围，dir: 方向", Example = "CreatePieArea(GetUnitPos($caster), 20, 120, GetUnitDirection($caster))", Return = "区域对象")]
	public class CreatePieArea : IExpression, IFunction, IStatement
	{
		public IArea area;

		IExpression[] parameters;

		public CreatePieArea()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 4)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			FloatVector3 center;
			rt.GetParam<FloatVector3>(parameters[0], out center);
			// Script order is center, radius, angle, dir, while PieArea takes center, dir, radius,
			// angle.
			double angle, radius, dir;
			rt.GetParam<double>(parameters[1], out radius);
			rt.GetParam<double>(parameters[2], out angle);
			rt.GetParam<double>(parameters[3], out dir);
			// Angle is truncated to int, so 45.9 becomes 45.
			area = new PieArea(center, (float)dir, (float)radius, (int)angle);
		}

		public object Value
		{
			get
			{
				return area;
			}
		}
	}

	[Document(Name = "CreatePos", Prototype = "CreatePos(var $x, var $y)", Description = "创建绝对位置", Parameters = "x：x坐标，y：y坐标", Example = "CreatePos(123, 456)", Return = "位置信息FloatVector3")]
	public class CreatePos : IExpression, IFunction, IStatement
	{
		IExpression[] parameters;

		public CreatePos()
		{
		}

		public object Value
		{
			get
			{
				return pos;
			}
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 2)
				return false;

			this.parameters = parameters;
			return true;
		}

		/// <summary>
		/// Holds the last built position; it is the default FloatVector3 until Execute runs.
		/// </summary>
		FloatVector3 pos;

		public void Execute(Runtime rt)
		{
			double x;
			rt.GetParam<double>(parameters[0], out x);
			double y;
			rt.GetParam<double>(parameters[1], out y);
			// The two doubles form a 2D point, which CGeometry2D converts to a FloatVector3.
			pos = GameCore.CGeometry2D.Point2ToFloatV3(new GameCore.CGeometry2D.CPoint(x, y));
		}
	}
	
	[Document(Name = "CreateRectangleArea", Prototype = "CreateRectangleArea(var $center, var $dir, var $length, var $width)", Description = "创建矩形区域", Parameters = "center: 圆心(在长边中间)，dir: 方向，length: 长，width: 宽", Example = "CreateRectangleArea(GetUnitPos($caster), GetUnitDirection($caster), 10, 20)", Return = "区域对象")]
	public class CreateRectangleArea : IExpression, IFunction, IStatement
	{
		public IArea area;

		IExpression[] parameters;

		public CreateRectangleArea()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 4)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			FloatVector3 center;
			rt.GetParam<FloatVector3>(parameters[0], out center);
			double dir;
			rt.GetParam<double>(parameters[1], out dir);
			double length, width;
			rt.GetParam<double>(parameters[2], out length);
			rt.GetParam<double>(parameters[3], out width);
            // Width is truncated to int while length stays a float, so a width of 12.7 becomes 12.
            area = new core.area.RectangleArea(center, (float)dir, (float)length, (int)width);
		}

		public object Value
		{
			get
			{
				return area;
			}
		}
	}

	[Document(Name = "CreateRingArea", Prototype = "CreateRingArea(var $center, var $innerRadius, var $outerRadius)", Description = "创建环形区域", Parameters = "center: 圆心，innerRadius: 内半径, outerRadius: 外半径", Example = "CreateRingArea(GetUnitPos($caster), 20, 40)", Return = "区域对象")]
	public class CreateRingArea : IExpression, IFunction, IStatement
	{
		public IArea area;

		IExpression[] parameters;

		public CreateRingArea()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 3)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			FloatVector3 center;
			rt.GetParam<FloatVector3>(parameters[0], out center);
			float innerRadius;
			// Both radii are read directly as float, unlike CreateCircleArea, which reads its
			// radius as a double.
			rt.GetParam<float>(parameters[1], out innerRadius);
			float outerRadius;
			rt.GetParam<float>(parameters[2], out outerRadius);
			area = new RingArea(center, innerRadius, outerRadius);
		}

		public object Value
		{
			get
			{
				return area;
			}
		}
	}

	[Document(Name = "CreateSceneUnitFinder", Prototype = "CreateSceneUnitFinder(var $unit)", Description = "创建场景查找器", Example = "CreateSceneUnitFinder($caster)", Return = "查找器对象")]
	public class CreateSceneUnitFinder : IExpression, IFunction, IStatement
	{
		IExpression[] parameters;

		IUnitFinder finder = null;

		public CreateSceneUnitFinder()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			GameCore.CUnit unit;
			rt.GetParam<GameCore.CUnit>(parameters[0], out unit);
			// The finder is bound to the scene the unit is in when Execute runs, so unit must be
			// non-null.
			finder = new SceneUnitFinder(unit.Scene);
		}

		public object Value
		{
			get { return finder; }
		}
	}

	[Document(Name = "CreateSectorArea", Prototype = "CreateSectorArea(var $center, var $innerRadius, var $outerRadius, var $angle, var $dir)", Description = "创建扇环形区域", Parameters = "center: 圆心，innerRadius: 内半径, outerRadius: 外半径，angle: 角度范围，dir: 方向", Example = "CreateSectorArea(GetUnitPos($caster), 20, 40, 120, GetUnitDirection($caster))", Return = "区域对象")]
	public class CreateSectorArea : IExpression, IFunction, IStatement
	{
		public IArea area;

		IExpression[] parameters;

		public CreateSectorArea()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 5)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			FloatVector3 center;
			rt.GetParam<FloatVector3>(parameters[0], out center);
			float innerRadius;
			rt.GetParam<float>(parameters[1], out innerRadius);
			float outerRadius;
			rt.GetParam<float>(parameters[2], out outerRadius);
			float angle;
			rt.GetParam<float>(parameters[3], out angle);
			// dir is read as int here, whereas CreatePieArea reads its direction as a double;
			// angle stays a float.
			int dir;
			rt.GetParam<int>(parameters[4], out dir);
			area = new SectorArea(center, innerRadius, outerRadius, angle, dir);
		}

		public object Value
		{
			get
			{
				return area;
			}
		}
	}

	[Document(Name = "CreateSelectedUnitFinder", Prototype = "CreateSelectedUnitFinder(var $unit)", Description = "创建AI选中对象查找器", Example = "CreateSelectedUnitFinder($caster)", Return = "查找器对象")]
	public class CreateSelectedUnitFinder : IExpression, IFunction, IStatement
	{
		IExpression[] parameters;

		IUnitFinder finder = null;

		public CreateSelectedUnitFinder()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			GameCore.CUnit unit;
			rt.GetParam<GameCore.CUnit>(parameters[0], out unit);
			// This finder wraps the unit itself rather than its scene.
			finder = new SelectedUnitFinder(unit);
		}

		public object Value
		{
			get { return finder; }
		}
	}
}
