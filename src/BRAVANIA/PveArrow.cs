/*
 * Keeps direction arrows on a ring around the hero's Indicator node: one cloned arrow per
 * off-screen living NPC, one arrow toward the next room's door, and a ground marker under the
 * hero's visible AI target. Initialize must run first to build the timer, the dictionary, the
 * templates and the effect. UpdateArrow is then polled and does work only when the timer elapses.
 * The dictionary holds the NPC arrow clones, and entries are destroyed as they leave it.
 */
using System.Collections.Generic;
using UnityEngine;
using GameCore;

namespace BRAVANIA
{
	public class PveArrow
	{
		//indicator
		IndicatorUI m_indicatorUI;
		GameObject m_monsterIndicator;//monster/npc indicator
		/// <summary>
		/// 1.5 times the door arrow radius, so NPC arrows sit on a wider ring than the door arrow.
		/// </summary>
		float m_monsterIndicatorRadius;//monster/npc indicator radius

		/// <summary>
		/// Each NPC has at most one entry, because UpdateArrow checks ContainsKey before adding.
		/// </summary>
		Dictionary<Role, GameObject> m_kMonsterIndicatorList;
		GameObject m_selectFx;
		PveUITimer m_refreshTimer;
		
		public PveArrow()
		{
		}
		
		public void Initialize(Transform transform)
		{
			// Refreshes three times as often as the general UI refresh interval.
			m_refreshTimer = new PveUITimer(PVEState.UI_Refresh_Interval / 3f);

			m_kMonsterIndicatorList = new Dictionary<Role, GameObject>();

			m_indicatorUI = new IndicatorUI();
			m_indicatorUI.UI_Root = transform.Find("Indicator").gameObject;
			m_indicatorUI.UI_Arrow = Client.UIProxy.AttachtUI("UI/Battle/Indicator", m_indicatorUI.UI_Root);
			m_indicatorUI.UI_Arrow.SetActive(false);
			Vector3 pos = m_indicatorUI.UI_Root.transform.localPosition;
			m_indicatorUI.Radius = pos.y;

			m_monsterIndicator = Client.UIProxy.AttachtUI("UI/Battle/Indicator_Monster", m_indicatorUI.UI_Root);
			m_monsterIndicatorRadius = pos.y * 1.5f;
			// Kept inactive as a template; UpdateArrow clones it and activates only the clones.
			m_monsterIndicator.SetActive(false);
					   		
			m_indicatorUI.UI_Root.transform.localPosition = Vector3.zero;
			m_indicatorUI.UI_Root.SetActive(true);
			
			//select monster fx
			m_selectFx = ResMgr.Instance.Load("Fx/FX_select") as GameObject;
			m_selectFx.SetActive(false);
		}
		
		public void ClearMonsterArrow()
		{
			foreach(GameObject monsterArrow in m_kMonsterIndicatorList.Values)
			{
				GameObject.Destroy(monsterArrow);
			}
			m_kMonsterIndicatorList.Clear();
		}
		
		public void RemoveMonsterArrow(Role monster)
		{
			if(m_kMonsterIndicatorList.ContainsKey(monster))
			{
				GameObject.Destroy(m_kMonsterIndicatorList[monster]);
				m_kMonsterIndicatorList.Remove(monster);
			}
		}
				
		//update arrow
		public void UpdateArrow()
		{
			if(null == UserControl.Instance.CurrentHero)
				return;
			
			//check timer
			if(false == m_refreshTimer.Update())
				return;
			
			uint leaderId = UserControl.Instance.CurrentHero.CoreUnit.UnitAiMgr.GetAiTarget();
			//monster arrow
			m_selectFx.SetActive(false);
			// Dead NPCs lose their arrow. Off-screen NPCs at least 7 units away in the horizontal
			// plane get one if they lack it. On-screen NPCs lose theirs. An off-screen NPC that
			// comes within 7 units keeps any arrow it already has.
			foreach (Role peer in PVEState.Instance.NPCList)
			{
				if (peer.RoleAttribute.IsDead)
				{
					if(m_kMonsterIndicatorList.ContainsKey(peer))
					{
						GameObject monsterArrow = m_kMonsterIndicatorList[peer];
						GameObject.Destroy(monsterArrow);
						m_kMonsterIndicatorList.Remove(peer);
					}
					continue;
				}
				if (false == peer.IsVisible())
				{
					// 距离主角7米以内的NPC不显示箭头
					float distance = Vector2.Distance(peer.GetHorizontalPosition(), UserControl.Instance.CurrentHero.GetHorizontalPosition());
					if (distance < 7 )
						continue;
						
					if(m_kMonsterIndicatorList.ContainsKey(peer))
						continue;
					
					GameObject monsterArrow = GameObject.Instantiate(m_monsterIndicator) as GameObject;
					monsterArrow.transform.parent = m_monsterIndicator.transform.parent;
					monsterArrow.SetActive(true);
					
					m_kMonsterIndicatorList.Add(peer, monsterArrow);
				}
				else 
				{
					RemoveMonsterArrow(peer);
					if(peer.UnitID == leaderId)
					{
						Vector3 pos = peer.GetPosition();
						m_selectFx.transform.position = new Vector3(pos.x, pos.y + 0.1f, pos.z);//add height
						m_selectFx.SetActive(true);
					}
				}
			}
			Vector3 herorPos = UserControl.Instance.CurrentHero.Model.transform.position;
			foreach(KeyValuePair<Role, GameObject> pkPair in m_kMonsterIndicatorList)
			{
				GameObject monsterArrow = pkPair.Value;
				Role monster = pkPair.Key;
				
				Vector3 monsterPos = monster.transform.position;
				
				float z = monsterPos.z - herorPos.z;
				float x = monsterPos.x - herorPos.x;
				// Places the arrow at the world direction of the monster on the ring. For dx 1, dz
				// 1: arc is -pi/2 and rad is -pi/4, so the rotation is -45 degrees; adding pi/2
				// gives pi/4, the upper right. For dx -1, dz 0: rad is pi/2, and the position
				// angle is pi, the left edge.
				float arc = Mathf.PI/2;
				float rad = 0;
				if(monsterPos.x > herorPos.x)
				{
					arc = -Mathf.PI/2;
				}
				rad = arc + Mathf.Atan(z/x);
				monsterArrow.transform.rotation = Quaternion.Euler(0, 0, rad*Mathf.Rad2Deg);
				
				rad += Mathf.PI / 2;
				float x1 = m_monsterIndicatorRadius * Mathf.Cos(rad);
				float y1 = m_monsterIndicatorRadius * Mathf.Sin(rad);
				monsterArrow.transform.localPosition = new Vector3(x1, y1, 0);
				monsterArrow.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			}
			
			//round arrow
			RoomMapRegion roomDoor = null;
			if(CSingletonCore.Instance().Core.Scene.SceneController is CRoomSceneController)
			{
				CRoomSceneController roomsc = (CRoomSceneController)CSingletonCore.Instance().Core.Scene.SceneController;
				roomDoor = roomsc.GetNextRoomMapRegion();
			}
			
			//转圈箭头
    		if(false == CoreProxy.IsStartRegion() && null != roomDoor)
    		{
    			m_indicatorUI.UI_Arrow.SetActive(true);
    			Vector3 doorPos = SceneUtility.Instance.GetGroundPosition(roomDoor.X, roomDoor.Y);
    			
    			float z = doorPos.z - herorPos.z;
    			float x = doorPos.x - herorPos.x;
	            float arc = Mathf.PI / 2;
	            float rad = 0;
	            if (doorPos.x > herorPos.x)
	            {
	                arc = -Mathf.PI / 2;
	            }
	
	            // When the door is straight ahead or behind, z/x cannot be used. With arc pi/2, a
	            // negative z gives rad pi and a spot at the bottom of the ring; otherwise rad is 0
	            // and the spot is at the top.
	            if (Mathf.Abs(x) <= float.Epsilon)
	            {
	            	if(z < 0)
	            		rad = arc + Mathf.PI / 2;
	            	else
	            		rad = arc - Mathf.PI / 2;
	            }
	            else
	            {
	            	rad = arc + Mathf.Atan(z / x);
	            }
	            Quaternion rot = Quaternion.Euler(0, 0, rad*Mathf.Rad2Deg);
				// Only the Indicator01 child turns toward the door, while the parent keeps
				// identity rotation as it moves along the ring.
				m_indicatorUI.UI_Arrow.transform.rotation = Quaternion.identity;
				m_indicatorUI.UI_Arrow.transform.Find("Indicator01").transform.rotation = rot;

	            rad += Mathf.PI / 2;
	            float x1 = m_indicatorUI.Radius * Mathf.Cos(rad);
	            float y1 = m_indicatorUI.Radius * Mathf.Sin(rad);
	            m_indicatorUI.UI_Arrow.transform.localPosition = new Vector3(x1, y1, 0.0f);
    		}
    		else
    		{
    			m_indicatorUI.UI_Arrow.SetActive(false);
    		}
		}
		
		public void Destroy()
		{
			ClearMonsterArrow();
			GameObject.Destroy(m_indicatorUI.UI_Arrow);
			GameObject.Destroy(m_monsterIndicator);
			GameObject.Destroy(m_selectFx);
		}
	}
}
