/*
 * Plain definition record for one buff, fetched by ID from the core's BuffManager and wrapped by
 * BuffList for each unit it is applied to.
 */
using core;
using core.unit;
using GameCore;
using core.script.function;
using core.script.statement;
using System.Collections.Generic;

namespace core.buff
{
    /// <summary>
    /// Buff 定义
    /// </summary>
    public class Buff
    {
        public const ushort InvalidID = 0;
        public ushort ID { get; set; }
        /// <summary>
        /// BuffList indexes active buffs both by ID and by this Type, so two definitions that share
        /// a Type replace each other on one unit.
        /// </summary>
        public uint Type { get; set; }
        public IStatement Action { get; set; }
        public IFunction Duration { get; set; }             //持续时间
        public string Desc0 { get; set; }                   //Buff Desc0
        public int IconID { get; set; }                     //BuffIconID
        public int FxID { get; set; }	                    //特效used skill Fx ID

        public System.String BuffName { get; set; }		  //技能名
        public System.String Desc { get; set; }			  // 介绍
        public System.String ChainEffectDesc { get; set; }  // 关联效果描述
        public System.String LevelupDesc { get; set; }      // 升级效果描述

        public ESkillType SkillType { get; set; }               // 技能类型
        public List<uint> SpecialEffectIDs = new List<uint>();
    }

}
