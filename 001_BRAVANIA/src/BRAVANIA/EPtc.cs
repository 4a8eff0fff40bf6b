namespace BRAVANIA
{
    /// <summary>
    /// Protocols of the guild war (WarUI); each value is the id CProtocolCfgMgr registers for the
    /// class named beside it.
    /// </summary>
    public enum EPtc
    {
        eCtoG_ReviveUnit = 775,          // PtcG2CNtf_ReviveUnit
        eGtoC_AddGuildWarScore = 1029,   // PtcG2CNtf_AddGuildWarScore
    }
}
