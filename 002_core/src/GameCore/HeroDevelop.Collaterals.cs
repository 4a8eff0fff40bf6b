/*
 * Partial HeroDevelop members that forward every collateral query to m_poCollateralsProcessor.
 * Each forwarder returns 0, an empty string or null when the processor is absent.
 * AddCollateralsRelatedAttr differs from the plain forwarders: it hands the processor a callback
 * that scales each attribute by a balance percentage before adding it to the caller's dictionary
 * through _AddAttr. DetailAttribute holds an attribute's base and extra values.
 */
using System.Collections.Generic;
using core.unit;
using core;

namespace GameCore
{
    //伙伴培养系统
    public partial class HeroDevelop
    {
        //增加分身培养属性
        public void AddCollateralsRelatedAttr(HeroInfo oHeroInfo, Dictionary<EAttribute, uint> oAttrDict)
        {
            // The percentage defaults to 1, meaning full value, when BalanceCfg is null. Otherwise
            // the config holds ten-thousandths: 2500 becomes 0.25, and the float multiply keeps
            // integer division from truncating it to 0.
            var percent = 1f;
            if(BalanceCfg != null)
            {
                percent = BalanceCfg.m_dwCollateralsAttrPercent * 1f / 10000;
            }
            // The processor never sees oAttrDict or percent; it calls back through this delegate
            // once per attribute, and the closure supplies both.
            CCollateralsProcessor.AddFunc add = (EAttribute eAttr, uint dwValue) => { _AddAttr(oAttrDict, eAttr, dwValue, percent); };
            // With no processor, oAttrDict is returned to the caller untouched.
            if(null != m_poCollateralsProcessor)
            {
                m_poCollateralsProcessor.AddCollateralsRelatedAttr(oHeroInfo, add);
            }
        }

        //获取当前分身索引
        public uint GetCurrentCollateralsIndex(uint dwTemplateID)
        {
            // Callers cannot tell a missing processor from a processor that returns 0.
            if (null != m_poCollateralsProcessor)
            {
                return m_poCollateralsProcessor.GetCurrentCollateralsIndex(dwTemplateID);
            }
            return 0;
        }

        //当前伙伴分身解锁最大索引
        public uint GetCurrentCollateralsMaxIndex(uint dwTemplateID)
        {
            if (null!= m_poCollateralsProcessor)
            {
                return m_poCollateralsProcessor.GetCurrentCollateralsMaxIndex(dwTemplateID);
            }
            return 0;
        }

        //当前伙伴分身数量
        public uint GetCurrentCollateralsCount(uint dwTemplateID)
        {
            if (null != m_poCollateralsProcessor)
            {
                return m_poCollateralsProcessor.GetCurrentCollateralsCount(dwTemplateID);
            }
            return 0;
        }
        
        //当前伙伴分身共享数量
        public uint GetCurrentCollaterlasPerCount(uint dwTemplateID)
        {
            if (null != m_poCollateralsProcessor)
            {
                return m_poCollateralsProcessor.GetCurrentCollaterlasPerCount(dwTemplateID);
            }
            return 0;
        }

        //当前伙伴分身总数
        public uint GetCurrentCollateralsTotalCount(uint dwTemplateID)
        {
            if (null != m_poCollateralsProcessor)
            {
                // Forwards to the processor's total-count method under its own spelling.
                return m_poCollateralsProcessor.GetCurrentCollaterlasTotalCount(dwTemplateID);
            }
            return 0;
        }

        //根据索引获取当前伙伴分身总数
        public uint GetCollateralsTotalCountByIndex(uint dwTemplateID, uint dwIndex)
        {
            if (null != m_poCollateralsProcessor)
            {
                return m_poCollateralsProcessor.GetCollaterlasTotalCountByIndex(dwTemplateID, dwIndex);
            }
            return 0;
        }

        //根据索引获取分身名字
        public string GetCollateralsName(uint dwTemplateID, uint dwIndex)
        {
            if (null != m_poCollateralsProcessor)
            {
                return m_poCollateralsProcessor.GetCollateralsName(dwTemplateID, dwIndex);
            }
            // An empty string, not null, when there is no processor.
            return string.Empty;
        }

        /// <summary>
        /// 根据索引获分身描述
        /// </summary>
        /// <returns></returns>
        public string GetCollateralsDescription(uint dwTemplateID, uint dwIndex)
        {
            if (null != m_poCollateralsProcessor)
            {
                return m_poCollateralsProcessor.GetCollateralsDescription(dwTemplateID, dwIndex);
            }
            return string.Empty;
        }

        /// <summary>
        /// 根据索引获分身所需等级
        /// </summary>
        /// <returns></returns>
        public uint GetCollateralsHeroLevel(uint dwTemplateID, uint dwIndex)
        {
            if(null!= m_poCollateralsProcessor)
            {
                return m_poCollateralsProcessor.GetCollateralsHeroLevel(dwTemplateID, dwIndex);
            }
            return 0;
        }

        /// <summary>
        /// 获取当前伙伴的属性
        /// </summary>
        public List<KeyValuePair<EAttribute, uint>> GetCurrentCollateralsAttr(uint dwTemplateID)
        {
            if(null != m_poCollateralsProcessor)
            {
                return m_poCollateralsProcessor.GetCurrentCollateralsAttr(dwTemplateID);
            }
            // Returns null when there is no processor, so callers must check for null before
            // iterating.
            return null;
        }

        /// <summary>
        /// 获取当前解锁最大伙伴属性
        /// </summary>
        public List<KeyValuePair<EAttribute, uint>> GetCurrentCollateralsMaxAttr(uint dwTemplateID, bool bIsAward = false)
        {
            if(null!= m_poCollateralsProcessor)
            {
                return m_poCollateralsProcessor.GetCurrentCollateralsMaxAttr(dwTemplateID, bIsAward);
            }
            return null;
        }

        /// <summary>
        /// 获取某伙伴某分身属性
        /// </summary>
        public List<KeyValuePair<EAttribute, uint>> GetCollateralsAttrByIndex(uint dwTemplateID, uint dwIndex, bool bIsAward = false)
        {
            if(null!= m_poCollateralsProcessor)
            {
                // The last argument is always false here; only the caller's bIsAward is passed
                // through.
                return m_poCollateralsProcessor.GetCollateralsAttrByIndex(dwTemplateID, dwIndex, bIsAward, false);
            }
            return null;
        }

        /// <summary>
        /// 获取伙伴总分身属性
        /// </summary>
        public List<KeyValuePair<EAttribute, uint>> GetCollateralsTotalAttr(uint dwTemplateID)
        {
            if(null != m_poCollateralsProcessor)
            {
                return m_poCollateralsProcessor.GetCollateralsTotalAttr(dwTemplateID);
            }
            return null;
        }
        
        /// <summary>
        /// A per-attribute pair of base and extra values. All three fields are value types, so the
        /// copy constructor produces a fully independent instance.
        /// </summary>
        public class DetailAttribute
        {
            public DetailAttribute()
            { }
            public DetailAttribute(DetailAttribute attr)
            {
                this.attrIndex = attr.attrIndex;
                this.baseValue = attr.baseValue;
                this.extraValue = attr.extraValue;
            }
            public EAttribute attrIndex;
            public uint baseValue;
            public uint extraValue;
        }
    }
}
