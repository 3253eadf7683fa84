/*
 * Each of the three scenes is built by its own method, which Register hands to Engine under the
 * scene's decoded name; Start.Boot calls Register and then loads the home scene by one of those
 * names. Every builder creates objects through Make, gives them colliders through Box, adds the
 * game's scripts and fills their public fields, so the scripts start with their labels, buttons,
 * popups and prefabs already set. BuildLevel adds eleven numbered levels plus a shown one, the
 * player, and a spawn pool whose Spawn looks prefabs up by object name.
 */
using System;
using PathologicalGames;
using Prime31;
using TCore;
using UnityEngine;

/// <summary>
/// Builds the game's three scenes in code, as the Unity scenes would hold them, with blank
/// placeholder art and clips. Scene, tag, pool and key names come from the scripts' own literals.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are physics layer numbers, and masks are 1 shifted left by a layer. For example,
    /// Ground | Brick gives 256 | 512 = 768, the mask every walker here stands on.
    /// </summary>
    public const int Ground = 8, Brick = 9, Enemy = 10, Player = 11, Item = 12;

    /// <summary>
    /// The encoded names below all pass through this before use, and Program decodes the --reply
    /// text with it too.
    /// </summary>
    public static string Decode(string text) { return EncryptManager.getInstance().decode(text); }

    /// <summary>
    /// This only records the builders. Start.Boot calls it before loading the home scene, whose
    /// name it decodes from the same text.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene(Decode("Ohw6DA=="), BuildHome);
        Engine.AddScene(Decode("IBY2DRI="), BuildReady);
        Engine.AddScene(Decode("PxI+Bw=="), BuildLevel);
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are offsets from the parent, and Level's
    /// children sit relative to their level object. An object made with active false stays hidden
    /// until something, such as Start.Run's open command, activates it.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    static UILabel Label(string name, GameObject parent) { return Make(name, parent).AddComponent<UILabel>(); }

    static UISprite Sprite(string name, GameObject parent) { return Make(name, parent).AddComponent<UISprite>(); }

    /// <summary>
    /// Layer and tag are set on the object, not on the collider, so a second Box call on the same
    /// object overwrites both. For an edge, width and height give a diagonal from (-w/2, -h/2) to
    /// (w/2, h/2). The head's call with 0.5 and 0 therefore gives a flat segment from (-0.25, 0) to
    /// (0.25, 0).
    /// </summary>
    static T Box<T>(GameObject go, float width, float height, bool trigger, int layer, string tag = "Untagged") where T : Collider2D, new()
    {
        go.layer = layer;
        go.tag = tag;
        var col = go.AddComponent<T>();
        col.isTrigger = trigger;
        if (col is BoxCollider2D box) box.size = new Vector2(width, height);
        if (col is EdgeCollider2D edge) edge.points = new[] { new Vector2(-width / 2, -height / 2), new Vector2(width / 2, height / 2) };
        return col;
    }

    static void BuildHome()
    {
        var home = Make("HomeScene").AddComponent<HomeScene>();
        home.popupExit = Make("popupExit", active: false);
        Make("HomeButton").AddComponent<HomeButton>();
        var setting = Make("popupSetting", active: false).AddComponent<PopupSetting>();
        setting.btn_sound = Make("btn_sound", setting.gameObject);
        Sprite("btn_sound_icon", setting.btn_sound);
        setting.btn_music = Make("btn_music", setting.gameObject);
        Sprite("btn_music_icon", setting.btn_music);
        var ads = Make("ShowAdmob");
        ads.AddComponent<ShowAdmob>().interUnitId = "interstitial-unit";
        ads.AddComponent<SocialManager>();
        // SoundManager's Awake destroys a copy once another has been kept across loads, so
        // rebuilding the home scene leaves the first sound object in use.
        var sound = Make("SoundManager").AddComponent<SoundManager>();
        sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
        sound.effectSource = sound.gameObject.AddComponent<AudioSource>();
        // Every public AudioClip field gets a blank clip named after that field. The name
        // Start.Screen prints for the last effect is therefore the field's name, for instance
        // jump.
        foreach (var field in typeof(SoundManager).GetFields())
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(sound, new AudioClip { name = field.Name });
        }
    }

    static void BuildReady()
    {
        var ready = Make("ReadyScene").AddComponent<ReadyScene>();
        ready.numLifeCenter = Label("numLifeCenter", ready.gameObject);
        ready.numLevelCenter = Label("numLevelCenter", ready.gameObject);
        ready.sLifeCenter_ChanFake = Sprite("sLifeCenter", ready.gameObject).gameObject;
        ready.panelTop = Make("panelTop", ready.gameObject);
        ready.numLifeTop = Label("numLifeTop", ready.panelTop);
        ready.numScoreTop = Label("numScoreTop", ready.panelTop);
        ready.numCoinTop = Label("numCoinTop", ready.panelTop);
        ready.sLifeTop_ChanFake = Sprite("sLifeTop", ready.panelTop).gameObject;
        ready.btnNewGame = Make("btnNewGame", ready.gameObject);
    }

    static ETCButton Button(string name, GameObject parent, bool active = true)
    {
        return Make(name, parent, active: active).AddComponent<ETCButton>();
    }

    static void BuildLevel()
    {
        var main = Make("MainScene").AddComponent<MainScene>();
        var cam = Make("Camera");
        // The camera sits at z -10, in front of the level at z 0. The two posts are its children,
        // 4 units to its left and right, so they move with it.
        cam.transform.localPosition = new Vector3(0, 0, -10);
        main.cameraObj = cam.transform;
        main.postLeftCamera = Make("postLeftCamera", cam, -4).transform;
        main.postRightCamera = Make("postRightCamera", cam, 4).transform;
        var hud = Make("HUD");
        main.textScore = Label("textScore", hud);
        main.textCoin = Label("textCoin", hud);
        main.textLife = Label("textLife", hud);
        main.textTime = Label("textTime", hud);
        main.textUnityAds = Label("textUnityAds", hud);
        main.textTopHideFake = Make("textTopHideFake", hud);
        // From the layer constants, the masks are 512 for the head trigger, 768 for ground plus
        // bricks, 1024 for enemies and 2048 for the player.
        main.mask_HeadTrigger = 1 << Brick;
        main.mask_DefaultMap = (1 << Ground) | (1 << Brick);
        main.layerEnemy = 1 << Enemy;
        main.layerPlayer = 1 << Player;

        var pause = Make("popupPause", active: false).AddComponent<PopupPause>();
        pause.lNumLevels = Label("lNumLevels", pause.gameObject);
        main.popupPause = pause.gameObject;
        var win = Make("popupWin", active: false).AddComponent<PopupWin>();
        win.btn_Next = Make("btn_Next", win.gameObject);
        win.lLevelMax = Make("lLevelMax", win.gameObject);
        win.effectWin = Make("effectWin", win.gameObject);
        main.popupWin = win.gameObject;
        main.popupUnityAds = Make("popupUnityAds", active: false);
        main.moveButton_Parent = Make("moveButton_Parent");
        main.btn_PlayerLeft = Button("btn_PlayerLeft", main.moveButton_Parent);
        main.btn_PlayerRight = Button("btn_PlayerRight", main.moveButton_Parent);
        main.btn_PlayerJump = Button("btn_PlayerJump", main.moveButton_Parent);
        // Start.Run reports an inactive button as not on the screen, so Down and Shoot cannot be
        // pressed until something activates them.
        main.btn_PlayerDown = Button("btn_PlayerDown", main.moveButton_Parent, false);
        main.btn_PlayerShoot = Button("btn_PlayerShoot", main.moveButton_Parent, false);
        Make("btnPause").AddComponent<MainButton>();
        main.Ins_Obj_Parent = Make("Ins_Obj_Parent");
        main.effectWinObj = Make("effectWinObj", active: false);
        main.effectAnItem = Engine.Prefab(Make("effectAnItem"));
        main.s1Up = Engine.Prefab(Make("s1Up"));

        // The mushroom, star and flower prefabs are made once and shared by every level built
        // below, since each brick gets references to all three.
        GameObject mushroom = Walker("mushroom", Decode("PBI6NjsrHR0wHQQ=")).gameObject;
        mushroom.AddComponent<Item_Nam_Controller>().groundMaskBrick = 1 << Brick;
        GameObject star = Walker("star", Decode("IRI4")).gameObject;
        star.AddComponent<Item_Sao_Controller>().groundMaskBrick = 1 << Brick;
        var flower = Make("flower");
        Box<BoxCollider2D>(flower, 0.4f, 0.4f, true, Item, Decode("Ohw2"));
        flower.AddComponent<Item_Controller>();
        Engine.Prefab(flower);
        // This fills fields level1 to level11 by name through reflection. A name MainScene lacks
        // would make GetField return null and SetValue throw. Each level gets its own number n.
        for (int n = 1; n <= 11; n++)
        {
            typeof(MainScene).GetField("level" + n).SetValue(main, Level("level" + n, n, mushroom, flower, star));
        }
        // Levels below 12 show their own layout, and from 12 on the number cycles through 4 to 11.
        // For example, 12 gives 8 % 8 + 4 = 4, 19 gives 11, and 20 gives 4 again.
        int shown = GameContex.curLevel < 12 ? GameContex.curLevel : (GameContex.curLevel - 4) % 8 + 4;
        main.levelFake = Level("levelFake", shown, mushroom, flower, star);

        // The box is 0.84 high with an offset of -0.07, so its bottom is at 0.49 - 0.07 - 0.42 =
        // 0. That is the top of the ground, which is built at y -0.5 with height 1, so the player
        // starts standing on it at x -3.
        var player = Make("Player", x: -3, y: 0.49f);
        Box<BoxCollider2D>(player, 0.4f, 0.84f, false, Player, Decode("Ih82EA4x")).offset = new Vector2(0, -0.07f);
        player.AddComponent<CharacterController2D>().platformMask = (1 << Ground) | (1 << Brick);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<tk2dSprite>();
        player.AddComponent<tk2dSpriteAnimator>();
        var shield = Make("shieldObj", player, active: false);
        shield.AddComponent<ShieldRotate>().typeRotate = TypeRotate.Player;
        var controller = player.AddComponent<PlayerController>();
        controller.shieldObj = shield;
        controller.jumpHeight = 1.2f;

        // SpawnPool.Spawn finds a prefab by object name, so the decoded names given to these
        // objects are the ones a spawn call must use.
        var pool = Make("pool").AddComponent<SpawnPool>();
        pool.poolName = Decode("Ihw4BRg=");
        var coin = Make(Decode("MRw+Bw=="));
        coin.AddComponent<tk2dSprite>();
        coin.AddComponent<Item_Coin_Controller>().typeItem = TypeItem.coin;
        var score = Make(Decode("JhYvHTggHQEyKxkqERg="));
        score.AddComponent<tk2dTextMesh>();
        score.AddComponent<Item_Coin_Controller>().typeItem = TypeItem.text;
        pool.prefabs.Add(Engine.Prefab(coin).transform);
        pool.prefabs.Add(Engine.Prefab(score).transform);
        foreach (string piece in new[] { "EAE4Ag4tLRElAAgoAQ==", "EAE4Ag4tLRElAAgoASw7H1k=", "EAE4Ag4tLRElAAgoASw7H1g=" })
        {
            var broken = Make(Decode(piece));
            broken.AddComponent<Rigidbody2D>();
            pool.prefabs.Add(Engine.Prefab(broken).transform);
        }
        // Walker has already made the bullet a prefab, so its transform goes into the pool
        // directly. bulletMask holds the enemy layer (1024), and the second mask holds the brick
        // layer (512).
        var bullet = Walker(Decode("MAY7BQ43LSM7CBImAA=="), "Untagged");
        bullet.gameObject.AddComponent<ShieldRotate>().typeRotate = TypeRotate.BulletPlayer;
        var shot = bullet.gameObject.AddComponent<BulletPlayer_Controller>();
        shot.bulletMask = 1 << Enemy;
        shot.bulletDoiHuong = 1 << Brick;
        pool.prefabs.Add(bullet.transform);
        var enemyBullet = Make(Decode("MAY7BQ43LTY5DAY6Rg=="));
        Box<BoxCollider2D>(enemyBullet, 0.2f, 0.2f, true, Item, Decode("MAY7BQ43Nx0yBBI="));
        enemyBullet.AddComponent<BulletEnemy_Controller>().deleteBullet = 1 << Brick;
        pool.prefabs.Add(Engine.Prefab(enemyBullet).transform);
    }

    /// <summary>A prefab that moves on a CharacterController2D inside a small trigger box.</summary>
    static CharacterController2D Walker(string name, string tag)
    {
        var go = Engine.Prefab(Make(name));
        Box<BoxCollider2D>(go, 0.4f, 0.4f, true, Item, tag);
        var controller = go.AddComponent<CharacterController2D>();
        controller.platformMask = (1 << Ground) | (1 << Brick);
        return controller;
    }

    /// <summary>The short layout that every level object holds.</summary>
    static GameObject Level(string name, int number, GameObject mushroom, GameObject flower, GameObject star)
    {
        var level = Make(name, active: false);
        // The two ground boxes span x -8 to 18 and 19.5 to 45, leaving a gap 1.5 wide. The kill
        // zone below is a trigger on layer 0 spanning x -12 to 48 at y -3, outside the walkers'
        // masks, so it never stops their moves.
        Box<BoxCollider2D>(Make("ground", level, 5, -0.5f), 26, 1, false, Ground);
        Box<BoxCollider2D>(Make("ground", level, 32.25f, -0.5f), 25.5f, 1, false, Ground);
        Box<BoxCollider2D>(Make("killZone", level, 18, -3), 60, 1, true, 0, Decode("NhYkHRksCzwiHQ=="));

        var bricks = Make("bricks", level);
        // One brick is made per enum value, placed by index at x = 2 + index, so coin_in_brick
        // stands at 2 and brick_sao at 6.
        foreach (TypeBrickCoin type in Enum.GetValues(typeof(TypeBrickCoin)))
        {
            // The flower brick sits lower, its top within a jump, so that the flower on it can be taken.
            var go = Make("brick_" + type, bricks, 2 + (int)type, type == TypeBrickCoin.brick_hoa ? 1.3f : 2.05f);
            Box<BoxCollider2D>(go, 0.5f, 0.5f, false, Brick, Decode("MAE+CgA="));
            go.AddComponent<tk2dSprite>();
            var brick = go.AddComponent<Brick_Item_Controller>();
            brick.typeBrickCoin = type;
            // coin_in_brick gets 0 coins and every other kind gets 2.
            brick.numCoinInBrick = type == TypeBrickCoin.coin_in_brick ? 0 : 2;
            brick.typeLevel_ColorBrick = 1;
            brick.brick_hoicham_zero = "empty";
            brick.nam_PhongtoObj = mushroom;
            brick.hoa_Obj = flower;
            brick.sao_Obj = star;
        }

        foreach (TypeEnemy type in Enum.GetValues(typeof(TypeEnemy)))
        {
            // One enemy is made per value, at x = 10 + 2 * index, giving 10, 12, 14 and 16. At y
            // 0.25 a 0.5-high box rests on the ground top at 0, while Enemy4 starts raised at 1.5.
            var go = Make("enemy_" + type, level, 10 + 2 * (int)type, type == TypeEnemy.Enemy4 ? 1.5f : 0.25f);
            // The body box, the slightly larger trigger edge and the head edge all start disabled.
            Box<BoxCollider2D>(go, 0.5f, 0.5f, false, Enemy, Decode("Nx0yBBI=")).enabled = false;
            Box<EdgeCollider2D>(go, 0.52f, 0.54f, true, Enemy, Decode("Nx0yBBI=")).enabled = false;
            var head = Make("head", go);
            // The 0.25 offset puts the head edge level with the top of the 0.5-high body.
            Box<EdgeCollider2D>(head, 0.5f, 0, false, Enemy, Decode("GhY2DTQmHBY6EA==")).offset = new Vector2(0, 0.25f);
            head.GetComponent<EdgeCollider2D>().enabled = false;
            go.AddComponent<CharacterController2D>().platformMask = (1 << Ground) | (1 << Brick);
            go.AddComponent<Rigidbody2D>();
            go.AddComponent<tk2dSprite>();
            go.AddComponent<tk2dSpriteAnimator>();
            var enemy = go.AddComponent<EnemyController>();
            enemy.typeEnemy = type;
            enemy.enemyCanDoiHuong = type == TypeEnemy.Enemy1;
            enemy.groundMask = (1 << Ground) | (1 << Brick);
            enemy.groundMaskBrick = 1 << Brick;
            enemy.posEnemy3FlyMax = 4;
            enemy.posEnemy4Min = 1;
            enemy.posEnemy4Max = 2.5f;
            enemy.posEnemyShootMin = 1.1f;
            enemy.posEnemyShootMax = 3.6f;
        }

        var plant = Make("plant", level, 17, -0.5f);
        Box<BoxCollider2D>(plant, 0.4f, 0.6f, true, Enemy, Decode("Ohw2KAUXGhoj"));
        plant.AddComponent<EnemyHoaController>().numRandomRunMax = 11;

        foreach (TypeMatCong type in Enum.GetValues(typeof(TypeMatCong)))
        {
            // One pipe is made per value, with Doc at x 20.5 and Ngang at 23. Each sets
            // numLevelNext to its level's number plus 2, for instance 5 in level 3.
            var pipe = Make("pipe_" + type, level, type == TypeMatCong.Doc ? 20.5f : 23, 0.5f);
            Box<BoxCollider2D>(pipe, 0.6f, 1, true, 0);
            var mat = pipe.AddComponent<MatCongController>();
            mat.typeMatCong = type;
            mat.numLevelNext = number + 2;
        }

        // The pole trigger is 4 high and centred at y 2, so it spans y 0 to 4 at x 30, on the
        // second ground.
        Box<BoxCollider2D>(Make("flagPole", level, 30, 2), 0.2f, 4, true, 0, Decode("MRwjKgQ="));
        // The name is a decoded prefix followed by the level number, so each level's object
        // differs by that number. layerGround is 256.
        Make(Decode("PhIUBicmBBY7") + number, level, 30.2f, 3.5f).AddComponent<CotCoControler>().layerGround = 1 << Ground;
        return level;
    }
}
