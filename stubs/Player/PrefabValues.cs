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
