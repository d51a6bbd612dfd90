/*
 * Checks the level's scripts end to end. Each test builds the example's Level, drives it with the
 * console host's input lines, and asserts on the positions, velocities, texts, active flags and
 * singletons that result. A test's first Run is also the first frame, where every Awake and Start
 * runs, so tests that need set-up state begin with "1". Timings are counted in frames of 1/60 s.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of ../shared/DESIGN.md, through the level that the start builds, driven by the start's input lines.
public class JobTests
{
    /// <summary>
    /// xUnit makes a new instance, and so a new Level, for each test. Because the Level constructor
    /// clears static state, tests must not run in parallel, which the assembly attribute ensures.
    /// </summary>
    readonly Level level = new Level();

    Vector3 PlayerAt => level.player.transform.position;

    [Fact]
    public void WalkFollowsTheCameraPivotAndStopsWithoutInput(){
        level.Run("12 Horizontal=1 Vertical=0.1");
        // Horizontal=1 turned by the pivot's 30° gives (cos 30°, 0, −sin 30°) ≈ (0.866, 0, −0.5),
        // and times speed 3 that is ≈ (2.598, y, −1.5). For this to hold, the 0.1 on Vertical must
        // leave the velocity unchanged.
        Assert.Equal(3 * System.MathF.Cos(System.MathF.PI / 6), level.player.rb3D.velocity.x, 3);
        Assert.Equal(-1.5f, level.player.rb3D.velocity.z, 3);
        Assert.Equal("PlayerMovement", level.player.GetComponent<Animator>().state);
        Assert.Equal(30, level.player.playerSpriteObj.localEulerAngles.y, 2);
        level.Run("12 Horizontal=-1 Vertical=-1");
        Assert.Equal("Back", level.player.playerSpriteRend.sprite.name);
        Assert.Equal(210, level.player.playerSpriteObj.localEulerAngles.y, 2);
        level.Run("Vertical=1");
        Assert.Equal("Front", level.player.playerSpriteRend.sprite.name);
        level.Run("1");
        Assert.Equal(Vector3.zero, level.player.rb3D.velocity);
        Assert.Equal("PlayerIdle", level.player.GetComponent<Animator>().state);
    }

    [Fact]
    public void JumpLiftsAStandingOrWalkingPlayerButNotBesideSomeoneToTalkTo(){
        level.Run("1");
        level.Run("Jump");
        Assert.True(PlayerAt.y > 0);
        // 70 frames is about 1.17 s. That is longer than the roughly 61 frames (2 × 5 / 9.81 s)
        // spent in the air if a jump sets an upward speed of 5 against the stub's 9.81 gravity.
        level.Run("70");
        Assert.Equal(0, PlayerAt.y);
        level.Run("Jump Vertical=1");
        Assert.True(PlayerAt.y > 0);
        level.Run("70 Vertical=1");
        Assert.Equal(0, PlayerAt.y);
        // The forward walk ended beside the Gardener. After 20 frames back the player is still
        // close enough that Jump talks instead of lifting.
        level.Run("20 Vertical=-1");
        level.Run("Jump");
        Assert.Equal(0, PlayerAt.y);
    }

    [Fact]
    public void CameraPivotTurnsWithinItsLimits(){
        level.Run("10 HorizontalArrow=0.3");
        Assert.Equal(30, level.player.playerCameraPivot.localEulerAngles.y, 3);
        // 6 frames at rotationSpeed 60°/s turn the pivot 6°: 30 → 36.
        level.Run("6 HorizontalArrow=1");
        Assert.Equal(36, level.player.playerCameraPivot.localEulerAngles.y, 3);
        level.Run("60 HorizontalArrow=1");
        Assert.Equal(45, level.player.playerCameraPivot.localEulerAngles.y, 3);
        // A second the other way from 45 would reach −15, but the pivot stops at 15. The limits
        // therefore sit 15° either side of 30.
        level.Run("60 HorizontalArrow=-1");
        Assert.Equal(15, level.player.playerCameraPivot.localEulerAngles.y, 3);
    }

    [Fact]
    public void TalkTypesEachLineAndEndsWithAPause(){
        GameObject icon = level.character.interactableUIIcon, box = level.dialogueManager.dialogueBox;
        TMPro.TextMeshProUGUI text = level.dialogueManager.dialogueTextBox;
        // On its opening frame the player is at the start position, about 3 units (√(1.5² + 2.6²))
        // from the Gardener, which is outside the 1.5 detection radius.
        level.Run("1");
        Assert.False(icon.activeInHierarchy);
        level.Run("60 Vertical=1");
        Assert.True(icon.activeInHierarchy);
        level.Run("Jump");
        Assert.True(box.activeInHierarchy);
        Assert.Equal("H", text.text);
        Vector3 standing = PlayerAt;
        // Four more frames turn "H" into "Hello", and the walk input is ignored while the dialogue
        // is open.
        level.Run("4 Horizontal=1");
        Assert.Equal("Hello", text.text);
        Assert.Equal(standing, PlayerAt);
        level.Run("Jump");
        // The second line has 23 characters, so 30 frames are enough to finish typing it.
        level.Run("30");
        Assert.Equal("Grow the three flowers.", text.text);
        level.Run("Jump");
        Assert.False(box.activeInHierarchy);
        level.Run("20");
        // A Jump 20 frames after closing must not reopen the box.
        level.Run("Jump");
        Assert.False(box.activeInHierarchy);
        level.Run("60 Vertical=-1");
        Assert.False(icon.activeInHierarchy);
    }

    [Fact]
    public void GrowSpellGrowsEachFlowerInReachOneAFrameForLifeEssence(){
        level.Run("1");
        float before = level.stats.LifeEssence;
        // 0.79 stays below the cast threshold. The next line's 0.8 casts once, even though it is
        // held for 3 frames.
        level.Run("Shoot=0.79");
        level.Run("3 Shoot=0.8");
        // That is 4 frames of drain at 1/60 each, plus one cast's 0.15.
        Assert.Equal(before - 4 / 60f - .15f, level.stats.LifeEssence, 3);
        level.Run("140 Vertical=1");
        before = level.stats.LifeEssence;
        // Only the first bud grows on the cast's first frame; the others follow one per frame.
        level.Run("Shoot=1");
        Assert.False(level.flowers[0].gameObject.activeInHierarchy);
        Assert.True(level.flowers[1].gameObject.activeInHierarchy);
        Assert.True(level.audioController.flowerAudioSource.isPlaying);
        level.Run("2");
        // That is 3 frames of drain, one cast at 0.15, and 0.1 for each of the 3 flowers grown.
        Assert.Equal(before - 3 / 60f - .15f - 3 * .1f, level.stats.LifeEssence, 3);
        Assert.Equal(level.flowers.Select(f => f.transform.position), EngineLoop.scene.Where(o => o.name == "Flower(Clone)").Select(o => o.transform.position));
        Assert.All(level.flowers, f => Assert.False(f.gameObject.activeInHierarchy));
    }

    [Fact]
    public void SpellSwapWrapsBothWays(){
        // With 2 spells, moving left from 0 wraps to 1, and moving right from 1 wraps to 0.
        level.Run("SwapLeft");
        Assert.Equal(1, level.spells.spellCastIndex);
        level.Run("SwapRight");
        Assert.Equal(0, level.spells.spellCastIndex);
        level.Run("SwapRight");
        level.Run("SwapRight");
        Assert.Equal(0, level.spells.spellCastIndex);
    }

    [Fact]
    public void AltarOpensOnceEveryFlowerHasGrownAndLocksAgain(){
        level.Run("140 Vertical=1");
        level.Run("Shoot=1");
        Assert.Equal("1 / 3", level.altar.displayText.text);
        Assert.True(level.altar.unlockAreaPiece.activeInHierarchy);
        // Two more frames grow the last two buds, and that opens the altar.
        level.Run("2");
        Assert.True(level.altar.glisteningSound.isPlaying);
        Assert.False(level.altar.unlockAreaPiece.activeInHierarchy);
        Assert.False(level.altar.displayText.gameObject.activeInHierarchy);
        Assert.True(level.altar.orbDisplay.activeInHierarchy);
        level.altar.LockArea();
        Assert.True(level.altar.unlockAreaPiece.activeInHierarchy);
        Assert.True(level.altar.displayText.gameObject.activeInHierarchy);
        Assert.False(level.altar.orbDisplay.activeInHierarchy);
    }

    [Fact]
    public void LifeEssenceDrainsToZeroAndTheBarFollows(){
        level.stats.maxLifeEssence = 1;
        level.Run("1");
        // maxLifeEssence is lowered before the first frame, so the value starts at 1 and that
        // frame drains 1/60.
        Assert.Equal(1 - 1 / 60f, level.stats.LifeEssence, 4);
        level.Run("30");
        // After 31 frames: 1 − 31/60 ≈ 0.483, and the bar's x scale matches it.
        Assert.Equal(1 - 31 / 60f, level.uiManager.lifeEssenceBar.localScale.x, 4);
        level.Run("60");
        // At the same rate, 91 frames would reach about −0.517. So the drain must stop at zero,
        // overshooting by at most one frame's 1/60.
        Assert.InRange(level.stats.LifeEssence, -1 / 60f, 0);
        Assert.Equal(level.stats.LifeEssence, level.uiManager.lifeEssenceBar.localScale.x);
    }

    [Fact]
    public void SeedPlantsItsTreeWhereItLandsOnTheGround(){
        // The Gardener's collider is not tagged Ground, so this collision must not plant anything.
        level.seed.OnCollisionEnter(new Collision { collider = level.character.GetComponent<Collider>() });
        Assert.True(level.seed.gameObject.activeInHierarchy);
        // From y = 3 the seed falls for about 47 frames (√(2 × 3 / 9.81) ≈ 0.78 s). Then Move
        // lands it and sends OnCollisionEnter.
        level.Run("60");
        GameObject plant = EngineLoop.scene.Single(o => o.name == "Tree(Clone)");
        Assert.Equal(new Vector3(-2, .06f, 0), plant.transform.position);
        Assert.False(level.seed.gameObject.activeInHierarchy);
        Assert.InRange(plant.transform.Find("PlantScaler").localScale.x, .9f, 1.4f);
        Color grown = plant.transform.GetComponentInChildren<MeshRenderer>().material.color;
        Color planted = level.tree.transform.GetComponentInChildren<MeshRenderer>().material.color;
        // The grown colour is the template's (0.4, 0.7, 0.3), shifted by one and the same amount,
        // within ±0.4, on all three channels.
        Assert.InRange(grown.r - planted.r, -.4f, .4f);
        Assert.Equal(grown.r - planted.r, grown.g - planted.g, 4);
        Assert.Equal(grown.r - planted.r, grown.b - planted.b, 4);
    }

    [Fact]
    public void GameManagerPutsThePlayerAtTheStartPosition(){
        Assert.NotEqual(level.gameManager.startPosition.position, PlayerAt);
        level.Run("1");
        Assert.Equal(level.gameManager.startPosition.position, PlayerAt);
    }

    [Fact]
    public void WallTurnsSeeThroughOnceThePlayerIsBeyondIt(){
        level.Run("1");
        Assert.Equal(Color.red, level.wall.material.color);
        // 120 frames forward take the player beyond the wall at z = 4.5, which fades it to alpha
        // 0.2. Walking back restores full alpha.
        level.Run("120 Vertical=1");
        Assert.Equal(new Color(1, 0, 0, .2f), level.wall.material.color);
        level.Run("120 Vertical=-1");
        Assert.Equal(1, level.wall.material.color.a);
    }

    [Fact]
    public void AudioControllerOpensTheFirstMusicPage(){
        level.Run("1");
        Assert.Equal("MY_FIRST_PAGE", WeloveAudioPlayer.Instance.activePage);
    }

    [Fact]
    public void LoadLevelLoadsAfterTwoSecondsAndIgnoresASecondCall(){
        level.Run("1");
        // The loader's object is kept so that the scene load it triggers does not destroy it.
        Object.DontDestroyOnLoad(level.sceneManagment.gameObject);
        level.sceneManagment.LoadLevel(new Scene { name = "Garden" });
        // 100 frames is about 1.67 s, short of the 2 s delay, so the player still exists when the
        // second call comes.
        level.Run("100");
        level.sceneManagment.LoadLevel(new Scene { name = "Cave" });
        Assert.True(level.player);
        // At 125 frames (≈ 2.08 s) the first load has happened and destroyed the player. The next
        // 120 frames show the second call left nothing pending.
        level.Run("25");
        Assert.Equal("Garden", SceneManager.GetActiveScene().name);
        Assert.False(level.player);
        level.Run("120");
        Assert.Equal("Garden", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void UIManagerStaysTheOnlyOneAndOutlivesALevelLoad(){
        level.Run("1");
        Assert.Same(level.uiManager, UIManager.Instance);
        GameObject copy = Object.Instantiate(level.uiManager.gameObject, Vector3.zero, Quaternion.identity);
        level.Run("1");
        // The copy's Awake on the next frame destroys it, leaving the first as the instance.
        Assert.False(copy);
        SceneManager.LoadScene("Other");
        // LoadScene destroys every object whose root is not kept, so the UIManager's own code must
        // have kept its object.
        Assert.True(level.uiManager);
        Assert.Same(level.uiManager, UIManager.Instance);
    }

    [Fact]
    public void PlantPickGivesATreeAFlowerOrNothing(){
        level.player.spawnObjectIndex = 0;
        Assert.Same(level.tree, level.player.ReturnCurrentGameObjectSet());
        level.player.spawnObjectIndex = 1;
        Assert.Same(level.flower, level.player.ReturnCurrentGameObjectSet());
        level.player.spawnObjectIndex = 2;
        // Only indices 0 and 1 name a plant; 2 gives null.
        Assert.Null(level.player.ReturnCurrentGameObjectSet());
    }
}
