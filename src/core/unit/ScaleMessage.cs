/*
 * Tracks a unit's scale factor as a unit component and announces changes to it. BoundingBox.Init
 * binds the owner and resets the scale to 1. Setting Scale to a different value posts a
 * ScaleMessage carrying the component. Radius multiplies the role's base radius and role scale by
 * this factor.
 */
using System;
using core.message;

namespace core.unit
{
    public class ScaleMessage : Message
    {
        public ScaleMessage(BoundingBox bbox) : base(MessageType.ScaleUnit)
        {
            this.BoundingBox = bbox;
        }

        public BoundingBox BoundingBox
        {
            get;
            private set;
        }
    }

    public class BoundingBox : IUnitComponent
    {
        public BoundingBox()
        {
        }

        public EUnitComponentType Type
        {
            get { return EUnitComponentType.BoundingBox; }
        }

        public GameCore.CUnit Owner
        {
            get;
            private set;
        }

        public bool Init(GameCore.CUnit unit)
        {
            Owner = unit;
            scale = 1.0f;
            return true;
        }

        public void UnInit()
        {
        }

        public void PostInit()
        {
        }

        private float scale = 1;
        public float Scale
        {
            get
            {
                return scale;
            }
            set
            {
                // Assigning the same value posts nothing. A changed value needs Owner set by Init,
                // because the message is posted through Owner.Core.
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
            get
            {
                // Example: role radius 0.5, role scale 2 and Scale 1.5 give a radius of 1.5.
                return Owner.RoleItem.Radius * Owner.RoleItem.Scale * Scale;
            }
        }
    }
}
