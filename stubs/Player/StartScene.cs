// Stands in for the game's start scene as the Unity player loads it.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    // Each object is put together inactive and then switched on, so it wakes with its fields set; the order
    // is the wake order: the singletons the others use first, the launcher last.
    public static class StartScene
    {
        public static void Build()
        {
            PrefabBuilder.RegisterUI();
            PrefabBuilder.RegisterAtlas();

            Sound sound = Add<Sound>("Sound");
            sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
            sound.buttonClips = Clips(typeof(Sound.Button));
            sound.otherClips = Clips(typeof(Sound.Others));
            sound.gameObject.SetActive(true);

            MonoUtils utils = Add<MonoUtils>("MonoUtils");
            utils.cell = PrefabBuilder.Template("Cell", typeof(Cell)).GetComponent<Cell>();
            utils.letter = PrefabBuilder.Template("Letter", typeof(LetterText));
            utils.lineWord = PrefabBuilder.Template("LineWord", typeof(LineWord)).GetComponent<LineWord>();
            utils.gameObject.SetActive(true);

            Add<UICamera>("UICamera").gameObject.SetActive(true);

            UIManager ui = Add<UIManager>("UIManager");
            ui.CanvasTrans = PrefabBuilder.Child(ui.gameObject, "Canvas").transform;
            ui.Canvas1Trans = PrefabBuilder.Child(ui.gameObject, "Canvas1").transform;
            ui.gameObject.SetActive(true);

            // The Java side sends its messages to these by name.
            Add<GoogleZendatoIABEventLisener>("GoogleZendatoIABEventLisener").gameObject.SetActive(true);
            Add<AndroidNotificationListener>("AndroidNotificationListener").gameObject.SetActive(true);
            Add<NativeEventHelper>("NativeEventHelper").gameObject.SetActive(true);

            Luancher launcher = Add<Luancher>("Luancher");
            launcher.progressContainer = PrefabBuilder.Child(launcher.gameObject, "progressContainer");
            launcher.progressObj = PrefabBuilder.Child(launcher.progressContainer, "progressObj");
            launcher.progressObj.AddComponent<Image>();
            launcher.gameObject.SetActive(true);
        }

        static T Add<T>(string name) where T : MonoBehaviour
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            go.SetActive(false);
            return go.AddComponent<T>();
        }

        static AudioClip[] Clips(Type sounds)
        {
            string[] names = Enum.GetNames(sounds);
            AudioClip[] clips = new AudioClip[names.Length];
            for (int i = 0; i < names.Length; i++)
                clips[i] = new AudioClip { name = names[i] };
            return clips;
        }
    }
}
