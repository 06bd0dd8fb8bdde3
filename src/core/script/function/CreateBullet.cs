/*
 * Script function that spawns a bullet unit for a caster and starts its AI. Execute does nothing
 * during the server stage of a skill cast. Otherwise it reads up to thirteen arguments, builds the
 * bullet through the caster's unit factory and places it in the caster's scene. It then configures
 * the bullet AI and teaches the bullet its arrival skill at a level taken from the current skill
 * process or buff. Only after that does it start the AI, and Value exposes the bullet from the
 * last run, or null when that run returned early.
 */
using core.script.expression;
using core.script.statement;

namespace core.script.function
{
	[Document(Name = "CreateBullet", Prototype = "CreateBullet(var $tid, var $sid, var $pos, var $dir, var $caster, var $target, var $factionID, var $type, var $attackCount, var $timeLimit, var $rangeLimit, var $fid, var $enemyMaxRange)", Description = "创建子弹NPC", Parameters = "tid: NPC的模板ID，sid：子弹到达目的地后释放的技能id，pos：子弹初始位置，dir：子弹初始方向，$caster：施法者，$target：目标，factionID：子弹的阵营ID，type: 子弹类型（EBulletActionType），attackCount: 子弹最大攻击次数，timeLimit: 子弹最大生存时间，rangeLimit: 子弹最大攻击距离，fid：子弹初始释放的技能ID, enemyMaxRange：子弹在主人附近的攻击距离", Example = "CreateBullet(100, 10001, GetUnitPos($caster), GetUnitDirection($caster), $caster, $target, GetFactionID($caster)+100, EBulletActionType.EBAT_POINTDIR, 10, 10000, 500)", Return = "创建出来的子弹对象")]
	public class CreateBullet : IExpression, IFunction, IStatement
	{
		private IExpression[] parameters;
		/// <summary>
		/// Result of the latest Execute; it is reset to null at the start of each run, so an early
		/// return leaves Value null.
		/// </summary>
		GameCore.CUnit bullet = null;

		public CreateBullet()
		{
		}
		
		#region IFunction members

		public bool Init(IExpression[] parameters)
		{
			// The first six arguments (tid through target) are required; the other seven may be
			// omitted.
			if (parameters.Length < 6 || parameters.Length > 13)
				return false;

			this.parameters = parameters;
			return true;
		}

		public void Execute(Runtime rt)
		{
			bullet = null;

			core.process.Process p = GameCore.CSingletonCore.Instance().Core.ProcessManager.CurrentProcess;
			// Nothing is created while the current process is a skill cast in its server stage.
			if (p is core.process.CastSkillProcess && (p as core.process.CastSkillProcess).Stage == core.skill.SkillSource.Server)
				return;

			// Each slot keeps its starting value wherever GetParams does not assign it, which is
			// how omitted trailing arguments get their defaults.
			uint tid = 0;
			ushort sid = 0;
			FloatVector3 pos = new FloatVector3();
			float dir = 0;
			GameCore.CUnit caster = null;
			GameCore.CUnit target = null;
			ushort factionID = 0;
			GameCore.EBulletActionType type = GameCore.EBulletActionType.EBAT_TARGET;
			int attackCount = 1;
			float timeLimit = 30303f;
			float rangeLimit = 99999f;
			ushort fid = 0;
			float enemyMaxRange = 99999f;

			rt.GetParams(parameters, ref tid, ref sid, ref pos, ref dir, ref caster, ref target, ref factionID, ref type, ref attackCount, ref timeLimit, ref rangeLimit, ref fid, ref enemyMaxRange);
			// Only the EBAT_TARGET type needs a target; other types may pass null and then send
			// target id 0 to SetBullet.
			if (type == GameCore.EBulletActionType.EBAT_TARGET && target == null)
			{
				OBBENOR.CLogProcessor.Instance().LOG_CRI("bullet's target is null");
				return;
			}
			// The time limit is scaled by 33 before use, so 10000 becomes 330000.
			timeLimit *= 33f;
			// caster must be non-null: its Core, Scene and UnitID are used from here on.
			bullet = caster.Core.UnitFactory.CreateBullet(tid, caster, GameCore.EAttributeFrom.CopyFromCaster);
			bullet.Owner = caster;
			caster.Scene.AddUnit(bullet, pos, dir, true);
			bullet.UnitAiMgr.BulletAiCtrl.SetBullet(sid, caster.UnitID, target == null ? 0 : target.UnitID, type, attackCount, timeLimit, rangeLimit, fid, enemyMaxRange);
			// skillLevel is worked out below from the current process or buff, and the skill is
			// learned at that level, at least 1.
			ushort skillLevel = 1;

			// A non-null process that is not a skill cast keeps level 1; the current buff is
			// consulted only when there is no current process at all.
			if (p != null)
			{
				core.process.CastSkillProcess castSkillProcess = p as core.process.CastSkillProcess;
				if (castSkillProcess != null)
					skillLevel = castSkillProcess.SkillLevel;
			}
			else
			{
				core.buff.IBuffWrapper buff = GameCore.CSingletonCore.Instance().Core.BuffManager.CurrentBuff;
				if (buff != null)
					skillLevel = buff.Level;
			}

			core.skill.ILearnedSkill learnedSkill = bullet.GetComponent(core.unit.EUnitComponentType.LearnedSkill) as core.skill.ILearnedSkill;
			if (learnedSkill != null)
			{
				// A level of 0 from the process or buff is raised to 1.
				learnedSkill.LearnSkill(sid, skillLevel > 0 ? skillLevel : (ushort)1);
			}

			bullet.FactionID = factionID;
			// The faction is recorded as the original one only after it is assigned.
			bullet.OriginalFactionID = bullet.FactionID;
			// The AI starts last, after the bullet is placed, configured, given its skill and
			// given its faction.
			bullet.UnitAiMgr.BulletAiCtrl.Start();

			OBBENOR.CLogProcessor.Instance().LOG_DBG("Unit {0} create bullet {1}, bullet's UnitID {2}", caster.UnitID, tid, bullet.UnitID);
		}

		public object Value
		{
			get
			{
				return bullet;
			}
		}

		#endregion
	}
}
