/*
 * Declares a sequentially laid-out record for a dead NPC, holding its CUnit, template ID, two kill
 * flags and a list of buff ID/level pairs, plus a callback type that takes a CUnit.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace GameCore
{
    public enum AnotherType
    {
        NormalPlayer,
        RevengedPlayer,
        NPCRobber,
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct DeadNpcBuffData
    {
        public ushort ID;
        public ushort Level;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
    internal struct DeadNpcData
    {
        public CUnit Unit;
        public uint TemplateID;
        /// <summary>
        /// DeadNpcData is a struct, so copying it copies only this list reference, and the copies
        /// share the same buff entries.
        /// </summary>
        public List<DeadNpcBuffData> Buffs;
        public bool KilledByPlayer;
        public bool IsKilled;
    }

    public delegate void DiedHandler(CUnit unit);
}
