/*
 * Builds the GameOne scene entirely in code. One Game object gets every game component in a fixed
 * order, and the data lists are filled. The Build* helpers then create the world, prefabs, HUD,
 * shops, skills panel, windows, era toggles and tutorial, and write each created object into a
 * component field. The later helpers depend on the earlier ones. BuildEras counts the eras
 * BuildWorld made. BuildTutorial finds HUD, shop and skills buttons by name. Extras reads the era
 * toggles, the WOW panel and the pooled jar prefab. The call order in Build therefore has to stay
 * as it is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBTAVEL;
using OBTAVEL.ADS;
using OBTAVEL.IAP;
using OBTAVEL.SceneManagement;
using UnityEngine;
using UnityEngine.UI;
using static Player.Kit;

namespace Player
{
    /// <summary>
    /// The GameOne scene: every game component with its inspector data, the world of five eras, the
    /// creature, jar, power-up and crystal prefabs, the shops, windows and tutorial. The shops sit to the
    /// right of the play area, so their price colliders never lie under a creature.
    /// </summary>
    public static class GameOneScene
    {
        /// <summary>
        /// There are 29 creature types, with indexes 0 to 28. This matches the last era bound
        /// below.
        /// </summary>
        public const int Types = 29;
        /// <summary>
        /// Each row holds an era's first and last type index, both inclusive: 6 + 6 + 6 + 6 + 5 =
        /// 29 types.
        /// </summary>
        static readonly int[,] Bounds = { { 0, 5 }, { 6, 11 }, { 12, 17 }, { 18, 23 }, { 24, 28 } };

        public static void Build()
        {
            // Component order is Awake and Start order: the era switcher first (a loaded run may switch eras),
            // then the starter (it prices the shop before the shop reverses its button list), the tutorial
            // before any price button reads it.
            var game = Go("Game");
            var epoha = game.Add<C_EpohaCwitch>();
            game.Add<C_Start>();
            var data = game.Add<C_GameData>();
            var init = game.Add<C_InitGame>();
            game.Add<C_SaveData>();
            var tutorial = game.Add<C_TutorialController>();
            var controller = game.Add<C_GameController>();
            var distance = game.Add<C_Distance>();
            var powerUps = game.Add<C_PowerUpManager>();
            var tractor = game.Add<C_TractorCollect>();
            game.Add<C_Achievment>();
            var windows = game.Add<C_WindowController>();
            var locale = game.Add<C_Locale>();
            var shop = game.Add<C_ShopControl>();
            var skills = game.Add<C_SkillsPanelControl>();
            var wow = game.Add<C_WOWPanel>();
            var pool = game.Add<PoolController>();
            Go("SwitchBack").Add<SwitchBackToScene>(s => s.target_scene = Scenes.MainMenu);

            // Inspector data: start prices grow 2.5 times a type, crystal prices by one; idea levels four
            // times a level, and a type's rate is its idea level's value (three types a level, as
            // C_Bear.f_SetIdeaLevel maps them, the last level from type 21).
            for (int level = 0; level < 9; level++) data.ml_ideaLevel.Add((int)Math.Pow(4, level));
            // Worked example: the coin price is 100 for type 0, 250 for type 1 and 625 for type 2.
            // Type 28 comes to about 1.4e13. The crystal price is t + 1. The rate for types 0 to 2
            // is ideaLevel[0] = 1 and for types 3 to 5 it is 4. Min(t / 3, 7) caps the level at 7,
            // so types 21 to 28 all get 4^7 = 16384.
            for (int t = 0; t < Types; t++)
            {
                data.ml_BearPriceStartF.Add((float)(100 * Math.Pow(2.5, t)));
                data.ml_BearPriceStartCry.Add(t + 1);
                data.ml_IPSF.Add(data.ml_ideaLevel[Math.Min(t / 3, 7)]);
                // The offline rate is the type's rate divided by 10.
                data.ml_BearIPSOFFline.Add(data.ml_IPSF[t] / 10);
                data.ml_PercentExtraIdea.Add(0.1f);
            }

            // The world goes first because it fills epoha.ml_Epohas, which BuildEras loops over.
            // BuildTutorial goes last because it looks up buttons that the HUD, shop and skills
            // builders created.
            BuildWorld(data, init, distance, epoha, powerUps, pool);
            var canvas = Ui("Canvas");
            BuildHud(canvas.transform, controller, locale, data, windows);
            BuildShop(canvas.transform, shop, data, init, tutorial);
            BuildSkills(canvas.transform, shop, skills, controller, locale, tutorial);
            BuildWindows(canvas.transform, windows, tractor, wow);
            BuildEras(canvas.transform, epoha);
            BuildTutorial(canvas.transform, tutorial);

            var fade = Go("ServiceFade");
            fade.Add<OBTAVEL.Linker.ServiceFade>();
            fade.Add<SmallBannerLifecycle>(b => b.visible = true);
            Go("BannerPanel", null, 0, -6).Add<BannerPannelCollider>();
            // Extras destroys the RateMe dialog that BuildWorld made and puts its own in its
            // place. It also needs the era toggles and the WOW panel, so it must run after them.
            Extras.AddToGameOne(game, canvas.transform);
        }

        static void BuildWorld(C_GameData data, C_InitGame init, C_Distance distance, C_EpohaCwitch epoha, C_PowerUpManager powerUps, PoolController pool)
        {
            var world = Go("World");
            // Each era adds its scene, bear container, jar container and C_Epoha record at the
            // same index i, which keeps these four lists aligned. Era 0 covers types 0 to 5 and
            // uses "Era music 1".
            for (int i = 0; i < Bounds.GetLength(0); i++)
            {
                var scene = Go("Epoha" + (i + 1), world.transform);
                epoha.ml_EpohaScenes.Add(scene);
                epoha.ml_BearContainers.Add(Go("Bears" + (i + 1), scene.transform));
                epoha.ml_JarContainer.Add(Go("Jars" + (i + 1), scene.transform));
                epoha.ml_Epohas.Add(new C_Epoha { _id = i, _bound = new C_Bound { firstItemNum = Bounds[i, 0], lastItemNum = Bounds[i, 1] }, music = "Era music " + (i + 1) });
            }
            var hand = Go("EraHand", world.transform);
            hand.SetActive(false);
            Set(epoha, "_hand", hand);
            var hints = Go("HintArrows", world.transform);
            // Six hint arrows are created under one HintArrows parent and handed over as a list.
            Set(epoha, "_hint_arrows", Enumerable.Range(1, 6).Select(i => Go("HintArrow", hints.transform).Add<SpriteRenderer>().gameObject.Add<HintArrow>()).ToList());
            // The rate-me dialog on the scene: its text and a close button (RateMeModule.OnCloseDialogue hides it).
            epoha.m_RateMe = Ui("RateMe");
            epoha.m_RateMe.Add<RateMePlugin.PanelScript>();
            Label("RateMeText", epoha.m_RateMe.transform).gameObject.Add<RateMePlugin.TextScript>();
            Ui("RateMeClose", epoha.m_RateMe.transform).Add<RateMePlugin.CloseButton>();
            epoha.m_RateMe.SetActive(false);

            // The NewSign object starts hidden. The shop button later calls f_CloseHren(false) on
            // the same init.
            init.m_Hren = Go("NewSign");
            init.m_Hren.SetActive(false);

            // Prefabs.
            var bears = Enumerable.Range(0, Types).Select(BearPrefab).ToList();
            // Index t of ml_BearPref is the prefab of type t. The same list seeds the bear pool
            // below.
            data.ml_BearPref.AddRange(bears);

            var jar = Prefab("jar");
            jar.Add<SpriteRenderer>();
            Collider(jar, 0.8f, 0.8f);
            var points = Go("Points", jar.transform);
            Go("PointsSprite", points.transform).Add<SpriteRenderer>();
            var value = Go("JarValue", jar.transform).Add<TextMesh>();
            Go("JarShine", jar.transform).Add<SpriteRenderer>();
            var splash = jar.Add<Animator>();
            jar.Add<C_Jar>(j =>
            {
                j.text = value;
                j._points = points;
                j._splash = splash;
                j._period = 5;
                // There is one jar sprite per era, jar1 to jar5, matching the five rows of Bounds.
                j._epohaSprites = Enumerable.Range(1, 5).Select(i => Sprite("jar" + i)).ToList();
            });

            var powerUp = Prefab("powerup");
            powerUp.Add<SpriteRenderer>();
            Collider(powerUp, 1, 1);
            Go("Parachute", powerUp.transform, 0, 1.81f).Add<SpriteRenderer>();
            Go("Glow", powerUp.transform).Add<SpriteRenderer>();
            powerUp.Add<C_PowerUp>();

            var crystal = Prefab("crystal");
            crystal.Add<SpriteRenderer>();
            Collider(crystal, 0.6f, 0.6f);
            crystal.Add<C_Crystal>();

            var card = Prefab("card");
            Go("CardSprite", card.transform).Add<SpriteRenderer>();

            // Pools: free pieces wait under inactive parents.
            var bearPool = Go("BearPool", world.transform);
            var powerUpPool = Go("PowerUpPool", world.transform);
            var jarPool = Go("JarPool", world.transform);
            foreach (var p in new[] { bearPool, powerUpPool, jarPool }) p.SetActive(false);
            // The bear pool has one entry per type, in type order, with one instance each. The
            // Crystall entry holds the power-up prefab, not the crystal prefab, which
            // C_PowerUpManager gets as _crystalPref. Extras later reads the Jar entry's first
            // element to reach this jar prefab's JarValue child.
            pool.elementsSettings.Add(new PoolElementSettings { type = TypeElement.Bear, parent = bearPool.transform, elements = bears.Select(b => new PoolElement { prefab = b, countElements = 1 }).ToList() });
            pool.elementsSettings.Add(new PoolElementSettings { type = TypeElement.Crystall, parent = powerUpPool.transform, elements = { new PoolElement { prefab = powerUp, countElements = 2 } } });
            pool.elementsSettings.Add(new PoolElementSettings { type = TypeElement.Jar, parent = jarPool.transform, elements = { new PoolElement { prefab = jar, countElements = 150 } } });

            distance.Distance = 1.2f;
            distance.ms_Smoke = Go("Smoke", world.transform);
            // The card prefab built above is used as the new-era creature card.
            distance._newEpohaBear = card;
            distance.ma_Animator_Splash = Go("Splash", world.transform).Add<Animator>();
            distance.ma_Animator_Splash.gameObject.SetActive(false);
            Set(distance, "_offset", new BorderOffset { left = 0.5f, right = 0.5f, top = 1.5f, bottom = 1.5f });
            Set(distance, "_particles", new List<ParticleSystem> { Go("MergeSmoke", world.transform).Add<ParticleSystem>() });
            Set(distance, "_particlesBest", new List<ParticleSystem> { Go("MergeStars", world.transform).Add<ParticleSystem>() });

            // Sprites, types, sound infos and effects are four-long lists that line up by index: 1
            // is Green, 2 Blue, 3 Orange and 4 Red.
            powerUps.ml_PowerSlin = Enumerable.Range(1, 4).Select(i => Sprite("powerup" + i)).ToList();
            powerUps._types = new List<TypeCrystales> { TypeCrystales.Green, TypeCrystales.Blue, TypeCrystales.Orange, TypeCrystales.Red };
            powerUps._soundsInfo = Enumerable.Range(1, 4).Select(i => new PowerUpSoundsInfo { _descr = { "bonus" + i }, _applic = { "bonus" + i } }).ToList();
            Set(powerUps, "_particles", Enumerable.Range(1, 4).Select(i => Go("PowerUpEffect" + i, world.transform).Add<ParticleSystem>()).ToList());
            Set(powerUps, "_crystalPref", crystal);
            Set(powerUps, "_containerForPowerUp", Go("PowerUpContainer", world.transform).transform);
            Set(powerUps, "_containerForCrystals", Go("CrystalContainer", world.transform).transform);
        }

        /// <summary>
        /// Builds the prefab for one type, named "bear" + (type + 1), so type 0 is "bear1". Its
        /// C_Bear gets the shadow, particle, parachute and coffin children and the matching sprite.
        /// </summary>
        static GameObject BearPrefab(int type)
        {
            var go = Prefab("bear" + (type + 1));
            go.Add<MeshRenderer>();
            go.Add<Animator>();
            Collider(go, 1, 1.6f);
            go.Add<ZombieAnimationController>();
            var shadow = Go("Shadow", go.transform, 0, -0.8f).Add<SpriteRenderer>();
            var particle = Go("Particle", go.transform, 0, 0.6f);
            particle.Add<ParticleSystem>();
            var parashut = Go("Parashut", go.transform, 0, 1).Add<SpriteRenderer>();
            var coffin = Go("Coffin", go.transform);
            coffin.Add<Animator>();
            var coffinAnimation = coffin.Add<CoffinAnimationController>();
            // The coffin starts inactive. C_Bear gets its controller through m_Coffin.
            coffin.SetActive(false);
            go.Add<C_Bear>(b =>
            {
                b.shadow = shadow;
                b._shadow = shadow.gameObject;
                b._particle = particle;
                b.parashut = parashut;
                b._parashut = parashut.gameObject;
                b.m_data.m_BearType = type;
                b.m_data.timedalaytion = 20;
                b._forNextEpoha = Sprite("bear" + (type + 1));
                Set(b, "_soundName", "zombie");
                Set(b, "m_Coffin", coffinAnimation);
            });
            return go;
        }

        static void BuildHud(Transform canvas, C_GameController controller, C_Locale locale, C_GameData data, C_WindowController windows)
        {
            var hud = Ui("Hud", canvas, 0, 6);
            controller.m_IdeaCountText = Label("Points", hud.transform);
            controller.m_CryCountPsText = Label("Crystals", hud.transform);
            controller.m_IdeaPerSecondText = Label("IdeasPerSecond", hud.transform);
            controller.m_IpsPlusText = Label("IpsPlus", hud.transform);
            var language = Button("LanguageButton", hud.transform, locale.f_ChangeLang);
            locale.m_Lang = Label("LanguageLabel", language.transform);
            var reset = Button("ResetButton", hud.transform, data.f_Reset);
            locale.m_Reset = Label("ResetLabel", reset.transform);
            // Types + 1 keys give bear_0 to bear_29. The TrueBearWindow text uses bear_29.
            locale.ml_BearLocalizationKeys = Enumerable.Range(0, Types + 1).Select(i => "bear_" + i).ToList();
            Button("CrystalShopButton", hud.transform, () => windows.f_OpenWindow(WindowType.CrystallShopWindow));
            // The encyclopedia opens through a GoToSceneButton component, not through a click
            // listener.
            Button("EncyclopediaButton", hud.transform).gameObject.Add<GoToSceneButton>(b => b.target = Scenes.Encyclopedia);
        }

        /// <summary>A price button: price label (the crystal one named "00"), the shared plus button, the "-price" effect.</summary>
        static C_Price PriceButton(string name, Transform parent, float x, float y, bool isCry, bool isSkill, string price, UnityEngine.Events.UnityAction buy)
        {
            // The crystal price label is named "00" and the coin price label "Price". BuildShop
            // and BuildSkills find these labels by exactly those names, so renaming either one
            // breaks the lookups.
            var button = Button(name, parent, buy);
            button.transform.localPosition = new Vector3(x, y, 0);
            Collider(button.gameObject, 1.4f, 0.8f);
            // Coin buttons are given an empty price text here. Only crystal prices are filled in
            // at build time.
            Label(isCry ? "00" : "Price", button.transform, price);
            var plus = Button("Plus", button.transform);
            var effect = Label("Effect", button.transform);
            return button.gameObject.Add<C_Price>(p =>
            {
                p._plus = plus;
                Set(p, "_effectText", effect);
                Set(p, "isCry", isCry);
                Set(p, "isSkillBuyButton", isSkill);
            });
        }

        static void BuildShop(Transform canvas, C_ShopControl shop, C_GameData data, C_InitGame init, C_TutorialController tutorial)
        {
            var panel = Ui("Shop", canvas, 20, 5);
            panel.SetActive(false);
            var content = Ui("ShopContent", panel.transform);
            for (int t = 0; t < Types; t++)
            {
                // The for variable t is one variable shared by every lambda. Copying it into type
                // gives each buy and rewarded-ad callback its own index; without the copy, every
                // callback would see 29.
                int type = t;
                var entry = Ui("ShopEntry" + (t + 1), content.transform, 0, -t);
                var element = entry.Add<ShopElement>(e => e.panel = entry);
                // Only the first creature's shop entry starts visible.
                if (t > 0) entry.SetActive(false);
                Label("ShopEntryName", entry.transform, "bear" + (t + 1));
                var coin = PriceButton("BuyCoin", entry.transform, 0, 0, false, false, "", () => data.f_BuyBearIdea(type));
                coin.bearId = type;
                var rewarded = Button("Rewarded", coin.transform, () => shop.ShowRewardedAdAmob(type)).gameObject;
                rewarded.SetActive(false);
                coin._rewardedButton = rewarded;
                // The crystal price text comes from ml_BearPriceStartCry, so type 0 shows "1" and
                // type 28 shows "29".
                var cry = PriceButton("BuyCrystal", entry.transform, 2, 0, true, false, ((int)data.ml_BearPriceStartCry[t]).ToString(), () => data.f_BuyBearCry(type));
                cry.bearId = type;
                // All five shop lists get one item per type in the same pass, so index t means
                // type t in every one of them.
                shop.ml_ShopElement.Add(element);
                shop.ml_bearShopButtonsCoin.Add(coin.GetComponent<Button>());
                shop.ml_bearShopButtonsCry.Add(cry.GetComponent<Button>());
                shop.ml_PriceText.Add(C_GameController.Search(coin.transform, "Price").GetComponent<Text>());
                shop.ml_PriceCryText.Add(C_GameController.Search(cry.transform, "00").GetComponent<Text>());
            }
            shop._scrollContent = Ui("ShopScrollbar", panel.transform).Add<Scrollbar>();
            // Opening the shop also hides the new sign, refreshes the rewarded-ad buttons and
            // advances the tutorial. Closing it advances the tutorial too, which matches tutorial
            // steps 1 and 2.
            Button("ShopButton", canvas, () =>
            {
                panel.SetActive(true);
                init.f_CloseHren(false);
                shop.f_checkRewarded();
                tutorial.f_NextStep();
            });
            Button("ShopClose", panel.transform, () =>
            {
                panel.SetActive(false);
                tutorial.f_NextStep();
            });
        }

        static void BuildSkills(Transform canvas, C_ShopControl shop, C_SkillsPanelControl skills, C_GameController controller, C_Locale locale, C_TutorialController tutorial)
        {
            // The skills shop lists its items in the order C_SkillsPanelControl.f_Start registers them;
            // k is the item's number for C_ShopControl.f_BuyItem and f_BuyItemIdea.
            var items = new (C_CkilsItemShop item, int k, string name, string key, float crystals, int maxLevel)[]
            {
                (skills.ButtonCollide, 2, "AutoMerge", "item_2", 50, 4),
                (skills.ButtonCreate, 0, "AutoCreate", "item_1", 5, 10),
                (skills.ButtonCreateGrade, 6, "AutoGrade", "item_6", 30, 5),
                (skills.ButtomIdeaFast, 1, "IdeaFast", "item_0", 10, 5),
                (skills.ButtomIdeaTrucktor, 3, "Tractor", "item_3", 5, 9),
                (skills.ButtonPowerUpTime, 4, "PowerUpTime", "item_4", 20, 5),
                (skills.ButtonPowerUpTDalay, 5, "PowerUpDelay", "item_5", 20, 5),
            };
            var panel = Ui("SkillsShop", canvas, 30, 5);
            var levels = new Dictionary<int, Text>();
            var icons = new Dictionary<int, Image>();
            // The rows are laid out in the order of the array, but each row's level label and icon
            // are stored under k. The assignments after the loop therefore pick by k: levels[2] is
            // the AutoMerge row, even though that row is built first.
            for (int i = 0; i < items.Length; i++)
            {
                var (item, k, name, key, crystals, maxLevel) = items[i];
                var entry = Ui(name, panel.transform, 0, -i);
                locale.m_ItemShopText.Add(Label(name + "Name", entry.transform));
                locale.ml_ItemLocalizationKeys.Add(key);
                // The level text starts at "0" for every item. The item's crystal price and max
                // level come from the tuple: AutoMerge costs 50 and has at most 4 levels.
                levels[k] = Label(name + "Level", entry.transform, "0");
                // Icons start half transparent, with alpha 0.5.
                icons[k] = Ui(name + "Icon", entry.transform).Add<Image>(im => im.color = new Color(1, 1, 1, 0.5f));
                item.m_data.price = crystals;
                item.m_data.m_maxLvl = maxLevel;
                // k comes from a deconstruction inside the loop body, so each buy callback keeps
                // its own item number.
                item.priceIdea = PriceButton(name + "Coin", entry.transform, 0, 0, false, true, "", () => shop.f_BuyItemIdea(k));
                item.priceCry = PriceButton(name + "Crystal", entry.transform, 2, 0, true, true, ((int)crystals).ToString(), () => shop.f_BuyItem(k));
                shop.ml_SkilsPriseText.Add(C_GameController.Search(item.priceIdea.transform, "Price").GetComponent<Text>());
                shop.ml_SkilsCryPriseText.Add(C_GameController.Search(item.priceCry.transform, "00").GetComponent<Text>());
                shop.ml_skillsShopButtonsCoin.Add(item.priceIdea.GetComponent<Button>());
                shop.ml_skillsShopButtonsCry.Add(item.priceCry.GetComponent<Button>());
            }
            shop.m_BearAutoCreate = levels[0];
            shop.m_IdeaFastLvlText = levels[1];
            shop.m_BearCollide = levels[2];
            shop.m_tractorCollectText = levels[3];
            shop.PowerUpTimeText = levels[4];
            shop.PowerUpDalayText = levels[5];
            shop.m_BearAutoGrade = levels[6];
            shop.NewBear = icons[0];
            shop.IdeaFast = icons[1];
            shop.BearCollide = icons[2];
            shop.TractorCollect = icons[3];
            shop.PowerUpTime = icons[4];
            shop.PowerUpDalay = icons[5];
            shop.m_BearAutoGradeImage = icons[6];
            // AutoCreate makes creatures of type 0.
            skills.ButtonCreate.m_data.typeOfBear = 0;

            // The sliding panel: its child 1 is the button that slides it.
            var slide = Ui("SkillsPanel", canvas, 0, -4.5f);
            skills.m_SkillsPanel = (RectTransform)slide.transform;
            Label("SkillsTitle", slide.transform);
            // SkillsToggle is created right after SkillsTitle so it is child 1. Adding an object
            // before it changes that index. Pressing it slides the panel and also advances the
            // tutorial, which is step 3.
            Button("SkillsToggle", slide.transform, skills.Move).onClick.AddListener(tutorial.f_NextStep);
            skills.m_CreateNewBear = SkillButton("CreateNewBear", slide.transform, skills.ButtonCreate);
            skills.m_BearIdeaFast = SkillButton("IdeaFastButton", slide.transform, skills.ButtomIdeaFast);
            skills.m_AllBearCollide = SkillButton("AutoMergeButton", slide.transform, skills.ButtonCollide);
            // Only the IdeaFast and AutoMerge buttons get a C_ButtonType and join
            // controller.ml_Buttons. CreateNewBear does not.
            controller.ml_Buttons.Add(skills.m_BearIdeaFast.Add<C_ButtonType>(b => b.me_ButtonType = ButtonType.eBearIdeaFast));
            controller.ml_Buttons.Add(skills.m_AllBearCollide.Add<C_ButtonType>(b => b.me_ButtonType = ButtonType.eBearCollide));
        }

        /// <summary>
        /// A skill button starts non-interactable. Its timer label is stored on the shop item.
        /// </summary>
        static GameObject SkillButton(string name, Transform parent, C_CkilsItemShop item)
        {
            var button = Button(name, parent);
            button.interactable = false;
            item.Timer = Label(name + "Timer", button.transform);
            return button.gameObject;
        }

        static void BuildWindows(Transform canvas, C_WindowController windows, C_TractorCollect tractor, C_WOWPanel wow)
        {
            // Every window gets a close button wired to fCloseActiveVindow, starts hidden, and is
            // added to ml_Windows in creation order: TrueBear, Tractor, CrystalShop.
            GameObject Window(string name)
            {
                var window = Ui(name, canvas);
                Button(name + "Close", window.transform, windows.fCloseActiveVindow);
                window.SetActive(false);
                windows.ml_Windows.Add(window);
                return window;
            }
            Label("TrueBearText", Window("TrueBearWindow").transform).gameObject.Add<TranslationPhrase>(t => Set(t, "key", "bear_29"));
            tractor.m_CountIdeaText = Label("TractorCount", Window("TractorWindow").transform);
            var crystals = Window("CrystalShopWindow").transform;
            // There is one purchase button per coin product, each named after its enum value.
            // Remove-ads and restore buttons follow.
            foreach (var product in new[] { Products.SKU_COINS10, Products.SKU_COINS25, Products.SKU_COINS60, Products.SKU_COINS150, Products.SKU_COINS400, Products.SKU_COINS1000 })
                Ui(product.ToString(), crystals).Add<PurchaseButton>(b => b.product = product);
            Ui("RemoveAds", crystals).Add<PurchaseAdsButton>();
            Ui("RestorePurchases", crystals).Add<RestorePurchaseButton>();

            // The WOW panel is not one of ml_Windows. It has its own close button calling
            // wow.f_Close.
            wow.m_Panel = Ui("Wow", canvas);
            wow.m_Name = Label("WowName", wow.m_Panel.transform);
            wow.m_Image = Ui("WowImage", wow.m_Panel.transform).Add<Image>();
            wow.m_TrueBearSprite = Sprite("bear30");
            var wowClose = Button("WowClose", wow.m_Panel.transform, wow.f_Close);
            Label("WowCloseLabel", wowClose.transform).gameObject.Add<OBTAVEL.Localization.LanguageText>(t => t.alias = OBTAVEL.Localization.LanguageText.AliasNames.play_btn);
            wow.m_Panel.SetActive(false);
        }

        static void BuildEras(Transform canvas, C_EpohaCwitch epoha)
        {
            var toggles = new List<Toggle>();
            for (int i = 0; i < epoha.ml_Epohas.Count; i++)
            {
                int era = i;
                // The toggles sit 1.6 apart starting at -3.2, which puts the five eras at x =
                // -3.2, -1.6, 0, 1.6 and 3.2, along the bottom at y = -5.7. All of them start
                // inactive.
                var toggle = Ui("Era" + (i + 1), canvas, -3.2f + i * 1.6f, -5.7f).Add<Toggle>();
                Collider(toggle.gameObject, 1.4f, 0.8f);
                toggle.gameObject.SetActive(false);
                toggles.Add(toggle);
                epoha.ml_EpochaBut.Add(toggle.gameObject);
                // One toggle of the group is on: the era on screen.
                toggle.onValueChanged.AddListener(on =>
                {
                    if (!on) return;
                    // Turning the other toggles off runs their listeners with on = false, and
                    // those return at once. Only the chosen era's f_SceneSwitch runs.
                    toggles.Where(other => other != toggle).ToList().ForEach(other => other.isOn = false);
                    epoha.f_SceneSwitch(era);
                });
            }
            // Era 1's toggle starts on, set through its m_IsOn field rather than the isOn
            // property.
            Set(toggles[0], "m_IsOn", true);
        }

        static void BuildTutorial(Transform canvas, C_TutorialController tutorial)
        {
            // These lookups need the HUD, shop and skills objects to exist already, which is why
            // BuildTutorial runs last in Build.
            var shopButton = C_GameController.Search(canvas, "ShopButton").gameObject;
            var shopClose = C_GameController.Search(canvas, "ShopClose").gameObject;
            var skillsToggle = C_GameController.Search(canvas, "SkillsToggle").gameObject;
            // This is the coin buy button of the first creature type's shop entry.
            var buyFirst = C_GameController.Search(canvas, "ShopEntry1").Find("BuyCoin").gameObject;
            // Open the shop, close it, slide the skills panel, open the shop, buy the twin, merge the two.
            var stepItems = new[] { new[] { shopButton }, new[] { shopClose }, new[] { skillsToggle }, new[] { shopButton }, new[] { buyFirst }, new GameObject[0] };
            var steps = new List<C_TutorialStep>();
            for (int i = 0; i < stepItems.Length; i++)
            {
                var go = Ui("TutorialStep" + (i + 1), canvas);
                var hand = Ui("TutorialHand", go.transform);
                var items = stepItems[i];
                steps.Add(go.Add<C_TutorialStep>(s =>
                {
                    Set(s, "hand", hand.transform);
                    Set(s, "_enableItems", items.ToList());
                }));
                // Every step object starts inactive.
                go.SetActive(false);
            }
            Set(tutorial, "_steps", steps);
            // The list holds seven named buttons plus every C_Price under the shop and skills
            // shop. The true argument includes the inactive shop entries, the ones for types 2 to
            // 29.
            var all = new[] { "ShopButton", "ShopClose", "CrystalShopButton", "EncyclopediaButton", "LanguageButton", "ResetButton", "SkillsToggle" }
                .Select(n => C_GameController.Search(canvas, n).gameObject)
                .Concat(new[] { "ShopContent", "SkillsShop" }.SelectMany(n => C_GameController.Search(canvas, n).GetComponentsInChildren<C_Price>(true)).Select(p => p.gameObject));
            Set(tutorial, "_allInteractibleItems", all.ToList());
        }
    }
}
