/*
 * Bridges the game core's message dispatcher and its network protocol and RPC callbacks to the
 * Unity client and to Lua scripts. Init stores the core, creates the Lua handler tables and
 * subscribes a C# handler for each listed message type. Most of those handlers cast the message,
 * find the unit's client-side Role and forward to it, to PVEState or to a Lua function. Lua
 * registers either one handler per message type, protocol id or RPC id, or any number of named
 * binders per id; the first entry for a key attaches a shared forwarding delegate. Battle-end
 * messages and result protocols all lead into one FinishCampaign coroutine that plays the ending
 * sequence. Init must run before any Register or Bind call, because those calls use the tables and
 * the core reference it sets.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using GameCore;
using LuaInterface;
using OBBENOR;

namespace BRAVANIA
{
	/// <summary>
	/// Derives from MonoBehaviour so it can run coroutines, both the additive cut-scene load and
	/// FinishCampaign, through StartCoroutine.
	/// </summary>
	public class MessageHandler : MonoBehaviour
	{
		/// <summary>
		/// Taken from core.MessageDispatcher in Init; every AddHandler and RemoveHandler call in
		/// this class goes through it.
		/// </summary>
		public core.message.Dispatcher dispather;
		/// <summary>
		/// Set by Init. Used to attach and detach protocol and RPC delegates, and to read the
		/// current scene's map type in FinishCampaign.
		/// </summary>
		public CCore core;

		/// <summary>
		/// Holds one Lua function per message type. A key may map to null if null was registered,
		/// and the forwarding handlers treat null the same as no handler.
		/// </summary>
		private Dictionary<core.message.MessageType, object> m_luaHandler;
		/// <summary>
		/// Holds one Lua handler per protocol id, called through ProtocolLuaCallback.
		/// </summary>
		private Dictionary<uint, object> m_luaProtocolHandler;
		/// <summary>
		/// Holds one Lua handler per RPC id, called through RpcLuaCallback.
		/// </summary>
		private Dictionary<uint, object> m_luaRpcHandler;
		/// <summary>
		/// Maps each protocol id to named Lua binders, so any number of callers can listen to one
		/// id, each under its own name. An id's inner dictionary is kept, empty, after its last
		/// binder is removed.
		/// </summary>
		private Dictionary<uint, Dictionary<string, object>> m_luaProtocolBinder = new Dictionary<uint, Dictionary<string, object>>();
		/// <summary>
		/// Same layout as m_luaProtocolBinder, for RPC ids, served by RpcLuaBinder.
		/// </summary>
		private Dictionary<uint, Dictionary<string, object>> m_luaRpcBinder = new Dictionary<uint, Dictionary<string, object>>();

		public static MessageHandler Instance;

		/// <summary>
		/// Awake overwrites the static Instance, so if several of these components exist, the last
		/// one to wake is the one other code reaches.
		/// </summary>
		private void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// Creates the three single-handler tables afresh, so calling Init again drops every Lua
		/// handler registered so far; the binder tables are not reset.
		/// </summary>
		public void Init(CCore core)
		{
			this.core = core;

			m_luaHandler = new Dictionary<core.message.MessageType, object>();
			m_luaProtocolHandler = new Dictionary<uint, object>();
			m_luaRpcHandler = new Dictionary<uint, object>();

			this.dispather = core.MessageDispatcher;
			this.dispather.AddHandler(global::core.message.MessageType.CutScene, PlayCutScene);
			this.dispather.AddHandler(global::core.message.MessageType.Chat, PlayChat);
			
			// skill related messages
			this.dispather.AddHandler(global::core.message.MessageType.SkillBegin, SkillBegin);
			this.dispather.AddHandler(global::core.message.MessageType.SkillEnd, SkillEnd);
			this.dispather.AddHandler(global::core.message.MessageType.SkillStateChanged, SkillStateChanged);
			this.dispather.AddHandler(global::core.message.MessageType.SkillAbsort, SkillAbsort);
			this.dispather.AddHandler(global::core.message.MessageType.SkillInvincible, SkillInvincible);
			this.dispather.AddHandler(global::core.message.MessageType.SkillHit, SkillHit);
			this.dispather.AddHandler(global::core.message.MessageType.SkillHurt, SkillHurt);
			this.dispather.AddHandler(global::core.message.MessageType.ScaleSkillTime, ScaleSkillTime);
			this.dispather.AddHandler(global::core.message.MessageType.SkillHeal, SkillHeal);
			this.dispather.AddHandler(global::core.message.MessageType.SkillHitCombo, SkillHitCombo);
			// All four casting phases share OnSkillCasting, which tells them apart by the
			// message's runtime type.
			this.dispather.AddHandler(global::core.message.MessageType.SkillCastingBegin, OnSkillCasting);
			this.dispather.AddHandler(global::core.message.MessageType.SkillCastingEnd, OnSkillCasting);
			this.dispather.AddHandler(global::core.message.MessageType.SkillCastingCancelled, OnSkillCasting);
			this.dispather.AddHandler(global::core.message.MessageType.SkillCastingInterrupted, OnSkillCasting);
			
			// buff related messages
			this.dispather.AddHandler(global::core.message.MessageType.BuffStart, BuffStart);
			this.dispather.AddHandler(global::core.message.MessageType.BuffStop, BuffStop);
			this.dispather.AddHandler(global::core.message.MessageType.BuffDOT, BuffDOT);
			this.dispather.AddHandler(global::core.message.MessageType.BuffReset, BuffReset);
			
			// unit related messages
			this.dispather.AddHandler(global::core.message.MessageType.ScaleUnit, ScaleUnit);
			this.dispather.AddHandler(global::core.message.MessageType.AttributeChanged, AttributeChanged);
			this.dispather.AddHandler(global::core.message.MessageType.UnitDied, UnitDied);
			this.dispather.AddHandler(global::core.message.MessageType.FlyingBody, FlyingBody);
			
			// player related messages
			this.dispather.AddHandler(global::core.message.MessageType.LearnKungfu, Player.OnKungfuLevelup);
			this.dispather.AddHandler(global::core.message.MessageType.KungfuLevelup, Player.OnKungfuLevelup);
			this.dispather.AddHandler(global::core.message.MessageType.KungfuCompound, Player.OnKungfuCompound);
			this.dispather.AddHandler(global::core.message.MessageType.HeroLevelup, Player.OnHeroLevelup);
			this.dispather.AddHandler(global::core.message.MessageType.HeroEvolution, Player.OnHeroEvolution);
			this.dispather.AddHandler(global::core.message.MessageType.SuitAttrChanged, Player.OnEquipRefresh);
			this.dispather.AddHandler(global::core.message.MessageType.EquipLevelup, Player.OnEquipRefresh);
			this.dispather.AddHandler(global::core.message.MessageType.EquipRefining, Player.OnEquipRefresh);
			this.dispather.AddHandler(global::core.message.MessageType.HeroCalling, Player.OnHeroCalling);
			this.dispather.AddHandler(global::core.message.MessageType.SkillLevelup, Player.OnSkillLevelup);
			this.dispather.AddHandler(global::core.message.MessageType.BuySkillPoint, Player.OnBuySkillPoint);
			
			// campaign result messages
			this.dispather.AddHandler(global::core.message.MessageType.SuccessCampaign, SuccessCampaign);
			this.dispather.AddHandler(global::core.message.MessageType.FailCampaign, FailCampaign);
			
			// task related messages
			this.dispather.AddHandler(global::core.message.MessageType.TaskList, TaskList);
			this.dispather.AddHandler(global::core.message.MessageType.TaskStateChange, TaskStateChange);
			this.dispather.AddHandler(global::core.message.MessageType.TaskDataChange, TaskDataChange);
			this.dispather.AddHandler(global::core.message.MessageType.TaskDrawPrizeResult, TaskDrawPrizeResult);
			
			// hero related messages
			this.dispather.AddHandler(global::core.message.MessageType.HeroChange, HeroChange);
			this.dispather.AddHandler(global::core.message.MessageType.PriorHero, PriorHero);
			
			this.dispather.AddHandler(global::core.message.MessageType.BuyTiLiResult, Player.OnBuyTiLiResult);
			this.dispather.AddHandler(global::core.message.MessageType.AiText, AiText);
			
			// group message
			this.dispather.AddHandler(global::core.message.MessageType.NextGroup, NextGroup);
			this.dispather.AddHandler(global::core.message.MessageType.NextRegion, NextRegion);
			
			// shop message
			this.dispather.AddHandler(global::core.message.MessageType.LevelGoodsBought, LimitLevelGoosBought);
			this.dispather.AddHandler(global::core.message.MessageType.ShenLevelGoodsBought, ShenLevelGoosBought);
			
			// error code
			this.dispather.AddHandler(global::core.message.MessageType.PrintErrCode, PrintErrCode);
		}

		/// <summary>
		/// If the dispatcher already has a handler for msgType, as each type subscribed in Init
		/// does, CommonLuaCallback is not added. The Lua function is then only called if that
		/// existing handler looks it up through GetLuaHandler, as the task and shop handlers do.
		/// Otherwise CommonLuaCallback is attached once. Registering again for a type only replaces
		/// the stored function.
		/// </summary>
		public void RegisterLuaHandler(core.message.MessageType msgType, object luaHandler)
		{
			if(!m_luaHandler.ContainsKey(msgType))
			{
				m_luaHandler.Add(msgType, null);
				if(dispather.GetHandlerCount(msgType) == 0)
				{
					dispather.AddHandler(msgType, CommonLuaCallback);
				}
			}
			m_luaHandler[msgType] = luaHandler;
		}

		/// <summary>
		/// Drops the Lua function, but detaches CommonLuaCallback only when it is the dispatcher's
		/// first handler for the type; a C# handler subscribed in Init stays in place.
		/// </summary>
		public void RemoveLuaHandler(core.message.MessageType msgType)
		{
			if(m_luaHandler.ContainsKey(msgType))
			{
				m_luaHandler.Remove(msgType);
				if(dispather.GetFirstHandler(msgType) == CommonLuaCallback)
				{
					dispather.RemoveHandler(msgType, CommonLuaCallback);
				}
			}
		}

		/// <summary>
		/// Returns null both for a type that was never registered and for a type registered with
		/// null.
		/// </summary>
		public object GetLuaHandler(core.message.MessageType msgType)
		{
			if(!m_luaHandler.ContainsKey(msgType))
			{
				return null;
			}
			return m_luaHandler[msgType];
		}

		/// <summary>
		/// The first registration for an id attaches ProtocolLuaCallback to the core, and later
		/// ones only replace the stored function. The delegate is therefore attached once per
		/// register-and-remove cycle.
		/// </summary>
		public void RegisterLuaProtocolHandler(uint id, object luaHandler)
		{
			if(!m_luaProtocolHandler.ContainsKey(id))
			{
				m_luaProtocolHandler.Add(id, null);
				this.core.AddProtocolHandlerDelegate(id, ProtocolLuaCallback);
			}
			m_luaProtocolHandler[id] = luaHandler;
		}

		/// <summary>
		/// Removes the function and detaches the delegate; an id that was never registered is
		/// ignored.
		/// </summary>
		public void RemoveLuaProtocolHandler(uint id)
		{
			if(m_luaProtocolHandler.ContainsKey(id))
			{
				m_luaProtocolHandler.Remove(id);
				this.core.RemoveProtocolHandlerDelegate(id, ProtocolLuaCallback);
			}
		}

		/// <summary>
		/// binderName keys the listener, so different callers can listen to one protocol id and
		/// unbind independently.
		/// </summary>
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
		/// Attaches the shared ProtocolLuaBinder or RpcLuaBinder delegate whenever the id's
		/// dictionary is empty before the add. That covers a new id and an id whose binders were
		/// all unbound. A binderName already present keeps its first function and the new luaBinder
		/// is ignored. Example: Bind(7,f,"a") attaches, Bind(7,g,"a") keeps f, Unbind(7,"a")
		/// detaches, and Bind(7,h,"b") attaches again.
		/// </summary>
		private void BindLua(Dictionary<uint, Dictionary<string, object>> binders, uint id, object luaBinder, string binderName, bool isProtocol)
		{
			Dictionary<string, object> dict = null;

			if(!binders.ContainsKey(id))
			{
				dict = new Dictionary<string, object>();
				binders.Add(id, dict);
			}
			else
			{
				dict = binders[id];
			}

			if(dict.Count == 0)
			{
				if(isProtocol)
				{
					this.core.AddProtocolHandlerDelegate(id, ProtocolLuaBinder);
				}
				else
				{
					this.core.AddRpcHandlerDelegate(id, RpcLuaBinder);
				}
			}

			if(dict.ContainsKey(binderName))
			{
				return;
			}

			dict.Add(binderName, luaBinder);
		}

		/// <summary>
		/// Removing a name that is not present is a no-op for the dictionary. The detach call is
		/// still made whenever the id's dictionary ends up empty, including when it was already
		/// empty.
		/// </summary>
		public void UnbindLua(Dictionary<uint, Dictionary<string, object>> binders, uint id, string binderName, bool isProtocol)
		{
			if(!binders.ContainsKey(id))
			{
				return;
			}

			Dictionary<string, object> dict = binders[id];
			dict.Remove(binderName);

			if(dict.Count == 0)
			{
				if(isProtocol)
				{
					this.core.RemoveProtocolHandlerDelegate(id, ProtocolLuaBinder);
				}
				else
				{
					this.core.RemoveRpcHandlerDelegate(id, RpcLuaBinder);
				}
			}
		}

		public object GetLuaProtocolHandler(uint id)
		{
			if(!m_luaProtocolHandler.ContainsKey(id))
			{
				return null;
			}
			return m_luaProtocolHandler[id];
		}

		/// <summary>
		/// Mirrors RegisterLuaProtocolHandler for RPC ids and attaches RpcLuaCallback on the first
		/// registration.
		/// </summary>
		public void RegisterLuaRpcHandler(uint id, object luaHandler)
		{
			if(!m_luaRpcHandler.ContainsKey(id))
			{
				m_luaRpcHandler.Add(id, null);
				this.core.AddRpcHandlerDelegate(id, RpcLuaCallback);
			}
			m_luaRpcHandler[id] = luaHandler;
		}

		public void RemoveLuaRpcHandler(uint id)
		{
			if(m_luaRpcHandler.ContainsKey(id))
			{
				m_luaRpcHandler.Remove(id);
				this.core.RemoveRpcHandlerDelegate(id, RpcLuaCallback);
			}
		}

		public object GetLuaRpcHandler(uint id)
		{
			if(!m_luaRpcHandler.ContainsKey(id))
			{
				return null;
			}
			return m_luaRpcHandler[id];
		}

		/// <summary>
		/// Sets Client.Instance.DisableCore and notifies CoreProxy before the load starts. The
		/// additive load runs as a coroutine on this component, so it stops if this GameObject is
		/// deactivated or destroyed.
		/// </summary>
		private void PlayCutScene(core.message.Message msg)
		{
			Client.Instance.DisableCore = true;
			CoreProxy.OnCutSceneChange(true);
			
			CutSceneMessage cs = msg as CutSceneMessage;
			StartCoroutine(ResMgr.Instance.LoadLevelAdditiveAsync(cs.CutSceneName));
		}

		private void PlayChat(core.message.Message msg)
		{
			ChatMessage chat = msg as ChatMessage;
			StoryPlayer.Instance.Play(chat.ChatID, true);
		}

		/// <summary>
		/// The skill handlers share one pattern: cast the message, drop it when the unit is
		/// missing, and forward only when the unit's ClientRole is a Role. Units without a Role
		/// client object are skipped without notice.
		/// </summary>
		private void SkillBegin(core.message.Message msg)
		{
			core.skill.SkillBeginMessage m = msg as core.skill.SkillBeginMessage;
			if(m.Caster == null) return;
			
			Role r = m.Caster.ClientRole as Role;
			if(r != null)
			{
				r.RoleSkillCaster.SkillBegin(m);
			}
		}

		/// <summary>
		/// When NextSkill is set the message is ignored, so a caster whose skill is followed by
		/// another does not receive SkillEnd in between.
		/// </summary>
		private void SkillEnd(core.message.Message msg)
		{
			core.skill.SkillEndMessage m = msg as core.skill.SkillEndMessage;
			
			if(m.NextSkill == null)
			{
				if(m.Caster == null) return;
				
				Role r = m.Caster.ClientRole as Role;
				if(r != null)
				{
					r.RoleSkillCaster.SkillEnd(m);
				}
			}
		}
		
		private void SkillStateChanged(core.message.Message msg)
		{
			core.skill.SkillStateChangedMessage m = msg as core.skill.SkillStateChangedMessage;
			if(m.Caster == null) return;
			
			Role r = m.Caster.ClientRole as Role;
			if(r != null)
			{
				r.RoleSkillCaster.SkillStateChanged(m);
			}
		}

		private void SkillAbsort(core.message.Message msg)
		{
			core.skill.SkillAbsorbMessage m = msg as core.skill.SkillAbsorbMessage;
			if(m.Target == null)
			{
				return;
			}

			Role r = m.Target.ClientRole as Role;
			if(r != null)
			{
				// MultiLang.GetText resolves the localized string for the key, which is shown over
				// the target in a fixed colour.
				r.ShowText(MultiLang.GetText("吸收"), new Color(0.3529412f, 0.8392157f, 1.0f, 1.0f));
			}
		}

		private void SkillInvincible(core.message.Message msg)
		{
			core.skill.SkillInvincibleMessage m = msg as core.skill.SkillInvincibleMessage;
			if(m.Target == null)
			{
				return;
			}

			Role r = m.Target.ClientRole as Role;
			if(r != null)
			{
				// Shows the same localized text and colour as SkillAbsort.
				r.ShowText(MultiLang.GetText("吸收"), new Color(0.3529412f, 0.8392157f, 1.0f, 1.0f));
			}
		}
		
		private void SkillHit(core.message.Message msg)
		{
			core.skill.SkillHitMessage m = msg as core.skill.SkillHitMessage;
			if(m.Target == null)
			{
				return;
			}
			
			Role r = m.Target.ClientRole as Role;
			if(r != null)
			{
				r.RoleSkillCaster.SkillHit(m);
			}
		}

		/// <summary>
		/// This handler is keyed on the message's Entity, not on a Target as the hit handlers are.
		/// </summary>
		private void SkillHurt(core.message.Message msg)
		{
			core.skill.SkillHurtMessage m = msg as core.skill.SkillHurtMessage;
			if(m.Entity == null)
			{
				return;
			}

			Role r = m.Entity.ClientRole as Role;
			
			if(r == null)
			{
				return;
			}
			
			// A unit already in a hit-back, hit-fly or hit-down move state keeps that movement,
			// because the method returns before stopping it or playing BeHit.
			if(r.CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_HITBACK ||
			   r.CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_HITFLY ||
			   r.CoreUnit.GetMoveState() == EMoveState.MOVE_STATE_HITDOWN)
			{
				return;
			}

			// Movement stops first, then the core path manager turns the hurt entity toward
			// m.Caster, and then the hit reaction plays.
			r.Move.HandleStop();
			
			CSingletonCore.Instance().Core.PathMgr.RequestRotate(m.Entity, m.Caster, false);
			r.BeHit();
		}
		
		private void ScaleSkillTime(core.message.Message msg)
		{
			core.skill.ScaleSkillTimeMessage m = msg as core.skill.ScaleSkillTimeMessage;
			if(m.Caster == null) return;
			
			Role r = m.Caster.ClientRole as Role;
			if(r != null)
			{
				// Duration is divided by 1000 before SkillFreeze, so a Duration of 1500 arrives as
				// 1.5; Coef is passed unchanged.
				r.RoleSkillCaster.SkillFreeze(m.Coef, m.Duration / 1000.0f);
			}
		}
		
		private void SkillHeal(core.message.Message msg)
		{
			core.skill.SkillHealMessage m = msg as core.skill.SkillHealMessage;
			// Runs before the null check, so PVEState receives Patient even when it is null.
			PVEState.Instance.TriggerHealFx(m.Patient);

			if(m.Patient == null) return;
			
			Role r = m.Patient.ClientRole as Role;
			if(r == null) return;

			r.RoleSkillCaster.SkillHeal(m);
		}
		
		private void SkillHitCombo(core.message.Message msg)
		{
			core.skill.SkillHitComboMessage m = msg as core.skill.SkillHitComboMessage;
			// The whole message goes to PVEState without any unit lookup.
			PVEState.Instance.ShowCombo(m);
		}
		
		private void OnSkillCasting(core.message.Message msg)
		{
			if(msg is core.skill.SkillCastingBeginMessage)
			{
				core.skill.SkillCastingBeginMessage m = msg as core.skill.SkillCastingBeginMessage;
				// Each branch acts only when the skill has ShowCastSlider set. The begin branch
				// passes m.Time to the Role; the other branches call their Role method with no
				// arguments.
				if(m.Skill.ShowCastSlider)
				{
					Role r = m.Caster.ClientRole as Role;
					if(r != null)
					{
						r.SkillCastingBegin(m.Time);
					}
				}
			}
			else if(msg is core.skill.SkillCastingEndMessage)
			{
				core.skill.SkillCastingEndMessage m = msg as core.skill.SkillCastingEndMessage;
				if(m.Skill.ShowCastSlider)
				{
					Role r = m.Caster.ClientRole as Role;
					if(r != null)
					{
						r.SkillCastingEnd();
					}
				}
			}
			else if(msg is core.skill.SkillCastingCancelledMessage)
			{
				core.skill.SkillCastingCancelledMessage m = msg as core.skill.SkillCastingCancelledMessage;
				if(m.Skill.ShowCastSlider)
				{
					Role r = m.Caster.ClientRole as Role;
					if(r != null)
					{
						r.SkillCastingCancelled();
					}
				}
			}
			else if(msg is core.skill.SkillCastingInterruptedMessage)
			{
				core.skill.SkillCastingInterruptedMessage m = msg as core.skill.SkillCastingInterruptedMessage;
				if(m.Skill.ShowCastSlider)
				{
					Role r = m.Caster.ClientRole as Role;
					if(r != null)
					{
						r.SkillCastingInterrupted();
					}
				}
			}
		}
		
		private void BuffStart(core.message.Message msg)
		{
			core.buff.BuffStartMessage m = msg as core.buff.BuffStartMessage;
			// The buff handlers reach the Role through BuffWrapper.Owner and forward the wrapper
			// itself.
			Role r = m.BuffWrapper.Owner.ClientRole as Role;
			if(r != null)
			{
				r.RoleSkillCaster.BuffStart(m.BuffWrapper);
			}
		}
		
		private void BuffStop(core.message.Message msg)
		{
			core.buff.BuffStopMessage m = msg as core.buff.BuffStopMessage;
			Role r = m.BuffWrapper.Owner.ClientRole as Role;
			if(r != null)
			{
				r.RoleSkillCaster.BuffStop(m.BuffWrapper);
			}
		}
		
		private void BuffDOT(core.message.Message msg)
		{
			core.buff.BuffDOTMessage m = msg as core.buff.BuffDOTMessage;
			Role r = m.BuffWrapper.Owner.ClientRole as Role;
			if(r != null)
			{
				// Damage is negated before display, so a Damage of 120 is shown through
				// ShowDamage(-120, ...) with an empty second argument.
				r.ShowDamage(-m.Damage, string.Empty);
			}
		}
		
		private void BuffReset(core.message.Message msg)
		{
			core.buff.BuffResetMessage m = msg as core.buff.BuffResetMessage;
			Role r = m.BuffWrapper.Owner.ClientRole as Role;
			if(r != null)
			{
				r.RoleSkillCaster.BuffReset(m.BuffWrapper);
			}
		}
		
		private void ScaleUnit(core.message.Message msg)
		{
			core.unit.ScaleMessage m = msg as core.unit.ScaleMessage;
			Role r = m.BoundingBox.Owner.ClientRole as Role;
			if(r != null)
			{
				// Passes the bounding box's current Scale, read through the message's BoundingBox.
				r.RoleSkillCaster.ScaleUnit(m.BoundingBox.Scale);
			}
		}

		private void AttributeChanged(core.message.Message msg)
		{
			core.unit.AttributeChangedMessage ac = msg as core.unit.AttributeChangedMessage;
			Role r = ac.Attributes.Owner.ClientRole as Role;
			if(null != r)
			{
				r.AttributeChanged(ac);
			}
		}

		private void UnitDied(core.message.Message msg)
		{
			core.unit.UnitDiedMessage udm = msg as core.unit.UnitDiedMessage;
			Role r = udm.Unit.ClientRole as Role;
			if(r == null)
			{
				return;
			}

			// Dead runs for each unit that has a Role, before any boss or mode-specific handling.
			r.Dead();

			if (udm.Unit.NpcType == ENpcType.ENT_BOSS)
			{
				// 如果死亡的单位是boss，则触发全局慢镜头
				TimeManager.Instance.Reset();
				TimeManager.Instance.TimeScale(0.1f, 2);
			}

			PVEState.Instance.ShowDeadMyselfTip(r);

			// In guild boss and guild war modes, only deaths of non-boss units are reported to
			// PVEState.NotifyUnitDead; boss deaths are never reported there.
			if (PVEState.Instance.IsGuildBoss() || PVEState.Instance.IsGuildWar())
			{
				if (udm.Unit.NpcType != ENpcType.ENT_BOSS)
				{
					PVEState.Instance.NotifyUnitDead(udm);
				}
			}
		}

		private void FlyingBody(core.message.Message msg)
		{
			core.unit.FlyingBodyMessage fbm = msg as core.unit.FlyingBodyMessage;
			Role r = fbm.Body.ClientRole as Role;
			if(r != null)
			{
				// Turning toward the caster needs the core unit, but DeadFly plays even without
				// it.
				if(r.CoreUnit != null)
				{
					CSingletonCore.Instance().Core.PathMgr.RequestRotate(fbm.Body, fbm.Caster, false);
				}
				
				r.DeadFly();
			}
		}

		private void SuccessCampaign(core.message.Message msg)
		{
			StartCoroutine(FinishCampaign(true));
		}

		private void FailCampaign(core.message.Message msg)
		{
			StartCoroutine(FinishCampaign(false));
		}

		/// <summary>
		/// Protocol handler for PtcG2CNtf_TianTiSeasonResult. The payload is stored on the TianTi
		/// processor before the ending sequence starts, and m_bIsWin picks the success or failure
		/// path.
		/// </summary>
		public void FinishTianTi(uint dwProtocolID, object oProtocol1, object oProtocol2)
		{
			CProtocol pkgToc = (CProtocol)oProtocol1;
			PtcG2CNtf_TianTiSeasonResult protocol = pkgToc as PtcG2CNtf_TianTiSeasonResult;
			CoreProxy.GetGameCore().TianTiProcessor.TianTiBattleResult = protocol;
			if (protocol.m_bIsEnemyLeave)
			{
				Client.UIProxy.ShowTip(MultiLang.GetText("TIANTI_RIVAL_LEAVE"), 1.0f);
			}
			StartCoroutine(FinishCampaign(protocol.m_bIsWin));
		}

		/// <summary>
		/// Same flow as FinishTianTi for the PK3V3 result, including the same opponent-left text
		/// key.
		/// </summary>
		public void FinishPK3V3(uint dwProtocolID, object oProtocol1, object oProtocol2)
		{
			CProtocol pkgToc = (CProtocol)oProtocol1;
			PtcG2CNtf_PK3V3SeasonResult protocol = pkgToc as PtcG2CNtf_PK3V3SeasonResult;
			CoreProxy.GetGameCore().PK3V3Processor.PK3V3BattleResult = protocol;
			if (protocol.m_bIsEnemyLeave)
			{
				Client.UIProxy.ShowTip(MultiLang.GetText("TIANTI_RIVAL_LEAVE"), 1.0f);
			}
			StartCoroutine(FinishCampaign(protocol.m_bIsWin));
		}

		/// <summary>
		/// Stores only the extra reward on the ShenDiao processor and reads the win flag from
		/// m_bWin.
		/// </summary>
		public void FinishShenDiao(uint dwProtocolID, object oProtocol1, object oProtocol2)
		{
			CProtocol pkgToc = (CProtocol)oProtocol1;
			PtcG2CNtf_ShenDiaoResult protocol = pkgToc as PtcG2CNtf_ShenDiaoResult;
			CoreProxy.GetGameCore().ShenDiaoProcessor.ExtraReward = protocol.m_oExtraReward;
			StartCoroutine(FinishCampaign(protocol.m_bWin));
		}

		/// <summary>
		/// Stores both the damage records and the full result on the PK2V2 processor before the
		/// sequence starts.
		/// </summary>
		public void FinishPK2V2(uint dwProtocolID, object oProtocol1, object oProtocol2)
		{
			CProtocol pkgToc = (CProtocol)oProtocol1;
			PtcG2CNtf_PK2V2Result protocol = pkgToc as PtcG2CNtf_PK2V2Result;
			CoreProxy.GetGameCore().PK2V2Processor.DamageDatas = protocol.m_oDamageRecords;
			CoreProxy.GetGameCore().PK2V2Processor.result = protocol;
			StartCoroutine(FinishCampaign(protocol.m_bIsWin));
		}

		/// <summary>
		/// Stores nothing; only the win flag reaches FinishCampaign.
		/// </summary>
		public void FinishChampion(uint dwProtocolID, object oProtocol1, object oProtocol2)
		{
			CProtocol pkgToc = (CProtocol)oProtocol1;
			PtcG2CNtf_ChampionResult protocol = pkgToc as PtcG2CNtf_ChampionResult;
			StartCoroutine(FinishCampaign(protocol.m_bIsWin));
		}

		/// <summary>
		/// Timed with WaitForSeconds, so the delays follow Time.timeScale. PVEState.FinishCampaign
		/// runs at once. After 0.8 s come the hero turn, the camera push and the presentation.
		/// After 2 s more the result effect appears, and it is destroyed 2.5 s later. Then the
		/// sequence leaves the scene or shows the finish UI, about 5.3 s in all at normal speed.
		/// </summary>
		IEnumerator FinishCampaign(bool isSucessed)
		{
			PVEState.Instance.FinishCampaign(isSucessed);
			yield return new WaitForSeconds(0.8f);

			if((UserControl.Instance.CurrentHero != null) && (Camera.main != null))
			{
				Transform tran = UserControl.Instance.CurrentHero.transform;
				// Keeps the hero's forward x and y and replaces z with the negated camera forward
				// z. For example, forward (0.6, 0, 0.8) with a camera forward z of 0.9 becomes
				// (0.6, 0, -0.9).
				tran.forward = new Vector3(tran.forward.x, tran.forward.y, -Camera.main.transform.forward.z);
			}
			CameraManager.Instance.Push(28, 7, 1);

			PVEState.Instance.ShowFinishPresentation(isSucessed);
			yield return new WaitForSeconds(2.0f);

			// The first path is used on success and the second on failure, unless the map type or
			// spectator checks below switch to a third effect that is used for either outcome.
			string tzName = isSucessed ? "Fx/UI/FX_UI_TZCG" : "Fx/UI/FX_UI_TZSB";
			if(this.core.Scene.MapCfg.m_eMapType == EMapType.EMapType_Jungle ||
				this.core.Scene.MapCfg.m_eMapType == EMapType.EMapType_DunHuang ||
				this.core.Scene.MapCfg.m_eMapType == EMapType.EMapType_SnowMonkeyHot ||
				(PVEState.Instance.IsJYZ() && PVEState.Instance.IsSpectator) ||
				(PVEState.Instance.IsChampion() && PVEState.Instance.IsChampionSpectator))
			{
				tzName = "Fx/UI/FX_UI_TZJS";
			}
			GameObject fxTZ = Client.UIProxy.AttachtUI(tzName);
			yield return new WaitForSeconds(2.5f);
			UnityEngine.GameObject.Destroy(fxTZ);

			// JYZ and Champion modes leave the scene through CoreProxy instead of showing the
			// finish UI.
			if(PVEState.Instance.IsJYZ() || PVEState.Instance.IsChampion())
			{
				CoreProxy.RequestLeaveScene(PVEState.Instance.LeaveSceneCallback);
			}
			else
			{
				PVEState.Instance.ShowFinishUI(isSucessed);
			}
		}

		/// <summary>
		/// Each current task becomes a TaskInfo. A task whose id has no table config is logged but
		/// still added, with a null Cfg.
		/// </summary>
		private void TaskList(core.message.Message msg)
		{
			object luaCallback = GetLuaHandler(msg.Type);
			if(luaCallback != null)
			{
				CAccount account = CSingletonCore.Instance().Core.GetAccount();
				CTableMgr tableMgr = CSingletonCore.Instance().Core.TableMgr;
				TaskTable table = tableMgr.TaskTable;

				TaskListMessage m = msg as TaskListMessage;

				List<TaskInfo> taskInfoTable = new List<TaskInfo>();
				foreach(var kv in m.CurTasks)
				{
					TaskTableCfg cfg = table.GetTaskTableCfg(kv.Key);
					TaskInfo info = new TaskInfo {
						ID = kv.Key,
						Cfg = cfg,
						Data = kv.Value
					};
					taskInfoTable.Add(info);
					if(info.Cfg == null)
					{
						Logger.LogError(string.Format("Invalid task cfg, id = {0}", info.ID));
					}
				}

				// 排序，把可以领奖的放在最前，不可领奖的放在中间，已领奖的放在最后
				taskInfoTable.Sort(
					delegate(TaskInfo info1, TaskInfo info2)
					{
						// Orders by descending m_eTaskState value, so states 0, 2, 1 sort to 2, 1,
						// 0. List.Sort is not stable, so tasks with equal states can come out in
						// any order.
						int state1 = (int)info1.Data.m_eTaskState;
						int state2 = (int)info2.Data.m_eTaskState;
						return state2 - state1;
					}
					);

				LuaFunction func = (LuaFunction)luaCallback;
				func.Call(taskInfoTable);
			}
		}

		private void TaskStateChange(core.message.Message msg)
		{
			object luaCallback = GetLuaHandler(msg.Type);
			if(luaCallback != null)
			{
				TaskStateChangeMessage m = msg as TaskStateChangeMessage;
				LuaFunction func = (LuaFunction)luaCallback;
				func.Call(m.TaskID, m.TaskState);
			}
		}

		private void TaskDataChange(core.message.Message msg)
		{
			object luaCallback = GetLuaHandler(msg.Type);
			if(luaCallback != null)
			{
				TaskDataChangeMessage m = msg as TaskDataChangeMessage;

				CTableMgr tableMgr = CSingletonCore.Instance().Core.TableMgr;
				TaskTable table = tableMgr.TaskTable;

				// Built the same way as in TaskList but for one task; a null Cfg is passed on here
				// without being logged.
				TaskInfo info = new TaskInfo {
					ID = m.TaskID,
					Cfg = table.GetTaskTableCfg(m.TaskID),
					Data = m.TaskData
				};

				LuaFunction func = (LuaFunction)luaCallback;
				func.Call(info);
			}
		}

		private void TaskDrawPrizeResult(core.message.Message msg)
		{
			object luaCallback = GetLuaHandler(msg.Type);
			if(luaCallback != null)
			{
				TaskDrawPrizeResultMsg m = msg as TaskDrawPrizeResultMsg;
				// On success with a known config, the rewards go to Lua in the order task id, item
				// id, item count, tiLi, gold, exp, yuanbao, shenExp, and the Lua function's
				// parameters must follow that order. With no config, Lua is not called. On
				// failure, the error tip is shown instead.
				if(m.ErrCode == ECliRetCode.ECRC_SUCCESS) 
				{
					TaskTableCfg cfg = CoreProxy.GetGameCore().TableMgr.TaskTable.GetTaskTableCfg(m.TaskID);
					if(cfg != null)
					{
						uint exp = cfg.m_dwExp;
						int gold = cfg.m_nGold;
						int yuanbao = cfg.m_nYuanBao;
						ushort tiLi = cfg.m_wTiLi;

						uint itemID = cfg.m_dwItemID;
						ushort itemCount = cfg.m_wItemCount;
						uint shenExp = cfg.m_dwShenExp;

						LuaFunction func = (LuaFunction)luaCallback;
						func.Call(m.TaskID, itemID, itemCount, tiLi, gold, exp, yuanbao, shenExp);
					}
				}
				else
				{
					Client.UIProxy.ShowErrorCodeTip(m.ErrCode);
				}
			}
		}

		private void HeroChange(core.message.Message msg)
		{
			HeroChangeMessage m = (HeroChangeMessage)msg;
			// Passes the new hero id, IsPlayer and whether ChainConf is non-null. The direct cast
			// throws if a message of another type arrives here.
			PVEState.Instance.ChangeHero(m.NewHeroID, m.IsPlayer, m.ChainConf != null);
		}

		private void PriorHero(core.message.Message msg)
		{
			core.scene.PriorHeroTypeMessage m = (core.scene.PriorHeroTypeMessage)msg;
			PVEState.Instance.CurrentPriorHero = m.heroType;
		}

		/// <summary>
		/// Attached by RegisterLuaHandler only for types that have no other handler, and hands the
		/// raw message to Lua. Every forwarding method here casts the stored object to LuaFunction,
		/// so registering any other kind of object makes that cast throw InvalidCastException when
		/// the message arrives.
		/// </summary>
		private void CommonLuaCallback(core.message.Message msg)
		{
			object luaCallback = GetLuaHandler(msg.Type);
			if(luaCallback != null)
			{
				LuaFunction func = (LuaFunction)luaCallback;
				func.Call(msg);
			}
		}

		/// <summary>
		/// Lua receives the protocol and the extended protocol, not the id.
		/// </summary>
		private void ProtocolLuaCallback(uint dwProtocolID, object oProtocol, object oExtendProtocol)
		{
			object luaCallback = GetLuaProtocolHandler(dwProtocolID);
			if(luaCallback != null)
			{
				LuaFunction func = (LuaFunction)luaCallback;
				func.Call(oProtocol, oExtendProtocol);
			}
		}

		/// <summary>
		/// Calls each binder for the id in dictionary enumeration order and skips null entries.
		/// Binding or unbinding for this id inside one of these callbacks changes the dictionary
		/// during the foreach, which makes the enumeration throw InvalidOperationException.
		/// </summary>
		private void ProtocolLuaBinder(uint dwProtocolID, object oProtocol, object oExtendProtocol)
		{
			if(!m_luaProtocolBinder.ContainsKey(dwProtocolID))
			{
				return;
			}
			Dictionary<string, object> dict = m_luaProtocolBinder[dwProtocolID];
			foreach(var kv in dict)
			{
				object luaCallback = kv.Value;
				if(luaCallback != null)
				{
					LuaFunction func = (LuaFunction)luaCallback;
					func.Call(oProtocol, oExtendProtocol);
				}
			}
		}

		/// <summary>
		/// Unlike the protocol path, the RPC id is passed to Lua as the first argument, followed by
		/// the argument, the result and the extended result.
		/// </summary>
		private void RpcLuaCallback(uint rpcID, object oArg, object oRes, object oExtendRes)
		{
			object luaCallback = GetLuaRpcHandler(rpcID);
			if(luaCallback != null)
			{
				LuaFunction func = (LuaFunction)luaCallback;
				func.Call(rpcID, oArg, oRes, oExtendRes);
			}
		}

		/// <summary>
		/// Follows the same enumeration rules as ProtocolLuaBinder.
		/// </summary>
		private void RpcLuaBinder(uint rpcID, object oArg, object oRes, object oExtendRes)
		{
			if(!m_luaRpcBinder.ContainsKey(rpcID))
			{
				return;
			}
			Dictionary<string, object> dict = m_luaRpcBinder[rpcID];
			foreach(var kv in dict)
			{
				object luaCallback = kv.Value;
				if(luaCallback != null)
				{
					LuaFunction func = (LuaFunction)luaCallback;
					func.Call(rpcID, oArg, oRes, oExtendRes);
				}
			}
		}

		private void NextGroup(core.message.Message msg)
		{
			core.scene.NextGroupMessage m = msg as core.scene.NextGroupMessage;
			PVEState.Instance.ShowNextGroup(m.Index);
		}

		private void AiText(core.message.Message msg)
		{
			core.chat.AiTextMessage m = msg as core.chat.AiTextMessage;
			PVEState.Instance.ShowTip(m.Text, m.IsBlue);
		}

		/// <summary>
		/// Empty body, so NextRegion messages are subscribed in Init and then ignored.
		/// </summary>
		private void NextRegion(core.message.Message msg)
		{
		}

		/// <summary>
		/// Asks Lua whether the code belongs to its own error set, and a null or empty reply counts
		/// as no. For a Lua code, the name comes from the Lua enum ELuaCliRetCode; otherwise it
		/// comes from the C# ECliRetCode enum, where Enum.GetName returns null for an undefined
		/// value.
		/// </summary>
		private void PrintErrCode(core.message.Message msg)
		{
			PrintErrCodeMessage m = msg as PrintErrCodeMessage;
			object[] ret = LuaScriptMgr.Instance.CallLuaFunction("IsLuaErrorCode", (int)m.Code);
			bool isLuaErrCode = false;
			string luaErrCodeMsg = string.Empty;
			if (ret != null && ret.Length > 0 && (bool)(ret[0]))
			{
				isLuaErrCode = true;
				
				ret = LuaScriptMgr.Instance.CallLuaFunction("GetEnumString", "ELuaCliRetCode", (int)m.Code);
				if (ret != null && ret.Length > 0)
				{
					luaErrCodeMsg = (string)(ret[0]);
				}
			}
			
			// With no message text, C# codes go to the Lua ShowErrorCodeTip with the code and 1,
			// and Lua codes show the localized text for their name. With text, the text is split
			// on ';' and the parts become arguments for the localized format named errName; for
			// example, "3;Sword" gives the arguments "3" and "Sword".
			if (m.ErrMessage == String.Empty) {
				if(!isLuaErrCode)
				{
					LuaFunction func = LuaScriptMgr.Instance.GetLuaFunction("ShowErrorCodeTip");
					func.Call(m.Code, 1);
				}
				else
				{
					Client.UIProxy.ShowTip(MultiLang.GetText(luaErrCodeMsg));
				}
			} else {
				string[] cells = m.ErrMessage.Split(';');
				string errName = string.Empty;
				if(isLuaErrCode)
				{
					errName = luaErrCodeMsg;
				}
				else
				{
					errName = Enum.GetName(typeof(ECliRetCode), m.Code);
				}
				Client.UIProxy.ShowTip(MultiLang.GetTextF(errName, cells));
			}
		}

		/// <summary>
		/// Does the same forwarding as CommonLuaCallback, but is subscribed in Init, so it serves
		/// this message type whether or not Lua has registered.
		/// </summary>
		private void LimitLevelGoosBought(core.message.Message msg)
		{
			object luaCallback = GetLuaHandler(msg.Type);
			if(luaCallback != null)
			{
				LuaFunction func = (LuaFunction)luaCallback;
				func.Call(msg);
			}
		}

		/// <summary>
		/// Identical to LimitLevelGoosBought, for the ShenLevelGoodsBought message type.
		/// </summary>
		private void ShenLevelGoosBought(core.message.Message msg)
		{
			object luaCallback = GetLuaHandler(msg.Type);
			if(luaCallback != null)
			{
				LuaFunction func = (LuaFunction)luaCallback;
				func.Call(msg);
			}
		}
	}
}
