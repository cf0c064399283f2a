// Stands in for the values saved in the Unity prefabs: per prefab, the lists, counts and links the code indexes.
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
        }

        static void MainUI(GameObject root)
        {
            MainUI ui = root.GetComponent<MainUI>();
            ui.NeedSetAlpha = new MaskableGraphic[] { ui.TotalCoinsText, ui.Language };
            Handler(ui, "OnPressDailyHanlder", ui.DaluPuzzle);
            Handler(ui, "OnPressCloseMess", ui.DaluPuzzleMes);
            ui.GuideBtn = Replace(ui.GuideBtn, Handler(ui, "OnPressGuideBtn", ui.GuideBG.gameObject));
            foreach (GameObject hidden in new[] { ui.DaluPuzzleMes, ui.FinishDalyPuzzle, ui.GuideBG.gameObject, ui.GuideTitleBG.gameObject, ui.GuideTitle.gameObject })
                hidden.SetActive(false);
        }

        static void PopUpMainLanguageUI(GameObject root)
        {
            PopUpMainLanguageUI ui = root.GetComponent<PopUpMainLanguageUI>();
            foreach (string language in global::PopUpMainLanguageUI.LanguageNames)
                ui.Flags.Add(new Sprite { name = "Flag" + language });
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

        // The board above the pan, its effects, praises and the extra-word meter; the tutorial's "got it" on its
        // background.
        static void PlayUI(GameObject root)
        {
            PlayUI ui = root.GetComponent<PlayUI>();
            ui.LinesTF.sizeDelta = new Vector2(720, 560);
            ui.LinesTF.localPosition = new Vector3(0, 250, 0);
            ui.PanScript.transform.localPosition = new Vector3(0, -330, 0);
            ui.ExtraProgressScript.GetComponent<RectTransform>().sizeDelta = new Vector2(200, 20);
            ui.CellEct = new GameObject[2];
            for (int i = 0; i < ui.CellEct.Length; i++)
            {
                ui.CellEct[i] = PrefabBuilder.Child(ui.CellEctTF.gameObject, "CellEct" + i);
                ui.CellEct[i].SetActive(false);
            }
            ui.ComplimentScript.sprites = PrefabBuilder.Parts<Animation>(ui.ComplimentScript.gameObject, "Compliment", 3).ToArray();
            foreach (Animation sprite in ui.ComplimentScript.sprites)
                sprite.gameObject.SetActive(false);
            TutorialManager tutorial = ui.TutorialScript;
            Transform gotit = tutorial.transform.Find("OnPressGotitButton");
            gotit.SetParent(tutorial.backGround.transform, false);
            tutorial.GotitBtn = Replace(tutorial.GotitBtn, gotit.GetComponent<Button>());
            // The free-hint icon is pressed where it shows, and hidden until a reward video is loaded.
            FreeCoins free = ui.FreeCoinsScript;
            free.transform.Find("OnPressFreeHitAdsHandler").SetParent(free.AdsAni.transform, false);
            free.AdsAni.gameObject.SetActive(false);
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

        // Title sprites by wrong words tried; the next button is revealed by Next, the flying icons by the count.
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
