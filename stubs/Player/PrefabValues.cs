// Stands in for the values saved in the Unity prefabs: per prefab, the lists, counts and links the code indexes.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    // One method per prefab, named after it, run after PrefabBuilder filled the blank parts; root is the
    // prefab's root object. Add a method here to give a prefab its values.
    public static class PrefabValues
    {
        public static void Set(string prefab, GameObject root)
        {
            MethodInfo m = typeof(PrefabValues).GetMethod(prefab, BindingFlags.Static | BindingFlags.NonPublic);
            if (m != null)
                m.Invoke(null, new object[] { root });
            Labels(prefab, root);
        }

        // The fixed labels of the screens: the part that shows each (a wired button by its handler's name, or Title
        // for a title on the panel) and the key of its text in the language tables.
        static readonly Dictionary<string, string[]> LabelKeys = new Dictionary<string, string[]>
        {
            { "MainUI", new[] { "OnPressPlayHanlder", "play", "OnPressDailyHanlder", "daily", "OnPressShopUIHandler", "shop", "OnPressMainSetting", "settings", "OnPressLanguage", "language" } },
            { "PlayUI", new[] { "OnPressHint", "hint", "OnPressShuffle", "shuffle", "OnPressExtraWord", "extra_words", "OnPressShop", "shop", "OnPressBack", "home", "OnPressSetting", "settings", "OnPressGotitButton", "got_it" } },
            { "LevelSelectUI", new[] { "Title", "levels" } },
            { "PopUpMainLanguageUI", new[] { "Title", "language", "OnPressClose", "close" } },
            { "PopupLevelPassUI", new[] { "Title", "well_done", "OnPressNextLevel", "next" } },
            { "PopUpExtraWordUI", new[] { "Title", "extra_words", "OnPressClaimHandler", "claim" } },
            { "PopUpDailyRewardUI", new[] { "Title", "daily_reward", "OnPressReceiveHandler", "claim" } },
            { "PopUpLoadingUI", new[] { "Title", "loading" } },
            { "PopUpMainSettingUI", new[] { "Hide", "close" } },
            { "PopUpPlaySettingUI", new[] { "Hide", "close" } },
        };

        static void Labels(string prefab, GameObject root)
        {
            string[] labels;
            if (!LabelKeys.TryGetValue(prefab, out labels))
                return;
            GameObject panel = root.GetComponent<BaseUI>().Currobj;
            for (int i = 0; i < labels.Length; i += 2)
            {
                GameObject label;
                if (labels[i] == "Title")
                {
                    label = PrefabBuilder.Child(panel, "Title");
                    label.transform.SetSiblingIndex(0);
                }
                else
                    label = PrefabBuilder.Child(root.GetComponentsInChildren<Button>(true).First(b => b.name == labels[i]).gameObject, "Label");
                label.AddComponent<Text>();
                label.AddComponent<LocalizationText>().key = labels[i + 1];
            }
        }

        static void MainUI(GameObject root)
        {
            MainUI ui = root.GetComponent<MainUI>();
            ui.NeedSetAlpha = new MaskableGraphic[] { ui.TotalCoinsText, ui.Language };
            Handler(ui, "OnPressDailyHanlder", ui.DaluPuzzle);
            Handler(ui, "OnPressCloseMess", ui.DaluPuzzleMes);
            PrefabBuilder.Child(ui.DaluPuzzleMes, "Message").AddComponent<Text>().text = "Come back tomorrow for a new puzzle!";
            PrefabBuilder.Child(ui.FinishDalyPuzzle, "Done").AddComponent<Text>().text = "Done";
            ui.GuideTitle.transform.SetParent(ui.GuideTitleBG.transform, false);
            ui.GuideBtn = Replace(ui.GuideBtn, Handler(ui, "OnPressGuideBtn", ui.GuideBG.gameObject));
            foreach (GameObject hidden in new[] { ui.DaluPuzzleMes, ui.FinishDalyPuzzle, ui.GuideBG.gameObject, ui.GuideTitleBG.gameObject, ui.GuideTitle.gameObject })
                hidden.SetActive(false);
        }

        static void PopUpMainLanguageUI(GameObject root)
        {
            PopUpMainLanguageUI ui = root.GetComponent<PopUpMainLanguageUI>();
            foreach (string language in global::PopUpMainLanguageUI.LanguageNames)
                ui.Flags.Add(new Sprite { name = "Flag" + language });
            // A row per language: its flag, its name as the language calls itself, and its choice button.
            string[] names = { "English", "Français", "Deutsch", "Dansk", "Svenska", "Norsk", "Suomi" };
            for (int i = 0; i < names.Length; i++)
            {
                GameObject row = PrefabBuilder.Child(ui.Currobj, "Language" + (i + 1));
                PrefabBuilder.Child(row, "Flag").AddComponent<Image>().sprite = ui.Flags[i];
                PrefabBuilder.Child(row, "Name").AddComponent<Text>().text = names[i];
                Handler(ui, "OnPress" + global::PopUpMainLanguageUI.LanguageNames[i], row);
            }
        }

        static void PopUpDailyRewardUI(GameObject root)
        {
            PopUpDailyRewardUI ui = root.GetComponent<PopUpDailyRewardUI>();
            ui.DailyItems = PrefabBuilder.Parts<DailyItem>(ui.Currobj, "DailyItem", DailyLoginController.DAILY_LOGIN_MAX_DAY);
            for (int i = 1; i <= 5; i++)
            {
                GameObject coin = PrefabBuilder.Child(ui.Currobj, "Coin" + i);
                coin.SetActive(false);
                ui.Coins.Add(coin);
            }
            // The claim button is the one wired to OnPressReceiveHandler, revealed by BtnAni.
            ui.ClaimBtn = Replace(ui.ClaimBtn, Handler(ui, "OnPressReceiveHandler", ui.BtnAni.gameObject));
        }

        // The board above the pan, its effects, praises and the extra-word meter; the tutorial's layer and the
        // daily puzzle's bee row. The tutorial, the pan, the drawing, the extra words and the free-hint icon are
        // parts of their own, which no field of PlayUI holds.
        static void PlayUI(GameObject root)
        {
            PlayUI ui = root.GetComponent<PlayUI>();
            TutorialManager tutorial = PartAfter<TutorialManager>(ui.ExtraProgressScript, "TutorialScript");
            Pan pan = PartAfter<Pan>(tutorial, "PanScript");
            PartAfter<ExtraWord>(PartAfter<LineDrawer>(pan, "LineDrawerScript"), "ExtraWordScript");
            FreeCoins free = PartAfter<FreeCoins>(ui.BeeManagerScript, "FreeCoinsScript");
            ui.LinesTF.sizeDelta = new Vector2(720, 560);
            ui.LinesTF.localPosition = new Vector3(0, 250, 0);
            pan.transform.localPosition = new Vector3(0, -330, 0);
            ui.ExtraProgressScript.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
            ui.ExtraProgressScript.transform.SetParent(ui.Currobj.transform.Find("OnPressExtraWord"), false);
            ui.CellEct = new GameObject[2];
            for (int i = 0; i < ui.CellEct.Length; i++)
            {
                ui.CellEct[i] = PrefabBuilder.Child(ui.CellEctTF.gameObject, "CellEct" + i);
                ui.CellEct[i].SetActive(false);
            }
            ui.ComplimentScript.sprites = PrefabBuilder.Parts<Animation>(ui.ComplimentScript.gameObject, "Compliment", 3).ToArray();
            foreach (Animation sprite in ui.ComplimentScript.sprites)
                sprite.gameObject.SetActive(false);
            Transform gotit = tutorial.transform.Find("OnPressGotitButton");
            gotit.SetParent(tutorial.tutorialTitleBGWithBtn.transform, false);
            tutorial.GotitBtn = Replace(tutorial.GotitBtn, gotit.GetComponent<Button>());
            gotit.gameObject.AddComponent<Image>();
            BeeRow(ui.BeeManagerScript);
            TutorialLayer(ui, tutorial, pan);
            // The Home and Shop buttons keep to the screen's top-left and top-right corners.
            MarginObject home = ui.Currobj.transform.Find("OnPressBack").gameObject.AddComponent<MarginObject>();
            home.isMarginLeft = home.isMarginTop = true;
            home.marginLeft = home.marginTop = 100;
            MarginObject shop = ui.Currobj.transform.Find("OnPressShop").gameObject.AddComponent<MarginObject>();
            shop.isMarginRight = shop.isMarginTop = true;
            shop.marginRight = shop.marginTop = 100;
            // The free-hint icon is pressed where it shows, and hidden until a reward video is loaded.
            free.transform.Find("OnPressFreeHitAdsHandler").SetParent(free.AdsAni.transform, false);
            free.AdsAni.gameObject.SetActive(false);
            // TutorialManager gives these back to the PlayUI root, where they sit.
            foreach (string button in new[] { "OnPressHint", "OnPressShuffle", "OnPressExtraWord", "OnPressShop" })
                ui.Currobj.transform.Find(button).SetParent(root.transform, false);
        }

        // The tutorial dims the screen with its background and lifts the play screen's own buttons onto it; its
        // title boxes (one with the "got it" button) and the pan overlay with the pointer lie on the background.
        static void TutorialLayer(PlayUI ui, TutorialManager tutorial, Pan pan)
        {
            tutorial.resetBtn = Button(ui, "OnPressShuffle", tutorial.resetBtn);
            tutorial.hintBtn = Button(ui, "OnPressHint", tutorial.hintBtn);
            tutorial.settingBtn = Button(ui, "OnPressSetting", tutorial.settingBtn);
            tutorial.shopBtn = Button(ui, "OnPressShop", tutorial.shopBtn);
            tutorial.extraWordBtn = Button(ui, "OnPressExtraWord", tutorial.extraWordBtn);
            UnityEngine.Object.Destroy(tutorial.DailyNumObj);
            tutorial.DailyNumObj = ui.BeeManagerScript.DailyNumObj;
            Transform background = tutorial.backGround.transform;
            tutorial.tutorialTitleNoBtn.transform.SetParent(tutorial.tutorialTitleBGNoBtn.transform, false);
            tutorial.tutorialTitleWithBtn.transform.SetParent(tutorial.tutorialTitleBGWithBtn.transform, false);
            foreach (Component part in new Component[] { tutorial.tutorialTitleBGNoBtn, tutorial.tutorialTitleBGWithBtn, tutorial.panTutorial })
                part.transform.SetParent(background, false);
            foreach (GameObject arrow in new[] { tutorial.arrowPointHint, tutorial.arrowPointShuffle })
            {
                arrow.transform.SetParent(background, false);
                arrow.SetActive(false);
            }
            tutorial.panTutorial.transform.localPosition = pan.transform.localPosition;
            tutorial.pointer.transform.SetParent(tutorial.panTutorial.transform, false);
            foreach (Component hidden in new Component[] { tutorial.tutorialTitleBGNoBtn, tutorial.tutorialTitleBGWithBtn, tutorial.pointer })
                hidden.gameObject.SetActive(false);
        }

        // A filled part made just after another among its parent's children.
        static T PartAfter<T>(Component before, string name) where T : Component
        {
            T part = PrefabBuilder.Part<T>(before.transform.parent.gameObject, name);
            part.transform.SetSiblingIndex(before.transform.GetSiblingIndex() + 1);
            return part;
        }

        // The play screen's button wired to that handler, in place of a blank part.
        static GameObject Button(BaseUI ui, string method, GameObject blank)
        {
            UnityEngine.Object.Destroy(blank);
            return ui.Currobj.transform.Find(method).gameObject;
        }

        // The daily puzzle's bee slots (in MFParent, the row it centres), the steps counter, the flying bee and
        // the five nodes the bees fly away to.
        static void BeeRow(BeeManager bees)
        {
            bees.Circle = PrefabBuilder.Parts<ParticleSystem>(bees.gameObject, "Circle", 5).ToArray();
            bees.ListBeeItem = PrefabBuilder.Parts<MFItem>(bees.MFParent.gameObject, "BeeItem", 5);
            foreach (MFItem item in bees.ListBeeItem)
                item.item.SetActive(false);
            for (int i = 1; i <= 5; i++)
                bees.Node.Add(PrefabBuilder.Child(bees.gameObject, "Node" + i));
            bees.DailyNumText.transform.SetParent(bees.DailyNumObj.transform, false);
            bees.DailyNumObj.SetActive(false);
            bees.BeeAni.gameObject.SetActive(false);
        }

        // No script names what the settings pop-ups hold: a close button, as a Unity button can call BaseUI.Hide.
        static void PopUpMainSettingUI(GameObject root)
        {
            BaseUI ui = root.GetComponent<BaseUI>();
            PrefabBuilder.Child(ui.Currobj, "Hide").AddComponent<Button>().onClick.AddListener(ui.Hide);
        }

        static void PopUpPlaySettingUI(GameObject root)
        {
            PopUpMainSettingUI(root);
        }

        // The ad's call to action is the text of the button that passes the click on.
        static void PopUpAdsUI(GameObject root)
        {
            PopupAdsUI ui = root.GetComponent<PopupAdsUI>();
            ui.CallToActionText.transform.SetParent(ui.Currobj.transform.Find("OnPressAdsHandler"), false);
        }

        static void Cell(GameObject root)
        {
            Cell cell = root.GetComponent<Cell>();
            cell.BeeAni.gameObject.SetActive(false);
            cell.CellBG.SetActive(false);
        }

        static void Letter(GameObject root)
        {
            root.GetComponent<LetterText>().Mask.SetColorAlpha(0);
        }

        // Title sprites by wrong words tried; the next button is revealed by Next (DailyNext after a daily), the
        // flying icons by the count.
        static void PopupLevelPassUI(GameObject root)
        {
            PopupLevelPassUI ui = root.GetComponent<PopupLevelPassUI>();
            for (int i = 0; i < 3; i++)
                ui.TitleSprs.Add(new Sprite { name = "Title" + i });
            for (int i = 1; i <= 5; i++)
            {
                GameObject icon = PrefabBuilder.Child(ui.ExtraWordObj, "ExtraWordIcon" + i);
                icon.SetActive(false);
                ui.ExtraWordIcons.Add(icon);
            }
            Handler(ui, "OnPressNextLevel", ui.Next.gameObject);
            PrefabBuilder.Child(ui.DailyNext.gameObject, "OnPressNextLevel").AddComponent<Button>().onClick.AddListener(ui.OnPressNextLevel);
            ui.Next.gameObject.SetActive(false);
            ui.DailyNext.gameObject.SetActive(false);
        }

        // A found word's row is a copy of Prefab; claiming is the button ClaimObj enables.
        static void PopUpExtraWordUI(GameObject root)
        {
            PopUpExtraWordUI ui = root.GetComponent<PopUpExtraWordUI>();
            ui.Prefab.AddComponent<Text>();
            ui.Prefab.SetActive(false);
            ui.ClaimObj = Replace(ui.ClaimObj, Handler(ui, "OnPressClaimHandler", ui.Break));
            // The claim button plays the atlas frames ClaimFrame0..3 while claiming is on, its off sprite while not.
            UnityEngine.Object.Destroy(ui.ClaimFram.gameObject);
            ui.ClaimFram = ui.ClaimObj.gameObject.AddComponent<SpriteFrame>();
            ui.ClaimFram.name = "ClaimFrame";
            ui.ClaimFram.spritesNumber = 4;
            ui.ClaimFram.offState = new Sprite { name = "ClaimOff" };
        }

        // The stage scroller: a view one card wide over the grid it scrolls, the centre positions on the view, the
        // cards copies of the LevelItems template; the page buttons are the wired ones.
        static void LevelSelectUI(GameObject root)
        {
            LevelSelectUI ui = root.GetComponent<LevelSelectUI>();
            ui.itemWidth = 600;
            ui.scrollRect.GetComponent<RectTransform>().sizeDelta = new Vector2(600, 1000);
            UnityEngine.Object.Destroy(ui.scrollRect.content.gameObject);
            ui.gridRect.SetParent(ui.scrollRect.transform, false);
            ui.scrollRect.content = ui.gridRect;
            UnityEngine.Object.Destroy(ui.SRCenter.gameObject);
            ui.SRCenter = ui.scrollRect.gameObject.AddComponent<ScrollRectCenter>();
            UnityEngine.Object.Destroy(ui.prefab);
            ui.prefab = PrefabBuilder.Template("LevelItems", typeof(LevelItems));
            ui.LastPage = Replace(ui.LastPage, Handler(ui, "OnPressLastPage", ui.Currobj));
            ui.NextPage = Replace(ui.NextPage, Handler(ui, "OnPressNextPage", ui.Currobj));
        }

        // A stage card: its level tiles are copies of the Item template.
        static void LevelItems(GameObject root)
        {
            LevelItems card = root.GetComponent<LevelItems>();
            UnityEngine.Object.Destroy(card.Prefab);
            card.Prefab = PrefabBuilder.Template("Item", typeof(Item));
        }

        // A level tile: the open and the current/locked backgrounds, the wired button as the one the tile
        // enables; its ring and lock pictures read as words on screen.
        static void Item(GameObject root)
        {
            Item item = root.GetComponent<Item>();
            item.Sprites = new[] { new Sprite { name = "LevelOpen" }, new Sprite { name = "LevelLocked" } };
            item.Btn = Replace(item.Btn, root.transform.Find("OnPressPlayUI").GetComponent<Button>());
            item.RingObj.AddComponent<Text>().text = "ring";
            item.LockObj.AddComponent<Text>().text = "lock";
        }

        // A product row is a copy of ItemPrefab under ItemParent; the remove-ads price and button are on NoAdsObj.
        static void PopUpShopUI(GameObject root)
        {
            PopUpShopUI ui = root.GetComponent<PopUpShopUI>();
            ui.ItemPrefab.transform.SetParent(ui.ItemParent, false);
            ui.ItemPrefab.gameObject.SetActive(false);
            ui.NoAdsPriceText.transform.SetParent(ui.NoAdsObj.transform, false);
            Handler(ui, "OnPressNoAdsBtn", ui.NoAdsObj);
        }

        // The coins offer's texts on CoinsObj, the remove-ads offer's on AdsObj.
        static void PopUpPromoteActivityUI(GameObject root)
        {
            PopUpPromoteActivityUI ui = root.GetComponent<PopUpPromoteActivityUI>();
            foreach (Component part in new Component[] { ui.CoinsNumText, ui.CurrPriceText, ui.OriginalPriceText, ui.CoinsDisText, ui.PlayAniCoin })
                part.transform.SetParent(ui.CoinsObj.transform, false);
            foreach (Component part in new Component[] { ui.AddCoinsNumText, ui.AdsPriceText, ui.PlayAniAd })
                part.transform.SetParent(ui.AdsObj.transform, false);
        }

        // The button PrefabBuilder wired to that handler, moved under the part it belongs to.
        static Button Handler(BaseUI ui, string method, GameObject part)
        {
            Transform button = ui.Currobj.transform.Find(method);
            button.SetParent(part.transform, false);
            return button.GetComponent<Button>();
        }

        // A blank button field becomes the wired one.
        static Button Replace(Button blank, Button wired)
        {
            UnityEngine.Object.Destroy(blank.gameObject);
            return wired;
        }
    }
}
