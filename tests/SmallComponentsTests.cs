/*
 * Exercises small components one at a time: JustifiedGridLayoutGroup's placement of full and
 * partial rows, Spin, DestroyAfterSeconds, DestroyOnLoad and DontDestroyME, RewindTimer's label
 * and Particle2D's sorting layer. Each test builds bare objects, advances Host frames and checks
 * the result, and the grid cases are worked through in their comments.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SmallComponentsTests : TestBase
{
    // Cells laid out centred in three columns of a panel 300 high.
    static RectTransform[] Grid(int count, float width, Vector2 cellSize, float spacing = 0, GridLayoutGroup.Corner corner = 0)
    {
        GameObject grid = new GameObject("Grid", typeof(RectTransform));
        ((RectTransform)grid.transform).sizeDelta = new Vector2(width, 300);
        var layout = grid.AddComponent<JustifiedGridLayoutGroup>();
        layout.constraint = GridLayoutGroup.Constraint.FixedColumnCount;
        layout.constraintCount = 3;
        layout.cellSize = cellSize;
        layout.spacing = new Vector2(spacing, spacing);
        // The default corner of 0 is UpperLeft.
        layout.startCorner = corner;
        layout.childAlignment = TextAnchor.UpperCenter;
        var cells = new RectTransform[count];
        for (int i = 0; i < count; i++)
        {
            GameObject cell = new GameObject("Cell" + i, typeof(RectTransform));
            cell.transform.SetParent(grid.transform, false);
            cells[i] = (RectTransform)cell.transform;
        }
        // One frame lets the layout group place the cells before they are read.
        Host.Frame();
        return cells;
    }

    [Fact]
    public void JustifiedGridAlignsThePartialLastRowByItself()
    {
        var cells = Grid(4, 300, new Vector2(50, 50));
        // The full row of three is centred as a block: 75 + 25 for the first cell.
        Assert.Equal(100, cells[0].anchoredPosition.x, 3);
        Assert.Equal(200, cells[2].anchoredPosition.x, 3);
        // Rows are 50 high from the top, so the first row's centres sit at -25 and the second
        // row's at -75.
        Assert.Equal(-25, cells[0].anchoredPosition.y, 3);
        // The last row's single cell is centred alone, one row down.
        Assert.Equal(150, cells[3].anchoredPosition.x, 3);
        Assert.Equal(-75, cells[3].anchoredPosition.y, 3);
        // The partial row's cell keeps a top-left anchor.
        Assert.Equal(Vector2.up, cells[3].anchorMin);
    }

    [Fact]
    public void JustifiedGridMirrorsThePartialLastRowWithinItselfFromTheRight()
    {
        var cells = Grid(8, 340, new Vector2(100, 50), 10, GridLayoutGroup.Corner.UpperRight);
        // Full rows run right to left from 10: the first cell at 10 + 220 + 50.
        Assert.Equal(280, cells[0].anchoredPosition.x, 3);
        // The last row's two cells, 210 wide, centred from 65, also run right to left.
        Assert.Equal(225, cells[6].anchoredPosition.x, 3);
        // Traced: cell 6 sits at 65 + 110 + 50 = 225, and cell 7 at 65 + 50 = 115.
        Assert.Equal(115, cells[7].anchoredPosition.x, 3);
    }

    [Fact]
    public void SpinTurnsClockwiseByScaledTime()
    {
        var spin = new GameObject("Spinner").AddComponent<Spin>();
        spin.AngularVelocity = 90;
        Host.Run(1);
        // Clockwise at 90 degrees per second gives -90 after one second, which eulerAngles reads
        // back as 270.
        Assert.Equal(270, spin.transform.eulerAngles.z, 1);
        // With the time scale at zero, the angle must not change.
        Time.timeScale = 0;
        Host.Run(1);
        Assert.Equal(270, spin.transform.eulerAngles.z, 1);
    }

    [Fact]
    public void DestroyAfterSecondsWaitsForItsDelayAndTheCameraToLoseIt()
    {
        // Tagged MainCamera so Camera.main returns it.
        GameObject camera = new GameObject("Camera", typeof(Camera)) { tag = "MainCamera" };
        GameObject cloud = new GameObject("Cloud", typeof(SpriteRenderer));
        cloud.transform.position = new Vector3(0, 0, 10);
        var mover = cloud.AddComponent<DestroyAfterSeconds>();
        // Asks for removal after a 1 second delay, moving along Vector3.right.
        mover.DestroyAfter(1, true, Vector3.right);
        Host.Run(0.5f);
        cloud.transform.position = new Vector3(500, 0, 10);
        // Out of view at 0.9 seconds, still inside the delay.
        Host.Run(0.4f);
        Assert.True(cloud, "kept before its delay even out of view");
        cloud.transform.position = new Vector3(0, 0, 10);
        Host.Run(1);
        Assert.True(cloud, "kept while in view");
        Assert.True(cloud.transform.position.x > 0, "it moves along its direction");
        cloud.transform.position = new Vector3(500, 0, 10);
        Host.Frame();
        // Past its delay and out of view, it is gone after one frame.
        Assert.False(cloud);
    }

    [Fact]
    public void DestroyOnLoadAndDontDestroyMeOverASceneLoad()
    {
        GameObject gone = new GameObject("Gone", typeof(DestroyOnLoad));
        GameObject kept = new GameObject("Kept", typeof(DontDestroyME));
        Host.Frame();
        // DestroyOnLoad removes its object within the first frame, before any scene load.
        Assert.False(gone);
        SceneManager.LoadScene("Next");
        Host.Frame();
        // DontDestroyME keeps its object across the load of the scene named Next.
        Assert.True(kept);
    }

    [Fact]
    public void RewindTimerShowsTheTimeLeftFromTheAnimatorState()
    {
        GameObject go = Inactive("Rewind", typeof(Animator), typeof(TextMeshProUGUI), typeof(RewindTimer));
        var animator = go.GetComponent<Animator>();
        // A 3 second state at normalized time 1.25, which RewindTimer turns into the text checked
        // below.
        animator.State = new AnimatorStateInfo { length = 3, normalizedTime = 1.25f };
        // Both private fields are set before activation so the component has them when it starts.
        Set(go.GetComponent<RewindTimer>(), "rewindAnim", animator);
        Set(go.GetComponent<RewindTimer>(), "timerText", go.GetComponent<TextMeshProUGUI>());
        go.SetActive(true);
        Host.Frame();
        Assert.Equal("00:00:02:50", go.GetComponent<TextMeshProUGUI>().text);
    }

    [Fact]
    public void Particle2DDrawsOnTheModalSortingLayer()
    {
        GameObject fx = new GameObject("Fx", typeof(ParticleSystem), typeof(Renderer), typeof(Particle2D));
        Host.Frame();
        // After one frame, the renderer must be on the Modal sorting layer.
        Assert.Equal(SortingLayer.NameToID("Modal"), fx.GetComponent<Renderer>().sortingLayerID);
    }
}
