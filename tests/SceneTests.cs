using System.Collections.Generic;
using GameCore;
using Xunit;

/// <summary>
/// Navigation over a scene's walk grid, built the way CScene.SetMapData builds it: CBlockInfo.Init
/// hands out the navigator and the dynamic block proxy that doors use.
/// </summary>
public class SceneTests
{
    private CNavigate m_oNavigate;
    private CDynamicBlockProxy m_oDynamic;
    private CBlockInfo m_oBlockInfo = new CBlockInfo();

    /// <summary>
    /// An open 10 x 10 grid, one cell per metre, with the given cells blocked.
    /// </summary>
    private void _Grid(params int[] oBlocked)
    {
        bool[,] oMap = new bool[10, 10];
        for (int x = 0; x < 10; x++)
        {
            for (int y = 0; y < 10; y++)
            {
                oMap[x, y] = true;
            }
        }
        for (int i = 0; i + 1 < oBlocked.Length; i += 2)
        {
            oMap[oBlocked[i], oBlocked[i + 1]] = false;
        }
        m_oBlockInfo.Init(null, out m_oDynamic, out m_oNavigate, oMap, 1, 0f, 0f, 0f);
    }

    private static CGeometry2D.CPoint P(double x, double y)
    {
        return new CGeometry2D.CPoint(x, y);
    }

    private List<CGeometry2D.CPoint> _Path(CGeometry2D.CPoint oFrom, CGeometry2D.CPoint oTo)
    {
        List<CGeometry2D.CPoint> oPath;
        m_oNavigate.FindPath(oFrom, oTo, out oPath, true);
        List<CGeometry2D.CPoint> oCopy = new List<CGeometry2D.CPoint>();
        foreach (CGeometry2D.CPoint p in oPath)
        {
            oCopy.Add(P(p.x, p.y));
        }
        return oCopy;
    }

    private void _AssertWalkable(CGeometry2D.CPoint oFrom, List<CGeometry2D.CPoint> oPath)
    {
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
        _Grid(5, 5);
        CGeometry2D.CPoint oFrom = P(2.5, 5.5);
        CGeometry2D.CPoint oTo = P(8.5, 5.5);
        Assert.False(m_oNavigate.CheckAbleCross(oFrom, oTo, true));

        List<CGeometry2D.CPoint> oPath = _Path(oFrom, oTo);

        Assert.True(oPath.Count >= 2, "the way around needs a turn");
        Assert.Equal(8.5, oPath[oPath.Count - 1].x, 3);
        Assert.Equal(5.5, oPath[oPath.Count - 1].y, 3);
        _AssertWalkable(oFrom, oPath);
    }

    [Fact]
    public void NoPathThroughAWall()
    {
        _Grid(5, 0, 5, 1, 5, 2, 5, 3, 5, 4, 5, 5, 5, 6, 5, 7, 5, 8, 5, 9);

        Assert.Empty(_Path(P(2.5, 5.5), P(8.5, 5.5)));
        Assert.False(m_oNavigate.ReachAble(P(2.5, 5.5), P(8.5, 5.5)));
        Assert.True(m_oNavigate.ReachAble(P(2.5, 5.5), P(2.5, 1.5)));
    }

    [Fact]
    public void ClosedDoorBlocksTheGapUntilOpened()
    {
        // A wall at x = 5 with a gap at y = 4..5; the door fills the gap.
        _Grid(5, 0, 5, 1, 5, 2, 5, 3, 5, 6, 5, 7, 5, 8, 5, 9);
        CGeometry2D.CPoint oFrom = P(2.5, 4.5);
        CGeometry2D.CPoint oTo = P(8.5, 4.5);
        Assert.True(m_oNavigate.ReachAble(oFrom, oTo));

        CMouldBlock oDoor = m_oDynamic.CreateBoundBoxMouldBlock(5.5, 5.0, 1.0, 2.0, 0.0);
        uint dwDoor = m_oDynamic.AddMouldBlock(oDoor, 4, 4, new CIndex(5, 5));
        Assert.NotEqual(0u, dwDoor);
        Assert.True(m_oDynamic.IsOnDynamicBlock(5, 4));
        Assert.True(m_oDynamic.IsOnDynamicBlock(5, 5));
        Assert.False(m_oNavigate.ReachAble(oFrom, oTo));
        // Without dynamic blocks the static grid still has the gap.
        Assert.True(m_oNavigate.IsBlockByDynamicBlock(oFrom, oTo));

        Assert.True(m_oDynamic.ReleaseDynamicMouldBlock(dwDoor));
        Assert.False(m_oDynamic.ReleaseDynamicMouldBlock(dwDoor));
        Assert.True(m_oNavigate.ReachAble(oFrom, oTo));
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
        foreach (CGeometry2D.CPoint p in oPath)
        {
            Assert.True(p.x < 5.0, "walked into the wall");
        }
    }
}
