/*
 * Creates dropped chests at given world positions and keeps the live ones in a list; each Chest
 * animates itself and calls RemoveChest when done.
 */
using BRAVANIA.Data;
using System.Collections.Generic;
using UnityEngine;
using GameCore;

namespace BRAVANIA
{
    public class ChestMgr
    {
        public Vector3 PropTarget = Vector3.zero;

        private List<Chest> m_chestList;
        private Transform m_root;
        private BattleDropInfo m_dropInfo;

        public ChestMgr()
        {
        }

        /// <summary>
        /// Must run before AddChest. root must contain Box/Icon, the UI slot the chest icons fly
        /// to.
        /// </summary>
        public void Initialize(Transform root)
        {
            m_root = root;
            m_chestList = new List<Chest>();
            CCore core = GameCore.CSingletonCore.Instance().Core;
            MapCfg map = core.Scene.MapCfg;
            m_dropInfo = core.GetBattleDrop(map.ID);
        }

        public void AddChest(Vector3 pos,uint dwItemID)
        {
            // The fly target is recomputed on every add as the Box offset plus its Icon offset
            // within root.
            PropTarget = m_root.Find("Box").localPosition + m_root.Find("Box/Icon").localPosition;
            GameObject go = new GameObject("chest" + m_chestList.Count);
            go.transform.position = pos;
            go.transform.rotation = Quaternion.Euler(0, 180, 0);
            Chest chest = go.AddComponent<Chest>();
            chest.Mgr = this;
            chest.m_dwItemID = dwItemID;

            // A random r in [0.5, 2] sets both speed and direction: angle r*100 radians, length r.
            // Example: r 1 gives about (-0.51, 0, 0.86).
            float r = UnityEngine.Random.Range(0.5f, 2.0f);
            chest.Velocity = Vector3.zero;

            chest.Velocity.x = Mathf.Sin(r * 100) * r;
            chest.Velocity.z = Mathf.Cos(r * 100) * r;

            m_chestList.Add(chest);
            Logger.Log("Chest: item {0}", dwItemID);
        }

        /// <summary>
        /// Destroying the object also runs Chest.OnDestroy, which frees its icon and effect.
        /// </summary>
        public void RemoveChest(Chest chest)
        {
            m_chestList.Remove(chest);
            GameObject.Destroy(chest.gameObject);
        }

    }
}
