/*
 * Defines a base trigger and its subclasses: once installed, a subclass subscribes to events from
 * a unit's attributes, buff list, learned skills or scene, or from the account, and turns each
 * matching event into a call to Activate with an event payload. Activate checks the install state,
 * a minimum frame-time interval, an optional Condition, and stack and trigger-count limits before
 * raising OnTriggered. Deactivate raises OnUntriggered for the paired "end" event. Several
 * subclasses pass a mutable Hashtable or CAnyContainer so OnTriggered handlers can rewrite values
 * such as damage, heal amount or Cancel, and the subclass copies them back into the event argument
 * after Activate returns. Install and Uninstall call the abstract OnInstalling and OnUninstalling
 * hooks, and an Uninstall requested while installing is deferred until installation finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using core.skill;
using core.unit;
using core.utility;
using core.script;
using GameCore;

namespace core.trigger
{
    /// <summary>
    /// 触发器
    /// </summary>
    public abstract class Trigger
    {
        #region 属性们
        /// <summary>
        /// Set once by the constructor from the subclass's base(...) call; nothing else in this
        /// file changes it.
        /// </summary>
        public TriggerType Type
        {
            get;
            private set;
        }

        /// <summary>
        /// 已经在触发系统中安装了吗
        /// </summary>
        public bool IsInstalled
        {
            // Becomes true only after OnInstalling returns true, and false only after
            // OnUninstalling returns true, so a hook that returns false leaves the previous state
            // in place.
            get;
            protected set;
        }

        /// <summary>
        /// 被触发次数
        /// </summary>
        public int TriggeredCount
        {
            // Counts activations that reached an attached OnTriggered handler; Reset sets it back
            // to 0.
            get;
            protected set;
        }

        /// <summary>
        /// 最大被触发次数
        /// </summary>
        public int MaxTriggeredCount
        {
            // Any value of 0 or below, including the default -1, means no limit; a positive value
            // uninstalls the trigger on the activation that reaches it.
            get;
            set;
        }

        /// <summary>
        /// 触发间隔
        /// </summary>
        public uint TriggerInterval
        {
            // Minimum gap between two activations, in the units of the core's FrameBeginTime; the
            // default 0 lets every activation through.
            get;
            set;
        }

        /// <summary>
        /// 是否需要检查触发间隔
        /// </summary>
        public bool CheckInterval
        {
            // True by default; when false, Activate ignores TriggerInterval entirely.
            get;
            protected set;
        }

        /// <summary>
        /// 当前堆栈计数
        /// </summary>
        public int StackCount
        {
            // Incremented on every successful activation and not decremented or cleared anywhere
            // in this file, Reset included.
            get;
            protected set;
        }

        /// <summary>
        /// 最大堆栈计数
        /// </summary>
        public int MaxStackCount
        {
            // The default -1 or any negative value means unlimited stacks; 0 also means unlimited
            // but makes each activation raise OnUntriggered before OnTriggered; a positive value
            // stops activations once StackCount reaches it.
            get;
            set;
        }

        /// <summary>
        /// Optional filter run on the activation payload after the interval check; null accepts
        /// everything. The payload type depends on the subclass, for example a boxed int for the
        /// attribute range trigger or a Hashtable for the heal triggers.
        /// </summary>
        public Predicate<object> Condition
        {
            get;
            set;
        }
        #endregion


        #region 有关Trigger的杂七杂八的系列操作方法
        /// <summary>
        /// Frame time of the last successful activation; 0 doubles as "never triggered", so the
        /// first activation always passes the interval check.
        /// </summary>
        protected uint LastTriggerTime
        {
            get; private set;
        }
        /// <summary>
        /// Depth of OnTriggered calls currently running on this trigger; BeforeBeDamagedTrigger
        /// reads it to ignore damage events raised from inside its own handlers.
        /// </summary>
        public int RecurseCount
        {
            get; protected set;
        }
        #endregion


        /// <summary>
        /// 触发事件
        /// </summary>
        public event Action<Trigger, object> OnTriggered;

        /// <summary>
        /// 停止触发事件
        /// </summary>
        public event Action<Trigger> OnUntriggered;

        /// <summary>
        /// 已安装
        /// </summary>
        public event Action<Trigger> OnInstalled;

        /// <summary>
        /// 已卸载
        /// </summary>
        public event Action<Trigger> OnUninstalled;

        /// <summary>
        /// Subscribes the subclass to its source events; returning false leaves the trigger
        /// uninstalled. Activate may be called from inside it, because Activate also accepts the
        /// installing state.
        /// </summary>
        protected abstract bool OnInstalling();
        /// <summary>
        /// Unsubscribes from the source events; returning false keeps IsInstalled true.
        /// </summary>
        protected abstract bool OnUninstalling();
        /// <summary>
        /// Starts uninstalled with no limits: -1 for both maxima, zero interval, no Condition and
        /// interval checking on. Nothing is subscribed until Install is called.
        /// </summary>
        public Trigger(TriggerType type)
        {
            Type = type;
            IsInstalled = false;

            TriggeredCount = 0;
            MaxTriggeredCount = -1;
            TriggerInterval = 0;

            StackCount = 0;
            MaxStackCount = -1;

            Condition = null;
            CheckInterval = true;
        }

        /// <summary>
        /// 启动触发器
        /// </summary>
        public bool Install()
        {
            // Calling Install on an already installed trigger does nothing and reports success.
            if (!IsInstalled)
            {
                // The first delegate opens the installing window and clears any stale deferred
                // request. The second closes the window and, if Uninstall was called meanwhile,
                // performs it now that IsInstalled has its final value. An example is Activate
                // reaching MaxTriggeredCount 1 during OnInstalling's initial check.
                using (new Scoped(delegate()
                {
                    installing = true;
                    uninstallWhileInstalling = false;
                }, delegate()
                {
                    installing = false;
                    if (uninstallWhileInstalling)
                    {
                        Uninstall();
                    }
                }))
                {
                    // IsInstalled is set only after OnInstalling succeeds, so OnInstalled
                    // listeners see a fully subscribed trigger.
                    if (OnInstalling())
                    {
                        IsInstalled = true;
                        if (OnInstalled != null)
                        {
                            OnInstalled(this);
                        }
                        return true;
                    }
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// True only while OnInstalling runs inside Install; lets Activate run before IsInstalled
        /// is set and makes Uninstall defer.
        /// </summary>
        private bool installing;
        /// <summary>
        /// Records an Uninstall call made during installation so Install can replay it at the end.
        /// </summary>
        private bool uninstallWhileInstalling;

        /// <summary>
        /// 停止触发器
        /// </summary>
        public void Uninstall()
        {
            // Uninstalling in the middle of OnInstalling would remove subscriptions that are still
            // being added, so the request is only recorded.
            if (installing)
            {
                uninstallWhileInstalling = true;
                return;
            }
            if (IsInstalled)
            {
                if (OnUninstalling())
                {
                    IsInstalled = false;
                    if (OnUninstalled != null)
                    {
                        OnUninstalled(this);
                    }
                }
            }
        }

        /// <summary>
        /// Clears TriggeredCount and reinstalls a trigger that was uninstalled, for example by
        /// reaching MaxTriggeredCount. StackCount and LastTriggerTime are left as they are, so a
        /// trigger stopped by MaxStackCount or by the interval stays blocked.
        /// </summary>
        public void Reset()
        {
            TriggeredCount = 0;

            if (!IsInstalled)
            {
                Install();
            }
        }

        /// <summary>
        /// 激活触发器，执行挂载的脚本
        /// </summary>
        /// <param name="data"></param>
        protected bool Activate(object data)
        {
            // Allowed during installation so subclasses can fire once for a state that already
            // holds when they are installed.
            if (!IsInstalled && !installing)
            {
                return false;
            }

            // Time comes from the core's FrameBeginTime and is stored in LastTriggerTime only when
            // an activation succeeds.
            uint currentTime = CSingletonCore.Instance().Core.FrameBeginTime;
            // Unsigned subtraction: with TriggerInterval 500, LastTriggerTime 1000 and currentTime
            // 1400, the gap is 400 and the activation is dropped; at currentTime 1500 the gap is
            // 500 and it passes.
            if ((!CheckInterval) ||
                LastTriggerTime == 0 ||
                currentTime - LastTriggerTime >= TriggerInterval)
            {
                if (Condition == null || Condition(data))
                {
                    // With MaxStackCount 0 the trigger ends its previous activation before
                    // starting a new one, so listeners see an untrigger/trigger pair each time.
                    if (MaxStackCount == 0)
                    {
                        Deactivate();
                    }
                    // Example: MaxStackCount 2 allows two activations (StackCount 0 and 1) and
                    // rejects the third with false.
                    if (MaxStackCount <= 0 ||
                        StackCount < MaxStackCount)
                    {
                        // With no OnTriggered subscriber nothing is counted, and Activate falls
                        // through to return false.
                        if (OnTriggered != null)
                        {
                            // RecurseCount is raised only around the handler so that nested events
                            // raised from it can be detected.
                            RecurseCount++;
                            OnTriggered(this, data);
                            RecurseCount--;

                            // Bookkeeping happens after the handler returns, so a nested Activate
                            // from inside the handler still sees the old LastTriggerTime and
                            // counts.
                            LastTriggerTime = currentTime;
                            TriggeredCount++;
                            StackCount++;
                            // Example: MaxTriggeredCount 3 uninstalls on the third counted
                            // activation; during installation this Uninstall is deferred as set up
                            // in Install.
                            if (MaxTriggeredCount > 0 && TriggeredCount >= MaxTriggeredCount)
                            {
                                Uninstall();
                            }
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            // Reached when the interval or Condition rejects the call or no handler is attached.
            return false;
        }

        /// <summary>
        /// 反激活触发器
        /// </summary>
        protected bool Deactivate()
        {
            // Returns whether anyone listened; AttributeRangeTrigger uses this result to decide
            // whether it has left its range.
            if (OnUntriggered != null)
            {
                OnUntriggered(this);
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 属性正在改变触发
    /// </summary>
    public class AttributeChangingTrigger : Trigger
    {
        /// <summary>
        /// Raises the trigger before an attribute changes, letting handlers edit the pending value
        /// or cancel the change. Attributes must be non-null when Install runs, since OnInstalling
        /// subscribes on it directly.
        /// </summary>
        public IAttributes Attributes
        {
            get;
            private set;
        }
        public EAttribute AttributeType
        {
            get;
            private set;
        }
        /// <summary>
        /// Receives the old and the new value; null means every change of AttributeType qualifies.
        /// </summary>
        public Func<int, int, bool> Comparer
        {
            get;
            private set;
        }

        /// <summary>
        /// Takes the unit's Attribute component; if that is not an IAttributes, the property
        /// becomes null.
        /// </summary>
        public AttributeChangingTrigger(
            CUnit target,
            EAttribute type,
            Func<int, int, bool> comparer)
            : this(target.GetComponent(EUnitComponentType.Attribute) as IAttributes,
            type,
            comparer)
        {
        }
        public AttributeChangingTrigger(
            IAttributes attributes,
            EAttribute type,
            Func<int, int, bool> comparer)
            : base(TriggerType.AttributeChanging)
        {
            Attributes = attributes;
            AttributeType = type;
            Comparer = comparer;
        }

        protected override bool OnInstalling()
        {
            Attributes.OnAttributeChanging += attr_OnAttributeChanging;
            return true;
        }

        private void attr_OnAttributeChanging(
            object sender,
            AttributeChangingArg e)
        {
            if (e.Attribute == AttributeType)
            {
                if (Comparer == null || Comparer(e.OldValue, e.NewValue))
                {
                    // Handlers receive this table and may overwrite NewValue or Cancel; the other
                    // keys only describe the change.
                    Hashtable hash = new Hashtable();
                    hash["Unit"] = Attributes.Owner;
                    hash["AttributeType"] = AttributeType;
                    hash["OldValue"] = e.OldValue;
                    hash["NewValue"] = e.NewValue;
                    hash["Cancel"] = e.Cancel;
                    // The return value is ignored: if the interval, Condition or limits block the
                    // call, the table still holds the original values and they are written back
                    // unchanged.
                    Activate(hash);
                    try
                    {
                        // Convert.ChangeType accepts any convertible value, so a handler may store
                        // a long, a double or a numeric string. A failed conversion throws before
                        // Cancel is copied, leaving both fields untouched; a non-bool Cancel
                        // throws after NewValue has already been written.
                        e.NewValue = (int)Convert.ChangeType(hash["NewValue"], typeof(int));
                        e.Cancel = (bool)hash["Cancel"];
                    }
                    catch (Exception ex)
                    {
                        OBBENOR.CLogProcessor.Instance().LOG_CRI("Something wrong in AttributeChangingTrigger: {0}", ex.Message);
                    }
                }
            }
        }
        protected override bool OnUninstalling()
        {
            Attributes.OnAttributeChanging -= attr_OnAttributeChanging;
            return true;
        }
    }

    /// <summary>
    /// 属性范围触发器
    /// </summary>
    public class AttributeRangeTrigger : Trigger
    {
        /// <summary>
        /// Whether the last reported state was inside [Min, Max]; it changes only when Activate or
        /// Deactivate reports success, and Uninstall does not reset it.
        /// </summary>
        private bool inRange;
        public IAttributes Attributes
        {
            get;
            private set;
        }
        public EAttribute AttributeType
        {
            get;
            private set;
        }
        /// <summary>
        /// Min and Max are both inclusive bounds.
        /// </summary>
        public int Min
        {
            get;
            private set;
        }
        public int Max
        {
            get;
            private set;
        }

        public AttributeRangeTrigger(
            CUnit target,
            EAttribute type,
            int min,
            int max)
            : this(target.GetComponent(EUnitComponentType.Attribute) as IAttributes,
            type,
            min,
            max)
        {
        }
        public AttributeRangeTrigger(
            IAttributes attributes,
            EAttribute type,
            int min,
            int max)
            : base(TriggerType.AttributeRange)
        {
            Attributes = attributes;
            AttributeType = type;
            Min = min;
            Max = max;
            inRange = false;
        }

        /// <summary>
        /// Subscribes first, then fires once if the current value is already in range; this check
        /// does not look at inRange.
        /// </summary>
        protected override bool OnInstalling()
        {
            Attributes.OnAttributeChanged += attr_OnAttributeChanged;
            if (Attributes[AttributeType] >= Min && Attributes[AttributeType] <= Max)
            {
                if (Activate(Attributes[AttributeType]))
                {
                    inRange = true;
                }
            }
            return true;
        }

        /// <summary>
        /// Edge-triggered: with Min 0 and Max 30, a change from 50 to 20 activates, 20 to 10 does
        /// nothing, and 10 to 40 deactivates. The payload is the new value boxed as int.
        /// </summary>
        private void attr_OnAttributeChanged(object sender, AttributeChangedArg e)
        {
            if (e.Attribute == AttributeType)
            {
                if (e.NewValue >= Min && e.NewValue <= Max)
                {
                    if (!inRange)
                    {
                        if (Activate(e.NewValue))
                        {
                            inRange = true;
                        }
                    }
                }
                else
                {
                    if (inRange)
                    {
                        // If no OnUntriggered handler is attached, Deactivate returns false and
                        // inRange stays true, so a later return into the range will not activate
                        // again.
                        if (Deactivate())
                        {
                            inRange = false;
                        }
                    }
                }
            }
        }
        protected override bool OnUninstalling()
        {
            Attributes.OnAttributeChanged -= attr_OnAttributeChanged;
            return true;
        }
    }

    /// <summary>
    /// 属性已经改变触发器
    /// </summary>
    public class AttributeChangedTrigger : Trigger
    {
        public IAttributes Attributes
        {
            get;
            private set;
        }
        public EAttribute AttributeType
        {
            get;
            private set;
        }
        /// <summary>
        /// Tests the new value; null accepts every change of AttributeType.
        /// </summary>
        public Predicate<int> Comparer
        {
            get;
            private set;
        }

        public AttributeChangedTrigger(
            CUnit target,
            EAttribute type,
            Predicate<int> comparer)
            : this(target.GetComponent(EUnitComponentType.Attribute) as IAttributes,
            type,
            comparer)
        {
        }
        public AttributeChangedTrigger(
            IAttributes attributes,
            EAttribute type,
            Predicate<int> comparer)
            : base(TriggerType.AttributeChanged)
        {
            Attributes = attributes;
            AttributeType = type;
            Comparer = comparer;
        }

        protected override bool OnInstalling()
        {
            Attributes.OnAttributeChanged += attr_OnAttributeChanged;
            // Fires once on install if the current value already satisfies Comparer, then again on
            // every qualifying change, with no edge detection.
            if (Comparer == null || Comparer(Attributes[AttributeType]))
            {
                Activate(Attributes[AttributeType]);
            }
            return true;
        }

        private void attr_OnAttributeChanged(object sender, AttributeChangedArg e)
        {
            if (e.Attribute == AttributeType)
            {
                if (Comparer == null || Comparer(e.NewValue))
                {
                    // Passes the value read back from Attributes rather than e.NewValue, although
                    // Comparer tested e.NewValue.
                    Activate(Attributes[AttributeType]);
                }
            }
        }
        protected override bool OnUninstalling()
        {
            Attributes.OnAttributeChanged -= attr_OnAttributeChanged;
            return true;
        }
    }

    /// <summary>
    /// 受击前触发器
    /// </summary>
    public class BeforeBeDamagedTrigger : Trigger
    {
        public IAttributes Attributes
        {
            get;
            private set;
        }

        /// <summary>
        /// Held in a field so the same delegate instance is added in OnInstalling and removed in
        /// OnUninstalling.
        /// </summary>
        private Action<object, DamagingArg> onDamaging;

        public BeforeBeDamagedTrigger(IAttributes attributes)
            : base(TriggerType.BeforeBeDamaged)
        {
            this.onDamaging = Attributes_OnDamaging;
            Attributes = attributes;
        }

        protected override bool OnInstalling()
        {
            Attributes.OnDamaging += this.onDamaging;
            return true;
        }
        protected override bool OnUninstalling()
        {
            Attributes.OnDamaging -= this.onDamaging;
            return true;
        }

        // 需要防御 ：死循环bug
        // 有的技能触发器会改变了目标的值，
        // 导致目标属性的触发器（eg：BEfore_be_damage触发器）调用，
        // 最终导致死循环。

        private void Attributes_OnDamaging(object sender, DamagingArg e)
        {
            // 防止递归调用导致的溢出
            if (RecurseCount >= 1)
            {
                // Only nested calls are skipped; the outer event still completes with whatever
                // value its handlers produced.
                return;
            }

            // Handlers may change DamageValue; the other entries describe the hit. Attacker is
            // resolved from AttackerID through the unit factory when the event arrives.
            CAnyContainer hash = new CAnyContainer();

            hash["DamageValue"] = e.Value;
            hash["Type"] = e.Type;
            hash["PresentID"] = e.PresentID;
            hash["SkillResult"] = e.SkillResult;
            hash["AttackerID"] = e.AttackerID;
            hash["Attacker"] = CCore.Core.UnitFactory.GetUnit(e.AttackerID);
            
            // A blocked activation leaves DamageValue unchanged, so e.Value is rewritten with its
            // own value.
            Activate(hash);
            try
            {
                // On a failed conversion the exception is logged and e.Value keeps its original
                // amount.
                e.Value = (int)Convert.ChangeType(hash["DamageValue"], typeof(int));
            }
            catch (Exception ex)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Something wrong in BeforeBeDamagedTrigger: {0}", ex.Message);
            }
        }
    }

    /// <summary>
    /// 加血前触发器
    /// </summary>
    public class BeforeBeHealedTrigger : Trigger
    {
        public IAttributes Attributes
        {
            get;
            private set;
        }

        public BeforeBeHealedTrigger(IAttributes attributes)
            : base(TriggerType.BeforeBeHealed)
        {
            Attributes = attributes;
        }

        protected override bool OnInstalling()
        {
            Attributes.OnHealing += Attributes_OnHealing;
            return true;
        }
        protected override bool OnUninstalling()
        {
            Attributes.OnHealing -= Attributes_OnHealing;
            return true;
        }

        /// <summary>
        /// Same write-back pattern as the damage trigger but with no recursion guard: handlers may
        /// change HealValue and Cancel, and a non-bool Cancel throws after HealValue has already
        /// been applied.
        /// </summary>
        private void Attributes_OnHealing(object sender, HealingArg e)
        {
            Hashtable hash = new Hashtable();
            hash["Healer"] = e.Healer;
            hash["HealValue"] = e.Value;
            hash["HealSource"] = e.SourceType;
            hash["SourceID"] = e.SourceID;
            hash["Cancel"] = e.Cancel;
            Activate(hash);
            try
            {
                e.Value = (int)Convert.ChangeType(hash["HealValue"], typeof(int));
                e.Cancel = (bool)hash["Cancel"];
            }
            catch (Exception ex)
            {
                OBBENOR.CLogProcessor.Instance().LOG_CRI("Something wrong in BeforeBeHealedTrigger: {0}", ex.Message);
            }
        }
    }

    /// <summary>
    /// 加血完成触发器
    /// </summary>
    public class BeHealedTrigger : Trigger
    {
        public IAttributes Attributes
        {
            get;
            private set;
        }

        public BeHealedTrigger(IAttributes attributes)
            : base(TriggerType.BeHealed)
        {
            Attributes = attributes;
        }

        protected override bool OnInstalling()
        {
            Attributes.OnHealed += Attributes_OnHealed;
            return true;
        }
        protected override bool OnUninstalling()
        {
            Attributes.OnHealed -= Attributes_OnHealed;
            return true;
        }

        /// <summary>
        /// Notification only: the table is built for handlers, but nothing is read back after
        /// Activate.
        /// </summary>
        private void Attributes_OnHealed(object sender, HealedArg e)
        {
            Hashtable hash = new Hashtable();
            hash["Healer"] = e.Healer;
            hash["HealValue"] = e.Value;
            hash["HealSource"] = e.SourceType;
            hash["SourceID"] = e.SourceID;
            Activate(hash);
        }
    }

    /// <summary>
    /// 死亡触发器
    /// </summary>
    public class BeKilledTrigger : Trigger
    {
        public CUnit Body
        {
            get;
            private set;
        }

        /// <summary>
        /// Cached delegate shared by both subscriptions, so one instance is added to and removed
        /// from each source.
        /// </summary>
        private Action<CUnit> onBeKilled;

        public BeKilledTrigger(CUnit unit)
            : base(TriggerType.BeKilled)
        {
            Body = unit;
            this.onBeKilled = OnBeKilled;
        }

        /// <summary>
        /// Listens to kill notifications from both the learned-skill and buff-list components when
        /// present. It returns true even if the unit has neither, in which case the trigger is
        /// installed but never fires.
        /// </summary>
        protected override bool OnInstalling()
        {
            LearnedSkill ls = Body.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (ls != null)
            {
                ls.OnBeKilled += this.onBeKilled;
            }
            core.buff.BuffList bl = Body.GetComponent(EUnitComponentType.BuffList) as core.buff.BuffList;
            if (bl != null)
            {
                bl.OnBeKilled += this.onBeKilled;
            }
            return true;
        }

        /// <summary>
        /// killer comes from whichever component raised the event; Body is the unit this trigger
        /// was built for.
        /// </summary>
        private void OnBeKilled(CUnit killer)
        {
            // 为了保证兼容性，这里将killer以各种名称放入
            CAnyContainer hash = new CAnyContainer();
            hash["Caster"] = killer;
            hash["caster"] = killer;
            hash["Killer"] = killer;
            hash["killer"] = killer;
            hash["Target"] = Body;
            hash["target"] = Body;
            hash["Body"] = Body;
            hash["body"] = Body;
            Activate(hash);
        }
        /// <summary>
        /// Unsubscribes in the reverse order of OnInstalling; the components are looked up again,
        /// so removal reaches whichever ones the unit returns at this point.
        /// </summary>
        protected override bool OnUninstalling()
        {
            core.buff.BuffList bl = Body.GetComponent(EUnitComponentType.BuffList) as core.buff.BuffList;
            if (bl != null)
            {
                bl.OnBeKilled -= this.onBeKilled;
            }
            LearnedSkill ls = Body.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (ls != null)
            {
                ls.OnBeKilled -= this.onBeKilled;
            }
            return true;
        }
    }

    /// <summary>
    /// 状态开始触发器
    /// </summary>
    public class BuffStartingTrigger : Trigger
    {
        /// <summary>
        /// bl is the watched buff list; buffID and buffType select buffs, and both zero means any
        /// buff.
        /// </summary>
        private core.buff.BuffList bl;
        private ushort buffID;
        private uint buffType;

        public BuffStartingTrigger(core.buff.BuffList bl, ushort buffID, uint buffType)
            : base(TriggerType.BuffStarting)
        {
            this.bl = bl;
            this.buffID = buffID;
            this.buffType = buffType;
        }

        /// <summary>
        /// Also subscribes to buff stops so the trigger can be deactivated when a matching buff
        /// ends; buffs already running at install time are not checked.
        /// </summary>
        protected override bool OnInstalling()
        {
            bl.OnBuffStarting += bl_OnBuffStart;
            bl.OnBuffStopped += Bl_OnBuffStopped;
            return true;
        }

        private void Bl_OnBuffStopped(core.buff.IBuffWrapper bw)
        {
            if (bw == null)
            {
                return;
            }
            if (IsTargetBuff(bw))
            {
                Deactivate();
            }
        }

        /// <summary>
        /// Matches on either field: with buffID 12 and buffType 0, a buff with ID 12 matches, and
        /// so does any buff whose Type is 0, because the zero field is still compared.
        /// </summary>
        private bool IsTargetBuff(core.buff.IBuffWrapper bw)
        {
            if (buffID == 0 && buffType == 0)
            {
                return true;
            }
            if (buffID == bw.Buff.ID)
            {
                return true;
            }
            if (buffType == bw.Buff.Type)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fires while the buff is starting, with the buff wrapper as payload.
        /// </summary>
        private void bl_OnBuffStart(core.buff.IBuffWrapper bw)
        {
            if (bw == null)
            {
                return;
            }
            if (IsTargetBuff(bw))
            {
                Activate(bw);
            }
        }
        protected override bool OnUninstalling()
        {
            bl.OnBuffStopped -= Bl_OnBuffStopped;
            bl.OnBuffStarting -= bl_OnBuffStart;
            return true;
        }
    }

    /// <summary>
    /// 状态开始完成
    /// </summary>
    public class BuffStartedTrigger : Trigger
    {
        private core.buff.BuffList bl;
        private ushort buffID;
        private uint buffType;

        public BuffStartedTrigger(core.buff.BuffList bl, ushort buffID, uint buffType)
            : base(TriggerType.BuffStarted)
        {
            this.bl = bl;
            this.buffID = buffID;
            this.buffType = buffType;
        }

        /// <summary>
        /// Besides listening for future starts, fires once on install for a matching buff already
        /// on the list.
        /// </summary>
        protected override bool OnInstalling()
        {
            bl.OnBuffStarted += bl_OnBuffStart;
            bl.OnBuffStopped += bl_OnBuffStop;

            core.buff.IBuffWrapper bw = null;
            // The lookup uses buffID alone when it is set and buffType only otherwise, which is
            // narrower than IsTargetBuff's either-field match; with both zero no lookup is made.
            if (buffID != 0)
            {
                bw = bl.FindBuffByID(buffID);
            }
            else if (buffType != 0)
            {
                bw = bl.FindBuffByType(buffType);
            }

            if (bw != null)
            {
                Activate(bw);
            }
            return true;
        }

        /// <summary>
        /// Same matching rule as BuffStartingTrigger.IsTargetBuff.
        /// </summary>
        private bool IsTargetBuff(core.buff.IBuffWrapper bw)
        {
            if (buffID == 0 && buffType == 0)
            {
                return true;
            }

            if (buffID == bw.Buff.ID)
            {
                return true;
            }
            if (buffType == bw.Buff.Type)
            {
                return true;
            }
            return false;
        }

        private void bl_OnBuffStop(core.buff.IBuffWrapper bw)
        {
            if (bw == null)
            {
                return;
            }
            if (IsTargetBuff(bw))
            {
                Deactivate();
            }
        }

        private void bl_OnBuffStart(core.buff.IBuffWrapper bw)
        {
            if (bw == null)
            {
                return;
            }
            if (IsTargetBuff(bw))
            {
                Activate(bw);
            }
        }
        protected override bool OnUninstalling()
        {
            bl.OnBuffStopped -= bl_OnBuffStop;
            bl.OnBuffStarted -= bl_OnBuffStart;
            return true;
        }
    }

    /// <summary>
    /// 状态结束
    /// </summary>
    public class BuffStoppedTrigger : Trigger
    {
        private core.buff.BuffList bl;
        private ushort buffID;
        private uint buffType;

        /// <summary>
        /// buffType arrives as ushort and is widened into the uint field, so types above 65535
        /// cannot be selected through this constructor.
        /// </summary>
        public BuffStoppedTrigger(core.buff.BuffList bl, ushort buffID, ushort buffType)
            : base(TriggerType.BuffStopped)
        {
            this.bl = bl;
            this.buffID = buffID;
            this.buffType = buffType;
        }

        /// <summary>
        /// Inverse of the started triggers: a stop activates, and a new start of a matching buff
        /// deactivates. Nothing is checked at install time.
        /// </summary>
        protected override bool OnInstalling()
        {
            bl.OnBuffStopped += bl_OnBuffStop;
            bl.OnBuffStarted += bl_OnBuffStart;
            return true;
        }

        private bool IsTargetBuff(core.buff.IBuffWrapper bw)
        {
            if (buffID == 0 && buffType == 0)
            {
                return true;
            }

            if (buffID == bw.Buff.ID)
            {
                return true;
            }
            if (buffType == bw.Buff.Type)
            {
                return true;
            }
            return false;
        }

        private void bl_OnBuffStart(core.buff.IBuffWrapper bw)
        {
            if (bw == null)
            {
                return;
            }
            if (IsTargetBuff(bw))
            {
                Deactivate();
            }
        }

        private void bl_OnBuffStop(core.buff.IBuffWrapper bw)
        {
            if (bw == null)
            {
                return;
            }
            if (IsTargetBuff(bw))
            {
                Activate(bw);
            }
        }

        protected override bool OnUninstalling()
        {
            bl.OnBuffStarted -= bl_OnBuffStart;
            bl.OnBuffStopped -= bl_OnBuffStop;
            return true;
        }
    }

    /// <summary>
    /// 进入场景
    /// </summary>
    public class EnteredSceneTrigger : Trigger
    {
        /// <summary>
        /// The trigger fires while the unit is in a non-home scene whose MapID matches; MapID 0
        /// accepts any such scene.
        /// </summary>
        private CUnit unit;
        public ushort MapID
        {
            get;
            private set;
        }

        public EnteredSceneTrigger(CUnit unit, ushort mapID)
            : base(TriggerType.EnteredScene)
        {
            this.unit = unit;
            MapID = mapID;
        }

        /// <summary>
        /// Home maps are excluded from every check: on entry, on leave and on install.
        /// </summary>
        private bool IsHome(CScene scene)
        {
            return scene != null &&
                scene.MapCfg.MapType == EMapType.EMT_HOME;
        }

        private bool IsTargetScene(CScene scene)
        {
            return scene != null &&
                (MapID == 0 ||
                MapID == scene.MapID);
        }

        private void unit_OnEnteredScene(CUnit unit, CScene scene)
        {
            if (!IsHome(scene) &&
                IsTargetScene(scene))
            {
                Activate(scene);
            }
        }

        protected override bool OnInstalling()
        {
            unit.OnEnteredScene += unit_OnEnteredScene;
            unit.OnLeavingScene += unit_OnLeavingScene;

            // If the unit is already in a matching scene when installed, fires immediately; a null
            // unit.Scene fails IsTargetScene and fires nothing.
            if (!IsHome(unit.Scene) &&
                IsTargetScene(unit.Scene))
            {
                Activate(unit.Scene);
            }
            return true;
        }

        /// <summary>
        /// Pairs with unit_OnEnteredScene: the same filter decides when OnUntriggered is raised as
        /// the unit leaves.
        /// </summary>
        private void unit_OnLeavingScene(CUnit unit, CScene scene)
        {
            if (!IsHome(scene) &&
                IsTargetScene(scene))
            {
                Deactivate();
            }
        }
        protected override bool OnUninstalling()
        {
            unit.OnLeavingScene -= unit_OnLeavingScene;
            unit.OnEnteredScene -= unit_OnEnteredScene;
            return true;
        }
    }

    /// <summary>
    /// 英雄切换前
    /// </summary>
    public class HeroChangingTrigger : Trigger
    {
        public HeroChangingTrigger()
            : base(TriggerType.HeroChanging)
        {

        }
        /// <summary>
        /// Subscribes to the account reached through the core singleton at install time;
        /// OnUninstalling looks it up again the same way.
        /// </summary>
        protected override bool OnInstalling()
        {
            CSingletonCore.Instance().Core.Account.OnHeroChanging +=
                Account_OnHeroChanging;
            return true;
        }

        /// <summary>
        /// The payload carries both heroes under OldHero and NewHero; nothing is read back after
        /// Activate.
        /// </summary>
        private void Account_OnHeroChanging(CAccount account, CUnit oldHero, CUnit newHero)
        {
            Hashtable hash = new Hashtable();
            hash["OldHero"] = oldHero;
            hash["NewHero"] = newHero;
            Activate(hash);
        }
        protected override bool OnUninstalling()
        {
            CSingletonCore.Instance().Core.Account.OnHeroChanging -=
               Account_OnHeroChanging;
            return true;
        }
    }

    /// <summary>
    /// 英雄切换后
    /// </summary>
    public class HeroChangedTrigger : Trigger
    {
        public HeroChangedTrigger()
            : base(TriggerType.HeroChanged)
        {

        }
        protected override bool OnInstalling()
        {
            CSingletonCore.Instance().Core.Account.OnHeroChanged +=
                Account_OnHeroChanged;
            return true;
        }

        /// <summary>
        /// Same payload shape as HeroChangingTrigger, taken from the account's OnHeroChanged event
        /// instead of OnHeroChanging.
        /// </summary>
        private void Account_OnHeroChanged(CAccount account, CUnit oldHero, CUnit newHero)
        {
            Hashtable hash = new Hashtable();
            hash["OldHero"] = oldHero;
            hash["NewHero"] = newHero;
            Activate(hash);
        }
        protected override bool OnUninstalling()
        {
            CSingletonCore.Instance().Core.Account.OnHeroChanged -=
               Account_OnHeroChanged;
            return true;
        }
    }

    /// <summary>
    /// 杀死触发器
    /// </summary>
    public class KillUnitTrigger : Trigger
    {
        public CUnit Killer
        {
            get;
            private set;
        }

        public CUnit Body
        {
            get;
            private set;
        }

        /// <summary>
        /// Only Killer is assigned; the trigger fires when the killer's learned-skill or buff-list
        /// component reports a kill.
        /// </summary>
        public KillUnitTrigger(CUnit unit)
            : base(TriggerType.KillUnit)
        {
            Killer = unit;
        }

        /// <summary>
        /// As with BeKilledTrigger, missing components are skipped and the install still succeeds.
        /// </summary>
        protected override bool OnInstalling()
        {
            LearnedSkill ls = Killer.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (ls != null)
            {
                ls.OnKill += OnKill;
            }

            core.buff.BuffList bl = Killer.GetComponent(EUnitComponentType.BuffList) as core.buff.BuffList;
            if (bl != null)
            {
                bl.OnKill += OnKill;
            }
            return true;
        }

        /// <summary>
        /// Passes the unit supplied by the kill event directly as the payload, without a table.
        /// </summary>
        private void OnKill(CUnit obj)
        {
            Activate(obj);
        }
        /// <summary>
        /// Method-group subscriptions are removed by delegate equality, so no cached delegate field
        /// is needed here.
        /// </summary>
        protected override bool OnUninstalling()
        {

            core.buff.BuffList bl = Killer.GetComponent(EUnitComponentType.BuffList) as core.buff.BuffList;
            if (bl != null)
            {
                bl.OnKill -= OnKill;
            }

            LearnedSkill ls = Killer.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (ls != null)
            {
                ls.OnKill -= OnKill;
            }
            return true;
        }
    }

    /// <summary>
    /// 技能命中前触发器
    /// </summary>
    public class SkillBeforeBeHitTrigger : Trigger
    {
        public CUnit Target
        {
            get;
            private set;
        }

        public SkillBeforeBeHitTrigger(CUnit target)
            : base(TriggerType.SkillBeforeBeHit)
        {
            Target = target;
        }

        /// <summary>
        /// Needs the target's LearnedSkill component: without it OnInstalling returns false and the
        /// trigger stays uninstalled.
        /// </summary>
        protected override bool OnInstalling()
        {
            LearnedSkill ls = Target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (ls != null)
            {
                ls.OnBeforeBeHit += ls_OnBeforeBeHit;
                ls.OnBeHit += ls_OnBeHit;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Activates before a hit lands on Target and deactivates when the hit arrives, bracketing
        /// each hit.
        /// </summary>
        private void ls_OnBeforeBeHit(CUnit obj)
        {
            Activate(obj);
        }

        private void ls_OnBeHit(SkillHitMessage msg)
        {
            Deactivate();
        }
        /// <summary>
        /// Returns false if the component is missing, which leaves IsInstalled true.
        /// </summary>
        protected override bool OnUninstalling()
        {
            LearnedSkill ls = Target.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (ls != null)
            {
                ls.OnBeHit -= ls_OnBeHit;
                ls.OnBeforeBeHit -= ls_OnBeforeBeHit;
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// 技能命中前触发器
    /// </summary>
    public class SkillBeforeHitTrigger : Trigger
    {
        public CUnit Caster
        {
            get;
            private set;
        }

        public SkillBeforeHitTrigger(CUnit caster)
            : base(TriggerType.SkillBeforeHit)
        {
            Caster = caster;
        }

        /// <summary>
        /// Caster-side mirror of SkillBeforeBeHitTrigger: activates on the caster's before-hit
        /// event and deactivates on its hit event.
        /// </summary>
        protected override bool OnInstalling()
        {
            LearnedSkill ls = Caster.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (ls != null)
            {
                ls.OnBeforeHit += ls_OnBeforeHit;
                ls.OnHit += ls_OnHit;
                return true;
            }
            return false;
        }

        private void ls_OnBeforeHit(CUnit obj)
        {
            Activate(obj);
        }

        private void ls_OnHit(SkillHitMessage msg)
        {
            Deactivate();
        }
        /// <summary>
        /// As on the target side, a missing LearnedSkill makes the uninstall fail and IsInstalled
        /// stay true.
        /// </summary>
        protected override bool OnUninstalling()
        {
            LearnedSkill ls = Caster.GetComponent(EUnitComponentType.LearnedSkill) as LearnedSkill;
            if (ls != null)
            {
                ls.OnHit -= ls_OnHit;
                ls.OnBeforeHit -= ls_OnBeforeHit;
                return true;
            }
            return false;
        }
    }    
}
