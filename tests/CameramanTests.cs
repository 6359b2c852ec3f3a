/*
 * Builds camera rigs from components on fresh objects and checks how targets combine, by axis
 * splitting, clamping and line projection. It also checks how each positioner moves the main
 * camera as Host advances frames or time. Rig writes private fields, At wraps a placed transform
 * in a target, and Camera tags the object MainCamera so its CameraBehaviour follows the
 * positioner.
 */
using Cameraman;
using Logic;
using UnityEngine;
using Xunit;

public class CameramanTests : TestBase
{
    // A component on its own object, with its fields set.
    static T Rig<T>(params object[] fields) where T : Component
    {
        T c = new GameObject(typeof(T).Name).AddComponent<T>();
        // Arguments alternate between field name and value, so their count must be even; each pair
        // is written with Set.
        for (int i = 0; i < fields.Length; i += 2) Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    // A target on a transform placed as given.
    static CameraTransformTarget At(Vector3 position, Vector3 euler = default)
    {
        Transform point = new GameObject("Point").transform;
        point.position = position;
        point.rotation = Quaternion.Euler(euler);
        return Rig<CameraTransformTarget>("target", point);
    }

    // The main camera, run by a CameraBehaviour.
    static Camera Camera(CameraPositioner positioner)
    {
        GameObject camera = Rig<CameraBehaviour>("positioner", positioner).gameObject;
        camera.tag = "MainCamera";
        return camera.AddComponent<Camera>();
    }

    static void Near(Vector3 expected, Vector3 actual) { Assert.True(Vector3.Distance(expected, actual) < 1e-4f, expected + " != " + actual); }

    [Fact]
    public void CameraFollowsAChainOfTargets()
    {
        var player = At(Vector3.zero);
        var rail = Rig<CameraLinearTarget>("target", player, "lineReference", At(Vector3.zero, new Vector3(0, 90, 0)));
        var split = Rig<CameraAxisSplitterTarget>("targetA", rail, "targetAAxis", Axis.X, "targetB", At(new Vector3(0, 2, -10)), "targetBAxis", Axis.Y | Axis.Z);
        var clamp = Rig<CameraClampTarget>("target", split, "axis", Axis.X, "maxX", 10f);
        Transform camera = Camera(Rig<CameraReferencePositioner>("target", clamp)).transform;
        // The rail's reference is turned 90 degrees about Y, so its line runs along +X. The player
        // at (4,7,3) projects to (4,0,0), and the splitter keeps that X while taking Y and Z from
        // (0,2,-10), which gives (4,2,-10). Later, an X of 25 is clamped to maxX 10.
        player.target.position = new Vector3(4, 7, 3);
        Host.Frame();
        Near(new Vector3(4, 2, -10), camera.position);
        player.target.position = new Vector3(25, 1, 0);
        Host.Frame();
        Near(new Vector3(10, 2, -10), camera.position);
    }

    [Fact]
    public void TransitionActionSwitchesTheMainCameraToItsPositioner()
    {
        var orbit = Rig<CameraInputPositioner>("target", At(new Vector3(1, 2, 3)));
        Transform camera = Camera(null).transform;
        // The action is added inactive so its context is set before activation runs it and
        // switches the camera to the orbit.
        GameObject script = Inactive("Script", typeof(CameraTransitionAction));
        Set(script.GetComponent<CameraTransitionAction>(), "context", new CameraTransitionContext { positioner = orbit });
        script.SetActive(true);
        Host.Run(0.05f);
        // Init took the default orientation (180, 60, 0) at the default distance 4.
        Near(Quaternion.Euler(180, 60, 0) * new Vector3(0, 0, 4) + new Vector3(1, 2, 3), camera.position);
    }

    [Fact]
    public void TargetsOverrideByOrderClampPerAxisAndProjectInEitherSpace()
    {
        var split = Rig<CameraAxisSplitterTarget>(
            "targetA", At(Vector3.one, new Vector3(10, 20, 30)), "targetAAxis", Axis.X | Axis.Y | Axis.Z,
            "targetB", At(new Vector3(2, 2, 2), new Vector3(0, 50, 0)), "targetBAxis", Axis.Y | Axis.Z,
            "targetC", At(new Vector3(3, 3, 3), new Vector3(0, 0, 70)), "targetCAxis", Axis.Z);
        // Each later target overrides its own axes: X 1 from A, Y 2 from B and Z 3 from C.
        // Orientation combines the same way, giving pitch 10, yaw 50 and roll 70.
        Near(new Vector3(1, 2, 3), split.GetPosition());
        Assert.True(Quaternion.Euler(10, 50, 70) == split.GetOrientation());

        var clamp = Rig<CameraClampTarget>("axis", Axis.X | Axis.Y, "maxX", 10f, "maxY", 10f, "minZ", 1f, "maxZ", 1f);
        Near(Vector3.zero, clamp.GetPosition());
        Assert.True(Quaternion.identity == clamp.GetOrientation());
        // Position and angles share the limits. X -5 rises to 0, the unset minimum, and Y 20 falls
        // to 10, while Z 7 is not a clamped axis and passes. Yaw 90 becomes 10, and pitch -5 holds
        // once minX is -10.
        clamp.target = At(new Vector3(-5, 20, 7), new Vector3(0, 90, 0));
        Near(new Vector3(0, 10, 7), clamp.GetPosition());
        Assert.True(Quaternion.Euler(0, 10, 0) == clamp.GetOrientation());
        clamp.target = At(Vector3.zero, new Vector3(-5, 0, 0));
        clamp.minX = -10;
        Assert.True(Quaternion.Euler(-5, 0, 0) == clamp.GetOrientation());

        var line = Rig<CameraLinearTarget>("target", At(new Vector3(3, 1, 5)), "lineReference", At(Vector3.zero, new Vector3(0, 90, 0)), "offset", new Vector3(0, 0, 2));
        // The target (3,1,5) projects onto the +X line at (3,0,0), and the World-space offset adds
        // (0,0,2).
        Near(new Vector3(3, 0, 2), line.GetPosition());
        // In Self space the offset turns with the line (forward is +X) and by itself as angles.
        line.space = Space.Self;
        Assert.True(Vector3.Distance(new Vector3(5, 0.07f, 0), line.GetPosition()) < 0.01f);
    }

    [Fact]
    public void FramePositionerBacksOffUntilBothTargetsAreInView()
    {
        var targets = new CameraTarget[] { At(new Vector3(-4, -1, 0)), At(new Vector3(4, 2, 0)) };
        Camera camera = Camera(Rig<CameraFramePositioner>("frameTargets", targets, "direction", At(Vector3.zero)));
        camera.fieldOfView = 45;
        camera.aspect = 1;
        Host.Frame();
        foreach (CameraTarget target in targets)
        {
            Vector3 view = camera.WorldToViewportPoint(target.GetPosition());
            // Positive depth and viewport coordinates strictly inside 0 to 1 mean the target lies
            // within the 45 degree square view.
            Assert.True(view.z > 0 && view.x > 0 && view.x < 1 && view.y > 0 && view.y < 1, view.ToString());
        }
    }

    [Fact]
    public void DeadZoneFreezesOnASharpTurnThenEasesBack()
    {
        var player = At(Vector3.zero);
        Transform camera = Camera(Rig<CameraWorldDeadZonePositioner>("target", player, "deadZoneTarget", player)).transform;
        float Step(float x) { player.target.position = new Vector3(x, 0, 0); Host.Frame(); return camera.position.x; }
        // The camera tracks the target out to 2, then holds at 2 while the target turns back
        // through 1 to 0.
        Assert.Equal(new float[] { 0, 1, 2, 2, 2 }, new[] { Step(0), Step(1), Step(2), Step(1), Step(0) });
        // Past the dead zone's 5 units it eases toward the target over reachTime.
        Assert.InRange(Step(-4), 1, 1.9f);
        Host.Run(0.3f);
        Assert.Equal(-4, camera.position.x, 4);
    }

    [Fact]
    public void PanPushesAtEachScreenEdgeByHowFarIntoTheBand()
    {
        var plane = At(Vector3.zero);
        Transform camera = Camera(Rig<CameraPanPositioner>("planarPosition", plane, "planarDirection", plane)).transform;
        Vector3 Hold(float x, float y, float seconds) { Host.SetMouse(new Vector3(x, y, 0)); Host.Run(seconds); return camera.position; }
        // Positions accumulate across holds: x drifts 0.8 per second at the left edge and back to
        // 0.8 over two seconds at the right. At the bottom row y falls 1 per second, and near the
        // top it rises 0.6 to -0.4.
        Assert.Equal(-0.8f, Hold(10, 960, 1).x, 3);
        Assert.Equal(0.8f, Hold(1070, 960, 2).x, 3);
        Assert.Equal(-1, Hold(540, 0, 1).y, 3);
        Assert.Equal(-0.4f, Hold(540, 1900, 1).y, 3);
    }

    [Fact]
    public void InputOrbitsTheTargetByTheMouseAxes()
    {
        Transform camera = Camera(Rig<CameraInputPositioner>("target", At(new Vector3(1, 2, 3)), "defaultOrientation", Vector3.zero)).transform;
        // One frame of Mouse X 18 gives yaw 90, which turns the offset (0,0,4) into (4,0,0) and
        // puts the camera at (5,2,3).
        Host.SetAxis("Mouse X", 18);
        Host.Frame();
        Near(new Vector3(5, 2, 3), camera.position);
        Host.SetAxis("Mouse X", 0);
        Host.SetAxis("Mouse Y", 1);
        Host.Run(0.34f);
        // Pitching stops at the maximum angle, 75.
        Near(Quaternion.Euler(75, 90, 0) * new Vector3(0, 0, 4) + new Vector3(1, 2, 3), camera.position);
    }
}
