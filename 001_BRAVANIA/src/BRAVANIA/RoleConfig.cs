/*
 * Holds one role's placement settings: an integer id plus position, rotation and scale vectors for
 * a left side and a right side. The story file loader fills the properties, and their Category and
 * Description attributes group and label them for display. StorySystem keeps these configs in
 * roleConfigList, looks them up by id, and bumps the id of an added config when it clashes with an
 * existing one.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace BRAVANIA
{
    [StoryFileElement(typeof(BRAVANIA.StorySystem))]
    public class RoleConfig : Element
    {
        public RoleConfig(Callback _onBegin = null, Callback _onUpdate = null, Callback _onEnd = null, Callback _onClick = null)
            : base(_onBegin, _onUpdate, _onEnd, _onClick)
        {
            // Position and rotation start at zero while scales start at (1, 1, 1), so a config
            // that sets no values leaves both sides at the identity transform.
            id = 0;
            leftRolePosition = Vector.zero;
            leftRoleRotation = Vector.zero;
            leftRoleScale = new Vector(1f, 1f, 1f);
            rightRolePosition = Vector.zero;
            rightRoleRotation = Vector.zero;
            rightRoleScale = new Vector(1f, 1f, 1f);
        }

        //------------------------------属性----------------------------------------
        [Description("角色ID（元素键值），不能重复")]
        public int id { get; set; }

        [Category("LeftRole")]
        [Description("在左侧挂节点的位置")]
        public Vector leftRolePosition { get; set; }

        [Description("在左侧挂节点的旋转")]
        [Category("LeftRole")]
        public Vector leftRoleRotation { get; set; }

        [Description("在左侧挂节点的缩放")]
        [Category("LeftRole")]
        public Vector leftRoleScale { get; set; }

        [Description("在右侧挂节点的位置偏移")]
        [Category("RightRole")]
        public Vector rightRolePosition { get; set; }

        [Category("RightRole")]
        [Description("在右侧挂节点的旋转偏移")]
        public Vector rightRoleRotation { get; set; }

        [Category("RightRole")]
        [Description("在右侧侧挂节点的缩放")]
        public Vector rightRoleScale { get; set; }

        //--------------------------接口--------------------------------

        public override Element New()
        {
            // Returns a blank config with this one's callbacks and the default vectors; CopyTo
            // supplies the actual values.
            return new RoleConfig(this.onBegin, this.onUpdate, this.onEnd, this.onClick);
        }

        public override bool CopyTo(Element element)
        {
            base.CopyTo(element);

            RoleConfig r = element as RoleConfig;
            if (r == null)
            {
                return false;
            }

            // The id is copied unchanged; uniqueness is enforced only when the copy is added to a
            // StorySystem, which raises a clashing id.
            r.id = this.id;
            // Each vector is rebuilt through the Vector copy constructor instead of assigning the
            // source value, so later edits to the copy's vectors do not go through this config's
            // objects.
            r.leftRolePosition = new Vector(this.leftRolePosition);
            r.leftRoleRotation = new Vector(this.leftRoleRotation);
            r.leftRoleScale = new Vector(this.leftRoleScale);
            r.rightRolePosition = new Vector(this.rightRolePosition);
            r.rightRoleRotation = new Vector(this.rightRoleRotation);
            r.rightRoleScale = new Vector(this.rightRoleScale);

            return true;
        }
    }
}
