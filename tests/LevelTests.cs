/*
 * Drives the game scene through a test host, frame by frame, and checks the level's pickups,
 * hazards, islands, tutorial hint and tap handling. Each test first calls Level to load
 * preferences and build the game scene. It then either takes what a named spawner of the level
 * already produced, or makes its own inactive spawner, sets its fields and wakes it so the spawned
 * object exists. Contacts go through Touch, Leave and Host.Send, and time moves with Host.Frame
 * and Host.Run, so timed effects are checked just before and just after their thresholds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The character and the level's objects, made from their prefabs; contacts are delivered as
// physics would.
public class LevelTests : TestBase
{
    /// <summary>
    /// Set by Level from MainCharacter.Instance, so every test must call Level before it uses
    /// character or Body.
    /// </summary>
    MainCharacter character;
    /// <summary>
    /// Looked up on each use rather than cached, so it always follows the current character's
    /// component.
    /// </summary>
    Rigidbody2D Body { get { return character.GetComponent<Rigidbody2D>(); } }

    /// <summary>
    /// Loads the prefab from Resources and clones it; the clone is active at once, so it wakes
    /// without any spawner.
    /// </summary>
    static GameObject Load(string prefab) { return Object.Instantiate(Resources.Load<GameObject>(prefab)); }

    // The game scene as the start builds it, once the level's objects have started.
    void Level()
    {
        // The order matters: preferences, then the Universe manager, then the scene, after which
        // MainCharacter.Instance is read.
        Preference.Load();
        // Instance is read only for the side effect of the access; the GetType result is
        // discarded.
        Manager<Universe>.Instance.GetType();
        Program.BuildScene(MenuManager.gameScene);
        character = MainCharacter.Instance;
        // Two frames are run, so that objects created while the first frame starts things have
        // also started before a test step.
        Host.Frame();
        Host.Frame();
    }

    // What the named spawner of the level spawned.
    static GameObject Spawned(string spawner) { return Child(LevelGenerator.Instance, spawner).transform.GetChild(0).gameObject; }

    // A spawner of the prefab, still asleep so that its fields can be set; Wake spawns.
    static T Spawner<T>(string prefab, params System.Type[] more) where T : Spawner
    {
        // The spawner is created inactive, so prefab, extra components and fields are all in place
        // before it wakes. The island tests add SelfFading or SelfFlashing here and set their
        // fields before Wake.
        T spawner = (T)Inactive(typeof(T).Name, typeof(T)).GetComponent(typeof(T));
        foreach (System.Type t in more) spawner.gameObject.AddComponent(t);
        // The prefab is only loaded here, not instantiated; the spawner makes the instance when it
        // is woken.
        spawner.prefab = Resources.Load<GameObject>(prefab);
        return spawner;
    }

    /// <summary>
    /// Activating the spawner makes it spawn, so its first child already exists to be returned;
    /// both Spawned and Wake take child 0 as the spawned object.
    /// </summary>
    static GameObject Wake(Spawner spawner) { spawner.gameObject.SetActive(true); return spawner.transform.GetChild(0).gameObject; }

    /// <summary>
    /// An island counts as solid only when it both collides and shows. The tests reach states where
    /// only one of the two is off, such as a hidden sprite over a live collider.
    /// </summary>
    static bool Solid(GameObject island) { return island.GetComponent<Collider2D>().enabled && island.GetComponent<SpriteRenderer>().enabled; }

    [Fact]
    public void CashAddsItsSpawnersAmountOnceAndGoesWhenItsEffectEnds()
    {
        Level();
        // Cash is the running total and CurrentCash this level's own count: starting from 50 and
        // 0, one pickup of 250 gives 300 and 250.
        ScoreManager.Cash = 50;
        ScoreManager.CurrentCash = 0;
        var spawner = Spawner<SpawnerMoney>("Level/Cash");
        spawner.amount = 250;
        GameObject cash = Wake(spawner);
        Host.Frame();
        // The second Touch proves the amount is added only once: the total stays 300, not 550.
        Touch(cash);
        Touch(cash);
        Assert.Equal(300, ScoreManager.Cash);
        Assert.Equal(250, ScoreManager.CurrentCash);
        Assert.Equal(250, AchievementManager.Instance.GetCurrentGoalCount(Resources.Load<UAchievement>("Achievements/Cash")));
        // After collection the spawner reports Disabled, the collect effect plays, and the coin's
        // own sprite is cleared.
        Assert.True(spawner.Disabled);
        SpriteSheetAnimator fx = cash.GetComponent<Cash>().CollectFX;
        Assert.True(fx.gameObject.activeSelf);
        Assert.Equal("Collect", fx.Current);
        Assert.Null(cash.GetComponent<SpriteRenderer>().sprite);
        // The object still exists at 0.4 s and is destroyed by 0.6 s, so its removal waits for the
        // effect; a destroyed Unity object converts to false.
        Host.Run(0.4f);
        Assert.True(cash);
        Host.Run(0.2f);
        Assert.False(cash);
    }

    [Fact]
    public void GachaTokenAddsOneAndPickupsAreIgnoredWhileTheLevelEnds()
    {
        Level();
        ScoreManager.GachaToken = 5;
        GameObject late = Wake(Spawner<SpawnerMoney>("Level/GachaToken"));
        Host.Frame();
        // This touches the level's own token, not late, so the count goes from 5 to 6.
        Touch(Spawned("TokenSpawner"));
        Assert.Equal(6, ScoreManager.GachaToken);
        // Once EnterJanice has run, a pickup adds nothing and the token's collider stays enabled,
        // so the token is not used up.
        character.EnterJanice();
        Touch(late);
        Assert.Equal(6, ScoreManager.GachaToken);
        Assert.True(late.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void HairsprayGivesOneMoreJetpack()
    {
        Level();
        // The quantity is read before the touch, so the check holds whatever the profile held.
        Item jetpack = InventoryManager.Instance.GetItem(EItem.JETPACK);
        int before = jetpack.Quantity;
        Touch(Spawned("HairspraySpawner"));
        Assert.Equal(before + 1, jetpack.Quantity);
    }

    [Fact]
    public void MagnetDrawsMoneyOntoTheCharacterAfterItsDelay()
    {
        Level();
        GameObject cash = Spawned("CashSpawner");
        Vector3 start = cash.transform.position;
        // The magnet waits first: nothing moves in 0.7 s. By 0.8 s the money has covered more than
        // a tenth of the way but is still at least 0.05 off, and by 1.0 s it sits exactly on the
        // character.
        cash.GetComponent<Money>().ActivateMagnet();
        Host.Run(0.7f);
        Assert.Equal(start, cash.transform.position);
        Host.Run(0.1f);
        float gap = Vector3.Distance(cash.transform.position, character.transform.position);
        Assert.InRange(gap, 0.05f, 0.9f * Vector3.Distance(start, character.transform.position));
        Host.Run(0.2f);
        Assert.Equal(character.transform.position, cash.transform.position);
    }

    [Fact]
    public void BlackHoleTakesItsSpawnersSettingsPullsAndKills()
    {
        Level();
        // Spawner fields pass into the spawned hole: gravityRadius 4 becomes the zone's collider
        // radius.
        var spawner = Spawner<SpawnerBlackHole>("Level/BlackHole");
        spawner.fullyAttractPlayer = true;
        spawner.attractionForce = 7;
        spawner.gravityRadius = 4;
        spawner.transform.position = new Vector3(0, 5, 0);
        var hole = Wake(spawner).GetComponent<BlackHole>();
        // A hole cloned without a spawner logs the error checked below and keeps its prefab
        // values: isBlackHole true, fullyAttractPlayer false and a force of 5.
        var lone = Load("Level/BlackHole").GetComponent<BlackHole>();
        Host.Frame();
        Assert.Equal(4, hole.gravityZone.GetComponent<CircleCollider2D>().radius);
        Assert.Contains(errors, e => e.Contains("Cannot be used without Spawner!"));
        Assert.True(lone.gravityZone.isBlackHole);
        Assert.False(lone.gravityZone.fullyAttractPlayer);
        Assert.Equal(5, lone.gravityZone.attractionForce);

        // With fullyAttractPlayer set and a force of 7, one frame after entering the zone the
        // character moves at (0, 7), toward the hole above it at (0, 5).
        Host.Send(hole.gravityZone.gameObject, "OnTriggerEnter2D", character.GetComponent<Collider2D>());
        Host.Frame();
        Assert.Equal(new Vector2(0, 7), Body.velocity);
        // Touching the hole itself, not its gravity zone, kills the character.
        Touch(hole.gameObject);
        Assert.True(character.Dead);
    }

    [Fact]
    public void TrampolineChargesLaunchesAlongTheReflectionAndRearmsAfterOneSecond()
    {
        Level();
        GameObject zone = Spawned("TrampolineSpawner");
        // The character is placed up-left of the zone and tilted 45 degrees, so the launch
        // direction can be traced.
        character.transform.position = zone.transform.position + new Vector3(-1, 1, 0);
        character.transform.rotation = Quaternion.Euler(0, 0, 45);
        // On contact the character turns kinematic, starts charging and is set upright, and the
        // zone's collider is switched off.
        Host.Send(zone, "OnCollisionEnter2D", Contact(zone, Vector2.up));
        Assert.True(Body.isKinematic);
        Assert.True(character.Bouncing);
        Assert.Equal("Charging", character.GetComponent<SpriteSheetAnimator>().Current);
        Assert.Equal(0, Vector3.Distance(Vector3.up, character.transform.up), 3);
        Assert.False(zone.GetComponent<Collider2D>().enabled);
        // The charge ends between 0.4 and 0.55 s, and there is no velocity while it lasts.
        Host.Run(0.4f);
        Assert.Equal(Vector2.zero, Body.velocity);
        Host.Run(0.15f);
        Assert.False(Body.isKinematic);
        Assert.Equal("Jump", character.GetComponent<SpriteSheetAnimator>().Current);
        // From the character down-right to the contact, mirrored up: up-right at the spawner's 10.
        Assert.Equal(7.071f, Body.velocity.x, 2);
        Assert.Equal(7.071f, Body.velocity.y, 2);
        // The zone is rearmed between 1.45 and 1.6 s after the contact, which is about one second
        // after the launch at 0.55 s or less.
        Host.Run(0.9f);
        Assert.False(zone.GetComponent<Collider2D>().enabled);
        Host.Run(0.15f);
        Assert.True(zone.GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void FadingIslandOnLandingOnlyFadesWhileStoodOnAndKillsWhoStays()
    {
        Level();
        GameObject island = Spawned("FadingIsland");
        SpriteRenderer sprite = island.GetComponent<SpriteRenderer>();
        // Left untouched for 2.5 s the island stays fully opaque, so fading starts only on
        // landing.
        Host.Run(2.5f);
        Assert.Equal(1, sprite.color.a);
        Touch(island);
        // After 1 s on the island its alpha is partway down, between 0.2 and 0.8.
        Host.Run(1);
        Assert.InRange(sprite.color.a, 0.2f, 0.8f);
        // Leaving brings the alpha back to 1 within 1.1 s.
        Leave(island);
        Host.Run(1.1f);
        Assert.Equal(1, sprite.color.a);
        Touch(island);
        // A second stay of 2.1 s kills the character and removes the collider, the sprite and the
        // landing child's collider; 2 s later the island is still gone.
        Host.Run(2.1f);
        Assert.True(character.Dead);
        Assert.False(Solid(island));
        Assert.False(island.GetComponent<Island>().landing.GetComponent<Collider2D>().enabled);
        Host.Run(2);
        Assert.False(Solid(island));
    }

    [Fact]
    public void FadingIslandByItselfKillsWhoIsLeftOnItThenComesBackAndLoops()
    {
        Level();
        var spawner = Spawner<SpawnerIsland>("Level/Island", typeof(SelfFading));
        // With delayBetweenInAndOut at 0.5, a character left on the island lives at 1.9 s and dies
        // by 2.1 s. The island is gone by 2.4 s, solid and almost opaque again by 3.6 s, and gone
        // once more by 5.7 s.
        spawner.GetComponent<SelfFading>().delayBetweenInAndOut = 0.5f;
        GameObject island = Wake(spawner);
        Host.Frame();
        Touch(island);
        Host.Run(1.9f);
        Assert.False(character.Dead);
        Host.Run(0.2f);
        Assert.True(character.Dead);
        Host.Run(0.3f);
        Assert.False(Solid(island));
        Host.Run(1.2f);
        Assert.True(Solid(island));
        Assert.InRange(island.GetComponent<SpriteRenderer>().color.a, 0.95f, 1);
        Host.Run(2.1f);
        Assert.False(Solid(island));
    }

    [Fact]
    public void FadingIslandThatKilledSparesTheCharacterRespawnedByAVideo()
    {
        Level();
        // Touching the checkpoint first gives the character a place to respawn.
        Touch(Spawned("Checkpoint"));
        GameObject island = Wake(Spawner<SpawnerIsland>("Level/Island", typeof(SelfFading)));
        Host.Frame();
        Touch(island);
        Host.Run(2.1f);
        // The respawn runs through the prompt's video path; 4 s later the character is still
        // alive.
        UI.UIManager.GetInstance<CheckpointPrompt>().WatchVideoForRespawn();
        Host.Run(4);
        Assert.False(character.Dead);
    }

    [Fact]
    public void FlashingIslandOnLandingOnlyBlinksThenGoesUnlessLeftAndKillsWhoStays()
    {
        Level();
        GameObject island = Spawned("FlashingIsland");
        // Left untouched for 3 s, the flashing island stays solid.
        Host.Run(3);
        Assert.True(Solid(island));
        Touch(island);
        // Leaving 0.3 s into the blinks and then waiting 0.5 s keeps the island.
        Host.Run(0.3f);
        Leave(island);
        Host.Run(0.5f);
        Assert.True(Solid(island), "leaving during the blinks keeps the island");
        Touch(island);
        // Staying 0.7 s kills the character and removes the island. It is still gone 3 s later,
        // until the character's Leave brings it back at once.
        Host.Run(0.7f);
        Assert.True(character.Dead);
        Assert.False(Solid(island));
        Host.Run(3);
        Assert.False(Solid(island));
        Leave(island);
        Assert.True(Solid(island));
    }

    [Fact]
    public void FlashingIslandByItselfAlternatesSolidAndGoneAndKillsWhoIsLeftOnIt()
    {
        Level();
        var spawner = Spawner<SpawnerIsland>("Level/Island", typeof(SelfFlashing));
        var flashing = spawner.GetComponent<SelfFlashing>();
        // Equal minimum and maximum values remove the randomness: start after 0.5 s, each phase 1
        // s, blinks every 0.2 s.
        flashing.minStartDelay = flashing.maxStartDelay = 0.5f;
        flashing.minUpdateDelay = flashing.maxUpdateDelay = 1;
        flashing.flashInterval = 0.2f;
        GameObject island = Wake(spawner);
        Host.Frame();
        Touch(island);
        // At 1.6 s the sprite is hidden while the collider is still on.
        Host.Run(1.6f);
        Assert.False(island.GetComponent<SpriteRenderer>().enabled);
        Assert.True(island.GetComponent<Collider2D>().enabled);
        // At 3.0 s the island is solid and the character alive. By 5.2 s the character is dead,
        // off the island, with the collider disabled, and by 7.6 s the island is solid again.
        Host.Run(1.4f);
        Assert.True(Solid(island));
        Assert.False(character.Dead);
        Host.Run(2.2f);
        Assert.True(character.Dead);
        Assert.False(island.GetComponent<Island>().IsOnThisIsland());
        Assert.False(island.GetComponent<Collider2D>().enabled);
        Host.Run(2.4f);
        Assert.True(Solid(island));
    }

    // Where a StayOnObject with this offset puts its rect over the world point.
    static Vector2 Over(Vector3 world, Vector2 offset)
    {
        // Viewport runs from 0 to 1 with 0.5 at the centre, so subtracting 0.5 and scaling by the
        // canvas size gives a position from the canvas centre. For example, (0.75, 0.5) on an 800
        // by 600 canvas gives (200, 0) before the offset.
        Vector3 viewport = CameraManager.Instance.mainCamera.WorldToViewportPoint(world);
        Vector2 canvas = ((RectTransform)UI.UIManager.Canvas.transform).sizeDelta;
        return new Vector2((viewport.x - 0.5f) * canvas.x, (viewport.y - 0.5f) * canvas.y) + offset;
    }

    /// <summary>
    /// Checks each axis to two decimal places, since the positions pass through the camera
    /// projection.
    /// </summary>
    static void Near(Vector2 expected, Vector2 actual)
    {
        Assert.Equal(expected.x, actual.x, 2);
        Assert.Equal(expected.y, actual.y, 2);
    }

    [Fact]
    public void TeslaTutorialPointsAtTheIslandThenEndsWhenItIsTappedAndLandedOn()
    {
        Level();
        var tutorial = LevelGenerator.Instance.GetComponentInChildren<TutorialTeslaIsland>();
        GameObject hint = Child(tutorial, "Hint"), tesla = Spawned("TeslaIsland");
        Host.Frame();
        Host.Frame();
        Assert.True(hint.activeSelf);
        Near(Over(tesla.transform.position, Vector2.zero), ((RectTransform)hint.transform).anchoredPosition);
        Host.SetMouse(Vector3.zero, true);
        Host.Frame();
        Assert.False(hint.activeSelf);
        Host.SetMouse(Vector3.zero, false);
        Touch(tesla);
        Host.Frame();
        Leave(tesla);
        Host.Frame();
        Assert.False(character.IsTutorialComplete, "landing before the tap is not the step");
        Host.Send(tesla, "OnMouseUpAsButton");
        Host.Frame();
        Assert.False(character.IsTutorialComplete);
        Touch(tesla);
        Host.Frame();
        Assert.True(character.IsTutorialComplete);
        Preference.Load();
        Assert.True(character.IsTutorialComplete);
    }

    [Fact]
    public void StayOnObjectKeepsOverTheCharacterOrUnderARectWithItsOffset()
    {
        Level();
        var stay = new GameObject("Hint", typeof(RectTransform)).AddComponent<StayOnObject>();
        var rect = (RectTransform)stay.transform;
        // With no focus point set, the hint follows the character, offset and all, and moves when
        // the character moves.
        stay.SetOffset(new Vector2(5, -5));
        Host.Frame();
        Near(Over(character.transform.position, new Vector2(5, -5)), rect.anchoredPosition);
        character.transform.position = new Vector3(3, -2, 0);
        Host.Frame();
        Near(Over(character.transform.position, new Vector2(5, -5)), rect.anchoredPosition);
        var target = (RectTransform)new GameObject("Target", typeof(RectTransform)).transform;
        target.anchoredPosition = new Vector2(30, 40);
        // With a focus rect the hint sits at the offset minus the target's position: (5, -5) minus
        // (30, 40) gives (-25, -45).
        stay.SetFocusPoint2D(target);
        Host.Frame();
        Near(new Vector2(-25, -45), rect.anchoredPosition);
    }

    /// <summary>
    /// Each press state gets a frame of its own, so the press and the release are seen in separate
    /// frames.
    /// </summary>
    void Press(bool pressed) { Host.SetMouse(Vector3.zero, pressed); Host.Frame(); }

    bool Jumped()
    {
        // The velocity is cleared so that each check sees only the jump of the press just made.
        bool jumped = Body.velocity.y > 0;
        Body.velocity = Vector2.zero;
        return jumped;
    }

    [Fact]
    public void ATapJumpsUnlessHoverADragOffUiAResizeOrTheLevelsEndBlocksIt()
    {
        Level();
        // Orientation starts as Unknown, so the later switch to LandscapeLeft counts as exactly
        // one change.
        Host.SetOrientation(DeviceOrientation.Unknown);
        var hover = new GameObject("Hover").AddComponent<Hover>();
        var rect = new GameObject("Rect").AddComponent<OnRectEvent>();
        int turns = 0;
        rect.OnOrientationChange += () => turns++;
        Press(true); Press(false);
        Assert.True(Jumped());
        // The hover blocks a tap while the pointer is over it. It also blocks when the press began
        // over it and the release came after leaving, but not on the press after that.
        hover.OnPointerEnter(new PointerEventData());
        Press(true); Press(false);
        Assert.False(Jumped());
        hover.OnPointerEnter(new PointerEventData());
        Press(true);
        hover.OnPointerExit(new PointerEventData());
        Press(false);
        Assert.False(Jumped());
        Press(true); Press(false);
        Assert.True(Jumped(), "released, the hover no longer blocks");
        Press(true);
        // A rect resize between press and release cancels that tap; the orientation change raises
        // OnOrientationChange once over two frames.
        Host.Send(rect.gameObject, "OnRectTransformDimensionsChange");
        Press(false);
        Assert.False(Jumped());
        Host.SetOrientation(DeviceOrientation.LandscapeLeft);
        Host.Frame(); Host.Frame();
        Assert.Equal(1, turns);
        // After EnterJanice, taps no longer jump.
        character.EnterJanice();
        Press(true); Press(false);
        Assert.False(Jumped());
    }

    [Fact]
    public void ClickSwapsSpritesBlocksJumpsAndLoadsItsLevelOnlyWhenReleasedOverIt()
    {
        Level();
        // The Image is added along with the object, so the sprite swaps have a target.
        var click = new GameObject("Play", typeof(Image)).AddComponent<Click>();
        click.spriteOn = Resources.Load<Sprite>("On");
        click.spriteOff = Resources.Load<Sprite>("Off");
        click.levelToLoad = "Next";
        Host.Frame();
        var pointer = new PointerEventData();
        // Pressing shows spriteOn. Leaving before the release restores spriteOff, loads nothing
        // and still keeps the game tap from jumping.
        click.OnPointerEnter(pointer);
        click.OnPointerDown(pointer);
        Assert.Same(click.spriteOn, click.GetComponent<Image>().sprite);
        Press(true);
        click.OnPointerExit(pointer);
        click.OnPointerUp(pointer);
        Press(false);
        Assert.Same(click.spriteOff, click.GetComponent<Image>().sprite);
        Assert.False(Jumped());
        Assert.NotEqual("Next", SceneManager.GetActiveScene().name);
        // A plain tap afterwards jumps, so the block lasted only for that press.
        Press(true); Press(false);
        Assert.True(Jumped());
        // Releasing while over the button loads levelToLoad by the next frame.
        click.OnPointerEnter(pointer);
        click.OnPointerUp(pointer);
        Host.Frame();
        Assert.Equal("Next", SceneManager.GetActiveScene().name);
    }
}
