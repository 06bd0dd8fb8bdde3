/*
 * Area that covers everything: Contains returns true for every position and radius. A shared
 * static Instance is kept alongside the public constructor.
 */
using System;
using GameCore;

namespace core.area
{
    /// <summary>
    /// 全局区域.
    /// </summary>
    public class UniverseArea : Area
    {
        // 单例
        public static UniverseArea Instance = new UniverseArea();


        public UniverseArea()
        {
        }
        
        
        // 区域类型
        public override EAreaType Type { get { return EAreaType.Universe; } }


        // 判断目标位置是否包含在该区域内
        public override bool Contains(FloatVector3 pos, float radius)
        {
            return true;
        }
    }
}
