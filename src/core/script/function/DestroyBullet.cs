/*
 * Kills a bullet unit through its bullet AI controller, but defers the kill when the bullet is
 * itself the caster of the skill process now running. In that case the current process is turned
 * into a chain whose child kills the bullet, and the process is then marked succeeded. Bullets
 * without an AI manager or bullet controller are left alone.
 */
using System;
using core.script.expression;
using core.script.statement;
using core.process;
using core.area;
using core.unit;
using core.skill;
using GameCore;
using OBBENOR;

namespace core.script.function
{
	/// <summary>
	/// 销毁子弹NPC
	/// </summary>
	[Document(Name = "DestroyBullet",
		Prototype = "DestroyBullet(var $unit)",
		Description = "销毁子弹NPC",
		Parameters = "unit: 子弹对象",
		Example = "CreateBullet($caster)")]
	public class DestroyBullet : IExpression, IFunction, IStatement
	{
		public DestroyBullet()
		{
		}

		public bool Init(IExpression[] parameters)
		{
			if (parameters.Length != 1)
			{
				return false;
			}

			this.parameters = parameters;

			return true;
		}

		public Object Value
		{
			// Value always throws, so this function can only be used as a statement.
			get { throw new NotSupportedException(); }
		}

		public void Execute(Runtime rt)
		{
			CUnit bullet;

			rt.GetParam<CUnit>(this.parameters[0], out bullet);

			if (bullet != null)
			{
				if (bullet.UnitAiMgr != null
					&& bullet.UnitAiMgr.BulletAiCtrl != null)
				{
					global::core.process.Process currentProcess = bullet.Core.ProcessManager.CurrentProcess;

					if (currentProcess != null 
						&& currentProcess is CastSkillProcess
						&& object.ReferenceEquals((currentProcess as CastSkillProcess).Caster, bullet))
					{
						currentProcess.FormChain();

						currentProcess.Child = new ActionProcess(
							delegate()
							{
								// The bullet and its AI are checked again because they may have
								// changed by the time the child runs.
								if (bullet != null
									&& bullet.UnitAiMgr != null
									&& bullet.UnitAiMgr.BulletAiCtrl != null)
								{
									bullet.UnitAiMgr.BulletAiCtrl.KillBullet();
								}
							});

						currentProcess.Succeed();
					}
					else
					{
						bullet.UnitAiMgr.BulletAiCtrl.KillBullet();
					}
				}
			}
		}

		private IExpression[] parameters;
	}
}
