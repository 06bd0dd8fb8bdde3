/*
 * Declares plain data records and enum vocabularies for the game's display and UI code. The
 * structs hold per-role display settings, per-role animation state IDs, and per-animation clip,
 * effect, audio and camera-shake settings. The enums name UI value kinds, layer checks, comparison
 * operators, edges, corners, NPC skill events and dynamically created UI objects. No methods are
 * declared here, so these types only carry data between code defined elsewhere.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BRAVANIA
{
    namespace Data
    {


        /// <summary>
        /// A struct, so assigning it copies the fields, but ActionList and AudioList are reference
        /// types and the copies still share the same lists.
        /// </summary>
        public struct DisplayActionItem
        {
            public int ID;
            public List<string> ActionList;  //获得显示角色时随机调用的动作，先保留，目前只调用Idle状态
            public List<string> AudioList;
            public float RotateAngle;       //在显示角色时需要旋转的角度，默认为90;
            public float Scale;		        //在显示角色时需要缩放的大小;
            public string DefaultAction;    //要播放的默认动作名称;
        }

        /// <summary>
        /// Internal and implicitly numbered, so Animation is 0, Standalone is 1 and Hit is 2.
        /// </summary>
        internal enum FxType
        {
            Animation,
            Standalone,
            Hit,		// Hit Particle;
        }

        /// <summary>
        /// Holds one int per named animation state for the role given by RoleID; a default instance
        /// leaves every field at 0.
        /// </summary>
        public struct RoleAniItem
        {
            public int RoleID;
            public int Idle;
            public int Run;
            public int Roll;
            public int SmallJump;
            public int Enter;
            public int Enter2;
            public int Exit;
            public int Hurt;
            public int HitDown;
            public int HitFly;
            public int HitFloat;
            public int Dead;
            public int DeadFly;
            public int Win;
        };

        /// <summary>
        /// Groups the clip, blend and loop settings with optional effect, audio and camera-shake
        /// settings for the entry keyed by ID.
        /// </summary>
        public struct AnimationEffectItem
        {
            public int ID;
            public string Clip;
            public float BlendTime;
            public bool	IsLoop;
            public float StartTime;

            // FX;
            public string Fx;
            public string FxAttachPoint;        //FX特效将要绑定的节点路径名，如“1_hero/chx_cjj_zq/bip001/bip001 Pelvis”
            public Vector3 FxAttachPointOffset;
            /// <summary>
            /// Stored as a plain int rather than the internal FxType enum, so comparing it with an
            /// FxType member needs a cast.
            /// </summary>
            public int FxType;
            public float FxDuration;

            // Audio:	Sound
            public string Audio;
            public int AudioCount;

            // Camera Shake;
            public float CameraShakeDuration;
            /// <summary>
            /// Vector3, so each axis carries its own value.
            /// </summary>
            public Vector3 CameraShakeRange;
            public Vector3 CameraShakeFrequency;
        }

    }
    namespace UI
    {
        /// <summary>
        /// 游戏数值类型
        /// </summary>
        public enum GameValue
        {
            Strength,           //体力
            Level,              //等级
            Tolerance,          //成长值
        }

        //对象层;
        public enum UILayerCheckType
        {
            TopUI,
            Visible,
        }
        //操作的类型;
        public enum InputType
        {
            // Handle the Drag Action;
            Drag,
        }

        /// <summary>
        /// 数值的比较方式
        /// </summary>
        public enum CompareOperator
        {
            /// <summary>
            /// Values run from 0 for Less to 4 for GreaterEqual, in declaration order.
            /// </summary>
            Less,               //<
            LessEqual,          // <=
            Equal,              // ==
            Greater,            // >
            GreaterEqual,       // >=
        }

        public enum ComponentType
        {
            BoxCollider,
        }

        /// <summary>
        /// 设置变量的类型
        /// </summary>
        public enum VariableType
        {
            Default,
            BoxCollider,
        }


        public enum Edge
        {

            Top,
            Left,
            Bottom,
            Right,
            /// <summary>
            /// Setting Center to 4 gives it the same value it would get implicitly after Right,
            /// which is 3.
            /// </summary>
            Center = 4,
        };

        /// <summary>
        /// Numbered 0 to 8 in declaration order, and it covers the mid-edges and the center as well
        /// as the four true corners.
        /// </summary>
        public enum Corner
        {

            TopLeft,
            TopRight,
            BottomLeft,
            BottomRight,
            Top,
            Bottom,
            Left,
            Right,
            Center,
        }

        public enum NPCEventType
        {
            SkillBeginWithIndicator,
            SkillBeginCasting,
        }

        public enum DynamicGameObject
        {
            AttackButton,

            SkillButton,

            HeroItemOfHeroListUI,
        }
    }


}
