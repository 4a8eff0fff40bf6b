namespace BRAVANIA
{
    /// <summary>
    /// Protocols of the guild red packets (RedPacket); each value is the id CProtocolCfgMgr
    /// registers for the class named beside it.
    /// </summary>
    public enum PROTOCOLTYPE
    {
        M2CNtf_ChargeSuccess = 551,     // PtcM2CNtf_ChargeSuccess
        M2CNtf_NewRedPacket = 859,      // PtcM2CNtf_NewRedPacket
        M2CNtf_RedPacketChange = 862,   // PtcM2CNtf_RedPacketChange
        M2CNtf_GrabRedPacket = 907,     // PtcM2CNtf_GrabRedPacket
    }
}
