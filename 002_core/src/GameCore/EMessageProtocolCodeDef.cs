namespace GameCore
{
    /// <summary>
    /// Protocol and RPC ids; each value is the PROTOCOL_TYPE of the class named beside it.
    /// </summary>
    public enum EMessageProtocolCodeDef
    {
        MESSAGE_REQ_QUEUE_CANCEL = 275,          // PtcC2MReq_QueueCancel
        MESSAGE_QUEUE_ENTER_SCENE_CONFIRM = 280, // PtcC2MAck_QueueEnterSceneConfirm
        MESSAGE_GET_TIANTI_RANK = 614,           // PtcC2MReq_GetTianTiRank
        MESSAGE_REQ_STOP_KAIFENG_MATCH = 722,    // PtcC2MReq_StopKaiFengMatch
        MESSAGE_GET_PK3V3_RANK = 888,            // PtcC2MReq_GetPK3V3Rank
    }
}
