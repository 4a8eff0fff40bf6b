/*
 * Client-side handlers for game-server acknowledgements of hero development actions. Each class
 * passes its fixed PROTOCOL_TYPE to the OBBENOR.CProtocol base and has its fields filled by
 * UnMarshal in a set order. Process then casts the network callback to CCore and applies the
 * result to the account's hero data, usually followed by a notice refresh. Most handlers stop
 * early when the error code is not ECRC_SUCCESS or when the hero id is not in the account. Clone
 * copies exactly what Marshal writes, because it serializes into a fresh COctetsStream and reads
 * that back into a new instance from CreateData.
 */
using System;
using System.Collections.Generic;

namespace GameCore
{
    /// <summary>
    /// 玉魄附灵
    /// </summary>
    public class PtcG2CAck_EnchantSublimate : OBBENOR.CProtocol
    {
        /// <summary>
        /// The constructor passes this id to the base class, so it must differ from every other
        /// protocol's id for incoming data to reach this class.
        /// </summary>
        public const uint PROTOCOL_TYPE = 752;//协议唯一id 

        /// <summary>
        /// Only ECRC_SUCCESS causes the new level to be applied; any other value still triggers the
        /// notice refresh in Process.
        /// </summary>
        public ECliRetCode m_eResult;
        public uint m_dwRoleID;
        /// <summary>
        /// This is the level the server reports after the operation, and it is passed on as is
        /// rather than derived from a local value.
        /// </summary>
        public UInt16 m_wNewSublimateLevel;

        /// <summary>
        /// On success this forwards the role id and the server's new level to
        /// HeroDevelop.OnSublimateSuccess. The enchant notice is then refreshed whatever the result
        /// was.
        /// </summary>
        public override void Process( OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID )
        {
            CCore oCore = ( CCore )pNetworkCallBack;
            if( m_eResult == ECliRetCode.ECRC_SUCCESS )
            {
                oCore.Account.HeroDevelop.OnSublimateSuccess( m_dwRoleID, m_wNewSublimateLevel );
            }

            // This reaches the notice processor through CSingletonCore rather than through the
            // oCore cast above. It sits outside the success check, so failed acks refresh the
            // notice as well.
            CSingletonCore.Instance().Core.NoticeProcessor.UpdateEnchantNotice( m_dwRoleID );

            return;
        }

        /// <summary>
        /// These defaults are the same ones Clear restores.
        /// </summary>
        public PtcG2CAck_EnchantSublimate()
            : base( PROTOCOL_TYPE )
        {
            m_eResult = ECliRetCode.ECRC_SUCCESS;
            m_dwRoleID = 0;
            m_wNewSublimateLevel = 0;
        }

        public override string GetName()
        { return "PtcG2CAck_EnchantSublimate"; }

        public override UInt16 GetProfileLevel()
        {
            return 0;
        }

        /// <summary>
        /// This restores the constructor's defaults field by field, so after Clear these fields
        /// read the same as on a new instance.
        /// </summary>
        public override void Clear()
        {
            m_eResult = ECliRetCode.ECRC_SUCCESS;
            m_dwRoleID = 0;
            m_wNewSublimateLevel = 0;
        }


        /// <summary>
        /// This returns true, as most classes here do. What the flag means is decided by the base
        /// protocol machinery.
        /// </summary>
        public override bool IsCanCache() { return true; }//可以缓冲吗？

        public override OBBENOR.CData CreateData()
        { return new PtcG2CAck_EnchantSublimate(); }


        /// <summary>
        /// A fresh stream receives this object's marshalled bytes, which are then unmarshalled into
        /// a new instance. The copy therefore holds only the three fields that Marshal writes.
        /// </summary>
        public override OBBENOR.CData Clone()
        {
            COctetsStream oOs = new COctetsStream();
            OBBENOR.CData pClone = CreateData();

            oOs.Marshal( this );
            oOs.UnMarshal( pClone );

            return pClone;
        }

        /// <summary>
        /// The write order is result, role id, then level. UnMarshal must read in exactly this
        /// order, or each field picks up another field's bytes.
        /// </summary>
        public override OBBENOR.IOctetsStream Marshal( OBBENOR.IOctetsStream os )
        {
            COctetsStream oRealOs = ( COctetsStream )os;

            oRealOs.Marshal( m_eResult );
            oRealOs.Marshal( m_dwRoleID );
            oRealOs.Marshal( m_wNewSublimateLevel );

            return os;
        }

        public override OBBENOR.IOctetsStream UnMarshal( OBBENOR.IOctetsStream os )
        {
            COctetsStream oRealOs = ( COctetsStream )os;

            oRealOs.UnMarshal( ref m_eResult );
            oRealOs.UnMarshal( ref m_dwRoleID );
            oRealOs.UnMarshal( ref m_wNewSublimateLevel );

            return os;
        }

        /// <summary>
        /// This produces a one-line text form. The result is printed through the enum's ToString,
        /// so it shows a name such as ECRC_SUCCESS rather than a number.
        /// </summary>
        public override OBBENOR.IStringBuilder MarshalString( OBBENOR.IStringBuilder sb )
        {
            CStringBuilder oRealSb = ( CStringBuilder )sb;

            oRealSb.Marshal( "PtcG2CAck_EnchantSublimate{" );
            oRealSb.Marshal( "m_eResult = " );
            oRealSb.Marshal( m_eResult.ToString() );
            oRealSb.Marshal( ", m_dwRoleID = " );
            oRealSb.Marshal( m_dwRoleID );
            oRealSb.Marshal( ", m_wNewSublimateLevel = " );
            oRealSb.Marshal( m_wNewSublimateLevel );
            oRealSb.Marshal( "}" );

            return sb;
        }
    }

    /// <summary>
    /// 绝世神兵
    /// </summary>
    public class PtcG2CAck_ExclusiveEquipChange : OBBENOR.CProtocol
    {
        /// <summary>
        /// The constructor passes this id to the base class, which identifies the message.
        /// </summary>
        public const uint PROTOCOL_TYPE = 847;//协议唯一id

        public uint m_dwHeroID;
        public ECliRetCode m_eErrCode;
        /// <summary>
        /// This holds a value for each EAttribute. As a SortedDictionary, it is enumerated in key
        /// order whenever it is marshalled.
        /// </summary>
        public SortedDictionary<EAttribute, int> m_oExclusiveEquipAttr;
        /// <summary>
        /// This is a second attribute map, sent right after the first one and handled the same way.
        /// </summary>
        public SortedDictionary<EAttribute, int> m_oExclusiveEquipAttrChange;

        /// <summary>
        /// On success with a known hero, the hero takes both maps and the suit notice is refreshed.
        /// On an error code or an unknown hero id, nothing changes.
        /// </summary>
        public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore oCore = (CCore)pNetworkCallBack;
            if (m_eErrCode != ECliRetCode.ECRC_SUCCESS)
            {
                return;
            }

            HeroInfo oHero = oCore.Account.GetSingleHero(m_dwHeroID);
            if (oHero == null)
            {
                return;
            }

            // Plain assignment means the hero holds the same dictionary instances as this packet,
            // not copies of them.
            oHero.m_oExclusiveEquipAttr = m_oExclusiveEquipAttr;
            oHero.m_oExclusiveEquipAttrChange = m_oExclusiveEquipAttrChange;

            oCore.NoticeProcessor.UpdateSuitNotice(m_dwHeroID);
            return;
        }

        public PtcG2CAck_ExclusiveEquipChange()
            : base(PROTOCOL_TYPE)
        {
            this.m_dwHeroID = 0;
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
            // Both maps are created here because UnMarshal fills them in place without ref, so
            // they must already exist before any read.
            this.m_oExclusiveEquipAttr = new SortedDictionary<EAttribute, int>();
            this.m_oExclusiveEquipAttrChange = new SortedDictionary<EAttribute, int>();
        }

        public override string GetName()
        { return "PtcG2CAck_ExclusiveEquipChange"; }

        public override UInt16 GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            this.m_dwHeroID = 0;
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
            // The maps are emptied in place, keeping the same instances that UnMarshal fills.
            this.m_oExclusiveEquipAttr.Clear();
            this.m_oExclusiveEquipAttrChange.Clear();
        }

        /// <summary>
        /// This class does not override IsCanCache, so it keeps whatever the base class returns.
        /// </summary>
        public override OBBENOR.CData CreateData()
        { return new PtcG2CAck_ExclusiveEquipChange(); }

        public override OBBENOR.CData Clone()
        {
            COctetsStream oOs = new COctetsStream();
            OBBENOR.CData pClone = CreateData();

            oOs.Marshal(this);
            oOs.UnMarshal(pClone);

            return pClone;
        }

        /// <summary>
        /// The write order is hero id, error code, then the two maps. This is not the same field
        /// order as the sublimate ack, so each class's UnMarshal must mirror its own Marshal.
        /// </summary>
        public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.Marshal(this.m_dwHeroID);
            oRealOs.Marshal(this.m_eErrCode);
            oRealOs.Marshal(this.m_oExclusiveEquipAttr);
            oRealOs.Marshal(this.m_oExclusiveEquipAttrChange);
            return os;
        }

        public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.UnMarshal(ref this.m_dwHeroID);
            oRealOs.UnMarshal(ref this.m_eErrCode);
            // The maps are read into the instances that already exist, which is why no ref is
            // needed here, unlike the scalar fields above.
            oRealOs.UnMarshal(this.m_oExclusiveEquipAttr);
            oRealOs.UnMarshal(this.m_oExclusiveEquipAttrChange);
            return os;
        }

        public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
        {
            CStringBuilder oRealSb = (CStringBuilder)sb;

            oRealSb.Marshal("PtcG2CAck_ExclusiveEquipChange{");
            oRealSb.Marshal("m_dwHeroID = ");
            oRealSb.Marshal(this.m_dwHeroID);
            oRealSb.Marshal(", m_eErrCode = ");
            oRealSb.Marshal(this.m_eErrCode.ToString());
            oRealSb.Marshal(", m_oExclusiveEquipAttr = ");
            oRealSb.Marshal(this.m_oExclusiveEquipAttr);
            oRealSb.Marshal(", m_oExclusiveEquipAttrChange = ");
            oRealSb.Marshal(this.m_oExclusiveEquipAttrChange);
            oRealSb.Marshal("}");
            return sb;
        }
    }

    /// <summary>
    /// 绝世神兵升级
    /// </summary>
    public class PtcG2CAck_ExclusiveEquipLevelup : OBBENOR.CProtocol
    {
        /// <summary>
        /// The constructor passes this id to the base class, which identifies the message.
        /// </summary>
        public const uint PROTOCOL_TYPE = 867;//协议唯一id

        public uint m_dwHeroID;
        public ECliRetCode m_eErrCode;

        /// <summary>
        /// The packet carries no level, so on success the local level is raised by exactly one. An
        /// ack that is missed or handled twice leaves the client's level off by one from the
        /// server's.
        /// </summary>
        public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore oCore = (CCore)pNetworkCallBack;
            if (m_eErrCode != ECliRetCode.ECRC_SUCCESS)
            {
                return;
            }

            HeroInfo oHero = oCore.Account.GetSingleHero(m_dwHeroID);
            if (oHero == null)
            {
                return;
            }

            // For example, a hero at level 3 is shown at level 4 after one successful ack.
            ++oHero.m_wExclusiveEquipLevel;

            // The notice is refreshed only on the success path, after the level has changed.
            oCore.NoticeProcessor.UpdateExclusiveEquipNotice(m_dwHeroID);
            return;
        }

        public PtcG2CAck_ExclusiveEquipLevelup()
            : base(PROTOCOL_TYPE)
        {
            this.m_dwHeroID = 0;
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        }

        public override string GetName()
        { return "PtcG2CAck_ExclusiveEquipLevelup"; }

        public override UInt16 GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            this.m_dwHeroID = 0;
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        }

        /// <summary>
        /// This returns true, matching the other level-up acks.
        /// </summary>
        public override bool IsCanCache() { return true; }//可以缓冲吗？

        public override OBBENOR.CData CreateData()
        { return new PtcG2CAck_ExclusiveEquipLevelup(); }

        public override OBBENOR.CData Clone()
        {
            COctetsStream oOs = new COctetsStream();
            OBBENOR.CData pClone = CreateData();

            oOs.Marshal(this);
            oOs.UnMarshal(pClone);

            return pClone;
        }

        /// <summary>
        /// The hero id is written before the error code, and UnMarshal reads them in the same
        /// order.
        /// </summary>
        public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.Marshal(this.m_dwHeroID);
            oRealOs.Marshal(this.m_eErrCode);

            return os;
        }

        public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.UnMarshal(ref this.m_dwHeroID);
            oRealOs.UnMarshal(ref this.m_eErrCode);

            return os;
        }

        public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
        {
            CStringBuilder oRealSb = (CStringBuilder)sb;

            oRealSb.Marshal("PtcG2CAck_ExclusiveEquipLevelup{");
            oRealSb.Marshal("m_dwHeroID = ");
            oRealSb.Marshal(this.m_dwHeroID);
            oRealSb.Marshal(", m_eErrCode = ");
            oRealSb.Marshal(this.m_eErrCode.ToString());
            oRealSb.Marshal("}");

            return sb;
        }
    }

    /// <summary>
    /// 绝世神兵进化
    /// </summary>
    public class PtcG2CAck_ExclusiveEquipUpgrade : OBBENOR.CProtocol
    {
        /// <summary>
        /// The constructor passes this id to the base class, which identifies the message.
        /// </summary>
        public const uint PROTOCOL_TYPE = 854;//协议唯一id

        public uint m_dwHeroID;
        public ECliRetCode m_eErrCode;
        /// <summary>
        /// This is the only attribute map in this ack. There is no full attribute map here.
        /// </summary>
        public SortedDictionary<EAttribute, int> m_oExclusiveEquipAttrChange;

        /// <summary>
        /// On success with a known hero, this replaces only the hero's change map. The full
        /// attribute map and the level are left as they were, and no notice is refreshed.
        /// </summary>
        public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore oCore = (CCore)pNetworkCallBack;
            if (m_eErrCode != ECliRetCode.ECRC_SUCCESS)
            {
                return;
            }

            HeroInfo oHero = oCore.Account.GetSingleHero(m_dwHeroID);
            if (oHero == null)
            {
                return;
            }
            // The hero takes this packet's dictionary instance directly rather than a copy.
            oHero.m_oExclusiveEquipAttrChange = m_oExclusiveEquipAttrChange;
            return;
        }

        public PtcG2CAck_ExclusiveEquipUpgrade()
            : base(PROTOCOL_TYPE)
        {
            this.m_dwHeroID = 0;
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
            // The map is allocated here so that UnMarshal can fill it without ref.
            this.m_oExclusiveEquipAttrChange = new SortedDictionary<EAttribute, int>();
        }

        public override string GetName()
        { return "PtcG2CAck_ExclusiveEquipUpgrade"; }

        public override UInt16 GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            this.m_dwHeroID = 0;
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
            this.m_oExclusiveEquipAttrChange.Clear();
        }

        /// <summary>
        /// Like the equip-change ack, this class keeps the base IsCanCache.
        /// </summary>
        public override OBBENOR.CData CreateData()
        { return new PtcG2CAck_ExclusiveEquipUpgrade(); }

        public override OBBENOR.CData Clone()
        {
            COctetsStream oOs = new COctetsStream();
            OBBENOR.CData pClone = CreateData();

            oOs.Marshal(this);
            oOs.UnMarshal(pClone);

            return pClone;
        }

        /// <summary>
        /// The order is hero id, error code, then the change map, mirrored by UnMarshal.
        /// </summary>
        public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.Marshal(this.m_dwHeroID);
            oRealOs.Marshal(this.m_eErrCode);
            oRealOs.Marshal(this.m_oExclusiveEquipAttrChange);
            return os;
        }

        public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.UnMarshal(ref this.m_dwHeroID);
            oRealOs.UnMarshal(ref this.m_eErrCode);
            oRealOs.UnMarshal(this.m_oExclusiveEquipAttrChange);
            return os;
        }

        public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
        {
            CStringBuilder oRealSb = (CStringBuilder)sb;

            oRealSb.Marshal("PtcG2CAck_ExclusiveEquipUpgrade{");
            oRealSb.Marshal("m_dwHeroID = ");
            oRealSb.Marshal(this.m_dwHeroID);
            oRealSb.Marshal(", m_eErrCode = ");
            oRealSb.Marshal(this.m_eErrCode.ToString());
            oRealSb.Marshal(", m_oExclusiveEquipAttrChange = ");
            oRealSb.Marshal(this.m_oExclusiveEquipAttrChange);
            oRealSb.Marshal("}");

            return sb;
        }
    }

    /// <summary>
    /// 绝学突破
    /// </summary>
    public class PtcG2CAck_ExclusiveKungfuLevelup : OBBENOR.CProtocol
    {
        /// <summary>
        /// The constructor passes this id to the base class, which identifies the message.
        /// </summary>
        public const uint PROTOCOL_TYPE = 856;//协议唯一id

        public uint m_dwHeroID;
        public ECliRetCode m_eErrCode;

        /// <summary>
        /// On success with a known hero, the local level rises by one and two notices are
        /// refreshed. Any error code or unknown hero id leaves everything unchanged.
        /// </summary>
        public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore oCore = (CCore)pNetworkCallBack;
            if (m_eErrCode != ECliRetCode.ECRC_SUCCESS)
            {
                return;
            }

            HeroInfo oHero = oCore.Account.GetSingleHero(m_dwHeroID);
            if (oHero == null)
            {
                return;
            }

            // The server sends no level, so a level of 5 becomes 6 per successful ack, counted
            // locally.
            ++oHero.m_wExclusiveKungfuLevel;
            // The kungfu notice is refreshed first, then the suit notice, both after the level
            // change so that each sees the new value.
            oCore.NoticeProcessor.UpdateExclusiveKungfuNotice(m_dwHeroID);
            oCore.NoticeProcessor.UpdateSuitNotice(m_dwHeroID);
            return;
        }

        public PtcG2CAck_ExclusiveKungfuLevelup()
            : base(PROTOCOL_TYPE)
        {
            this.m_dwHeroID = 0;
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        }

        public override string GetName()
        { return "PtcG2CAck_ExclusiveKungfuLevelup"; }

        public override UInt16 GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            this.m_dwHeroID = 0;
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        }

        public override bool IsCanCache() { return true; }//可以缓冲吗？

        public override OBBENOR.CData CreateData()
        { return new PtcG2CAck_ExclusiveKungfuLevelup(); }

        public override OBBENOR.CData Clone()
        {
            COctetsStream oOs = new COctetsStream();
            OBBENOR.CData pClone = CreateData();

            oOs.Marshal(this);
            oOs.UnMarshal(pClone);

            return pClone;
        }

        public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            // The hero id is written before the error code, and UnMarshal reads them in the same
            // order.
            oRealOs.Marshal(this.m_dwHeroID);
            oRealOs.Marshal(this.m_eErrCode);

            return os;
        }

        public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.UnMarshal(ref this.m_dwHeroID);
            oRealOs.UnMarshal(ref this.m_eErrCode);

            return os;
        }

        public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
        {
            CStringBuilder oRealSb = (CStringBuilder)sb;

            oRealSb.Marshal("PtcG2CAck_ExclusiveKungfuLevelup{");
            oRealSb.Marshal("m_dwHeroID = ");
            oRealSb.Marshal(this.m_dwHeroID);
            oRealSb.Marshal(", m_eErrCode = ");
            oRealSb.Marshal(this.m_eErrCode.ToString());
            oRealSb.Marshal("}");

            return sb;
        }
    }

    /// <summary>
    /// 觉醒
    /// </summary>
    public class PtcG2CAck_HeroAwake : OBBENOR.CProtocol
    {
        /// <summary>
        /// The constructor passes this id to the base class, which identifies the message.
        /// </summary>
        public const uint PROTOCOL_TYPE = 857;//协议唯一id

        public uint m_dwHeroID;
        public ECliRetCode m_eErrCode;

        public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore oCore = (CCore)pNetworkCallBack;
            return;
        }

        public PtcG2CAck_HeroAwake()
            : base(PROTOCOL_TYPE)
        {
            this.m_dwHeroID = 0;
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        }

        public override string GetName()
        { return "PtcG2CAck_HeroAwake"; }

        public override UInt16 GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            this.m_dwHeroID = 0;
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        }

        public override bool IsCanCache() { return true; }//可以缓冲吗？

        public override OBBENOR.CData CreateData()
        { return new PtcG2CAck_HeroAwake(); }

        public override OBBENOR.CData Clone()
        {
            COctetsStream oOs = new COctetsStream();
            OBBENOR.CData pClone = CreateData();

            oOs.Marshal(this);
            oOs.UnMarshal(pClone);

            return pClone;
        }

        public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            // The hero id is written before the error code, and UnMarshal reads them in the same
            // order.
            oRealOs.Marshal(this.m_dwHeroID);
            oRealOs.Marshal(this.m_eErrCode);

            return os;
        }

        public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.UnMarshal(ref this.m_dwHeroID);
            oRealOs.UnMarshal(ref this.m_eErrCode);

            return os;
        }

        public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
        {
            CStringBuilder oRealSb = (CStringBuilder)sb;

            oRealSb.Marshal("PtcG2CAck_HeroAwake{");
            oRealSb.Marshal("m_dwHeroID = ");
            oRealSb.Marshal(this.m_dwHeroID);
            oRealSb.Marshal(", m_eErrCode = ");
            oRealSb.Marshal(this.m_eErrCode.ToString());
            oRealSb.Marshal("}");

            return sb;
        }
    }

    /// <summary>
    /// 英雄招募协议（Ack）
    /// </summary>
    public class PtcG2CAck_HeroCalling : OBBENOR.CProtocol
    {
        /// <summary>
        /// The constructor passes this id to the base class, which identifies the message.
        /// </summary>
        public const uint PROTOCOL_TYPE = 164;//协议唯一id

        /// <summary>
        /// 错误码
        /// </summary>
        public ECliRetCode m_eErrCode;
        /// <summary>
        /// 角色ID
        /// </summary>
        public uint m_dwRoleID;

        /// <summary>
        /// This wraps the error code and role id in a HeroCallingMessage and posts it to the
        /// dispatcher without checking the code. The receiver of that message handles both success
        /// and failure.
        /// </summary>
        public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore oCore = (CCore)pNetworkCallBack;
            HeroCallingMessage msg = new HeroCallingMessage(m_eErrCode, m_dwRoleID);
            oCore.MessageDispatcher.PostMessage(msg);

            return;
        }

        public PtcG2CAck_HeroCalling()
            : base(PROTOCOL_TYPE)
        {
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
            this.m_dwRoleID = 0;
        }

        public override string GetName()
        { return "PtcG2CAck_HeroCalling"; }

        public override UInt16 GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
            this.m_dwRoleID = 0;
        }


        public override bool IsCanCache() { return true; }//可以缓冲吗？

        public override OBBENOR.CData CreateData()
        { return new PtcG2CAck_HeroCalling(); }


        public override OBBENOR.CData Clone()
        {
            COctetsStream oOs = new COctetsStream();
            OBBENOR.CData pClone = CreateData();

            oOs.Marshal(this);
            oOs.UnMarshal(pClone);

            return pClone;
        }

        public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            // The error code is written before the role id, the reverse of the hero-id-first acks.
            // UnMarshal mirrors this order.
            oRealOs.Marshal(this.m_eErrCode);
            oRealOs.Marshal(this.m_dwRoleID);

            return os;
        }

        public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.UnMarshal(ref this.m_eErrCode);
            oRealOs.UnMarshal(ref this.m_dwRoleID);

            return os;
        }

        /// <summary>
        /// The error code appears by enum name through ToString, followed by the role id.
        /// </summary>
        public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
        {
            CStringBuilder oRealSb = (CStringBuilder)sb;

            oRealSb.Marshal("PtcG2CAck_HeroCalling{");
            oRealSb.Marshal("m_eErrCode = ");
            oRealSb.Marshal(this.m_eErrCode.ToString());
            oRealSb.Marshal(", m_dwRoleID = ");
            oRealSb.Marshal(m_dwRoleID);
            oRealSb.Marshal("}");

            return sb;
        }
    }

    /// <summary>
    /// GS 返回 英雄分解结果
    /// </summary>
    public class PtcG2CAck_HeroDecompose : OBBENOR.CProtocol
    {
        /// <summary>
        /// UInt32 is the same type as uint, so this id works like the uint ids of the other
        /// classes.
        /// </summary>
        public const UInt32 PROTOCOL_TYPE = 773;//协议唯一id 

        /// <summary>
        /// 错误码
        /// </summary>
        public ECliRetCode m_eErrCode;

        public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, UInt32 dwTcpLinkID)
        {
            CCore pCore = (CCore)pNetworkCallBack;
            return;
        }

        public PtcG2CAck_HeroDecompose()
            : base(PROTOCOL_TYPE)
        {
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        }

        public override string GetName()
        { return "PtcG2CAck_HeroDecompose"; }

        public override UInt16 GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        }


        public override bool IsCanCache() { return true; }//可以缓冲吗？

        public override OBBENOR.CData CreateData()
        { return new PtcG2CAck_HeroDecompose(); }

        public override OBBENOR.CData Clone()
        {
            COctetsStream oOs = new COctetsStream();
            OBBENOR.CData pClone = CreateData();

            oOs.Marshal(this);
            oOs.UnMarshal(pClone);

            return pClone;
        }

        /// <summary>
        /// Only the error code goes on the wire, so Clone copies just that field.
        /// </summary>
        public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.Marshal(this.m_eErrCode);

            return os;
        }

        public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.UnMarshal(ref this.m_eErrCode);

            return os;
        }

        public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
        {
            CStringBuilder oRealSb = (CStringBuilder)sb;

            oRealSb.Marshal("PtcG2CAck_HeroDecompose{");
            oRealSb.Marshal("m_eErrCode = ");
            oRealSb.Marshal(this.m_eErrCode.ToString());
            oRealSb.Marshal("}");

            return sb;
        }
    }

    /// <summary>
    /// 英雄传承协议(Ack)
    /// </summary>
    public class PtcG2CAck_HeroInherit : OBBENOR.CProtocol
    {
        /// <summary>
        /// The constructor passes this id to the base class, which identifies the message.
        /// </summary>
        public const uint PROTOCOL_TYPE = 525;//协议唯一id

        /// <summary>
        /// 错误码
        /// </summary>
        public ECliRetCode m_eErrCode;

        public override void Process(OBBENOR.INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore oCore = (CCore)pNetworkCallBack;

            return;
        }

        public PtcG2CAck_HeroInherit()
            : base(PROTOCOL_TYPE)
        {
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        }

        public override string GetName()
        { return "PtcG2CAck_HeroInherit"; }

        public override UInt16 GetProfileLevel()
        {
            return 0;
        }

        public override void Clear()
        {
            this.m_eErrCode = ECliRetCode.ECRC_SUCCESS;
        }


        public override bool IsCanCache() { return true; }//可以缓冲吗？

        public override OBBENOR.CData CreateData()
        { return new PtcG2CAck_HeroInherit(); }


        public override OBBENOR.CData Clone()
        {
            COctetsStream oOs = new COctetsStream();
            OBBENOR.CData pClone = CreateData();

            oOs.Marshal(this);
            oOs.UnMarshal(pClone);

            return pClone;
        }

        /// <summary>
        /// The error code is the only serialized field, so Marshal and UnMarshal each handle one
        /// value.
        /// </summary>
        public override OBBENOR.IOctetsStream Marshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.Marshal(this.m_eErrCode);

            return os;
        }

        public override OBBENOR.IOctetsStream UnMarshal(OBBENOR.IOctetsStream os)
        {
            COctetsStream oRealOs = (COctetsStream)os;

            oRealOs.UnMarshal(ref this.m_eErrCode);

            return os;
        }

        public override OBBENOR.IStringBuilder MarshalString(OBBENOR.IStringBuilder sb)
        {
            CStringBuilder oRealSb = (CStringBuilder)sb;

            // The output takes the form PtcG2CAck_HeroInherit{m_eErrCode = ECRC_SUCCESS} when the
            // code is success.
            oRealSb.Marshal("PtcG2CAck_HeroInherit{");
            oRealSb.Marshal("m_eErrCode = ");
            oRealSb.Marshal(this.m_eErrCode.ToString());
            oRealSb.Marshal("}");

            return sb;
        }
    }
}
