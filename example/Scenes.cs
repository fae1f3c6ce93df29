// Unity's part: builds the game's five scenes from its classes, with the objects, fields and prefabs
// that Unity's scene files would hold (those files are not in this project).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder creates a scene's objects and fills its scripts' public fields; the builders are
/// registered with Host by name, and the prefab templates come from Host.Prefab.
/// </summary>
public static class Scenes
{
    // What the mission screen leaves in MissionScene's MissionManagerScript.
    public static int stage = 1;
    /// <summary>
    /// stage, mode and booster are read only when MissionScene is built, where they are copied into
    /// the MissionManagerScript; Program sets them from --stage, --mode and --booster before Start.
    /// </summary>
    public static int mode = 1;
    public static bool booster;

    // As the example starts: MissionScene first, then the scene asked for.
    public static void Start(string scene)
    {
        // Every scene is registered before the first load, so the load command can later switch to
        // any of the five names.
        Host.RegisterScene("MissionScene", MissionScene);
        Host.RegisterScene("GameScene", GameScene);
        Host.RegisterScene("UpgradeScene", UpgradeScene);
        Host.RegisterScene("ShopScene", ShopScene);
        Host.RegisterScene("RankScene", RankScene);
        // MissionScene loads first so that its two managers exist before the requested scene is
        // built; both call DontDestroyOnLoad in Awake and are reached through their static
        // instance fields. Asking for MissionScene itself loads it a second time.
        Host.LoadScene("MissionScene");
        Host.LoadScene(scene);
    }

    private static void MissionScene()
    {
        MainCamera();
        MissionManagerScript mission = new GameObject("MissionManager").AddComponent<MissionManagerScript>();
        mission.selectedStage = stage;
        mission.gameMode = mode;
        mission.isBooster = booster;
        // AudioSource is passed to the constructor so it is already on the object when
        // SoundManagerScript is added, because that script's Awake fetches it with GetComponent.
        SoundManagerScript sound = new GameObject("SoundManager", typeof(AudioSource)).AddComponent<SoundManagerScript>();
        sound.shotClip = new AudioClip("shot");
        sound.hitClip = new AudioClip("hit");
        sound.explosionClip = new AudioClip("explosion");
        sound.bombClip = new AudioClip("bomb");
        sound.beamClip = new AudioClip("beam");
        sound.focusClip = new AudioClip("focus");
        sound.oldAirClip = new AudioClip("oldAir");
        sound.newAirClip = new AudioClip("newAir");
        sound.bgmClip = new AudioClip("bgm");
    }

    /// <summary>
    /// The shared effects and the enemy shot come first because the Enemy and Boss helpers copy
    /// them into every prefab, and the manager's enemy fields are filled before the bosses because
    /// several bosses reuse those enemy prefabs.
    /// </summary>
    private static void GameScene()
    {
        MainCamera();
        GameObject background = new GameObject("Background", typeof(MeshRenderer));
        BackgroundScript backgroundScript = background.AddComponent<BackgroundScript>();
        backgroundScript.backgroundFocus = Child<SpriteRenderer>(background, "BackgroundFocus").gameObject;
        backgroundScript.backgroundMaterial1 = new Material();
        backgroundScript.backgroundMaterial2 = new Material();
        backgroundScript.backgroundMaterial3 = new Material();
        new GameObject("Cloud", typeof(MeshRenderer), typeof(CloudScript)).GetComponent<MeshRenderer>().material = new Material();
        new GameObject("CloudSub", typeof(MeshRenderer), typeof(CloudSubScript)).GetComponent<MeshRenderer>().material = new Material();

        // Size 0 gives these three effects no collider; only the shot explosions below, at 120 and
        // 360, get one.
        GameObject explosion = Effect<ExplosionFXScript>("Explosion", 0).gameObject;
        GameObject hit = Effect<ExplosionSubFXScript>("Hit", 0).gameObject;
        GameObject bomb = Effect<ExplosionFXScript>("BombFX", 0).gameObject;
        // One enemy shot prefab, 20 by 20, is shared by every enemy and boss that fires.
        EnemyShot1Script enemyShot = Sprite<EnemyShot1Script>("EnemyShot", "EnemyShot", 20, 20);

        GameManagerScript manager = Host.Prefab("GameManager").AddComponent<GameManagerScript>();
        // Every enemy prefab is tagged Enemy with an 80 by 80 collider and shares the explosion
        // and hit effects; set fills extra fields, and enemies given none, such as Enemy1 and
        // Enemy5, get only these.
        T Enemy<T>(string name, Action<T> set = null) where T : BaseEnemyScript
        {
            T enemy = Sprite<T>(name, "Enemy", 80, 80);
            enemy.explosionFX = explosion;
            enemy.hitFX = hit;
            set?.Invoke(enemy);
            return enemy;
        }
        manager.enemy1Script = Enemy<Enemy1Script>("Enemy1");
        manager.enemy2Script = Enemy<Enemy2Script>("Enemy2", e => e.enemyShot1Script = enemyShot);
        manager.enemy3Script = Enemy<Enemy3Script>("Enemy3", e => e.enemyShot1Script = enemyShot);
        manager.enemy4Script = Enemy<Enemy4Script>("Enemy4", e => e.enemyShot1Script = enemyShot);
        manager.enemy5Script = Enemy<Enemy5Script>("Enemy5");
        manager.enemy6Script = Enemy<Enemy6Script>("Enemy6", e => e.enemyShot1Script = enemyShot);
        manager.enemy7Script = Enemy<Enemy7Script>("Enemy7", e => e.enemyShot1Script = enemyShot);
        manager.enemy8Script = Enemy<Enemy8Script>("Enemy8", e => e.enemyShot1Script = enemyShot);
        manager.enemy9Script = Enemy<Enemy9Script>("Enemy9", e => e.enemyShot1Script = enemyShot);
        manager.enemy10Script = Enemy<Enemy10Script>("Enemy10", e => e.enemyShot1Script = enemyShot);
        manager.enemy11Script = Enemy<Enemy11Script>("Enemy11", e => e.enemyShot1Script = enemyShot);
        manager.enemy12Script = Enemy<Enemy12Script>("Enemy12", e => e.enemyShot1Script = enemyShot);
        manager.enemy13Script = Enemy<Enemy13Script>("Enemy13", e => e.enemyShot1Script = enemyShot);
        manager.enemy14Script = Enemy<Enemy14Script>("Enemy14");
        manager.enemy15_16Script = Enemy<Enemy15_16Script>("Enemy15_16");
        manager.enemy17Script = Enemy<Enemy17Script>("Enemy17");
        manager.enemy18Script = Enemy<Enemy18Script>("Enemy18");
        manager.enemy19_20Script = Enemy<Enemy19_20Script>("Enemy19_20");
        manager.enemy21Script = Enemy<Enemy21Script>("Enemy21");
        manager.enemy22Script = Enemy<Enemy22Script>("Enemy22");
        manager.enemy23Script = Enemy<Enemy23Script>("Enemy23");

        // Bosses are tagged Boss with a 300 by 200 collider and also get the bomb effect; set is
        // required here, so Boss9, which needs nothing more, passes an empty lambda.
        T Boss<T>(string name, Action<T> set) where T : BaseBossScript
        {
            T boss = Sprite<T>(name, "Boss", 300, 200);
            boss.explosionFX = explosion;
            boss.hitFX = hit;
            boss.bombFX = bomb;
            set(boss);
            return boss;
        }
        // Tuple assignment fills two fields at once; manager.enemy2Script was set above, so Boss1
        // and Boss10 hold the same Enemy2 prefab as the manager.
        manager.boss1Script = Boss<Boss1Script>("Boss1", b => (b.enemyShot1Script, b.enemy2Script) = (enemyShot, manager.enemy2Script));
        manager.boss2Script = Boss<Boss2Script>("Boss2", b => b.enemyShot1Script = enemyShot);
        manager.boss3Script = Boss<Boss3Script>("Boss3", b => b.enemyShot1Script = enemyShot);
        manager.boss4Script = Boss<Boss4Script>("Boss4", b => (b.enemyShot1Script, b.enemy1Script, b.enemy2Script) = (enemyShot, manager.enemy1Script, manager.enemy2Script));
        manager.boss5Script = Boss<Boss5Script>("Boss5", b => (b.enemyShot1Script, b.enemy5Script) = (enemyShot, manager.enemy5Script));
        manager.boss6Script = Boss<Boss6Script>("Boss6", b => b.enemyShot1Script = enemyShot);
        manager.boss7Script = Boss<Boss7Script>("Boss7", b => b.enemyShot1Script = enemyShot);
        manager.boss8Script = Boss<Boss8Script>("Boss8", b => b.enemyShot1Script = enemyShot);
        manager.boss9Script = Boss<Boss9Script>("Boss9", b => { });
        manager.boss10Script = Boss<Boss10Script>("Boss10", b => (b.enemyShot1Script, b.enemy2Script) = (enemyShot, manager.enemy2Script));
        manager.boss11Script = Boss<Boss11Script>("Boss11", b => (b.enemyShot1Script, b.enemy3Script) = (enemyShot, manager.enemy3Script));
        manager.boss12Script = Boss<Boss12Script>("Boss12", b => b.enemyShot1Script = enemyShot);

        // the player's weapons, which the Cooperation wingman fires too
        Shot1Script shot1 = Sprite<Shot1Script>("Shot1", "Untagged", 20, 40);
        Shot2Script shot2 = Sprite<Shot2Script>("Shot2", "Untagged", 20, 40);
        Shot3Script shot3 = Sprite<Shot3Script>("Shot3", "Untagged", 20, 40);
        shot3.shot3ExplosionFXScript = Effect<Shot3ExplosionFXScript>("Shot3Explosion", 120);
        // Shot4 differs from the other shots: it is tagged Shield with a 60 by 60 collider, and
        // its script takes damage in damageProcess until its armor is gone.
        Shot4Script shot4 = Sprite<Shot4Script>("Shot4", "Shield", 60, 60);
        Shot5Script shot5 = Sprite<Shot5Script>("Shot5", "Untagged", 20, 40);
        shot5.shot5ExplosionFXScript = Effect<Shot5ExplosionFXScript>("Shot5Explosion", 120);
        Shot6Script shot6 = Sprite<Shot6Script>("Shot6", "Untagged", 40, 60);
        shot6.shot6ExplosionFXScript = Effect<Shot6ExplosionFXScript>("Shot6Explosion", 360);
        Shot7Script shot7 = Sprite<Shot7Script>("Shot7", "Untagged", 20, 40);
        Shot7SubScript shot7Sub = Sprite<Shot7SubScript>("Shot7Sub", "Untagged", 20, 40);
        // The wingman gets the very same eight shot prefabs as the player, and the shared
        // explosion and hit effects.
        CooperationScript cooperation = Sprite<CooperationScript>("Cooperation", "Cooperation", 80, 80);
        (cooperation.shot1Script, cooperation.shot2Script, cooperation.shot3Script, cooperation.shot4Script) = (shot1, shot2, shot3, shot4);
        (cooperation.shot5Script, cooperation.shot6Script, cooperation.shot7Script, cooperation.shot7SubScript) = (shot5, shot6, shot7, shot7Sub);
        (cooperation.explosionFX, cooperation.hitFX) = (explosion, hit);
        // The Crew prefab carries its own Shot8 prefab; the player gets its script as
        // playerSubScript.
        PlayerSubScript crew = Host.Prefab("Crew", typeof(SpriteRenderer)).AddComponent<PlayerSubScript>();
        crew.shot8Script = Sprite<Shot8Script>("Shot8", "Untagged", 20, 40);

        // The player is a plain scene object, not a prefab, tagged Player with an 80 by 80
        // collider and starting at x 0, y -400.
        GameObject player = new GameObject("Player", typeof(SpriteRenderer), typeof(BoxCollider2D), typeof(LineRenderer));
        player.tag = "Player";
        player.GetComponent<BoxCollider2D>().size = new Vector2(80, 80);
        player.transform.position = new Vector3(0, -400, 0);
        PlayerScript playerScript = player.AddComponent<PlayerScript>();
        (playerScript.shot1Script, playerScript.shot2Script, playerScript.shot3Script, playerScript.shot4Script) = (shot1, shot2, shot3, shot4);
        (playerScript.shot5Script, playerScript.shot6Script, playerScript.shot7Script, playerScript.shot7SubScript) = (shot5, shot6, shot7, shot7Sub);
        (playerScript.playerSubScript, playerScript.cooperationScript) = (crew, cooperation);
        (playerScript.explosionFX, playerScript.hitFX, playerScript.bombFX) = (explosion, hit, bomb);
        playerScript.playerHit = Child<SpriteRenderer>(player, "PlayerHit");

        // The canvas and every object made with Child carry a RectTransform, which keeps the HUD
        // out of Show's untagged list.
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        GameUIScript ui = canvas.AddComponent<GameUIScript>();
        ui.armorSlider = Child<Slider>(canvas, "ArmorSlider");
        ui.energySlider = Child<Slider>(canvas, "EnergySlider");
        ui.armorText = Child<Text>(canvas, "ArmorText");
        ui.energyText = Child<Text>(canvas, "EnergyText");
        ui.bossSliderObject = Child<Slider>(canvas, "BossSlider").gameObject;
        ui.bossText = Child<Text>(ui.bossSliderObject, "BossText");
        // The boss slider and score text are hidden only after GameUIScript holds references to
        // them.
        ui.bossSliderObject.SetActive(false);
        ui.statusObject = Child<Text>(canvas, "ScoreText").gameObject;
        ui.statusObject.SetActive(false);
        ui.dialog = Child<Image>(canvas, "Dialog").gameObject;
        ui.messageText = Child<Text>(ui.dialog, "MessageText");
        ui.characterText = Child<Text>(ui.dialog, "CharacterText");
        // GameUIScript sets the close button's text while the dialog is still hidden: the button stands beside the dialog, not in it
        ui.closeButton = Button(canvas, "CloseButton", "", ui.closeButtonAction);
        // The dialog is hidden only after its texts and the close button are wired.
        ui.dialog.SetActive(false);
        Button(canvas, "PauseButton", "Pause", ui.pauseButtonAction);
        ui.pause = Child<Image>(canvas, "PauseMenu").gameObject;
        Button(ui.pause, "ResumeButton", "Resume", ui.resumeButtonAction);
        Button(ui.pause, "MissionButton", "Mission", ui.missionButtonAction);
        ui.pause.SetActive(false);
        // Child adds the given type in the constructor, so each of these three buttons is an
        // object whose component is its own script; nothing keeps a reference to them.
        Child<FocusButtonScript>(canvas, "FocusButton");
        Child<BeamButtonAction>(canvas, "BeamButton");
        Child<BombButtonScript>(canvas, "BombButton");
        // The joystick is 240 by 240 at x 160, y 200, with a JoystickBall child; its
        // JoystickScript is added to the same object and handed to the player.
        RectTransform joystick = Child<Image>(canvas, "Joystick").rectTransform;
        joystick.sizeDelta = new Vector2(240, 240);
        joystick.position = new Vector3(160, 200, 0);
        Child<Image>(joystick.gameObject, "JoystickBall");
        playerScript.joystickScript = joystick.gameObject.AddComponent<JoystickScript>();

        // GameLoader is created last and gets the script on the GameManager prefab.
        new GameObject("GameLoader").AddComponent<GameLoaderScript>().gameManagerScript = manager;
    }

    /// <summary>
    /// The list item is a prefab template tagged UpgradeListItem whose script points at its own
    /// Button, title, level slider and description; UpgradeUIScript gets it as upgradeListItem,
    /// along with the Content area.
    /// </summary>
    private static void UpgradeScene()
    {
        MainCamera();
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        UpgradeUIScript ui = canvas.AddComponent<UpgradeUIScript>();
        GameObject item = Host.Prefab("UpgradeListItem", typeof(RectTransform), typeof(Button));
        item.tag = "UpgradeListItem";
        UpgradeListItemScript itemScript = item.AddComponent<UpgradeListItemScript>();
        itemScript.root = item.GetComponent<Button>();
        itemScript.title = Child<Text>(item, "Title");
        itemScript.level = Child<Slider>(item, "Level");
        itemScript.description = Child<Text>(item, "Description");
        ui.upgradeListItem = item;
        ui.content = Child<Image>(canvas, "Content").rectTransform;
        ui.statusText = Child<Text>(canvas, "StatusText");
        // RedDot is a button without a label that runs the shop action.
        ui.redDot = Button(canvas, "RedDot", "", ui.shopButtonAction).gameObject;
        ui.dialog = Child<Image>(canvas, "Dialog").gameObject;
        ui.messageText = Child<Text>(ui.dialog, "MessageText");
        ui.confirmButton = Button(ui.dialog, "ConfirmButton", "Confirm", ui.dialogConfirmButtonAction);
        Button(ui.dialog, "CancelButton", "Cancel", ui.dialogCancelButtonAction);
        ui.dialog.SetActive(false);
        Menu(canvas, ui.missionButtonAction, ui.upgradeButtonAction, ui.shopButtonAction, ui.rankButtonAction);

        // The loader gets the script of a separate UpgradeManager prefab.
        new GameObject("UpgradeLoader").AddComponent<UpgradeLoaderScript>().upgradeManagerScript =
            Host.Prefab("UpgradeManager").AddComponent<UpgradeManagerScript>();

        // The preview ship sits at x 0, y -300; its shots and three crew come from the helpers
        // below.
        UpgradePlayerScript player = new GameObject("UpgradePlayer", typeof(SpriteRenderer)).AddComponent<UpgradePlayerScript>();
        player.transform.position = new Vector3(0, -300, 0);
        (player.upgradeShot1Script, player.upgradeShot2Script, player.upgradeShot3Script, player.upgradeShot4Script,
            player.upgradeShot5Script, player.upgradeShot6Script, player.upgradeShot7Script, player.upgradeShot7SubScript) = PreviewShots();
        (player.upgradePlayerSubScript1, player.upgradePlayerSubScript2, player.upgradePlayerSubScript3) = PreviewCrew(player.gameObject);
    }

    private static void ShopScene()
    {
        MainCamera();
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        ShopUIScript ui = canvas.AddComponent<ShopUIScript>();
        ui.statusText = Child<Text>(canvas, "StatusText");
        ui.currentItemBoxText = Child<Text>(canvas, "ItemBoxText");
        ui.redDot = Button(canvas, "RedDot", "", ui.shopButtonAction).gameObject;
        ui.openButton = Button(canvas, "OpenButton", "Open", ui.openButtonAction);
        Button(canvas, "AButton", "Item Box A", ui.ACashButtonAction);
        Button(canvas, "BButton", "Item Box B", ui.BCashButtonAction);
        Button(canvas, "CButton", "Item Box C", ui.CCashButtonAction);
        ui.dialog = Child<Image>(canvas, "Dialog").gameObject;
        ui.messageText = Child<Text>(ui.dialog, "MessageText");
        Button(ui.dialog, "CloseButton", "Close", ui.dialogCloseButtonAction);
        ui.dialog.SetActive(false);
        Menu(canvas, ui.missionButtonAction, ui.upgradeButtonAction, ui.shopButtonAction, ui.rankButtonAction);

        // ShopLoader has to come after the canvas: its Awake looks up the object named Canvas and
        // calls ShopUIScript.onCreate.
        new GameObject("ShopLoader").AddComponent<ShopLoaderScript>();
    }

    /// <summary>
    /// RankScene has no canvas; its preview ship is built like UpgradeScene's, from the same shot
    /// and crew helpers.
    /// </summary>
    private static void RankScene()
    {
        MainCamera();
        new GameObject("RankManager").AddComponent<RankManagerScript>();
        RankPlayerScript player = new GameObject("RankPlayer", typeof(SpriteRenderer)).AddComponent<RankPlayerScript>();
        player.transform.position = new Vector3(0, -300, 0);
        (player.rankShot1Script, player.rankShot2Script, player.rankShot3Script, player.rankShot4Script,
            player.rankShot5Script, player.rankShot6Script, player.rankShot7Script, player.rankShot7SubScript) = PreviewShots();
        (player.rankPlayerSubScript1, player.rankPlayerSubScript2, player.rankPlayerSubScript3) = PreviewCrew(player.gameObject);
    }

    // ---- parts

    private static void MainCamera()
    {
        // The camera sits at z -10, tagged MainCamera.
        GameObject camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
    }

    // A prefab that is drawn and collides.
    private static T Sprite<T>(string name, string tag, float width, float height) where T : Component
    {
        // The tag and collider size are set before T is added, so T's Awake already sees them.
        GameObject prefab = Host.Prefab(name, typeof(SpriteRenderer), typeof(BoxCollider2D));
        prefab.tag = tag;
        prefab.GetComponent<BoxCollider2D>().size = new Vector2(width, height);
        return prefab.AddComponent<T>();
    }

    // A particle prefab; those that hit get a collider of that size.
    private static T Effect<T>(string name, float size) where T : Component
    {
        // A positive size adds a square collider, so 120 gives 120 by 120; 0 or less adds none.
        GameObject prefab = Host.Prefab(name, typeof(ParticleSystem), typeof(Renderer));
        if (size > 0)
        {
            prefab.AddComponent<BoxCollider2D>().size = new Vector2(size, size);
        }
        return prefab.AddComponent<T>();
    }

    /// <summary>
    /// T goes in the constructor together with a RectTransform; SetParent with false keeps the
    /// child's local values instead of its world position, and the returned component is the T on
    /// the new child.
    /// </summary>
    private static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name, typeof(RectTransform), typeof(T));
        child.transform.SetParent(parent.transform, false);
        return child.GetComponent<T>();
    }

    /// <summary>
    /// The label is a Text child named after the button plus Text, such as PauseButtonText; an
    /// empty label still creates that child.
    /// </summary>
    private static Button Button(GameObject parent, string name, string label, UnityAction action)
    {
        Button button = Child<Button>(parent, name);
        Child<Text>(button.gameObject, name + "Text").text = label;
        button.onClick.AddListener(action);
        return button;
    }

    /// <summary>
    /// The same four buttons, with the same names, appear on the Upgrade and Shop canvases.
    /// </summary>
    private static void Menu(GameObject canvas, UnityAction mission, UnityAction upgrade, UnityAction shop, UnityAction rank)
    {
        Button(canvas, "MissionButton", "Mission", mission);
        Button(canvas, "UpgradeButton", "Upgrade", upgrade);
        Button(canvas, "ShopButton", "Shop", shop);
        Button(canvas, "RankButton", "Rank", rank);
    }

    // The weapons that the upgrade and rank screens' preview ships fire.
    private static (UpgradeShot1Script, UpgradeShot2Script, UpgradeShot3Script, UpgradeShot4Script, UpgradeShot5Script,
        UpgradeShot6Script, UpgradeShot7Script, UpgradeShot7SubScript) PreviewShots()
    {
        // Both preview ships get Upgrade shot scripts, RankPlayerScript's fields included; the
        // explosion prefabs reuse the game's Shot3, Shot5 and Shot6 explosion scripts and sizes.
        UpgradeShot3Script shot3 = Sprite<UpgradeShot3Script>("UpgradeShot3", "Untagged", 20, 40);
        shot3.shot3ExplosionFXScript = Effect<Shot3ExplosionFXScript>("Shot3Explosion", 120);
        UpgradeShot5Script shot5 = Sprite<UpgradeShot5Script>("UpgradeShot5", "Untagged", 20, 40);
        shot5.shot5ExplosionFXScript = Effect<Shot5ExplosionFXScript>("Shot5Explosion", 120);
        UpgradeShot6Script shot6 = Sprite<UpgradeShot6Script>("UpgradeShot6", "Untagged", 40, 60);
        shot6.shot6ExplosionFXScript = Effect<Shot6ExplosionFXScript>("Shot6Explosion", 360);
        // The tuple order, Shot1 to Shot7Sub, matches the eight-field assignments in UpgradeScene
        // and RankScene; UpgradeShot4 keeps the 60 by 60 size but is Untagged here.
        return (Sprite<UpgradeShot1Script>("UpgradeShot1", "Untagged", 20, 40), Sprite<UpgradeShot2Script>("UpgradeShot2", "Untagged", 20, 40),
            shot3, Sprite<UpgradeShot4Script>("UpgradeShot4", "Untagged", 60, 60), shot5, shot6,
            Sprite<UpgradeShot7Script>("UpgradeShot7", "Untagged", 20, 40), Sprite<UpgradeShot7SubScript>("UpgradeShot7Sub", "Untagged", 20, 40));
    }

    /// <summary>
    /// All three crew share one UpgradeShot8 prefab and stand 100 below the ship at x -100, +100
    /// and 0; with the ship at 0, -300 that is -100, -400, then 100, -400, then 0, -400.
    /// </summary>
    private static (GameObject, GameObject, GameObject) PreviewCrew(GameObject ship)
    {
        UpgradeShot8Script shot8 = Sprite<UpgradeShot8Script>("UpgradeShot8", "Untagged", 20, 40);
        GameObject Crew(string name, float x)
        {
            GameObject crew = new GameObject(name, typeof(SpriteRenderer));
            crew.transform.position = ship.transform.position + new Vector3(x, -100, 0);
            crew.AddComponent<UpgradePlayerSubScript>().upgradeShot8Script = shot8;
            // SetParent without a second argument keeps the world position just set, so the crew
            // stay at those offsets and move with the ship afterwards.
            crew.transform.SetParent(ship.transform);
            return crew;
        }
        return (Crew("Crew1", -100), Crew("Crew2", 100), Crew("Crew3", 0));
    }
}
