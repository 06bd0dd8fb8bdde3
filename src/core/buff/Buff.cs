/*
 * Describes one buff definition as plain settable data: an ID and type, a scripted action
 * statement, a duration function, display names and descriptions, icon and effect IDs, a skill
 * type and a list of special-effect IDs. Nothing is computed here, and InvalidID reserves 0.
 */
using System;
using System.Collections.Generic;
using core.script;
using core.script.statement;
using core.script.function;

namespace core.buff
{
    public class Buff
    {
        /// <summary>
        /// ID 0 is the value this class names invalid, distinct from any real buff ID.
        /// </summary>
        public const ushort InvalidID = 0;

        /// <summary>
        /// Starts as an empty list for each instance.
        /// </summary>
        public List<uint> SpecialEffectIDs = new List<uint>();

        public ushort ID
        {
            get;
            set;
        }

        public uint Type
        {
            get;
            set;
        }

        public IStatement Action
        {
            get;
            set;
        }

        public IFunction Duration
        {
            get;
            set;
        }

        public string Desc0
        {
            get;
            set;
        }

        public int IconID
        {
            get;
            set;
        }

        public int FxID
        {
            get;
            set;
        }

        public string BuffName
        {
            get;
            set;
        }

        public string Desc
        {
            get;
            set;
        }

        public string ChainEffectDesc
        {
            get;
            set;
        }

        public string LevelupDesc
        {
            get;
            set;
        }

        public ESkillType SkillType
        {
            get;
            set;
        }
    }
}
