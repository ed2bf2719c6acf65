// Builds the game's scenes and prefabs, as the engine would load them from its scene files.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stands in for scene files. Each builder creates the objects of one scene and wires their fields,
/// and Register maps scene names to those builders.
/// </summary>
public static class Scenes
{
    // Every number that the scripts take from the scene.
    const int MapSize = 30;
    /// <summary>
    /// One weight per entry of mapObjsGO in MainScene, in the same order: box, attack-up, speed-up.
    /// </summary>
    static readonly int[] MapObjectWeights = { 4, 6, 6 };
    /// <summary>
    /// These enemy arrays are paired by index with enemiesGO, so the first values go with the
    /// Redcan and the second with the Leaf.
    /// </summary>
    static readonly float[] EnemyMaxHP = { 120, 80 };
    static readonly float[] EnemyAttack = { 16, 20 };
    const float HeroHP = 100, HeroHealSpeed = 3, HeroHealAmount = 5, HeroShootSpeed = 8;
    const float BoxHP = 60, RedcanStopDistance = 3, RedcanShootSpeed = 5;
    const float BulletSize = 0.3f, LeafHitSize = 0.8f, PickupSize = 0.6f, BulletDestroyTimer = 0;
    const float PopupLifetime = 1, PopupRiseSpeed = 0.01f, PopupRiseDistance = 30, SpawnEffectTime = 0.5f;
    const float CameraSmooth = 5;

    public static void Register()
    {
        Engine.scenes["StartMenu"] = StartMenu;
        Engine.scenes["HelperMenu"] = HelperMenu;
        Engine.scenes["SettingsMenu"] = SettingsMenu;
        Engine.scenes["Main"] = MainScene;
    }

    /// <summary>
    /// Each menu builds its own GameMaster, because a scene load marks every object of the previous
    /// scene destroyed.
    /// </summary>
    static void StartMenu()
    {
        GameMaster master = new GameObject("GameSystem").AddComponent<GameMaster>();
        NewButton("Start", master.StartGame);
        NewButton("Help", master.OnHelperMenu);
        NewButton("Settings", master.OnSettingsMenu);
        NewButton("Quit", master.EndGame);
    }

    static void HelperMenu()
    {
        GameMaster master = new GameObject("GameSystem").AddComponent<GameMaster>();
        // The help buttons' handler gets this Text through helperTextShower, and Look prints it
        // once it holds text.
        master.helperTextShower = new GameObject("HelperText").AddComponent<Text>();
        // Each lambda fixes the page number its button passes: 1, 2 or 3.
        NewButton("Help1", () => master.OnHelperSelected(1));
        NewButton("Help2", () => master.OnHelperSelected(2));
        NewButton("Help3", () => master.OnHelperSelected(3));
        NewButton("Back", master.OnBackToMenu);
    }

    static void SettingsMenu()
    {
        GameMaster master = new GameObject("GameSystem").AddComponent<GameMaster>();
        NewButton("Delete", master.OnDeletingSlot);
        NewButton("Back", master.OnBackToMenu);
    }

    static void MainScene()
    {
        // Prefabs stay out of the scene, and their components get no Awake until they are
        // instantiated. This popup prefab is shared by every HPControl, both pickups, the
        // ExpController and GameMaster.
        GameObject numText = Engine.Prefab("NumTextShow");
        NumTextShow popup = numText.AddComponent<NumTextShow>();
        popup.showNumText = numText.AddComponent<Text>();
        popup.lifeTimer = PopupLifetime;
        popup.riseSpeed = PopupRiseSpeed;
        popup.riseDistance = PopupRiseDistance;
        GameObject hpText = Engine.Prefab("HPTextShow");
        hpText.AddComponent<HPTextShow>().showHPText = hpText.AddComponent<Text>();
        GameObject marker = Engine.Prefab("MarkerShow");
        marker.AddComponent<MarkerShow>().showMarker = marker.AddComponent<Image>();
        GameObject spawnEffect = Engine.Prefab("SpawnEffect");
        spawnEffect.AddComponent<EffectControl>().fxAnimTime = SpawnEffectTime;

        // Gives a body an HPControl that starts at full health and points at the shared popup,
        // HP-text and spawn-effect prefabs. Redcan and Leaf pass 0 here, while their numbers sit
        // in EnemyMaxHP.
        HPControl WithHP(GameObject body, float hp)
        {
            HPControl control = body.AddComponent<HPControl>();
            control.numTextCanva = numText;
            control.hpTextCanva = hpText;
            control.enemySpawnFX = spawnEffect;
            control.hp = control.maxHP = hp;
            control.isAttackable = true;
            return control;
        }

        // Bullets get a Rigidbody2D so that the frame's physics moves them by velocity and reports
        // their overlaps. Only pairs where at least one side has a rigidbody are checked.
        GameObject Bullet(string name, float size)
        {
            GameObject bullet = Body(Engine.Prefab(name), "Bullets", size);
            bullet.AddComponent<Rigidbody2D>();
            bullet.AddComponent<BulletControl>().destroyTimer = BulletDestroyTimer;
            return bullet;
        }

        // The map pieces are prefabs. GameMaster receives them in the arrays set below.
        GameObject wall = Body(Engine.Prefab("Wall"), "Walls", 1);
        GameObject background = Engine.Prefab("Background");
        background.AddComponent<Renderer>();
        GameObject box = Body(Engine.Prefab("Box"), "Boxes", 1);
        WithHP(box, BoxHP);
        GameObject attackUp = Body(Engine.Prefab("AttackUp"), "Untagged", PickupSize);
        attackUp.AddComponent<AttackUp>().numTextCanva = numText;
        GameObject speedUp = Body(Engine.Prefab("SpeedUp"), "Untagged", PickupSize);
        speedUp.AddComponent<SpeedUp>().numTextCanva = numText;

        // Both enemies are tagged Enemy, and the shooting parts take their bullet prefabs from the
        // local Bullet helper.
        GameObject redcan = Body(Engine.Prefab("Redcan"), "Enemy", 1);
        WithHP(redcan, 0);
        redcan.AddComponent<RedcanMove>().maxDistance = RedcanStopDistance;
        RedcanShoot redcanShoot = redcan.AddComponent<RedcanShoot>();
        redcanShoot.shootSpeed = RedcanShootSpeed;
        redcanShoot.createBullet = Bullet("RedcanBullet", BulletSize);
        GameObject leaf = Body(Engine.Prefab("Leaf"), "Enemy", 1);
        WithHP(leaf, 0);
        leaf.AddComponent<LeafMove>();
        leaf.AddComponent<LeafShoot>().createAttack = Bullet("LeafHit", LeafHitSize);

        // The explode ball is tagged Untagged but moves, so it has its own Rigidbody2D.
        // GreenheadShoot receives it as blueExplodeBall.
        GameObject explodeBall = Body(Engine.Prefab("ExplodeBall"), "Untagged", 1);
        explodeBall.AddComponent<Rigidbody2D>();
        explodeBall.AddComponent<ExplodeBall>();

        GameObject system = new GameObject("GameSystem-Main");
        GameMaster master = system.AddComponent<GameMaster>();
        system.AddComponent<ExpController>().numShowCanva = numText;
        master.mapWallsGO = new[] { wall };
        master.mapBgGO = new[] { background };
        master.mapObjsGO = new[] { box, attackUp, speedUp };
        master.mapObjsP = MapObjectWeights;
        master.mapMaxSizX = master.mapMaxSizY = MapSize;
        master.enemiesGO = new[] { redcan, leaf };
        master.enemyMaxHP = EnemyMaxHP;
        master.enemyAtk = EnemyAttack;
        master.numTextCanva = numText;
        master.drawMarkerCanva = marker;
        // The buff object starts inactive, so it stays out of Shown, and Look reports
        // UnatkableBuff only while it is active.
        master.unatkableBuff = new GameObject("UnatkableBuff");
        master.unatkableBuff.SetActive(false);

        // The hero is a plain object, not a prefab, so it is in the scene and gets Awake at once.
        // Its Rigidbody2D lets physics move it and check its overlaps.
        GameObject hero = Body(new GameObject("Greenhead"), "Player", 1);
        hero.AddComponent<Rigidbody2D>();
        HPControl heroHP = WithHP(hero, HeroHP);
        heroHP.healSpeed = HeroHealSpeed;
        heroHP.healAmount = HeroHealAmount;
        GreenheadShoot shoot = hero.AddComponent<GreenheadShoot>();
        shoot.createBullet = Bullet("HeroBullet", BulletSize);
        shoot.blueExplodeBall = explodeBall;
        shoot.shootSpeed = HeroShootSpeed;
        hero.AddComponent<MoveControl>();
        new GameObject("Weapon").AddComponent<WeaponControl>();
        // Camera.main is the first shown object with a Camera, which is this one. Without it, the
        // tap command is unknown.
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<CamControl>().smooth = CameraSmooth;

        // Look prints these bars with their fill and these texts under their object names.
        PlyInfoTaskControl hud = new GameObject("PlyInfoTask").AddComponent<PlyInfoTaskControl>();
        hud.hpBarFiller = new GameObject("HPBar").AddComponent<Image>();
        hud.expBarFiller = new GameObject("EXPBar").AddComponent<Image>();
        hud.hpBarText = new GameObject("HPText").AddComponent<Text>();
        hud.expBarText = new GameObject("EXPText").AddComponent<Text>();
        hud.roundText = new GameObject("RoundText").AddComponent<Text>();

        // The pad objects are named Move plus a direction, so the host's press and release
        // commands can find them.
        new GameObject("MoveLeft").AddComponent<MoveLeft>();
        new GameObject("MoveRight").AddComponent<MoveRight>();
        new GameObject("MoveUp").AddComponent<MoveUp>();
        new GameObject("MoveDown").AddComponent<MoveDown>();
        new GameObject("MoveLeftUp").AddComponent<MoveLeftUp>();
        new GameObject("MoveLeftDown").AddComponent<MoveLeftDown>();
        new GameObject("MoveRightUp").AddComponent<MoveRightUp>();
        new GameObject("MoveRightDown").AddComponent<MoveRightDown>();
        NewButton("Shoot", shoot.OnShoot);
        // NewButton returns the Button, which the shooter keeps as explodeBallButton.
        shoot.explodeBallButton = NewButton("Skill", shoot.OnShootExplodeBall);
        NewButton("Aim", master.OnQuickAim);
        NewButton("Pause", master.OnPause);

        // Menu buttons are children of their menu, so switching the menu off hides them from Shown
        // and from the click command. Both menus have a button named Menu, and click takes
        // whichever one is shown.
        master.onPauseMenu = new GameObject("PauseMenu");
        NewButton("Resume", master.OnResume, master.onPauseMenu);
        NewButton("Menu", master.OnBackToMenu, master.onPauseMenu);
        master.onPauseMenu.SetActive(false);
        master.onLoseMenu = new GameObject("LoseMenu");
        master.loseMenuADText = new GameObject("LoseText").AddComponent<Text>();
        // Parented to the lose menu, so the text is shown and hidden together with it.
        master.loseMenuADText.transform.SetParent(master.onLoseMenu.transform);
        NewButton("Restart", master.OnRestartRound, master.onLoseMenu);
        NewButton("Menu", master.OnBackToMenu, master.onLoseMenu);
        master.onLoseMenu.SetActive(false);
    }

    /// <summary>
    /// Sets the tag and the same scale on x and y. Collider and renderer are 1x1 boxes scaled with
    /// the object, so size is the side length in world units.
    /// </summary>
    static GameObject Body(GameObject body, string tag, float size)
    {
        body.tag = tag;
        body.transform.localScale = new Vector3(size, size, 1);
        body.AddComponent<Collider2D>();
        body.AddComponent<Renderer>();
        return body;
    }

    static Button NewButton(string name, Action onClick, GameObject menu = null)
    {
        GameObject buttonObject = new GameObject(name);
        // With no menu, the parent is null and the button stays at the top level, shown for as
        // long as it exists.
        buttonObject.transform.SetParent(menu?.transform);
        Button button = buttonObject.AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }
}
