/*
 * Layers a unit's attribute component over a base IAttributes. Seven attributes, the max HP
 * values, HP percent, current HP and three movement speeds, live in a local array. Every other
 * attribute, plus healing, damage, segments and recoveries, goes to the base. Change events for
 * local attributes are raised here, and base events are relayed with this object as sender.
 * Callers construct with the base, then call Init, then PostInit, and call UnInit to unhook.
 */
using System;
using System.Collections.Generic;
using core.script.function;
using GameCore;

namespace core.unit
{
    using core.buff;
    using core.script;
    using core.script.statement;
    using OBBENOR;

    public class DerivedAttributes : IAttributes, IUnitComponent
    {
        public IAttributes BaseAttributes { get; private set; }

        #region Private
        // 判断是否是客户端显示属性
        private bool IsSeperatedAttribute( EAttribute attr )
        {
            // Exactly these seven attributes return true and are stored locally; adding a case
            // here moves that attribute's storage and events off the base object.
            switch ( attr )
            {
                    // 生命
                case EAttribute.ATTR_MAX_HP:
                    // 附加生命
                case EAttribute.ATTR_ADDITIONAL_MAX_HP:
                    // 最大生命加成
                case EAttribute.ATTR_MAX_HP_PERCENT:
                    // 当前生命值
                case EAttribute.ATTR_HP:

                    // 行走速度
                case EAttribute.ATTR_WALK_SPEED:
                    // 奔跑速度
                case EAttribute.ATTR_RUN_SPEED:
                    // 翻滚速度
                case EAttribute.ATTR_ROLL_SPEED:
                    return true;

                default:
                    return false;
            }
        }

        #endregion

        /// <summary>
        /// Initialised with this object in Init. It supplies IsDead and IsDying and raises the
        /// dying notification relayed to OnDying.
        /// </summary>
        private AttributeRule rule = new AttributeRule();

        /// <summary>
        /// Indexed by the int value of EAttribute, so any attribute routed here must have a value
        /// below 43 or indexing throws IndexOutOfRangeException. Outside Init, only the seven local
        /// slots are touched.
        /// </summary>
        private int[] attributes = new int[ 43 ];

        #region Constructor
        public DerivedAttributes( IAttributes baseAttr )
        {
            BaseAttributes = baseAttr;
        }
        #endregion

        #region IAttributes Members

        /// <summary>
        /// Local attributes are clamped to AttributeProperty.Limits and written straight into the
        /// array, with no change event; others go to the base. The return value is the argument
        /// before clamping: with Max 100, an input of 150 stores 100 and returns 150.
        /// </summary>
        public int InitValue( EAttribute type, int value )
        {
            if ( IsSeperatedAttribute( type ) )
            {
                int tempValue = value;

                if ( tempValue > AttributeProperty.Limits[type].Max )
                {
                    tempValue = AttributeProperty.Limits[type].Max;
                }
                else if ( tempValue < AttributeProperty.Limits[type].Min )
                {
                    tempValue = AttributeProperty.Limits[type].Min;
                }

                attributes[( int )type] = tempValue;
            }
            else
            {
                BaseAttributes.InitValue( type, value );
            }

            return value;
        }

        public int this[ EAttribute type ]
        {
            get
            {
                if ( IsSeperatedAttribute( type ) )
                {
                    return attributes[( int )type];
                }
                else
                {
                    return BaseAttributes[type];
                }
            }
            set
            {
                if ( IsSeperatedAttribute( type ) )
                {
                    // 最终输入值
                    int destValue = value;
                    // Writing the value already stored does nothing and raises no events. Unlike
                    // InitValue, the setter does not clamp.
                    if ( attributes[( int )type] == destValue )
                    {
                        return;
                    }

                    // Fire属性变化事件
                    AttributeChangingArg args;
                    // Listeners may cancel the write or replace it through NewValue. For example,
                    // setting HP from 50 to 30 while a listener sets NewValue to 40 stores 40 and
                    // reports 50 to 40.
                    if ( OnAttributeChanging != null )
                    {
                        args = new AttributeChangingArg( type, attributes[( int )type], destValue );
                        OnAttributeChanging( this, args );

                        // 属性变化之前处理事件(例如卡属性，升级卡)
                        if ( args.Cancel )
                        {
                            return;
                        }
                        // The equality check above used the original input, so a listener that
                        // maps the value back to the stored one still causes a write and an
                        // OnAttributeChanged event.
                        destValue = args.NewValue;
                    }

                    int oldValue = attributes[( int )type];
                    attributes[( int )type] = destValue;

                    // Fire属性变化后事件
                    if ( OnAttributeChanged != null )
                    {
                        AttributeChangedArg args1 = new AttributeChangedArg( type, oldValue, destValue );
                        OnAttributeChanged( this, args1 );
                    }
                }
                else
                {
                    BaseAttributes[type] = value;
                }
            }
        }

        /// <summary>
        /// The segment, recovery, healing and damage members below all delegate straight to the
        /// base object.
        /// </summary>
        public int GetCurrentSegment( EAttribute type )
        {
            return BaseAttributes.GetCurrentSegment( type );
        }

        public int GetTotalSegment( EAttribute type )
        {
            return BaseAttributes.GetTotalSegment( type );
        }

        public float GetCurrentSegmentPercent( EAttribute type )
        {
            return BaseAttributes.GetCurrentSegmentPercent( type );
        }

        public SegmentalAttribute SetSegments( EAttribute type, List<int> segments )
        {
            return BaseAttributes.SetSegments( type, segments );
        }

        public SegmentalAttribute GetSegmentalAttribute( EAttribute type )
        {
            return BaseAttributes.GetSegmentalAttribute( type );
        }

        public void AddRecovery( EAttribute type, int startInterval, int recoverInterval, int recoverValue, GetLimitValue minValue, GetLimitValue maxValue )
        {
            BaseAttributes.AddRecovery( type, startInterval, recoverInterval, recoverValue, minValue, maxValue );
        }

        // Recovery一定要DelRecovery，否则角色销毁的时候Recovery会找不到角色
        public void DelRecovery( EAttribute type )
        {
            BaseAttributes.DelRecovery( type );
        }

        /// <summary>
        /// Both death states come from the AttributeRule, not from reading HP here.
        /// </summary>
        public bool IsDead
        {
            get
            {
                return rule.IsDead;
            }
        }

        public bool IsDying
        {
            get
            {
                return rule.IsDying;
            }
        }

        public event AttributeChangingHandler OnAttributeChanging;

        public event AttributeChangedHandler OnAttributeChanged;

        public event DyingHandler OnDying;

        public event HealingHandler OnHealing;

        public event HealedHandler OnHealed;

        public event Action<object, DamagingArg> OnDamaging;

        #endregion

        #region IUnitComponent Members

        public EUnitComponentType Type
        {
            get
            {
                return EUnitComponentType.Attribute;
            }
        }

        public CUnit Owner { get; private set; }

        /// <summary>
        /// Must run before PostInit, which reads Owner.RoleItem. It zeroes every slot, initialises
        /// the rule, subscribes to its OnDying and always returns true.
        /// </summary>
        public bool Init( CUnit unit )
        {
            Owner = unit;

            for ( int i = 0; i < attributes.Length; i++ )
            {
                attributes[i] = 0;
            }

            rule.Init( this );
            rule.OnDying += rule_OnDying;

            return true;
        }

        private void rule_OnDying( CUnit unit )
        {
            if ( OnDying != null )
            {
                OnDying( unit );
            }
        }

        /// <summary>
        /// Order matters. Additional max HP is seeded first, then max HP is derived from it and the
        /// HP percent slot, which is zero after Init unless set in between. Current HP is filled
        /// from max HP. The rule is post-initialised and base events are hooked only afterwards, so
        /// base changes made earlier are not relayed.
        /// </summary>
        public void PostInit()
        {
            RoleItem item = Owner.RoleItem;

            // 最大生命值
            this.InitValue( EAttribute.ATTR_ADDITIONAL_MAX_HP, item.HP );
            // Uses the indexer rather than InitValue, so max HP is not clamped and raises change
            // events if listeners are already attached.
            this[EAttribute.ATTR_MAX_HP] = AttributeCalcFormula.CalcFinalAttributeValue( this[EAttribute.ATTR_ADDITIONAL_MAX_HP], this[EAttribute.ATTR_MAX_HP_PERCENT] );

            // 初始HP值
            this[EAttribute.ATTR_HP] = this[EAttribute.ATTR_MAX_HP];

            // 行走速度
            this.InitValue( EAttribute.ATTR_WALK_SPEED, ( int )item.WalkSpeed );

            // 奔跑速度
            this.InitValue( EAttribute.ATTR_RUN_SPEED, ( int )item.RunSpeed );
            this.InitValue( EAttribute.ATTR_ROLL_SPEED, ( int )item.RollSpeed );

            // These two attributes are not local, so InitValue passes them and their 10000 values
            // to the base.
            this.InitValue( EAttribute.ATTR_SKILL_FORWARD_COEF, 10000 );
            this.InitValue( EAttribute.ATTR_HEAL_PERCENT, 10000 );
            rule.PostInit();

            BaseAttributes.OnAttributeChanging += new AttributeChangingHandler( BaseAttributes_OnAttributeChanging );
            BaseAttributes.OnAttributeChanged += new AttributeChangedHandler( BaseAttributes_OnAttributeChanged );
            BaseAttributes.OnHealing += new HealingHandler( BaseAttributes_OnHealing );
            BaseAttributes.OnHealed += new HealedHandler( BaseAttributes_OnHealed );
        }

        // BaseAttributes事件
        private void BaseAttributes_OnHealed( object sender, HealedArg e )
        {
            if ( OnHealed != null )
            {
                OnHealed( this, e );
            }
        }

        private void BaseAttributes_OnHealing( object sender, HealingArg e )
        {
            if ( OnHealing != null )
            {
                OnHealing( this, e );
            }
        }

        /// <summary>
        /// Base change events for local attribute types are dropped. Others are re-raised with this
        /// object as sender and the same argument object.
        /// </summary>
        private void BaseAttributes_OnAttributeChanged( object sender, AttributeChangedArg e )
        {
            if ( !IsSeperatedAttribute( e.Attribute ) )
            {
                if ( OnAttributeChanged != null )
                {
                    OnAttributeChanged( this, e );
                }
            }
        }

        /// <summary>
        /// The base's own args object is passed on, so any Cancel or NewValue set by this object's
        /// listeners ends up on the object the base raised.
        /// </summary>
        private void BaseAttributes_OnAttributeChanging( object sender, AttributeChangingArg e )
        {
            if ( !IsSeperatedAttribute( e.Attribute ) )
            {
                if ( OnAttributeChanging != null )
                {
                    OnAttributeChanging( this, e );
                }
            }
        }

        public void UnInit()
        {
            rule.UnInit();

            // Removing by method group works because delegates for the same method and target
            // compare equal to those added in PostInit.
            BaseAttributes.OnAttributeChanged -= BaseAttributes_OnAttributeChanged;
            BaseAttributes.OnAttributeChanging -= BaseAttributes_OnAttributeChanging;
        }

        #endregion

        #region IAttributes Members

        public int Heal( int value, CUnit healer, EHealSource sourceType, ushort sourceID, int presentID )
        {
            return BaseAttributes.Heal( value, healer, sourceType, sourceID, presentID );
        }

        #endregion

        #region IAttributes Members

        public int BeDamaging( uint attackerID, int value, EDamageType type, double presentID, ESkillResult skillResult )
        {
            return BaseAttributes.BeDamaging( attackerID, value, type, presentID, skillResult );
        }
        #endregion
    }
}
