/*
 * Builds Menu_shu and Game_shu in code as trees of named objects. Menu and Game each first call
 * Common for the Global and AudioManager data. They then hang their UI under roots made by UiRoot,
 * and Game adds the camera, road, traffic and item managers. The small helpers build on each
 * other: Node makes a named child, Label puts text on it, Button adds a collider and a
 * UIButtonMessage aimed at a component, and Popup and Confirm build dialogs from those. Mounts,
 * cars, items and the checkpoint are passed through Player.Asset and kept as prefabs in component
 * fields.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Menu_shu and Game_shu as a Unity scene holds them: every object the scripts find by path or hold in a
    /// field, named as they look it up, with blank placeholders for art and sound.
    /// </summary>
    public static class Scenes
    {
        /// <summary>UI sits far above the road so its colliders never touch the race's.</summary>
        private static readonly Vector3 UiPosition = new Vector3(0, 10000, 0);

        /// <summary>
        /// A null parent makes a root object. The active flag is set last. Children made under an
        /// inactive node stay active themselves but are inactive in the hierarchy, so Host's Find
        /// and Show skip them.
        /// </summary>
        private static Transform Node(string name, Transform parent, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null)
            {
                go.transform.parent = parent;
                go.transform.localPosition = Vector3.zero;
            }
            go.SetActive(active);
            return go.transform;
        }

        /// <summary>
        /// Every label is its own object, so Show prints its text on the line of its path.
        /// </summary>
        private static UILabel Label(string name, Transform parent, string text, bool active = true)
        {
            UILabel label = Node(name, parent, active).gameObject.AddComponent<UILabel>();
            label.text = text;
            return label;
        }

        /// <summary>A button wired as an NGUI scene wires it: a collider and a message to the target.</summary>
        private static Transform Button(string name, Transform parent, Component target, string function = "BtnOnClick")
        {
            // The label text is the button's own name, so Show prints each button by name. The
            // 100×40 collider is what lets Host's Clickable accept it.
            Transform t = Label(name, parent, name).transform;
            t.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 40, 1);
            // When clicked, the NGUI message calls the named method, BtnOnClick unless told
            // otherwise, on the target's object.
            UIButtonMessage message = t.gameObject.AddComponent<UIButtonMessage>();
            message.target = target.gameObject;
            message.functionName = function;
            return t;
        }

        /// <summary>
        /// With no receiver the slider only shows a value, as on the loading bar and the HUD bars.
        /// </summary>
        private static UISlider Slider(string name, Transform parent, MonoBehaviour receiver = null, string function = null)
        {
            UISlider slider = Node(name, parent).gameObject.AddComponent<UISlider>();
            if (receiver != null) slider.onChange.Add(new EventDelegate(receiver, function));
            return slider;
        }

        /// <summary>
        /// Each popup gets a child named Background, held in its background field. It also gets a
        /// Message label unless message is null, as it is for CountDown.
        /// </summary>
        private static T Popup<T>(string name, Transform parent, string message, bool active = true) where T : BasePopupUI
        {
            T dlg = Node(name, parent, active).gameObject.AddComponent<T>();
            dlg.background = Node("Background", dlg.transform).gameObject;
            if (message != null) Label("Message", dlg.transform, message);
            return dlg;
        }

        /// <summary>
        /// Both buttons call OnBtnClick on the dialog itself. Passing false leaves out cancelBtn,
        /// as CarNotBuyDlg does.
        /// </summary>
        private static T Confirm<T>(string name, Transform parent, string message, bool cancel = true) where T : ConfirmDlg
        {
            T dlg = Popup<T>(name, parent, message);
            Button("confirmBtn", dlg.transform, dlg, "OnBtnClick");
            if (cancel) Button("cancelBtn", dlg.transform, dlg, "OnBtnClick");
            return dlg;
        }

        /// <summary>
        /// Builds root, then Camera, then Anchor, and returns Anchor, so UI paths read
        /// /UIRoot/Camera/Anchor/…. The root sits at UiPosition plus offset; the menu's popup root
        /// is at (5000, 10000, 0).
        /// </summary>
        private static Transform UiRoot(string name, Vector3 offset)
        {
            Transform root = Node(name, null);
            root.position = UiPosition + offset;
            return Node("Anchor", Node("Camera", root));
        }

        private static AudioClip Clip(string name, float seconds)
        {
            // Mono clip at 44100 Hz with no sample data set; 0.5 seconds gives 22050 samples.
            return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
        }

        /// <summary>
        /// Gallop loops over 0.6 seconds; jump, death and Skill play once over 1 second.
        /// </summary>
        private static Animation Animations(GameObject go)
        {
            Animation anim = go.AddComponent<Animation>();
            anim.AddClip(new AnimationClip(0.6f, WrapMode.Loop), "horse_galloping");
            anim.AddClip(new AnimationClip(1f, WrapMode.Once), "horse_jump");
            anim.AddClip(new AnimationClip(1f, WrapMode.Once), "horse_running_death");
            anim.AddClip(new AnimationClip(1f, WrapMode.Once), "Skill");
            return anim;
        }

        private static Transform Fx(string name, Transform parent)
        {
            // Effects start inactive, each with a 0.5-second particle system.
            Transform t = Node(name, parent, false);
            t.gameObject.AddComponent<ParticleSystem>().duration = 0.5f;
            return t;
        }

        private static MotoControl.ItemFX ItemFx(string name, Transform mount)
        {
            // Names come out as, for example, ShieldStay, ShieldPickup and ShieldBreak, all
            // children of the mount.
            return new MotoControl.ItemFX { stayFX = Fx(name + "Stay", mount), pickupFX = Fx(name + "Pickup", mount), breakFX = Fx(name + "Break", mount) };
        }

        private static GameObject Mount(string name, MotoControl.SkillType skill)
        {
            // A root object, not under any UI. The box has center y 0.5 and height 1, so it spans
            // y 0 to 1.
            Transform t = Node(name, null);
            BoxCollider box = t.gameObject.AddComponent<BoxCollider>();
            box.center = new Vector3(0, 0.5f, 0);
            box.size = new Vector3(1, 1, 2);
            Animations(t.gameObject);
            Node("Body", t);
            MotoControl moto = t.gameObject.AddComponent<MotoControl>();
            moto.mySkillType = skill;
            moto.jumpHighSkill = new MotoControl.JumpHighSkill { jumpAddTime = 0.5f };
            moto.eatSkill = new MotoControl.EatSkill { getTime = 3f };
            moto.shieldStayTime = 8f;
            moto.magnetStayTime = 8f;
            moto.magnetGoldMoveDis = 30f;
            moto.specialModelTime = 5f;
            moto.fxShield = ItemFx("Shield", t);
            moto.fxMagnet = ItemFx("Magnet", t);
            moto.fxCoin = ItemFx("Coin", t);
            moto.runClip = Clip("Run", 1f);
            moto.collisionClip = Clip("Collision", 0.5f);
            moto.getGoldClip = Clip("GetGold", 0.3f);
            // The MotoControl fields are filled before the object goes to Player.Asset.
            return Player.Asset(t.gameObject);
        }

        private static GameObject Car(string name)
        {
            Transform t = Node(name, null);
            // Gets layer 8, the number Host.Boot names NpcCar.
            t.gameObject.layer = LayerMask.NameToLayer("NpcCar");
            BoxCollider box = t.gameObject.AddComponent<BoxCollider>();
            // Cars and items use trigger colliders; the mount's box is solid.
            box.isTrigger = true;
            box.center = new Vector3(0, 0.5f, 0);
            box.size = new Vector3(1.5f, 1, 3);
            Animations(t.gameObject);
            t.gameObject.AddComponent<NpcCarControl>();
            return Player.Asset(t.gameObject);
        }

        private static GameObject Item(string name, ItemControl.ItemType type, float y, Vector3 size)
        {
            Transform t = Node(name, null);
            t.position = new Vector3(0, y, 0);
            BoxCollider box = t.gameObject.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = size;
            // The renderer is given the same size as the trigger box.
            t.gameObject.AddComponent<Renderer>().size = size;
            t.gameObject.AddComponent<ItemControl>().itemType = type;
            Node("Model", t);
            // Only bombs get an explosion effect child.
            if (type == ItemControl.ItemType.Bomb) Fx("CFXM2_WWExplosion", t);
            return Player.Asset(t.gameObject);
        }

        private static ItemManager.Item Entry(ItemControl.ItemType type, int createNum, float probability, float reward)
        {
            // Obstacles are 2×1.5×1 at y 0.75, spanning y 0 to 1.5. Every other type is 1×4×1 at y
            // 1.
            Vector3 size = type == ItemControl.ItemType.Obstacle ? new Vector3(2, 1.5f, 1) : new Vector3(1, 4, 1);
            float y = type == ItemControl.ItemType.Obstacle ? 0.75f : 1f;
            return new ItemManager.Item
            {
                name = type.ToString(), type = type, itemPrefab = Item(type.ToString(), type, y, size),
                createNum = createNum, appearProbablity = probability, addReward = reward
            };
        }

        private static Global.Moto Moto(string name, Global.MotoType type, MotoControl.SkillType skill, float min, float max, float acc, int price)
        {
            // Drag is 3 for every mount; only speeds, acceleration, skill and price differ.
            return new Global.Moto { name = name, type = type, prefab = Mount(name, skill), minSpeed = min, maxSpeed = max, acc = acc, drag = 3f, price = price };
        }

        /// <summary>Global and AudioManager with their data, as both scenes hold them.</summary>
        private static void Common(string music)
        {
            // Three goals, each a distance with a time in seconds.
            Global global = Node("Global", null).gameObject.AddComponent<Global>();
            global.goal = new List<Global.Goal>
            {
                new Global.Goal { distance = 300, time = 20f },
                new Global.Goal { distance = 400, time = 20f },
                new Global.Goal { distance = 500, time = 25f },
            };
            // Order matters to the menu: Menu's Attr0 to Attr2 labels and Car0 to Car2 describe
            // these three mounts in this order. Pony costs 0.
            global.motos = new List<Global.Moto>
            {
                Moto("Pony", Global.MotoType.Horse, MotoControl.SkillType.JumpHigh, 20, 40, 10, 0),
                Moto("Stallion", Global.MotoType.Horse, MotoControl.SkillType.JumpHigh, 25, 50, 12, 100),
                Moto("Smilodon", Global.MotoType.Smilodon, MotoControl.SkillType.Eat, 30, 60, 15, 500),
            };
            global.npcCars = new List<Global.NpcCar>
            {
                new Global.NpcCar { prefab = Car("Cart"), baseSpeed = 10f },
                new Global.NpcCar { prefab = Car("Wagon"), baseSpeed = 14f },
            };
            AudioManager audio = Node("AudioManager", null).gameObject.AddComponent<AudioManager>();
            // AudioManager looks clips up by name, so only the music named here and GameStart can
            // be found in this scene.
            audio.clips = new List<AudioClip> { Clip(music, 60f), Clip("GameStart", 3f) };
        }

        private static OptionDlg Options(Transform parent)
        {
            // The three sliders sit under DragPanel/ItemLayer and call the named handlers on the
            // OptionDlg when their value changes. Back and rate use the default BtnOnClick.
            OptionDlg dlg = Node("OptionDlg", parent).gameObject.AddComponent<OptionDlg>();
            Transform layer = Node("ItemLayer", Node("DragPanel", dlg.transform));
            Slider("GravitySensor", layer, dlg, "OnSliderChangeGravitySensor");
            Slider("MusicVolume", layer, dlg, "OnSliderChangeMusicVolume");
            Slider("SoundVolume", layer, dlg, "OnSliderChangeSoundVolume");
            Button("backBtn", dlg.transform, dlg);
            Button("rate", dlg.transform, dlg);
            return dlg;
        }

        private static Loading LoadingScreen(Transform parent)
        {
            // A popup with the text "Loading..." and a slider with no receiver for progress.
            Loading loading = Popup<Loading>("Loading", parent, "Loading...");
            Slider("LoadingSlider", loading.transform);
            return loading;
        }

        public static void Menu()
        {
            Common("MenuBG");
            // The main dialogs sit under /UIRoot/Camera/Anchor/MainUI.
            Transform ui = Node("MainUI", UiRoot("UIRoot", Vector3.zero));

            MainMenu main = Node("MainDlg", ui).gameObject.AddComponent<MainMenu>();
            // mainMenuBtns holds the title and the play, more, rank and option buttons. The help
            // and rate buttons are built but left out of the list.
            main.mainMenuBtns = new List<Transform> { Label("title", main.transform, "Race").transform };
            foreach (string name in new[] { "play", "help", "more", "rank", "rate", "option" })
            {
                Transform b = Button(name, main.transform, main);
                if (name != "help" && name != "rate") main.mainMenuBtns.Add(b);
            }
            SoundButton sound = Node("Sound", main.transform).gameObject.AddComponent<SoundButton>();
            // Both sound buttons go into btns, SoundOn first, and call OnClick on the SoundButton.
            sound.btns = new List<GameObject> { Button("SoundOn", sound.transform, sound, "OnClick").gameObject, Button("SoundOff", sound.transform, sound, "OnClick").gameObject };

            HelpDlg help = Node("HelpDlg", ui).gameObject.AddComponent<HelpDlg>();
            Label("content", help.transform, "Touch to speed up, tilt to steer, swipe to jump.");
            // Help's buttons call OnClick, not the default BtnOnClick.
            Button("backBtn", help.transform, help, "OnClick");
            Button("rate", help.transform, help, "OnClick");

            RankDlg rank = Node("RankDlg", ui).gameObject.AddComponent<RankDlg>();
            Transform rows = Node("ItemLayer", Node("DragPanel", rank.transform));
            rows.gameObject.AddComponent<IceItemContainer>();
            // Five rank rows, each with empty idx, namefield and score labels, under an ItemLayer
            // holding an IceItemContainer.
            for (int i = 0; i < 5; i++)
            {
                Transform row = Node("Row" + i, rows);
                Label("idx", row, "");
                Label("namefield", row, "");
                Label("score", row, "");
            }
            Button("backBtn", rank.transform, rank);
            Button("rate", rank.transform, rank);

            // The mount showcase is its own root outside the UI: a container with a floor, and a
            // panel holding one slot per mount.
            Transform showMotos = Node("ShowMotos", null);
            Transform container = Node("ShowMotosContainer", showMotos);
            Node("Floor", container);
            Transform panel = Node("Panel", showMotos);

            SelectCarDlg select = Node("SelectCarDlg", ui).gameObject.AddComponent<SelectCarDlg>();
            Transform s = select.transform;
            select.carList = new List<GameObject>();
            // Three slots, one for each mount in Common.
            for (int i = 0; i < 3; i++) select.carList.Add(Node("Car" + i, panel).gameObject);
            select.lifes = new List<GameObject>();
            select.goldLabel = Label("Gold", s, "0");
            select.motoNameLabel = Label("MotoName", s, "");
            select.priceContainer = Node("PriceContainer", s);
            select.priceLabel = Label("Price", select.priceContainer, "");
            select.lockPanel = Node("LockPanel", s);
            Label("Lock", select.lockPanel, "LOCKED");
            select.attributesPanel = Node("Attributes", s);
            Label("Attr0", select.attributesPanel, "Speed 20-40, jumps high");
            Label("Attr1", select.attributesPanel, "Speed 25-50, jumps high");
            Label("Attr2", select.attributesPanel, "Speed 30-60, eats traffic");
            select.buyBtn = Button("BuyBtn", s, select);
            select.playBtn = Button("PlayBtn", s, select);
            // These four buttons are not kept in fields. They reach the dialog only through
            // BtnOnClick.
            foreach (string name in new[] { "BackBtn", "Rate", "Box", "FreeCoin" }) Button(name, s, select);
            Transform arrows = Node("SelectCarBtn", s);
            select.leftBtn = Button("LeftButtonContainer", arrows, select);
            select.rightBtn = Button("RightButtonContainer", arrows, select);
            select.showMotosContainer = container;

            Options(ui);

            // Popups get a second UI root named Popup. All of these dialogs are built active.
            Transform popups = Node("PopupUI", UiRoot("Popup", new Vector3(5000, 0, 0)));
            LoadingScreen(popups);
            QuitDlg quit = Confirm<QuitDlg>("QuitDlg", popups, "Quit the game?");
            // The quit dialog has a third button that also calls OnBtnClick.
            Button("moreBtn", quit.transform, quit, "OnBtnClick");
            Confirm<NotEnoughGoldDlg>("NotEnoughGoldDlg", popups, "Not enough gold. Watch a video for free gold?");
            Confirm<MessageDlg>("CarNotBuyDlg", popups, "Buy this mount first.", false);
            Confirm<RateDlg>("RateDlg", popups, "Rate the game?");
        }

        public static void Game()
        {
            Common("GameBG1");
            // The game scene has no MainUI node; the HUD and dialogs hang straight under the
            // Anchor.
            Transform anchor = UiRoot("UIRoot", Vector3.zero);

            GameUI hud = Node("GameUI", anchor).gameObject.AddComponent<GameUI>();
            Transform h = hud.transform;
            hud.titleTransform = Node("Title", h);
            hud.timeNumLabel = Label("Time", hud.titleTransform, "");
            hud.speedNumLabel = Label("Speed", hud.titleTransform, "");
            hud.distanceNumLabel = Label("Distance", hud.titleTransform, "");
            hud.scoreNumLabel = Label("Score", hud.titleTransform, "");
            hud.goldNumLabel = Label("Gold", hud.titleTransform, "");
            hud.timeLeftTransform = Slider("TimeLeft", h).transform;
            hud.timeLeftLabel = Label("TimeLeftNum", hud.timeLeftTransform, "");
            hud.distanceToGoTransform = Slider("DistanceToGo", h).transform;
            hud.distanceToGoNumLabel = Label("DistanceToGoNum", hud.distanceToGoTransform, "");
            // The reward, time-out, broken-glass and button-control nodes start inactive, so Show
            // lists none of them until something activates them.
            hud.rewardTimeTransform = Label("RewardTime", h, "BONUS", false).transform;
            hud.rewardTimeNumLabel = Label("RewardTimeNum", hud.rewardTimeTransform, "");
            hud.rewardDistanceTransform = Node("RewardDistance", h, false);
            hud.rewardDistanceNumLable = Label("RewardDistanceNum", hud.rewardDistanceTransform, "");
            hud.timeOutTransform = Label("TimeOut", h, "TIME OUT", false).transform;
            hud.brokenGlassEffect = Node("BrokenGlass", h, false);
            hud.pause = Button("Pause", h, hud, "PauseOnClick");
            hud.controlButton = Node("ControlButton", h, false);
            // The tilt control keeps Left and Right inputs. SpeedDown gets a 100×100 collider, so
            // Host can press and release it by name.
            hud.controlGravitySensor = Node("ControlGravitySensor", h);
            Transform control = hud.controlGravitySensor;
            GravitySensorControl tilt = control.gameObject.AddComponent<GravitySensorControl>();
            tilt.leftInput = Node("Left", control).gameObject.AddComponent<ControlInput>();
            tilt.rightInput = Node("Right", control).gameObject.AddComponent<ControlInput>();
            Node("GestureTouchSpeedUp", control).gameObject.AddComponent<GestureTouchInputControl>();
            Transform brake = Label("SpeedDown", control, "SpeedDown").transform;
            brake.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
            brake.gameObject.AddComponent<ControlInput>();
            Node("GestureTouchJump", control).gameObject.AddComponent<GestureTouchInputControl>();

            Transform dlgs = Node("GameDlg", anchor);
            LoadingScreen(dlgs);

            // A null message, so the countdown has only its number labels.
            CountDownShow countDown = Popup<CountDownShow>("CountDown", dlgs, null);
            countDown.nums = new List<GameObject>();
            // Labels Num3, Num2 and Num1, each with a UISprite, are added to nums in that order.
            foreach (string n in new[] { "3", "2", "1" })
            {
                Transform num = Label("Num" + n, countDown.transform, n).transform;
                num.gameObject.AddComponent<UISprite>();
                countDown.nums.Add(num.gameObject);
            }

            OverDlg over = Popup<OverDlg>("DlgOver", dlgs, "GAME OVER");
            over.panel = Node("Panel", over.transform);
            // An 800×600 collider covers the game-over panel.
            over.panel.gameObject.AddComponent<BoxCollider>().size = new Vector3(800, 600, 1);
            over.highScore = Node("Result", over.panel);
            Label("HighScore", over.highScore, "");
            Label("Score", over.highScore, "");
            Label("Gold", over.highScore, "");
            over.submitText = Node("SubmitText", over.panel);
            // Starts with the text "Enter Name". Host's type command replaces it, and Show prints
            // it as input "Enter Name".
            over.submitText.gameObject.AddComponent<UIInput>().value = "Enter Name";
            over.submit = Button("Submit", over.panel, over);
            foreach (string name in new[] { "Menu", "Restart", "Option", "Box" }) Button(name, over.panel, over);

            PauseDlg pause = Popup<PauseDlg>("DlgPause", dlgs, "PAUSED");
            pause.btns = new List<Transform>();
            // btns follows the order Resume, Menu, Restart, Option, More.
            foreach (string name in new[] { "Resume", "Menu", "Restart", "Option", "More" }) pause.btns.Add(Button(name, pause.transform, pause));

            // Built active so their children are made under them, then switched off.
            Options(dlgs).gameObject.SetActive(false);
            Confirm<WatchAdDlg>("WatchAdDlg", dlgs, "Watch a video to continue?").gameObject.SetActive(false);

            // The guide and its two hints start inactive.
            GuideDlg guide = Node("Guide", dlgs, false).gameObject.AddComponent<GuideDlg>();
            guide.speedUpTransform = Label("SpeedUpHint", guide.transform, "Touch and hold to speed up").transform;
            guide.speedUpTransform.gameObject.AddComponent<GestureTouchInputControl>();
            guide.jumpTransform = Label("JumpHint", guide.transform, "Swipe up to jump").transform;
            guide.jumpTransform.gameObject.AddComponent<GestureTouchInputControl>();

            Transform cam = Node("MainCamera", null);
            cam.position = new Vector3(0, 3, -6);
            cam.gameObject.tag = "MainCamera";
            // Game lives on the tagged main camera, placed 3 up and 6 behind the origin. The
            // skybox sits 500 ahead.
            Game game = cam.gameObject.AddComponent<Game>();
            game.cameraSet = new Game.CameraSet { sceneCamera = cam.gameObject.AddComponent<Camera>() };
            game.skybox = Node("Skybox", null);
            game.skybox.position = new Vector3(0, 0, 500);

            GameScene scene = Node("GameScene", null).gameObject.AddComponent<GameScene>();
            scene.roadHalfSize = 5f;
            scene.warnningLine = 1f;
            scene.minSceneLoop = 1;
            scene.maxSceneLoop = 3;
            scene.maxSceneNum = 2;
            scene.cameraWithSceneDis = 20f;
            GameObject checkPoint = Player.Asset(Node("CheckPoint", null).gameObject);
            // The same checkpoint prefab fills all three slots.
            scene.checkPointPrefabs = new List<GameObject> { checkPoint, checkPoint, checkPoint };
            scene.scenes = new SceneObject[2];
            // Two road segments, each 100 long.
            for (int i = 0; i < 2; i++)
            {
                scene.scenes[i] = Node("Road" + i, scene.transform).gameObject.AddComponent<SceneObject>();
                scene.scenes[i].sceneLength = 100f;
            }

            // Three lanes at x −3, 0 and 3. Each manager gets its own copy of the list.
            var lanes = new List<float> { -3f, 0f, 3f };
            NpcCarManager cars = Node("NpcCarManager", null).gameObject.AddComponent<NpcCarManager>();
            cars.npcCarGeneratePosX = new List<float>(lanes);
            cars.npcCarWithPos = 60f;
            cars.npcGoldCar = Node("GoldCar", cars.transform, false).gameObject;

            ItemManager items = Node("ItemManager", null).gameObject.AddComponent<ItemManager>();
            items.npcCarGeneratePosX = new List<float>(lanes);
            items.itemGenerateProbabilitys = new List<float> { 0.9f, 0.5f };
            items.itemGenerateIntervalDis = 40f;
            items.itemWithPos = 80f;
            items.goldOverObstacleProbability = 0.5f;
            // The appear probabilities add up to 1.0: 0.15 + 0.35 + 0.1 + 0.1 + 0.05 + 0.1 + 0.1 +
            // 0.05.
            items.items = new List<ItemManager.Item>
            {
                Entry(ItemControl.ItemType.Obstacle, 3, 0.15f, 0),
                Entry(ItemControl.ItemType.Gold, 15, 0.35f, 1),
                Entry(ItemControl.ItemType.Magnet, 2, 0.1f, 0),
                Entry(ItemControl.ItemType.Shield, 2, 0.1f, 0),
                Entry(ItemControl.ItemType.Bomb, 2, 0.05f, 0),
                Entry(ItemControl.ItemType.Time, 2, 0.1f, 5),
                Entry(ItemControl.ItemType.Energy, 2, 0.1f, 0.5f),
                Entry(ItemControl.ItemType.SmilodonChange, 1, 0.05f, 0),
            };
            // These two also add up to 1.0.
            items.specialModelItems = new List<ItemManager.Item>
            {
                Entry(ItemControl.ItemType.BigGold, 6, 0.5f, 10),
                Entry(ItemControl.ItemType.Gold, 10, 0.5f, 1),
            };
        }
    }
}
