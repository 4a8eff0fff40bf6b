using System.ComponentModel;
/// <summary>
/// 移动
/// </summary>
public enum EMoveState
{
    /// <summary>
    /// The values are implicit from zero; the trailing comments repeat the labels, and appending
    /// keeps them fixed.
    /// </summary>
    [Description("步行")]
    MOVE_STATE_WALK = 0,			//步行
    [Description("瞬移")]
    MOVE_STATE_CHARGE,				//瞬移
    [Description("站立")]
    MOVE_STATE_STAND,				//站立

    /// <summary>
    /// The hit states run from 3 to 7 in order; an insert here shifts every later state.
    /// </summary>
    [Description("击退")]
    MOVE_STATE_HITBACK,

    [Description("技能前移")]
    MOVE_STATE_HITRUSH,

    [Description("击飞")]
    MOVE_STATE_HITFLY,
    [Description("浮空")]
    MOVE_STATE_HITFLOAT,
    [Description("击倒")]
    MOVE_STATE_HITDOWN,
    [Description("旋转")]
    MOVE_STATE_ROTATE,
    [Description("技能冲锋")]
    MOVE_STATE_SKILLCHARGE,
    [Description("双击冲刺")]
    MOVE_STATE_DOUBLECLICK,
    [Description("小跳")]
    MOVE_STATE_SMALLJUMP,
    [Description("换成idle")]
    MOVE_STATE_IDLE,
    [Description("模拟摇杆")]
    MOVE_STATE_DIR,

    /// <summary>
    /// A state the client tests for that this core never sends; it comes after the last one, so
    /// every value above stays.
    /// </summary>
    EMoveState_HitTarget = 100,

    /// <summary>
    /// A player's cast, as the client reports it; MOVE_STATE_STAND would read as no operation to the
    /// auto-attack AI.
    /// </summary>
    CastSkill = 101,
}
