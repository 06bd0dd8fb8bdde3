using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using core.message;
using core.unit;
using GameCore;
using GameServer;
using OBBENOR;
using Xunit;
using static TestSupport;

/// <summary>
/// The scene tests share the navigation scratch pools (CBlockResMgr) and the process-wide core, so
/// they run one at a time.
/// </summary>
[CollectionDefinition("scene", DisableParallelization = true)]
public class SceneCollection
{
}

/// <summary>
/// Navigation over a scene's walk grid, built the way CScene.SetMapData builds it: CBlockInfo.Init
/// hands out the navigator and the dynamic block proxy that doors use.
/// </summary>
[Collection("scene")]
public class SceneTests
{
    /// <summary>
    /// Both navigation objects are filled by _Grid through CBlockInfo.Init's out parameters, so
    /// every test must call _Grid before using them.
    /// </summary>
    private CNavigate m_oNavigate;
    private CDynamicBlockProxy m_oDynamic;
    private CBlockInfo m_oBlockInfo = new CBlockInfo();

    /// <summary>
    /// An open 10 x 10 grid, one cell per metre, with the given cells blocked.
    /// </summary>
    private void _Grid(params int[] oBlocked)
    {
        // Cells are indexed [x, y], and true means walkable; every cell starts open.
        bool[,] oMap = new bool[10, 10];
        for (int x = 0; x < 10; x++)
        {
            for (int y = 0; y < 10; y++)
            {
                oMap[x, y] = true;
            }
        }
        // oBlocked is read as x, y pairs, and the i + 1 bound drops an odd trailing value. For
        // example, _Grid(5, 5) closes only cell (5, 5).
        for (int i = 0; i + 1 < oBlocked.Length; i += 2)
        {
            oMap[oBlocked[i], oBlocked[i + 1]] = false;
        }
        // The 1 is the cell size of one metre; the three zero floats match what SceneFlowTests
        // passes to SetMapData.
        m_oBlockInfo.Init(null, out m_oDynamic, out m_oNavigate, oMap, 1, 0f, 0f, 0f);
    }

    private static CGeometry2D.CPoint P(double x, double y)
    {
        return new CGeometry2D.CPoint(x, y);
    }

    private List<CGeometry2D.CPoint> _Path(CGeometry2D.CPoint oFrom, CGeometry2D.CPoint oTo)
    {
        List<CGeometry2D.CPoint> oPath;
        // The bool FindPath returns is ignored here; an unreachable target shows up as an empty
        // path, as NoPathThroughAWall expects.
        m_oNavigate.FindPath(oFrom, oTo, out oPath, true);
        // The result is built from new CPoint objects, so the test holds its own copies rather
        // than the navigator's.
        List<CGeometry2D.CPoint> oCopy = new List<CGeometry2D.CPoint>();
        foreach (CGeometry2D.CPoint p in oPath)
        {
            oCopy.Add(P(p.x, p.y));
        }
        return oCopy;
    }

    private void _AssertWalkable(CGeometry2D.CPoint oFrom, List<CGeometry2D.CPoint> oPath)
    {
        // The path is checked as a chain of segments that starts at oFrom, since the path itself
        // need not contain the start point. Each leg, from the previous point to the next, must be
        // crossable.
        CGeometry2D.CPoint oCur = oFrom;
        foreach (CGeometry2D.CPoint p in oPath)
        {
            Assert.True(m_oNavigate.CheckAbleCross(oCur, p, true), "segment crosses a block");
            oCur = p;
        }
    }

    [Fact]
    public void PathGoesAroundABlockedCell()
    {
        // With one-metre cells, cell (5, 5) covers x 5..6 and y 5..6, so it lies on the line y =
        // 5.5 between x 2.5 and x 8.5. The direct line is therefore blocked and the path must
        // detour.
        _Grid(5, 5);
        CGeometry2D.CPoint oFrom = P(2.5, 5.5);
        CGeometry2D.CPoint oTo = P(8.5, 5.5);
        Assert.False(m_oNavigate.CheckAbleCross(oFrom, oTo, true));

        List<CGeometry2D.CPoint> oPath = _Path(oFrom, oTo);

        // A detour needs at least one turn point plus the goal, and the last point must be the
        // target to 3 decimals.
        Assert.True(oPath.Count >= 2, "the way around needs a turn");
        Assert.Equal(8.5, oPath[oPath.Count - 1].x, 3);
        Assert.Equal(5.5, oPath[oPath.Count - 1].y, 3);
        _AssertWalkable(oFrom, oPath);
    }

    [Fact]
    public void NoPathThroughAWall()
    {
        // Closes every cell of column x = 5, from y 0 to 9: a full wall splitting the grid into a
        // west and an east half.
        _Grid(5, 0, 5, 1, 5, 2, 5, 3, 5, 4, 5, 5, 5, 6, 5, 7, 5, 8, 5, 9);

        Assert.Empty(_Path(P(2.5, 5.5), P(8.5, 5.5)));
        Assert.False(m_oNavigate.ReachAble(P(2.5, 5.5), P(8.5, 5.5)));
        // A point on the same side stays reachable, so the false result above comes from the wall
        // and not from the start point.
        Assert.True(m_oNavigate.ReachAble(P(2.5, 5.5), P(2.5, 1.5)));
    }

    [Fact]
    public void MoveByDirectionStopsAtAWall()
    {
        _Grid(5, 0, 5, 1, 5, 2, 5, 3, 5, 4, 5, 5, 5, 6, 5, 7, 5, 8, 5, 9);
        List<CGeometry2D.CPoint> oPath;

        // 90 degrees is along +x; the wall stops the walk in front of it.
        bool bMoved = m_oNavigate.FindPathByDir(P(2.5, 5.5), 90.0, out oPath, 5, 5);

        Assert.True(bMoved);
        Assert.NotEmpty(oPath);
        // x = 5.0 is the near edge of the wall column, so every point of the walk must stay west
        // of it.
        foreach (CGeometry2D.CPoint p in oPath)
        {
            Assert.True(p.x < 5.0, "walked into the wall");
        }
    }
}

/// <summary>
/// A PVE room map played through CCore as the program runs it: the core starts on the shipped
/// data, logs in and enters map 101 against the game-server stand-in, and the test does what the
/// client does around it (hands over the walk grid when the map loads, marks each unit's view as
/// built, starts the mission, pumps frames).
/// </summary>
[Collection("scene")]
public class SceneFlowTests : IDisposable
{
    /// <summary>
    /// MAP_ID is the map entered unless a test names another. The role IDs are the ones the tests
    /// expect for the entered hero and for the room's NPCs.
    /// </summary>
    private const ushort MAP_ID = 101;
    private const uint HERO_ROLE = 1001;
    private const uint NPC_ROLE = 2001;

    private class CallBack : TestCallBack
    {
        /// <summary>
        /// Move events in the order the core reports them; tests search it for NPCs that run and
        /// for where each move ends.
        /// </summary>
        public readonly List<CMoveToEvent> m_oMoves = new List<CMoveToEvent>();

        /// <summary>
        /// The map has loaded: its walk grid goes to the scene, 10 x 10 metres with a wall at x = 5
        /// that has a gap at y = 4..5 (where the room's door stands).
        /// </summary>
        public override void OnEnterScene(ulong qwSceneID, ushort wMapID)
        {
            bool[,] oGrid = new bool[10, 10];
            for (int x = 0; x < 10; x++)
            {
                for (int y = 0; y < 10; y++)
                {
                    // For example, (5, 3) is closed while (5, 4) and (5, 5) are open, and every
                    // other column is fully open.
                    oGrid[x, y] = (x != 5 || y == 4 || y == 5);
                }
            }
            // The callback reaches the scene through the singleton, because this callback object
            // is created before the core exists.
            CSingletonCore.Instance().Core.Scene.SetMapData(oGrid, 1, 0f, 0f, 0f);
        }

        public override void OnAfterEnterScene(ulong qwSceneID, ushort wMapID)
        {
            // Done at this point, where the client would start the mission once entry has
            // finished.
            CSingletonCore.Instance().Core.Scene.MissionStart = true;
        }

        public override void HandleEvent(CEvent poEvent)
        {
            if (poEvent.EventType == EEventType.EVENT_NEW_UNIT)
            {
                poEvent.Entity.UnityHasInit = true;
            }
            else if (poEvent.EventType == EEventType.EVENT_MOVETO)
            {
                // Only move events are kept; the cast relies on EVENT_MOVETO events being
                // CMoveToEvent.
                m_oMoves.Add((CMoveToEvent)poEvent);
            }
        }

        /// <summary>
        /// Tables the data set does not ship read as empty tables.
        /// </summary>
        public override string ReadFile(string strPath)
        {
            if (File.Exists(strPath))
            {
                return File.ReadAllText(strPath);
            }
            if (strPath.Contains("/Tables/") && strPath.EndsWith(".txt") && !strPath.Contains("/ai/"))
            {
                return "empty\r\nx\r\n";
            }
            return null;
        }

        /// <summary>
        /// Overrides the base class, which reads from disk, so every octets read fails in these
        /// tests.
        /// </summary>
        public override bool ReadOctetsFile(string strFilePath, IOctetsStream roOctetsStream) { return false; }
    }

    private readonly CGameServer m_oServer = new CGameServer();
    private readonly CallBack m_oCallBack = new CallBack();
    private readonly List<uint> m_oServerProtocols = new List<uint>();
    private readonly string m_strResDir;
    private readonly CCore m_oCore;

    public SceneFlowTests()
    {
        m_oServer.Log = s => { };
        // The handler is attached before Start, so frames from the very start are recorded.
        m_oServer.OnGameFrame += (qwSessionID, dwProtocolID, dwSeq) => { lock (m_oServerProtocols) { m_oServerProtocols.Add(dwProtocolID); } };
        m_oServer.Start(0);

        // The trailing "/" stays part of m_strResDir, the resource root handed to the table
        // manager and to the core.
        m_strResDir = Path.Combine(Path.GetTempPath(), "scenetests-" + Guid.NewGuid().ToString("N")) + "/";
        CopyShipped(m_strResDir);
        WriteServerList(m_strResDir, m_oServer.Port);
        m_oServer.LoadTables(m_strResDir);

        CTableMgr oTableMgr = new CTableMgr();
        Assert.True(oTableMgr.Init(m_strResDir, m_oCallBack, false, string.Empty, true));
        // Lua is not part of these tests (build mode); everything else starts as in the client.
        IEnumerator oInit = CSingletonCore.Instance().Init(oTableMgr, m_strResDir, m_oCallBack, (uint)Environment.TickCount, true, true);
        // Init is an enumerator; stepping it to the end here runs the whole start-up at once,
        // since no frame loop drives it.
        while (oInit.MoveNext())
        {
        }
        // The core is read back from the singleton, which Init has filled.
        m_oCore = CSingletonCore.Instance().Core;
        Assert.NotNull(m_oCore.MessageDispatcher);
    }

    public void Dispose()
    {
        CSingletonCore.Instance().UnInit();
        m_oServer.Stop();
        Directory.Delete(m_strResDir, true);
    }

    private void _LogIn()
    {
        Assert.True(m_oCore.LoginAccount(1, "scenes", "token", string.Empty, "pc", "mac", 0));
        // Login counts as done once the account has a nonzero ID; Pump waits up to its default 5
        // seconds.
        Assert.True(Pump(m_oCore, () => m_oCore.Account != null && m_oCore.Account.GetAccountID() != 0), "no login");
    }

    private void _Enter(ushort wMapID = MAP_ID, EnterSceneInfo oInfo = null)
    {
        // _Enter always logs in first and always adds HERO_ROLE to the team, even to an
        // EnterSceneInfo passed in by the caller.
        _LogIn();
        if (oInfo == null)
        {
            oInfo = new EnterSceneInfo();
        }
        oInfo.m_oVecHeroID.Add(HERO_ROLE);
        Assert.True(m_oCore.EnterScene(wMapID, oInfo));
        // Entry counts as done only when the scene exists, there is a current hero, and the scene
        // contains that hero.
        Assert.True(Pump(m_oCore, () => m_oCore.Scene != null && m_oCore.Account.CurHero != null && m_oCore.Scene.IsExist(m_oCore.Account.CurHero)), "not in the scene");
    }

    private List<CUnit> _LivingNpcs()
    {
        List<CUnit> oNpcs = new List<CUnit>();
        foreach (CUnit pUnit in m_oCore.Scene.GetAllUnits())
        {
            // A unit whose HP has just been set to 0 still counts as living here until the core
            // changes its state to EUS_DEAD.
            if (pUnit.UnitType == EUnitType.EUT_NPC && pUnit.UnitState != EUnitState.EUS_DEAD)
            {
                oNpcs.Add(pUnit);
            }
        }
        return oNpcs;
    }

    private static void _Kill(List<CUnit> oUnits)
    {
        foreach (CUnit pUnit in oUnits)
        {
            // HP is written straight to 0 instead of dealing damage; callers then pump the loop so
            // the core acts on it.
            IAttributes oAttr = pUnit.GetComponent(EUnitComponentType.Attribute) as IAttributes;
            oAttr[EAttribute.ATTR_HP] = 0;
        }
    }

    [Fact]
    public void EnteringTheMapSpawnsTheFirstWaveAndItsAiRunsAtTheHero()
    {
        _Enter();
        CUnit pHero = m_oCore.Account.CurHero;
        Assert.Equal(HERO_ROLE, pHero.RoleItem.ID);
        // The hero starts at x 2.5, west of the wall, and the NPCs below start at x 8.5, east of
        // it.
        Assert.Equal(2.5f, pHero.Position.Coordinate.m_fX);
        Assert.IsType<CRoomSceneController>(m_oCore.Scene.SceneController);

        Assert.True(Pump(m_oCore, () => _LivingNpcs().Count == 2), "first wave missing");
        CRoomSceneController pRoom = (CRoomSceneController)m_oCore.Scene.SceneController;
        Assert.Equal(0, pRoom.GetCurGroupIndex());
        foreach (CUnit pNpc in _LivingNpcs())
        {
            Assert.Equal(NPC_ROLE, pNpc.RoleItem.ID);
            Assert.Equal(8.5f, pNpc.Position.Coordinate.m_fX);
            Assert.Equal(EAiType.EAT_NPC, pNpc.UnitAiMgr.AiType);
        }

        // Each NPC's AI picks the hero and runs at it.
        Assert.True(Pump(m_oCore, () =>
        {
            int nRunning = 0;
            foreach (CUnit pNpc in _LivingNpcs())
            {
                // Each NPC is counted once if any recorded move of it is a run, however many run
                // events it has.
                if (m_oCallBack.m_oMoves.Exists(e => e.Entity == pNpc && e.MoveState == EMoveState.MOVE_STATE_RUN))
                {
                    nRunning++;
                }
            }
            return nRunning == 2;
        }), "the wave does not move");
        foreach (CMoveToEvent oMove in m_oCallBack.m_oMoves)
        {
            if (oMove.Entity.UnitType != EUnitType.EUT_NPC)
            {
                continue;
            }
            // Each NPC move must end nearer the hero than the NPC's birth point. For example, a
            // birth point 6 m from the hero needs a destination under 6 m from the hero.
            double dBefore = CGeometry2D.Distance(oMove.Entity.BirthPos, pHero.Position.Coordinate);
            double dAfter = CGeometry2D.Distance(oMove.DstPos, pHero.Position.Coordinate);
            Assert.True(dAfter < dBefore, "moves away from the hero");
        }
    }

    [Fact]
    public void KillingAWaveOpensTheNextAndClearingTheMapWins()
    {
        int nWins = 0;
        int nFails = 0;
        _Enter();
        m_oCore.MessageDispatcher.AddHandler(MessageType.SuccessCampaign, m => nWins++);
        m_oCore.MessageDispatcher.AddHandler(MessageType.FailCampaign, m => nFails++);
        CRoomSceneController pRoom = (CRoomSceneController)m_oCore.Scene.SceneController;

        Assert.True(Pump(m_oCore, () => _LivingNpcs().Count == 2), "first wave missing");
        List<CUnit> oFirstWave = _LivingNpcs();
        // One NPC left alive holds the wave.
        _Kill(oFirstWave.GetRange(0, 1));
        // Pumps for a fixed 800 ms with a condition that is never true, giving the wave time to
        // react to one death.
        Pump(m_oCore, () => false, 800);
        Assert.False(pRoom.RegionClear(0, 0));
        Assert.Equal(0, pRoom.GetCurGroupIndex());
        Assert.Single(_LivingNpcs());
        _Kill(oFirstWave);
        // The region counts as clear only once both NPCs of the first wave are dead, and that
        // alone is not yet a win.
        Assert.True(Pump(m_oCore, () => pRoom.RegionClear(0, 0)));
        Assert.False(pRoom.Win);

        // The second wave is a single NPC at (8.5, 7.5).
        Assert.True(Pump(m_oCore, () => _LivingNpcs().Count == 1), "second wave missing");
        Assert.Equal(1, pRoom.GetCurGroupIndex());
        CUnit pLast = _LivingNpcs()[0];
        Assert.Equal(7.5f, pLast.Position.Coordinate.m_fZ);
        Assert.DoesNotContain(pLast, oFirstWave);
        Assert.Equal(0, nWins);

        _Kill(_LivingNpcs());
        Assert.True(Pump(m_oCore, () => nWins == 1), "no win");
        Assert.True(pRoom.Win);
        Assert.Equal(0, nFails);
        // Clearing the whole map here is worth one star.
        Assert.Equal(1u, pRoom.GetRewardStar());
        // The finish screen then reports the mission with its stars.
        Assert.True(m_oCore.GetCampaign().FinishMission());
    }

    [Fact]
    public void AllHeroesDeadFailsTheMapOnce()
    {
        int nWins = 0;
        int nFails = 0;
        _Enter();
        m_oCore.MessageDispatcher.AddHandler(MessageType.SuccessCampaign, m => nWins++);
        m_oCore.MessageDispatcher.AddHandler(MessageType.FailCampaign, m => nFails++);
        CRoomSceneController pRoom = (CRoomSceneController)m_oCore.Scene.SceneController;
        Assert.True(Pump(m_oCore, () => _LivingNpcs().Count == 2), "first wave missing");

        // Killing the single entered hero leaves no hero alive.
        _Kill(new List<CUnit> { m_oCore.Account.CurHero });
        Assert.True(Pump(m_oCore, () => nFails == 1), "no fail");
        Assert.False(pRoom.Win);
        Assert.Equal(0u, pRoom.GetRewardStar());

        // The fight is over: a late win changes nothing.
        pRoom.OnWinCampaign();
        Pump(m_oCore, () => false, 300);
        Assert.Equal(0, nWins);
        Assert.False(pRoom.Win);
    }

    [Fact]
    public void AClosedRoomDoorBlocksItsGapUntilOpened()
    {
        _Enter();
        CRoomSceneController pRoom = (CRoomSceneController)m_oCore.Scene.SceneController;
        CNavigate oNavigate = m_oCore.Scene.GetNavigate();
        // Both points lie at y 4.5, inside the gap rows 4 and 5, so they can reach each other only
        // through the door's gap.
        CGeometry2D.CPoint oWest = new CGeometry2D.CPoint(2.5, 4.5);
        CGeometry2D.CPoint oEast = new CGeometry2D.CPoint(8.5, 4.5);
        Assert.True(oNavigate.ReachAble(oWest, oEast));

        pRoom.CloseDoor(0);
        // The closed door blocks the gap, and the wall leaves no other way round.
        Assert.False(oNavigate.ReachAble(oWest, oEast));
        // Closing again leaves the one door in place.
        pRoom.CloseDoor(0);

        pRoom.OpenDoor(0);
        Assert.True(oNavigate.ReachAble(oWest, oEast));
    }

    [Fact]
    public void OfflineArenaBuildsTheEnemyTeamAndEndsWhenItIsDead()
    {
        int nWins = 0;
        // Map 102 is entered as the offline arena, with no enemy named.
        _Enter(102);
        m_oCore.MessageDispatcher.AddHandler(MessageType.SuccessCampaign, m => nWins++);

        // The server's enemy: another account with the hero team.
        CArenaSceneController pArena = Assert.IsType<CArenaSceneController>(m_oCore.Scene.SceneController);
        CUnit pHero = m_oCore.Account.CurHero;
        Assert.Single(pArena.BattleHeros);
        CUnit pEnemy = pArena.BattleHeros[0];
        Assert.True(m_oCore.Scene.IsExist(pEnemy));
        Assert.NotEqual(pHero.AccountID, pEnemy.AccountID);
        Assert.Equal(HERO_ROLE, pEnemy.RoleItem.ID);
        Assert.False(pArena.IsRevenge);
        Assert.Equal(8.5f, pEnemy.Position.Coordinate.m_fX);
        Assert.Equal(EBattleRelation.BATTLE_RELATION_OPPOSITE, pHero.GetRelation(pEnemy));
        // Both sides fight by themselves.
        Assert.Equal(EAiType.EAT_ARENAAUTO, pHero.UnitAiMgr.AiType);
        Assert.Equal(EAiType.EAT_ARENAAUTO, pEnemy.UnitAiMgr.AiType);
        Assert.False(pArena.IsAllEnemyDead());

        _Kill(pArena.BattleHeros);
        Assert.True(Pump(m_oCore, () => nWins == 1), "no win");
        Assert.True(pArena.IsAllEnemyDead());
        // The arena result reaches the server as PtcC2GReq_FinishArena once the enemy team is
        // dead.
        Assert.True(Pump(m_oCore, () => { lock (m_oServerProtocols) { return m_oServerProtocols.Contains(PtcC2GReq_FinishArena.PROTOCOL_TYPE); } }), "arena result not sent");
    }

    [Fact]
    public void RevengeFightsTheNamedEnemyAndReportsARevengeResult()
    {
        // As ArenaProcessor.StartRevenge names the enemy, on its map.
        EnterSceneInfo oInfo = new EnterSceneInfo();
        // The named enemy account must come back as the single battle hero.
        oInfo.m_qwEnemyAccountID = 99;
        _Enter(59, oInfo);
        CArenaSceneController pArena = Assert.IsType<CArenaSceneController>(m_oCore.Scene.SceneController);
        Assert.True(pArena.IsRevenge);
        Assert.Equal(99ul, Assert.Single(pArena.BattleHeros).AccountID);

        _Kill(new List<CUnit> { m_oCore.Account.CurHero });
        Assert.True(Pump(m_oCore, () => { lock (m_oServerProtocols) { return m_oServerProtocols.Contains(PtcC2GReq_FinishRevenge.PROTOCOL_TYPE); } }), "revenge result not sent");
        // A revenge fight reports only the revenge result, never the plain arena one.
        Assert.DoesNotContain(PtcC2GReq_FinishArena.PROTOCOL_TYPE, m_oServerProtocols);
    }

    [Fact]
    public void TaoHuaFightsTheListedEnemyOfItsHalf()
    {
        _LogIn();
        TaoHuaProcessor oTaoHua = m_oCore.GetTaoHua();
        Assert.True(oTaoHua.EnterTaoHua());
        // The enemy list counts as loaded once index 9 returns an enemy, that is, at least ten
        // entries.
        Assert.True(Pump(m_oCore, () => oTaoHua.GetEnemyByIndex(9) != null), "no enemy list");

        // The first five stages fight the first five enemies.
        List<uint> oTeam = new List<uint> { HERO_ROLE };
        // Stage 5 is refused while stage 1 is accepted.
        Assert.False(oTaoHua.StartTaoHua(0, oTeam, 5));
        Assert.True(oTaoHua.StartTaoHua(0, oTeam, 1));
        CArenaSceneController pArena = null;
        Assert.True(Pump(m_oCore, () => m_oCore.Scene != null && (pArena = m_oCore.Scene.SceneController as CArenaSceneController) != null && pArena.BattleHeros.Count == 1), "no enemy");
        CUnit pEnemy = pArena.BattleHeros[0];
        // Stage 1 fights the enemy at index 1 of the list.
        Assert.Equal(oTaoHua.GetEnemyByIndex(1).m_qwAccountID, pEnemy.AccountID);
        // The enemy fights by itself; the player's heroes as the map's AI state says.
        Assert.Equal(EAiType.EAT_ARENAAUTO, pEnemy.UnitAiMgr.AiType);
        Assert.NotEqual(EAiType.EAT_ARENAAUTO, m_oCore.Account.BattleHeros[0].UnitAiMgr.AiType);
    }
}
