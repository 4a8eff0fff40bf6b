/*
 * Keeps the buffs active on one unit, indexed by buff ID and by buff Type, so the unit holds at
 * most one buff per Type. AddBuff resolves the definition through the core's BuffManager. _AddBuff
 * then resets a same-ID buff, refuses the add, or stops a same-Type buff, and a new wrapper is
 * started. The maps change only in the wrappers' starting and stopped handlers, which also raise
 * this list's events and post messages to the core's MessageDispatcher. PostInit and UnInit attach
 * and detach the death and DamageShield hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using core.unit;
using GameCore;
using OBBENOR;

namespace core.buff
{
    /// <summary>
    /// BuffList 列表
    /// </summary>
    public class BuffList : IUnitComponent, IEnumerable<IBuffWrapper>
    {
        /// <summary>
        /// Created together with buffTypeMap on the first _AddBuff and null until then, so every
        /// reader checks for null.
        /// </summary>
        private Dictionary<ushort, IBuffWrapper> buffs;
        private Dictionary<uint, IBuffWrapper> buffTypeMap;
        /// <summary>
        /// Maps each immune Type to how many AddImmuneBuffType calls are still outstanding for it.
        /// </summary>
        private Dictionary<uint, uint> immuneBuffType;

        
        CUnit m_pOwner;
        public CUnit Owner
        {
            get { return m_pOwner; }
            private set { m_pOwner = value; }
        }
        public EUnitComponentType Type { get { return EUnitComponentType.BuffList; } }

        public bool Init(CUnit unit)
        {
            Owner = unit;
            return true;
        }
        /// <summary>
        /// Stops every buff first, then detaches what PostInit attached.
        /// </summary>
        public void UnInit()
        {
            Clear();
            DamageShield ds = Owner.GetComponent(EUnitComponentType.DamageShield) as DamageShield;
            if (ds != null)
            {
                ds.OnAddedShield -= ds_OnAddedShield;
                ds.OnRemovedShield -= ds_OnRemovedShield;
            }
            Owner.OnDied -= Owner_OnDied;
        }

        /// <summary>
        /// Returns the new started wrapper, or the existing wrapper when the ID is already active.
        /// Returns null when the definition is missing, the Type is immune, or an active same-Type
        /// buff has more time left.
        /// </summary>
        public IBuffWrapper AddBuff(ushort id, ushort level, uint addByUnitID, EBuffSource source, uint sourceID = 0)
        {
            var b = Owner.Core.BuffManager.GetBuff(id);
            if (b == null)
            {
                CLogProcessor.Instance().LOG_CRI("Buff {0} not found", id);
                return null;
            }
            // Built before _AddBuff because its Duration feeds the same-Type comparison; it is
            // discarded when the ID already exists.
            var serverBuff = new BuffWrapper(b, level, addByUnitID, source, sourceID, this);
            bool newBuff;
            var val = _AddBuff(id, level, serverBuff.Duration, out newBuff);
            if (newBuff)
            {
                val = serverBuff;
                val.OnBuffStarting += bw_OnBuffStarting;
                val.OnBuffStarted += bw_OnBuffStart;
                val.OnBuffStopped += bw_OnBuffStop;
                val.OnBuffResetted += bw_OnBuffResetted;
                // Handlers are attached before Start so the starting event reaches
                // bw_OnBuffStarting, the only place a wrapper enters the maps.
                val.Start();
            }
            return val;
        }

        /// <summary>
        /// Same flow for a BuffInfo record: m_dwDuration drives the same-Type check, the definition
        /// is looked up only for a new ID, and a ServerBuffWrapper is started.
        /// </summary>
        public IBuffWrapper AddBuff(BuffInfo buffInfo)
        {
            bool newBuff;
            var val = _AddBuff(buffInfo.m_wBuffID, buffInfo.m_wBuffLevel, buffInfo.m_dwDuration, out newBuff);
            if (newBuff)
            {
                var b = Owner.Core.BuffManager.GetBuff(buffInfo.m_wBuffID);
                if (b == null)
                {
                    CLogProcessor.Instance().LOG_CRI("Buff {0} not found", buffInfo.m_wBuffID);
                    return null;
                }
                val = new ServerBuffWrapper(buffInfo, this);
                val.OnBuffStarting += bw_OnBuffStarting;
                val.OnBuffStarted += bw_OnBuffStart;
                val.OnBuffStopped += bw_OnBuffStop;
                val.OnBuffResetted += bw_OnBuffResetted;
                val.Start();
            }
            return val;
        }

        /// <summary>
        /// A reset posts a BuffResetMessage but raises no BuffList event.
        /// </summary>
        void bw_OnBuffResetted(IBuffWrapper obj)
        {
            var msg = new BuffResetMessage(obj);
            Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        /// <summary>
        /// 添加buff
        /// </summary>
        /// <param name="id"></param>
        /// <param name="level"></param>
        /// <param name="duration">buff的持续时间</param>
        /// <returns>已存在同ID的buff时返回它并重置等级；无法添加时返回null</returns>
        IBuffWrapper _AddBuff(ushort id, ushort level, uint duration, out bool isNewBuff)
        {
            isNewBuff = false;
            IBuffWrapper vw = null;
            if (buffs == null)
            {
                buffs = new Dictionary<ushort, IBuffWrapper>();
                buffTypeMap = new Dictionary<uint, IBuffWrapper>();
            }
            if (buffs.TryGetValue(id, out vw))
            {
                // For the same ID the level never drops: old 3 with requested 2 gives Reset(3, 3),
                // while requested 5 gives Reset(3, 5). The existing wrapper is returned with
                // isNewBuff false, and duration is not used.
                var oldLevel = vw.Level;
                var newLevel = level;
                if (oldLevel > newLevel) newLevel = oldLevel;
                vw.Reset(oldLevel, newLevel);
            }
            else
            {
                var b = Owner.Core.BuffManager.GetBuff(id);
                if (b == null) { CLogProcessor.Instance().LOG_CRI("Buff {0} not found", id); return null; }
                if (IsBuffTypeImmunized(b.Type))
                {
                    var msg = new BuffImmunizeMessage(b, Owner);
                    Owner.Core.MessageDispatcher.PostMessage(msg);
                    return null;
                }
                if (buffTypeMap.TryGetValue(b.Type, out vw))
                {
                    //做一下判断，如果原先的buff持续时间比较久，就用原先的buff
                    if (vw.LeftTime > duration) return null;
                    // Ties go to the newcomer: with LeftTime 5000, a duration of 5000 or 8000
                    // stops the old buff, while 3000 returned null above. The old buff must leave
                    // buffTypeMap before the new one is added there.
                    vw.Stop();
                }
                isNewBuff = true;
            }
            return vw;
        }

        /// <summary>
        /// buff开始事件
        /// </summary>
        public event Action<IBuffWrapper> OnBuffStarting;

        /// <summary>
        /// Dictionary.Add throws when the key is already present, so this depends on _AddBuff
        /// having stopped any same-Type holder first.
        /// </summary>
        void bw_OnBuffStarting(IBuffWrapper bw)
        {
            buffs.Add(bw.Buff.ID, bw);
            buffTypeMap.Add(bw.Buff.Type, bw);
            if (OnBuffStarting != null) OnBuffStarting(bw);
        }

        /// <summary>
        /// Each call raises the count for the type and stops any active buff of that type; for
        /// example, two calls leave a count of 2.
        /// </summary>
        public void AddImmuneBuffType(uint type)
        {
            if (immuneBuffType == null) immuneBuffType = new Dictionary<uint, uint>();
            uint val;
            if (immuneBuffType.TryGetValue(type, out val))
            {
                immuneBuffType[type]++;
            }
            else
            {
                immuneBuffType.Add(type, 1);
            }
            RemoveBuffType(type);
        }

        /// <summary>
        /// val holds the count before the decrement, so the key is dropped when it was 1. After two
        /// adds, the first remove leaves 1 and the second removes the type. An unknown type is
        /// ignored.
        /// </summary>
        public void RemoveImmuneBuffType(uint type)
        {
            uint val;
            if (immuneBuffType != null)
                if (immuneBuffType.TryGetValue(type, out val))
                {
                    immuneBuffType[type]--;
                    if (val == 1) immuneBuffType.Remove(type);
                }
        }

        public bool IsBuffTypeImmunized(uint type)
        {
            if (immuneBuffType != null)
                if (immuneBuffType.ContainsKey(type))
                    return true;
            return false;
        }

        /// <summary>
        /// buff结束事件
        /// </summary>
        public event Action<IBuffWrapper> OnBuffStopped;

        /// <summary>
        /// RemoveBuffID, RemoveBuffType and Clear only call Stop; they rely on this handler to
        /// shrink both maps before OnBuffStopped is raised and a BuffStopMessage is posted.
        /// </summary>
        void bw_OnBuffStop(IBuffWrapper bw)
        {
            buffs.Remove(bw.Buff.ID);
            buffTypeMap.Remove(bw.Buff.Type);
            if (OnBuffStopped != null) OnBuffStopped(bw);
            var msg = new BuffStopMessage(bw);
            Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        /// <summary>
        /// buff开始生效
        /// </summary>
        public event Action<IBuffWrapper> OnBuffStarted;

        void bw_OnBuffStart(IBuffWrapper bw)
        {
            if (OnBuffStarted != null) OnBuffStarted(bw);
            var msg = new BuffStartMessage(bw);
            Owner.Core.MessageDispatcher.PostMessage(msg);
        }

        public bool RemoveBuffID(ushort id)
        {
            IBuffWrapper bw;
            if (buffs != null && buffs.TryGetValue(id, out bw))
            {
                bw.Stop();
                return true;
            }
            return false;
        }

        public bool RemoveBuffType(uint type)
        {
            IBuffWrapper bw;
            if (buffTypeMap != null && buffTypeMap.TryGetValue(type, out bw))
            {
                bw.Stop();
                return true;
            }
            return false;
        }
        /// <summary>
        /// A running wrapper is stopped. For a stopped one, an entry is removed only if it still
        /// refers to this very wrapper, so a newer buff with the same ID or Type stays. Returns
        /// true for any non-null wrapper once the maps exist.
        /// </summary>
        public bool RemoveBuff(IBuffWrapper bw)
        {
            if (buffs != null && bw != null)
            {
                if (bw.IsRunning)
                    bw.Stop();
                else
                {
                    IBuffWrapper cur;
                    if (buffs.TryGetValue(bw.Buff.ID, out cur) && ReferenceEquals(cur, bw))
                        buffs.Remove(bw.Buff.ID);
                    if (buffTypeMap.TryGetValue(bw.Buff.Type, out cur) && ReferenceEquals(cur, bw))
                        buffTypeMap.Remove(bw.Buff.Type);
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// Null when absent or before any buff was added; FindBuffByType behaves the same way.
        /// </summary>
        public IBuffWrapper FindBuffByID(ushort id)
        {
            IBuffWrapper vw = null;
            if (buffs != null)
                buffs.TryGetValue(id, out vw);
            return vw;
        }

        public IBuffWrapper FindBuffByType(uint type)
        {
            IBuffWrapper vw = null;
            if (buffTypeMap != null)
                buffTypeMap.TryGetValue(type, out vw);
            return vw;
        }

        /// <summary>
        /// Must run after Init because it reads Owner; the shield hooks attach only if the owner
        /// already has a DamageShield component.
        /// </summary>
        public void PostInit()
        {
            Owner.OnDied += Owner_OnDied;
            DamageShield ds = Owner.GetComponent(EUnitComponentType.DamageShield) as DamageShield;
            if (ds != null)
            {
                ds.OnAddedShield += ds_OnAddedShield;
                ds.OnRemovedShield += ds_OnRemovedShield;
            }
        }

        /// <summary>
        /// Live shield count per buff wrapper, kept from DamageShield events; the buff is stopped
        /// when its count falls back to 0.
        /// </summary>
        private Dictionary<IBuffWrapper, uint> shieldCount = new Dictionary<IBuffWrapper, uint>();

        /// <summary>
        /// For example, a buff counted at 2 shields drops to 1 when one is removed and reaches 0
        /// when the second goes, which stops the buff. A shield whose buff was never counted is
        /// ignored.
        /// </summary>
        void ds_OnRemovedShield(DamageShield.Shield obj)
        {
            uint val;
            if (shieldCount.TryGetValue(obj.Buff, out val))
            {
                shieldCount[obj.Buff]--;
                if (shieldCount[obj.Buff] == 0) obj.Buff.Stop();
            }
        }

        void ds_OnAddedShield(DamageShield.Shield obj)
        {
            uint val;
            if (shieldCount.TryGetValue(obj.Buff, out val))
            {
                shieldCount[obj.Buff]++;
            }
            else
            {
                shieldCount[obj.Buff] = 1;
            }
        }

        void Owner_OnDied(CUnit unit)
        {
            Clear();
        }

        public IEnumerator<IBuffWrapper> GetEnumerator()
        {
            if (buffs != null)
                foreach (var b in buffs.Values)
                    yield return b;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// 被buff dot攻击事件(bufflist属于被攻击方)
        /// </summary>
        public event Action<BuffDOTMessage> OnBeDOT;

        /// <summary>
        /// buff dot攻击事件(bufflist属于攻击方)
        /// </summary>
        public event Action<BuffDOTMessage> OnDOT;

        public event Action<CUnit> OnKill;

        /// <summary>
        /// 被杀死事件
        /// </summary>
        public event Action<CUnit> OnBeKilled;

        /// <summary>
        /// Attacker side: raises OnDOT, raises OnKill with the buff's carrier if that unit is now
        /// dead, then repeats on the BuffList of Owner.Owner. Calls at depth 0 to 5 run, so at most
        /// six lists along the owner chain are notified.
        /// </summary>
        public void OnBuffAttack(BuffDOTMessage msg, int depth = 0)
        {
            if (depth > 5) return;

            if (OnDOT != null) OnDOT(msg);
            var attr = msg.BuffWrapper.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attr != null && attr.IsDead)
            {
                if (OnKill != null) OnKill(msg.BuffWrapper.Owner);  //被BUFF杀死叫<杀死对方>事件
            }

            var unit = Owner.Owner;
            if (unit != null)
            {
                var bl = unit.GetComponent(EUnitComponentType.BuffList) as BuffList;
                if (bl != null)
                    bl.OnBuffAttack(msg, depth + 1);
            }
        }

        /// <summary>
        /// Victim side: raises OnBeDOT and, if the carrier is dead, OnBeKilled with the unit that
        /// added the buff; nothing is forwarded to other units.
        /// </summary>
        public void OnBuffBeAttacked(BuffDOTMessage msg)
        {
            if (OnBeDOT != null) OnBeDOT(msg);
            
            var attr = msg.BuffWrapper.Owner.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            if (attr != null && attr.IsDead)
            {
                if (OnBeKilled != null) OnBeKilled(msg.BuffWrapper.AddByUnit);  //被BUFF杀死叫<被杀死>事件
            }
        }

        //关闭全部的buff effect
        public void Clear()
        {
            // The loop ends only because each Stop leads bw_OnBuffStop to remove that entry from
            // buffs.
            while (buffs != null && buffs.Values.Count > 0)
            {
                //由于Buff结束一般会调用函数删除Buff，所以每次都取第一个，避免取完第一个Buff后由于调用OnEnd而删除，导致检查Buffs.Count > 0
                buffs.Values.First().Stop();
            }
        }
    }
}
