/*
 * Boots a tree of manager objects, builds levels 1, 3 and 4 as GameObject trees in code, and then
 * lets typed lines drive them. Boot sets up the managers, a hidden prefab holder and the asset
 * databases under one root, registers Build as the engine's level builder, and loads level 1. Each
 * line goes through Tap, which looks up its first word in Taps and runs that action against
 * components found with Find, then advances one frame. Shown walks every root object and reports
 * what is visible, so a caller can print the state after each tap.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using xLib;
using xLib.Asset;
using xLib.Builder;
using xLib.Cached;
using xLib.Tool;
using xLib.xInput;
using xLib.xProject;
using xLib.xProject.Button;
using xLib.xProject.Helper;
using xLib.xStatic;
using Object = UnityEngine.Object;

namespace Example
{
    /// <summary>
    /// Plays Unity's part: boots the managers, builds each level in code as its scene would hold it,
    /// and turns the player's typed taps into the calls the level's buttons make.
    /// </summary>
    public static class Host
    {
        /// <summary>
        /// Boot fills these once, and every call to Build hands them to the garage, the colour and
        /// wheel grids and the mission; they stay null until Boot has run.
        /// </summary>
        static GameObject builderPrefab, colorPrefab, wheelPrefab;

        public static void Boot()
        {
            Engine.Clear(true);
            // Build is registered before the level load at the end of Boot, so that first load
            // already has a builder.
            Engine.buildLevel = Build;
            var root = Root("Managers");
            // The manager tree is marked to outlive scene loads, so it is kept while level roots
            // come and go.
            Object.DontDestroyOnLoad(root);
            var prefabs = Node("Prefabs", root.transform);
            // The holder stays inactive. Find needs activeInHierarchy and Shown stops at an
            // inactive node, so neither ever reaches the prefabs and asset objects under it.
            prefabs.SetActive(false);
            var holder = prefabs.transform;
            builderPrefab = Add<BuilderData>("Builder", holder).gameObject;
            colorPrefab = ButtonPrefab<ButtonColor>("Color", holder);
            wheelPrefab = ButtonPrefab<ButtonWheel>("Wheel", holder);

            var asset = Add<MnAsset>("MnAsset", root.transform);
            // Within each database the ids run 0, 1, 2 and match array position. MnSave.Awake
            // sizes its body table by the Body count and stores each body at its id, and the brief
            // tap reads by position, so a new asset must take the next id. For example, Sport is
            // id 2, price 3000, tier 2, top speed 140, torque 2600, steer 25, console 1.
            asset.dbPart.db = new[]
            {
                Db("Body", Body(holder, 0, "Hatch", 0, 1, 90, 1200, 35, 0), Body(holder, 1, "Sedan", 1000, 1, 110, 1800, 30, 0), Body(holder, 2, "Sport", 3000, 2, 140, 2600, 25, 1)),
                Db("Color", Paint(holder, 0, "White", 0, Color.white), Paint(holder, 1, "Red", 200, new Color(1, 0, 0)), Paint(holder, 2, "Blue", 300, new Color(0, 0, 1))),
                Db("Wheel", Wheel(holder, 0, "Stock", 0), Wheel(holder, 1, "Alloy", 400))
            };
            // Missions live in dbAsset, not dbPart. The price slot carries the cash reward, so
            // Delivery pays 500 at tier 2 with time 90.
            asset.dbAsset.db = new[] { Db("Mission", Mission(holder, 0, "Demo", 0, 1, 0), Mission(holder, 1, "Delivery", 500, 2, 90)) };
            Add<MnSave>("MnSave", root.transform);
            Add<MnPlayer>("MnPlayer", root.transform);
            Add<MnProduct>("MnProduct", root.transform);
            var atlas = Add<MnAtlas>("MnAtlas", root.transform);
            // These are parallel arrays: MnAtlas finds a key's position in keys and reads the
            // string and sprite at that position, so Tier2 gives "B".
            atlas.keys = new[] { "Tier1", "Tier2" };
            atlas.strings = new[] { "C", "B" };
            atlas.sprites = new[] { new Sprite { name = "Tier1" }, new Sprite { name = "Tier2" } };
            var popup = Add<MnPopup>("MnPopup", root.transform);
            popup.window = Node("Popup", root.transform);
            popup.window.SetActive(false);
            popup.textHeaderWindow = Add<Text>("Header", popup.window.transform);
            popup.textInfoWindow = Add<Text>("Info", popup.window.transform);
            Add<MnLoader>("MnLoader", root.transform);
            Add<MnFacebook>("MnFacebook", root.transform);
            var analytics = Add<MnAnalytics>("MnAnalytics", root.transform);
            analytics.googleAnalytics = Add<GoogleAnalyticsV3>("GoogleAnalytics", analytics.transform);
            analytics.googleAnalytics.gameObject.SetActive(false);
            // The root is switched on only after every field above is set, so nothing under it is
            // active while still half wired.
            root.SetActive(true);
            Singleton<MnLoader>.ins.LoadLevel(1, true);
        }

        /// <summary>
        /// Builds one level the way its scene would hold it, with everything under an inactive root
        /// named "Level" plus the number, activated at the end. Only levels 1, 3 and 4 get content;
        /// any other number yields an empty root.
        /// </summary>
        static void Build(int level)
        {
            var root = Root("Level" + level);
            var at = root.transform;
            if (level == 1)
            {
                // Two mission tiles, with index 0 and 1, one for each Mission asset; the mission
                // tap picks a tile by this index.
                for (int i = 0; i < 2; i++)
                {
                    var tile = Add<ButtonMission>("Mission" + i, at);
                    tile.index = i;
                    tile.textHeader = Add<Text>("Name", tile.transform);
                    tile.textCash = Add<Text>("Cash", tile.transform);
                    tile.textTime = Add<Text>("Time", tile.transform);
                    tile.imageMission = Add<Image>("Picture", tile.transform);
                    tile.imageTier = Add<Image>("Tier", tile.transform);
                }
                var brief = Add<MnPopMission>("Briefing", at);
                brief.headerMission = Add<Text>("Header", brief.transform);
                brief.infoMission = Add<Text>("Info", brief.transform);
                brief.imageMission = Add<Image>("Picture", brief.transform);
                brief.bgMission = Add<Image>("Background", brief.transform);
                var showcase = Add<MnShowcase>("Showcase", at);
                showcase.url = "showcase/list.json";
                // Slot indexes are bytes, 0 and 1, and the link tap compares them with its parsed
                // number.
                showcase.slots = new InfoShowcase[2];
                for (int i = 0; i < 2; i++)
                {
                    var slot = showcase.slots[i] = Add<InfoShowcase>("Partner" + i, showcase.transform);
                    slot.index = (byte)i;
                    slot.textName = Add<Text>("Name", slot.transform);
                    // OpenURL sits on the slot's own object and its url is not set here.
                    slot.openURL = slot.gameObject.AddComponent<OpenURL>();
                    slot.loadSprite = new[] { Add<WwwLoadSprite>("Image0", slot.transform), Add<WwwLoadSprite>("Image1", slot.transform) };
                    foreach (var loader in slot.loadSprite)
                        loader.image = loader.gameObject.AddComponent<Image>();
                }
                Add<CustomProfile>("Profile", at);
            }
            else if (level == 3)
            {
                var garage = Add<MnGarage>("Garage", at);
                garage.refObjPrice = Node("PricePanel", at);
                garage.textPrice = Add<Text>("Price", garage.refObjPrice.transform);
                garage.refUnlockBody = Node("Unlocked", at);
                garage.buildPivot = Node("Pivot", at).transform;
                garage.builderData = Add<BuilderData>("Builder", garage.buildPivot);
                garage.builderPrefab = builderPrefab;
                var panel = garage.powersPanel = Add<PowersPanel>("Powers", at);
                panel.infos = new[] { Add<Text>("Name", panel.transform), Add<Text>("Class", panel.transform) };
                panel.sliders = new[] { Add<Slider>("Speed", panel.transform), Add<Slider>("Torque", panel.transform), Add<Slider>("Steer", panel.transform) };
                panel.labels = new[] { Add<Text>("SpeedLabel", panel.transform), Add<Text>("TorqueLabel", panel.transform), Add<Text>("SteerLabel", panel.transform) };
                panel.imageLicence = Add<Image>("Licence", panel.transform);
                panel.textInfoLicence = Add<Text>("LicenceInfo", panel.transform);
                // Each grid is tied to its part database by key, Color or Wheel, and given the
                // matching button prefab from Boot.
                var colors = garage.gridButtonColor = Add<GridButtonColor>("Colors", at);
                colors.key = "Color";
                colors.prefab = colorPrefab;
                var wheels = garage.gridButtonWheel = Add<GridButtonWheel>("Wheels", at);
                wheels.key = "Wheel";
                wheels.prefab = wheelPrefab;
                Add<IndexBody>("IndexBody", at).key = "Body";
                Add<UnlockBody>("UnlockBody", at);
            }
            else if (level == 4)
            {
                var camera = Add<MnCamera>("Camera", at);
                camera.pivotCamera = Node("View", at).transform;
                // point and refPoint pair by position (outer, hood, inner), and keyCamera below
                // maps those names to 0, 1 and 2. Only the outer point carries an RccCamera.
                camera.point = new[] { Add<RccCamera>("Outer", at).transform, Node("Hood", at).transform, Node("Inner", at).transform };
                camera.refPoint = new[] { Node("OuterMark", at), Node("HoodMark", at), Node("InnerMark", at) };
                camera.keyCamera.keys = new[] { "Outer", "Hood", "Inner" };
                camera.keyCamera.values = new byte[] { 0, 1, 2 };
                var hud = Add<MnControlUI>("Hud", at);
                hud.textTimer = Add<Text>("Timer", hud.transform);
                hud.refTimer = hud.textTimer.gameObject;
                hud.textInfo = Add<Text>("Info", hud.transform);
                hud.refInfo = hud.textInfo.gameObject;
                hud.refSensor = Node("Sensor", hud.transform);
                hud.refDemoStart = Node("Demo", hud.transform);
                hud.consoleInner = new[] { Node("ConsoleInner0", hud.transform), Node("ConsoleInner1", hud.transform) };
                hud.consoleOuter = new[] { Node("ConsoleOuter0", hud.transform), Node("ConsoleOuter1", hud.transform) };
                hud.refCameraInner = Node("InnerCameraUI", hud.transform);
                // The avatar starts disabled, and so does MnMission. The crash tap still reaches
                // the avatar, because Find checks whether the object is active, not whether the
                // component is enabled.
                Add<MnAvatar>("Avatar", at).enabled = false;
                Add<MnInputGyro>("Gyro", at);
                var result = Add<MnResultUI>("Result", at);
                result.windowFail = Node("FailWindow", at);
                result.windowFail.SetActive(false);
                Add<ButtonSeatbelt>("Seatbelt", at).refObject = Node("FastenPrompt", at);
                // One signal button for each direction: -1 is SignalLeft and 1 is SignalRight,
                // each with its own Lamp. The left and right taps select by this value.
                foreach (var value in new[] { -1, 1 })
                {
                    var signal = Add<ButtonSignal>(value < 0 ? "SignalLeft" : "SignalRight", at);
                    signal.valueButton = value;
                    signal.refObject = Node("Lamp", signal.transform);
                }
                Add<ButtonPause>("Pause", at);
                var mission = Add<MnMission>("Mission", at);
                mission.enabled = false;
                mission.pointSpawn = Node("Spawn", at).transform;
                mission.builderPrefab = builderPrefab;
            }
            root.SetActive(true);
        }

        /// <summary>
        /// The taps the host takes, by word; each runs one frame after it.
        /// </summary>
        public static readonly Dictionary<string, Action<string>> Taps = new Dictionary<string, Action<string>>
        {
            ["frames"] = a => Frames(Int(a) - 1),
            ["menu"] = a => Singleton<MnLoader>.ins.LoadLevel(1, true),
            ["login"] = a =>
            {
                // Sets the Facebook profile's name and a texture named after the argument, then
                // calls its refresh callback.
                var profile = Singleton<MnFacebook>.ins.profile;
                profile.name = a;
                profile.texture = new Texture2D { name = a };
                profile.onRefresh();
            },
            ["mission"] = a => Find<ButtonMission>(b => b.index == Int(a)).ButtonSelect(),
            ["brief"] = a => Find<MnPopMission>().SetMission((AssetMission)Singleton<MnAsset>.ins.dbAsset.GetDB("Mission").GetByIndex(Int(a))),
            ["start"] = a => Find<MnPopMission>().ButtonStart(),
            ["link"] = a => Find<InfoShowcase>(s => s.index == Int(a)).openURL.OnPointerClick(null),
            ["next"] = a => Find<IndexBody>().IndexAdd(1),
            ["prev"] = a => Find<IndexBody>().IndexAdd(-1),
            ["color"] = a => Find<ButtonColor>(b => b.index == Int(a)).OnClick(),
            ["wheel"] = a => Find<ButtonWheel>(b => b.index == Int(a)).OnClick(),
            ["buy"] = a => Find<MnGarage>().OnButtonBuy(),
            ["select"] = a => Find<MnGarage>().OnButtonSelect(),
            ["reset"] = a => Find<MnGarage>().ResetCache(),
            ["unlock"] = a => Find<UnlockBody>().Unlock(Int(a)),
            ["belt"] = a => Find<ButtonSeatbelt>().OnPointerClick(null),
            ["left"] = a => Find<ButtonSignal>(s => s.valueButton == -1).OnClick(),
            ["right"] = a => Find<ButtonSignal>(s => s.valueButton == 1).OnClick(),
            ["camera"] = a => Find<MnCamera>().Next(),
            ["gas"] = a => MnInput.KeySetValue("Vertical", Float(a)),
            ["gear"] = a => MnInput.KeySetValue("Gear", Float(a)),
            ["steer"] = a => MnInput.KeySetValue("Horizontal", Float(a)),
            ["tilt"] = a => Input.acceleration = new Vector3(Float(a), 0, 0),
            ["crash"] = a => Find<MnAvatar>().controller.onImpact()
        };

        /// <summary>
        /// Takes one typed line, a word and an argument, and runs a frame after it; false for an
        /// unknown word.
        /// </summary>
        public static bool Tap(string line)
        {
            // Splits off the first word and keeps the rest as one argument. The argument is
            // trimmed below, so extra spaces before it don't reach the parser.
            var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // A blank line or an unknown word returns false, and no frame runs.
            if (words.Length == 0 || !Taps.TryGetValue(words[0], out var tap))
                return false;
            // With no argument the action gets "0". For frames this means Frames(-1), which runs
            // nothing, so only the frame below runs.
            tap(words.Length > 1 ? words[1].Trim() : "0");
            // A tap whose action returns gets one more frame, so "frames 5" runs 4 frames in its
            // action plus this one. If the action throws, this frame is skipped.
            Frames(1);
            return true;
        }
        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++)
                Engine.Frame();
        }
        public static T Find<T>(Func<T, bool> match = null)
        {
            // Finds the first object, in Engine.Objects order, that is active in the hierarchy and
            // whose T component passes match.
            var found = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>())
                .FirstOrDefault(c => c != null && (match == null || match(c)));
            // A component that can't be found raises this exception, naming the type, and the
            // caller prints it. A tap meant for another level fails this way; for example, buy on
            // level 1.
            if (found == null)
                throw new InvalidOperationException(typeof(T).Name + " is not on this level");
            return found;
        }

        /// <summary>
        /// What the level shows: active texts, images with a sprite, sliders, and the plain panels
        /// and icons that are on.
        /// </summary>
        public static IEnumerable<string> Shown()
        {
            // Starts from each parentless object and walks its tree depth first.
            return Engine.Objects.Where(o => o.transform.parent == null).SelectMany(o => Shown(o.transform, o.name));
        }
        static IEnumerable<string> Shown(Transform at, string path)
        {
            var go = at.gameObject;
            // An inactive object ends its whole branch, so a hidden window and its children print
            // nothing.
            if (!go.activeSelf)
                yield break;
            var text = go.GetComponent<Text>();
            var image = go.GetComponent<Image>();
            var slider = go.GetComponent<Slider>();
            // Each object gives at most one line, in this priority: non-empty text, then an image
            // with a sprite, then a slider value to two decimals, then a childless object with no
            // Behaviour.
            if (!string.IsNullOrEmpty(text?.text))
                yield return path + ": " + text.text;
            else if (image?.sprite != null)
                yield return path + " [" + image.sprite.name + "]";
            else if (slider != null)
                yield return path + " = " + slider.value.ToString("F2");
            else if (at.childCount == 0 && go.GetComponent<Behaviour>() == null)
                yield return path;
            for (int i = 0; i < at.childCount; i++)
            {
                var child = at.GetChild(i);
                // Paths join names with slashes, and "(Clone)" becomes "#" plus the sibling index,
                // so a copy named Color(Clone) that is the third child reads Color#2.
                foreach (var line in Shown(child, path + "/" + child.gameObject.name.Replace("(Clone)", "#" + i)))
                    yield return line;
            }
        }

        static int Int(string value)
        {
            // Parses with the invariant culture, so the machine's locale doesn't matter. Bad text
            // throws, and the caller prints the exception.
            return int.Parse(value, CultureInfo.InvariantCulture);
        }
        static float Float(string value)
        {
            // The invariant culture means "0.5" is one half, whatever the local decimal separator.
            return float.Parse(value, CultureInfo.InvariantCulture);
        }
        static GameObject Root(string name)
        {
            var root = new GameObject(name);
            // Roots start inactive, and Boot and Build switch them on only once wiring is done.
            root.SetActive(false);
            return root;
        }
        static GameObject Node(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent);
            return go;
        }
        static T Add<T>(string name, Transform parent) where T : Component
        {
            return Node(name, parent).AddComponent<T>();
        }
        static GameObject ButtonPrefab<T>(string name, Transform holder) where T : Component
        {
            // Fields are bound by name at run time through dynamic, so ButtonColor and ButtonWheel
            // share this wiring. A T without image, iconLock or iconSelection throws a
            // RuntimeBinderException here.
            dynamic button = Add<T>(name, holder);
            button.image = button.gameObject.AddComponent<Image>();
            button.iconLock = Node("Lock", button.transform);
            button.iconSelection = Node("Selected", button.transform);
            return button.gameObject;
        }
        static DBM0 Db(string key, params AssetBase[] assets)
        {
            // GetDB matches this key exactly, and BuilderData looks up parts by the same key.
            return new DBM0 { key = key, asset = assets };
        }
        static T Asset<T>(Transform holder, int id, string name, int price) where T : AssetBase
        {
            var asset = Add<T>(name, holder);
            asset.id = id;
            asset.assetName = name;
            asset.price = price;
            return asset;
        }
        static AssetBody Body(Transform holder, int id, string name, int price, int tier, float maxspeed, float torque, float steer, int console)
        {
            var body = Asset<AssetBody>(holder, id, name, price);
            body.tier = tier;
            // The car's handling numbers live on an RCC_CarControllerV3 on the same object, not on
            // the asset.
            var car = body.gameObject.AddComponent<RCC_CarControllerV3>();
            car.maxspeed = maxspeed;
            car.engineTorque = torque;
            car.steerAngle = steer;
            // Hatch and Sedan get idConsole 0 and Sport gets 1.
            body.gameObject.AddComponent<RefBody>().idConsole = console;
            body.gameObject.AddComponent<CustomCamera>();
            return body;
        }
        static AssetColor Paint(Transform holder, int id, string name, int price, Color tint)
        {
            var paint = Asset<AssetColor>(holder, id, name, price);
            // Shown lists a colour by its sprite, which is named after the asset; the tint is kept
            // apart.
            paint.sprite = new Sprite { name = name };
            paint.spriteTint = tint;
            return paint;
        }
        static AssetWheel Wheel(Transform holder, int id, string name, int price)
        {
            var wheel = Asset<AssetWheel>(holder, id, name, price);
            wheel.sprite = new Sprite { name = name };
            return wheel;
        }
        static AssetMission Mission(Transform holder, int id, string name, int cash, int tier, int time)
        {
            var mission = Asset<AssetMission>(holder, id, name, cash);
            mission.tier = tier;
            mission.time = time;
            mission.sprite = new Sprite { name = name };
            return mission;
        }
    }
}
