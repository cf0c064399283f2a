// Stands in for the Unity editor's prefab assets: the UI prefabs and templates are built from their scripts.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    // Every null serialized GameObject/Component field becomes a blank child named after it (a type found on
    // the object or an ancestor points there; screens are never made), null arrays and lists become empty,
    // missing art a blank Sprite, and each OnPres*/Onpres* handler gets a Button wired to it. PrefabValues
    // then sets what the code indexes, per prefab.
    public static class PrefabBuilder
    {
        static readonly string[] UINames =
        {
            "PlayUI", "MainUI", "LevelSelectUI", "PopUpFreeTipUI", "PopUpPlaySettingUI", "PopUpMainSettingUI",
            "PopUpMainLanguageUI", "PopupStarsUI", "PopUpShopUI", "PopUpPromoteActivityUI", "PopUpAdsUI",
            "PopUpFreeHintsUI", "PopUpExtraWordUI", "PopUpAdsVideoUI", "PopUpLoadingUI", "PopupLevelPassUI",
            "PopUpDailyRewardUI", "PopUpShopFixUI"
        };

        public static void RegisterUI()
        {
            foreach (string name in UINames)
                EngineHost.RegisterPrefab("Prefab/UI/" + name, Screen(name));
        }

        // The sprite atlas: a blank sprite for each frame <name>0..n-1 that a SpriteFrame of the screens plays.
        public static void RegisterAtlas()
        {
            List<Sprite> sprites = new List<Sprite>();
            foreach (string name in UINames)
                foreach (SpriteFrame frames in ((GameObject)Resources.Load("Prefab/UI/" + name)).GetComponentsInChildren<SpriteFrame>(true))
                    for (int i = 0; i < frames.spritesNumber; i++)
                        sprites.Add(new Sprite { name = frames.name + i });
            GameObject root = EngineHost.CreatePrefab("Atlas", typeof(RectTransform));
            root.AddComponent<SpritesAtlas>().sprites = sprites.ToArray();
            EngineHost.RegisterPrefab("Prefab/SpritesRef/Atlas", root);
        }

        // MaskObj is the root (BaseUI sends it OnShowFinish/OnHideFinsh), Currobj the panel holding the rest.
        // Only PlayUI is saved active: it wakes when loaded and Luancher hides it; the others wait for Show.
        static GameObject Screen(string name)
        {
            Type script = typeof(BaseUI).Assembly.GetType(name, false, true) ?? typeof(BaseUI);
            GameObject root = EngineHost.CreatePrefab(name, typeof(RectTransform));
            BaseUI ui = (BaseUI)root.AddComponent(script);
            ui.MaskObj = root;
            ui.Currobj = Child(root, "Currobj");
            Fill(ui, ui.Currobj);
            PrefabValues.Set(name, root);
            root.SetActive(name == "PlayUI");
            return root;
        }

        public static GameObject Template(string name, Type script)
        {
            GameObject root = EngineHost.CreatePrefab(name, typeof(RectTransform));
            Fill((MonoBehaviour)root.AddComponent(script), root);
            PrefabValues.Set(name, root);
            return root;
        }

        public static GameObject Child(GameObject parent, string name)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent.transform, false);
            return go;
        }

        // A child carrying a filled script of that type.
        public static T Part<T>(GameObject parent, string name) where T : Component
        {
            GameObject go = Child(parent, name);
            T part = go.AddComponent<T>();
            MonoBehaviour script = part as MonoBehaviour;
            if (script != null)
                Fill(script, go);
            return part;
        }

        public static List<T> Parts<T>(GameObject parent, string name, int count) where T : Component
        {
            List<T> parts = new List<T>();
            for (int i = 1; i <= count; i++)
                parts.Add(Part<T>(parent, name + i));
            return parts;
        }

        public static void Fill(MonoBehaviour script, GameObject parent)
        {
            foreach (FieldInfo f in Fields(script.GetType()))
            {
                Type t = f.FieldType;
                object value = f.GetValue(script);
                if (value is UnityEngine.Object ? (UnityEngine.Object)value != null : value != null)
                    continue;
                if (t.IsArray)
                    f.SetValue(script, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                    f.SetValue(script, Activator.CreateInstance(t));
                else if (t == typeof(Sprite))
                    f.SetValue(script, new Sprite { name = f.Name });
                else if (t == typeof(GameObject))
                    f.SetValue(script, Child(parent, f.Name));
                else if (typeof(Component).IsAssignableFrom(t))
                    f.SetValue(script, Made(script, parent, f.Name, t));
            }
            foreach (MethodInfo m in script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
                if ((m.Name.StartsWith("OnPres") || m.Name.StartsWith("Onpres")) && m.ReturnType == typeof(void) && m.GetParameters().Length == 0)
                    Child(parent, m.Name).AddComponent<Button>().onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), script, m));
        }

        static Component Made(MonoBehaviour script, GameObject parent, string name, Type t)
        {
            if (!typeof(Transform).IsAssignableFrom(t))
                for (Transform up = script.transform; up != null; up = up.parent)
                    if (up.GetComponent(t) != null)
                        return up.GetComponent(t);
            if (typeof(BaseUI).IsAssignableFrom(t))
                return null;
            GameObject go = Child(parent, name);
            if (typeof(Transform).IsAssignableFrom(t))
                return go.transform;
            Component made = go.AddComponent(t);
            if (made is MonoBehaviour)
                Fill((MonoBehaviour)made, go);
            return made;
        }

        static List<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> fields = new List<FieldInfo>();
            for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsNotSerialized && !f.IsInitOnly)
                        fields.Add(f);
            return fields;
        }
    }
}
