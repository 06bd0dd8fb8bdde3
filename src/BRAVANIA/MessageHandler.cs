/*
 * Routes core game events to the client. Init stores the core and subscribes C# handlers on its
 * message dispatcher; these find the Role behind each unit and pass skill, buff, death and
 * campaign events to it, to PVEState, or to static Player methods. Lua scripts hook in through
 * three tables keyed by message type, protocol id and RPC id; one shared C# callback per table is
 * attached the first time a key is registered. Binder tables let several named Lua functions
 * listen to the same protocol or RPC id. Init must run before any Register, Bind or Get call,
 * because it creates the handler tables and sets core.
 */
using UnityEngine;
using System.Collections;
using core.message;
using OBBENOR;
using GameCore;
using LuaInterface;
using System.Collections.Generic;
using core.skill;

namespace BRAVANIA
{
    /// <summary>
    /// A MonoBehaviour, so it can run the cut-scene load and the campaign-end sequence through
    /// StartCoroutine.
    /// </summary>
    public class MessageHandler : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake; if several instances awake, the last one wins.
        /// </summary>
        public static MessageHandler Instance;
        /// <summary>
        /// Taken from core in Init; the built-in handlers and CommonLuaCallback are both attached
        /// to it.
        /// </summary>
        public Dispatcher dispather;

        public CCore core;

        /// <summary>
        /// Holds one Lua function per dispatcher message type, and a new registration replaces the
        /// old one. CommonLuaCallback reads it, and so do the task and goods handlers that Init
        /// subscribes.
        /// </summary>
        private Dictionary<MessageType, object> m_luaHandler;
        /// <summary>
        /// Holds one Lua function per protocol id, invoked through ProtocolLuaCallback.
        /// </summary>
        private Dictionary<uint, object> m_luaProtocolHandler;
        /// <summary>
        /// Holds one Lua function per RPC id, invoked through RpcLuaCallback.
        /// </summary>
        private Dictionary<uint, object> m_luaRpcHandler;
        /// <summary>
        /// Maps a protocol id to named Lua listeners. Unlike the handler tables, this exists before
        /// Init, but binding still needs core from Init.
        /// </summary>
        private Dictionary<uint, Dictionary<string, object>> m_luaProtocolBinder = new Dictionary<uint, Dictionary<string, object>>();
        /// <summary>
        /// Same shape as the protocol binder table, for RPC ids, and read by RpcLuaBinder.
        /// </summary>
        private Dictionary<uint, Dictionary<string, object>> m_luaRpcBinder = new Dictionary<uint, Dictionary<string, object>>();

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// 消息分发
        /// </summary>
        /// <param name="core"></param>
        public void Init(CCore core)
        {
            // Kept for the Register and Bind methods, which attach callbacks to it, and for
            // FinishCampaign, which reads the scene's map type.
            this.core = core;

            // Recreated on every call, so a second Init discards the Lua functions registered
            // before it.
            m_luaHandler = new Dictionary<MessageType, object>();
            m_luaProtocolHandler = new Dictionary<uint, object>();
            m_luaRpcHandler = new Dictionary<uint, object>();
            
            dispather = core.MessageDispatcher;
            // Types subscribed here that also feed Lua (task list, task state, task data, prize
            // result, level goods) fetch their Lua function themselves through GetLuaHandler.
            dispather.AddHandler(MessageType.CutScene, PlayCutScene);
            dispather.AddHandler(MessageType.Chat, PlayChat);

            dispather.AddHandler(MessageType.SkillBegin, SkillBegin);
            dispather.AddHandler(MessageType.SkillEnd, SkillEnd);
            dispather.AddHandler(MessageType.SkillStateChanged, SkillStateChanged);
            dispather.AddHandler(MessageType.SkillAbsort, SkillAbsort);
            dispather.AddHandler(MessageType.SkillInvincible, SkillInvincible);
            dispather.AddHandler(MessageType.SkillHit, SkillHit);
            dispather.AddHandler(MessageType.SkillHurt, SkillHurt);
            dispather.AddHandler(MessageType.ScaleSkillTime, ScaleSkillTime);
            dispather.AddHandler(MessageType.SkillHeal, SkillHeal);
            dispather.AddHandler(MessageType.SkillHitCombo, SkillHitCombo);
            // All four casting phases share OnSkillCasting, which tells them apart by message
            // class.
            dispather.AddHandler(MessageType.SkillCastingBegin, OnSkillCasting);
            dispather.AddHandler(MessageType.SkillCastingEnd, OnSkillCasting);
            dispather.AddHandler(MessageType.SkillCastingCancelled, OnSkillCasting);
            dispather.AddHandler(MessageType.SkillCastingInterrupted, OnSkillCasting);

            dispather.AddHandler(MessageType.BuffStart, BuffStart);
            dispather.AddHandler(MessageType.BuffStop, BuffStop);
            dispather.AddHandler(MessageType.BuffDOT, BuffDOT);
            dispather.AddHandler(MessageType.BuffReset, BuffReset);
            
            dispather.AddHandler(MessageType.ScaleUnit, ScaleUnit);
            dispather.AddHandler(MessageType.AttributeChanged, AttributeChanged);
            dispather.AddHandler(MessageType.UnitDied, UnitDied);
            dispather.AddHandler(MessageType.FlyingBody, FlyingBody);

            // Account-side events go to static Player methods, and several types share one method.
            // The three equipment-related types all reach Player.OnEquipRefresh, and the four mail
            // types all reach Player.OnMailChanged.
            dispather.AddHandler(MessageType.LearnKungfu, Player.OnLearnKungFu);
            dispather.AddHandler(MessageType.KungfuLevelup, Player.OnKungfuLevelup);
            dispather.AddHandler(MessageType.KungfuCompound, Player.OnKungfuCompound);
            dispather.AddHandler(MessageType.HeroLevelup, Player.OnHeroLevelup);
            dispather.AddHandler(MessageType.EquipLevelup, Player.OnEquipRefresh);
            dispather.AddHandler(MessageType.EquipRefining, Player.OnEquipRefresh);
            dispather.AddHandler(MessageType.SuitAttrChanged, Player.OnEquipRefresh);
            dispather.AddHandler(MessageType.HeroCalling, Player.OnHeroCalling);
            dispather.AddHandler(MessageType.SkillLevelup, Player.OnSkillLevelup);
            dispather.AddHandler(MessageType.BuySkillPoint, Player.OnBuySkillPoint);
            dispather.AddHandler(MessageType.HeroEvolution, Player.OnHeroEvolution);
            dispather.AddHandler(MessageType.AddMail, Player.OnMailChanged);
            dispather.AddHandler(MessageType.ReadMail, Player.OnMailChanged);
            dispather.AddHandler(MessageType.DeleteMail, Player.OnMailChanged);
            dispather.AddHandler(MessageType.GetMailAttachment, Player.OnMailChanged);

            dispather.AddHandler(MessageType.SuccessCampaign, SuccessCampaign);
            dispather.AddHandler(MessageType.FailCampaign, FailCampaign);

            dispather.AddHandler(MessageType.TaskList, TaskList);
            dispather.AddHandler(MessageType.TaskStateChange, TaskStateChange);
            dispather.AddHandler(MessageType.TaskDataChange, TaskDataChange);
            dispather.AddHandler(MessageType.TaskDrawPrizeResult, TaskDrawPrizeResult);

            dispather.AddHandler(MessageType.HeroChange, HeroChange);
            dispather.AddHandler(MessageType.PriorHero, PriorHero);

            dispather.AddHandler(MessageType.BuyTiLiResult, Player.OnBuyTiLiResult);

            dispather.AddHandler(MessageType.AiText, AiText);
            dispather.AddHandler(MessageType.NextGroup, NextGroup);
            dispather.AddHandler(MessageType.FinishRoomSceneRegion, NextRegion);
            dispather.AddHandler(MessageType.LevelGoodsBought, LimitLevelGoosBought);
            dispather.AddHandler(MessageType.PrintErrCode, PrintErrCode);
        }   

        public void RegisterLuaHandler(MessageType msgType, object luaHandler)
        {
            // The first registration for a type adds a placeholder and attaches CommonLuaCallback
            // only if the dispatcher has no handler for that type yet; otherwise the existing
            // handler must fetch the Lua function itself. Re-registering skips this block and only
            // swaps the stored function, so the callback is not attached twice.
            if (!m_luaHandler.ContainsKey(msgType))
            {
                m_luaHandler.Add(msgType, null);
                if (dispather.GetHandlerCount(msgType) == 0)
                {
                    dispather.AddHandler(msgType, CommonLuaCallback);
                }                
            }
            m_luaHandler[msgType] = luaHandler;
        }

        public void RemoveLuaHandler(MessageType msgType)
        {
            if (m_luaHandler.ContainsKey(msgType))
            {
                m_luaHandler.Remove(msgType);
                // A fresh delegate over CommonLuaCallback compares equal to the stored one,
                // because delegate equality checks target and method. The callback is detached
                // only when it is the first handler; otherwise only the Lua entry is dropped and
                // the dispatcher is left as it is.
                if (dispather.GetFirstHandler(msgType) == new MessageHandlerDelegate(CommonLuaCallback))
                {
                    dispather.RemoveHandler(msgType, CommonLuaCallback);
                }
            }                
        }

        public object GetLuaHandler(MessageType msgType)
        {
            // Returns null for an unknown type; callers treat null as having no Lua listener.
            if (!m_luaHandler.ContainsKey(msgType))
            {
                return null;
            }
            return m_luaHandler[msgType];            
        }

        public void RegisterLuaProtocolHandler(uint id, object luaHandler)
        {
            // Unlike message types, a protocol id attaches ProtocolLuaCallback on its first
            // registration without checking for other core delegates. Later calls for the same id
            // only replace the Lua function.
            if (!m_luaProtocolHandler.ContainsKey(id))
            {
                m_luaProtocolHandler.Add(id, null);
                core.AddProtocolHandlerDelegate(id, ProtocolLuaCallback);
            }
            m_luaProtocolHandler[id] = luaHandler;
        }

        public void RemoveLuaProtocolHandler(uint id)
        {
            if (m_luaProtocolHandler.ContainsKey(id))
            {
                m_luaProtocolHandler.Remove(id);
                // Pairs with the single attach in RegisterLuaProtocolHandler, so each id attaches
                // and detaches the callback once per register/remove cycle.
                core.RemoveProtocolHandlerDelegate(id, ProtocolLuaCallback);
            }
        }

        public void BindLuaProtocol(uint id, object luaBinder, string binderName)
        {            
            BindLua(m_luaProtocolBinder, id, luaBinder, binderName, true);
        }

        public void UnbindLuaProtocol(uint id, string binderName)
        {
            UnbindLua(m_luaProtocolBinder, id, binderName, true);
        }

        public void BindLuaRpc(uint id, object luaBinder, string binderName)
        {
            BindLua(m_luaRpcBinder, id, luaBinder, binderName, false);
        }

        public void UnbindLuaRpc(uint id, string binderName)
        {
            UnbindLua(m_luaRpcBinder, id, binderName, false);
        }

        /// <summary>
        /// Shared by protocol and RPC binding. isProtocol chooses which core registration is used,
        /// and with it whether ProtocolLuaBinder or RpcLuaBinder receives the calls.
        /// </summary>
        private void BindLua(Dictionary<uint, Dictionary<string, object>> binders, uint id, object luaBinder, string binderName, bool isProtocol)
        {
            Dictionary<string, object> binder = null;
            if (!binders.ContainsKey(id))
            {
                binder = new Dictionary<string, object>();
                binders.Add(id, binder);
            }
            else
            {
                binder = binders[id];
            }

            // Count is zero both for a new id and for an id emptied by UnbindLua, since the empty
            // inner dictionary is kept. In either case the forwarding delegate is attached again,
            // so the first listener starts receiving calls.
            if (binder.Count == 0)
            {
                if (isProtocol)
                {
                    core.AddProtocolHandlerDelegate(id, ProtocolLuaBinder);
                } 
                else
                {
                    core.AddRpcHandlerDelegate(id, RpcLuaBinder);
                }
            }

            // A second bind under an existing name is ignored and the first function stays; unbind
            // the name first to replace it.
            if (binder.ContainsKey(binderName))
            {
                return;
            }

            binder.Add(binderName, luaBinder);
        }

        /// <summary>
        /// Removes one named listener. When the inner dictionary ends up empty, the core delegate
        /// is detached, but the id key stays so that BindLua can reuse it.
        /// </summary>
        public void UnbindLua(Dictionary<uint, Dictionary<string, object>> binders, uint id, string binderName, bool isProtocol)
        {
            // An id that was never bound has nothing to detach.
            if (!binders.ContainsKey(id))
            {
                return;
            }

            Dictionary<string, object> binder = binders[id];
            binder.Remove(binderName);
            if (binder.Count == 0) 
            {
                if (isProtocol)
                {
                    core.RemoveProtocolHandlerDelegate(id, ProtocolLuaBinder);
                } 
                else
                {
                    core.RemoveRpcHandlerDelegate(id, RpcLuaBinder);
                }
            }
        }

        public object GetLuaProtocolHandler(uint id)
        {
            if (!m_luaProtocolHandler.ContainsKey(id))
            {
                return null;
            }
            return m_luaProtocolHandler[id];            
        }

        public void RegisterLuaRpcHandler(uint id, object luaHandler)
        {
            // Follows the same pattern as RegisterLuaProtocolHandler, against the core's RPC
            // delegates.
            if (!m_luaRpcHandler.ContainsKey(id))
            {
                m_luaRpcHandler.Add(id, null);
                core.AddRpcHandlerDelegate(id, RpcLuaCallback);
            }
            m_luaRpcHandler[id] = luaHandler;
        }

        public void RemoveLuaRpcHandler(uint id)
        {
            if (m_luaRpcHandler.ContainsKey(id))
            {
                m_luaRpcHandler.Remove(id);
                core.RemoveRpcHandlerDelegate(id, RpcLuaCallback);
            }
        }

        public object GetLuaRpcHandler(uint id)
        {
            if (!m_luaRpcHandler.ContainsKey(id))
            {
                return null;
            }
            return m_luaRpcHandler[id];            
        }

        void PlayCutScene(Message msg)
        {
            // The core is disabled and the proxy notified before the scene starts loading. The
            // additive load runs as a coroutine of this component, so it stops if this GameObject
            // is deactivated or destroyed.
            Client.Instance.DisableCore = true;
            CoreProxy.OnCutSceneChange(true);
            CutSceneMessage message = msg as CutSceneMessage;
            StartCoroutine(ResMgr.Instance.LoadLevelAdditiveAsync(message.CutSceneName));
        }

        void PlayChat(Message msg)
        {
            ChatMessage message = msg as ChatMessage;
            StoryPlayer.Instance.Play(message.ChatID, true);
        }

        void SkillBegin(Message msg)
        {
            // An event reaches the role's skill caster only when the core unit exists and its
            // ClientRole is a Role; units without a client-side Role are skipped without notice.
            SkillBeginMessage skillMsg = msg as SkillBeginMessage;
            if (skillMsg.Caster == null)
            {
                return;
            }
            Role caster = skillMsg.Caster.ClientRole as Role;
            if (caster != null)
                caster.RoleSkillCaster.SkillBegin(skillMsg);
        }

        void SkillEnd(Message msg)
        {
            SkillEndMessage skillMsg = msg as SkillEndMessage;
            // When a follow-up skill is set, the role's skill caster receives no SkillEnd for this
            // message.
            if (skillMsg.NextSkill != null)
            {
                return;
            }
            if (skillMsg.Caster == null)
            {
                return;
            }
            Role caster = skillMsg.Caster.ClientRole as Role;
            if (caster != null)
                caster.RoleSkillCaster.SkillEnd(skillMsg);
        }

        void SkillStateChanged(Message msg)
        {
            SkillStateChangedMessage skillMsg = msg as SkillStateChangedMessage;
            if (skillMsg.Caster == null)
            {
                return;
            }
            Role caster = skillMsg.Caster.ClientRole as Role;
            if (caster != null)
                caster.RoleSkillCaster.SkillStateChanged(skillMsg);
        }

        void SkillAbsort(Message msg)
        {
            SkillAbsorbMessage skillMsg = msg as SkillAbsorbMessage;
            if (skillMsg.Target == null)
            {
                return;
            }
            Role target = skillMsg.Target.ClientRole as Role;
            // Shows the localized text for key 吸收 in light blue; the color components work out to
            // about 0.353, 0.839 and 1.0.
            if (target != null)
                target.ShowText(MultiLang.GetText("吸收"), new Color(90f / 255f, 214f / 255f, 1));
        }

        void SkillInvincible(Message msg)
        {
            SkillInvincibleMessage skillMsg = msg as SkillInvincibleMessage;
            if (skillMsg.Target == null)
            {
                return;
            }
            Role target = skillMsg.Target.ClientRole as Role;
            // Uses the same text key and color as SkillAbsort.
            if (target != null)
                target.ShowText(MultiLang.GetText("吸收"), new Color(90f / 255f, 214f / 255f, 1));
        }
       
        void SkillHit(Message msg)
        {
            // The hit is routed to the target's skill caster, not the attacker's.
            SkillHitMessage skillMsg = msg as SkillHitMessage;
            if (skillMsg.Target == null)
            {
                return;
            }
            Role target = skillMsg.Target.ClientRole as Role;
            if (target != null)
                target.RoleSkillCaster.SkillHit(skillMsg);
        }

        void SkillHurt(Message msg)
        {
            SkillHurtMessage skillMsg = msg as SkillHurtMessage;
            if (skillMsg.Entity == null)
            {
                return;
            }
            Role target = skillMsg.Entity.ClientRole as Role;
            if (target == null)
            {
                return;
            }

            // Units already in a hit-fly, hit-down or hit-float move state are left alone, so a
            // new hurt neither stops them nor restarts the hit reaction.
            if (target.CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY 
                || target.CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_HITDOWN
                || target.CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLOAT)
                return;
            
            // Otherwise movement stops first, then the path manager is asked to rotate the hurt
            // entity with respect to the caster, and only then does the hit reaction play.
            target.Move.HandleStop();

            CSingletonCore.Instance().Core.PathMgr.RequestRotate(skillMsg.Entity, skillMsg.Caster, false);

            target.BeHit();
        }

        void ScaleSkillTime(Message msg)
        {
            core.skill.ScaleSkillTimeMessage skillMsg = msg as core.skill.ScaleSkillTimeMessage;
            if (skillMsg.Caster == null)
            {
                return;
            }
            Role caster = skillMsg.Caster.ClientRole as Role;
            if (caster != null)
                caster.RoleSkillCaster.SkillFreeze(skillMsg.Coef, skillMsg.Duration / 1000.0f);
        }

        void SkillHeal(Message msg)
        {
            SkillHealMessage skillMsg = msg as SkillHealMessage;
            // The heal effect is triggered before the null check, so PVEState receives the patient
            // even when it is null.
            PVEState.Instance.TriggerHealFx(skillMsg.Patient);

            if (skillMsg.Patient == null)
            {
                return;
            }
            Role patient = skillMsg.Patient.ClientRole as Role;
            if (patient == null)
            {
                return;
            }
            patient.RoleSkillCaster.SkillHeal(skillMsg);
        }

        void SkillHitCombo(Message msg)
        {
            core.skill.SkillHitComboMessage skillMsg = msg as core.skill.SkillHitComboMessage;
            // The whole combo message is passed to PVEState for display.
            PVEState.Instance.ShowCombo(skillMsg);
        }

        void OnSkillCasting(Message msg)
        {
            // A casting message reaches a role only when the skill's ShowCastSlider flag is set.
            if (msg is SkillCastingBeginMessage)
            {
                SkillCastingBeginMessage castingMsg = msg as SkillCastingBeginMessage;
                if (castingMsg.Skill.ShowCastSlider)
                {
                    Role role = castingMsg.Caster.ClientRole as Role;
                    if (role != null)
                        role.SkillCastingBegin(castingMsg.Time);
                }
            }
            else if (msg is SkillCastingEndMessage)
            {
                SkillCastingEndMessage castingMsg = msg as SkillCastingEndMessage;
                if (castingMsg.Skill.ShowCastSlider)
                {
                    Role role = castingMsg.Caster.ClientRole as Role;
                    if (role != null)
                        role.SkillCastingEnd();
                }
            }
            else if (msg is SkillCastingCancelledMessage)
            {
                SkillCastingCancelledMessage castingMsg = msg as SkillCastingCancelledMessage;
                if (castingMsg.Skill.ShowCastSlider)
                {
                    Role role = castingMsg.Caster.ClientRole as Role;
                    if (role != null)
                        role.SkillCastingCancelled();
                }
            }
            else if (msg is SkillCastingInterruptedMessage)
            {
                SkillCastingInterruptedMessage castingMsg = msg as SkillCastingInterruptedMessage;
                if (castingMsg.Skill.ShowCastSlider)
                {
                    Role role = castingMsg.Caster.ClientRole as Role;
                    if (role != null)
                        role.SkillCastingInterrupted();
                }
            }
        }

        void BuffStart(Message msg)
        {
            core.buff.BuffStartMessage buffMsg = msg as core.buff.BuffStartMessage;
            // The role is looked up through the buff's owner unit in each buff handler.
            Role owner = buffMsg.BuffWrapper.Owner.ClientRole as Role;
            if (owner != null)
                owner.RoleSkillCaster.BuffStart(buffMsg.BuffWrapper);
        }

        void BuffStop(Message msg)
        {
            core.buff.BuffStopMessage buffMsg = msg as core.buff.BuffStopMessage;
            Role owner = buffMsg.BuffWrapper.Owner.ClientRole as Role;
            if (owner != null)
                owner.RoleSkillCaster.BuffStop(buffMsg.BuffWrapper);
        }

        void BuffDOT(Message msg)
        {
            core.buff.BuffDOTMessage buffMsg = msg as core.buff.BuffDOTMessage;
            Role target = buffMsg.BuffWrapper.Owner.ClientRole as Role;
            if (target != null)
                target.ShowDamage(-buffMsg.Damage, string.Empty);
        }

        void BuffReset(Message msg)
        {
            core.buff.BuffResetMessage buffMsg = msg as core.buff.BuffResetMessage;
            Role owner = buffMsg.BuffWrapper.Owner.ClientRole as Role;
            if (owner != null)
                owner.RoleSkillCaster.BuffReset(buffMsg.BuffWrapper);
        }

        void ScaleUnit(Message msg)
        {
            core.unit.ScaleMessage m = msg as core.unit.ScaleMessage;
            // Both the new scale and the owning unit come from the message's bounding box.
            Role owner = m.BoundingBox.Owner.ClientRole as Role;
            if (owner != null)
                owner.RoleSkillCaster.ScaleUnit(m.BoundingBox.Scale);
        }

        void AttributeChanged(Message msg)
        {
            core.unit.AttributeChangedMessage m = msg as core.unit.AttributeChangedMessage;
            Role owner = m.Attributes.Owner.ClientRole as Role;
            if (null != owner)
            {
                owner.AttributeChanged(m);
            }
        }


        void UnitDied(Message msg)
        {
            core.unit.UnitDiedMessage m = msg as core.unit.UnitDiedMessage;
            // Logging happens before the Role check, so the deaths of units without a client role
            // are still logged.
            CLogProcessor.Instance().LOG_DBG("MessageHandler.cs UnitDied id = {0}", m.Unit.UnitID);
            Role owner = m.Unit.ClientRole as Role;
            if (owner == null)
            {
                return;
            }
            // The role is marked dead before any slow motion or tip, for every NPC type.
            owner.Dead();

            if (m.Unit.NpcType == ENpcType.ENT_BOSS)
            {
                //Boss死亡跳慢镜头
                TimeManager.Instance.Reset();
                TimeManager.Instance.TimeScale(0.1f, 2.0f);
            }

            // Called with every dying role, whether or not it is the player's.
            PVEState.Instance.ShowDeadMyselfTip(owner);

            // In guild-boss mode, the boss controller hears about every death except the boss's
            // own.
            if (PVEState.Instance.IsGuildBoss() && m.Unit.NpcType != ENpcType.ENT_BOSS)
            {
                PVEState.Instance.NotifyBossControllerUnitDead(m);
            }
        }

        void FlyingBody(Message msg)
        {
            core.unit.FlyingBodyMessage m = msg as core.unit.FlyingBodyMessage;
            Role body = m.Body.ClientRole as Role;
            if (body != null)
            {
                // Rotation is requested only while the role still has a core unit; DeadFly runs in
                // either case.
                if (body.CoreUnit != null)
                {
                    CSingletonCore.Instance().Core.PathMgr.RequestRotate(m.Body, m.Caster, false);
                }
                body.DeadFly();
            }
        }

        void SuccessCampaign(Message msg)
        {            
            // Victory and defeat share one coroutine; only the flag differs.
            StartCoroutine(FinishCampaign(true));
        }

        void FailCampaign(Message msg)
        {            
            StartCoroutine(FinishCampaign(false));                       
        }

        /// <summary>
        /// Has the protocol-handler shape of an id plus two objects. Only the first object is used,
        /// cast to CProtocol and then to the season-result notice.
        /// </summary>
        public void FinishTianTi(uint dwProtocolID, object oProtocol1, object oProtocol2)
        {
            CProtocol ptc = (CProtocol)oProtocol1;
            PtcG2CNtf_TianTiSeasonResult result = ptc as PtcG2CNtf_TianTiSeasonResult;
            // The result is stored on TianTiProcessor before the ending sequence starts.
            CoreProxy .GetGameCore().TianTiProcessor.TianTiBattleResult = result;

            if (result.m_bIsEnemyLeave)
            {
                Client.UIProxy.ShowTip(MultiLang.GetText("TIANTI_RIVAL_LEAVE"), 1f);
            }

            // The result's win flag selects the same victory or defeat sequence as SuccessCampaign
            // and FailCampaign.
            StartCoroutine(FinishCampaign(result.m_bIsWin));
        }

        /// <summary>
        /// Runs about 5.3 seconds. The core result is sent at once; hero facing, camera and
        /// presentation follow after 0.8 s, the result effect 2 s later, and the final UI 2.5 s
        /// after that. WaitForSeconds uses scaled time, so a slowed time scale stretches the
        /// sequence.
        /// </summary>
        IEnumerator FinishCampaign(bool isSucessed)
        {
            Logger.Log("Battle over: {0}", isSucessed ? "won" : "lost");
            PVEState.Instance.FinishCampaign(isSucessed);
            yield return new WaitForSeconds(0.8f);
            if (UserControl.Instance.CurrentHero != null && Camera.main != null)
            {
                Transform hero = UserControl.Instance.CurrentHero.transform;
                // Keeps the hero's forward x and y and sets z to the opposite of the camera's
                // forward z. With a camera forward z of 0.8 and a hero forward of (0.6, 0, 0.8),
                // the hero ends up facing (0.6, 0, -0.8).
                hero.forward = new Vector3(hero.forward.x, hero.forward.y, -Camera.main.transform.forward.z);
            }
            CameraManager.Instance.Push(28, 7, 1);
            PVEState.Instance.ShowFinishPresentation(isSucessed);
            yield return new WaitForSeconds(2);

            // The result effect is picked from the outcome, but either of the two listed map types
            // overrides it with a third effect whatever the outcome.
            string tzName = isSucessed ? "UI/Battle/FX_UI_TZCG" : "UI/Battle/FX_UI_TZSB";
            if (core.Scene.MapCfg.m_eMapType == EMapType.EMT_ZHENGBA
                || core.Scene.MapCfg.m_eMapType == EMapType.EMT_REAL_ZHENGBA)
            {
                tzName = "UI/Battle/FX_UI_TZJS";
            }
            GameObject fxTZ = Client.UIProxy.AttachtUI(tzName);
            yield return new WaitForSeconds(2.5f);

            // The effect is destroyed just before the final UI is shown.
            Destroy(fxTZ);
            PVEState.Instance.ShowFinishUI(isSucessed);
        }

        private void TaskList(Message msg)
        {
            // Nothing is built unless Lua registered a handler for this type.
            object taskList = GetLuaHandler(msg.Type);
            if (taskList != null)
            {
                CAccount account = CSingletonCore.Instance().Core.GetAccount();
                CTableMgr tableMgr = CSingletonCore.Instance().Core.TableMgr;
                TaskTable taskTable = tableMgr.TaskTable;
                TaskListMessage message = msg as TaskListMessage;            
                List<TaskInfo> tasks = new List<TaskInfo>();
                foreach (KeyValuePair<ushort, TaskShowData> ele in message.CurTasks)
                {
                    TaskTableCfg cfg = taskTable.GetTaskTableCfg(ele.Key);
                    TaskInfo task = new TaskInfo { ID = ele.Key, Cfg = cfg, Data = ele.Value };
                    tasks.Add(task);

                    // Tasks with no table entry are logged but kept in the list with a null Cfg,
                    // so Lua receives them with Cfg as nil.
                    if (task.Cfg == null)
                    {
                        Logger.LogError(string.Format("Invalid task cfg, id = {0}", task.ID));
                    }
                }

                // Sorts by task state, highest first: state2 - state1 puts a task in state 3
                // before one in state 1. List.Sort is not stable, so tasks with equal states may
                // come out in any order.
                tasks.Sort((TaskInfo info1, TaskInfo info2) =>
                {
                    int state1 = (int)info1.Data.m_eTaskState;
                    int state2 = (int)info2.Data.m_eTaskState;
                    return state2 - state1;
                });

                // The whole list is passed as a single argument.
                LuaFunction callback = taskList as LuaFunction;
                callback.Call(tasks);
            }
         
        }

        void TaskStateChange(Message msg)
        {
            object taskStateChange = GetLuaHandler(msg.Type);
            if (taskStateChange != null)
            {
                TaskStateChangeMessage message = msg as TaskStateChangeMessage;
                LuaFunction callback = taskStateChange as LuaFunction;
                // The task id and state are passed as two separate arguments.
                callback.Call(message.TaskID, message.TaskState);
            }
        }

        void TaskDataChange(Message msg)
        {
            object taskDataChange = GetLuaHandler(msg.Type);
            if (taskDataChange != null)
            {
                TaskDataChangeMessage message = msg as TaskDataChangeMessage;
                CTableMgr tableMgr = CSingletonCore.Instance().Core.TableMgr;
                TaskTable taskTable = tableMgr.TaskTable;
                // Cfg is null when the id has no table entry, and it is passed on as is.
                TaskInfo task = new TaskInfo { ID = message.TaskID, Cfg = taskTable.GetTaskTableCfg(message.TaskID), Data = message.TaskData };
                LuaFunction callback = taskDataChange as LuaFunction;
                callback.Call(task);
            }
        }

        void TaskDrawPrizeResult(Message msg)
        {
            object taskDrawPrizeRet = GetLuaHandler(msg.Type);
            if (taskDrawPrizeRet != null)
            {
                TaskDrawPrizeResultMsg message = msg as TaskDrawPrizeResultMsg;
                // On success, the prize comes from the task table rather than the message, and an
                // id with no table entry skips the callback. On failure, the Lua handler is not
                // called and an error tip is shown instead.
                if (message.ErrCode == ECliRetCode.ECRC_SUCCESS)
                {
                    TaskTableCfg taskInfo = CoreProxy.GetGameCore().TableMgr.TaskTable.GetTaskTableCfg(message.TaskID);
                    if (taskInfo != null)
                    {
                        uint expPrize = taskInfo.m_dwExp;
                        int goldPrize = taskInfo.m_nGold;
                        int yuanBaoPrize = taskInfo.m_nYuanBao;
                        ushort tiliPrize = taskInfo.m_wTiLi;
                        uint itemPrize = taskInfo.m_dwItemID;
                        ushort itemCountPrize = taskInfo.m_wItemCount;
                        LuaFunction callback = taskDrawPrizeRet as LuaFunction;
                        // The argument order differs from the read order above: id, item, item
                        // count, tili, gold, exp, yuanbao.
                        callback.Call(message.TaskID, itemPrize, itemCountPrize, tiliPrize, goldPrize, expPrize, yuanBaoPrize);
                    }                                                      
                }
                else
                {
                    Client.UIProxy.ShowErrorCodeTip(message.ErrCode, 1);
                }
            }
        }

        private void HeroChange(Message msg)
        {
            // The direct cast throws on a wrong message type instead of yielding null. The third
            // argument is true when ChainConf is set.
            GameCore.HeroChangeMessage message = (GameCore.HeroChangeMessage)msg;            
            PVEState.Instance.ChangeHero(message.NewHeroID, message.IsPlayer, message.ChainConf != null);
        }

        private void PriorHero( Message msg )
        {
            core.scene.PriorHeroTypeMessage m = (core.scene.PriorHeroTypeMessage)(msg);
            PVEState.Instance.CurrentPriorHero = m.heroType;
        }

        /// <summary>
        /// Attached to the dispatcher by RegisterLuaHandler. It looks the function up at call time,
        /// so a handler replaced by re-registration takes effect on the next message.
        /// </summary>
        private void CommonLuaCallback(Message msg)
        {
            object fun = GetLuaHandler(msg.Type);
            if (fun != null)
            {
                LuaFunction callback = fun as LuaFunction;
                // The Lua side receives the raw Message object.
                callback.Call(msg);
            }
        }

        private void ProtocolLuaCallback(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {
            // The function is looked up per call, so re-registering an id needs no re-attach.
            object fun = GetLuaProtocolHandler(dwProtocolID);
            if (fun != null)
            {
                LuaFunction callback = fun as LuaFunction;
                callback.Call(oProtocol, oExtendProtocol);
            }
        }

        private void ProtocolLuaBinder(uint dwProtocolID, object oProtocol, object oExtendProtocol)
        {            
            // An id missing from the binder table is ignored.
            if (!m_luaProtocolBinder.ContainsKey(dwProtocolID))
            {
                return;
            }

            Dictionary<string, object> dic = m_luaProtocolBinder[dwProtocolID];
            // Iterates over a copy of the listeners, so a Lua callback can bind or unbind names
            // during the loop without breaking the enumeration; such changes apply from the next
            // call.
            foreach (var kvp in new List<KeyValuePair<string, object>>(dic))
            {
                object callback = kvp.Value;
                // Null entries are skipped, since BindLua stores whatever object it is given.
                if (callback != null)
                {
                    LuaFunction func = callback as LuaFunction;
                    func.Call(oProtocol, oExtendProtocol);
                }
            }
        }

        private void RpcLuaCallback(uint rpcID, object oArg, object oRes, object oExtendRes)
        {
            object fun = GetLuaRpcHandler(rpcID);
            if (fun != null)
            {
                LuaFunction callback = fun as LuaFunction;
                // RPC callbacks also receive the id as their first argument, unlike protocol
                // callbacks.
                callback.Call(rpcID, oArg, oRes, oExtendRes);
            }
        }

        private void RpcLuaBinder(uint rpcID, object oArg, object oRes, object oExtendRes)
        {            
            if (!m_luaRpcBinder.ContainsKey(rpcID))
            {
                return;
            }

            Dictionary<string, object> dic = m_luaRpcBinder[rpcID];
            // Follows the same copy-before-loop rule as ProtocolLuaBinder.
            foreach (var kvp in new List<KeyValuePair<string, object>>(dic))
            {
                object callback = kvp.Value;
                if (callback != null)
                {
                    LuaFunction func = callback as LuaFunction;
                    func.Call(rpcID, oArg, oRes, oExtendRes);
                }
            }
        }

        private void NextGroup(Message msg)
        {
            core.scene.NextGroupMessage message = msg as core.scene.NextGroupMessage;
            PVEState.Instance.ShowNextGroup(message.Index);
        }

        private void AiText(Message msg)
        {
            core.chat.AiTextMessage message = msg as core.chat.AiTextMessage;
            PVEState.Instance.ShowTip(message.Text);
        }

        private void NextRegion(Message msg)
        {
            
        }

        private void PrintErrCode(Message msg)
        {
            PrintErrCodeMessage message = msg as PrintErrCodeMessage;

            // First asks Lua whether the code belongs to its own range; a missing or false first
            // return value means a core code.
            object[] outVals = LuaScriptMgr.Instance.CallLuaFunction("IsLuaErrorCode", (int)message.Code);
            bool isLuaError = false;
            string errStr = string.Empty;
            if (outVals != null && outVals.Length > 0 && (bool)outVals[0])
            {
                isLuaError = true;
                // For Lua codes, the name is fetched from the ELuaCliRetCode enum on the Lua side
                // and used below as the text key. If nothing comes back, errStr stays empty.
                outVals = LuaScriptMgr.Instance.CallLuaFunction("GetEnumString", "ELuaCliRetCode", (int)message.Code);
                if (outVals != null && outVals.Length > 0)
                {
                    errStr = (string)outVals[0];
                }
            }

            // Without extra text, core codes go to the Lua ShowErrorCodeTip function with 1 as the
            // second argument, and Lua codes show their looked-up text.
            if (message.ErrMessage == string.Empty)
            {
                if (!isLuaError)
                {
                    LuaFunction luaFunc = LuaScriptMgr.Instance.GetLuaFunction("ShowErrorCodeTip");
                    luaFunc.Call(message.Code, 1);
                }
                else
                {
                    Client.UIProxy.ShowTip(MultiLang.GetText(errStr), 1);
                }
            }
            else
            {
                // Extra text is split on ';' into format arguments; for example, "3;Sword" gives
                // the two arguments "3" and "Sword". They are held as object[] so they go in as
                // the argument list.
                object[] inVal = message.ErrMessage.Split(new char[] { ';' });

                string str = string.Empty;
                if (isLuaError)
                {
                    str = errStr;
                }
                else
                {
                    // Core codes use the C# enum member name as the text key; a code with no named
                    // member gives null here.
                    str = System.Enum.GetName(typeof(ECliRetCode), message.Code);
                }
                Client.UIProxy.ShowTip(MultiLang.GetTextF(str, inVal), 1f);
            }

        }
        
        private void LimitLevelGoosBought(Message msg)
        {
            // Fires only when Lua registered a handler for this type, and passes it the raw
            // message.
            object luaFunc = GetLuaHandler(msg.Type);
            if (luaFunc != null)
            {
                LuaFunction callback = luaFunc as LuaFunction;
                callback.Call(msg);
            }
        }
    }
}
