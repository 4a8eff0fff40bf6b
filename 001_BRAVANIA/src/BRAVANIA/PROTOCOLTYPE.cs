namespace BRAVANIA
{
    /// <summary>
    /// Protocols of the guild red packets (RedPacket); each value is the id of its protocol class.
    /// </summary>
    public enum PROTOCOLTYPE
    {
        M2CNtf_ChargeSuccess = (int)PtcM2CNtf_ChargeSuccess.PROTOCOL_TYPE,
        M2CNtf_NewRedPacket = (int)PtcM2CNtf_NewRedPacket.PROTOCOL_TYPE,
        M2CNtf_RedPacketChange = (int)PtcM2CNtf_RedPacketChange.PROTOCOL_TYPE,
        M2CNtf_GrabRedPacket = (int)PtcM2CNtf_GrabRedPacket.PROTOCOL_TYPE,
    }
}
