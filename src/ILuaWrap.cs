/*
 * Declares one parameterless Register method that each ILuaWrap implementer supplies.
 */
using UnityEngine;

using GameCore;

public interface ILuaWrap
{
    void Register();
}
