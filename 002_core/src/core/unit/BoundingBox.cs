/*
 * Holds a unit's collision size as a scale factor and announces scale changes. Setting Scale to a
 * different value posts a ScaleMessage carrying the box. Radius multiplies the role's radius, the
 * role's scale and this scale.
 */
using System;
using GameCore;
using core;
using OBBENOR;
using core.message;
using core.script;

namespace core.unit
{
    public class ScaleMessage : core.message.Message
    {
        public ScaleMessage(BoundingBox bbox) :
            base(MessageType.ScaleUnit)
        {
            BoundingBox = bbox;
        }

        public BoundingBox BoundingBox { get; private set; }
    }

    public class BoundingBox : IUnitComponent
    {
        private float scale = 1.0f;
        public EUnitComponentType Type { get { return EUnitComponentType.BoundingBox; } }

        public CUnit Owner { get; private set; }

        public float Scale
        {
            get
            {
                return scale;
            }
            set
            {
                if (value != scale)
                {
                    scale = value;
                    ScaleMessage msg = new ScaleMessage(this);
                    Owner.Core.MessageDispatcher.PostMessage(msg);
                }
            }
        }

        public float Radius
        {
            // A role radius of 0.5, role scale of 2 and Scale of 1.5 give 1.5.
            get { return Owner.RoleItem.Radius * Owner.RoleItem.Scale * Scale; }
        }

        public bool Init(CUnit unit)
        {
            this.Owner = unit;
            // Init writes the field rather than the property, so resetting to 1 posts no message.
            this.scale = 1.0f;
            return true;
        }

        public void UnInit()
        {
        }

        public void PostInit()
        {
        }
    }
}
