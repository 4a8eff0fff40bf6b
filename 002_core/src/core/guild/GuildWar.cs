/*
 * Models a knockout guild war bracket on the client and builds it from a server reply.
 * GuildAllWars holds five GuildWarRound objects with 16, 8, 4, 2 and 1 GuildWarPosition slots.
 * Process clears them, decodes each guild's packed uint positions into a round and sequence, and
 * fills the matching slot. Filling a slot in one round also marks the two slots feeding it in the
 * previous round as fighted. Adjacent even/odd sequences are opponents, and the winner of such a
 * pair sits at sequence/2 in the next round.
 */
namespace core.guild
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class CGuildWarInfoMessage : core.message.Message
    {
        public uint dwWarID;
        public int currentStage;
        public WarInfo winner;
        public WarInfo[] rec1;
        public WarInfo[] rec2;

        public CGuildWarInfoMessage() : base(core.message.MessageType.GuildWarInfo)
        {
            // Both record arrays start with 15 null entries for the holder to fill.
            this.currentStage = 0x11;
            this.rec1 = new WarInfo[15];
            this.rec2 = new WarInfo[15];
        }
    }

    /// <summary>
    /// Shares the GuildWarInfo message type with CGuildWarInfoMessage.
    /// </summary>
    public class GuildAllWars : core.message.Message
    {
        public List<GuildWarRound> rounds = new List<GuildWarRound>();
        public GetGuildWarInfoRes serverInfo;

        public GuildAllWars() : base(core.message.MessageType.GuildWarInfo)
        {
            // Rounds 0 to 4 are created here, with 16, 8, 4, 2 and 1 positions.
            for (int i = 0; i < MaxRoundCount; i++)
            {
                this.rounds.Add(new GuildWarRound(i));
            }
        }

        public GuildWarPosition GetOppositePosition(GuildWarPosition position) => 
            this.GetOppositePosition(position.round, position.sequence);

        public GuildWarPosition GetOppositePosition(int round, int sequence)
        {
            if (round >= this.rounds.Count)
            {
                return null;
            }
            // Even sequences pair with the next slot and odd ones with the previous, so sequence 4
            // faces 5 and 5 faces 4.
            int num = !GuildWarPosition.IsRedFromSequence(sequence) ? (sequence - 1) : (sequence + 1);
            // Null means no opponent: the round does not exist, the paired index lies past the
            // round, or nobody holds that slot.
            if (num >= this.rounds[round].positions.Count)
            {
                return null;
            }
            GuildWarPosition position = this.rounds[round].positions[num];
            if (!position.IsValid)
            {
                return null;
            }
            return position;
        }

        public GuildWarPosition GetWinner(int round, int sequence)
        {
            if ((round + 1) >= this.rounds.Count)
            {
                return null;
            }
            // The pair at sequences 2k and 2k+1 feeds slot k of the next round, e.g. round 0
            // sequence 5 looks at round 1 index 2; null when no later round exists or the slot is
            // empty.
            int index = sequence / 2;
            if (index >= this.rounds[round + 1].positions.Count)
            {
                return null;
            }
            GuildWarPosition position = this.rounds[round + 1].positions[index];
            if (!position.IsValid)
            {
                return null;
            }
            return position;
        }

        public ulong GetTopChallengeGuildID(GuildWarPosition position)
        {
            if (position.member.m_oChallengeList.Count <= 0)
            {
                return 0;
            }
            // Picks the challenger offering the highest m_dwYuanBao and returns its m_qwGuildID;
            // orderby is stable, so on a tie the earlier entry in dictionary enumeration wins.
            // Zero means no challengers.
            return (from pair in position.member.m_oChallengeList orderby pair.Value.m_dwYuanBao descending select pair).ToArray<KeyValuePair<ulong, ChallengeInfo>>()[0].Value.m_qwGuildID;
        }

        public void Process(GetGuildWarInfoRes serverInfo)
        {
            int num;
            int num2;
            int num3;
            // Reset runs first so slots that are empty in this reply drop the members they held
            // from an earlier one.
            this.Reset();
            this.serverInfo = serverInfo;
            foreach (KeyValuePair<ulong, ClientGuildRecord> pair in serverInfo.m_oGuildList)
            {
                ClientGuildRecord member = pair.Value;
                for (num = 0; num < member.m_oPosition.Count; num++)
                {
                    // Each packed value is one slot this guild held, so a guild can fill a slot in
                    // several rounds.
                    num2 = GuildWarPosition.GetRoundIndex(member.m_oPosition[num]);
                    num3 = GuildWarPosition.GetSequenceIndex(member.m_oPosition[num]);
                    if (num2 < this.rounds.Count)
                    {
                        this.rounds[num2].SetPosition(num3, member, member.m_oPosition[num]);
                        // A slot filled in round r means the pair feeding it in round r-1 has
                        // already fought.
                        if (num2 >= 1)
                        {
                            this.rounds[num2 - 1].OnNextRoundSetPosition(num3);
                        }
                    }
                }
            }
        }

        public void Reset()
        {
            this.serverInfo = null;
            for (int i = 0; i < this.rounds.Count; i++)
            {
                this.rounds[i].Reset();
            }
        }

        public static int MaxRoundCount
        {
            get
            {
                int num = 0;
                // Counts halvings of 16 down to 1: 16, 8, 4, 2, 1 gives 5.
                for (int i = GuildWarRound.initRoundPositionCount; i > 0; i = i / 2)
                {
                    num++;
                }
                return num;
            }
        }

        /// <summary>
        /// Read from m_dwWeeks of the last processed reply, so Process must have run; Reset leaves
        /// serverInfo null.
        /// </summary>
        public int CurrentRoundIndex =>
            ((int) this.serverInfo.m_dwWeeks);

        public GuildWarRound CurrentRound
        {
            get
            {
                int currentRoundIndex = this.CurrentRoundIndex;
                // A negative index yields null rather than a round.
                if (currentRoundIndex < 0)
                {
                    return null;
                }
                return this.rounds[currentRoundIndex];
            }
        }

        public GuildWarRound this[int roundIndex] =>
            this.rounds[roundIndex];

        public int MaxValidRoundIndex
        {
            get
            {
                // Scans from the final round downward and returns the highest round whose slots
                // are all filled, or -1 when none is.
                for (int i = this.rounds.Count - 1; i >= 0; i--)
                {
                    if (this.rounds[i].IsValid)
                    {
                        return i;
                    }
                }
                return -1;
            }
        }
    }

    public class GuildWarPosition
    {
        public bool fighted;
        public bool isChallengeWinner;
        public bool isWin;
        public ClientGuildRecord member;
        public int round;
        public int sequence;

        public bool IsChallengedByGuild(ulong qwGuildID) => 
            this.member.m_oChallengeList.ContainsKey(qwGuildID);

        /// <summary>
        /// Bits 8-15 hold round plus one and bits 0-7 sequence plus one, so 0x0203 decodes to round
        /// 1, sequence 2; a zero byte decodes to -1.
        /// </summary>
        public static int GetRoundIndex(uint data) => 
            ((((int) data) & 0xff00) >> 8) - 1;

        public static int GetSequenceIndex(uint data) => 
            (((int) data) & 0xff) - 1;

        /// <summary>
        /// Zero in bits 16-23 means a win; any set bit in 24-31 sets isChallengeWinner.
        /// </summary>
        public static bool GetWin(uint data) => 
            ((data & 0xff0000) == 0);

        public static bool GetBeWarMemberByChallenge(uint data) => 
            ((data & 0xff000000) != 0);

        /// <summary>
        /// Even sequences are the red side of a pair.
        /// </summary>
        public static bool IsRedFromSequence(int sequence) => 
            ((sequence % 2) == 0);

        /// <summary>
        /// Clears only member and fighted; round, sequence, isWin and isChallengeWinner keep old
        /// values until Set overwrites them.
        /// </summary>
        public void Reset()
        {
            this.member = null;
            this.fighted = false;
        }

        public void Set(ClientGuildRecord member, uint data)
        {
            this.member = member;
            this.round = GetRoundIndex(data);
            this.sequence = GetSequenceIndex(data);
            this.isWin = GetWin(data);
            this.isChallengeWinner = GetBeWarMemberByChallenge(data);
        }

        public bool IsValid =>
            (this.member != null);

        public bool IsRed =>
            IsRedFromSequence(this.sequence);
    }

    public class GuildWarRound
    {
        /// <summary>
        /// Slot count of round 0; every later round halves it and MaxRoundCount derives from it, so
        /// changing it reshapes the whole bracket.
        /// </summary>
        public static int initRoundPositionCount = 0x10;
        public List<GuildWarPosition> positions = new List<GuildWarPosition>();
        public int roundIndex;

        public GuildWarRound(int roundIndex)
        {
            this.roundIndex = roundIndex;
            for (int i = GetRoundPositionCount(roundIndex); i > 0; i--)
            {
                this.positions.Add(new GuildWarPosition());
            }
        }

        public void OnNextRoundSetPosition(int sequenceInNextRound)
        {
            // Sequence s in the next round is fed by slots 2s and 2s+1 here, e.g. next-round
            // sequence 2 marks 4 and 5; nothing is marked unless both indexes fit this round.
            int index = sequenceInNextRound * 2;
            int num2 = index + 1;
            if ((index < this.positions.Count) && (num2 < this.positions.Count))
            {
                this.positions[index].fighted = true;
                this.positions[num2].fighted = true;
            }
        }

        public void Reset()
        {
            for (int i = 0; i < this.positions.Count; i++)
            {
                this.positions[i].Reset();
            }
        }

        public void SetPosition(int sequence, ClientGuildRecord member, uint data)
        {
            // Sequences past this round's size are dropped without notice.
            if (sequence < this.positions.Count)
            {
                this.positions[sequence].Set(member, data);
            }
        }

        public static int GetRoundPositionCount(int roundIndex)
        {
            // Halves 16 once per round, so round 3 has 2 slots and round 5 or later has 0.
            int num = initRoundPositionCount;
            for (int i = 0; i < roundIndex; i++)
            {
                num /= 2;
            }
            return num;
        }

        public GuildWarPosition this[int index] =>
            this.positions[index];

        public bool IsValid
        {
            get
            {
                // True only when every slot has a member; one empty slot makes the round invalid.
                for (int i = 0; i < this.positions.Count; i++)
                {
                    if (!this.positions[i].IsValid)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }

    /// <summary>
    /// Plain data holder with no behaviour of its own; CGuildWarInfoMessage stores these in winner,
    /// rec1 and rec2.
    /// </summary>
    public class WarInfo
    {
        public bool isBeingChallengedByMe;
        public bool isChallengeWinner;
        public bool isFail;
        public bool isFighted;
        public bool isGambledByMe;
        public bool isRed;
        public bool isWin;
        public ClientGuildRecord rec;
        public ClientGuildRecord recPeer;
    }
}
