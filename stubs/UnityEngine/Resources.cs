// Stand-in for UnityEngine.Resources: text assets are read from the Resources folders that the build
// copies next to the program; any other asset (sprite, texture) is a blank placeholder.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        static string[] folders;

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) != typeof(TextAsset))
            {
                var placeholder = (T)Activator.CreateInstance(typeof(T), true);
                placeholder.name = Path.GetFileName(path);
                return placeholder;
            }
            if (folders == null)
                folders = Directory.GetDirectories(AppContext.BaseDirectory, "Resources", SearchOption.AllDirectories);
            foreach (string folder in folders)
            {
                string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
                if (!Directory.Exists(dir)) continue;
                string file = Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault();
                if (file != null) return (T)(Object)new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
            }
            return null;
        }
    }
}
