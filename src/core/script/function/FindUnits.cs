/*
 * Collects the units a finder returns that are alive, lie inside an area and pass a script
 * condition, then caps the result at a limit. Each unit's bounding box radius, or 0 without a box,
 * is passed along with its position to the area test. The condition is called through the skill
 * parser with the caster and the candidate. When more units pass than the limit allows, the
 * optional sort function orders them and only the first entries are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using core.script.expression;
using core.script.statement;
using core.area;
using core.skill;
using core.unit;
using OBBENOR;
using GameCore;

namespace core.script.function
{
	/// <summary>
	/// 查找单位信息
	/// </summary>
	[Document(Name = "FindUnits",
		Prototype = "FindUnits(var $aster, var $area, var $finder, var $limit, var $cond, var $sort)",
		Description = "查找目标",
		Return = "找到的目标对象集合",
		Parameters = "$caster: 施法者，area: 查找范围，finder: 查找方式，limit: 目标个数上限，cond: 目标选择函数，sort: 目标排序函数",
		Example = "FindUnits($caster, $lastArea, CreateSceneFinder($caster), 100, DefaultSelectCondition, null)")]
	public class FindUnits : IExpression, IFunction, IStatement
	{
		public FindUnits()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 6)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		public void Execute(Runtime rt)
		{
			// A fresh list is made on every call, so targets from a previous call never carry
			// over.
			this.targets = new List<CUnit>();

			CUnit caster;
			rt.GetParam<CUnit>(this.parameters[0], out caster);

			IArea area = null;
			rt.GetParam<IArea>(this.parameters[1], out area);

			IUnitFinder finder = null;
			rt.GetParam<IUnitFinder>(this.parameters[2], out finder);

			double limit;
			rt.GetParam<double>(this.parameters[3], out limit);

			IFunction condition;
			rt.GetParam<IFunction>(this.parameters[4], out condition);

			IFunction sortFunction;
			rt.GetParam<IFunction>(this.parameters[5], out sortFunction);
			
			CLogProcessor.Instance().LOG_DBG("FindUnit, Area = {0}", area);
			foreach (CUnit unit in finder.Find())
			{
				IAttributes attr = unit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
				BoundingBox box = unit.GetComponent(EUnitComponentType.BoundingBox) as BoundingBox;

				if (attr.IsDead)
				{
					continue;
				}
				
				if (area.Contains(unit.Position.Coordinate, box == null ? 0.0f : (float)box.Radius))
				{
					if (caster.Core.SkillManager.Parser.CallFunction<bool>(condition, rt, caster, unit))
					{
						this.targets.Add(unit);
						CLogProcessor.Instance().LOG_DBG("Found Unit {0}, Tolerance {1} segment {2}",unit.UnitID, attr[EAttribute.ATTR_TOLERANCE], attr.GetCurrentSegment(EAttribute.ATTR_TOLERANCE));
					}
					else
					{
						CLogProcessor.Instance().LOG_DBG("Unit {0} ({1}, {2}) not satisfy script condition", unit.UnitID, unit.Position.Coordinate.m_fX, unit.Position.Coordinate.m_fZ);
					}
				}
				else
				{
					CLogProcessor.Instance().LOG_DBG("Unit {0} ({1}, {2}) not in area", unit.UnitID, unit.Position.Coordinate.m_fX, unit.Position.Coordinate.m_fZ);
				}
			}

			// 提前结束选择
			if (this.targets.Count > (int)limit)
			{
				// 按sortFunction排序
				if (sortFunction != null)
				{
					// Without a sort function the finder's order is kept, so truncation keeps the
					// first units found; the comparison returns the script's int directly,
					// negative placing x before y.
					this.targets.Sort(
						delegate(CUnit x, CUnit y)
						{
							return caster.Core.SkillManager.Parser.CallFunction<int>(sortFunction, rt, x, y);
						});
				}

				// 删除sort后面超过limit的部分
				this.targets.RemoveRange((int)limit, this.targets.Count - (int)limit);
			}

			// Here the list holds at most (int)limit units: with 7 matches and a limit of 5.9, the
			// 2 units from index 5 onward were removed, leaving 5.
			if(this.targets.Count == 0)
			{
				CLogProcessor.Instance().LOG_DBG("Not Found Any Unit");
			}
		}

		public Object Value
		{
			// A new array is built from the list each time Value is read.
			get { return this.targets.ToArray(); }
		}

		private List<CUnit> targets;
		private IExpression[] parameters;
	}
}
