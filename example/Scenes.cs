/*
 * Creates the objects of a scene when it loads. Build picks a builder by build index, and indexes
 * without one get nothing. Each builder lays out a hierarchy with the Node, Panel and Label
 * helpers, adds the game's scripts, and sets their fields. Most fields are set through Wire by
 * name, which reaches private fields, and a few are assigned directly. The level builder reads the
 * current level from PlayerPrefs and takes its stops from LevelStops. From those stops it derives
 * the player path, the enemy paths and the direction groups. Every sound is a silent clip of a
 * given length.
 */
using System;
using System.Reflection;
using Extra;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Builds each scene's objects when it loads, as the scene file would hold them: the scripts
    /// with their inspector fields wired, blank placeholders for art and sound. No game logic.
    /// </summary>
    public static class Scenes
    {
        /// <summary>
        /// Scene build indices as SceneManager numbers them. Indices 1 and 2 have no builder here,
        /// so loading them builds nothing.
        /// </summary>
        public const int Intro = 0;
        public const int GunShop = 3;
        public const int Level = 4;
        public const int Results = 5;

        /// <summary>
        /// Units between two points of the player's path, and the player's walking speed.
        /// </summary>
        public const float PointSpacing = 12.0f;
        /// <summary>
        /// Used both as the speed of the player's splineMove and by StopZ to place where the player
        /// halts.
        /// </summary>
        public const float WalkSpeed = 4.0f;

        /// <summary>
        /// The weapons of the shop, in GamePlay's item order: name, clip size, price.
        /// </summary>
        public static readonly string[] WeaponNames = { "Pistol", "Heavy Pistol", "Shotgun", "Machine Gun", "Heavy Machine Gun" };
        /// <summary>
        /// Clip sizes shown in the shop as "7 rounds" and so on, indexed in step with WeaponNames.
        /// </summary>
        private static readonly int[] WeaponClips = { 7, 9, 7, 30, 60 };
        /// <summary>
        /// Prices shown as plain text in each item's Price/Amount label; the first weapon costs
        /// nothing.
        /// </summary>
        public static readonly int[] WeaponPrices = { 0, 8000, 15000, 30000, 50000 };

        /// <summary>
        /// The player's stops on each level's path (level 1 first) where TouchShooting starts
        /// encounters that spawn a wave; the level designer lays out one direction group for each.
        /// The path ends one point past the last (level 7's point 7, a stop without a wave).
        /// </summary>
        public static readonly int[][] LevelStops =
        {
            new[] { 1, 2, 4, 5, 6 }, new[] { 1, 2, 5, 6, 8, 9, 11 }, new[] { 1, 2, 5, 6, 8, 9, 11 },
            new[] { 1, 2, 3, 8, 9, 10, 11, 12 }, new[] { 1, 2, 3, 4, 6, 10, 11 }, new[] { 1, 2, 5, 6, 8, 9, 11 },
            new[] { 1, 2, 3, 4, 5, 6 }, new[] { 1, 2, 3, 4, 5, 6 }, new[] { 1, 2, 3, 4, 5, 6, 8, 9 },
            new[] { 1, 2, 3, 4, 5, 6, 8 }, new[] { 1, 2, 3, 4, 5, 6, 7, 8 }, new[] { 1, 4, 8, 9, 12, 16 },
            new[] { 1, 2, 6, 7, 10, 13 }, new[] { 1, 2, 4, 6 }, new[] { 1, 2, 3, 7 }, new[] { 1, 2, 6, 10 },
            new[] { 1, 2, 3, 4 }, new[] { 1, 2, 4, 5, 6 }, new[] { 1, 2, 3, 6, 7, 8, 11 }, new[] { 1, 2, 3, 4, 5, 6 },
            new[] { 2, 6, 7, 8, 10, 11, 14 }, new[] { 4, 8, 9, 10, 12, 13, 16 }, new[] { 1, 2, 3, 4, 5, 6 },
            new[] { 1, 2, 4, 5, 6 }, new[] { 2, 6, 7, 8, 10, 11, 14 },
        };

        /// <summary>
        /// Only Intro, GunShop, Level and Results have builders; any other index returns without
        /// creating objects.
        /// </summary>
        public static void Build(int scene)
        {
            if (scene == Intro) BuildIntro();
            else if (scene == GunShop) BuildGunShop();
            else if (scene == Level) BuildLevel();
            else if (scene == Results) BuildResults();
        }

        #region Intro
        /// <summary>
        /// Gives the intro script its menu music, the ads manager object and the local-ad panel.
        /// </summary>
        static void BuildIntro()
        {
            Transform canvas = Node("Canvas", null).transform;
            GameObject localAd = LocalAd(canvas);

            // The holder is inactive, so the ads manager under it is built only to be referenced
            // and stays inactive in the hierarchy.
            GameObject prefabs = Node("Prefabs", null, false);
            GameObject adsManager = Node("AdsManager", prefabs.transform);
            adsManager.AddComponent<AdsManagerKG>();

            AudioSource menuSound = Node("MenuSound", null).AddComponent<AudioSource>();
            // A 90-second silent clip, so the music source has something to play.
            menuSound.clip = Clip("MenuMusic", 90.0f);

            ZalraTocript intro = Node("Intro", null).AddComponent<ZalraTocript>();
            intro.menuSound = menuSound;
            intro.AdsMan = adsManager;
            intro.localAd = localAd;
        }
        #endregion

        #region GunShop
        /// <summary>
        /// Builds the shop's main panel with one image and one property entry per weapon, hidden
        /// notification and loading panels, and a GunSelection script wired to all of them.
        /// </summary>
        static void BuildGunShop()
        {
            Transform canvas = Node("Canvas", null).transform;
            GameObject main = Panel(canvas, "MainPanel", true);
            Text coins = Label(main.transform, "Coins", "");
            GameObject images = Node("ItemImages", main.transform);
            GameObject properties = Node("ItemProperties", main.transform);
            for (int i = 0; i < WeaponNames.Length; i++)
            {
                // Only the first weapon's image and entry start active; the others exist hidden
                // and are named Item1 to Item4.
                Node(WeaponNames[i], images.transform, i == 0).AddComponent<Image>();
                GameObject entry = Node("Item" + i, properties.transform, i == 0);
                Label(entry.transform, "Name", WeaponNames[i]);
                Label(entry.transform, "Clip", WeaponClips[i] + " rounds");
                // The price sits one level deeper, in an Amount label under a Price node.
                GameObject price = Node("Price", entry.transform);
                Label(price.transform, "Amount", WeaponPrices[i].ToString());
            }
            Text unlock = Label(main.transform, "Status", "");
            // Label returns the Text, so .gameObject is taken where the script's field holds a
            // GameObject.
            GameObject left = Label(main.transform, "LeftButton", "<").gameObject;
            GameObject right = Label(main.transform, "RightButton", ">").gameObject;
            Text select = Label(main.transform, "SelectButton", "");
            Label(main.transform, "BackButton", "Back");
            Label(main.transform, "StoreButton", "Store");

            // The notification background and panel start hidden.
            GameObject background = Panel(canvas, "NotificationBackground", false);
            GameObject notification = Panel(canvas, "NotificationPanel", false);
            Text heading = Label(notification.transform, "Heading", "");
            Text body = Label(notification.transform, "Body", "");
            Text yes = Label(notification.transform, "TrueButton", "");
            Text no = Label(notification.transform, "FalseButton", "");
            GameObject loading = Panel(canvas, "LoadingPanel", false);
            Label(loading.transform, "Text", "Loading...");

            GameObject shop = Node("GunSelection", null);
            GunSelection script = shop.AddComponent<GunSelection>();
            // A name here that GunSelection lacks makes Wire throw MissingFieldException while the
            // scene is being built.
            Wire(script, "NotificationBackground", background, "MainPanal", main, "LoadingPanal", loading,
                "NotificationPanal", notification, "ButtonClickSound", Sound(shop.transform, "ButtonClickSound", 0.2f),
                "SelectButtonText", select, "LeftButton", left, "RightButton", right,
                "NotificationTrueText", yes, "NotificationFalseText", no, "NotificationHeading", heading, "NotificationBody", body,
                "ItemImageParent", images, "ItemPropertiesParent", properties, "UnlockText", unlock, "CoinText", coins);
        }
        #endregion

        #region Level
        /// <summary>
        /// Builds the HUD, the menus and the player with its camera and TouchShooting. It lays out
        /// paths for the current level and creates inactive enemy and civilian prefabs, then wires
        /// GamePlay and TouchShooting to all of them.
        /// </summary>
        static void BuildLevel()
        {
            // Defaults to level 1 when no level has been stored.
            int level = PlayerPrefs.GetInt("CurrentLevel", 1);
            // Clamps the level into LevelStops: level 0 or below uses index 0, level 3 uses index
            // 2, and any level past 25 uses the last entry.
            int[] stops = LevelStops[Math.Max(0, Math.Min(level, LevelStops.Length) - 1)];

            // The HUD and the panels.
            Transform canvas = Node("Canvas", null).transform;
            Transform hud = Node("HUD", canvas).transform;
            Text time = Label(hud, "Time", "");
            Image needle = Node("Needle", hud).AddComponent<Image>();
            Text kills = Label(hud, "Kills", "");
            GameObject health = Node("Health", hud);
            GameObject healthPack = Node("HealthPack", health.transform);
            // Five health icons named Icon1 to Icon5 under HealthPack.
            for (int i = 1; i <= 5; i++) Node("Icon" + i, healthPack.transform).AddComponent<Image>();
            Text ammo = Label(hud, "Ammo", "");
            Node("Pad", hud).AddComponent<Image>();
            // Built without Node so that it has a RectTransform from the start, alongside its
            // Animator and a Text label.
            GameObject reload = new GameObject("ReloadButton", typeof(RectTransform));
            reload.transform.parent = hud;
            reload.AddComponent<Animator>();
            reload.AddComponent<Text>().text = "Reload";
            Label(hud, "PauseButton", "Pause");
            GameObject bulletShots = Node("BulletShotParent", hud);
            GameObject bulletHits = Node("BulletHitParent", hud);
            Node("HeadshotAnimationParent", hud);

            GameObject background = Panel(canvas, "MenuBackground", false);
            GameObject objective = Panel(canvas, "MissionObjective", false);
            Text heading = Label(objective.transform, "Heading", "");
            Text body = Label(objective.transform, "Body", "");
            Label(objective.transform, "OkButton", "OK");
            GameObject pause = Panel(canvas, "PauseMenu", false);
            Label(pause.transform, "Title", "Paused");
            Label(pause.transform, "ResumeButton", "Resume");
            Label(pause.transform, "RestartButton", "Restart");
            Label(pause.transform, "MainMenuButton", "Main Menu");
            // Lives in the pause menu, so the slide command finds it only while that menu is
            // active.
            Slider sensitivity = Node("Sensitivity", pause.transform).AddComponent<Slider>();
            GameObject loading = Panel(canvas, "Loading", false);
            Label(loading.transform, "Text", "Loading...");
            GameObject localAd = LocalAd(canvas);

            // The level's script first, so that its Start runs before the player's.
            GameObject playerCharacter = Node("PlayerCharater", null);
            GamePlay gamePlay = playerCharacter.AddComponent<GamePlay>();
            // The slider's new value is dropped; Set_Sensetivity is called with no argument on
            // every change.
            sensitivity.onValueChanged.AddListener(value => gamePlay.Set_Sensetivity());

            GameObject player = Node("Player", null);
            player.AddComponent<HealthDamage>();
            // Unlike the characters from Character, onStart is not set here.
            splineMove walk = player.AddComponent<splineMove>();
            walk.speed = WalkSpeed;
            // The camera is a child of the player. It is what GamePlay's Player field receives,
            // and it carries TouchShooting.
            GameObject camera = Node("Camera", player.transform);
            camera.AddComponent<Camera>();
            TouchShooting shooting = camera.AddComponent<TouchShooting>();

            GameObject enemyParent = Node("EnemyParent", null);
            GameObject civilianParent = Node("CivilianParent", null);

            // Paths: every level up to the current one has a child; only the current one has content.
            GameObject paths = Node("Paths", null);
            GameObject playerPaths = Node("PlayerPaths", paths.transform);
            GameObject enemyPaths = Node("EnemyPaths", paths.transform);
            GameObject directions = Node("DirectionSets", paths.transform);
            // Every level from 1 to the current one gets a Level child under each of the three
            // path parents. Earlier levels stay empty apart from the player path's PathManager.
            for (int l = 1; l <= level; l++)
            {
                GameObject playerPath = Node("Level" + l, playerPaths.transform);
                playerPath.AddComponent<PathManager>();
                GameObject enemyLevel = Node("Level" + l, enemyPaths.transform);
                GameObject directionLevel = Node("Level" + l, directions.transform);
                if (l != level) continue;

                // For level 1, stops {1, 2, 4, 5, 6} give last = 7, so the path has Point0 to
                // Point7 at z = 0, 12, and so on up to 84.
                int last = stops[stops.Length - 1] + 1;
                for (int p = 0; p <= last; p++) Point(playerPath.transform, "Point" + p, 0, p * PointSpacing);
                // All enemy paths of the level sit in one group, Group0.
                GameObject group = Node("Group0", enemyLevel.transform);
                // Six paths per stop: 30 for level 1. The stop index is capped at the last stop,
                // so for level 1 paths 0 to 3 face stops 1, 2, 4 and 5, and paths 4 to 29 all face
                // stop 6.
                for (int i = 0; i < 6 * stops.Length; i++)
                {
                    // Enemies meet the player 12 units past where it halts: stop 1 gives 12 + 6.8
                    // + 12 = 30.8.
                    float ahead = StopZ(stops[Math.Min(i, stops.Length - 1)]) + 12.0f;
                    float side = i % 2 == 0 ? -1.0f : 1.0f;
                    // Even paths run on the left and odd ones on the right, 4, 6 or 8 units out by
                    // i % 3: i = 0 gives x = -4, i = 1 gives 6, i = 2 gives -8, i = 3 gives 4.
                    float x = side * (4.0f + 2.0f * (i % 3));
                    GameObject path = Node("Path" + i, group.transform);
                    path.AddComponent<PathManager>();
                    // Each path comes in from 10 units further out and 12 ahead, reaches x at
                    // ahead, then crosses toward the far side. For i = 0 at ahead = 30.8 the
                    // points run from (-14, 42.8) through (-9, 36.8), (-4, 30.8) and (-1, 34.8) to
                    // (4, 40.8).
                    Point(path.transform, "Point0", x + side * 10.0f, ahead + 12.0f);
                    Point(path.transform, "Point1", x + side * 5.0f, ahead + 6.0f);
                    Point(path.transform, "Point2", x, ahead);
                    Point(path.transform, "Point3", x - side * 3.0f, ahead + 4.0f);
                    Point(path.transform, "Point4", x - side * 8.0f, ahead + 10.0f);
                }
                for (int s = 0; s < stops.Length; s++)
                {
                    // Each stop is named by its point number, e.g. Stop4, and gets two direction
                    // points 4 units to either side and 12 ahead of where the player halts.
                    GameObject stop = Node("Stop" + stops[s], directionLevel.transform);
                    Point(stop.transform, "Direction0", -4.0f, StopZ(stops[s]) + 12.0f);
                    Point(stop.transform, "Direction1", 4.0f, StopZ(stops[s]) + 12.0f);
                }
            }

            // Prefabs, idle under an inactive holder.
            Transform prefabs = Node("Prefabs", null, false).transform;
            GameObject blood = Node("Blood", prefabs);
            GameObject hitEffect = Node("HitEffect", prefabs);
            hitEffect.AddComponent<Image>();
            GameObject headshot = Node("Headshot", prefabs);
            headshot.AddComponent<Text>().text = "Headshot!";
            GameObject tap = Node("Tap", prefabs);
            tap.AddComponent<Image>();
            // The two enemy kinds differ only in weapon and clip size: pistol with 7 rounds,
            // machine gun with 30.
            GameObject enemy = Enemy(prefabs, "Enemy", EnemyShooting.Weapon.pistol, 7, headshot, hitEffect);
            GameObject specialEnemy = Enemy(prefabs, "SpecialEnemy", EnemyShooting.Weapon.machineGun, 30, headshot, hitEffect);
            GameObject civilian = Civilian(prefabs, headshot, enemyParent);

            // Each prefab field gets a one-element array, and GunData gets an empty array.
            Wire(gamePlay, "MenuBackgroundImage", background, "PauseMenuPanal", pause, "MissionObjectivePanal", objective,
                "LoadingPanal", loading, "MissionObjectiveHeading", heading, "MissionObjectiveBody", body,
                "ButtonClickSound", Sound(playerCharacter.transform, "ButtonClickSound", 0.2f),
                "GamePlaySound", Sound(playerCharacter.transform, "GamePlaySound", 60.0f),
                "TimeField", time, "Niddle", needle, "EnemyInfoField", kills, "HealthInfoField", health, "AmmoInfoField", ammo,
                "HealthPack", healthPack, "Sensetivity", sensitivity, "Player", camera,
                "EnemyParentObject", enemyParent, "CivilianParentObject", civilianParent,
                "EnemyPrefab", new[] { enemy }, "SpecialEnemyPrefab", new[] { specialEnemy }, "CivilianPrefab", new[] { civilian },
                "GunData", new GameObject[0]);
            gamePlay.localAd = localAd;

            // The weapon and player sources get no clip, since Sound adds one only for a positive
            // length; only the clips wired here carry sound.
            Wire(shooting, "walkSound", Clip("Step", 0.4f), "hitSound", Clip("Hit", 1.5f), "deathSound", Clip("Death", 2.0f),
                "pistolFireSound", Clip("PistolFire", 0.2f), "pistolReloadSound", Clip("PistolReload", 2.27f),
                "shotgunFireSound", Clip("ShotgunFire", 0.5f), "shotgunReloadSound", Clip("ShotgunReload", 1.05f),
                "machinegunFireSound", Clip("MachineGunFire", 0.1f), "machinegunReloadSound", Clip("MachineGunReload", 2.47f),
                "WeaponsoundSource", Sound(camera.transform, "WeaponSound", 0), "PlayersoundSource", Sound(camera.transform, "PlayerSound", 0),
                "mainBody", player, "bloodPrefab", blood, "hitEffectParent", bulletHits, "hitEffectPrefab", hitEffect,
                "EnemyParent", enemyParent, "CivilianParent", civilianParent, "directionSetParent", directions,
                "pathParent", paths, "bulletShotParent", bulletShots, "tapPrefab", tap, "ReloadButton", reload, "HealthPack", healthPack);
            // Set directly rather than through Wire; both reach the same fields.
            shooting.enemyPathParent = enemyPaths;
            shooting.playerPathParent = playerPaths;
        }

        /// <summary>
        /// Where the player halts after reaching <paramref name="point"/>: it walks on for 1.7 s.
        /// </summary>
        static float StopZ(int point)
        {
            // Point 1 gives 12 + 1.7 × 4 = 18.8.
            return point * PointSpacing + 1.7f * WalkSpeed;
        }

        /// <summary>
        /// Adds AI, hands and a gun with EnemyShooting to a Character body. The spare clip and the
        /// muzzle flash start inactive, while the old clip and the muzzle are active.
        /// </summary>
        static GameObject Enemy(Transform holder, string name, EnemyShooting.Weapon weapon, int clipSize, GameObject headshot, GameObject hitEffect)
        {
            GameObject root = Character(holder, name);
            AiSystem ai = root.AddComponent<AiSystem>();
            Transform rightHand = Node("RightHand", root.transform).transform;
            rightHand.localPosition = new Vector3(0.15f, 0.25f, 0.35f);
            Transform leftHand = Node("LeftHand", root.transform).transform;
            leftHand.localPosition = new Vector3(-0.1f, 0.25f, 0.5f);

            GameObject gun = Node("Gun", root.transform);
            gun.transform.localPosition = new Vector3(0.0f, 0.3f, 0.4f);
            EnemyShooting shooting = gun.AddComponent<EnemyShooting>();
            shooting.weapon = weapon;
            shooting.clipSize = clipSize;
            Wire(shooting, "pistolFireSound", Clip("PistolFire", 0.2f), "pistolReloadSound", Clip("PistolReload", 2.0f),
                "shotgunFireSound", Clip("ShotgunFire", 0.5f), "shotgunReloadSound", Clip("ShotgunReload", 1.0f),
                "machinegunFireSound", Clip("MachineGunFire", 0.1f), "machinegunReloadSound", Clip("MachineGunReload", 2.0f),
                "WeaponsoundSource", gun.AddComponent<AudioSource>(), "mainParent", root.transform,
                "newWeaponClip", Node("NewClip", gun.transform, false), "oldWeaponClip", Node("OldClip", gun.transform),
                "visualRayOrigin", Node("Muzzle", gun.transform).transform, "FiringEffect", Node("MuzzleFlash", gun.transform, false),
                "hitEffectPrefab", hitEffect);

            Wire(ai, "HeadshotAnimation", headshot, "Ragdoll", Ragdoll(root.transform),
                "WalkSound", new[] { Clip("Step1", 0.3f), Clip("Step2", 0.3f) }, "DeathSound", new[] { Clip("Death", 1.0f) },
                "rightHand", rightHand, "leftHand", leftHand);
            // GetComponent on the root finds the AudioSource, Animator and NavMeshAgent that
            // Character added. The gun's own AudioSource sits on a child and is not returned.
            ai.SoundSource = root.GetComponent<AudioSource>();
            // The headshot sound has its own child source, separate from the body's step and death
            // sounds.
            ai.HeadShotSound = Sound(root.transform, "HeadshotSound", 1.0f);
            ai.CharacterAnimator = root.GetComponent<Animator>();
            ai.CharacterNavMeshAgent = root.GetComponent<NavMeshAgent>();
            ai.ShootingScript = shooting;
            return root;
        }

        /// <summary>
        /// The same body as an enemy but with CivilianAi, a scream as its death sound, and a
        /// reference to the enemy parent.
        /// </summary>
        static GameObject Civilian(Transform holder, GameObject headshot, GameObject enemyParent)
        {
            GameObject root = Character(holder, "Civilian");
            CivilianAi ai = root.AddComponent<CivilianAi>();
            Wire(ai, "HeadshotAnimation", headshot, "Ragdoll", Ragdoll(root.transform),
                "WalkSound", new[] { Clip("Step1", 0.3f), Clip("Step2", 0.3f) }, "DeathSound", new[] { Clip("Scream", 1.0f) },
                "enemyParent", enemyParent);
            ai.SoundSource = root.GetComponent<AudioSource>();
            ai.CharacterAnimator = root.GetComponent<Animator>();
            ai.CharacterNavMeshAgent = root.GetComponent<NavMeshAgent>();
            return root;
        }

        /// <summary>
        /// A body whose origin is the pelvis, moved along a path that it starts by itself.
        /// </summary>
        static GameObject Character(Transform holder, string name)
        {
            // Characters start their path on their own at speed 5.5, faster than the player's 4.
            GameObject root = Node(name, holder);
            splineMove move = root.AddComponent<splineMove>();
            move.onStart = true;
            move.speed = 5.5f;
            root.AddComponent<Animator>();
            root.AddComponent<NavMeshAgent>();
            root.AddComponent<AudioSource>();
            return root;
        }

        /// <summary>
        /// Eleven parts, each a child at a fixed local offset with its own HealthDamage, a
        /// kinematic Rigidbody and a sphere collider. Being kinematic, the parts are not moved by
        /// physics.
        /// </summary>
        static RagdollParts Ragdoll(Transform body)
        {
            RagdollParts parts = new RagdollParts();
            parts.Pelvis = Part(body, "Pelvis", 0.0f, 0.0f, 0.2f);
            parts.MidleSpine = Part(body, "MidleSpine", 0.0f, 0.35f, 0.15f);
            parts.Head = Part(body, "Head", 0.0f, 0.7f, 0.15f);
            parts.LeftUpperArm = Part(body, "LeftUpperArm", -0.3f, 0.45f, 0.1f);
            parts.LeftForeArm = Part(body, "LeftForeArm", -0.45f, 0.2f, 0.1f);
            parts.RightUpperArm = Part(body, "RightUpperArm", 0.3f, 0.45f, 0.1f);
            parts.RightForeArm = Part(body, "RightForeArm", 0.45f, 0.2f, 0.1f);
            parts.LeftUpperLeg = Part(body, "LeftUpperLeg", -0.15f, -0.4f, 0.12f);
            parts.LeftKnee = Part(body, "LeftKnee", -0.15f, -0.8f, 0.12f);
            parts.RightUpperLeg = Part(body, "RightUpperLeg", 0.15f, -0.4f, 0.12f);
            parts.RightKnee = Part(body, "RightKnee", 0.15f, -0.8f, 0.12f);
            return parts;
        }

        static GameObject Part(Transform body, string name, float x, float y, float radius)
        {
            GameObject part = Node(name, body);
            part.transform.localPosition = new Vector3(x, y, 0.0f);
            part.AddComponent<HealthDamage>();
            part.AddComponent<Rigidbody>().isKinematic = true;
            part.AddComponent<SphereCollider>().radius = radius;
            return part;
        }

        static void Point(Transform parent, string name, float x, float z)
        {
            // Sets the world position at height 1, so the parent's placement does not shift the
            // point.
            Node(name, parent).transform.position = new Vector3(x, 1.0f, z);
        }
        #endregion

        #region Results
        /// <summary>
        /// Builds the results screen. The Retry button carries its text as a child label, the Rate
        /// Us button starts hidden, and the bonus, loading, rate-us and reward panels start
        /// inactive.
        /// </summary>
        static void BuildResults()
        {
            Transform canvas = Node("Canvas", null).transform;
            GameObject main = Panel(canvas, "MainPanel", true);
            Text result = Label(main.transform, "Result", "");
            GameObject congratulations = Label(main.transform, "Congratulations", "Congratulations! You have cleared every level.").gameObject;
            GameObject next = Label(main.transform, "NextLevelButton", "Next Level").gameObject;
            GameObject retry = Node("RetryButton", main.transform);
            Label(retry.transform, "Text", "Retry");
            GameObject replay = Label(main.transform, "ReplayButton", "Replay").gameObject;
            GameObject levels = Label(main.transform, "LevelSelectionButton", "Levels").gameObject;
            Label(main.transform, "GunShopButton", "Gun Shop");
            Label(main.transform, "MoreGamesButton", "More Games");
            GameObject rateUsButton = Label(main.transform, "RateUsButton", "Rate Us").gameObject;
            // Hidden from the start, unlike the other buttons of the main panel.
            rateUsButton.SetActive(false);
            GameObject removeAds = Label(main.transform, "RemoveAdsButton", "Remove Ads").gameObject;
            GameObject rewardedVideo = Node("FreeCoinsButton", main.transform);
            Text freeCoins = Label(rewardedVideo.transform, "Text", "Double your coins");

            GameObject bonus = Panel(canvas, "BonusPanel", false);
            GameObject levelField = Node("Level", bonus.transform);
            Text levelPoints = Label(levelField.transform, "Points", "");
            Text accuracyHeading = Label(bonus.transform, "AccuracyHeading", "");
            Text accuracy = Label(bonus.transform, "Accuracy", "");
            Text killPoints = Label(bonus.transform, "Kills", "");
            Text headshotPoints = Label(bonus.transform, "Headshots", "");
            Text timePoints = Label(bonus.transform, "Time", "");
            Text total = Label(bonus.transform, "Total", "");
            Label(bonus.transform, "OkButton", "OK");

            GameObject loading = Panel(canvas, "LoadingPanel", false);
            Label(loading.transform, "Text", "Loading...");
            GameObject rateUs = Panel(canvas, "RateUsPanel", false);
            Label(rateUs.transform, "Text", "Enjoying the game? Rate us!");
            Label(rateUs.transform, "RateButton", "Rate Us");
            Label(rateUs.transform, "LaterButton", "Ask Later");
            GameObject reward = Panel(canvas, "Reward", false);
            GameObject dialog = Node("Dialog", reward.transform);
            Label(dialog.transform, "Title", "");
            Label(dialog.transform, "Body", "");
            Label(reward.transform, "CloseButton", "Close");

            GameObject gameOverObject = Node("GameOver", null);
            GameOver gameOver = gameOverObject.AddComponent<GameOver>();
            // As with the other scripts, each name must match a field of GameOver or the build
            // throws.
            Wire(gameOver, "MainPanal", main, "EarnBonusSatisticsPanal", bonus, "LoadingPanal", loading, "RateUsPanal", rateUs,
                "ButtonClickSound", Sound(gameOverObject.transform, "ButtonClickSound", 0.2f),
                "CongratulationsMessage", congratulations, "GameOverTextField", result, "AccuracyHeading", accuracyHeading,
                "LevelFieldParent", levelField, "LevelTextField", levelPoints, "AccuracyTextField", accuracy,
                "KillsTextField", killPoints, "HeadshotTextField", headshotPoints, "TimeTextField", timePoints, "TotalTextField", total,
                "NextLevelButton", next, "RetryButton", retry, "ReplayButton", replay, "LevelSelectionButton", levels,
                "RateUsButton", rateUsButton, "FreeCoinsText", freeCoins);
            // These three public fields are assigned directly after Wire.
            gameOver.removeAds = removeAds;
            gameOver.rewardedVideoButton = rewardedVideo;
            gameOver.reward = reward;
        }
        #endregion

        #region Helpers
        /// <summary>
        /// The panel advertising another app, hidden until something shows it.
        /// </summary>
        static GameObject LocalAd(Transform canvas)
        {
            // Shared by the intro and level scenes; it starts inactive with title, install and
            // close labels.
            GameObject localAd = Panel(canvas, "LocalAd", false);
            Label(localAd.transform, "Title", "Try our other game");
            Label(localAd.transform, "InstallButton", "Install");
            Label(localAd.transform, "CloseButton", "Close");
            return localAd;
        }

        static GameObject Node(string name, Transform parent, bool active = true)
        {
            GameObject go = new GameObject(name);
            // With no parent the object stays at the scene root; Unity's bool check also treats a
            // destroyed parent as absent.
            if (parent) go.transform.parent = parent;
            go.SetActive(active);
            return go;
        }

        static GameObject Panel(Transform canvas, string name, bool active)
        {
            // A panel is a node under the canvas with an Image as its background.
            GameObject panel = Node(name, canvas, active);
            panel.AddComponent<Image>();
            return panel;
        }

        static Text Label(Transform parent, string name, string text)
        {
            Text label = Node(name, parent).AddComponent<Text>();
            label.text = text;
            return label;
        }

        static AudioClip Clip(string name, float seconds)
        {
            // 44100 Hz mono with the length truncated to whole samples, e.g. 0.2 s gives 8820. No
            // sample data is written, so the clip only gives a length.
            return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        }

        static AudioSource Sound(Transform parent, string name, float seconds)
        {
            AudioSource source = Node(name, parent).AddComponent<AudioSource>();
            // A length of 0 or less leaves the source without a clip.
            if (seconds > 0) source.clip = Clip(name, seconds);
            return source;
        }

        /// <summary>
        /// Sets inspector fields, private ones included, from name and value pairs.
        /// </summary>
        static void Wire(object script, params object[] fields)
        {
            // Reads the arguments as name and value pairs, so "CoinText", coins sets CoinText to
            // coins. Each name must be a string.
            for (int i = 0; i < fields.Length; i += 2)
            {
                // Looks up fields on the script's own runtime type. With these flags, private
                // fields declared in a base class are not found.
                FieldInfo field = script.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (field == null) throw new MissingFieldException(script.GetType().Name, (string)fields[i]);
                // SetValue throws when the value's type does not fit the field.
                field.SetValue(script, fields[i + 1]);
            }
        }
        #endregion
    }
}
