namespace BRAVANIA
{
    /// <summary>
    /// Protocols of the guild war (WarUI); each value is the id of its protocol class.
    /// </summary>
    public enum EPtc
    {
        eGtoC_ReviveUnit = (int)PtcG2CNtf_ReviveUnit.PROTOCOL_TYPE,
        eGtoC_AddGuildWarScore = (int)PtcG2CNtf_AddGuildWarScore.PROTOCOL_TYPE,
    }
}
