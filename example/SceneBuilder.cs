/*
 * Creates the game's objects and UI in one pass as plain GameObjects, wires their components
 * together through fields, and registers template objects with Engine.RegisterResource under paths
 * such as animals/, animalPrefabs/, popups/, ui/ and minigames/. BuildScene calls the parts in an
 * order that matters, because later parts look up objects by name or read static fields that
 * earlier parts set. The statics menuControllerObject and endDay carry objects between parts. Obj,
 * Add, Named, Box, Ui, Text and Button are the small builders that every part shares.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds in code the objects the game's Unity scene would hold, and registers the prefabs that
/// Resources.Load finds. World: x/y plane seen from z = -10 (the overview shows y -10..10);
/// enclosures at x -8 (dog), 0 (cat) and 8 (foal, premium), the shelf above them, the outdoor
/// area below them (above the inventory bar). UI: positions in pixels of a 1024x768 screen, y up.
/// </summary>
public static class SceneBuilder
{
    private static Transform uiPopups;
    /// <summary>
    /// Set in BuildScene before any button is made. MenuButton, CloseButton and NewsBanner use it
    /// as the click target, so it must already hold the object when they run.
    /// </summary>
    private static GameObject menuControllerObject;
    /// <summary>
    /// Set by BuildRoom and read by BuildDayCycle as the day's end trigger, which ties those two
    /// calls to this order.
    /// </summary>
    private static EndDay endDay;

    public static void Build()
    {
        Engine.BeginLoad();
        BuildScene();
        Engine.EndLoad();
    }

    private static void BuildScene()
    {
        // One object carries the core game components, the sound player and the ambient sound
        // source.
        GameObject gameObject = Obj("Game", null, Vector3.zero);
        Game game = Add<Game>(gameObject);
        Add<ClickRayCast>(gameObject);
        Add<FocusManager>(gameObject);
        Add<HUDFPS>(gameObject);
        SoundPlayer soundPlayer = Add<SoundPlayer>(gameObject);
        List<AudioClip> clips = new List<AudioClip>();
        // Enum.GetNames lists names in value order, so clip i is named after the ESound whose
        // value is i. This matches SoundPlayer's lookup by index.
        foreach (string sound in Enum.GetNames(typeof(SoundPlayer.ESound)))
        {
            clips.Add(Named(new AudioClip(), sound));
        }
        soundPlayer.sounds = clips.ToArray();
        Add<AtmoSoundPlayer>(gameObject);
        Add<AudioSource>(gameObject).clip = Named(new AudioClip(), "atmo_room");

        // Made before any UI, because every menu, close and news button built later targets this
        // object.
        menuControllerObject = Obj("MenuController", null, Vector3.zero);
        MenuController menu = Add<MenuController>(menuControllerObject);
        GameObject music = Obj("Music", null, Vector3.zero);
        menu.musicTheme = Add<MusicTheme>(music);
        Add<AudioSource>(music).clip = Named(new AudioClip(), "menu_theme");
        game.menuController = menu;

        // The order matters. BuildAnimals creates the object named AnimalFactory, which BuildUi
        // finds for the cheat buttons. BuildRoom sets endDay and BuildUi creates Clock, and
        // BuildDayCycle reads both. BuildNpcs must come before BuildUi.
        BuildCameras(menu);
        GameObject world = Obj("world_dynamic", null, Vector3.zero);
        AnimalFactory factory = BuildAnimals(world);
        game.animalFactory = factory;
        BuildShelf(world);
        BuildRoom(world);
        BuildNpcs();
        BuildUi(menu);
        game.dayCycle = BuildDayCycle();
        game.questHandler = QuestChain.Build();
        BuildManagers();
        BuildPopups();
        BuildMinigames();
    }

    // ---------------------------------------------------------------- cameras

    private static void BuildCameras(MenuController menu)
    {
        // With orthographic size 10 the main camera shows 20 units of height, y -10..10, from z
        // -10 in front of the world at z 0.
        GameObject main = Obj("Main Camera", null, new Vector3(0, 0, -10));
        main.tag = "MainCamera";
        Add<Camera>(main).orthographicSize = 10f;
        CameraControl control = Add<CameraControl>(main);
        Add<CameraMove>(main);
        GameObject overview = Obj("Overview", null, Vector3.zero);
        // The overview view camera has the same position and size as the main camera.
        Add<CameraTarget>(overview).targetCamera = ViewCamera("OverviewCamera", overview.transform, new Vector3(0, 0, -10), 10f);
        control.overviewTarget = overview.GetComponent<CameraTarget>();

        GameObject menuCamera = Obj("MenuCamera", null, Vector3.zero);
        menu.menuCamera = Add<FixedCamera>(menuCamera);
        // The menu view looks at y 30, outside the world's y -10..10, so the menu and world views
        // do not overlap.
        Add<CameraTarget>(menuCamera).targetCamera = ViewCamera("MenuView", menuCamera.transform, new Vector3(0, 30, -10), 10f);
    }

    private static Camera ViewCamera(string name, Transform parent, Vector3 position, float size)
    {
        GameObject go = Obj(name, parent, position);
        Camera camera = Add<Camera>(go);
        camera.orthographicSize = size;
        // New cameras start enabled, so disabling each one leaves the Main Camera as the only
        // enabled camera built here.
        camera.enabled = false;
        return camera;
    }

    // ---------------------------------------------------------------- animals and enclosures

    private static AnimalFactory BuildAnimals(GameObject world)
    {
        // At y -6 with a 26x2 box, the outdoor zone spans x -13..13 and y -7..-5. This is the band
        // below the enclosures, and each outdoor target's y matches it.
        GameObject outdoor = Obj("OutdoorArea", world.transform, new Vector3(0, -6, 0));
        OutdoorArea area = Add<OutdoorArea>(outdoor);
        Box(outdoor, new Vector3(26, 2, 1), Vector3.zero);
        Add<DropZone>(outdoor).dropZoneType = DropZoneType.Custom;

        GameObject factoryObject = Obj("AnimalFactory", null, Vector3.zero);
        AnimalFactory factory = Add<AnimalFactory>(factoryObject);
        // Only the dog and foal boxes get the outdoor area. The cat box passes null and so gets no
        // door or outdoor target in BuildBox.
        factory.boxes = new AnimalBox[]
        {
            BuildBox(world, "BoxDog", AnimalType.Dog, -8f, area),
            BuildBox(world, "BoxCat", AnimalType.Cat, 0f, null),
            BuildBox(world, "BoxFoal", AnimalType.Foal, 8f, area)
        };
        // Foal is a known type but is in neither the standard nor the premium list; the premium
        // and full-free lists are empty.
        factory.animalTypes = new AnimalType[] { AnimalType.Dog, AnimalType.Cat, AnimalType.Foal };
        factory.allowedStandardTypes = new AnimalType[] { AnimalType.Dog, AnimalType.Cat };
        factory.allowedPremiumTypes = new AnimalType[0];
        factory.fullFreeTypes = new AnimalType[0];

        Animal dog = AnimalPrefab("AnimalDog", false);
        Animal cat = AnimalPrefab("AnimalCat", false);
        Animal foal = AnimalPrefab("AnimalFoal", true);
        // prefabNames and prefabIds pair with the ids given to Variation below (0 Bello to 4
        // Felix), and numAnimalVariations equals their count of 5.
        factory.prefabNames = new string[] { "Bello", "Minka", "Stella", "Struppi", "Felix" };
        factory.prefabIds = new int[] { 0, 1, 2, 3, 4 };
        factory.numAnimalVariations = 5;
        // Props arguments run weight, furcare, activity, attitude, health. Bello starts at weight
        // 5, furcare 4, activity 5, attitude 6 and health 10. Minka is the only one with health 0.
        Variation(0, "Bello", dog, AnimalType.Dog, 3, AnimalIllness.Nothing, Props(AnimalType.Dog, 5, 4, 5, 6, 10));
        Variation(1, "Minka", cat, AnimalType.Cat, 2, AnimalIllness.Healthy, Props(AnimalType.Cat, 5, 5, 5, 5, 0));
        Variation(2, "Stella", foal, AnimalType.Foal, 1, AnimalIllness.Nothing, Props(AnimalType.Foal, 5, 5, 5, 5, 10));
        // Struppi's variation is kept as a value so it can be marked as a purchasable bonus animal
        // priced 200.
        AnimalVariation struppi = Variation(3, "Struppi", dog, AnimalType.Dog, 5, AnimalIllness.Nothing, Props(AnimalType.Dog, 5, 6, 6, 6, 10));
        struppi.isPurchasableBonusAnimal = true;
        Add<PurchasableItem>(struppi.gameObject).price = 200;
        Variation(4, "Felix", cat, AnimalType.Cat, 4, AnimalIllness.Nothing, Props(AnimalType.Cat, 5, 6, 6, 6, 10));
        return factory;
    }

    private static AnimalBox BuildBox(GameObject world, string name, AnimalType type, float x, OutdoorArea area)
    {
        // Obj sets the world position, so a box at x covers x-3..x+3 and y -3..3 with its 6x6
        // collider. Every position below is a world offset from (x,0,0).
        GameObject go = Obj(name, world.transform, new Vector3(x, 0, 0));
        AnimalBox box = Add<AnimalBox>(go);
        box.type = type;
        box.outdoorArea = area;
        Box(go, new Vector3(6, 6, 1), Vector3.zero);
        Add<DropZone>(go).dropZoneType = DropZoneType.Custom;
        Add<ClickBehaviorZoomTo>(go);
        Add<SwipeBehaviorZoomTo>(go);
        // Each box gets two view cameras. The zoom camera is centred on the box with size 4. The
        // stroke camera sits 1 unit lower with size 2, giving a tighter view.
        Add<CameraTarget>(go).targetCamera = ViewCamera("Camera" + name, go.transform, new Vector3(x, 0, -10), 4f);
        Add<Highlight>(go);
        Add<StrokeStartTracker>(go);
        box.strokeCamera = ViewCamera("StrokeCamera" + name, go.transform, new Vector3(x, -1, -10), 2f);

        GameObject targets = Obj("Targets", go.transform, go.transform.position);
        // Ids follow creation order: Pose 0, Food 1, Drink 2, Clean 3, Sleep 4, SpecialFood 5,
        // StrokeBrush 6 and Touched 7. Door 8 and Outdoor 9 exist only in boxes with an outdoor
        // area.
        int id = 0;
        Target(targets, AnimalTargetType.Pose, id++, new Vector3(0, 0, 0), false, false);
        // Only Food, Drink and Clean receive drops from the box. Touched and Door are the targets
        // that set runInsteadOfWalk.
        Target(targets, AnimalTargetType.Food, id++, new Vector3(-2, 2, 0), true, false);
        Target(targets, AnimalTargetType.Drink, id++, new Vector3(2, 2, 0), true, false);
        Target(targets, AnimalTargetType.Clean, id++, new Vector3(-2, -2, 0), true, false);
        Target(targets, AnimalTargetType.Sleep, id++, new Vector3(2, -2, 0), false, false);
        Target(targets, AnimalTargetType.SpecialFood, id++, new Vector3(0, 1, 0), false, false);
        Target(targets, AnimalTargetType.StrokeBrush, id++, new Vector3(0, -1, 0), false, false);
        Target(targets, AnimalTargetType.Touched, id++, new Vector3(1, 0, 0), false, true);
        if (area != null)
        {
            Target(targets, AnimalTargetType.Door, id++, new Vector3(0, -3, 0), false, true);
            // The outdoor target lies at y -6, inside the outdoor band. Its 4x1 range collider is
            // created disabled.
            AnimalTarget outdoorTarget = Target(targets, AnimalTargetType.Outdoor, id++, new Vector3(0, -6, 0), false, false);
            GameObject range = Obj("OutdoorRange", go.transform, new Vector3(x, -6, 0));
            outdoorTarget.outdoorRange = Box(range, new Vector3(4, 1, 1), Vector3.zero);
            outdoorTarget.outdoorRange.enabled = false;
            // The door and the inspection board sit at z -0.8, nearer the camera at z -10 than the
            // box at z 0.
            GameObject door = Obj("Door" + name, go.transform, new Vector3(x, -3, -0.8f));
            Add<Door>(door);
            Box(door, new Vector3(2, 0.6f, 0.2f), Vector3.zero);
        }

        GameObject board = Obj("Board" + name, go.transform, new Vector3(x + 2.5f, 2.5f, -0.8f));
        Add<InspectionBoard>(board);
        Box(board, new Vector3(1, 1, 0.2f), Vector3.zero);
        Add<NameText>(Obj("Name" + name, go.transform, new Vector3(x, 3.5f, 0)));
        // The EmptyText object carries UIElement and UITextField as well as EmptyText.
        // EmptyHighlight gets no components.
        GameObject emptyText = Obj("EmptyText" + name, go.transform, new Vector3(x, 0, 0));
        Add<UIElement>(emptyText);
        Add<UITextField>(emptyText);
        Add<EmptyText>(emptyText);
        Obj("EmptyHighlight", go.transform, new Vector3(x, 0, 0));
        Add<StartPos>(Obj("StartPos", go.transform, new Vector3(x, -2, 0)));
        return box;
    }

    /// <summary>
    /// Names each object Tgt plus the type, e.g. TgtFood, and places it at the Targets origin plus
    /// the offset, in world space.
    /// </summary>
    private static AnimalTarget Target(GameObject targets, AnimalTargetType type, int id, Vector3 offset, bool receiveDrop, bool run)
    {
        GameObject go = Obj("Tgt" + type, targets.transform, targets.transform.position + offset);
        AnimalTarget target = Add<AnimalTarget>(go);
        target.type = type;
        target.id = id;
        target.receiveDropFromBox = receiveDrop;
        target.runInsteadOfWalk = run;
        return target;
    }

    /// <summary>
    /// Builds a base animal shared by several variations and registers it under animals/. Its
    /// 1.5x1.5 collider is pushed 1 unit toward the camera. Its Properties start empty, and each
    /// variation holds its own values.
    /// </summary>
    private static Animal AnimalPrefab(string name, bool small)
    {
        GameObject go = Obj(name, null, Vector3.zero);
        Animal animal = Add<Animal>(go);
        Add<TargetFollower>(go);
        Add<AnimalDropHandler>(go);
        Add<DropZone>(go).dropZoneType = DropZoneType.Custom;
        Add<Animation>(go).AddClip(Named(new AnimationClip(), "idle"), "idle");
        Box(go, new Vector3(1.5f, 1.5f, 1), new Vector3(0, 0, -1));
        animal.props = new AnimalProperties();
        animal.props.isSmallAnimal = small;
        animal.props.walkSpeed = 2f;
        animal.props.runSpeed = 4f;
        animal.props.properties = new Properties();
        Engine.RegisterResource("animals/" + name, go);
        return animal;
    }

    /// <summary>
    /// Builds each variation on its own object named for the animal. Its loca id is ANIMAL_ plus
    /// the upper-case name, so Bello gives ANIMAL_BELLO, and it gets a 100x100 portrait texture. It
    /// is registered under animalPrefabs/ and points back at its base prefab.
    /// </summary>
    private static AnimalVariation Variation(int id, string name, Animal basePrefab, AnimalType type, int age, AnimalIllness illness, Properties properties)
    {
        GameObject go = Obj(name, null, Vector3.zero);
        AnimalVariation variation = Add<AnimalVariation>(go);
        variation.prefabId = id;
        variation.nameLocaId = "ANIMAL_" + name.ToUpper();
        variation.age = age;
        variation.illness = illness;
        variation.properties = properties;
        variation.basePrefab = basePrefab;
        variation.portraitTexture = Named(new Texture2D(100, 100), "portrait_" + name);
        Engine.RegisterResource("animalPrefabs/" + name, go);
        return variation;
    }

    /// <summary>
    /// Fields are filled in parameter order. Used for animal starting values and for item, day-end
    /// and stroke changes, where negative numbers appear.
    /// </summary>
    public static Properties Props(AnimalType type, int weight, int furcare, int activity, int attitude, int health)
    {
        Properties p = new Properties();
        p.animalType = type;
        p.weight = weight;
        p.furcare = furcare;
        p.activity = activity;
        p.attitude = attitude;
        p.health = health;
        return p;
    }

    // ---------------------------------------------------------------- shelf and items

    private static void BuildShelf(GameObject world)
    {
        // The container and the shelf both sit at world (0,7,0). The 22x2 shelf box spans x
        // -11..11 and y 6..8, above the enclosures' top edge at y 3.
        GameObject container = Obj("ShelfContainer", world.transform, new Vector3(0, 7, 0));
        GameObject shelfObject = Obj("Shelf", container.transform, new Vector3(0, 7, 0));
        Add<Shelf>(shelfObject);
        Box(shelfObject, new Vector3(22, 2, 1), Vector3.zero);
        Add<CameraTarget>(shelfObject).targetCamera = ViewCamera("CameraShelf", shelfObject.transform, new Vector3(0, 7, -10), 8f);
        Add<ClickBehaviorZoomTo>(shelfObject);
        Add<SwipeBehaviorZoomTo>(shelfObject);
        DropZone shelfZone = Add<DropZone>(shelfObject);
        shelfZone.dropZoneType = DropZoneType.Shelf;
        // The shelf's list leaves out Dirt, which is the only type in the waste bin's list.
        shelfZone.allowedTypes = new AnimalTargetType[] { AnimalTargetType.Food, AnimalTargetType.Drink,
            AnimalTargetType.Clean, AnimalTargetType.SpecialFood, AnimalTargetType.StrokeBrush, AnimalTargetType.Play };

        GameObject bin = Obj("WasteBin", container.transform, new Vector3(11.5f, 7, 0));
        Box(bin, new Vector3(1.2f, 1.6f, 1), new Vector3(0, 0, -1));
        DropZone binZone = Add<DropZone>(bin);
        binZone.dropZoneType = DropZoneType.Shelf;
        binZone.allowedTypes = new AnimalTargetType[] { AnimalTargetType.Dirt };

        // names, targetTypes and effects are parallel arrays of 12. Index i makes one item, and i
        // also becomes that item's template id.
        string[] names = { "DogFood", "DogWater", "Sponge", "DirtBucket", "DogTreat", "DogBrush", "DogBall",
            "CatFood", "CatWater", "CatBrush", "SuperBall", "FoalFood" };
        AnimalTargetType[] targetTypes = { AnimalTargetType.Food, AnimalTargetType.Drink, AnimalTargetType.Clean,
            AnimalTargetType.Dirt, AnimalTargetType.SpecialFood, AnimalTargetType.StrokeBrush, AnimalTargetType.Play,
            AnimalTargetType.Food, AnimalTargetType.Drink, AnimalTargetType.StrokeBrush, AnimalTargetType.Play, AnimalTargetType.Food };
        Properties[] effects = { Props(AnimalType.Dog, 2, 0, 0, 1, 0), Props(AnimalType.Dog, 0, 0, 1, 0, 1),
            Props(AnimalType.All, 0, 2, 0, 0, 1), Props(AnimalType.All, 0, 0, 0, 0, 0), Props(AnimalType.Dog, 1, 0, 0, 3, 0),
            Props(AnimalType.Dog, 0, 3, 0, 1, 0), Props(AnimalType.Dog, -1, 0, 3, 2, 0), Props(AnimalType.Cat, 2, 0, 0, 1, 0),
            Props(AnimalType.Cat, 0, 0, 1, 0, 1), Props(AnimalType.Cat, 0, 3, 0, 1, 0), Props(AnimalType.Foal, -1, 0, 5, 3, 0),
            Props(AnimalType.Foal, 2, 0, 0, 1, 0) };
        for (int i = 0; i < names.Length; i++)
        {
            // Items step 1.6 units from x -9, so item 11 lands at x 8.6, all within the shelf's x
            // -11..11.
            Item item = ItemGroup(container, names[i], i, targetTypes[i], effects[i], new Vector3(-9f + 1.6f * i, 7, 0));
            // SuperBall (index 10) is the only purchasable item, priced 150.
            if (names[i] == "SuperBall")
            {
                Add<PurchasableItem>(item.gameObject).price = 150;
            }
        }
    }

    private static Item ItemGroup(GameObject container, string name, int id, AnimalTargetType targetType, Properties effect, Vector3 position)
    {
        // The group, the 3D model and the icon share one world position. The model holds the mesh
        // and a 1.4x1.4 collider 1 unit toward the camera. The icon holds the UIElement and the
        // Item.
        GameObject group = Obj(name, container.transform, position);
        GameObject model = Obj(name + "Model", group.transform, position);
        Add<MeshRenderer>(model).sharedMaterial = Named(new Material(), name);
        Add<MeshFilter>(model).sharedMesh = Named(new Mesh(), name);
        Box(model, new Vector3(1.4f, 1.4f, 1), new Vector3(0, 0, -1));
        GameObject icon = Obj(name + "Icon", group.transform, position);
        Add<UIElement>(icon);
        Item item = Add<Item>(icon);
        item.template = new ItemTemplate();
        item.template.id = id;
        item.template.icon = Named(new Texture2D(100, 100), name);
        item.template.targetType = targetType;
        item.template.properties = effect;
        // The label's loca id is ITEM_ plus the upper-case name, e.g. ITEM_DOGFOOD.
        Text(name + "Label", icon.transform, new Vector2(0, 100), "ITEM_" + name.ToUpper());
        return item;
    }

    // ---------------------------------------------------------------- room

    private static void BuildRoom(GameObject world)
    {
        // The professor and the cake stand at the lower corners, x 11.5 and -11.5 at y -4. The
        // quest marker sits 1.5 units above the professor.
        GameObject professor = Obj("Professor", world.transform, new Vector3(11.5f, -4, 0));
        Professor prof = Add<Professor>(professor);
        Box(professor, new Vector3(1.5f, 2, 1), Vector3.zero);
        prof.questMarker = Obj("QuestMarker", professor.transform, new Vector3(11.5f, -2.5f, 0));
        Text("QuestMarkerText", prof.questMarker.transform, Vector2.zero, "QUEST_MARKER");

        GameObject cake = Obj("Cake", world.transform, new Vector3(-11.5f, -4, 0));
        // Kept in the static endDay for BuildDayCycle.
        endDay = Add<EndDay>(cake);
        Box(cake, new Vector3(1.5f, 1.5f, 1), Vector3.zero);
        Text("CakeText", Obj("CakeLabel", cake.transform, cake.transform.position).transform, Vector2.zero, "CAKE_LABEL");
        // shown while playing
        cake.SetActive(false);

        GameObject decorations = Obj("DecorationManager", null, Vector3.zero);
        DecorationManager decorationManager = Add<DecorationManager>(decorations);
        decorationManager.defaultCountForSavegame = 2;
        decorationManager.items = new PurchasableItem[]
        {
            Decoration(world, "DecoPlant", new Vector3(-11.5f, 4, 0), 100),
            Decoration(world, "DecoLamp", new Vector3(11.5f, 4, 0), 150),
            Decoration(world, "DecoRadio", new Vector3(0, 4.5f, 0), 200)
        };
        // items[2] is the radio, so this index must follow the array order above. The radio
        // becomes a mute toggle with its own music source and on and off child objects at its
        // position.
        GameObject radio = decorationManager.items[2].gameObject;
        MuteButton3D mute = Add<MuteButton3D>(radio);
        mute.sound = Add<AudioSource>(radio);
        mute.sound.clip = Named(new AudioClip(), "radio_music");
        mute.gfxSoundOn = Obj("RadioOn", radio.transform, radio.transform.position);
        mute.gfxSoundOff = Obj("RadioOff", radio.transform, radio.transform.position);

        Add<ParticleSystem>(Obj("particle_hearts_totalAnimalCondition", world.transform, Vector3.zero));
        Add<ParticleSystem>(Obj("particle_star_xpGain", null, Vector3.zero));
    }

    private static PurchasableItem Decoration(GameObject world, string name, Vector3 position, int price)
    {
        // Each decoration is a world object with a 1.5x1.5 collider and a PurchasableItem holding
        // its price.
        GameObject go = Obj(name, world.transform, position);
        Box(go, new Vector3(1.5f, 1.5f, 1), Vector3.zero);
        PurchasableItem item = Add<PurchasableItem>(go);
        item.price = price;
        return item;
    }

    // ---------------------------------------------------------------- UI

    private static void BuildUi(MenuController menu)
    {
        // Three UI roots sit under UI (menu, in-game and popups), and all are handed to the
        // MenuController.
        GameObject ui = Obj("UI", null, Vector3.zero);
        GameObject uiMenu = Obj("UiMenu", ui.transform, Vector3.zero);
        GameObject uiIngame = Obj("UiIngame", ui.transform, Vector3.zero);
        menu.uiMenu = uiMenu;
        menu.uiIngame = uiIngame;
        menu.uiPopups = Obj("UiPopups", ui.transform, Vector3.zero);
        uiPopups = menu.uiPopups.transform;

        // UI positions are pixels with y up, so y 700 and 740 are the top rows of the
        // 768-pixel-high screen.
        Text("MenuTitle", uiMenu.transform, new Vector2(400, 650), "TITLE_MAIN_MENU");
        MenuButton("NewsButton_FREE", uiMenu.transform, new Vector2(10, 700));

        Transform ig = uiIngame.transform;
        // Top-row buttons step 150 px: 10, 160, 310, 460. The deco counter text sits above them at
        // 300,740.
        MenuButton("HomeButton", ig, new Vector2(10, 700));
        MenuButton("DecoShopButton", ig, new Vector2(160, 700));
        GameObject counter = Obj("DecoCounter", ig, Vector3.zero);
        Add<UIElement>(counter).position = new Vector2(300, 740);
        Add<DecoReadCounter>(counter).counterText = Add<UITextField>(counter);
        MenuButton("AchievementButton", ig, new Vector2(310, 700));
        MenuButton("NewsButton_FULL", ig, new Vector2(460, 700));
        GameObject stars = Obj("Stars", ig, Vector3.zero);
        // The stars, day and time texts get no loca id, so they start without text.
        Add<Stars>(stars).starsText = Text("StarsText", stars.transform, new Vector2(620, 720), null);
        GameObject clock = Obj("Clock", ig, Vector3.zero);
        UIClock uiClock = Add<UIClock>(clock);
        Add<UIBlinking>(clock);
        uiClock.dayText = Text("DayText", clock.transform, new Vector2(820, 740), null);
        uiClock.timeText = Text("TimeText", clock.transform, new Vector2(820, 710), null);
        Text("shortQuestText", ig, new Vector2(10, 650), null);

        // StayInactive goes on the portrait button and on both stroke buttons.
        UIButton portrait = MenuButton("NpcPortrait", ig, new Vector2(900, 560));
        Add<StayInactive>(portrait.gameObject);
        GameObject strokeButtons = Obj("StrokeButtons", ig, Vector3.zero);
        StrokeButtons stroke = Add<StrokeButtons>(strokeButtons);
        stroke.strokeButton = MenuButton("StrokeButton", strokeButtons.transform, new Vector2(10, 300));
        stroke.brushButton = MenuButton("BrushButton", strokeButtons.transform, new Vector2(10, 240));
        Add<StayInactive>(stroke.strokeButton.gameObject);
        Add<StayInactive>(stroke.brushButton.gameObject);
        GameObject swipe = Obj("SwipeButtons", ig, Vector3.zero);
        // This button calls OnSwipe on the SwipeButtons object, not on the menu controller.
        Add<SwipeButtons>(swipe).up = Button("SwipeUpButton", swipe.transform, new Vector2(450, 640), "BUTTON_UP", swipe, "OnSwipe");

        GameObject condition = Obj("ConditionBar", ig, Vector3.zero);
        Add<AnimalTotalCondition>(condition);
        Add<UIProgressBar>(Ui("ConditionBarFill", condition.transform, new Vector2(400, 130), 200, 20));

        // The inventory bar spans x 150..850 and y 10..120. hiddenOffset (0,-200) moves it below y
        // 0, past the screen's bottom edge.
        GameObject inventory = Ui("Inventory", ig, new Vector2(150, 10), 700, 110).gameObject;
        Add<UIAnimation>(inventory).hiddenOffset = new Vector2(0, -200);
        Add<DropZone>(inventory).dropZoneType = DropZoneType.Inventory;
        Add<Inventory>(inventory);
        menu.inventory = inventory;
        // InventoryButton sits just above the bar and calls ToggleHide on the inventory object.
        Button("InventoryButton", ig, new Vector2(10, 130), "BUTTON_INVENTORY", inventory, "ToggleHide");

        // The cheat buttons hang under the UI root, not under the in-game or menu group.
        GameObject cheats = Obj("CheatButtons", ui.transform, Vector3.zero);
        CheatButtonsSwitch cheatSwitch = Add<CheatButtonsSwitch>(cheats);
        // GameObject.Find returns null when no active object has the name, which would leave both
        // cheat buttons without a target. BuildAnimals creates this object before BuildUi runs.
        GameObject factory = GameObject.Find("AnimalFactory");
        cheatSwitch.cheatButtonAnimals = Button("CheatAnimalButton", cheats.transform, new Vector2(880, 300), null, factory, "OnCheatAnimal").gameObject;
        cheatSwitch.cheatButtonItems = Button("CheatItemsButton", cheats.transform, new Vector2(880, 240), "BUTTON_CHEAT_ITEMS", factory, "OnCheatItems").gameObject;
    }

    /// <summary>
    /// The loca id is BUTTON_ plus the upper-case name, so HomeButton gives BUTTON_HOMEBUTTON.
    /// Every such button calls OnUpdateMenu on the menu controller object, and the buttons are told
    /// apart only by their names.
    /// </summary>
    private static UIButton MenuButton(string name, Transform parent, Vector2 position)
    {
        return Button(name, parent, position, "BUTTON_" + name.ToUpper(), menuControllerObject, "OnUpdateMenu");
    }

    // ---------------------------------------------------------------- day cycle, managers

    private static DayCycle BuildDayCycle()
    {
        GameObject go = Obj("DayCycle", null, Vector3.zero);
        DayCycle cycle = Add<DayCycle>(go);
        // Finds the Clock that BuildUi made. If this ran earlier, Find would return null and
        // GetComponent would throw.
        cycle.clock = GameObject.Find("Clock").GetComponent<UIClock>();
        cycle.endDayTrigger = endDay;
        BonusTime foalBonus = new BonusTime();
        foalBonus.animalType = AnimalType.Foal;
        // Only the foal has a bonus time entry; its other fields keep their defaults.
        cycle.bonusTimes = new BonusTime[] { foalBonus };
        // At each day's end, weight changes by -2 and furcare, activity and attitude by -1, while
        // health is unchanged, following Props' argument order.
        cycle.dayEndProperties = Props(AnimalType.All, -2, -1, -1, -1, 0);
        return cycle;
    }

    /// <summary>
    /// Made before the UI: its Awake finds the portrait button before that button hides itself.
    /// </summary>
    private static void BuildNpcs()
    {
        GameObject npcs = Obj("NpcManager", null, Vector3.zero);
        // Three visitors with ids 0..2, each wanting one animal type: dog, cat and foal in turn.
        Add<NpcManager>(npcs).npcs = new Npc[]
        {
            Visitor(0, "Mrs. Berger", 70, AnimalType.Dog),
            Visitor(1, "Lisa", 8, AnimalType.Cat),
            Visitor(2, "Mr. Huber", 50, AnimalType.Foal)
        };
    }

    private static void BuildManagers()
    {
        // The store holds a single product, tied to the foal type.
        GameObject store = Obj("ItemStore", null, Vector3.zero);
        Add<ItemStore>(store);
        GameObject product = Obj("ProductFoals", store.transform, Vector3.zero);
        Add<StoreItemComponent>(product).productId = "petcare.foals";
        Add<AnimalTypeConnection>(product).animalType = AnimalType.Foal;

        GameObject notifications = Obj("Notifications", null, Vector3.zero);
        Add<WaitingNpcNotification>(notifications).locaId = "NOTIFY_NPC_WAITING";
        Add<UnpurchasedInappNotification>(notifications).locaId = "NOTIFY_PREMIUM";

        // Each achievement is its own child object of Achievements. The values set after Add are
        // the only settings given here.
        GameObject achievements = Obj("Achievements", null, Vector3.zero);
        Add<PetworldAchievementSystem>(achievements);
        Add<BuyDeco>(Obj("BuyDeco", achievements.transform, Vector3.zero));
        Add<CaredDays>(Obj("CaredDays", achievements.transform, Vector3.zero));
        Add<ChildNpcMatching>(Obj("ChildNpcMatching", achievements.transform, Vector3.zero)).numChildren = 1;
        Add<CleanupDays>(Obj("CleanupDays", achievements.transform, Vector3.zero));
        Add<FetchWater>(Obj("FetchWater", achievements.transform, Vector3.zero));
        Add<HealedAnimals>(Obj("HealedAnimals", achievements.transform, Vector3.zero));
        Add<NpcMatchingStreak>(Obj("NpcMatchingStreak", achievements.transform, Vector3.zero));
        Add<PlayedDays>(Obj("PlayedDays", achievements.transform, Vector3.zero)).days = 2;
        Add<PlayedOutside>(Obj("PlayedOutside", achievements.transform, Vector3.zero));
        Add<ProfClickerAchievement>(Obj("ProfClicker", achievements.transform, Vector3.zero)).numClicks = 3;
        Add<PutWasteToBin>(Obj("PutWasteToBin", achievements.transform, Vector3.zero));
        // SentDogs is the only achievement whose object name differs from its class; it is set to
        // the dog type with count 1.
        SentAnimalsToNpc sent = Add<SentAnimalsToNpc>(Obj("SentDogs", achievements.transform, Vector3.zero));
        sent.animalType = AnimalType.Dog;
        sent.count = 1;
        Add<StrokeMeter>(Obj("StrokeMeter", achievements.transform, Vector3.zero)).strokeDistance = 4;
    }

    private static Npc Visitor(int id, string name, int age, AnimalType wanted)
    {
        Npc npc = new Npc();
        npc.id = id;
        npc.name = name;
        npc.age = age;
        // Visitor portraits are 100x100 and named portrait_ plus the visitor's name, the same
        // pattern the animal variations use.
        npc.portrait = Named(new Texture2D(100, 100), "portrait_" + name);
        npc.wantedAnimals = new AnimalType[] { wanted };
        return npc;
    }

    // ---------------------------------------------------------------- popups

    private static void BuildPopups()
    {
        // Every popup follows one pattern: a root from PopupRoot, then its children, then
        // RegisterPopup under popups/Popup plus the type, e.g. popups/PopupMainMenu.
        Popup main = PopupRoot(PopupType.MainMenu, false, false, false);
        Text("Title", main.transform, new Vector2(400, 600), "TITLE_MAIN_MENU");
        MenuButton("PlayButton", main.transform, new Vector2(400, 500));
        MenuButton("ShopButton", main.transform, new Vector2(400, 440));
        MenuButton("NewsButton", main.transform, new Vector2(400, 380));
        MenuButton("FacebookButton", main.transform, new Vector2(400, 320));
        RegisterPopup(main);

        Popup load = PopupRoot(PopupType.LoadAndSave, false, false, false);
        Text("Title", load.transform, new Vector2(350, 600), "TITLE_LOAD_AND_SAVE");
        LoadAndSavePopup slots = Add<LoadAndSavePopup>(load.gameObject);
        // Three slots whose file names, loca ids and names count from 1 (petworld1.sav,
        // SAVEGAME_1, Slot1), while the array counts from 0.
        slots.slots = new SaveGameSlot[3];
        for (int i = 0; i < 3; i++)
        {
            SaveGameSlot slot = new SaveGameSlot();
            slot.fileName = "petworld" + (i + 1) + ".sav";
            slot.locaId = "SAVEGAME_" + (i + 1);
            slot.name = "Slot" + (i + 1);
            // Rows step 80 px down, with buttons at y 500, 420 and 340; each stars text sits 10 px
            // higher. Slot and delete buttons get no target or method here.
            slot.button = Button("Slot" + (i + 1), load.transform, new Vector2(300, 500 - 80 * i), "SAVEGAME_EMPTY", null, null);
            slot.deleteButton = Button("DeleteSlot" + (i + 1), load.transform, new Vector2(620, 500 - 80 * i), "BUTTON_DELETE", null, null);
            slot.stars = Text("StarsSlot" + (i + 1), load.transform, new Vector2(520, 510 - 80 * i), null);
            slots.slots[i] = slot;
        }
        CloseButton(load);
        RegisterPopup(load);

        Popup shop = PopupRoot(PopupType.Shop, false, false, false);
        Text("Title", shop.transform, new Vector2(350, 600), "TITLE_SHOP");
        Text("ShopFoals", shop.transform, new Vector2(350, 500), "STOREITEM_FOAL");
        CloseButton(shop);
        RegisterPopup(shop);

        // Achievements, decoration, quest, day end and day report popups hide the in-game menu.
        // Notify, quest, day end, report and match-success popups pause on open. No popup pauses
        // on close.
        Popup achievements = PopupRoot(PopupType.Achievements, true, false, false);
        Text("Title", achievements.transform, new Vector2(350, 650), "TITLE_ACHIEVEMENTS");
        Add<AchievementsPopup>(achievements.gameObject).list = Text("AchievementList", achievements.transform, new Vector2(200, 600), null);
        CloseButton(achievements);
        RegisterPopup(achievements);

        Popup deco = PopupRoot(PopupType.Decoration, true, false, false);
        DecorationPopup decoration = Add<DecorationPopup>(deco.gameObject);
        // The content element gets a 0x0 texture. The tabs at x 250, 420 and 590 call their
        // methods on the popup object.
        decoration.content = Ui("Content", deco.transform, new Vector2(250, 560), 0, 0);
        // The row and banner objects are also registered as resources under ui/.
        decoration.prefab = DecoRow();
        decoration.newsBanner = NewsBanner();
        Button("TabAnimals", deco.transform, new Vector2(250, 640), "BUTTON_TAB_ANIMALS", deco.gameObject, "OnClickedTabAnimals");
        Button("TabItems", deco.transform, new Vector2(420, 640), "BUTTON_TAB_ITEMS", deco.gameObject, "OnClickedTabItems");
        Button("TabDeco", deco.transform, new Vector2(590, 640), "BUTTON_TAB_DECO", deco.gameObject, "OnClickedTabDeco");
        CloseButton(deco);
        RegisterPopup(deco);

        Popup confirm = PopupRoot(PopupType.Confirm, false, false, false);
        Text("Message", confirm.transform, new Vector2(350, 500), null);
        // Yes and No get no target or method here.
        Button("YesButton", confirm.transform, new Vector2(350, 400), "BUTTON_YES", null, null);
        Button("NoButton", confirm.transform, new Vector2(520, 400), "BUTTON_NO", null, null);
        RegisterPopup(confirm);

        Popup notify = PopupRoot(PopupType.Notify, false, true, false);
        Text("Message", notify.transform, new Vector2(350, 500), null);
        CloseButton(notify);
        RegisterPopup(notify);

        Popup quest = PopupRoot(PopupType.QuestDialog, true, true, false);
        Add<QuestDialog>(quest.gameObject).message = Text("Message", quest.transform, new Vector2(300, 500), null);
        Button("ContinueButton", quest.transform, new Vector2(450, 300), "BUTTON_CONTINUE", quest.gameObject, "OnContinue");
        RegisterPopup(quest);

        Popup dayEnd = PopupRoot(PopupType.DayEnd, true, true, false);
        Add<DayEndPopup>(dayEnd.gameObject).music = Named(new AudioClip(), "day_end_music");
        Text("Title", dayEnd.transform, new Vector2(300, 500), "TITLE_DAY_END");
        Button("ContinueButton", dayEnd.transform, new Vector2(450, 300), "BUTTON_CONTINUE", dayEnd.gameObject, "OnContinue");
        RegisterPopup(dayEnd);

        Popup report = PopupRoot(PopupType.DayReport, true, true, false);
        DayReportDialog dialog = Add<DayReportDialog>(report.gameObject);
        dialog.message = Text("Message", report.transform, new Vector2(300, 600), null);
        // Three bars 30 px apart, at y 420, 390 and 360.
        dialog.barMatching = Add<UIProgressBar>(Ui("BarMatching", report.transform, new Vector2(300, 420), 300, 20));
        dialog.barCare = Add<UIProgressBar>(Ui("BarCare", report.transform, new Vector2(300, 390), 300, 20));
        dialog.barInventory = Add<UIProgressBar>(Ui("BarInventory", report.transform, new Vector2(300, 360), 300, 20));
        CloseButton(report);
        RegisterPopup(report);

        Popup success = PopupRoot(PopupType.NpcMatchSuccess, false, true, false);
        Text("Title", success.transform, new Vector2(350, 600), "TITLE_MATCH_SUCCESS");
        Add<UITexture>(Ui("portraitNpc", success.transform, new Vector2(300, 400), 100, 100).gameObject);
        Add<UITexture>(Ui("portraitAnimal", success.transform, new Vector2(500, 400), 100, 100).gameObject);
        CloseButton(success);
        RegisterPopup(success);
    }

    /// <summary>
    /// Popup roots have no parent and sit at the origin. Each gets a UIBlockingRect and a
    /// UIAnimation with a 0.2 s move time.
    /// </summary>
    private static Popup PopupRoot(PopupType type, bool hideIngame, bool pauseOnOpen, bool pauseOnClose)
    {
        GameObject go = Obj("Popup" + type, null, Vector3.zero);
        Add<UIElement>(go);
        Popup popup = Add<Popup>(go);
        popup.type = type;
        popup.hideIngameMenuWhenOpen = hideIngame;
        popup.pauseOnOpen = pauseOnOpen;
        popup.pauseOnClose = pauseOnClose;
        Add<UIBlockingRect>(go);
        Add<UIAnimation>(go).moveTimeSeconds = 0.2f;
        return popup;
    }

    private static void CloseButton(Popup popup)
    {
        // All popup close buttons sit at 450,200 and call OnClosePopup on the menu controller.
        Button("CloseButton", popup.transform, new Vector2(450, 200), "BUTTON_CLOSE", menuControllerObject, "OnClosePopup");
    }

    private static void RegisterPopup(Popup popup)
    {
        Engine.RegisterResource("popups/Popup" + popup.type, popup.gameObject);
    }

    private static PurchasableListElement DecoRow()
    {
        // The row is one button labelled by that button's own UITextField, so element.label and
        // the button text are one component. A click calls OnClick on the row object.
        GameObject go = Obj("DecoRow", null, Vector3.zero);
        Add<UIElement>(go);
        PurchasableListElement element = Add<PurchasableListElement>(go);
        UIButton button = Button("BuyButton", go.transform, Vector2.zero, null, go, "OnClick");
        element.label = button.GetComponent<UITextField>();
        Engine.RegisterResource("ui/DecoRow", go);
        return element;
    }

    private static GameObject NewsBanner()
    {
        GameObject go = Obj("NewsBanner", null, Vector3.zero);
        Add<UIElement>(go);
        // Gives what MenuButton("NewsButton", ...) would: loca id BUTTON_NEWSBUTTON and
        // OnUpdateMenu on the menu controller.
        Button("NewsButton", go.transform, Vector2.zero, "BUTTON_NEWSBUTTON", menuControllerObject, "OnUpdateMenu");
        Engine.RegisterResource("ui/NewsBanner", go);
        return go;
    }

    // ---------------------------------------------------------------- minigames

    private static void BuildMinigames()
    {
        GameObject managerObject = Obj("MinigameManager", null, Vector3.zero);
        MinigameManager manager = Add<MinigameManager>(managerObject);
        // Entries follow MinigameType order. Each prefab is also registered as minigames/ plus the
        // type name, e.g. minigames/Stroke.
        manager.prefabs = new MinigamePrefab[]
        {
            Minigame(MinigameType.Inspection, InspectionPrefab()),
            Minigame(MinigameType.NpcMatching, MatchingPrefab()),
            Minigame(MinigameType.PlayOutdoor, PlayPrefab()),
            Minigame(MinigameType.Stroke, StrokePrefab())
        };
    }

    private static MinigamePrefab Minigame(MinigameType type, GameObject prefab)
    {
        MinigamePrefab entry = new MinigamePrefab();
        entry.type = type;
        entry.prefab = prefab;
        Engine.RegisterResource("minigames/" + type, prefab);
        return entry;
    }

    private static GameObject InspectionPrefab()
    {
        GameObject go = Obj("MinigameInspection", null, Vector3.zero);
        Add<UIElement>(go);
        Add<UIBlockingRect>(go);
        InspectionMinigame game = Add<InspectionMinigame>(go);
        // pauseGame is set only on the inspection minigame.
        game.pauseGame = true;
        InspectionCase ill = new InspectionCase();
        ill.illness = AnimalIllness.Healthy;
        ill.locaIdDescription = "INSPECTION_CASE_HEALTHY";
        ill.locaIdChoice1 = "INSPECTION_CHOICE_RUN";
        ill.locaIdChoice2 = "INSPECTION_CHOICE_REST";
        ill.locaIdChoice3 = "INSPECTION_CHOICE_CAKE";
        ill.correctAnswer = 2;
        // Only one inspection case exists, the one for the Healthy state.
        game.inspectionCases = new InspectionCase[] { ill };

        GameObject panel = Ui("PropsPanel", go.transform, new Vector2(200, 300), 0, 0).gameObject;
        AnimalPropertiesPanel props = Add<AnimalPropertiesPanel>(panel);
        game.propsPanel = props;
        props.portrait = Add<GUITexture>(Obj("Portrait", panel.transform, Vector3.zero));
        props.animalTypeText = Text("TypeText", panel.transform, new Vector2(0, 350), null);
        props.nameText = Text("NameText", panel.transform, new Vector2(0, 320), null);
        props.ageText = Text("AgeText", panel.transform, new Vector2(0, 290), null);
        props.illnessText = Text("IllnessText", panel.transform, new Vector2(0, 260), null);
        // Five property bars step 30 px from y 220 down to 100, in Props' order: weight, furcare,
        // activity, attitude, health.
        props.progressBarWeight = Add<UIProgressBar>(Ui("BarWeight", panel.transform, new Vector2(0, 220), 200, 20));
        props.progressBarFurcare = Add<UIProgressBar>(Ui("BarFurcare", panel.transform, new Vector2(0, 190), 200, 20));
        props.progressBarActivity = Add<UIProgressBar>(Ui("BarActivity", panel.transform, new Vector2(0, 160), 200, 20));
        props.progressBarAttitude = Add<UIProgressBar>(Ui("BarAttitude", panel.transform, new Vector2(0, 130), 200, 20));
        props.progressBarHealth = Add<UIProgressBar>(Ui("BarHealth", panel.transform, new Vector2(0, 100), 200, 20));
        // The inspect button is stored both on the panel and on the minigame.
        props.inspectionButton = Button("InspectButton", panel.transform, new Vector2(0, 30), "BUTTON_INSPECT", go, "OnStartInspection");
        game.inspectionButton = props.inspectionButton;

        GameObject inspection = Ui("InspectionPanel", go.transform, new Vector2(200, 300), 0, 0).gameObject;
        game.inspectionPanel = inspection.GetComponent<UIElement>();
        game.textDescription = Text("Description", inspection.transform, new Vector2(0, 300), null);
        // All three choices call the same OnButtonChoice. Only their texts are kept, taken from
        // each button's label.
        game.text1 = Button("button1", inspection.transform, new Vector2(0, 220), null, go, "OnButtonChoice").GetComponent<UITextField>();
        game.text2 = Button("button2", inspection.transform, new Vector2(0, 160), null, go, "OnButtonChoice").GetComponent<UITextField>();
        game.text3 = Button("button3", inspection.transform, new Vector2(0, 100), null, go, "OnButtonChoice").GetComponent<UITextField>();

        game.popupCorrect = Ui("PopupCorrect", go.transform, new Vector2(300, 300), 0, 0);
        Text("CorrectText", game.popupCorrect.transform, new Vector2(0, 100), "INSPECTION_CORRECT");
        Button("FinishButton", game.popupCorrect.transform, new Vector2(0, 0), "BUTTON_FINISH", go, "OnFinish");
        game.popupWrong = Ui("PopupWrong", go.transform, new Vector2(300, 300), 0, 0);
        Text("WrongText", game.popupWrong.transform, new Vector2(0, 100), "INSPECTION_WRONG");
        Button("RetryButton", game.popupWrong.transform, new Vector2(0, 0), "BUTTON_RETRY", go, "OnRetry");
        // Unlike the popup close buttons, this one calls OnClose on the minigame object.
        Button("CloseButton", go.transform, new Vector2(450, 200), "BUTTON_CLOSE", go, "OnClose");
        return go;
    }

    private static GameObject MatchingPrefab()
    {
        GameObject go = Obj("MinigameNpcMatching", null, Vector3.zero);
        Add<UIElement>(go);
        NpcMatchingMinigame game = Add<NpcMatchingMinigame>(go);
        // The NPC panel is on the left at x 20 and the animal panel on the right at x 700, each
        // with texts 30 px apart from y 300 down.
        game.panelNpc = Ui("PanelNpc", go.transform, new Vector2(20, 400), 0, 0);
        game.npcName = Text("NpcName", game.panelNpc.transform, new Vector2(0, 300), null);
        game.npcAge = Text("NpcAge", game.panelNpc.transform, new Vector2(0, 270), null);
        game.npcStory = Text("NpcStory", game.panelNpc.transform, new Vector2(0, 240), null);
        game.npcPortrait = Add<GUITexture>(Obj("NpcPortraitImage", game.panelNpc.transform, Vector3.zero));
        game.panelAnimal = Ui("PanelAnimal", go.transform, new Vector2(700, 400), 0, 0);
        game.animalName = Text("AnimalName", game.panelAnimal.transform, new Vector2(0, 300), null);
        game.animalAge = Text("AnimalAge", game.panelAnimal.transform, new Vector2(0, 270), null);
        game.animalPortrait = Add<GUITexture>(Obj("AnimalPortraitImage", game.panelAnimal.transform, Vector3.zero));
        game.animalConditionBar = Add<UIProgressBar>(Ui("AnimalCondition", game.panelAnimal.transform, new Vector2(0, 240), 200, 20));
        game.infoMessage = Text("InfoMessage", go.transform, new Vector2(350, 700), "MATCHING_CHOOSE");
        // continueButton is the button named SelectButton, which calls OnSelectAnimal.
        game.continueButton = Button("SelectButton", go.transform, new Vector2(700, 560), "BUTTON_SELECT", go, "OnSelectAnimal");
        Button("IgnoreButton", go.transform, new Vector2(20, 560), "BUTTON_IGNORE", go, "OnIgnore");
        Button("LaterButton", go.transform, new Vector2(20, 500), "BUTTON_LATER", go, "OnMatchLater");
        return go;
    }

    private static GameObject PlayPrefab()
    {
        GameObject go = Obj("MinigamePlayOutdoor", null, Vector3.zero);
        DogPlayMinigame game = Add<DogPlayMinigame>(go);
        // The ball starts at y -6 in the outdoor band, with a rigidbody and a 0.6 box pushed 1
        // unit toward the camera.
        GameObject ball = Obj("Ball", go.transform, new Vector3(0, -6, 0));
        game.ball = Add<AnimalTarget>(ball);
        game.ball.type = AnimalTargetType.Play;
        Add<MeshFilter>(ball);
        Add<MeshRenderer>(ball);
        Box(ball, new Vector3(0.6f, 0.6f, 0.6f), new Vector3(0, 0, -1));
        Add<Rigidbody>(ball);
        Add<FingerForce>(ball);
        // There is one play camera per enclosure x (-8, 0, 8) at outdoor height. The cat's is
        // included, though the cat box has no outdoor area.
        game.cameraTargetDog = PlayCamera(go, "CameraPlayDog", -8f);
        game.cameraTargetCat = PlayCamera(go, "CameraPlayCat", 0f);
        game.cameraTargetFoal = PlayCamera(go, "CameraPlayFoal", 8f);
        return go;
    }

    private static CameraTarget PlayCamera(GameObject parent, string name, float x)
    {
        GameObject go = Obj(name, parent.transform, new Vector3(x, -6, 0));
        CameraTarget target = Add<CameraTarget>(go);
        target.targetCamera = ViewCamera(name + "View", go.transform, new Vector3(x, -6, -10), 4f);
        return target;
    }

    private static GameObject StrokePrefab()
    {
        GameObject go = Obj("MinigameStroke", null, Vector3.zero);
        // This CameraTarget gets no targetCamera here.
        Add<CameraTarget>(go);
        StrokeMinigame game = Add<StrokeMinigame>(go);
        game.strokeEffect = Add<ParticleSystem>(Obj("StrokeEffect", go.transform, Vector3.zero));
        game.brushImage = Ui("BrushImage", go.transform, Vector2.zero, 60, 60);
        game.progressBar = Add<UIProgressBar>(Ui("StrokeProgress", go.transform, new Vector2(400, 700), 300, 20));
        // Both progress labels share the position 250,700.
        game.progressBarBgBrush = Text("BrushProgressLabel", go.transform, new Vector2(250, 700), "BRUSH_PROGRESS").gameObject;
        game.progressBarBgStroke = Text("StrokeProgressLabel", go.transform, new Vector2(250, 700), "STROKE_PROGRESS").gameObject;
        // A stroke without an item changes only attitude, by +2.
        game.nonItemStrokeProperties = Props(AnimalType.All, 0, 0, 0, 2, 0);
        return go;
    }

    // ---------------------------------------------------------------- helpers

    internal static GameObject Obj(string name, Transform parent, Vector3 position)
    {
        GameObject go = new GameObject(name);
        // The parent is set first and then the world position, so a given position is always in
        // world space and never relative to the parent.
        go.transform.parent = parent;
        go.transform.position = position;
        return go;
    }

    internal static T Add<T>(GameObject go) where T : Component
    {
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Lets a component returned by Ui or Text take another component on the same object, as with
    /// Add&lt;UIProgressBar&gt;(Ui(...)).
    /// </summary>
    internal static T Add<T>(Component component) where T : Component
    {
        return component.gameObject.AddComponent<T>();
    }

    private static T Named<T>(T obj, string name) where T : UnityEngine.Object
    {
        obj.name = name;
        return obj;
    }

    private static BoxCollider Box(GameObject go, Vector3 size, Vector3 center)
    {
        BoxCollider box = Add<BoxCollider>(go);
        box.size = size;
        // center offsets the collider from its object. Several callers use z -1, moving the
        // collider toward the camera at z -10.
        box.center = center;
        return box;
    }

    /// <summary>
    /// A UI element with a blank texture of the size, which its GUITexture draws.
    /// </summary>
    private static UIElement Ui(string name, Transform parent, Vector2 position, int width, int height)
    {
        // The object stays at the world origin; UIElement.position holds its layout in screen
        // pixels.
        GameObject go = Obj(name, parent, Vector3.zero);
        UIElement element = Add<UIElement>(go);
        element.position = position;
        Add<GUITexture>(go).texture = Named(new Texture2D(width, height), name);
        return element;
    }

    private static UITextField Text(string name, Transform parent, Vector2 position, string locaId)
    {
        GameObject go = Obj(name, parent, Vector3.zero);
        Add<UIElement>(go).position = position;
        UITextField text = Add<UITextField>(go);
        // A null loca id leaves the field without text.
        if (locaId != null)
        {
            text.SetLocalizedText(locaId);
        }
        return text;
    }

    /// <summary>
    /// A button with its label; it blocks taps on the world under it.
    /// </summary>
    private static UIButton Button(string name, Transform parent, Vector2 position, string locaId, GameObject target, string method)
    {
        // Every button is 140x50 pixels, and its target and method may both be null.
        GameObject go = Ui(name, parent, position, 140, 50).gameObject;
        UIButton button = Add<UIButton>(go);
        button.target = target;
        button.method = method;
        UITextField label = Add<UITextField>(go);
        if (locaId != null)
        {
            label.SetLocalizedText(locaId);
        }
        Add<UIBlockingRect>(go);
        return button;
    }
}
