/*
 * Applies a server notice that adds a fence to one segmented attribute of a unit. The payload
 * names the unit, the attribute and the fence value. Process walks from the unit factory to the
 * unit's Attribute component, asks that component for the segmented form of the attribute and
 * calls AddFence with the value. Any null along that chain drops the notice without an error. The
 * stream methods carry the unit ID, the attribute and the fence in that order.
 */
using System;
using GameCore;
using core.unit;
using OBBENOR;

namespace GameCore
{
    // 功能：属性分段的界限
    public class PtcG2CNtf_AddAttributeFence : CProtocol
    {
        public PtcG2CNtf_AddAttributeFence()
            : base(PROTOCOL_TYPE)
        {
            m_dwUnitID = 0;
            // ATTR_LEVEL is the default attribute for a new or cleared instance.
            m_eAttribute = EAttribute.ATTR_LEVEL;
            m_nFence = 0;
        }

        public const uint PROTOCOL_TYPE = 1020u;    //协议号

        public uint m_dwUnitID;		//单元Id

        public EAttribute m_eAttribute;		///属性

        // 根据 m_eAttribute 的不同，分段的数值也不同
        //   Possess    值来源于eBody;			// 剩余的隔离次数 
        //   MaxExp     已经舍弃（目前不使用)
        //   Level      已经舍弃（目前不使用)
        //   Gold       当百分数用; 为10时，在lua中读到的是1000
        //   MaxHP/MaxMP  当percentage用,范围是：0-10000,  lua中读到的时 * 1000， 其它时候读的时候要 / 1000
        //   CitetAAP/CitetMDP   当百分数用;  范围是：0-10000,  lua中读到的时 * 1000， 其它时候读的时候要 / 1000

        public int m_nFence;

        // 设置数值（最终机制层设定：属性处于[nFence，100]）
        public override void Process(INetworkCallBack pNetworkCallBack, uint dwTcpLinkID)
        {
            CCore pApp = (CCore)pNetworkCallBack;
            // A unit ID that is not known locally makes the whole notice a no-op.
            CUnit pUnit = pApp.UnitFactory.GetUnit(m_dwUnitID);
            if( pUnit != null )
            {
                //当前单位组件
                IAttributes pAttributeComponent = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;

                // The as cast gives null when the component is missing or does not implement
                // IAttributes, and both cases skip the update.
                if( pAttributeComponent != null )
                {
                    SegmentalAttribute pAttribute = pAttributeComponent.GetSegmentalAttribute(m_eAttribute);
                    // A null result from GetSegmentalAttribute means AddFence is not called.
                    if(pAttribute != null)
                    {
                        //设置对应的数值
                        pAttribute.AddFence(m_nFence);
                    }
                }
            }
        }

        public override string GetName()
        {
            return "PtcG2CNtf_AddAttributeFence";
        }

        public override ushort GetProfileLevel()
        {
            return 3;
        }

        public override void Clear()
        {
            m_dwUnitID = 0;
            m_eAttribute = EAttribute.ATTR_LEVEL;
            m_nFence = 0;
        }

        public override bool IsCanCache()
        {
            return true;
        }

        public override CData CreateData()
        {
            return new PtcG2CNtf_AddAttributeFence();
        }
        public override CData Clone()
        {
            COctetsStream os = new COctetsStream();

            CData another = CreateData();
            os.Marshal(this);
            os.UnMarshal(another);
            return another;
        }
        public override IOctetsStream Marshal(IOctetsStream os)
        {

            COctetsStream stream = os as COctetsStream;

            stream.Marshal(this.m_dwUnitID);
            stream.Marshal(this.m_eAttribute);
            // m_nFence is a signed int on the wire and is written after the attribute enum.
            stream.Marshal(this.m_nFence);
            return os;
        }
        public override IOctetsStream UnMarshal(IOctetsStream os)
        {
            COctetsStream stream = os as COctetsStream;

            stream.UnMarshal(ref this.m_dwUnitID);
            stream.UnMarshal(ref this.m_eAttribute);
            stream.UnMarshal(ref this.m_nFence);
            return os;
        }
        public override IStringBuilder MarshalString(IStringBuilder sb)
        {
            CStringBuilder stream = sb as CStringBuilder;
            // Produces debug text such as PtcG2CNtf_AddAttributeFence{m_dwUnitID = 12,
            // m_eAttribute = ATTR_LEVEL, m_nFence = 0}.
            stream.Marshal("PtcG2CNtf_AddAttributeFence{");
            stream.Marshal("m_dwUnitID = ");
            stream.Marshal(m_dwUnitID);
            stream.Marshal(", m_eAttribute = ");
            stream.Marshal(m_eAttribute.ToString());
            stream.Marshal(", m_nFence = ");
            stream.Marshal(m_nFence);
            stream.Marshal("}");
            return sb;
        }
    }
}
