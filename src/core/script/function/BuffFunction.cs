/*
 * Script functions that change a unit. AddAttribute adds to an attribute value, AddAttributeFence
 * appends an undoable segment boundary to a segmented attribute, and AddBuff puts a buff on the
 * unit. Each first checks the core's current process and does nothing when it is a skill cast at
 * the Server stage. Init only stores the argument expressions, which are evaluated when the
 * function runs.
 */
using System;

namespace core.script.function
{
    [DocumentAttribute(
        Name        = "AddAttribute",
        Prototype   = "AddAttribute(var $unit, var $attr, var $value)",
        Description = "增加目标的属性值",
        Parameters  = "unit：需要设置的目标，attr：需要设置的属性，value：属性值",
        Example     = "AddAttribute($target, Eattribute.ATTR_HP, 100)")]
    public class AddAttribute : expression.IExpression, IFunction, core.script.statement.IStatement
    {
        /// <summary>
        /// Unit and attribute from the latest run.
        /// </summary>
        GameCore.CUnit unit;
        EAttribute attribute;
        int result;
        expression.IExpression[] parameters;

        public AddAttribute()
        {

        }

        public bool Init(expression.IExpression[] parameters)
        {
            // Exactly three arguments: unit, attribute and amount.
            if (parameters.Length != 3)
            {
                return false;
            }

            this.parameters = parameters;
            return true;
        }

        public void Execute(Runtime rt)
        {
            // The process is looked up on every run, so the same function object can act in one
            // process and be skipped in another.
            core.process.Process currentProcess = GameCore.CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (currentProcess is core.process.CastSkillProcess &&
                (currentProcess as core.process.CastSkillProcess).Stage == core.skill.SkillSource.Server)
            {
                // Skipping here leaves Value at whatever an earlier run stored.
                return;
            }

            rt.GetParam<GameCore.CUnit>(parameters[0], out unit);
            rt.GetParam<EAttribute>(parameters[1], out attribute);
            int value;
            rt.GetParam<int>(parameters[2], out value);

            core.unit.IAttributes attributes = unit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
            // Adds to the current value: an attribute at 500 with amount -100 becomes 400. Value
            // then holds what the component reports after the write.
            attributes[attribute] += value;

            result = attributes[attribute];
        }

        public object Value
        {
            get { return result; }
        }
    }

    [DocumentAttribute(
        Name        = "AddAttributeFence",
        Prototype   = "AddAttributeFence(var $unit, var $attr, var $fence)",
        Description = "增加属性分段",
        Parameters  = "unit：被修改的对象，attr：被修改的属性（目前只有耐受值），fence：该段上限值",
        Example     = "AddAttributeFence($caster, EAttribute.ATTR_TOLERANCE, 100)")]
    public class AddAttributeFence : UndoableFunction
    {
        expression.IExpression[] parameters;

        /// <summary>
        /// The segmented attribute changed by the latest Do, kept for Undo.
        /// </summary>
        core.unit.SegmentalAttribute sa;

        int newFence;

        public AddAttributeFence()
        {
        }

        public override void Do(Runtime rt)
        {
            core.process.Process currentProcess = GameCore.CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (currentProcess is core.process.CastSkillProcess &&
                (currentProcess as core.process.CastSkillProcess).Stage == core.skill.SkillSource.Server)
            {
                return;
            }

            GameCore.CUnit unit = null;

            rt.GetParam<GameCore.CUnit>(parameters[0], out unit);

            if (unit != null)
            {
                core.unit.IAttributes attributes = unit.GetComponent(core.unit.EUnitComponentType.Attribute) as core.unit.IAttributes;
                if (attributes != null)
                { 
                    EAttribute attr;
                    rt.GetParam<EAttribute>(parameters[1], out attr);

                    // When this returns null, nothing is changed and no fence is recorded.
                    sa = attributes.GetSegmentalAttribute(attr);

                    if (sa != null)
                    {
                        // The new boundary is relative to the last existing one: fences ending at
                        // 250 with an argument of 100 add a fence at 350. Fences must hold at
                        // least one entry.
                        int last = sa.Fences[sa.Fences.Count - 1];

                        int fence;
                        rt.GetParam<int>(parameters[2], out fence);

                        newFence = last + fence;
                        // The segment and value are logged before and after, so the shift in the
                        // current segment shows in debug output.
                        OBBENOR.CLogProcessor.Instance().LOG_DBG("Attr {0} before segment: {1}({2})", attr, sa.CurrentSegment, attributes[attr]);
                        sa.AddFence(newFence);
                        OBBENOR.CLogProcessor.Instance().LOG_DBG("Attr {0} after segment: {1}({2})", attr, sa.CurrentSegment, attributes[attr]);
                    }
                }
            }
        }

        public override void Undo(Runtime rt)
        {
            if (sa != null)
            {
                // Removes the same boundary value that Do added.
                sa.RemoveFence(newFence);
            }
        }

        public override bool Init(expression.IExpression[] parameters)
        {
            if (parameters.Length != 3)
            {
                return false;
            }

            this.parameters = parameters;
            return true;
        }

        /// <summary>
        /// The fence added by the last Do.
        /// </summary>
        public override object Value
        {
            get { return newFence; }
        }

        public override object Clone()
        {
            // Copies the segment reference and fence but not the arguments, so a clone needs Init
            // before running Do.
            return new AddAttributeFence() { sa = sa, newFence = newFence };
        }
    }

    [DocumentAttribute(
        Name = "AddBuff",
        Prototype = "AddBuff(var $unit, var $buffid, var $bufflevel, var $addByUnitID, var $sourceType, var $sourceID)",
        Description = "添加Buff，参数比较多，SkillFunction里面有两个封装的函数：AddBuffBySkill和AddBuffByBuff",
        Return      = "Buff对象",
        Parameters  = "unit: 被添加的目标，buffid: Buff的ID，bufflevel: Buff的等级，addByUnitID：添加者的ID，sourceType: 来源类型，sourceID: 来源的ID",
        Example     = "AddBuff($unit, 1, 1, GetUnitID($unit), EBuffSource.Skill, GetSkillID())")]
    public class AddBuff : expression.IExpression, IFunction, core.script.statement.IStatement
    {
        expression.IExpression[] parameters;

        /// <summary>
        /// Buff wrapper from the latest run; null when nothing was added.
        /// </summary>
        core.buff.IBuffWrapper bw;
        public AddBuff()
        {

        }

        public virtual bool Init(expression.IExpression[] parameters)
        {
            // Exactly six arguments, in the order of the prototype.
            if (parameters.Length != 6)
            {
                return false;
            }

            this.parameters = parameters;
            return true;
        }

        public object Value
        {
            get { return bw; }
        }

        public virtual void Execute(Runtime rt)
        {
            // Cleared first, so every early return leaves Value null.
            bw = null;

            core.process.Process currentProcess = GameCore.CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
            if (currentProcess is core.process.CastSkillProcess &&
                (currentProcess as core.process.CastSkillProcess).Stage == core.skill.SkillSource.Server)
            {
                return;
            }

            GameCore.CUnit unit = null;
            rt.GetParam<GameCore.CUnit>(parameters[0], out unit);

            if (unit == null)
            {
                return;
            }

            // The buff ID and level are read as ushort, and the adder and source IDs as uint.
            ushort id, lv;
            rt.GetParam<ushort>(parameters[1], out id);
            rt.GetParam<ushort>(parameters[2], out lv);

            uint addByID;
            rt.GetParam<uint>(parameters[3], out addByID);

            core.buff.EBuffSource type;
            rt.GetParam<core.buff.EBuffSource>(parameters[4], out type);

            uint sid;
            rt.GetParam<uint>(parameters[5], out sid);

            core.buff.BuffList bl = unit.GetComponent(core.unit.EUnitComponentType.BuffList) as core.buff.BuffList;
            
            // A unit without a buff list gets no buff, and Value stays null.
            if (bl != null)
            {
                bw = bl.AddBuff(id, lv, addByID, type, sid);
            }
        }
    }
}
