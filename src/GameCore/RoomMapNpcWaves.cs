/*
 * Loads a room map's NPC layout from an XML file whose root is tagged regions and keeps it for
 * later queries. Read builds the region list with each region's doors, static NPCs, optional
 * preloaded group and wave groups, and fills a global door table. It also records one enemy role
 * entry per NPC list and, through AddRoleSkill, gathers every skill those roles can use into
 * EnemySkillList. The counting helpers walk Regions, and ClearUnit drops the runtime unit
 * references stored on the NPC entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using OBBENOR;

namespace GameCore
{
	public class RoomMapNpcWaves
	{
		/// <summary>
		/// Kept in file order; Read requires the region IDs to run 1, 2, 3 and so on in that order.
		/// </summary>
		public List<RoomMapRegion> Regions;
		/// <summary>
		/// Read adds one entry per NPC list (a region's static NPCs, a preloaded group, each wave
		/// group), using that list's first NPC. An isBoss NPC replaces the role ID of its list's
		/// entry.
		/// </summary>
		public List<RoomEnemyRoleInfo> EnemyRoleID;
		public Dictionary<uint, RoomMapDoorInfo> AllDoors;

		/// <summary>
		/// Distinct skill IDs in first-seen order, filled by AddRoleSkill, which needs this list to
		/// exist already.
		/// </summary>
		public List<uint> EnemySkillList;

		/// <summary>
		/// Stays null unless the root has a non-empty ainpc attribute.
		/// </summary>
		public List<RoomEnemyRoleInfo> AiNpcs;

		public int GetRoomMapRegionCount()
		{
			if (Regions == null)
			{
				return 0;
			}
			return Regions.Count;
		}

		//clear all unit
		public void ClearUnit()
		{
			if (Regions == null)
				return;

			// Visits only static NPCs and wave groups; PreGroup NPCs keep their Unit.
			for(int i=0; i < Regions.Count; i++)
			{
				RoomMapRegion oRegion = Regions[i];
				for(int j=0; j < oRegion.StaticNpcs.Count; j++)
				{
					oRegion.StaticNpcs[j].Unit = null;
				}

				for(int j=0; j < oRegion.Groups.Count; j++)
				{
					RoomMapNpcGroup oGroup = oRegion.Groups[j];
					for(int t=0; t < oGroup.Npcs.Count; t++)
					{
						oGroup.Npcs[t].Unit = null;
					}
				}
			}
		}

		public int GetAllGroupCount()
		{
			if (Regions == null)
			{
				return 0;
			}
			int nCount = 0;
			for (int i = 0; i < Regions.Count; i++)
			{
				// The total includes the placeholder empty group that Read adds to a region with
				// no group elements.
				nCount += Regions[i].Groups.Count;
			}
			return nCount;
		}

		public int GetAllNpcCount()
		{
			if (Regions == null)
			{
				return 0;
			}
			int nCount = 0;
			for (int i = 0; i < Regions.Count; i++)
			{
				// PreGroup NPCs are not included in this total.
				nCount += Regions[i].StaticNpcs.Count;

				for (int j = 0; j < Regions[i].Groups.Count; j++)
				{
					nCount += Regions[i].Groups[j].Npcs.Count;
				}
			}
			return nCount;
		}

		public RoomMapRegion GetRoomMapRegion(int nRegionID)
		{
			// Linear search by ID that returns null when no region matches.
			for (int i = 0; i < Regions.Count; i++)
			{
				RoomMapRegion oRegion = Regions[i];
				if (oRegion.ID == nRegionID)
				{
					return oRegion;
				}
			}
			return null;
		}

		/// <summary>
		/// Merges one role's skills into EnemySkillList: the main skill lists of its AI config
		/// (when that config exists), its regular skill, its Skill list and its ExtraSkill list.
		/// Each ID is added only if not already present, so the list stays free of duplicates. An
		/// unknown role adds nothing.
		/// </summary>
		public void AddRoleSkill(uint roleID)
		{
			RoleItem pRoleItem = CSingletonCore.Instance().Core.GetRoleItem(roleID);
			if (pRoleItem == null)
			{
				return;
			}

			uint uiAiCfgID = pRoleItem.AiCfgID;
			CAiCfg pAi = CSingletonCore.Instance().Core.AiCfgMgr.GetAiCfg(uiAiCfgID);
			if (pAi != null)
			{
				for (int j = 0; j < pAi.m_oVecMainSkillList.Count; j++)
				{
					for (int i = 0; i < pAi.m_oVecMainSkillList[j].Count; i++)
					{
						if (!EnemySkillList.Contains(pAi.m_oVecMainSkillList[j][i] ))
						{
							EnemySkillList.Add(pAi.m_oVecMainSkillList[j][i]);
						}
					}
				}
			}

			if (!EnemySkillList.Contains((uint)pRoleItem.RegularSkill))
			{
				EnemySkillList.Add((uint)pRoleItem.RegularSkill);
			}
			
			for (int i = 0; i < pRoleItem.Skill.Count; ++i)
			{
				if (!EnemySkillList.Contains((uint)pRoleItem.Skill[i]))
				{
					EnemySkillList.Add((uint)pRoleItem.Skill[i]);
				}
			}
			
			for (int i = 0; i < pRoleItem.ExtraSkill.Count; ++i)
			{
				if (!EnemySkillList.Contains((uint)pRoleItem.ExtraSkill[i]))
				{
					EnemySkillList.Add((uint)pRoleItem.ExtraSkill[i]);
				}
			}
		}

		public List<RoomEnemyRoleInfo> GetAiNpcs()
		{
			return AiNpcs;
		}

		public List<uint> GetEnemySkillList()
		{
			return EnemySkillList;
		}

		public static RoomMapNpcWaves Read(CCore pCore, string path)
		{
			// The file text is parsed with SecurityParser; a missing root, or a root not tagged
			// regions, makes Read return null.
			string strFileContext = pCore.ReadFile(path);

			SecurityParser oParser = new SecurityParser();
			oParser.LoadXml(strFileContext);
			SecurityElement oRoot = oParser.ToXml();

			// 根节点
			if (oRoot == null)
			{
				return null;
			}

            SecurityElement secRoot = oRoot;
			if (secRoot == null)
			{
				return null;
			}
			if (secRoot.Tag != "regions")
			{
				return null;
			}
			RoomMapNpcWaves pRoomMapNpcWaves = new RoomMapNpcWaves ();

			//加入Section
			pRoomMapNpcWaves.Regions = new List<RoomMapRegion> ();
			//加入主角列表
			pRoomMapNpcWaves.EnemyRoleID = new List<RoomEnemyRoleInfo> ();
			pRoomMapNpcWaves.AllDoors = new Dictionary<uint, RoomMapDoorInfo> ();
			// Created before the ainpc and region parsing below, because AddRoleSkill appends to
			// it.
			pRoomMapNpcWaves.EnemySkillList = new List<uint>();

			// Each |-separated item must be exactly two ;-separated numbers, role ID and hero
			// type. Malformed items are skipped, and each valid one also adds its role's skills.
			// Example: "2001;1|2002;3" adds two AI NPCs.
			string strAiTest = secRoot.Attribute ("ainpc");
			if (strAiTest!=null && strAiTest.Length>0)
			{
				pRoomMapNpcWaves.AiNpcs = new List<RoomEnemyRoleInfo> ();
				// 某种格式 roleid_0;herotype_0|roleid_1;herotype_1|....|roleid_n;herotype_n
				string[] listString = secRoot.Attribute ("ainpc").Split('|');
				foreach(string item in listString)
				{
					string[] ss = item.Split(';');
					if (ss.Length != 2)
					{
						continue;
					}

					uint roleid = 0;
					int herotype = 0;

					if(!uint.TryParse(ss[0], out roleid))
					{
						continue;
					}

					if(!int.TryParse(ss[1], out herotype))
					{
						continue;
					}

					pRoomMapNpcWaves.AiNpcs.Add(new RoomEnemyRoleInfo(roleid, (EHeroType) herotype));

					pRoomMapNpcWaves.AddRoleSkill(roleid);
				}
			}

			//加入用于传送的门信息
			List<SecurityElement> tmpDoorTagList = SecurityParser.GetAllChildElement(secRoot, "doors");
			// Only the first doors element is read. Its door children fill AllDoors keyed by ID,
			// so a repeated ID keeps the last one read.
			if(tmpDoorTagList.Count > 0)
			{
				List<SecurityElement> tmpDoorList = SecurityParser.GetAllChildElement(tmpDoorTagList[0], "door");

				for(int i=0; i<tmpDoorList.Count; i++)
				{
					SecurityElement itemChilds = tmpDoorList[i];
					RoomMapDoorInfo doorItem = new RoomMapDoorInfo();

					doorItem.ID	= uint.Parse(itemChilds.Attribute("id"));
					doorItem.X = float.Parse(itemChilds.Attribute("x"), CultureInfo.InvariantCulture);
					// The XML z coordinate is stored as Y, here and for regions and NPCs below.
					doorItem.Y = float.Parse(itemChilds.Attribute("z"), CultureInfo.InvariantCulture);
					doorItem.Direction = float.Parse(itemChilds.Attribute("direction"), CultureInfo.InvariantCulture);
					doorItem.LandScape = float.Parse(itemChilds.Attribute("landscape"), CultureInfo.InvariantCulture);
					doorItem.Portrait = float.Parse(itemChilds.Attribute("portrait"), CultureInfo.InvariantCulture);

					pRoomMapNpcWaves.AllDoors[doorItem.ID] = doorItem;
				}
			}

			// 加入区域列表
			List<SecurityElement> sectionTagList = SecurityParser.GetAllChildElement(secRoot, "region");
			// The ID the next region must carry. A region whose id attribute is not exactly this
			// number's text (e.g. "01", or a gap in the sequence) makes the whole Read return
			// null.
			uint id = 1;
			for (int i = 0; i < sectionTagList.Count; i++)
			{
				SecurityElement sectionItem = sectionTagList[i];
				RoomMapRegion sectionInfo = new RoomMapRegion();

				//set id
				string strSectionID = sectionItem.Attribute("id");
				if(id.ToString() != strSectionID)
					return null;

				sectionInfo.ID = id;
				id++;

				//set pos
				sectionInfo.X = float.Parse(sectionItem.Attribute("x"), CultureInfo.InvariantCulture);
				sectionInfo.Y = float.Parse(sectionItem.Attribute("z"), CultureInfo.InvariantCulture);

				//set logic direction
				sectionInfo.Direction			= float.Parse(sectionItem.Attribute("direction"), CultureInfo.InvariantCulture);

				//set view direction
				sectionInfo.LandScape	= float.Parse(sectionItem.Attribute("landscape"), CultureInfo.InvariantCulture);
				sectionInfo.Portrait	= float.Parse(sectionItem.Attribute("portrait"), CultureInfo.InvariantCulture);


				// Only region directions are shifted by 90 degrees; door and NPC directions stay
				// as read.
				sectionInfo.Direction += 90.0f;
				
				string nextRegionID = sectionItem.Attribute("nextregion");
				// Only the first comma-separated value is used, e.g. "3,4" sets NextRegionID to 3;
				// int.Parse throws on non-numeric text.
				if(nextRegionID != null && nextRegionID != string.Empty)
				{
					string[] params1 = nextRegionID.Split(',');
					
					if(params1.Length > 0)
					{
						sectionInfo.NextRegionID = int.Parse(params1[0]);
					}
				}

				// 读取cutscene
				List<SecurityElement> obsTagCutScene = SecurityParser.GetAllChildElement(sectionItem, "cutscene");
				// Only the first cutscene element and the first chat element are read, by their
				// name attribute.
				if (obsTagCutScene.Count > 0)
				{
					sectionInfo.CutScene = obsTagCutScene[0].Attribute("name");
				}

				// 读取chat
				List<SecurityElement> chatTagCutScene = SecurityParser.GetAllChildElement(sectionItem, "chat");
				if (chatTagCutScene.Count > 0)
				{
					sectionInfo.chatID = chatTagCutScene[0].Attribute("name");
				}

				sectionInfo.Doors = new List<uint>();
				List<SecurityElement> doorTagList = SecurityParser.GetAllChildElement(sectionItem, "door");
				for(int j = 0; j < doorTagList.Count; j++)
				{
					SecurityElement doorItem = doorTagList[j];
					
					uint doorId = uint.Parse(doorItem.Attribute("id"));

					sectionInfo.Doors.Add(doorId);
				}
				
				//读取StaticNpcs
				bool isFirst = true;
				// The isFirst flag makes the first static NPC add a single EnemyRoleID entry for
				// the whole list, with an invalid hero type.
				sectionInfo.StaticNpcs = new List<RoomMapNpcInfo>();
				List<SecurityElement> npcTagList = SecurityParser.GetAllChildElement(sectionItem, "npc");
				for (int j = 0; j < npcTagList.Count; j++) 
				{
					SecurityElement npcItem = npcTagList[j];
					RoomMapNpcInfo info = new RoomMapNpcInfo();

					info.NpcTID		= uint.Parse(npcItem.Attribute("id"));
					info.X			= float.Parse(npcItem.Attribute("x"), CultureInfo.InvariantCulture);
					info.Y			= float.Parse(npcItem.Attribute("z"), CultureInfo.InvariantCulture);
					info.Direction	= float.Parse(npcItem.Attribute("direction"), CultureInfo.InvariantCulture);

					try
					{
						string strHeroType = npcItem.Attribute("herotype");
						if (strHeroType != null)
						{
							// Enum.Parse accepts a member name or numeric text; any failure leaves
							// the invalid hero type.
							info.HeroType	= (EHeroType)Enum.Parse(typeof(EHeroType), strHeroType);
						}
					}
					catch (Exception e)
					{
						info.HeroType	= EHeroType.EHERO_TYPE_INVALIDE;
					}

					// A missing role definition is only logged, and the NPC is still kept.
					if(pCore.GetRoleItem(info.NpcTID) == null)
					{
						CLogProcessor.Instance().LOG_CRI("no role {0}", info.NpcTID);
					}

					if(isFirst)
					{
						pRoomMapNpcWaves.EnemyRoleID.Add(new RoomEnemyRoleInfo(info.NpcTID, EHeroType.EHERO_TYPE_INVALIDE));
					}
					
					//set boss
					string bossSign = npcItem.Attribute("isBoss");
					if(bossSign != null)
					{
						// Only the exact value "1" marks a boss. It replaces the role ID of the
						// last EnemyRoleID entry, which is the one this list added for its first
						// NPC. Example: NPCs 10, 11 and 12 with isBoss="1" on 12 leave a single
						// entry with role 12.
						if(bossSign.Length == 1 && bossSign[0] == '1')
						{
							//set boss id
							pRoomMapNpcWaves.EnemyRoleID[pRoomMapNpcWaves.EnemyRoleID.Count - 1].roleID = info.NpcTID;
						}
					}

					sectionInfo.StaticNpcs.Add(info);

					pRoomMapNpcWaves.AddRoleSkill(info.NpcTID );
					
					isFirst = false;
				}

				//设置预加载的小怪
				sectionInfo.PreGroup = null;
				// Only the first pregroup element is read; without one, PreGroup stays null. Its
				// hero type also labels the EnemyRoleID entry added for its first NPC.
				List<SecurityElement> groupTagList = SecurityParser.GetAllChildElement(sectionItem, "pregroup");
				if (groupTagList.Count > 0) 
				{
					RoomMapNpcGroup item = new RoomMapNpcGroup();
					item.m_nHeroType = EHeroType.EHERO_TYPE_INVALIDE;

					try
					{
						string strHeroType = groupTagList[0].Attribute("herotype");
						if (strHeroType != null)
						{
							item.m_nHeroType	= (EHeroType)Enum.Parse(typeof(EHeroType), strHeroType);
						}
					}
					catch (Exception e)
					{
						item.m_nHeroType = EHeroType.EHERO_TYPE_INVALIDE;
					}

					item.Npcs = new List<RoomMapNpcInfo>();
					List<SecurityElement> npc2TagList = SecurityParser.GetAllChildElement(groupTagList[0], "npc");

					// Reset so the preloaded group gets its own EnemyRoleID entry.
					isFirst = true;
					for (int k = 0; k < npc2TagList.Count; k++) 
					{
						SecurityElement npcItem = npc2TagList[k];
						RoomMapNpcInfo npcInfo = new RoomMapNpcInfo();
						
						npcInfo.NpcTID		= uint.Parse(npcItem.Attribute("id"));
						npcInfo.X			= float.Parse(npcItem.Attribute("x"), CultureInfo.InvariantCulture);
						npcInfo.Y			= float.Parse(npcItem.Attribute("z"), CultureInfo.InvariantCulture);
						npcInfo.Direction	= float.Parse(npcItem.Attribute("direction"), CultureInfo.InvariantCulture);
						
						item.Npcs.Add(npcInfo);

						pRoomMapNpcWaves.AddRoleSkill(npcInfo.NpcTID );

						if (isFirst)
						{
							pRoomMapNpcWaves.EnemyRoleID.Add(new RoomEnemyRoleInfo(npcInfo.NpcTID, item.m_nHeroType));
						}
						
						//set boss
						string bossSign = npcItem.Attribute("isBoss");
						if(bossSign != null)
						{
							if(bossSign.Length == 1 && bossSign[0] == '1')
							{
								//set boss id
								pRoomMapNpcWaves.EnemyRoleID[pRoomMapNpcWaves.EnemyRoleID.Count - 1].roleID = npcInfo.NpcTID;
							}
						}

						if(pCore.GetRoleItem(npcInfo.NpcTID) == null)
						{
							CLogProcessor.Instance().LOG_CRI("no role {0}", npcInfo.NpcTID);
						}
						
						isFirst = false;
					}
					
					sectionInfo.PreGroup = item;
				}
				
				//读取Groups
				sectionInfo.Groups = new List<RoomMapNpcGroup>();
				List<SecurityElement> group2TagList = SecurityParser.GetAllChildElement(sectionItem, "group");
				
				// A region with no group elements still gets one empty group, so after Read no
				// region has an empty Groups list.
				if (group2TagList.Count == 0) 
				{
					RoomMapNpcGroup g2 = new RoomMapNpcGroup();
					g2.Npcs = new List<RoomMapNpcInfo>();
					sectionInfo.Groups.Add(g2);
				}
				
				for (int j = 0; j < group2TagList.Count; j++) 
				{
					SecurityElement group2Item = group2TagList[j];
					RoomMapNpcGroup gin = new RoomMapNpcGroup();

					gin.m_nHeroType = EHeroType.EHERO_TYPE_INVALIDE;
					try
					{
						string strHeroType = group2Item.Attribute("herotype");
						if (strHeroType != null)
						{
							gin.m_nHeroType	= (EHeroType)Enum.Parse(typeof(EHeroType), strHeroType);
						}
					}
					catch (Exception e)
					{
						gin.m_nHeroType = EHeroType.EHERO_TYPE_INVALIDE;
					}

					gin.Npcs = new List<RoomMapNpcInfo>();
					
					List<SecurityElement> groupNpcTag = SecurityParser.GetAllChildElement(group2Item, "npc");
					// Reset so each wave group gets its own EnemyRoleID entry, labeled with that
					// group's hero type.
					isFirst = true;
					for(int t = 0; t < groupNpcTag.Count; t++)
					{
						SecurityElement groupNpcItem = groupNpcTag[t];
						
						RoomMapNpcInfo ginInfo = new RoomMapNpcInfo();
						
						ginInfo.NpcTID		= uint.Parse(groupNpcItem.Attribute("id"));
						ginInfo.X			= float.Parse(groupNpcItem.Attribute("x"), CultureInfo.InvariantCulture);
						ginInfo.Y			= float.Parse(groupNpcItem.Attribute("z"), CultureInfo.InvariantCulture);
						ginInfo.Direction	= float.Parse(groupNpcItem.Attribute("direction"), CultureInfo.InvariantCulture);

						gin.Npcs.Add(ginInfo);

						pRoomMapNpcWaves.AddRoleSkill(ginInfo.NpcTID );
						
						if (isFirst)
						{
							pRoomMapNpcWaves.EnemyRoleID.Add(new RoomEnemyRoleInfo(ginInfo.NpcTID, gin.m_nHeroType));
						}
						
						//set boss
						string bossSign = groupNpcItem.Attribute("isBoss");
						if(bossSign != null)
						{
							if(bossSign.Length == 1 && bossSign[0] == '1')
							{
								//set boss id
								pRoomMapNpcWaves.EnemyRoleID[pRoomMapNpcWaves.EnemyRoleID.Count - 1].roleID = ginInfo.NpcTID;
							}
						}

						if(pCore.GetRoleItem(ginInfo.NpcTID) == null)
						{
							CLogProcessor.Instance().LOG_CRI("no role {0}", ginInfo.NpcTID);
						}

						isFirst = false;
					}
					
					sectionInfo.Groups.Add(gin);
				}
				
				pRoomMapNpcWaves.Regions.Add(sectionInfo);
			}

			// Rotates EnemyRoleID right by one through successive swaps made with
			// RoomEnemyRoleInfo.CopyNew, which moves the last entry to the front. Example: [A, B,
			// C] becomes [A, C, B] and then [C, A, B]. With zero or one entry the loop does
			// nothing.
			for(int j = pRoomMapNpcWaves.EnemyRoleID.Count - 1; j > 0; j--)
			{
				RoomEnemyRoleInfo t = RoomEnemyRoleInfo.CopyNew(pRoomMapNpcWaves.EnemyRoleID[j]);
				pRoomMapNpcWaves.EnemyRoleID[j] = RoomEnemyRoleInfo.CopyNew(pRoomMapNpcWaves.EnemyRoleID[j - 1]);
				pRoomMapNpcWaves.EnemyRoleID[j - 1] = RoomEnemyRoleInfo.CopyNew(t);
			}

			return pRoomMapNpcWaves;
		}
	}
}
