// Stand-in for UnityEngine.Resources, TextAsset, AsyncOperation, ResourceRequest, AssetBundle(Request) and the plain assets (Unity engine), written from the game's calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // Prefabs and assets the host registered under the path come first, else <dataPath>/Resources/<path>.json|.txt|.bytes as a TextAsset.
    public static class Resources
    {
        static readonly string[] extensions = { ".json", ".txt", ".bytes" };

        public static Object Load(string path)
        {
            Object asset;
            if (EngineHost.prefabs.TryGetValue(path, out asset))
                return asset;
            foreach (string ext in extensions)
            {
                string file = Path.Combine(Application.dataPath, "Resources", path + ext);
                if (File.Exists(file))
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return new ResourceRequest { asset = Load(path), readyFrame = Time.frameCount + 1 };
        }

        // Scene objects and templates, active or not, plus registered assets; the array has the requested element type.
        public static Object[] FindObjectsOfTypeAll(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in EngineHost.objects)
            {
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c))
                        found.Add(c);
            }
            foreach (Object asset in EngineHost.prefabs.Values)
                if (!(asset is GameObject) && type.IsInstanceOfType(asset) && !found.Contains(asset))
                    found.Add(asset);
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++)
                result.SetValue(found[i], i);
            return (Object[])result;
        }

        /// <summary>
        /// Does nothing in this stub, unlike Unity, which frees the asset's loaded data from
        /// memory.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload)
        {
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Finishes at once and unloads nothing in this stub, unlike Unity, where this
            // operation scans for and frees unreferenced assets over later frames.
            return new AsyncOperation { done = true };
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        internal TextAsset(byte[] data)
        {
            this.data = data;
        }

        public TextAsset(string text) : this(Encoding.UTF8.GetBytes(text))
        {
        }

        public string text
        {
            get { return new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd(); }
        }

        public byte[] bytes
        {
            get { return data; }
        }
    }

    public class AsyncOperation
    {
        internal volatile bool done;
        internal int readyFrame = int.MaxValue;

        public bool isDone
        {
            get { return done || Time.frameCount >= readyFrame; }
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object[] allAssets { get; internal set; }
    }

    public class AssetBundle : Object
    {
        public AssetBundleRequest LoadAllAssetsAsync()
        {
            // Always yields an empty array in this stub, unlike Unity, which loads every asset in
            // the bundle.
            return new AssetBundleRequest { allAssets = new Object[0], readyFrame = Time.frameCount + 1 };
        }
    }

    public class Sprite : Object
    {
    }

    public class Texture2D : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class AnimationClip : Object
    {
    }
}
