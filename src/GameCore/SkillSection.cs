/*
 * Holds one timed piece of a skill: a statement to run, its start time, an area argument and the
 * skill IDs that may follow. CompareTo makes sorting order sections by StartTime.
 */
using System;
using System.Collections.Generic;
using core.area;
using core.script.statement;
using core.unit;

namespace GameCore
{
    public class SkillSection : IComparable<SkillSection>
    {
        public SkillSection()
        {
            NextSkills = new HashSet<ushort>();
        }
        public IStatement Action { get; set; }

        public UInt32 StartTime { get; set; }

        public AreaArg Area { get; set; }

        public HashSet<ushort> NextSkills { get; set; }

        #region IComparable<SkillSection> Members

        public int CompareTo(SkillSection other)
        {
            return StartTime.CompareTo(other.StartTime);
        }

        #endregion
    }
}
