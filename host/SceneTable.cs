using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// Plays the part of Unity's scene files, which are not written: each scene name maps to the root component
    /// it holds. Loading a scene creates that component on a new GameObject and fills its serialized fields of a
    /// Unity object type with new blank objects (components on child GameObjects named after the fields).
    /// </summary>
    public static class SceneTable
    {
        private const int MaxDepth = 4;

        private static readonly Dictionary<string, string> RootTypes = new Dictionary<string, string>
        {
            { "Launcher", "alsanor.spiritbubbles.applicationlauncher.ApplicationLauncher" },
            { "Application", "alsanor.spiritbubbles.application.ApplicationContextBootstrap" },
            { "City", "alsanor.spiritbubbles.city.CityContextBootstrap" },
            { "Gameplay", "alsanor.spiritbubbles.gameplay.GameplayContextBootstrap" },
            { "WorldHub", "alsanor.spiritbubbles.worldhub.WorldHubContextBootstrap" },
            { "ListOfScreens", "alsanor.spiritbubbles.listofscreens.ListOfScreensContextBootstrap" },
        };

        private static Assembly GameAssembly => typeof(SbsEnvironment).Assembly;

        /// <summary>The root type of a scene: from the table, else the game's component class named like the scene.</summary>
        public static Type RootType(string sceneName)
        {
            if (RootTypes.TryGetValue(sceneName, out var typeName))
            {
                return GameAssembly.GetType(typeName);
            }
            return GameAssembly.GetTypes().FirstOrDefault(t => t.Name == sceneName && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract);
        }

        public static bool Build(string sceneName)
        {
            var rootType = RootType(sceneName);
            if (rootType == null)
            {
                return false;
            }
            var root = new GameObject(sceneName);
            root.SetActive(false);
            if (sceneName == "Launcher")
            {
                root.AddComponent(GameAssembly.GetType("alsanor.spiritbubbles.applicationlauncher.DontEverDestroy"));
                root.AddComponent(GameAssembly.GetType("alsanor.spiritbubbles.applicationlauncher.ErrorAnalyticsNotifyStart"));
            }
            Fill(root.AddComponent(rootType), 0);
            root.SetActive(true);
            return true;
        }

        private static void Fill(Component component, int depth)
        {
            foreach (var field in SerializedFields(component.GetType()))
            {
                if (field.GetValue(component) is UnityEngine.Object existing && existing)
                {
                    continue;
                }
                var value = Blank(field.FieldType, field.Name, component.transform, depth);
                if (value != null)
                {
                    field.SetValue(component, value);
                }
            }
        }

        private static UnityEngine.Object Blank(Type type, string name, Transform parent, int depth)
        {
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface || depth >= MaxDepth)
            {
                return null;
            }
            if (type == typeof(GameObject))
            {
                var go = new GameObject(name);
                go.transform.SetParent(parent, false);
                return go;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name);
                go.transform.SetParent(parent, false);
                var component = go.AddComponent(type);
                Fill(component, depth + 1);
                return component;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var data = Resources.Load("SceneAssets/" + type.Name, type);
                return data ?? ScriptableObject.CreateInstance(type);
            }
            var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t.Namespace != "UnityEngine"; t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null))
                    {
                        yield return f;
                    }
                }
            }
        }
    }
}
