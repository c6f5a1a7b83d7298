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
            { "CityBackground", "alsanor.spiritbubbles.city.CityBackgroundRoot" },
            { "LevelBackground", "alsanor.spiritbubbles.gameplay.BackgroundSceneRoot" },
            { "CityMiniature", "alsanor.spiritbubbles.worldhub.CityMiniatureRoot" },
            { "RemoveHingeBoostGameplayTutorialPopupAnimation", "alsanor.spiritbubbles.gameplay.GameplayTutorialPopupAnimationSceneRoot" },
            { "FireballBoostGameplayTutorialPopupAnimation", "alsanor.spiritbubbles.gameplay.GameplayTutorialPopupAnimationSceneRoot" },
            { "BombRushBoostGameplayTutorialPopupAnimation", "alsanor.spiritbubbles.gameplay.GameplayTutorialPopupAnimationSceneRoot" },
        };

        /// <summary>Fields whose scene object is a subclass of the declared type.</summary>
        private static readonly Dictionary<Type, Type> Substitutes = new Dictionary<Type, Type>
        {
            { typeof(alsanor.spiritbubbles.application.FacebookLoggedOutPanel), typeof(alsanor.spiritbubbles.city.FacebookLoggedOutFriendListPanel) },
            { typeof(alsanor.spiritbubbles.application.FacebookLoggingInPanel), typeof(alsanor.spiritbubbles.city.FacebookLoggingInFriendListPanel) },
            { typeof(alsanor.spiritbubbles.application.FacebookLoggedInPanel), typeof(alsanor.spiritbubbles.city.FacebookLoggedInFriendListPanel) },
            { typeof(UnityEngine.UI.HorizontalOrVerticalLayoutGroup), typeof(UnityEngine.UI.VerticalLayoutGroup) },
            { typeof(alsanor.spiritbubbles.gameplay.TutorialSceneAnimator), typeof(alsanor.spiritbubbles.gameplay.TutorialBombRushBoostSceneAnimator) },
        };

        /// <summary>Fields ("Type.field") of an abstract type: the subclass their scene object is.</summary>
        private static readonly Dictionary<string, Type> FieldSubstitutes = new Dictionary<string, Type>
        {
            { "CityStartLevelDialogRoot.boostShopPanelA", typeof(alsanor.spiritbubbles.city.BoostShopPanelWithOptions) },
            { "CityStartLevelDialogRoot.boostShopPanelB", typeof(alsanor.spiritbubbles.city.BoostShopPanelWithSingleBoost) },
        };

        /// <summary>List fields ("Type.field") that the scene fills with this many blank components.</summary>
        private static readonly Dictionary<string, int> ListSizes = new Dictionary<string, int>
        {
            { "FacebookLoggedInFriendListPanel.placeholderItems", 4 },
            { "DebugOptionsRoot.beatLevelsButtons", 3 },
            { "DebugOptionsRoot.resourceCheatsButtons", 3 },
            { "DebugOptionsRoot.elementsToHideInStaging", 1 },
            { "CharacterSpeechFullScreenRoot.characters", 2 },
            { "CharacterSpeechFullScreenRoot.speechBubbles", 2 },
            { "HighlightAreaRoot.speechLabels", 3 },
            { "CoinShopListElement.bestOfferElements", 1 },
            { "TutorialBombRushBoostSceneAnimator.bombs", 1 },
            { "SelectFactoryTypeDialogRoot.selectableFactoryItems", 3 },
            { "UpgradeFactoryDialogRoot.tierPanels", 3 },
            { "ExtraShotsPanel.packageButtons", 4 },
            { "ExtraShotsPackageButton.bubbleSprites", 4 },
        };

        /// <summary>Objects that a scene holds beside its root's fields: the object's name and its components, by scene.</summary>
        private static readonly Dictionary<string, (string, Type[])> SceneObjects = new Dictionary<string, (string, Type[])>
        {
            { "City", ("versionPanel", new[] { typeof(Versioning.PanelVersionNumber) }) },
            { "DebugOptionsRoot", ("sbsUserIdField", new[] { typeof(UnityEngine.UI.InputField), typeof(alsanor.spiritbubbles.application.DebugOptionsSBSUserIdInput) }) },
        };

        /// <summary>Fields ("Type.field") whose object sits inside the panel of another field, which the root shows and hides.</summary>
        private static readonly Dictionary<string, string> InPanel = new Dictionary<string, string>
        {
            { "OutOfLivesRoot.buyExtendedLivesButton", "buyExtendedLivesPanel" },
            { "OutOfLivesRoot.extendedLivesButtonLabel", "buyExtendedLivesPanel" },
            { "OutOfLivesRoot.extendedLivesButtonPriceLabel", "buyExtendedLivesPanel" },
            { "OutOfLivesRoot.watchVideoButton", "watchVideoPanel" },
        };

        /// <summary>Components the game casts to RectTransform: their objects get one.</summary>
        private static readonly HashSet<string> RectTypes = new HashSet<string> { "WorldHubMiniaturePage", "CityMiniatureContainer", "Button", "ResourceBarPanel", "DailyChallengePanel", "ResourceListPanel", "EpisodeRewardsPanel", "RawImage" };

        /// <summary>Button fields ("Type.field") whose button holds a Text label that the code writes.</summary>
        private static readonly HashSet<string> LabelledButtons = new HashSet<string> { "GenericListRoot.itemButtonPrefab" };

        /// <summary>GameObject fields (by name) that the game casts to RectTransform: they get one.</summary>
        private static readonly HashSet<string> RectObjectFields = new HashSet<string> { "resourceRewardsPanel" };

        /// <summary>Components whose fields are filled however deep they sit (the pagination dot's two images).</summary>
        private static readonly HashSet<string> FullyFilledTypes = new HashSet<string> { "PaginationDot" };

        /// <summary>Fields ("Type.field") whose component sits on the scene's root object itself.</summary>
        private static readonly HashSet<string> OnRootObject = new HashSet<string> { "ApplicationContextBootstrap.applicationRoot" };

        private static Assembly GameAssembly => typeof(SbsEnvironment).Assembly;

        /// <summary>The root type of a scene: from the table, else the game's component class named like the scene.</summary>
        public static Type RootType(string sceneName)
        {
            if (RootTypes.TryGetValue(sceneName, out var typeName))
            {
                return GameAssembly.GetType(typeName);
            }
            if (sceneName.EndsWith("GameplayTutorialPopupAnimation"))
            {
                // Every in-game tutorial popup loads its demo scene by the popup type's name.
                return typeof(alsanor.spiritbubbles.gameplay.GameplayTutorialPopupAnimationSceneRoot);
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
                // The services that ApplicationContextBootstrap finds in the open scenes and that outlive a restart.
                foreach (var service in new[] { "PaymentService", "VideoAdsService", "AlsanorNetworkXLinkService" })
                {
                    Fill(root.AddComponent(GameAssembly.GetType("alsanor.spiritbubbles.application." + service)), 0);
                }
                // The event system that every scene holds keeps itself across loads: one is enough.
                var eventSystem = new GameObject("SpiritBubblesEventSystem");
                eventSystem.SetActive(false);
                Fill(eventSystem.AddComponent<alsanor.spiritbubbles.application.SpiritBubblesEventSystem>(), 0);
                eventSystem.SetActive(true);
            }
            var rootComponent = root.AddComponent(rootType);
            Fill(rootComponent, 0);
            if (rootComponent is alsanor.spiritbubbles.foundation.IModalSceneRoot && ((alsanor.spiritbubbles.foundation.SceneRoot)rootComponent).canvas is Canvas canvas)
            {
                // A dialog's panel covers the screen, so a press lands on the dialog and not on what lies behind it.
                var panel = new GameObject("panel", typeof(RectTransform));
                panel.transform.SetParent(canvas.transform, false);
                Vector3 min = canvas.worldCamera.ScreenToWorldPoint(Vector3.zero);
                Vector3 max = canvas.worldCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 0f));
                ((RectTransform)panel.transform).sizeDelta = max - min;
                panel.transform.position = (min + max) / 2f;
                panel.AddComponent<UnityEngine.UI.Image>().color = Color.clear;
            }
            if (SceneObjects.TryGetValue(sceneName, out var sceneObject))
            {
                var go = new GameObject(sceneObject.Item1, sceneObject.Item2);
                go.transform.SetParent(root.transform, false);
                foreach (var component in go.GetComponents<Component>())
                {
                    Fill(component, 1);
                }
            }
            if (rootComponent is alsanor.spiritbubbles.applicationlauncher.ApplicationLauncher launcher)
            {
                root.AddComponent<alsanor.spiritbubbles.AchievementsService>().socialIdentityService = launcher.facebookService.socialIdentityService;
                // One tracking service: the one the launcher initialises.
                var xLinkService = root.GetComponent<alsanor.spiritbubbles.application.AlsanorNetworkXLinkService>();
                UnityEngine.Object.DestroyImmediate(xLinkService.trackingService.gameObject);
                xLinkService.trackingService = launcher.trackingService;
            }
            if (rootComponent is alsanor.spiritbubbles.foundation.SceneRoot || rootComponent is strange.extensions.context.impl.ContextView)
            {
                // Every ordinary button of a game scene plays its click sound.
                root.AddComponent<alsanor.spiritbubbles.foundation.ButtonSoundInitializer>();
            }
            if (rootComponent is alsanor.spiritbubbles.application.TabbedShopRoot shop)
            {
                // The tabs panel switches between the shop's three tabs; each has its own tab button.
                foreach (var tab in new alsanor.spiritbubbles.application.ShopTab[] { shop.coinShopTab, shop.extrasShopTab, shop.boostShopTab })
                {
                    var tabOff = (UnityEngine.UI.Button)Blank(typeof(UnityEngine.UI.Button), tab.name + "Button", shop.tabs.transform, 1);
                    var tabOn = new GameObject(tab.name + "On", typeof(RectTransform));
                    tabOn.transform.SetParent(shop.tabs.transform, false);
                    shop.tabs.tabs.Add(new alsanor.spiritbubbles.application.TabsPanel.TabsPanelEntry
                    {
                        panel = tab, tabOn = (RectTransform)tabOn.transform, tabOff = tabOff, isBuyCoinButtonRequired = !(tab is alsanor.spiritbubbles.application.CoinsShopTab)
                    });
                }
            }
            if (rootComponent is alsanor.spiritbubbles.gameplay.GameplayContextBootstrap gameplay)
            {
                GameplayScene.Setup(gameplay);
            }
            root.SetActive(true);
            return true;
        }

        /// <summary>A prefab asset: its root component on an inactive object, filled like a scene's root.</summary>
        public static GameObject BuildPrefab(Type componentType, string name)
        {
            var prefab = new GameObject(name);
            prefab.SetActive(false);
            Fill(prefab.AddComponent(componentType), 0);
            return prefab;
        }

        private static void Fill(Component component, int depth)
        {
            foreach (var field in SerializedFields(component.GetType()))
            {
                if (field.GetValue(component) is UnityEngine.Object existing && existing)
                {
                    continue;
                }
                if (OnRootObject.Contains(field.DeclaringType.Name + "." + field.Name))
                {
                    field.SetValue(component, component.gameObject.AddComponent(field.FieldType));
                    continue;
                }
                if (ListSizes.TryGetValue(field.DeclaringType.Name + "." + field.Name, out int size))
                {
                    var elementType = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType.GetGenericArguments()[0];
                    var list = (System.Collections.IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                    for (int i = 0; i < size; i++)
                    {
                        list.Add(Blank(elementType, field.Name + i, component.transform, depth));
                    }
                    if (field.FieldType.IsArray)
                    {
                        var array = Array.CreateInstance(elementType, size);
                        list.CopyTo(array, 0);
                        field.SetValue(component, array);
                        continue;
                    }
                    field.SetValue(component, list);
                    continue;
                }
                if (field.GetValue(component) is System.Collections.IList assets && assets.Count == 0 && field.FieldType.IsGenericType
                    && typeof(ScriptableObject).IsAssignableFrom(field.FieldType.GetGenericArguments()[0]))
                {
                    // A list of a ScriptableObject type holds its data file, where one exists.
                    var data = Resources.Load("SceneAssets/" + field.FieldType.GetGenericArguments()[0].Name, field.FieldType.GetGenericArguments()[0]);
                    if (data != null)
                    {
                        assets.Add(data);
                    }
                    continue;
                }
                var fieldType = FieldSubstitutes.TryGetValue(field.DeclaringType.Name + "." + field.Name, out var fieldSubstitute) ? fieldSubstitute : field.FieldType;
                var value = Blank(Substitutes.TryGetValue(fieldType, out var substitute) ? substitute : fieldType, field.Name, component.transform, depth);
                if (value != null)
                {
                    field.SetValue(component, value);
                }
                if (value is UnityEngine.UI.Button button && LabelledButtons.Contains(field.DeclaringType.Name + "." + field.Name))
                {
                    Blank(typeof(UnityEngine.UI.Text), "label", button.transform, depth);
                }
            }
            foreach (var field in SerializedFields(component.GetType()))
            {
                if (InPanel.TryGetValue(field.DeclaringType.Name + "." + field.Name, out var panel))
                {
                    ((Component)field.GetValue(component)).transform.SetParent(((GameObject)component.GetType().GetField(panel).GetValue(component)).transform, false);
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
                var go = RectObjectFields.Contains(name) ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
                go.transform.SetParent(parent, false);
                return go;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                var go = RectTypes.Contains(type.Name) ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
                go.transform.SetParent(parent, false);
                var component = go.AddComponent(type);
                if (component is alsanor.spiritbubbles.application.CoinsLabel)
                {
                    // The coins label writes the text on its own object.
                    go.AddComponent<TMPro.TextMeshProUGUI>();
                }
                if (component is Animation animation)
                {
                    animation.clip = new AnimationClip { name = name };
                }
                foreach (var required in type.GetCustomAttributes<RequireComponent>(true).SelectMany(r => new[] { r.m_Type0, r.m_Type1 }))
                {
                    if (required != null && go.GetComponent(required) == null)
                    {
                        go.AddComponent(required);
                    }
                }
                Fill(component, FullyFilledTypes.Contains(type.Name) ? 0 : depth + 1);
                if (component is Canvas canvas)
                {
                    // A scene's canvas renders through its own camera (rects on it are measured with that camera).
                    canvas.worldCamera = (Camera)Blank(typeof(Camera), "worldCamera", go.transform, depth + 1);
                }
                return component;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                var data = Resources.Load("SceneAssets/" + type.Name, type);
                return data ?? ScriptableObject.CreateInstance(type);
            }
            var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
            asset.name = name;
            if (asset is UnityEngine.Audio.AudioMixer)
            {
                // AudioEngine finds the mixer's groups by the names of its AudioGroup values.
                typeof(UnityEngine.Audio.AudioMixer).GetField("m_Groups", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(asset,
                    new[] { "Master", "Music", "SFX", "Voice" }.Select(g => new UnityEngine.Audio.AudioMixerGroup { name = g }).ToList());
            }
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
