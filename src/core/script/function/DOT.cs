/*
 * Applies one tick of damage from a buff to the unit that owns it and reports the resulting HP
 * change as Value. The damage first passes through the owner's damage shield, if it has one, and
 * is then subtracted from the HP attribute. A BuffDOTMessage is then posted, passed to the
 * caster's buff list as an attack and passed to the owner's buff list as being attacked.
 */
using System;
using core.buff;
using core.script.statement;
using core.script.expression;
using core.unit;
using GameCore;
using OBBENOR;

namespace core.script.function
{
	/// <summary>
	/// DOT伤害
	/// </summary>
	[Document(Name = "DOT",
		Prototype = "DOT(var $buff, var $damage, var $damageType, var $presentID, var $skillResult)",
		Description = "buff专用dot伤害",
		Return = "目标的HP变化",
		Parameters = "buff: buff对象，damage: 伤害值，damageType: EDamageType伤害类型，presentID: 表现ID，skillResult: ESkillResult技能结果",
		Example = "DOT($buff, 100, EDamageType.Physical, 110, ESkillResult.Mortal")]
	public class DOT : IExpression, IFunction, IStatement
	{
		public DOT()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 5)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		public void Execute(Runtime rt)
		{
			IBuffWrapper buff;
			rt.GetParam<IBuffWrapper>(parameters[0], out buff);

			int damage;
			rt.GetParam<int>(parameters[1], out damage);

			EDamageType damageType;
			rt.GetParam<EDamageType>(parameters[2], out damageType);

			double presentID;
			rt.GetParam<double>(parameters[3], out presentID);

			ESkillResult skillResult;
			rt.GetParam<ESkillResult>(parameters[4], out skillResult);

			// All five arguments are read before this check; with no buff or no owner nothing
			// changes and Value keeps its previous result.
			if (buff == null || buff.Owner == null)
			{
				return;
			}

			DamageShield ds = buff.Owner.GetComponent(EUnitComponentType.DamageShield) as DamageShield;

			if (ds != null)	// 伤害盾
			{
				int absorb;

				ds.AbsorbDamage(damageType, damage, out absorb);

				// From here on, damage is whatever the shield reports through absorb, and that
				// value is both subtracted from HP and sent in the message.
				damage = absorb;
			}

			// 目标减少血量
			IAttributes attr = buff.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;

			if (attr != null)
			{
				int oldHp = attr[EAttribute.ATTR_HP];
				attr[EAttribute.ATTR_HP] = attr[EAttribute.ATTR_HP] - damage;
				
				// HP is read back after the write, so hpChanged reflects what the attribute store
				// kept: for example, 500 HP and 100 damage give -100 if the store keeps 400.
				this.hpChanged = attr[EAttribute.ATTR_HP] - oldHp;
				
				// 发送数值变化的消息
				BuffDOTMessage msg = new BuffDOTMessage(buff, damage, damageType, (int)presentID, skillResult);

				buff.Owner.Core.MessageDispatcher.PostMessage(msg);

				// 施法者目标反馈
				CLogProcessor.Instance().LOG_DBG("target dot {0}, damage {1}, result {2}",
					buff.Owner.UnitID, damage, skillResult);
				
				CUnit caster = buff.AddByUnit;
				if (caster != null) 
				{
					BuffList buffList = caster.GetComponent(EUnitComponentType.BuffList) as BuffList;

					if (buffList != null) 
					{
						buffList.OnBuffAttack(msg, 0);
					}
				}
				
				buff.BuffList.OnBuffBeAttacked(msg);
			}
		}

		public Object Value
		{
			get { return this.hpChanged; }
		}

		private IExpression[] parameters;
		private int hpChanged;
	}
}
