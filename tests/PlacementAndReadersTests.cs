/*
 * Tests ground placement on a VR rig, the heat-haze camera and object setup, the unit-4 step-file
 * reader, and two file and layer helpers, each in its own xUnit class. Each scene test starts with
 * Host.Reset and builds inactive GameObjects with Host.Make, giving a name, a parent and the
 * components to add. It wires their fields, activates them and advances time with Host.Frames or
 * PlayerLoop.Step so their lifecycle methods run before the assertions. Private state is read by
 * field name through Host.Get. Both placement tests build the same rig and cube through the Rig
 * and Cube helpers.
 */
using System.Collections.Generic;
using System.IO;
using PeldaLio.HeatHazeEffect;
using UnityEngine;
using VRTK;
using Xunit;

public class PlacementTests
{
    /// <summary>
    /// Starting colour of the cube's body. The tests expect green while an object is being placed
    /// and this colour again once it is set down, so it must differ from Color.green.
    /// </summary>
    static readonly Color Wood = new Color(0.5f, 0.3f, 0.1f, 1f);

    // [CameraRig] with the controller manager (left off, right on: child 0 model, child 1 ViveController),
    // and [GroundPlacementController]; returns the right controller's events.
    static VRTK_ControllerEvents Rig(out GroundPlacementController gpc, out SteamVR_ControllerManager manager, out GameObject menu)
    {
        // The rig has no parent. The second argument to Host.Make is always the parent, and any
        // further arguments are the components to add.
        var rig = Host.Make("[CameraRig]", null, typeof(SteamVR_ControllerManager));
        manager = rig.GetComponent<SteamVR_ControllerManager>();
        manager.left = Host.Make("Controller (left)", rig);
        manager.right = Host.Make("Controller (right)", rig);
        // The right hand sits at (2, 1.3, 3). The first test expects a selected object at (2, 1,
        // 3), 0.3 below the hand.
        manager.right.transform.position = new Vector3(2f, 1.3f, 3f);
        Host.Make("Model", manager.right);
        var c = Host.Make("Controller", manager.right, typeof(VRTK_ControllerEvents), typeof(VRTK_Pointer),
            typeof(VRTK_BezierPointerRenderer), typeof(VRTK_StraightPointerRenderer), typeof(VRTK_BasicTeleport), typeof(ViveController));
        // ViveController gets its fields filled by hand with the components made next to it on the
        // same object.
        var vive = c.GetComponent<ViveController>();
        vive.controllerEvents = c.GetComponent<VRTK_ControllerEvents>();
        vive.pointer = c.GetComponent<VRTK_Pointer>();
        vive.bezier = c.GetComponent<VRTK_BezierPointerRenderer>();
        vive.basic = c.GetComponent<VRTK_StraightPointerRenderer>();
        vive.teleport = c.GetComponent<VRTK_BasicTeleport>();
        // The menu is a child of the controller. The first test expects it to be hidden once an
        // object is selected.
        vive.menu = Host.Make("Menu", c);
        menu = vive.menu;
        // Children are switched on first, so the single SetActive on the rig brings up the whole
        // right hand. The left hand is never activated.
        menu.SetActive(true);
        c.SetActive(true);
        manager.right.SetActive(true);
        rig.SetActive(true);
        // The placement controller is a root object outside the rig, so SetSelectObject is handed
        // the controller manager explicitly.
        var g = Host.Make("[GroundPlacementController]", null, typeof(GroundPlacementController));
        g.SetActive(true);
        gpc = g.GetComponent<GroundPlacementController>();
        return vive.controllerEvents;
    }

    // A cube as the scene or the prefab holds it: a usable, grabbable CubeController with a wooden body collider.
    static GameObject Cube(GameObject parent)
    {
        // Rigidbody, CubeController and CollisionCheck go on the root. The renderer and collider
        // go on a child named Body, which BodyMaterial and the trigger checks look up by name.
        var cube = Host.Make("Cube", parent, typeof(Rigidbody), typeof(CubeController), typeof(CollisionCheck));
        var io = cube.GetComponent<CubeController>();
        io.isGrabbable = true;
        io.isUsable = true;
        var body = Host.Make("Body", cube, typeof(MeshRenderer), typeof(BoxCollider));
        body.GetComponent<MeshRenderer>().sharedMaterial.color = Wood;
        body.SetActive(true);
        return cube;
    }

    /// <summary>
    /// Reads the Body child's shared material, whose shader and colour the tests compare before and
    /// after placement.
    /// </summary>
    static Material BodyMaterial(GameObject cube) { return cube.transform.Find("Body").GetComponent<MeshRenderer>().sharedMaterial; }

    /// <summary>
    /// Makes an active box collider with the given tag at a point. The first test uses the tags
    /// Floor, Wall and MoveObj to see which ones count as an overlap.
    /// </summary>
    static GameObject Wall(string tag, Vector3 at)
    {
        var w = Host.Make("Wall", null, typeof(BoxCollider));
        w.tag = tag;
        w.transform.position = at;
        w.SetActive(true);
        return w;
    }

    [Fact]
    public void SelectedObjectFollowsControllerTurnsWithTouchpadAndReportsOverlap()
    {
        Host.Reset("Placement");
        var events = Rig(out var gpc, out var manager, out var menu);
        var store = Host.Make("Prefabs");
        Cube(store).SetActive(true);
        // One 0.02 s frame lets the new objects start before anything is selected.
        Host.Frames(0.02f);

        // Selects the store's first child, which is the cube. The test then reads what gpc holds
        // through its private field currentPlacebleObject.
        gpc.SetSelectObject(store.transform.GetChild(0).gameObject, manager);
        var placed = Host.Get<GameObject>(gpc, "currentPlacebleObject");
        Assert.True(gpc.isCPO);
        // While it is being placed, the object is expected to sit 0.3 below the hand, drawn green
        // with the outline shader, with its body collider made a trigger and the menu hidden.
        Assert.Equal(new Vector3(2f, 1f, 3f), placed.transform.position);
        Assert.Equal("Toon/Lit Outline", BodyMaterial(placed).shader.name);
        Assert.Equal(Color.green, BodyMaterial(placed).color);
        Assert.False(menu.activeSelf);
        Assert.True(placed.transform.Find("Body").GetComponent<BoxCollider>().isTrigger);

        events.SetTouchpadAxis(new Vector2(0.5f, 0f));    // 0.5 * 100 * 0.02 s = 1 degree a frame
        // 0.2 s of 0.02 s frames is 10 frames, which gives 10 degrees about z. After the touch
        // ends, a further 0.2 s must leave the angle at 10, so the turning stops with the touch.
        Host.Frames(0.2f);
        events.Raise("TouchpadTouchEnd");
        Host.Frames(0.2f);
        Assert.Equal(10f, placed.transform.eulerAngles.z, 2);

        // A Floor-tagged box at the object's own spot is not counted as an overlap.
        Wall("Floor", new Vector3(2f, 1f, 3f));
        Host.Frames(0.02f);
        Assert.False(gpc.isMoveObjectCollision);
        // A Wall box 0.5 to one side and a MoveObj box 0.5 to the other both count.
        var wall = Wall("Wall", new Vector3(2.5f, 1f, 3f));
        var shelf = Wall("MoveObj", new Vector3(1.5f, 1f, 3f));
        Host.Frames(0.02f);
        Assert.True(gpc.isMoveObjectCollision);
        // Moving the wall away keeps the flag set, and it clears only after the shelf is gone too.
        // The flag is therefore held while any counted box still overlaps.
        wall.transform.position = new Vector3(9f, 0f, 0f);
        Host.Frames(0.02f);
        Assert.True(gpc.isMoveObjectCollision);            // the shelf still touches
        shelf.transform.position = new Vector3(-9f, 0f, 0f);
        Host.Frames(0.02f);
        Assert.False(gpc.isMoveObjectCollision);
    }

    [Fact]
    public void GrabbedCubeHandsItselfOverAndIsSetDownWhenUsed()
    {
        Host.Reset("Placement");
        Rig(out var gpc, out _, out _);
        // This cube has no parent and is never passed to SetSelectObject. Only the grab can make
        // it current.
        var cube = Cube(null);
        // A bare hand outside the rig that has touch, grab, use and controller-event components.
        var hand = Host.Make("Hand", null, typeof(VRTK_InteractTouch), typeof(VRTK_InteractGrab), typeof(VRTK_InteractUse), typeof(VRTK_ControllerEvents));
        cube.SetActive(true);
        hand.SetActive(true);
        Host.Frames(0.02f);
        // Creating a grabbable cube does not select it by itself.
        Assert.False(gpc.isCPO);

        // Touching and then pressing grip grabs the cube. The test expects this same cube, not a
        // copy, to become gpc's current object and turn green.
        hand.GetComponent<VRTK_InteractTouch>().Touch(cube);
        hand.GetComponent<VRTK_ControllerEvents>().Raise("GripPressed");
        Host.Frames(0.02f);
        Assert.True(gpc.isCPO);
        Assert.Same(cube, Host.Get<GameObject>(gpc, "currentPlacebleObject"));
        Assert.Equal(Color.green, BodyMaterial(cube).color);

        // Grip is released first. The mouse is held and isGround is forced true, then one
        // PlayerLoop.Step runs a frame in that state before the use is raised.
        hand.GetComponent<VRTK_ControllerEvents>().Raise("GripReleased");
        Input.SetMouseButton(0, true);                    // used on the ground as the mouse goes down
        gpc.isGround = true;
        PlayerLoop.Step();
        hand.GetComponent<VRTK_ControllerEvents>().Raise("TriggerPressed");
        // After use, the cube is expected to be solid again, with the Standard shader and the wood
        // colour back.
        Assert.False(gpc.isCPO);
        Assert.False(cube.transform.Find("Body").GetComponent<BoxCollider>().isTrigger);
        Assert.Equal("Standard", BodyMaterial(cube).shader.name);
        Assert.Equal(Wood, BodyMaterial(cube).color);
        // Extra frames after the release check that nothing makes the cube current again.
        Host.Frames(0.1f);
        Assert.False(gpc.isCPO);                          // no longer grabbed, so not handed over again
    }
}

public class HeatHazeTests
{
    [Fact]
    public void ConfiguredHazeCameraRendersToScreenTextureThatHazeObjectsRead()
    {
        Host.Reset("HeatHaze");
        var main = Host.Make("Main Camera", null, typeof(Camera), typeof(HeatHazeCameraConfig));
        var cam = main.GetComponent<Camera>();
        cam.renderingPath = RenderingPath.DeferredShading;
        var config = main.GetComponent<HeatHazeCameraConfig>();
        // Layer 9 given as a bit mask. The haze camera is expected to render every layer but that
        // one, ~(1 << 9).
        config.HeatHazeLayer = 1 << 9;
        // The fire has a MeshRenderer and the smoke a SpriteRenderer. Only the mesh's material is
        // expected to get the haze texture.
        var fire = Host.Make("Fire", null, typeof(MeshRenderer), typeof(HeatHazeObject));
        var haze = fire.GetComponent<HeatHazeObject>();
        haze.Weight = 0.02f;
        haze.Velocity = new Vector2(0.5f, -2f);
        // HeightAndWidth is (3, 4), and the material is expected to get _Height 4 and _Width 3.
        // The two values are swapped on the way.
        haze.HeightAndWidth = new Vector2(3f, 4f);
        var sprite = Host.Make("Smoke", null, typeof(SpriteRenderer), typeof(HeatHazeObject));
        // Has a config but no Camera, so configuring it is expected to make nothing.
        var plain = Host.Make("Plain", null, typeof(HeatHazeCameraConfig));
        main.SetActive(true);
        plain.SetActive(true);

        config.ConfigureCameraWithLayer();
        config.ConfigureCameraWithLayer();                 // already configured: no second camera
        plain.GetComponent<HeatHazeCameraConfig>().ConfigureCameraWithLayer();   // no camera here
        // The two calls on the main camera leave exactly one child camera named HeatHaze_Camera.
        Assert.Single(main.GetComponentsInChildren<Camera>(), c => c.name == "HeatHaze_Camera");
        Assert.Equal(0, plain.transform.childCount);
        var hazeCam = main.transform.Find("HeatHaze_Camera").GetComponent<Camera>();
        Assert.Equal(~(1 << 9), hazeCam.cullingMask);
        Assert.Equal(-1f, hazeCam.depth);
        Assert.NotNull(hazeCam.GetComponent<HeatHazeCamera>());

        cam.fieldOfView = 40f;                             // copied again when the haze camera starts
        // The screen size sets the render target's size, so 1280×720 gives a 1280×720 texture with
        // a 24-bit depth buffer.
        Screen.width = 1280;
        Screen.height = 720;
        fire.SetActive(true);
        sprite.SetActive(true);
        Host.Frames(0.02f);
        var rt = hazeCam.targetTexture;
        Assert.Equal(40f, hazeCam.fieldOfView);
        Assert.Equal(RenderingPath.DeferredShading, hazeCam.renderingPath);
        Assert.Equal(new[] { 1280, 720, 24 }, new[] { rt.width, rt.height, rt.depth });

        // The fire's material gets the weight, the velocity padded to a Vector4 with two zeros,
        // the swapped height and width, and the haze camera's texture.
        var mat = fire.GetComponent<Renderer>().sharedMaterial;
        Assert.Equal(0.02f, mat.GetFloat("_Weight"));
        Assert.Equal(new Vector4(0.5f, -2f, 0f, 0f), mat.GetVector("_Velocity"));
        Assert.Equal(new[] { 4f, 3f }, new[] { mat.GetFloat("_Height"), mat.GetFloat("_Width") });
        // _isDeferred is 1 because the main camera uses deferred shading.
        Assert.Equal(1, mat.GetInt("_isDeferred"));
        Assert.Same(rt, mat.GetTexture("_MainTex"));
        Assert.Null(sprite.GetComponent<Renderer>().sharedMaterial.GetTexture("_MainTex"));
        // The screen size is set back to 1920×1080 for later tests.
        Screen.width = 1920;
        Screen.height = 1080;
    }
}

public class StepFileTests
{
    /// <summary>
    /// Lines starting with # begin a section and the ; line is skipped. Action rows give an index,
    /// a code and a button name, and XX is not a known code. Page rows give an index, a time and a
    /// narration, then |-split second narrations, actions and main keys, then three more fields.
    /// Page row 2 leaves two fields empty, and row 3 has only three fields.
    /// </summary>
    const string StepFile =
@"; unit 4 step file
#ACTION
1, CON, Connect
2, CS, Complete
3, XX, Unknown action
#FAULTCODE = F001
#FAULTLEVEL = 2
#SYMPTON = 3
#CAUSE
1, Loose wire
#FAILCAUSE
1, Wrong polarity
#CORRECT
1, Tighten the wire
2, Replace the fuse
#PAGE=1
1, 2.5, nar_1, nar_1a|nar_1b, CON|CS, KeyA|KeyB, 1, 0, F001
2, 1.0, nar_2, , RP, , 2, 1, F001
3, 1.0, nar_3
#PAGE=2
4, 1.0, nar_4, , CON, KeyC, 1, 0, F002
";

    [Fact]
    public void StepFileGivesBackActionsCausesCorrectsAndPages()
    {
        Host.Reset("Unit4");
        Debug.ClearLogs();
        // A unique temp name keeps runs apart. The file is deleted straight after reading, which
        // the last assertion depends on.
        var path = Path.Combine(Path.GetTempPath(), "unit4_step_" + System.Guid.NewGuid().ToString("N") + ".csv");
        File.WriteAllText(path, StepFile);
        var reader = new Unit4StepReader();
        try { Assert.True(reader.ReadFile(path)); } finally { File.Delete(path); }

        // Only the two known actions are kept. XX is dropped and logged as an error.
        var actions = Host.Get<List<Unit4StepActionItem>>(reader, "_actions");
        Assert.Equal(new[] { "Connect", "Complete" }, actions.ConvertAll(a => a.ButtonName));
        Assert.Equal(Unit4StepActionItem.Unit4StepAction.CS, actions[1].Action);
        Assert.Equal("F001", reader.FailtCode);
        // The fault level and the symptom are kept as strings, not numbers.
        Assert.Equal("2", reader.FailtLevel);
        Assert.Equal("3", reader.Sympton);
        Assert.Equal(1, reader.CauseCount);
        Assert.Equal("Loose wire", reader.GetCause(0));
        Assert.Equal("Replace the fuse", reader.GetCorrect(1));
        // Asking for a correct past the last one, index 2 of 2, gives an empty string.
        Assert.Equal("", reader.GetCorrect(2));

        Assert.Equal(2, reader.PageCount);
        Unit4StepPageList page = null;
        Assert.True(reader.GetPageBlock(0, ref page));
        Assert.Equal(2, page.Count);                       // the three-column row is refused
        Assert.Equal(new[] { "nar_1a", "nar_1b" }, page[0].NarrationFilenameSecond);
        Assert.Equal(new[] { "KeyA", "KeyB" }, page[0].Mainkeys);
        Assert.Null(page[1].Mainkeys);
        // Main keys from every page, in file order: KeyA and KeyB from page 1, then KeyC from page
        // 2. Row 2 adds none.
        Assert.Equal(new[] { "KeyA", "KeyB", "KeyC" }, reader.GetAllCauseMainKeys());
        // Connection pages are the rows whose actions include CON, which are rows 1 and 4.
        reader.GetConnectionPageBlock(out var connections);
        Assert.Equal(new[] { 1, 4 }, connections.ConvertAll(p => p.Index));
        Assert.Equal(2, Debug.errors.Count);               // the unknown action and the short page row

        // The file was deleted in the finally block, so a new reader reports failure.
        Assert.False(new Unit4StepReader().ReadFile(path));
    }
}

public class UtilityTests
{
    [Fact]
    public void FileCountCountsFolderFilesAndSetLayerReachesInactiveChildren()
    {
        var dir = Path.Combine(Path.GetTempPath(), "filecount_" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(dir, "sub"));
        File.WriteAllText(Path.Combine(dir, "a.txt"), "a");
        File.WriteAllText(Path.Combine(dir, "b.txt"), "b");
        File.WriteAllText(Path.Combine(dir, "sub", "c.txt"), "c");
        try
        {
            // Only files directly in the folder are counted: a.txt and b.txt, not sub/c.txt.
            Assert.Equal(2, Utility.FileCount(dir));
            // A folder that does not exist gives 0 rather than an exception.
            Assert.Equal(0, Utility.FileCount(Path.Combine(dir, "missing")));
        }
        finally { Directory.Delete(dir, true); }

        Host.Reset("Utility");
        // Only the hand is activated, so Model and Tip stay inactive. SetLayerOnAll is expected to
        // reach them anyway.
        var hand = Host.Make("Controller (left)");
        var model = Host.Make("Model", hand);
        var tip = Host.Make("Tip", model);
        hand.SetActive(true);
        Utility.SetLayerOnAll(hand, 5);
        Assert.Equal(new[] { 5, 5, 5 }, new[] { hand.layer, model.layer, tip.layer });
    }
}
