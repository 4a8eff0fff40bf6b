/*
 * Gives readable names to the numeric ids of a set of client requests and notifications, so code
 * can use a name instead of a bare number. The numbers are explicit, ascending and far from
 * consecutive. No entry may be left to default numbering or renumbered by moving it, because each
 * value belongs to the class in its comment, not to its position.
 */
namespace core
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum EMiddleProtocol
    {
        /// <summary>
        /// An id used on the wire cannot be changed here alone, since the class named in the
        /// comment carries the same number.
        /// </summary>
        EPM_FINISH_SCENE = 134,                      // RpcC2GReq_FinishScene
        EPM_C2M_QUEUE_CANCEL = 275,                  // PtcC2MReq_QueueCancel
        EPM_C2M_SET_LEADER_MESSAGE = 439,            // PtcC2MReq_SetLeaderMessage
        EPM_C2M_GROUP_CHALLENGE_READY = 442,         // PtcC2MReq_GroupChallengeReady
        EPM_C2M_TAKE_KAIFENG_REWARD = 526,           // PtcC2MReq_TakeKaiFengReward
        EPM_ANSWER_GROUP_INVITE = 557,               // RpcC2MNtf_AnswerGroupInvite
        EPM_START_GROUP_INVITE = 558,                // RpcC2MReq_StartGroupInvite
        EPM_START_DEFEND_INVITE = 569,               // RpcC2MReq_StartDefendInvite
        EPM_CREATE_GROUP = 575,                      // RpcC2MReq_CreateGroup
        EPM_GET_GROUP_INFO = 576,                    // RpcC2MReq_GetGroupInfo
        EPM_GET_GROUP_LIST = 577,                    // RpcC2MReq_GetGroupList
        EPM_GET_INVITE_LIST = 578,                   // RpcC2MReq_GetInviteList
        EPM_GET_MY_GROUP = 579,                      // RpcC2MReq_GetMyGroup
        EPM_GROUP_CHALLENGE = 595,                   // RpcC2MReq_GroupChallenge
        EPM_GROUP_SETTING = 596,                     // RpcC2MReq_GroupSetting
        EPM_JOIN_GROUP = 597,                        // RpcC2MReq_JoinGroup
        EPM_SET_DEFEND_HERO = 598,                   // RpcC2MReq_SetDefendHero
        EPM_SINGLE_CHALLENGE = 599,                  // RpcC2MReq_SingleChallenge
        EPM_C2M_OPEN_DEFEND_BOSS_BOX = 604,          // PtcC2MReq_OpenDefendBossBox
        EPM_C2M_QUITCOLLECTION = 679,                // PtcC2MReq_QuitCollection
        EPM_GET_COLLECTION_LIST = 681,               // RpcC2MReq_GetCollectionList
        /// <summary>
        /// Enum names and class names do not always match, as here (KAIFENG_MATCH against
        /// DefendKaiFengMatch); search by number or by the class in the comment.
        /// </summary>
        EPM_KAIFENG_MATCH = 682,                     // RpcC2MReq_DefendKaiFengMatch
        EPM_INVITECOLLECTIONMEMBER = 684,            // RpcC2MReq_InviteCollectionMember
        EPM_ANSWERCOLLECTION = 686,                  // RpcC2MReq_AnswerCollection
        EPM_C2M_KICKCOLLECTION = 687,                // PtcC2MReq_KickCollection
        EPM_REQ_CREATECOLLECTION = 688,              // RpcC2MReq_CreateCollection
        EPM_REQ_JOINCOLLECTION = 689,                // RpcC2MReq_JoinCollection
        EPM_REQ_GET_COLLECTION_DETAIL = 691,         // RpcC2MReq_GetCollectionDetail
        EPM_GET_DEFEND_KAIFENG_SPECIAL_REWARD = 692, // RpcC2GReq_GetDefendKaiFengSpecialReward
        EPM_GET_DEFEND_KAIFENG_INFO = 693,           // RpcC2GReq_GetDefendKaiFengInfo
        EPM_GET_DEFEND_KAIFENG_FINAL_REWARD = 694,   // RpcC2GReq_GetDefendKaiFengFinalReward
        EPM_C2M_STOP_KAIFENG_MATCH = 722,            // PtcC2MReq_StopKaiFengMatch
        EPM_GET_MY_COLLECTION = 727,                 // PtcC2MReq_GetMyCollection
        /// <summary>
        /// The largest id, well past the others; the class name drops the trailing Info of the enum
        /// name.
        /// </summary>
        EPM_GET_DEFEND_KAIFENG_DAMAGE_INFO = 910,    // RpcC2GReq_GetDefendKaiFengDamage
    }
}
