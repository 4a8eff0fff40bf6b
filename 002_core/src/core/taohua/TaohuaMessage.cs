/*
 * Message classes for the TaoHua feature. Each class passes its own MessageType to the base
 * Message and exposes its constructor arguments as properties that can only be set inside the
 * class. EnterTaoHuaMessage carries the TaoHuaData together with whether entry is allowed. The two
 * box-check messages pair a success flag with a BattleDropInfo. The refresh and open-high messages
 * carry only a flag.
 */
using core.message;
namespace core.taohua 
{
    public class EnterTaoHuaMessage : Message
    {
        public TaoHuaData taoHuaData { get; private set; }
        public bool canEnter { get; private set; }
        public EnterTaoHuaMessage(TaoHuaData da,bool suc) : base(MessageType.EnterTaoHua)
        {
            this.taoHuaData = da;
            this.canEnter = suc;
        }
    }
    public class RefreshTaoHuaMessage : Message
    {
        public bool success { get; private set; }
        public RefreshTaoHuaMessage(bool suc) : base(MessageType.RefreshTaoHua)
        {
            this.success = suc;
        }
    }
    /// <summary>
    /// Same shape as CheckBigBaoBoxMessage. Only the MessageType passed to the base differs, and
    /// receivers tell the two apart by it.
    /// </summary>
    public class CheckBaoBoxMessage : Message
    {
        public bool success { get; private set; }
        public BattleDropInfo battleDropInfo { get; private set; }
        public CheckBaoBoxMessage(bool suc,BattleDropInfo info) : base(MessageType.CheckBaoBox)
        {
            this.success = suc;
            this.battleDropInfo = info;
        }
    }
    public class CheckBigBaoBoxMessage : Message
    {
        public bool success { get; private set; }
        public BattleDropInfo battleDropInfo { get; private set; }
        public CheckBigBaoBoxMessage(bool suc, BattleDropInfo info) : base(MessageType.CheckBigBaoBox)
        {
            this.success = suc;
            this.battleDropInfo = info;
        }
    }
    public class AfterOpenHighMessage : Message
    {
        public bool isOpenHigh { get; private set; }
        /// <summary>
        /// The constructor's flag becomes isOpenHigh.
        /// </summary>
        public AfterOpenHighMessage(bool suc) : base(MessageType.AfterOpenHigh)
        {
            this.isOpenHigh = suc;
        }
    }
}
