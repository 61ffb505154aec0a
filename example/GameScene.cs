// The example's stand-in for the Unity scene "Game" (GameManager.RestartGame loads it by that name):
// builds in code what the engine would load from the scene file — the objects, their components,
// the values and references of their serialized fields, the prefabs under an inactive holder, blank
// placeholder sprites and each button wired to the handler src/ names for it. Objects are created
// in the order their Awake must run: GameManager, Upgrades, SkinsManager, SoundsManager, the rest.
using System.Collections.Generic;
using System.Reflection;
using Gameplay;
using Gameplay.Player;
using Gameplay.World;
using UI;
using UI.Skins;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The helpers below share no state. Each Build call creates a fresh set of objects, components and
/// sprites.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// One radius drives the planet collider, the planet's placement (centre at y = -30, so its top
    /// is at y = 0), MapGenerator's PlanetRadius field and OnPlanet's conversion of travel distance
    /// into an angle.
    /// </summary>
    private const float PlanetRadius = 30f;

    /// <summary>
    /// Build runs only when SceneManager loads "Game". Program calls this before LoadScene so that
    /// the name is known.
    /// </summary>
    public static void Register() => SceneManager.Register("Game", Build);

    public static void Build()
    {
        var game = Add<GameManager>(Obj("GameManager", null));
        Add<Upgrades>(Obj("Upgrades", null));
        var skins = Add<SkinsManager>(Obj("SkinsManager", null));
        var sounds = Add<SoundsManager>(Obj("SoundsManager", null));
        // Every public field of type AudioSource gets its own new AudioSource on the SoundsManager
        // object, so adding such a field needs no change here. Fields of other types are left
        // unset.
        foreach (var field in typeof(SoundsManager).GetFields())
        {
            if (field.FieldType == typeof(AudioSource))
            {
                field.SetValue(sounds, sounds.gameObject.AddComponent<AudioSource>());
            }
        }
        // Add is called with no field pairs here, so WindSoundManager only gains an AudioSource
        // beside it.
        Add<WindSoundManager>(Obj("WindSoundManager", null)).gameObject.AddComponent<AudioSource>();
        var prefabs = Obj("Prefabs", null);
        // Deactivating the holder makes everything parented to it inactive in the hierarchy. That
        // keeps templates such as the ball, the skins and the particle objects out of the live
        // scene while they are passed around as references.
        prefabs.SetActive(false);
        var holder = prefabs.transform;

        var camera = Obj("Main Camera", null, 10, 4);
        camera.AddComponent<Camera>().orthographicSize = 10;
        // CameraManager is attached to the camera object itself. Its _backgrounds list is filled
        // only after the worlds exist.
        var cameraManager = Add<CameraManager>(camera, ("_topBottomMargin", 3f));
        var theme = Add<ThemeManager>(Obj("ThemeManager", null));
        Add<BestScoreManager>(Obj("BestScoreManager", null), ("_bestGameObject", Draw(Obj("BestMarker", holder), 0.5f, 3)));

        // Two worlds: a background, a perfect-shot background, a parallax layer and a planet each.
        var world = Obj("World", null).transform;
        // The brick, the debris particles and the spring particles are single templates shared by
        // both worlds' components.
        var brick = Draw(Obj("FloorBrick", holder), 2, 1);
        var debris = Obj("DestructionParticles", holder).AddComponent<ParticleSystem>();
        var springParticles = Obj("SpringParticles", holder);
        var planets = new List<GameObject>();
        var parallaxes = new List<GameObject>();
        var backgrounds = new List<GameObject>();
        var perfectBackgrounds = new List<GameObject>();
        // Index i of each list built here belongs to world i, so all four lists stay aligned when
        // handed to ThemeManager.
        for (var i = 0; i < 2; i++)
        {
            backgrounds.Add(Draw(Obj("Background" + i, world), 60, 40));
            perfectBackgrounds.Add(Draw(Obj("PerfectBackground" + i, world), 60, 40));
            // Perfect-shot backgrounds start hidden.
            perfectBackgrounds[i].SetActive(false);
            var parallax = Obj("Parallax" + i, world, 0, 6);
            // With a factor of 0.7, Parallax moves the layer by 0.7 of the camera's motion. A
            // camera move of 10 to the right shifts the hills by 7, so they drift 3 back relative
            // to the view.
            Add<Parallax>(parallax, ("_factor", 0.7f));
            Draw(Obj("Hills" + i, parallax.transform), 80, 10);
            parallaxes.Add(parallax);

            // Things on the planet turn with it: one at distance d comes to the top when the ball has travelled d.
            var planet = Obj("Planet" + i, world, 0, -PlanetRadius);
            planet.layer = LayerMask.NameToLayer("Ground");
            Add<PlanetManager>(planet);
            Circle(planet, PlanetRadius);
            // PlanetRadius has no underscore on MapGenerator, and Set matches names exactly.
            Add<MapGenerator>(Obj("Map" + i, planet.transform), ("PlanetRadius", PlanetRadius), ("_floorBrick", brick));
            // A height of 0.8 equals the crate's collider radius, so the crate rests on the
            // surface at travel distance 110.
            var crate = Draw(OnPlanet("Crate" + i, planet, 110, 0.8f), 1.6f, 1.6f);
            Circle(crate, 0.8f);
            Add<DestructibleObject>(crate, ("_destructionParticles", debris), ("_particlesColor", new Color(0.6f, 0.4f, 0.2f)));
            var spring = Draw(OnPlanet("Spring" + i, planet, 140, 0.3f), 1, 0.6f);
            spring.AddComponent<Animator>();
            Add<SpringManager>(spring, ("_springParticles", springParticles));
            // The bumper is a trigger circle on a child of the spring, with SpringBumper beside
            // the collider.
            Circle(Obj("SpringBumper" + i, spring.transform), 0.6f, true).gameObject.AddComponent<SpringBumper>();
            var water = Draw(OnPlanet("Water" + i, planet, 170, 0), 3, 1);
            // The trigger radius of 1.5 is half the water's width of 3.
            Circle(water, 1.5f, true);
            water.AddComponent<WaterTrigger>();
            planets.Add(planet);
        }
        // With sets fields on a component that already exists. ThemeManager was added earlier,
        // before its lists could be built.
        With(theme, ("_planets", planets), ("_parallaxes", parallaxes), ("_backgrounds", backgrounds), ("_perfectBackgrounds", perfectBackgrounds));
        Set(cameraManager, "_backgrounds", backgrounds);

        // The ball prefab and its skins (inactive, under the holder).
        var ball = Obj("Ball", holder);
        var body = Add<Rigidbody2D>(ball);
        body.drag = 0.1f;
        // Each Build creates its own physics material for the ball.
        body.sharedMaterial = new PhysicsMaterial2D { bounciness = 0.5f, friction = 0.15f };
        Circle(ball, 0.5f);
        Draw(Obj("BallSprite", ball.transform), 1, 1);
        var trail = Obj("DiveTrail", ball.transform);
        // The trail turns with the ball's velocity, so it needs the Rigidbody2D. The glow below
        // uses the transform instead.
        Add<RotationController>(trail, ("_type", RotationController.Type.WithVelocity), ("_playerBody", body));
        var glow = Draw(Obj("Glow", ball.transform), 1.5f, 1.5f);
        Add<FollowPlayerObject>(glow);
        Add<ScaleWithY>(glow, ("_minSize", 1f), ("_maxSize", 0.5f), ("_minSizeY", 0f), ("_maxSizeY", 40f));
        Add<RotationController>(glow, ("_type", RotationController.Type.WithPhysics), ("_playerTransform", ball.transform));
        var wheel = Obj("ReshootWheel", ball.transform);
        wheel.AddComponent<NonRotatingBehaviour>();
        Add<InGameReshooter>(Draw(Obj("Reshooter", wheel.transform), 2, 0.3f), ("_rotationSpeed", 2f));
        // One object serves twice: as _baseSkin (the GameObject) and as _skinContainer (its
        // transform).
        var skinContainer = Obj("SkinContainer", ball.transform);
        var perfectSkin = Draw(Obj("PerfectSkin", ball.transform), 1, 1);
        perfectSkin.SetActive(false);
        Add<PlayerManager>(ball, ("_perfectShootParticles", Obj("PerfectShootParticles", holder)),
            ("_okShootParticles", Obj("OkShootParticles", holder)), ("_shittyShootParticles", Obj("BadShootParticles", holder)),
            ("_diveTrail", trail), ("_baseSkin", skinContainer), ("_perfectSkin", perfectSkin), ("_skinContainer", skinContainer.transform),
            ("_splashParticles", Obj("SplashParticles", holder)), ("_reshootWheel", wheel), ("_shootParticles", Obj("ReshootParticles", holder)));

        // The cannon: it swings under a parent placed straight above the planet centre.
        var launcher = Obj("Launcher", Obj("Cannon", world, 0, 1.5f).transform);
        // The start tilt of 10 degrees equals the _minAngle given to LauncherDirectionManager
        // below.
        launcher.transform.localRotation = Quaternion.Euler(0, 0, 10);
        // Placed 1 unit along the launcher's local x axis, so it follows the barrel's rotation.
        var ballSkinContainer = Obj("BallSkinContainer", launcher.transform, 1, 0);
        var perfectCannonParticles = Obj("PerfectCannonParticles", launcher.transform);
        perfectCannonParticles.SetActive(false);
        // _ballPrefab is the inactive ball built above. The Animator is added to the launcher
        // inline while the field pairs are built.
        Add<LauncherDirectionManager>(launcher, ("_minAngle", 10f), ("_maxAngle", 75f), ("_rotationSpeed", 1.5f), ("_maxForce", 25f),
            ("_shootParticles", Obj("ShootParticles", holder)), ("_ballPrefab", ball), ("_ballSkinContainer", ballSkinContainer.transform),
            ("_arrow", Draw(Obj("Arrow", launcher.transform, 2, 0), 2, 0.5f)), ("_powerWheel", Draw(Obj("PowerWheel", launcher.transform), 3, 3)),
            ("_cannonAnimator", launcher.AddComponent<Animator>()), ("_perfectCannonParticles", new List<GameObject> { perfectCannonParticles }));

        // The 30 skins: balls under the holder, launchers on the cannon. Id = kind + "." + field name without its suffix.
        var badge = new Sprite(new Vector2(2, 2));
        var lockedBadge = new Sprite(new Vector2(2, 2));
        // Each field name decides the skin's kind, parent and id. For example, "ThorLauncher"
        // gives kind Launcher, name "Thor" and id "Launcher.Thor", parented to the launcher.
        // "ThorBall" gives "Ball.Thor" under the holder. A field ending in neither keeps its full
        // name, so "Chicken" gives "Ball.Chicken". These ids must equal AchievementsManager's ids,
        // or no achievement links to the skin.
        foreach (var field in typeof(SkinsManager).GetFields())
        {
            if (field.FieldType != typeof(Skin))
            {
                continue;
            }
            var isLauncher = field.Name.EndsWith("Launcher");
            var kind = isLauncher ? "Launcher" : "Ball";
            var name = field.Name.EndsWith(kind) ? field.Name.Substring(0, field.Name.Length - kind.Length) : field.Name;
            var skin = Draw(Obj(field.Name, isLauncher ? launcher.transform : holder), 1, 1).AddComponent<Skin>();
            skin.SkinBadge = badge;
            skin.SkinBadgeLocked = lockedBadge;
            skin.Type = isLauncher ? Skin.SkinType.Launcher : Skin.SkinType.Ball;
            skin.Id = kind + "." + name;
            // Fills the SkinsManager field on the instance created at the top.
            field.SetValue(skins, skin);
        }

        // The screen: one canvas holding the in-game UI, the game-over screen, the popups and the skins screen.
        var canvas = Obj("Canvas", null);
        canvas.AddComponent<Canvas>();
        Rect(canvas, 1920, 1080);
        var screen = canvas.transform;
        // The skins button's lambda captures this variable, not its value. Because the lambda
        // reads it at click time, the assignment at the SkinsScreen line is in place before any
        // click can arrive.
        SkinsScreen skinsScreen = null;
        var ui = Add<InGameUi>(Obj("InGameUi", screen));
        var hud = ui.transform;
        var upgrades = Obj("UpgradesGroup", hud).transform;
        // Each call makes one upgrade button under the group and fills three InGameUi fields whose
        // names are passed as strings.
        Upgrade(ui, upgrades, "Throw", "_throwUpgradeButton", "_throwUpgradePriceText", "_throwUpgradeText", ui.OnUpgradeThrowButtonTriggered);
        Upgrade(ui, upgrades, "AirSpeed", "_airSpeedUpgradeButton", "_airSpeedUpgradePriceText", "_airSpeedUpgradeText", ui.OnUpgradeAirSpeedButtonTriggered);
        Upgrade(ui, upgrades, "Bounciness", "_bouncinessUpgradeButton", "_bouncinessUpgradePriceText", "_bouncinessUpgradeText", ui.OnUpgradeBouncinessButtonTriggered);
        Upgrade(ui, upgrades, "OfflineEarnings", "_offlineEarningsButton", "_offlineEarningsUpgradePriceText", "_offlineEarningsText", ui.OnUpgradeOfflineEarningsButtonTriggered);
        var components = Obj("InGameComponents", hud);
        var skinsButton = Btn("SkinsButton", hud, () => skinsScreen.Open());
        // The _newIcon marker is a child of the skins button, so it shows and hides with that
        // button.
        With(ui, ("_scoreText", Label("ScoreText", hud)), ("_moneyText", Label("MoneyText", hud)), ("_canvasGroup", ui.gameObject.AddComponent<CanvasGroup>()),
            ("_upgradesGroup", upgrades.gameObject.AddComponent<CanvasGroup>()), ("_inGameComponentsContainer", components),
            ("_diveBar", Obj("DiveBar", components.transform).AddComponent<Slider>()), ("_newIcon", Obj("NewSkinIcon", skinsButton.transform)));
        var goal = Obj("DistanceGoal", hud);
        var goalReached = Label("GoalReachedText", goal.transform, "GOAL REACHED!").gameObject;
        // The goal-reached text starts hidden under the goal object.
        goalReached.SetActive(false);
        var goalManager = Add<DistanceGoalManager>(goal, ("_goalText", Label("GoalText", goal.transform)),
            ("_goalProgressBar", Obj("GoalProgressBar", goal.transform).AddComponent<Slider>()), ("_goalReachedDisplay", goalReached));
        Btn("SwitchWorldButton", hud, game.OnSwitchWorldButtonTriggered);
        Btn("ResetUpgradesButton", hud, ui.OnResetUpgradesButtonTriggered);
        Btn("GetRichButton", hud, ui.OnGetRichButtonTriggered);
        var purchaseButtons = Obj("PurchaseButtons", hud);
        Btn("NoAdsButton", purchaseButtons.transform, game.OnPurchaseButtonTriggered);
        Btn("RestoreButton", purchaseButtons.transform, game.OnRestorePurchaseButtonTriggered);
        var fastForward = Btn("FastForwardButton", hud, game.OnFastForwardButtonTriggered);
        var perfectText = Obj("PerfectText", hud).AddComponent<Animator>();
        // The Perfect text's Animator starts disabled.
        perfectText.enabled = false;
        var newBest = Label("NewBestText", hud, "NEW BEST!").gameObject;
        newBest.SetActive(false);

        var gameOver = Add<GameOverUi>(Obj("GameOverUi", screen));
        With(gameOver, ("_scoreText", Label("GameOverScoreText", gameOver.transform)), ("_moneyText", Label("GameOverMoneyText", gameOver.transform)));
        Btn("RestartButton", gameOver.transform, game.RestartGame);
        // Hidden only after its children are wired, so GameObject.Find cannot reach its restart
        // button until the screen is shown.
        gameOver.gameObject.SetActive(false);

        var idle = Add<IdleRewardController>(Obj("IdleRewardController", screen));
        var popup = Obj("IdleRewardPopup", idle.transform);
        // The popup starts hidden, and its collect button is wired while it is inactive.
        popup.SetActive(false);
        Btn("CollectButton", popup.transform, idle.OnCollectButtonTriggered);
        var adLoading = Add<AdLoadingMessage>(Obj("AdLoadingMessage", screen));
        Set(adLoading, "_messageText", Label("AdLoadingText", adLoading.transform, "LOADING VIDEO..."));
        Btn("AdLoadingOkButton", adLoading.transform, adLoading.OnOkButtonTriggered);
        // Built and hidden before the idle controller is wired, because it is passed in as
        // _adLoading.
        adLoading.gameObject.SetActive(false);
        // The field "world" has no underscore and is set to the World transform. The double
        // button's label is a child of that button, and its text keeps the {0} and {1}
        // placeholders.
        With(idle, ("_popup", popup), ("_rewardLabel", Label("RewardText", popup.transform)), ("world", world), ("_adLoading", adLoading),
            ("_doubleButtonText", Label("DoubleButtonText", Btn("DoubleButton", popup.transform, idle.OnRewardVideoButtonTriggered).transform, "DOUBLE{0}${1}")),
            ("_starParticles", Obj("StarParticles", holder).AddComponent<ParticleSystem>()), ("_coinsParticles", Obj("CoinsParticles", holder).AddComponent<ParticleSystem>()));

        var locked = Add<NewWorldLockedMessage>(Obj("NewWorldLockedMessage", screen));
        Set(locked, "_newWorldText", Label("NewWorldText", locked.transform));
        Btn("NewWorldOkButton", locked.transform, locked.OnOkButtonTriggered);
        var preloader = Obj("PurchasePopupPreloader", screen);
        Add<PurchasePopupPreloader>(preloader, ("_loadingIcon", Obj("LoadingIcon", preloader.transform).AddComponent<Image>()));
        var gdpr = Btn("GDPRButton", screen, game.OnGDPRButton);
        // The GDPR button gets both a click handler and a GDPRButton component on the same object.
        gdpr.gameObject.AddComponent<GDPRButton>();

        // The skins screen: a snapping list per skin type, each with its Select and Buy buttons.
        var item = Obj("SkinItem", holder);
        // The RectTransform is added before the Button.
        Rect(item, 400, 400);
        item.AddComponent<Button>();
        var itemContent = Obj("SkinItemContent", item.transform);
        // The item renderer takes its MainContent (public, no underscore) from the child's
        // RectTransform and its badge from an Image on the same child.
        Add<SkinItemRenderer>(item, ("MainContent", Rect(itemContent, 400, 400)), ("_badge", itemContent.AddComponent<Image>()));
        skinsScreen = Add<SkinsScreen>(Obj("SkinsScreen", screen));
        skinsScreen.gameObject.SetActive(false);
        // Each list helper also creates that type's Select and Buy buttons under the skins screen.
        With(skinsScreen, ("_ballsList", List("BallsList", skinsScreen.transform, Skin.SkinType.Ball, item, "Ball")),
            ("_launchersList", List("LaunchersList", skinsScreen.transform, Skin.SkinType.Launcher, item, "Launcher")),
            ("_inGameUi", ui), ("_cameraManager", cameraManager));
        Label("SkinsTitleText", skinsScreen.transform, "SKINS");
        Btn("CloseSkinsButton", skinsScreen.transform, skinsScreen.OnCloseButtonTriggered);
        var discover = Add<SkinsDiscoverPopupManager>(Obj("SkinsDiscoverPopup", screen), ("_skinsScreen", skinsScreen));
        discover.gameObject.SetActive(false);
        Label("SkinsDiscoverText", discover.transform, "NEW SKINS TO DISCOVER!");
        Btn("OpenSkinsButton", discover.transform, discover.OnOpenSkinsButtonTriggered);
        Btn("CloseSkinsDiscoverButton", discover.transform, discover.OnCloseButtonTriggered);

        var crossPromo = Obj("CrossPromotion", null);
        // The cross-promotion has its own canvas under a root object, apart from the main canvas.
        var promoCanvas = Obj("CrossPromoCanvas", crossPromo.transform).AddComponent<Canvas>();
        var panel = Obj("CrossPromoPanel", promoCanvas.transform).AddComponent<Image>();
        panel.sprite = new Sprite(new Vector2(4, 3));

        // GameManager is wired last because every reference it takes is built above. The debug
        // floor and the CrossPromotionPlacer are created inline here.
        With(game, ("_inGameUi", ui), ("_gameOverUi", gameOver), ("_idleRewardController", idle), ("_newBestDisplay", newBest),
            ("_goalManager", goalManager), ("_debugFloor", Obj("DebugFloor", world)), ("_purchaseButtonsGroup", purchaseButtons),
            ("_fastForwardButton", fastForward), ("_perfectText", perfectText), ("_skinsDiscover", discover),
            ("_destroyedObjectBonusParticles", Obj("BonusParticles", holder)), ("_newWorldLockedMessage", locked),
            ("_crossPromoManager", Add<CrossPromotionPlacer>(crossPromo, ("_crossPromoCanvas", promoCanvas), ("_panelImage", panel))));
    }

    /// <summary>
    /// For example, name "Throw" makes ThrowUpgradeButton with children ThrowPriceText and
    /// ThrowLevelText (text "LEVEL {0}"). The button, price and level strings are the InGameUi
    /// field names that receive them.
    /// </summary>
    private static void Upgrade(InGameUi ui, Transform parent, string name, string button, string price, string level, UnityAction onClick)
    {
        var b = Btn(name + "UpgradeButton", parent, onClick);
        b.gameObject.AddComponent<CanvasGroup>();
        With(ui, (button, b), (price, Label(name + "PriceText", b.transform)), (level, Label(name + "LevelText", b.transform, "LEVEL {0}")));
    }

    /// <summary>
    /// The content has width 0 and height 400 and lays items out horizontally 20 apart, and the
    /// ScrollRect scrolls it. The Select and Buy buttons are named from the kind, for example
    /// SelectBallButton, and go under the parent rather than the list, with list handlers attached.
    /// </summary>
    private static SkinsList List(string name, Transform parent, Skin.SkinType type, GameObject item, string kind)
    {
        var go = Obj(name, parent);
        var content = Obj(name + "Content", go.transform);
        Rect(content, 0, 400);
        content.AddComponent<HorizontalLayoutGroup>().spacing = 20;
        go.AddComponent<ScrollRect>().content = content.GetComponent<RectTransform>();
        var list = Add<SkinsList>(go, ("_itemRendererPrefab", item.GetComponent<SkinItemRenderer>()), ("_maxVelocityForSnapping", 100f),
            ("_snapDuration", 0.2f), ("_type", type));
        With(list, ("_selectButton", Btn("Select" + kind + "Button", parent, list.OnSelectButtonTriggered).gameObject),
            ("_buyButton", Btn("Buy" + kind + "Button", parent, list.OnBuyButtonTriggered).gameObject));
        return list;
    }

    /// <summary>A child of the planet on its surface, at the angle that the ball's travel of distance brings to the top.</summary>
    private static GameObject OnPlanet(string name, GameObject planet, float distance, float height)
    {
        var angle = Mathf.PI / 2 - distance / PlanetRadius;
        var r = PlanetRadius + height;
        var go = Obj(name, planet.transform, Mathf.Cos(angle) * r, Mathf.Sin(angle) * r);
        go.transform.localRotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg - 90);
        return go;
    }

    private static GameObject Obj(string name, Transform parent, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        // A null parent leaves the object at the root.
        if (parent)
        {
            // Passing false keeps local values as given. The position set next is therefore local
            // to the parent.
            go.transform.SetParent(parent, false);
        }
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    private static RectTransform Rect(GameObject go, float width, float height)
    {
        var rect = go.AddComponent<RectTransform>();
        rect.sizeDelta = new Vector2(width, height);
        return rect;
    }

    private static CircleCollider2D Circle(GameObject go, float radius, bool isTrigger = false)
    {
        var circle = go.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = isTrigger;
        return circle;
    }

    private static GameObject Draw(GameObject go, float width, float height)
    {
        // Each call builds a new sprite from the width and height, so every drawn object gets its
        // own.
        go.AddComponent<SpriteRenderer>().sprite = new Sprite(new Vector2(width, height));
        return go;
    }

    private static Text Label(string name, Transform parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Button Btn(string name, Transform parent, UnityAction onClick)
    {
        var button = Obj(name, parent).AddComponent<Button>();
        // The handler is attached as a listener. Program's click command reaches it through
        // onClick.Invoke.
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// The component is created first and its fields are then set in pair order.
    /// </summary>
    private static T Add<T>(GameObject go, params (string, object)[] fields) where T : Component => With(go.AddComponent<T>(), fields);

    /// <summary>
    /// Pairs are applied in order, so a repeated name ends with its last value.
    /// </summary>
    private static T With<T>(T component, params (string, object)[] fields)
    {
        foreach (var (name, value) in fields)
        {
            Set(component, name, value);
        }
        return component;
    }

    /// <summary>Sets a field as the scene file does, private [SerializeField] fields of base classes included.</summary>
    private static void Set(object component, string name, object value)
    {
        var type = component.GetType();
        FieldInfo field;
        // GetField with these flags finds private fields only on the type that declares them, so
        // the loop walks up the base types. A name found on no type ends with type null and a
        // NullReferenceException. A value of the wrong type makes SetValue throw.
        while ((field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) == null)
        {
            type = type.BaseType;
        }
        field.SetValue(component, value);
    }
}
