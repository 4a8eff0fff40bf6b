/*
 * Defines message types that carry results to listeners, each passing its own MessageType to the
 * base so receivers can tell them apart. The hero change and stamina purchase messages keep their
 * data in their own fields. The lottery message hands its return code to CliRetCodeMessage and
 * adds the drop info and lottery type. Values are set in constructors and exposed read-only,
 * except the hero chain config.
 */
using core.message;
using OBBENOR;
using GameCore;

namespace GameCore
{
    //角色进化消息
    public class HeroChangeMessage : Message
    {
        uint m_dwOldHeroID;
        uint m_dwNewHeroID;
        bool m_bIsPlayer;
        HeroChainConf m_oHeroChainConf;

        public HeroChangeMessage(uint dwOldHeroID, uint dwNewHeroID, bool bIsPlayer)
            : base(MessageType.HeroChange)
        {
            m_dwNewHeroID = dwNewHeroID;
            m_dwOldHeroID = dwOldHeroID;
            m_bIsPlayer = bIsPlayer;
            // The chain config starts null and is filled only through the ChainConf setter, so
            // readers must allow for null.
            m_oHeroChainConf = null;
        }
        public uint NewHeroID
        {
            get { return m_dwNewHeroID; }
        }
        public uint OldHeroID
        {
            get { return m_dwOldHeroID; }
        }
        public bool IsPlayer
        {
            get { return m_bIsPlayer; }
        }
        public HeroChainConf ChainConf
        {
            get { return m_oHeroChainConf; }
            set { m_oHeroChainConf = value; }
        }
    }

    //购买体力的返回
    public class BuyTiLiResultMessage : Message
    {
        ECliRetCode m_eErrCode;

        public BuyTiLiResultMessage(ECliRetCode eErrCode)
            : base(MessageType.BuyTiLiResult)
        {
            m_eErrCode = eErrCode;
        }
        public ECliRetCode ErrCode
        {
            get { return m_eErrCode; }
        }
    }

    //给服务器发抽奖请求的返回
    public class LotteryMessage : CliRetCodeMessage
    {
        ELotteryType m_eLotteryType;
        BattleDropInfo m_oLotteryDropInfo;

        public LotteryMessage(BattleDropInfo oLotteryDropInfo, ELotteryType eLotteryType, ECliRetCode eErrCode)
            : base(MessageType.Lottery, eErrCode)
        {
            m_oLotteryDropInfo = oLotteryDropInfo;
            m_eLotteryType = eLotteryType;
        }
        public BattleDropInfo LotteryDropInfo
        {
            get { return m_oLotteryDropInfo; }
        }
        public ELotteryType LotteryType
        {
            get { return m_eLotteryType; }
        }
    }

    //向排行榜发获取请求返回
    public class GetRankInfoMessage : Message
    {
        public GetRankInfoMessage(RankInfo oRankInfo) :
            base(MessageType.GetRankInfo)
        {
            m_oRankInfo = oRankInfo;
        }
        /// <summary>
        /// This field is declared below the constructor; C# field order does not affect the
        /// assignment there.
        /// </summary>
        RankInfo m_oRankInfo;
        public RankInfo RankInfo
        {
            get { return m_oRankInfo; }
        }
    }
}
