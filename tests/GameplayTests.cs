/*
 * Plays level 1, and in one test levels 19 and 20, through typed commands, then checks the results
 * in GameContex statics, scene objects and the printed screen. Each scenario opens with Level(),
 * which resets the statics and enters the level, so a second Level() call inside a test starts a
 * clean run. Contacts are set up by moving the player, enemies or camera directly. Frames are then
 * run so physics and timers act before the asserts. Object names, tags and label prefixes are kept
 * encoded and passed through Decode.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests : GameTest
{
    static T Get<T>(string name) { return Named(name).GetComponent<T>(); }

    /// <summary>
    /// Counts only active objects with the decoded name, so pooled objects that have been
    /// deactivated are not counted.
    /// </summary>
    static int ActiveInPool(string encodedName)
    {
        return Engine.SceneObjects().Count(go => go.name == Decode(encodedName) && go.activeInHierarchy);
    }

    /// <summary>
    /// Order is Enemy1 to Enemy4; the tests take an enabled BoxCollider2D as the sign that an enemy
    /// has started.
    /// </summary>
    static bool[] Started()
    {
        return new[] { "enemy_Enemy1", "enemy_Enemy2", "enemy_Enemy3", "enemy_Enemy4" }.Select(name => Get<BoxCollider2D>(name).enabled).ToArray();
    }

    /// <summary>
    /// Five frames before the one-frame tap and ninety after leave room for the jump to play out
    /// before the next step.
    /// </summary>
    void Jump() { Run("frames 5", "hold btn_PlayerJump 1", "frames 90"); }

    [Fact]
    public void HeadHitsGiveCoinsLockTheBrickAndABigPlayerBreaksAnEmptyOne()
    {
        Level();
        var coins = Get<Brick_Item_Controller>("brick_brick_hoicham_coin");
        // 29 coins plus the one from this hit makes 30, which the assert below shows wrapping to 0
        // and adding a life, 3 to 4, along with 200 score.
        GameContex.numCoin = 29;
        Place(Player, 3, 0.49f);
        Jump();
        Assert.Equal((0, 4, 200), (GameContex.numCoin, GameContex.numLifes, GameContex.numScore));
        Assert.Contains("label textLife: " + Decode("ClM=") + 4 + "\n", Screen());
        // The second hit gives one more coin and 200 more score; the third gives nothing and
        // leaves the brick on its empty sprite.
        Jump();
        Jump();
        Assert.Contains("label textCoin: " + Decode("ClNn") + 1 + "\n", Screen());
        Assert.Equal(400, GameContex.numScore);
        Assert.Equal("empty", coins.GetComponent<tk2dSprite>().spriteName);

        GameObject plain = Named("brick_coin_in_brick");
        Place(Player, 2, 0.49f);
        // A small player's hit leaves the plain brick in place; only with isSupperMario set does
        // the next tap remove it.
        Jump();
        Assert.True(plain.activeSelf);
        GameContex.isSupperMario = true;
        Run("hold btn_PlayerJump 1", "frames 40");
        Assert.False(plain.activeSelf);
        // Breaking shows five pooled pieces; 60 frames later none is active, so all went back to
        // the pool.
        Assert.Equal(5, ActiveInPool("EAE4Ag4tLRElAAgoAQ=="));
        Run("frames 60");
        Assert.Equal(0, ActiveInPool("EAE4Ag4tLRElAAgoAQ=="));
    }

    [Fact]
    public void MushroomFlowerAndStarComeOutMoveAndPowerThePlayer()
    {
        Level();
        Place(Player, 4, 0.49f);
        Run("hold btn_PlayerJump 1", "frames 28");
        var mushroom = UnityEngine.Object.FindObjectOfType<Item_Nam_Controller>();
        float x = mushroom.transform.position.x;
        // The player is moved away so it doesn't pick the mushroom up while the test checks that
        // it moves.
        Place(Player, 0, 0.49f);
        Run("frames 30");
        Assert.NotEqual(x, mushroom.transform.position.x);
        Place(Player, mushroom.transform.position.x, mushroom.transform.position.y);
        Run("frames 2");
        Assert.True(GameContex.isSupperMario);
        Assert.False(mushroom.gameObject.activeSelf);

        Place(Player, 5, 0.49f);
        Jump();
        Place(Player, 4.52f, 0.49f);
        Run("press btn_PlayerJump", "frames 35", "press btn_PlayerRight", "frames 30", "release btn_PlayerRight", "release btn_PlayerJump", "frames 40");
        Assert.True(GameContex.isShooting);
        Assert.True(Main.btn_PlayerShoot.gameObject.activeSelf);

        Place(Player, 6, 0.49f);
        Run("frames 5", "hold btn_PlayerJump 1", "frames 28");
        var star = UnityEngine.Object.FindObjectOfType<Item_Sao_Controller>();
        float y = star.transform.position.y;
        Place(Player, 0, 0.49f);
        Run("frames 20");
        Assert.NotEqual(y, star.transform.position.y);
        Place(Player, star.transform.position.x, star.transform.position.y);
        Run("frames 2");
        Assert.True(GameContex.isShield);
        // 970 frames is a wait long enough for the shield to have ended.
        Run("frames 970");
        Assert.False(GameContex.isShield);
    }

    [Fact]
    public void EnemiesStartWhenTheCameraNearsAndDieToAStomp()
    {
        Level();
        var walker = Get<EnemyController>("enemy_Enemy1");
        var shell = Get<EnemyController>("enemy_Enemy2");
        Run("frames 30");
        Assert.Equal(10, walker.transform.position.x);
        // With the camera at x 5 only Enemy1 starts, while the shell at 12 stays put; at x 11 all
        // four start within a single frame.
        Main.cameraObj.localPosition = new Vector3(5, 0, -10);
        Run("frames 30");
        Assert.True(walker.transform.position.x < 10);
        Assert.Equal(12, shell.transform.position.x);
        Assert.Equal(new[] { true, false, false, false }, Started());
        Main.cameraObj.localPosition = new Vector3(11, 0, -10);
        Run("frames 1");
        Assert.Equal(new[] { true, true, true, true }, Started());
        // From 0.2 left of the walker and 1.3 up, the player falls onto it, and the stomp gives
        // 100 score.
        Place(Player, walker.transform.position.x - 0.2f, 1.3f);
        Run("frames 40");
        Assert.True(walker.enemyDie);
        Assert.Equal(100, GameContex.numScore);

        Level();
        walker = Get<EnemyController>("enemy_Enemy1");
        shell = Get<EnemyController>("enemy_Enemy2");
        Main.cameraObj.localPosition = new Vector3(7, 0, -10);
        Run("frames 2");
        // The walker sits 2 to the right of the shell; once the stomp has changed the shell's tag,
        // 150 frames later the walker is dead through enemyDieTriggerHead, not through a stomp.
        Place(walker, shell.transform.position.x + 2, 0.25f);
        Place(Player, shell.transform.position.x - 0.2f, 1.3f);
        Run("frames 40");
        Assert.Equal(Decode("Nx0yBBJxNhoy"), shell.tag);
        Run("frames 150");
        Assert.True(walker.enemyDieTriggerHead);
    }

    [Fact]
    public void SideContactShrinksABigPlayerAndKillsASmallOne()
    {
        Level();
        GameContex.isSupperMario = true;
        var walker = Get<EnemyController>("enemy_Enemy1");
        Main.cameraObj.localPosition = new Vector3(5, 0, -10);
        Run("frames 2");
        // From 0.3 left of the walker at ground height the contact is from the side; the 70-frame
        // wait after shrinking comes before the second touch, which kills the small player.
        Place(Player, walker.transform.position.x - 0.3f, 0.49f);
        Run("frames 3");
        Assert.False(GameContex.isSupperMario);
        Assert.True(Player.shieldObj.activeSelf);
        Run("frames 70");
        Place(Player, walker.transform.position.x - 0.3f, 0.49f);
        Run("frames 3");
        Assert.True(Player.playerDie);
    }

    [Fact]
    public void ThePlantHurtsAndDiesToAShieldOrABullet()
    {
        Level();
        GameContex.isSupperMario = true;
        var plant = Get<EnemyHoaController>("plant");
        // Without a shield, standing at x 17 costs a big player its size and the plant stays; with
        // isShield the same spot kills the plant for 300 score.
        Place(Player, 17, 0.49f);
        Run("frames 300");
        Assert.False(GameContex.isSupperMario);
        Assert.True(plant.gameObject.activeSelf);

        Level();
        GameContex.isShield = true;
        plant = Get<EnemyHoaController>("plant");
        Place(Player, 17, 0.49f);
        Run("frames 300");
        Assert.False(plant.gameObject.activeSelf);
        Assert.Equal(300, GameContex.numScore);

        GameContex.isShooting = true;
        // Btn_Reset is clicked after setting isShooting, and the plant is looked up again
        // afterwards before it is placed.
        Run("click MainButton.Btn_Reset", "frames 2");
        plant = Get<EnemyHoaController>("plant");
        Place(plant, 17, 0.3f);
        Place(Player, 16.2f, 0.49f);
        Run("frames 2", "press btn_PlayerShoot", "frames 20");
        Assert.False(plant.gameObject.activeSelf);
    }

    [Fact]
    public void Enemy4ShootsAndItsBulletHurts()
    {
        Level();
        GameContex.isSupperMario = true;
        // With the camera at x 12, within 300 frames the bullet found by the encoded name is below
        // x 16; touching it shrinks a big player and deactivates it.
        Main.cameraObj.localPosition = new Vector3(12, 0, -10);
        Run("frames 300");
        Transform bullet = Named(Decode("MAY7BQ43LTY5DAY6Rg==")).transform;
        Assert.True(bullet.position.x < 16);
        Place(Player, bullet.position.x, bullet.position.y);
        Run("frames 2");
        Assert.False(GameContex.isSupperMario);
        Assert.False(bullet.gameObject.activeSelf);

        Level();
        Main.cameraObj.localPosition = new Vector3(12, 0, -10);
        var flyer = Get<EnemyController>("enemy_Enemy4");
        Run("frames 100");
        Place(Player, flyer.transform.position.x, flyer.transform.position.y + 0.6f);
        Run("frames 60");
        Assert.True(flyer.enemyDie);
        Assert.Equal(Decode("Nx0yBBJ3LTc+DA=="), flyer.GetComponent<tk2dSpriteAnimator>().playing);
        Assert.Equal(0, ActiveInPool("MAY7BQ43LTY5DAY6Rg=="));
    }

    [Fact]
    public void TheShootButtonSendsABulletThatKillsAnEnemyAndGoesBack()
    {
        Level();
        GameContex.isShooting = true;
        Run("click MainButton.Btn_Reset", "frames 2");
        var walker = Get<EnemyController>("enemy_Enemy1");
        Place(Player, 8.5f, 0.49f);
        // Pressing and releasing in one Run fires exactly one bullet, as the count of 1 shows.
        Run("frames 2", "press btn_PlayerShoot", "release btn_PlayerShoot");
        Assert.Equal(1, ActiveInPool("MAY7BQ43LSM7CBImAA=="));
        Run("frames 30");
        Assert.True(walker.enemyDieTriggerHead);
        Assert.Equal(0, ActiveInPool("MAY7BQ43LSM7CBImAA=="));
    }

    [Fact]
    public void StandingInAPipeShowsDownAndPressingItEntersAndWins()
    {
        Level();
        Place(Player, 20.5f, 0.49f);
        Run("frames 3");
        Assert.True(Main.btn_PlayerDown.gameObject.activeSelf);
        Run("press btn_PlayerDown", "frames 100");
        // This pipe sets nextLevel to 3, not the 2 that Boot sets, and the player sinks below -0.4
        // before the win popup.
        Assert.Equal(3, GameContex.nextLevel);
        Assert.True(Player.transform.position.y < -0.4f);
        Assert.Contains("popup: popupWin", Screen());
    }

    [Fact]
    public void TheFlagSlidesDownAndTheWinPopupLeadsOn()
    {
        Level(19);
        // Level 19 shows layout 11, so the flag's name ends in 11.
        GameObject flag = Named(Decode("PhIUBicmBBY7") + 11);
        Place(Player, 30, 0.49f);
        Run("frames 100");
        Assert.True(flag.transform.position.y < 3);
        Assert.Contains("popup: popupWin", Screen());
        Run("click PopupWin.ButtonRestart", "frames 2");
        Assert.Equal((19, 20), (GameContex.curLevel, GameContex.nextLevel));
        Place(Player, 30, 0.49f);
        Run("frames 100", "click PopupWin.ButtonNext", "frames 2");
        Assert.Equal(20, GameContex.curLevel);
        Assert.True(Main.level4.activeSelf);
        Place(Player, 30, 0.49f);
        Run("frames 100", "click PopupWin.ButtonHome", "frames 2");
        Assert.Equal(Decode("IBY2DRI="), Engine.SceneName);
    }

    [Fact]
    public void ADeathCostsALifeAndOutOfLivesTheAdPopupGivesOneBack()
    {
        Level();
        // Standing at 18.75 for 200 frames kills the player: lives go from 3 to 2 and play returns
        // to the scene where ReadyScene.ButtonPlay is clicked next.
        Place(Player, 18.75f, 0.49f);
        Run("frames 200");
        Assert.Equal(2, GameContex.numLifes);
        Assert.Equal(Decode("IBY2DRI="), Engine.SceneName);

        Run("click ReadyScene.ButtonPlay", "frames 2");
        GameContex.numLifes = 1;
        Place(Player, 18.75f, 0.49f);
        Run("frames 200");
        Assert.Contains("popup: popupUnityAds", Screen());
        Run("click MainScene.ClosePopupUnityAds", "frames 2");
        Assert.Equal(1, GameContex.numLifes);
        // Right after closing, the label holds the encoded prefix with no count; 100 frames later
        // the count is back and textLife's first child is named s1Up.
        Assert.Contains("label textLife: " + Decode("ClNn") + "\n", Screen());
        Run("frames 100");
        Assert.Contains("label textLife: " + Decode("ClM=") + 1 + "\n", Screen());
        Assert.Equal("s1Up", Main.textLife.transform.GetChild(0).name);
    }
}
